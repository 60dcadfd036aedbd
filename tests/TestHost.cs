using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.Instruments;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using Xunit;

[assembly: Tests.NoUIExceptions]

namespace Tests
{
    /// <summary>
    /// The whole the example builds: the host stand-in with the TGA instrument from the module's
    /// factory and its results factories, running its window on a UI thread of its own.
    /// </summary>
    public static class TestHost
    {
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "ngtga-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly System.Collections.Generic.List<Exception> uiExceptions = new System.Collections.Generic.List<Exception>();
        private static readonly HostApp host = Start();

        public static HostApp Host { get { return host; } }
        public static System.Collections.Generic.List<Exception> UIExceptions { get { return uiExceptions; } }
        public static SimulatedInstrument Instrument { get { return UI(() => host.SimulatedInstrument); } }

        private static HostApp Start()
        {
            HostApp started = null;
            string misc = Path.Combine(folder, "misc");
            var exceptions = uiExceptions;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // An exception on the UI thread is kept for the test that caused it, and the host goes on.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (s, e) => exceptions.Add(e.Exception);
                MainAppNotify.ShowDialogs = false;
                SimulatedInstrument.StepMilliseconds = 20;
                iiAccessor.InstMiscPath = misc;
                started = new HostApp();
                started.Connect(new InstrumentFactory(), HostSettings.Access("TGA"));
                started.AddResultsFactories(new ResultsFileLoaderFactory(), new ResultsFileSaverFactory());
                started.Shown += (s, e) => ready.Set();
                Application.Run(started);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return started;
        }

        public static T UI<T>(Func<T> action) { return (T)host.Invoke(action); }

        public static void UI(Action action) { host.Invoke(action); }

        /// <summary>Waits, while the host runs, until the condition (checked on the UI thread) holds.</summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!UI(condition))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("The condition did not come true in time.");
                Thread.Sleep(20);
            }
        }

        /// <summary>A private field of a module object (a form's control, ...), or a static one of a type.</summary>
        public static T Field<T>(object target, string name) { return Field<T>(target, target.GetType(), name); }

        public static T Field<T>(object target, Type of, string name)
        {
            for (var type = of; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void SetField(object target, string name, object value, Type of = null)
        {
            for (var type = of ?? target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Clicks a control or tool strip item as the user would.</summary>
        public static void Click(object item)
        {
            UI(() =>
            {
                if (item is ToolStripItem tool) tool.PerformClick();
                else if (item is Button button) button.PerformClick();
                else item.GetType().GetMethod("PerformActivate").Invoke(item, null);
            });
        }

        /// <summary>The title the module's document of that type (below its namespace) is listed under.</summary>
        public static string DocumentTitle(string type)
        {
            return (string)typeof(CalroVex.ThermalInstruments.NGTGA.TGAInstrument).Assembly.GetType("CalroVex.ThermalInstruments.NGTGA." + type).GetProperty("DocumentTitle").GetValue(null);
        }

        /// <summary>Opens a new document of that type from a Calibrate list of the instrument's new document lists (on the UI thread); returns its tab.</summary>
        public static Control OpenFromCalibrate(string type)
        {
            var lists = ((IThermalInstrument)host.Instrument).CreateCalibrationDocuments();
            var list = new CalibrateDialog(lists, lists);
            list.Open(list.Titles.IndexOf(DocumentTitle(type)));
            return (Control)host.ActiveView;
        }

        public static string PathOf(string name)
        {
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        public static string Write(string name, string content)
        {
            string path = PathOf(name);
            File.WriteAllText(path, content.Replace("\\t", "\t"));
            return path;
        }
    }

    [CollectionDefinition("host", DisableParallelization = true)]
    public class HostCollection { }

    /// <summary>Every test fails when an exception was raised on the UI thread while it ran (by a timer, an event or a queued call).</summary>
    public class NoUIExceptionsAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest) { TestHost.UI(() => TestHost.UIExceptions.Clear()); }

        public override void After(MethodInfo methodUnderTest) { Assert.Empty(TestHost.UI(() => TestHost.UIExceptions.ToArray())); }
    }
}
