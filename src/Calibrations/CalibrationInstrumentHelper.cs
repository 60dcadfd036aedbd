using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// What the calibration parts read of the instrument: its state text, the loaded pan and its
    /// control panel object.
    /// </summary>
    public static class CalibrationInstrumentHelper
    {
        /// <summary>The status block's instrument state ("Idle", "Tare", ...); never null.</summary>
        public static string InstrumentState
        {
            get { return iiAccessor.GetStatusValue("InstrumentState") as string ?? ""; }
        }

        /// <summary>The tray index (from 0) of the pan on the balance, -1 for none.</summary>
        public static int CurrentPanLoaded
        {
            get { return iiAccessor.LoadedSamplePanNumber - 1; }
        }

        /// <summary>The instrument's control panel values (pan numbers, pre-weigh and tare values).</summary>
        public static object InstControlPanel
        {
            get
            {
                var accessor = iiAccessor.GetInstAccessor();
                return accessor == null ? null : accessor.CreateTypedExperimentObject("ControlPanel");
            }
        }
    }
}
