// Stand-in for the instrument: the data file a simulated run writes, with the procedure's sample and test and a plain temperature and weight signal that follows its segments.
using System;
using System.Linq;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;

namespace CalroVex.XmlRpc
{
    public static class RunData
    {
        /// <summary>Writes the run of a procedure under its file path ("folder;template"), as far as it got (1 = whole); returns the file's name.</summary>
        public static string Write(SimulatedInstrument instrument, Procedure procedure, double reached = 1)
        {
            DateTime start = DateTime.Now;
            var sample = procedure.SampleInfo;
            // The instrument weighs the sample of the procedure's pan.
            sample.SampleSize.value = instrument.SampleMasses.ElementAtOrDefault(sample.SamplePanNumber.value - 1);
            string[] path = (sample.FilePath.value ?? "").Split(';');
            string folder = path[0].Length > 0 ? path[0] : SimulatedInstrument.DataFolder;
            // An empty template is the host's default one; a name already taken gets a number.
            string template = path.Length > 1 && path[1].Length > 0 ? path[1] : "<samplename>";
            string name = FileNamingHelper.ResolveTokensToString(template, procedure, start).Trim();
            string baseName = folder.TrimEnd('\\', '/') + "\\" + (name.Length > 0 ? name : FileNamingHelper.DefaultFileName);
            string fileName = baseName + ".tri";
            for (int n = 1; System.IO.File.Exists(fileName); n++)
                fileName = baseName + "_" + n + ".tri";
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar)));

            string panType = sample.PanType.items.ElementAtOrDefault(sample.PanType.selections.FirstOrDefault());
            var file = new ResultsFileThermalNG(InstrumentType.TGA) { OriginalFileName = fileName, RunDateTime = start };
            file.Sample = new SampleThermal
            {
                Name = sample.Name.value,
                SamplePanNumber = sample.SamplePanNumber.value,
                PanType = iiAccessor.GetInstString(panType),
                Operator = sample.Operator.value,
                Project = sample.Project.value,
                Notes = sample.Comments.value,
                FileName = fileName,
                SampleSize = sample.SampleSize.value / 1e6,
            };
            file.DatafileInfo = new NGDataFileInfo { TestInfo = procedure.TestInfo, MethodName = iiAccessor.GetInstString(procedure.TestInfo.TemplateName.value) };
            foreach (var segment in procedure.Test.Segments)
                file.DatafileInfo.MethodSegments.Add(new SegmentInfo { Type = segment.Name, Parameters = string.Join(" ", segment.Parameters.Select(p => p.ValueText)) });
            var startup = instrument.Startup;
            file.ScalarPool[ScalarIds.InstrumentName].SetValue(startup.InstName ?? "");
            file.ScalarPool[ScalarIds.InstrumentSerialNumber].SetValue(startup.InstSerial ?? "");
            file.ScalarPool[ScalarIds.PurgeGas].SetValue(PurgeGas(instrument, out string gas));
            file.ScalarPool[ScalarIds.RunDateTime].SetValue(start);
            var ramp = procedure.Test.Segments.FirstOrDefault(s => s.Name.StartsWith("Ramp"));
            file.ScalarPool[ScalarIds.HeatingRate].SetValue(ramp == null ? 0 : ramp.Parameters[0].value / 60);
            file.ScalarPool[ThermalScalarIds.PanTypeId].SetValue(panType);
            file.ScalarPool[ThermalScalarIds.GasTypeId].SetValue(gas);
            file.ScalarPool[ThermalScalarIds.ExperimentId].SetValue(procedure.Guid);
            // A run whose layout asks for automatic calibration tells its results document so.
            bool calibration = procedure.TestInfo.TemplateName.value.StartsWith("TGA.CalibrationTypes");
            if (CalroVex.ThermalGeneral.TAMethodEditor.TAMethodHelper.GetLayoutObjects(procedure.Test).Any(c => c.Name == "C_DoAutoCal" && c.Checked))
                file.ScalarPool[CalroVex.ThermalCommon.Calibration.AutoCalThermalFactory.AutoCalScalar].SetValue(calibration ? "Apply" : "Commit");

            var zone = file.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false);
            zone.Name = sample.Name.value;
            Fill(zone.Matrix, procedure.Test, sample.SampleSize.value, CurieTemperature(procedure), reached);
            string error = new ResultsFileSaverUA(fileName, file, null, true) { FileTime = start }.Save();
            if (error != null)
                throw new System.IO.IOException(error);
            return fileName;
        }

        /// <summary>
        /// The purge gas the TGA panel selected: gas A (Gas 1 or 2), or with a blending line its blend with gas B (Gas 3 or 4)
        /// at the blend's percentages; gives the id of gas A, or of gas B when the blend is all B.
        /// </summary>
        private static string PurgeGas(SimulatedInstrument instrument, out string id)
        {
            int Setting(string name) => instrument.Value<BaseInterface.TAIntSet>("Instrument.GDM.USBSetting." + name).value;
            var status = instrument.Status;
            string a = (Setting("GasSelectorSetting") == 0 ? status.Gas1 : status.Gas2).value;
            string b = (Setting("GasSelectorSettingChannel3") == 0 ? status.Gas3 : status.Gas4).value;
            int percent = Setting("BlendingLinePresent") == 1 ? Setting("BlendFlow2Percent") : 100;
            id = percent > 0 ? a : b;
            if (percent == 0 || percent == 100)
                return iiAccessor.GetInstString(id);
            return string.Format("{0} {1}% + {2} {3}%", iiAccessor.GetInstString(a), percent, iiAccessor.GetInstString(b), 100 - percent);
        }

        /// <summary>Writes a diagnostic test's data file into the instrument's share: the bulb's signal over the test.</summary>
        public static string WriteDiagnostic(SimulatedInstrument instrument, string test)
        {
            DateTime start = DateTime.Now;
            System.IO.Directory.CreateDirectory(instrument.ShareFolder);
            string fileName = System.IO.Path.Combine(instrument.ShareFolder, "Trios_" + test + "_" + start.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture) + ".dsk");
            var file = new ResultsFileThermalNG(InstrumentType.TGA) { OriginalFileName = fileName, RunDateTime = start };
            file.DatafileInfo = new NGDataFileInfo { MethodName = iiAccessor.GetInstString(test) };
            file.ScalarPool[ScalarIds.InstrumentSerialNumber].SetValue(instrument.Startup.InstSerial ?? "");
            var zone = file.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false);
            zone.Name = iiAccessor.GetInstString(test);
            zone.Matrix.AddVariable(VariableConstants.ExperimentTimeSeconds);
            zone.Matrix.AddVariable(ThermalVariableConstants.Weight);
            zone.Matrix.AddPoint(60);
            for (int i = 0; i < 60; i++)
            {
                zone.Matrix.SetValue(VariableConstants.ExperimentTimeSeconds, i, i, FromExperiment.Yes);
                zone.Matrix.SetValue(ThermalVariableConstants.Weight, i, i < 10 || i >= 50 ? 0 : 5 + 0.01 * Math.Sin(i), FromExperiment.Yes);
            }
            string error = new ResultsFileSaverUA(fileName, file, null, true) { FileTime = start }.Save();
            if (error != null)
                throw new System.IO.IOException(error);
            return fileName;
        }

        /// <summary>
        /// A Curie-point run's transition: the transition temperature of the standard its sample names (one of the
        /// instrument's standards), as this simulated furnace reads it, 1.5 °C plus 0.5 % too high; NaN for other runs.
        /// </summary>
        private static double CurieTemperature(Procedure procedure)
        {
            var standards = ((MainApp.App as IHasInstrument)?.Instrument as IThermalInstrument)?.StandardsItems;
            if (!procedure.TestInfo.TemplateName.value.EndsWith("Types.CuriePoint") || standards == null || !standards.TryGetValue(procedure.SampleInfo.Name.value ?? "", out SampleStandardItem standard))
                return double.NaN;
            return standard.Temperature * 1.005 + 1.5;
        }

        /// <summary>
        /// Time, temperature and weight every 6 s: equilibrations, ramps and isothermals as the segments say; the weight has
        /// one loss around 400 °C, or for a Curie-point run the step of the magnet's pull at the transition; a run stopped early
        /// has that share of the whole run's points.
        /// </summary>
        private static void Fill(ResultsMatrix matrix, Test test, double sampleSize, double curie, double reached = 1)
        {
            var whole = new ResultsMatrix();
            if (reached < 1)
                Fill(whole, test, sampleSize, curie);
            int points = reached < 1 ? Math.Max(1, (int)(reached * whole.PointCount)) : int.MaxValue;
            matrix.AddVariable(VariableConstants.ExperimentTimeSeconds);
            matrix.AddVariable(ThermalVariableConstants.Temperature);
            matrix.AddVariable(ThermalVariableConstants.Weight);
            const double step = 6;
            double time = 0, temperature = 30;
            void Point()
            {
                if (matrix.PointCount >= points)
                    return;
                matrix.AddPoint(1);
                int row = matrix.PointCount - 1;
                matrix.SetValue(VariableConstants.ExperimentTimeSeconds, row, time, FromExperiment.Yes);
                matrix.SetValue(ThermalVariableConstants.Temperature, row, temperature, FromExperiment.Yes);
                double weight = double.IsNaN(curie) ? sampleSize * (1 - 0.3 / (1 + Math.Exp(-(temperature - 400) / 20))) : sampleSize + 0.5 / (1 + Math.Exp((temperature - curie) / 1.5));
                matrix.SetValue(ThermalVariableConstants.Weight, row, weight, FromExperiment.Yes);
            }
            Point();
            foreach (var segment in test.Segments)
            {
                double Parameter(int i) => segment.Parameters.Count > i ? segment.Parameters[i].value : 0;
                if (segment.Name.StartsWith("Equilibrate"))
                {
                    time += step;
                    temperature = Parameter(0);
                    Point();
                }
                else if (segment.Name.StartsWith("Ramp") && Parameter(0) > 0)
                {
                    double target = Parameter(1), rate = Parameter(0) / 60 * Math.Sign(target - temperature);
                    while (rate != 0 && Math.Abs(target - temperature) > Math.Abs(rate * step) && matrix.PointCount < 5000)
                    {
                        time += step;
                        temperature += rate * step;
                        Point();
                    }
                }
                else if (segment.Name.StartsWith("Isothermal"))
                {
                    for (double held = 0; held < Parameter(0) * 60 && matrix.PointCount < 5000; held += step)
                    {
                        time += step;
                        Point();
                    }
                }
            }
        }
    }
}
