using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Analysis.Models;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalCommon;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// One Curie-point calibration point: a standard, its reference and measured transition
    /// temperature and the run (zone) it was measured in.
    /// </summary>
    public interface itempCalTGA : ICloneable
    {
        string Name { get; set; }
        bool UseTemp { get; set; }
        bool IsCustom { get; set; }
        bool IsValid { get; }
        bool IsManualOffset { get; set; }
        bool MarkForDelete { get; set; }
        double TMeltRef { get; set; }
        double TMelt { get; set; }
        double Offset { get; }
        double RampRate { get; set; }
        ResultsZone Zone { get; set; }
        IAppViewSettings ViewSettings { get; set; }
        double[] LeftPt { get; set; }
        double[] RightPt { get; set; }
        Guid AnalysisID { get; set; }
        bool FetchAnalysis(AnalysisModel model);
        void UpdateToRef();
        void Merge(List<itempCalTGA> calSet);
    }

    /// <summary>
    /// A Curie-point calibration point of the TGA, saved with the point's fast serialization.
    /// </summary>
    [Serializable]
    public class tempCalTGA : tempCalItem, itempCalTGA
    {
        /// <summary>The graph of a point's run: weight against temperature.</summary>
        public static readonly Guid GraphXVar = ThermalVariableConstants.Temperature;
        public static readonly Guid GraphYVar = ThermalVariableConstants.Weight;

        /// <summary>The columns of the calibration table the set view keeps in its results file.</summary>
        public static readonly Guid ReferenceTemperature = new Guid("9c4f0001-0000-4000-8000-000000000001");
        public static readonly Guid MeasuredTemperature = new Guid("9c4f0001-0000-4000-8000-000000000002");
        public static readonly Guid TemperatureOffset = new Guid("9c4f0001-0000-4000-8000-000000000003");

        /// <summary>Points in order of increasing reference temperature.</summary>
        public static readonly Comparison<itempCalTGA> sortCompare = (a, b) => a.TMeltRef.CompareTo(b.TMeltRef);

        [NonSerialized]
        private ResultsZone zone;
        [NonSerialized]
        private IAppViewSettings viewSettings;

        public tempCalTGA()
        {
        }

        public tempCalTGA(string standardId)
        {
            Name = standardId;
            UpdateToRef();
        }

        public bool IsValid
        {
            get { return IsCustom || IsManualOffset || !double.IsNaN(TMeltRef); }
        }

        public bool MarkForDelete { get; set; }
        public ResultsZone Zone { get { return zone; } set { zone = value; } }
        public IAppViewSettings ViewSettings { get { return viewSettings; } set { viewSettings = value; } }
        public double[] LeftPt { get; set; } = new double[2];
        public double[] RightPt { get; set; } = new double[2];
        public Guid AnalysisID { get; set; }

        /// <summary>Takes the endset of the point's analysis as its measured temperature; true if it changed.</summary>
        public bool FetchAnalysis(AnalysisModel model)
        {
            var endset = model as Endset2Model;
            if (endset == null || double.IsNaN(endset.Endset) || endset.Endset == TMelt)
                return false;
            TMelt = endset.Endset;
            return true;
        }

        /// <summary>Reads the reference temperature of the point's standard (the user temperature the instrument keeps for it).</summary>
        public void UpdateToRef()
        {
            var tga = (MainApp.App as IHasInstrument)?.Instrument as TGAInstrument;
            var standard = tga?.Standards.GetStandard(Name);
            if (standard != null)
            {
                IsManualOffset = false;
                TMeltRef = standard.UserTemperature;
            }
        }

        /// <summary>The measured temperature and rate become the averages over the used points of the same standard.</summary>
        public void Merge(List<itempCalTGA> calSet)
        {
            if (IsManualOffset)
                return;
            var same = calSet.Where(p => p.UseTemp && p.Name == Name && !double.IsNaN(p.TMelt)).ToList();
            if (same.Count == 0)
                return;
            TMelt = same.Average(p => p.TMelt);
            RampRate = same.Average(p => p.RampRate);
        }

        public object Clone()
        {
            var clone = (tempCalTGA)MemberwiseClone();
            clone.LeftPt = (double[])LeftPt.Clone();
            clone.RightPt = (double[])RightPt.Clone();
            return clone;
        }

        /// <summary>Writes a point into a row of the calibration table.</summary>
        public static void FillRow(ResultsMatrix m, int row, tempCalTGA tci)
        {
            m.AddVariable(ReferenceTemperature);
            m.AddVariable(MeasuredTemperature);
            m.AddVariable(TemperatureOffset);
            m.SetValue(ReferenceTemperature, row, tci.TMeltRef);
            m.SetValue(MeasuredTemperature, row, tci.TMelt);
            m.SetValue(TemperatureOffset, row, tci.Offset);
        }

        /// <summary>Makes the file's first zone the calibration table, with this point in it.</summary>
        public void WrapCuriePtMatrix(ResultsFile rf)
        {
            var m = rf.Zones.Count > 0 ? rf[0].Matrix : rf.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false).Matrix;
            m.PointCount = 1;
            FillRow(m, 0, this);
        }
    }
}
