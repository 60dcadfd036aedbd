// Stand-in for the host application: a plain main window that loads the instrument module, opens, saves and exports results files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalCommon.Calibration;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalGeneral.XmlExport;
using CalroVex.ThermalInstruments.NGInstInterface;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Host
{
    /// <summary>The host's settings: the instrument it connects to (this machine), the user.</summary>
    public static class HostSettings
    {
        public static string InstrumentAddress { get; set; } = "127.0.0.1";
        public static string InstrumentSerialNumber { get; set; } = "TGA5500-0001";
        public static string InstrumentName { get; set; } = "TGA 5500";
        public static bool Offline { get; set; }

        public static INST_ACCESS Access(string type)
        {
            return new INST_ACCESS { type = type, address = InstrumentAddress, serialNumber = InstrumentSerialNumber, name = InstrumentName, offline = Offline };
        }
    }

    /// <summary>The host's log of loading and saving: every message is kept.</summary>
    public class HostLog : IFastSerializationLog
    {
        public List<string> Messages { get; } = new List<string>();
        public void Add(string message, FastSerializationLogEventType type, object source) { Messages.Add(type + ": " + message); }
    }

    /// <summary>An open results file: a document whose view shows its zones and the instrument's parameters for it.</summary>
    public class ResultsDoc : IResultsDoc, IAppDoc
    {
        public ResultsDoc(ResultsFile results, string fileName)
        {
            Results = results;
            FileName = fileName;
            if (results != null)
                results.Doc = this;
        }

        public ResultsFile Results { get; }
        public string FileName { get; set; }
        /// <summary>When the file was written, as it was opened.</summary>
        public DateTime Opened { get; set; }
        public VariablePreferences VariablePreferences { get; } = new VariablePreferences();
        public string DisplayFileName() { return Path.GetFileName(FileName); }

        /// <summary>Saves the results, named after the file, with the document's views that can be saved after them.</summary>
        public bool Save(object options)
        {
            Results.Name = Path.GetFileNameWithoutExtension(FileName);
            if (new CalroVex.ThermalGeneral.ResultsFileSaverUA(FileName, Results, VariablePreferences, true) { FileTime = DateTime.Now }.Save() != null)
                return false;
            var saved = Views.OfType<AppViewSettingsBase>().ToList();
            using (var writer = new BinaryWriter(new FileStream(FileName, FileMode.Append)))
            {
                writer.Write(saved.Count);
                foreach (var view in saved)
                    view.FastWrite(writer, null);
            }
            return true;
        }

        /// <summary>Reads the views saved after the results, through the instrument's view factory.</summary>
        public void ReadViews(CalroVex.ThermalGeneral.ThermalAppViewFactory factory, IFastSerializationLog log)
        {
            using (var reader = new BinaryReader(File.OpenRead(FileName)))
            {
                reader.BaseStream.Position = CalroVex.ThermalGeneral.NGDataFileInfo.Magic.Length + 16;
                reader.ReadInt16();
                reader.ReadByte();
                reader.BaseStream.Position += reader.ReadInt32() + sizeof(int);
                if (reader.BaseStream.Length - reader.BaseStream.Position < sizeof(int))
                    return;
                for (int n = reader.ReadInt32(); n > 0; n--)
                {
                    long start = reader.BaseStream.Position;
                    var view = factory?.CreateViewSettings(reader.ReadInt16()) as AppViewSettingsBase;
                    reader.BaseStream.Position = start;
                    if (view == null || !view.FastRead(reader, log, null))
                        return;
                    Views.Add(view);
                }
            }
        }

        public Guid Id { get; } = Guid.NewGuid();
        public bool Valid { get { return true; } }
        public List<IAppViewSettings> Views { get; } = new List<IAppViewSettings>();
        public List<IAppView> PhysicalViews { get; } = new List<IAppView>();
        public IAppViewSettings ActiveView { get; set; }

        /// <summary>The document's first view: the instrument's view of its view settings, else the results view.</summary>
        public IDocTab CreateView()
        {
            var factory = ((MainApp.App as IHasInstrument)?.Instrument as IThermalInstrument)?.CreateViewFactory();
            IDocTab view = Views.Count > 0 ? factory?.CreateView(this, Views[0]) : null;
            view = view ?? new ResultsView(this);
            PhysicalViews.Add(view);
            return view;
        }
    }

    /// <summary>The plain results view: a file's zones (variables, points, values) and its sample and procedure parameters.</summary>
    public class ResultsView : DocTabBase
    {
        public ResultsView(ResultsDoc doc) : base(doc, new ThermalGeneral.PlainViewSettings((int)AppViewType.Results))
        {
            Title = doc.DisplayFileName();
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9), Text = ((HostApp)MainApp.App).Describe(doc) });
        }
    }

    public class HostApp : Form, IMainApp, IVariablesApp, IHasInstrument, ICmdConsumer, IDocViewApp
    {
        private readonly TabControl documents = new TabControl { Dock = DockStyle.Fill };
        private readonly Panel side = new Panel { Dock = DockStyle.Left, Width = 300, AutoScroll = true };
        private IOptionItem optionItem;
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        private IResultsFileLoader loader;
        private IResultsFileSaver saver;

        public HostApp()
        {
            MainApp.App = this;
            Text = "Thermal analysis (host stand-in)";
            Width = 1100;
            Height = 750;
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open results file...", null, (s, e) => { if (Pick(new OpenFileDialog(), out string f)) OpenResultsFile(f); });
            file.DropDownItems.Add("Save &As .tga...", null, (s, e) => { if (ActiveDoc is ResultsDoc doc && Pick(new SaveFileDialog { Filter = "TGA data (*.tga)|*.tga" }, out string f)) SaveResultsFile(doc, f); });
            file.DropDownItems.Add("&Export XML...", null, (s, e) => { if (ActiveDoc is ResultsDoc doc && Pick(new SaveFileDialog { Filter = "XML (*.xml)|*.xml" }, out string f)) ExportXml(doc, f); });
            file.DropDownItems.Add("E&xperiment...", null, (s, e) => ShowExperiment());
            file.DropDownItems.Add("&Print", null, (s, e) => HandleCmd(new MenuItemWrapper(new { Tag = "FilePrint" })));
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            menu.Items.Add(file);
            menu.Items.Add(new ToolStripMenuItem("&Calibrate...", null, (s, e) => HandleCmd(new MenuItemWrapper(new { Tag = "Calibrate" }))));
            menu.Items.Add(SettingsMenu());
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.Add(documents);
            Controls.Add(side);
            documents.SelectedIndexChanged += (s, e) => (ActiveView as PrintableDocTabFromStringBase)?.OnViewActivated(true);
            Controls.Add(menu);
            Controls.Add(statusStrip);
            MainMenuStrip = menu;
        }

        public Form MainForm { get { return this; } }
        public bool InvokeRequiredForUI { get { return InvokeRequired; } }
        public void BeginInvokeForUI(Delegate method, params object[] args) { BeginInvoke(method, args); }
        public AppSettings Settings { get; } = new AppSettings();
        public Control Ribbon { get; private set; }
        public Control[] ControlPanels { get; private set; } = new Control[0];
        public SimulatedInstrument SimulatedInstrument { get { return (Instrument as IThermalInstrument)?.Accessor?.Instrument; } }
        public VariablesHandler VariablesHandler { get; } = new VariablesHandler();
        public IInstrument Instrument { get; private set; }
        public HostLog Log { get; } = new HostLog();
        /// <summary>The document of the selected tab; setting it selects that document's tab, made from its view when new.</summary>
        public IAppDoc ActiveDoc
        {
            get { return (documents.SelectedTab?.Tag as IDocTab)?.Doc; }
            set
            {
                var page = documents.TabPages.Cast<TabPage>().FirstOrDefault(p => ((IDocTab)p.Tag).Doc == value);
                if (page == null)
                {
                    var view = value.CreateView();
                    page = new TabPage(view.Title ?? value.FileName) { Tag = view };
                    var control = (Control)view;
                    control.Dock = DockStyle.Fill;
                    page.Controls.Add(control);
                    documents.TabPages.Add(page);
                }
                documents.SelectedTab = page;
                (page.Tag as PrintableDocTabFromStringBase)?.OnViewActivated(true);
            }
        }

        public IAppDoc OpenDocument(string fileName) { return OpenResultsFile(fileName); }

        public IEnumerable<IAppDoc> Documents { get { return documents.TabPages.Cast<TabPage>().Select(p => ((IDocTab)p.Tag).Doc).Distinct(); } }

        public IAppDoc NewDocument(ResultsFile results, string name, IAppViewSettings view)
        {
            var doc = new ResultsDoc(results, name);
            doc.Views.Add(view);
            Show(doc);
            return doc;
        }

        /// <summary>Shows a results document; one whose results ask for automatic calibration gets that mode first.</summary>
        private void Show(ResultsDoc doc)
        {
            if (Enum.TryParse(doc.Results.ScalarPool[AutoCalThermalFactory.AutoCalScalar].Value as string, out AutoCalAction autoCal))
                AutoCalThermalFactory.SetAnalysisMode(doc, autoCal);
            ActiveDoc = doc;
        }

        /// <summary>A graph of a zone (found among the open documents) shown as a tab of the document.</summary>
        public void AddGraphView(IAppDoc doc, List<Guid> zones, CalroVex.ThermalGeneral.Analysis.GraphAxisDefaultsCollection axes)
        {
            var zone = Documents.OfType<ResultsDoc>().SelectMany(d => d.Results.Zones).FirstOrDefault(z => zones.Contains(z.Id));
            if (zone == null)
                return;
            var view = new GraphView(doc, zone, axes.Axes[0], axes.Axes[2]);
            doc.PhysicalViews.Add(view);
            doc.Views.Add(view.Settings);
            var page = new TabPage(view.Title) { Tag = view };
            page.Controls.Add(view);
            documents.TabPages.Add(page);
            documents.SelectedTab = page;
        }

        public IDocTab ActiveView { get { return documents.SelectedTab?.Tag as IDocTab; } }

        /// <summary>Asks the module's factory for the instrument of the given access; the host says so when there is none.</summary>
        public IInstrument Connect(IInstrumentFactory factory, INST_ACCESS access)
        {
            Instrument = factory.CreateInstrument(access);
            status.Text = Instrument == null
                ? string.Format("No instrument module handles the instrument type '{0}'.", access.type)
                : string.Format("{0} {1} at {2}", Instrument.InstrumentType, access.name, access.address);
            if (Instrument == null)
                MainAppNotify.NotifyDialog(NotificationLevel.Warning, 0, status.Text);
            if (Instrument is IThermalInstrument thermal)
            {
                Ribbon = thermal.CreateRibbon();
                Ribbon.Dock = DockStyle.Top;
                Controls.Add(Ribbon);
                Controls.SetChildIndex(Ribbon, 2);
                ControlPanels = thermal.CreateControlPanels();
                // The panels are added once the window is shown, as in a running application: they read what is shown then.
                Shown += (s, e) =>
                {
                    foreach (var panel in ControlPanels.Reverse())
                    {
                        panel.Dock = DockStyle.Top;
                        side.Controls.Add(panel);
                    }
                };
                optionItem = thermal.CreateOptionItem();
                // The module's chunk tagged for the host's Home tab is shown there (the ribbon's tab tagged so).
                foreach (var tab in Ribbon.Controls.OfType<Divelements.SandRibbon.RibbonTab>().Where(t => (t.Tag as string) == "HomeTab"))
                    foreach (var chunk in tab.Chunks.Where(c => (c.Tag as string) == "HomeTabExperimentChunk"))
                        chunk.Visible = true;
                // The ribbon's own Calibrate and Stop buttons have no handler of the module's: the host gives them their commands.
                foreach (var button in RibbonButtons(Ribbon).Where(b => (b.Tag as string) == "Calibrate" || (b.Tag as string) == "ControlStop"))
                    button.Activate += (s, e) => HandleCmd(new MenuItemWrapper(s));
            }
            return Instrument;
        }

        public void AddResultsFactories(IResultsFileLoaderFactory loaderFactory, IResultsFileSaverFactory saverFactory)
        {
            loader = loaderFactory.CreateResultsFileLoader();
            saver = saverFactory.CreateResultsFileSaver();
            if (loader is IResultsFileFactory factory)
                ResultsFileFactories.Register(factory);
        }

        /// <summary>File > Open: the module's loader reads the file; a failure shows what the log says, or what the loader threw.</summary>
        public ResultsDoc OpenResultsFile(string fileName)
        {
            // A file already open, and not changed since, is shown again.
            var open = Documents.OfType<ResultsDoc>().FirstOrDefault(d => d.Opened == File.GetLastWriteTime(fileName)
                && string.Equals(Path.GetFullPath(d.FileName.Replace('\\', '/')), Path.GetFullPath(fileName.Replace('\\', '/')), StringComparison.Ordinal));
            if (open != null)
            {
                ActiveDoc = open;
                return open;
            }
            int before = Log.Messages.Count;
            ResultsFile results = null;
            string error = "";
            try { results = loader.LoadResultsFile(fileName, Log); }
            catch (Exception ex) { error = Environment.NewLine + ex.Message; }
            if (results == null)
            {
                MainAppNotify.NotifyDialog(NotificationLevel.Error, 0, "Could not open " + fileName + Environment.NewLine + string.Join(Environment.NewLine, Log.Messages.Skip(before)) + error);
                return null;
            }
            var doc = new ResultsDoc(results, fileName) { Opened = File.GetLastWriteTime(fileName) };
            doc.ReadViews((Instrument as IThermalInstrument)?.CreateViewFactory(), Log);
            Show(doc);
            return doc;
        }

        /// <summary>File > Save As: the module's saver writes the file.</summary>
        public bool SaveResultsFile(ResultsDoc doc, string fileName)
        {
            bool saved = saver.SaveResultsFile(doc, fileName, Log);
            status.Text = (saved ? "Saved " : "Not saved ") + fileName;
            return saved;
        }

        /// <summary>File > Export XML: the instrument's exporter writes the file.</summary>
        public bool ExportXml(ResultsDoc doc, string fileName)
        {
            var exporter = Instrument?.CreateXmlExporter() as ThermalXmlExporter;
            if (exporter == null)
                return false;
            exporter.Export(doc.Results, "TA", fileName);
            status.Text = "Exported " + fileName;
            return true;
        }

        /// <summary>The results view's text: zones with their variables and values, then the instrument's sample and procedure parameters.</summary>
        public string Describe(ResultsDoc doc)
        {
            var text = new StringBuilder();
            ResultsFile results = doc.Results;
            text.AppendLine(string.Format("{0}  ({1}, run {2})", doc.FileName, results.InstrumentType, results.RunDateTime));
            foreach (var scalar in results.ScalarPool.Scalars)
                text.AppendLine("  " + scalar.Id + " = " + scalar);
            foreach (var zone in results.Zones)
            {
                var variables = zone.Matrix.Variables.Select(v => VariablesManager.Instance.FindVariable(v)).ToList();
                text.AppendLine().AppendLine(string.Format("Zone '{0}': {1} points", zone.Name, zone.Matrix.PointCount));
                text.AppendLine("  " + string.Join("\t", variables.Select(v => v == null ? "?" : v.Name + " (" + v.Units + ")")));
                for (int p = 0; p < zone.Matrix.PointCount && p < 200; p++)
                    text.AppendLine("  " + string.Join("\t", zone.Matrix.Variables.Select(v => zone.Matrix.GetValue(v, p).ToString("G6"))));
            }
            var tokens = Instrument?.CreateExperimentTokens(results);
            if (tokens is IExperimentSampleParameters sample && sample.HasSample)
            {
                text.AppendLine().AppendLine("Sample");
                foreach (var p in sample.SampleParameters)
                    text.AppendLine("  " + p.Name + ": " + p.Value);
            }
            if (tokens is IExperimentProcedureParameters procedure && procedure.HasProcedure)
            {
                text.AppendLine().AppendLine("Procedure");
                foreach (var p in procedure.ProcedureParameters)
                    text.AppendLine((p.IsSection ? " " : "  ") + p.Name + (p.IsSection ? "" : ": " + p.Value));
            }
            return text.ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
        }

        /// <summary>The experiment view (one window, kept while the host runs).</summary>
        public NGExperimentForm ShowExperiment()
        {
            if (!(Instrument is IThermalInstrument thermal))
                return null;
            if (experiment == null)
                experiment = new NGExperimentForm(thermal);
            experiment.Show(this);
            experiment.BringToFront();
            return experiment;
        }

        private NGExperimentForm experiment;
        private ICalibrationDocuments[] calibrationDocuments, madeDocuments;
        private IInstrument madeFor;

        /// <summary>
        /// The Calibrate list of the instrument's documents, as the user's settings allow (made anew when they change);
        /// the documents open through the instrument's first lists, which keep the documents already made.
        /// </summary>
        public CalibrateDialog ShowCalibrate()
        {
            var thermal = Instrument as IThermalInstrument;
            if (thermal == null)
                return null;
            if (calibrationDocuments == null)
                calibrationDocuments = thermal.CreateCalibrationDocuments();
            if (madeFor != Instrument)
            {
                madeFor = Instrument;
                madeDocuments = calibrationDocuments;
            }
            return new CalibrateDialog(calibrationDocuments, madeDocuments);
        }

        public Guardian Guardian
        {
            get { return guardian; }
            set { guardian = value; calibrationDocuments = null; }
        }

        public UserLevel UserLevel
        {
            get { return userLevel; }
            set { userLevel = value; calibrationDocuments = null; }
        }

        private Guardian guardian;
        private UserLevel userLevel = UserLevel.Standard;

        /// <summary>The commands of the module's ribbon and panels: the host's own, or else the instrument's.</summary>
        public bool HandleCmd(MenuItemWrapper item)
        {
            switch (item.MenuCmd)
            {
                case "ToolsOptions":
                    ShowOptions(item.Parameter);
                    return true;
                case "Calibrate":
                    var calibrate = ShowCalibrate();
                    if (calibrate != null && MainAppNotify.ShowDialogs)
                        calibrate.ShowDialog(this);
                    return calibrate != null;
                case "FilePrint":
                    return ActiveView != null && ActiveView.HandleCmd(item);
                case "ResultsManagerTGATempCalSetTransformation":
                    // A results-manager transformation is the instrument's type of that name, less "ation".
                    var transform = Instrument?.GetType().Assembly.GetTypes().FirstOrDefault(t => "ResultsManager" + t.Name + "ation" == item.MenuCmd);
                    transform?.GetMethod("Transform")?.Invoke(null, null);
                    return transform != null;
                case null:
                    return false;
            }
            bool done = SimulatedInstrument != null && SimulatedInstrument.HostCommand(item.MenuCmd);
            status.Text = done ? "Sent " + item.MenuCmd + "; instrument state: " + SimulatedInstrument.Status.InstrumentState.value : "Not available in this host: " + item.MenuCmd;
            return done;
        }

        /// <summary>The options dialog with the instrument's pages, at the page of that panel name.</summary>
        public OptionsDialog ShowOptions(string panelName, bool modal = true)
        {
            if (optionItem == null)
                return null;
            var dialog = new OptionsDialog(optionItem, panelName);
            if (modal)
                dialog.ShowDialog(this);
            else
                dialog.Show(this);
            return dialog;
        }

        private ToolStripMenuItem SettingsMenu()
        {
            var settings = new ToolStripMenuItem("&Settings");
            var levels = new ToolStripMenuItem("User level");
            foreach (UserLevel level in Enum.GetValues(typeof(UserLevel)))
            {
                var entry = new ToolStripMenuItem(level.ToString()) { Tag = level };
                entry.Click += (s, e) => UserLevel = level;
                levels.DropDownItems.Add(entry);
            }
            levels.DropDownOpening += (s, e) => { foreach (ToolStripMenuItem entry in levels.DropDownItems) entry.Checked = (UserLevel)entry.Tag == UserLevel; };
            var guardian = new ToolStripMenuItem("Guardian");
            var none = new ToolStripMenuItem("None", null, (s, e) => Guardian = null);
            var may = new ToolStripMenuItem("User may calibrate", null, (s, e) => Guardian = GuardianWith(true));
            var mayNot = new ToolStripMenuItem("User may not calibrate", null, (s, e) => Guardian = GuardianWith(false));
            guardian.DropDownItems.AddRange(new ToolStripItem[] { none, may, mayNot });
            guardian.DropDownOpening += (s, e) =>
            {
                none.Checked = Guardian == null;
                may.Checked = Guardian != null && Guardian.CurrentUser.IsEnabled(SettingConstants.CalibrateInstrumentSettingGuid);
                mayNot.Checked = Guardian != null && !may.Checked;
            };
            settings.DropDownItems.Add(levels);
            settings.DropDownItems.Add(guardian);
            return settings;
        }

        /// <summary>A Guardian whose user may (or may not) calibrate; the user may always set file paths.</summary>
        public static Guardian GuardianWith(bool mayCalibrate)
        {
            var guardian = new Guardian();
            guardian.CurrentUser.Enabled.Add(SettingConstants.SetFilePathInExperimentFormSettingGuid);
            if (mayCalibrate)
                guardian.CurrentUser.Enabled.Add(SettingConstants.CalibrateInstrumentSettingGuid);
            return guardian;
        }

        private static IEnumerable<Divelements.SandRibbon.WidgetBase> RibbonButtons(Control ribbon)
        {
            return ribbon.Controls.OfType<Divelements.SandRibbon.RibbonTab>().SelectMany(t => t.Chunks.Cast<Divelements.SandRibbon.WidgetBase>())
                .SelectMany(c => (c as Divelements.SandRibbon.RibbonChunk)?.Items.Cast<Divelements.SandRibbon.WidgetBase>() ?? Enumerable.Empty<Divelements.SandRibbon.WidgetBase>());
        }

        private static bool Pick(FileDialog dialog, out string fileName)
        {
            fileName = dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            return fileName != null;
        }
    }
}
