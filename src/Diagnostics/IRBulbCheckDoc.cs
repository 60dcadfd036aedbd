/*
 * Describes the IR bulb check as a diagnostic calibration document: it opens the IR bulb check app
 * view through the TGA view factory, reports a fixed type, context, file name and document type,
 * and exposes static title, description and image that the document manager reads when building
 * its menu settings.
 */
using System.Drawing;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Diagnostics
{
    class IRBulbCheckDoc : ThermalCalibrationBaseDoc
    {
        public IRBulbCheckDoc() : base(AppViewType.IRBulbCheckApp, typeof(TgaAppViewFactory))
        {
        }

        public override int Type
        {
            get { return (int)FilterType.Diagnostic; }
        }

        public override string Context
        {
            get { return "Diagnostics"; }
        }

        /// <summary>
        /// The getter always returns the resource title, so a value given to the setter goes to the
        /// base but is not read back here.
        /// </summary>
        public override string FileName
        {
            get { return Resources.IRBulbDiagnosticTitle; }
            set { base.FileName = value; }
        }

        /// <summary>
        /// The manager's lookup matches on this value, so it reuses one open instance per type.
        /// </summary>
        public override ThermalCalibrationDocumentType DocumentType
        {
            get
            {
                return ThermalCalibrationDocumentType.IRBulbCheck;
            }
        }

        protected override AppViewType AppViewType
        {
            get
            {
                return AppViewType.IRBulbCheckApp;
            }
        }

        /// <summary>
        /// Static so the menu can be listed before any document instance exists.
        /// </summary>
        public static string DocumentTitle
        {
            get { return Resources.IRBulbDiagnosticName; }

        }

        public static string DocumentDescription
        {
            get { return Resources.IRBulbDiagnosticDescription; }
        }

        public static Image DocumentImage
        {
            get { return Resources.lightbulb; }
        }

        public override Image Image16
        {
            get { return MakeFullImage(DocumentImage); }
        }

    }
}
