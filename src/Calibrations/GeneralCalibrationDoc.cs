#region Using Statements

using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral.Calibrations;

#endregion Using Statements

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  /// <summary>
  /// The General calibration doc.
  /// </summary>
  class GeneralCalibrationDoc : ThermalCalibrationBaseDoc
  {
    /// <summary>
    /// Passes the general calibration tab type to the base; the AppViewType override below returns
    /// the same value and must be kept in step with it.
    /// </summary>
    public GeneralCalibrationDoc()
      : base(Utils.AppViewType.GeneralCalibrationTab, typeof(TgaAppViewFactory))
    {
    }

    #region Overrides of ThermalCalibrationDocBase

    /// <summary>
    /// Identifies this document as the general calibration document to callers that switch on the
    /// document type.
    /// </summary>
    public override ThermalCalibrationDocumentType DocumentType
    {
      get { return ThermalCalibrationDocumentType.General; }
    }

    /// <summary>
    /// Gets or sets the DocumentName
    /// </summary>
    public override string FileName
    {
      get { return Resources.CalibrationDataTitle; }
      // Assignments are ignored, so the name always comes from the resource title, whatever the
      // base class or callers set.
      set
      {
        //hide the call
      }
    }

    /// <summary>
    /// recipe doc != app view type
    /// </summary>
    protected override Utils.AppViewType AppViewType
    {
      get { return Utils.AppViewType.GeneralCalibrationTab; }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Title.
    /// </summary>
    public static string DocumentTitle
    {
      // Same resource as FileName, so the listed title and the document name always match.
      get { return Resources.CalibrationDataTitle; }
    }

    /// <summary>
    /// Gets the Thermoanalysis Documents Description.
    /// </summary>
    public static string DocumentDescription
    {
      get { return Resources.CalViewerToolTip; }
    }

    /// <summary>
    /// Gets the Document Image.
    /// </summary>
    public static System.Drawing.Image DocumentImage
    {
      get { return Resources.General16; }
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
        // The 16 pixel image is built from the shared static DocumentImage, so the icon for this
        // document is changed in one place only.
        return MakeFullImage(DocumentImage);
      }
    }

    #endregion Properties

    #endregion
  }
}
