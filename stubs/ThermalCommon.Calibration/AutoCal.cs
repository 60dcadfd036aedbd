// Stand-in for the host application's calibration support (CalroVex.ThermalCommon.Calibration): what a calibration run asks its results document to do when its view opens.
using System.Runtime.CompilerServices;
using CalroVex.Utils;

namespace CalroVex.ThermalCommon.Calibration
{
    public enum AutoCalAction { None, Commit, Apply }

    /// <summary>The automatic calibration action of each document (none until a run queued with one sets it).</summary>
    public static class AutoCalThermalFactory
    {
        private static readonly ConditionalWeakTable<IAppDoc, object> modes = new ConditionalWeakTable<IAppDoc, object>();

        /// <summary>The scalar of a run's results file that names its automatic calibration action.</summary>
        public static readonly System.Guid AutoCalScalar = new System.Guid("5d7e0001-0000-4000-8000-000000000001");

        public static AutoCalAction GetAnalysisMode(IAppDoc doc)
        {
            return doc != null && modes.TryGetValue(doc, out object mode) ? (AutoCalAction)mode : AutoCalAction.None;
        }

        public static void SetAnalysisMode(IAppDoc doc, AutoCalAction mode)
        {
            modes.Remove(doc);
            modes.Add(doc, mode);
        }
    }
}
