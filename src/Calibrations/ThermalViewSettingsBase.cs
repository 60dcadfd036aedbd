/*
 * Base view settings for thermal calibrations: it holds the calibration ID, pan type, gas type,
 * heating rate and validity, and copies them into a calibration data record. FastRead and
 * FastWrite lock Key, wrap the content in a header of the object type ID and version, and pass the
 * body to the virtual FastReadContent and FastWriteContent, which subclasses override. ConnectView
 * and DisconnectView set and clear PhysicalView.
 */
using System;
using System.IO;
using System.Drawing.Design;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Utils;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.XmlRpc.BaseInterface;




namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    public class ThermalViewSettingsBase : AppViewSettingsBase
    {

        /// <summary>
        /// Signature for a callback that carries whether the calibration is valid.
        /// </summary>
        public delegate void ResultsChanged(bool validCalibration);
		/// <summary>
		/// Written into the serialization header; stays 0 unless a subclass assigns it.
		/// </summary>
		protected short objTypeId; 

        #region properties
        public System.Guid CalibrationId { get; set; }
        public string PanType { get; set; }
        public string GasType { get; set; }
        public double HeatingRate { get; set; }
        public bool ValidCalibration { get; set; }
        #endregion

        #region methods

        /// <summary>
        /// Each settings object gets its own random CalibrationId; heating rate starts at 0.
        /// </summary>
        public ThermalViewSettingsBase(AppViewType viewType) : base((int)viewType)
        {
            CalibrationId = System.Guid.NewGuid();
            PanType = "TGA.PanType.Aluminum";
            GasType = "Common.GasType.None";
            HeatingRate = 0.0;
        }

        /// <summary>
        /// Records filled from the same settings share experimentGuid, taken from CalibrationId,
        /// but each gets a new calibrationGuid; the heating rate is narrowed to float.
        /// </summary>
        public void FillCalDetails(dbBaseCalData calData)
		{
			calData.datetime      = System.DateTime.Now;
            calData.experimentGuid = CalibrationId.ToString();
            calData.calibrationGuid= System.Guid.NewGuid().ToString();
            calData.panType       = PanType;
            calData.purgeGas      = GasType;
			calData.heatingRate   = (float) HeatingRate;
		}

        /// <summary>
        /// just call fast read content
        /// </summary>
		public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o) 
		{
			lock (Key)
			{

				FastSerializationReadHelper2 rdr = new FastSerializationReadHelper2(
					ObjectTypeId,
					Version,
					reader,
					log,this); //context is this object.

				byte thisVersion;
				int  thisByteCount;
				// PreRead gives the stored version and byte count; content is read, and PostRead
				// called, only when the header reads correctly.
				bool okRead = rdr.PreRead(out thisVersion,out thisByteCount);
				if (okRead)
				{
					FastReadContent(reader, log,thisVersion,thisByteCount, o);
					rdr.PostRead();
				}
				return okRead;
			}
		}

		public override void FastWrite(BinaryWriter writer,object o)
		{
			lock(Key)
			{
				FastSerializationWriteHelper2 wtr = new FastSerializationWriteHelper2(
					ObjectTypeId,
					Version,
					writer);
				wtr.PreWrite();
				FastWriteContent(writer,o);
				wtr.PostWrite();
			}
        }



        /// <summary>
        /// do the fast read
        /// </summary>
        protected virtual bool FastReadContent(BinaryReader reader,
			   IFastSerializationLog log,
			   byte thisVersion, int thisByteCount, object o)
        {
            // The base class stores no content of its own.
            return true;
        }

        protected virtual void FastWriteContent(BinaryWriter writer, object o)
        {
        }


        #endregion
        #region System member properties
        // Property ObjectTypeId
        private short ObjectTypeId
        {
            get { return objTypeId; }
        }

        private byte Version
        {
            // Both read and write helpers get version 1.
            get { return 1; }
        }
        #endregion


        /// <summary>
        /// connect a view tab (without doc)
        /// </summary>
        /// <param name="tab"></param>
        public void ConnectView(IAppView tab)
        {            
                PhysicalView = tab;            
        }

        public void DisconnectView()
        {            
                PhysicalView = null;            
        }


    }
}
