/*
 * Docked panel for driving the autosampler: loading, unloading, bringing a pan to the front,
 * taring one pan, and toolbar commands. The constructor subscribes to the status block's sample
 * pan number, so the pan label and the load/unload buttons follow which pan is loaded, and Dispose
 * drops that subscription. Each action handler first asks the instrument whether the autosampler
 * is in calibration mode, then requires a state containing "idle", and only then makes remote
 * calls. Otherwise it shows a warning. Typed pan numbers are 1-based; load and tare send them as
 * 0-based indexes, while pan-to-front sends the number unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.ThermalInstruments.NGTGA.Options;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.ControlPanels
{
    /// <summary>
    /// Represents the AutoSampler control panel.
    /// </summary>
    public sealed class AutoSampler : DockCntrlBase
    {
        #region private fields...

        /// <summary>
        /// IInteractiveInstrument interface, giving access to various other objects inside this instrument.
        /// </summary>
        private readonly iiAccessor accessor;

        private ToolStripNoDrag toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFurnace;
        private System.Windows.Forms.ToolStripButton toolStripButtonReset;
        private System.Windows.Forms.ToolStripButton toolStripButtonPark;
        private System.Windows.Forms.ToolStripButton toolStripButtonOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Shares ButtonApplyLoadPan with buttonPanToFront; the handler tells them apart by
        /// comparing sender.
        /// </summary>
        private System.Windows.Forms.Button buttonLoadSample;
        private System.Windows.Forms.TextBox editLoadSamplePanNumber;
        /// <summary>
        /// Its enabled state is always the opposite of buttonLoadSample's when the pan number is
        /// positive or zero; a negative number disables both.
        /// </summary>
        private System.Windows.Forms.ToolStripButton buttonUnloadSample;
        private System.Windows.Forms.Button buttonPanToFront;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSamplePan;
        private System.Windows.Forms.TextBox txtPanNoToFront;
        private System.Windows.Forms.TextBox editTarePanNumber;
        /// <summary>
        /// Acts as the tare button: its Click goes to OnTareSinglePan, which reads the pan from
        /// editTarePanNumber.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;

        #endregion private fields...

        #region constructor...

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoSampler"/> class.
        /// </summary>
        public AutoSampler(iiAccessor accessor)
        {
            // Stored before anything else because every handler passes accessor.Startup to its
            // remote calls.
            this.accessor = accessor;
            InitializeComponent();

            // The other toolbar tags are fixed in InitializeComponent, but this one is built at
            // run time from the separator and the options panel name. OnButtonClick wraps the
            // sender in a MenuItemWrapper, so this tag becomes the command handed to the
            // application.
            toolStripButtonOptions.Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator + OptionAutoSampler.panelName;
            Dock = DockStyle.Fill;

            // When offline, nothing is subscribed, so the label and both buttons keep the state
            // they were given at design time.
            if (!accessor.Startup.InstOffline)
            {
                // The field is looked up by name, and the type test below also rejects null, so a
                // missing or differently typed field leaves the panel unlinked.
                object autoSamplerPanTag = iiAccessor.GetObjectField("SamplePanNumber", iiAccessor.StatusBlockParameters);
                if (autoSamplerPanTag is TADataSet<int>)
                {
                    labelSamplePan.Text = (autoSamplerPanTag as TADataSet<int>).value.ToString(CultureInfo.InvariantCulture);
                    (autoSamplerPanTag as TADataSet<int>).Name = "SamplePanNumber";
                    (autoSamplerPanTag as TADataSet<int>).ValueChanged -= OnSamplePanChanged;
                    (autoSamplerPanTag as TADataSet<int>).ValueChanged += OnSamplePanChanged;
                    // A loaded pan number of 0 means no pan is loaded, so loading is allowed only
                    // then and unloading only when a pan is present. For example, with pan 3
                    // loaded, Load is disabled and the Unload tooltip is formatted with 3.
                    buttonLoadSample.Enabled = iiAccessor.LoadedSamplePanNumber == 0;
                    buttonUnloadSample.Enabled = iiAccessor.LoadedSamplePanNumber > 0;
                    buttonUnloadSample.ToolTipText = buttonUnloadSample.Enabled ? String.Format(Resources.StringFormat_Unload_sample_pan__0_, iiAccessor.LoadedSamplePanNumber) : "";
                }
            }
        }

        /// <summary>
        /// Repeats the constructor's logic using the new value from the status block, so the label,
        /// buttons and tooltip stay in step after each change.
        /// </summary>
        private void OnSamplePanChanged(object sender, TADataSet<int>.DataSetValueChangedEventArgs e)
        {
            labelSamplePan.Text = e.NewValue.ToString(CultureInfo.InvariantCulture);
            buttonLoadSample.Enabled = e.NewValue == 0;
            buttonUnloadSample.Enabled = e.NewValue > 0;
            buttonUnloadSample.ToolTipText = buttonUnloadSample.Enabled ? String.Format(Resources.StringFormat_Unload_sample_pan__0_, e.NewValue) : "";
        }

        /// <summary>
        /// Removes the handler the constructor hooked to the status block's pan number, which
        /// outlives the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Uses the same offline test and field lookup as the constructor, so it detaches only
            // a handler that could have been attached.
            if (disposing && !accessor.Startup.InstOffline && iiAccessor.GetObjectField("SamplePanNumber", iiAccessor.StatusBlockParameters) is TADataSet<int> samplePan)
                samplePan.ValueChanged -= OnSamplePanChanged;
            base.Dispose(disposing);
        }

        #endregion constructor...

        #region public member functions...

        #region control wrapper...

        /// <summary>
        /// Setup initial data link.
        /// </summary>
        private void InitialDataLinks()
        {
        }

        /// <summary>
        /// Initialize the AutoSampler control panel control.
        /// </summary>
        protected override void InitLayout()
        {
            // Call base class first...
            base.InitLayout();
            InitialDataLinks();
        }

        #endregion control wrapper...

        #endregion public member functions...

        #region private member functions...

        /// <summary>
        /// Initialize the AutoSampler control panel controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoSampler));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.editTarePanNumber = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.labelSamplePan = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonPanToFront = new System.Windows.Forms.Button();
            this.txtPanNoToFront = new System.Windows.Forms.TextBox();
            this.editLoadSamplePanNumber = new System.Windows.Forms.TextBox();
            this.buttonLoadSample = new System.Windows.Forms.Button();
            this.toolStrip1 = new CalroVex.Utils.ToolStripNoDrag();
            this.toolStripButtonFurnace = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPark = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonUnloadSample = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.ContentPanel.Load += new System.EventHandler(this.toolStripContainer1_ContentPanel_Load);
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // editTarePanNumber
            // 
            resources.ApplyResources(this.editTarePanNumber, "editTarePanNumber");
            this.editTarePanNumber.Name = "editTarePanNumber";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Name = "button1";
            this.button1.Tag = "SetGap";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnTareSinglePan);
            // 
            // labelSamplePan
            // 
            resources.ApplyResources(this.labelSamplePan, "labelSamplePan");
            this.labelSamplePan.Name = "labelSamplePan";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonPanToFront
            // 
            resources.ApplyResources(this.buttonPanToFront, "buttonPanToFront");
            this.buttonPanToFront.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPanToFront.Name = "buttonPanToFront";
            this.buttonPanToFront.UseVisualStyleBackColor = true;
            this.buttonPanToFront.Click += new System.EventHandler(this.ButtonApplyLoadPan);
            // 
            // txtPanNoToFront
            // 
            resources.ApplyResources(this.txtPanNoToFront, "txtPanNoToFront");
            this.txtPanNoToFront.Name = "txtPanNoToFront";
            // 
            // editLoadSamplePanNumber
            // 
            resources.ApplyResources(this.editLoadSamplePanNumber, "editLoadSamplePanNumber");
            this.editLoadSamplePanNumber.Name = "editLoadSamplePanNumber";
            // 
            // buttonLoadSample
            // 
            resources.ApplyResources(this.buttonLoadSample, "buttonLoadSample");
            this.buttonLoadSample.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLoadSample.Name = "buttonLoadSample";
            this.buttonLoadSample.Tag = "SetGap";
            this.buttonLoadSample.UseVisualStyleBackColor = true;
            this.buttonLoadSample.Click += new System.EventHandler(this.ButtonApplyLoadPan);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFurnace,
            this.toolStripButtonReset,
            this.toolStripButtonPark,
            this.toolStripSeparator1,
            this.buttonUnloadSample,
            this.toolStripSeparator2,
            this.toolStripButtonOptions});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonFurnace
            // 
            this.toolStripButtonFurnace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFurnace.Image = global::CalroVex.ThermalResources.Properties.Resources.sort_up_down;
            resources.ApplyResources(this.toolStripButtonFurnace, "toolStripButtonFurnace");
            this.toolStripButtonFurnace.Name = "toolStripButtonFurnace";
            this.toolStripButtonFurnace.Tag = "FurnaceAction";
            this.toolStripButtonFurnace.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = global::CalroVex.ThermalResources.Properties.Resources.Reset;
            resources.ApplyResources(this.toolStripButtonReset, "toolStripButtonReset");
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Tag = "ResetAutoSampler";
            this.toolStripButtonReset.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonPark
            // 
            this.toolStripButtonPark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPark.Image = global::CalroVex.ThermalResources.Properties.Resources.Park;
            resources.ApplyResources(this.toolStripButtonPark, "toolStripButtonPark");
            this.toolStripButtonPark.Name = "toolStripButtonPark";
            this.toolStripButtonPark.Tag = "ParkAutoSampler";
            this.toolStripButtonPark.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // buttonUnloadSample
            // 
            this.buttonUnloadSample.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUnloadSample.Image = global::CalroVex.ThermalResources.Properties.Resources.s2;
            resources.ApplyResources(this.buttonUnloadSample, "buttonUnloadSample");
            this.buttonUnloadSample.Name = "buttonUnloadSample";
            this.buttonUnloadSample.Click += new System.EventHandler(this.ButtonApplyUnloadPan);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonOptions
            // 
            this.toolStripButtonOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOptions.Image = global::CalroVex.ThermalResources.Properties.Resources.form_green;
            resources.ApplyResources(this.toolStripButtonOptions, "toolStripButtonOptions");
            this.toolStripButtonOptions.Name = "toolStripButtonOptions";
            this.toolStripButtonOptions.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.editTarePanNumber, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.button1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtPanNoToFront, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonPanToFront, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.editLoadSamplePanNumber, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonLoadSample, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelSamplePan, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // AutoSampler
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "AutoSampler";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region event handlers...

        private void toolStripContainer1_ContentPanel_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handle menu item click event.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            // Calibration mode is queried remotely on every click, before the idle check.
            if (!calMode())
            {
                // The match is lower-cased and uses a substring, so any state text containing
                // "idle" passes.
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                {
                    (MainApp.App as ICmdConsumer)?.HandleCmd(new MenuItemWrapper(sender));
                }
                else
                    notIdleMessage();
            }
            else
                calModeMessage();
        }

        /// <summary>
        /// Validates a pan number against the instrument's reported maximum, then either loads that
        /// pan or brings it to the front, depending on which button raised the event.
        /// </summary>
        private void ButtonApplyLoadPan(object sender, EventArgs e)
        {
            if (!calMode())
            {
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                {
                    var error = false;
                    var errMsg = Resources.String_The_value_in_the_pan_number_field_is_not_a_valid_number_;
                    // A Get with -1 returns the pan range. If the result is not a TAIntSet, no
                    // command is sent, error stays false, and the field's error is cleared below.
                    var autoSamplerPanTag = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.LoadSamplePan", typeof(TAIntSet), accessor.Startup, TACommandType.Get, -1) as TAIntSet;
                    if (autoSamplerPanTag != null)
                    {
                        // When TryParse fails, n is 0, so the range check below catches it and
                        // shows the range message. For example, "abc" with a maximum of 16 reports
                        // the range 1 to 16.
                        int n;
                        if (sender == buttonLoadSample)
                        {
                            error = !int.TryParse(editLoadSamplePanNumber.Text, out n);
                            // The valid range is 1 to max. With max 16, "16" passes and "17" or
                            // "0" is an error.
                            if (n > autoSamplerPanTag.max || n <= 0)
                            {
                                error = true;
                                errMsg = string.Format(Resources.AutoSampler_ButtonApplyLoadPan_The_pan_number_must_be_in_the_range_from_1_to__0__, autoSamplerPanTag.max);
                            }
                            else
                            {
                                // Converts to a 0-based index, so pan 16 is sent as 15.
                                CommWeightOpForm.ControlCommandLoad(accessor, new int[] { n - 1 });
                            }
                        }
                        else if (sender == buttonPanToFront)
                        {
                            error = !int.TryParse(txtPanNoToFront.Text, out n);
                            // Built before validation but sent only when n is in range; unlike
                            // loading, the number stays 1-based.
                            var panToFront = new TAIntSet(n);
                            if (n > autoSamplerPanTag.max || n <= 0)
                            {
                                error = true;
                                errMsg = string.Format(Resources.AutoSampler_ButtonApplyLoadPan_The_pan_number_must_be_in_the_range_from_1_to__0__, autoSamplerPanTag.max);
                            }
                            else
                            {
                                var reply = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.PanToFront", typeof(TAIntSet), accessor.Startup, TACommandType.Set, panToFront);
                                // The instrument echoes the pan it moved. A different value shows
                                // the failure dialog, while a reply of another type is ignored.
                                if (reply is TAIntSet && (reply as TAIntSet).value != n)
                                    TAMessageBox.Show(MainApp.App.MainForm, Resources.StringError, Resources.Failed_to_bring_the_specified_pan_to_front, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                            }
                        }
                    }
                    // An empty message clears the ErrorProvider mark, so a valid entry removes an
                    // earlier error on the same box.
                    if (sender == buttonLoadSample)
                        errorProvider1.SetError(editLoadSamplePanNumber, error ? errMsg : "");
                    else if (sender == buttonPanToFront)
                        errorProvider1.SetError(txtPanNoToFront, error ? errMsg : "");
                }
                else
                    notIdleMessage();
            }
            else
                calModeMessage();
        }

        /// <summary>
        /// Starts the instrument's unload command by name; the boolean reply is not checked.
        /// </summary>
        private void ButtonApplyUnloadPan(object sender, EventArgs e)
        {
            if (!calMode())
            {
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                {
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.StartCommand", typeof(bool), accessor.Startup, "TGA.ControlPanel.Command.Type.Unload");
                }
                else
                    notIdleMessage();
            }
            else
                calModeMessage();
            }

        /// <summary>
        /// Checks the range before the idle state, so a bad pan number is reported even when the
        /// instrument is busy.
        /// </summary>
        private void OnTareSinglePan(object sender, EventArgs e)
        {
            if (!calMode())
            {
                var autoSamplerPanTag = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.LoadSamplePan", typeof(TAIntSet), accessor.Startup, TACommandType.Get, -1) as TAIntSet;
                int n;

                // The text is parsed whether or not the range could be read. The range check runs
                // only when it could; with no range, text that is not a number is refused as such.
                // This check uses the instrument's reported min, not 1.
                if (!int.TryParse(editTarePanNumber.Text, out n) || autoSamplerPanTag != null && (n > autoSamplerPanTag.max || n < autoSamplerPanTag.min))
                {
                    // With no range available, the only way to get here is text that does not
                    // parse, so that message is chosen. Otherwise the message shows the reported
                    // min and max.
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.StringError, autoSamplerPanTag == null ? Resources.String_The_value_in_the_pan_number_field_is_not_a_valid_number_ : string.Format(Resources.AutoSampler_OnTareSinglePan_Tare_Pan_Number_is_not_valid__valid_pan_range_is_from__0__to__1__, autoSamplerPanTag.min, autoSamplerPanTag.max), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                    editTarePanNumber.SelectAll();
                    editTarePanNumber.Focus();
                }
                else
                {
                    if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                    {
                        // Read-modify-write of the tare list: it fetches the list, marks only the
                        // chosen pan by its 0-based index (pan 5 becomes {4}), writes the list
                        // back, and then starts the Tare command, so the selection is stored
                        // before the command is issued.
                        var tareList = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.TareOffsetValues", typeof(TAListSet<double>), accessor.Startup, TACommandType.Get, null) as TAListSet<double>;
                        tareList.selections = new int[] { n - 1 };
                        TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.TareOffsetValues", typeof(TAListSet<double>), accessor.Startup, TACommandType.Set, tareList);
                        TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.StartCommand", typeof(bool), accessor.Startup, "TGA.ControlPanel.Command.Type.Tare");
                    }
                    else
                        notIdleMessage();
                }
            }
            else
                calModeMessage();
            }

        /// <summary>
        /// Reads the calibration-mode setting as an integer. Convert.ToBoolean treats any nonzero
        /// value as true, which blocks every action on the panel.
        /// </summary>
        private bool calMode()
        {
            var calModeSet = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode", typeof(TAIntSet), accessor.Startup, TACommandType.Get,-1) as TAIntSet;
            return Convert.ToBoolean(calModeSet.value);
        }
        /// <summary>
        /// Uses the panel as the dialog owner, while ButtonApplyLoadPan and OnTareSinglePan use the
        /// main form.
        /// </summary>
        private void calModeMessage()
        {
            TAMessageBox.Show(this, Resources.Warning, Resources.CannotExecuteCommand, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, Resources.AS_In_Cal_Mode);
        }
        /// <summary>
        /// Shown whenever the instrument state text does not contain "idle".
        /// </summary>
        private void notIdleMessage()
        {
            TAMessageBox.Show(this, Resources.InstrumentNotReadyTitle, Resources.CannotExecuteCommand, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, Resources.InstrumentNotIdle);
        }

        #endregion event handlers...

        #endregion private member functions...
    }
}
