/*
 * Shows a temperature calibration set in a grid, either as one row per experiment (vs.CalSet) or
 * as averaged rows (vs.AvgSet), depending on vs.ShowAvg. Assigning ViewSettings sets the radio
 * buttons and calls Fill, which rebuilds every row and stores in each row's Tag the item's index
 * in the list being shown. The handlers read that Tag back to find the item in vs.CalSet, write
 * cell edits, standard picks and checkbox clicks into it, and call vs.RefreshCalSet. The Go To
 * button opens a graph of the run and adds an endset analysis to it. Later changes to that
 * analysis come back through onEndsetChng, which updates the item and calls Fill again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.Analysis;
using CalroVex.CommonComponents.Analysis.Models;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.Variables;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalResources;
using CalroVex.Utils;
using CalroVex.ThermalResources.Properties;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    public partial class TempCalSetPanelTGA : UserControl
    {
        #region Private Class Members

        /// <summary>
        /// The list Fill last drew from: vs.AvgSet in average mode, otherwise vs.CalSet.
        /// </summary>
        private List<itempCalTGA> viewSet;

        /// <summary>
        /// The instrument's standards. Their key order fixes the combo items: item 0 is the manual
        /// offset name and item k is the standard at position k-1. onMaterialComboChng depends on
        /// this order.
        /// </summary>
        private DictionarySr<String, SampleStandardItem> theStandards;
        private TempCalSetViewSettingsTGA vs;

        /// <summary>
        /// True while Fill runs, so the RowStateChanged events raised by Rows.Clear and Rows.Add do
        /// not reach setDeleteBtn.
        /// </summary>
        private bool fillFlag;
        /// <summary>
        /// Set when ViewSettings is assigned: true if any CalSet item had UseTemp off at that time.
        /// HideCalWarning reads it.
        /// </summary>
        private bool initialWarningMsg;
        /// <summary>
        /// Column indices. They must match the order of Columns.AddRange in InitializeComponent:
        /// StdCol, tmTheoCol, tmMeasCol, tOffCol, tempChk, viewBtn.
        /// </summary>
        private const int iName = 0;
        private const int iTmRef = 1;
        private const int iTmMeas = 2;
        private const int iOff = 3;
        private const int iAppOff = 4;
        private const int iViewBtn = 5;

        /// <summary>
        /// Hash of the last combo editing control that got a SelectedIndexChanged subscription. The
        /// grid reuses that control, so this guard stops the same handler from being attached again
        /// each time editing starts.
        /// </summary>
        private int cbHdleHash;
        /// <summary>
        /// Only ever incremented, so each manual-offset pick gets a new numbered name. The first
        /// pick gets suffix 1 and the second gets suffix 2.
        /// </summary>
        private int manOffCnt = 0;
        #endregion

        /// <summary>
        /// The combo items are filled once, after InitializeComponent has created StdCol and
        /// viewBtn.
        /// </summary>
        public TempCalSetPanelTGA()
        {
            InitializeComponent();

            viewBtn.Text = Resources.Go_To;
            fillStandards();
        }
        #region Public Properties

        public DocTabBase ParentDocTab { get; set; }

        /// <summary>
        /// Hiding the warning shows the info label only when some item started with UseTemp off.
        /// Showing the warning always hides the info label.
        /// </summary>
        public void HideCalWarning(bool bHideWarning)
        {
            calWarningLbl.Visible = !bHideWarning;
            calInfoLbl.Visible = (bHideWarning && initialWarningMsg);
        }

        /// <summary>
        /// Assigning null only stores the value. A non-null value also resets the radio buttons,
        /// recomputes initialWarningMsg and refills the grid.
        /// </summary>
        public TempCalSetViewSettingsTGA ViewSettings
        {
            get { return vs; }

            set
            {
                vs = value;
                if (vs != null)
                {
                    //Prevents us from having the average radio selected on a list of experiment
                    //that hasn't been accepted. 
                    if (vs.AvgSet.Count == 0)
                        vs.ShowAvg = false;
                    // If this changes summaryRadio's state, its CheckedChanged handler
                    // onViewToggle runs at once against the new vs, before the Fill below.
                    summaryRadio.Checked = vs.ShowAvg;
                    detailsRadio.Checked = !vs.ShowAvg;

                    // The loop stops at the first item with UseTemp off. An empty CalSet leaves
                    // the flag false.
                    initialWarningMsg = false;
                    foreach(var item in vs.CalSet)
                    {
                        if(!item.UseTemp)
                        {
                            initialWarningMsg = true;
                            break;
                        }
                    }
                    Trace.WriteLine(" **************************** initialWarningMsg = " + initialWarningMsg);

                    Fill();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Requires vs to be set. Each call discards all rows and redraws them from the current
        /// list, so any cell edit not yet written to an item is lost.
        /// </summary>
        public void Fill()
        {
            fillFlag = true;

            dataGridView1.Rows.Clear();
            viewSet = vs.ShowAvg ? vs.AvgSet : vs.CalSet;

            // expInd advances for every item, including those fillRow skips, so a Tag stays the
            // item's list index. For example, if item 1 is neither valid nor custom, rows 0 and 1
            // get Tags 0 and 2.
            var expInd = 0;
            if (viewSet != null)
            {
                foreach (var tci in viewSet)
                    fillRow(tci, expInd++);
            }

            // In average mode the checkbox and Go To columns are hidden, because no per-experiment
            // item lies behind an averaged row.
            dataGridView1.Columns[iAppOff].Visible = !vs.ShowAvg;
            dataGridView1.Columns[iViewBtn].Visible = !vs.ShowAvg;
            fillFlag = false;

            ActiveControl = dataGridView1;
        }

        /// <summary>
        /// Copies each row's checkbox into its CalSet item and then refreshes the set. In average
        /// mode nothing is written. Callers run this before Fill so checkbox states survive the
        /// rebuild.
        /// </summary>
        public void UnFill()
        {

            //first, check for any changes to checkboxes
            if (!vs.ShowAvg)
            {
                int rowCnt = dataGridView1.Rows.Count;
                for (int rowInd = 0; rowInd < rowCnt; rowInd++)
                    updateChecks(rowInd);
                vs.RefreshCalSet();
            }
        }

        #endregion

        #region Private Methods

        #region Fill / UnFill Support

        #region Fill Support
        /// <summary>
        /// Does nothing unless the app exposes an IThermalInstrument. In that case theStandards
        /// stays null and the combo has no items.
        /// </summary>
        private void fillStandards()
        {
            if (MainApp.App is IHasInstrument)
            {
                var tgaInst = (MainApp.App as IHasInstrument).Instrument as IThermalInstrument;
                if (tgaInst != null)
                {
                    StdCol.Items.Add(tempCalItem.manualOffsetName);
                    theStandards = tgaInst.StandardsItems;
                    foreach (var key in theStandards.Keys)
                    {
                        var ssi = theStandards[key];
                        var nm = iiAccessor.GetInstString(ssi.NameID);      // if standard not found, for now, just use deformed English, i.e. NameID unlocalized.
                        StdCol.Items.Add(nm);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a row only for a valid or custom item. Editing rules: average mode locks every text
        /// cell; the name is editable only for custom items; the reference temperature is editable
        /// only for manual offsets; measured and offset cells are editable in detail mode.
        /// </summary>
        private void fillRow(itempCalTGA tempItem, int expInd)
        {
            var bUnLocked = vs.ShowAvg;      // IDs don't change for multiple selections.  Let user use checkbox instead.
            var isCustom = tempItem.IsCustom;

            if (tempItem.IsValid | isCustom)
            {
                var rowInd = dataGridView1.Rows.Add();
                dataGridView1.Rows[rowInd].Tag = expInd;
                dataGridView1[iName, rowInd].ReadOnly = bUnLocked | !isCustom;      // ID doesn't change for predefined.
                dataGridView1[iTmRef, rowInd].ReadOnly = bUnLocked | !tempItem.IsManualOffset;      // no ref value, no measurement.
                dataGridView1[iTmMeas, rowInd].ReadOnly = bUnLocked;
                dataGridView1[iOff, rowInd].ReadOnly = bUnLocked;

                fillRowValues(dataGridView1.Rows[rowInd], tempItem);
            }
        }

        /// <summary>
        /// Unboxes the int that fillRow stored. Every row comes from fillRow because users cannot
        /// add rows.
        /// </summary>
        private int expIdFromTag(DataGridViewRow r)
        {
            return (int)r.Tag;
        }

        private void fillRowValues(DataGridViewRow r, itempCalTGA tci)
        {
            // Values go in column order. The last cell's text marks a custom row or a Go To row.
            r.SetValues(new object[] { iiAccessor.GetInstString(tci.Name), formatDbl(tci.TMeltRef), formatDbl(tci.TMelt), formatDbl(tci.Offset), tci.UseTemp, tci.IsCustom ? Resources.TempCalSetPanelTGA_fillRowValues_Custom : Resources.TempCalSetPanelTGA_fillRowValues_GoTo });

            var viewCell = r.Cells[iViewBtn];       // Can only pass back generic cell type because cell isn't rendered, and casting requires RTTI.
            if (viewCell is DataGridViewButtonCell)
            {
                var viewBtnCell = viewCell as DataGridViewButtonCell;
                viewBtnCell.ToolTipText = Resources.TGATempCal_GotoDocument;
            }
        }

        #endregion

        #region UnFill Support

        /// <summary>
        /// The cell holds a bool because fillRowValues put tci.UseTemp there, so the cast holds for
        /// every filled row.
        /// </summary>
        private void updateChecks(int rowInd)
        {
            var expInd = expIdFromTag(dataGridView1.Rows[rowInd]);
            var tci = vs.CalSet[expInd];
            tci.UseTemp = (bool)dataGridView1[iAppOff, rowInd].Value;
        }

        /// <summary>
        /// At content-click time the checkbox cell still holds its state from before the click, so
        /// the new state is its inverse. For example, a stored true becomes UseTemp false, and that
        /// value is written back to the cell.
        /// </summary>
        private void peekCheck(int rowInd)
        {
            var expInd = expIdFromTag(dataGridView1.Rows[rowInd]);
            var tci = vs.CalSet[expInd];
            var b = (bool)dataGridView1[iAppOff, rowInd].Value;
            tci.UseTemp = !b;
            dataGridView1[iAppOff, rowInd].Value = tci.UseTemp;
        }

        /// <summary>
        /// Only text columns are handled. Text that does not parse leaves the item unchanged and
        /// the typed text stays in the cell. An edit to the offset column is turned into a measured
        /// value: reference 156.6 plus offset 0.4 gives TMelt 157.0.
        /// </summary>
        private void updateCustom(int rowInd, int colInd)
        {
            if (dataGridView1.Columns[colInd].CellType != typeof(DataGridViewTextBoxCell))
                return;

            var r = dataGridView1.Rows[rowInd];
            var expInd = expIdFromTag(dataGridView1.Rows[rowInd]);
            var tci = vs.CalSet[expInd];
            double d;
            if (double.TryParse((string)dataGridView1[colInd, rowInd].Value, out d))
            {
                var b = true;
                if (colInd == iTmMeas)
                    tci.TMelt = d;
                else if (colInd == iTmRef)
                    tci.TMeltRef = d;
                else if (colInd == iOff)
                    tci.TMelt = tci.TMeltRef + d;
                else b = false;
                // Redrawing the row from the item reformats the typed number and recomputes the
                // other cells.
                fillRowValues(r, tci);
                if (b) vs.RefreshCalSet();

            }
        }
        #endregion
        #endregion

        #region Handler Support

        /// <summary>
        /// Every numeric cell goes through this, so all shown temperatures share one fixed format.
        /// </summary>
        private static string formatDbl(double d)
        {
            return DoubleFormatter.Format(d, DoubleFormatter.DoubleFormat.Fixed, 8, 3, false);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// An empty DataError handler keeps the grid from showing its default error dialog when a
        /// cell value fails to convert or validate.
        /// </summary>
        private void onDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// In average mode the button does nothing, since only CalSet can hold custom items.
        /// </summary>
        private void onAddRecord(object sender, EventArgs e)
        {
            if (!vs.ShowAvg)
            {
                // The new item is a custom one (its name combo picks its standard or a manual
                // offset), carries the set's heating rate and is appended to CalSet, so its Tag is
                // the last index after Fill.
                var newTci = new tempCalTGA("Trios.TGA.Standard.Alumel");
                newTci.UseTemp = true;
                newTci.IsCustom = true;
                // An empty CalSet gives the type's default value through FirstOrDefault.
                newTci.RampRate = vs.CalSet.Select(p => p.RampRate).FirstOrDefault();

                vs.CalSet.Add(newTci);
                Fill();
            }
        }

        /// <summary>
        /// Only summaryRadio has this handler, and it fires on both check and uncheck, so one
        /// switch runs it once. UnFill runs while the old rows are still shown, so their checkboxes
        /// are saved before ShowAvg changes.
        /// </summary>
        private void onViewToggle(object sender, EventArgs ea)
        {
            UnFill();
            vs.ShowAvg = summaryRadio.Checked;

            appendBtn.Visible = !vs.ShowAvg;
            deleteBtn.Visible = !vs.ShowAvg;
            // Fill clears the selection, so no row is left that could be deleted.
            deleteBtn.Enabled = false;
            Fill();
        }

        private void onCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have negative indices and no Tag.
            if (e.RowIndex < 0 | e.ColumnIndex < 0)
                return;

            var expInd = expIdFromTag(dataGridView1.Rows[e.RowIndex]);
            // The Go To cell is blanked when the item is custom, has no zone, or its document is
            // not valid. Short-circuiting skips the document check when either of the first two
            // holds.
            if (e.ColumnIndex == iViewBtn && (!(!vs.CalSet[expInd].IsCustom && vs.CalSet[expInd].Zone != null && vs.CalSet[expInd].Zone != null) || !vs.CalSet[expInd].Zone.File.Doc.Valid))       //for imported experiments, don't draw if file is hidden.
                paintHidden(e);
        }

        /// <summary>
        /// Paints the cell as empty background with the grid border. The width and height are each
        /// reduced by one so the right and bottom lines fall inside the cell. Handled stops the
        /// default button drawing.
        /// </summary>
        private void paintHidden(DataGridViewCellPaintingEventArgs e)
        {
            using (var brush = new SolidBrush(dataGridView1.BackgroundColor))
                e.Graphics.FillRectangle(brush, e.CellBounds);

            var rect = e.CellBounds;
            rect.Width -= 1;
            rect.Height -= 1;
            using (var pen = new Pen(dataGridView1.GridColor))
                e.Graphics.DrawRectangle(pen, rect);

            e.Handled = true;
        }

        private void onCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            updateCustom(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Only combo editors are handled, which here means the standard column.
        /// </summary>
        private void onEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var cb = e.Control as ComboBox;
            if (cb != null)
            {
                var h = cb.GetHashCode();
                if (h != cbHdleHash)        // actual new call (with new handle) always seems to be subsequent event.
                {
                    cb.SelectedIndexChanged += onMaterialComboChng;
                    cbHdleHash = h;
                }
            }
        }

        /// <summary>
        /// Combo index 0 makes the item a manual offset with a new numbered name. Index k &gt; 0
        /// picks the standard at position k-1 in theStandards. After the name changes, UpdateToRef
        /// reloads the item's values, the row is redrawn, and the reference cell becomes editable
        /// only for a manual offset.
        /// </summary>
        private void onMaterialComboChng(object sender, EventArgs e)
        {
            var cb = sender as DataGridViewComboBoxEditingControl;
            if (cb != null)
            {
                var newCalSel = cb.SelectedIndex;
                var ri = cb.EditingControlRowIndex;
                var r = dataGridView1.Rows[ri];
                var expInd = expIdFromTag(r);
                var itci = vs.CalSet[expInd];
                string stdNm = null;

                if (newCalSel == 0)        // 0 means no ref value for Manual Offset, no measurement required.  Item is no longer selected only for keeping track of offset.
                {
                    ++manOffCnt;
                    itci.IsManualOffset = true;
                    stdNm = string.Format("{0}-{1}", tempCalItem.manualOffsetName, manOffCnt);
                }

                else if (newCalSel > 0)    // -1 (no pick, while the control is reset) leaves the item as it is.
                {
                    var itemDetails = theStandards.ElementAt(newCalSel - 1).Value;
                    stdNm = itemDetails.NameID;
                }

                if (stdNm != null && stdNm != itci.Name)      // usually there is a change, but focus changes can also cascade to val-changed.
                {
                    itci.Name = stdNm;
                    itci.UpdateToRef();
                    fillRowValues(r, itci);
                    dataGridView1[iTmRef, ri].ReadOnly = !itci.IsManualOffset;     // no ref value possible: only checkbox can be changed.
                }
            }
        }

        /// <summary>
        /// Both branches need a data row. The Go To button opens the run's graph; a checkbox click
        /// is applied at once through peekCheck and refreshes the set.
        /// </summary>
        private void onCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == iViewBtn && e.RowIndex >= 0)
            {
                var r = dataGridView1.Rows[e.RowIndex];
                var expInd = expIdFromTag(r);
                var itci = vs.CalSet[expInd];

                showExperiment(itci);
            }
            else if (e.ColumnIndex == iAppOff && e.RowIndex >= 0)
            {
                peekCheck(e.RowIndex);
                vs.RefreshCalSet();
            }
        }

        /// <summary>
        /// Acts only when the item's run document is valid. The tab page is found two parents up
        /// and is null when the panel is hosted elsewhere. On the first visit a graph of the zone
        /// is added and the endset attached to it. On later visits the stored view is activated if
        /// it is still in the document.
        /// </summary>
        private void showExperiment(itempCalTGA tci)
        {
            var tabPage = Parent.Parent as TempCalSetTabTGA;        // if we're being shown from the calibration manager.
            var doc = tci.Zone != null ? tci.Zone.File.Doc : null;

            if (doc != null && doc.Valid)
            {
                var xVar = tempCalTGA.GraphXVar;
                var yVar = tempCalTGA.GraphYVar;
                var viewSettings = tci.ViewSettings;

                if (tabPage != null && viewSettings == null)
                {
                    var zoneList = new List<Guid> { tci.Zone.Id };
                    var defs = new GraphAxisDefaultsCollection();
                    defs.AddVariable(0, xVar);
                    defs.AddVariable(2, yVar);

                    if (MainApp.App is IDocViewApp)
                    {
                        var app = (MainApp.App as IDocViewApp);
                        app.AddGraphView(tabPage.Doc, zoneList, defs);
                    }

                    // The view just added is taken to be the last entry in PhysicalViews. Its
                    // settings are stored on the item so later clicks reuse it.
                    if (tabPage.Doc.PhysicalViews.Last() is IAnalyseableView)
                    {
                        var view = tabPage.Doc.PhysicalViews.Last() as IAnalyseableView;
                        view.Title = "ViewTitle";
                        tci.ViewSettings = view.Settings;
                        addEndsetModel(view, tci);
                    }

                }
                else if (viewSettings != null)
                {
                    if (tabPage != null && tabPage.Doc.Views.Contains(viewSettings))
                        tabPage.Doc.ActiveView = viewSettings;
                    else
                    {
                        // With the settings cleared, the recursive call either builds a new view
                        // or, without a tab page, does nothing, so it recurses at most once.
                        tci.ViewSettings = null;      //clear viewSettings and try again
                        showExperiment(tci);
                    }
                }

            }
        }

        /// <summary>
        /// Returns true whenever the analysis was created, even if the view returned no model. With
        /// a model, its Id is stored on the item and its state changes are routed to onEndsetChng.
        /// </summary>
        bool addEndsetModel(IAnalyseableView view, itempCalTGA tci)
        {

            var analysis = CreateEndset(tci);
            if (analysis != null)
            {
                var newModel = view.CreateAndInitializeAnalysis(analysis);
                view.UseUIThreadForNextAnalysis = true;

                view.AcceptAnalysis();
                if (newModel != null)
                {
                    tci.AnalysisID = newModel.Id;
                    newModel.StateChanged += onEndsetChng; 
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The endset analysis of an item's transition: its tangents, and its limits around the
        /// reference. Go To places it on the run's graph; the set's transform measures with it.
        /// </summary>
        internal static Analysis CreateEndset(itempCalTGA tci)
        {
            var analysis = AnalysisManager.Instance.Create(AnalysisModels.Endset2);
            if (analysis != null)
            {
                var step = analysis.Step as Endset2Step;

                if (step != null)
                {
                    // Limit parameters 0, 2 and 3 come from the item's points. Parameter 1 keeps
                    // the analysis default.
                    step.TransitionTangentType = TangentType.DualBisect;
                    step.EndsetTangentType = TangentType.Derivative;
                    step.LimitParameters[0].Value = tci.LeftPt[0];
                    step.LimitParameters[2].Value = tci.RightPt[0];
                    step.LimitParameters[3].Value = tci.RightPt[1];
                }
            }
            return analysis;
        }

        /// <summary>
        /// When an endset on a graph changes and the matching item accepts the new result, the set
        /// is refreshed and the whole grid redrawn.
        /// </summary>
        void onEndsetChng(object sender, AnalysisModelStateChangedEventArgs e)
        {
            itempCalTGA tciMatch;
            if (findEndsetUpdate(e.Model, out tciMatch))
            {
                if (tciMatch.FetchAnalysis(e.Model))
                {
                    vs.RefreshCalSet();
                    Fill();
                }
            }
        }

        /// <summary>
        /// Only endset models can match, and the first CalSet item whose AnalysisID equals the
        /// model Id wins.
        /// </summary>
        bool findEndsetUpdate(AnalysisModel model, out itempCalTGA tciMatch)
        {
            tciMatch = null;
            var id = model.Id;
            if (!(model is Endset2Model))
                return false;

            foreach(var itci in vs.CalSet)
            {
                if (id == itci.AnalysisID)
                {
                    tciMatch = itci;
                    break;
                }
            }

            return tciMatch != null;

        }

        private void onRowStateChng(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (!fillFlag)
                setDeleteBtn();
        }

        /// <summary>
        /// Enabled only in detail mode when at least one selected row is a custom item. Predefined
        /// rows cannot be deleted.
        /// </summary>
        private void setDeleteBtn()
        {
            var nRows = dataGridView1.RowCount;
            var anySelected = false;

            if (!vs.ShowAvg)
            {
                for (var rowInd = 0; rowInd < nRows; rowInd++)
                {
                    var r = dataGridView1.Rows[rowInd];
                    if (r.Selected)
                    {
                        var expInd = expIdFromTag(r);
                        var itci = vs.CalSet[expInd];
                        if (itci.IsCustom)
                        {
                            anySelected = true;
                            break;
                        }
                    }
                }
            }
            deleteBtn.Enabled = anySelected;
        }

        /// <summary>
        /// Items are only flagged here. UnFill then saves the checkboxes and refreshes the set
        /// before Fill redraws from vs.CalSet.
        /// </summary>
        private void onDeleteRecord(object sender, EventArgs e)
        {
            var nRows = dataGridView1.RowCount;

            if (!vs.ShowAvg)
            {
                for (var rowInd = 0; rowInd < nRows; rowInd++)
                {
                    var r = dataGridView1.Rows[rowInd];
                    if (r.Selected)
                    {
                        var expInd = expIdFromTag(r);
                        var itci = vs.CalSet[expInd];
                        if (itci.IsCustom)
                            itci.MarkForDelete = true;
                    }
                }
            }
            UnFill();
            Fill();
        }

        #endregion

        /// <summary>
        /// ToString returns a formatted string of TempCalSetPanelTGA members.
        /// </summary>
        /// <returns>string</returns>
        /// <remarks>Each column header is separated from its value by " : ".  
        /// Individual fields are newline-terminated.
        /// </remarks>
        public override string ToString()
        {
            string strVal = "";
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                DataGridViewRow r = dataGridView1.Rows[i];

                // Each block starts with the resource's row header, filled with a 1-based row
                // number.
                strVal += String.Format(Resources.TableRowDescriptorForPrint + "\n", i + 1);

                // ColumnCount - 1 skips the Go To column. Hidden columns are still written.
                for (int j = 0; j < dataGridView1.ColumnCount - 1; j++)      //print all except last 'view' column.
                {
                    strVal = strVal + dataGridView1.Columns[j].HeaderText + " : ";
                    object o = r.Cells[j].FormattedValue;
                    if (o != null)
                    {
                        strVal = strVal + (o != null ? o.ToString() : null) + "\n";
                    }
                }
                strVal += "\n";
            }
            return strVal;
        }
        #endregion
    }
}
