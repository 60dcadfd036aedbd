using System;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// Results file handler for TGA instrument.
    /// </summary>
	public class ResultsFileTGAPunchForce : ResultsFile
	{
        /// <summary>
        /// Constructor.
        /// </summary>
		public ResultsFileTGAPunchForce ()
		{
            // Thermal variables are loaded before the defaults are set, so every new instance,
            // clones included, starts with them available.
            ThermalVariablesLoader.Instance.EnsureLoaded();
            CreateDefault();
		}

        /// <summary>
        /// InstrumentRange entry.
        /// </summary>
        public override InstrumentRange InstrumentRange
        {
            get 
            {
                return InstrumentRange.NGTGADualRange;
            }
        }

        /// <summary>
        /// Initialize this object with default info.
        /// </summary>
        public void CreateDefault()
        {
            // The same lock guards every member, so setting the instrument type cannot interleave
            // with a save, load or clone on another thread.
            lock (Key)
            {
                InstrumentType = CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral.InstrumentType.NG_TGADMA;                
            }
        }

        /// <summary>
        /// Set default values.
        /// </summary>
        public override void SetDefaults()
        {
            lock (Key)
            {
                // Base defaults are restored first and the instrument type is applied after, so a
                // reset always ends as NG_TGADMA.
                base.SetDefaults();
                CreateDefault();
            }
        }

        /// <summary>
        /// Determine whether view should be shown for certain zone.
        /// </summary>
        /// <param name="zone">Zone on interest.</param>
        /// <returns>True if views should be shown.</returns>
        public override bool ShouldAddView(ResultsZone zone)
        {
            lock (Key)
            {
                // Views are allowed for every zone; only a null zone is rejected.
                CheckParameter.ForNull(zone);

                return true;
            }
        }

        /// <summary>
        /// Create appropriate results matrix calculator for this results file type.
        /// </summary>
        /// <param name="matrix">Results matrix to be based on</param>
        /// <returns>A results matrix calcuator.</returns>
        public override ResultsMatrixCalculator CreateCalculator(ResultsMatrix matrix)
        {
            lock (Key)
            {
                CheckParameter.ForNull(matrix);

                // Punch-force results use the general thermal calculator; no calculator specific
                // to this type exists.
                return new ResultsMatrixCalculatorThermal(matrix);
            }
        }

        /// <summary>
        /// Read this object from a fast serialization stream.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <param name="log">Fast serialization log.</param>
        /// <param name="o">Optional parameter to pass in</param>
        /// <returns>True if object was successfully read.</returns>
        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            lock (Key)
            {
                FastSerializationReadHelper2 readHelper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);

                byte thisVersion;
                int thisByteCount;

                // PreRead reports whether the stream holds this type's header; the content is read
                // and PostRead called only when it does, and a false result is returned without
                // touching the fields.
                bool readSuccess = readHelper.PreRead(out thisVersion, out thisByteCount);

                if (readSuccess)
                {
                    // A failed base read still leads to PostRead, and to a false return.
                    readSuccess = FastReadContent(reader, log, thisVersion, thisByteCount, o);

                    readHelper.PostRead();
                }
                                    
                return readSuccess;
           }
        }

        /// <summary>
        ///  Write this object to a fast serialization stream.
        /// </summary>
        /// <param name="writer">Writer.</param>
        /// <param name="o">Optional parameter to pass in</param>
        public override void FastWrite(BinaryWriter writer, object o)
        {
            lock (Key)
            {
                // The header written here carries ObjectTypeId and Version, which FastRead checks
                // on load, so both must stay in step with what existing files hold.
                FastSerializationWriteHelper2 writeHelper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);

                writeHelper.PreWrite();

                // The base state is written inside this type's header and footer, mirroring
                // FastReadContent, so writes and reads must keep the same order.
                FastWriteContent(writer, o);

                writeHelper.PostWrite();
            }
        }

        /// <summary>
        /// Read the object state.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <param name="log">Fast serialization log.</param>
        /// <param name="thisVersion">Version of object.</param>
        /// <param name="thisByteCount">Size of object.</param>
        /// <param name="o">Optional parameter to pass in</param>
        /// <returns>True if object was successfully read.</returns>
        private bool FastReadContent(
            BinaryReader reader,
            IFastSerializationLog log,
            byte thisVersion,
            int thisByteCount,
            object o)
        {
            //
            //  Read in fields.
            //
            return base.FastRead(reader, log, o);
        }

        /// <summary>
        /// Write object state.
        /// </summary>
        /// <param name="writer">Writer.</param>
        /// <param name="o">Optional parameter to pass in</param>
        private void FastWriteContent(BinaryWriter writer, object o)
        {
            base.FastWrite(writer, o);
        }

        /// <summary>
        /// ID used to identify object.
        /// </summary>
        private short ObjectTypeId
        {
            // This ID tags the object in saved files; changing it stops files already written from
            // loading as this type.
            get { return (short)FastSerializationTypeIds.ResultsFileCalroVexTGAPunchForce; }
        }

        /// <summary>
        /// Version of this object.
        /// </summary>
        private byte Version
        {
            // Raising this number changes the header of every file written from then on;
            // FastReadContent receives the stored version and would need to branch on it before
            // new fields are added.
            get { return 1; }
        }

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns>A copy of this.</returns>
        public override object Clone()
        {
            lock (Key)
            {
                // The new instance runs the constructor's defaults first, and CopyFrom then
                // overwrites them with this object's state.
                ResultsFile clone = new ResultsFileTGAPunchForce();

                clone.CopyFrom(this);

                return clone;
            }
        }
    }
}
