// Stand-in for the host application's graph view: a plain plot of a zone's two variables, on which an endset analysis can be placed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Analysis.Models;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;

namespace CalroVex.Host
{
    public class GraphView : DocTabBase, IAnalyseableView
    {
        private readonly double[] x, y;
        private readonly List<Endset2Model> analyses = new List<Endset2Model>();
        private Endset2Model pending;

        public GraphView(IAppDoc doc, ResultsZone zone, Guid xVariable, Guid yVariable) : base(doc, new PlainViewSettings((int)AppViewType.Graph))
        {
            Title = zone.Name;
            var matrix = zone.Matrix;
            bool has = matrix.Variables.Contains(xVariable) && matrix.Variables.Contains(yVariable);
            x = has ? Enumerable.Range(0, matrix.PointCount).Select(p => matrix.GetValue(xVariable, p)).ToArray() : new double[0];
            y = has ? Enumerable.Range(0, matrix.PointCount).Select(p => matrix.GetValue(yVariable, p)).ToArray() : new double[0];
            DoubleBuffered = true;
        }

        public bool UseUIThreadForNextAnalysis { get; set; }

        public AnalysisModel CreateAndInitializeAnalysis(Analysis analysis)
        {
            pending = analysis.Step is Endset2Step step ? new Endset2Model(step) : null;
            return pending;
        }

        /// <summary>Computes the analysis just created on the plotted curve: later on the UI thread when asked so.</summary>
        public void AcceptAnalysis()
        {
            var model = pending;
            pending = null;
            if (model == null)
                return;
            analyses.Add(model);
            Action compute = () => { model.Compute(x, y); Invalidate(); };
            if (UseUIThreadForNextAnalysis && IsHandleCreated)
                BeginInvoke(compute);
            else
                compute();
            UseUIThreadForNextAnalysis = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (x.Length < 2)
                return;
            var area = new Rectangle(50, 20, Math.Max(10, Width - 80), Math.Max(10, Height - 60));
            double x0 = x.Min(), x1 = x.Max(), y0 = y.Min(), y1 = y.Max();
            PointF At(double px, double py) => new PointF((float)(area.Left + (px - x0) / (x1 - x0 + 1e-12) * area.Width), (float)(area.Bottom - (py - y0) / (y1 - y0 + 1e-12) * area.Height));
            e.Graphics.DrawRectangle(Pens.Gray, area);
            e.Graphics.DrawLines(Pens.Blue, x.Select((px, i) => At(px, y[i])).ToArray());
            foreach (var analysis in analyses.Where(a => !double.IsNaN(a.Endset)))
            {
                var p = At(analysis.Endset, y1);
                e.Graphics.DrawLine(Pens.Red, p.X, area.Top, p.X, area.Bottom);
                e.Graphics.DrawString("Endset " + analysis.Endset.ToString("F2"), Font, Brushes.Red, p.X + 3, area.Top);
            }
        }
    }
}
