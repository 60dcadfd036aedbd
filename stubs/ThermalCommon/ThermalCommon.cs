// Stand-in for the host application's thermal library (CalroVex.ThermalCommon): thermal variables, scalar ids and the matrix calculator.
using System;
using System.IO;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;

namespace CalroVex.ThermalCommon
{
    public static class ThermalVariableConstants
    {
        public static readonly Guid FTIRIntensity = new Guid("8b3e0001-0000-4000-8000-000000000001");
        public static readonly Guid MassSpecMass = new Guid("8b3e0001-0000-4000-8000-000000000002");
        public static readonly Guid MassSpecCurrent = new Guid("8b3e0001-0000-4000-8000-000000000003");
        public static readonly Guid PanNumber = new Guid("8b3e0001-0000-4000-8000-000000000004");
        public static readonly Guid Signal_TGA_PunchForcelbs = new Guid("8b3e0001-0000-4000-8000-000000000005");
        public static readonly Guid Temperature = new Guid("8b3e0001-0000-4000-8000-000000000006");
        public static readonly Guid Weight = new Guid("8b3e0001-0000-4000-8000-000000000007");
    }

    public static class ThermalScalarIds
    {
        public static readonly Guid MassSpecMass = new Guid("8b3e0002-0000-4000-8000-000000000001");
        public static readonly Guid AutoSamplerSerialNumber = new Guid("8b3e0002-0000-4000-8000-000000000002");
        public static readonly Guid PanPunched = new Guid("8b3e0002-0000-4000-8000-000000000003");
        public static readonly Guid PanDetected = new Guid("8b3e0002-0000-4000-8000-000000000004");
        public static readonly Guid ExperimentId = new Guid("8b3e0002-0000-4000-8000-000000000005");
        public static readonly Guid PanTypeId = new Guid("8b3e0002-0000-4000-8000-000000000006");
        public static readonly Guid GasTypeId = new Guid("8b3e0002-0000-4000-8000-000000000007");
    }

    public class ResultsMatrixCalculatorThermal : ResultsMatrixCalculator
    {
        public ResultsMatrixCalculatorThermal(ResultsMatrix matrix) : base(matrix) { }
    }

    /// <summary>Registers the thermal variables with the variables manager, once.</summary>
    public class ThermalVariablesLoader
    {
        private bool loaded;

        public static ThermalVariablesLoader Instance { get; } = new ThermalVariablesLoader();

        public void EnsureLoaded()
        {
            if (loaded)
                return;
            loaded = true;
            var manager = VariablesManager.Instance;
            manager.Register(new Variable(ThermalVariableConstants.FTIRIntensity, "Intensity", ""));
            manager.Register(new Variable(ThermalVariableConstants.MassSpecMass, "Mass", "amu"));
            manager.Register(new Variable(ThermalVariableConstants.MassSpecCurrent, "Ion Current", "A"));
            manager.Register(new Variable(ThermalVariableConstants.PanNumber, "Pan Number", ""));
            manager.Register(new Variable(ThermalVariableConstants.Signal_TGA_PunchForcelbs, "Punch Force", "lbf"));
            manager.Register(new Variable(ThermalVariableConstants.Temperature, "Temperature", "°C"));
            manager.Register(new Variable(ThermalVariableConstants.Weight, "Weight", "mg"));
        }
    }

    public class SampleThermal : Sample
    {
        public string Name { get; set; }
        public string PanType { get; set; }
        public string Operator { get; set; }
        public string Project { get; set; }
        public string Notes { get; set; }
        public string FileName { get; set; }
        /// <summary>Sample size in kg.</summary>
        public double SampleSize { get; set; }
        public int SamplePanNumber { get; set; }

        public override void Write(BinaryWriter w)
        {
            base.Write(w);
            foreach (var s in new[] { Name, PanType, Operator, Project, Notes, FileName })
                w.Write(s ?? "");
            w.Write(SampleSize);
            w.Write(SamplePanNumber);
        }

        public override void Read(BinaryReader r)
        {
            base.Read(r);
            Name = r.ReadString(); PanType = r.ReadString(); Operator = r.ReadString();
            Project = r.ReadString(); Notes = r.ReadString(); FileName = r.ReadString();
            SampleSize = r.ReadDouble();
            SamplePanNumber = r.ReadInt32();
        }
    }
}
