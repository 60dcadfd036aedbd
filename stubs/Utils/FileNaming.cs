// Stand-in for the host application's file naming (CalroVex.Utils): data file names from a template of <tokens>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc;

namespace CalroVex.Utils
{
    public static class FileNamingHelper
    {
        public const string DefaultFileName = "Data";

        /// <summary>The tokens a template may hold.</summary>
        public static readonly string[] Tokens = { "<samplename>", "<pannumber>", "<holder>", "<operator>", "<project>", "<date>", "<time>",
            "<instrumentname>", "<instrumentserialnumber>", "<instrumenttype>", "<runnumber>" };

        /// <summary>Replaces each token (any case) by the procedure's value, the instrument's, or the time; an unknown token gives nothing.</summary>
        public static string ResolveTokensToString(string template, object procedure, DateTime time)
        {
            var sample = (procedure as Procedure)?.SampleInfo;
            var instrument = (MainApp.App as CommonComponents.ResultsHandler.InstrumentGeneral.IHasInstrument)?.Instrument as IThermalInstrument;
            return Regex.Replace(template ?? "", "<([^<>]*)>", match =>
            {
                string value;
                switch (match.Groups[1].Value.ToLowerInvariant())
                {
                    case "samplename": value = iiAccessor.GetInstString(sample?.Name.value); break;
                    case "pannumber": value = sample?.SamplePanNumber.value.ToString(CultureInfo.InvariantCulture); break;
                    case "holder": value = sample == null ? "" : iiAccessor.GetInstString(sample.PanType.items.ElementAtOrDefault(sample.PanType.selections.FirstOrDefault())); break;
                    case "operator": value = sample?.Operator.value; break;
                    case "project": value = sample?.Project.value; break;
                    case "date": value = time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                    case "time": value = time.ToString("HHmmss", CultureInfo.InvariantCulture); break;
                    case "instrumentname": value = instrument?.Name; break;
                    case "instrumentserialnumber": value = instrument?.SerialNumber; break;
                    case "instrumenttype": value = instrument?.InstrumentTypeName; break;
                    // A procedure's run number is its place in the running queue.
                    case "runnumber": value = instrument == null || sample == null ? "" : iiAccessor.GetRunNoByProcGuid(instrument.Accessor, ((Procedure)procedure).Guid).ToString(); break;
                    default: value = ""; break;
                }
                return FileUtils.RemoveInvalidPathChars(value ?? "", false);
            });
        }
    }

    public static class CheckArgument
    {
        public static void EnsureNotNull(object[] arguments)
        {
            for (int i = 0; i < arguments.Length; i++)
                if (arguments[i] == null)
                    throw new ArgumentNullException("argument " + i);
        }
    }

    public static class FileUtils
    {
        public static string RemoveInvalidPathChars(string text, bool keepSeparators)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' });
            return new string(text.Where(c => !invalid.Contains(c) || (keepSeparators && (c == '\\' || c == '/'))).ToArray());
        }
    }

    /// <summary>The host's preferences.</summary>
    public class AppSettings
    {
        public Dictionary<string, object> Preferences { get; } = new Dictionary<string, object>
        {
            { "savepath", XmlRpc.SimulatedInstrument.DataFolder },
            { "savefilenametemplate", "<samplename>" },
            { "runNumber", 1 },
        };

        public object GetPreferenceValue(string name) { return Preferences.TryGetValue(name, out object value) ? value : ""; }
    }

    /// <summary>The host's documents and views.</summary>
    public interface IDocViewApp
    {
        AppSettings Settings { get; }
        /// <summary>The document whose view is shown; setting it shows that document's view.</summary>
        IAppDoc ActiveDoc { get; set; }
        /// <summary>Opens a results file as File > Open does; null when it cannot.</summary>
        IAppDoc OpenDocument(string fileName);
        /// <summary>The open documents.</summary>
        IEnumerable<IAppDoc> Documents { get; }
        /// <summary>Opens a new results document with a view of those settings.</summary>
        IAppDoc NewDocument(CalroVex.CommonComponents.ResultsHandler.ResultsFile results, string name, IAppViewSettings view);
        /// <summary>Adds a graph of a document's zones (by id) with the variables on the axes, as its last view.</summary>
        void AddGraphView(IAppDoc doc, List<Guid> zones, CalroVex.ThermalGeneral.Analysis.GraphAxisDefaultsCollection axes);
    }
}
