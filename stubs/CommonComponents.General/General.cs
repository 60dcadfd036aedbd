// Stand-in for the host application's general library (CalroVex.CommonComponents.General): parameter checks and fast serialization.
using System;
using System.IO;

namespace CalroVex.CommonComponents.General
{
    public static class CheckParameter
    {
        public static void ForNull(object value, string name = null)
        {
            if (value == null)
                throw new ArgumentNullException(name ?? "value");
        }
    }

    public enum FastSerializationTypeIds : short
    {
        ResultsFile = 12288,
        ResultsFileThermalNG = 12291,
        ResultsFileThermalQS = 12544,
        ResultsFileCalroVexTGAPunchForce = 12548,
        ResultsFileDataImport = 12554,
        AppViewTabTempCalSetTGA = 12549,
    }
}

namespace CalroVex.CommonComponents.General.FastSerialization
{
    public enum FastSerializationLogEventType { Information, Warning, Error }

    public interface IFastSerializationLog
    {
        void Add(string message, FastSerializationLogEventType type, object source);
    }

    /// <summary>Writes a record header (type id, version, byte count) and patches the count when the record ends.</summary>
    public class FastSerializationWriteHelper2
    {
        private readonly short typeId;
        private readonly byte version;
        private readonly BinaryWriter writer;
        private long countPosition;

        public FastSerializationWriteHelper2(short typeId, byte version, BinaryWriter writer)
        {
            this.typeId = typeId;
            this.version = version;
            this.writer = writer;
        }

        public void PreWrite()
        {
            writer.Write(typeId);
            writer.Write(version);
            writer.Flush();
            countPosition = writer.BaseStream.Position;
            writer.Write(0);
        }

        public void PostWrite()
        {
            writer.Flush();
            long end = writer.BaseStream.Position;
            writer.BaseStream.Position = countPosition;
            writer.Write((int)(end - countPosition - sizeof(int)));
            writer.Flush();
            writer.BaseStream.Position = end;
        }
    }

    /// <summary>Reads and checks a record header; PostRead moves to the end of the record.</summary>
    public class FastSerializationReadHelper2
    {
        private readonly short typeId;
        private readonly byte version;
        private readonly BinaryReader reader;
        private readonly IFastSerializationLog log;
        private readonly object owner;
        private long end;

        public FastSerializationReadHelper2(short typeId, byte version, BinaryReader reader, IFastSerializationLog log, object owner)
        {
            this.typeId = typeId;
            this.version = version;
            this.reader = reader;
            this.log = log;
            this.owner = owner;
        }

        public bool PreRead(out byte thisVersion, out int byteCount)
        {
            thisVersion = 0;
            byteCount = 0;
            long start = reader.BaseStream.Position;
            if (reader.BaseStream.Length - start < 7)
                return Fail("Unexpected end of stream", start);
            short id = reader.ReadInt16();
            thisVersion = reader.ReadByte();
            byteCount = reader.ReadInt32();
            if (id != typeId)
                return Fail(string.Format("Unexpected type id {0}, expected {1}", id, typeId), start);
            if (thisVersion > version)
                return Fail(string.Format("Unsupported version {0} of type {1}", thisVersion, typeId), start);
            end = reader.BaseStream.Position + byteCount;
            if (byteCount < 0 || end > reader.BaseStream.Length)
                return Fail("Record length past the end of the stream", start);
            return true;
        }

        public void PostRead()
        {
            reader.BaseStream.Position = end;
        }

        private bool Fail(string message, long start)
        {
            reader.BaseStream.Position = start;
            if (log != null)
                log.Add(message, FastSerializationLogEventType.Error, owner);
            return false;
        }
    }
}

namespace CalroVex.CommonComponents.General
{
    /// <summary>A dictionary the host can serialize.</summary>
    [Serializable]
    public class DictionarySr<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
        public DictionarySr() { }
        protected DictionarySr(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
