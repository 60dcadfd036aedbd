/*
 * Reads a tab-separated mass spectrometer text export into a ResultsFileTGAMassSpec with one zone
 * per measured mass. LoadFile passes straight to Read. Read first calls IsMassSpecFile to check
 * the first line. It then scans header lines for the run date, the cycle count and the list of
 * masses until it reaches the column header line. Finally it reads one data row per cycle and
 * spreads the row's current columns across the zones. A cycle count that fails to parse makes Read
 * log an error and return null, while a malformed number in a data row throws out of Read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.ThermalCommon;

namespace CalroVex.ThermalInstruments.NGTGA {
    /// <summary>
    /// Mass Spec Loader
    /// </summary>
    public class ResultsFileLoaderTGAMassSpec
    {
        /// <summary>
        /// The first line of the file must start with this text for IsMassSpecFile to accept it.
        /// </summary>
        private const string massSpecMarker = "ASCII SAMPLE CYCLES";
        /// <summary>
        /// A header line is taken as the run date only if it contains both this text and
        /// timeMarker; both are cut out before the rest is parsed.
        /// </summary>
        private const string dateMarker = "DATE :";
        private const string timeMarker = "TIME :";
        /// <summary>
        /// The header scan stops at the first line starting with this text, and the data rows
        /// follow it directly.
        /// </summary>
        private const string columnHeaderMarker = "Cycle";
        private const string datablockHeaderMarker = "Datablock";
        /// <summary>
        /// Each line in a Datablock section that starts with this text describes one mass; the
        /// section ends at the first line that does not.
        /// </summary>
        private const string stepMarker = "'0/";
        /// <summary>
        /// Once this text is removed, the rest of the line is the number of data rows read after
        /// the column header.
        /// </summary>
        private const string cyclesMarker = "CONVERTED CYCLES :";

        /// <summary>
        /// Loads the mass spec file
        /// </summary>
        /// <param name="fileName">File to load</param>
        /// <param name="log">Log to add data to</param>
        /// <returns>The results file from the mass spec file</returns>
        public static ResultsFile LoadFile(string fileName, IFastSerializationLog log)
        {
            return Read(fileName, log);
        }

        /// <summary>
        /// Determines if the file is a mass spec file or not
        /// </summary>
        /// <param name="fileName">Filename to name</param>
        /// <param name="thisVersion">File version</param>
        /// <returns>True if a mass spec file</returns>
        public static bool IsMassSpecFile(string fileName, out short thisVersion)
        {
            var isMassSpecFile = false;
            thisVersion = 0;
            StreamReader reader = null;
            try
            {
                // Errors from opening the file, such as a missing file, are not caught here and
                // pass to the caller; the finally block only closes the reader.
                reader = new StreamReader(fileName);

                var line = reader.ReadLine();
                // Only the first line is read. The version is 1 when the marker matches and 0
                // otherwise.
                if (line != null && line.StartsWith(massSpecMarker))
                {
                    isMassSpecFile = true;
                    thisVersion = 1;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return isMassSpecFile;
        }

        /// <summary>
        /// Extract the marker and the text after the marker
        /// </summary>
        /// <param name="line">Line</param>
        /// <param name="marker">Marker</param>
        /// <param name="text">Text</param>
        private static void GetMarkerAndText(string line, out string marker, out string text)
        {
            marker = null;
            text = line;
            if (line.Contains(":")) // Not localizable but Markers are not localized
            {
                var delimitter = line.IndexOf(':');
                if (delimitter != -1)
                {
                    marker = line.Substring(0, delimitter);
                    while (++delimitter < line.Length && char.IsWhiteSpace(line[delimitter]))
                    { }
                    text = line.Substring(delimitter);
                }
            }
        }

        /// <summary>
        /// Reads the file
        /// </summary>
        /// <param name="fileName">File name to read</param>
        /// <param name="log">Where to output log messages</param>
        /// <returns>The results file at to complete or null</returns>
        private static ResultsFile Read(string fileName, IFastSerializationLog log)
        {
            // Create the results file
            var resultsFile = new ResultsFileTGAMassSpec();

            short thisVersion;
            // This check opens the file once, and the parse below opens it again. A file that
            // fails the check gives null without any log entry.
            if (!IsMassSpecFile(fileName, out thisVersion))
            {
                return null;
            }

            FileStream fileStream = null;
            StreamReader reader = null;

            var success = false;
            var bParseError = false;

            var runDateTime = DateTime.Now;
            var hasDate = false;

            var numGraphs = 0;
            var cycles = 0;

            List<double> massList = new List<double>();

            try
            {
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                reader = new StreamReader(fileStream);

                string lineData;
                // Each header line is tested against the date, cycle-count and datablock markers
                // in that order. The loop ends at the column header line or at end of file, which
                // leaves the reader just past the column header.
                do
                {
                    lineData = reader.ReadLine();
                    if (lineData != null && 
                        lineData.Contains(dateMarker) &&
                        lineData.Contains(timeMarker))
                    {
                        // Strip the markers off
                        lineData = lineData.Remove(lineData.IndexOf(timeMarker, StringComparison.Ordinal), timeMarker.Length);
                        // Both markers are removed so that only the date and time values reach
                        // TryParse, which uses the invariant culture.
                        lineData = lineData.Remove(lineData.IndexOf(dateMarker, StringComparison.Ordinal), dateMarker.Length);

                        // If parsing fails, hasDate is false and no zone gets a run date scalar.
                        // Any later matching line overwrites both values.
                        hasDate = DateTime.TryParse(lineData, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out runDateTime);
                        if (hasDate)
                        {
                            resultsFile.RunDateTime = runDateTime;
                        }
                    }
                    else if (lineData != null &&
                             lineData.StartsWith(cyclesMarker))
                    {
                        // For example, "CONVERTED CYCLES : 120" leaves " 120", and int.TryParse
                        // accepts it with its surrounding whitespace in the current culture.
                        lineData = lineData.Remove(0, cyclesMarker.Length);
                        if (!int.TryParse(lineData, out cycles))
                        {
                            // This is the only place that sets the parse error flag, so only a bad
                            // cycle count makes Read return null.
                            bParseError = true;
                        }
                    }
                    else if (lineData != null &&
                             lineData.StartsWith(datablockHeaderMarker))
                    {
                        // Reads the lines under the Datablock header, and each line starting with
                        // stepMarker adds one graph. The first other line ends the block and
                        // reaches only the outer loop's column-header test; it is never checked
                        // for the date or cycle markers.
                        var doneWithThisBlock = false;
                        do
                        {
                            lineData = reader.ReadLine();
                            if (lineData != null)
                            {
                                doneWithThisBlock = lineData.StartsWith(stepMarker);
                                if (doneWithThisBlock)
                                {
                                    numGraphs++;

                                    // The mass is the second tab-separated field, read in the
                                    // invariant culture. massList keeps the order in which the
                                    // zones are created below, so massList[i] belongs to zone i.
                                    var delimited = lineData.Split('\t');
                                    double mass;

                                    double.TryParse(delimited[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture,
                                                    out mass);

                                    massList.Add(mass);
                                }
                            }
                        } while (doneWithThisBlock);
                    }
                } while (lineData != null && !lineData.StartsWith(columnHeaderMarker));

                if (!bParseError)
                {
                    // massVar only supplies the formatting and units used in zone names.
                    var massVar = VariablesManager.Instance.FindVariable(ThermalVariableConstants.MassSpecMass);

                    var zoneList = new List<ResultsZone>();
                    for (var i = 0; i < numGraphs; i++)
                    {
                        // Creates one zone per mass line. Zone index i matches massList index i
                        // and data column 4 + i.
                        zoneList.Add(resultsFile.AddZone(ProcedureType.MassSpec, 0, false, false));

                        // The zone is named with the formatted mass followed by its current units
                        // only when the running app provides variable preferences; otherwise it
                        // keeps its default name.
                        var app = CalroVex.Utils.MainApp.App as IVariablesApp;
                        if (app != null)
                        {
                            zoneList[i].Name = string.Format("{0} {1}", massVar.Format(massList[i], app.VariablesHandler.VariablePreferences), massVar.GetCurrentUnits(app.VariablesHandler.VariablePreferences));
                        }

                        zoneList[i].Matrix.AddVariable(VariableConstants.CycleNumber);
                        zoneList[i].Matrix.AddVariable(VariableConstants.ExperimentTimeSeconds);
                        zoneList[i].Matrix.AddVariable(ThermalVariableConstants.MassSpecCurrent);
                        zoneList[i].Matrix.AddVariable(ThermalVariableConstants.MassSpecMass);

                        // Sizes each matrix to the cycle count so that rows 0 to cycles-1 can be
                        // set below. Without a cycles marker this is 0, and the data loop does not
                        // run.
                        zoneList[i].Matrix.AddPoint(cycles);

                        if (hasDate)
                        {
                            zoneList[i].ScalarPool[ScalarIds.RunDateTime].SetValue(runDateTime);
                        }

                        zoneList[i].ScalarPool[ThermalScalarIds.MassSpecMass].SetValue(massList[i]);
                    }

                    // Reads exactly as many lines as the cycle count after the column header. A
                    // missing line leaves that row unset instead of ending the loop.
                    for (var j = 0; j < cycles; j++)
                    {
                        lineData = reader.ReadLine();

                        if (lineData != null)
                        {
                            // Field 0 is the cycle number, parsed in the current culture. Field 3
                            // is the experiment time, and fields 4 onward hold one current per
                            // mass. For example, with two masses a row needs at least six fields,
                            // and zone 1 takes its current from field 5. A field that fails to
                            // parse throws out of Read.
                            var delimited = lineData.Split('\t');

                            // cyle num, enum data etc
                            var cycleNum = int.Parse(delimited[0]);
                            var expTime = double.Parse(delimited[3], System.Globalization.CultureInfo.InvariantCulture);

                            for (var i = 0; i < numGraphs; i++)
                            {
                                var currentOfThisData = double.Parse(delimited[4 + i], System.Globalization.CultureInfo.InvariantCulture);

                                // Row j is the line's position among the data lines, while the
                                // stored cycle number comes from the file. The mass is written
                                // into every row so it sits beside time and current.
                                zoneList[i].Matrix.SetValue(VariableConstants.ExperimentTimeSeconds, j, expTime, FromExperiment.Yes);
                                zoneList[i].Matrix.SetValue(VariableConstants.CycleNumber, j, cycleNum, FromExperiment.Yes);
                                zoneList[i].Matrix.SetValue(ThermalVariableConstants.MassSpecCurrent, j, currentOfThisData, FromExperiment.Yes);
                                zoneList[i].Matrix.SetValue(ThermalVariableConstants.MassSpecMass, j, massList[i], FromExperiment.Yes);
                            }
                        }
                    }
                }

                if (!bParseError)
                {
                    success = true;
                }
                else
                {
                    // The error is logged only when a log is supplied; in either case the partly
                    // filled results file is discarded.
                    if (log != null)
                    {
                        log.Add("Unexpected format in mass spec file",
                                FastSerializationLogEventType.Error, resultsFile);
                    }
                }
            }
            finally
            {
                // The reader and its stream are closed even when parsing throws.
                if (reader != null)
                {
                    reader.Close();
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return (success ? resultsFile : null);
        }
    }
}
