// Stand-in for the host application's instrument accessor (CalroVex.ThermalGeneral.iiAccessor): procedure templates, the running queue, the host's results pane.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalroVex.Utils;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        /// <summary>The folder of the calibration templates the module ships.</summary>
        public static string LocalCalTemplatePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "Calibration");

        /// <summary>The folder of the standard templates the module ships.</summary>
        public static string LocalStdTemplatePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "Standard");

        /// <summary>Reads a procedure template (the procedure as XML); null when the file cannot be read as one.</summary>
        public static object OpenTemplateFile(string fileName)
        {
            try
            {
                using (var stream = File.OpenRead(fileName))
                    return new XmlSerializer(typeof(Procedure)).Deserialize(stream);
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>Writes a procedure as a template file.</summary>
        public static void SaveProcedureToXmlDoc(string fileName, object procedure, string instType)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            using (var stream = File.Create(fileName))
                new XmlSerializer(typeof(Procedure)).Serialize(stream, procedure);
        }

        /// <summary>The template file of a mode: its id names the file in the calibration or standard template folder.</summary>
        public static string GetTemplateFilePathByModeId(string modeId, string culture)
        {
            string file = modeId + ".tmp";
            return File.Exists(Path.Combine(LocalCalTemplatePath, file)) ? Path.Combine(LocalCalTemplatePath, file) : Path.Combine(LocalStdTemplatePath, file);
        }

        /// <summary>The information object of a procedure: the procedure itself.</summary>
        public static object CreateProcedureInfoObject(object procedure, bool isNew, iiAccessor accessor) { return procedure; }

        /// <summary>Shows a procedure in the host's experiment view (opened when none is): selects it in the view's list.</summary>
        public static void GotoProcedureInExperimentView(string sequenceGuid, string procedureGuid, iiAccessor accessor)
        {
            accessor.SelectedSequenceGuid = sequenceGuid;
            accessor.SelectedProcedureGuid = procedureGuid;
            var view = (MainApp.App as Host.HostApp)?.ShowExperiment();
            view?.Select(Array.IndexOf(view.Accessor.procedureGUIDs, procedureGuid));
        }

        /// <summary>Makes a procedure of the queue the one the next run starts at.</summary>
        public void SetScheduledProcedure(string procedureGuid) { Instrument.ScheduledProcedure = procedureGuid; }

        /// <summary>Opens data files in the host as File > Open does.</summary>
        public static void OpenDataFilesInResultsPane(string[] files, int count, Form owner)
        {
            foreach (var file in files)
                (MainApp.App as IDocViewApp)?.OpenDocument(file);
        }

        /// <summary>A window listing the instrument's errors and warnings.</summary>
        public static void ShowInstrumentErrorAndWarning()
        {
            var messages = GetInstAccessor().Instrument.ErrorsAndWarnings;
            if (!MainAppNotify.ShowDialogs)
                return;
            var window = new Form { Text = "Instrument errors and warnings", Size = new Size(520, 300) };
            var list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(messages.Cast<object>().ToArray());
            window.Controls.Add(list);
            window.Show(MainApp.App?.MainForm);
        }
    }
}
