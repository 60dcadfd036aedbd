/*
 * Holds the FTIR data read by ResultsFileLoaderTGAFTIR as a TGA-range results file whose
 * instrument type is TGAFTIR. It adds no fields of its own: serialization wraps the base content
 * in a header carrying type id 12551 and version 1, the same id the factory maps back to this
 * class. Every override takes the lock on Key.
 */
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// "Native" file.
    /// Results file acts as a passthru for data recevied from the instrument.
    /// </summary>
    public class ResultsFileTGAFTIR : ResultsFile
    {
        #region ctor

        public ResultsFileTGAFTIR()
        {
            // The thermal variable definitions are loaded before anything else, so that variables
            // such as FTIRIntensity can be added to the zone by the loader.
            ThermalVariablesLoader.Instance.EnsureLoaded();

            CreateDefault();
        }

        #endregion ctor

        #region ResultsFile

        #region ResultsFile overrides
        public override InstrumentRange InstrumentRange
        {
            get { return InstrumentRange.TGA; }
        }

        public void CreateDefault()
        {
            lock (Key)
            {
                InstrumentType = InstrumentType.TGAFTIR;
            }
        }

        public override void SetDefaults()
        {
            lock (Key)
            {
                // CreateDefault runs after the base defaults, so InstrumentType is TGAFTIR once
                // defaults are set.
                base.SetDefaults();
                CreateDefault();
            }
        }

        #endregion ResultsFile overrides


        #region IResultsInfo
        public override bool ShouldAddView(ResultsZone zone)
        {
            lock (Key)
            {
                CheckParameter.ForNull(zone, null);
                // Every non-null zone gets a view; a null zone is rejected by the check.
                return true;
            }
        }
        #endregion IResultsInfo

        #region IResultsFactory
        public override ResultsMatrixCalculator CreateCalculator(ResultsMatrix matrix)
        {
            lock (Key)
            {
                CheckParameter.ForNull(matrix, null);
                return new ResultsMatrixCalculatorThermal(matrix);
            }
        }

        #endregion IResultsFactory


        #region FastSerializable
        public override bool FastRead(System.IO.BinaryReader reader, IFastSerializationLog log, object o)
        {
            lock (Key)
            {
                // The helper reads and checks the header against this class's type id and version
                // before any content is read.
                FastSerializationReadHelper2 fastReadhelper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);

                byte thatVersion;
                int byteCount;
                bool isValid = fastReadhelper.PreRead(out thatVersion, out byteCount);

                if (isValid)
                {
                    isValid = FastReadContent(reader, log, thatVersion, byteCount, o);
                    // PostRead runs only after a valid header and content read; on a failed header
                    // the result is false and nothing more is read.
                    fastReadhelper.PostRead();
                }

                return isValid;
            }
        }

        public override void FastWrite(BinaryWriter writer, object o)
        {
            lock (Key)
            {
                FastSerializationWriteHelper2 fastWriteHelper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);

                fastWriteHelper.PreWrite();
                FastWriteContent(writer, o);
                fastWriteHelper.PostWrite();
            }
        }

        // Data passthru, no additional persistence
        private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            return base.FastRead(reader, log, o);
        }

        private void FastWriteContent(BinaryWriter writer, object o)
        {
            base.FastWrite(writer, o); 
        }

        private short ObjectTypeId
        {
            // This id must stay equal to the one ResultsFileFactory.CreateResultsFile maps to this
            // class, or saved FTIR files would not load back as this type.
            get { return 12551; }
        }

        private byte Version
        {
            get { return 1; }
        }

        #endregion FastSerializable


        #region ICloneable
        public override object Clone()
        {
            lock (Key)
            {
                // A fresh instance, with TGAFTIR already set by its constructor, receives the base
                // state through CopyFrom.
                ResultsFile newObject = new ResultsFileTGAFTIR();
                newObject.CopyFrom(this);
                return newObject;
            }
        }
        #endregion ICloneable
        #endregion ResultsFile
    }
}
