// Stand-in for the host application's form helpers (CalroVex.ThermalGeneral, CalroVex.Utils): scalar text, number formats, casts, the cache notice.
using System;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler;

namespace CalroVex.ThermalGeneral
{
    public static class ScalarFormHelperNG
    {
        /// <summary>Shows a scalar's text in a box; an id of the instrument's ("A.B.Name") shows its name.</summary>
        public static void FromScalarStrNameSpace(ScalarBucket bucket, Guid id, TextBox box)
        {
            box.Text = bucket.Contains(id) ? iiAccessor.GetInstString(bucket[id].GetString()) : "";
        }
    }
}

namespace CalroVex.Utils
{
    public static class DoubleFormatter
    {
        public enum DoubleFormat { Fixed, Scientific }

        public static string Format(double value, DoubleFormat format, int width, int decimals, bool pad)
        {
            if (double.IsNaN(value))
                return "";
            string text = value.ToString((format == DoubleFormat.Fixed ? "F" : "E") + decimals, CultureInfo.CurrentCulture);
            return pad ? text.PadLeft(width) : text;
        }
    }

    public static class CastTo<T>
    {
        public static T From(object value) { return value is T t ? t : default(T); }
    }

    /// <summary>The host's upgrade support: after a change that needs a fresh start, it tells the user and closes the instrument's connection.</summary>
    public static class EmbeddedUpgrade
    {
        public static bool ShutdownRequested { get; private set; }

        public static void NotifyClearCacheAndShutdown()
        {
            ShutdownRequested = true;
            var accessor = CalroVex.ThermalGeneral.iiAccessor.GetInstAccessor();
            if (accessor != null)
                accessor.Startup.InstOffline = true;
            TAMessageBox.Show(MainApp.App?.MainForm, "Restart", "The instrument's settings changed. The connection to the instrument closes; connect again to go on.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
