// Stand-in for the host application's data link (CalroVex.ThermalGeneral.TARpcDataLink): binds controls to instrument values by name, fills them, validates and saves them back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    /// <summary>What the data link knows of one bound control.</summary>
    public class TARpcControlInfo
    {
        public string FieldName { get; set; }
        /// <summary>The field of the data object the control shows, when it is a plain object.</summary>
        public System.Reflection.FieldInfo LinkedFieldInfo { get; set; }
        /// <summary>The instrument value the control shows.</summary>
        public object RpcMethodResult { get; set; }
    }

    public class TARpcDataLink : Component
    {
        private readonly ErrorProvider errors = new ErrorProvider();
        private readonly HashSet<Control> modified = new HashSet<Control>();
        private object source;
        private bool filling;

        public TARpcDataLink() { }
        public TARpcDataLink(IContainer container) { container.Add(this); }

        public iiAccessor accessor { get; set; }
        public bool AutoApplyData { get; set; }
        public bool AutoGetData { get; set; }
        public bool IncludeUnitInTextBox { get; set; }
        public string ClientInterface { get; set; }
        public string InstObjNamespace { get; set; }
        public string InstType { get; set; }
        public string MainAssembly { get; set; }
        public Control ParentForm { get; set; }
        public object Tag { get; set; }

        /// <summary>Each bound control and its field, e.g. "Instrument.GDM.USBSetting_Flow2Rate [TADoubleSet]".</summary>
        public Dictionary<Control, TARpcControlInfo> ControlInfoDic { get; } = new Dictionary<Control, TARpcControlInfo>();

        public event EventHandler<EventArgs> GetServerDataCompleted;
        public event EventHandler<EventArgs> SetServerDataCompleted;

        public void SetRpcFieldName(Control control, string fieldName)
        {
            ControlInfoDic[control] = new TARpcControlInfo { FieldName = fieldName };
            EventHandler changed = (s, e) => { if (!filling) modified.Add(control); };
            control.TextChanged += changed;
            if (control is CheckBox box)
                box.CheckedChanged += changed;
            if (control is ComboBox combo)
                combo.SelectedIndexChanged += changed;
            control.Validated += (s, e) => { if (AutoApplyData && modified.Contains(control)) ValidateAndSave(control, true); };
        }

        /// <summary>The value's name inside the object: the field name less the namespace and the type.</summary>
        private string FieldOf(Control control)
        {
            string name = ControlInfoDic[control].FieldName;
            int type = name.IndexOf(" [", StringComparison.Ordinal);
            if (type >= 0)
                name = name.Substring(0, type);
            if (!string.IsNullOrEmpty(InstObjNamespace) && name.StartsWith(InstObjNamespace + ".", StringComparison.Ordinal))
                return name.Substring(InstObjNamespace.Length + 1);
            return name.Substring(name.LastIndexOf('.') + 1);
        }

        private object SetOf(Control control) { return source == null ? null : iiAccessor.GetObjectField(FieldOf(control), source); }

        public void GetAllDataFromAccessor(iiAccessor instAccessor, object obj, bool refresh = false)
        {
            accessor = instAccessor;
            source = obj;
            SetControlValues();
            modified.Clear();
            GetServerDataCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void GetDataFromAccessor(iiAccessor instAccessor, object obj, Control control, bool showError, bool refresh)
        {
            accessor = instAccessor;
            source = obj;
            Fill(control);
        }

        public void SetControlValues() { foreach (var control in ControlInfoDic.Keys) Fill(control); }

        public void ClearAllData()
        {
            filling = true;
            foreach (var control in ControlInfoDic.Keys)
            {
                if (control is CheckBox box) box.Checked = false;
                else if (control is ComboBox combo) combo.Items.Clear();
                else control.Text = "";
                errors.SetError(control, "");
            }
            filling = false;
            modified.Clear();
            source = null;
        }

        private void Fill(Control control)
        {
            object set = SetOf(control);
            var info = ControlInfoDic[control];
            info.RpcMethodResult = set;
            info.LinkedFieldInfo = source?.GetType().GetField(FieldOf(control));
            if (set == null)
                return;
            control.Tag = ((ITADataSet)set).Copy();
            filling = true;
            errors.SetError(control, "");
            switch (set)
            {
                case TABoolSet b when control is CheckBox box:
                    box.Checked = b.value;
                    break;
                case TAIntSet i when control is CheckBox box:
                    box.Checked = i.value != 0;
                    break;
                case TAListSet<string> list when control is ComboBox combo:
                    var names = list.items.Select(i => (object)iiAccessor.GetInstString(i)).ToArray();
                    if (!names.SequenceEqual(combo.Items.Cast<object>()))
                    {
                        combo.Items.Clear();
                        combo.Items.AddRange(names);
                    }
                    combo.SelectedIndex = list.selections.Length > 0 && list.selections[0] < combo.Items.Count ? list.selections[0] : -1;
                    break;
                case TAIntSet i when control is ComboBox combo:
                    combo.SelectedIndex = i.value < combo.Items.Count ? i.value : -1;
                    break;
                case TADoubleSet d:
                    control.Text = IncludeUnitInTextBox ? d.ValueText : d.ValueF;
                    break;
                default:
                    control.Text = Convert.ToString(iiAccessor.GetObjectProperty("value", set), CultureInfo.CurrentCulture);
                    break;
            }
            filling = false;
        }

        public bool ValidateAndSaveAllControls()
        {
            bool valid = true;
            foreach (var control in modified.ToList())
                valid &= ValidateAndSave(control, true);
            return valid;
        }

        /// <summary>Reads the control into its value: a text that is not a number, or out of range, is refused on the control.</summary>
        public bool ValidateAndSave(Control control, bool showError)
        {
            if (!ControlInfoDic.ContainsKey(control) || !(SetOf(control) is ITADataSet stored))
                return false;
            // A control that changes while it is being filled holds the instrument's value already.
            if (filling)
                return true;
            var set = (ITADataSet)stored.Copy();
            string text = control.Text.Trim();
            string error = null;
            switch (set)
            {
                case TABoolSet b:
                    b.value = ((CheckBox)control).Checked;
                    break;
                case TAListSet<string> list:
                    list.selections = new[] { ((ComboBox)control).SelectedIndex };
                    break;
                case TAIntSet i when control is ComboBox combo:
                    i.value = combo.SelectedIndex;
                    break;
                case TAIntSet i when control is CheckBox box:
                    i.value = box.Checked ? 1 : 0;
                    break;
                case TAIntSet i:
                    if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int n))
                        error = "Not a valid number: " + text;
                    else if (n < i.min || n > i.max)
                        error = string.Format("The value must be from {0} to {1}.", i.min, i.max);
                    i.value = n;
                    break;
                case TADoubleSet d:
                    if (!string.IsNullOrEmpty(d.units) && text.EndsWith(d.units, StringComparison.Ordinal))
                        text = text.Substring(0, text.Length - d.units.Length).Trim();
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double v))
                        error = "Not a valid number: " + text;
                    else if (v < d.min || v > d.max)
                        error = string.Format("The value must be from {0} to {1}.", d.min, d.max);
                    d.value = v;
                    break;
                case TAStringSet s:
                    s.value = control.Text;
                    break;
            }
            errors.SetError(control, showError && error != null ? error : "");
            if (error != null)
                return false;
            iiAccessor.SetObjectField(FieldOf(control), source, new object[] { set });
            modified.Remove(control);
            Fill(control);
            SetServerDataCompleted?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>The error shown on a control, or "".</summary>
        public string GetError(Control control) { return errors.GetError(control); }
    }
}
