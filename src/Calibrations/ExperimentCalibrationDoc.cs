/*
 * Describes the experiment calibration document for the Curie-point setup. It ties the document to
 * the ExperimentCalibration view type and the TGA view factory, and it takes its type, title,
 * description and icon from resources. The FileName getter always returns the fixed title
 * resource, while the setter still passes values to the base.
 */
using System.Drawing;

using CalroVex.ThermalResources.Properties;

using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
	internal class ExperimentCalibrationDoc : ThermalCalibrationBaseDoc
	{
		public ExperimentCalibrationDoc() : base(AppViewType.ExperimentCalibration, typeof(TgaAppViewFactory)) { }

		public override ThermalCalibrationDocumentType DocumentType
		{
			get { return ThermalCalibrationDocumentType.ExperimentCalibration; }
		}

		public override string FileName
		{
			get { return Resources.CalExperimentSetTitleCurie; }
			set { base.FileName = value; }
		}

		protected override AppViewType AppViewType
		{
			get { return AppViewType.ExperimentCalibration; }
		}

		public static string DocumentTitle
		{
			get { return Resources.CalExperimentSetTitleCurie; }
		}

		public static string DocumentDescription
		{
			get { return Resources.CalExperimentFlyOverCurie; }
		}

		public static Image DocumentImage
		{
			get { return Resources.General16; }
		}

		public override Image Image16
		{
			get { return MakeFullImage(ExperimentCalibrationDoc.DocumentImage); }
		}
	}
}
