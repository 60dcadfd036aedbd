using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// Weight operations sent to the instrument's control panel.
    /// </summary>
    public static class CommWeightOpForm
    {
        /// <summary>
        /// Loads a pan: the zero-based pans are selected in the control panel's pan list, then the
        /// load command starts.
        /// </summary>
        /// <returns>True if the instrument took the command.</returns>
        public static bool ControlCommandLoad(iiAccessor accessor, int[] pans)
        {
            var panNumbers = TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.PanNumbers", typeof(TAListSet<int>), accessor.Startup, TACommandType.Get, null) as TAListSet<int>;
            if (panNumbers == null)
                return false;
            panNumbers.selections = pans;
            TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.PanNumbers", typeof(TAListSet<int>), accessor.Startup, TACommandType.Set, panNumbers);
            return TAXmlRpcProxyBase.CallRemoteMethod("Instrument.ControlPanel.StartCommand", typeof(bool), accessor.Startup, "TGA.ControlPanel.Command.Type.Load") as bool? == true;
        }
    }
}
