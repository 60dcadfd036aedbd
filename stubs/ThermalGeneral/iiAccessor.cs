// Stand-in for the host application's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), backed by the simulated instrument.
using System.Collections.Generic;
using System.Reflection;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        private static iiAccessor current;
        private static readonly Dictionary<string, SimulatedInstrument> instruments = new Dictionary<string, SimulatedInstrument>();
        private object customDataObj, instrumentPreferences, gdm;

        /// <summary>Connects to the instrument at the access's address (the simulated instrument there), or works offline.</summary>
        public iiAccessor(INST_ACCESS access)
        {
            Startup = new InstStartupInfo
            {
                InstOffline = access.offline,
                InstDotIP = access.address,
                InstSerial = access.serialNumber,
                CabinetSerialNumber = access.serialNumber,
                InstName = access.name,
            };
            if (access.offline)
                new SimulatedInstrument(Startup);
            else if (instruments.TryGetValue(access.address ?? "", out SimulatedInstrument instrument))
                Startup = instrument.Startup;
            else
                instruments[access.address ?? ""] = new SimulatedInstrument(Startup);
            current = this;
        }

        /// <summary>The folder of the instrument's own files on this computer (standards, punch-force files).</summary>
        public static string InstMiscPath { get; set; } = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "CalroVex", "Instruments", "Misc");

        public InstStartupInfo Startup { get; }
        public SimulatedInstrument Instrument { get { return Startup.Instrument; } }
        public RealTimeBlock RealTimeBlock { get { return Instrument.RealTimeBlock; } }
        public object Instance { get { return null; } }

        public object CustomDataObj { get { return Online(ref customDataObj, "Instrument.CustomDataObjs"); } set { customDataObj = value; } }
        public object InstrumentPreferences { get { return Online(ref instrumentPreferences, "Instrument.Preferences"); } set { instrumentPreferences = value; } }
        public object GDM { get { return Online(ref gdm, "Instrument.GDM"); } set { gdm = value; } }
        public object OfflineInstrumentPreferences { get { return new InstrumentObject(Instrument, "Instrument.Preferences"); } }
        public object OfflineGDM { get { return new InstrumentObject(Instrument, "Instrument.GDM"); } }

        private object Online(ref object field, string prefix)
        {
            if (field == null && !Startup.InstOffline)
                field = new InstrumentObject(Instrument, prefix);
            return field;
        }

        /// <summary>An object of the instrument's values of that kind ("Preferences", "CustomDataObjects", "GDM"), for working offline.</summary>
        public object CreateTypedExperimentObject(string typeName, params object[] args)
        {
            string prefix = typeName == "CustomDataObjects" ? "Instrument.CustomDataObjs" : "Instrument." + typeName;
            return new InstrumentObject(Instrument, prefix);
        }

        /// <summary>The instrument's text for one of its ids: the part after the last dot.</summary>
        public string GetInstString(object value)
        {
            return GetInstString(value?.ToString(), Startup);
        }

        public static string GetInstString(string id, object context = null)
        {
            if (string.IsNullOrEmpty(id))
                return "";
            return id.Substring(id.LastIndexOf('.') + 1);
        }

        /// <summary>The accessor of the connected instrument; null when it is offline.</summary>
        public static iiAccessor GetInstAccessor(object instrument = null) { return current != null && !current.Startup.InstOffline ? current : null; }

        public static StatusBlock StatusBlock { get { return current.Instrument.StatusBlock; } }
        public static StatusParameters StatusBlockParameters { get { return StatusBlock.StatusParameters; } }
        public static int LoadedSamplePanNumber { get { return StatusBlockParameters.SamplePanNumber.value; } }

        public static object GetStatusObject(string name) { return GetObjectField(name, StatusBlockParameters); }
        public static string GetStatusValue(string name) { return GetActualStatusValue(name)?.ToString(); }
        public static object GetActualStatusValue(string name) { return GetObjectProperty("value", GetStatusObject(name)); }

        /// <summary>A field of an object by name: an instrument object's value, or a field or property.</summary>
        public static object GetObjectField(string name, object target)
        {
            if (target is InstrumentObject values)
                return values.Field(name);
            return GetObjectProperty(name, target);
        }

        public static bool IsObjectExist(string name, object target, BindingFlags flags = BindingFlags.Public | BindingFlags.Instance)
        {
            return GetObjectField(name, target) != null;
        }

        /// <summary>Sets a field of an object: an instrument value takes the new value (and tells), anything else is assigned.</summary>
        public static void SetObjectField(string name, object target, params object[] values)
        {
            if (GetObjectField(name, target) is ITADataSet set && values[0] is ITADataSet newSet)
            {
                set.Assign(newSet);
                return;
            }
            SetObjectProperty(name, target, values);
        }

        public static void SetObjectProperty(string name, object target, object[] values)
        {
            object value = values[0];
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var property = target.GetType().GetProperty(name, flags);
            if (property != null)
                property.SetValue(target, value);
            else
                target.GetType().GetField(name, flags)?.SetValue(target, value);
        }

        /// <summary>A property or field of an object by name; null when there is none.</summary>
        public static object GetObjectProperty(string name, object target)
        {
            if (target == null)
                return null;
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var property = target.GetType().GetProperty(name, flags);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property.GetValue(target);
            return target.GetType().GetField(name, flags)?.GetValue(target);
        }
    }
}
