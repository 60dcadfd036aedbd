/*
 * Shows a thermal instrument's calibration and serial-number settings on a service tab and sends
 * the user's edits back to it over XML-RPC. The constructor builds the controls, subscribes to the
 * run-state, procedure-status and sample-pan status objects, and loads the current values;
 * SpecialDispose removes those subscriptions. Most edit boxes are bound through CustomDataLink by
 * RPC field name, so OnValueTextChanged compares each edit with the bound instrument value to show
 * or hide its Apply button, and OnApply saves through the same link. The punch-force boxes use the
 * PunchForceTable property instead, which is read and written as one table. While the procedure
 * status is Test, SetControlDisabled locks editing, and the balance buttons also need a loaded pan
 * and the Idle state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.ThermalControls;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.Misc.CustomControls;
using CalroVex.CommonComponents.Variables;
using CalroVex.XmlRpc;
using System.Globalization;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// A document tab whose controls are all created in InitializeComponent. Its state is kept in
    /// the bound controls, the cached instrument serial number and the punch-force table.
    /// </summary>
    public class ServiceCalibrationTab : DocTabBase
    {
        #region Constructor Methods and Destructor

        private const int MAXPOINTS = 10;

        /// <summary>
        /// Caches the instrument serial number read from or written to the instrument. It stays
        /// null until a read or write returns a value, and OnInstrumentSerialChanged reads from the
        /// instrument only while it is null.
        /// </summary>
        private string instrumentSerialNumber;

        /// <summary>
        /// Null when the settings passed in are not ServiceCalibrationViewSettings. Every use must
        /// allow for that, as SpecialDispose does.
        /// </summary>
        private readonly ServiceCalibrationViewSettings viewSettings;

        private TriosHeaderControl triosHeaderControl1;
        private IContainer components;
        private OptionsBorderBox optionsBorderBox1;
        private Label label2;
        private Label label6;
        private Label label9;
        private ControlExpander controlExpanderPunchForce;
        private TextBox txtTCSeriaoNo;
        private Button btnApplyTCSerialNo;
        private ControlExpander controlExpanderRmTemp;
        private Panel pnlRoomTemp;
        private Button btnResetRoomTemp;
        private Label label15;
        private Button btnApplySampleTemp;
        private Label label7;
        private TextBox txtHeaterTemp;
        private TextBox txtSampleTemp;
        private Label lblResetTimeCounter;
        private Button btnYesResetTime;
        private Button btnNoResetTimer;
        private OptionsBorderBox optionsBorderBox2;
        private Label label5;
        private TextBox txtBananceSerialNo;
        private Button btnApplyBalanceSeriaoNo;
        private Label label66;
        private TextBox txtInstrumentSerialNo;
        private Button btnApplyInstrumentSerialNo;
        private Button btnBalanceAutoZero;
        private OptionsBorderBox optionsBorderBox3;
        private Label label12;
        private TextBox txtASSerialNo;
        private Button btnApplyASSerialNo;
        private Button button5;
        private ControlExpander controlExpanderHistory;
        private Panel pnlHistory;
        /// <summary>
        /// Binds each control registered with SetRpcFieldName to an instrument custom data object,
        /// fills those controls from the accessor and saves them back with ValidateAndSave.
        /// </summary>
        private TARpcDataLink CustomDataLink;
        private ErrorProvider errorProvider1;
        private OptionsBorderBox optionsBorderBox4;
        private Panel panelPunchForce;
        private TextBox txtCorrected2;
        private TextBox txtCorrected1;
        private TextBox textBox7;
        private TextBox txtObserve2;
        private TextBox textBox11;
        private TextBox txtObserve1;
        private Button btnResetPunchForce;
        private Button btnApplyPunchForce;
        private TextBox textBox8;
        private TextBox textBox6;
        private TextBox textBox5;
        private Button btnApplyFrncSNo;
        private TextBox txtFurnaceSerialNo;
        private ComboBox cmbTCType;
        private Button btnApplyTCType;
        private Button btnBalanceClearOffset;
        private Label lbltxtHeaterTemp;
        private Label lbltxtSampleTemp;
        private GDM gdm1;
        private HubControl hubControl1;
        private OptionsBorderBox optionsBorderBox5;
        private Panel panel2;
        private Panel panel1;
        private Button btnShowInstError;
        private AutoSampler autoSampler1;

        /// <summary>
        /// The order of steps matters here: the view is connected first, then the controls are
        /// built, and only then are the instrument values and status subscriptions touched, because
        /// all of them write to controls.
        /// </summary>
        public ServiceCalibrationTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
        {
            Title = Resources.CalibrationTabName;

            viewSettings = settings as ServiceCalibrationViewSettings;
            if (viewSettings != null)
                viewSettings.ConnectView(this);

            InitializeComponent();

			// Without an instrument accessor the whole tab is disabled and no events are
			// connected, so status changes never reach it.
			if (iiAccessor.GetInstAccessor() == null)
			{
				Enabled = false;
				return;
			}

            controlExpanderHistory.Hide();
            ShowOrHideSections();
            ConnectEvents();

            // Each time the tab becomes visible, the procedure-status lock is applied again,
            // because status changes may have been missed while it was hidden.
            VisibleChanged += ServiceCalibrationTab_VisibleChanged;
            RefreshValuesOnForm();

            // Both status subscriptions below are removed again in DisconnectEvents, which runs
            // from SpecialDispose.
            TAStringSet procedureStatus = iiAccessor.GetStatusObject("ProcedureStatus") as TAStringSet;
            if (procedureStatus != null)
                procedureStatus.ValueChanged += status_ValueChanged;

            TAIntSet psn = iiAccessor.GetStatusObject("SamplePanNumber") as TAIntSet;
            if (psn != null)
            {
                psn.ValueChanged += panNo_ValueChanged;
                string state = iiAccessor.GetStatusValue("ProcedureStatus");
                // The balance buttons need a pan number above zero and the Idle state. For
                // example, pan 3 while Idle enables them, and pan 0 or a running test disables
                // them. panNo_ValueChanged and SetControlDisabled apply the same rule.
                btnBalanceClearOffset.Enabled = (psn.value > 0) && (state == "Common.Procedure.State.Idle");
                btnBalanceAutoZero.Enabled = (psn.value > 0) && (state == "Common.Procedure.State.Idle");
            }
            // Setting this text raises OnInstrumentSerialChanged. While the cached serial is still
            // null, that handler reads the serial from the instrument and may overwrite this text.
            txtInstrumentSerialNo.Text = iiAccessor.GetInstAccessor() != null ? iiAccessor.GetInstAccessor().Startup.InstSerial : string.Empty;
        }
        /// <summary>
        /// The punch-force calibration table as last read from or returned by the instrument. Only
        /// entries 0 and 1 of Measured and Correct are shown and edited, and the text-change
        /// handler uses it as the bound value for the four punch-force boxes.
        /// </summary>
        public TADoubleArraySet PunchForceTable { get; set; }

        /// <summary>
        /// update values on the form from the instrument when it is online
        /// </summary>
        private void RefreshValuesOnForm()
        {
            // Does nothing when the application has no thermal instrument or the instrument is
            // offline, so the boxes keep whatever they showed before.
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null && !instrumentThermal.Accessor.Startup.InstOffline)
                {
                    // Reads the whole table with a GET call and replaces the cached property, so
                    // later comparisons in OnValueTextChanged use the fresh values.
                    PunchForceTable =
                        CastTo<TADoubleArraySet>.From(TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.PunchForceCalibration.Table", typeof(TADoubleArraySet),
                                                                                         instrumentThermal.Accessor.Startup, new object[] { TACommandType.TA_GET, null }));
                    // Setting each text raises OnValueTextChanged, which then finds the text equal
                    // to the table and keeps the punch-force Apply button hidden.
                    txtObserve1.Text = PunchForceTable.Measured[0].ValueF;
                    txtObserve2.Text = PunchForceTable.Measured[1].ValueF;
                    txtCorrected1.Text = PunchForceTable.Correct[0].ValueF;
                    txtCorrected2.Text = PunchForceTable.Correct[1].ValueF;

                    // Fills every control bound through CustomDataLink from the instrument's
                    // custom data object in one pass.
                    CustomDataLink.GetAllDataFromAccessor(instrumentThermal.Accessor, instrumentThermal.Accessor.CustomDataObj, true);
                }
            }
        }

        /// <summary>
        /// Adds Points.max empty rows but fills only the first Points.value rows. With max 10 and
        /// value 2, rows 0 and 1 get data and rows 2 to 9 stay blank. The third column holds
        /// measured minus correct, so 5.00 and 4.80 give 0.20.
        /// </summary>
        private void SetTableWithData(DataGridView dgv, TADoubleArraySet arraySet)
        {
            dgv.Rows.Clear();
            // A null set, or one with no room for points, leaves the grid empty after the clear
            // above.
            if (arraySet != null && arraySet.Points.max > 0)
            {
                dgv.Rows.Add(arraySet.Points.max);
                for (int i = 0; i < arraySet.Points.value; i++)
                {
                    dgv.Rows[i].Cells[0].Value = $"{arraySet.Measured[i].value:F2}";
                    dgv.Rows[i].Cells[1].Value = $"{arraySet.Correct[i].value:F2}";
                    dgv.Rows[i].Cells[2].Value = $"{arraySet.Measured[i].value - arraySet.Correct[i].value:F2}";
                }
            }
        }


        /// <summary>
        /// Finds controls by reflecting over this class's private instance fields, so a control
        /// reached only through a local variable or a parent's Controls collection is not affected.
        /// Labels and non-control fields are skipped.
        /// </summary>
        private void SetControlDisabled(bool disable)
        {
            FieldInfo[] fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (FieldInfo fi in fields)
            {
                var c = fi.GetValue(this) as Control;
                if (c == null || c is Label)
                {
                    continue;
                }
                // Text boxes, combo boxes, grids and apply-style buttons just follow the flag. The
                // balance buttons also need a loaded sample pan and the Idle state, so unlocking
                // does not enable them mid-procedure.
                if (c is TextBox)
                    c.Enabled = !disable;
                else if ((c is Button && c.Name.StartsWith("btnApply")) || c.Name.StartsWith("btnReset") || c.Name.StartsWith("btnGrid"))
                    c.Enabled = !disable;
                else if (c is Button && c.Name.StartsWith("btnBalance"))
                    c.Enabled = !disable && iiAccessor.LoadedSamplePanNumber > 0 && iiAccessor.GetStatusValue("ProcedureStatus") == "Common.Procedure.State.Idle";
                else if (c is DataGridView)
                    c.Enabled = !disable;
                else if (c is ComboBox)
                    c.Enabled = !disable;
            }
        }

        /// <summary>
        /// Reacts to a variable preference change by refreshing the page values.
        /// </summary>
        private void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
        {
            RefreshPageValues();
        }

        private void RefreshPageValues()
        {
        }

        #endregion Constructor Methods and Destructor

        #region "Methods..."

        /// <summary>
        /// Only the run-state event is connected here. The constructor connects the status-object
        /// events, while DisconnectEvents removes all three.
        /// </summary>
        private void ConnectEvents()
        {
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                iicontainer.Instrument.RunStateChanged += Instrument_RunStateChanged;
            }
        }

        /// <summary>
        /// Runs from SpecialDispose. The status objects are fetched again by name to remove the
        /// same handlers that the constructor added.
        /// </summary>
        private void DisconnectEvents()
        {
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                iicontainer.Instrument.RunStateChanged -= Instrument_RunStateChanged;
            }
            TAStringSet procedureStatus = iiAccessor.GetStatusObject("ProcedureStatus") as TAStringSet;
            if (procedureStatus != null)
                procedureStatus.ValueChanged -= status_ValueChanged;
            TAIntSet psn = iiAccessor.GetStatusObject("SamplePanNumber") as TAIntSet;
            if (psn != null)
                psn.ValueChanged -= panNo_ValueChanged;
        }

        /// <summary>
        /// Lets the host create matching view settings, which the constructor then connects to this
        /// view.
        /// </summary>
        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new ServiceCalibrationViewSettings();
        }

        public override void RefreshFromSettings()
        {
        }

        private void ShowOrHideSections()
        {
        }

        #region helpers...

        /// <summary>
        /// Builds a fixed-width text copy of a grid. Headers are padded to 20 characters and cell
        /// values to 25, each followed by "| ".
        /// </summary>
        private string TableToText(DataGridView dgv)
        {
            string text = "";
            foreach (DataGridViewTextBoxColumn col in dgv.Columns)
            {
                string header = col.HeaderText;
                // For example, the header "Measured" has 8 characters and gets 12 spaces. Longer
                // headers are left as they are.
                while (header.Length < 20)
                    header += " ";
                text += header + "| ";
            }
            text += "\n------------------------------------------------------------------\n";
            foreach (DataGridViewRow row in dgv.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // A cell whose value is null is skipped entirely, so the cells after it in
                    // that row move left in the text.
                    if (cell.Value != null)
                    {
                        string value = cell.Value.ToString();
                        while (value.Length < 25)
                            value += " ";
                        text += value + "| ";
                    }
                }
                text += "\n";
            }
            return text;
        }

        /// <summary>
        /// Returns true when the instrument already holds the value or accepts it, and false when
        /// the read fails or the value is outside the instrument's min and max.
        /// </summary>
        private bool CheckAndSendValueToInstrument(IThermalInstrument iInstrument, string key, double value)
        {
            bool ok = false;
            // The instrument's own current set supplies the limits that the new value is checked
            // against.
            TADoubleSet current = (TADoubleSet)TAXmlRpcProxyBase.CallRemoteMethod(key, typeof(TADoubleSet),
                iInstrument.Accessor.Startup, new object[] { TACommandType.TA_GET, null });
            if (current != null)
            {
                // An exact double match needs no write, so an unchanged value costs only the GET
                // call.
                if (current.value.Equals(value))
                {
                    ok = true;
                }
                else
                {
                    // Both limits are inclusive. With min 0 and max 100, the values 0 and 100 are
                    // sent, while 150 shows the range message and returns false.
                    if (current.min <= value && current.max >= value)
                    {
                        current.value = value;
                        TAXmlRpcProxyBase.CallRemoteMethod(key, typeof(TADoubleSet), iInstrument.Accessor.Startup, new object[] { TACommandType.TA_SET, current });
                        ok = true;
                    }
                    else
                    {
                        // The message names the RPC key, the rejected value and both limits, so
                        // the user can see the allowed range.
                        TAMessageBox.Show(MainApp.App.MainForm, Resources.StringError, string.Format(
                            Resources.StringFormat_The_value_for__0__is_out_of_range_at__1__Min_is__2__Max_is__3_, new object[] { key, value,
                            current.min, current.max }), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                    }
                }
            }

            return ok;
        }
        #endregion helpers...

        #endregion "Methods..."

        #region "Events.."

        #region stuff to make the locked controls work.
        /// <summary>
        /// Keeps the balance buttons in step with the loaded pan. It reads the procedure status
        /// again rather than caching it.
        /// </summary>
        private void panNo_ValueChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            string state = iiAccessor.GetStatusValue("ProcedureStatus");
            btnBalanceClearOffset.Enabled = (e.NewValue > 0) && (state == "Common.Procedure.State.Idle");
            btnBalanceAutoZero.Enabled = (e.NewValue > 0) && (state == "Common.Procedure.State.Idle");
        }

        /// <summary>
        /// sender is the tab itself, so its document file name becomes the active calibration
        /// document while the tab is shown.
        /// </summary>
        private void ServiceCalibrationTab_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && iiAccessor.GetInstAccessor() != null)
            {
                DocTabBase tb = sender as DocTabBase;
                if (tb != null)
                {
                    ThermalCalibrationBaseDoc.ActiveDocumentName = tb.Doc.FileName;
                }

                string state = iiAccessor.GetStatusValue("ProcedureStatus");
                // Only the Test state locks the controls. Every other state unlocks them, apart
                // from the extra balance-button conditions.
                SetControlDisabled(state == "Common.Procedure.State.Test");
            }
        }

        /// <summary>
        /// Locks or unlocks editing whenever the instrument's procedure status changes.
        /// </summary>
        private void status_ValueChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
        {
            SetControlDisabled(e.NewValue == "Common.Procedure.State.Test");
        }

        /// <summary>
        /// Run-state changes may arrive on a thread other than the UI thread, so the work is moved
        /// onto the control's thread before any control is touched.
        /// </summary>
        private void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
        {
            // BeginInvoke queues the call and returns at once, so the event source does not wait
            // for the UI.
            if (InvokeRequired)
            {
                BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
            }
            else
            {
                OnRunStateChanged();
            }
        }
        #endregion stuff to make the locked controls work.

        private void OnRunStateChanged()
        {
        }

        /// <summary>
        /// Reads the punch-force table and all bound values from the instrument again.
        /// </summary>
        private void OnRefreshButtonPressed(object sender, EventArgs e)
        {
            RefreshValuesOnForm();

        }

        /// <summary>
        /// Shared TextChanged handler for every bound box and the thermocouple-type combo. It
        /// decides from the control's name which Apply button to show and whether to show a format
        /// error.
        /// </summary>
        private void OnValueTextChanged(object sender, EventArgs e)
        {
            var c = sender as Control;
            if (c != null)
            {
                string name = c.Name;
                // Any earlier error is cleared first, so only the checks below decide whether an
                // error icon is shown.
                errorProvider1.SetError(c, "");
                // The bound value is the instrument-side object held by CustomDataLink for this
                // control, or null when the control is not bound.
                var boundValue = CustomDataLink.ControlInfoDic.ContainsKey(c) ? CustomDataLink.ControlInfoDic[c].RpcMethodResult : null;
                // The punch-force boxes are not bound through the link, so they are compared with
                // the cached table instead.
                if (name == "txtObserve1" || name == "txtObserve2" || name == "txtCorrected1" || name == "txtCorrected2")
                    boundValue = PunchForceTable;
                string text = c.Text;
                if (name == "txtTCSeriaoNo")
                {
                    if (boundValue is TAStringSet)
                    {
                        // A serial-number Apply button shows only for non-empty text that differs
                        // from the instrument value. The comparison is case-sensitive, unlike the
                        // instrument serial check further down.
                        btnApplyTCSerialNo.Visible = boundValue != null && text != ((TAStringSet)boundValue).value && text != "";
                    }
                }
                else if (name == "txtBananceSerialNo")
                {
                    if (boundValue is TAStringSet)
                    {
                        btnApplyBalanceSeriaoNo.Visible = boundValue != null && text != ((TAStringSet)boundValue).value && text != "";
                    }
                }
                else if (name == "txtASSerialNo")
                {
                    if (boundValue is TAStringSet)
                    {
                        btnApplyASSerialNo.Visible = boundValue != null && text != ((TAStringSet)boundValue).value && text != "";
                    }
                }
                else if (name == "txtFurnaceSerialNo")
                {
                    if (boundValue is TAStringSet)
                    {
                        btnApplyFrncSNo.Visible = boundValue != null && text != ((TAStringSet)boundValue).value && text != "";
                    }
                }
                else if (name == "cmbTCType" && iiAccessor.GetInstAccessor() != null)
                {
                    if (boundValue is TAListSet<string>)
                    {
                        // The combo text is compared with the instrument's display string for the
                        // first selected item, so picking the item that is already selected hides
                        // Apply.
                        btnApplyTCType.Visible = boundValue != null && text != iiAccessor.GetInstString(((TAListSet<string>)boundValue).items[((TAListSet<string>)boundValue).selections[0]], iiAccessor.GetInstAccessor().Startup);
                    }
                }
                // Stays 0 when the text does not parse or the bound value is not numeric, and the
                // comparisons below use it as it stands.
                double d = 0;
                // Numeric bound values need text that Double.TryParse accepts in the current
                // culture. A non-empty box with no bound value is flagged as not implemented by
                // the instrument.
                if (boundValue is TADoubleSet || boundValue is TADoubleArraySet)
                {
                    // On a parse failure, focus returns to the box so the error icon is next to
                    // the caret.
                    if (!Double.TryParse(c.Text, out d))
                    {
                        c.Focus();
                        errorProvider1.SetError(c, Resources.StringIncorrect_format);
                    }
                    else
                        errorProvider1.SetError(c, "");
                }
                else if (boundValue == null && !String.IsNullOrEmpty(c.Text))
                    errorProvider1.SetError(c, Resources.StringNot_implemented_by_the_instrument_);

                // The heater and sample temperatures share a single Apply button. For example,
                // typing 25 over an instrument value of 23.5 shows it, and clearing the box hides
                // it.
                if (name == "txtSampleTemp" || name == "txtHeaterTemp")
                {
                    if (boundValue is TADoubleSet)
                    {
                        // With text that does not parse, d is 0. Apply then shows unless the
                        // instrument value is itself 0.
                        btnApplySampleTemp.Visible = !d.Equals(((TADoubleSet)boundValue).value) && text != "";
                    }
                }
                else if ((name == "txtObserve1" || name == "txtObserve2" || name == "txtCorrected1" || name == "txtCorrected2") && PunchForceTable != null)
                {
                    // Each punch-force box is compared with its own entry in the table, so editing
                    // any one of the four shows the shared Apply button.
                    double v = 0;
                    if (name == "txtObserve1")
                        v = PunchForceTable.Measured[0].value;
                    else if (name == "txtObserve2")
                        v = PunchForceTable.Measured[1].value;
                    else if (name == "txtCorrected1")
                        v = PunchForceTable.Correct[0].value;
                    else if (name == "txtCorrected2")
                        v = PunchForceTable.Correct[1].value;
                    btnApplyPunchForce.Visible = boundValue != null && !d.Equals(v) && text != "";
                }
            }
        }

        /// <summary>
        /// Shared click handler for the serial-number, temperature and thermocouple-type Apply
        /// buttons. Each branch saves its control through CustomDataLink and reports whether the
        /// save succeeded.
        /// </summary>
        private void OnApply(object sender, EventArgs e)
        {
            var b = sender as Button;
            if (b != null)
            {
                string name = b.Name;
                bool saved = false;
                if (name == "btnApplySampleTemp")
                {
                    // The heater value is saved first, and the sample value is tried only if that
                    // succeeded. When the heater save fails, the button stays visible and the
                    // sample box is left unsaved.
                    btnApplySampleTemp.Visible = !CustomDataLink.ValidateAndSave(txtHeaterTemp, true);
                    if (!btnApplySampleTemp.Visible)
                        btnApplySampleTemp.Visible = !CustomDataLink.ValidateAndSave(txtSampleTemp, true);
                    // Counts as saved only when both temperatures were saved.
                    saved = !btnApplySampleTemp.Visible;
                }
                else if (name == "btnApplyFrncSNo")
                {
                    saved = CustomDataLink.ValidateAndSave(txtFurnaceSerialNo, true);
                }
                else if (name == "btnApplyTCSerialNo")
                {
                    saved = CustomDataLink.ValidateAndSave(txtTCSeriaoNo, true);
                }
                else if (name == "btnApplyBalanceSeriaoNo")
                {
                    saved = CustomDataLink.ValidateAndSave(txtBananceSerialNo, true);
                }
                else if (name == "btnApplyASSerialNo")
                {
                    saved = CustomDataLink.ValidateAndSave(txtASSerialNo, true);
                }
                else if (name == "btnApplyTCType")
                {
                    // After a saved thermocouple-type change, the reset-timer prompt and its Yes
                    // and No buttons are shown.
                    saved = CustomDataLink.ValidateAndSave(cmbTCType, true);
                    if (saved)
                    {
                        btnNoResetTimer.Visible = true;
                        btnYesResetTime.Visible = true;
                        lblResetTimeCounter.Visible = true;
                    }
                }

                // Every apply button is hidden only when its save succeeded.
                b.Visible = !saved;
            }
        }

        /// <summary>
        /// Writes 0 to both temperature boxes, saves each one through the link, then reloads every
        /// bound value from the instrument so the boxes show what it actually holds.
        /// </summary>
        private void OnResetRoomTemperature(object sender, EventArgs e)
        {
            // The invariant culture keeps the text as "0" whatever the user's locale is.
            txtSampleTemp.Text = 0.ToString(CultureInfo.InvariantCulture);
            CustomDataLink.ValidateAndSave(txtSampleTemp, true);
            txtHeaterTemp.Text = 0.ToString(CultureInfo.InvariantCulture);
            CustomDataLink.ValidateAndSave(txtHeaterTemp, true);
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null)
                {
                    // Unlike RefreshValuesOnForm, this reload does not check whether the
                    // instrument is offline.
                    CustomDataLink.GetAllDataFromAccessor(instrumentThermal.Accessor, instrumentThermal.Accessor.CustomDataObj, true);
                }
            }
        }

        /// <summary>
        /// Opens a punch-force file from the instrument's misc folder in the results pane. The
        /// serial-specific file is tried first and Force.xls second.
        /// </summary>
        private void OnGetPunchFile(object sender, EventArgs e)
        {
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null)
                {
                    // For example, serial 1234 gives "<misc>\1234_PunchForce.lbs".
                    string cpath = String.Format(@"{0}\{1}_PunchForce.lbs", iiAccessor.InstMiscPath, instrumentThermal.SerialNumber);
                    if (!File.Exists(cpath))
                    {
                        // The fallback file is used only when the serial-specific file is missing.
                        string epath = iiAccessor.InstMiscPath + @"\Force.xls";
                        if (!File.Exists(epath))
                        {
                            // The message shows the first, serial-specific path even though both
                            // files were missing.
                            TAMessageBox.Show(MainApp.App.MainForm, Resources.FileAccessError, Resources.PunchForceCannotAccessed + cpath, MessageBoxButtons.OK, MessageBoxIcon.Hand, "");
                            return;
                        }
                        cpath = epath;
                    }
                    // Open the punch force file
                    iiAccessor.OpenDataFilesInResultsPane(new string[] { cpath }, 1, MainApp.App.MainForm);
                }
            }
        }

        /// <summary>
        /// Sends the four edited punch-force values to the instrument as a two-point table and
        /// shows what the instrument returns.
        /// </summary>
        private void OnApplyPunchForceValues(object sender, EventArgs e)
        {
            // A box that does not hold a number keeps its format error, and nothing is applied.
            if (PunchForceTable == null || !Double.TryParse(txtObserve1.Text, out double observe1) || !Double.TryParse(txtObserve2.Text, out double observe2)
                || !Double.TryParse(txtCorrected1.Text, out double corrected1) || !Double.TryParse(txtCorrected2.Text, out double corrected2))
                return;
            // The cached table is changed in place before it is sent, so it holds the edited
            // values even if the instrument call is not made.
            PunchForceTable.Measured[0].value = observe1;
            PunchForceTable.Measured[1].value = observe2;
            PunchForceTable.Correct[0].value = corrected1;
            PunchForceTable.Correct[1].value = corrected2;
            // The point count is always set to 2, because only two pairs are edited here.
            PunchForceTable.Points.value = 2;
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null)
                {
                    // The SET reply replaces the cached table. If the reply is null, the property
                    // becomes null and the boxes keep their text.
                    PunchForceTable = CastTo<TADoubleArraySet>.From(TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.PunchForceCalibration.Table", typeof(TADoubleArraySet),
                           instrumentThermal.Accessor.Startup, new object[] { TACommandType.TA_SET, PunchForceTable }));
                }
            }
            // Writing the returned values back raises OnValueTextChanged for each box, which hides
            // Apply once the text and the table agree.
            if (PunchForceTable != null)
            {
                txtObserve1.Text = PunchForceTable.Measured[0].ValueF;
                txtObserve2.Text = PunchForceTable.Measured[1].ValueF;
                txtCorrected1.Text = PunchForceTable.Correct[0].ValueF;
                txtCorrected2.Text = PunchForceTable.Correct[1].ValueF;
            }
        }

        /// <summary>
        /// Zeroes all four punch-force boxes and applies them at once. Each assignment raises
        /// OnValueTextChanged along the way.
        /// </summary>
        private void OnResetPunchForceValues(object sender, EventArgs e)
        {
            txtObserve1.Text = "0";
            txtObserve2.Text = "0";
            txtCorrected1.Text = "0";
            txtCorrected2.Text = "0";
            // Passing the Apply button as sender makes the call look like a click on it.
            OnApplyPunchForceValues(btnApplyPunchForce, EventArgs.Empty);
        }

        /// <summary>
        /// Sends the auto-zero command to the balance. Nothing is sent without a loaded pan or
        /// while the instrument is offline.
        /// </summary>
        private void btnBalanceAutoZero_Click(object sender, EventArgs e)
        {
            // A pan number of 0 means no pan is loaded. The same condition disables this button in
            // the status handlers.
            if (iiAccessor.LoadedSamplePanNumber == 0)
                return;
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null && !instrumentThermal.Accessor.Startup.InstOffline)
                {
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Transducer.Cmd.WeightAutoZero", instrumentThermal.Accessor.Startup);
                }
            }
        }

        /// <summary>
        /// Sends the clear-offset command to the balance under the same conditions as auto zero: a
        /// loaded pan and an online instrument.
        /// </summary>
        private void btnClearOffset_Click(object sender, EventArgs e)
        {
            if (iiAccessor.LoadedSamplePanNumber == 0)
                return;
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null && !instrumentThermal.Accessor.Startup.InstOffline)
                {
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Transducer.Cmd.WeightClearOffset", instrumentThermal.Accessor.Startup);
                }
            }
        }
        /// <summary>
        /// Hides the reset-timer prompt and reports that the instrument does not support the reset.
        /// </summary>
        private void btnYesResetTime_Click(object sender, EventArgs e)
        {
            btnYesResetTime.Visible = false;
            btnNoResetTimer.Visible = false;
            lblResetTimeCounter.Visible = false;

            TAMessageBox.Show(MainApp.App.MainForm, Resources.StringError, Resources.Embedded_has_not_implemented_, MessageBoxButtons.OK, MessageBoxIcon.Hand, "");
        }
        /// <summary>
        /// Hides the reset-timer prompt, as the Yes button does, and shows the same not-implemented
        /// message.
        /// </summary>
        private void butNoResetTimer_Click(object sender, EventArgs e)
        {
            btnYesResetTime.Visible = false;
            btnNoResetTimer.Visible = false;
            lblResetTimeCounter.Visible = false;
            //Embedded has not implemented.
            TAMessageBox.Show(MainApp.App.MainForm, Resources.StringError, Resources.Embedded_has_not_implemented_, MessageBoxButtons.OK, MessageBoxIcon.Hand, "");
        }
        #region "Form-Level Events"

        /// <summary>
        /// Cleanup for the host to call. It clears the form, removes the instrument and status
        /// event handlers, then detaches the view settings. Nothing happens when disposing is
        /// false.
        /// </summary>
        public void SpecialDispose(bool disposing)
        {
            if (disposing)
            {
                DisposeForm();
                DisconnectEvents();

                // viewSettings is null when the settings passed to the constructor were not
                // ServiceCalibrationViewSettings, and there is no view to disconnect.
                viewSettings?.DisconnectView();
                
            }
        }

        private void DisposeForm()
        {
        }
        #endregion "Form-Level Events"

        #endregion "Events.."

        /// <summary>
        /// Asks for confirmation, writes the typed serial number to the instrument, then asks the
        /// application to clear its cache and shut down.
        /// </summary>
        private void btnApplyInstSerialNo_Click(object sender, EventArgs e)
        {
            if (TAMessageBox.Show(MainApp.App.MainForm, Resources.Warning, Resources.ChangeInstSerialNumberWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                // The new serial number is sent as a bare string set that carries only the value.
                var newSerialNumber = new TAStringSet { value = txtInstrumentSerialNo.Text };
                if (instrumentThermal != null)
                {
                    // The value returned by the SET call becomes the cached serial. A null reply
                    // leaves the cache null and skips the updates below.
                    instrumentSerialNumber =
                        ((TAStringSet)TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Hub.USBSetting.TransducerSerialNumber", typeof(TAStringSet),
                            instrumentThermal.Accessor.Startup, new object[] { TACommandType.TA_SET, newSerialNumber }))?.value;
                    if (instrumentSerialNumber != null)
                    {
                        // The startup record and the text box take the instrument's returned
                        // serial, which may differ from the typed text.
                        instrumentThermal.Accessor.Startup.InstSerial = instrumentSerialNumber;
                        txtInstrumentSerialNo.Text = instrumentSerialNumber;
                        // The text box was just set to the same string, so this always hides
                        // Apply.
                        btnApplyInstrumentSerialNo.Visible = (instrumentSerialNumber.ToLower() != txtInstrumentSerialNo.Text.ToLower());
                    }
                }
            }
            // Runs whenever the user confirmed, whether or not the serial number was written.
            EmbeddedUpgrade.NotifyClearCacheAndShutdown();
        }

        /// <summary>
        /// Shows the instrument-serial Apply button only when the text differs from the
        /// instrument's serial, ignoring case. For example, "ab12" against "AB12" keeps it hidden.
        /// </summary>
        private void OnInstrumentSerialChanged(object sender, EventArgs e)
        {
            // The first change reads the serial from the instrument and caches it, so later
            // keystrokes compare with the cache without another call.
            if (instrumentSerialNumber == null)
            {
                IHasInstrument iicontainer = MainApp.App as IHasInstrument;
                if (iicontainer != null)
                {
                    IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                    if (instrumentThermal != null)
                    {
                        instrumentSerialNumber =
                            ((TAStringSet)TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Hub.USBSetting.TransducerSerialNumber",
                                                                             typeof(TAStringSet),
                                                                             instrumentThermal.Accessor.Startup, new object[] { TACommandType.TA_GET, null }))?.value;
                        if (instrumentSerialNumber != null)
                        {
                            instrumentThermal.Accessor.Startup.InstSerial = instrumentSerialNumber;
                            // Setting the text here raises this handler again. The cache is no
                            // longer null by then, so it only compares and does not read again.
                            txtInstrumentSerialNo.Text = instrumentSerialNumber;
                        }
                    }
                }
            }
            // The comparison ignores case. If the serial number could not be read it is still null
            // here, and Apply stays hidden.
            btnApplyInstrumentSerialNo.Visible = instrumentSerialNumber != null && instrumentSerialNumber.ToLower() != txtInstrumentSerialNo.Text.ToLower();
        }

        /// <summary>
        /// Runs once when the tab loads.
        /// </summary>
        private void ServiceCalibrationTab_Load(object sender, EventArgs e)
        {
            IHasInstrument iicontainer = MainApp.App as IHasInstrument;
            if (iicontainer != null)
            {
                IThermalInstrument instrumentThermal = iicontainer.Instrument as IThermalInstrument;
                if (instrumentThermal != null)
                {
                    // The error-and-warning button is shown only when the user level is exactly
                    // "Service".
                    btnShowInstError.Visible = instrumentThermal.Accessor.Startup.UserLevel == "Service";
                }
            }
        }

        /// <summary>
        /// Asks the instrument accessor to show the instrument's errors and warnings.
        /// </summary>
        private void btnShowInstError_Click(object sender, EventArgs e)
        {
            iiAccessor.ShowInstrumentErrorAndWarning();
        }

        /// <summary>
        /// Creates and lays out every control and attaches the event handlers. Each bound box is
        /// registered with CustomDataLink by an RPC name that carries its set type in brackets, and
        /// that type decides how OnValueTextChanged compares the box. The components container owns
        /// the error provider and the data link. The thermocouple-type combo raises
        /// OnValueTextChanged for both text and selection changes. The heater temperature box is
        /// read-only, so it changes only through a reload or the reset.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceCalibrationTab));
            triosHeaderControl1 = new TriosHeaderControl();
            optionsBorderBox1 = new OptionsBorderBox();
            label2 = new Label();
            label6 = new Label();
            label9 = new Label();
            controlExpanderPunchForce = new ControlExpander();
            panelPunchForce = new Panel();
            txtCorrected2 = new TextBox();
            txtCorrected1 = new TextBox();
            textBox7 = new TextBox();
            button5 = new Button();
            txtObserve2 = new TextBox();
            textBox11 = new TextBox();
            txtObserve1 = new TextBox();
            btnResetPunchForce = new Button();
            btnApplyPunchForce = new Button();
            textBox8 = new TextBox();
            textBox6 = new TextBox();
            textBox5 = new TextBox();
            txtTCSeriaoNo = new TextBox();
            btnApplyTCSerialNo = new Button();
            controlExpanderRmTemp = new ControlExpander();
            pnlRoomTemp = new Panel();
            lbltxtHeaterTemp = new Label();
            lbltxtSampleTemp = new Label();
            btnResetRoomTemp = new Button();
            label15 = new Label();
            btnApplySampleTemp = new Button();
            label7 = new Label();
            txtHeaterTemp = new TextBox();
            txtSampleTemp = new TextBox();
            lblResetTimeCounter = new Label();
            btnYesResetTime = new Button();
            btnNoResetTimer = new Button();
            optionsBorderBox2 = new OptionsBorderBox();
            label5 = new Label();
            txtBananceSerialNo = new TextBox();
            btnApplyBalanceSeriaoNo = new Button();
            btnBalanceAutoZero = new Button();
            optionsBorderBox3 = new OptionsBorderBox();
            label12 = new Label();
            txtASSerialNo = new TextBox();
            btnApplyASSerialNo = new Button();
            controlExpanderHistory = new ControlExpander();
            pnlHistory = new Panel();
            txtFurnaceSerialNo = new TextBox();
            errorProvider1 = new ErrorProvider(components);
            optionsBorderBox4 = new OptionsBorderBox();
            btnApplyFrncSNo = new Button();
            cmbTCType = new ComboBox();
            btnApplyTCType = new Button();
            btnBalanceClearOffset = new Button();
            label66 = new Label();
            txtInstrumentSerialNo = new TextBox();
            btnApplyInstrumentSerialNo = new Button();
            optionsBorderBox5 = new OptionsBorderBox();
            panel1 = new Panel();
            panel2 = new Panel();
            btnShowInstError = new Button();
            autoSampler1 = new AutoSampler();
            hubControl1 = new HubControl();
            gdm1 = new GDM();
            CustomDataLink = new TARpcDataLink(components);
            panelPunchForce.SuspendLayout();
            pnlRoomTemp.SuspendLayout();
            ((ISupportInitialize)errorProvider1).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(triosHeaderControl1, "triosHeaderControl1");
            triosHeaderControl1.HeaderImage = Resources.toolbox;
            triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // optionsBorderBox1
            // 
            resources.ApplyResources(optionsBorderBox1, "optionsBorderBox1");
            optionsBorderBox1.BackColor = SystemColors.Window;
            optionsBorderBox1.Name = "optionsBorderBox1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // controlExpanderPunchForce
            // 
            controlExpanderPunchForce.AttachedPanel = panelPunchForce;
            controlExpanderPunchForce.BackColor = Color.Transparent;
            controlExpanderPunchForce.ExclusiveOpen = false;
            controlExpanderPunchForce.ExpandedState = true;
            resources.ApplyResources(controlExpanderPunchForce, "controlExpanderPunchForce");
            controlExpanderPunchForce.ForeColor = Color.FromArgb(21, 66, 139);
            controlExpanderPunchForce.ForwardFocus = false;
            controlExpanderPunchForce.Name = "controlExpanderPunchForce";
            controlExpanderPunchForce.SimpleExpander = true;
            // 
            // panelPunchForce
            // 
            panelPunchForce.Controls.Add(txtCorrected2);
            panelPunchForce.Controls.Add(txtCorrected1);
            panelPunchForce.Controls.Add(textBox7);
            panelPunchForce.Controls.Add(button5);
            panelPunchForce.Controls.Add(txtObserve2);
            panelPunchForce.Controls.Add(textBox11);
            panelPunchForce.Controls.Add(txtObserve1);
            panelPunchForce.Controls.Add(btnResetPunchForce);
            panelPunchForce.Controls.Add(btnApplyPunchForce);
            panelPunchForce.Controls.Add(textBox8);
            panelPunchForce.Controls.Add(textBox6);
            panelPunchForce.Controls.Add(textBox5);
            resources.ApplyResources(panelPunchForce, "panelPunchForce");
            panelPunchForce.Name = "panelPunchForce";
            // 
            // txtCorrected2
            // 
            errorProvider1.SetIconPadding(txtCorrected2, (int)resources.GetObject("txtCorrected2.IconPadding"));
            resources.ApplyResources(txtCorrected2, "txtCorrected2");
            txtCorrected2.Name = "txtCorrected2";
            txtCorrected2.TextChanged += OnValueTextChanged;
            // 
            // txtCorrected1
            // 
            errorProvider1.SetIconPadding(txtCorrected1, (int)resources.GetObject("txtCorrected1.IconPadding"));
            resources.ApplyResources(txtCorrected1, "txtCorrected1");
            txtCorrected1.Name = "txtCorrected1";
            txtCorrected1.TextChanged += OnValueTextChanged;
            // 
            // textBox7
            // 
            resources.ApplyResources(textBox7, "textBox7");
            textBox7.Name = "textBox7";
            textBox7.ReadOnly = true;
            textBox7.TabStop = false;
            // 
            // button5
            // 
            resources.ApplyResources(button5, "button5");
            button5.Name = "button5";
            button5.UseVisualStyleBackColor = true;
            button5.Click += OnGetPunchFile;
            // 
            // txtObserve2
            // 
            errorProvider1.SetIconPadding(txtObserve2, (int)resources.GetObject("txtObserve2.IconPadding"));
            resources.ApplyResources(txtObserve2, "txtObserve2");
            txtObserve2.Name = "txtObserve2";
            txtObserve2.TextChanged += OnValueTextChanged;
            // 
            // textBox11
            // 
            resources.ApplyResources(textBox11, "textBox11");
            textBox11.Name = "textBox11";
            textBox11.ReadOnly = true;
            textBox11.TabStop = false;
            // 
            // txtObserve1
            // 
            errorProvider1.SetIconPadding(txtObserve1, (int)resources.GetObject("txtObserve1.IconPadding"));
            resources.ApplyResources(txtObserve1, "txtObserve1");
            txtObserve1.Name = "txtObserve1";
            txtObserve1.TextChanged += OnValueTextChanged;
            // 
            // btnResetPunchForce
            // 
            resources.ApplyResources(btnResetPunchForce, "btnResetPunchForce");
            btnResetPunchForce.Name = "btnResetPunchForce";
            btnResetPunchForce.UseVisualStyleBackColor = true;
            btnResetPunchForce.Click += OnResetPunchForceValues;
            // 
            // btnApplyPunchForce
            // 
            resources.ApplyResources(btnApplyPunchForce, "btnApplyPunchForce");
            btnApplyPunchForce.Name = "btnApplyPunchForce";
            btnApplyPunchForce.UseVisualStyleBackColor = true;
            btnApplyPunchForce.Click += OnApplyPunchForceValues;
            // 
            // textBox8
            // 
            resources.ApplyResources(textBox8, "textBox8");
            textBox8.Name = "textBox8";
            textBox8.ReadOnly = true;
            textBox8.TabStop = false;
            // 
            // textBox6
            // 
            resources.ApplyResources(textBox6, "textBox6");
            textBox6.Name = "textBox6";
            textBox6.ReadOnly = true;
            textBox6.TabStop = false;
            // 
            // textBox5
            // 
            resources.ApplyResources(textBox5, "textBox5");
            textBox5.Name = "textBox5";
            textBox5.ReadOnly = true;
            textBox5.TabStop = false;
            // 
            // txtTCSeriaoNo
            // 
            txtTCSeriaoNo.CausesValidation = false;
            errorProvider1.SetIconPadding(txtTCSeriaoNo, (int)resources.GetObject("txtTCSeriaoNo.IconPadding"));
            resources.ApplyResources(txtTCSeriaoNo, "txtTCSeriaoNo");
            txtTCSeriaoNo.Name = "txtTCSeriaoNo";
            CustomDataLink.SetRpcFieldName(txtTCSeriaoNo, "Instrument.CustomDataObjs.Transducer_USBSetting_ThermocoupleSerialNumber [TAStringSet]");
            txtTCSeriaoNo.TextChanged += OnValueTextChanged;
            // 
            // btnApplyTCSerialNo
            // 
            resources.ApplyResources(btnApplyTCSerialNo, "btnApplyTCSerialNo");
            btnApplyTCSerialNo.Name = "btnApplyTCSerialNo";
            btnApplyTCSerialNo.UseVisualStyleBackColor = true;
            btnApplyTCSerialNo.Click += OnApply;
            // 
            // controlExpanderRmTemp
            // 
            controlExpanderRmTemp.AttachedPanel = pnlRoomTemp;
            controlExpanderRmTemp.BackColor = Color.Transparent;
            controlExpanderRmTemp.ExclusiveOpen = false;
            controlExpanderRmTemp.ExpandedState = true;
            resources.ApplyResources(controlExpanderRmTemp, "controlExpanderRmTemp");
            controlExpanderRmTemp.ForeColor = Color.FromArgb(21, 66, 139);
            controlExpanderRmTemp.ForwardFocus = false;
            controlExpanderRmTemp.Name = "controlExpanderRmTemp";
            controlExpanderRmTemp.SimpleExpander = true;
            // 
            // pnlRoomTemp
            // 
            pnlRoomTemp.Controls.Add(lbltxtHeaterTemp);
            pnlRoomTemp.Controls.Add(lbltxtSampleTemp);
            pnlRoomTemp.Controls.Add(btnResetRoomTemp);
            pnlRoomTemp.Controls.Add(label15);
            pnlRoomTemp.Controls.Add(btnApplySampleTemp);
            pnlRoomTemp.Controls.Add(label7);
            pnlRoomTemp.Controls.Add(txtHeaterTemp);
            pnlRoomTemp.Controls.Add(txtSampleTemp);
            resources.ApplyResources(pnlRoomTemp, "pnlRoomTemp");
            pnlRoomTemp.Name = "pnlRoomTemp";
            // 
            // lbltxtHeaterTemp
            // 
            resources.ApplyResources(lbltxtHeaterTemp, "lbltxtHeaterTemp");
            lbltxtHeaterTemp.Name = "lbltxtHeaterTemp";
            // 
            // lbltxtSampleTemp
            // 
            resources.ApplyResources(lbltxtSampleTemp, "lbltxtSampleTemp");
            lbltxtSampleTemp.Name = "lbltxtSampleTemp";
            // 
            // btnResetRoomTemp
            // 
            resources.ApplyResources(btnResetRoomTemp, "btnResetRoomTemp");
            btnResetRoomTemp.Name = "btnResetRoomTemp";
            btnResetRoomTemp.UseVisualStyleBackColor = true;
            btnResetRoomTemp.Click += OnResetRoomTemperature;
            // 
            // label15
            // 
            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";
            // 
            // btnApplySampleTemp
            // 
            resources.ApplyResources(btnApplySampleTemp, "btnApplySampleTemp");
            btnApplySampleTemp.Name = "btnApplySampleTemp";
            btnApplySampleTemp.UseVisualStyleBackColor = true;
            btnApplySampleTemp.Click += OnApply;
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // txtHeaterTemp
            // 
            txtHeaterTemp.CausesValidation = false;
            errorProvider1.SetIconPadding(txtHeaterTemp, (int)resources.GetObject("txtHeaterTemp.IconPadding"));
            resources.ApplyResources(txtHeaterTemp, "txtHeaterTemp");
            txtHeaterTemp.Name = "txtHeaterTemp";
            txtHeaterTemp.ReadOnly = true;
            CustomDataLink.SetRpcFieldName(txtHeaterTemp, "Instrument.CustomDataObjs.Transducer_USBSetting_RoomTempCal_HeaterCalTemp [TADoubleSet]");
            txtHeaterTemp.TextChanged += OnValueTextChanged;
            // 
            // txtSampleTemp
            // 
            txtSampleTemp.CausesValidation = false;
            errorProvider1.SetIconPadding(txtSampleTemp, (int)resources.GetObject("txtSampleTemp.IconPadding"));
            resources.ApplyResources(txtSampleTemp, "txtSampleTemp");
            txtSampleTemp.Name = "txtSampleTemp";
            CustomDataLink.SetRpcFieldName(txtSampleTemp, "Instrument.CustomDataObjs.Transducer_USBSetting_RoomTempCal_SampleCalTemp [TADoubleSet]");
            txtSampleTemp.TextChanged += OnValueTextChanged;
            // 
            // lblResetTimeCounter
            // 
            resources.ApplyResources(lblResetTimeCounter, "lblResetTimeCounter");
            lblResetTimeCounter.Name = "lblResetTimeCounter";
            // 
            // btnYesResetTime
            // 
            resources.ApplyResources(btnYesResetTime, "btnYesResetTime");
            btnYesResetTime.Name = "btnYesResetTime";
            btnYesResetTime.UseVisualStyleBackColor = true;
            btnYesResetTime.Click += btnYesResetTime_Click;
            // 
            // btnNoResetTimer
            // 
            resources.ApplyResources(btnNoResetTimer, "btnNoResetTimer");
            btnNoResetTimer.Name = "btnNoResetTimer";
            btnNoResetTimer.UseVisualStyleBackColor = true;
            btnNoResetTimer.Click += butNoResetTimer_Click;
            // 
            // optionsBorderBox2
            // 
            resources.ApplyResources(optionsBorderBox2, "optionsBorderBox2");
            optionsBorderBox2.BackColor = SystemColors.Window;
            optionsBorderBox2.Name = "optionsBorderBox2";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // txtBananceSerialNo
            // 
            txtBananceSerialNo.CausesValidation = false;
            errorProvider1.SetIconPadding(txtBananceSerialNo, (int)resources.GetObject("txtBananceSerialNo.IconPadding"));
            resources.ApplyResources(txtBananceSerialNo, "txtBananceSerialNo");
            txtBananceSerialNo.Name = "txtBananceSerialNo";
            CustomDataLink.SetRpcFieldName(txtBananceSerialNo, "Instrument.CustomDataObjs.Transducer_USBSetting_BalanceSerialNumber [TAStringSet]");
            txtBananceSerialNo.TextChanged += OnValueTextChanged;
            // 
            // btnApplyBalanceSeriaoNo
            // 
            resources.ApplyResources(btnApplyBalanceSeriaoNo, "btnApplyBalanceSeriaoNo");
            btnApplyBalanceSeriaoNo.Name = "btnApplyBalanceSeriaoNo";
            btnApplyBalanceSeriaoNo.UseVisualStyleBackColor = true;
            btnApplyBalanceSeriaoNo.Click += OnApply;
            // 
            // btnBalanceAutoZero
            // 
            resources.ApplyResources(btnBalanceAutoZero, "btnBalanceAutoZero");
            btnBalanceAutoZero.Name = "btnBalanceAutoZero";
            btnBalanceAutoZero.UseVisualStyleBackColor = true;
            btnBalanceAutoZero.Click += btnBalanceAutoZero_Click;
            // 
            // optionsBorderBox3
            // 
            resources.ApplyResources(optionsBorderBox3, "optionsBorderBox3");
            optionsBorderBox3.BackColor = SystemColors.Window;
            optionsBorderBox3.Name = "optionsBorderBox3";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // txtASSerialNo
            // 
            txtASSerialNo.CausesValidation = false;
            errorProvider1.SetIconPadding(txtASSerialNo, (int)resources.GetObject("txtASSerialNo.IconPadding"));
            resources.ApplyResources(txtASSerialNo, "txtASSerialNo");
            txtASSerialNo.Name = "txtASSerialNo";
            CustomDataLink.SetRpcFieldName(txtASSerialNo, "Instrument.CustomDataObjs.AutoSampler_SerialNumber [TAStringSet]");
            txtASSerialNo.TextChanged += OnValueTextChanged;
            // 
            // btnApplyASSerialNo
            // 
            resources.ApplyResources(btnApplyASSerialNo, "btnApplyASSerialNo");
            btnApplyASSerialNo.Name = "btnApplyASSerialNo";
            btnApplyASSerialNo.UseVisualStyleBackColor = true;
            btnApplyASSerialNo.Click += OnApply;
            // 
            // controlExpanderHistory
            // 
            controlExpanderHistory.AttachedPanel = pnlHistory;
            controlExpanderHistory.BackColor = Color.Transparent;
            controlExpanderHistory.ExclusiveOpen = false;
            controlExpanderHistory.ExpandedState = true;
            resources.ApplyResources(controlExpanderHistory, "controlExpanderHistory");
            controlExpanderHistory.ForeColor = Color.FromArgb(21, 66, 139);
            controlExpanderHistory.ForwardFocus = false;
            controlExpanderHistory.Name = "controlExpanderHistory";
            controlExpanderHistory.SimpleExpander = true;
            // 
            // pnlHistory
            // 
            resources.ApplyResources(pnlHistory, "pnlHistory");
            pnlHistory.Name = "pnlHistory";
            // 
            // txtFurnaceSerialNo
            // 
            txtFurnaceSerialNo.CausesValidation = false;
            errorProvider1.SetIconPadding(txtFurnaceSerialNo, (int)resources.GetObject("txtFurnaceSerialNo.IconPadding"));
            resources.ApplyResources(txtFurnaceSerialNo, "txtFurnaceSerialNo");
            txtFurnaceSerialNo.Name = "txtFurnaceSerialNo";
            CustomDataLink.SetRpcFieldName(txtFurnaceSerialNo, "Instrument.CustomDataObjs.Transducer_USBSetting_FurnaceSerialNumber [TAStringSet]");
            txtFurnaceSerialNo.TextChanged += OnValueTextChanged;
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // optionsBorderBox4
            // 
            resources.ApplyResources(optionsBorderBox4, "optionsBorderBox4");
            optionsBorderBox4.BackColor = SystemColors.Window;
            optionsBorderBox4.Name = "optionsBorderBox4";
            // 
            // btnApplyFrncSNo
            // 
            resources.ApplyResources(btnApplyFrncSNo, "btnApplyFrncSNo");
            btnApplyFrncSNo.Name = "btnApplyFrncSNo";
            btnApplyFrncSNo.UseVisualStyleBackColor = true;
            btnApplyFrncSNo.Click += OnApply;
            // 
            // cmbTCType
            // 
            cmbTCType.CausesValidation = false;
            cmbTCType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTCType.FormattingEnabled = true;
            resources.ApplyResources(cmbTCType, "cmbTCType");
            cmbTCType.Name = "cmbTCType";
            CustomDataLink.SetRpcFieldName(cmbTCType, "Instrument.CustomDataObjs.Transducer_TGAThermoTypeList [TAListSet`1]");
            cmbTCType.TextChanged += OnValueTextChanged;
            cmbTCType.SelectedIndexChanged += OnValueTextChanged;
            // 
            // btnApplyTCType
            // 
            resources.ApplyResources(btnApplyTCType, "btnApplyTCType");
            btnApplyTCType.Name = "btnApplyTCType";
            btnApplyTCType.UseVisualStyleBackColor = true;
            btnApplyTCType.Click += OnApply;
            // 
            // btnBalanceClearOffset
            // 
            resources.ApplyResources(btnBalanceClearOffset, "btnBalanceClearOffset");
            btnBalanceClearOffset.Name = "btnBalanceClearOffset";
            btnBalanceClearOffset.UseVisualStyleBackColor = true;
            btnBalanceClearOffset.Click += btnClearOffset_Click;
            // 
            // label66
            // 
            resources.ApplyResources(label66, "label66");
            label66.Name = "label66";
            // 
            // txtInstrumentSerialNo
            // 
            resources.ApplyResources(txtInstrumentSerialNo, "txtInstrumentSerialNo");
            txtInstrumentSerialNo.Name = "txtInstrumentSerialNo";
            txtInstrumentSerialNo.TextChanged += OnInstrumentSerialChanged;
            // 
            // btnApplyInstrumentSerialNo
            // 
            resources.ApplyResources(btnApplyInstrumentSerialNo, "btnApplyInstrumentSerialNo");
            btnApplyInstrumentSerialNo.Name = "btnApplyInstrumentSerialNo";
            btnApplyInstrumentSerialNo.UseVisualStyleBackColor = true;
            btnApplyInstrumentSerialNo.Click += btnApplyInstSerialNo_Click;
            // 
            // optionsBorderBox5
            // 
            resources.ApplyResources(optionsBorderBox5, "optionsBorderBox5");
            optionsBorderBox5.BackColor = SystemColors.Window;
            optionsBorderBox5.Name = "optionsBorderBox5";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(label5);
            panel1.Controls.Add(optionsBorderBox2);
            panel1.Controls.Add(txtBananceSerialNo);
            panel1.Controls.Add(btnApplyBalanceSeriaoNo);
            panel1.Controls.Add(btnBalanceAutoZero);
            panel1.Controls.Add(btnBalanceClearOffset);
            panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(panelPunchForce);
            panel2.Controls.Add(label12);
            panel2.Controls.Add(optionsBorderBox3);
            panel2.Controls.Add(txtASSerialNo);
            panel2.Controls.Add(controlExpanderPunchForce);
            panel2.Controls.Add(btnApplyASSerialNo);
            panel2.Name = "panel2";
            // 
            // btnShowInstError
            // 
            resources.ApplyResources(btnShowInstError, "btnShowInstError");
            btnShowInstError.Name = "btnShowInstError";
            btnShowInstError.UseVisualStyleBackColor = true;
            btnShowInstError.Click += btnShowInstError_Click;
            // 
            // autoSampler1
            // 
            autoSampler1.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(autoSampler1, "autoSampler1");
            autoSampler1.Name = "autoSampler1";
            // 
            // hubControl1
            // 
            hubControl1.BackColor = SystemColors.Window;
            resources.ApplyResources(hubControl1, "hubControl1");
            hubControl1.Name = "hubControl1";
            // 
            // gdm1
            // 
            gdm1.BackColor = SystemColors.Window;
            resources.ApplyResources(gdm1, "gdm1");
            gdm1.Name = "gdm1";
            // 
            // CustomDataLink
            // 
            CustomDataLink.accessor = null;
            CustomDataLink.AutoGetData = true;
            CustomDataLink.ClientInterface = "TAInstInterface";
            CustomDataLink.IncludeUnitInTextBox = false;
            CustomDataLink.InstObjNamespace = "Instrument.CustomDataObjs";
            CustomDataLink.InstType = "NGTGA";
            CustomDataLink.MainAssembly = "InstrumentControl";
            CustomDataLink.ParentForm = null;
            CustomDataLink.Tag = null;
            // 
            // ServiceCalibrationTab
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(autoSampler1);
            Controls.Add(btnShowInstError);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(hubControl1);
            Controls.Add(optionsBorderBox5);
            Controls.Add(gdm1);
            Controls.Add(label66);
            Controls.Add(txtInstrumentSerialNo);
            Controls.Add(btnApplyInstrumentSerialNo);
            Controls.Add(cmbTCType);
            Controls.Add(pnlHistory);
            Controls.Add(pnlRoomTemp);
            Controls.Add(btnYesResetTime);
            Controls.Add(btnNoResetTimer);
            Controls.Add(btnApplyFrncSNo);
            Controls.Add(btnApplyTCType);
            Controls.Add(btnApplyTCSerialNo);
            Controls.Add(controlExpanderHistory);
            Controls.Add(controlExpanderRmTemp);
            Controls.Add(txtFurnaceSerialNo);
            Controls.Add(txtTCSeriaoNo);
            Controls.Add(label9);
            Controls.Add(label6);
            Controls.Add(optionsBorderBox1);
            Controls.Add(lblResetTimeCounter);
            Controls.Add(label2);
            Controls.Add(triosHeaderControl1);
            Controls.Add(optionsBorderBox4);
            Name = "ServiceCalibrationTab";
            Load += ServiceCalibrationTab_Load;
            panelPunchForce.ResumeLayout(false);
            panelPunchForce.PerformLayout();
            pnlRoomTemp.ResumeLayout(false);
            pnlRoomTemp.PerformLayout();
            ((ISupportInitialize)errorProvider1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Signature for the parameterless callback that Instrument_RunStateChanged passes to
        /// BeginInvoke.
        /// </summary>
        private delegate void NoParametersDelegate();
    }
}
