using System;
using System.Globalization;
using System.IO;
using System.Threading;
using CalroVex.Host;
using CalroVex.Instruments;
using CalroVex.Utils;
using Xunit;

namespace Tests
{
    /// <summary>The whole the example builds: the host stand-in with the TGA instrument from the module's factory and its results factories.</summary>
    public static class TestHost
    {
        private static HostApp host;
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "ngtga-tests-" + Guid.NewGuid().ToString("N"));

        public static HostApp Host
        {
            get
            {
                CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                if (host == null)
                {
                    MainAppNotify.ShowDialogs = false;
                    host = new HostApp();
                    host.Connect(new InstrumentFactory(), HostSettings.Access("TGA"));
                    host.AddResultsFactories(new ResultsFileLoaderFactory(), new ResultsFileSaverFactory());
                }
                return host;
            }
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
}
