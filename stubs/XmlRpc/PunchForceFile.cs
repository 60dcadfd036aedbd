// Stand-in for the instrument: the autosampler's punch-force file, one force curve per punched pan, in the instrument's misc folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CalroVex.ThermalGeneral;

namespace CalroVex.XmlRpc
{
    public static class PunchForceFile
    {
        /// <summary>The file of the instrument's serial number.</summary>
        public static string PathOf(SimulatedInstrument instrument)
        {
            return Path.Combine(iiAccessor.InstMiscPath, instrument.Startup.InstSerial + "_PunchForce.lbs");
        }

        /// <summary>Appends a pan's punch: its force over half a second; a new file starts with the instrument's header.</summary>
        public static void Append(SimulatedInstrument instrument, int pan, Random random)
        {
            string file = PathOf(instrument);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var text = new StringBuilder();
            if (!File.Exists(file))
            {
                text.Append("Instrument Name: ").AppendLine(instrument.Startup.InstName);
                text.Append("Instrument SerialNumber: ").AppendLine(instrument.Startup.InstSerial);
                text.Append("AutoSampler SerialNumber: ").AppendLine(instrument.Value<XmlRpc.BaseInterface.TAStringSet>("Instrument.CustomDataObjs.AutoSampler.SerialNumber").value);
                text.AppendLine("Number of Datasets: 0");
            }
            const int points = 11;
            text.Append("Number of data points ").AppendLine(points.ToString(CultureInfo.InvariantCulture));
            text.Append("Pan Number ").AppendLine(pan.ToString(CultureInfo.InvariantCulture));
            text.Append("Date Time: ").AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            text.AppendLine("Pan Detected True");
            text.AppendLine("Pan Punched True");
            text.AppendLine("Time (s)\tForce (lbs)");
            double peak = 2 + random.NextDouble();
            foreach (int i in Enumerable.Range(0, points))
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}", i * 0.05, Math.Round(peak * Math.Sin(Math.PI * i / (points - 1)), 3)));
            text.AppendLine().AppendLine().AppendLine();
            File.AppendAllText(file, text.ToString());
            // The header counts the datasets the file now holds.
            string all = File.ReadAllText(file);
            int count = Regex.Matches(all, "^Pan Number ", RegexOptions.Multiline).Count;
            File.WriteAllText(file, Regex.Replace(all, "Number of Datasets: \\d+", "Number of Datasets: " + count.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>Empties the punch-force file.</summary>
        public static bool Reset(SimulatedInstrument instrument)
        {
            File.Delete(PathOf(instrument));
            return true;
        }
    }
}
