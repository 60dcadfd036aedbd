// Stand-in for the host application's thermal results library (CalroVex.ThermalGeneral): thermal results files, their sample and data-file information.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalCommon;

namespace CalroVex.ThermalGeneral
{
    /// <summary>One segment of a procedure as the data file keeps it.</summary>
    public class SegmentInfo
    {
        public string Type { get; set; }
        public string Parameters { get; set; }
    }

    /// <summary>Thermal results file with its own type id around the base content.</summary>
    public abstract class ResultsFileThermal : ResultsFile
    {
        private readonly short typeId;

        protected ResultsFileThermal(short typeId, InstrumentType type)
        {
            this.typeId = typeId;
            InstrumentType = type;
            // The thermal variables (temperature, weight, ...) are known wherever a thermal file is.
            ThermalVariablesLoader.Instance.EnsureLoaded();
        }

        public override InstrumentRange InstrumentRange { get { return InstrumentRange.TGA; } }

        /// <summary>Brings the sample up to date with the file before it is read.</summary>
        public virtual void UpdateSample() { }

        protected override Sample CreateSample() { return new SampleThermal(); }

        public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
        {
            var helper = new FastSerializationReadHelper2(typeId, 1, reader, log, this);
            if (!helper.PreRead(out byte version, out int count) || !base.FastRead(reader, log, o))
                return false;
            ReadContent(reader);
            helper.PostRead();
            return true;
        }

        public override void FastWrite(BinaryWriter writer, object o)
        {
            var helper = new FastSerializationWriteHelper2(typeId, 1, writer);
            helper.PreWrite();
            base.FastWrite(writer, o);
            WriteContent(writer);
            helper.PostWrite();
        }

        protected virtual void ReadContent(BinaryReader reader) { }
        protected virtual void WriteContent(BinaryWriter writer) { }
    }

    public class ResultsFileThermalNG : ResultsFileThermal
    {
        public ResultsFileThermalNG(InstrumentType type) : base((short)FastSerializationTypeIds.ResultsFileThermalNG, type) { }

        public string OriginalFileName { get; set; }
        public NGDataFileInfo DatafileInfo { get; set; }

        /// <summary>Appends the points of the loader's helper file; the simulated instrument writes none.</summary>
        public static void FillAdditionalDataPoints(ResultsFileLoaderThermalNG loader, ResultsFileThermalNG file, bool append) { }

        public override object Clone()
        {
            var clone = new ResultsFileThermalNG(InstrumentType);
            clone.CopyFrom(this);
            clone.OriginalFileName = OriginalFileName;
            clone.DatafileInfo = DatafileInfo;
            return clone;
        }

        protected override void WriteContent(BinaryWriter w)
        {
            w.Write(OriginalFileName ?? "");
            w.Write(DatafileInfo != null);
            DatafileInfo?.Write(w);
        }

        protected override void ReadContent(BinaryReader r)
        {
            OriginalFileName = r.ReadString();
            DatafileInfo = null;
            if (r.ReadBoolean())
            {
                DatafileInfo = new NGDataFileInfo();
                DatafileInfo.Read(r);
            }
        }
    }

    /// <summary>What a data file holds besides its points: the test info, method name and segments; also tells a file's instrument type.</summary>
    public class NGDataFileInfo
    {
        internal const string Magic = "CVXUA";

        public object TestInfo { get; set; }
        public string MethodName { get; set; }
        public List<SegmentInfo> MethodSegments { get; } = new List<SegmentInfo>();

        public SegmentInfo GetMethodSegmentInfo(int index) { return MethodSegments[index]; }

        public static string GetSegmentDisplayString(SegmentInfo segment)
        {
            return string.IsNullOrEmpty(segment.Parameters) ? segment.Type : segment.Type + " " + segment.Parameters;
        }

        /// <summary>The instrument type stored in a data file's header; Unknown for any other file.</summary>
        public InstrumentType GetFileInstrumentType(string fileName, out int version, out bool isFlash)
        {
            isFlash = false;
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                if (!ReadHeader(reader, out version, out InstrumentType type, out DateTime fileTime))
                    return InstrumentType.Unknown;
                return type;
            }
        }

