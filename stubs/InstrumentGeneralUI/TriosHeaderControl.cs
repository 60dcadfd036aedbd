// Stand-in for the host application's instrument UI (CalroVex.InstrumentGeneralUI): the header of a calibration tab.
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.InstrumentGeneralUI
{
    public class TriosHeaderControl : UserControl
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Label text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold) };

        public TriosHeaderControl()
        {
            Height = 40;
            Controls.Add(text);
            Controls.Add(picture);
        }

        public Image HeaderImage { get { return picture.Image; } set { picture.Image = value; } }
        public string HeaderText { get { return text.Text; } set { text.Text = value; } }
        public override string Text { get { return HeaderText; } set { HeaderText = value; } }
    }
}
