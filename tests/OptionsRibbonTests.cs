/*
 * Exercises the host's options dialog and ribbon against a running instrument. Options buttons and
 * ribbon widgets open the dialog at a given page, page edits reach the instrument or the standards
 * file through SaveAll or Close, and ribbon commands drive furnace and run control. The modal
 * dialog is opened by posting the click with BeginInvoke and polling Application.OpenForms, so the
 * test thread is not held while the dialog's modal loop runs. The tests share one host, so most of
 * them put back the instrument state, user level, guardian or files they changed, usually in a
 * finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalInstruments.NGTGA.Options;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.XmlRpc.BaseInterface;
using Divelements.SandRibbon;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    /// <summary>
    /// Being in the "host" collection makes xUnit run these tests one at a time with the other host
    /// test classes, so whatever a test leaves on the shared host is what the next test sees.
    /// </summary>
    [Collection("host")]
    public class OptionsRibbonTests
    {
        private static object PanelAt(Control panel, string field) { return Field<object>(panel, field); }

        /// <summary>Clicks a button that opens the modal options dialog; returns the dialog once it shows.</summary>
        private static OptionsDialog OpenOptionsWith(object button)
        {
            // BeginInvoke only queues the click and returns, so this thread can go on to poll
            // while the dialog's modal loop runs on the UI thread.
            Host.BeginInvoke(new Action(() =>
            {
                // Tool strip buttons and ribbon widgets are activated through different calls; any
                // object that is not a ToolStripItem is cast to WidgetBase, and anything else
                // fails that cast.
                if (button is ToolStripItem item) item.PerformClick();
                else ((WidgetBase)button).PerformActivate();
            }));
            // Polls until an OptionsDialog is open; if more than one is open, First takes the
            // first in Application.OpenForms.
            WaitFor(() => Application.OpenForms.OfType<OptionsDialog>().Any());
            return UI(() => Application.OpenForms.OfType<OptionsDialog>().First());
        }

        /// <summary>
        /// A page is identified by its combo list string, which the tests compare with resource
        /// strings.
        /// </summary>
        private static string Page(OptionsDialog dialog) { return UI(() => dialog.Current.ComboListString); }

        private static T PageForm<T>(OptionsDialog dialog, int index) where T : Form
        {
            return UI(() =>
            {
                // ShowPage has to come first because Current follows the shown page.
                dialog.ShowPage(index);
                // The cast assumes the page's option form is a ThermalOptionBasePanel whose
                // derived panel is of type T; any other page fails with InvalidCastException.
                return (T)((ThermalOptionBasePanel)dialog.Current.OptionForm).DerivedOptionPanel;
            });
        }

        [Fact]
        public void OptionsButtonsOpenTheDialogAtTheirPage()
        {
            // Opens the dialog with the given button, checks that it lists four pages, and returns
            // the page it opened at; the finally block closes it even when the assertion fails.
            string PageOpenedBy(object button)
            {
                var dialog = OpenOptionsWith(button);
                try
                {
                    Assert.Equal(4, UI(() => Field<ListBox>(dialog, "pages").Items.Count));
                    return Page(dialog);
                }
                finally
                {
                    UI(() => dialog.Close());
                }
            }
            // ControlPanels[1] is the autosampler panel and [0] the TGA panel, so each panel's own
            // options button opens its own page, while the ribbon's Tools Options widget opens the
            // Information page.
            Assert.Equal(Resources.TGAOptionAutoSampler, PageOpenedBy(Field<ToolStripButton>(Host.ControlPanels[1], "toolStripButtonOptions")));
            Assert.Equal(Resources.TGAOptionTGA, PageOpenedBy(Field<ToolStripButton>(Host.ControlPanels[0], "toolStripButtonOptions")));
            Assert.Equal(Resources.TGAOptionInformation, PageOpenedBy(RibbonWidget("ToolsOptions")));
        }

        [Fact]
        public void TgaPageSavesAPreferenceOnlyWhileTheInstrumentIsIdle()
        {
            // Unlike OpenOptionsWith, ShowOptions hands back the dialog it shows, so no polling is
            // needed here.
            var dialog = UI(() => Host.ShowOptions(OptionGlobal.PanelNameStatic, false));
            try
            {
            // Page index 1 is the TGA page.
            var page = PageForm<OptionGlobal>(dialog, 1);
            var interval = Field<TextBox>(page, "txtSamplingInterval");
            // The expected starting interval of "1" is whatever the shared instrument holds when
            // the test starts; "2.5" must then reach the SampleRate preference as 2.5.
            Assert.Equal("1", UI(() => interval.Text));
            UI(() => interval.Text = "2.5");
            Assert.True(UI(() => dialog.SaveAll()));
            Assert.Equal(2.5, UI(() => Instrument.Value<TADoubleSet>("Instrument.Preferences.SampleRate").value));
            // A value refused once is refused again on the next try: the page is not left with it unsaved.
            UI(() => interval.Text = "x");
            Assert.False(UI(() => dialog.SaveAll()));
            Assert.False(UI(() => dialog.SaveAll()));

            // In the Tare state the instrument is not idle, so the save of "3" must not reach the
            // preference, which stays 2.5, and the last recorded message box must carry the
            // not-idle reason.
            UI(() => Instrument.Status.InstrumentState.Update("Tare"));
            UI(() => interval.Text = "3");
            UI(() => dialog.SaveAll());
            UI(() => Instrument.Status.InstrumentState.Update("Idle"));
            Assert.Contains(Resources.CannotSaveChangeToInstrumentWhileNotIdle, TAMessageBox.Shown.Last());
            Assert.Equal(2.5, UI(() => Instrument.Value<TADoubleSet>("Instrument.Preferences.SampleRate").value));
            }
            finally
            {
                // Putting the state back to Idle keeps later tests in the collection from starting
                // in Tare.
                UI(() => { Instrument.Status.InstrumentState.Update("Idle"); dialog.Close(); });
            }
        }

        [Fact]
        public void StandardsPageKeepsAChangedUserTemperatureInTheStandardsFile()
        {
            // The cast to TGAInstrument gives access to the Standards object and the path of its
            // file.
            var tga = (TGAInstrument)Host.Instrument;
            var dialog = UI(() => Host.ShowOptions(null, false));
            UI(() =>
            {
                // Page index 3 is the standards grid; column 0 holds the standard's name and
                // column 2 its user temperature as text.
                dialog.ShowPage(3);
                var grid = (DataGridView)dialog.Current.OptionForm.Controls[0];
                // Single throws if the grid holds no Nickel row or holds more than one.
                var nickel = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Nickel");
                Assert.Equal("358.2", nickel.Cells[2].Value);
                nickel.Cells[2].Value = "360.5";
                // Only Close is called, with no SaveAll, so the check below shows that closing the
                // dialog writes the changed cell to the standards file.
                dialog.Close();
            });
            // A new TGASampleStandards reads the file from disk, so the assertion sees what was
            // written rather than the instrument's copy in memory.
            var reloaded = new TGASampleStandards(tga.Standards.StandardsFilePath);
            Assert.Equal(360.5f, reloaded.GetUserTemparature("Trios.TGA.Standard.Nickel"));
            // The old 358.2 is written back and saved so the shared standards file keeps the value
            // the first assertion expects.
            tga.Standards.SetUserTemperature("Trios.TGA.Standard.Nickel", 358.2f);
            tga.Standards.SaveSampleStandards(tga.Standards.StandardsFilePath);
        }

        [Fact]
        public void AutoSamplerPageSavesItsSetting()
        {
            var dialog = UI(() => Host.ShowOptions(OptionAutoSampler.panelName, false));
            // Page index 2 is the autosampler page.
            var page = PageForm<OptionAutoSampler>(dialog, 2);
            try
            {
                UI(() => Field<CheckBox>(page, "chkCalMode").Checked = true);
                Assert.True(UI(() => dialog.SaveAll()));
                // A checked calibration-mode box is sent as the integer 1.
                Assert.Equal(1, UI(() => Instrument.Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode").value));
            }
            finally
            {
                UI(() => { Field<CheckBox>(page, "chkCalMode").Checked = false; dialog.SaveAll(); dialog.Close(); });
            }
            Assert.Equal(0, UI(() => Instrument.Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode").value));
        }

        /// <summary>The ribbon widget in the host's ribbon whose Tag starts so.</summary>
        private static WidgetBase RibbonWidget(string tag, Type type = null)
        {
            // Walks a widget and everything under it depth first, parent before children; children
            // are read from an Items property found by reflection, because widget types expose
            // their items differently, plus a Button's popup widget.
            System.Collections.Generic.IEnumerable<WidgetBase> All(WidgetBase w)
            {
                // GetProperty gives null for widgets without Items, and the null-conditional then
                // leaves an empty child list.
                var items = w.GetType().GetProperty("Items")?.GetValue(w) as System.Collections.IEnumerable;
                var popup = (w as Divelements.SandRibbon.Button)?.PopupWidget;
                var children = (items?.Cast<WidgetBase>() ?? Enumerable.Empty<WidgetBase>()).Concat(popup == null ? Enumerable.Empty<WidgetBase>() : new WidgetBase[] { popup });
                return new[] { w }.Concat(children.SelectMany(All));
            }
            // Takes the first widget, in tab and chunk order, whose Tag starts with the given text
            // and, when a type is given, is of that type; First throws if none matches.
            return UI(() => Host.Ribbon.Controls.OfType<RibbonTab>().SelectMany(t => t.Chunks.Cast<WidgetBase>()).SelectMany(All)
                .First(w => w.Tag is string t && t.StartsWith(tag) && (type == null || type.IsInstanceOfType(w))));
        }

        [Fact]
        public void RibbonButtonsReachTheInstrument()
        {
            // The furnace state is read before the click so the wait can detect that it flipped,
            // and idle is awaited so the next test starts from a quiet instrument.
            bool open = UI(() => Instrument.Status.FurnaceOpen.value);
            Click(RibbonWidget("FurnaceAction"));
            WaitFor(() => Instrument.Status.FurnaceOpen.value != open && Instrument.IsIdle);
        }

        [Fact]
        public void HomeTabStopCommandsEndRunsAsTheirNamesSay()
        {
            System.Collections.Generic.IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
            var home = UI(() => Host.Ribbon.Controls.OfType<RibbonTab>().Single(t => (t.Tag as string) == "HomeTab"));
            // The Stop command is found as the WinForms Button whose Tag holds the ribbon widget
            // tagged "ControlStop", so the click goes to the rendered control rather than the
            // widget.
            var stop = UI(() => All(home).OfType<System.Windows.Forms.Button>().Single(b => ((b.Tag as WidgetBase)?.Tag as string) == "ControlStop"));
            int files = UI(() => Instrument.DataFiles.Count);
            var runs = UI(() =>
            {
                // Existing queue entries are marked Done so the run that starts next is the first
                // of the three added here.
                foreach (var done in Instrument.Queue) done.RunState = "Done";
                var queued = new[] { Instrument.AddProcedure(), Instrument.AddProcedure(), Instrument.AddProcedure() };
                Instrument.StartRun();
                return queued;
            });
            WaitFor(() => runs[0].RunState == "Running");
            // StopAndContinueNext ends run 0 and starts run 1.
            Click(RibbonWidget("StopAndContinueNext"));
            WaitFor(() => runs[1].RunState == "Running");
            // StopAfterRun lets run 1 finish and leaves run 2 unstarted, which is why the expected
            // states are Stopped, Done and an empty string.
            Click(RibbonWidget("StopAfterRun"));
            WaitFor(() => Instrument.IsIdle);
            Assert.Equal(new[] { "Stopped", "Done", "" }, UI(() => runs.Select(r => r.RunState).ToArray()));
            UI(() => Instrument.StartRun());
            WaitFor(() => runs[2].RunState == "Running");
            Click(stop);
            // The assertion follows the click with no WaitFor, so the stopped state and idle have
            // to be in place once Click returns.
            Assert.True(UI(() => runs[2].RunState == "Stopped" && Instrument.IsIdle));
            // Opens each data file written since the count was taken and reads its first zone's
            // point count; the run left to finish, run 1, must have more points than the two
            // stopped ones.
            var points = UI(() => Instrument.DataFiles.Skip(files).Select(f => Host.OpenResultsFile(f).Results.Zones.First().Matrix.PointCount).ToArray());
            Assert.Equal(3, points.Length);
            Assert.True(points[0] < points[1] && points[2] < points[1]);
            // A stop leaves the sample in: the user unloads it.
            Click(Field<ToolStripButton>(Host.ControlPanels[1], "buttonUnloadSample"));
            // Pan number 0 means no sample pan is loaded.
            WaitFor(() => Instrument.Status.SamplePanNumber.value == 0 && Instrument.IsIdle);
        }

        [Fact]
        public void RibbonShowsDmcToServiceUsersWithTheToolAndCalibrateToUsersWhoMayCalibrate()
        {
            // The instrument makes the ribbon the host shows, with the chunks the user's settings allow; the chunk holds the button tagged so.
            bool Visible(string button, UserLevel level, bool tool, Guardian guardian) => UI(() =>
            {
                // Sets the user level, the guardian and whether a TADmc.exe file exists in the
                // working directory, then builds a new ribbon from the instrument and disposes it
                // after reading the visibility of the chunk that holds the button.
                Host.UserLevel = level;
                Host.Guardian = guardian;
                if (tool) File.WriteAllText("TADmc.exe", "");
                else File.Delete("TADmc.exe");
                using (var ribbon = ((IThermalInstrument)Host.Instrument).CreateRibbon())
                    return ribbon.Controls.OfType<RibbonTab>().SelectMany(t => t.Chunks.OfType<RibbonChunk>()).First(c => c.Items.Any(w => (w.Tag as string) == button)).Visible;
            });
            try
            {
                // DMC shows only with Service level and the tool file present; Calibrate shows
                // when there is no guardian or when the guardian built with true allows it, and is
                // hidden when the guardian is built with false.
                Assert.True(Visible("ShowDMC", UserLevel.Service, true, null));
                Assert.False(Visible("ShowDMC", UserLevel.Advanced, true, null));
                Assert.False(Visible("ShowDMC", UserLevel.Service, false, null));
                Assert.True(Visible("Calibrate", UserLevel.Standard, false, null));
                Assert.False(Visible("Calibrate", UserLevel.Standard, false, HostApp.GuardianWith(false)));
                Assert.True(Visible("Calibrate", UserLevel.Standard, false, HostApp.GuardianWith(true)));
            }
            finally
            {
                // Removes the tool file and resets the user level and guardian so later ribbons
                // are built with the defaults.
                File.Delete("TADmc.exe");
                UI(() => { Host.UserLevel = UserLevel.Standard; Host.Guardian = null; });
            }
        }
    }
}
