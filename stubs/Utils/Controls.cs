// Stand-in for the host application's utilities (CalroVex.Utils): plain controls, the message box and the options dialog interfaces.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public class ToolStripNoDrag : ToolStrip { }

    /// <summary>A titled border around a group of options.</summary>
    public class OptionsBorderBox : GroupBox
    {
        public string LabelText
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    /// <summary>The host's message box: every message is logged; shown while the host shows dialogs, else answered with Answer.</summary>
    public static class TAMessageBox
    {
        public static List<string> Shown { get; } = new List<string>();
        public static DialogResult? Answer { get; set; }

        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, string details = null)
        {
            Shown.Add(caption + ": " + text + (string.IsNullOrEmpty(details) ? "" : " (" + details + ")"));
            if (!MainAppNotify.ShowDialogs)
                return Answer ?? (buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK);
            return MessageBox.Show(owner, string.IsNullOrEmpty(details) ? text : text + "\n\n" + details, caption, buttons, icon);
        }
    }

    /// <summary>One page of the options dialog.</summary>
    public interface IOptionSubForm
    {
        string ComboListString { get; }
        string LabelHeader { get; }
        Image PictureHeader { get; }
        Panel OptionForm { get; }
        void DialogClosed();
    }

    /// <summary>An instrument's pages of the options dialog.</summary>
    public interface IOptionItem
    {
        IOptionSubForm[] OptionItems { get; }
        string Title { get; }
    }

    /// <summary>The form an options page shows; the dialog saves it when it closes.</summary>
    public interface IOptionsPanel
    {
        bool Modified { get; set; }
        string PanelName { get; }
        bool SaveDataChanges(bool closing);
    }
}
