/*
 * Drives a bulb check diagnostic from a tab. Start sends a remote start command unless the
 * autosampler reports cal mode, Stop sends a remote stop, and View Data opens the last-sorting
 * matching .dsk file from the instrument's share. The instrument's DiagnosticsStatus string set
 * supplies progress: when the tab first becomes visible it subscribes to that set and replays its
 * current value, and each change switches buttons, label and image. A Test state sets
 * progressStart, which the 100 ms timer and the picture box paint handler read to fill a
 * 300-second bar and pulse a bulb fill; any other state resets it to DateTime.MaxValue, which
 * stops both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using ResultsHandler = CalroVex.CommonComponents.ResultsHandler;

namespace CalroVex.ThermalInstruments.NGTGA.Diagnostics
{
	/// <summary>
	/// Tab view bound to an IRBulbCheckViewSettings and to the instrument's diagnostics status.
	/// </summary>
	public class IRBulbCheckTab : DocTabBase
	{
		#region Data Manager

		/// <summary>
		/// Fetched once in the constructor; its Startup is the target of the test-type and cal-mode
		/// queries.
		/// </summary>
		readonly iiAccessor accessor;
		private readonly IRBulbCheckViewSettings viewSettings;
		/// <summary>
		/// Keeps VisibleChanged from subscribing twice; UnsubscribeEvents clears it.
		/// </summary>
		bool eventSubscribed = false;
		/// <summary>
		/// Static, so every instance of the tab shares the last DiagnosticsStatus set that
		/// SubscribeEvents found.
		/// </summary>
		private static TAStringSet InstStateData;
		#endregion
		/// <summary>
		/// InitializeComponent must run before the timer starts, because ticks and state changes
		/// touch the controls it creates.
		/// </summary>
		public IRBulbCheckTab(IAppDoc doc, IAppViewSettings settings) : base(doc, settings)
		{
			this.Title = Resources.IRBulbCheckTabName;
			viewSettings = settings as IRBulbCheckViewSettings;
			if (viewSettings != null)
				viewSettings.ConnectView(this);

			//Initialize GUI code first
			InitializeComponent();

			//Get the instrument accessor
			accessor = iiAccessor.GetInstAccessor(null);

			// Show or hide sections
			ShowOrHideSections();

			// Connect to events
			ConnectEvents();

            progressTimer.Interval = 100;             //  Update the progress display 10 times a second
			progressTimer.Tick += progressTimer_Tick;
			// progressStart is still MaxValue here, so the first tick hides the bar and leaves the
			// timer stopped until a Test state restarts it.
			progressTimer.Start();

            // Subscription to the status set waits until the tab is first shown.
            VisibleChanged += IRBulbCheckTab_VisibleChanged;
		}

		#region  SubscribeEvents
		/// <summary>
		/// Uses a freshly fetched accessor, so the check reflects whether an instrument exists at
		/// the moment the tab is shown or hidden.
		/// </summary>
		void IRBulbCheckTab_VisibleChanged(object sender, EventArgs e)
		{
		    iiAccessor accessor = iiAccessor.GetInstAccessor(null);

			if (Visible && !eventSubscribed && accessor != null)
			{
				SubscribeEvents();

				// Reads the public StatusParameters field of the status block by reflection, then
				// its DiagnosticsStatus field.
				System.Reflection.FieldInfo statusParameters = iiAccessor.StatusBlock.GetType().GetField("StatusParameters");
                object statusBlockParameters = statusParameters.GetValue(iiAccessor.StatusBlock);
                object diagnosticsStatus = iiAccessor.GetObjectField("DiagnosticsStatus", statusBlockParameters);

                // Replays the current status as a value-change event so the tab reflects it
                // without waiting for the next change.
                if (diagnosticsStatus is TAStringSet)
					OnInstStateChanged(this, new TADataSet<string>.DataSetValueChangedEventArgs(changTypes.valueChange,
																																											"Common.Diagnostics.State.Test",
																																											(diagnosticsStatus as TAStringSet).value,
																																											diagnosticsStatus as TADataSet<string>));
			}
			// Re-evaluated on every visibility change, not only the first.
			buttonStart.Enabled = accessor != null;
			buttonViewData.Enabled = accessor != null;
		}
		#endregion

		/// <summary>
		/// Rejects a null sender or args with ArgumentNullException before refreshing.
		/// </summary>
		private void VariablePreferences_PreferenceChanged(object sender, VariablePreferenceEventArgs e)
		{
			if (sender == null)
			{
				throw new ArgumentNullException("sender");
			}
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			RefreshPageValues();
		}

		private void RefreshPageValues()
		{
		}

		/// <summary>
		/// Hooks run-state changes only when the app exposes an instrument; DisconnectEvents undoes
		/// it on dispose.
		/// </summary>
		private void ConnectEvents()
		{
			var hasInstrument = MainApp.App as ResultsHandler.InstrumentGeneral.IHasInstrument;

			if (hasInstrument != null)
			{
				hasInstrument.Instrument.RunStateChanged += Instrument_RunStateChanged;
			}
		}

		private void DisconnectEvents()
		{
            var hasInstrument = MainApp.App as ResultsHandler.InstrumentGeneral.IHasInstrument;

			if (hasInstrument != null)
			{
				hasInstrument.Instrument.RunStateChanged -= Instrument_RunStateChanged;
			}
		}

		public static IAppViewSettings CreateDefaultViewSettings()
		{
			return new IRBulbCheckViewSettings();
		}

		// Called when the containing app resets the manual/method settings back to the defaults.
		public override void RefreshFromSettings()
		{
		}

		private void ShowOrHideSections()
		{
		}

		/// <summary>
		/// Run-state events may arrive off the UI thread, so the handler is marshalled with
		/// BeginInvoke before touching controls.
		/// </summary>
		private void Instrument_RunStateChanged(object sender, ResultsHandler.InstrumentGeneral.RunStateEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
				return;
			}
			OnRunStateChanged();
		}

		private void OnRunStateChanged()
		{
		}

		private void IRBulbCheckTab_Load(object sender, EventArgs e)
		{
			if (!DesignMode)
			{
			}
		}

		/// <summary>
		/// Does nothing unless disposing is true; otherwise releases the timer and brush, then
		/// detaches both event sources before dropping the settings link.
		/// </summary>
		public void SpecialDispose(bool disposing)
		{
		    if (!disposing)
		        return;

		    DisposeForm();
		    DisconnectEvents();
		    UnsubscribeEvents();
		    // viewSettings is null when the settings passed in were not IRBulbCheckViewSettings,
		    // and there is no view to disconnect.
		    viewSettings?.DisconnectView();
		}

		/// <summary>
		/// The brush is created only by a paint during an active test, so it can still be null
		/// here.
		/// </summary>
		private void DisposeForm()
		{
			progressTimer.Dispose();
			progressBrush?.Dispose();
		}

		private void buttonStart_Click(object sender, EventArgs e)
		{
            var hasInstrument = MainApp.App as ResultsHandler.InstrumentGeneral.IHasInstrument;
            if (hasInstrument != null)
            {
                // The cal-mode query runs first; in cal mode a warning replaces the start command.
                if (!calMode())
                {
                    var inst = hasInstrument.Instrument as IThermalInstrument;
                    if (inst != null && inst.CanRun)
                    {
                        if (inst.Accessor != null && inst.Accessor.Startup != null)
						TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Diagnostics.StartCommand", typeof(bool), inst.Accessor.Startup, "TGA.Diagnostics.Test.Transducer.BulbCheck");
                    }
                }
                else calModeMessage();
            }
        }

		/// <summary>
		/// Unlike Start, sends the stop command without checking cal mode.
		/// </summary>
		private void buttonStop_Click(object sender, EventArgs e)
		{
            var hasInstrument = MainApp.App as ResultsHandler.InstrumentGeneral.IHasInstrument;
            {
                if (hasInstrument != null)
                {
                    var inst = hasInstrument.Instrument as IThermalInstrument;
                    if (inst != null && inst.CanRun)
                    {
                        if (inst.Accessor != null && inst.Accessor.Startup != null)
						TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Cmd.Stop", inst.Accessor.Startup);
                    }
                }
            }
		}

		private void buttonViewData_Click(object sender, EventArgs e)
		{
            // Instrument Test Runs will save the data on the instrument, so check for the instrument
            var hasInstrument = MainApp.App as ResultsHandler.InstrumentGeneral.IHasInstrument;

            if (hasInstrument != null)
            {
                var inst = hasInstrument.Instrument as IThermalInstrument;
                if (inst != null)
                {
                    // Test runs save their data on the instrument, so the folder is its DataFiles
                    // share addressed by the instrument's IP.
                    var directoryPath = string.Format(@"\\{0}\TAShare\DataFiles\", inst.Accessor.Startup.InstDotIP.ToString(CultureInfo.InvariantCulture));
                    if (Directory.Exists(directoryPath))
                    {
                        var sortedFiles = new List<string>(Directory.GetFiles(directoryPath, "Trios_TGA.Diagnostics.Test.Transducer.BulbCheck_*.dsk"));
                        if (sortedFiles.Count > 0)
                        {
                            // Only the file whose name sorts last in the list's default string
                            // order is opened.
                            sortedFiles.Sort();
                            if (File.Exists(sortedFiles[sortedFiles.Count - 1]))
                            {
                                iiAccessor.OpenDataFilesInResultsPane(new[] { sortedFiles[sortedFiles.Count - 1] }, 1, MainApp.App.MainForm);
                            }
                        }
                    }
                    else
                        TAMessageBox.Show(this, Resources.String_No_Files_Found,
                            Resources.IRBulbCheckTab_buttonViewData_Click_To_view_a_Diagnostic_file__you_must_first_run_the_diagnostics,
                            MessageBoxButtons.OK, MessageBoxIcon.Information,
                            Resources.IRBulbCheckTab_buttonViewData_Click_To_run_a_diagnostic__please_click_the_start_button_and_wait_until_the_test_completes__then_click_the_view_data_button_);
                }
            }
		}

        #region SubscribeEvents

		private void SubscribeEvents()
		{
		    // Set before the lookup, so a missing or mistyped DiagnosticsStatus is not retried on
		    // later visibility changes.
		    eventSubscribed = true;
            //  Get the initial value
            if(iiAccessor.IsObjectExist("DiagnosticsStatus", iiAccessor.StatusBlockParameters, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField))
            {
                InstStateData = iiAccessor.GetObjectField("DiagnosticsStatus", iiAccessor.StatusBlockParameters) as TAStringSet;
                // A field that is not a TAStringSet leaves the tab without a status handler.
                if (InstStateData == null)
                    return;
                InstStateData.ValueChanged += OnInstStateChanged;
            }
		}

		private void UnsubscribeEvents()
		{
            eventSubscribed = false;
			// Skips detaching when no set was found.
			if (InstStateData != null)
				InstStateData.ValueChanged -= OnInstStateChanged;
		}

		#endregion

		// Do whatever is needed when the instrument state changes
		private void OnInstStateChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
		{
            // Relies on SubscribeEvents having stored InstStateData.
            InstStateData.value = e.NewValue;
		    // selections[0] indexes items to give the currently selected test type.
		    var testType = CastTo<TAListSet<string>>.From(TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Diagnostics.TestType", typeof(TAListSet<string>), accessor.Startup, TACommandType.TACmdGet, null));
            // Defaults to the failed text and unlit bulb; only the Complete case replaces both.
            labelCompletedStatus.Text = Resources.BulbCheckFailed;
            pictureBoxDiagnostic.Image = Resources.lightbulb;
            labelCompletedStatus.Visible = true;
            pictureBoxDiagnostic.Visible = true;
            switch (e.NewValue)
            {
                case "Common.Diagnostics.State.Test":
                    {
                        buttonStart.Visible = true;
                        // A selected test type containing "cycle" in any case shows the cycling
                        // text and returns with progressStart unchanged, so no progress animation
                        // starts.
                        if (testType.items[testType.selections[0]].ToLower().Contains("cycle"))
                        {
                            labelCompletedStatus.Text = Resources.AS_Cycling;
                            buttonStart.Visible = false;
                            return;
                        }

                        labelCompletedStatus.Visible = false;
                        buttonStart.Visible = false;
                        buttonStop.Visible = true;

                        // Marks time zero for the 300-second bar; the timer is restarted because
                        // the tick loop stops itself once idle.
                        progressStart = DateTime.Now;
                        progressTimer.Start();
                        break;
                    }
                case "Common.Diagnostics.State.Complete":      
                {
                    labelCompletedStatus.Text = Resources.BulbCheckSuccess;
                    pictureBoxDiagnostic.Image = Resources.lightbulb_on1;
                    buttonStart.Visible = true;
                    buttonStop.Visible = false;
                    
                    // With MaxValue, the next tick sees negative elapsed time, hides the bar and
                    // stops polling.
                    progressStart = DateTime.MaxValue;
                    break;
                }
                // Any other state keeps the failed text and unlit bulb visible and resets the
                // buttons.
                default:
                {
                    buttonStart.Visible = true;
                    buttonStop.Visible = false;
                    progressStart = DateTime.MaxValue;
                    break;
                }
            }
        }

	    private readonly Timer progressTimer = new Timer();
		/// <summary>
		/// DateTime.MaxValue means no test is running; the tick and paint handlers both test
		/// elapsed time against it.
		/// </summary>
		private DateTime progressStart = DateTime.MaxValue;
		private Random rand = new Random();
		/// <summary>
		/// Created lazily on the first active paint and released in DisposeForm.
		/// </summary>
		private Brush progressBrush;

		// Periodically update the progress display.
		void progressTimer_Tick(object sender, EventArgs e)
		{
			// Stopped while the tick runs and restarted only while a test is active, so ticks
			// never pile up and the timer idles once progressStart is MaxValue.
			progressTimer.Stop();

			// Negative while progressStart is MaxValue, which ends the polling and hides the bar.
			int elapsedSeconds = (int)DateTime.Now.Subtract(progressStart).TotalSeconds;

			if (elapsedSeconds >= 0)
			{
				// Past 300 seconds the bar stays at its last value while the timer keeps polling
				// until the state changes.
				if (elapsedSeconds <= 300)
				{
					progressBar1Status.Visible = true;
					// Percentage of 300 seconds, e.g. 150 s elapsed gives 150*100/300 = 50.
					progressBar1Status.Value = (int)(DateTime.Now.Subtract(progressStart).TotalSeconds*100/300.0);
					// Repainting drives OnPaintStatusBulb, so the bulb fill advances once per
					// tick.
					pictureBoxDiagnostic.Refresh();
				}
				progressTimer.Start();

			}
		    else
			{  //  Done
				progressBar1Status.Visible = false;
			}
		}

		/// <summary>
		/// Draws only during a test: a disc of diameter sizeOfFill centred at (32, 15), textured
		/// with the lit bulb image.
		/// </summary>
		private void OnPaintStatusBulb(object sender, PaintEventArgs e)
		{
			int elapsedSeconds = (int)DateTime.Now.Subtract(progressStart).TotalSeconds;
			if (elapsedSeconds >= 0)
			{
				if (progressBrush == null) progressBrush = new TextureBrush(Resources.lightbulb_on1);
				e.Graphics.FillEllipse(progressBrush,
										new Rectangle
										(32 - sizeOfFill / 2, 15 - sizeOfFill / 2, sizeOfFill, sizeOfFill));
				// Bounces the diameter: rising by 3 from 0 it reaches 27, since 24 is still below
				// 25, then falls by 3 back to 0 and rises again.
				if (sizeOfFill >= 25 && fillForward) fillForward = false;
				else if (sizeOfFill <= 0 && !fillForward) fillForward = true;

				sizeOfFill += (fillForward ? 3 : -3);
			}
		}

		/// <summary>
		/// Diameter in pixels; not reset between tests, so a new test resumes from the last size.
		/// </summary>
		private int sizeOfFill = 0;
		private bool fillForward = true;

		/// <summary>
		/// Convert.ToBoolean turns any nonzero cal-mode value into true.
		/// </summary>
		private bool calMode()
		{
			var result = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode", typeof(TAIntSet), accessor.Startup, TACommandType.TACmdGet, -1) as TAIntSet;
			return Convert.ToBoolean( result.value);
		}

		private void calModeMessage()
		{
			TAMessageBox.Show(this, Resources.Warning, Resources.CannotExecuteCommand, MessageBoxButtons.OK, MessageBoxIcon.Warning, Resources.AS_In_Cal_Mode);
		}

		/// <summary>
		/// Signature BeginInvoke needs for OnRunStateChanged.
		/// </summary>
		private delegate void NoParametersDelegate();

		/// <summary>
		/// SpecialDispose runs before base disposal, while the timer and controls still exist.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			SpecialDispose(disposing);
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IRBulbCheckTab));
			this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonStart = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.buttonViewData = new System.Windows.Forms.Button();
			this.progressBar1Status = new System.Windows.Forms.ProgressBar();
			this.pictureBoxDiagnostic = new System.Windows.Forms.PictureBox();
			this.labelCompletedStatus = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDiagnostic)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// triosHeaderControl1
			// 
			resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
			this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.lightbulb_on;
			this.triosHeaderControl1.Name = "triosHeaderControl1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// buttonStart
			// 
			resources.ApplyResources(this.buttonStart, "buttonStart");
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.UseVisualStyleBackColor = true;
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// buttonStop
			// 
			resources.ApplyResources(this.buttonStop, "buttonStop");
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.UseVisualStyleBackColor = true;
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// buttonViewData
			// 
			resources.ApplyResources(this.buttonViewData, "buttonViewData");
			this.buttonViewData.Name = "buttonViewData";
			this.buttonViewData.UseVisualStyleBackColor = true;
			this.buttonViewData.Click += new System.EventHandler(this.buttonViewData_Click);
			// 
			// progressBar1Status
			// 
			resources.ApplyResources(this.progressBar1Status, "progressBar1Status");
			this.tableLayoutPanel1.SetColumnSpan(this.progressBar1Status, 3);
			this.progressBar1Status.Name = "progressBar1Status";
			// 
			// pictureBoxDiagnostic
			// 
			this.pictureBoxDiagnostic.Image = global::CalroVex.ThermalResources.Properties.Resources.lightbulb;
			resources.ApplyResources(this.pictureBoxDiagnostic, "pictureBoxDiagnostic");
			this.pictureBoxDiagnostic.Name = "pictureBoxDiagnostic";
			this.pictureBoxDiagnostic.TabStop = false;
			this.pictureBoxDiagnostic.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintStatusBulb);
			// 
			// labelCompletedStatus
			// 
			resources.ApplyResources(this.labelCompletedStatus, "labelCompletedStatus");
			this.tableLayoutPanel1.SetColumnSpan(this.labelCompletedStatus, 3);
			this.labelCompletedStatus.Name = "labelCompletedStatus";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.progressBar1Status, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCompletedStatus, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonStop, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonStart, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonViewData, 2, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel1);
			this.flowLayoutPanel1.Controls.Add(this.pictureBoxDiagnostic);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// IRBulbCheckTab
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.triosHeaderControl1);
			this.Name = "IRBulbCheckTab";
			this.Load += new System.EventHandler(this.IRBulbCheckTab_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDiagnostic)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion //Windows Form Designer generated code
		private global::CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
		private global::System.Windows.Forms.Label label1;
		private global::System.Windows.Forms.Button buttonStart;
		private global::System.Windows.Forms.Button buttonStop;
		private global::System.Windows.Forms.Button buttonViewData;
		/// <summary>
		/// Fed a percentage of 300 seconds by the tick handler and hidden when no test runs.
		/// </summary>
		private global::System.Windows.Forms.ProgressBar progressBar1Status;
		/// <summary>
		/// Its Paint event draws the animated fill over the bulb image set by state changes.
		/// </summary>
		private global::System.Windows.Forms.PictureBox pictureBoxDiagnostic;
        private global::System.Windows.Forms.Label labelCompletedStatus;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
