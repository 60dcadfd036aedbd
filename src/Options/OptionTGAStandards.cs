/*
 * Shows the instrument's Curie-point standards as a page of the options dialog, in a grid where
 * only the user temperature can be edited. The panel and grid are built on the first request for
 * OptionForm. Each accepted edit goes straight to the instrument's standards object. When the
 * dialog closes, the standards are written to their file if they report Dirty, and the panel is
 * disposed. SaveDataChanges itself saves nothing.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalInstruments.NGTGA.Options
{
    /// <summary>
    /// The standards options page: the instrument's Curie-point standards with their reference and
    /// user temperatures. A changed user temperature goes to the standards, which are saved to
    /// their file when the dialog closes.
    /// </summary>
    class OptionTGAStandards : IOptionSubForm, IOptionsPanel
    {
        /// <summary>The panel name the sample pane asks the options dialog for.</summary>
        public static string panelName = "OptionDSCStandards";

        private readonly TGAInstrument instrument;
        private ThermalOptionBasePanel BasePanel;

        public OptionTGAStandards(TGAInstrument tga)
        {
            instrument = tga;
        }

        string IOptionSubForm.ComboListString
        {
            get { return Resources.TGAOptionStandards; }
        }

        string IOptionSubForm.LabelHeader
        {
            get { return Resources.TGAOptionStandardsText; }
        }

        Image IOptionSubForm.PictureHeader
        {
            get { return null; }
        }

        Panel IOptionSubForm.OptionForm
        {
            get
            {
                // Built once per dialog session. DialogClosed sets BasePanel back to null, so the
                // next opening builds a fresh grid from the current standards.
                if (BasePanel == null)
                {
                    BasePanel = new ThermalOptionBasePanel { Size = new Size(460, 240), DerivedOptionPanel = this };
                    BasePanel.Controls.Add(CreateGrid());
                }
                return BasePanel;
            }
        }

        public bool Modified { get; set; }

        public string PanelName
        {
            get { return panelName; }
        }

        /// <summary>The standards are saved when the dialog closes.</summary>
        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            return true;
        }

        void IOptionSubForm.DialogClosed()
        {
            // Saving happens only here, and only when the standards report changes. Edits made
            // while the dialog was open are kept in memory until then.
            var standards = instrument.Standards;
            if (standards.Dirty)
                standards.SaveSampleStandards(standards.StandardsFilePath);
            if (BasePanel != null)
            {
                BasePanel.Dispose();
                BasePanel = null;
            }
        }

        /// <summary>One row per standard: its name and reference temperature, and the user temperature to edit.</summary>
        private DataGridView CreateGrid()
        {
            var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add("Standard", Resources.TGAOptionStandardsName);
            grid.Columns.Add("Reference", Resources.TGAOptionStandardsReference);
            grid.Columns.Add("User", Resources.TGAOptionStandardsUser);
            grid.Columns[0].ReadOnly = true;
            grid.Columns[1].ReadOnly = true;
            foreach (var item in instrument.Standards.StandardsDic.Values)
            {
                int row = grid.Rows.Add(iiAccessor.GetInstString(item.NameID), item.Temperature.ToString(CultureInfo.CurrentCulture), item.UserTemperature.ToString(CultureInfo.CurrentCulture));
                // The row keeps the standard's NameID, because the first cell shows the localized
                // name. The change handler looks the standard up by this key.
                grid.Rows[row].Tag = item.NameID;
            }
            grid.CellValidating += (sender, e) =>
            {
                float value;
                // Only the user column is checked. Text that does not parse as a float in the
                // current culture, such as "abc", shows an error on the row. Setting e.Cancel
                // keeps the cell in edit mode.
                if (e.ColumnIndex == 2 && !float.TryParse(e.FormattedValue as string, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    grid.Rows[e.RowIndex].ErrorText = Resources.TGAOptionStandardsNotANumber;
                    e.Cancel = true;
                }
            };
            grid.CellValueChanged += (sender, e) =>
            {
                float value;
                // Header cells report RowIndex -1, so they are skipped. A value that parses clears
                // the row's error and becomes the standard's user temperature.
                if (e.RowIndex >= 0 && e.ColumnIndex == 2 && float.TryParse(grid.Rows[e.RowIndex].Cells[2].Value as string, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    grid.Rows[e.RowIndex].ErrorText = "";
                    instrument.Standards.SetUserTemperature((string)grid.Rows[e.RowIndex].Tag, value);
                }
            };
            return grid;
        }
    }
}
