// Stand-in for the host application's custom controls (CalroVex.Misc.CustomControls): a header that shows or hides its attached panel.
using System;
using System.Windows.Forms;

namespace CalroVex.Misc.CustomControls
{
    public class ControlExpander : UserControl
    {
        private readonly Button header = new Button { Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private Control attachedPanel;
        private bool expanded = true;

        public ControlExpander()
        {
            Height = 24;
            Controls.Add(header);
            header.Click += (s, e) => ExpandedState = !ExpandedState;
        }

        public Control AttachedPanel
        {
            get { return attachedPanel; }
            set { attachedPanel = value; Apply(); }
        }

        public bool ExpandedState
        {
            get { return expanded; }
            set
            {
                bool changed = expanded != value;
                expanded = value;
                Apply();
                if (changed)
                    ExpandedStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ExpandedStateChanged;

        public string ExpanderText
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        public override string Text
        {
            get { return ExpanderText; }
            set { ExpanderText = value; }
        }

        public bool ExclusiveOpen { get; set; }
        public bool ForwardFocus { get; set; }
        public bool SimpleExpander { get; set; }

        private void Apply()
        {
            if (attachedPanel != null)
                attachedPanel.Visible = expanded;
            header.Text = header.Text.TrimStart('▼', '▶', ' ');
        }
    }
}
