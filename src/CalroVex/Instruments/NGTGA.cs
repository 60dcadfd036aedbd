/*
 * Picks the handler for each thermogravimetric (TGA) request: the instrument object, the
 * results-file class for a serialized type id, the loader for a file on disk, and the saver that
 * writes results back out. InstrumentFactory builds a TGAInstrument only when the access record
 * names TGA. The two small factories each hand out a new ResultsFileFactory, which both loads and
 * saves. When loading, it tests the file against the punch-force, mass-spec, FTIR and text loaders
 * in that order, then falls back to reading a thermal QS or NG header. TGAExperimentTokens turns a
 * loaded NG thermal file into sample and procedure parameter lists for display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Legacy;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.TextImport;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.PublicInterfaces.Utils.Enums;

/// <summary>
/// NG TGA INSTRUMENT
/// Functions of every interface of this instrument are combined in this namespace till refactoring.
///  - Instrument Interface - Experiment Interface - Typed Results File Factory
/// </summary>
namespace CalroVex.Instruments
{
    /// <summary>
    /// This factory is responsible for
    ///  - supplying instruments and instrument fragments on demand
    /// </summary>
    public class InstrumentFactory : IInstrumentFactory
    {
        /*
         * IInstrumentFactory
         */

        // Instrument request
        public IInstrument CreateInstrument(INST_ACCESS instAccess)
        {
            // Ordinal comparison, so the type string must match the enum name exactly, including
            // case; any other instrument type gets null.
            if (string.CompareOrdinal(InstrumentType.TGA.ToString(), instAccess.type) == 0)
            {
                return new ThermalInstruments.NGTGA.TGAInstrument(instAccess);
            }
            else
                return null;
        }
    }



    public class ResultsFileLoaderFactory : IResultsFileLoaderFactory
    {
        // Construct and return a Typed Results file loader
        public IResultsFileLoader CreateResultsFileLoader()
        {
            // A new ResultsFileFactory is created per call; the saver factory below does the same,
            // so loaders and savers share no event subscriptions or other state.
            return new ResultsFileFactory();
        }
    }

    public class ResultsFileSaverFactory : IResultsFileSaverFactory
    {
        // Construct and return a Typed Results file store
        public IResultsFileSaver CreateResultsFileSaver()
        {
            return new ResultsFileFactory();
        }
    }



    /// <summary>
    /// Acts as loader, empty-object factory and saver at once; only the loading path raises
    /// LoadProgressChanged, forwarded from whichever thermal loader is in use.
    /// </summary>
    public class ResultsFileFactory : IResultsFileLoader, IResultsFileFactory, IResultsFileSaver
    {

        /*
         * IResultsFileLoader
         */

        // Load a results file from disk, return a ResultsFile object, null if load fails
        public ResultsFile LoadResultsFile(string filename, IFastSerializationLog log)
        {
            ResultsFile file;

            short version;
            // The order of these probes matters: the first format whose test accepts the file
            // wins, and only files rejected by all four reach the thermal QS/NG header check.
            if (ThermalInstruments.NGTGA.ResultsFileLoaderTGAPunchForce.IsPunchForceFile(filename, out version))
            {
                return ThermalInstruments.NGTGA.ResultsFileLoaderTGAPunchForce.LoadFile(filename, log);
            }
            
            else if (ThermalInstruments.NGTGA.ResultsFileLoaderTGAMassSpec.IsMassSpecFile(filename, out version))
            {
                return ThermalInstruments.NGTGA.ResultsFileLoaderTGAMassSpec.LoadFile(filename, log);
            }

            else if (ThermalInstruments.NGTGA.ResultsFileLoaderTGAFTIR.IsFTIRFile(filename, out version))
            {
                return ThermalInstruments.NGTGA.ResultsFileLoaderTGAFTIR.LoadFile(filename, log);
            }

            else if (ResultsFileLoaderText.IsTextFile(filename))
            {
                return ResultsFileLoaderText.LoadFile(filename, log);
            }

            // Thermal QS or NG?
            else
            {
                int version2;
                bool isFlash;
                NGDataFileInfo ngDataFileInfo = new NGDataFileInfo();

                // Any instrument type other than QS, including an unreadable header, is handed to
                // the NG loader.
                if (ngDataFileInfo.GetFileInstrumentType(filename, out version2, out isFlash) == InstrumentType.QS)
                {
                    ResultsFileLoaderThermal loader = new ResultsFileLoaderThermalQS();
                    // Subscribing before LoadFile lets progress raised during the load reach
                    // LoadProgressChanged.
                    loader.ProgressChanged += new EventHandler<ProgressChangeEventArgs>(loader_ProgressChanged);

                    // File contains a datafileInfo header.
                    file = loader.LoadFile(filename, log);
                }
                else
                {
                    ResultsFileLoaderThermalNG loader = new ResultsFileLoaderThermalNG();
                    loader.ProgressChanged += new EventHandler<ProgressChangeEventArgs>(loader_ProgressChanged);

                    file = loader.LoadFile(filename, log);

                    // The extra data points are added only when the NG loader really produced a
                    // ResultsFileThermalNG; any other result, including null, is returned
                    // unchanged.
                    ResultsFileThermalNG thermalFile = file as ResultsFileThermalNG;
                    if(thermalFile != null)
                    {
                        // Read data load helper file and append variables to this file
                        ResultsFileThermalNG.FillAdditionalDataPoints(loader, thermalFile, true);
                    }
                }

                return file;
            }
        }

        public event EventHandler<ProgressChangeEventArgs> LoadProgressChanged;
        void loader_ProgressChanged(object sender, ProgressChangeEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null to invoke; the inner loader, not this factory, is passed on as
            // sender.
            EventHandler<ProgressChangeEventArgs> handler = LoadProgressChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /*
         * IResultsFileFactory
         */

        // Create a new, empty resultsFile object
        public ResultsFile CreateResultsFile(short objectTypeId, out bool requiresInstrumentForResultsLoad, out InstrumentType instrumentType)
        {
            // Both out values are fixed for every id, so no type created here asks for an
            // instrument during load.
            requiresInstrumentForResultsLoad = false;
            instrumentType = default(InstrumentType);

            // Type ids are matched exactly as stored in the serialized stream; 12551 matches the
            // ObjectTypeId that ResultsFileTGAFTIR writes, so FTIR files read back into that
            // class.
            if (objectTypeId == 12291)
            {
                return new ResultsFileThermalNG(InstrumentType.TGA);
            }
            else if (objectTypeId == (short)FastSerializationTypeIds.ResultsFileCalroVexTGAPunchForce)
            {
                return new ThermalInstruments.NGTGA.ResultsFileTGAPunchForce();
            }
            else if (objectTypeId == 12550)
            {
                return new ThermalInstruments.NGTGA.ResultsFileTGAMassSpec();
            }
            else if (objectTypeId == 12544)
            {
                return new ResultsFileThermalQS();
            }
            else if (objectTypeId == 12554)
            {
                return new ResultsFileDataImport(InstrumentRange.TGA, InstrumentType.TGA, 12554);
            }
            else if (objectTypeId == 12551)
            {
                return new ThermalInstruments.NGTGA.ResultsFileTGAFTIR();
            }

            // An unrecognised id yields null, which leaves the caller to treat the object type as
            // not handled by this factory.
            return null;
        }



        /*
         * IResultsFileSaver methods
         */

        // Save a results file to a destination place on disk 
        public bool SaveResultsFile(IResultsDoc document, string filename, IFastSerializationLog log)
        {
            // A file that cannot be written as UA is reported to the user through a dialog and is
            // not added to the log.
            if (!document.Results.CanSaveAsUA)
            {
                MainAppNotify.NotifyDialog(NotificationLevel.Error, 1159, string.Format(Resources.ResultsFileFactory_SaveResultsFile_The_file__0__is_not_a_thermal_results_file_and_cannot_be_saved_to_UA_format_, document.DisplayFileName()));
                return false;
            }

            // The saved file takes the last write time of the document's current file on disk, not
            // the time of saving.
            FileInfo fi = new FileInfo(document.FileName);
            DateTime lastModifiedTime = fi.LastWriteTime;

            // The extension test ignores case, so "RUN.TGA" and "run.tga" both select TGA output;
            // every other extension writes plain UA.
            bool saveToTGA = ".tga" == Path.GetExtension(filename).ToLower();
            string errorMsg = null;

            var fileSaver = new ResultsFileSaverUA(filename, document.Results, document.VariablePreferences, saveToTGA) { FileTime = lastModifiedTime };
            errorMsg = fileSaver.Save();
            if (!string.IsNullOrEmpty(errorMsg))
            {
                log.Add(string.Format(Resources.FailSaveQSFile, document.DisplayFileName(), filename, errorMsg), FastSerializationLogEventType.Error, this);
            }
            // Success means Save returned null or an empty string; any other text is logged as an
            // error and gives false.
            return string.IsNullOrEmpty(errorMsg);
        }
    }
}

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// Answers sample and procedure questions for one results file; every member checks
    /// ResultsFile, which is null whenever the given file is not a ResultsFileThermalNG.
    /// </summary>
    class TGAExperimentTokens : IExperimentTokensHelper, IExperimentSampleParameters, IExperimentProcedureParameters
    {
        private ResultsFileThermalNG ResultsFile { get; set; }
        public TGAExperimentTokens(IResultsFile resultsFile)
        {
            // The "as" cast means an unsupported file type yields no sample and an empty procedure
            // list instead of an exception.
            this.ResultsFile = resultsFile as ResultsFileThermalNG;
        }

        #region sample

        public bool HasSample
        {
            get
            {
                if (ResultsFile != null)
                {
                    return ResultsFile.Sample != null;
                }
                return false;
            }
        }

        public List<IParameterInformation> SampleParameters
        {
            get
            {
                if (this.HasSample)
                {
                    var parameters = new List<IParameterInformation>();
                    // A sample of any other type than SampleThermal gives an empty, non-null list.
                    SampleThermal sample = this.ResultsFile.Sample as SampleThermal;
                    if (sample != null)
                    {
                        AppendParameter(parameters, Resources.SampleName, sample.Name);
                        AppendParameter(parameters, Resources.PanNumber, sample.SamplePanNumber);
                        // The size is multiplied by 1e6 and labelled mg, and uses the invariant
                        // culture, so the decimal separator is always '.', unlike the int
                        // overload, which uses the current culture.
                        AppendParameter(parameters, Resources.SampleSize, (sample.SampleSize * 1e6).ToString(CultureInfo.InvariantCulture), Resources.mg);
                        AppendParameter(parameters, Resources.PanType, sample.PanType);

                        AppendParameter(parameters, Resources.Operator, sample.Operator);
                        AppendParameter(parameters, Resources.project, sample.Project);
                        AppendParameter(parameters, Resources.Notes, sample.Notes);

                        // When the sample records no file name, the results file's original name
                        // is shown instead.
                        string fileName = sample.FileName;
                        if (string.IsNullOrEmpty(fileName))
                        {
                            fileName = ResultsFile.OriginalFileName;
                        }
                        AppendParameter(parameters, Resources.FileName, fileName);
                    }

                    return parameters;
                }

                return new List<IParameterInformation>();
            }
        }

        public IParametersChange GetSampleMonitor()
        {
            if (this.HasSample)
            {
                // The monitor watches the sample's scalar pool so that parameter changes can be
                // picked up; with no sample there is nothing to watch and null is returned.
                return new ScalarPoolMonitor(this.ResultsFile.Sample.ScalarPool);
            }
            return null;
        }

        #endregion

        #region procedure

        public bool HasProcedure
        {
            get
            {
                // This is reported true even when ResultsFile is null, in which case
                // ProcedureParameters is simply empty.
                return true;
            }
        }

        public List<IParameterInformation> ProcedureParameters
        {
            get
            {
                var parameters = new List<IParameterInformation>();
                ResultsFileThermalNG file = this.ResultsFile;
                if (file != null)
                {
                    if (file.DatafileInfo != null)
                    {
                        AppendParameter(parameters, Resources.Mode, this.GetTemplateType(file.DatafileInfo.TestInfo));
                        AppendParameter(parameters, Resources.TestName, file.DatafileInfo.MethodName);
                        AppendParameter(parameters, Resources.Test, this.GetTemplateName(file.DatafileInfo.TestInfo));

                        // A section heading precedes one entry per method segment, numbered from 1
                        // for display while the index stays 0-based.
                        parameters.Add(new ParameterInformation { Name = Resources.Segments, IsSection = true });
                        for (int i = 0; i < file.DatafileInfo.MethodSegments.Count; i++)
                        {
                            SegmentInfo si = file.DatafileInfo.GetMethodSegmentInfo(i);
                            string segmentString = NGDataFileInfo.GetSegmentDisplayString(si);
                            parameters.Add(new ParameterInformation { Name = string.Format(Resources.SegmentNumber, i + 1), Value = segmentString });
                        }
                    }
                }

                return parameters;
            }
        }

        public IParametersChange GetProcedureMonitor()
        {
            return null;
        }

        public string GetTemplateType(object testInfo)
        {
            if (testInfo == null)
                return "";

            // The value is read by property name from testInfo; a non-string result becomes null
            // through the "as" cast, which differs from the "" returned for a null testInfo.
            return iiAccessor.GetObjectProperty("_InstrumentMode", testInfo) as string;
        }

        public string GetTemplateName(object testInfo)
        {
            if (testInfo == null)
                return "";

            return iiAccessor.GetObjectProperty("_TestType", testInfo) as string;
        }

        #endregion
        protected void AppendParameter(List<IParameterInformation> parameters, string name, int value)
        {
            // Integers are formatted in the current culture.
            parameters.Add(new ParameterInformation { Name = name, Value = value.ToString(CultureInfo.CurrentCulture) });
        }

        protected void AppendParameter(List<IParameterInformation> parameters, string name, bool value)
        {
            parameters.Add(new ParameterInformation { Name = name, Value = value ? Resources.Yes : Resources.No });
        }

        protected void AppendParameter(List<IParameterInformation> parameters, string name, string value)
        {
            parameters.Add(new ParameterInformation { Name = name, Value = value });
        }

        protected void AppendParameter(List<IParameterInformation> parameters, string name, string value, string units)
        {
            // Value and units are joined by one space; a null value leaves just a leading space
            // before the units.
            parameters.Add(new ParameterInformation { Name = name, Value = string.Format("{0} {1}", value, units) });
        }
    }
}