        internal static void WriteHeader(BinaryWriter w, InstrumentType type, DateTime fileTime)
        {
            w.Write(Magic.ToCharArray());
            w.Write(1);
            w.Write((int)type);
            w.Write(fileTime.Ticks);
        }

        internal static bool ReadHeader(BinaryReader r, out int version, out InstrumentType type, out DateTime fileTime)
        {
            version = 0;
            type = InstrumentType.Unknown;
            fileTime = default(DateTime);
            if (r.BaseStream.Length < Magic.Length + 16 || new string(r.ReadChars(Magic.Length)) != Magic)
                return false;
            version = r.ReadInt32();
            type = (InstrumentType)r.ReadInt32();
            fileTime = new DateTime(r.ReadInt64());
            return true;
        }

        internal void Write(BinaryWriter w)
        {
            w.Write(MethodName ?? "");
            w.Write(MethodSegments.Count);
            foreach (var s in MethodSegments)
            {
                w.Write(s.Type ?? "");
                w.Write(s.Parameters ?? "");
            }
            var properties = TestInfo == null ? new PropertyInfo[0] : TestInfo.GetType().GetProperties()
                .Where(p => p.CanRead && p.CanWrite && p.PropertyType == typeof(string)).ToArray();
            w.Write(TestInfo == null ? "" : TestInfo.GetType().AssemblyQualifiedName);
            w.Write(properties.Length);
            foreach (var p in properties)
            {
                w.Write(p.Name);
                w.Write((string)p.GetValue(TestInfo) ?? "");
            }
        }

        internal void Read(BinaryReader r)
        {
            MethodName = r.ReadString();
            MethodSegments.Clear();
            for (int n = r.ReadInt32(); n > 0; n--)
                MethodSegments.Add(new SegmentInfo { Type = r.ReadString(), Parameters = r.ReadString() });
            string typeName = r.ReadString();
            var type = typeName.Length == 0 ? null : Type.GetType(typeName);
            TestInfo = type == null ? null : Activator.CreateInstance(type);
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                string name = r.ReadString(), value = r.ReadString();
                type?.GetProperty(name)?.SetValue(TestInfo, value);
            }
        }
    }

    /// <summary>Reads a data file written by ResultsFileSaverUA: the header, then the results object the type id names.</summary>
    public class ResultsFileLoaderThermal
    {
        public event EventHandler<ProgressChangeEventArgs> ProgressChanged;

        public ResultsFile LoadFile(string fileName, IFastSerializationLog log)
        {
            using (var reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                if (!NGDataFileInfo.ReadHeader(reader, out int version, out InstrumentType type, out DateTime fileTime))
                {
                    log?.Add("Not a data file: " + fileName, FastSerializationLogEventType.Error, this);
                    return null;
                }
                long start = reader.BaseStream.Position;
                short typeId = reader.ReadInt16();
                reader.BaseStream.Position = start;
                ResultsFile file = ResultsFileFactories.Create(typeId);
                if (file == null)
                {
                    log?.Add("Unknown results type " + typeId + " in " + fileName, FastSerializationLogEventType.Error, this);
                    return null;
                }
                if (!file.FastRead(reader, log, null))
                    return null;
                ProgressChanged?.Invoke(this, new ProgressChangeEventArgs(100));
                return file;
            }
        }
    }

    public class ResultsFileLoaderThermalNG : ResultsFileLoaderThermal { }

    /// <summary>Writes a results file as a data file: header, then the results object's fast serialization.</summary>
    public class ResultsFileSaverUA
    {
        private readonly string fileName;
        private readonly ResultsFile results;

        public ResultsFileSaverUA(string fileName, ResultsFile results, CalroVex.CommonComponents.Variables.VariablePreferences preferences, bool saveToTGA)
        {
            this.fileName = fileName;
            this.results = results;
        }

        public DateTime FileTime { get; set; }

        /// <summary>Returns null on success, else the error.</summary>
        public string Save()
        {
            try
            {
                using (var writer = new BinaryWriter(File.Create(fileName)))
                {
                    NGDataFileInfo.WriteHeader(writer, results.InstrumentType, FileTime);
                    results.FastWrite(writer, null);
                }
                return null;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return ex.Message;
            }
        }
    }

}
