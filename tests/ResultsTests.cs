/*
 * Opens, saves and exports results files through the shared host and checks the zones, data
 * columns and scalars that come out. The constants are small sample files in four formats: two
 * versions of a punch force text file, a mass spec ASCII export and a JCAMP-style FTIR file. Write
 * puts each on disk and OpenResultsFile returns a document whose Results is the matching results
 * type. OpenUnder repeats a read with the UI thread's culture switched, to check the parsers
 * against comma decimals, day-first dates and a non-Gregorian calendar. The round-trip tests save
 * as .tga and reopen; the failure tests check for null results and log text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.Host;
using CalroVex.Instruments;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalInstruments.NGTGA;
using CalroVex.Utils;
using Xunit;

namespace Tests
{
    [Collection("host")]
    public class ResultsTests
    {
        /// <summary>
        /// Two datasets separated by blank lines, each with a point count, pan number, detected and
        /// punched flags and then time and force rows.
        /// </summary>
        private const string PunchV1 = "Number of data points 3\nPan Number 5\nPan Detected True\nPan Punched True\nTime\\tForce\n0.0\\t0.00\n0.1\\t1.25\n0.2\\t2.50\n\n\n" +
            "Number of data points 2\nPan Number 6\nPan Detected True\nPan Punched False\nTime\\tForce\n0.0\\t0.10\n0.1\\t0.20\n";
        /// <summary>
        /// Version two adds a header with the instrument name, serial numbers and dataset count,
        /// gives each dataset a Date Time line, and puts units in the column header.
        /// </summary>
        private const string PunchV2 = "Instrument Name: TGA 5500\nInstrument SerialNumber: 5500-0123\nAutoSampler SerialNumber: AS-77\nNumber of Datasets: 2\n" +
            "Number of data points 2\nPan Number 1\nDate Time: 01/15/2020 10:30:00\nPan Detected True\nPan Punched False\nTime (s)\\tForce (lbs)\n0.0\\t0.5\n0.1\\t0.7\n\n\n\n" +
            "Number of data points 2\nPan Number 2\nDate Time: 01/15/2020 10:35:00\nPan Detected True\nPan Punched True\nTime (s)\\tForce (lbs)\n0.0\\t0.4\n0.1\\t0.9\n";
        /// <summary>
        /// A header date and time, a datablock that lists masses 18 and 44, then a cycle table with
        /// one current column for each mass.
        /// </summary>
        private const string MassSpec = "ASCII SAMPLE CYCLES\nDATE : 01/15/2020 TIME : 10:30:00\nCONVERTED CYCLES : 2\nDatablock 1\n'0/1\\t18.00\n'0/2\\t44.00\n" +
            "Cycle\\tDate\\tTime\\tRelTime[s]\\tIon 18\\tIon 44\n1\\t01/15/2020\\t10:30:00\\t0\\t1.0E-10\\t2.0E-11\n2\\t01/15/2020\\t10:30:05\\t5\\t1.1E-10\\t2.1E-11\n";
        private const string Ftir = "##TITLE=Sample FTIR\n##LONGDATE=2020/01/15\n##TIME=10:30:00\n##NPOINTS=4\n##DELTAX=2\n##XFACTOR=0.5\n##YFACTOR=0.001\n##XYDATA=(X++(Y..Y))\n0 100 200\n4 300 400\n##END=\n";

        private static HostApp Host { get { return TestHost.Host; } }

        /// <summary>
        /// Reads one variable at every point of the zone's matrix, in point order.
        /// </summary>
        private static double[] Column(ResultsZone zone, Guid variable)
        {
            return Enumerable.Range(0, zone.Matrix.PointCount).Select(p => zone.Matrix.GetValue(variable, p)).ToArray();
        }

        /// <summary>Opens a file while the UI thread has another culture than the tests' en-US.</summary>
        private static ResultsFile OpenUnder(string culture, string name, string content)
        {
            return TestHost.UI(() =>
            {
                // The culture is restored in finally so later work on the UI thread keeps its
                // usual culture; the null-conditional yields null when no file was opened.
                var pinned = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                try { return Host.OpenResultsFile(TestHost.Write(name, content))?.Results; }
                finally { Thread.CurrentThread.CurrentCulture = pinned; }
            });
        }

        [Fact]
        public void FactoryCreatesTheTgaInstrumentOnlyForTheTgaType()
        {
            // The settings read with Access("tga") give no instrument from this factory.
            Assert.Null(new InstrumentFactory().CreateInstrument(HostSettings.Access("tga")));
        }

        [Fact]
        public void PunchForceFilesOfBothVersionsGiveAZonePerPan()
        {
            var v1 = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("punch1.lbs", PunchV1))).Results;
            Assert.IsType<ResultsFileTGAPunchForce>(v1);
            // Each dataset becomes a zone named after its pan line.
            Assert.Equal(new[] { "Pan Number 5", "Pan Number 6" }, v1.Zones.Select(z => z.Name));
            Assert.Equal(new[] { 0, 1.25, 2.5 }, Column(v1.Zones[0], ThermalVariableConstants.Signal_TGA_PunchForcelbs));
            Assert.Equal(new[] { 0, 0.1, 0.2 }, Column(v1.Zones[0], VariableConstants.TimeSeconds));
            // "Pan Punched False" is stored as the boolean false.
            Assert.Equal(false, v1.Zones[1].ScalarPool[ThermalScalarIds.PanPunched].Value);

            var v2 = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("punch2.lbs", PunchV2))).Results;
            Assert.Equal("5500-0123", v2.ScalarPool[ScalarIds.InstrumentSerialNumber].Value);
            Assert.Equal("AS-77", v2.ScalarPool[ThermalScalarIds.AutoSamplerSerialNumber].Value);
            // The second dataset's Date Time line becomes its zone's run date, read as month
            // first: 01/15 is January 15.
            Assert.Equal(new DateTime(2020, 1, 15, 10, 35, 0), v2.Zones[1].ScalarPool[ScalarIds.RunDateTime].Value);
            Assert.Equal(true, v2.Zones[1].ScalarPool[ThermalScalarIds.PanDetected].Value);
            Assert.Equal(new[] { 0.4, 0.9 }, Column(v2.Zones[1], ThermalVariableConstants.Signal_TGA_PunchForcelbs));

            // Under a comma-decimal culture with day-first dates the file reads the same.
            var de = OpenUnder("de-DE", "punch2-de.lbs", PunchV2);
            Assert.Equal(new DateTime(2020, 1, 15, 10, 35, 0), de.Zones[1].ScalarPool[ScalarIds.RunDateTime].Value);
            Assert.Equal(new[] { 0.4, 0.9 }, Column(de.Zones[1], ThermalVariableConstants.Signal_TGA_PunchForcelbs));
        }

        [Fact]
        public void MassSpecExportGivesAZonePerMassChannel()
        {
            var file = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("ms.asc", MassSpec))).Results;
            // Zone names come from the datablock masses: 18.00 gives "18 amu" and 44.00 gives "44
            // amu".
            Assert.Equal(new[] { "18 amu", "44 amu" }, file.Zones.Select(z => z.Name));
            Assert.Equal(new[] { 2.0e-11, 2.1e-11 }, Column(file.Zones[1], ThermalVariableConstants.MassSpecCurrent));
            // The RelTime column becomes experiment time, so 0 and 5 seconds.
            Assert.Equal(new[] { 0.0, 5.0 }, Column(file.Zones[1], VariableConstants.ExperimentTimeSeconds));
            // The file's run date comes from the header DATE and TIME lines.
            Assert.Equal(new DateTime(2020, 1, 15, 10, 30, 0), file.RunDateTime);

            var de = OpenUnder("de-DE", "ms-de.asc", MassSpec);
            Assert.Equal(new[] { 2.0e-11, 2.1e-11 }, Column(de.Zones[1], ThermalVariableConstants.MassSpecCurrent));
            Assert.Equal(new DateTime(2020, 1, 15, 10, 30, 0), de.RunDateTime);
        }

        [Fact]
        public void FtirFileIsScaledByItsFactors()
        {
            var file = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("ftir.jdx", Ftir))).Results;
            var zone = Assert.Single(file.Zones);
            Assert.Equal(new[] { 1.0, 2, 3, 4 }, Column(zone, VariableConstants.ExperimentTimeSeconds));
            // Y values are multiplied by YFACTOR 0.001, so 100, 200, 300 and 400 become 0.1 to
            // 0.4.
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4 }, Column(zone, ThermalVariableConstants.FTIRIntensity));

            // Writing 100 as "100.0" checks that the dot is read as a decimal point under de-DE,
            // where it is a group separator; read that way, 0.1 would come out as 100.
            zone = OpenUnder("de-DE", "ftir-de.jdx", Ftir.Replace(" 100 ", " 100.0 ")).Zones.Single();
            Assert.Equal(new[] { 1.0, 2, 3, 4 }, Column(zone, VariableConstants.ExperimentTimeSeconds));
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4 }, Column(zone, ThermalVariableConstants.FTIRIntensity));
            // A culture with another calendar reads the same run date.
            Assert.Equal(new DateTime(2020, 1, 15, 10, 30, 0), OpenUnder("th-TH", "ftir-th.jdx", Ftir).RunDateTime);
        }

        [Fact]
        public void OtherTextFilesGoToTheTextImportAndCannotBeSavedAsUA()
        {
            // A plain text file with a Time and Weight header goes to the text import, and its
            // second column becomes the weight.
            var doc = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("plain.txt", "Time\\tWeight\n0\\t10.5\n60\\t10.25\n")));
            Assert.Equal(new[] { 10.5, 10.25 }, Column(doc.Results.Zones[0], ThermalVariableConstants.Weight));

            // Saving that document as .tga is refused with a logged notification, and no file is
            // created.
            Assert.False(TestHost.UI(() => Host.SaveResultsFile(doc, TestHost.PathOf("plain.tga"))));
            Assert.Contains("not a thermal results file", MainAppNotify.Log.Last());
            Assert.False(File.Exists(TestHost.PathOf("plain.tga")));
        }

        [Theory]
        [InlineData("punch.lbs", PunchV2)]
        [InlineData("ms2.asc", MassSpec)]
        [InlineData("ftir2.jdx", Ftir)]
        public void SavedTgaFileOpensWithTheSameZonesAndValues(string name, string content)
        {
            // Each sample file is saved as .tga and reopened; the results type, zone names, every
            // variable's column and the instrument name must match.
            var doc = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write(name, content)));
            string saved = TestHost.PathOf(name + ".tga");
            Assert.True(TestHost.UI(() => Host.SaveResultsFile(doc, saved)));

            var again = TestHost.UI(() => Host.OpenResultsFile(saved)).Results;
            Assert.IsType(doc.Results.GetType(), again);
            Assert.Equal(doc.Results.Zones.Select(z => z.Name), again.Zones.Select(z => z.Name));
            // Indexing the original zones by the reopened count is sound because the zone names,
            // and so the counts, were already checked equal.
            for (int i = 0; i < again.Zones.Count; i++)
                foreach (var v in doc.Results.Zones[i].Matrix.Variables)
                    Assert.Equal(Column(doc.Results.Zones[i], v), Column(again.Zones[i], v));
            Assert.Equal(doc.Results.ScalarPool[ScalarIds.InstrumentName].Value, again.ScalarPool[ScalarIds.InstrumentName].Value);
        }

        [Fact]
        public void XmlExportNamesTgaAndCarriesTheThermalSample()
        {
            var doc = TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("export.lbs", PunchV1)));
            string xml = TestHost.PathOf("export.xml");
            // Exporting PunchV1 gives a stylesheet processing instruction, a TGA Type attribute
            // and one Data element for each of its two zones.
            Assert.True(TestHost.UI(() => Host.ExportXml(doc, xml)));
            var exported = XDocument.Load(xml);
            Assert.Contains("TATGAThermal1html.xsl", exported.Nodes().OfType<System.Xml.Linq.XProcessingInstruction>().Single().Data);
            var root = exported.Root;
            Assert.Equal("TGA", root.Attribute("Type").Value);
            Assert.Equal(2, root.Elements("Data").Count());

            // A SampleSize of 12.5e-6 is written to the XML as 12.5, and the token test below
            // shows the same value as "12.5 mg".
            var run = new ResultsFileThermalNG(InstrumentType.TGA) { Sample = new SampleThermal { SampleSize = 12.5e-6, PanType = "Platinum" } };
            run.ScalarPool[ScalarIds.PurgeGas].SetValue("Nitrogen");
            run.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false);
            string file = TestHost.PathOf("run.tga");
            // The file is saved through a ResultsDoc and then reopened before export, so the
            // Equipment TGA element is checked from what was saved: weight, purge gas as
            // Atmosphere, and pan type.
            Assert.True(TestHost.UI(() => Host.SaveResultsFile(new ResultsDoc(run, file), file)));
            Assert.True(TestHost.UI(() => Host.ExportXml(Host.OpenResultsFile(file), xml)));
            var tga = XDocument.Load(xml).Root.Element("Equipment").Element("TGA");
            Assert.Equal("12.5", tga.Element("SampleWeight").Value);
            Assert.Equal("Nitrogen", tga.Element("Atmosphere").Value);
            Assert.Equal("Platinum", tga.Element("PanType").Value);
        }

        [Fact]
        public void TokensListTheSampleAndProcedureOfAThermalFileOnly()
        {
            var run = new ResultsFileThermalNG(InstrumentType.TGA)
            {
                Sample = new SampleThermal { Name = "CaOx", SamplePanNumber = 3, SampleSize = 12.5e-6 },
                OriginalFileName = "run1.tga",
                DatafileInfo = new NGDataFileInfo { MethodName = "Ramp" },
            };
            run.DatafileInfo.MethodSegments.Add(new SegmentInfo { Type = "Ramp", Parameters = "10 °C/min to 600 °C" });
            // Tokens are built straight from the results object, with no file and no call through
            // UI.
            var tokens = Host.Instrument.CreateExperimentTokens(run);
            var sample = ((IExperimentSampleParameters)tokens).SampleParameters;
            Assert.Contains(sample, p => p.Value == "12.5 mg");
            Assert.Contains(sample, p => p.Value == "run1.tga");
            // Index 1 of the sample parameters is the pan number, so this depends on the order in
            // which tokens are listed.
            Assert.Equal("3", sample[1].Value);
            var procedure = ((IExperimentProcedureParameters)tokens).ProcedureParameters;
            // The last procedure parameter is the segment type and its parameters joined with a
            // space.
            Assert.Equal("Ramp 10 °C/min to 600 °C", procedure.Last().Value);

            // A TGA-FTIR results object gives tokens with no sample and an empty procedure list.
            var other = (IExperimentSampleParameters)Host.Instrument.CreateExperimentTokens(new ResultsFileTGAFTIR());
            Assert.False(other.HasSample);
            Assert.Empty(((IExperimentProcedureParameters)other).ProcedureParameters);
        }

        [Fact]
        public void BadPointCountAndUnknownTypeIdGiveNoFile()
        {
            // A point count of "x" cannot be read, so opening gives null and the log records the
            // format error.
            Assert.Null(TestHost.UI(() => Host.OpenResultsFile(TestHost.Write("bad.lbs", PunchV1.Replace("points 3", "points x")))));
            Assert.Contains(Host.Log.Messages, m => m.Contains("Unexpected format in punch force file"));

            // The factory gives null for type id 4242; the out values are not used.
            Assert.Null(new ResultsFileFactory().CreateResultsFile(4242, out bool needs, out InstrumentType type));
            string file = TestHost.PathOf("unknown.tga");
            // Writes a file carrying type id 4242 through UnknownResults, so reopening it has to
            // fail with the unknown type logged.
            new ResultsFileSaverUA(file, new UnknownResults(), null, true).Save();
            Assert.Null(TestHost.UI(() => Host.OpenResultsFile(file)));
            Assert.Contains(Host.Log.Messages, m => m.Contains("Unknown results type 4242"));
        }

        private class UnknownResults : ResultsFileThermal
        {
            /// <summary>
            /// The base constructor gets the id 4242, which the factory does not recognise.
            /// </summary>
            public UnknownResults() : base(4242, InstrumentType.TGA) { }
            public override object Clone() { return new UnknownResults(); }
        }
    }
}
