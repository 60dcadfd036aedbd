/*
 * Drives the Experiment calibration set-up form through the shared test host on its UI thread,
 * reaching private controls and handlers by reflection so each step acts as a user's click or
 * keystroke would. Each test opens a new form through OpenSetUp, which installs a guardian and
 * pre-answers the last-set-up question. The tests then edit the row grid, standards combo, ramp
 * box and sample pane. They check the limits held in tempCalLimits and the procedures appended to
 * the instrument queue. Because the queue is shared, queue checks look only at entries past a
 * count taken before the action. The constructor and Dispose bring the host back to an idle,
 * standard-user state around each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalGeneral.Scheduling;
using CalroVex.ThermalInstruments.NGInstInterface;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    /// <summary>
    /// Tests in the "host" collection share one fixture, and xUnit never runs them in parallel, so
    /// they can change the shared host and queue one at a time.
    /// </summary>
    [Collection("host")]
    public class ExperimentCalibrationTests : IDisposable
    {
        /// <summary>
        /// Waits until the instrument is idle, so a run still going from an earlier test cannot
        /// change the queue or the forms this test reads.
        /// </summary>
        public ExperimentCalibrationTests() { WaitFor(() => Instrument.IsIdle); }

        public void Dispose()
        {
            // Clears the pre-set answer so later message boxes are not answered for them, then
            // restores the standard user level and drops the guardian that OpenSetUp installed.
            TAMessageBox.Answer = null;
            UI(() => { Host.UserLevel = UserLevel.Standard; Host.Guardian = null; });
        }

        /// <summary>Opens Experiment calibration from a fresh Calibrate list, answering the last-set-up question so; returns its set-up form.</summary>
        private static ProcedureTemplate OpenSetUp(DialogResult useLast)
        {
            // The answer is set before opening because opening the document is what asks whether
            // to reuse the last set-up.
            TAMessageBox.Answer = useLast;
            return UI(() =>
            {
                Host.Guardian = HostApp.GuardianWith(true);
                // The set-up form is the one ProcedureTemplate inside the document's private
                // pnlLayout panel; Single throws if there is none or more than one.
                return Field<Panel>(OpenFromCalibrate("Calibrations.ExperimentCalibrationDoc"), "pnlLayout").Controls.OfType<ProcedureTemplate>().Single();
            });
        }

        /// <summary>
        /// Controls[name] yields null when no control has that name, so the cast returns null
        /// rather than throwing; the C_DataGrid2 check depends on this.
        /// </summary>
        private static T Control<T>(ProcedureTemplate form, string name) where T : Control { return (T)Field<Panel>(form, "pnlTest").Controls[name]; }

        private static void Call(object form, string method, params object[] args)
        {
            // Finds an instance method, public or not, by name; an exception thrown inside the
            // handler comes back wrapped in TargetInvocationException.
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        /// <summary>Picks a standard for the first row from the grid's standards list, as the user does.</summary>
        private static void PickStandard(ProcedureTemplate form, string name)
        {
            var combo = Field<ComboBox>(form, "cmbStandards");
            // The drop-down handler runs first, as opening the list would, before the list is
            // searched.
            Call(form, "cmbStandards_DropDown", combo, EventArgs.Empty);
            // FindStringExact gives -1 when no item matches, which leaves nothing selected.
            combo.SelectedIndex = combo.FindStringExact(name);
            // WinForms raises SelectionChangeCommitted only for user changes, not for a
            // SelectedIndex set in code, so the handler is called directly.
            Call(form, "cmbStandards_SelectionChangeCommitted", combo, EventArgs.Empty);
        }

        /// <summary>Picks a pan type in the sample pane as the user does, then leaves the box for the queue button.</summary>
        private static void PickPan(ProcedureTemplate form, int index)
        {
            var pan = Field<ComboBox>(form, "SampleInfo_PanType");
            // Focusing the box first and then moving focus to the queue button makes the box lose
            // focus, as it does when the user leaves it.
            pan.Focus();
            pan.SelectedIndex = index;
            Field<Button>(form, "queueButton").Focus();
        }

        [Fact]
        public void CalLimitFollowsTheStandardAndTheRampWithinItsRange()
        {
            // Cobalt at a ramp of 20 gives an upper limit of 1200, and Alumel at 0.5 gives a lower
            // limit of 150. An unknown standard name fails, and the UI helper surfaces that
            // failure as TargetInvocationException.
            var cobalt = UI(() => new CalLimit("Trios.TGA.Standard.Colbalt", 20));
            Assert.Equal(1200.0, (double)cobalt.UpperLimit);
            var slow = UI(() => new CalLimit("Trios.TGA.Standard.Alumel", 0.5f));
            Assert.Equal(150.0, (double)slow.LowerLimit);
            Assert.Throws<TargetInvocationException>(() => UI(() => new CalLimit("Trios.TGA.Standard.Unobtainium", 10)));
        }

        [Fact]
        public void SetUpGridAddsRemovesPicksAndFollowsTheRamp()
        {
            var form = OpenSetUp(DialogResult.No);
            var grid = Control<DataGridView>(form, "C_DataGrid");
            // A new set-up starts with one Alumel row at a ramp of 10, and Remove leaves that last
            // row in place.
            Assert.Equal(1, UI(() => grid.RowCount));
            Assert.Equal("Alumel", UI(() => form.tempCalLimits[0].ReferenceMaterial));
            Assert.Equal("10", UI(() => Control<TextBox>(form, "C_3_0").Text));
            UI(() => Control<Button>(form, "C_RemoveExperiment").PerformClick());
            Assert.Equal(1, UI(() => grid.RowCount));
            UI(() => Control<Button>(form, "C_AddExperiment").PerformClick());
            Assert.Equal(2, UI(() => grid.RowCount));
            UI(() =>
            {
                // Moving the pointer onto row 1 decides which row the standards combo picks into.
                // The header mouse down and up then select row 1, so Remove deletes the Nickel row
                // and leaves Alumel.
                Call(grid, "OnCellMouseEnter", new DataGridViewCellEventArgs(0, 1));
                PickStandard(form, "Nickel");
                var header = grid.GetRowDisplayRectangle(1, false);
                var click = new MouseEventArgs(MouseButtons.Left, 1, header.X + 5, header.Y + 5, 0);
                Call(grid, "OnMouseDown", click);
                Call(grid, "OnMouseUp", click);
                Control<Button>(form, "C_RemoveExperiment").PerformClick();
            });
            Assert.Equal(1, UI(() => grid.RowCount));
            Assert.Equal(new[] { "Alumel" }, UI(() => form.tempCalLimits.Select(l => l.ReferenceMaterial).ToArray()));

            UI(() => PickStandard(form, "Nickel"));
            // Nickel melts at 358.2, and its lower limit at the default ramp of 10 is 310.
            Assert.Equal(358.2f, UI(() => form.tempCalLimits[0].MeltTemp));
            Assert.Equal(310.0, UI(() => (double)form.tempCalLimits[0].LowerLimit));
            // A ramp of 150 is outside 0.1 to 100, so the error shows and the limit stays at 310.
            // A ramp of 20 clears the error and lowers the limit to 260.
            foreach (var (rate, lower, error) in new[] { ("150", 310.0, "The value must be from 0.1 to 100."), ("20", 260.0, "") })
                Assert.Equal((lower, error), UI(() =>
                {
                    var ramp = Control<TextBox>(form, "C_3_0");
                    ramp.Focus();
                    ramp.Text = rate;
                    Field<Button>(form, "queueButton").Focus();
                    return ((double)form.tempCalLimits[0].LowerLimit, Field<ErrorProvider>(form, "errorProvider1").GetError(ramp));
                }));

            // DataGridViewCellValidatingEventArgs has no public constructor, so it is built
            // through Activator with the LowerLimit column, row 0 and the non-numeric value "low",
            // which the handler cancels.
            var args = UI(() => (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { grid.Columns["LowerLimit"].Index, 0, "low" }, null));
            UI(() => Call(form, "dataGridView1_CellValidating", grid, args));
            Assert.True(args.Cancel);
        }

        [Fact]
        public void StandardsComboPicksIntoTheRowThePointerMovedItTo()
        {
            var form = OpenSetUp(DialogResult.No);
            var grid = Control<DataGridView>(form, "C_DataGrid");
            UI(() =>
            {
                // Two adds make three rows. Each hover picks a standard into the row under the
                // pointer, and row 0 keeps its Alumel.
                Control<Button>(form, "C_AddExperiment").PerformClick();
                Control<Button>(form, "C_AddExperiment").PerformClick();
                Call(grid, "OnCellMouseEnter", new DataGridViewCellEventArgs(0, 1));
                PickStandard(form, "Nickel");
                Call(grid, "OnCellMouseEnter", new DataGridViewCellEventArgs(0, 2));
                PickStandard(form, "Ni83Co17");
            });
            Assert.Equal(new[] { "Alumel", "Nickel", "Ni83Co17" }, UI(() => form.tempCalLimits.Select(l => l.ReferenceMaterial).ToArray()));
        }

        [Fact]
        public void LimitAndPanBeyondTheirRangeAreQueuedClamped()
        {
            var form = OpenSetUp(DialogResult.No);
            var grid = Control<DataGridView>(form, "C_DataGrid");
            int before = UI(() => Instrument.Queue.Count);
            UI(() =>
            {
                // The values are written straight into the cells, past the editor. The queued
                // procedure holds them clamped: an upper limit of 1500 becomes 1200 and pan 60
                // becomes 25.
                grid.Rows[0].Cells["UpperLimit"].Value = 1500f;
                grid.Rows[0].Cells["PanNumber"].Value = 60;
                Field<Button>(form, "queueButton").PerformClick();
            });
            var queued = UI(() => Instrument.Queue.Skip(before).Single());
            Assert.Equal(1200.0, queued.Test.Segments[3].Parameters[1].value);
            Assert.Equal(25, queued.SampleInfo.SamplePanNumber.value);
        }

        [Fact]
        public void QueueRunAndScheduleOneProcedurePerRowIntoTheDataFolder()
        {
            var form = OpenSetUp(DialogResult.No);
            string folder = PathOf("curie");
            UI(() =>
            {
                Field<RichTextBox>(form, "textBoxDefaultPath").Text = folder;
                // Resolving the file name after setting the folder is what makes the queued
                // procedures take that folder as their FilePath.
                form.ResolveFileName();
                Control<Button>(form, "C_AddExperiment").PerformClick();
                PickStandard(form, "Nickel");
                Control<CheckBox>(form, "C_VerifyCheckBox").Checked = true;
                // Setting Checked in code does not call this handler, so it is called directly;
                // checking Verify adds the second grid C_DataGrid2.
                Call(form, "CalibrateVerifyCheckBoxPress", Control<CheckBox>(form, "C_VerifyCheckBox"), EventArgs.Empty);
            });
            Assert.NotNull(UI(() => Control<DataGridView>(form, "C_DataGrid2")));
            int before = UI(() => Instrument.Queue.Count);
            UI(() => Field<Button>(form, "queueButton").PerformClick());
            var queued = UI(() => Instrument.Queue.Skip(before).ToList());
            // The two calibration rows and the verify grid queue three procedures, and only the
            // last uses the CuriePoint template. The Nickel run starts at its lower limit of 310
            // and ramps to 410.
            Assert.Equal(3, queued.Count);
            Assert.Equal(new[] { "Trios.TGA.Standard.Nickel", "Trios.TGA.Standard.Alumel", "Trios.TGA.Standard.Alumel" }, queued.Select(p => p.SampleInfo.Name.value));
            Assert.All(queued, p => Assert.Equal(folder, p.SampleInfo.FilePath.value));
            Assert.Equal("TGA.StandardTypes.CuriePoint", queued[2].TestInfo.TemplateName.value);
            Assert.Equal(310.0, queued[0].Test.Segments[0].Parameters[0].value);
            Assert.Equal(410.0, queued[0].Test.Segments[3].Parameters[1].value);
            Assert.Contains(queued[0].Guid, UI(() => Host.ShowExperiment().Accessor.procedureGUIDs));

            // Marking the procedures queued before this test as Done means only this test's three
            // procedures are run.
            UI(() => { foreach (var p in Instrument.Queue.Take(before)) p.RunState = "Done"; });
            UI(() => Field<Button>(form, "runButton").PerformClick());
            WaitFor(() => Instrument.Queue.All(p => p.RunState == "Done") && Instrument.IsIdle, 30000);
            // At least three data files are expected, one for each run, in the chosen folder.
            Assert.True(Directory.GetFiles(folder, "*.tri").Length >= 3);

            UI(() => Field<Button>(form, "scheduleButton").PerformClick());
            Assert.Equal(3, ScheduleForm.LastScheduled.Count);

            // Once the connection has closed, queue and schedule send nothing and fail nowhere.
            before = UI(() => Instrument.Queue.Count);
            // The finally block puts the instrument back online even if a click throws, because
            // the rest of the collection needs it online.
            UI(() => Instrument.Startup.InstOffline = true);
            try
            {
                UI(() => { Field<Button>(form, "queueButton").PerformClick(); Field<Button>(form, "scheduleButton").PerformClick(); });
            }
            finally
            {
                UI(() => Instrument.Startup.InstOffline = false);
            }
            // The queue count is unchanged, and LastScheduled still holds the three procedures
            // from the earlier schedule.
            Assert.Equal((before, 3), UI(() => (Instrument.Queue.Count, ScheduleForm.LastScheduled.Count)));
        }

        [Fact]
        public void ReopeningAsksToUseTheLastSetUp()
        {
            var form = OpenSetUp(DialogResult.No);
            int before = UI(() => Instrument.Queue.Count);
            UI(() =>
            {
                // Two adds give three rows, and pan type 1 is queued on every one of them.
                Control<Button>(form, "C_AddExperiment").PerformClick();
                Control<Button>(form, "C_AddExperiment").PerformClick();
                PickPan(form, 1);
                Field<Button>(form, "queueButton").PerformClick();
            });
            Assert.Equal(Enumerable.Repeat(1, 3), UI(() => Instrument.Queue.Skip(before).Select(p => p.SampleInfo.PanType.selections.Single()).ToList()));
            // Answering Yes on reopen restores the three rows and the pan type selection.
            var restored = OpenSetUp(DialogResult.Yes);
            Assert.Equal((3, 1), UI(() => (Control<DataGridView>(restored, "C_DataGrid").RowCount, Field<ComboBox>(restored, "SampleInfo_PanType").SelectedIndex)));
            TAMessageBox.Answer = DialogResult.Yes;
            before = UI(() => Instrument.Queue.Count);
            UI(() =>
            {
                foreach (var (name, text) in new[] { ("SampleInfo_Operator", "Ann"), ("SampleInfo_Project", "P7") })
                {
                    var box = Field<TextBox>(restored, name);
                    // Each box must be a visible child of pnlSampleInfo, so the user could reach
                    // it. Focusing a box before typing lets the next focus move commit the text.
                    Assert.True(Field<Panel>(restored, "pnlSampleInfo").Contains(box) && box.Visible);
                    box.Focus();
                    box.Text = text;
                }
                // PickPan moves focus to the queue button, which also makes the last text box lose
                // focus.
                PickPan(restored, 2);
                Field<Button>(restored, "queueButton").PerformClick();
            });
            Assert.Equal(Enumerable.Repeat(("Ann", "P7", 2), 3), UI(() => Instrument.Queue.Skip(before).Select(p => (p.SampleInfo.Operator.value, p.SampleInfo.Project.value, p.SampleInfo.PanType.selections.Single())).ToList()));
            UI(() =>
            {
                // After queueing, the experiment view is visible with the last queued procedure
                // selected, and its sample pane shows that procedure.
                var view = Field<NGExperimentForm>(Host, "experiment");
                Assert.Equal((true, Instrument.Queue.Count - 1, Instrument.Queue.Last().Guid),
                    (view.Visible, Field<ListBox>(view, "procedures").SelectedIndex, ((SampleInfoForm)view.SamplePane).procedureGuid));
            });
            // Answering No ignores the saved set-up and opens with the single default row.
            var shipped = OpenSetUp(DialogResult.No);
            Assert.Equal(1, UI(() => Control<DataGridView>(shipped, "C_DataGrid").RowCount));
        }
    }
}
