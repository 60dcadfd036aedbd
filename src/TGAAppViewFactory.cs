/*
 * Maps a view type to one of eleven instrument-specific tab classes, and to default settings for
 * that tab, leaving every other type to the ThermalAppViewFactory base. CreateView picks a tab
 * from the Type stored in existing settings. CreateViewSettings(AppViewType) builds fresh default
 * settings for the same eleven types. Because the two switches list the same cases, a tab added to
 * one should be added to the other, or the tab and its settings will come from different
 * factories. The object type id overload is separate: it resolves only the TGA temperature
 * calibration tab itself.
 */
using System;
using CalroVex.CommonComponents.General;
using CalroVex.Utils;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.Instrument.Diagnostics;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.ThermalInstruments.NGTGA.Diagnostics;

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// Factory for creating IDocTab and IDocTab settings for the TGA instrument.
    /// </summary>
    public class TgaAppViewFactory : ThermalAppViewFactory
    {
        /// <summary>
        /// Create a view for this TGA application.
        /// </summary>
        /// <param name="document">The document that contains the view.</param>
        /// <param name="settings">The settings that define the view.</param>
        /// <returns>The view defined by the document and settings.</returns>
        public override IDocTab CreateView(IAppDoc document, IAppViewSettings settings)
        {
            // Each branch assigns view exactly once, and the single return at the end hands back
            // whichever tab was built.
            IDocTab view;

            // settings must not be null, because its Type is read and cast to AppViewType before
            // anything else runs; the stored number is compared against the cases below.
            switch ((AppViewType)settings.Type)
            {
                case AppViewType.GeneralCalibration:
                    view = new GeneralCalibrationTab(document, settings);
                    break;
                case AppViewType.IrBulbCheck:
                    view = new IRBulbCheckTab(document, settings);
                    break;
                case AppViewType.ServiceCalibration:
                    view = new ServiceCalibrationTab(document, settings);
                    break;
                case AppViewType.ExperimentCalibration:
                    view = new ExperimentCalibrationTab(document, settings);
                    break;
                case AppViewType.InstrumentHistory:
                    view = new ThermalHistoryTab(document, settings);
                    break;
                case AppViewType.ParameterView:
                    view = new ParameterViewTab(document, settings);
                    break;
                case AppViewType.WeightCalibration:
                    view = new WeightCalTab(document, settings);
                    break;
                case AppViewType.PreweighCalibration:
                    view = new PreweighCalTab(document, settings);
                    break;
                case AppViewType.Tare:
                    view = new TareTab(document, settings);
                    break;
                case AppViewType.PunchCycleTest:
                    view = new PunchCycleTestTab(document, settings);
                    break;
                case AppViewType.TempCalSetTGA:
                    view = new TempCalSetTabTGA(document, settings);
                    break;
                // Any type not listed, such as a view common to the thermal instruments, is left
                // to the base factory. Its result is returned unchanged.
                default:
                    view = base.CreateView(document, settings);
                    break;
            }

            return view;
        }

        /// <summary>
        /// Create view settings for this application.
        /// </summary>
        /// <param name="type">The type of settings.</param>
        /// <returns>The settings for the desired type.</returns>
        public override IAppViewSettings CreateViewSettings(AppViewType type)
        {
            // These default settings are what CreateView later receives, so each case here pairs
            // with the case of the same name in CreateView.
            IAppViewSettings settings;
            
            // If a type appears in CreateView but not here, its default settings would come from
            // the base factory instead of the tab that CreateView builds for it.
            switch (type)
            {
                case AppViewType.GeneralCalibration:
                    settings = GeneralCalibrationTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.IrBulbCheck:
                    settings = IRBulbCheckTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.ServiceCalibration:
                    settings = ServiceCalibrationTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.ExperimentCalibration:
                    settings = ExperimentCalibrationTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.InstrumentHistory:
                    // InstrumentHistory is the only case that passes the requested type on to the
                    // tab's settings factory.
                    settings = ThermalHistoryTab.CreateDefaultViewSettings(type);
                    break;
                case AppViewType.ParameterView:
                    settings = ParameterViewTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.WeightCalibration:
                    settings = WeightCalTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.PreweighCalibration:
                    settings = PreweighCalTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.Tare:
                    settings = TareTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.PunchCycleTest:
                    settings = PunchCycleTestTab.CreateDefaultViewSettings();
                    break;
                case AppViewType.TempCalSetTGA:
                    settings = TempCalSetTabTGA.CreateDefaultViewSettings();
                    break;
                // Unlisted types fall through to the base implementation, as in CreateView.
                default:
                    settings = base.CreateViewSettings(type);
                    break;
            }

            return settings;
        }

        /// <summary>
        /// Convenience method to create the view settings using the associated object Type ID.
        /// </summary>
        /// <param name="objectTypeId">The associated object type for the settings.</param>
        /// <returns>The settings for the desired type.</returns>
        public override IAppViewSettings CreateViewSettings(short objectTypeId)
        {
            IAppViewSettings settings;

            // The incoming short is cast to FastSerializationTypeIds. For example,
            // AppViewTabTempCalSetTGA gives the same default settings that
            // CreateViewSettings(AppViewType.TempCalSetTGA) returns.
            switch ((FastSerializationTypeIds)objectTypeId)
            {
                case FastSerializationTypeIds.AppViewTabTempCalSetTGA:
                     settings = TempCalSetTabTGA.CreateDefaultViewSettings();
                     break;
                // Every other id, whichever tab it belongs to, is handled by the base factory.
                // This includes ids for the other ten tabs, which this overload does not resolve
                // here.
                default:
                     settings = base.CreateViewSettings(objectTypeId);
                     break;
            }
            

            return settings;
        }
    }
}
