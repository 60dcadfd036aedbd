/*
 * Builds the list of calibration document types an NGTGA instrument offers, and creates a document
 * of a chosen type on request. The constructor fills the inherited settings list once. Some
 * entries depend on the current user's calibrate permission and user level. CreateDocument maps a
 * type to a new document object and, when the manager's instrument is a TGAInstrument, gives the
 * document that instrument's accessor.
 */
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalGeneral.Calibrations;
using static CalroVex.Utils.MainApp;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations {
    public class CalibrationDocumentsManager : CalibrationDocumentsManagerBase {

        public CalibrationDocumentsManager() {
            // The list reflects the user and permissions at construction time and is not rebuilt
            // here if they change later.
            AddDocumentSettings();
        }

        /// <summary>
        /// The order of the Add calls sets the order of entries: General, then Experiment and
        /// Weight if permitted, then Preweigh and Tare, then PunchCycleTest and Service for
        /// qualifying user levels. The method is sealed because the constructor calls it, so a
        /// subclass cannot change what runs during construction.
        /// </summary>
        protected sealed override void AddDocumentSettings() {
            settings.Add(new CalibrationDocumentSettings((int) ThermalCalibrationDocumentType.General, 
                GeneralCalibrationDoc.DocumentTitle, GeneralCalibrationDoc.DocumentDescription, 
                GeneralCalibrationDoc.DocumentImage));

            // The null check short-circuits, so CurrentUser is read only when Guardian exists.
            // With no Guardian, Experiment and Weight are never offered.
            if(App.Guardian != null && App.Guardian.CurrentUser.IsEnabled(SettingConstants.CalibrateInstrumentSettingGuid)) {
                settings.Add(new CalibrationDocumentSettings(
                    (int) ThermalCalibrationDocumentType.Experiment, 
                    ExperimentCalibrationDoc.DocumentTitle, ExperimentCalibrationDoc.DocumentDescription, 
                    ExperimentCalibrationDoc.DocumentImage));

                settings.Add(new CalibrationDocumentSettings((int) ThermalCalibrationDocumentType.Weight, 
                    WeightCalDoc.DocumentTitle, WeightCalDoc.DocumentDescription, WeightCalDoc.DocumentImage));
            }

            settings.Add(new CalibrationDocumentSettings((int) ThermalCalibrationDocumentType.Preweigh, 
                PreweighCalDoc.DocumentTitle, PreweighCalDoc.DocumentDescription, PreweighCalDoc.DocumentImage));

            settings.Add(new CalibrationDocumentSettings((int)ThermalCalibrationDocumentType.Tare,
                CalroVex.ThermalInstruments.NGTGA.Calibrations.TareDoc.DocumentTitle, CalroVex.ThermalInstruments.NGTGA.Calibrations.TareDoc.DocumentDescription,
                CalroVex.ThermalInstruments.NGTGA.Calibrations.TareDoc.DocumentImage));
            // The comparison relies on the UserLevel enum's numeric order: Advanced and any level
            // with a lower value pass.
            if (App.UserLevel <= UserLevel.Advanced) {
                settings.Add(new CalibrationDocumentSettings((int) ThermalCalibrationDocumentType.PunchCycleTest, 
                    PunchCycleTestDoc.DocumentTitle, PunchCycleTestDoc.DocumentDescription, 
                    PunchCycleTestDoc.DocumentImage));

                settings.Add(new CalibrationDocumentSettings((int) ThermalCalibrationDocumentType.Service, 
                    ServiceCalibrationDoc.DocumentTitle, ServiceCalibrationDoc.DocumentDescription, 
                    ServiceCalibrationDoc.DocumentImage));
            }
        }

        /// <summary>
        /// Every type that AddDocumentSettings can list has a matching case below.
        /// </summary>
        protected override ThermalCalibrationBaseDoc CreateDocument(ThermalCalibrationDocumentType type) {
            ThermalCalibrationBaseDoc result = null;

            // A type with no case leaves result null, and the caller receives null.
            switch(type) {
                case ThermalCalibrationDocumentType.General: {
                    result = new GeneralCalibrationDoc();
                    break;
                }
                case ThermalCalibrationDocumentType.Experiment: {
                    result = new ExperimentCalibrationDoc();
                    break;
                }
                case ThermalCalibrationDocumentType.Weight: {
                    result = new WeightCalDoc();
                    break;
                }
                case ThermalCalibrationDocumentType.Preweigh: {
                    result = new PreweighCalDoc();
                    break;
                }
                case ThermalCalibrationDocumentType.Tare: {
                    result = new CalroVex.ThermalInstruments.NGTGA.Calibrations.TareDoc();
                    break;
                }
                case ThermalCalibrationDocumentType.PunchCycleTest: {
                    result = new PunchCycleTestDoc();
                    break;
                }
                case ThermalCalibrationDocumentType.Service: {
                        result = new ServiceCalibrationDoc();
                        break;
                    }            
            }

            // The as-cast gives null for any other instrument type. In that case the new document
            // keeps whatever Accessor it was constructed with.
            if(result != null && this.Instrument as TGAInstrument != null) {
                result.Accessor = (this.Instrument as TGAInstrument).Accessor;
            }
            return result;
        }
    }
}
