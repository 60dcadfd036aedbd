// Stand-in for the host application's analysis library (CalroVex.CommonComponents.Analysis): analyses of a graph view, here the endset of a transition.
using System;
using CalroVex.Utils;

namespace CalroVex.CommonComponents.Analysis
{
    public enum AnalysisModels { Endset2 }

    /// <summary>An analysis to be placed on a view: its kind and its step (the parameters).</summary>
    public class Analysis
    {
        public Analysis(AnalysisModels model, object step)
        {
            Model = model;
            Step = step;
        }

        public AnalysisModels Model { get; }
        public object Step { get; }
    }

    public class AnalysisManager
    {
        public static AnalysisManager Instance { get; } = new AnalysisManager();

        public Analysis Create(AnalysisModels model)
        {
            return new Analysis(model, new Models.Endset2Step());
        }
    }

    public class AnalysisModelStateChangedEventArgs : EventArgs
    {
        public AnalysisModelStateChangedEventArgs(AnalysisModel model) { Model = model; }
        public AnalysisModel Model { get; }
    }

    /// <summary>An analysis placed on a view; tells when its result changes.</summary>
    public class AnalysisModel
    {
        public Guid Id { get; } = Guid.NewGuid();
        public event EventHandler<AnalysisModelStateChangedEventArgs> StateChanged;
        protected void RaiseStateChanged() { StateChanged?.Invoke(this, new AnalysisModelStateChangedEventArgs(this)); }
    }

    /// <summary>A view that analyses can be placed on.</summary>
    public interface IAnalyseableView
    {
        string Title { get; set; }
        IAppViewSettings Settings { get; }
        bool UseUIThreadForNextAnalysis { get; set; }
        AnalysisModel CreateAndInitializeAnalysis(Analysis analysis);
        void AcceptAnalysis();
    }
}

namespace CalroVex.CommonComponents.Analysis.Models
{
    public enum TangentType { Derivative, DualBisect }

    public class LimitParameter
    {
        public double Value { get; set; }
    }

    /// <summary>The parameters of an endset: the limits around the transition and the kinds of tangent.</summary>
    public class Endset2Step
    {
        public TangentType TransitionTangentType { get; set; }
        public TangentType EndsetTangentType { get; set; }
        public LimitParameter[] LimitParameters { get; } = { new LimitParameter(), new LimitParameter(), new LimitParameter(), new LimitParameter() };
    }

    /// <summary>An endset on a curve: where the tangent of the transition crosses the tangent after it.</summary>
    public class Endset2Model : AnalysisModel
    {
        public Endset2Model(Endset2Step step) { Step = step; }

        public Endset2Step Step { get; }
        public double Endset { get; private set; } = double.NaN;

        /// <summary>Computes the endset of y(x) between the step's limits, and tells.</summary>
        public void Compute(double[] x, double[] y)
        {
            Endset = EndsetCalculator.Endset(x, y, Step.LimitParameters[0].Value, Step.LimitParameters[2].Value, Step.LimitParameters[3].Value);
            RaiseStateChanged();
        }
    }

    public static class EndsetCalculator
    {
        /// <summary>
        /// The x where the tangent at the steepest point between start and end crosses the straight line fitted to the
        /// points after the transition (from end to after); NaN when either is missing.
        /// </summary>
        public static double Endset(double[] x, double[] y, double start, double end, double after)
        {
            int steepest = -1;
            double slope = 0;
            for (int i = 1; i < x.Length; i++)
                if (x[i] >= start && x[i] <= end && x[i] != x[i - 1])
                {
                    double s = (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
                    if (steepest < 0 || Math.Abs(s) > Math.Abs(slope))
                    {
                        steepest = i;
                        slope = s;
                    }
                }
            double n = 0, sx = 0, sy = 0, sxx = 0, sxy = 0;
            for (int i = 0; i < x.Length; i++)
                if (x[i] >= end && x[i] <= Math.Max(end, after))
                {
                    n++; sx += x[i]; sy += y[i]; sxx += x[i] * x[i]; sxy += x[i] * y[i];
                }
            if (steepest < 0 || n < 2 || n * sxx - sx * sx == 0)
                return double.NaN;
            double baseSlope = (n * sxy - sx * sy) / (n * sxx - sx * sx), baseIntercept = (sy - baseSlope * sx) / n;
            double x0 = (x[steepest] + x[steepest - 1]) / 2, y0 = (y[steepest] + y[steepest - 1]) / 2;
            if (slope == baseSlope)
                return double.NaN;
            return (baseIntercept - y0 + slope * x0) / (slope - baseSlope);
        }
    }
}

namespace CalroVex.ThermalGeneral.Analysis
{
    /// <summary>The variables a new graph puts on its axes (0: x, 2: y).</summary>
    public class GraphAxisDefaultsCollection
    {
        public System.Collections.Generic.Dictionary<int, Guid> Axes { get; } = new System.Collections.Generic.Dictionary<int, Guid>();
        public void AddVariable(int axis, Guid variable) { Axes[axis] = variable; }
    }

    /// <summary>One point of a temperature calibration: a standard, its reference and measured temperature; saved with fast serialization.</summary>
    [Serializable]
    public class tempCalItem
    {
        public static string manualOffsetName = "Manual Offset";

        public string Name { get; set; }
        public bool UseTemp { get; set; } = true;
        public bool IsCustom { get; set; }
        public bool IsManualOffset { get; set; }
        public double TMeltRef { get; set; } = double.NaN;
        public double TMelt { get; set; } = double.NaN;
        public double RampRate { get; set; }
        public double Offset { get { return TMelt - TMeltRef; } }

        public virtual bool FastRead(System.IO.BinaryReader reader, CalroVex.CommonComponents.General.FastSerialization.IFastSerializationLog log, object o)
        {
            var helper = new CalroVex.CommonComponents.General.FastSerialization.FastSerializationReadHelper2(20480, 1, reader, log, this);
            if (!helper.PreRead(out byte version, out int count))
                return false;
            Name = reader.ReadString();
            UseTemp = reader.ReadBoolean();
            IsCustom = reader.ReadBoolean();
            IsManualOffset = reader.ReadBoolean();
            TMeltRef = reader.ReadDouble();
            TMelt = reader.ReadDouble();
            RampRate = reader.ReadDouble();
            helper.PostRead();
            return true;
        }

        public virtual void FastWrite(System.IO.BinaryWriter writer, object o)
        {
            var helper = new CalroVex.CommonComponents.General.FastSerialization.FastSerializationWriteHelper2(20480, 1, writer);
            helper.PreWrite();
            writer.Write(Name ?? "");
            writer.Write(UseTemp);
            writer.Write(IsCustom);
            writer.Write(IsManualOffset);
            writer.Write(TMeltRef);
            writer.Write(TMelt);
            writer.Write(RampRate);
            helper.PostWrite();
        }

        public void Dump()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0}: use {1} ref {2} measured {3} rate {4}", Name, UseTemp, TMeltRef, TMelt, RampRate));
        }
    }
}
