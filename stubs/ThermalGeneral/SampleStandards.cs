// Stand-in for the host application's sample standards (CalroVex.ThermalGeneral): an instrument's standards, loaded from and saved to its standards file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;

namespace CalroVex.ThermalGeneral
{
    /// <summary>One standard: its id, reference temperature and heat of fusion; the user's values start at the reference ones.</summary>
    [Serializable]
    public class SampleStandardItem
    {
        public SampleStandardItem(string id, float temperature, float hf)
        {
            NameID = id;
            Temperature = temperature;
            Hf = hf;
            UserTemperature = temperature;
            UserHf = hf;
        }

        public string NameID { get; }
        public float Temperature { get; }
        public float Hf { get; }
        public float UserTemperature { get; set; }
        public float UserHf { get; set; }
    }

    public abstract class SampleStandardsBase<TItem> where TItem : SampleStandardItem
    {
        public string InstrumentType { get; set; }
        public string StandardsFilePath { get; set; }
        public DictionarySr<string, TItem> StandardsDic { get; } = new DictionarySr<string, TItem>();
        public bool Dirty { get; set; }

        /// <summary>Each standard's name (the instrument's text for its id) to its id.</summary>
        public Dictionary<string, string> MaterialNamesIDs
        {
            get { return StandardsDic.Keys.ToDictionary(id => iiAccessor.GetInstString(id), id => id); }
        }

        public virtual void InitialStandards() { }

        public TItem GetStandard(string id)
        {
            return id != null && StandardsDic.TryGetValue(id, out TItem item) ? item : null;
        }

        /// <summary>The standards' names in key order, then the entry that opens the standards options.</summary>
        public void FillStandardsComboBox(ComboBox box)
        {
            box.Items.Clear();
            foreach (var id in StandardsDic.Keys)
                box.Items.Add(iiAccessor.GetInstString(id));
            box.Items.Add(CalroVex.ThermalResources.Properties.Resources.SetupStandards);
        }

        /// <summary>Reads the standards file: a line "instrument type", then "id, reference temperature, heat of fusion, user temperature, user heat of fusion" per standard.</summary>
        public bool LoadSampleStandards()
        {
            try
            {
                var lines = File.ReadAllLines(StandardsFilePath);
                if (lines.Length == 0 || lines[0] != InstrumentType)
                    return false;
                StandardsDic.Clear();
                foreach (var line in lines.Skip(1).Where(l => l.Length > 0))
                {
                    var f = line.Split('\t');
                    float Number(int i) => float.Parse(f[i], CultureInfo.InvariantCulture);
                    var item = (TItem)Activator.CreateInstance(typeof(TItem), f[0], Number(1), Number(2));
                    item.UserTemperature = Number(3);
                    item.UserHf = Number(4);
                    StandardsDic.Add(item.NameID, item);
                }
                Dirty = false;
                return StandardsDic.Count > 0;
            }
            catch (Exception ex) when (ex is IOException || ex is FormatException || ex is IndexOutOfRangeException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void SaveSampleStandards(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            var lines = new List<string> { InstrumentType };
            lines.AddRange(StandardsDic.Values.Select(s => string.Join("\t", s.NameID,
                s.Temperature.ToString("R", CultureInfo.InvariantCulture), s.Hf.ToString("R", CultureInfo.InvariantCulture),
                s.UserTemperature.ToString("R", CultureInfo.InvariantCulture), s.UserHf.ToString("R", CultureInfo.InvariantCulture))));
            File.WriteAllLines(fileName, lines);
            Dirty = false;
        }
    }
}
