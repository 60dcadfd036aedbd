/*
 * A tab that runs a punch cycle on the instrument for pans picked in a tray and tracks its
 * progress. Pressing the tray's center button while idle sends the selected pans through
 * PanNumbers and starts a remote punch command. A 100 ms timer then polls the instrument state,
 * estimates progress at 160 seconds per checked pan, and marks pans as punched from the last
 * punched pan the instrument reports. Pressing the button in its Stop state halts the timer,
 * resets the pans and sends a stop if the instrument is not idle. Instrument state changes keep
 * the button label in step, and disposing the tab unhooks every subscription.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalroVex.Utils;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.ThermalResources.Properties;
using CalroVex.Misc.CustomControls;
using CalroVex.InstrumentGeneralUI;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    public class PunchCycleTestTab : DocTabBase
    {
        /// <summary>
        /// Null when the settings passed in are of another type. It is connected in the constructor
        /// and disconnected in SpecialDispose.
        /// </summary>
        private readonly PunchCycleTestViewSettings viewSettings;
        private readonly iiAccessor accessor;

        /// <summary>
        /// Created on the first successful start and reused by later runs; DisposeForm disposes it.
        /// </summary>
        private Timer runTimerUpdate;
        /// <summary>
        /// Makes the state check and the InstrumentState subscription in
        /// CycleTestTab_VisibleChanged happen on the first show only.
        /// </summary>
        private bool firstVisible = true;
        /// <summary>
        /// Both times stay at MaxValue until a start succeeds. Together they bound the progress and
        /// time-remaining estimate.
        /// </summary>
        private DateTime timeStarted = DateTime.MaxValue;
        private DateTime timeToComplete = DateTime.MaxValue;
        /// <summary>
        /// Set once a tick has seen the punch state. Until then, ticks that see another state leave
        /// the timer running, so a run is not finished before the instrument has begun punching.
        /// </summary>
        private bool tickedOnce;
        /// <summary>
        /// Estimated seconds per pan, so 4 checked pans estimate 640 s.
        /// </summary>
        private const int estmateCycleSeconds = 160;

        private TriosHeaderControl triosHeaderControl1;
        private Label label2;
        private ProgressTrayControl progressTray;
        private Button buttonClearFile;

        public PunchCycleTestTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
        {
            Title = Resources.CalibrationTabName;
            viewSettings = settings as PunchCycleTestViewSettings;
            if (viewSettings != null)
                viewSettings.ConnectView(this);

            // Must come before the tray hookups, because progressTray is created here.
            InitializeComponent();
            progressTray.Tray.CenterButtonPressed += this.OnStartStopFromTray;
            progressTray.Tray.ItemCheckStateChanged += Tray_ItemCheckStateChanged;
           

            ShowOrHideSections();
            ConnectEvents();

            // The InstrumentState subscription waits for this handler's first visible call.
            this.VisibleChanged += CycleTestTab_VisibleChanged;

            accessor = iiAccessor.GetInstAccessor();

            // With no instrument accessor, the tray and the clear-file button are disabled so that no
            // remote call can be attempted through a null Startup.
            if (accessor == null)
            {
                triosHeaderControl1.HeaderText += Resources.NotAllowedWhenOffline;
                progressTray.Enabled = false;
                buttonClearFile.Enabled = false;
            }
            

        }

        private void CycleTestTab_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // The tab's document file name becomes the active calibration document whenever
                // the tab is shown.
                DocTabBase tab = sender as DocTabBase;
                if(tab!= null)
                    ThermalCalibrationBaseDoc.ActiveDocumentName = ((IAppDocMain)tab.Doc).FileName;

                if (firstVisible)
                {
                    firstVisible = false;
                    // If a punch is already running when the tab first appears, the button shows
                    // Stop so the run can be halted.
                    if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("punch")) progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
                    

                    // The handler is attached only when the status block has an InstrumentState
                    // field.
                    if (iiAccessor.IsObjectExist("InstrumentState", iiAccessor.StatusBlockParameters))
                    {
                        TAStringSet stat = iiAccessor.GetObjectField("InstrumentState", iiAccessor.StatusBlockParameters) as TAStringSet;
                        if (stat != null)
                            stat.ValueChanged += OnInstStateChanged;
                    }
                }
            }
        }
        /// <summary>
        /// The getter returns null when there is no control panel, and the start path then does
        /// nothing. The setter updates the local field and also sends a remote Set to the
        /// instrument.
        /// </summary>
        public CalroVex.XmlRpc.BaseInterface.TAListSet<int> PanNumbers
        {
            get
            {
                return (CalibrationInstrumentHelper.InstControlPanel == null) ? null : iiAccessor.GetObjectField("PanNumbers", CalibrationInstrumentHelper.InstControlPanel) as CalroVex.XmlRpc.BaseInterface.TAListSet<int>;
            }
            set
            {
                iiAccessor.SetObjectField("PanNumbers", CalibrationInstrumentHelper.InstControlPanel, new object[] { value });
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.PanNumbers", typeof(CalroVex.XmlRpc.BaseInterface.TAListSet<int>), accessor.Startup, TACommandType.Set, value);
            }
        }

        private void OnInstStateChanged(object sender, CalroVex.XmlRpc.BaseInterface.TADataSet<string>.DataSetValueChangedEventArgs e)
        {
            // While punching, the button shows Stop. On leaving the punch state, a Stop button
            // becomes Start if any pan is checked, or NoCheckItemSelected if none is. Other button
            // states are left as they are.
            if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("punch")) progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
            else if (progressTray.Tray.ButtonState == TrayControl.StartButtonState.Stop) progressTray.Tray.ButtonState = (progressTray.Tray.CheckedItems > 0)? TrayControl.StartButtonState.Start: TrayControl.StartButtonState.NoCheckItemSelected;
        }

        private void ConnectEvents()
        {
            CommonComponents.ResultsHandler.InstrumentGeneral.IHasInstrument hasInstApp = CalroVex.Utils.MainApp.App as CommonComponents.ResultsHandler.InstrumentGeneral.IHasInstrument;

            if (hasInstApp != null)
            {
                hasInstApp.Instrument.RunStateChanged += Instrument_RunStateChanged;
            }
        }

        private void DisconnectEvents()
        {
            CommonComponents.ResultsHandler.InstrumentGeneral.IHasInstrument hasInstApp = CalroVex.Utils.MainApp.App as CommonComponents.ResultsHandler.InstrumentGeneral.IHasInstrument;

            if (hasInstApp != null)
            {
                hasInstApp.Instrument.RunStateChanged -= Instrument_RunStateChanged;
            }
            // Also removes the InstrumentState handler that was attached on the first show.
            TAStringSet stat = iiAccessor.GetObjectField("InstrumentState", iiAccessor.StatusBlockParameters) as TAStringSet;
            if (stat != null)
                stat.ValueChanged -= OnInstStateChanged;
        }

        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new PunchCycleTestViewSettings();
        }

        public override void RefreshFromSettings()
        {
        }

        private void ShowOrHideSections()
        {
        }

        private void Instrument_RunStateChanged(object sender, CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral.RunStateEventArgs e)
        {
            // RunStateChanged may be raised off the UI thread, so the work is posted to the
            // control's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
            }
            else
            {
                OnRunStateChanged();
            }
        }

        private void OnRunStateChanged()
        {
        }

        public void SpecialDispose(bool disposing)
        {
            if (disposing)
            {
                // Events are disconnected here so the instrument no longer calls back into a
                // disposed tab. viewSettings is null when the settings were of another type.
                DisposeForm();
                DisconnectEvents();
                viewSettings?.DisconnectView();
            }
        }

        private void DisposeForm()
        {
            runTimerUpdate?.Dispose();
        }
        private delegate void NoParametersDelegate();

        private void OnStartStopFromTray(object sender, EventArgs e)
        {
            // The button state picks the action: Stop aborts the run, and any other state tries to
            // start one.
            if (progressTray.Tray.ButtonState == TrayControl.StartButtonState.Stop)
            {
                

                // Runs only if this tab has started a run before, because that is when the timer
                // exists.
                if (runTimerUpdate != null)
                {
                    tickedOnce = false;
                    runTimerUpdate.Stop();
                    // Pans cut off mid-punch go back to Idle rather than Punched, since the run
                    // was aborted.
                    foreach (var p in progressTray.Tray.Pans.Where(p => p.ActionState == PanState.Actionstate.Punching)) p.ActionState = PanState.Actionstate.Idle;  
                    progressTray.Tray.SelectALL(false);
                }

                // The remote stop is sent only when the instrument reports a state other than
                // idle.
                if (!CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.Stop", accessor.Startup);


                // The time estimate is recomputed from the pans still checked. For example, 2 pans
                // show 320 s.
                progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(progressTray.Tray.CheckedItems * estmateCycleSeconds);
                progressTray.Progress = 0;

            }
            else
            {

                // A start is allowed only from the idle state; otherwise a warning box is shown
                // and nothing is sent.
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                {
                    var panlist = PanNumbers;
                    if (panlist != null)
                    {
                        {
                            // The tray selection is copied into the list, and the PanNumbers
                            // setter pushes it to the instrument before the start command.
                            panlist.selections = progressTray.Tray.SelectedItems;

                            PanNumbers = panlist;

                            // The timer and the Stop button are set up only when the start command
                            // returns true.
                            if ((bool)TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.StartCommand",
                           typeof(bool),
                           accessor.Startup, "TGA.ControlPanel.Command.Type.Punch"))
                            {
                                if (runTimerUpdate == null)
                                {
                                    runTimerUpdate = new System.Windows.Forms.Timer();
                                    runTimerUpdate.Tick += new System.EventHandler(runTimerUpdate_Tick);
                                    runTimerUpdate.Interval = 100;
                                }
                                timeStarted = DateTime.Now;
                                // For example, 3 checked pans put the estimated end 480 s after
                                // the start.
                                timeToComplete = timeStarted.AddSeconds(progressTray.Tray.CheckedItems * estmateCycleSeconds);

                                runTimerUpdate.Start();

                                progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
                            }
                        }
                    }
                }
                else
                {
                    TAMessageBox.Show(this, Resources.InstrumentNotReadyTitle, Resources.InstrumentNotReadyMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning, Resources.InstrumentNotReadyNote);

                }
            }
        }

        private int InstPunchedPanNumber(TACommandType cmdType, object value)
        {
            // Gets the 1-based number of the last pan punched, or -1 when the call returns no
            // TAIntSet.
            TAIntSet pan =
                        TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.USBSetting.AutoSamplerlastPunchedPan",
                                            typeof(CalroVex.XmlRpc.BaseInterface.TAIntSet),
                                            accessor.Startup, cmdType, value)
                                                    as CalroVex.XmlRpc.BaseInterface.TAIntSet;
            if (pan != null)
                return pan.value;
            else return -1;
        }

        private void runTimerUpdate_Tick(object sender, EventArgs e)
        {
            if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("punch"))
            {
                // The timer is stopped during the remote calls and started again at the end. This
                // restarts the 100 ms interval after this tick's work is done.
                runTimerUpdate.Stop();
                tickedOnce = true;
                progressTray.Tray.ButtonState = CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop;
                // Progress is elapsed time over the estimated total, capped at 99 so the tray only
                // reaches 100 when the punch state ends. For example, 3 pans give 480 s, and 240 s
                // elapsed gives 50. A zero-pan start makes timeToComplete equal timeStarted, so the
                // divisor is kept at least 1 and such a run shows 99.
                progressTray.Progress = (int)Math.Min(99, ((DateTime.Now.Ticks - timeStarted.Ticks) * 100) / Math.Max(1, timeToComplete.Ticks - timeStarted.Ticks));
                // Converts the number to a tray index: pan 1 becomes 0, and a missing result (-1)
                // becomes -2, which the range check below rejects.
                int punchedPan = InstPunchedPanNumber(TACommandType.Get, null) - 1;
                // Accepts only indices 0 to 24. It also skips a pan already marked Punching, so
                // the same report on later ticks changes nothing.
                if ((punchedPan >= 0) && (punchedPan < 25) && !(progressTray.Tray.Pans[punchedPan].ActionState == PanState.Actionstate.Punching))
                {
                    // A newly reported pan means the earlier ones are done, so any pan still
                    // marked Punching becomes Punched.
                    foreach (var p in progressTray.Tray.Pans.Where(p => p.ActionState == PanState.Actionstate.Punching)) p.ActionState = PanState.Actionstate.Punched;
                    // Only a pan the user selected is moved into the Punching state.
                    if (progressTray.Tray.Pans[punchedPan].SelectedState == PanState.Selectedstate.Selected)
                    {
                        progressTray.Tray.Pans[punchedPan].SelectedState = PanState.Selectedstate.NotSelected;
                        progressTray.Tray.Pans[punchedPan].ActionState = PanState.Actionstate.Punching;
                    }
                }
                // Once the estimate has passed, the end is pushed 20 s past now and the displayed
                // time remaining is not updated on this tick. The later end also enlarges the
                // progress divisor.
                if (timeToComplete > DateTime.Now)
                    progressTray.Tray.TimeRemaining = timeToComplete - DateTime.Now;
                else timeToComplete = DateTime.Now.AddSeconds(20);
                runTimerUpdate.Start();
            }
            else if (tickedOnce)
            {
                // The punch state has ended after being seen, so the run is finished: selections
                // are cleared, progress is set to full, and the last punching pan is marked
                // Punched.
                runTimerUpdate.Stop();
                progressTray.Tray.SelectALL(false);
                progressTray.Tray.ButtonState = TrayControl.StartButtonState.NoCheckItemSelected;
                progressTray.Progress = 100;
                progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(0);
                // Forces the finished progress to repaint right away.
                progressTray.Refresh();
                foreach (var p in progressTray.Tray.Pans.Where(p => p.ActionState == PanState.Actionstate.Punching)) p.ActionState = PanState.Actionstate.Punched;
                tickedOnce = false;
            }


        }

        // when center area checking  changes
        private void Tray_ItemCheckStateChanged(object sender, TrayCheckChangedArgs e)
        {
            // Keeps the estimate in step with the checks. For example, checking a third pan shows
            // 480 s.
            progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(progressTray.Tray.CheckedItems * estmateCycleSeconds);
        }
        private void buttonClearFile_Click(object sender, EventArgs e)
        {
               // Sends a remote reset of the punch force file. The button is disabled when no
               // accessor exists.
               TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.Cmd.ResetPunchForceFile", accessor.Startup);

        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed and the events unhooked before the base class disposes the
            // controls.
            SpecialDispose(disposing);

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PunchCycleTestTab));
            this.triosHeaderControl1 = new TriosHeaderControl();
            this.label2 = new Label();
            this.progressTray = new ProgressTrayControl();
            this.buttonClearFile = new Button();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = Resources.punch;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // progressTray
            // 
            this.progressTray.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.progressTray, "progressTray");
            this.progressTray.Name = "progressTray";
            this.progressTray.Progress = 0;
            // 
            // buttonClearFile
            // 
            resources.ApplyResources(this.buttonClearFile, "buttonClearFile");
            this.buttonClearFile.Name = "buttonClearFile";
            this.buttonClearFile.UseVisualStyleBackColor = true;
            this.buttonClearFile.Click += new System.EventHandler(this.buttonClearFile_Click);
            // 
            // PunchCycleTestTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.buttonClearFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressTray);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "PunchCycleTestTab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
