// Stand-in for the host application's text import (CalroVex.TextImport): a tab-separated text file with a header row of variable names.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral;

namespace CalroVex.TextImport
{
    /// <summary>Imported data; not a thermal results file, so it cannot be saved as UA.</summary>
    public class ResultsFileDataImport : ResultsFileThermal
    {
        private readonly InstrumentRange range;

        public ResultsFileDataImport(InstrumentRange range, InstrumentType type, int typeId) : base((short)typeId, type)
        {
            this.range = range;
        }

        public override InstrumentRange InstrumentRange { get { return range; } }
        public override bool CanSaveAsUA { get { return false; } }

        public override object Clone()
        {
            var clone = new ResultsFileDataImport(range, InstrumentType, (int)FastSerializationTypeIds.ResultsFileDataImport);
            clone.CopyFrom(this);
            return clone;
        }
    }

    public static class ResultsFileLoaderText
    {
        /// <summary>True for a text file whose first line is a tab-separated header.</summary>
        public static bool IsTextFile(string fileName)
        {
            var buffer = new byte[4096];
            int count;
            using (var stream = File.OpenRead(fileName))
                count = stream.Read(buffer, 0, buffer.Length);
            if (count == 0 || Array.IndexOf(buffer, (byte)0, 0, count) >= 0)
                return false;
            string first = Encoding.UTF8.GetString(buffer, 0, count).Split('\n')[0];
            return first.Contains('\t');
        }

        public static ResultsFile LoadFile(string fileName, IFastSerializationLog log)
        {
            var lines = File.ReadAllLines(fileName).Where(l => l.Trim().Length > 0).ToArray();
            var names = lines[0].Split('\t').Select(n => n.Trim()).ToArray();
            var file = new ResultsFileDataImport(InstrumentRange.TGA, InstrumentType.TGA, (int)FastSerializationTypeIds.ResultsFileDataImport);
            var zone = file.AddZone(ProcedureType.Default, ResultsFile.AddDefaultVariables.No, false);
            zone.Name = Path.GetFileNameWithoutExtension(fileName);
            var ids = names.Select(VariableFor).ToArray();
            foreach (var id in ids)
                zone.Matrix.AddVariable(id);
            zone.Matrix.AddPoint(lines.Length - 1);
            for (int row = 1; row < lines.Length; row++)
            {
                var fields = lines[row].Split('\t');
                for (int i = 0; i < ids.Length && i < fields.Length; i++)
                {
                    if (!double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        log?.Add(string.Format("Line {0} of {1} is not a number: {2}", row + 1, fileName, fields[i]), FastSerializationLogEventType.Error, null);
                        return null;
                    }
                    zone.Matrix.SetValue(ids[i], row - 1, value, FromExperiment.Yes);
                }
            }
            return file;
        }

        /// <summary>The registered variable of that name, else a new one with an id made from the name.</summary>
        private static Guid VariableFor(string name)
        {
            var variable = VariablesManager.Instance.FindVariable(name);
            if (variable != null)
                return variable.Id;
            using (var md5 = MD5.Create())
                return VariablesManager.Instance.Register(new Variable(new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name))), name, "")).Id;
        }
    }
}
