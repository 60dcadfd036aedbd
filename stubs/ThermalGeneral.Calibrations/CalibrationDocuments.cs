// Stand-in for the host application's calibration documents (CalroVex.ThermalGeneral.Calibrations): the documents an instrument lists under Calibrate, each opening its view through the factory it names.
using System;
using System.Collections.Generic;
using System.Drawing;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral.Calibrations
{
    public enum ThermalCalibrationDocumentType
    {
        General, Experiment, ExperimentCalibration = Experiment, Weight, Preweigh, TestPreweigh = Preweigh, Tare,
        PunchCycleTest, TestPunchCycle = PunchCycleTest, Service, IRBulbCheck,
    }

    public interface ICalibrationDocumentSettings
    {
        int Type { get; }
        string Title { get; }
        string Description { get; }
        Image Image { get; }
    }

    public class CalibrationDocumentSettings : ICalibrationDocumentSettings
    {
        public CalibrationDocumentSettings(int type, string title, string description, Image image)
        {
            Type = type;
            Title = title;
            Description = description;
            Image = image;
        }

        public CalibrationDocumentSettings(ThermalCalibrationDocumentType type, string title, string description, Image image)
            : this((int)type, title, description, image) { }

        public int Type { get; }
        public string Title { get; }
        public string Description { get; }
        public Image Image { get; }
    }

    public class CalibrationDocumentStateChangedEventArgs : EventArgs { }

    /// <summary>An instrument's list of calibration (or diagnostics) documents.</summary>
    public interface ICalibrationDocuments
    {
        int Count { get; }
        ICalibrationDocumentSettings this[int index] { get; }
        IInstrument Instrument { get; }
        void ShowDocument(int type);
        bool IsDocumentCalibrating(int type);
        event EventHandler<CalibrationDocumentStateChangedEventArgs> CalibrationStateChanged;
    }

    /// <summary>Lists an instrument's documents, and shows one: the open one of that type, else a new one.</summary>
    public abstract class CalibrationDocumentsManagerBase : ICalibrationDocuments
    {
        protected readonly List<CalibrationDocumentSettings> settings = new List<CalibrationDocumentSettings>();
        private readonly List<ThermalCalibrationBaseDoc> documents = new List<ThermalCalibrationBaseDoc>();

        public int Count { get { return settings.Count; } }
        public ICalibrationDocumentSettings this[int index] { get { return settings[index]; } }
        public IInstrument Instrument { get { return (MainApp.App as IHasInstrument)?.Instrument; } }

        public event EventHandler<CalibrationDocumentStateChangedEventArgs> CalibrationStateChanged;

        protected abstract void AddDocumentSettings();
        protected abstract ThermalCalibrationBaseDoc CreateDocument(ThermalCalibrationDocumentType type);

        public void ShowDocument(int type)
        {
            var document = documents.Find(d => d.DocumentType == (ThermalCalibrationDocumentType)type);
            if (document == null)
            {
                document = CreateDocument((ThermalCalibrationDocumentType)type);
                if (document == null)
                    return;
                documents.Add(document);
            }
            if (MainApp.App is IDocViewApp app)
                app.ActiveDoc = document;
        }

        public bool IsDocumentCalibrating(int type) { return false; }
    }

    /// <summary>A calibration document: its view is made by the factory it names, from the view settings of its view type.</summary>
    public abstract class ThermalCalibrationBaseDoc : IAppDocMain
    {
        private readonly Type factoryType;

        protected ThermalCalibrationBaseDoc(AppViewType viewType, Type factoryType)
        {
            this.factoryType = factoryType;
        }

        public static string ActiveDocumentName { get; set; }

        /// <summary>The list the document belongs in.</summary>
        public virtual int Type { get { return (int)FilterType.Calibration; } }
        public abstract ThermalCalibrationDocumentType DocumentType { get; }
        protected abstract AppViewType AppViewType { get; }
        public virtual string FileName { get; set; }
        public virtual Image Image16 { get { return null; } }
        public virtual string Context { get; set; }
        public iiAccessor Accessor { get; set; }

        public Guid Id { get; } = Guid.NewGuid();
        public bool Valid { get { return true; } }
        public List<IAppViewSettings> Views { get; } = new List<IAppViewSettings>();
        public List<IAppView> PhysicalViews { get; } = new List<IAppView>();
        public IAppViewSettings ActiveView { get; set; }

        public IDocTab CreateView()
        {
            var factory = (ThermalAppViewFactory)Activator.CreateInstance(factoryType);
            var viewSettings = factory.CreateViewSettings(AppViewType);
            Views.Add(viewSettings);
            var view = factory.CreateView(this, viewSettings);
            PhysicalViews.Add(view);
            return view;
        }

        /// <summary>The document's image for lists: the 16-pixel image on a 16 by 16 square.</summary>
        protected Image MakeFullImage(Image image)
        {
            var full = new Bitmap(16, 16);
            if (image != null)
                using (var g = Graphics.FromImage(full))
                    g.DrawImage(image, 0, 0, 16, 16);
            return full;
        }
    }

    /// <summary>View settings of the general calibration tab.</summary>
    public class GeneralCalibrationViewSettings : IAppViewSettings
    {
        public int Type { get { return (int)AppViewType.GeneralCalibration; } }
        public IAppView PhysicalView { get; private set; }
        public void ConnectView(IAppView view) { PhysicalView = view; }
        public void DisconnectView() { PhysicalView = null; }
    }

    /// <summary>View settings of the experiment calibration tab.</summary>
    public class ExperimentCalibrationViewSettings : IAppViewSettings
    {
        public int Type { get { return (int)AppViewType.ExperimentCalibration; } }
        public IAppView PhysicalView { get; private set; }
        public void ConnectView(IAppView view) { PhysicalView = view; }
        public void DisconnectView() { PhysicalView = null; }
    }
}
