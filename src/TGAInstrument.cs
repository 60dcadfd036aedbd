/*
 * Represents one instrument connection for the host. The constructor keeps the INST_ACCESS, builds
 * an iiAccessor over it, and turns changes of the status InstrumentState into RunStateChanged
 * events. The identity properties read from the accessor's Startup data or from the access name.
 * Standards is loaded on first use from a file named after the serial number and is shared
 * afterwards. Each Create method returns new instances of the module's parts, and those that need
 * the instrument are given this Accessor or this object.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.ThermalInstruments.NGTGA.Diagnostics;
using CalroVex.ThermalInstruments.NGTGA.ControlPanels;
using CalroVex.ThermalInstruments.NGTGA.Options;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// The TGA instrument the host gets from InstrumentFactory: it reaches the instrument through
    /// its accessor and creates the module's parts the host shows.
    /// </summary>
    public class TGAInstrument : IThermalInstrument
    {
        private readonly INST_ACCESS access;
        private TGASampleStandards standards;

        public TGAInstrument(INST_ACCESS instAccess)
        {
            access = instAccess;
            Accessor = new iiAccessor(instAccess);
            // A change of the instrument's state (idle, tare, test, ...) is a change of its run state.
            ((TAStringSet)iiAccessor.GetStatusObject("InstrumentState")).ValueChanged += (sender, e) =>
                RunStateChanged?.Invoke(this, new RunStateEventArgs(!e.NewValue.ToLower().Contains("idle")));
        }

        /// <summary>
        /// The argument is true when the new state text does not contain "idle" in any letter case.
        /// For example, "Tare" gives true and "Idle" gives false.
        /// </summary>
        public event EventHandler<RunStateEventArgs> RunStateChanged;

        public InstrumentType InstrumentType
        {
            get { return InstrumentType.TGA; }
        }

        public iiAccessor Accessor { get; }

        /// <summary>
        /// Offline instruments cannot run experiments; the flag comes from the accessor's startup
        /// data.
        /// </summary>
        public bool CanRun
        {
            get { return !Accessor.Startup.InstOffline; }
        }

        public string SerialNumber
        {
            get { return Accessor.Startup.InstSerial; }
        }

        public string NameOnly
        {
            get { return access.name; }
        }

        public string Name
        {
            get { return NameOnly; }
        }

        public string InstrumentTypeName
        {
            get { return Accessor.Startup.InstType; }
        }

        public string IPAddress
        {
            get { return Accessor.Startup.InstDotIP; }
        }

        /// <summary>The Curie-point standards, kept in the instrument's standards file.</summary>
        public TGASampleStandards Standards
        {
            get
            {
                // Created on first access, which reads SerialNumber, so Startup must already be
                // filled. For serial "X1" the file is "X1_TGAStandards.txt" in InstMiscPath. Later
                // calls return the same object, so the options page and the calibration code edit
                // one set.
                if (standards == null)
                    standards = new TGASampleStandards(Path.Combine(iiAccessor.InstMiscPath, SerialNumber + "_TGAStandards.txt"));
                return standards;
            }
        }

        public DictionarySr<string, SampleStandardItem> StandardsItems
        {
            // The same dictionary Standards holds, so reading it also triggers the first load.
            get { return Standards.StandardsDic; }
        }

        public IExperimentTokensHelper CreateExperimentTokens(IResultsFile resultsFile)
        {
            return new TGAExperimentTokens(resultsFile);
        }

        public object CreateXmlExporter()
        {
            return new XmlExport.TGAXmlExporter();
        }

        public Control[] CreateControlPanels()
        {
            // Each call builds new controls, and both share this instrument's Accessor.
            return new Control[] { new TGAGeneralForm(Accessor), new AutoSampler(Accessor) };
        }

        public Control CreateRibbon()
        {
            return new RibbonForm().ribbon1;
        }

        public IOptionItem CreateOptionItem()
        {
            return new NGTGAOptionsParameters(this);
        }

        public ICalibrationDocuments[] CreateCalibrationDocuments()
        {
            // The calibration manager and the diagnostics manager, in that order.
            return new ICalibrationDocuments[] { new CalibrationDocumentsManager(), new DiagnosticsDocumentManager() };
        }

        public ThermalAppViewFactory CreateViewFactory()
        {
            return new TgaAppViewFactory();
        }

        public Form CreateSamplePane(Panel panel, Form experimentForm)
        {
            return new SampleInfoForm(panel, experimentForm, Accessor, this);
        }
    }
}
