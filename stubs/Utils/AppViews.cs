// Stand-in for the host application's document and view framework (CalroVex.Utils): documents, view settings and document tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalroVex.CommonComponents.General.FastSerialization;

namespace CalroVex.Utils
{
    /// <summary>The kinds of view; names the module spells two ways are one value.</summary>
    public enum AppViewType
    {
        Results = 1,
        Graph = 2,
        InstrumentHistory = 10,
        ParameterView = 11,
        IrBulbCheck = 16, IRBulbCheckApp = 16,
        GeneralCalibration = 30, GeneralCalibrationTab = 30,
        ExperimentCalibration = 31,
        WeightCalibration = 32, WeightCalibrationTab = 32,
        ServiceCalibration = 33, ServiceCalibrationTab = 33,
        Tare = 34, TareTab = 34,
        PreweighCalibration = 35, PreweighCal = 35,
        PunchCycleTest = 36,
        TempCalSetTGA = 37, TempCalSetView = 37,
    }

    /// <summary>Which list a document belongs in.</summary>
    public enum FilterType { Calibration, Diagnostic }

    /// <summary>A document of the host: it has a file name and views.</summary>
    public interface IAppDoc
    {
        Guid Id { get; }
        string FileName { get; set; }
        bool Valid { get; }
        /// <summary>The document's view settings.</summary>
        List<IAppViewSettings> Views { get; }
        /// <summary>The views shown for the document, newest last.</summary>
        List<IAppView> PhysicalViews { get; }
        IAppViewSettings ActiveView { get; set; }
        /// <summary>Creates the document's first view.</summary>
        IDocTab CreateView();
    }

    public interface IAppDocMain : IAppDoc { }

    public interface IAppViewSettings
    {
        int Type { get; }
    }

    public interface IAppView
    {
        IAppDoc Doc { get; }
    }

    /// <summary>A view shown as a tab of the main window.</summary>
    public interface IDocTab : IAppView
    {
        string Title { get; }
        IAppViewSettings Settings { get; }
        bool TweakMenuItem(MenuItemWrapper item);
        bool HandleCmd(MenuItemWrapper item);
    }

    /// <summary>Something whose dispose the host calls when its view closes.</summary>
    public interface ISpecialDispose
    {
        void SpecialDispose(bool disposing);
    }

    public abstract class AppViewSettingsBase : IAppViewSettings
    {
        protected AppViewSettingsBase(int type) { Type = type; }

        protected readonly object Key = new object();
        public int Type { get; }
        public IAppView PhysicalView { get; set; }

        public abstract bool FastRead(BinaryReader reader, IFastSerializationLog log, object o);
        public abstract void FastWrite(BinaryWriter writer, object o);
    }

    /// <summary>A document view shown as a tab: a plain user control with a title.</summary>
    public abstract class DocTabBase : UserControl, IDocTab
    {
        protected DocTabBase(IAppDoc doc, IAppViewSettings settings)
        {
            Doc = doc;
            Settings = settings;
            Dock = DockStyle.Fill;
            AutoScroll = true;
        }

        public string Title { get; set; }
        public IAppDoc Doc { get; }
        public IAppViewSettings Settings { get; }

        public virtual void RefreshFromSettings() { }

        public virtual bool TweakMenuItem(MenuItemWrapper item) { return false; }
        public virtual bool HandleCmd(MenuItemWrapper item) { return false; }
    }
}
