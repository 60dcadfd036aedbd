/*
 * Exercises the tray control of the Calibrate tabs against the simulated instrument, through the
 * statically imported TestHost helpers. Every UI or instrument access is wrapped in UI(...), and
 * WaitFor polls a condition until it holds or the timeout ends. The constructor and Dispose
 * bracket each test: the step length goes to 150 ms, the test starts from an idle instrument, and
 * afterwards it goes back to 20 ms at Standard level. The tests cover pre-weigh, tare, punch cycle
 * runs and starting with no pan checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.InstrumentGeneralUI;
using CalroVex.Misc.CustomControls;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one after another, so these tests never share the single
    /// Host and Instrument at the same time.
    /// </summary>
    [Collection("host")]
    public class TrayTests : IDisposable
    {
        public TrayTests()
        {
            SimulatedInstrument.StepMilliseconds = 150;
            // A run left by the previous test may still be finishing, so each test waits until the
            // instrument is idle.
            WaitFor(() => Instrument.IsIdle);
        }

        public void Dispose()
        {
            SimulatedInstrument.StepMilliseconds = 20;
            UI(() => Host.UserLevel = UserLevel.Standard);
        }

        /// <summary>Opens a tray tab (a new one) from a fresh Calibrate list; returns its tray.</summary>
        private static (Control Tab, TrayControl Tray) OpenTray(string document, UserLevel level = UserLevel.Standard)
        {
            return UI(() =>
            {
                // The level is set before the list opens, which lets the punch cycle document open
                // at Advanced.
                Host.UserLevel = level;
                var tab = OpenFromCalibrate("Calibrations." + document);
                // progressTray is a private field, so it is read through Field.
                return (tab, Field<ProgressTrayControl>(tab, "progressTray").Tray);
            });
        }

        private static TAListSet<double> List(string name) { return UI(() => Instrument.Value<TAListSet<double>>(name)); }

        private static void Run(TrayControl tray, params int[] pans)
        {
            // Pans are zero-based indexes; in the punch test, pans 0 and 3 come back as zones "Pan
            // Number 1" and "Pan Number 4".
            UI(() => { foreach (int pan in pans) tray.TogglePan(pan); tray.PressCenterButton(); });
        }

        [Fact]
        public void PreweighWeighsTheCheckedPansAndShowsThemReserved()
        {
            // Seeds 25 pre-weigh slots with NoValue and gives pan 0 a weight of 12. The list is
            // changed on a copy and written back with Assign, so pan 0 opens as Reserved.
            UI(() => { var w = Instrument.Value<TAListSet<double>>("Instrument.ControlPanel.PreWeighValues"); var c = (TAListSet<double>)w.Copy(); c.items = Enumerable.Repeat(SimulatedInstrument.NoValue, 25).ToArray(); c.items[0] = 12; w.Assign(c); });
            var (tab, tray) = OpenTray("PreweighCalDoc");
            Assert.Equal(PanState.Actionstate.Reserved, UI(() => tray.Pans[0].ActionState));
            Run(tray, 1, 4);
            Assert.Equal(TrayControl.StartButtonState.Stop, UI(() => tray.ButtonState));
            WaitFor(() => tray.Pans[1].ActionState == PanState.Actionstate.InProgress || tray.Pans[4].ActionState == PanState.Actionstate.InProgress);
            WaitFor(() => Instrument.IsIdle && tray.ButtonState == TrayControl.StartButtonState.Start, 15000);
            var weights = List("Instrument.ControlPanel.PreWeighValues").items;
            // Pre-weigh measures the sample each pan holds.
            Assert.Equal(UI(() => new[] { Instrument.SampleMasses[1], Instrument.SampleMasses[4] }), new[] { weights[1], weights[4] });
            // Pan 2 was not checked, so its slot keeps a value below -990.
            Assert.True(weights[2] < -990);
            WaitFor(() => tray.Pans[4].ActionState == PanState.Actionstate.Reserved);

            // While the state reads Tare, the start is refused with a not-ready message box; the
            // state is put back to Idle before the check.
            UI(() => Instrument.Status.InstrumentState.Update("Tare"));
            Run(tray, 6);
            UI(() => Instrument.Status.InstrumentState.Update("Idle"));
            Assert.StartsWith(Resources.InstrumentNotReadyTitle, TAMessageBox.Shown.Last());

            Run(tray, 7, 8, 9);
            // Once the pre-weigh has begun, the second center press stops the run, so pan 9 is
            // never weighed.
            WaitFor(() => Instrument.Status.InstrumentState.value == "PreWeigh");
            UI(() => tray.PressCenterButton());
            WaitFor(() => Instrument.IsIdle);
            Assert.True(List("Instrument.ControlPanel.PreWeighValues").items[9] < -990);
        }

        [Fact]
        public void TareOffsetsTheCheckedPansAndClearAllEmptiesThem()
        {
            var (tab, tray) = OpenTray("TareDoc");
            Run(tray, 2, 5);
            WaitFor(() => Instrument.IsIdle && tray.ButtonState != TrayControl.StartButtonState.Stop, 15000);
            var offsets = List("Instrument.ControlPanel.TareOffsetValues").items;
            // Tare measures each empty pan.
            Assert.Equal(UI(() => new[] { Instrument.PanWeights[2], Instrument.PanWeights[5] }), new[] { offsets[2], offsets[5] });
            WaitFor(() => tray.Pans[5].ActionState == PanState.Actionstate.Tared);

            // Clearing all tare values shows a confirmation, sets every offset below -990 and
            // turns pan 5 back to Empty.
            UI(() => Field<ToolStripMenuItem>(tab, "clearAllTarePansToolStripMenuItem").PerformClick());
            Assert.Contains(Resources.Are_you_sure_you_want_to_clear_all_tared_values, TAMessageBox.Shown.Last());
            Assert.True(List("Instrument.ControlPanel.TareOffsetValues").items.All(v => v < -990));
            Assert.Equal(PanState.Actionstate.Empty, UI(() => tray.Pans[5].ActionState));
        }

        [Fact]
        public void PunchCycleTestWritesACurvePerPanThatOpensInTheHostAndIsCleared()
        {
            var (tab, tray) = OpenTray("PunchCycleTestDoc", UserLevel.Advanced);
            // The path is read before Reset so that the check at the end looks at the file this
            // run writes.
            string file = UI(() => PunchForceFile.PathOf(Instrument));
            UI(() => PunchForceFile.Reset(Instrument));
            Run(tray, 0, 3);
            // Pan 0 finishes first; after that the test waits for the whole run to end, then for
            // pan 3.
            WaitFor(() => tray.Pans[0].ActionState == PanState.Actionstate.Punched, 15000);
            WaitFor(() => Instrument.IsIdle && tray.ButtonState != TrayControl.StartButtonState.Stop, 15000);
            WaitFor(() => tray.Pans[3].ActionState == PanState.Actionstate.Punched);
            var punched = UI(() => Host.OpenResultsFile(file)).Results;
            Assert.IsType<ResultsFileTGAPunchForce>(punched);
            Assert.Equal(new[] { "Pan Number 1", "Pan Number 4" }, punched.Zones.Select(z => z.Name));

            // The tab's document is made active before its clear button is clicked.
            Open(tab);
            Click(Field<Button>(tab, "buttonClearFile"));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void WithNoPanCheckedTheTraySaysSoAndStartsNothing()
        {
            // No pan is toggled, so each document should show NoCheckItemSelected and leave the
            // instrument idle.
            foreach (var (document, level) in new[] { ("PreweighCalDoc", UserLevel.Standard), ("TareDoc", UserLevel.Standard), ("PunchCycleTestDoc", UserLevel.Advanced) })
            {
                var (tab, tray) = OpenTray(document, level);
                UI(() => tray.PressCenterButton());
                Assert.Equal(TrayControl.StartButtonState.NoCheckItemSelected, UI(() => tray.ButtonState));
                Assert.True(UI(() => Instrument.IsIdle));
            }
            System.Threading.Thread.Sleep(300);
        }

        /// <summary>
        /// The cast throws if the tab does not implement IDocTab.
        /// </summary>
        private static void Open(Control tab) { UI(() => Host.ActiveDoc = ((CalroVex.Utils.IDocTab)tab).Doc); }
    }
}
