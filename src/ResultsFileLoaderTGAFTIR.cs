/*
 * Reads an FTIR text export into a ResultsFileTGAFTIR with one zone holding time and intensity
 * columns. IsFTIRFile accepts a file only if its first line begins with the title marker, and Read
 * checks this again before parsing. Read first scans "##KEY=value" header lines for date, time,
 * point count, x step and scale factors until the data-block marker, then reads value lines until
 * the end marker or end of file. Each value becomes one point whose time grows by a fixed scaled
 * step. Parse errors and an out-of-range point count propagate as exceptions after the streams are
 * closed.
 */
using System;
using System.Globalization;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA
{
    public class ResultsFileLoaderTGAFTIR
    {
        /// <summary>
        /// Header keys are compared with exact, case-sensitive string equality against the text
        /// before '=', so "##NPOINTS =5" with a space before '=' is not recognised.
        /// </summary>
        private const string FTIRMarker = "##TITLE";
        private const string dateMarker = "##LONGDATE";
        private const string timeMarker = "##TIME";
        private const string datablockHeaderMarker = "##XYDATA";
        private const string xIncrementMarker = "##DELTAX";
        private const string pointCountMarker = "##NPOINTS";
        private const string endMarker = "##END";
        private const string xFactorMarker = "##XFACTOR";
        private const string yFactorMarker = "##YFACTOR";

        public static ResultsFile LoadFile(string fileName, IFastSerializationLog log)
        {
            return Read(fileName, log);
        }

        // look for keys for whether this instance is a FTIR file
        //
        public static bool IsFTIRFile(string fileName, out short thisVersion)
        {
            // The version out value is 1 for a detected file and 0 otherwise; nothing else reads
            // the file beyond its first line.
            bool isFTIRFile = false;
            thisVersion = 0;

            StreamReader sr = null;
            try
            {
                // read 1st line
                sr = new StreamReader(fileName);
                string line = sr.ReadLine();
                if (line != null && line.StartsWith(FTIRMarker))
                {
                    isFTIRFile = true;
                    thisVersion = 1;
                }

            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return isFTIRFile;
        }

        private static void GetMarkerAndText(string line, out string marker, out string text)
        {
            // A line with no '=' gives a null marker, so it matches no header key and is skipped
            // by Read.
            marker = null;
            text = line;
            if (line.Contains("="))
            {
                // '=' name-value pair separator
                int posEquals = line.IndexOf('=');
                if (posEquals != -1)
                {
                    // Only the first '=' splits the line, and spaces after it are skipped:
                    // "##NPOINTS=  5" gives marker "##NPOINTS" and text "5".
                    marker = line.Substring(0, posEquals);

                    // skip white space after '='
                    while (++posEquals < line.Length && Char.IsWhiteSpace(line[posEquals])) ;

                    // text the remainder of the line
                    text = line.Substring(posEquals);
                }
            }
        }

        private static ResultsFile Read(string fileName, IFastSerializationLog log)
        {
            ResultsFileTGAFTIR fileFTIR = new ResultsFileTGAFTIR();

            short thatVersion;

            if (!IsFTIRFile(fileName, out thatVersion))
                return null;

            FileStream fs = null;
            StreamReader sr = null;

            int pointCount = 0;
            double xIncrement = 0.0; // distance between x values
            double xFactor = 1.0;
            double yFactor = 1.0;

            try
            {
                // Opened with FileShare.ReadWrite so the file can be read while another process
                // still has it open for writing.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);

                // Read header

                string date = null;
                string time = null;
                bool foundMarker = false;
                // A file that ends before ##XYDATA is not loaded.
                while (!foundMarker)
                {
                    string line = sr.ReadLine();
                    if (line == null)
                        return null;

                    string marker;
                    string text;
                    GetMarkerAndText(line, out marker, out text);

                    if (marker == dateMarker)
                    {
                        date = text;
                    }
                    else if (marker == timeMarker)
                    {
                        time = text;
                    }
                    else if (marker == pointCountMarker)
                    {
                        // A count larger than the file's length in bytes cannot fit in the file,
                        // so it is rejected before points are allocated; a non-numeric count
                        // throws from Parse.
                        pointCount = Int32.Parse(text);
                        if (pointCount < 0 || pointCount > fs.Length)
                        {
                            throw new InvalidDataException(string.Format("Invalid point count {0} in file {1}", pointCount, fileName));
                        }
                    }
                    else if (marker == xIncrementMarker)
                    {
                        xIncrement = double.Parse(text, CultureInfo.InvariantCulture);
                    }
                    else if (marker == xFactorMarker)
                    {
                        xFactor = double.Parse(text, CultureInfo.InvariantCulture);
                    }
                    else if (marker == yFactorMarker)
                    {
                        yFactor = double.Parse(text, CultureInfo.InvariantCulture);
                    }
                    else if (marker == datablockHeaderMarker)
                    {
                        foundMarker = true;
                        break;
                    }
                }

                DateTime runDateTime;
                // Time and date are joined in that order and parsed in the invariant culture; on
                // failure the run date is simply left unset.
                bool validDateTime = DateTime.TryParse(time + " " + date, CultureInfo.InvariantCulture, DateTimeStyles.None, out runDateTime);
                if (validDateTime)
                {
                    fileFTIR.RunDateTime = runDateTime;
                }

                // The zone is built without default variables, so it holds only the two columns
                // added next.
                ResultsZone zone = fileFTIR.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false);
                zone.Matrix.AddVariable(VariableConstants.ExperimentTimeSeconds);
                zone.Matrix.AddVariable(ThermalVariableConstants.FTIRIntensity);

                // allocate points
                zone.Matrix.AddPoint(pointCount);

                // The run time is written both to the file and to the zone's scalar pool, and only
                // when parsing succeeded.
                if (validDateTime)
                {
                    zone.ScalarPool[ScalarIds.RunDateTime].SetValue(runDateTime);
                }


                // Read values

                double elapsedTime = 0.0;
                // pointNumber counts values across all lines, so one line may fill several points.
                int pointNumber = 0;
                foundMarker = false;

                while (!foundMarker)
                {
                    string line = sr.ReadLine();

                    // A missing end marker is accepted: end of file also ends the data block.
                    if (line == null || line.StartsWith(endMarker))
                    {
                        foundMarker = true;
                        break;
                    }

                    string[] fields;

                    if (line != null)
                    {
                        // Splitting on single spaces leaves empty tokens for repeated spaces,
                        // which are skipped; field 0, the leading x value of each line, is never
                        // read, because time comes from the step below.
                        fields = line.Split(' ');
                        for (int field = 1; field < fields.Length; field++)
                        {
                            if (string.IsNullOrEmpty(fields[field])) continue;

                            // Values past the declared count are dropped; with fewer values than
                            // declared, the remaining allocated points are never set here.
                            if (pointNumber >= pointCount) break;

                            double intensity = double.Parse(fields[field], CultureInfo.InvariantCulture) * yFactor;

                            // Time is advanced before it is stored, so the first point is one step
                            // in: with DELTAX 2 and XFACTOR 0.5 the times are 1, 2, 3, ...
                            // seconds.
                            elapsedTime = elapsedTime + (xIncrement * xFactor);
                            zone.Matrix.SetValue(VariableConstants.ExperimentTimeSeconds, pointNumber, elapsedTime);
                            zone.Matrix.SetValue(ThermalVariableConstants.FTIRIntensity, pointNumber, intensity);
                            pointNumber++;
                        }
                    }

                }

            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return fileFTIR;

        }
    }
}
