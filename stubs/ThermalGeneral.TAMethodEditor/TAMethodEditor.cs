// Stand-in for the host application's method editor (CalroVex.ThermalGeneral.TAMethodEditor): control layouts kept in a procedure.
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    /// <summary>A control's layout: name, kind, text, state, position and size (XML-serializable).</summary>
    public class ControlObj
    {
        public ControlObj() { }

        public ControlObj(Control control, ToolTip tip)
        {
            Name = control.Name;
            ControlType = control.GetType().Name;
            Text = control.Text;
            Checked = (control as CheckBox)?.Checked ?? (control as RadioButton)?.Checked ?? false;
            Enabled = control.Enabled;
            Visible = control.Visible;
            ReadOnly = (control as TextBoxBase)?.ReadOnly ?? false;
            Location = control.Location;
            Size = control.Size;
            ToolTip = tip?.GetToolTip(control);
        }

        public string Name { get; set; }
        public string ControlType { get; set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool ReadOnly { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
    }
}
