using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.General;
using CalroVex.Utils;


namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
    {

    /// <summary>
    /// View settings for a <see cref="ThermalInstruments.NGTGA.Calibrations.PreweighCalTab" />.
    /// No content is persisted beyond the serialization header.
    /// </summary>
     public class PreweighCalViewSettings : AppViewSettingsBase
        {
        /// <summary>
        /// Create a concrete instance.
        /// </summary>
        public PreweighCalViewSettings()
            : base((int)AppViewType.PreweighCalibration)
        {
        }

        #region Override Methods

        /// <summary>
        /// Perform a fast read from a BinaryReader.
        /// </summary>
        ///<param name="reader">The stream (front-end) to read from.</param>
        ///<param name="log">An optional log - if null, errors will throw exceptions</param>
        ///<param name="o">some passed object to use internally - strictly for cross module and shared calls</param>
        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            // Reads and writes lock on the same Key, so one cannot interleave with the other.
            lock (Key)
            {
                FastSerializationReadHelper2 helper = new FastSerializationReadHelper2(ObjectTypeId, Version, reader, log, this);
                byte thisVersion;
                int thisByteCount;
                // The content is read only when the header check passes; false is returned and
                // nothing is consumed otherwise.
                bool okay = helper.PreRead(out thisVersion, out thisByteCount);
                if (okay)
                {
                    // The content read always returns true, so the result depends only on the
                    // header.
                    FastReadContent(reader, log, thisVersion, thisByteCount, o);
                    helper.PostRead();
                }
                return okay;
            }
        }

        /// <summary>
        /// Perform a fast write on a BinaryWriter.
        /// There is a consistent file format for all TAObjects and this method should
        /// implement the format for either data streams or object persistence.
        /// </summary>
        ///<param name="writer">The stream (front-end) to write to.</param>
        ///<param name="o">some passed object to use internally.</param>
        public override void FastWrite(BinaryWriter writer, object o)
        {
            lock (Key)
            {
                // The header written here, type id 0 and version 1, is what PreRead checks on
                // reading.
                FastSerializationWriteHelper2 helper = new FastSerializationWriteHelper2(ObjectTypeId, Version, writer);
                helper.PreWrite();
                // Writes nothing, so the stored form is just the header and footer from the
                // helper.
                FastWriteContent(writer, o);
                helper.PostWrite();
            }
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Read the data members from the BinaryReader
        /// </summary>
        /// <param name="reader">The BinaryReader to read from</param>
        /// <param name="log">An optional log to save problematic things to</param>
        /// <param name="thisVersion">The version of data stored on disk</param>
        /// <param name="thisByteCount">The length of all the data stored on disk</param>
        /// <param name="o">some passed object to use internally.</param>
        /// <returns>true if the read succeeded</returns>
        private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            return true;
        }

        /// <summary>
        /// Write the data members to the BinaryWriter
        /// </summary>
        /// <param name="writer">The BinaryWriter to write to</param>
        /// <param name="o">some passed object to use internally.</param>
        private void FastWriteContent(BinaryWriter writer, object o)
        {

        }



        #endregion


        #region Props

        /// <summary>
        /// The Object type Id of the object that is persisted by this class, a part of
        ///IFastSerialize Interface
        /// </summary>
        private short ObjectTypeId
        {
            // Part of the header that FastRead compares against, so it must not change once data
            // has been saved.
            get { return 0; }
        }

        /// <summary>
        /// The version number of the that is persisted by this class, a part of IFastSerialize interface
        /// </summary>
        private byte Version
        {
            // Raise this when content is added, so that older saved data can still be told apart
            // on reading.
            get { return 1; }
        }

        #endregion

        #region Connecting Docs and Views


        /// <summary>
        /// Connect the physical view.
        /// </summary>
        /// <param name="tab">The tab to connect.</param>
        public void ConnectView(IAppView tab)
        {
           
                // Lets the settings reach the tab that shows them; DisconnectView clears this when
                // the tab is disposed.
                PhysicalView = tab;
           
        }

        /// <summary>
        /// Disconnect the associates physical view.
        /// </summary>
        public void DisconnectView()
        {
               PhysicalView = null;
        }


        #endregion Data Members
        }
    }
