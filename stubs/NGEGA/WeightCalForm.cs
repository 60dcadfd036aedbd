// Stand-in for the sibling module's weight calibration form (CalroVex.ThermalInstruments.NGEGA.Original): attaches itself to the weight tab and shows the instrument's weight calibration values.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalInstruments.NGEGA.Original
{
    public class WeightCalForm : Form
    {
        public WeightCalForm(iiAccessor accessor, Control tab)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            var values = new ListView { Dock = DockStyle.Fill, View = View.Details };
            values.Columns.Add("Value", 260);
            values.Columns.Add("Setting", 160);
            foreach (var name in new[] { "Transducer.USBSetting.WeightCal.Slope", "Transducer.USBSetting.WeightCal.Bias", "Transducer.USBSetting.WeightCal.KnownWeight" })
            {
                var set = accessor.Instrument.Find("Instrument.CustomDataObjs." + name);
                values.Items.Add(new ListViewItem(new[] { name.Split('.').Last(), set == null ? "" : set.ToString() }));
            }
            Controls.Add(values);
            Controls.Add(new Label { Text = "Weight calibration", Dock = DockStyle.Top, Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold) });
            tab.Controls.Add(this);
            BringToFront();
            Show();
        }
    }
}
