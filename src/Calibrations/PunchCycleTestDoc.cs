/*
 * Describes the punch cycle test document. It binds the document to the PunchCycleTest view type
 * and the TGA view factory and reports its document type as TestPunchCycle. Title, description,
 * list name and icon all come from resources, and the FileName getter always returns the fixed
 * title, whatever value was passed to the base setter.
 */
using System.Drawing;

using CalroVex.ThermalResources.Properties;

using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
	internal class PunchCycleTestDoc : ThermalCalibrationBaseDoc
	{
		public PunchCycleTestDoc() : base(AppViewType.PunchCycleTest, typeof(TgaAppViewFactory)){}

		public override ThermalCalibrationDocumentType DocumentType
		{
            get { return ThermalCalibrationDocumentType.TestPunchCycle; }
		}

        public override string FileName
        {
            get { return Resources.PunchCycleTestTitle; }
            set { base.FileName = value; }
        }

        public static string DocumentDescription
        {
            get { return Resources.CycleTestDescription; }
        }

        protected override AppViewType AppViewType
        {
            get { return AppViewType.PunchCycleTest; }
        }

        public static string DocumentTitle
        {
            get { return Resources.PunchCycleTestItemName; }
        }


        public static Image DocumentImage
        {
            get { return Resources.punch16; }
        }

        public override Image Image16
        {
            get { return MakeFullImage(PunchCycleTestDoc.DocumentImage); }
        }
	}
}
