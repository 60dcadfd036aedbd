/*
 * Builds a Curie-point temperature calibration set from real simulated runs and checks its table,
 * averages, commit paths and reopening. CurieRuns queues two runs from the experiment calibration
 * document once and caches their result files in a static list that every test reuses. Transform
 * then opens those files, sets the automatic-calibration scalar on each and runs the ribbon's
 * transform, which returns a fresh set tab for the test. Tests edit the tab's view settings and
 * private controls on the UI thread, and some compare against the instrument's calibration
 * history. Dispose clears the preset message box answer and the guardian so neither carries into
 * the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    [Collection("host")]
    public class TempCalSetTests : IDisposable
    {
        /// <summary>
        /// Guards runs, which xUnit's per-test instances share through the static field. Runs stays
        /// null until the files are listed at the end of CurieRuns, so a setup that throws is tried
        /// again by the next test.
        /// </summary>
        private static readonly object runsLock = new object();
        private static List<string> runs;

        public TempCalSetTests() { WaitFor(() => Instrument.IsIdle); }

        public void Dispose()
        {
            // CurieRuns sets both of these, and a guardian or a preset answer left behind would
            // change how later tests behave.
            TAMessageBox.Answer = null;
            UI(() => Host.Guardian = null);
        }

        /// <summary>Runs a Curie-point calibration of Alumel and Nickel from the experiment calibration; returns its data files (made once).</summary>
        private static List<string> CurieRuns()
        {
            lock (runsLock)
            {
                // Later calls return the same list, so every test works from the same run files.
                if (runs != null)
                    return runs;
                string folder = PathOf("curieset");
                // Any message box raised while the runs are set up gets No. The answer is cleared
                // again once they are queued.
                TAMessageBox.Answer = DialogResult.No;
                UI(() =>
                {
                    // Marks entries already in the queue as Done, so the wait at the end is held
                    // up only by the runs queued here.
                    foreach (var done in Instrument.Queue) done.RunState = "Done";
                    // The runs purge with Gas 1, as the TGA panel selects it.
                    Field<ComboBox>(Host.ControlPanels[0], "comboBoxGasSelector").SelectedIndex = 0;
                    Host.Guardian = HostApp.GuardianWith(true);
                    var form = Field<Panel>(OpenFromCalibrate("Calibrations.ExperimentCalibrationDoc"), "pnlLayout").Controls.OfType<ProcedureTemplate>().Single();
                    Field<RichTextBox>(form, "textBoxDefaultPath").Text = folder;
                    form.ResolveFileName();
                    ((Button)Field<Panel>(form, "pnlTest").Controls["C_AddExperiment"]).PerformClick();
                    var combo = Field<ComboBox>(form, "cmbStandards");
                    // The drop-down handler is invoked first, so the combo holds its list of
                    // standards before "Nickel" is looked up.
                    form.GetType().GetMethod("cmbStandards_DropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { combo, EventArgs.Empty });
                    combo.SelectedIndex = combo.FindStringExact("Nickel");
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // the handler is invoked here by hand to make the form take the choice.
                    form.GetType().GetMethod("cmbStandards_SelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { combo, EventArgs.Empty });
                    Field<Button>(form, "runButton").PerformClick();
                });
                TAMessageBox.Answer = null;
                // Waits up to 30 seconds, longer than the default 10, for both runs to finish and
                // the instrument to go idle.
                WaitFor(() => Instrument.Queue.All(p => p.RunState == "Done") && Instrument.IsIdle, 30000);
                runs = Directory.GetFiles(folder, "*.tri").ToList();
                return runs;
            }
        }

        /// <summary>Opens the runs' files and runs the transform from the ribbon; returns the set's tab.</summary>
        private static TempCalSetTabTGA Transform(bool keepAutoCal = false)
        {
            var files = CurieRuns();
            return UI(() =>
            {
                foreach (var file in files)
                    Host.OpenResultsFile(file).Results.ScalarPool[AutoCalThermalFactory.AutoCalScalar].SetValue(keepAutoCal ? "Apply" : null);
                // The command is looked up by its Tag, so a wrapper around an anonymous object
                // with only that Tag is enough.
                Host.HandleCmd(new MenuItemWrapper(new { Tag = "ResultsManagerTGATempCalSetTransformation" }));
                return (TempCalSetTabTGA)Host.ActiveView;
            });
        }

        private static TempCalSetViewSettingsTGA Settings(TempCalSetTabTGA tab) { return (TempCalSetViewSettingsTGA)tab.Settings; }

        [Fact]
        public void TransformShowsAPointPerRunWithItsReferenceAndMeasuredTemperature()
        {
            var tab = Transform();
            var set = Settings(tab).CalSet;
            // One point per run: the names are sorted before comparing, so the order of the set
            // does not matter.
            Assert.Equal(new[] { "Trios.TGA.Standard.Alumel", "Trios.TGA.Standard.Nickel" }, set.Select(p => p.Name).OrderBy(n => n));
            Assert.Contains(set, p => Math.Abs(p.TMeltRef - 358.2) < 0.01);
            // The third argument is a precision of 3 decimal places.
            Assert.All(set, p => Assert.Equal(10, p.RampRate, 3));
            Assert.Equal("10.00", UI(() => Field<TextBox>(tab, "heatRateBox").Text));
            Assert.Equal("Platinum", UI(() => Field<TextBox>(tab, "panNameBox").Text));
            Assert.Equal("Nitrogen", UI(() => Field<TextBox>(tab, "gasNameBox").Text));
            Assert.Equal(HostSettings.InstrumentSerialNumber, UI(() => Field<TextBox>(tab, "cellSerialNumBox").Text));
            Assert.True(UI(() => Field<Button>(tab, "commitBtn").Enabled));
        }

        [Fact]
        public void GoToOpensTheRunsGraphAndItsEndsetBecomesTheMeasuredTemperature()
        {
            var tab = Transform();
            var nickel = Settings(tab).CalSet.First(p => p.Name.EndsWith("Nickel"));
            double measured = nickel.TMelt;
            // NaN fails both comparisons in the wait below, so the wait ends only once opening the
            // graph writes a new endset.
            nickel.TMelt = double.NaN;
            var panel = Field<TempCalSetPanelTGA>(tab, "tempSetPanel");
            UI(() => panel.GetType().GetMethod("showExperiment", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { nickel }));
            Assert.IsType<GraphView>(UI(() => Host.ActiveView));
            WaitFor(() => nickel.TMelt > 358.2 && nickel.TMelt < 375);
            // The new value must match the one the transform found, to 9 decimal places.
            Assert.Equal(measured, nickel.TMelt, 9);
        }

        [Fact]
        public void AveragesFollowEditedPointsAndLeaveOutUnusedOnes()
        {
            var tab = Transform();
            var vs = Settings(tab);
            UI(() =>
            {
                // Adds a custom Nickel point at 370 and sets the run's Nickel to 360, so the
                // Nickel average is (360 + 370) / 2 = 365.
                vs.CalSet.Add(new tempCalTGA("Trios.TGA.Standard.Nickel") { UseTemp = true, TMelt = 370, RampRate = 10, IsCustom = true });
                vs.CalSet.First(p => p.Name.EndsWith("Nickel") && !p.IsCustom).TMelt = 360;
                vs.RefreshCalSet();
            });
            Assert.Equal(365, vs.AvgSet.First(p => p.Name.EndsWith("Nickel")).TMelt, 6);
            // The averages come out sorted by reference temperature.
            Assert.Equal(vs.AvgSet.OrderBy(p => p.TMeltRef).Select(p => p.Name), vs.AvgSet.Select(p => p.Name));
            UI(() =>
            {
                vs.CalSet.First(p => p.Name.EndsWith("Alumel")).UseTemp = false;
                vs.RefreshCalSet();
            });
            Assert.DoesNotContain(vs.AvgSet, p => p.Name.EndsWith("Alumel"));

            // A click on a row's Use box in the details view clears it and leaves its point out as
            // well, and the summary view, which reads the boxes back, keeps it out.
            var panel = Field<TempCalSetPanelTGA>(tab, "tempSetPanel");
            var grid = Field<DataGridView>(panel, "dataGridView1");
            var item = UI(() =>
            {
                Field<RadioButton>(panel, "detailsRadio").PerformClick();
                // Column 4 holds the Use check box. The first row that is in use is clicked at the
                // centre of that cell.
                var row = grid.Rows.Cast<DataGridViewRow>().First(r => (bool)r.Cells[4].Value);
                var cell = grid.GetCellDisplayRectangle(4, row.Index, false);
                var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                // Mono's order of a click's events.
                foreach (var on in new[] { "OnMouseDown", "OnClick", "OnMouseClick", "OnMouseUp" })
                    typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
                // Leaving the box commits what it shows.
                grid.EndEdit();
                Field<RadioButton>(panel, "summaryRadio").PerformClick();
                // The row's Tag is its index into CalSet, which gives the point the click changed.
                return vs.CalSet[(int)row.Tag];
            });
            Assert.False(item.UseTemp);
            // The point is matched by name and melt temperature, so another point of the same
            // standard can still average in.
            Assert.DoesNotContain(vs.AvgSet, p => p.Name == item.Name && p.TMelt == item.TMelt);
        }

        [Fact]
        public void CommitSavesToHistoryAndAFileAndApplyMakesItTheInstrumentsSet()
        {
            var tab = Transform();
            UI(() => Field<Button>(tab, "commitApplyBtn").PerformClick());
            string guid = UI(() => Instrument.CalibrationSet[0]);
            // Commit and Apply put the new calibration's GUID first in the instrument's
            // calibration set.
            Assert.True(Guid.TryParse(guid, out _));
            string report = UI(() => CalibrationAccessor.GetCalibrationResultsFromHistory(HostSettings.InstrumentSerialNumber, guid).ToString());
            Assert.Contains(UI(() => Field<TextBox>(tab, "calNameBox").Text), report);
            Assert.False(UI(() => Field<Button>(tab, "commitBtn").Enabled));
            Assert.Contains(MainAppNotify.Log, m => m.Contains("10903"));
            string file = UI(() => tab.Doc.FileName);
            // The stored file name uses '\', so it is turned into '/' before the check on disk.
            Assert.True(File.Exists(file.Replace('\\', '/')));

            UI(() => Host.HandleCmd(new MenuItemWrapper(new { Tag = "FilePrint" })));
            Assert.Contains(HostSettings.InstrumentSerialNumber, PrintableDocTabFromStringBase.LastPrinted);
            Assert.Contains("Nickel", PrintableDocTabFromStringBase.LastPrinted);
        }

        [Fact]
        public void ACommittedSetWithAnAddedRowReopensWithItsRowsAndTypedName()
        {
            var tab = Transform();
            UI(() =>
            {
                Field<TextBox>(tab, "calNameBox").Text = "Typed set name";
                Field<RadioButton>(Field<TempCalSetPanelTGA>(tab, "tempSetPanel"), "detailsRadio").PerformClick();
                // Appending a row in the details view gives 3 rows, the two runs plus this one, as
                // checked after reopening.
                Field<Button>(Field<TempCalSetPanelTGA>(tab, "tempSetPanel"), "appendBtn").PerformClick();
                Field<Button>(tab, "commitBtn").PerformClick();
            });
            UI(() => Host.OpenResultsFile(tab.Doc.FileName.Replace('\\', '/')));
            var view = UI(() => Host.ActiveView) as TempCalSetTabTGA;
            Assert.NotNull(view);
            Assert.Equal("Typed set name", UI(() => Field<TextBox>(view, "calNameBox").Text));
            // A reopened committed set cannot be committed again.
            Assert.Equal(3, Settings(view).CalSet.Count);
            Assert.NotEqual(Resources.TempCalSet_HeatRateMismatch, UI(() => Field<TextBox>(view, "descriptionBox").Text));
            Assert.False(UI(() => Field<Button>(view, "commitBtn").Enabled || Field<Button>(view, "commitApplyBtn").Enabled));
        }

        [Fact]
        public void AMixedRateSetIsNotCommittedAutomaticallyAndStaysRefusedAfterDetailsThenSummary()
        {
            int before = UI(() => CalibrationAccessor.GetCalibrationGuidsByType(HostSettings.InstrumentSerialNumber, "TGA.CalibrationTypes.CuriePoint", null).GetLength(0));
            var rate = UI(() => Host.OpenResultsFile(CurieRuns()[1]).Results.ScalarPool[CalroVex.CommonComponents.ResultsHandler.ScalarIds.HeatingRate]);
            object runRate = rate.Value;
            // The second run gets a heating rate of 20 / 60, unlike the other run, so the set
            // mixes rates.
            UI(() => rate.SetValue(20 / 60.0));
            var tab = Transform(true);
            // The run's own rate is put back right after the transform, so later tests that reuse
            // the file see it unchanged.
            UI(() => rate.SetValue(runRate));
            // The automatic commit must not have added a Curie-point calibration to the history.
            Assert.Equal(before, UI(() => CalibrationAccessor.GetCalibrationGuidsByType(HostSettings.InstrumentSerialNumber, "TGA.CalibrationTypes.CuriePoint", null).GetLength(0)));
            var panel = Field<TempCalSetPanelTGA>(tab, "tempSetPanel");
            UI(() => { Field<RadioButton>(panel, "detailsRadio").PerformClick(); Field<RadioButton>(panel, "summaryRadio").PerformClick(); });
            Assert.True(UI(() => Settings(tab).ShowAvg));
            Assert.Equal(Resources.TempCalSet_HeatRateMismatch, UI(() => Field<TextBox>(tab, "descriptionBox").Text));
            Assert.False(UI(() => Field<Button>(tab, "commitBtn").Enabled || Field<Button>(tab, "commitApplyBtn").Enabled));
        }

        [Fact]
        public void MoreThanFiveStandardsPromptAndAreNotCommitted()
        {
            var many = Transform();
            var set = Settings(many);
            UI(() =>
            {
                // Four more standards join the two runs, making six, one more than the five
                // allowed.
                foreach (var id in new[] { "Ni83Co17", "Ni63Co37", "Ni37Co63", "Colbalt" })
                    set.CalSet.Add(new tempCalTGA("Trios.TGA.Standard." + id) { UseTemp = true, TMelt = 500, RampRate = 10, IsCustom = true });
                set.RefreshCalSet();
                Field<Button>(many, "commitBtn").PerformClick();
            });
            Assert.Contains(Resources.TempKCell_MaxExceedTitle, TAMessageBox.Shown.Last());
            // The refused commit leaves the button enabled.
            Assert.True(UI(() => Field<Button>(many, "commitBtn").Enabled));
        }

        [Fact]
        public void RunsQueuedWithAutomaticCalibrationCommitAndApplyTheirAnalysedEndsetsWhenTheirSetOpens()
        {
            int before = UI(() => CalibrationAccessor.GetCalibrationGuidsByType(HostSettings.InstrumentSerialNumber, "TGA.CalibrationTypes.CuriePoint", null).GetLength(0));
            var set = Settings(Transform(true)).AvgSet;
            Assert.Equal(before + 1, UI(() => CalibrationAccessor.GetCalibrationGuidsByType(HostSettings.InstrumentSerialNumber, "TGA.CalibrationTypes.CuriePoint", null).GetLength(0)));
            var record = UI(() => CalibrationAccessor.GetCalibrationResultsFromHistory(HostSettings.InstrumentSerialNumber, Instrument.CalibrationSet[0]));
            var values = Field<dbCuriePtCalData.tempTableStruct>(record, "temperatureTable").tempValues;
            // The stored table follows AvgSet order, with the reference at index 0 and the
            // measured endset at index 1, both as floats. Each measured value must lie 1 to 10
            // degrees above its reference.
            for (int i = 0; i < set.Count; i++)
            {
                Assert.Equal((float)set[i].TMeltRef, values[0, i, 0]);
                Assert.Equal((float)set[i].TMelt, values[0, i, 1]);
                Assert.InRange(values[0, i, 1] - values[0, i, 0], 1, 10);
            }
        }
    }
}
