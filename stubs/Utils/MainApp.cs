// Stand-in for the host application's utilities (CalroVex.Utils): the running application and its notifications.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    /// <summary>What every module reads of the running application.</summary>
    public interface IMainApp
    {
        Form MainForm { get; }
        PublicInterfaces.Guardian.Guardian Guardian { get; }
        UserLevel UserLevel { get; }
        bool InvokeRequiredForUI { get; }
        void BeginInvokeForUI(Delegate method, params object[] args);
    }

    public static class MainApp
    {
        public static IMainApp App { get; set; }
    }

    public delegate void NoParametersDelegate();

    /// <summary>The host's notifications: each is logged, and shown in a dialog while ShowDialogs is on.</summary>
    public static class MainAppNotify
    {
        public static bool ShowDialogs { get; set; } = true;
        public static List<string> Log { get; } = new List<string>();

        public static void NotifyDialog(NotificationLevel level, int code, string message, Exception exception = null, bool log = true, bool modal = true, object owner = null)
        {
            NotifyNoDialog(level, code, message, exception);
            if (ShowDialogs)
                MessageBox.Show(MainApp.App?.MainForm, message, level.ToString(), MessageBoxButtons.OK,
                    level == NotificationLevel.Error ? MessageBoxIcon.Error : level == NotificationLevel.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        public static void NotifyNoDialog(NotificationLevel level, int code, string message, Exception exception = null, bool log = true)
        {
            Log.Add(string.Format("{0} {1}: {2}{3}", level, code, message, exception == null ? "" : " (" + exception.Message + ")"));
        }
    }
}
