/*
 * Describes the preweigh calibration document. It binds the document to the PreweighCal view type
 * and the TGA view factory and reports its document type as TestPreweigh. Title, description, list
 * name and icon come from resources, and the FileName getter always returns the fixed title, even
 * after a value is set through the base.
 */
using System.Drawing;

using CalroVex.ThermalResources.Properties;

using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
	internal class PreweighCalDoc : ThermalCalibrationBaseDoc
	{
		public PreweighCalDoc() : base(AppViewType.PreweighCal, typeof(TgaAppViewFactory)){}

		public override ThermalCalibrationDocumentType DocumentType
		{
            get { return ThermalCalibrationDocumentType.TestPreweigh; }
		}

        public override string FileName
        {
            get { return Resources.TGAPreweighTitle; }
            set { base.FileName = value; }
        }

        public static string DocumentDescription
        {
            get { return Resources.TGAPreweighDescription; }
        }

        protected override AppViewType AppViewType
        {
            get { return AppViewType.PreweighCal; }
        }

        public static string DocumentTitle
        {
            get { return Resources.TGAPreweighItemName; }
        }


        public static Image DocumentImage
        {
            get { return Resources.scales__2_2; }
        }

        public override Image Image16
        {
            get { return MakeFullImage(PreweighCalDoc.DocumentImage); }
        }
	}
}
