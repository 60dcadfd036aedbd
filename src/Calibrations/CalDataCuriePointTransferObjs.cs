namespace CalroVex.ThermalInstruments.NGTGA.Calibrations;

using System;
using System.Globalization;
using System.Windows.Forms;

using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.ThermalResources.Properties;

/// <summary>
///     the base data class for calibration info collectors.  implements common behaviors
/// </summary>
public class dbBaseTCalData
{
    /// <summary>
    ///     a ref to the ui owned by the calibrator to be updated on setup
    /// </summary>
    internal Panel dataPanel;

    /// <summary>
    ///     this calibration's name
    /// </summary>
    internal string name;

    /// <summary>
    ///     the date/time this calibration was performed
    /// </summary>
    internal DateTime datetime = DateTime.MinValue;

    /// <summary>
    ///     a description for this calibration
    /// </summary>
    internal string description;

    /// <summary>
    ///     this guid for the experiment that defined this calibration
    /// </summary>
    internal string experimentGuid;

    /// <summary>
    ///     the guids for experiments dependent on this calibration
    /// </summary>
    internal string parentGuids;

    /// <summary>
    ///     the guid for this calibration
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    internal string calibrationGuid = "Common.Strings.CalGuidNone";

    /// <summary>
    ///     heating rate used durint calibration
    /// </summary>
    internal float heatingRate = float.MinValue;

    /// <summary>
    ///     the type of reference pan used for the calibration
    /// </summary>
    internal string panType;

    /// <summary>
    ///     purge gas used during calibration
    /// </summary>
    internal string purgeGas;

    /// <summary>
    ///     the type of this class instance
    /// </summary>
    internal readonly string calibrationType;

    /// <summary>
    ///     the ID of the instrument used to perform the calibration
    /// </summary>
    internal int instrumentID;

    /// <summary>
    ///     the serial number of the instrument used to perform the calibration
    /// </summary>
    internal string instrumentSerialNumber;

    /// <summary>
    ///     construct an empty instance
    /// </summary>
    public dbBaseTCalData()
    {
    }

    /// <summary>
    ///     construct an empty instance, define the type of calibration this instance will serve
    /// </summary>
    public dbBaseTCalData(string calType)
    {
        // The type is set only here, so instances built with the parameterless constructor keep a
        // null calibrationType.
        calibrationType = calType;
    }
}

/// <summary>
///     this class associates a result with a calibration, and calibrates it
/// </summary>
public class dbBaseCalData : dbBaseTCalData
{
    /// <summary>
    ///     construct an empty instance
    /// </summary>
    public dbBaseCalData()
    {
    }

    /// <summary>
    ///     construct an empty instance, define the type of calibration this instance will serve
    /// </summary>
    public dbBaseCalData(string calType)
        : base(calType)
    {
    }
}

/// <summary>
///     This keeps the info for curie point calibration.
/// </summary>
public class dbCuriePtCalData : dbBaseCalData
{
    /// <summary>
    ///     temperature values for this calibration
    /// </summary>
    internal tempTableStruct temperatureTable = new tempTableStruct();

    /// <summary>
    ///     this class generates a data set for a standard (reference) calibration
    /// </summary>
    public dbCuriePtCalData()
        : base("TGA.CalibrationTypes.CuriePoint")
    {
        this.init();
    }

    /// <summary>
    ///     this method initializes this instance
    /// </summary>
    private void init()
    {
    }

    /// <summary>
    ///     copy ctor
    /// </summary>
    public dbCuriePtCalData(dbCuriePtCalData src)
        : base("TGA.CalibrationTypes.CuriePoint")
    {
        // The base constructor has just set this type, so the check effectively only rejects a
        // source of a different type.
        if (this.calibrationType != "TGA.CalibrationTypes.CuriePoint" || this.calibrationType != src.calibrationType)
            throw new ArgumentException(Resources.dbCuriePtCalData_dbCuriePtCalData_Incorrect_calibration_data_type__Copy_failed_);

        this.datetime = src.datetime;

        // meta data
        this.name = src.name;
        this.description = src.description;
        this.experimentGuid = src.experimentGuid;
        this.parentGuids = src.parentGuids;
        this.calibrationGuid = src.calibrationGuid;
        this.panType = src.panType;
        this.purgeGas = src.purgeGas;

        this.heatingRate = src.heatingRate;
        // The table object is shared with the source, not copied, so a change to one copy's table
        // shows in the other.
        this.temperatureTable = src.temperatureTable;
    }

