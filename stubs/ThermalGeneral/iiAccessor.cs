// Stand-in for the host application's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), backed by the simulated instrument.
using System.Reflection;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        /// <summary>A property or field of an object by name; null when there is none.</summary>
        public static object GetObjectProperty(string name, object target)
        {
            if (target == null)
                return null;
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var property = target.GetType().GetProperty(name, flags);
            if (property != null)
                return property.GetValue(target);
            return target.GetType().GetField(name, flags)?.GetValue(target);
        }
    }
}
