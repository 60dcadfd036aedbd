// Stand-in for the host application's options dialog: the instrument's pages; each page's form saves its changes when the dialog closes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;

namespace CalroVex.Host
{
    public class OptionsDialog : Form
    {
        private readonly ListBox pages = new ListBox { Dock = DockStyle.Left, Width = 160 };
        private readonly Panel page = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly Label header = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold), ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleCenter };
        private readonly IOptionSubForm[] items;
        private readonly Dictionary<IOptionSubForm, Panel> shown = new Dictionary<IOptionSubForm, Panel>();

        public OptionsDialog(IOptionItem item, string panelName)
        {
            items = item.OptionItems;
            Text = "Options - " + item.Title;
            Size = new Size(900, 600);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.None, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(page);
            Controls.Add(header);
            Controls.Add(pages);
            Controls.Add(buttons);
            CancelButton = cancel;
            ok.Click += (s, e) => { if (SaveAll()) { DialogResult = DialogResult.OK; Close(); } };
            FormClosed += (s, e) => { foreach (var sub in items) sub.DialogClosed(); };
            // A modal dialog disables the other forms, the pages' embedded forms among them.
            Shown += (s, e) => { foreach (Control form in page.Controls) foreach (var inner in form.Controls.OfType<Form>()) inner.Enabled = true; };
            pages.Items.AddRange(items.Select(i => (object)i.ComboListString).ToArray());
            foreach (var sub in items)
            {
                var form = sub.OptionForm;
                form.Visible = false;
                page.Controls.Add(form);
            }
            pages.SelectedIndexChanged += (s, e) => { if (pages.SelectedIndex >= 0) ShowPage(pages.SelectedIndex); };
            int index = Math.Max(0, Array.FindIndex(items, i => panelName != null && PanelName(i) == panelName));
            ShowPage(index);
            Shown += (s, e) => ShowPage(index);
        }

        public IOptionSubForm Current { get { return pages.SelectedIndex < 0 ? null : items[pages.SelectedIndex]; } }

        public void ShowPage(int index)
        {
            pages.SelectedIndex = index;
            var item = items[index];
            header.Text = item.LabelHeader;
            header.Image = item.PictureHeader;
            foreach (Control form in page.Controls)
            {
                // An options form embedded in a page is shown after its page, one at a time.
                var inner = form.Controls.OfType<Form>().ToList();
                inner.ForEach(f => f.Visible = false);
                bool current = form == item.OptionForm;
                form.Visible = current;
                if (current)
                    inner.ForEach(f => f.Visible = true);
            }
            shown[item] = item.OptionForm;
        }

        /// <summary>Saves every page shown; false (the dialog stays) when a page refuses.</summary>
        public bool SaveAll()
        {
            foreach (var panel in shown.Values)
                if (OptionsPanel(panel) is IOptionsPanel options && !options.SaveDataChanges(true))
                    return false;
            return true;
        }

        private static IOptionsPanel OptionsPanel(Panel panel)
        {
            return (panel as ThermalOptionBasePanel)?.DerivedOptionPanel as IOptionsPanel ?? panel?.Controls.OfType<IOptionsPanel>().FirstOrDefault();
        }

        private string PanelName(IOptionSubForm item)
        {
            var panel = item.OptionForm;
            return OptionsPanel(panel)?.PanelName;
        }
    }
}
