/*
 * Holds view settings for the punch cycle test view that carry no data of their own. FastWrite and
 * FastRead run under a lock on the base key and wrap the empty content between the helper's header
 * and trailer calls, using type id 0 and version 1. ConnectView and DisconnectView set and clear
 * the base PhysicalView.
 */
using System;
using System.IO;

using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    public class PunchCycleTestViewSettings : AppViewSettingsBase
    {
        public PunchCycleTestViewSettings() : base((int)AppViewType.PunchCycleTest)
        {
        }

		#region FastReadWrite
		public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
		{
			lock (base.Key)
			{
                FastSerializationReadHelper2 fsrContent = new FastSerializationReadHelper2(this.ObjectTypeId, this.Version, reader, log, this );
				byte thisVersion;
				int thisByteCount;
				// The header's version and byte count go to FastReadContent; when the header is
				// invalid, the content and PostRead are skipped and false is returned.
				bool validContent = fsrContent.PreRead(out thisVersion, out thisByteCount);
				if (validContent)
				{
					FastReadContent(reader, log, thisVersion, thisByteCount, o );				

					fsrContent.PostRead();
				}
				return validContent;
			}
		}
		public override void FastWrite(BinaryWriter writer, object o)
		{
			lock (base.Key)
			{
				// Establish the helper
                FastSerializationWriteHelper2 fsrContent = new FastSerializationWriteHelper2(this.ObjectTypeId, this.Version, writer);
						
				fsrContent.PreWrite();

				FastWriteContent(writer, o );

				fsrContent.PostWrite();
			}
		}
	
		private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
		{
			return true;
		}

		private void FastWriteContent(BinaryWriter writer, object o )
		{
		}
		#endregion

		#region Public FastSerialized Properties
		private short ObjectTypeId	{ get { return 0; } }
		private byte Version		{ get { return 1; } }
		#endregion


		public void ConnectView(IAppView tab)
        {
            base.PhysicalView = tab;
        }

        public void DisconnectView()
        {
            base.PhysicalView = null;
        }

    }
}
