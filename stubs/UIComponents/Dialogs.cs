// Stand-in for the host application's UI components (CalroVex.UIComponents): a folder browser and the file-name token dialog.
using System.Drawing;
using System.Windows.Forms;
using CalroVex.Utils;

namespace CalroVex.UIComponents
{
    public class TAFolderBrowser
    {
        public string SelectedDirectory { get; set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = SelectedDirectory ?? "" })
            {
                var result = dialog.ShowDialog();
                SelectedDirectory = dialog.SelectedPath;
                return result;
            }
        }
    }

    /// <summary>Lists the file-name tokens; a double-clicked token is added to the template box.</summary>
    public class TokenDialog : Form
    {
        public TokenDialog(RichTextBox template)
        {
            Text = "File name tokens";
            Size = new Size(260, 260);
            var list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(FileNamingHelper.Tokens);
            list.DoubleClick += (s, e) => { if (list.SelectedItem != null) template.SelectedText = ((string)list.SelectedItem).ToUpperInvariant(); };
            Controls.Add(list);
        }
    }
}
