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
