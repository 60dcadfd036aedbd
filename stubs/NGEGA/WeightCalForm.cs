// Stand-in for the sibling module's weight calibration form (CalroVex.ThermalInstruments.NGEGA.Original): attaches itself to the weight tab, calibrates the balance against a known weight and shows the instrument's weight calibration values.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGEGA.Original
{
    public class WeightCalForm : Form
    {
        private const string Prefix = "Instrument.CustomDataObjs.Transducer.USBSetting.WeightCal.";
        private readonly iiAccessor accessor;
        private readonly ListView values = new ListView { Dock = DockStyle.Fill, View = View.Details };
        private readonly TextBox knownWeight = new TextBox { Width = 80 };
        private readonly Button calibrate = new Button { Text = "Calibrate", AutoSize = true };

        public WeightCalForm(iiAccessor accessor, Control tab)
        {
            this.accessor = accessor;
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            values.Columns.Add("Value", 260);
            values.Columns.Add("Setting", 160);
            var entry = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            entry.Controls.AddRange(new Control[] { new Label { Text = "Known weight (mg):", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, knownWeight, calibrate });
            calibrate.Click += (s, e) => Calibrate();
            Controls.Add(values);
            Controls.Add(entry);
            Controls.Add(new Label { Text = "Weight calibration", Dock = DockStyle.Top, Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold) });
            ShowValues();
            tab.Controls.Add(this);
            BringToFront();
            Show();
        }

        /// <summary>
        /// Reads the balance empty and with the known weight on it; the slope and bias that turn those readings into 0 and the
        /// known weight are written, with the known weight, to the instrument's weight calibration.
        /// </summary>
        private void Calibrate()
        {
            if (!double.TryParse(knownWeight.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double known) || !(known > 0))
            {
                TAMessageBox.Show(this, "Weight calibration", "Enter the known weight in mg: a number greater than 0.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var balance = accessor.Instrument;
            double empty = balance.ReadBalance(0), loaded = balance.ReadBalance(known);
            double slope = known / (loaded - empty);
            balance.Value<TADoubleSet>(Prefix + "Slope").Update(Math.Round(slope, 6));
            balance.Value<TADoubleSet>(Prefix + "Bias").Update(Math.Round(-slope * empty, 4));
            balance.Value<TADoubleSet>(Prefix + "KnownWeight").Update(known);
            ShowValues();
        }

        private void ShowValues()
        {
            values.Items.Clear();
            foreach (var name in new[] { "Slope", "Bias", "KnownWeight" })
                values.Items.Add(new ListViewItem(new[] { name, accessor.Instrument.Find(Prefix + name)?.ToString() ?? "" }));
        }
    }
}
