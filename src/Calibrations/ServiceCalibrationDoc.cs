#region Using Statements

using System;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral.Calibrations;

#endregion Using Statements

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  /// <summary>
  /// The service calibration doc.
  /// </summary>
  class ServiceCalibrationDoc : ThermalCalibrationBaseDoc
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceCalibrationDoc"/> class.
    /// </summary>
    public ServiceCalibrationDoc()
      : base(Utils.AppViewType.ServiceCalibrationTab, typeof(TgaAppViewFactory))
    {
      // Has no effect because the sealed setter ignores the value; the name comes from the getter
      // alone.
      FileName = Resources.ServiceCalibrationTitle;
    }

    #region Overrides of ThermalCalibrationDocBase

    public override ThermalCalibrationDocumentType DocumentType
    {
      get { return ThermalCalibrationDocumentType.Service; }
    }

    /// <summary>
    /// Gets or sets the DocumentName
    /// </summary>
    public sealed override string FileName
    {
      get { return Resources.ServiceCalibrationTitle; }
      // Ignores assignments, including the one in the constructor, so the name stays fixed to the
      // service title; being sealed, no subclass can restore a writable name.
      set
      {
        //hide the base call
      }
    }

    /// <summary>
    /// recipe doc != app view type
    /// </summary>
    protected override Utils.AppViewType AppViewType
    {
      // Must agree with the tab type passed to the base constructor.
      get { return Utils.AppViewType.ServiceCalibrationTab; }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Title.
    /// </summary>
    public static string DocumentTitle
    {
      // The title differs from FileName: the list shows the item name, while the open document
      // shows the service title.
      get { return Resources.ServiceCalibrationItemName; }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Description.
    /// </summary>
    public static string DocumentDescription
    {
      get { return Resources.ServiceCalibrationDescription; }
    }

    /// <summary>
    /// Gets the Document Image.
    /// </summary>
    public static System.Drawing.Image DocumentImage
    {
      get { return Resources.toolbox16; }
    }

    #region Private Functions

    /// <summary>
    /// Gets the image 16 x 16.
    /// </summary>
    /// <exception cref="ArgumentNullException"><c>ArgumentNullException</c>.</exception> 
    public override System.Drawing.Image Image16
    {
      get
      {
        // Built from the shared static image so the list icon and the tab icon stay the same.
        return MakeFullImage(DocumentImage);
      }
    }

    #endregion Properties

    #endregion
  }
}
