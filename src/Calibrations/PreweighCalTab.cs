/*
 * Lets the user pick pans on a tray control, then starts or stops a pre-weigh run on the connected
 * instrument and shows its progress. The constructor wires the tray's centre button, its check
 * changes and the instrument's run-state event. The first time the tab is shown with the
 * instrument online, it marks pans that already hold a stored value and subscribes to the
 * instrument-state parameter. Start writes the selected pans into the remote PreWeighValues list,
 * sends the start command and runs a 100 ms timer. The timer polls the instrument state and
 * reports progress until the state leaves pre-weigh, then resets the tray. Dispose stops the timer
 * and detaches the events.
 */
using System;
using System.Windows.Forms;
using CalroVex.Utils;
using CalroVex.CommonComponents.Variables;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.Misc.CustomControls;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using System.Linq;
using CalroVex.ThermalResources;




namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
    {
    /// <summary>
    /// A tab that pre-weighs the selected pans of the instrument's tray.
    /// </summary>
    public class PreweighCalTab : DocTabBase
        {
        /// <summary>
        /// Null when the settings passed to the constructor are not a PreweighCalViewSettings;
        /// SpecialDispose then has no view to disconnect.
        /// </summary>
        private readonly PreweighCalViewSettings viewSettings;
        /// <summary>
        /// Null when no instrument accessor is returned; the constructor then disables the tray and
        /// appends the offline note to the header.
        /// </summary>
        private readonly iiAccessor accessor;
        /// <summary>
        /// Stays true until the first showing with the instrument online, so a showing while
        /// offline does not use up the one-time set-up.
        /// </summary>
        private bool firstVisible = true;
        /// <summary>
        /// Set by the timer once the instrument reports pre-weigh; the end-of-run reset waits for
        /// it, so the tick before the instrument enters pre-weigh is not taken as a finished run.
        /// </summary>
        private bool tickedOnce;
        /// <summary>
        /// Created on the first successful start and reused by later runs.
        /// </summary>
        private Timer runTimerUpdate;
        /// <summary>
        /// Pan last marked in progress; -1 means none yet, so the first loaded pan always counts as
        /// a change.
        /// </summary>
        private int lastPanRunning = -1;
        /// <summary>
        /// Set at start to the start time plus 160 s per checked pan, and pushed 20 s ahead
        /// whenever a running pre-weigh outlasts it.
        /// </summary>
        private DateTime timeToComplete = DateTime.MaxValue; //this allows avoidance of artificial minimum times 
        private DateTime timeStarted = DateTime.MaxValue; //this allows avoidance of artificial minimum times 
        /// <summary>
        /// Estimated seconds per pan; for example, 3 checked pans give a 480 s estimate.
        /// </summary>
        private const int estmateCycleSeconds = 160;

        #region Constructors


        /// <summary>
        /// Creates a view tab given the parent <see cref="IAppDoc"/> and its settings.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="settings"></param> 
        public PreweighCalTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
            {
            Title = CalroVex.ThermalResources.Properties.Resources.CalibrationTabName;
            // The as-cast leaves viewSettings null for any other settings type, so no view is
            // connected.
            viewSettings = settings as PreweighCalViewSettings;
            if (viewSettings != null)
                viewSettings.ConnectView(this);

            InitializeComponent();
            // These handlers can only be attached after InitializeComponent has created
            // progressTray.
            progressTray.Tray.CenterButtonPressed += OnStartStopFromTray;
            progressTray.Tray.ItemCheckStateChanged += Tray_ItemCheckStateChanged;
            ShowOrHideSections();
            ConnectEvents();

            this.VisibleChanged += PreweighCalTab_VisibleChanged;
            // Passing null asks for the instrument accessor; a null result means the instrument is
            // offline.
            this.accessor = iiAccessor.GetInstAccessor(null);
            if (accessor == null)
                {
                this.progressTray.Enabled = false;
                this.triosHeaderControl1.HeaderText += CalroVex.ThermalResources.Properties.Resources.NotAllowedWhenOffline;

                }
            
            }

        /// <summary>
        /// On every showing it publishes the document's file name as the active calibration
        /// document. The tray and subscription set-up runs only once.
        /// </summary>
        private void PreweighCalTab_VisibleChanged(object sender, EventArgs e)
            {
            if (this.Visible)
                {
                var tab = sender as DocTabBase;
                if (tab != null)
                    {
                        ThermalCalibrationBaseDoc.ActiveDocumentName = ((IAppDocMain)tab.Doc).FileName;
                    }
                }

            if (firstVisible && accessor != null && !accessor.Startup.InstOffline)
                {
                firstVisible = false;

                // Each read of PreWeighValues is a remote call, so this loop fetches the list from
                // the instrument twice per pan. A value above -990 marks the pan as reserved.
                for (int i = 0; i < PreWeighValues.items.Length; i++)
                    if (PreWeighValues.items[i] > -990.0)
                        progressTray.Tray.Pans[i].ActionState = PanState.Actionstate.Reserved;

                // Catches a run that was already going when the tab first appeared, so the button
                // offers Stop.
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("preweigh"))
                    progressTray.Tray.ButtonState = CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop; //no race condition with ticked once as this is serial code

                // The instrument-state handler is attached only when the status block has that
                // parameter; DisconnectEvents looks it up again to detach it.
                if (iiAccessor.IsObjectExist("InstrumentState", iiAccessor.StatusBlockParameters))
                {
                    var instrumentStateParameter = iiAccessor.GetObjectField("InstrumentState", iiAccessor.StatusBlockParameters) as TAStringSet;

                    instrumentStateParameter.ValueChanged += OnInstStateChanged;
                }
            }
            }

        /// <summary>
        /// Mirrors the instrument state into the tray button. While pre-weigh is reported the
        /// button shows Stop. Once it leaves pre-weigh, a Stop button becomes Run if any pans are
        /// checked and Start if none are.
        /// </summary>
        private void OnInstStateChanged(object sender, CalroVex.XmlRpc.BaseInterface.TADataSet<string>.DataSetValueChangedEventArgs e)
            {
            if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("preweigh"))
                progressTray.Tray.ButtonState = CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop; //no race condition with ticked once as this is serial code
            else if (progressTray.Tray.ButtonState == CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop)
                progressTray.Tray.ButtonState = progressTray.Tray.CheckedItems > 0 ? CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Run : CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Start;
            }
        /// <summary>
        /// Poll step, every 100 ms. When the state reports neither pre-weigh nor a finished run,
        /// nothing is stopped, so the timer keeps ticking until the instrument enters pre-weigh.
        /// </summary>
        private void runTimerUpdate_Tick(object sender, EventArgs e)
            {
            if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("preweigh"))
                {
                // The timer is stopped while the tick works and restarted at its end, so the
                // remote reads below never overlap a second tick.
                runTimerUpdate.Stop();
                
                tickedOnce = true;
                progressTray.Tray.ButtonState = CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop; //no race condition with ticked once as this is serial code
                // Elapsed share of the estimated time, capped at 99 so that 100 appears only once
                // the run ends; e.g. 240 s into a 480 s estimate shows 50. A run of no checked pans
                // has no estimate, so it shows 99.
                this.progressTray.Progress = (int) Math.Min(99, (DateTime.Now.Ticks - timeStarted.Ticks) * 100
                    / Math.Max(1, timeToComplete.Ticks - timeStarted.Ticks));
                // The pan the instrument reports as loaded; -1 means none, and no highlighting
                // changes.
                int pan = CalibrationInstrumentHelper.CurrentPanLoaded;
                // On a new pan, every in-progress pan is cleared: it is deselected, then set to
                // Reserved if it has a stored value or Empty if not. The new pan is marked in
                // progress only if the user selected it.
                if (pan != lastPanRunning && pan != -1)
                    {
                    for (int z = 0; z < PreWeighValues.items.Length; z++)
                        if (progressTray.Tray.Pans[z].ActionState == PanState.Actionstate.InProgress)
                            {
                            progressTray.Tray.Pans[z].SelectedState = PanState.Selectedstate.Empty;
                            progressTray.Tray.Pans[z].ActionState = PreWeighValues.items[z] > -990 ? PanState.Actionstate.Reserved: PanState.Actionstate.Empty;
                            }
                    if (progressTray.Tray.Pans[pan].SelectedState == PanState.Selectedstate.Selected)
                        progressTray.Tray.Pans[pan].ActionState = PanState.Actionstate.InProgress;
                    lastPanRunning = pan;
                    }
                // Once the estimate is passed, the end is moved 20 s ahead. For example, at 500 s
                // into a 480 s estimate it becomes 520 s, and the next ticks count down from 20
                // while progress is recomputed against the longer span.
                if (timeToComplete > DateTime.Now)
                    progressTray.Tray.TimeRemaining = timeToComplete - DateTime.Now;
                else
                    timeToComplete = DateTime.Now.AddSeconds(20);
                runTimerUpdate.Start();
                return;

                }
            else if (tickedOnce)
                {
                // The instrument has left pre-weigh after at least one tick, so the run is over.
                // The timer is stopped and not restarted, and the tray shows 100 % with zero time
                // left.
                runTimerUpdate.Stop();
                lastPanRunning = -1;
                progressTray.Tray.SelectALL(false);
                progressTray.Tray.ButtonState = CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Start;
                this.progressTray.Progress = 100;
                progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(0);
                progressTray.Refresh();

                // After a run, pans with a stored value are Reserved and all others Unreserved.
                for (int i = 0; i < PreWeighValues.items.Length; i++) 
                    progressTray.Tray.Pans[i].ActionState = PreWeighValues.items[i] > -990 ? PanState.Actionstate.Reserved : PanState.Actionstate.Unreserved;
                tickedOnce = false;
                }
            


            }

        /// <summary>
        /// The getter fetches the whole list from the instrument on every access. The setter
        /// updates the local control-panel object first, then sends the same list to the
        /// instrument.
        /// </summary>
        public TAListSet<double> PreWeighValues

            {
            get
                {
                return (TAListSet<double>)TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.PreWeighValues", typeof(TAListSet<double>), accessor.Startup, TACommandType.Get, null);
                }
            set
                {
                iiAccessor.SetObjectField("PreWeighValues", CalibrationInstrumentHelper.InstControlPanel, value);
             TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.PreWeighValues",
                 typeof(TAListSet<double>),
                 accessor.Startup,

                 CalroVex.XmlRpc.BaseInterface.TACommandType.Set, value);
                }
            }
        private void OnStartStopFromTray(object sender, EventArgs e)
            {
            // A Stop press aborts the run; any other button state tries to start one.
            if (progressTray.Tray.ButtonState == CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop)
                {
                // A null timer means no run was started from this tab, so only the remote stop
                // below applies.
                if (this.runTimerUpdate != null)
                    {
                    lastPanRunning = -1;
                    tickedOnce = false;
                    this.runTimerUpdate.Stop();
                    // Any in-progress pan is first set to Unreserved. The loop below then reserves
                    // the pans that have stored values again.
                    foreach (PanState pan in progressTray.Tray.Pans)
                        if (pan.ActionState == PanState.Actionstate.InProgress)
                            pan.ActionState = PanState.Actionstate.Unreserved;
                    for (int i = 0; i < PreWeighValues.items.Length; i++)
                        if (PreWeighValues.items[i] > -990.0)
                            progressTray.Tray.Pans[i].ActionState = PanState.Actionstate.Reserved;

                    this.progressTray.Tray.SelectALL(false);
                    }
                // The Stop command is sent only while the instrument is not idle.
                if (!CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.Stop", accessor.Startup);
                // The display goes back to the estimate for the checked pans; for example, 2
                // checked pans show 320 s.
                this.progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(progressTray.Tray.CheckedItems * estmateCycleSeconds);
                this.progressTray.Progress = 0;
                }
            else
                {
                // A run starts only from the idle state; any other state shows the not-ready
                // warning instead.
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
                    {

                    // Read-modify-write: the current list is fetched, its selections are replaced
                    // with the tray's selected pans, and the list is sent back before the start
                    // command, so the instrument gets the selection first.
                    TAListSet<double> val = this.PreWeighValues;
                    val.selections = progressTray.Tray.SelectedItems;
                    this.PreWeighValues = val;
                    // A false result leaves the timer stopped and the button unchanged.
                    if ((bool)TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.StartCommand", typeof(bool), accessor.Startup, "TGA.ControlPanel.Command.Type.PreWeigh"))
                        {
                        if (this.runTimerUpdate == null)
                            {
                            this.runTimerUpdate = new Timer();
                            this.runTimerUpdate.Tick += new EventHandler(runTimerUpdate_Tick);
                            this.runTimerUpdate.Interval = 100;
                            }
                        // These times feed the progress percentage and the time remaining in each
                        // tick.
                        timeStarted = DateTime.Now;
                        timeToComplete = timeStarted.AddSeconds(progressTray.Tray.CheckedItems * estmateCycleSeconds);

                        this.runTimerUpdate.Start();

                        progressTray.Tray.ButtonState = CalroVex.Misc.CustomControls.TrayControl.StartButtonState.Stop;
                        }
                    }
                else
                    {
                    TAMessageBox.Show(this, CalroVex.ThermalResources.Properties.Resources.InstrumentNotReadyTitle,
                                CalroVex.ThermalResources.Properties.Resources.InstrumentNotReadyMessage,
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning, CalroVex.ThermalResources.Properties.Resources.InstrumentNotReadyNote);
                    }
                }
            }


        /// <summary>
        /// Keeps the estimate in step with the checked pans at 160 s each, even when no run is
        /// active.
        /// </summary>
        private void Tray_ItemCheckStateChanged(object sender, TrayCheckChangedArgs e)
            {
            progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(progressTray.Tray.CheckedItems * estmateCycleSeconds);
            }

        #endregion

        #region Event Connects


        /// <summary>
        /// Refresh the calculated and preferences based modifications in this dialog class
        /// </summary>
        private void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
            {
            RefreshPageValues();
            }
        /// <summary>
        /// Refresh the calculated and preferences based modifications in the Data Table 
        /// </summary>
        private void RefreshPageValues()
            {
            }

        /// <summary>
        /// The run-state handler is attached only when the application exposes an instrument;
        /// DisconnectEvents undoes the same subscription.
        /// </summary>
        private void ConnectEvents()
        {
            IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
            if (hasInstrument != null)
                {
                hasInstrument.Instrument.RunStateChanged += Instrument_RunStateChanged;
                }
        }

        private void DisconnectEvents()
        {
            IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
            if (hasInstrument != null)
                {
                hasInstrument.Instrument.RunStateChanged -= Instrument_RunStateChanged;
                }
            // Detaching a handler that was never attached has no effect, so this also covers a tab
            // that was never shown online.
            var instrumentStateParameter = iiAccessor.GetObjectField("InstrumentState", iiAccessor.StatusBlockParameters) as TAStringSet;
            if (instrumentStateParameter != null)
                instrumentStateParameter.ValueChanged -= OnInstStateChanged;
        }

        /// <summary>
        /// Create the default view settings
        /// </summary>
        /// <returns></returns>
        static public IAppViewSettings CreateDefaultViewSettings()
        {
            return new PreweighCalViewSettings();
        }


        #endregion //Event Connects

        #region Methods
        public override void RefreshFromSettings()
            {
           
            }

        private void ShowOrHideSections()
        {
        }

        #endregion Methods

        #region Implementation

        /// <summary>
        /// Handle when the instrument is no longer running anything like calibrating.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event args (not used)</param>
        void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
            {
            // The event may arrive on a non-UI thread, so the work is queued onto the tab's thread
            // with BeginInvoke.
            if (this.InvokeRequired)
                {
                this.BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
                }
            else
                {
                OnRunStateChanged();
                }
            }

        /// <summary>
        /// Runs on the UI thread when the run state changes.
        /// </summary>
        private void OnRunStateChanged()
        {
        }

        private delegate void NoParametersDelegate();

        #endregion Implementation

        #region PageView Required code

        /// <summary>
        /// Clear the UI for things happening in the actual OnLoad()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreweighCalTab_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                
            }
        }

        /// <summary>
        /// Release the events and the view settings held by this tab.
        /// </summary>
        public void SpecialDispose(bool disposing)
        {
            // The timer is disposed before the events are detached, so no further tick updates the
            // tray.
            if (disposing)
            {
                // The instrument events are detached on dispose so the instrument no longer holds
                // this tab.
                DisposeForm();
                DisconnectEvents();
                // The null check covers a tab built with settings of another type.
                viewSettings?.DisconnectView();
            }
        }

        /// <summary>
        /// When doing a Dispose() clean up 
        /// </summary>
        private void DisposeForm()
        {
            // Null when no run was ever started from this tab.
            runTimerUpdate?.Dispose();
        }

        /// <summary>
        /// process a Dispose() call.
        /// </summary>
        /// <param name="disposing">if true, release the connections of this tab.</param>
        protected override void Dispose(bool disposing)
        {
            // The tab's own connections are released before the base class disposes the controls.
            SpecialDispose(disposing);
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated
        /// <summary>
        /// Creates the header, label and progress tray; the constructor relies on progressTray
        /// existing once this returns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreweighCalTab));
            this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
            this.label2 = new System.Windows.Forms.Label();
            this.progressTray = new CalroVex.Misc.CustomControls.ProgressTrayControl();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.scales__2_1;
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
            // PreweighCalTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressTray);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "PreweighCalTab";
            this.Load += new System.EventHandler(this.PreweighCalTab_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Hosts the tray whose pan states, button state, progress and time remaining the handlers
        /// above drive.
        /// </summary>
        private CalroVex.Misc.CustomControls.ProgressTrayControl progressTray;
    }
}
