using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalResources.Properties;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// Shows one calibration record in the panel it is given: its details, whether the instrument
    /// uses the latest calibration of that type, and the instrument's earlier calibrations of that
    /// type to choose from. Apply sends this view's choice to the instrument.
    /// </summary>
    public class TgaCalInfoForm : UserControl
    {
        private readonly iiAccessor accessor;
        private readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold) };
        private readonly TextBox txtDetails = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 9) };
        private readonly ComboBox cmbHistory = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 330 };
        private readonly Button btnApply = new Button { AutoSize = true };
        private readonly Button btnCancel = new Button { AutoSize = true };
        private string calibrationType;
        private string[,] history = new string[0, 3];

        public CheckBox chkUseLatest = new CheckBox { AutoSize = true };
        public Button btnNewCalibration = new Button { AutoSize = true };
        public Control parentCtrl;

        public TgaCalInfoForm(dbBaseTCalData data, iiAccessor accessor, Panel parent)
        {
            this.accessor = accessor;
            parentCtrl = parent;
            chkUseLatest.Text = Resources.TgaCalInfoForm_UseLatest;
            btnNewCalibration.Text = Resources.TgaCalInfoForm_NewCalibration;
            btnApply.Text = Resources.TgaCalInfoForm_Apply;
            btnCancel.Text = Resources.TgaCalInfoForm_Cancel;
            var choose = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            choose.Controls.AddRange(new Control[] { chkUseLatest, cmbHistory, btnApply, btnCancel, btnNewCalibration });
            Controls.Add(txtDetails);
            Controls.Add(lblTitle);
            Controls.Add(choose);
            Dock = DockStyle.Top;
            Height = 300;

            chkUseLatest.CheckedChanged += (sender, e) => { cmbHistory.Enabled = !chkUseLatest.Checked; UpdateApplyCancelButtons(); };
            cmbHistory.SelectedIndexChanged += (sender, e) => OnHistorySelected();
            btnApply.Click += (sender, e) => Apply(parent);
            btnCancel.Click += (sender, e) => UpdateView(DataObject as dbBaseTCalData);

            parent.Controls.Add(this);
            BringToFront();
            UpdateView(data);
        }

        /// <summary>The record shown.</summary>
        public object DataObject { get; private set; }

        /// <summary>The GUID of the earlier calibration the user chose, or null.</summary>
        public string SelectedCalGuid { get; private set; }

        /// <summary>Shows a record, and the instrument's records of its type to choose from.</summary>
        public void UpdateView(dbBaseTCalData data)
        {
            DataObject = data;
            calibrationType = data.calibrationType;
            lblTitle.Text = iiAccessor.GetInstString(calibrationType);
            txtDetails.Text = Describe(data);
            history = CalibrationAccessor.GetCalibrationGuidsByType(accessor.Startup.InstSerial, calibrationType, null);
            cmbHistory.Items.Clear();
            cmbHistory.Items.Add(Resources.TgaCalInfoForm_NoCalibration);
            for (int i = 0; i < history.GetLength(0); i++)
                cmbHistory.Items.Add(string.Format("{0}  {1}", history[i, 1], history[i, 2]));
            SelectedCalGuid = data.calibrationGuid == "Common.Strings.CalGuidNone" ? null : data.calibrationGuid;
            int shown = 0;
            for (int i = 0; i < history.GetLength(0); i++)
                if (history[i, 0] == SelectedCalGuid)
                    shown = i + 1;
            cmbHistory.SelectedIndex = shown;
            UpdateApplyCancelButtons();
        }

        /// <summary>Apply and Cancel are enabled when the choice differs from the record shown and the instrument runs nothing.</summary>
        public void UpdateApplyCancelButtons()
        {
            var shown = DataObject as dbBaseTCalData;
            bool changed = shown != null && (SelectedCalGuid ?? "Common.Strings.CalGuidNone") != shown.calibrationGuid;
            bool ready = accessor.Startup.InstrumentState == ProcedureState.Ready;
            btnApply.Enabled = btnCancel.Enabled = ready && changed;
        }

        /// <summary>Sends this view's choice to the instrument, then shows the record of its type that the instrument now uses (or an empty one).</summary>
        private void Apply(Panel parent)
        {
            string choice = chkUseLatest.Checked ? "Common.Strings.CalGuidLatest" : SelectedCalGuid ?? "Common.Strings.CalGuidNone";
            GeneralCalibrationTab.SetClibrationSettoInstrument(accessor, new[] { choice }, parent);
            var type = DataObject.GetType();
            UpdateView((dbBaseTCalData)(GeneralCalibrationTab.InstCalSet.FirstOrDefault(r => r?.GetType() == type) ?? Activator.CreateInstance(type)));
        }

        private void OnHistorySelected()
        {
            int row = cmbHistory.SelectedIndex - 1;
            SelectedCalGuid = row >= 0 ? history[row, 0] : null;
            if (row >= 0)
                txtDetails.Text = Describe(CalibrationAccessor.GetCalibrationResultsFromHistory(accessor.Startup.InstSerial, SelectedCalGuid) as dbBaseTCalData);
            UpdateApplyCancelButtons();
        }

        /// <summary>A record as text, in Windows lines: the Curie-point report, or the weight calibration's values.</summary>
        private static string Describe(dbBaseTCalData data)
        {
            var weight = data as dbWeightCalData;
            string text = weight != null
                ? string.Format(CultureInfo.CurrentCulture, Resources.TgaCalInfoForm_WeightDetails, weight.name, weight.datetime, weight.slope, weight.bias, weight.knownweightmg)
                : data == null ? "" : data.ToString();
            return text.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }
    }
}
