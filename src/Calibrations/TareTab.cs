namespace CalroVex.ThermalInstruments.NGTGA.Calibrations;

using System;
using System.Drawing;
using System.Windows.Forms;

using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.Misc.CustomControls;

/// <summary>
///     Tab that tares the selected pans of the instrument tray.
/// </summary>
public class TareTab : DocTabBase
{
    private readonly TareViewSettings viewSettings;
    private readonly iiAccessor accessor;
    private bool tickedOnce;
    private Timer runTimerUpdate;
    /// <summary>
    /// Each checked pan is estimated at 160 seconds, so three checked pans show 480 seconds
    /// remaining before a tare starts.
    /// </summary>
    private const int estmateCycleSeconds = 160;
    private TriosHeaderControl triosHeaderControl1;
    private ProgressTrayControl progressTray;
    private Label label2;
    private ContextMenuStrip contextMenuStrip1;
    private System.ComponentModel.IContainer components;
    private ToolStripMenuItem clearAllTarePansToolStripMenuItem;
    private bool firstVisible = true;
    private int lastPanRunning = -1;
    /// <summary>
    /// MaxValue until a tare starts; progress and time remaining are only computed once both are
    /// set from the same start time.
    /// </summary>
    private DateTime timeStarted = DateTime.MaxValue;
    private DateTime timeToComplete = DateTime.MaxValue;

    /// <summary>
    ///     Constructor that takes in the Doc and Settings in which to associate with this.
    /// </summary>
    /// <param name="doc">The doc in which to associate this with.</param>
    /// <param name="settings">The settings in which to associate this with.</param>
    public TareTab(IAppDoc doc, IAppViewSettings settings)
        : base(doc, settings)
    {
        this.Title = Resources.CalibrationTabName;

        // Get the associated settings class
        this.viewSettings = settings as TareViewSettings;
        // Settings of another type leave viewSettings null; the tab still works, and disposal
        // skips the disconnect.
        if (this.viewSettings != null)
        {
            this.viewSettings.ConnectView(this);
        }

        this.InitializeComponent();


        // These handlers need the tray built by InitializeComponent, so they must stay after it.
        this.progressTray.Tray.CenterButtonPressed += this.OnStartStopFromTray;
        this.progressTray.Tray.ItemCheckStateChanged += this.Tray_ItemCheckStateChanged;

        // Hide or show sections depending on settings values
        this.ShowOrHideSections();
        // Connect to the events
        this.ConnectEvents();

        this.VisibleChanged += this.TareTab_VisibleChanged;

        // A null accessor means no instrument connection; every remote call below uses
        // accessor.Startup, so the tray is disabled to keep those paths unreachable.
        this.accessor = iiAccessor.GetInstAccessor(null);
        if (this.accessor == null)
        {
            // Cant be used when offline
            this.progressTray.Enabled = false;
            this.triosHeaderControl1.HeaderText += Resources.NotAllowedWhenOffline;
        }
    }

