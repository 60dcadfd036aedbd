/*
 * Tests the host's TGA calibration documents end to end. Each test opens a document from the
 * Calibrate list, or from fresh managers with an offline instrument, then drives the document's
 * controls and checks what the instrument holds and what the tab shows. Open and WithSettings
 * change the user level and Guardian for one action only, then restore Standard with no Guardian,
 * so the tests rely on that default. The instrument carries out its commands in timed steps, so
 * the tests wait with WaitFor for a state rather than asserting at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.InstrumentGeneralUI;
using CalroVex.Instruments;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalInstruments.NGEGA.Original;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.ThermalInstruments.NGTGA.Diagnostics;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    /// <summary>
    /// The xUnit collection keeps these tests from running in parallel with others of the same
    /// collection, since all of them change the one shared Host: its user level, Guardian,
    /// instrument and active view.
    /// </summary>
    [Collection("host")]
    public class CalibrationTests
    {
        /// <summary>Opens a document from the Calibrate list, as the user does; returns its tab.</summary>
        private static IDocTab Open(string title)
        {
            // The title is looked up in the list as it stands for the current user level and
            // Guardian, so callers that need a title listed only under other settings open it
            // inside WithSettings.
            return UI(() =>
            {
                var list = Host.ShowCalibrate();
                list.Open(list.Titles.IndexOf(title));
                return Host.ActiveView;
            });
        }

        /// <summary>
        /// This puts back the fixed defaults, Standard with no Guardian, even when the action
        /// throws, not the values in force before, so a nested call would lose the outer settings.
        /// </summary>
        private static T WithSettings<T>(UserLevel level, Guardian guardian, Func<T> action)
        {
            UI(() => { Host.UserLevel = level; Host.Guardian = guardian; });
            try { return action(); }
            finally { UI(() => { Host.UserLevel = UserLevel.Standard; Host.Guardian = null; }); }
        }

        [Fact]
        public void CalibrateListsDocumentsByGuardianAndUserLevel()
        {
            // Assert.Equal compares the arrays element by element, so the order of the titles is
            // checked as well as the set.
            var always = new[] { GeneralTitle, PreweighTitle, TareTitle, BulbTitle };
            Assert.Equal(always, UI(() => Host.ShowCalibrate().Titles));
            // At Standard level, GuardianWith(true) adds the experiment and weight documents,
            // while GuardianWith(false) leaves the experiment document out.
            var mayCalibrate = WithSettings(UserLevel.Standard, HostApp.GuardianWith(true), () => UI(() => Host.ShowCalibrate().Titles));
            Assert.Equal(new[] { GeneralTitle, ExperimentTitle, WeightTitle, PreweighTitle, TareTitle, BulbTitle }, mayCalibrate);
            Assert.DoesNotContain(ExperimentTitle, WithSettings(UserLevel.Standard, HostApp.GuardianWith(false), () => UI(() => Host.ShowCalibrate().Titles)));
            // Advanced level with no Guardian drops the experiment and weight documents and adds
            // the punch cycle test and service documents.
            var advanced = WithSettings(UserLevel.Advanced, null, () => UI(() => Host.ShowCalibrate().Titles));
            Assert.Equal(new[] { GeneralTitle, PreweighTitle, TareTitle, PunchTitle, ServiceTitle, BulbTitle }, advanced);
        }

        /// <summary>
        /// Titles are looked up from each document's name, so the tests follow its title text
        /// rather than fixing the words; the bulb check sits under Diagnostics, not Calibrations.
        /// </summary>
        private static string GeneralTitle { get { return Title("GeneralCalibrationDoc"); } }
        private static string ExperimentTitle { get { return Title("ExperimentCalibrationDoc"); } }
        private static string WeightTitle { get { return Title("WeightCalDoc"); } }
        private static string PreweighTitle { get { return Title("PreweighCalDoc"); } }
        private static string TareTitle { get { return Title("TareDoc"); } }
        private static string PunchTitle { get { return Title("PunchCycleTestDoc"); } }
        private static string ServiceTitle { get { return Title("ServiceCalibrationDoc"); } }
        private static string BulbTitle { get { return DocumentTitle("Diagnostics.IRBulbCheckDoc"); } }

        [Fact]
        public void EachDocumentOpensItsTab()
        {
            // Each title is paired with the tab type that its document must open.
            var expected = new (string Title, Type Tab)[]
            {
                (GeneralTitle, typeof(GeneralCalibrationTab)), (ExperimentTitle, typeof(ExperimentCalibrationTab)), (WeightTitle, typeof(WeightCalTab)),
                (PreweighTitle, typeof(PreweighCalTab)), (TareTitle, typeof(TareTab)), (PunchTitle, typeof(PunchCycleTestTab)),
                (ServiceTitle, typeof(ServiceCalibrationTab)), (BulbTitle, typeof(IRBulbCheckTab)),
            };
            // All eight titles must be in the list at once, so they are opened under Advanced with
            // an allowing Guardian; the lambda returns 0 only because WithSettings takes a Func.
            WithSettings(UserLevel.Advanced, HostApp.GuardianWith(true), () =>
            {
                // Each Open returns the active view right after opening, so views[i] is the tab
                // opened for expected[i].
                var views = expected.Select(e => Open(e.Title)).ToList();
                for (int i = 0; i < views.Count; i++)
                    Assert.IsType(expected[i].Tab, views[i]);
                return 0;
            });
        }

        /// <summary>The offline instrument the last OpenOffline opened its document with.</summary>
        private static TGAInstrument offline;

        /// <summary>Opens documents from fresh managers while the instrument is offline (as the host set to offline does).</summary>
        private static IDocTab OpenOffline(string title)
        {
            // The accessor's static current and the host's instrument are saved here and put back
            // in finally, so later tests reach the online instrument again.
            var online = Field<iiAccessor>(null, typeof(iiAccessor), "current");
            var instrument = Host.Instrument;
            // The new instrument is kept in the static offline field, so a test can still change
            // its status after the host's instrument has been restored.
            offline = (TGAInstrument)new InstrumentFactory().CreateInstrument(new INST_ACCESS { type = "TGA", address = "127.0.0.1", serialNumber = "OFF-1", name = "Offline", offline = true });
            // This writes the field behind Host.Instrument by its name, so the Calibrate list and
            // the opened document are built against the offline instrument.
            SetField(Host, "<Instrument>k__BackingField", offline);
            try
            {
                // Unlike WithSettings, nothing here goes through UI, so callers run OpenOffline
                // inside UI.
                Host.UserLevel = UserLevel.Advanced;
                Host.Guardian = HostApp.GuardianWith(true);
                var list = Host.ShowCalibrate();
                list.Open(list.Titles.IndexOf(title));
                return Host.ActiveView;
            }
            finally
            {
                SetField(Host, "<Instrument>k__BackingField", instrument);
                SetField(null, "current", online, typeof(iiAccessor));
                Host.UserLevel = UserLevel.Standard;
                Host.Guardian = null;
            }
        }

        [Fact]
        public void OfflineEachTabShowsItsOfflineState()
        {
            UI(() =>
            {
                // The general tab must show its offline message inside its layout panel.
                Assert.Contains(Field<Label>(OpenOffline(GeneralTitle), "lblOfflineMessage"), Field<Panel>(Host.ActiveView, "pnlLayout").Controls.Cast<Control>());
                // Offline the calibration cannot be changed, whatever the instrument's state.
                Assert.False(Field<CheckBox>(Host.ActiveView, "chkUseAllLatest").Enabled);
                // The state is changed on the offline instrument that OpenOffline kept, the one
                // the open tab was made for.
                offline.Accessor.Instrument.Status.InstrumentState.Update("Test");
                Assert.False(Field<CheckBox>(Host.ActiveView, "chkUseAllLatest").Enabled);
                Assert.Contains(Field<Label>(OpenOffline(ExperimentTitle), "lblOfflineMessage"), Field<Panel>(Host.ActiveView, "pnlLayout").Controls.Cast<Control>());
                // The weight, preweigh, tare and punch tabs report offline by ending their header
                // text with the not-allowed message.
                foreach (var title in new[] { WeightTitle, PreweighTitle, TareTitle, PunchTitle })
                    Assert.EndsWith(Resources.NotAllowedWhenOffline, Field<TriosHeaderControl>(OpenOffline(title), "triosHeaderControl1").HeaderText);
                // Offline, the bulb check cannot be started and the punch file cannot be cleared.
                Assert.False(Field<Button>(OpenOffline(BulbTitle), "buttonStart").Enabled);
                Assert.False(Field<Button>(OpenOffline(PunchTitle), "buttonClearFile").Enabled);
            });
        }

        [Fact]
        public void GeneralCalibrationShowsAndSetsTheInstrumentsCalibration()
        {
            // The serial stays null when the host's instrument is not a TGAInstrument; it is used
            // both to save the record and to check the printout.
            string serial = Host.Instrument is TGAInstrument tga ? tga.SerialNumber : null;
            var tab = (GeneralCalibrationTab)Open(GeneralTitle);
            var useAll = Field<CheckBox>(tab, "chkUseAllLatest");
            // At this point, checking the box leaves the set at CalGuidNone, and the last message
            // box shows the failure title and its text joined by ": ".
            UI(() => useAll.Checked = true);
            Assert.Equal("Common.Strings.CalGuidNone", UI(() => Instrument.CalibrationSet[0]));
            Assert.Equal(Resources.FailedToSetCalibrationTitle + ": " + Resources.CalibrationNotSetCorrectly, TAMessageBox.Shown.Last());

            // The record sets only the purge gas, the pan type and the experiment guid; the report
            // below shows the first two by name.
            var record = new dbCuriePtCalData();
            SetField(record, "purgeGas", "Common.Strings.Nitrogen");
            SetField(record, "panType", "TGA.PanTypes.Platinum");
            SetField(record, "experimentGuid", "a|b");
            string guid = UI(() => CalibrationAccessor.SaveCalibrationResultsToHistory(serial, record, false));
            // Unchecking and checking again makes the tab apply the latest calibration anew, now
            // that one is saved, so the set then holds the latest marker.
            UI(() => { useAll.Checked = false; useAll.Checked = true; });
            Assert.Equal("Common.Strings.CalGuidLatest", UI(() => Instrument.CalibrationSet[0]));
            // _tempView is read as a static field of the tab type, with a null instance.
            var view = Field<TgaCalInfoForm>(null, typeof(GeneralCalibrationTab), "_tempView");
            Assert.Equal(guid, UI(() => Field<string>(view.DataObject, "calibrationGuid")));
            // The history dates the record as it stores it; the report names the gas and the pan, not their ids.
            string shown = UI(() => Field<TextBox>(view, "txtDetails").Text);
            // Only the current year followed by a space is checked, so the test does not depend on
            // the day and month format.
            Assert.Contains("/" + DateTime.Now.Year + " ", shown);
            Assert.Contains("Purge gas:\tNitrogen\r\nPan type:\tPlatinum\r\n", shown);

            // The checkbox follows the instrument state: it is disabled while a test runs and
            // enabled again at Idle.
            UI(() => Instrument.Status.InstrumentState.Update("Test"));
            Assert.False(UI(() => useAll.Enabled));
            UI(() => Instrument.Status.InstrumentState.Update("Idle"));
            Assert.True(UI(() => useAll.Enabled));

            // Printing goes through the host's command handler with an object whose Tag names the
            // command, as a menu item would pass it.
            UI(() => Host.HandleCmd(new MenuItemWrapper(new { Tag = "FilePrint" })));
            var printed = PrintableDocTabFromStringBase.LastPrinted;
            Assert.Contains(HostSettings.InstrumentName, printed);
            Assert.Contains(HostSettings.InstrumentAddress, printed);
            Assert.Contains(serial, printed);
        }

        [Fact]
        public void EachCalibrationDataTabShowsItsOwnViewsAlsoWhenTheInstrumentHasNoSet()
        {
            // The first tab is opened while the instrument still holds its calibration set; the
            // set is emptied only for the second tab.
            var first = UI(() => OpenFromCalibrate("Calibrations.GeneralCalibrationDoc"));
            string[] set = UI(() => Instrument.CalibrationSet);
            // An empty array, not null, models an instrument with no set; finally restores the
            // original array for later tests.
            UI(() => Instrument.CalibrationSet = new string[0]);
            try
            {
                var second = UI(() => OpenFromCalibrate("Calibrations.GeneralCalibrationDoc"));
                Assert.Equal(2, UI(() => Field<Panel>(second, "pnlLayout").Controls.OfType<TgaCalInfoForm>().Count()));
                Assert.Equal(CheckState.Unchecked, UI(() => Field<CheckBox>(second, "chkUseAllLatest").CheckState));
            }
            finally
            {
                UI(() => Instrument.CalibrationSet = set);
            }
            // The first tab keeps its own views, and using it adds none.
            UI(() => { Field<CheckBox>(first, "chkUseAllLatest").Checked = true; Field<CheckBox>(first, "chkUseAllLatest").Checked = false; });
            // Toggling the first tab's box after the second tab opened must leave the first tab
            // with exactly its two views, so the views belong to each tab and are not shared.
            Assert.Equal(2, UI(() => Field<Panel>(first, "pnlLayout").Controls.OfType<TgaCalInfoForm>().Count()));
        }

        [Fact]
        public void WeightCalibrationShowsTheFormOnlineAndIsRefusedOffline()
        {
            // At Standard level the weight document is listed only with an allowing Guardian;
            // opened offline, the tab holds no form.
            var tab = WithSettings(UserLevel.Standard, HostApp.GuardianWith(true), () => Open(WeightTitle));
            Assert.Single(UI(() => ((Control)tab).Controls.OfType<WeightCalForm>().ToList()));
            var offline = UI(() => OpenOffline(WeightTitle));
            Assert.Empty(UI(() => ((Control)offline).Controls.OfType<WeightCalForm>().ToList()));
        }

        [Fact]
        public void WeightCalibrationComputesSlopeAndBiasFromTheBalanceAndRefusesABadWeight()
        {
            var tab = WithSettings(UserLevel.Standard, HostApp.GuardianWith(true), () => Open(WeightTitle));
            var form = UI(() => ((Control)tab).Controls.OfType<WeightCalForm>().Single());
            double Value(string name) => UI(() => Instrument.Value<TADoubleSet>("Instrument.CustomDataObjs.Transducer.USBSetting.WeightCal." + name).value);
            // The balance reads gain × mass + zero error, so the slope that maps readings back to
            // mass is 1/0.9986 ≈ 1.0014 and the bias is −0.0125/0.9986 ≈ −0.0125 mg; the
            // tolerances allow for the balance's random noise.
            UI(() => { Field<TextBox>(form, "knownWeight").Text = "50"; Field<Button>(form, "calibrate").PerformClick(); });
            Assert.Equal(1 / SimulatedInstrument.BalanceGain, Value("Slope"), 1e-4);
            Assert.Equal(-SimulatedInstrument.BalanceZeroError / SimulatedInstrument.BalanceGain, Value("Bias"), 2e-3);
            Assert.Equal(50, Value("KnownWeight"));
            // The list view's first row must show the stored slope in the same default number
            // format.
            Assert.Equal(Value("Slope").ToString(), UI(() => Field<ListView>(form, "values").Items[0].SubItems[1].Text));
            // An empty weight and a negative weight are each refused with a message naming the
            // known weight, and the stored 50 stays.
            foreach (var bad in new[] { "", "-5" })
            {
                UI(() => { Field<TextBox>(form, "knownWeight").Text = bad; Field<Button>(form, "calibrate").PerformClick(); });
                Assert.Contains("known weight", TAMessageBox.Shown.Last());
                Assert.Equal(50, Value("KnownWeight"));
            }
        }

        [Fact]
        public void BulbCheckRunsShowsItsResultAndItsData()
        {
            // The share folder is removed first, so View Data finds no files before any test has
            // run.
            string share = UI(() => Instrument.ShareFolder);
            if (Directory.Exists(share))
                Directory.Delete(share, true);
            var tab = Open(BulbTitle);
            Click(Field<Button>(tab, "buttonViewData"));
            Assert.StartsWith(Resources.String_No_Files_Found, TAMessageBox.Shown.Last());

            // With the autosampler in calibration mode, Start is refused with a message and the
            // instrument stays idle; the mode is reset before the asserts run.
            UI(() => Instrument.Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode").Update(1));
            Click(Field<Button>(tab, "buttonStart"));
            UI(() => Instrument.Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode").Update(0));
            Assert.Contains(Resources.AS_In_Cal_Mode, TAMessageBox.Shown.Last());
            Assert.True(UI(() => Instrument.IsIdle));

            // Stop becomes visible while the diagnostic runs through its timed steps, and success
            // shows once the diagnostics are Complete and the state is back at Idle.
            WaitFor(() => Instrument.IsIdle);
            Click(Field<Button>(tab, "buttonStart"));
            WaitFor(() => Field<Button>(tab, "buttonStop").Visible);
            WaitFor(() => Field<Label>(tab, "labelCompletedStatus").Text == Resources.BulbCheckSuccess && Instrument.IsIdle);
            Click(Field<Button>(tab, "buttonViewData"));
            // View Data opens the file the diagnostic wrote, whose name starts with the test's
            // name.
            Assert.StartsWith("Trios_TGA.Diagnostics.Test.Transducer.BulbCheck_", Path.GetFileName(UI(() => Host.ActiveDoc.FileName)));

            // The returned view is not kept; the clicks below still go to the earlier tab.
            Open(BulbTitle);
            Click(Field<Button>(tab, "buttonStart"));
            WaitFor(() => Field<Button>(tab, "buttonStop").Visible);
            // Stopping mid-run makes the instrument mark the diagnostics Aborted, which the tab
            // must show as failed.
            Click(Field<Button>(tab, "buttonStop"));
            WaitFor(() => Field<Label>(tab, "labelCompletedStatus").Text == Resources.BulbCheckFailed);

            // Closed, the tab is no longer called by the instrument's diagnostics status.
            var status = UI(() => Instrument.Status.DiagnosticsStatus);
            // After its parent is disposed, the tab must not be the target of any handler of
            // DiagnosticsStatus.ValueChanged, read through the event's delegate, which is null
            // when no handler is left.
            UI(() => ((Control)tab).Parent.Dispose());
            Assert.DoesNotContain(tab, UI(() => (Field<Delegate>(status, "ValueChanged")?.GetInvocationList() ?? new Delegate[0]).Select(d => d.Target).ToList()));
        }

        /// <summary>
        /// Calibration document titles are looked up under the Calibrations prefix.
        /// </summary>
        private static string Title(string doc) { return DocumentTitle("Calibrations." + doc); }
    }
}
