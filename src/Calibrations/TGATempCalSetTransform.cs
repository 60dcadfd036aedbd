using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalroVex.CommonComponents.Analysis.Models;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// Builds a temperature calibration set from the Curie-point runs open in the host: one point
    /// per run, measured in its run, left for the set view that opens on a new results document.
    /// </summary>
    public static class TGATempCalSetTransform
    {
        /// <summary>The analysis limits around a point's reference temperature, in °C.</summary>
        private const double beforeTransition = 25, afterTransition = 15, baseline = 30;

        /// <summary>The points of the last transform, taken by the set view it opens.</summary>
        public static List<itempCalTGA> LastCalSet { get; set; }

        /// <summary>
        /// Makes a point of each open run of a standard (its sample name), and opens the set view
        /// on a results document holding the runs' calibration details; null when no run is open.
        /// </summary>
        public static IAppDoc Transform()
        {
            var app = MainApp.App as IDocViewApp;
            var tga = (MainApp.App as IHasInstrument)?.Instrument as TGAInstrument;
            if (app == null || tga == null)
                return null;
            var runs = app.Documents.OfType<IResultsDoc>().Select(d => d.Results)
                .Where(r => r is ResultsFileThermalNG && r.Zones.Count > 0 && tga.Standards.GetStandard((r.Sample as SampleThermal)?.Name) != null).ToList();
            if (runs.Count == 0)
            {
                MainAppNotify.NotifyDialog(NotificationLevel.Warning, 10906, Resources.TGATempCalSetTransform_NoRuns);
                return null;
            }

            LastCalSet = runs.Select(run =>
            {
                var point = new tempCalTGA(((SampleThermal)run.Sample).Name) { UseTemp = true, Zone = run[0] };
                point.RampRate = run.ScalarPool[ScalarIds.HeatingRate].GetNumericValue() * 60;
                point.LeftPt[0] = point.TMeltRef - beforeTransition;
                point.RightPt[0] = point.TMeltRef + afterTransition;
                point.RightPt[1] = point.TMeltRef + baseline;
                measure(point);
                return (itempCalTGA)point;
            }).ToList();

            var first = runs[0];
            var results = new ResultsFileThermalNG(InstrumentType.TGA) { Name = "CuriePoint_" + DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) };
            foreach (var id in new[] { ScalarIds.HeatingRate, ScalarIds.InstrumentSerialNumber, ThermalScalarIds.PanTypeId, ThermalScalarIds.GasTypeId })
                results.ScalarPool[id].SetValue(first.ScalarPool[id].Value);
            results.ScalarPool[ThermalScalarIds.ExperimentId].SetValue(string.Join("|", runs.Select(r => r.ScalarPool[ThermalScalarIds.ExperimentId].Value)));
            // The set asks for the automatic calibration its runs asked for, when they all agree.
            var autoCal = runs.Select(r => r.ScalarPool[AutoCalThermalFactory.AutoCalScalar].Value).Distinct().ToList();
            if (autoCal.Count == 1 && autoCal[0] != null)
                results.ScalarPool[AutoCalThermalFactory.AutoCalScalar].SetValue(autoCal[0]);
            results.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false).Name = results.Name;

            var settings = new TgaAppViewFactory().CreateViewSettings(AppViewType.TempCalSetTGA);
            return app.NewDocument(results, results.Name, settings);
        }

        /// <summary>
        /// The point's measured temperature: the endset Go To places on its run's graph, computed
        /// by the host's analysis on the run's temperature and weight.
        /// </summary>
        private static void measure(tempCalTGA point)
        {
            var model = new Endset2Model((Endset2Step)TempCalSetPanelTGA.CreateEndset(point).Step);
            var m = point.Zone.Matrix;
            Func<Guid, double[]> values = v => Enumerable.Range(0, m.PointCount).Select(p => m.GetValue(v, p)).ToArray();
            model.Compute(values(tempCalTGA.GraphXVar), values(tempCalTGA.GraphYVar));
            point.FetchAnalysis(model);
        }
    }
}