    private void TareTab_VisibleChanged(object sender, EventArgs e)
    {
        // We only want to get these values when actually visible - when tools are not active and hidden these values wont
        // work
        if (this.Visible && this.accessor != null && !this.accessor.Startup.InstOffline)
        {
            if (sender is DocTabBase view)
            {
                // The sender here is this tab, so this records its document as the active
                // calibration document.
                ThermalCalibrationBaseDoc.ActiveDocumentName = view.Doc.FileName;
            }

            // The pan states, button state and state subscription are set up only on the first
            // visible showing, so the ValueChanged handler is attached once.
            if (this.firstVisible)
            {
                this.firstVisible = false;

                // Show if pans are tared
                var offsets = this.TareOffsetValues;
                for (var j = 0; j < offsets.items.Length; j++)
                {
                    // An offset above -990 counts as a tared pan; anything at or below it is
                    // treated as having no tare value.
                    if (offsets.items[j] > -990)
                    {
                        this.progressTray.Tray.Pans[j].ActionState = PanState.Actionstate.Tared;
                    }
                }

                // Show the stop button if a tare is running
                if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("tare"))
                {
                    this.progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
                }

                // Add value changed conduit to do the actions along the way - for tare we have to check state as it doesnt
                // save in results file
                if (iiAccessor.IsObjectExist("InstrumentState", iiAccessor.StatusBlockParameters, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField))
                {
                    // The field is read through reflection only after IsObjectExist confirms it,
                    // so a status block without InstrumentState skips the subscription.
                    var status = iiAccessor.GetObjectField("InstrumentState", iiAccessor.StatusBlockParameters) as TAStringSet;
                    if (status != null)
                    {
                        status.ValueChanged += this.OnInstStateChanged;
                    }
                }
            }
        }
    }

    private void OnInstStateChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
    {
        // Tare completion is not saved in the results file, so the instrument state text is the
        // only signal that a tare is running.
        if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("tare"))
        {
            this.progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
        }
        else
        {
            if (this.progressTray.Tray.ButtonState == TrayControl.StartButtonState.Stop)
            {
                // When a tare ends, the Stop button returns to Start if pans are still checked,
                // otherwise to Idle.
                this.progressTray.Tray.ButtonState = this.progressTray.Tray.CheckedItems > 0 ? TrayControl.StartButtonState.Start : TrayControl.StartButtonState.Idle;
            }
        }
    }

    /// <summary>
    ///     Move & Monitor Pan state progressively
    /// </summary>
    private void runTimerUpdate_Tick(object sender, EventArgs e)
    {
        if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("tare"))
        {
            // macro still runnning
            this.runTimerUpdate.Stop();
            this.tickedOnce = true;

            // simulate progress
            this.progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
            // Progress is elapsed over estimated time, capped at 99 so 100 only appears when the
            // macro finishes. For example, 240 of 480 seconds gives 50; a tare of no checked pans
            // has no estimate and gives 99.
            this.progressTray.Progress = (int)Math.Min(99, (DateTime.Now.Ticks - this.timeStarted.Ticks) * 100 / Math.Max(1, this.timeToComplete.Ticks - this.timeStarted.Ticks));

            // Check to see if the current running pan has moved - if so get its state again
            var panLoaded = CalibrationInstrumentHelper.CurrentPanLoaded;
            // The pan states are refreshed only when the loaded pan changes; -1 means no pan is
            // loaded.
            if (panLoaded != this.lastPanRunning && panLoaded != -1)
            {
                var offsets = this.TareOffsetValues;
                for (var j = 0; j < this.progressTray.Tray.Pans.Length; j++)
                {
                    // Reset any that were running
                    if (this.progressTray.Tray.Pans[j].ActionState == PanState.Actionstate.Running)
                    {
                        this.progressTray.Tray.Pans[j].ActionState = offsets.items[j] > -990 ? PanState.Actionstate.Tared : PanState.Actionstate.Empty;
                    }
                }

                // Only a pan the user selected is marked Running; its selection is cleared so the
                // running state shows.
                if (this.progressTray.Tray.Pans[panLoaded].SelectedState == PanState.Selectedstate.Selected)
                {
                    this.progressTray.Tray.Pans[panLoaded].SelectedState = PanState.Selectedstate.None;
                    this.progressTray.Tray.Pans[panLoaded].ActionState = PanState.Actionstate.Running;
                }

                this.progressTray.Refresh();
                this.lastPanRunning = panLoaded;
            }

            if (this.timeToComplete > DateTime.Now)
            {
                this.progressTray.Tray.TimeRemaining = this.timeToComplete - DateTime.Now;
            }
            else
            {
                // Once the estimate has run out but the tare continues, the end is pushed 20
                // seconds ahead so the remaining time never goes negative; the displayed remaining
                // time holds its last value until the next tick.
                this.timeToComplete = DateTime.Now.AddSeconds(20);
            }

            this.runTimerUpdate.Start();
        }
        else
        {
            // Macro finished
            if (this.tickedOnce)
            {
                this.runTimerUpdate.Stop();
                this.lastPanRunning = -1;
                this.progressTray.Tray.SelectALL(false);
                this.progressTray.Tray.ButtonState = TrayControl.StartButtonState.Idle;
                this.progressTray.Progress = 100;
                this.progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(0);
                this.progressTray.Refresh();

                // reset pan state here
                for (var j = 0; j < this.TareOffsetValues.items.Length; j++)
                {
                    if (this.progressTray.Tray.Pans[j].ActionState == PanState.Actionstate.Running)
                    {
                        this.progressTray.Tray.Pans[j].ActionState = this.TareOffsetValues.items[j] > -990 ? PanState.Actionstate.Tared : PanState.Actionstate.Empty;
                    }
                }

                this.progressTray.Refresh();
                this.tickedOnce = false;
            }
        }
    }

    private void OnStartStopFromTray(object sender, EventArgs e)
    {
        // Here we call the Tare from the instrument
        if (this.progressTray.Tray.ButtonState == TrayControl.StartButtonState.Stop)
        {
            // We are aborting
            if (this.runTimerUpdate != null)
            {
                // These resets run only if a tare was started from this tab, because only then
                // does the timer exist.
                this.lastPanRunning = -1;
                this.tickedOnce = false;
                this.runTimerUpdate.Stop();

                foreach (var p in this.progressTray.Tray.Pans)
                {
                    if (p.ActionState == PanState.Actionstate.Running)
                    {
                        p.ActionState = PanState.Actionstate.Empty;
                    }
                }

                this.progressTray.Tray.SelectALL(false);
            }

            // A stop command is sent only when the instrument is not idle.
            if (!CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
            {
                TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.Stop", this.accessor.Startup);
            }

            this.progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(this.progressTray.Tray.CheckedItems * estmateCycleSeconds);
            this.progressTray.Progress = 0;
        }
        else
        {
            // We are running - or wanting to run
            if (CalibrationInstrumentHelper.InstrumentState.ToLower().Contains("idle"))
            {
                // The selected pans are written into the instrument's tare list before the
                // command, so the instrument knows which pans to tare.
                var offsets = this.TareOffsetValues;
                offsets.selections = this.progressTray.Tray.SelectedItems;
                this.TareOffsetValues = offsets;
                var ret = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.StartCommand", typeof(bool), this.accessor.Startup, "TGA.ControlPanel.Command.Type.Tare") as Boolean?;

                // A null or false reply leaves the tab unchanged, with no timer and no Stop
                // button.
                if (ret == true)
                {
                    if (this.runTimerUpdate == null)
                    {
                        // The timer is created once, on the first successful start, and reused for
                        // later runs; it ticks every 100 ms.
                        this.runTimerUpdate = new Timer();
                        this.runTimerUpdate.Tick += new EventHandler(this.runTimerUpdate_Tick);
                        this.runTimerUpdate.Interval = 100;
                    }

                    this.timeStarted = DateTime.Now;
                    this.timeToComplete = this.timeStarted.AddSeconds(this.progressTray.Tray.CheckedItems * estmateCycleSeconds);
                    this.runTimerUpdate.Start();
                    this.progressTray.Tray.ButtonState = TrayControl.StartButtonState.Stop;
                }
            }
            else
            {
                TAMessageBox.Show(this, Resources.InstrumentNotReadyTitle, Resources.InstrumentNotReadyMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, Resources.InstrumentNotReadyNote);
            }
        }
    }

    private void Tray_ItemCheckStateChanged(object sender, TrayCheckChangedArgs e)
    {
        // Change the estimate timing based on number of pans checked
        this.progressTray.Tray.TimeRemaining = TimeSpan.FromSeconds(this.progressTray.Tray.CheckedItems * estmateCycleSeconds);
    }

    public TAListSet<double> TareOffsetValues
    {
        // Both accessors go to the instrument on every use and need a non-null accessor. The
        // getter can return null if the reply is not a TAListSet of double.
        get => TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.TareOffsetValues", typeof(TAListSet<double>), this.accessor.Startup, TACommandType.Get, null) as TAListSet<double>;
        set => TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.TareOffsetValues", typeof(TAListSet<double>), this.accessor.Startup, TACommandType.Set, value);
    }

    private void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
    {
        this.RefreshPageValues();
    }

    private void RefreshPageValues()
    {
    }

    void ConnectEvents()
    {
        if (MainApp.App is IHasInstrument hasInstrument)
        {
            hasInstrument.Instrument.RunStateChanged += this.Instrument_RunStateChanged;
        }
    }

    void DisconnectEvents()
    {
        if (MainApp.App is IHasInstrument hasInstrument)
        {
            hasInstrument.Instrument.RunStateChanged -= this.Instrument_RunStateChanged;
        }

        if (iiAccessor.GetObjectField("InstrumentState", iiAccessor.StatusBlockParameters) is TAStringSet status)
        {
            status.ValueChanged -= this.OnInstStateChanged;
        }
    }

    /// <summary>
    ///     Method will create a default settings object to be associated with this view.
    /// </summary>
    /// <returns>The default settings created.</returns>
    public static IAppViewSettings CreateDefaultViewSettings()
    {
        return new TareViewSettings();
    }

    /// <summary>
    ///     Refreshes parts of the View from the associated settings object.
    /// </summary>
    public override void RefreshFromSettings()
    {
    }

    /// <summary>
    ///     Hide or Show parts of the screen depending on settings
    /// </summary>
    private void ShowOrHideSections()
    {
    }

    delegate void NoParametersDelegate();

    private void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
    {
        // RunStateChanged can be raised on another thread, so the handler is moved onto the UI
        // thread before touching controls.
        if (this.InvokeRequired)
            this.BeginInvoke(new NoParametersDelegate(this.OnRunStateChanged));
        else
            this.OnRunStateChanged();
    }

    private void OnRunStateChanged()
    {
        // Ok, this is when the run state of the instrument changes
    }

    private void TareTab_Load(object sender, EventArgs e)
    {
        if (!this.DesignMode)
        {
        }
    }

    /// <summary>
    ///     Actually does the cleanup that the base class Dispose is suppose to do when it is called. Here in case this needs
    ///     special disposing.
    /// </summary>
    /// <param name="disposing">Whether or not we are disposing of this instance. If so, do all the cleanup logic.</param>
    public void SpecialDispose(bool disposing)
    {
        if (disposing)
        {
            // Events are disconnected before the base dispose runs, so the instrument no longer
            // holds this tab through its handlers.
            this.DisposeForm();
            this.DisconnectEvents();
            this.viewSettings?.DisconnectView();
        }
    }

    /// <summary>
    ///     Disposes the components that have to be disposed of but are not children controls of this form.
    /// </summary>
    private void DisposeForm()
    {
        this.runTimerUpdate?.Dispose();
    }

    private void clearAllTarePansToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Clear all the values to empty - this could be expensive - best to prompt first
        if (TAMessageBox.Show(this, Resources.ComfirmClearValues, Resources.Are_you_sure_you_want_to_clear_all_tared_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, "") == DialogResult.Yes)
        {
            // Reset all tare values on the instrument
            TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Transducer.Cmd.TGATareResetAll", this.accessor.Startup);

            foreach (var p in this.progressTray.Tray.Pans)
            {
                p.ActionState = PanState.Actionstate.Empty;
            }

            this.progressTray.Refresh();
        }
    }

    #region Destructor

    /// <summary>
    ///     Destructor
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        this.SpecialDispose(disposing);

        // Call the base class dispose method.
        base.Dispose(disposing);
    }

    #endregion

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(TareTab));
        this.triosHeaderControl1 = new TriosHeaderControl();
        this.progressTray = new ProgressTrayControl();
        this.contextMenuStrip1 = new ContextMenuStrip(this.components);
        this.clearAllTarePansToolStripMenuItem = new ToolStripMenuItem();
        this.label2 = new Label();
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();

        // triosHeaderControl1
        resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
        this.triosHeaderControl1.HeaderImage = Resources.Pan64;
        this.triosHeaderControl1.Name = "triosHeaderControl1";

        // progressTray
        this.progressTray.BackColor = Color.Transparent;
        this.progressTray.ContextMenuStrip = this.contextMenuStrip1;
        resources.ApplyResources(this.progressTray, "progressTray");
        this.progressTray.Name = "progressTray";
        this.progressTray.Progress = 0;

        // contextMenuStrip1
        this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.clearAllTarePansToolStripMenuItem });
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");

        // clearAllTarePansToolStripMenuItem
        this.clearAllTarePansToolStripMenuItem.Name = "clearAllTarePansToolStripMenuItem";
        resources.ApplyResources(this.clearAllTarePansToolStripMenuItem, "clearAllTarePansToolStripMenuItem");
        this.clearAllTarePansToolStripMenuItem.Click += new EventHandler(this.clearAllTarePansToolStripMenuItem_Click);

        // label2
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";

        // TareTab
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Window;
        this.Controls.Add(this.label2);
        this.Controls.Add(this.progressTray);
        this.Controls.Add(this.triosHeaderControl1);
        this.Name = "TareTab";
        this.Load += new EventHandler(this.TareTab_Load);
        this.contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
