// Stand-in for the host application's results library (CalroVex.CommonComponents.ResultsHandler): results files, zones, matrices and scalars.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

namespace CalroVex.CommonComponents.ResultsHandler
{
    public enum FromExperiment { No, Yes }

    public static class ScalarIds
    {
        public static readonly Guid RunDateTime = new Guid("6f1c0001-0000-4000-8000-000000000001");
        public static readonly Guid InstrumentName = new Guid("6f1c0001-0000-4000-8000-000000000002");
        public static readonly Guid InstrumentSerialNumber = new Guid("6f1c0001-0000-4000-8000-000000000003");
        public static readonly Guid PurgeGas = new Guid("6f1c0001-0000-4000-8000-000000000004");
        public static readonly Guid SoftwareVersion = new Guid("6f1c0001-0000-4000-8000-000000000005");
        /// <summary>Heating rate in °C/s.</summary>
        public static readonly Guid HeatingRate = new Guid("6f1c0001-0000-4000-8000-000000000006");
    }

    public class Scalar
    {
        public Scalar(Guid id) { Id = id; }
        public Guid Id { get; }
        public object Value { get; private set; }
        public void SetValue(object value) { Value = value; }
        public string GetString() { return ToString(); }
        public double GetNumericValue() { return Value is IConvertible c && !(Value is string) ? c.ToDouble(null) : double.NaN; }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }
    }

    /// <summary>Scalars by id; reading an id that is not there creates it empty.</summary>
    public class ScalarPool
    {
        private readonly Dictionary<Guid, Scalar> scalars = new Dictionary<Guid, Scalar>();

        public Scalar this[Guid id]
        {
            get
            {
                if (!scalars.TryGetValue(id, out Scalar s))
                    scalars[id] = s = new Scalar(id);
                return s;
            }
        }

        public IEnumerable<Scalar> Scalars { get { return scalars.Values.Where(s => s.Value != null); } }

        /// <summary>The pool's scalars that hold a value.</summary>
        public ScalarBucket MainBucket { get { return new ScalarBucket(this); } }

        public event EventHandler Changed;

        internal void Write(BinaryWriter w)
        {
            var set = Scalars.ToList();
            w.Write(set.Count);
            foreach (var s in set)
            {
                w.Write(s.Id.ToByteArray());
                switch (s.Value)
                {
                    case bool b: w.Write('b'); w.Write(b); break;
                    case int i: w.Write('i'); w.Write(i); break;
                    case double d: w.Write('d'); w.Write(d); break;
                    case DateTime t: w.Write('t'); w.Write(t.Ticks); break;
                    default: w.Write('s'); w.Write(s.Value.ToString()); break;
                }
            }
        }

        internal void Read(BinaryReader r)
        {
            scalars.Clear();
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                var s = this[new Guid(r.ReadBytes(16))];
                switch (r.ReadChar())
                {
                    case 'b': s.SetValue(r.ReadBoolean()); break;
                    case 'i': s.SetValue(r.ReadInt32()); break;
                    case 'd': s.SetValue(r.ReadDouble()); break;
                    case 't': s.SetValue(new DateTime(r.ReadInt64())); break;
                    default: s.SetValue(r.ReadString()); break;
                }
            }
        }
    }

    /// <summary>The scalars of a pool that hold a value.</summary>
    public class ScalarBucket : IEnumerable<Scalar>
    {
        private readonly ScalarPool pool;
        public ScalarBucket(ScalarPool pool) { this.pool = pool; }
        public int Count { get { return pool.Scalars.Count(); } }
        public bool Contains(Guid id) { return pool.Scalars.Any(s => s.Id == id); }
        public Scalar this[Guid id] { get { return pool[id]; } }
        public IEnumerator<Scalar> GetEnumerator() { return pool.Scalars.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A change of a results file made as one.</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly ResultsFile file;
        private Transaction(ResultsFile file) { this.file = file; }
        public static Transaction On(ResultsFile file) { return new Transaction(file); }
        public void Dispose() { file.RaiseChanged(); }
    }

    /// <summary>A table of values: one column per variable, one row per point.</summary>
    public class ResultsMatrix
    {
        private readonly List<Guid> variables = new List<Guid>();
        private readonly List<double[]> rows = new List<double[]>();

        public IList<Guid> Variables { get { return variables.AsReadOnly(); } }
        /// <summary>The number of points; setting it adds or drops rows at the end.</summary>
        public int PointCount
        {
            get { return rows.Count; }
            set
            {
                if (value < rows.Count)
                    rows.RemoveRange(value, rows.Count - value);
                else
                    AddPoint(value - rows.Count);
            }
        }

        public void AddVariable(Guid variable)
        {
            if (variables.Contains(variable))
                return;
            variables.Add(variable);
            for (int i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                Array.Resize(ref row, variables.Count);
                rows[i] = row;
            }
        }

        public void AddPoint(int count)
        {
            for (int i = 0; i < count; i++)
                rows.Add(new double[variables.Count]);
        }

        public void SetValue(Guid variable, int point, double value, FromExperiment fromExperiment = FromExperiment.No)
        {
            rows[point][Column(variable)] = value;
        }

        public double GetValue(Guid variable, int point)
        {
            return rows[point][Column(variable)];
        }

        private int Column(Guid variable)
        {
            int column = variables.IndexOf(variable);
            if (column < 0)
                throw new ArgumentException("Variable not in the matrix: " + variable);
            return column;
        }

        internal void Write(BinaryWriter w)
        {
            w.Write(variables.Count);
            foreach (var v in variables)
                w.Write(v.ToByteArray());
            w.Write(rows.Count);
            foreach (var row in rows)
                foreach (var d in row)
                    w.Write(d);
        }

        internal void Read(BinaryReader r)
        {
            variables.Clear();
            rows.Clear();
            for (int n = r.ReadInt32(); n > 0; n--)
                variables.Add(new Guid(r.ReadBytes(16)));
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                var row = new double[variables.Count];
                for (int i = 0; i < row.Length; i++)
                    row[i] = r.ReadDouble();
                rows.Add(row);
            }
        }
    }

    public class ResultsMatrixCalculator
    {
        public ResultsMatrixCalculator(ResultsMatrix matrix) { Matrix = matrix; }
        public ResultsMatrix Matrix { get; }
    }

    public class ResultsZone
    {
        public ResultsZone(ProcedureType procedureType) { ProcedureType = procedureType; }
        public Guid Id { get; } = Guid.NewGuid();
        public ResultsFile File { get; internal set; }
        public string Name { get; set; }
        public ProcedureType ProcedureType { get; }
        public ResultsMatrix Matrix { get; } = new ResultsMatrix();
        public ScalarPool ScalarPool { get; } = new ScalarPool();
    }

    /// <summary>The sample a results file was measured on.</summary>
    public class Sample
    {
        public ScalarPool ScalarPool { get; } = new ScalarPool();
        public virtual void Write(BinaryWriter w) { ScalarPool.Write(w); }
        public virtual void Read(BinaryReader r) { ScalarPool.Read(r); }
    }

    public interface IResultsFile
    {
        IList<ResultsZone> Zones { get; }
        Sample Sample { get; }
        ScalarPool ScalarPool { get; }
    }

    /// <summary>A results file: zones of data, file scalars and the sample; saved and read with fast serialization.</summary>
    public abstract class ResultsFile : IResultsFile, ICloneable
    {
        public enum AddDefaultVariables { No, Yes }

        private const byte version = 2;
        protected readonly object Key = new object();
        private readonly List<ResultsZone> zones = new List<ResultsZone>();

        public InstrumentType InstrumentType { get; set; }
        public abstract InstrumentRange InstrumentRange { get; }
        public DateTime RunDateTime { get; set; }
        public ScalarPool ScalarPool { get; private set; } = new ScalarPool();
        public Sample Sample { get; set; }
        public IList<ResultsZone> Zones { get { return zones; } }
        public ResultsZone this[int index] { get { return zones[index]; } }
        public string Name { get; set; }
        /// <summary>The document the file is open in.</summary>
        public CalroVex.Utils.IAppDoc Doc { get; set; }
        public event EventHandler Changed;
        public void RaiseChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public virtual bool CanSaveAsUA { get { return true; } }

        public ResultsZone AddZone(ProcedureType procedureType, AddDefaultVariables addDefaultVariables, bool isCalculated, bool isHidden = false)
        {
            var zone = new ResultsZone(procedureType) { Name = "Zone " + (zones.Count + 1), File = this };
            zones.Add(zone);
            return zone;
        }

        public virtual void SetDefaults()
        {
            zones.Clear();
            ScalarPool = new ScalarPool();
            Sample = null;
            RunDateTime = default(DateTime);
        }

        public virtual bool ShouldAddView(ResultsZone zone) { return true; }

        public virtual ResultsMatrixCalculator CreateCalculator(ResultsMatrix matrix) { return new ResultsMatrixCalculator(matrix); }

        public abstract object Clone();

        /// <summary>Copies the whole content of another results file into this one.</summary>
        public void CopyFrom(ResultsFile other)
        {
            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                other.WriteBase(writer);
                stream.Position = 0;
                ReadBase(new BinaryReader(stream), null);
            }
        }

        public virtual bool FastRead(BinaryReader reader, IFastSerializationLog log, object o) { return ReadBase(reader, log); }

        public virtual void FastWrite(BinaryWriter writer, object o) { WriteBase(writer); }

        protected virtual Sample CreateSample() { return new Sample(); }

        private void WriteBase(BinaryWriter writer)
        {
            var helper = new FastSerializationWriteHelper2((short)FastSerializationTypeIds.ResultsFile, version, writer);
            helper.PreWrite();
            writer.Write((int)InstrumentType);
            writer.Write(RunDateTime.Ticks);
            writer.Write(Name ?? "");
            ScalarPool.Write(writer);
            writer.Write(Sample != null);
            Sample?.Write(writer);
            writer.Write(zones.Count);
            foreach (var zone in zones)
            {
                writer.Write(zone.Name ?? "");
                writer.Write((int)zone.ProcedureType);
                zone.ScalarPool.Write(writer);
                zone.Matrix.Write(writer);
            }
            helper.PostWrite();
        }

        private bool ReadBase(BinaryReader reader, IFastSerializationLog log)
        {
            var helper = new FastSerializationReadHelper2((short)FastSerializationTypeIds.ResultsFile, version, reader, log, this);
            if (!helper.PreRead(out byte thisVersion, out int byteCount))
                return false;
            InstrumentType = (InstrumentType)reader.ReadInt32();
            RunDateTime = new DateTime(reader.ReadInt64());
            Name = thisVersion > 1 ? reader.ReadString() : null;
            ScalarPool.Read(reader);
            Sample = null;
            if (reader.ReadBoolean())
            {
                Sample = CreateSample();
                Sample.Read(reader);
            }
            zones.Clear();
            for (int n = reader.ReadInt32(); n > 0; n--)
            {
                string name = reader.ReadString();
                var zone = new ResultsZone((ProcedureType)reader.ReadInt32()) { Name = name, File = this };
                zone.ScalarPool.Read(reader);
                zone.Matrix.Read(reader);
                zones.Add(zone);
            }
            helper.PostRead();
            return true;
        }
    }
}
