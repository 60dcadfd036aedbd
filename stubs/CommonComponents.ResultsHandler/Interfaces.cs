// Stand-in for the host application's results library (CalroVex.CommonComponents.ResultsHandler): loader, saver and document interfaces.
using System;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;

namespace CalroVex.CommonComponents.ResultsHandler
{
    public class ProgressChangeEventArgs : EventArgs
    {
        public ProgressChangeEventArgs(int percent) { Percent = percent; }
        public int Percent { get; }
    }

    public interface IResultsFileLoader
    {
        ResultsFile LoadResultsFile(string filename, IFastSerializationLog log);
        event EventHandler<ProgressChangeEventArgs> LoadProgressChanged;
    }

    public interface IResultsFileSaver
    {
        bool SaveResultsFile(IResultsDoc document, string filename, IFastSerializationLog log);
    }

    public interface IResultsFileFactory
    {
        ResultsFile CreateResultsFile(short objectTypeId, out bool requiresInstrumentForResultsLoad, out InstrumentType instrumentType);
    }

    public interface IResultsFileLoaderFactory
    {
        IResultsFileLoader CreateResultsFileLoader();
    }

    public interface IResultsFileSaverFactory
    {
        IResultsFileSaver CreateResultsFileSaver();
    }

    /// <summary>An open results document of the host.</summary>
    public interface IResultsDoc
    {
        ResultsFile Results { get; }
        string FileName { get; set; }
        /// <summary>Saves the results to FileName; false when it fails.</summary>
        bool Save(object options);
        VariablePreferences VariablePreferences { get; }
        string DisplayFileName();
    }

    /// <summary>The results types the host can create from a saved type id: the loaded modules' factories.</summary>
    public static class ResultsFileFactories
    {
        private static readonly System.Collections.Generic.List<IResultsFileFactory> factories = new System.Collections.Generic.List<IResultsFileFactory>();

        public static void Register(IResultsFileFactory factory) { factories.Add(factory); }

        public static ResultsFile Create(short typeId)
        {
            foreach (var factory in factories)
            {
                var file = factory.CreateResultsFile(typeId, out bool requiresInstrument, out InstrumentType type);
                if (file != null)
                    return file;
            }
            return null;
        }
    }
}

namespace CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral
{
    public enum InstrumentType { Unknown, TGA, QS, TGAFTIR, NGTGA, NG_TGADMA }

    public enum InstrumentRange { TGA, CascadeCore, NGTGADualRange }

    public enum ProcedureType { Default, MassSpec, PunchForce, Modulated }

    public class RunStateEventArgs : EventArgs
    {
        public RunStateEventArgs(bool running) { Running = running; }
        public bool Running { get; }
    }

    /// <summary>An instrument a module gives the host.</summary>
    public interface IInstrument
    {
        InstrumentType InstrumentType { get; }
        event EventHandler<RunStateEventArgs> RunStateChanged;
        /// <summary>The instrument's sample and procedure parameters of a results file, for the host's views and reports.</summary>
        CalroVex.ThermalCommonUI.IExperimentTokensHelper CreateExperimentTokens(IResultsFile resultsFile);
        /// <summary>The instrument's XML exporter.</summary>
        object CreateXmlExporter();
    }

    public interface IInstrumentFactory
    {
        IInstrument CreateInstrument(CalroVex.XmlRpc.BaseInterface.INST_ACCESS instAccess);
    }

    /// <summary>The host application, which has the instrument (the interface the instrument modules' files find unqualified).</summary>
    public interface IHasInstrument : CalroVex.ThermalInstruments.IHasInstrument { }
}

namespace CalroVex.ThermalInstruments
{
    public interface IHasInstrument
    {
        CommonComponents.ResultsHandler.InstrumentGeneral.IInstrument Instrument { get; }
    }
}
