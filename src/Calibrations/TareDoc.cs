using System;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral.Calibrations;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  /// <summary>
  /// Tare doc.
  /// </summary>
  class TareDoc : ThermalCalibrationBaseDoc
  {
    /// <summary>
    /// Opens the tare tab through the TGA view factory; AppViewType below must match.
    /// </summary>
    public TareDoc()
      : base(Utils.AppViewType.TareTab, typeof(TgaAppViewFactory))
    {
    }

    #region Overrides of ThermalCalibrationDocBase

    public override ThermalCalibrationDocumentType DocumentType
    {
      get { return ThermalCalibrationDocumentType.Tare; }
    }

    /// <summary>
    /// Gets or sets the DocumentName
    /// </summary>
    public override string FileName
    {
      get { return Resources.TGATareTitle; }
      // Assignments are ignored so the tare document name always comes from the resource title.
      set
      {
        //hide the call
      }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Description.
    /// </summary>
    public static string DocumentDescription
    {
      get
      {
        return Resources.TGATareDescription;
      }
    }

    /// <summary>
    /// recipe doc != app view type
    /// </summary>
    protected override Utils.AppViewType AppViewType
    {
      get { return Utils.AppViewType.TareTab; }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Title.
    /// </summary>
    public static string DocumentTitle
    {
      // The item name is used in lists, separate from the FileName title.
      get { return Resources.TGATareItemName; }
    }

    /// <summary>
    /// Gets the Document Image.
    /// </summary>
    public static System.Drawing.Image DocumentImage
    {
      // Returns the 32 pixel pan image; Image16 passes it through MakeFullImage.
      get { return Resources.Pan32; }
    }

    /// <summary>
    /// Gets the image 16 x 16.
    /// </summary>
    /// <exception cref="ArgumentNullException"><c>ArgumentNullException</c>.</exception> 
    public override System.Drawing.Image Image16
    {
      get
      {
        return MakeFullImage(DocumentImage);
      }
    }

    #endregion
  }
}
