namespace CalroVex.ThermalInstruments.NGTGA.Calibrations;

using System;
using System.Windows.Forms;

using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.ThermalResources.Properties;
using CalroVex.Misc;

/// <summary>
///     This keeps weight calibration info
/// </summary>
public class dbWeightCalData : dbBaseCalData
{
    /// <summary>
    ///     the new value as calculated by a weight calibration.
    /// </summary>
    internal float slope;
    internal float bias;
    internal float knownweightmg;

    /// <summary>
    /// this method generates a calibration data set for  a mass calibration
    /// </summary>
    public dbWeightCalData()
        : base("TGA.CalibrationTypes.Weight")
    {
        this.init();
    }
    /// <summary>
    /// inherit a new instance with a calibrationType string
    /// </summary>
    public dbWeightCalData(string calType)
        : base(calType)
    {
        this.init();
    }
    /// <summary>
    /// sets up private members mostly
    /// </summary>
    private void init()
    {
    }
    /// <summary>
    /// copy-ctor
    /// </summary>
    public dbWeightCalData(dbWeightCalData src)
        : base("TGA.CalibrationTypes.Weight")
    {
        // The copy keeps only the metadata and fit values shown, not the guids, pan type, purge
        // gas or heating rate. A source built with a different calType string is rejected.
        if (this.calibrationType != "TGA.CalibrationTypes.Weight" || this.calibrationType != src.calibrationType)
            throw new ArgumentException(Resources.dbCuriePtCalData_dbCuriePtCalData_Incorrect_calibration_data_type__Copy_failed_);

        this.datetime = src.datetime;
        this.name = src.name;
        this.description = src.description;
        this.knownweightmg = src.knownweightmg;
        this.slope = src.slope;
        this.bias = src.bias;
    }
}