    /// <summary>
    ///     Save and Print the calibration data
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Print the header
        var ret = Resources.TemperatureHeader.Replace("\\n", "\n").Replace("\\t", "\t");
        // Dates before 1950, including the default MinValue, count as unset; the header is cut
        // after its first '[' and the not-specified text is added.
        if (this.datetime < new DateTime(1950, 1, 1))
        {
            ret = ret.Substring(0, ret.IndexOf('[') + 1) + Resources.NotSpecifiedHeader;
        }
        else
        {
            ret = ret.Replace("<MONTH>", this.datetime.Month.ToString(CultureInfo.InvariantCulture));
            ret = ret.Replace("<DAY>", this.datetime.Day.ToString(CultureInfo.InvariantCulture));
            ret = ret.Replace("<YEAR>", this.datetime.Year.ToString(CultureInfo.InvariantCulture));
            var hourValue = this.datetime.Hour;
            // hourValue / 12 is 0 for hours 0 through 11, giving AM. The hour is printed in 12-hour
            // form, so 15 prints as "3" with PM and 0 as "12" with AM.
            var time = hourValue / 12 < 1 ? "AM" : "PM";
            ret = ret.Replace("<HOUR>", (hourValue % 12 == 0 ? 12 : hourValue % 12).ToString(CultureInfo.InvariantCulture));
            ret = ret.Replace("<MINUTE>", this.datetime.Minute.ToString(CultureInfo.InvariantCulture));
            ret = ret.Replace("<SECOND>", this.datetime.Second.ToString(CultureInfo.InvariantCulture));
            ret = ret.Replace("<AMPM>", time);
            ret = ret.Replace("<NAME>", this.name);
            ret = ret.Replace("<DESC>", this.description);
            ret = ret.Replace("<HRATE>", $"{this.heatingRate:0.00}");
            ret = ret.Replace("<TABLE>", this.temperatureTable.ToString());
            ret = ret.Replace("<PGAS>", iiAccessor.GetInstString(this.purgeGas));
            ret = ret.Replace("<PANTYPE>", iiAccessor.GetInstString(this.panType));

            // A null experimentGuid throws here; otherwise each "|" separator starts a new line of
            // the report.
            ret = ret.Replace("<SOURCEFILES>", this.experimentGuid.Replace("|", "\r\n"));
        }

        return ret;
    }

    /// <summary>
    ///     this class holds up to 5 entries of a standard name and its two recorded temperatures
    /// </summary>
    public class tempTableStruct
    {
        /// <summary>
        ///     two temperatures as recorded during calibration
        ///     rows = MAXVALUES
        ///     columns = MAXRECORDS
        ///     third dimension = MAXVALUESRECORDED
        /// </summary>
        public float[,,] tempValues;
        /// <summary>
        ///     store localizable names for materials for de-serialization.
        ///     row = MAXVALUES
        ///     column = 5
        /// </summary>
        public string[,] standardNames;

        /// <summary>
        ///     maximum number of records / data table columns
        /// </summary>
        private const int MAXRECORDS = 5;

        /// <summary>
        ///     number of rows/experiments per column
        /// </summary>
        private const int MAXVALUES = 1;

        /// <summary>
        ///     two temperatures recorded in the operator file
        /// </summary>
        private const int MAXVALUESRECORDED = 2;

        /// <summary>
        ///     define default values
        /// </summary>
        public tempTableStruct()
        {
            // The table holds 1 row, 5 records and 2 temperatures per record.
            this.tempValues = new float[MAXVALUES, MAXRECORDS, MAXVALUESRECORDED];
            this.standardNames = new string[MAXVALUES, MAXRECORDS];
            for (var i = 0; i < this.tempValues.GetLength(0); i++)
            {
                for (var j = 0; j < this.tempValues.GetLength(1); j++)
                {
                    for (var k = 0; k < this.tempValues.GetLength(2); k++)
                        this.tempValues[i, j, k] = -0.0f;

                    // Names start empty, and ToString prints only records with a non-empty name.
                    this.standardNames[i, j] = "";
                }
            }
        }

        [System.ComponentModel.Localizable(false)]
        public override string ToString()
        {
            // return the string rep of this calibration, then null
            var ret = Resources.TemperatureTableHeader.Replace("\\n", "\n").Replace("\\t", "\t");
            // print the CurieTemperature Table
            for (var i = 0; i < MAXRECORDS; i++)
            {
                // Only row 0 is printed, since MAXVALUES is 1.
                if (this.standardNames[0, i].Length > 0)
                {
                    var entry = Resources.TemperatureTableEntry.Replace("\\n", "\n").Replace("\\t", "\t");
                    entry = entry.Replace("<NAME>", iiAccessor.GetInstString(this.standardNames[0, i]));
                    entry = entry.Replace("<OVALUE>", $"{Math.Round(this.tempValues[0, i, 0], 2):0.00}");
                    entry = entry.Replace("<CT1>", $"{Math.Round(this.tempValues[0, i, 1], 2):0.00}");
                    entry += "\n";

                    ret += entry;
                }
            }

            return ret;
        }
    }
}
