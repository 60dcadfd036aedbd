/*
 * Reads a punch force text export, holding one or more datasets of time and force samples, into a
 * ResultsFileTGAPunchForce with one zone per pan. IsPunchForceFile tells the two layouts apart by
 * the first line: version 1 starts directly with a point-count line, while version 2 starts with
 * instrument header lines. Read stores those header lines as file-level scalars using
 * GetMarkerAndText. It then repeatedly parses a fixed sequence of dataset header lines, the sample
 * rows and a set number of trailing lines, and it treats the last line read as the next dataset's
 * point-count line. A header value that fails to parse stops the loop, and Read logs an error and
 * returns null, dropping any zones already built.
 */
using System;
using System.Globalization;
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
    /// Punch Force Loader
    /// </summary>
	public class ResultsFileLoaderTGAPunchForce
    {
        /// <summary>
        /// A version 1 file starts with this text, which is the same as numberOfPointsMarker, so
        /// its first line is already the first dataset's point-count line.
        /// </summary>
        private const string punchForceMarkerV1 = "Number of data points";
        /// <summary>
        /// A version 2 file starts with this text, colon included.
        /// </summary>
        private const string punchForceMarkerV2 = "Instrument Name:";
        /// <summary>
        /// These markers are compared with the text before the first colon as returned by
        /// GetMarkerAndText, so they contain no colon.
        /// </summary>
        private const string instrumentNameV2Marker = "Instrument Name";
        private const string instrumentSerialNumberV2Marker = "Instrument SerialNumber";
        private const string autoSamplerSerialNumberV2Marker = "AutoSampler SerialNumber";
        private const string numberOfDatasetsV2Marker = "Number of Datasets";
        private const string runDateTimeV2Marker = "Date Time";
        /// <summary>
        /// Dataset header lines start with these texts and must come in this order: points, pan
        /// number, date time (version 2 only), detected, punched.
        /// </summary>
        private const string numberOfPointsMarker = "Number of data points";
        private const string panNumberMarker = "Pan Number";
        private const string panDetectedMarker = "Pan Detected";
        private const string panPunchedMarker = "Pan Punched";

        /// <summary>
        /// Loads the punch force file
        /// </summary>
        /// <param name="fileName">File to load</param>
        /// <param name="log">Log to add data to</param>
        /// <returns>The results file from the punch force file</returns>
        public static ResultsFile LoadFile(string fileName, IFastSerializationLog log)
        {
            return Read(fileName, log);
        }

        /// <summary>
        /// Determines if the file is a punch force file or not
        /// </summary>
        /// <param name="fileName">File name to name</param>
        /// <param name="thisVersion">File version</param>
        /// <returns>True if a punch force file</returns>
        public static bool IsPunchForceFile(string fileName, out short thisVersion)
        {
            var isPunchForceFile = false;
            thisVersion = 0;
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(fileName);

                var line = reader.ReadLine();
                // Only the first line is read. Version 1 is tested first, then version 2, and if
                // neither matches the method returns false with version 0. Errors from opening the
                // file are not caught.
                if (line != null && line.StartsWith(punchForceMarkerV1))
                {
                    isPunchForceFile = true;
                    thisVersion = 1;
                }
                else if (line != null && line.StartsWith(punchForceMarkerV2))
                {
                    isPunchForceFile = true;
                    thisVersion = 2;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return isPunchForceFile;
        }

        /// <summary>
        /// Extract the marker and the text after the marker
        /// </summary>
        /// <param name="line">Line</param>
        /// <param name="marker">Marker</param>
        /// <param name="text">Text</param>
        private static void GetMarkerAndText(string line, out string marker, out string text)
        {
            // With no colon, marker stays null and text is the whole line. A null line also leaves
            // marker null, so the header loop can call this at end of file.
            marker = null;
            text = line;
            if (line != null && line.Contains(":")) // Not localizable but Markers are not localized
            {
                // Splits at the first colon only, so any later colons stay in text. For example,
                // "Instrument Name:   A1" gives marker "Instrument Name" and text "A1".
                var delimitter = line.IndexOf(':');
                if (delimitter != -1)
                {
                    marker = line.Substring(0, delimitter);
                    // Skips the whitespace after the colon; a colon at the end of the line gives
                    // an empty text.
                    while (++delimitter < line.Length && char.IsWhiteSpace(line[delimitter])){ }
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
        [System.ComponentModel.Localizable(false)]
        private static ResultsFile Read(string fileName, IFastSerializationLog log)
        {
            // Create the results file
            var resultsFile = new ResultsFileTGAPunchForce();

            short thisVersion;
            // This check reads the first line, and the parse below reads it again. A file that
            // fails the check gives null without any log entry.
            if (!IsPunchForceFile(fileName, out thisVersion))
            {
                return null;
            }

            FileStream fileStream = null;
            StreamReader reader = null;

            var success = false;
            var bParseError = false;

            try
            {
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                reader = new StreamReader(fileStream);

                string headerLine;
                string markerLine;
                string textLine;
                do
                {
                    headerLine = reader.ReadLine();
                    // A file that ends before a point-count line ends this loop with a null line,
                    // which is then a format error. In V1 the first line already ends this loop.
                    GetMarkerAndText(headerLine, out markerLine, out textLine);
                    // These values are stored on the results file as a whole rather than on zones.
                    // In version 1 none of these markers match.
                    if (markerLine == instrumentNameV2Marker)
                    {
                        resultsFile.ScalarPool[ScalarIds.InstrumentName].SetValue(textLine);
                    }
                    else if (markerLine == instrumentSerialNumberV2Marker)
                    {
                        resultsFile.ScalarPool[ScalarIds.InstrumentSerialNumber].SetValue(textLine);
                    }
                    else if (markerLine == autoSamplerSerialNumberV2Marker)
                    {
                        resultsFile.ScalarPool[ThermalScalarIds.AutoSamplerSerialNumber].SetValue(textLine);
                    }
                } while (headerLine != null && !headerLine.StartsWith(numberOfPointsMarker));

                // Use the do while...that way we can always use the last line as our new header line
                var done = false;
                // Each pass handles one dataset and expects headerLine to hold that dataset's
                // point-count line on entry.
                do
                {
                    // Number of points
                    var numPoints = 0;
                    var lineData = headerLine;
                    if (lineData != null && lineData.StartsWith(numberOfPointsMarker))
                    {
                        // The value is the text after the last space. For example, "Number of data
                        // points 250" gives " 250", which int.TryParse accepts despite the leading
                        // space.
                        lineData = lineData.Substring(lineData.LastIndexOf(' '));
                        if (!int.TryParse(lineData, out numPoints))
                        {
                            bParseError = true;
                        }
                    }
                    else
                    {
                        // A missing point-count line, including end of file, is a format error.
                        bParseError = true;
                    }

                    var panNumber = 0;
                    // This line is read no matter what it holds; if it does not start with the
                    // marker, it is still consumed and panNumber stays 0 without an error. The
                    // date, detected and punched lines behave the same way.
                    lineData = reader.ReadLine();
                    if (lineData != null && lineData.StartsWith(panNumberMarker))
                    {
                        lineData = lineData.Substring(lineData.LastIndexOf(' '));
                        if (!int.TryParse(lineData, out panNumber))
                        {
                            bParseError = true;
                        }
                    }

                    // Run date time
                    DateTime runDateTime = DateTime.Now;
                    // Only version 2 has a date line. It is split with GetMarkerAndText rather
                    // than at the last space, so the whole text after the first colon is parsed,
                    // spaces included.
                    if (thisVersion == 2)
                    {
                        lineData = reader.ReadLine();
                        if (lineData != null && lineData.StartsWith(runDateTimeV2Marker))
                        {
                            GetMarkerAndText(lineData, out markerLine, out textLine);
                            if (!DateTime.TryParse(textLine, CultureInfo.InvariantCulture, DateTimeStyles.None, out runDateTime))
                            {
                                bParseError = true;
                            }
                        }
                    }

                    var detected = false;
                    lineData = reader.ReadLine();
                    if (lineData != null && lineData.StartsWith(panDetectedMarker))
                    {
                        lineData = lineData.Substring(lineData.LastIndexOf(' '));
                        // bool.TryParse ignores the leading space left by Substring, so " True"
                        // parses as true.
                        if (!bool.TryParse(lineData, out detected))
                        {
                            bParseError = true;
                        }
                    }

                    var punched = false;
                    lineData = reader.ReadLine();
                    if (lineData != null && lineData.StartsWith(panPunchedMarker))
                    {
                        lineData = lineData.Substring(lineData.LastIndexOf(' '));
                        if (!bool.TryParse(lineData, out punched))
                        {
                            bParseError = true;
                        }
                    }
                
                    // The zone is built only if no header line has failed. Otherwise headerLine is
                    // not advanced, and the loop ends below.
                    if (!bParseError)
                    {
                        var resultsZone = resultsFile.AddZone(ProcedureType.PunchForce, 0, false, false);
                        // The name is the pan number variable's current display name, or the
                        // marker text when that variable is not found, followed by the pan number,
                        // for example "Pan Number 3".
                        resultsZone.Name = String.Format("{0} {1}",VariablesManager.Instance.FindVariable(ThermalVariableConstants.PanNumber)!=null ? VariablesManager.Instance.FindVariable(ThermalVariableConstants.PanNumber).GetCurrentName(((IVariablesApp)MainApp.App).VariablesHandler.VariablePreferences, "{0}") : panNumberMarker, panNumber);

                        resultsZone.Matrix.AddVariable(VariableConstants.TimeSeconds);
                        resultsZone.Matrix.AddVariable(ThermalVariableConstants.Signal_TGA_PunchForcelbs);

                        // Sizes the matrix so that rows 0 to numPoints-1 can be set by the sample
                        // loop.
                        resultsZone.Matrix.AddPoint(numPoints);

                        resultsZone.ScalarPool[ThermalScalarIds.PanPunched].SetValue(punched);
                        resultsZone.ScalarPool[ThermalScalarIds.PanDetected].SetValue(detected);
                        // A version 1 zone gets no run date; the DateTime.Now default above is
                        // never stored.
                        if (thisVersion == 2)
                        {
                            resultsZone.ScalarPool[ScalarIds.RunDateTime].SetValue(runDateTime);
                        }

                        // Skips one line between the dataset header and the samples.
                        reader.ReadLine();

                        // Data
                        for (var i = 0; i < numPoints; i++)
                        {
                            // Exactly numPoints lines are read as samples, and row i takes the
                            // i-th of them.
                            lineData = reader.ReadLine();
                            var lineSplit = lineData.Split('\t');
                            // Each row is tab-separated with time and force, read in the invariant
                            // culture; a short row throws.
                            var time = double.Parse(lineSplit[0], CultureInfo.InvariantCulture);
                            var force = double.Parse(lineSplit[1], CultureInfo.InvariantCulture);
                            resultsZone.Matrix.SetValue(VariableConstants.TimeSeconds, 
                                i, 
                                time, 
                                FromExperiment.Yes);
                            resultsZone.Matrix.SetValue(ThermalVariableConstants.Signal_TGA_PunchForcelbs, 
                                i, 
                                force, 
                                FromExperiment.Yes);
                        }
                        // After the samples, two lines are skipped, or three in version 2, and the
                        // line after them becomes the next dataset's point-count line. These
                        // counts must match the file layout, or the next pass finds the wrong line
                        // and flags an error.
                        reader.ReadLine();
                        reader.ReadLine();
                        if (thisVersion == 2)
                        {
                            reader.ReadLine();
                        }
                        headerLine = reader.ReadLine();
                    }

                    // Stops once end of file is reached. If the line just saved in headerLine was
                    // the file's last line, it is not processed.
                    if (reader.EndOfStream)
                    {
                        done = true;
                    }

                } while (!done && !bParseError);

                // An error in any dataset discards every dataset read so far, because the method
                // then returns null.
                if (!bParseError)
                {
                    success = true;
                }
                else
                {
                    if (log != null)
                    {
                        // The error is logged only when a log is supplied.
                        log.Add("Unexpected format in punch force file",
                                FastSerializationLogEventType.Error, resultsFile);
                    }
                }
            }
            finally
            {
                // The reader and its stream are closed even when a sample row throws.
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
