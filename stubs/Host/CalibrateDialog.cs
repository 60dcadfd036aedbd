// Stand-in for the host application's Calibrate list: the instrument's calibration and diagnostics documents; the chosen one opens.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.ThermalGeneral.Calibrations;

namespace CalroVex.Host
{
    public class CalibrateDialog : Form
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
        private readonly List<(ICalibrationDocuments Manager, ICalibrationDocumentSettings Settings)> entries;

        /// <summary>Lists the managers' documents; each opens through the opener at its manager's place.</summary>
        public CalibrateDialog(IEnumerable<ICalibrationDocuments> managers, IList<ICalibrationDocuments> openers)
        {
            Text = "Calibrate";
            Size = new Size(420, 340);
            entries = managers.SelectMany((m, k) => Enumerable.Range(0, m.Count).Select(i => (openers[k], m[i]))).ToList();
            list.Items.AddRange(entries.Select(e => (object)(e.Settings.Title + " - " + e.Settings.Description)).ToArray());
            var open = new Button { Text = "Open", Dock = DockStyle.Bottom };
            open.Click += (s, e) => Open(list.SelectedIndex);
            list.DoubleClick += (s, e) => Open(list.SelectedIndex);
            Controls.Add(list);
            Controls.Add(open);
        }

        /// <summary>The titles listed, in order.</summary>
        public List<string> Titles { get { return entries.Select(e => e.Settings.Title).ToList(); } }

        /// <summary>Opens the document at that place of the list.</summary>
        public void Open(int index)
        {
            if (index < 0 || index >= entries.Count)
                return;
            entries[index].Manager.ShowDocument(entries[index].Settings.Type);
            Close();
        }
    }
}
