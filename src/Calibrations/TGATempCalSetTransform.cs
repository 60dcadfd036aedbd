using System.Collections.Generic;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// Builds a temperature calibration set from Curie-point runs: one point per run, left for
    /// the set view that opens on it.
    /// </summary>
    public static class TGATempCalSetTransform
    {
        /// <summary>The points of the last transform, taken by the set view it opens.</summary>
        public static List<itempCalTGA> LastCalSet { get; set; }
    }
}
