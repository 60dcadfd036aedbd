using System;
using System.Collections.Generic;
using CalroVex.Utils;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;

namespace CalroVex.ThermalInstruments.NGTGA.Diagnostics
{
    // this is the instrument level factory
    class DiagnosticsDocumentManager : ICalibrationDocuments
    {
        /// <summary>
        /// Created documents are cached per type so showing the same type again reactivates the
        /// existing one.
        /// </summary>
        private readonly List<ThermalCalibrationBaseDoc> documents = new List<ThermalCalibrationBaseDoc>();
        private readonly List<CalibrationDocumentSettings> settings = new List<CalibrationDocumentSettings>();

        /// <summary>
        /// Only the IR bulb check is offered, so Count is 1 and index 0 is the only valid entry.
        /// </summary>
        public DiagnosticsDocumentManager()
        {
            // This is the list of available calibration options. we used to filter them by instrument, but now
            // they are consistently available by the active instrument.
            settings.Add(new CalibrationDocumentSettings(ThermalCalibrationDocumentType.IRBulbCheck,
                IRBulbCheckDoc.DocumentTitle,
                IRBulbCheckDoc.DocumentDescription,
                IRBulbCheckDoc.DocumentImage));

        }

        /// <summary>
        /// get the number of factory console menu entries
        /// </summary>
        public int Count
        {
            get { return settings.Count; }
        }

        /// <summary>
        /// create the implementation for individual calibration documents
        /// </summary>
        public ICalibrationDocumentSettings this[int index]
        {
            // An index outside 0..Count-1 throws from the list.
            get { return settings[index]; }
        }

        /// <summary>
        /// The current instrument we are managing documents for.
        /// </summary>
        public IInstrument Instrument
        {
            get
            {
                // the modules were registered with a current instrument,
                // so this is easy and quick. Not sure we use it much, but
                // it can also let us know if things are out of whack.
                var hasInstrument = MainApp.App as IHasInstrument;
                // Null when the application does not implement IHasInstrument or has no
                // instrument.
                return hasInstrument?.Instrument;
            }
        }

        /// <summary>
        /// create/show document
        /// </summary>
        /// <param name="type">type of the document to show</param>
        public void ShowDocument(int type)
        {
            // The int is cast straight to the enum; a value with no case in CreateDocument shows
            // nothing.
            ShowDocument((ThermalCalibrationDocumentType)type, string.Empty);
        }

        /// <summary>
        /// whether the documents type is performing calibration
        /// </summary>
        /// <param name="type">type of the document</param>
        /// <returns></returns>
        public bool IsDocumentCalibrating(int type)
        {
            // No document here is ever reported as calibrating.
            return false;
        }

        #region ICalibrationDocuments impl

        /// <summary>
        /// Declared to satisfy the interface; this class never raises it.
        /// </summary>
        public event EventHandler<CalibrationDocumentStateChangedEventArgs> CalibrationStateChanged;

        #endregion

        private void ShowDocument(ThermalCalibrationDocumentType type, string sectionToOpen)
        {
            var document = FindDocument(type);
            if (document == null)
            {
                // Only a non-null document is cached, so an unsupported type is retried each call
                // and still shows nothing.
                document = CreateDocument(type);
                if (document != null)
                {
                    documents.Add(document);
                }
            }
            if (document != null)
            {
                // The document is activated only when the application supports document views;
                // otherwise it is cached but not shown.
                var docViewApp = MainApp.App as IDocViewApp;
                if (docViewApp != null)
                {
                    docViewApp.ActiveDoc = document;
                }
            }
        }

        /// <summary>
        /// Creates the document for the given type and hands it the instrument's accessor.
        /// </summary>
        /// <param name="type">Enum value representing the document to create.</param>
        /// <returns>the new document, or null if the type is not supported</returns>
        private ThermalCalibrationBaseDoc CreateDocument(ThermalCalibrationDocumentType type)
        {
            ThermalCalibrationBaseDoc document = null;
            switch (type)
            {
                case ThermalCalibrationDocumentType.IRBulbCheck:
                    document = new IRBulbCheckDoc();
                    break;
            }
            if (document != null)
            {
                // Without a TGA instrument the document is returned with no accessor assigned.
                var instrument = Instrument as TGAInstrument;
                if(instrument != null)
                    document.Accessor = instrument.Accessor;
            }
            return document;

        }

        private ThermalCalibrationBaseDoc FindDocument(ThermalCalibrationDocumentType type)
        {
            ThermalCalibrationBaseDoc found = null;
            // Returns the first match; the cache holds at most one document per type because
            // ShowDocument only adds after a failed lookup.
            foreach (var document in documents)
            {
                if (document.DocumentType == type)
                {
                    found = document;
                    break;
                }
            }
            return found;
        }
    }
}
