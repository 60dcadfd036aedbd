// Stand-in for the host application's instrument connection interface (CalroVex.XmlRpc.BaseInterface): the instrument's typed values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CalroVex.XmlRpc.BaseInterface
{
    /// <summary>How the host reaches one instrument: its type name, address, serial number and name.</summary>
    public struct INST_ACCESS
    {
        public string type;
        public string address;
        public string serialNumber;
        public string name;
        public bool offline;
    }

    public enum TACommandType { Get = 0, Set = 1, TACmdGet = 0, ctGet = 0, TA_GET = 0, ctSet = 1, TA_SET = 1 }

    public enum changTypes { ValueChange = 0, valueChange = 0 }

    /// <summary>Something the simulated instrument can copy a Set into and tell about.</summary>
    public interface ITADataSet
    {
        string Name { get; set; }
        /// <summary>Takes the value of another set of the same kind; true when it changed.</summary>
        bool Assign(object other);
        object Copy();
    }

    /// <summary>One instrument value; ValueChanged is raised by the instrument, on the UI thread.</summary>
    [Serializable]
    public class TADataSet<T> : ITADataSet
    {
        public delegate void DataSetValueChangedHandler(object sender, DataSetValueChangedEventArgs e);

        public class DataSetValueChangedEventArgs : EventArgs
        {
            public DataSetValueChangedEventArgs(changTypes type, T oldValue, T newValue, TADataSet<T> set)
            {
                Type = type;
                OldValue = oldValue;
                NewValue = newValue;
                Set = set;
            }

            public changTypes Type { get; }
            public T OldValue { get; }
            public T NewValue { get; }
            public TADataSet<T> Set { get; }
        }

        [field: NonSerialized]
        public event DataSetValueChangedHandler ValueChanged;

        public TADataSet() { }
        public TADataSet(T value) { this.value = value; }

        public T value { get; set; }
        public T min { get; set; }
        public T max { get; set; }
        public string units { get; set; } = "";
        public string Name { get; set; }

        /// <summary>Stores a new value and raises ValueChanged when it differs.</summary>
        public void Update(T newValue)
        {
            T old = value;
            value = newValue;
            if (!EqualityComparer<T>.Default.Equals(old, newValue))
                ValueChanged?.Invoke(this, new DataSetValueChangedEventArgs(changTypes.ValueChange, old, newValue, this));
        }

        public virtual bool Assign(object other)
        {
            T old = value;
            Update(((TADataSet<T>)other).value);
            return !EqualityComparer<T>.Default.Equals(old, value);
        }

        public object Copy()
        {
            var copy = (TADataSet<T>)MemberwiseClone();
            copy.ValueChanged = null;
            return copy;
        }

        public override string ToString() { return Convert.ToString(value, CultureInfo.CurrentCulture); }
    }

    [Serializable]
    public class TAIntSet : TADataSet<int>
    {
        public TAIntSet() : this(0) { }
        public TAIntSet(int value) : base(value)
        {
            min = int.MinValue;
            max = int.MaxValue;
        }
    }

    [Serializable]
    public class TADoubleSet : TADataSet<double>
    {
        public TADoubleSet() : this(0) { }
        public TADoubleSet(double value) : base(value)
        {
            min = double.MinValue;
            max = double.MaxValue;
        }

        public string ValueF { get { return value.ToString("0.###", CultureInfo.CurrentCulture); } }
        public string ValueText { get { return string.IsNullOrEmpty(units) ? ValueF : ValueF + " " + units; } }
    }

    [Serializable]
    public class TAStringSet : TADataSet<string>
    {
        public TAStringSet() { }
        public TAStringSet(string value) : base(value) { }
    }

    [Serializable]
    public class TABoolSet : TADataSet<bool>
    {
        public TABoolSet() { }
        public TABoolSet(bool value) : base(value) { }
    }

    /// <summary>A list of items of which some are selected.</summary>
    [Serializable]
    public class TAListSet<T> : TADataSet<int[]>
    {
        public TAListSet() { value = new int[0]; }
        public TAListSet(params T[] items) : this() { this.items = items; }

        public T[] items { get; set; } = new T[0];

        public int[] selections
        {
            get { return value; }
            set { this.value = value ?? new int[0]; }
        }

        public override bool Assign(object other)
        {
            var list = (TAListSet<T>)other;
            bool changed = !System.Linq.Enumerable.SequenceEqual(items, list.items) || !System.Linq.Enumerable.SequenceEqual(selections, list.selections);
            items = (T[])list.items.Clone();
            if (changed)
                Update((int[])list.selections.Clone());
            return changed;
        }
    }

    public static class Helpers
    {
        /// <summary>True when two values are equal, lists element by element; else tells the first difference.</summary>
        public static bool IfObjectValueEqual(object a, object b, out string mismatch)
        {
            mismatch = null;
            if (a == null || b == null)
            {
                if (a != b)
                    mismatch = "null";
                return a == b;
            }
            if (a is System.Collections.IEnumerable ea && b is System.Collections.IEnumerable eb && !(a is string))
            {
                var la = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<object>(ea));
                var lb = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<object>(eb));
                for (int i = 0; i < Math.Max(la.Count, lb.Count); i++)
                    if (i >= la.Count || i >= lb.Count || !Equals(la[i], lb[i]))
                    {
                        mismatch = string.Format("[{0}]: {1} / {2}", i, i < la.Count ? la[i] : null, i < lb.Count ? lb[i] : null);
                        return false;
                    }
                return true;
            }
            if (!Equals(a, b))
                mismatch = a + " / " + b;
            return mismatch == null;
        }

        /// <summary>A deep copy of an object.</summary>
        public static object CloneObject(object source) { return CloneObjectBin(source); }

        /// <summary>A deep copy through binary serialization.</summary>
        public static object CloneObjectBin(object source)
        {
            if (source == null)
                return null;
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }

    /// <summary>The instrument's run state. The simulated instrument has one state while it runs nothing, under each name the module reads it by.</summary>
    public enum ProcedureState { Idle = 0, Ready = 0, Sleep = 0, Standby = 0, Running = 1 }

    /// <summary>A list that finds its items by name.</summary>
    public class TAList<T> : List<T> where T : INamedItem
    {
        /// <summary>The index of the item of that name, or -1.</summary>
        public int Contains(string name) { return FindIndex(item => item.ItemName == name); }
    }

    public interface INamedItem
    {
        string ItemName { get; }
    }

    /// <summary>One real-time signal of the instrument.</summary>
    public class RealTimeSignal : INamedItem
    {
        public RealTimeSignal(string signalName, TADoubleSet data)
        {
            this.signalName = signalName;
            Data = data;
        }

        public string signalName;
        public object Data;
        public string ItemName { get { return signalName; } }
    }

    /// <summary>A table of measured and correct values, up to a number of points.</summary>
    [Serializable]
    public class TADoubleArraySet : ITADataSet
    {
        public TADoubleArraySet() { }

        public TADoubleArraySet(int points)
        {
            Points = new TAIntSet(points) { min = 0, max = points };
            Measured = new TADoubleSet[points];
            Correct = new TADoubleSet[points];
            for (int i = 0; i < points; i++)
            {
                Measured[i] = new TADoubleSet(0);
                Correct[i] = new TADoubleSet(0);
            }
        }

        public string Name { get; set; }
        public TAIntSet Points { get; set; }
        public TADoubleSet[] Measured { get; set; }
        public TADoubleSet[] Correct { get; set; }

        public bool Assign(object other)
        {
            var table = (TADoubleArraySet)other;
            for (int i = 0; i < Measured.Length && i < table.Measured.Length; i++)
            {
                Measured[i].Update(table.Measured[i].value);
                Correct[i].Update(table.Correct[i].value);
            }
            return true;
        }

        public object Copy() { return Helpers.CloneObjectBin(this); }
    }

    /// <summary>How the host reached the instrument, and its state.</summary>
    public class InstStartupInfo
    {
        public CalroVex.XmlRpc.SimulatedInstrument Instrument { get; set; }
        public bool InstOffline { get; set; }
        public ProcedureState InstrumentState { get; set; }
        public string CabinetSerialNumber { get; set; }
        public string InstDotIP { get; set; }
        public string InstSerial { get; set; }
        public string InstName { get; set; }
        public string InstType { get; set; } = "NGTGA";
        /// <summary>The host user's level, as its name ("Service", ...).</summary>
        public string UserLevel { get { return CalroVex.Utils.MainApp.App?.UserLevel.ToString() ?? ""; } }

        /// <summary>The id of an instrument type's name.</summary>
        public static int GetInstrumentTypeID(string typeName)
        {
            return (int)System.Enum.Parse(typeof(CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral.InstrumentType), typeName);
        }
    }
}
