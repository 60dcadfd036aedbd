// Stand-in for the host application's calibration history (CalroVex.ThermalGeneral.ExperimentHistory): the instrument's calibration set, and the records kept per instrument serial number in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    public static class CalibrationAccessor
    {
        public const string None = "Common.Strings.CalGuidNone";
        public const string Latest = "Common.Strings.CalGuidLatest";
        private const string CuriePoint = "TGA.CalibrationTypes.CuriePoint";

        public static event EventHandler newCalSetSaved;

        private static SimulatedInstrument Instrument { get { return iiAccessor.GetInstAccessor()?.Instrument; } }

        public static string[] GetCalibrationSetFromInstrument()
        {
            return (string[])Instrument.CalibrationSet.Clone();
        }

        /// <summary>The instrument takes the markers and GUIDs of its history; any other GUID gives none. Returns the set applied.</summary>
        public static string[] SetCalibrationSetToInstrument(string[] guids)
        {
            var instrument = Instrument;
            var history = Records(instrument.Startup.InstSerial);
            // Latest needs a record of the Curie-point type; a GUID must be one of the history's.
            instrument.CalibrationSet = guids.Select(g => g == None || history.Any(r => Guid(r) == g) || (g == Latest && history.Any(r => Type(r) == CuriePoint)) ? g : None).ToArray();
            return GetCalibrationSetFromInstrument();
        }

        public static string GetLatestCalGuid(string serial, string calType)
        {
            return Records(serial).Where(r => Type(r) == calType).Select(Guid).LastOrDefault() ?? None;
        }

        public static object GetCalibrationResultsFromHistory(string serial, string guid)
        {
            return Records(serial).FirstOrDefault(r => Guid(r) == guid);
        }

        /// <summary>The records of a type, newest first: GUID, name, date.</summary>
        public static string[,] GetCalibrationGuidsByType(string serial, string calType, object filter)
        {
            var records = Records(serial).Where(r => Type(r) == calType).Reverse().ToList();
            var table = new string[records.Count, 3];
            for (int i = 0; i < records.Count; i++)
            {
                table[i, 0] = Guid(records[i]);
                table[i, 1] = Field(records[i], "name") as string;
                table[i, 2] = Field(records[i], "datetime")?.ToString();
            }
            return table;
        }

        /// <summary>The records the instrument's set names (the latest of its type for the marker).</summary>
        public static object[] GetCalibrationSetObjectsFromHistory(string serial)
        {
            var records = Records(serial);
            return Instrument.CalibrationSet.Select(g => g == Latest ? records.LastOrDefault() : records.FirstOrDefault(r => Guid(r) == g)).ToArray();
        }

        /// <summary>Adds a record to the instrument's history, dated as it is stored; returns its GUID. With makeActive it becomes the instrument's set.</summary>
        public static string SaveCalibrationResultsToHistory<T>(string serial, T data, bool makeActive)
        {
            Fields(data.GetType()).FirstOrDefault(f => f.Name == "datetime")?.SetValue(data, DateTime.Now);
            var records = Records(serial);
            records.Add(data);
            using (var writer = new BinaryWriter(File.Create(HistoryFile(serial))))
            {
                writer.Write(records.Count);
                foreach (var record in records)
                    Write(writer, record);
            }
            string guid = Guid(data);
            if (makeActive)
                SetCalibrationSetToInstrument(new[] { guid });
            newCalSetSaved?.Invoke(null, EventArgs.Empty);
            return guid;
        }

        private static string HistoryFile(string serial)
        {
            Directory.CreateDirectory(iiAccessor.InstMiscPath);
            return Path.Combine(iiAccessor.InstMiscPath, serial + "_CalibrationHistory.dat");
        }

        private static List<object> Records(string serial)
        {
            var records = new List<object>();
            string file = HistoryFile(serial);
            if (File.Exists(file))
                using (var reader = new BinaryReader(File.OpenRead(file)))
                    for (int n = reader.ReadInt32(); n > 0; n--)
                        records.Add(Read(reader));
            return records;
        }

        private static string Guid(object record) { return Field(record, "calibrationGuid") as string; }
        private static string Type(object record) { return Field(record, "calibrationType") as string; }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(System.ComponentModel.Component).IsAssignableFrom(field.FieldType) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        yield return field;
        }

        private static object Field(object record, string name) { return Fields(record.GetType()).FirstOrDefault(f => f.Name == name)?.GetValue(record); }

        /// <summary>Writes a record's fields: text, numbers, dates, arrays of any rank, nested objects.</summary>
        private static void Write(BinaryWriter w, object value)
        {
            switch (value)
            {
                case null: w.Write('n'); return;
                case string s: w.Write('s'); w.Write(s); return;
                case bool b: w.Write('b'); w.Write(b); return;
                case int i: w.Write('i'); w.Write(i); return;
                case float f: w.Write('f'); w.Write(f); return;
                case double d: w.Write('d'); w.Write(d); return;
                case DateTime t: w.Write('t'); w.Write(t.Ticks); return;
                case Array array:
                    w.Write('a');
                    w.Write(array.GetType().GetElementType().AssemblyQualifiedName);
                    w.Write(array.Rank);
                    for (int r = 0; r < array.Rank; r++)
                        w.Write(array.GetLength(r));
                    foreach (var element in array)
                        Write(w, element);
                    return;
            }
            w.Write('o');
            w.Write(value.GetType().AssemblyQualifiedName);
            var fields = Fields(value.GetType()).ToList();
            w.Write(fields.Count);
            foreach (var field in fields)
            {
                w.Write(field.DeclaringType.FullName + "." + field.Name);
                Write(w, field.GetValue(value));
            }
        }

        private static object Read(BinaryReader r)
        {
            switch (r.ReadChar())
            {
                case 'n': return null;
                case 's': return r.ReadString();
                case 'b': return r.ReadBoolean();
                case 'i': return r.ReadInt32();
                case 'f': return r.ReadSingle();
                case 'd': return r.ReadDouble();
                case 't': return new DateTime(r.ReadInt64());
                case 'a':
                    var elementType = System.Type.GetType(r.ReadString());
                    var lengths = new int[r.ReadInt32()];
                    for (int i = 0; i < lengths.Length; i++)
                        lengths[i] = r.ReadInt32();
                    var array = Array.CreateInstance(elementType, lengths);
                    var index = new int[lengths.Length];
                    for (int n = 0; n < array.Length; n++)
                    {
                        for (int k = lengths.Length - 1, rest = n; k >= 0; k--)
                        {
                            index[k] = rest % lengths[k];
                            rest /= lengths[k];
                        }
                        array.SetValue(Read(r), index);
                    }
                    return array;
            }
            var type = System.Type.GetType(r.ReadString());
            var value = Activator.CreateInstance(type, true);
            var fields = Fields(type).ToDictionary(f => f.DeclaringType.FullName + "." + f.Name);
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                string name = r.ReadString();
                object fieldValue = Read(r);
                if (fields.TryGetValue(name, out FieldInfo field))
                    field.SetValue(value, fieldValue);
            }
            return value;
        }
    }
}
