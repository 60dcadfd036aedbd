/*
 * Options panel for the instrument's global settings, shown either inside a parent control or as
 * its own sizable window. Three RPC data links, each bound to one instrument namespace, fill their
 * controls when the form loads and write them back in SaveDataChanges. Every edit to a bound
 * control runs ControlValueChanged, which sets Modified. Backup settings go through the backup
 * panel and are saved on their own. The balance flow rate is also sent by a direct remote call
 * after the links save.
 */
using System;
using System.Windows.Forms;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using System.ComponentModel;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalInstruments.NGTGA.Options
{
    public sealed partial class OptionGlobal : Form, IOptionsPanel
    {
        ///  used for setting instrument setting.
        private readonly iiAccessor accessor;

        /// <summary>Initializes a new instance of the <see cref="OptionGlobal" /> class.</summary>
        /// <param name="parent">The parent.</param>
        /// <param name="accessor">The accessor.</param>
        public OptionGlobal(Control parent, iiAccessor accessor)
        {
            // The accessor is stored and the panel registered with a ThermalOptionBasePanel parent
            // before InitializeComponent, so the base panel can reach this panel from the start.
            this.accessor = accessor;
            var optionBasePanel = parent as ThermalOptionBasePanel;
            if (optionBasePanel != null) {
                optionBasePanel.DerivedOptionPanel = this;
            }

            InitializeComponent();

            // A Form must stop being top-level before it is added to another control's Controls,
            // or Windows Forms throws; a hosted panel also gets no border.
            if (parent != null) {
                SetTopLevel(false);
                parent.Controls.Add(this);
                FormBorderStyle = FormBorderStyle.None;
            } else {
                FormBorderStyle = FormBorderStyle.Sizable;
            }
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw |
                                ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Visible = true;

            // Each combo box in the gas table is set to the width of its widest item text; a box
            // with no items gets width 0.
            foreach (Control ctrl in tableLayoutPanel2.Controls) {
                if (ctrl is ComboBox) {
                    ctrl.Width = DropDownWidth(ctrl as ComboBox);
                }
            }
        }

        /// <summary>
        /// Measures each item's ToString() in the box's own font and returns the largest pixel
        /// width, with no room added for the drop-down arrow.
        /// </summary>
        private int DropDownWidth(ComboBox comboBox)
        {
            int maxWidth = 0;
            foreach (var item in comboBox.Items) {
                int width = TextRenderer.MeasureText(item.ToString(), comboBox.Font).Width;
                if (width > maxWidth) {
                    maxWidth = width;
                }
            }

            return maxWidth;
        }

        /// <summary>Gets the name of the panel.</summary>
        /// <value>The name of the panel.</value>
        [Localizable(false)]
        public static string PanelNameStatic { get { return "OptionsGlobal"; } }

        /// <summary>Gets or sets a value indicating whether [modified].</summary>
        /// <value><c>true</c> if [modified]; otherwise, <c>false</c>.</value>
        public bool Modified { get; set; }
        
        /// <summary>Gets the name of the panel.</summary>
        /// <value>The name of the panel.</value>
        public string PanelName { get { return PanelNameStatic; } }


        /// <summary>Saves the data changes.</summary>
        /// <param name="allPanelsBeforeSucceeded">if set to <c>true</c> [all panels before succeeded].</param>
        /// <returns>
        ///   <c>true</c> if the panel may be left, <c>false</c> otherwise.</returns>
        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            // Offline, or with nothing modified, the method saves nothing and lets the user leave.
            var canExit = true;

            if (!accessor.Startup.InstOffline && (Modified || instBackupPanel1.Modified)) {
                if (instBackupPanel1.Modified) {
                    // Backup settings are keyed by the cabinet serial number and written before
                    // the state check, so they are kept even when the instrument is busy.
                    BackupSettings.SetBackupSettings(accessor.Startup.CabinetSerialNumber, instBackupPanel1.GetModifiedBackupSettings(), BackupSettings.NoBackupOnThisComputer);
                }

                // Only Idle or Standby allow a save; otherwise a warning is shown and true is
                // returned, so the user may leave while Modified stays set.
                if (accessor.Startup.InstrumentState != ProcedureState.Idle && accessor.Startup.InstrumentState != ProcedureState.Standby) {  
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.NotAllowedAccessToInstrument, Resources.CannotSaveChangeToInstrumentWhileNotIdle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return canExit;
                }

                // The && short-circuits: if the preferences link fails validation, the custom and
                // GDM links are not saved. A false result keeps the user on the panel, and Modified
                // stays set so the next try saves again.
                canExit = InstPreferencesDataLink.ValidateAndSaveAllControls() && CustomDataLink.ValidateAndSaveAllControls() && GDMDataLink.ValidateAndSaveAllControls();

                // save non-databinding controls
                SetBalanceFlowRate(txtBalanceFlowRate);

                // Modified is cleared only when all three links saved without error.
                Modified = !canExit;
            }

            return canExit;
        }

        private void InitialDataLinks()
        {
            // Offline with no preferences object, a typed local object is created so the link has
            // values to show.
            if (accessor.Startup.InstOffline && accessor.InstrumentPreferences == null) {
                accessor.InstrumentPreferences = accessor.CreateTypedExperimentObject("Preferences", accessor.Startup.InstOffline, accessor.Instance);
            }
            if (accessor.InstrumentPreferences != null) {
                InstPreferencesDataLink.GetAllDataFromAccessor(accessor, accessor.InstrumentPreferences);
            }

            var custom = accessor.CustomDataObj;
            if (accessor.Startup.InstOffline && custom == null) {
                // Offline, the custom data object is also created locally and stored back on the
                // accessor for later use.
                custom = accessor.CustomDataObj = accessor.CreateTypedExperimentObject("CustomDataObjects", accessor.Startup.InstOffline, Helpers.CloneObjectBin(accessor.CustomDataObj));
            }
            if (custom != null) {
                CustomDataLink.GetAllDataFromAccessor(accessor, custom);
            }

            if (GDMDataLink != null) {
                GDMDataLink.GetAllDataFromAccessor(accessor, accessor.GDM);
            }

            // Online only, the instrument is asked whether a blending line is present; the gas 3
            // and gas 4 rows are shown only when a TAIntSet with value 1 comes back, and any other
            // reply hides them.
            if (!accessor.Startup.InstOffline) {
                var TwoLineGas = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.BlendingLinePresent", typeof(TAIntSet), accessor.Startup, new object[] { TACommandType.ctGet, null });
                var gas3Visible = TwoLineGas is TAIntSet && (TwoLineGas as TAIntSet).value == 1;

                labelGas4.Visible = labelGas3.Visible = gas3Visible;
                cmbGas3.Visible = cmbGas4.Visible = gas3Visible;
            }
        }

        /// <summary>
        /// Reads the list set, replaces its selections with the box's selected index and writes it
        /// back, so the item list sent is the instrument's own; a blank command, a null box or a
        /// reply of another type writes nothing.
        /// </summary>
        private void SaveComboBoxChanges(string command, ComboBox box)
        {
            if (!(String.IsNullOrWhiteSpace(command) || box == null)) {
                #region Get data
                var data = TAXmlRpcProxyBase.CallRemoteMethod(command, typeof(TAListSet<String>), accessor.Startup, new object[] { TACommandType.ctGet, null });
                if (data is TAListSet<String>) {
                    // select the index
                    (data as TAListSet<String>).selections = new[] { box.SelectedIndex };
                    TAXmlRpcProxyBase.CallRemoteMethod(command, typeof(TAListSet<String>), accessor.Startup, new object[] { TACommandType.ctSet, data });
                }
                #endregion
            }
        }

        /// <summary>
        /// Appends each item's text after its last dot, so "A.B.C" shows as "C" and an item with no
        /// dot stays whole; existing items are not cleared, and the first selection, if any, is
        /// selected.
        /// </summary>
        private void PopulateComboBox(string command, ComboBox box)
        {
            if (!(String.IsNullOrWhiteSpace(command) || box == null)) {
                #region Get data
                var data = TAXmlRpcProxyBase.CallRemoteMethod(command, typeof(TAListSet<String>), accessor.Startup, new object[] { TACommandType.ctGet, null });
                if (data is TAListSet<String>) {
                    // add items
                    foreach (var gas in (data as TAListSet<String>).items) {
                        box.Items.Add(gas.Substring(gas.LastIndexOf('.') + 1));
                    }
                    // select the correct index
                    if ((data as TAListSet<String>).selections != null && (data as TAListSet<String>).selections.Length > 0) {
                        box.SelectedIndex = (data as TAListSet<String>).selections[0];
                    }
                }
                #endregion
            }
        }

        #region On the click event

        /// <summary>
        /// Filling the controls can raise their change handlers, so Modified is reset afterwards so
        /// loaded values don't count as user edits.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            InitialDataLinks();
            Modified = false;
        }

        /// <summary>
        /// Sends the value only when the text parses as a double and the Tag holds a TADoubleSet
        /// with a range that contains it; for example, with min 0 and max 100, "150" is dropped
        /// without notice. If the instrument returns a value that differs from the one sent, the
        /// box shows the returned value.
        /// </summary>
        private void SetBalanceFlowRate(TextBox txb)
        {
            double v;
            if (double.TryParse(txb.Text, out v) && txb.Tag is TADoubleSet) {
                var set = txb.Tag as TADoubleSet;
                if (v >= set.min && v <= set.max) {
                    set.value = v;
                    var data = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.Flow1Rate", typeof(TADoubleSet), accessor.Startup, new object[] { TACommandType.ctSet, set });
                    if (data is TADoubleSet) {
                        if (Math.Abs((data as TADoubleSet).value - v) > 0) {
                            txb.Text = (data as TADoubleSet).ValueF;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared handler for every bound control's change event.
        /// </summary>
        private void ControlValueChanged(object sender, EventArgs e) { Modified = true; }

        /// <summary>
        /// Each time the panel becomes visible, the backup settings are reloaded and any unsaved
        /// backup edits are discarded.
        /// </summary>
        private void OptionGlobal_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible) {
                instBackupPanel1.InitialBackupSettings();
                instBackupPanel1.Modified = false;
                instBackupPanel1.UpdateDisplay();
            }
        }

        /// <summary>
        /// When disabled, the prompt text is shown in place of the backup panel; the border box
        /// caption is set in both cases.
        /// </summary>
        public void UpdateScheduleBackupTime(bool disabled, string optionBoarderBox, string disableText)
        {
            optionsBorderBox3.LabelText = optionBoarderBox;
            lblBackupPrompt.Text        = disableText;
            lblBackupPrompt.Visible     = disabled;
            instBackupPanel1.Visible    = !disabled;         
        }

        /// <summary>
        /// Called from other threads, it re-enters itself on the UI thread through Invoke, which
        /// blocks the caller until the cursor is reset to the default.
        /// </summary>
        public void SetCursor()
        {
            if (this.InvokeRequired) {
                BackupSettings.dResetCursor resetHandle = new BackupSettings.dResetCursor(SetCursor);
                this.Invoke(resetHandle);
            } else {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
