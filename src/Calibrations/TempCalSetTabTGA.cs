/*
 * Shows a TGA temperature calibration set in a printable tab and commits it to the instrument's
 * calibration history. The constructor reads the main scalar bucket of the results document and
 * fills the read-only fields. It then rebuilds the average set through the view settings and runs
 * checkCommit, whose refusal is kept in commitRefused. The settings' OnResultsChanged event keeps
 * both commit buttons in step with each rebuild. A commit, from a button or from DoAutoCal when
 * the view is activated, builds a Curie-point calibration from AvgSet, pushes it for the TGA
 * serial number, and on success saves a calibration file and disables both buttons.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;

using CalroVex.Utils;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalGeneral.Analysis;
using CalroVex.ThermalGeneral;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalInstruments;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommon.Calibration;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// Subclass to implement specific content on a print-friendly tab.
    /// </summary>
    public class TempCalSetTabTGA : PrintableDocTabFromStringBase,ISpecialDispose
    {
        /// <summary>
        /// Assigned only when the application has an instrument whose type is TGA; while it is
        /// null, checkCommit refuses the set, so the buttons never enable.
        /// </summary>
        private readonly TGAInstrument tga;
        /// <summary>
        /// Stays null when the document is not a results document or has no results file.
        /// </summary>
        private readonly ScalarBucket sb;
        /// <summary>
        /// Null when the settings are of another type; the constructor then skips wiring, fill and
        /// sizing, so the fields stay empty.
        /// </summary>
        private readonly TempCalSetViewSettingsTGA vs;
        /// <summary>
        /// The heating-rate scalar is multiplied by this before display, e.g. a stored 0.25 shows
        /// as 15.00.
        /// </summary>
        private const double secPerMin = 60.0;
        /// <summary>Set when checkCommit refused the set as it opened: it is never committed.</summary>
        private bool commitRefused;
        private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;
        private GroupBox groupBox1;
        private Label label17;
        private TextBox cellSerialNumBox;
        private TextBox descriptionBox;
        private Label label14;
        private Label label13;
        private TextBox calNameBox;
        private Button commitBtn;
        private TextBox gasNameBox;
        private Label label6;
        private TextBox panNameBox;
        private Label label5;
        private Label label1;
        private Label label2;
        private TextBox heatRateBox;
        private TempCalSetPanelTGA tempSetPanel;
        private Button commitApplyBtn;
        private Panel basePanel;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// The order matters here: sb must be read before fill uses it, controls exist only after
        /// InitializeComponent, and the handler is attached before fill so the rebuild inside fill
        /// reaches it.
        /// </summary>
        public TempCalSetTabTGA(IAppDoc doc, IAppViewSettings settings)
          : base(doc, settings)
        {
            IResultsDoc rDoc = doc as IResultsDoc;
            if (rDoc != null)
            {
                ResultsFile rf = rDoc.Results;
                if (rf != null)
                    sb = rf.ScalarPool.MainBucket;
            }

            // Set tab title
            Title = Resources.CalibrationResultsTabName;

            InitializeComponent();

            tempSetPanel.ParentDocTab = this;

            vs = settings as TempCalSetViewSettingsTGA;
            if (vs != null)
            {
                vs.OnResultsChanged += new ThermalViewSettingsBase.ResultsChanged(vs_OnResultsChanged);
                vs.ConnectView(this);
                if (MainApp.App is IHasInstrument)
                {
                    // tga is set only for the TGA instrument type; otherwise it stays null and
                    // checkCommit reports an instrument mismatch.
                    if ((MainApp.App as IHasInstrument).Instrument.InstrumentType == InstrumentType.TGA)
                        tga = (MainApp.App as IHasInstrument).Instrument as TGAInstrument;
                }
                tempSetPanel.ViewSettings = vs;
                // Tags the panel's settings with the document id; this runs before fill, so the id
                // is already set when fill runs.
                tempSetPanel.ViewSettings.CalibrationId = doc.Id;
                fill(doc);

                // must do this after fill has filled the calsets
                Size sz = basePanel.Size;
                // The minimum scroll area is the panel size plus its offset, e.g. an 800x600 panel
                // at (10,40) gives 810x640.
                sz.Width += basePanel.Location.X;
                sz.Height += basePanel.Location.Y;
                AutoScrollMinSize = sz;

                // FromFile is set when the settings are read back from a stored stream; such a set
                // opens with both buttons off, and the results handler keeps them off.
                if (vs.FromFile)
                {
                    commitApplyBtn.Enabled = false;
                    commitBtn.Enabled = false;
                }
            }

        }

        private IContainer components;

        /// <summary>
        /// Raised after every rebuild of the average set; both commit buttons follow whether the
        /// set has any points, and stay disabled for a set the check refused or read from a file.
        /// </summary>
        void vs_OnResultsChanged(bool validCalibration)
        {
            // The panel's warning follows the raw validity, before the refused and from-file masks
            // are applied.
            tempSetPanel.HideCalWarning(validCalibration);
            validCalibration &= !commitRefused && !vs.FromFile;
            commitApplyBtn.Enabled = validCalibration;
            commitBtn.Enabled = validCalibration;
        }

        /// <summary>
        /// Fills the header boxes from scalars, rebuilds the average set, and then runs the commit
        /// check.
        /// </summary>
        private void fill(IAppDoc doc)
        {
            if (doc is IResultsDoc)
            {
                ResultsFile rf = (doc as IResultsDoc).Results;

                // The results file name seeds the editable name box, whose text later names the
                // committed calibration and the saved file.
                calNameBox.Text = rf.Name;
                // The description box text is passed to DbCalFactory at commit; after a refused
                // check it holds the failure message instead.
                descriptionBox.Text = buildDescription(sb);

                // Get pan type
                ScalarFormHelperNG.FromScalarStrNameSpace(sb, ThermalScalarIds.PanTypeId, panNameBox);

                // Get gas type 
                ScalarFormHelperNG.FromScalarStrNameSpace(sb, ThermalScalarIds.GasTypeId, gasNameBox);
                // Get instrument serial number 
                ScalarFormHelperNG.FromScalarStrNameSpace(sb, ScalarIds.InstrumentSerialNumber, cellSerialNumBox);

                // A missing heating-rate scalar shows as 0.00, since the value is formatted fixed
                // with two decimals.
                double heatRate = secPerMin * (sb.Contains(ScalarIds.HeatingRate) ? sb[ScalarIds.HeatingRate].GetNumericValue() : 0.0);
                heatRateBox.Text = DoubleFormatter.Format(heatRate, DoubleFormatter.DoubleFormat.Fixed, 8, 2, false);

                // Runs before the check, so the average rebuild raising OnResultsChanged cannot
                // re-enable buttons the check disables.
                vs.RefreshCalSet();

                string failMsg;
                // A refusal is shown in bold in the description box and recorded in commitRefused,
                // which the results handler and DoAutoCal both consult.
                if (!checkCommit(rf, out failMsg))
                {
                    descriptionBox.Font = new System.Drawing.Font(descriptionBox.Font, System.Drawing.FontStyle.Bold);
                    descriptionBox.Text = failMsg;
                    commitRefused = true;
                    commitApplyBtn.Enabled = false;
                    commitBtn.Enabled = false;
                }
            }
        }

        private void checkMatrix(ResultsFile rf)
        {
            foreach (itempCalTGA ic in vs.CalSet)
            {
                tempCalTGA tci = ic as tempCalTGA;
                if (tci != null)
                {
                    tci.WrapCuriePtMatrix(rf);
                }
            }
        }

        /// <summary>
        /// Determines whether it's acceptable to commit this calibation.
        /// </summary>
        private bool checkCommit(ResultsFile rf, out string failMsg)
        {
            // An empty message means the set passes; each failing branch sets a resource message,
            // and if vs is null the method returns true.
            failMsg = "";
            if (vs != null)
            {
                if (vs.CalSet == null || vs.AvgSet == null)
                    failMsg = Resources.TempCalSet_MissingRecords;
                else if (tga == null)
                    failMsg = Resources.TempCalSet_InstrumentMismatch;
                else
                {
                    // make sure the ramprate is the same on all records
                    double ramprate = vs.CalSet[0].RampRate;
                    // Every ramp rate is compared exactly with the first record's, e.g. 10.0 and
                    // 10.0 pass but 10.0 and 10.01 give the heat-rate mismatch message.
                    for (int i = 1; i < vs.CalSet.Count; i++)
                    {
                        if (!vs.CalSet[i].RampRate.Equals(ramprate))
                        {
                            failMsg = Resources.TempCalSet_HeatRateMismatch;
                            break;
                        }
                    }
                }
            }
            return failMsg.Length == 0;
        }

        /// <summary>
        /// Special disposal, called from the Main form.
        /// </summary>
        public void SpecialDispose(bool disposing)
        {
            // A new delegate for the same method removes the one added in the constructor, so
            // later rebuilds no longer reach this tab.
            if (vs != null)
            {
                vs.OnResultsChanged -= new ThermalViewSettingsBase.ResultsChanged(vs_OnResultsChanged);
                vs.DisconnectView();
            }
        }

        /// <summary>
        /// Creates view settings from the last transformed calibration set.
        /// </summary>
        public static IAppViewSettings CreateDefaultViewSettings()
        {
            // Builds the settings from the shared LastCalSet; RefreshCalSet runs here before any
            // view is connected.
            var vs = new TempCalSetViewSettingsTGA();
            // Takes the set left by the last transform and then clears that slot, so only one view
            // picks up a given set.
            vs.CalSet = TGATempCalSetTransform.LastCalSet;
            vs.RefreshCalSet();
            TGATempCalSetTransform.LastCalSet = null;
            return vs;
        }

        private string buildDescription(ScalarBucket sb)
        {
            return "";
        }

        private void commit(bool bMakeActive)
        {
            // Builds the calibration from AvgSet; a commit with zero points or a truncated set
            // pushes nothing and leaves the buttons as they were.
            tempSetPanel.UnFill();
            DbCalFactory dbCal = new DbCalFactory(Doc as IResultsDoc, calNameBox.Text, descriptionBox.Text);
            dbCal.DumpScalars();
            int numCalPoints;
            bool isTruncated;
            dbCuriePtCalData tempCal = dbCal.BuildCuriePtCalibration(vs.AvgSet, out numCalPoints, out isTruncated);
            dbCal.DumpTempCal(tempCal);

            bool reallyCommited = false;
            // Zero points gives no push and no message from this method.
            if (numCalPoints > 0)
            {
                if (checkMaxStandards(isTruncated, numCalPoints))
                    reallyCommited = PushCalibration(tempCal, bMakeActive);
            }

            // The file is saved and the buttons disabled only after a push confirmed by a parsed
            // Guid, so the same set cannot be committed twice from this tab.
            if (reallyCommited)     // final cleanup
            {
                DbCalFactory.SaveCalibrationFile(tga, calNameBox.Text, Doc as IResultsDoc, Resources.TempKCell_CalName);
                commitBtn.Enabled = false;
                commitApplyBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Warns with the point count when the builder reports truncation and returns false, so a
        /// truncated calibration is never pushed.
        /// </summary>
        private bool checkMaxStandards(bool isTruncated, int maxNum)
        {
            if (isTruncated)
            {
                String content = String.Format(Resources.TempKCell_MaxExceedPrompt, maxNum);
                TAMessageBox.Show(this, Resources.TempKCell_MaxExceedTitle, content,
                                     MessageBoxButtons.OK, MessageBoxIcon.Warning, null);
            }
            return !isTruncated;
        }

        private void onCommit(object sender, EventArgs e)
        {
            commit(false);
        }

        private void onCommitApply(object sender, EventArgs e)
        {
            commit(true);
        }

        /// <summary>
        /// Success means the history call returned text that parses as a Guid; any other text
        /// raises an error dialog, and an exception raises a fatal dialog and returns false.
        /// </summary>
        public bool PushCalibration(dbCuriePtCalData tempCal, bool makeActive)
        {
            string msg;
            bool bSucceeded = false;


            try
            {
                string result = CalibrationAccessor.SaveCalibrationResultsToHistory<dbCuriePtCalData>(tga.SerialNumber, tempCal, makeActive);

                // if not a valid result
                Guid resultGuid;
                bSucceeded = Guid.TryParse(result, out resultGuid);

                if (bSucceeded)
                {
                    msg = String.Format(Resources.Tempoffset_Commit, tempCal.name, tga.SerialNumber);
                    MainAppNotify.NotifyNoDialog(NotificationLevel.Information, 10903, msg, null);
                }
                else
                {
                    msg = String.Format(Resources.Tempoffset_CommitFailed, tga.SerialNumber);
                    MainAppNotify.NotifyDialog(NotificationLevel.Error, 10904, msg, null);
                }
            }
            catch (Exception ex)
            {
                msg = String.Format(Resources.Tempoffset_CommitException, tga.SerialNumber);
                MainAppNotify.NotifyDialog(NotificationLevel.Fatal, 10905, msg, ex);
            }
            return bSucceeded;
        }

        /// <summary>
        /// Traces both sets and builds and saves a calibration file without pushing it to history;
        /// the truncation flag is ignored here.
        /// </summary>
        [Localizable(false)]
        public void DumpSet()
        {
            tempSetPanel.UnFill();
            Trace.WriteLine("vs.CalSet ----------------------");
            foreach (itempCalTGA x in vs.CalSet)
            {
                tempCalItem tci = (tempCalItem)x;
                tci.Dump();
            }

            Trace.WriteLine("vs.AvgSet ----------------------");
            foreach (itempCalTGA x in vs.AvgSet)
            {
                tempCalItem tci = (tempCalItem)x;
                tci.Dump();
            }

            DbCalFactory dbCal = new DbCalFactory(Doc as IResultsDoc, calNameBox.Text, descriptionBox.Text);
            dbCal.DumpScalars();
            int numCalPoints;
            bool dummy;
            dbCuriePtCalData tempCal = dbCal.BuildCuriePtCalibration(vs.AvgSet, out numCalPoints, out dummy);
            dbCal.DumpTempCal(tempCal);
            DbCalFactory.SaveCalibrationFile(tga, calNameBox.Text, Doc as IResultsDoc, Resources.TempKCell_CalName);     // diagnostics
        }

        /// <summary>
        /// Special printing property.
        /// </summary>
        [Localizable(false)]
        protected override string PrintString
        {
            get
            {
                // Each placeholder in the template is replaced with the current box text, and the
                // table with the panel's string form.
                string content = Resources.TemperatureCalTemplate;
                content = content.Replace("<NAME>", calNameBox.Text);
                content = content.Replace("<DESC>", descriptionBox.Text);
                content = content.Replace("<SERIAL>", cellSerialNumBox.Text);
                content = content.Replace("<PTYPE>", panNameBox.Text);
                content = content.Replace("<HRATE>", heatRateBox.Text);
                content = content.Replace("<PGAS>", gasNameBox.Text);
                content = content.Replace("<TABLE>", tempSetPanel.ToString());

                return content;
            }
        }

        /// <summary>
        /// Runs a pending automatic calibration action when the view is activated.
        /// </summary>
        public override void OnViewActivated(bool viewTypeChanged)
        {
            base.OnViewActivated(viewTypeChanged);
            // The pending action is stored with the document, and it is reset to None after one
            // run so a later activation does not repeat it, even when DoAutoCal declined to
            // commit.
            if (AnalysisMode != AutoCalAction.None)
            {
                DoAutoCal(AnalysisMode);
                AnalysisMode = AutoCalAction.None;
            }
        }

        /// <summary>
        /// Reads and writes the pending action through the factory keyed by the document, not
        /// through a field on this tab.
        /// </summary>
        private AutoCalAction AnalysisMode
        {
            get
            {
                return AutoCalThermalFactory.GetAnalysisMode(Doc);
            }
            set
            {
                AutoCalThermalFactory.SetAnalysisMode(Doc, value);
            }
        }

        /// <summary>
        /// Special external hook used to run auto calibrations (validate/commit)
        /// </summary>
        /// <param name="autoMode">cal action</param>
        public void DoAutoCal(AutoCalAction autoMode)
        {
            // Settings that are not this type count as loaded from a file, so no automatic commit
            // happens; nor does one for a set the check refused.
            bool fromFile = true;
            // From-file settings or a refused set skip the commit entirely and leave the buttons
            // unchanged.
            if(Settings is TempCalSetViewSettingsTGA)
                fromFile = ((TempCalSetViewSettingsTGA)Settings).FromFile;
            if (autoMode != AutoCalAction.None && !fromFile && !commitRefused)
            {
                // Both buttons go off before committing; if the commit pushes nothing, they stay
                // off.
                commitApplyBtn.Enabled = false;
                commitBtn.Enabled = false;
                try
                {
                    // Apply makes the new calibration active; any other action commits it without
                    // activating it.
                    commit(autoMode == AutoCalAction.Apply);
                }
                catch
                {
                    // Any exception from the commit is reported without a dialog, and the options
                    // title stands in for the serial number when tga is null.
                    String instrumentSerial = tga != null ? tga.SerialNumber : Resources.TGAOptionsTitle;
                    String msg = String.Format(Resources.Tempoffset_CommitFailed, instrumentSerial);
                    MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 10904, msg, null);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // SpecialDispose runs whatever the disposing flag is, so the settings drop this tab
            // even when it is finalized.
            SpecialDispose(disposing);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempCalSetTabTGA));
            this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.commitApplyBtn = new System.Windows.Forms.Button();
            this.gasNameBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panNameBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.heatRateBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cellSerialNumBox = new System.Windows.Forms.TextBox();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.calNameBox = new System.Windows.Forms.TextBox();
            this.commitBtn = new System.Windows.Forms.Button();
            this.basePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tempSetPanel = new CalroVex.ThermalInstruments.NGTGA.Calibrations.TempCalSetPanelTGA();
            this.groupBox1.SuspendLayout();
            this.basePanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.environmental_large;
            this.triosHeaderControl1.Name = "triosHeaderControl1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // commitApplyBtn
            // 
            resources.ApplyResources(this.commitApplyBtn, "commitApplyBtn");
            this.commitApplyBtn.Name = "commitApplyBtn";
            this.commitApplyBtn.UseVisualStyleBackColor = true;
            this.commitApplyBtn.Click += new System.EventHandler(this.onCommitApply);
            // 
            // gasNameBox
            // 
            this.gasNameBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.gasNameBox, "gasNameBox");
            this.gasNameBox.Name = "gasNameBox";
            this.gasNameBox.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panNameBox
            // 
            this.panNameBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.panNameBox, "panNameBox");
            this.panNameBox.Name = "panNameBox";
            this.panNameBox.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // heatRateBox
            // 
            this.heatRateBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.heatRateBox, "heatRateBox");
            this.heatRateBox.Name = "heatRateBox";
            this.heatRateBox.ReadOnly = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // cellSerialNumBox
            // 
            this.cellSerialNumBox.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.SetColumnSpan(this.cellSerialNumBox, 4);
            resources.ApplyResources(this.cellSerialNumBox, "cellSerialNumBox");
            this.cellSerialNumBox.Name = "cellSerialNumBox";
            this.cellSerialNumBox.ReadOnly = true;
            // 
            // descriptionBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.descriptionBox, 4);
            resources.ApplyResources(this.descriptionBox, "descriptionBox");
            this.descriptionBox.Name = "descriptionBox";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // calNameBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.calNameBox, 4);
            resources.ApplyResources(this.calNameBox, "calNameBox");
            this.calNameBox.Name = "calNameBox";
            // 
            // commitBtn
            // 
            resources.ApplyResources(this.commitBtn, "commitBtn");
            this.commitBtn.Name = "commitBtn";
            this.commitBtn.UseVisualStyleBackColor = true;
            this.commitBtn.Click += new System.EventHandler(this.onCommit);
            // 
            // basePanel
            // 
            resources.ApplyResources(this.basePanel, "basePanel");
            this.basePanel.Controls.Add(this.tempSetPanel);
            this.basePanel.Controls.Add(this.groupBox1);
            this.basePanel.Name = "basePanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.commitApplyBtn, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.commitBtn, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.panNameBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.gasNameBox, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.heatRateBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cellSerialNumBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.descriptionBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label17, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.calNameBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tempSetPanel
            // 
            resources.ApplyResources(this.tempSetPanel, "tempSetPanel");
            this.tempSetPanel.Name = "tempSetPanel";
            this.tempSetPanel.ParentDocTab = null;
            this.tempSetPanel.ViewSettings = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.basePanel);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "TempCalSetTabTGA";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.basePanel.ResumeLayout(false);
            this.basePanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
