/*
 * Holds the service calibration tab's view settings. FastRead and FastWrite handle only the
 * versioned header of the fast serialization stream, with no fields in between, and ConnectView
 * and DisconnectView attach the tab as PhysicalView and detach it.
 */
using System.IO;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// View settings of the service tab. Only the fast serialization header is stored.
    /// </summary>
    public class ServiceCalibrationViewSettings : AppViewSettingsBase
    {
        public ServiceCalibrationViewSettings()
            : base((int)AppViewType.ServiceCalibration)
        {
        }

        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            lock (Key)
            {
                var helper = new FastSerializationReadHelper2(0, 1, reader, log, this);
                // PostRead runs only when PreRead accepts the header, and the result is returned
                // so the caller learns of a rejected header. Both methods hold the lock on Key.
                var pass = helper.PreRead(out var thisVersion, out var thisByteCount);
                if (pass)
                    helper.PostRead();
                return pass;
            }
        }

        public override void FastWrite(BinaryWriter writer, object o)
        {
            lock (Key)
            {
                var helper = new FastSerializationWriteHelper2(0, 1, writer);
                helper.PreWrite();
                helper.PostWrite();
            }
        }

        public void ConnectView(IAppView tab)
        {
            PhysicalView = tab;
        }

        public void DisconnectView()
        {
            PhysicalView = null;
        }
    }
}
