// Stand-in for the host application's thermal views (CalroVex.ThermalGeneral): the view factory and the plain tabs it falls back to, and the printable tab.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    /// <summary>Makes views and view settings; the base knows the history and parameter tabs.</summary>
    public class ThermalAppViewFactory
    {
        public virtual IDocTab CreateView(IAppDoc document, IAppViewSettings settings)
        {
            switch ((AppViewType)settings.Type)
            {
                case AppViewType.InstrumentHistory: return new ExperimentHistory.ThermalHistoryTab(document, settings);
                case AppViewType.ParameterView: return new Instrument.Diagnostics.ParameterViewTab(document, settings);
            }
            return null;
        }

        public virtual IAppViewSettings CreateViewSettings(AppViewType type) { return new PlainViewSettings((int)type); }

        public virtual IAppViewSettings CreateViewSettings(short objectTypeId) { return null; }
    }

    public class PlainViewSettings : IAppViewSettings
    {
        public PlainViewSettings(int type) { Type = type; }
        public int Type { get; }
    }

    /// <summary>A tab whose print is a text: FilePrint shows it in a print preview window.</summary>
    public abstract class PrintableDocTabFromStringBase : DocTabBase
    {
        protected PrintableDocTabFromStringBase(IAppDoc doc, IAppViewSettings settings) : base(doc, settings) { }

        /// <summary>The text the last print showed.</summary>
        public static string LastPrinted { get; private set; }

        protected abstract string PrintString { get; }

        public virtual void OnViewActivated(bool activated) { }

        public override bool TweakMenuItem(MenuItemWrapper item)
        {
            if (item.MenuCmd != "FilePrint")
                return false;
            item.Enabled = true;
            return true;
        }

        /// <summary>FilePrint prints the tab's text.</summary>
        public override bool HandleCmd(MenuItemWrapper item)
        {
            if (item.MenuCmd != "FilePrint")
                return false;
            OnPrint();
            return true;
        }

        protected void OnPrint()
        {
            LastPrinted = PrintString;
            if (!MainAppNotify.ShowDialogs)
                return;
            var preview = new Form { Text = "Print preview - " + Title, Size = new Size(700, 600) };
            preview.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9), Text = (LastPrinted ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n") });
            preview.Show(MainApp.App?.MainForm);
        }
    }
}

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    /// <summary>The instrument's history tab (plain).</summary>
    public class ThermalHistoryTab : DocTabBase
    {
        public ThermalHistoryTab(IAppDoc doc, IAppViewSettings settings) : base(doc, settings) { Title = "History"; }
        public static IAppViewSettings CreateDefaultViewSettings(AppViewType type) { return new PlainViewSettings((int)type); }
        public override void RefreshFromSettings() { }
    }
}

namespace CalroVex.ThermalGeneral.Instrument.Diagnostics
{
    /// <summary>The instrument's parameter tab (plain).</summary>
    public class ParameterViewTab : DocTabBase
    {
        public ParameterViewTab(IAppDoc doc, IAppViewSettings settings) : base(doc, settings) { Title = "Parameters"; }
        public static IAppViewSettings CreateDefaultViewSettings() { return new PlainViewSettings((int)AppViewType.ParameterView); }
        public override void RefreshFromSettings() { }
    }
}
