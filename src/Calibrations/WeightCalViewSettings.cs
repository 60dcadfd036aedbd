#region using ...

using System;
using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.Utils;
using IAppViewSettings = CalroVex.Utils.IAppViewSettings;
using Strings = CalroVex.ThermalResources.Properties.Resources;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalGeneral;

#endregion using ...

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  /// <summary>
  /// This class holds the AppViewSettings which are visible state ...
  /// </summary>
  public class WeightCalViewSettings : AppViewSettingsBase
  {
    #region Constructors
    
    /// <summary>
    /// Constructor.
    /// </summary>
    public WeightCalViewSettings()
      : base((int)Utils.AppViewType.WeightCalibrationTab)
    {
    }
    #endregion Constructors

    /// <summary>
    /// Locks on Key so a read and a write of the same settings cannot interleave.
    /// </summary>
    public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
    {
      lock (Key)
      {
        FastSerializationReadHelper2 helper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);
        byte thisVersion;
        int thisByteCount;
        // The helper reads the stored version and byte count; the content is read only when this
        // succeeds.
        bool okRead = helper.PreRead(out thisVersion, out thisByteCount);
        if (okRead)
        {
          FastReadContent(reader, log, thisVersion, thisByteCount, o);
          // Lets the helper end the block in step with the byte count it read first.
          helper.PostRead();
        }
        // The caller gets false when the header could not be read; content is never read in that
        // case.
        return okRead;
      }
    }

    public override void FastWrite( BinaryWriter writer, object o )
    {
      lock (Key)
      {
        // Type id and version are written first so FastRead can check them on load.
        FastSerializationWriteHelper2 helper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);
        helper.PreWrite();
        FastWriteContent(writer, o);
        helper.PostWrite();
      }
    }

    /// <summary>
    /// Reads nothing, so data saved under any version loads as an empty settings object.
    /// </summary>
    bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
    {
      // not required as of now.

      return true;
    }

    void FastWriteContent(BinaryWriter writer, object o)
    {
      //nothing to write now.
    }

    short ObjectTypeId
    {
      get
      {
        // Type id written in the header by FastWrite and checked again by FastRead.
        return 0;
      }
    }

    byte Version
    {
      get
      {
        // Must change whenever FastWriteContent starts writing fields, so older saved data can
        // still be read.
        return 1;
      }
    }

    /// <summary>
    /// Associate provided view with this settings instance.
    /// </summary>
    /// <param name="tab"></param>
    public void ConnectView(IAppView tab)
    {
      this.PhysicalView = tab;
    }

    /// <summary>
    /// Make sure the settings do not have a bound view.
    /// </summary>
    public void DisconnectView()
    {
      // Clears the link so the settings no longer refer to a disposed tab.
      this.PhysicalView = null;
    }
  }
}
