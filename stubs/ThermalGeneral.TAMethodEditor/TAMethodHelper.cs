// Stand-in for the host application's method editor (CalroVex.ThermalGeneral.TAMethodEditor): control layouts kept in a procedure's objects, bound to the test's segments.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public static class TAMethodHelper
    {
        public static readonly Color ColorHideMask = Color.FromArgb(230, 230, 230);
        public static readonly Color ColorDisableHideMask = Color.FromArgb(210, 210, 210);
        public static readonly Color ColorDisableMask = Color.FromArgb(240, 240, 240);

        private static TAStringSet LayoutOf(object dataObj) { return iiAccessor.GetObjectField("Layout", dataObj) as TAStringSet; }

        /// <summary>The layout a data object keeps: its controls as XML.</summary>
        public static List<ControlObj> GetLayoutObjects(object dataObj)
        {
            string xml = LayoutOf(dataObj)?.value?.TrimStart('\uFEFF');
            if (string.IsNullOrEmpty(xml))
                return new List<ControlObj>();
            using (var reader = new StringReader(xml))
                return (List<ControlObj>)new XmlSerializer(typeof(List<ControlObj>)).Deserialize(reader);
        }

        /// <summary>
        /// Gives the layout's values to the panel's controls of the same name, creating only those the panel lacks, then
        /// has the form set up the layout's grid (its public InitialDataGridView) once the other controls exist.
        /// </summary>
        public static void LoadControlLayout(Control panel, object dataObj, ToolTip tip)
        {
            DataGridView grid = null;
            foreach (var obj in GetLayoutObjects(dataObj))
            {
                var control = panel.Controls[obj.Name];
                if (control == null)
                {
                    switch (obj.ControlType)
                    {
                        case "TextBox": control = new TextBox(); break;
                        case "CheckBox": control = new CheckBox(); break;
                        case "RadioButton": control = new RadioButton(); break;
                        case "ComboBox": control = new ComboBox(); break;
                        case "Button": control = new Button(); break;
                        case "LinkLabel": control = new LinkLabel(); break;
                        case "DataGridView": control = new DataGridView(); break;
                        default: control = new Label(); break;
                    }
                    panel.Controls.Add(control);
                }
                grid = control as DataGridView ?? grid;
                control.Name = obj.Name;
                control.Text = obj.Text;
                control.Location = obj.Location;
                control.Size = obj.Size;
                control.Visible = obj.Visible;
                control.Enabled = obj.Enabled;
                if (control is CheckBox check)
                    check.Checked = obj.Checked;
                if (control is RadioButton radio)
                    radio.Checked = obj.Checked;
                if (control is TextBox box)
                    box.ReadOnly = obj.ReadOnly;
                if (!string.IsNullOrEmpty(obj.ToolTip))
                    tip?.SetToolTip(control, obj.ToolTip);
            }
            var form = panel.FindForm();
            if (grid != null && form != null)
                form.GetType().GetMethod("InitialDataGridView")?.Invoke(form, new object[] { grid });
        }

        /// <summary>Writes the panel's controls into the data object's layout.</summary>
        public static void SaveControlLayout(Control panel, object dataObj, ToolTip tip, out string information)
        {
            var objects = panel.Controls.Cast<Control>().Where(c => !string.IsNullOrEmpty(c.Name)).Select(c => new ControlObj(c, tip)).ToList();
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(List<ControlObj>)).Serialize(writer, objects);
                var layout = LayoutOf(dataObj);
                if (layout != null)
                    layout.value = writer.ToString();
            }
            information = string.Format(CultureInfo.InvariantCulture, "{0} controls", objects.Count);
        }

        /// <summary>Binds each C_segment_parameter control to that parameter of the segments: it shows the value, and its validation writes it back.</summary>
        public static void BindControlToSegmentsObject(object segments, Control panel, Form form)
        {
            var list = segments as IList<Segment>;
            if (list == null)
                return;
            foreach (Control control in panel.Controls)
            {
                var parts = control.Name.Split('_');
                if (parts.Length != 3 || parts[0] != "C" || !int.TryParse(parts[1], out int segment) || !int.TryParse(parts[2], out int parameter)
                    || segment >= list.Count || parameter >= list[segment].Parameters.Count)
                    continue;
                var set = list[segment].Parameters[parameter];
                control.Tag = set;
                if (control is CheckBox box)
                    box.Checked = set.value != 0;
                else
                    control.Text = set.ValueF;
                control.Validating -= OnValidateData;
                control.Validating += OnValidateData;
            }
        }

        /// <summary>Writes a bound control's text (or check, or list pick) into the value its Tag holds; text that is not a number, or one outside the set's min..max, is refused.</summary>
        public static void OnValidateData(object sender, CancelEventArgs e)
        {
            var control = sender as Control;
            var errors = control?.FindForm()?.GetType().GetField("errorProvider1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)?.GetValue(control.FindForm()) as ErrorProvider;
            switch (control?.Tag)
            {
                case TADoubleSet set when control is CheckBox box:
                    set.value = box.Checked ? 1 : 0;
                    break;
                case TADoubleSet set:
                    string error = !double.TryParse(control.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value) ? "Not a valid number: " + control.Text
                        : value < set.min || value > set.max ? string.Format("The value must be from {0} to {1}.", set.min, set.max) : null;
                    if (error != null)
                    {
                        errors?.SetError(control, error);
                        e.Cancel = true;
                        return;
                    }
                    set.value = value;
                    break;
                case TAStringSet text:
                    text.value = control.Text;
                    break;
                case TAListSet<string> list when control is ComboBox combo:
                    list.selections = new[] { combo.SelectedIndex };
                    break;
            }
            errors?.SetError(control, "");
        }

        /// <summary>Lists the segments in the editor's list.</summary>
        public static void FillSegmentList(object segments, bool modified, bool editing, InstStartupInfo startup, TAMethodEditListView list, Control parent)
        {
            list.TheSegments = segments;
            list.MethodModified = modified;
            list.Editing = editing;
            list.Items.Clear();
            if (segments is IEnumerable<Segment> all)
                foreach (var segment in all)
                    list.Items.Add(new ListViewItem(segment.ToString()));
        }

        public static void CallOnDragEnter(DragEventArgs e, TAMethodEditListView list) { e.Effect = DragDropEffects.None; }

        public static void CallOnDragDrop(DragEventArgs e, TAMethodEditListView list, iiAccessor accessor, object segments) { }
    }

    public class ListViewColumnSorter
    {
        public SortOrder Order { get; set; }
        public int SortColumn { get; set; }
        public object SortTypes { get; set; }
    }

    /// <summary>The method editor's list of segments (plain list view).</summary>
    public class TAMethodEditListView : ListView
    {
        public iiAccessor Accessor { get; set; }
        public Color AlterColor { get; set; }
        public object BoundedProcedure { get; set; }
        public int Column0ExtraPoints { get; set; }
        public bool Editing { get; set; }
        public bool ErrorBoxShown { get; set; }
        public string ErrorString { get; set; }
        public Color HeaderBackgroundColor { get; set; }
        public Image HeaderBackImage { get; set; }
        public Color HeaderEndGradientColor { get; set; }
        public SortOrder InitialSortOrder { get; set; }
        public bool IsDragging { get; set; }
        public StringFormat[] ItemFormats { get; set; }
        public int LastSelectedIndex { get; set; }
        public int LastTopIndex { get; set; }
        public ListViewColumnSorter LvColumnSorter { get; set; }
        public bool MethodModified { get; set; }
        public Form ParentForm { get; set; }
        public PictureBox PbDropGuidLine { get; set; }
        public int SelectedInstIndex { get; set; }
        public Color SelectedRowColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color SortIndicatorColor { get; set; }
        public bool TemplateDesign { get; set; }
        public object TheSegments { get; set; }
    }

    /// <summary>Shows the source of the segments in the editor's list (plain).</summary>
    public class TAMethodSourceForm : Form
    {
        public TAMethodSourceForm(iiAccessor accessor, TAMethodEditListView list)
        {
            Text = "Method source";
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = string.Join(Environment.NewLine, list.Items.Cast<ListViewItem>().Select(i => i.Text)) });
        }
    }

    /// <summary>Edits a layout control's text and tooltip (plain).</summary>
    public class ControlObjPropertyForm : Form
    {
        public ControlObjPropertyForm(Control control, ToolTip tip)
        {
            Tooltip = tip.GetToolTip(control);
            Text = control.Name;
            var text = new TextBox { Dock = DockStyle.Top, Text = control.Text };
            text.TextChanged += (s, e) => control.Text = text.Text;
            Controls.Add(text);
        }

        public string Tooltip { get; set; }
    }

    /// <summary>Chooses the signals a test saves (plain: the test's signal list with check boxes).</summary>
    public class SelectSignalForm : Form
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill };

        public SelectSignalForm(object accessor, object testInfo)
        {
            Text = "Signals";
            Controls.Add(list);
        }

        public void FillSignalList(TAListSet<string> signals)
        {
            list.Items.Clear();
            for (int i = 0; i < signals.items.Length; i++)
                list.Items.Add(iiAccessor.GetInstString(signals.items[i]), signals.selections.Contains(i));
        }
    }
}
