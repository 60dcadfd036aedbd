using System;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.Instruments;

namespace Example
{
    /// <summary>Starts the host with the TGA module: the instrument from the module's factory, and its results loader and saver.</summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var host = new HostApp();
            host.Connect(new InstrumentFactory(), HostSettings.Access(args.Length > 0 ? args[0] : "TGA"));
            host.AddResultsFactories(new ResultsFileLoaderFactory(), new ResultsFileSaverFactory());
            Application.Run(host);
        }
    }
}
