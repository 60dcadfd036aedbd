using System;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalCommon;

namespace CalroVex.ThermalInstruments.NGTGA {
    public class ResultsFileTGAMassSpec : ResultsFile {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResultsFileTGAMassSpec() {
            // Required to make these variables "Loaded" during the results file construction,
            // as they are otherwise never loaded when this code expects them to be
            // (e.g. CreateCalculator() is dependent upon finding the Experiment Mode variable)
            ThermalVariablesLoader.Instance.EnsureLoaded();

            CreateDefault();
        }

        #region IGUIDocument Members

        #region IResultsFileDescription Members
        public override InstrumentRange InstrumentRange {
            get {
                return InstrumentRange.CascadeCore;
            }
        }

        /// <summary>
        /// Create or reset this class
        /// </summary>
        public void CreateDefault()
        {
            // CreateDefault only sets the instrument type; the base members are reset by
            // SetDefaults, which calls base.SetDefaults first so this type is applied after the
            // base reset.
            lock (this.Key)
            {
                this.InstrumentType = InstrumentType.NGTGA;
            }
        }

        /// <summary>
        /// Set Defaults
        /// </summary>
        public override void SetDefaults()
        {
            lock (this.Key)
            {
                base.SetDefaults();
                this.CreateDefault();
            }
        }

        #endregion

        #region View Members

        /// <summary>
        /// Should the view in question be added to this document?
        /// </summary>
        /// <param name="zone">Zone in question</param>
        /// <returns>True if the view should be added, false otherwise</returns>
        public override bool ShouldAddView(ResultsZone zone)
        {
            lock (this.Key)
            {
                // The null check runs first so that a null zone throws; every non-null zone gets a
                // view.
                CheckParameter.ForNull(zone, null);

                return true;
            }
        }

        #endregion // View Members

        #endregion // IGUIDocument Members

        #region ResultsFile Members

        #region Calculator
        /// <summary>
        /// Creates the calculator
        /// </summary>
        /// <param name="matrix">Matrix</param>
        /// <returns>Calculator</returns>
        public override ResultsMatrixCalculator CreateCalculator(ResultsMatrix matrix)
        {
            lock (this.Key)
            {
                CheckParameter.ForNull(matrix, null);

                // The thermal calculator is used, so mass spec zones get the same derived-variable
                // handling as thermal data.
                return new ResultsMatrixCalculatorThermal(matrix);
            }
        }
        #endregion Calculator

        #region FastSerialization

        /// <summary>
        /// Read the type
        /// </summary>
        /// <param name="reader">Reader to use</param>
        /// <param name="log">Log for status</param>
        /// <param name="o">Where to get runtime objects needed by object</param>
        /// <returns>If the read succeeded.</returns>
        public override bool FastRead(System.IO.BinaryReader reader,
                               IFastSerializationLog log, object o) {
            lock (this.Key) {
                // The type id and version written by FastWrite must match what this helper
                // expects, otherwise PreRead fails and nothing is loaded.
                var fastSerializationReadHelper
                    = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);

                byte thisVersion;
                Int32 thisByteCount;
                var ok = fastSerializationReadHelper.PreRead(out thisVersion, out thisByteCount);
                if (ok) {
                    // Do specialized read
                    ok = FastReadContent(reader, log, thisVersion, thisByteCount, o);

                    // See any assumptions
                    fastSerializationReadHelper.PostRead();
                }
                return ok;
            }
        }

        /// <summary>
        /// Writes the trace
        /// </summary>
        /// <param name="writer">Writer</param>
        /// <param name="o">Where to get runtime objects needed by object</param>
        public override void FastWrite(BinaryWriter writer, object o) {
            lock (this.Key) {
                var fastSerializationWriteHelper
                    = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);

                fastSerializationWriteHelper.PreWrite();

                FastWriteContent(writer, o);

                fastSerializationWriteHelper.PostWrite();
            }
        }
        #endregion // FastSerialization

        #endregion // ResultsFile Members

        #region ICloneable
        /// <summary>
        /// Clone returns a deep copy
        /// </summary>
        /// <returns>A new ResultsFileTGAMassSpec with everything the same as this, but in a different instance</returns>
        public override object Clone() {
            lock (this.Key) {
                var newResultsFile
                    = new ResultsFileTGAMassSpec();
                // CopyFrom runs on an instance that the constructor has already defaulted, so the
                // copied state replaces those defaults.
                newResultsFile.CopyFrom(this);
                return newResultsFile;
            }
        }

        #endregion // ICloneable

        #region Fast serialization
        private bool FastReadContent(BinaryReader reader,
                               IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            return base.FastRead(reader, log, o);
        }

        private void FastWriteContent(BinaryWriter writer, object o) {
            base.FastWrite(writer, o);
        }

        private short ObjectTypeId {
            get {
                // This id tags the record in saved files and must stay unique and unchanged, or
                // files saved earlier will not load.
                return 12550;
            }
        }

        private byte Version {
            get {
                // Bump this when the content layout changes; thisVersion from PreRead is passed on
                // but not used yet.
                return 1;
            }
        }
        #endregion // Fast serialization
    }
}
