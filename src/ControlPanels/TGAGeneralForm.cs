/*
 * Builds a docked instrument panel for purge gas selection, flow rates, blend percentages and four
 * toolbar toggles, and keeps these controls in step with the instrument through remote calls. When
 * online, the constructor subscribes to realtime signals and status parameters and stamps each
 * dataset with its name, so that shared handlers can switch on that name. InitLayout then loads
 * the current selector and flow values. User edits go back through a Get-then-Set pattern: read
 * the server dataset, change its value, send the same object back. Incoming changes update labels,
 * combo entries and toolbar tooltips, and Dispose removes the handlers again.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using CalroVex.ThermalResources;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;

using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGTGA.Options;
using CalroVex.XmlRpc.BaseInterface;

#endregion //Using Directives

namespace CalroVex.ThermalInstruments.NGTGA.ControlPanels
{
	/// <summary>
	/// Nearly every data step is gated on accessor.Startup.InstOffline. When offline, the
	/// constructor only builds the layout and InitLayout loads nothing, so the controls keep their
	/// designer text.
	/// </summary>
	public sealed class TGAGeneralForm : DockCntrlBase
	{
		/// <summary>
		/// Supplies the startup state, including the offline flag, and the experiment objects that
		/// the data links read; it is also passed to every remote call.
		/// </summary>
		readonly private iiAccessor accessor;
        // General Panel
		private CalroVex.ThermalGeneral.TARpcDataLink CustomDataLink;
        private System.Windows.Forms.Panel panelTop;
        /// <summary>
        /// Shows blend-percent and total-flow validation errors beside the offending text box; it
        /// is cleared by setting an empty message.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
		/// <summary>
		/// Bound to txFlow2Rate in InitializeComponent through SetRpcFieldName.
		/// </summary>
		private CalroVex.ThermalGeneral.TARpcDataLink GDMDataLink;
        /// <summary>
        /// Shown only when the instrument reports a blending line. Because child visibility follows
        /// the parent, its selectors and percent boxes count as visible only while it is shown.
        /// </summary>
        private System.Windows.Forms.Panel blendingPanel;
        private System.Windows.Forms.TextBox blendBPercentTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button blendAPercentSetButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Gas selector for channel 3. Its two entries hold the Gas3 and Gas4 names, and it writes
        /// to the channel 3 selector setting.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxGasSelector3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Visible exactly when blendingPanel is hidden, so only one of the two channel 1 selectors
        /// is shown at a time.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxGasSelectorNonBlended;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Its Tag holds the total-flow dataset that InitialDataLinks read from the server.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxTotalFlow;
        private System.Windows.Forms.Label gasBFlow;
        private System.Windows.Forms.Label gasAFlow;
        private System.Windows.Forms.Label textBoxtxtTotalFlow;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TextBox blendAPercentTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelBasePurgeValue;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbltxFlow1Rate;
        /// <summary>
        /// Its Tag holds the Flow2Rate dataset from InitialDataLinks. SetFlowRate needs that Tag to
        /// find the limits and to send the new value.
        /// </summary>
        private System.Windows.Forms.TextBox txFlow2Rate;
        private System.Windows.Forms.Button btnSetFlow2;
        /// <summary>
        /// Its header text is rewritten by InstrumentSignalChanged with the live flow, so it
        /// doubles as a running readout.
        /// </summary>
        private CalroVex.Misc.CustomControls.ControlExpander expanderPurgeGas;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private Utils.ToolStripNoDrag toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFurnace;
        private System.Windows.Forms.ToolStripButton toolStripButtonEvent;
        private System.Windows.Forms.ToolStripButton toolStripButtonAirCool;
        private System.Windows.Forms.ToolStripButton toolStripButtonOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Channel 1 selector used in blending mode. It shares OnGasSelectedChanged with the other
        /// two selectors.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxGasSelector;
        private System.Windows.Forms.Panel panelPurgeGas;
        private System.Windows.Forms.Label lbltxFlow2Rate;
        private System.Windows.Forms.ToolStripButton buttonHeatExchanger;
        /// <summary>
        /// Owns errorProvider1 and both data links, so Dispose releases them through this
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Constructor
		/// <param name="accessor"></param>
        public TGAGeneralForm(iiAccessor accessor) : base()
		{
			// Stored before InitializeComponent because the later steps and InitLayout read the
			// offline flag from it.
			this.accessor = accessor;

			InitializeComponent();
			this.Dock = DockStyle.Fill;
            // The Tag pairs the command name with this panel's options name, joined by the
            // wrapper's separator; OnOptionsClick passes it to the application's command handler.
            toolStripButtonOptions.Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator + OptionGlobal.PanelNameStatic;

			if (!accessor.Startup.InstOffline)
			{
				// Realtime signals are hooked first. Each of the four gas calls below then
				// subscribes that gas dataset, sets its Name and rebuilds both channel 1 lists and
				// the channel 3 list.
				HookupRealtimeSignalEvents();

				// General Panel
				OnStatusValueChangedEvent("Gas1");
				OnStatusValueChangedEvent("Gas2");
                OnStatusValueChangedEvent("Gas3");
                OnStatusValueChangedEvent("Gas4");

				// Each bool status is hooked before the direct handler call that follows it.
				// Hooking sets the dataset Name, and the handler reads that Name to pick the
				// toolbar button, so this order fills the tooltip from the current state at once.
				HookupStatusValueChangedEvent("FurnaceOpen");
                GeneralBoolValueChanged(iiAccessor.GetStatusObject("FurnaceOpen"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.ValueChange, true, true, null));

				HookupStatusValueChangedEvent("Event1State");
                GeneralBoolValueChanged(iiAccessor.GetStatusObject("Event1State"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.ValueChange, true, true, null));

				HookupStatusValueChangedEvent("AirCoolState");
                GeneralBoolValueChanged(iiAccessor.GetStatusObject("AirCoolState"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.ValueChange, true, true, null));

                HookupStatusValueChangedEvent("HeatExchangerEnable");
                GeneralBoolValueChanged(iiAccessor.GetStatusObject("HeatExchangerEnable"), new TADataSet<bool>.DataSetValueChangedEventArgs(changTypes.ValueChange, true, true, null));
                
                // General Panel Blending / Multiple Gas
                TADataSet<int> blendingLinePresent = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.BlendingLinePresent", typeof(TAIntSet),
                    this.accessor.Startup, new object[] { TACommandType.Get, null }) as TAIntSet;
                // A failed call (null) or any value other than 1 hides the blending controls and
                // shows the single non-blended selector instead.
                blendingPanel.Visible = blendingLinePresent != null && blendingLinePresent.value == 1;
                comboBoxGasSelectorNonBlended.Visible = !blendingPanel.Visible;
                if (blendingPanel.Visible)
                {
                    // A's handler is attached before A is filled, so filling A also writes the
                    // complement into B. B's handler is attached only afterwards, so that write
                    // does not bounce back. Example: a server value of 30 gives A "30" and B "70".
                    // If the call fails, both boxes keep their designer text.
                    blendAPercentTextBox.TextChanged += new EventHandler(OnBlendEditPercentChanged);
                    TADataSet<int> blendTotalAPercent = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.BlendFlow2Percent", typeof(TAIntSet),
                        this.accessor.Startup, new object[] { TACommandType.Get, null }) as TAIntSet;
                    if (blendTotalAPercent != null)
                    {
                        this.blendAPercentTextBox.Text = blendTotalAPercent.value.ToString(CultureInfo.InvariantCulture);
                    }
                    blendBPercentTextBox.TextChanged += new EventHandler(OnBlendEditPercentChanged); 
                }
			}
		}

		/// <returns>True if the status parameter was found.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "fix later")]
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "MethodName", Justification = "fix later")]
		public bool OnStatusValueChangedEvent([Localizable(false)] string statusName)
		{
			// connect the current status parameter to the event
			bool objFound = false;
			// Offline, or when no status parameter has this name, nothing is subscribed or rebuilt
			// and the method returns false. Remove-then-add keeps at most one subscription per
			// dataset, even if this runs again for the same name.
			if (!accessor.Startup.InstOffline)
			{
				FieldInfo paramFieldInfo = iiAccessor.StatusBlock.GetType().GetField("StatusParameters");
				object paramCntr = paramFieldInfo.GetValue(iiAccessor.StatusBlock);
				if (iiAccessor.IsObjectExist(statusName, paramCntr, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField))
				{
					// status parameters are system defined contructs that must be read only
					object objStatusParam = iiAccessor.GetObjectField(statusName, paramCntr);
					// Realtime parameters will never be readonly
					if (objStatusParam is TADataSet<string>)
					{
						((TADataSet<string>)objStatusParam).ValueChanged -= new TADataSet<string>.DataSetValueChangedHandler(this.GeneralStringValueChanged);
						((TADataSet<string>)objStatusParam).ValueChanged += new TADataSet<string>.DataSetValueChangedHandler(this.GeneralStringValueChanged);
						((TADataSet<string>)objStatusParam).Name = statusName;
					}
					else if (objStatusParam is TADataSet<bool>)
					{
						((TADataSet<bool>)objStatusParam).ValueChanged -= new TADataSet<bool>.DataSetValueChangedHandler(this.GeneralBoolValueChanged);
						((TADataSet<bool>)objStatusParam).ValueChanged += new TADataSet<bool>.DataSetValueChangedHandler(this.GeneralBoolValueChanged);
						((TADataSet<bool>)objStatusParam).Name = statusName;
					}

                    // Every call that finds its parameter clears and refills all three selector
                    // lists from the current gas values. The final text therefore comes from
                    // whichever call ran last.
                    comboBoxGasSelector.Items.Clear();
                    comboBoxGasSelectorNonBlended.Items.Clear();
					comboBoxGasSelector.Items.Add(string.Format(ThermalResources.Properties.Resources.GeneralPanelGas1Selector, accessor.GetInstString(iiAccessor.GetStatusValue("Gas1"))));
                    comboBoxGasSelectorNonBlended.Items.Add(string.Format(ThermalResources.Properties.Resources.GeneralPanelGas1Selector, accessor.GetInstString(iiAccessor.GetStatusValue("Gas1"))));
					
					comboBoxGasSelector.Items.Add(string.Format(ThermalResources.Properties.Resources.GeneralPanelGas2Selector, accessor.GetInstString(iiAccessor.GetStatusValue("Gas2"))));
                    comboBoxGasSelectorNonBlended.Items.Add(string.Format(ThermalResources.Properties.Resources.GeneralPanelGas2Selector, accessor.GetInstString(iiAccessor.GetStatusValue("Gas2")))); 
                    
                    comboBoxGasSelector3.Items.Clear();
                    string gas3Name = accessor.GetInstString(iiAccessor.GetStatusValue("Gas3"));
                    string gas4Name = accessor.GetInstString(iiAccessor.GetStatusValue("Gas4"));
                    // A blank local name falls back to the server's Gas3 value, keeping only the
                    // text after its last dot. For example, "a.b.c" becomes "c". A value without a
                    // dot leaves the name blank.
                    if (string.IsNullOrWhiteSpace(gas3Name))
                    {
                        TADataSet<string> tmpGasName = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.StatusBlock.StatusParameters.Gas3", typeof(TAStringSet),
                            accessor.Startup, new object[] { TACommandType.Get, null }) as TAStringSet;
                        if ((tmpGasName != null) && (tmpGasName.value.Contains(".")))
                        {
                            gas3Name = tmpGasName.value.Substring(tmpGasName.value.LastIndexOf('.') + 1);
                        }
                    }
                    if (string.IsNullOrWhiteSpace(gas4Name))
                    {
                        TADataSet<string> tmpGasName = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.StatusBlock.StatusParameters.Gas4", typeof(TAStringSet),
                            accessor.Startup, new object[] { TACommandType.Get, null }) as TAStringSet;
                        if ((tmpGasName != null) && (tmpGasName.value.Contains(".")))
                        {
                            gas4Name = tmpGasName.value.Substring(tmpGasName.value.LastIndexOf('.') + 1);
                        }
                    }
                    comboBoxGasSelector3.Items.Add(string.Format(ThermalResources.Properties.Resources.GeneralPanelGas3Selector, gas3Name));
                    comboBoxGasSelector3.Items.Add(string.Format(ThermalResources.Properties.Resources.GeneralPanelGas4Selector, gas4Name));
                    // The channel 3 selection is restored from the first entry of the server's
                    // selections list, because the list was just cleared.
                    TAListSet<string> gas3SelectorIdx = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.Preferences.GasSelectorFlowChannel3", typeof(TAListSet<string>),
                        this.accessor.Startup, new object[] { TACommandType.Get, null }) as TAListSet<string>;
                    if (gas3SelectorIdx != null)
                    {
                        this.comboBoxGasSelector3.SelectedIndex = gas3SelectorIdx.selections[0];
                    }
					objFound = true;
				}
			}
			return objFound;
		}

		/// <summary>
		/// WinForms calls InitLayout once the control is added to a container, so the remote values
		/// load only after InitializeComponent has created every target control.
		/// </summary>
		protected override void InitLayout()
		{
			base.InitLayout();

			if (!accessor.Startup.InstOffline)
				InitialDataLinks();
		}

		/// <summary>
		/// Looks up six named signals and ignores any that are missing. Each one found gets its
		/// Name set to the signal name and InstrumentSignalChanged attached with remove-then-add.
		/// The cast assumes each of these signals carries double data.
		/// </summary>
		private void HookupRealtimeSignalEvents()
		{
			FieldInfo rtSignalListFieldInfo = accessor.RealTimeBlock.GetType().GetField("SignalList");
			TAList<RealTimeSignal> tmpRTSignalList = rtSignalListFieldInfo.GetValue(accessor.RealTimeBlock) as TAList<RealTimeSignal>;
			if (tmpRTSignalList != null)
			{
                // Contains is used as an index lookup here; a negative result skips that signal.
                int signalIdx = tmpRTSignalList.Contains("Signal.Common.TotalBlendFlow");
                if (signalIdx >= 0)
                {
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).Name = tmpRTSignalList[signalIdx].signalName;
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged -= new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged += new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                }
                signalIdx = tmpRTSignalList.Contains("Signal.Common.Temperature");
				if (signalIdx >= 0)
				{
					((TADataSet<double>)tmpRTSignalList[signalIdx].Data).Name = tmpRTSignalList[signalIdx].signalName;
					((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged -= new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
					((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged += new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
				}
                signalIdx = tmpRTSignalList.Contains("Signal.TGA.BalancePurgeFlow");
                if (signalIdx >= 0)
                {
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).Name = tmpRTSignalList[signalIdx].signalName;
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged -= new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged += new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                }
                signalIdx = tmpRTSignalList.Contains("Signal.TGA.SamplePurgeFlow");
                if (signalIdx >= 0)
                {
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).Name = tmpRTSignalList[signalIdx].signalName;
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged -= new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged += new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                }
                signalIdx = tmpRTSignalList.Contains("Signal.Common.RuntimeInfoTime");
                if (signalIdx >= 0)
                {
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).Name = tmpRTSignalList[signalIdx].signalName;
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged -= new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged += new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                }
                signalIdx = tmpRTSignalList.Contains("Signal.Common.FlowRateChannel3");
                if (signalIdx >= 0)
                {
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).Name = tmpRTSignalList[signalIdx].signalName;
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged -= new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                    ((TADataSet<double>)tmpRTSignalList[signalIdx].Data).ValueChanged += new TADataSet<double>.DataSetValueChangedHandler(InstrumentSignalChanged);
                }
			}
		}

		/// <summary>
		/// Subscribes GeneralBoolValueChanged to one named bool status parameter and stamps the
		/// dataset with the name. Returns false when offline or when the name is not found.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "fix lat")]
		public bool HookupStatusValueChangedEvent([Localizable(false)] string statusName)
		{
			if (accessor.Startup.InstOffline) 
				return false;

			// connect the current status parameter to the event
			FieldInfo paramFieldInfo = iiAccessor.StatusBlock.GetType().GetField("StatusParameters");
			object paramCntr = paramFieldInfo.GetValue(iiAccessor.StatusBlock);
			if (!iiAccessor.IsObjectExist(statusName, paramCntr, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField)) 
				return false;

			// status parameters are system defined constructs that must be read only
			object objStatusParam = iiAccessor.GetObjectField(statusName, paramCntr);

            // Only bool sets are accepted. Any other type found under the name throws, so callers
            // must pass bool status names only; the constructor passes four.
            if (objStatusParam is TABoolSet)
            {
                ((TADataSet<bool>)objStatusParam).ValueChanged -= new TADataSet<bool>.DataSetValueChangedHandler(this.GeneralBoolValueChanged);
                ((TADataSet<bool>)objStatusParam).ValueChanged += new TADataSet<bool>.DataSetValueChangedHandler(this.GeneralBoolValueChanged);
                ((TADataSet<bool>)objStatusParam).Name = statusName;
            }
            else
                throw new NotImplementedException(ThermalResources.Properties.Resources.TGAGeneralForm_HookupStatusValueChangedEvent_Unimplemented_data_type);
			return true;
		}

		/// <param name="sender">
		/// The source of the event.</param>
		/// <param name="e">
		/// A DataSetValueChangedEventArgs that contains the event data.</param>
		private void InstrumentSignalChanged(object sender, TADataSet<double>.DataSetValueChangedEventArgs e)
		{
			// Shared by all hooked signals. The Name set in HookupRealtimeSignalEvents identifies
			// which one changed. Signals hooked without a case here, such as temperature, leave
			// the panel unchanged.
			TADoubleSet rtDataSet = sender as TADoubleSet;
			if (rtDataSet != null)
			{
				switch (rtDataSet.Name)
				{
                    // In blending mode the non-blended selector is hidden, and the expander header
                    // shows the total blend flow.
                    case "Signal.Common.TotalBlendFlow":
                        if (!comboBoxGasSelectorNonBlended.Visible)
                        {
                            expanderPurgeGas.ExpanderText = (Resources.String_Total_Flow) + ":             " + rtDataSet.ValueText;
                        }
                        break;
                    case "Signal.TGA.BalancePurgeFlow":
                        labelBasePurgeValue.Text = rtDataSet.ValueText;
                        break;
                    // Sample purge flow always fills the gas A label. In non-blended mode it also
                    // drives the header, as the selected gas text with its colons removed plus the
                    // value, or a generic purge gas title while nothing is selected.
                    case "Signal.TGA.SamplePurgeFlow":
                        gasAFlow.Text = rtDataSet.ValueText;
                        if (comboBoxGasSelectorNonBlended.Visible)
                        {
                            expanderPurgeGas.ExpanderText = comboBoxGasSelectorNonBlended.SelectedIndex >= 0 ? comboBoxGasSelectorNonBlended.SelectedItem.ToString().Replace(":", string.Empty) +
                                ":             " + rtDataSet.ValueText : Resources.StringPurge_Gas;
                        }
                        break;
                    // Channel 3 flow feeds the gas B label next to comboBoxGasSelector3.
                    case "Signal.Common.FlowRateChannel3":
                        gasBFlow.Text = rtDataSet.ValueText;
                        break;
				}
			}
		}

		/// <param name="sender">
		/// The source of the event.</param>
		/// <param name="e">
		/// A DataSetValueChangedEventArgs that contains the event data.</param>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "CalroVex.Utils.Update.CompareRealtimeSignal(System.String,System.Double,System.Int32)", Justification = "fix later")]
		private void GeneralStringValueChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
		{
			// Updates the combo entry that belongs to the gas whose name changed.
			TADataSet<string> stringItem = sender as TADataSet<string>;
			// Placeholder entries make sure indexes 0 and 1 exist before they are overwritten
			// below.
			if (comboBoxGasSelector.Items.Count == 0)
			{
				comboBoxGasSelector.Items.Add(ThermalResources.Properties.Resources.StringUnknown);
				comboBoxGasSelector.Items.Add(ThermalResources.Properties.Resources.StringUnknown);
			}
            if (comboBoxGasSelectorNonBlended.Items.Count == 0)
            {
                comboBoxGasSelectorNonBlended.Items.Add(ThermalResources.Properties.Resources.StringUnknown);
                comboBoxGasSelectorNonBlended.Items.Add(ThermalResources.Properties.Resources.StringUnknown);
            }
			if (stringItem != null)
			{
				// Gas1 and Gas2 go to slots 0 and 1 of both channel 1 lists; Gas3 and Gas4 go to
				// the two slots of the channel 3 list.
				if (stringItem.Name == "Gas1")
				{
					comboBoxGasSelector.Items[0] = ThermalResources.Properties.Resources.String_Gas_1__ + accessor.GetInstString(stringItem.value);
                    comboBoxGasSelectorNonBlended.Items[0] = ThermalResources.Properties.Resources.String_Gas_1__ + accessor.GetInstString(stringItem.value); 
                }
				else if (stringItem.Name == "Gas2")
				{
					comboBoxGasSelector.Items[1] = ThermalResources.Properties.Resources.String_Gas_2__ + accessor.GetInstString(stringItem.value);
                    comboBoxGasSelectorNonBlended.Items[1] = ThermalResources.Properties.Resources.String_Gas_2__ + accessor.GetInstString(stringItem.value); 
                }
                else if (stringItem.Name == "Gas3")
                {
                    comboBoxGasSelector3.Items[0] = Resources.String_Gas_3__ + accessor.GetInstString(stringItem.value);
                }
                else if (stringItem.Name == "Gas4")
                {
                    comboBoxGasSelector3.Items[1] = Resources.String_Gas_4__ + accessor.GetInstString(stringItem.value);
                }
			}
		}

        /// <summary>
        /// Updates the tooltip of the button bound to the changed status parameter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GeneralBoolValueChanged(object sender, TADataSet<bool>.DataSetValueChangedEventArgs e)
        {
            // The event args are ignored and SetTooltipText re-reads the actual status value. This
            // is why the constructor can pass made-up args to prime the tooltips.
            TADataSet<bool> boolItem = sender as TADataSet<bool>;

            if (boolItem != null)
                SetTooltipText(boolItem.Name);
        }


		/// <summary>
		/// Pulls the current gas selector indexes and flow rates from the server into the controls.
		/// It also loads the custom data link when a custom data object exists.
		/// </summary>
		private void InitialDataLinks()
		{
			// Create custom objects
			if (accessor.Startup.InstOffline && accessor.CustomDataObj == null)
			{
				object[] ctorParams = { accessor.Startup.InstOffline, Helpers.CloneObjectBin(accessor.CustomDataObj) };
				accessor.CustomDataObj = accessor.CreateTypedExperimentObject("CustomDataObjects", ctorParams);
			}
			if (accessor.CustomDataObj != null)
			{
				// The custom data link copies every bound field from the accessor's custom object
				// into its controls.
				CustomDataLink.GetAllDataFromAccessor(accessor, accessor.CustomDataObj, true);
			}

			// Create Preferences object
			if (accessor.Startup.InstOffline && accessor.InstrumentPreferences == null)
			{
				object[] ctorParams = { accessor.Startup.InstOffline, Helpers.CloneObjectBin(accessor.OfflineInstrumentPreferences) };
				accessor.InstrumentPreferences = accessor.CreateTypedExperimentObject("Preferences", ctorParams);
			}
			string fullServerSideName = "Instrument.GDM.USBSetting.GasSelectorSetting";
            TADataSet<int> instSettingValue = TAXmlRpcProxyBase.CallRemoteMethod(fullServerSideName, typeof(TAIntSet),
				accessor.Startup, new object[] { TACommandType.Get, null }) as TAIntSet;
            // Only the shown channel 1 selector is synced. comboBoxGasSelector counts as visible
            // only while its blending panel is shown.
            ComboBox gasSelector = comboBoxGasSelector.Visible ? comboBoxGasSelector : comboBoxGasSelectorNonBlended;
            // The index is set only when it differs. The SelectedIndexChanged that follows then
            // finds the server already matching, so it sends nothing back.
            if ((instSettingValue != null) && (instSettingValue.value != gasSelector.SelectedIndex))
			{
                gasSelector.SelectedIndex = instSettingValue.value;
			}

            fullServerSideName = "Instrument.GDM.USBSetting.GasSelectorSettingChannel3";
            instSettingValue = TAXmlRpcProxyBase.CallRemoteMethod(fullServerSideName, typeof(TAIntSet),
                accessor.Startup, new object[] { TACommandType.Get, null }) as TAIntSet;
            if ((instSettingValue != null) && (instSettingValue.value != comboBoxGasSelector3.SelectedIndex))
            {
                comboBoxGasSelector3.SelectedIndex = instSettingValue.value;
            }

			// Create GDM object
			if (accessor.Startup.InstOffline && accessor.GDM == null)
			{
				object[] ctorParams = { accessor.Startup.InstOffline, Helpers.CloneObjectBin(accessor.OfflineGDM) };
				accessor.GDM = accessor.CreateTypedExperimentObject("GDM", ctorParams);
			}
			// General flow rates
            TADataSet<double> flow2Rate = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.Flow2Rate", typeof(TADoubleSet),
				accessor.Startup, new object[] { TACommandType.Get, null }) as TADoubleSet;
            // The text shows the raw value, and the dataset is kept in the Tag. SetFlowRate later
            // takes its min, max and wire form from that Tag.
            if (flow2Rate != null)
			{
                txFlow2Rate.Text = String.Format("{0}", flow2Rate.value);
				txFlow2Rate.Tag = flow2Rate;
			}
            TADataSet<double> flowTotalRate = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.FlowTotalRate", typeof(TADoubleSet),
                accessor.Startup, new object[] { TACommandType.Get, null }) as TADoubleSet;
            if (flowTotalRate != null)
            {
                // Shown rounded to two places. For example, 49.996 displays as "50". The units
                // label comes from the same dataset.
                textBoxTotalFlow.Text = string.Format("{0}", Math.Round(flowTotalRate.value, 2));
                textBoxTotalFlow.Tag = flowTotalRate;
                textBoxtxtTotalFlow.Text = flowTotalRate.units;
            }
		}

		/// <summary>
		/// Fires when the options button is clicked
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		private void OnOptionsClick(object sender, EventArgs e)
		{
            ((ICmdConsumer)MainApp.App).HandleCmd(new MenuItemWrapper(sender));
		}

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonClick(object sender, EventArgs e)
        {
            ((ICmdConsumer)MainApp.App).HandleCmd(new MenuItemWrapper(sender));
        }

		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		private void OnApplyPurge(object sender, EventArgs e)
		{
			// Both purge apply buttons carry a flow name in their Tag; btnSetFlow2 carries
			// "Flow2".
			Button btn = sender as Button;
			string btnTag = btn.Tag as string;
			
			SetFlowRate(btnTag, txFlow2Rate);
		}

		/// <param name="flowName">Name of the flow.</param>
		/// <param name="txb">The txb.</param>
		private void SetFlowRate(string flowName, TextBox txb)
		{
			
			double newValue; 
			// "Flow1" selects Flow1Rate; every other name, including null, selects Flow2Rate.
			string fullServerSideName = (flowName == "Flow1") ? "Instrument.GDM.USBSetting.Flow1Rate" : "Instrument.GDM.USBSetting.Flow2Rate";
			// Nothing happens if the text does not parse, if the Tag never received a dataset, or
			// if the value lies outside the dataset's inclusive min..max range.
			if (double.TryParse(txb.Text, out newValue) && (txb.Tag is TADoubleSet))
			{
				TADoubleSet flowItem = txb.Tag as TADoubleSet;
				if ((newValue >= flowItem.min) && (newValue <= flowItem.max))
				{
					flowItem.value = newValue;


                    // The Tag dataset itself is changed and sent, so it holds the new value
                    // afterwards.
                    object returnValue = TAXmlRpcProxyBase.CallRemoteMethod(fullServerSideName, typeof(TADoubleSet),	accessor.Startup, new object[]{TACommandType.Set, flowItem});

					if (returnValue is TADoubleSet)
					{
						// If the server answers with a different value, the box shows the server's
						// formatted text. For example, if the server accepts 50.25 as 50.2, the
						// box shows the server's form of 50.2.
						if (Math.Abs(((TADoubleSet)returnValue).value - newValue) > double.Epsilon)
						{
							txb.Text = ((TADoubleSet)returnValue).ValueF;
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps a status name to its toolbar button and two tooltip texts. Unknown names leave
		/// targetButton null and change nothing.
		/// </summary>
		private void SetTooltipText(string statusName)
		{
			ToolStripButton targetButton = null;
			string falseText = String.Empty;
			string trueText = String.Empty;

			switch (statusName)
			{
				case "FurnaceOpen":
					targetButton = toolStripButtonFurnace;
					falseText = ThermalResources.Properties.Resources.ToolTipFurnaceClose;
					trueText = ThermalResources.Properties.Resources.ToolTipFurnaceOpen;
					break;
				case "Event1State":
					targetButton = toolStripButtonEvent;
					statusName = "Event1State";
					falseText = ThermalResources.Properties.Resources.StringDisable_Event;
					trueText = ThermalResources.Properties.Resources.String_Enable_Event;
					break;
				case "AirCoolState":
					targetButton = toolStripButtonAirCool;
					falseText = ThermalResources.Properties.Resources.StringDisable_Air;
					trueText = ThermalResources.Properties.Resources.StringEnable_Air;
					break;
                case "HeatExchangerEnable":
                    targetButton = buttonHeatExchanger;
                    falseText = ThermalResources.Properties.Resources.StringDisable_Heat_Exchanger;
                    trueText = ThermalResources.Properties.Resources.StringEnable_Heat_Exchanger;
                    break;
			}
			if (!String.IsNullOrEmpty(statusName) && targetButton != null)
			{
				// The tooltip offers the opposite action: while FurnaceOpen is true the furnace
				// button shows the close text, and while it is false it shows the open text. A
				// non-bool status value leaves the tooltip as it was.
				object isStateOn = iiAccessor.GetActualStatusValue(statusName);
				if (isStateOn is bool)
                    targetButton.ToolTipText = (bool)isStateOn ? falseText : trueText;
			}
		}

		/// <summary>
		/// The channel 3 selector writes the channel 3 setting; both channel 1 selectors write the
		/// same main setting.
		/// </summary>
		private void OnGasSelectedChanged(object sender, EventArgs e)
		{
            string fullServerSideName = "Instrument.GDM.USBSetting.GasSelectorSetting";
            if (sender == comboBoxGasSelector3)
            {
                fullServerSideName = "Instrument.GDM.USBSetting.GasSelectorSettingChannel3";
            }
			TAIntSet gasSelector = TAXmlRpcProxyBase.CallRemoteMethod(fullServerSideName, typeof(TAIntSet),
				accessor.Startup, new object[] { TACommandType.Get, null }) as TAIntSet;
			// The server value is read first and written only when it differs from the new index.
			// This avoids sending an unchanged value, as happens when InitialDataLinks syncs the
			// index.
			if ((gasSelector != null) && (gasSelector.value != ((ComboBox)sender).SelectedIndex))
			{
				gasSelector.value = ((ComboBox)sender).SelectedIndex;
				TAXmlRpcProxyBase.CallRemoteMethod(fullServerSideName, typeof(TAIntSet),
						accessor.Startup, new object[] { TACommandType.Set, gasSelector });
			}
		}

        /// <summary>
        /// Keeps the two blend percentages summing to 100. Empty text is ignored, so a box can be
        /// cleared while typing.
        /// </summary>
        private void OnBlendEditPercentChanged(object sender, EventArgs e)
        {
            if (blendAPercentTextBox != null && blendBPercentTextBox != null) // nothing should happen if they weren't initialized so return in that case
            {
                TextBox senderTextBox = sender as TextBox;
                if (senderTextBox != null && !string.IsNullOrWhiteSpace(senderTextBox.Text))
                {
                    int value;
                    // Text that is not a whole number, or lies outside 0..100, is rejected. A
                    // failed parse leaves value at 0, so only the first test rejects it.
                    if (!(int.TryParse(senderTextBox.Text, out value) && value >= 0) || value > 100)
                    {
                        TextBox otherTextBox = sender == blendAPercentTextBox ? blendBPercentTextBox : blendAPercentTextBox;
                        // The rejected box is overwritten with the complement of the other box.
                        // Example: the other box holds 30, so this box becomes "70". If the other
                        // box is not valid either, this box becomes "50". The new text raises
                        // TextChanged again, which clears the error, so the error is set after it.
                        senderTextBox.Text = (int.TryParse(otherTextBox.Text, out value) && value >= 0 && value <= 100) ? (100 - value).ToString(CultureInfo.InvariantCulture) : "50";
                        errorProvider1.SetError(sender as Control, Resources.ControlPanelBlendingValueOutOfRange);
                        senderTextBox.SelectAll();
                    }
                    else
                    {
                        errorProvider1.SetError(sender as Control, string.Empty);
                        errorProvider1.SetError(sender as Control, string.Empty);
                        // The other box is written only when it differs. This stops the two
                        // handlers from bouncing: A set to 30 writes B as "70", and B's handler
                        // then finds A already "30" and stops.
                        if (sender == blendAPercentTextBox && blendBPercentTextBox.Text != (100 - value).ToString(CultureInfo.InvariantCulture))
                        {
                            blendBPercentTextBox.Text = (100 - value).ToString(CultureInfo.InvariantCulture);
                        }
                        else if (sender == blendBPercentTextBox && blendAPercentTextBox.Text != (100 - value).ToString(CultureInfo.InvariantCulture))
                        {
                            blendAPercentTextBox.Text = (100 - value).ToString(CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the A percent only, and only when both boxes parse and sum exactly to 100;
        /// otherwise the click does nothing and shows no error.
        /// </summary>
        private void OnSetBlendPercentClick(object sender, EventArgs e)
        {
            int aPercent;
            int bPercent;


            if (int.TryParse(blendAPercentTextBox.Text, out aPercent) && int.TryParse(blendBPercentTextBox.Text, out bPercent)
                && aPercent + bPercent == 100)
            {
                TAIntSet blendTotalAPercent = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.BlendFlow2Percent", typeof(TAIntSet),
                    accessor.Startup, new object[] { TACommandType.Get, null }) as TAIntSet;
                if (blendTotalAPercent != null)
                {
                    // Only value is changed on the dataset read from the server, so the object
                    // sent back keeps every other field as the server returned it.
                    blendTotalAPercent.value = aPercent;
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.BlendFlow2Percent", typeof(TAIntSet),
                        accessor.Startup, new object[] { TACommandType.Set, blendTotalAPercent });
                }
            }
        }

        /// <summary>
        /// Reads the total-flow dataset to get its max. If the read fails, neither a send nor an
        /// error message happens.
        /// </summary>
        private void OnTotalFlowApply(object sender, EventArgs e)
        {
            TADataSet<double> flowTotalRate = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.FlowTotalRate", typeof(TADoubleSet),
                accessor.Startup, new object[] { TACommandType.Get, null }) as TADoubleSet;
            if (flowTotalRate != null)
            {
                double userVolume;
                // The accepted range is 0 to the server max, both ends included. The error text
                // shows that max.
                if (double.TryParse(textBoxTotalFlow.Text, out userVolume) && userVolume >= 0 && userVolume <= flowTotalRate.max)
                {
                    flowTotalRate.value = userVolume;
                    TAXmlRpcProxyBase.CallRemoteMethod("Instrument.GDM.USBSetting.FlowTotalRate", typeof(TADoubleSet),
                        accessor.Startup, new object[] { TACommandType.Set, flowTotalRate });
                    errorProvider1.SetError(textBoxTotalFlow, string.Empty);
                }
                else
                {
                    errorProvider1.SetError(textBoxTotalFlow, string.Format(Resources.ErrorOnTotalFlowValue, flowTotalRate.max));
                }
            }
        }

        /// <summary>
        /// Handlers are removed only when disposing and online, because offline the constructor
        /// never attached them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The status parameters and realtime signals outlive the panel, so the handlers the
            // constructor hooked to them are removed.
            if (disposing && !accessor.Startup.InstOffline)
            {
                foreach (var name in new[] { "Gas1", "Gas2", "Gas3", "Gas4" })
                    if (iiAccessor.GetStatusObject(name) is TADataSet<string> gas)
                        gas.ValueChanged -= GeneralStringValueChanged;
                foreach (var name in new[] { "FurnaceOpen", "Event1State", "AirCoolState", "HeatExchangerEnable" })
                    if (iiAccessor.GetStatusObject(name) is TADataSet<bool> state)
                        state.ValueChanged -= GeneralBoolValueChanged;
                // The handler is removed from every double signal, not only the six hooked ones;
                // removing a delegate that was never attached does nothing.
                if (accessor.RealTimeBlock.GetType().GetField("SignalList").GetValue(accessor.RealTimeBlock) is TAList<RealTimeSignal> signals)
                    foreach (RealTimeSignal signal in signals)
                        if (signal.Data is TADataSet<double> data)
                            data.ValueChanged -= InstrumentSignalChanged;
            }
            // Releases the designer container, which owns the error provider and both data links.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds and lays out the controls. It wires all three gas selectors to
        /// OnGasSelectedChanged, routes the four toolbar toggles through OnButtonClick using their
        /// Tag command names, and binds txFlow2Rate to the GDM link.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TGAGeneralForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.panelTop = new System.Windows.Forms.Panel();
            this.expanderPurgeGas = new CalroVex.Misc.CustomControls.ControlExpander();
            this.panelPurgeGas = new System.Windows.Forms.Panel();
            this.blendingPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.blendBPercentTextBox = new System.Windows.Forms.TextBox();
            this.blendAPercentTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.blendAPercentSetButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.gasBFlow = new System.Windows.Forms.Label();
            this.gasAFlow = new System.Windows.Forms.Label();
            this.comboBoxGasSelector3 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxGasSelector = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxTotalFlow = new System.Windows.Forms.TextBox();
            this.textBoxtxtTotalFlow = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbltxFlow2Rate = new System.Windows.Forms.Label();
            this.comboBoxGasSelectorNonBlended = new System.Windows.Forms.ComboBox();
            this.toolStrip1 = new CalroVex.Utils.ToolStripNoDrag();
            this.toolStripButtonFurnace = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEvent = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAirCool = new System.Windows.Forms.ToolStripButton();
            this.buttonHeatExchanger = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.CustomDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.GDMDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSetFlow2 = new System.Windows.Forms.Button();
            this.txFlow2Rate = new System.Windows.Forms.TextBox();
            this.lbltxFlow1Rate = new System.Windows.Forms.Label();
            this.labelBasePurgeValue = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelPurgeGas.SuspendLayout();
            this.blendingPanel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelTop);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Controls.Add(this.expanderPurgeGas);
            this.panelTop.Controls.Add(this.panelPurgeGas);
            this.panelTop.Name = "panelTop";
            // 
            // expanderPurgeGas
            // 
            resources.ApplyResources(this.expanderPurgeGas, "expanderPurgeGas");
            this.expanderPurgeGas.AttachedPanel = this.panelPurgeGas;
            this.expanderPurgeGas.BackColor = System.Drawing.Color.Transparent;
            this.expanderPurgeGas.ExclusiveOpen = false;
            this.expanderPurgeGas.ExpandedState = true;
            this.expanderPurgeGas.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.expanderPurgeGas.ForwardFocus = false;
            this.expanderPurgeGas.Name = "expanderPurgeGas";
            this.expanderPurgeGas.SimpleExpander = false;
            // 
            // panelPurgeGas
            // 
            resources.ApplyResources(this.panelPurgeGas, "panelPurgeGas");
            this.panelPurgeGas.Controls.Add(this.blendingPanel);
            this.panelPurgeGas.Controls.Add(this.flowLayoutPanel3);
            this.panelPurgeGas.Controls.Add(this.tableLayoutPanel1);
            this.panelPurgeGas.Controls.Add(this.lbltxFlow2Rate);
            this.panelPurgeGas.Controls.Add(this.comboBoxGasSelectorNonBlended);
            this.panelPurgeGas.Name = "panelPurgeGas";
            // 
            // blendingPanel
            // 
            resources.ApplyResources(this.blendingPanel, "blendingPanel");
            this.blendingPanel.Controls.Add(this.flowLayoutPanel2);
            this.blendingPanel.Controls.Add(this.tableLayoutPanel2);
            this.blendingPanel.Controls.Add(this.flowLayoutPanel1);
            this.blendingPanel.Controls.Add(this.groupBox1);
            this.blendingPanel.Controls.Add(this.label3);
            this.blendingPanel.Name = "blendingPanel";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label5, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.blendBPercentTextBox, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.blendAPercentTextBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // blendBPercentTextBox
            // 
            resources.ApplyResources(this.blendBPercentTextBox, "blendBPercentTextBox");
            this.blendBPercentTextBox.Name = "blendBPercentTextBox";
            // 
            // blendAPercentTextBox
            // 
            resources.ApplyResources(this.blendAPercentTextBox, "blendAPercentTextBox");
            this.blendAPercentTextBox.Name = "blendAPercentTextBox";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // blendAPercentSetButton
            // 
            resources.ApplyResources(this.blendAPercentSetButton, "blendAPercentSetButton");
            this.blendAPercentSetButton.BackColor = System.Drawing.SystemColors.Control;
            this.blendAPercentSetButton.Name = "blendAPercentSetButton";
            this.blendAPercentSetButton.Tag = "Flow2";
            this.blendAPercentSetButton.UseVisualStyleBackColor = true;
            this.blendAPercentSetButton.Click += new System.EventHandler(this.OnSetBlendPercentClick);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.gasBFlow, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.gasAFlow, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxGasSelector3, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxGasSelector, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // gasBFlow
            // 
            resources.ApplyResources(this.gasBFlow, "gasBFlow");
            this.gasBFlow.Name = "gasBFlow";
            // 
            // gasAFlow
            // 
            resources.ApplyResources(this.gasAFlow, "gasAFlow");
            this.gasAFlow.Name = "gasAFlow";
            // 
            // comboBoxGasSelector3
            // 
            this.comboBoxGasSelector3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGasSelector3.FormattingEnabled = true;
            this.comboBoxGasSelector3.Items.AddRange(new object[] {
            resources.GetString("comboBoxGasSelector3.Items"),
            resources.GetString("comboBoxGasSelector3.Items1")});
            resources.ApplyResources(this.comboBoxGasSelector3, "comboBoxGasSelector3");
            this.comboBoxGasSelector3.Name = "comboBoxGasSelector3";
            this.comboBoxGasSelector3.SelectedIndexChanged += new System.EventHandler(this.OnGasSelectedChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // comboBoxGasSelector
            // 
            this.comboBoxGasSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGasSelector.FormattingEnabled = true;
            this.comboBoxGasSelector.Items.AddRange(new object[] {
            resources.GetString("comboBoxGasSelector.Items"),
            resources.GetString("comboBoxGasSelector.Items1")});
            resources.ApplyResources(this.comboBoxGasSelector, "comboBoxGasSelector");
            this.comboBoxGasSelector.Name = "comboBoxGasSelector";
            this.comboBoxGasSelector.SelectedIndexChanged += new System.EventHandler(this.OnGasSelectedChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.textBoxTotalFlow);
            this.flowLayoutPanel1.Controls.Add(this.textBoxtxtTotalFlow);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Name = "button1";
            this.button1.Tag = "TotalFlow";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnTotalFlowApply);
            // 
            // textBoxTotalFlow
            // 
            resources.ApplyResources(this.textBoxTotalFlow, "textBoxTotalFlow");
            this.textBoxTotalFlow.Name = "textBoxTotalFlow";
            // 
            // textBoxtxtTotalFlow
            // 
            resources.ApplyResources(this.textBoxtxtTotalFlow, "textBoxtxtTotalFlow");
            this.textBoxtxtTotalFlow.Name = "textBoxtxtTotalFlow";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbltxFlow2Rate
            // 
            resources.ApplyResources(this.lbltxFlow2Rate, "lbltxFlow2Rate");
            this.lbltxFlow2Rate.Name = "lbltxFlow2Rate";
            // 
            // comboBoxGasSelectorNonBlended
            // 
            this.comboBoxGasSelectorNonBlended.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGasSelectorNonBlended.FormattingEnabled = true;
            this.comboBoxGasSelectorNonBlended.Items.AddRange(new object[] {
            resources.GetString("comboBoxGasSelectorNonBlended.Items"),
            resources.GetString("comboBoxGasSelectorNonBlended.Items1")});
            resources.ApplyResources(this.comboBoxGasSelectorNonBlended, "comboBoxGasSelectorNonBlended");
            this.comboBoxGasSelectorNonBlended.Name = "comboBoxGasSelectorNonBlended";
            this.comboBoxGasSelectorNonBlended.SelectedIndexChanged += new System.EventHandler(this.OnGasSelectedChanged);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFurnace,
            this.toolStripButtonEvent,
            this.toolStripButtonAirCool,
            this.buttonHeatExchanger,
            this.toolStripSeparator1,
            this.toolStripButtonOptions});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonFurnace
            // 
            this.toolStripButtonFurnace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFurnace.Image = ThermalResources.Properties.Resources.sort_up_down;
            resources.ApplyResources(this.toolStripButtonFurnace, "toolStripButtonFurnace");
            this.toolStripButtonFurnace.Name = "toolStripButtonFurnace";
            this.toolStripButtonFurnace.Tag = "FurnaceAction";
            this.toolStripButtonFurnace.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonEvent
            // 
            this.toolStripButtonEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEvent.Image = ThermalResources.Properties.Resources.clock;
            resources.ApplyResources(this.toolStripButtonEvent, "toolStripButtonEvent");
            this.toolStripButtonEvent.Name = "toolStripButtonEvent";
            this.toolStripButtonEvent.Tag = "TGAEvent";
            this.toolStripButtonEvent.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripButtonAirCool
            // 
            this.toolStripButtonAirCool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAirCool.Image = ThermalResources.Properties.Resources.fan2;
            resources.ApplyResources(this.toolStripButtonAirCool, "toolStripButtonAirCool");
            this.toolStripButtonAirCool.Name = "toolStripButtonAirCool";
            this.toolStripButtonAirCool.Tag = "TGAAirCool";
            this.toolStripButtonAirCool.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // buttonHeatExchanger
            // 
            this.buttonHeatExchanger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonHeatExchanger.Image = ThermalResources.Properties.Resources.HeatExchanger;
            resources.ApplyResources(this.buttonHeatExchanger, "buttonHeatExchanger");
            this.buttonHeatExchanger.Name = "buttonHeatExchanger";
            this.buttonHeatExchanger.Tag = "TGAHeatExchanger";
            this.buttonHeatExchanger.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonOptions
            // 
            this.toolStripButtonOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOptions.Image = ThermalResources.Properties.Resources.form_green;
            resources.ApplyResources(this.toolStripButtonOptions, "toolStripButtonOptions");
            this.toolStripButtonOptions.Name = "toolStripButtonOptions";
            this.toolStripButtonOptions.Click += new System.EventHandler(this.OnOptionsClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // CustomDataLink
            // 
            this.CustomDataLink.accessor = null;
            this.CustomDataLink.AutoApplyData = true;
            this.CustomDataLink.AutoGetData = true;
            this.CustomDataLink.ClientInterface = "TAInstInterface";
            this.CustomDataLink.IncludeUnitInTextBox = false;
            this.CustomDataLink.InstObjNamespace = "Instrument.CustomDataObjs";
            this.CustomDataLink.InstType = "NGTGA";
            this.CustomDataLink.MainAssembly = "InstrumentControl";
            this.CustomDataLink.ParentForm = null;
            this.CustomDataLink.Tag = null;
            // 
            // GDMDataLink
            // 
            this.GDMDataLink.accessor = null;
            this.GDMDataLink.AutoApplyData = true;
            this.GDMDataLink.AutoGetData = true;
            this.GDMDataLink.ClientInterface = "TAInstInterface";
            this.GDMDataLink.IncludeUnitInTextBox = false;
            this.GDMDataLink.InstObjNamespace = "Instrument.GDM";
            this.GDMDataLink.InstType = "NGTGA";
            this.GDMDataLink.MainAssembly = "InstrumentControl";
            this.GDMDataLink.ParentForm = null;
            this.GDMDataLink.Tag = null;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.blendAPercentSetButton);
            this.flowLayoutPanel2.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnSetFlow2
            // 
            resources.ApplyResources(this.btnSetFlow2, "btnSetFlow2");
            this.btnSetFlow2.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetFlow2.Name = "btnSetFlow2";
            this.btnSetFlow2.Tag = "Flow2";
            this.btnSetFlow2.UseVisualStyleBackColor = false;
            this.btnSetFlow2.Click += new System.EventHandler(this.OnApplyPurge);
            // 
            // txFlow2Rate
            // 
            resources.ApplyResources(this.txFlow2Rate, "txFlow2Rate");
            this.txFlow2Rate.Name = "txFlow2Rate";
            this.GDMDataLink.SetRpcFieldName(this.txFlow2Rate, "Instrument.GDM.USBSetting_Flow2Rate [TADoubleSet]");
            // 
            // lbltxFlow1Rate
            // 
            resources.ApplyResources(this.lbltxFlow1Rate, "lbltxFlow1Rate");
            this.lbltxFlow1Rate.Name = "lbltxFlow1Rate";
            // 
            // labelBasePurgeValue
            // 
            resources.ApplyResources(this.labelBasePurgeValue, "labelBasePurgeValue");
            this.labelBasePurgeValue.Name = "labelBasePurgeValue";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbltxFlow1Rate, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.txFlow2Rate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSetFlow2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this.label4);
            this.flowLayoutPanel3.Controls.Add(this.labelBasePurgeValue);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // TGAGeneralForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "TGAGeneralForm";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelPurgeGas.ResumeLayout(false);
            this.panelPurgeGas.PerformLayout();
            this.blendingPanel.ResumeLayout(false);
            this.blendingPanel.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
	}
}
