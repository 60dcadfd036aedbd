// Stand-in for the host application's thermal controls (CalroVex.ThermalGeneral.ThermalControls): plain panels of the autosampler, hub and gas delivery module.
using System.Windows.Forms;

namespace CalroVex.ThermalGeneral.ThermalControls
{
    public class AutoSampler : Panel { public AutoSampler() { Controls.Add(new Label { Text = "Autosampler", Dock = DockStyle.Top }); } }

    public class HubControl : Panel { public HubControl() { Controls.Add(new Label { Text = "Hub", Dock = DockStyle.Top }); } }

    public class GDM : Panel { public GDM() { Controls.Add(new Label { Text = "Gas delivery module", Dock = DockStyle.Top }); } }
}
