// Stand-in for the host application's thermal controls and option pages (CalroVex.ThermalGeneral): plain panels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

namespace CalroVex.ThermalGeneral
{
    /// <summary>Base of an instrument's control panel docked at the side of the main window.</summary>
    public class DockCntrlBase : UserControl { }

    /// <summary>The panel an options page is shown in.</summary>
    public class ThermalOptionBasePanel : Panel
    {
        public object DerivedOptionPanel { get; set; }
    }

    /// <summary>An instrument of the thermal family.</summary>
    public interface IThermalInstrument : IInstrument
    {
        iiAccessor Accessor { get; }
        bool CanRun { get; }
        string SerialNumber { get; }
        CalroVex.CommonComponents.General.DictionarySr<string, SampleStandardItem> StandardsItems { get; }
        /// <summary>The instrument's control panels, for the side of the main window.</summary>
        Control[] CreateControlPanels();
        /// <summary>The instrument's ribbon, for the top of the main window.</summary>
        Control CreateRibbon();
        /// <summary>The instrument's pages of the options dialog.</summary>
        CalroVex.Utils.IOptionItem CreateOptionItem();
        /// <summary>The instrument's calibration and diagnostics documents, for the host's Calibrate list.</summary>
        CalroVex.ThermalGeneral.Calibrations.ICalibrationDocuments[] CreateCalibrationDocuments();
        /// <summary>The instrument's view factory.</summary>
        ThermalAppViewFactory CreateViewFactory();
        /// <summary>The instrument's sample pane, in the experiment view's panel.</summary>
        Form CreateSamplePane(Panel panel, Form experimentForm);
        string InstrumentTypeName { get; }
        string Name { get; }
    }

    /// <summary>The information options page: the instrument's name, serial number and address.</summary>
    public class OptionInformation : Form, CalroVex.Utils.IOptionsPanel
    {
        public static string panelName = "OptionInformation";

        public bool Modified { get; set; }
        public string PanelName { get { return panelName; } }
        public bool SaveDataChanges(bool closing) { return true; }

        public OptionInformation(Panel parent, IThermalInstrument instrument)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(420, 120);
            var startup = instrument.Accessor.Startup;
            Controls.Add(new Label
            {
                AutoSize = true,
                Location = new Point(12, 12),
                Text = string.Format("Instrument: {0}\nSerial number: {1}\nAddress: {2}\nType: {3}\nConnection: {4}",
                    startup.InstName, startup.InstSerial, startup.InstDotIP, instrument.InstrumentType, startup.InstOffline ? "offline" : "online"),
            });
            if (parent is ThermalOptionBasePanel basePanel)
                basePanel.DerivedOptionPanel = this;
            parent.Controls.Add(this);
            Show();
        }
    }

    /// <summary>Where the host backs up an instrument's data, per instrument serial number.</summary>
    public class BackupSettings
    {
        public const string NoBackupOnThisComputer = "NoBackupOnThisComputer";
        private static readonly Dictionary<string, BackupSettings> saved = new Dictionary<string, BackupSettings>();

        public delegate void dResetCursor();

        public bool Enabled { get; set; }
        public string Folder { get; set; } = "";

        public static void SetBackupSettings(string serialNumber, BackupSettings settings, string noBackupOnThisComputer)
        {
            saved[serialNumber ?? ""] = settings;
        }

        public static BackupSettings GetBackupSettings(string serialNumber)
        {
            return saved.TryGetValue(serialNumber ?? "", out BackupSettings s) ? s : new BackupSettings();
        }
    }

    /// <summary>The backup part of an options page: whether and where the instrument's data is backed up on this computer.</summary>
    public class InstBackupPanel : UserControl
    {
        private readonly CheckBox enabled = new CheckBox { Text = "Back up the instrument's data on this computer", AutoSize = true, Location = new Point(3, 3) };
        private readonly TextBox folder = new TextBox { Location = new Point(3, 28), Width = 300 };
        private bool loading;

        public InstBackupPanel()
        {
            Controls.Add(enabled);
            Controls.Add(folder);
            Height = 56;
            enabled.CheckedChanged += (s, e) => { if (!loading) Modified = true; };
            folder.TextChanged += (s, e) => { if (!loading) Modified = true; };
        }

        public bool Modified { get; set; }
        public string SerialNumber { get; set; }

        public void InitialBackupSettings()
        {
            loading = true;
            var settings = BackupSettings.GetBackupSettings(SerialNumber);
            enabled.Checked = settings.Enabled;
            folder.Text = settings.Folder;
            loading = false;
        }

        public void UpdateDisplay() { folder.Enabled = enabled.Checked; }

        public BackupSettings GetModifiedBackupSettings() { return new BackupSettings { Enabled = enabled.Checked, Folder = folder.Text }; }
    }
}

namespace CalroVex.ThermalGeneral
{
    /// <summary>A pane of the experiment view that follows the table view of the procedures.</summary>
    public interface ITATableViewEvents
    {
        void HookTableViewEvent(TATableViewForm tableView);
        void UnhookTableViewEvent(TATableViewForm tableView);
        void BarButtonClicked(int buttonIndex);
    }

    /// <summary>The experiment view's table of procedures; tells when a procedure's data changed there.</summary>
    public class TATableViewForm : Form
    {
        public event EventHandler<ProcedureContentChangedEventArgs> TableViewDataChanged;
    }
}
