/*
 * CalLimit derives a temperature window for a calibration reference material at a given heating
 * ramp rate. Each constructor checks the material ID against the TGA instrument's standards, then
 * assigns ReferenceMaterial before RampRate, because the RampRate setter reads ReferenceMaterial
 * to look up the melt temperature. That setter then centres the limits on the melt temperature,
 * rounds them to multiples of 5 and clamps them to the range from GetLimits.
 */
using System;
using System.Linq;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.ThermalInstruments.NGTGA;
using Strings = CalroVex.ThermalResources.Properties.Resources;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  public class CalLimit
  {
    private float _rampRate;
    private readonly TGAInstrument _tgaInstrument;

    public CalLimit(string materialId, float rampRate)
    {
      // The material check runs only when the application exposes a TGA instrument; otherwise
      // nothing is looked up and MeltTemp stays at 0.
      IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
      if (hasInstrument != null)
      {
        _tgaInstrument = hasInstrument.Instrument as TGAInstrument;
        if (_tgaInstrument != null)
        {
          if (!_tgaInstrument.Standards.StandardsDic.ContainsKey(materialId))
            throw new ArgumentException(
                String.Format(Strings.CalLimit_CalLimit_The_specified_material___0___does_not_exist,
                              materialId), "materialId");
        }
      }

      ReferenceMaterial = iiAccessor.GetInstString(materialId, null);
      RampRate = rampRate;
    }
    public CalLimit(string materialId, float rampRate, float lowerLimit, float upperLimit, int panNumber)
    {
      IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
      if (hasInstrument != null)
      {
        _tgaInstrument = hasInstrument.Instrument as TGAInstrument;
        if (_tgaInstrument != null)
        {
          if (!_tgaInstrument.Standards.StandardsDic.ContainsKey(materialId))
            throw new ArgumentException(
                String.Format("The specified material [{0}] does not exist", materialId), "materialId");
        }
      }

      ReferenceMaterial = iiAccessor.GetInstString(materialId, null);
      RampRate = rampRate;
      PanNumber = panNumber;
      // These are assigned after RampRate, so the caller's limits replace the ones the setter just
      // computed.
      LowerLimit = lowerLimit;
      UpperLimit = upperLimit;
    }

    public CalLimit(string materialId, float rampRate, int panNumber)
    {
      IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
      if (hasInstrument != null)
      {
        _tgaInstrument = hasInstrument.Instrument as TGAInstrument;
        if (_tgaInstrument != null)
        {
          if (!_tgaInstrument.Standards.StandardsDic.ContainsKey(materialId))
            throw new ArgumentException(
                String.Format("The specified material [{0}] does not exist", materialId), "materialId");
        }
      }

      ReferenceMaterial = iiAccessor.GetInstString(materialId, null);
      RampRate = rampRate;
      PanNumber = panNumber;
    }

    /// <summary>
    /// Gets or sets the reference material name.
    /// </summary>
    public string ReferenceMaterial { get; set; }

    public float MeltTemp { get; set; }

    public float LowerLimit { get; set; }

    public float UpperLimit { get; set; }

    public int PanNumber { get { return _panNumber; } set { _panNumber = value; } }

    public float RampRate
    {
      get { return _rampRate; }
      set
      {
        _rampRate = value;

        // With no reference material or no TGA instrument, the previous MeltTemp is reused.
        if (!String.IsNullOrEmpty(ReferenceMaterial))
        {
          if (_tgaInstrument != null)
          {
            // MaterialNamesIDs maps a material name to its ID; an unknown name is reported through
            // a notification without a dialog and then thrown.
            if (!_tgaInstrument.Standards.MaterialNamesIDs.Keys.Contains(ReferenceMaterial))
            {
              string message = string.Format(Strings.CalLimit_RampRate_Information_for__0__does_not_exist_, ReferenceMaterial);
              MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 0x486, message, null, false);
              throw new Exception(message);
            }
            String materialId = _tgaInstrument.Standards.MaterialNamesIDs[ReferenceMaterial];
            MeltTemp = _tgaInstrument.Standards.StandardsDic[materialId].UserTemperature;
          }
        }

        // For example, melt 156.6 at rate 10 gives 106.6 to 206.6; a rate of 0.5 or less uses a
        // fixed ±2.5 window.
        if (_rampRate > .5)
        {
          LowerLimit = MeltTemp - (5 * _rampRate);
          UpperLimit = MeltTemp + (5 * _rampRate);
        }
        else
        {
          LowerLimit = MeltTemp - (2.5f);
          UpperLimit = MeltTemp + (2.5f);
        }

        // Adding 2.5 and truncating rounds positive values to the nearest multiple of 5: 206.6
        // becomes 205 and 106.6 becomes 105.
        UpperLimit = (int)((UpperLimit + 2.5) / 5) * 5;
        LowerLimit = (int)((LowerLimit + 2.5) / 5) * 5;

        int[] limits = GetLimits();

        // Index 1 of GetLimits is the maximum and index 0 the minimum.
        if (UpperLimit > limits[1]) UpperLimit = limits[1];
        if (LowerLimit < limits[0]) LowerLimit = limits[0];
      }
    }

    public static int[] GetLimits()
    {
      return new[] { 35, 1200 };
    }

    /// <summary>
    /// Pan 1 applies when the constructor is given no pan number.
    /// </summary>
    private int _panNumber = 1;
  }
}
