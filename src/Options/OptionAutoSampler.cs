/*
 * Shows the autosampler's calibration mode as a page of the options dialog. A data link binds the
 * one checkbox to the instrument's AutoSampler field, fills it from the instrument when online,
 * and writes it back when the dialog asks the page to save. When the parent is a
 * ThermalOptionBasePanel, the page registers itself as that panel's derived panel. When any parent
 * is given, the form is embedded in it as a borderless child control. Modified records user edits
 * between the load and the save.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.Options
{
    /// <summary>
    /// The autosampler options page: the autosampler settings of the instrument, saved back when
    /// the options dialog closes.
    /// </summary>
    public sealed class OptionAutoSampler : Form, IOptionsPanel
    {
        /// <summary>The panel name the AutoSampler control panel's Options button sends.</summary>
        [Localizable(false)]
        public static string panelName = "OptionsAutoSampler";

        private readonly iiAccessor accessor;
        private readonly TARpcDataLink AutoSamplerDataLink = new TARpcDataLink();
        private readonly CheckBox chkCalMode = new CheckBox();

        public OptionAutoSampler(Control parent, iiAccessor accessor)
        {
            this.accessor = accessor;
            var optionBasePanel = parent as ThermalOptionBasePanel;
            if (optionBasePanel != null)
                optionBasePanel.DerivedOptionPanel = this;

            chkCalMode.Text = Resources.AS_In_Cal_Mode;
            chkCalMode.AutoSize = true;
            chkCalMode.Location = new System.Drawing.Point(12, 12);
            chkCalMode.CheckedChanged += (sender, e) => Modified = true;
            AutoSamplerDataLink.InstObjNamespace = "Instrument.AutoSampler";
            AutoSamplerDataLink.SetRpcFieldName(chkCalMode, "Instrument.AutoSampler.USBSetting_AutoSamplerCalMode [TAIntSet]");
            Controls.Add(chkCalMode);
            ClientSize = new System.Drawing.Size(400, 60);

            if (parent != null)
            {
                // A Form can be added to another control's Controls only when TopLevel is false;
                // otherwise WinForms throws.
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.None;
                parent.Controls.Add(this);
            }
            Visible = true;

            // Online the settings come from the instrument; offline the page shows nothing to save.
            if (!accessor.Startup.InstOffline)
                AutoSamplerDataLink.GetAllDataFromAccessor(accessor, accessor.CreateTypedExperimentObject("AutoSampler"));
            // Cleared after the load, so a change the load makes to the checkbox does not count as
            // a user edit.
            Modified = false;
        }

        public bool Modified { get; set; }

        public string PanelName
        {
            get { return panelName; }
        }

        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            // Offline or unchanged, nothing is sent and true lets the dialog close. When
            // validation or saving fails, Modified stays set, so the next call tries again.
            if (accessor.Startup.InstOffline || !Modified)
                return true;
            bool canExit = AutoSamplerDataLink.ValidateAndSaveAllControls();
            Modified = !canExit;
            return canExit;
        }
    }
}
