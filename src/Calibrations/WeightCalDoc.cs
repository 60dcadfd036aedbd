#region Using Statements

using System;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral.Calibrations;

#endregion Using Statements

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  /// <summary>
  /// Document for Weight calibration
  /// </summary>
  class WeightCalDoc : ThermalCalibrationBaseDoc
  {
    /// <summary>
    /// Opens the weight calibration tab through the TGA view factory; AppViewType below must return
    /// the same tab type.
    /// </summary>
    public WeightCalDoc()
      : base(Utils.AppViewType.WeightCalibrationTab, typeof(TgaAppViewFactory))
    {
    }

    #region Overrides of ThermalCalibrationDocBase

    public override ThermalCalibrationDocumentType DocumentType
    {
      get { return ThermalCalibrationDocumentType.Weight; }
    }

    /// <summary>
    /// Fixed context string for this document; it is the only document type here that overrides
    /// Context.
    /// </summary>
    public override string Context
    {
      get { return "Calibration"; }
    }

    /// <summary>
    /// Gets or sets the DocumentName
    /// </summary>
    public override string FileName
    {
      get { return Resources.TGAWeightCalTitle; }
      // Assignments are ignored so the document name always comes from the weight calibration
      // resource title.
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
        return Resources.TGAWeightCalDescription;
      }
    }

    #region Overrides of ThermalCalibrationDocBase

    /// <summary>
    /// Gets the app view type.
    /// </summary>
    /// <value>The app view type.</value>
    protected override Utils.AppViewType AppViewType
    {
      get { return Utils.AppViewType.WeightCalibrationTab; }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Title.
    /// </summary>
    public static string DocumentTitle
    {
      // The title is the item name, not the FileName title, so the two may differ.
      get { return Resources.TGAWeightCalItemName; }
    }

    /// <summary>
    /// Gets the Document Image.
    /// </summary>
    public static System.Drawing.Image DocumentImage
    {
      get { return Resources.weight16; }
    }

    /// <summary>
    /// Gets the image 16 x 16.
    /// </summary>
    /// <exception cref="ArgumentNullException"><c>ArgumentNullException</c>.</exception> 
    public override System.Drawing.Image Image16
    {
      get
      {
        // Shares the static image with the document list so both icons stay the same.
        return MakeFullImage(DocumentImage);
      }
    }

    #endregion Properties

    #endregion
  }
}
