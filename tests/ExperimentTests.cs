/*
 * Exercises the experiment view and its sample pane against the shared test host. Procedures are
 * added through the view and selected by their index in the instrument queue. Pane boxes are
 * edited by setting their text and raising validation through reflection, as leaving a box would.
 * The tests check that edits reach the selected procedure's SampleInfo and TestInfo, that the
 * file-name template resolves, and that the run label tracks queue position. A full run must write
 * data files whose sample and procedure tokens and XML export carry the values that were set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CalroVex.Host;
using CalroVex.Misc.CustomControls;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGInstInterface;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.ThermalInstruments.NGTGA.ControlPanels;
using CalroVex.ThermalResources.Properties;
using CalroVex.XmlRpc;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    [Collection("host")]
    public class ExperimentTests
    {
        /// <summary>
        /// Each read calls ShowExperiment on the UI thread, so the view is shown before it is used,
        /// and Pane follows whichever sample pane the view holds at that moment.
        /// </summary>
        private static NGExperimentForm Experiment { get { return UI(() => Host.ShowExperiment()); } }
        private static Form Pane { get { return Experiment.SamplePane; } }
        private static T Control<T>(string name) { return Field<T>(Pane, name); }

        /// <summary>Adds a procedure in the experiment view and selects it; returns the instrument's procedure.</summary>
        private static Procedure Add(bool curiePoint = false)
        {
            // The procedure the view added is taken as the last one in the instrument queue.
            return UI(() =>
            {
                Experiment.Add(curiePoint);
                return Instrument.Queue.Last();
            });
        }

        /// <summary>
        /// Selection goes by the procedure's position in the instrument queue.
        /// </summary>
        private static void Select(Procedure procedure) { UI(() => Experiment.Select(Instrument.Queue.IndexOf(procedure))); }

        /// <summary>Types into a box and leaves it, as the user does.</summary>
        private static void Enter(Control box, string text)
        {
            UI(() =>
            {
                box.Text = text;
                // Setting Text alone does not raise Validated, and OnValidated is protected, so it
                // is invoked through reflection to commit the typed value.
                typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
            });
        }

        [Fact]
        public void SamplePaneShowsAndSavesTheSelectedProcedure()
        {
            var first = Add();
            var second = Add();
            Select(first);
            // The pane shows the selected procedure's own pan number. Operator and pan edits stay
            // with that procedure across switching to the second and back.
            Assert.Equal(first.SampleInfo.SamplePanNumber.value.ToString(), UI(() => Control<TextBox>("textBoxSamplePanNo").Text));
            Enter(Control<TextBox>("txOperator"), "Ann");
            Enter(Control<TextBox>("textBoxSamplePanNo"), "7");
            Select(second);
            Assert.Equal("", UI(() => Control<TextBox>("txOperator").Text));
            Select(first);
            Assert.Equal("Ann", UI(() => Control<TextBox>("txOperator").Text));
            Assert.Equal("Ann", first.SampleInfo.Operator.value);
            Assert.Equal(7, first.SampleInfo.SamplePanNumber.value);
            Assert.Equal("Platinum", UI(() => Control<ComboBox>("cbPanType").Text));

            var pan = Control<TextBox>("textBoxSamplePanNo");
            // The text "x" is not a number, so the pan number keeps 7 and the data link reports an
            // error on the box.
            Enter(pan, "x");
            Assert.Equal(7, first.SampleInfo.SamplePanNumber.value);
            Assert.NotEqual("", UI(() => Control<TARpcDataLink>("SampleInfoRpcDataLink").GetError(pan)));

            // A pane that loads while no method form is open (the experiment view goes by another name) takes up the selected procedure.
            UI(() =>
            {
                // Renaming the view makes it stop counting as a method form. The pane created in
                // this throwaway window must still take up the selected first procedure, and the
                // finally block restores the name.
                Experiment.Name = "Experiment";
                try
                {
                    using (var window = new Form())
                    {
                        var panel = new Panel();
                        window.Controls.Add(panel);
                        var other = (SampleInfoForm)((IThermalInstrument)Host.Instrument).CreateSamplePane(panel, window);
                        other.Show();
                        window.Show();
                        Assert.Equal(first.Guid, other.procedureGuid);
                    }
                }
                finally
                {
                    Experiment.Name = "TAMethodForm";
                }
            });
        }

        [Fact]
        public void CuriePointSampleIsNamedFromTheStandards()
        {
            var procedure = Add(true);
            var standards = Control<ComboBox>("cmbStandard");
            // A Curie-point procedure shows the standards combo, and picking Alumel names the
            // sample after that standard.
            Assert.True(UI(() => standards.Visible));
            UI(() =>
            {
                standards.SelectedIndex = standards.FindStringExact("Alumel");
                ((SampleInfoForm)Pane).cmbStandard_SelectionChangeCommitted(standards, EventArgs.Empty);
            });
            Assert.Equal("Trios.TGA.Standard.Alumel", procedure.SampleInfo.Name.value);

            // The last item opens a modal OptionsDialog. It is posted with BeginInvoke so the test
            // thread is not blocked, then waited for, checked, closed, and the sample name must be
            // left unchanged.
            Host.BeginInvoke(new Action(() =>
            {
                standards.SelectedIndex = standards.Items.Count - 1;
                ((SampleInfoForm)Pane).cmbStandard_SelectionChangeCommitted(standards, EventArgs.Empty);
            }));
            WaitFor(() => Application.OpenForms.OfType<OptionsDialog>().Any());
            var dialog = UI(() => Application.OpenForms.OfType<OptionsDialog>().First());
            Assert.Equal(Resources.TGAOptionStandards, UI(() => dialog.Current.ComboListString));
            UI(() => dialog.Close());
            Assert.Equal("Trios.TGA.Standard.Alumel", procedure.SampleInfo.Name.value);
        }

        [Fact]
        public void DataFolderAndFileNameTemplateAreStoredAsPathAndTemplate()
        {
            var procedure = Add();
            string folder = PathOf("runs");
            UI(() =>
            {
                Control<RichTextBox>("textBoxDefaultPath").Text = folder;
                Control<RichTextBox>("textBoxDefaultTemplate").Text = "<SAMPLENAME>_<PANNUMBER>_<INSTRUMENTNAME>_<INSTRUMENTSERIALNUMBER>_<INSTRUMENTTYPE>_<RUNNUMBER>";
            });
            // The path is stored lower-cased as the folder plus a backslash, then a semicolon,
            // then the lower-cased template.
            Assert.Equal(folder.ToLower() + "\\;<samplename>_<pannumber>_<instrumentname>_<instrumentserialnumber>_<instrumenttype>_<runnumber>", procedure.SampleInfo.FilePath.value);
            // Tokens resolve to the sample name "Sample", the pan number, the host's instrument
            // name and serial number, the type NGTGA, and the run number, which is the queue
            // position plus one.
            string expected = string.Format("{0}\\Sample_{1}_{2}_{3}_NGTGA_{4}.tri", folder, procedure.SampleInfo.SamplePanNumber.value,
                HostSettings.InstrumentName, HostSettings.InstrumentSerialNumber, UI(() => Instrument.Queue.IndexOf(procedure)) + 1);
            Assert.Equal(expected, UI(() => ((SampleInfoForm)Pane).ResolvedFileName));
            Assert.EndsWith(expected, UI(() => Control<ControlExpander>("controlExpander").ExpanderText));
        }

        [Fact]
        public void RunLabelShowsTheSelectedProcedurePlaceInTheQueue()
        {
            var first = Add();
            var second = Add();
            string RunIn(Procedure p) => string.Format(Resources.StringFormat_Run__0__in_the__1_, UI(() => Instrument.Queue.IndexOf(p)) + 1, Resources.StringRunningQueue);
            // The newly added second procedure is selected first, so the label shows its place;
            // selecting the first procedure moves the label.
            Assert.Equal(RunIn(second), UI(() => Experiment.lblNamespace.Text));
            Select(first);
            Assert.Equal(RunIn(first), UI(() => Experiment.lblNamespace.Text));
        }

        [Fact]
        public void PreAndPostTestOptionsReachTheProcedure()
        {
            var procedure = Add();
            var form = PostAdvancedForm.PostAdvanced;
            // Checking wait-for-stability and air cool, and entering an unload temperature of 80,
            // sets those options on the procedure and also turns EnableUnloadTemp on.
            UI(() => Field<CheckBox>(form, "chkWaitStable").PerformClick2());
            UI(() => Field<CheckBox>(form, "chkEnableAirCool").PerformClick2());
            UI(() => Field<TextBox>(form, "txtUnloadTemperature").Text = "80");
            Assert.True(procedure.TestInfo.PreTestParams.WaitForStability.value);
            Assert.True(procedure.TestInfo.PostTestParams.EnableAirCool.value);
            Assert.Equal(80, procedure.TestInfo.PostTestParams.UnloadTemperatureMax.value);
            Assert.True(procedure.TestInfo.PostTestParams.EnableUnloadTemp.value);
        }

        [Fact]
        public void RunWritesEachDataFileWithItsSampleAndProcedureAndLocksThePane()
        {
            WaitFor(() => Instrument.IsIdle);
            // The TGA panel purges with Gas 2 (Air), unblended.
            var panel = (TGAGeneralForm)Host.ControlPanels[0];
            UI(() =>
            {
                // Gas selector index 1 with 100 percent blend A; the export later reports Air as
                // the atmosphere.
                Field<ComboBox>(panel, "comboBoxGasSelector").SelectedIndex = 1;
                Field<TextBox>(panel, "blendAPercentTextBox").Text = "100";
                Field<Button>(panel, "blendAPercentSetButton").PerformClick();
            });
            // Marking every procedure already in the queue as Done makes the run cover only the
            // two added below.
            UI(() => { foreach (var done in Instrument.Queue) done.RunState = "Done"; });
            var procedures = new[] { Add(), Add() };
            UI(() =>
            {
                procedures[0].SampleInfo.Operator.value = "Bo";
                foreach (var p in procedures)
                    p.SampleInfo.FilePath.value = PathOf("run").ToLower() + ";<samplename>_<pannumber>";
            });
            Select(procedures[0]);
            // The operator box is editable before the run. Once the procedure is Running and
            // reselected, it is locked.
            Assert.True(UI(() => Control<TextBox>("txOperator").Enabled));
            Assert.True(UI(() => Experiment.Run()));
            WaitFor(() => procedures[0].RunState == "Running");
            Select(procedures[0]);
            Assert.False(UI(() => Control<TextBox>("txOperator").Enabled));
            WaitFor(() => procedures.All(p => p.RunState == "Done") && Instrument.IsIdle);

            // Each run weighs the sample of its own pan.
            var docs = procedures.Select(p => UI(() => Host.OpenResultsFile(PathOf("run") + "/sample_" + p.SampleInfo.SamplePanNumber.value + ".tri"))).ToArray();
            // SampleMasses is read at pan number minus one, so pan 1 maps to element 0. The two
            // pans must differ so each file can be matched to its own weight.
            var sizes = procedures.Select(p => Instrument.SampleMasses[p.SampleInfo.SamplePanNumber.value - 1] / 1e6 * 1e6).ToArray();
            Assert.NotEqual(sizes[0], sizes[1]);
            var doc = docs[0];
            var zone = Assert.Single(doc.Results.Zones);
            Assert.True(zone.Matrix.PointCount > 50);
            var tokens = Host.Instrument.CreateExperimentTokens(doc.Results);
            var sample = ((IExperimentSampleParameters)tokens).SampleParameters;
            // The first five sample tokens are the name, pan number, mass in mg written with the
            // invariant culture, pan type and operator.
            Assert.Equal(new[] { "Sample", procedures[0].SampleInfo.SamplePanNumber.value.ToString(), sizes[0].ToString(CultureInfo.InvariantCulture) + " mg", "Platinum", "Bo" }, sample.Take(5).Select(p => p.Value));
            Assert.Equal(sizes[1].ToString(CultureInfo.InvariantCulture) + " mg", ((IExperimentSampleParameters)Host.Instrument.CreateExperimentTokens(docs[1].Results)).SampleParameters[2].Value);
            var procedure = ((IExperimentProcedureParameters)tokens).ProcedureParameters;
            Assert.Equal("TGA.InstrumentMode.Standard", procedure[0].Value);
            Assert.Equal("Ramp 20 °C/min 600 °C", procedure.Last().Value);

            string xml = PathOf("run.xml");
            // The export's TGA element carries the first run's sample weight in XmlConvert form,
            // the Air atmosphere and the Platinum pan.
            Assert.True(UI(() => Host.ExportXml(doc, xml)));
            var tga = XDocument.Load(xml).Root.Element("Equipment").Element("TGA");
            Assert.Equal(System.Xml.XmlConvert.ToString(sizes[0]), tga.Element("SampleWeight").Value);
            Assert.Equal("Air", tga.Element("Atmosphere").Value);
            Assert.Equal("Platinum", tga.Element("PanType").Value);
        }
    }

    static class ClickExtensions
    {
        /// <summary>Clicks a check box as the user does: it toggles and raises Click.</summary>
        public static void PerformClick2(this CheckBox box)
        {
            // Control.OnClick is protected, so it is invoked through reflection; this dispatches
            // to the CheckBox override, which toggles the check when AutoCheck is on and raises
            // Click.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }
    }
}
