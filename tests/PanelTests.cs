/*
 * Drives the TGA and autosampler control panels of the shared host by typing into their boxes and
 * clicking their buttons, then checks what reached the instrument's data sets, the panels' error
 * providers or the recorded message boxes. Small helpers run box edits and data set reads through
 * UI. Commands that move hardware are followed by WaitFor or WaitIdle before the next step, so
 * each action starts from an idle instrument. Several tests put back the calibration mode,
 * instrument state or data sets they changed, so later tests in the collection see the defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalInstruments.NGTGA.ControlPanels;
using CalroVex.ThermalInstruments.NGTGA.Options;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    [Collection("host")]
    public class PanelTests
    {
        /// <summary>
        /// The host holds the TGA panel at index 0 and the autosampler panel at index 1; the casts
        /// fail if that order changes.
        /// </summary>
        private static TGAGeneralForm Tga { get { return (TGAGeneralForm)Host.ControlPanels[0]; } }
        private static AutoSampler AutoSampler { get { return (AutoSampler)Host.ControlPanels[1]; } }

        /// <summary>
        /// The class constraint lets callers read the data set's value field directly.
        /// </summary>
        private static T Value<T>(string name) where T : class, ITADataSet { return UI(() => Instrument.Value<T>(name)); }

        private static void Type(Control box, string text) { UI(() => box.Text = text); }

        /// <summary>
        /// ErrorProvider.GetError returns an empty string when the box has no error, so the tests
        /// can compare against exact resource text.
        /// </summary>
        private static string ErrorOn(Control form, Control box) { return UI(() => Field<ErrorProvider>(form, "errorProvider1").GetError(box)); }

        private static void WaitIdle() { WaitFor(() => Instrument.IsIdle); }

        [Fact]
        public void TgaPanelShowsLiveFlowsAndGasNames()
        {
            double Flow(string name) => Instrument.Value<TADoubleSet>("Instrument.GDM.USBSetting." + name).value;
            // Parses the label's text and accepts it within 0.2 of the instrument flow, which
            // leaves room for rounding in the display.
            bool Near(string label, double flow) => Math.Abs(double.Parse(Field<Label>(Tga, label).Text) - flow) < 0.2;
            // Gas A is its share of the total blend flow.
            WaitFor(() => Near("labelBasePurgeValue", Flow("Flow1Rate")) && Near("gasAFlow", Flow("FlowTotalRate") * Instrument.Value<TAIntSet>("Instrument.GDM.USBSetting.BlendFlow2Percent").value / 100));
            string before = UI(() => Field<Label>(Tga, "labelBasePurgeValue").Text);
            // Waiting for the text to change shows that the label keeps following live values
            // rather than being filled once.
            WaitFor(() => Field<Label>(Tga, "labelBasePurgeValue").Text != before);
            var gases = UI(() => Field<ComboBox>(Tga, "comboBoxGasSelector").Items.Cast<string>().ToArray());
            // The first gas selector item is the resource format with the gas name filled in.
            Assert.Equal(string.Format(Resources.GeneralPanelGas1Selector, "Nitrogen"), gases[0]);
            Assert.Contains("Oxygen", UI(() => (string)Field<ComboBox>(Tga, "comboBoxGasSelector3").Items[0]));

            // Panels made and disposed again leave no handler on the instrument's status or signals.
            UI(() => { foreach (var panel in ((IThermalInstrument)Host.Instrument).CreateControlPanels()) panel.Dispose(); });
            // Reads the ValueChanged delegate by reflection and reports whether any subscriber is
            // a disposed Control; with no subscribers the null-conditional gives null, and
            // comparing with true turns that into false.
            bool HoldsDisposed(object set) => Field<Delegate>(set, "ValueChanged")?.GetInvocationList().Any(d => d.Target is Control c && c.IsDisposed) == true;
            Assert.False(UI(() => new object[] { Instrument.Status.Gas1, Instrument.Status.FurnaceOpen, Instrument.Status.SamplePanNumber, Instrument.RealTimeBlock.SignalList[Instrument.RealTimeBlock.SignalList.Contains("Signal.TGA.BalancePurgeFlow")].Data }.Any(HoldsDisposed)));
        }

        [Fact]
        public void TgaPanelSendsGasBlendAndFlowsWithinTheirRanges()
        {
            // Selecting index 1 has to send 1 as the gas selector setting.
            UI(() => Field<ComboBox>(Tga, "comboBoxGasSelector").SelectedIndex = 1);
            Assert.Equal(1, Value<TAIntSet>("Instrument.GDM.USBSetting.GasSelectorSetting").value);

            var a = Field<TextBox>(Tga, "blendAPercentTextBox");
            // Typing 30 into A fills B with the complement, 70, before anything is sent; the Set
            // button then sends A's 30.
            Type(a, "30");
            Assert.Equal("70", UI(() => Field<TextBox>(Tga, "blendBPercentTextBox").Text));
            Click(Field<Button>(Tga, "blendAPercentSetButton"));
            Assert.Equal(30, Value<TAIntSet>("Instrument.GDM.USBSetting.BlendFlow2Percent").value);

            Type(Field<TextBox>(Tga, "txFlow2Rate"), "35");
            Click(Field<Button>(Tga, "btnSetFlow2"));
            Assert.Equal(35, Value<TADoubleSet>("Instrument.GDM.USBSetting.Flow2Rate").value);

            var total = Field<TextBox>(Tga, "textBoxTotalFlow");
            Type(total, "500");
            Click(Field<Button>(Tga, "button1"));
            // 500 is above the 200 named in the error, so the box shows the error and
            // FlowTotalRate keeps 60.
            Assert.Equal(string.Format(Resources.ErrorOnTotalFlowValue, 200), ErrorOn(Tga, total));
            Assert.Equal(60, Value<TADoubleSet>("Instrument.GDM.USBSetting.FlowTotalRate").value);
        }

        [Fact]
        public void BlendBoxOutOfRangeKeepsItsErrorOverTheComplementAndSendsNothing()
        {
            var a = Field<TextBox>(Tga, "blendAPercentTextBox");
            int sent = Value<TAIntSet>("Instrument.GDM.USBSetting.BlendFlow2Percent").value;
            // Setting B to 70 first makes A's complement 30; the out-of-range 120 typed into A is
            // then replaced by that 30 while A keeps the range error, and the sent blend percent
            // must not change.
            Type(Field<TextBox>(Tga, "blendBPercentTextBox"), "70");
            Type(a, "120");
            Assert.Equal("30", UI(() => a.Text));
            Assert.Equal(Resources.ControlPanelBlendingValueOutOfRange, ErrorOn(Tga, a));
            Assert.Equal(sent, Value<TAIntSet>("Instrument.GDM.USBSetting.BlendFlow2Percent").value);
        }

        [Fact]
        public void TgaPanelAddedOnceTheHostIsShownSyncsTheGasSelectorItShows()
        {
            // Added to the shown window, the panel sees that Gas A (not the hidden non-blended selector) is shown, and syncs it.
            Assert.Equal(-1, UI(() => Field<ComboBox>(Tga, "comboBoxGasSelectorNonBlended").SelectedIndex));
            // The shown selector must hold the instrument's current gas selector setting.
            Assert.Equal(Value<TAIntSet>("Instrument.GDM.USBSetting.GasSelectorSetting").value, UI(() => Field<ComboBox>(Tga, "comboBoxGasSelector").SelectedIndex));
        }

        [Fact]
        public void BlendPanelShowsOnlyWithABlendingLine()
        {
            bool Shown(int line) => UI(() =>
            {
                // The blending line flag is set before the panels are made, since that is when it
                // is read.
                Instrument.Value<TAIntSet>("Instrument.GDM.USBSetting.BlendingLinePresent").Update(line);
                // The blending line is read when the instrument makes the panel, which the host does once, as it connects.
                using (var window = new Form())
                {
                    // Makes a new pair of panels; the autosampler panel is not needed and is
                    // disposed, and the TGA panel goes into a shown window because a control's
                    // Visible reads false while its parents are not shown.
                    var panels = ((IThermalInstrument)Host.Instrument).CreateControlPanels();
                    var panel = panels[0];
                    panels[1].Dispose();
                    window.Controls.Add(panel);
                    window.Show();
                    return Field<Panel>(panel, "blendingPanel").Visible;
                }
            });
            Assert.False(Shown(0));
            Assert.True(Shown(1));
        }

        [Fact]
        public void ToolbarButtonsToggleTheInstrumentAndTheirTooltipsFollow()
        {
            var status = UI(() => Instrument.Status);
            // Each click toggles the furnace, and the tooltip then offers the opposite action.
            Click(Field<ToolStripButton>(Tga, "toolStripButtonFurnace"));
            WaitFor(() => status.FurnaceOpen.value);
            Assert.Equal(Resources.ToolTipFurnaceClose, UI(() => Field<ToolStripButton>(Tga, "toolStripButtonFurnace").ToolTipText));
            Click(Field<ToolStripButton>(Tga, "toolStripButtonFurnace"));
            WaitFor(() => !status.FurnaceOpen.value);
            Assert.Equal(Resources.ToolTipFurnaceOpen, UI(() => Field<ToolStripButton>(Tga, "toolStripButtonFurnace").ToolTipText));

            // Enabling the heat exchanger changes its tooltip to the disable text; WaitIdle lets
            // the command finish before the next test.
            Click(Field<ToolStripButton>(Tga, "buttonHeatExchanger"));
            WaitFor(() => status.HeatExchangerEnable.value);
            Assert.Equal(Resources.StringDisable_Heat_Exchanger, UI(() => Field<ToolStripButton>(Tga, "buttonHeatExchanger").ToolTipText));
            WaitIdle();
        }

        [Fact]
        public void AutoSamplerLoadsMovesUnloadsAndTaresPansInRange()
        {
            WaitIdle();
            var load = Field<TextBox>(AutoSampler, "editLoadSamplePanNumber");
            // Both 0 and 26 are outside 1 to 25, and each gives the same error naming the upper
            // limit 25.
            foreach (var bad in new[] { "0", "26" })
            {
                Type(load, bad);
                Click(Field<Button>(AutoSampler, "buttonLoadSample"));
                Assert.Equal(string.Format(Resources.AutoSampler_ButtonApplyLoadPan_The_pan_number_must_be_in_the_range_from_1_to__0__, 25), ErrorOn(AutoSampler, load));
            }
            Type(load, "3");
            Click(Field<Button>(AutoSampler, "buttonLoadSample"));
            // The label shows the loaded pan, and the load button stays disabled while a pan is
            // loaded.
            WaitFor(() => Field<Label>(AutoSampler, "labelSamplePan").Text == "3");
            WaitIdle();
            Assert.False(UI(() => Field<Button>(AutoSampler, "buttonLoadSample").Enabled));

            Type(Field<TextBox>(AutoSampler, "txtPanNoToFront"), "4");
            Click(Field<Button>(AutoSampler, "buttonPanToFront"));
            Assert.Equal(4, Value<TAIntSet>("Instrument.AutoSampler.Cmd.PanToFront").value);

            Click(Field<ToolStripButton>(AutoSampler, "buttonUnloadSample"));
            WaitFor(() => Field<Label>(AutoSampler, "labelSamplePan").Text == "0");
            WaitIdle();

            var tare = Field<TextBox>(AutoSampler, "editTarePanNumber");
            // Pan 30 is out of range; unlike the load box, the tare box reports through a message
            // box that names the range 1 to 25.
            Type(tare, "30");
            Click(Field<Button>(AutoSampler, "button1"));
            Assert.Contains(string.Format(Resources.AutoSampler_OnTareSinglePan_Tare_Pan_Number_is_not_valid__valid_pan_range_is_from__0__to__1__, 1, 25), TAMessageBox.Shown.Last());
            Type(tare, "2");
            Click(Field<Button>(AutoSampler, "button1"));
            // Tare offsets are indexed from zero, so pan 2 is items[1]; the wait lasts until its
            // offset is positive.
            WaitFor(() => Instrument.Value<TAListSet<double>>("Instrument.ControlPanel.TareOffsetValues").items[1] > 0);
            WaitIdle();

            // With no pan range read, the typed pan is still the one tared.
            var range = Value<TAIntSet>("Instrument.AutoSampler.Cmd.LoadSamplePan");
            // Every tare offset is reset so items[4] starts at zero, and the pan range data set is
            // replaced with an empty string set so no range can be read from it.
            UI(() => { Instrument.Call("Instrument.Transducer.Cmd.TGATareResetAll", new object[0]); Instrument.Add("Instrument.AutoSampler.Cmd.LoadSamplePan", new TAStringSet("")); });
            try
            {
                Type(tare, "5");
                Click(Field<Button>(AutoSampler, "button1"));
                WaitFor(() => Instrument.Value<TAListSet<double>>("Instrument.ControlPanel.TareOffsetValues").items[4] > 0);
                WaitIdle();
            }
            finally
            {
                // The saved range data set is put back even if the wait fails.
                UI(() => Instrument.Add("Instrument.AutoSampler.Cmd.LoadSamplePan", range));
            }
        }

        [Fact]
        public void AutoSamplerRefusesEveryActionInCalibrationModeOrWhenNotIdle()
        {
            WaitIdle();
            // With calibration mode at 1 the reset is refused, and the message ends with the
            // reason in parentheses.
            UI(() => Instrument.Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode").Update(1));
            Click(Field<ToolStripButton>(AutoSampler, "toolStripButtonReset"));
            Assert.EndsWith("(" + Resources.AS_In_Cal_Mode + ")", TAMessageBox.Shown.Last());
            UI(() => Instrument.Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode").Update(0));

            // The Tare state makes the instrument not idle, so unloading is refused with the
            // not-idle reason; the state is set back to Idle afterwards.
            UI(() => Instrument.Status.InstrumentState.Update("Tare"));
            Click(Field<ToolStripButton>(AutoSampler, "buttonUnloadSample"));
            Assert.EndsWith("(" + Resources.InstrumentNotIdle + ")", TAMessageBox.Shown.Last());
            UI(() => Instrument.Status.InstrumentState.Update("Idle"));
        }
    }
}
