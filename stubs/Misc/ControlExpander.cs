// Stand-in for the host application's custom controls (CalroVex.Misc.CustomControls): a header that folds its attached panel away (to no height) and back.
using System;
using System.Windows.Forms;

namespace CalroVex.Misc.CustomControls
{
    public class ControlExpander : UserControl
    {
        private readonly Button header = new Button { Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private Control attachedPanel;
        private bool expanded = true;
        private int expandedHeight;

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
            // The panel keeps its Visible while folded: the module reads that as its own choice of what to show.
            if (attachedPanel != null && attachedPanel.Height > 0 != expanded)
            {
                if (!expanded)
                    expandedHeight = attachedPanel.Height;
                attachedPanel.Height = expanded ? expandedHeight : 0;
            }
            header.Text = header.Text.TrimStart('▼', '▶', ' ');
        }
    }
}
