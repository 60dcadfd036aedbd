/*
 * View settings for the bulb check tab: they carry the view type the factory matches, link to
 * their tab through PhysicalView, and serialize as a versioned header with no content fields.
 */
using System;
using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Diagnostics
{
	public class IRBulbCheckViewSettings : AppViewSettingsBase
	{
		/// <summary>
		/// The view type the view factory matches to build an IR bulb check tab.
		/// </summary>
		public IRBulbCheckViewSettings() : base((int)AppViewType.IrBulbCheck)
		{
		}
        #region IFastSerializable Members

        /// <summary>
        /// Reads content only when PreRead succeeds, then PostRead; PreRead's result is returned
        /// either way, all under the Key lock.
        /// </summary>
        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            lock (Key)
            {
                var helper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);
                byte thisVersion;
                int thisByteCount;
                var ret = helper.PreRead(out thisVersion, out thisByteCount);

                if (ret)
                {
                    FastReadContent(reader, log, thisVersion, thisByteCount, o);
                    helper.PostRead();
                }
                return ret;
            }
        }
        /// <summary>
        /// Writes the type id and version header, the empty content, then the closing part, under
        /// the same lock as reading.
        /// </summary>
        public override void FastWrite(BinaryWriter writer, object o)
        {
            lock (Key)
            {
                var helper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);
                helper.PreWrite();

                FastWriteContent(writer, o);
                helper.PostWrite();
            }
        }
        #endregion

        #region FastSerialization Methods

        /// <summary>
        /// Holds no fields, so nothing is read from the stream for any version.
        /// </summary>
        private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
		{
			return true;
		}

		private void FastWriteContent(BinaryWriter writer,object o)
		{
		}
		#endregion

		#region Private Fields

		// Version Constants.
		const short OBJECT_TYPE_ID = 0;
		/// <summary>
		/// Written into the header by FastWrite through the Version property.
		/// </summary>
		const byte VERSION_1 = 1;

		#endregion

		#region Private Properties

		private Int16 ObjectTypeId { get { return OBJECT_TYPE_ID; } }
		private byte Version { get { return VERSION_1; } }

		#endregion

		// This method connects the TAB to the settings and visa versa.
		public void ConnectView(IAppView tab)
		{
			// Lets the settings reach their tab; the tab clears this through DisconnectView when
			// disposed.
			PhysicalView = tab;
		}
		public void DisconnectView()
		{
			PhysicalView = null;
		}

	}
}
