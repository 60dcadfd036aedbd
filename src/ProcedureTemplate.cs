using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.Variables;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Scheduling;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalInstruments.NGTGA.Calibrations;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using static CalroVex.XmlRpc.BaseInterface.Helpers;

namespace CalroVex.ThermalInstruments.NGTGA
{
    public sealed partial class ProcedureTemplate : Form
    {
        /// <summary>
        /// Instrument type tag passed to each SaveProcedureToXmlDoc call in this class.
        /// </summary>
        public const string InstType = "NGTGA";

        /// <summary>
        /// Created on first use by linkAddSegments_LinkClicked and reused until it is disposed.
        /// </summary>
        internal TAMethodSourceForm segmentSourceForm;
        /// <summary>
        /// Backing field of Procedure; ProcedureTemplate_FormClosing sets it to null, after which
        /// Test, SampleInfo, TestInfo and Segments all return null.
        /// </summary>
        private object _procedure;
        /// <summary>
        /// Path of the template last opened from file, or one derived in OnSaveLayout;
        /// OnSaveTemplate uses it as the starting folder and name of its save dialog.
        /// </summary>
        private string _templateFileName;
        /// <summary>
        /// Name of the grid whose row header was last clicked; the GridRowSelectedIndex setter
        /// looks that grid up by this name.
        /// </summary>
        private string _selectedDataGridName;
        /// <summary>
        /// True only between a mouse-down made while Editing and the next mouse-up;
        /// OnControlMouseMove moves or resizes controls only while it is set.
        /// </summary>
        private bool _mouseDown;
        /// <summary>
        /// Press point in the pressed control's own coordinates; moves are applied as the cursor's
        /// offset from this point.
        /// </summary>
        private Point _ptMouseDragAt;
        /// <summary>
        /// Last control the mouse entered; the delete and properties menu items act on it, and
        /// sizeGrip is re-parented onto it.
        /// </summary>
        private Control _curControl;
        /// <summary>
        /// Set from MainApp in ProcedureTemplate_Load when not already assigned; its
        /// Standards.MaterialNamesIDs maps material keys to the names shown in C_SampleInfo_Name.
        /// </summary>
        internal TGAInstrument tgaInstrument;
        /// <summary>
        /// Editing panel width captured in ProcedureTemplate_Load before pnlEdting is collapsed to
        /// 0, so OnEditTemplate can open it again.
        /// </summary>
        private int pnlEditingWidth;
        /// <summary>
        /// Setting it stores the value for both grids, then, when the grid named by
        /// _selectedDataGridName exists, copies that row's LowerLimit and UpperLimit into C_0_0 and
        /// C_3_1 and the row material's display name into C_SampleInfo_Name. Example: 1 with
        /// C_DataGrid selected shows row 1's limits and the name for
        /// tempCalLimits[1].ReferenceMaterial.
        /// </summary>
        public int GridRowSelectedIndex
        {
            // Reading returns only the C_DataGrid row; the C_DataGrid2 row is kept in
            // _grid2RowSelectedIndex.
            get => _grid1RowSelectedIndex;
            set
            {
                _grid1RowSelectedIndex = value;
                _grid2RowSelectedIndex = value;
                // IndexOfKey gives -1 when no child has that name, including before any header
                // click while _selectedDataGridName is still null, so nothing else is updated
                // then.
                var idx = pnlTest.Controls.IndexOfKey(_selectedDataGridName);
                if (idx < 0) return;

                var lastRowDataGrid = pnlTest.Controls[idx] as DataGridView;
                idx = pnlTest.Controls.IndexOfKey("C_0_0");
                Control lowerLimitControl = pnlTest.Controls[idx];
                if (lastRowDataGrid != null)
                {
                    // Both stored indexes were just set to the same value, so either one picks the
                    // same row here.
                    var index = lastRowDataGrid.Name == "C_DataGrid" ? _grid1RowSelectedIndex : _grid2RowSelectedIndex;
                    // Convert.ToString turns an empty (null) cell into an empty string rather than
                    // failing.
                    lowerLimitControl.Text = Convert.ToString(lastRowDataGrid.Rows[index].Cells["LowerLimit"].Value);
                    // Focus passes over each written control in turn and ends on the grid,
                    // matching the focus handling in SetLowerLimit and SetUpperLimit.
                    lowerLimitControl.Focus();
                    idx = pnlTest.Controls.IndexOfKey("C_3_1");
                    Control upperLimitControl = pnlTest.Controls[idx];
                    upperLimitControl.Text = Convert.ToString(lastRowDataGrid.Rows[index].Cells["UpperLimit"].Value);
                    upperLimitControl.Focus();
                    // The row's ReferenceMaterial key is looked up in MaterialNamesIDs; a key
                    // missing from that map raises KeyNotFoundException here.
                    C_SampleInfo_Name.Text = _selectedDataGridName == "C_DataGrid" ? tgaInstrument.Standards
                        .MaterialNamesIDs[tempCalLimits[_grid1RowSelectedIndex].ReferenceMaterial] : tgaInstrument
                        .Standards.MaterialNamesIDs[tempCalLimits2[_grid2RowSelectedIndex].ReferenceMaterial];
                    C_SampleInfo_Name.Focus();
                    lastRowDataGrid.Focus();
                }
            }
        }

        /// <summary>
        /// Folder shown in the expander text, ending in a backslash; ProcedureTemplate_Load fills
        /// it through ResolveFileName when it is empty.
        /// </summary>
        public string ResolvedFileName { get; set; }
        /// <summary>
        /// the object belong to procedure that comes with 2 parts: TestInfo and Method.  
        /// </summary>
        public object Procedure
        {
            get { return _procedure; }
            private set
            {
                // Null and an object equal to the stored one are ignored, so assigning the same
                // procedure again does not rebuild the display.
                if (value == null || value.Equals(_procedure)) return;
                // Stores a new instance of the incoming object's own type, built by its
                // constructor that takes true and the given procedure, so later edits on this form
                // go to that new instance.
                _procedure = Activator.CreateInstance(value.GetType(),true,value);
                // only fill design if this form is visible
                if (Visible) UpdateProcedureDisplay();
            }
        }
        /// <summary>
        /// Procedure's "Test" field, or null without a procedure; holds the method layout and the
        /// segments.
        /// </summary>
        public object Test
        {
            get
            {
                if (Procedure == null) return null;
                // Read by name through reflection, so the procedure's type needs a field called
                // "Test".
                return iiAccessor.GetObjectField("Test", Procedure);
            }
        }
        /// <summary>
        /// Method layout XML kept as a TAStringSet in Test's "Layout" field; the setter stores a
        /// new TAStringSet wrapping the given string.
        /// </summary>
        public string XmlMethodTemplateLayout
        {
            get
            {
                // A Layout field that is missing or of another type yields a null string rather
                // than an exception.
                var layout = iiAccessor.GetObjectField("Layout", Test) as TAStringSet;
                return layout == null ? null : layout.value;
            }
            set
            {
                iiAccessor.SetObjectField("Layout", Test, new object[] { new TAStringSet(value) });
            }
        }
        /// <summary>
        /// Same as XmlMethodTemplateLayout, but for the "Layout" field of SampleInfo.
        /// </summary>
        public string XmlSampleTemplateLayout
        {
            get
            {
                var layout = iiAccessor.GetObjectField("Layout", SampleInfo) as TAStringSet;
                return layout == null ? null : layout.value;
            }
            set
            {
                iiAccessor.SetObjectField("Layout", SampleInfo, new object[] { new TAStringSet(value) });
            }
        }
        /// <summary>
        /// Each read deserializes the method layout XML into a new ControlObj list, so changes to
        /// the returned items reach the stored layout only when a list is assigned back, as
        /// SetControlObject does. Assigning serializes the list and stores the text through
        /// XmlMethodTemplateLayout.
        /// </summary>
        public List<ControlObj> MethodControlObjs
        {
            get
            {
                MemoryStream stream;
                try
                {
                    // The layout string is turned into UTF-8 bytes for the XML reader.
                    stream = new MemoryStream(new UTF8Encoding().GetBytes(XmlMethodTemplateLayout));
                }
                catch (Exception ex) when (ex is NullReferenceException || ex is ArgumentNullException)
                {
                    // A missing layout (a NullReferenceException while it is read, or a null
                    // layout string given to GetBytes) yields null instead of a list.
                    return null;
                }
                // The serializer expects a root element that holds a list of ControlObj.
                var ser = new System.Xml.Serialization.XmlSerializer(typeof(List<ControlObj>));
                var reader = new System.Xml.XmlTextReader(stream);
                var res = ser.Deserialize(reader) as List<ControlObj>;
                reader.Close();
                stream.Close();
                return res;
            }
            set
            {
                // Serialization goes into a memory buffer; the bytes are then decoded back into
                // the string the Layout field stores.
                var ser = new System.Xml.Serialization.XmlSerializer(typeof(List<ControlObj>));
                MemoryStream writer = new MemoryStream();
                var xwriter = new System.Xml.XmlTextWriter(writer, Encoding.UTF8);
                ser.Serialize(xwriter, value);
                xwriter.Close();
                // Assigning XmlMethodTemplateLayout replaces Test's Layout with a new TAStringSet.
                XmlMethodTemplateLayout = new UTF8Encoding().GetString(writer.ToArray());
                writer.Close();

            }
        }
        /// <summary>
        /// Works like MethodControlObjs on the sample layout, but has no handler for a missing
        /// layout, so that case surfaces as an exception to the caller instead of null.
        /// </summary>
        public List<ControlObj> SampleControlObjs
        {
            get
            {
                var ser = new System.Xml.Serialization.XmlSerializer(typeof(List<ControlObj>));
                var stream = new MemoryStream(new UTF8Encoding().GetBytes(XmlSampleTemplateLayout));
                var reader = new System.Xml.XmlTextReader(stream);
                var res = ser.Deserialize(reader) as List<ControlObj>;
                reader.Close();
                stream.Close();
                return res;
            }
            set
            {
                var ser = new System.Xml.Serialization.XmlSerializer(typeof(List<ControlObj>));
                MemoryStream writer = new MemoryStream();
                var xwriter = new System.Xml.XmlTextWriter(writer, Encoding.UTF8);
                ser.Serialize(xwriter, value);
                xwriter.Close();
                // The result is written through XmlSampleTemplateLayout into SampleInfo's Layout
                // field.
                XmlSampleTemplateLayout = new UTF8Encoding().GetString(writer.ToArray());
                writer.Close();

            }
        }
        /// <summary>
        /// This is the Segment of the procedure's instrument section. 
        /// </summary>
        public object Segments
        {
            // The "Segments" field of Test, or null when there is no Test.
            get
            {
                if (Test == null) return null;
                return iiAccessor.GetObjectField("Segments", Test);
            }
        }
        /// <summary>
        /// The "SampleInfo" field of Procedure; UpdateSampleInfo binds it to pnlSampleInfo, and
        /// CreatCalibrationProcedure writes FilePath and layout into it.
        /// </summary>
        public object SampleInfo
        {
            get
            {
                if (Procedure == null) return null;
                return iiAccessor.GetObjectField("SampleInfo", Procedure);
            }
        }
        /// <summary>
        /// The "TestInfo" field of Procedure; it carries the _InstrumentMode, _TestType,
        /// InstrumentMode and SignalList members read elsewhere in this class.
        /// </summary>
        public object TestInfo
        {
            get
            {
                if (Procedure == null) return null;
                return iiAccessor.GetObjectField("TestInfo", Procedure);
            }
        }
        /// <summary>
        /// This will give the type of the Calibration [TGA].
        /// </summary>
        public string TemplateType
        {
            // Empty without TestInfo; otherwise the "_InstrumentMode" property, which becomes null
            // when that value is not a string.
            get
            {
                if (TestInfo == null) return "";
                return iiAccessor.GetObjectProperty("_InstrumentMode", TestInfo) as string;
            }
        }
        /// <summary>
        /// This will give the name of the calibration.
        /// </summary>
        public string TemplateName
        {
            // Reads "_TestType", which openTemplateFileToolStripMenuItem_Click sets to the file
            // name, and which OnSaveLayout uses to build a template path.
            get
            {
                if (TestInfo == null) return "";
                return iiAccessor.GetObjectProperty("_TestType", TestInfo) as string;
            }
        }
        /// <summary>
        /// Gives a new empty list without TestInfo, so callers such as btnSelectSavedSignals_Click
        /// still get a list.
        /// </summary>
        public TAListSet<string> SignalList
        {
            get
            {
                if (TestInfo == null) return new TAListSet<string>();
                return iiAccessor.GetObjectField("SignalList", TestInfo) as TAListSet<string>;
            }
        }
        /// <summary>
        /// True from OnEditTemplate until OnSaveTemplate; OnControlMouseDown and
        /// OnControlMouseEnter read it, so dragging and the size grip work only in edit mode.
        /// </summary>
        public bool Editing { get; set; }
        public ErrorProvider ErrorProvider => errorProvider1;
        /// <summary>
        /// Rows of C_DataGrid; InitialDataGridView replaces this list and binds it, and grid row n
        /// always stands for entry n.
        /// </summary>
        public BindingList<CalLimit> tempCalLimits = new BindingList<CalLimit>();
        /// <summary>
        /// Rows of C_DataGrid2, kept the same way as tempCalLimits.
        /// </summary>
        public BindingList<CalLimit> tempCalLimits2 = new BindingList<CalLimit>();
        /// <summary>
        /// Row of C_DataGrid that combo selections and limit mirroring act on; -1 until a row is
        /// chosen, and UpdateMethodSegments sets it to 0.
        /// </summary>
        private int _grid1RowSelectedIndex = -1;
        private int _grid2RowSelectedIndex = -1;
        /// <summary>
        /// Folder that CreatCalibrationProcedure writes into SampleInfo's "FilePath";
        /// ResolveFileName and buttonPathDialog_Click set it.
        /// </summary>
        public String filePath = null;
        public string lastUsedTemplateRoot = "";
        /// <summary>
        /// Row and grid last seen by DataGridOnCellMouseEnter, so the overlay combo is moved only
        /// when the mouse reaches a different row or grid.
        /// </summary>
        private int _lastRowIndex = -1;
        private string _lastRowGridName;
        /// <summary>
        /// Builds the designer controls, prepares a C_DataGrid already in pnlTest, embeds the form
        /// in the container when one is given, then sets Procedure and copies operator, project and
        /// comments into their text boxes.
        /// </summary>
        public ProcedureTemplate(object procedureIn, string calType, iiAccessor accessor, Control container)
        {
            InitializeComponent();

            // clear context menu every time form is created
            contextMenu4Controls.Items.Clear();

            // The grid is prepared here only if a control with that name is already a child of
            // pnlTest.
            var idx = pnlTest.Controls.IndexOfKey("C_DataGrid");
            if (idx >= 0)
            {
                // set up initial datagridview
                var dataGrid = pnlTest.Controls[idx] as DataGridView;
                InitialDataGridView(dataGrid);
            }
            // host this in its container
            if (container != null)
            {
                // A form must stop being top-level before it can be added to another control's
                // Controls.
                SetTopLevel(false);
                container.Controls.Add(this);
                FormBorderStyle = FormBorderStyle.None;
                // Dock is cleared first so Height is still the form's own size when the container
                // takes it; Fill then makes the form follow the container.
                Dock = DockStyle.None;
                container.Height = Height;
                Dock = DockStyle.Fill;
                lblTitle.Visible = true;
                // The title is built from a format resource with Resources.CuriePoint.
                lblTitle.Text = string.Format(Resources.CreateCalibrationTitleFormat, Resources.CuriePoint);
            }
            else FormBorderStyle = FormBorderStyle.Sizable;

            //check if the procedure is not null.
            if (procedureIn != null)
            {
                //Set the procedure property.
                Procedure = procedureIn;

                //set the string as Procedure object is a TAStringSet. The value has to be accessed as a member of TAStringSet.
                if (iiAccessor.GetObjectField("Operator", SampleInfo) as TAStringSet != null) SampleInfo_Operator.Text = (iiAccessor.GetObjectField("Operator", SampleInfo) as TAStringSet).value;
                // As for Operator, a field that is not a TAStringSet leaves the text box as it is.
                if (iiAccessor.GetObjectField("Project", SampleInfo) as TAStringSet != null) SampleInfo_Project.Text = (iiAccessor.GetObjectField("Project", SampleInfo) as TAStringSet).value;
                if (iiAccessor.GetObjectField("Comments", SampleInfo) as TAStringSet != null) SampleInfo_Comments.Text = (iiAccessor.GetObjectField("Comments", SampleInfo) as TAStringSet).value;
            }

            //use a regular title font if the current culture is Asian
            RemoveBold();
        }

        #region events
        /// <summary>
        /// Clears the segment list and every C_ and L_ control before setting Procedure, so the new
        /// layout loads into an empty panel. A failure is reported through MainAppNotify without a
        /// dialog and leaves the panel cleared.
        /// </summary>
        private void openTemplateFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // filter open dialog with specific template file filter.
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = Resources.OpenTemplateFileFilter,
                DefaultExt = "tmp",
                FileName = "*.tmp",
                Title = Resources.PleaseSelectFile
            };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    methodEditListView.Items.Clear();
                    clearEditSpaceToolStripMenuItem_Click(null, EventArgs.Empty);
                    // this will make call to set Procedure property, so autofill for design is done.
                    Procedure = iiAccessor.OpenTemplateFile(dlg.FileName);
                    // The file name without folder and extension becomes the template name, e.g.
                    // "Cal1.tmp" gives "Cal1", and is written into TestInfo's _TestType so
                    // TemplateName returns it.
                    txTemplateName.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
                    iiAccessor.SetObjectProperty("_TestType", TestInfo, new object[] { txTemplateName.Text });
                    // Stored only after a successful load, so a failed open keeps the previous
                    // path.
                    _templateFileName = dlg.FileName;
                }
                catch (Exception exc)
                {
                    MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 4003, Resources.FailedToLoadTemplate, exc, false);
                }
            }
        }//end openTemplateFileToolStripMenuItem_Click

        /// <summary>
        /// Opens the editing panel at its remembered width and turns on Editing; does nothing when
        /// hosted under a control named "ExperimentCalibrationTab".
        /// </summary>
        private void OnEditTemplate(object sender, EventArgs e)
        {
            if (Parent != null && Parent.Parent != null && Parent.Parent.Name == "ExperimentCalibrationTab") return;

            btnEndEdit.Visible = true;
            // Form width is editing width + template width + window frame (Width -
            // ClientSize.Width); with 300, 500 and a 16 px frame that gives 816.
            Width = pnlEditingWidth + pnlTemplate.Width + (Width - ClientSize.Width);
            pnlEdting.Width =  pnlEditingWidth;
            Editing = true;
        }//end OnEditTemplate

        /// <summary>
        /// Reopens the template from disk, writes only the control layouts of pnlTest and
        /// pnlSampleInfo into it and saves it back, so the file's other content stays as read from
        /// disk.
        /// </summary>
        private void OnSaveLayout(object sender, EventArgs e)
        {
            // special treatment when user clicks "Save Layout" while user which doesn't have authority to save the template
            if (string.IsNullOrEmpty(_templateFileName) &&
                !string.IsNullOrEmpty(TemplateName))
            {
                // Empty mode means no path can be built and the File.Exists check below ends the
                // save.
                var mode = string.Empty;
                // The first selected entry of the InstrumentMode list picks the template folder.
                var instMode = iiAccessor.GetObjectField("InstrumentMode", TestInfo) as TAListSet<string>;
                if (instMode != null && instMode.selections.Length != 0)
                    mode = instMode.items[instMode.selections[0]];
                // Example: mode "M" and TemplateName "Cal1" give the en-US template folder for M
                // followed by "\Cal1.Tmp".
                _templateFileName = !string.IsNullOrEmpty(mode) ? iiAccessor.GetTemplateFilePathByModeId(mode, "en-US") + "\\" + TemplateName + ".Tmp" : string.Empty;
            }
            // File.Exists is false for an empty or null path, so nothing is written when no file
            // name could be resolved.
            if (!File.Exists(_templateFileName)) return;
            var procedure = iiAccessor.OpenTemplateFile(_templateFileName);
            if (procedure == null) return;
            var test = iiAccessor.GetObjectField("Test", procedure);
            // The out parameter is discarded; only the layout written into test matters here.
            if (test != null) TAMethodHelper.SaveControlLayout(pnlTest, test, toolTip1, out _);
            var sampleInfo = iiAccessor.GetObjectField("SampleInfo", procedure);
            if (sampleInfo != null) TAMethodHelper.SaveControlLayout(pnlSampleInfo, sampleInfo, toolTip1, out _);

            iiAccessor.SaveProcedureToXmlDoc(_templateFileName, procedure, InstType);
        }//end OnSaveLayout

        /// <summary>
        /// Leaves edit mode, stores the current pnlTest and pnlSampleInfo layouts into this form's
        /// own Test and SampleInfo, then asks where to save.
        /// </summary>
        private void OnSaveTemplate(object sender, EventArgs e)
        {
            // clear edit mode but not enforcing user to do so
            btnEndEdit.Visible = false;
            // Same width formula as OnEditTemplate without the editing panel, so the panel is
            // collapsed.
            Width = pnlTemplate.Width + (Width - ClientSize.Width);
            pnlEdting.Width = 0;

            // save new layout, not necessarily in same file as layout was loaded
            string edit;
            TAMethodHelper.SaveControlLayout(pnlTest, Test, toolTip1, out edit);
            TAMethodHelper.SaveControlLayout(pnlSampleInfo, SampleInfo, toolTip1, out edit);

            // The dialog starts in the folder and file name of _templateFileName; CheckFileExists
            // is off so a new name can be typed.
            var dlg = new SaveFileDialog
            {
                Filter = Resources.OpenProcedureFileFilter,
                DefaultExt = "tmp",
                InitialDirectory = Path.GetDirectoryName(_templateFileName),
                FileName = Path.GetFileName(_templateFileName),
                Title = Resources.EngerProcedureFileName,
                CheckFileExists = false
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var fileName = dlg.FileName;
                // A ".tmp" ending in any case (the layout save writes ".Tmp") saves the template
                // itself. Any other name saves the procedure-info object built below.
                if (dlg.FileName.EndsWith(".tmp", StringComparison.OrdinalIgnoreCase))
                {   // save current template
                    iiAccessor.SaveProcedureToXmlDoc(fileName, _procedure,InstType);
                }
                else
                {   // save current method
                    // The instrument accessor is preferred; the design accessor is used when no
                    // instrument accessor is available.
                    var accessor = iiAccessor.GetInstAccessor(null) ??
                                  iiAccessor.GetDesignAccessor(null);
                    // The procedure-info object built from _procedure is what gets saved for a
                    // non-template file name.
                    var methodObj = iiAccessor.CreateProcedureInfoObject(_procedure, true, accessor);
                    iiAccessor.SaveProcedureToXmlDoc(fileName,
                        methodObj, InstType);
                }
            }

            // leave edit mode when done creating calibration method
            Editing = false;
        }//end OnSaveTemplate

        /// <summary>
        /// Shows the signal picker modally, filled with SignalList; the picker's result is not read
        /// back here.
        /// </summary>
        private void btnSelectSavedSignals_Click(object sender, EventArgs e)
        {
            var signalSelectForm = new SelectSignalForm(null, null);
            signalSelectForm.FillSignalList(SignalList);
            signalSelectForm.ShowDialog();
        }//end btnSelectSavedSignals_Click

        /// <summary>
        /// Order matters: the instrument is found, UpdateProcedureDisplay builds the layout,
        /// C_DoIsothermal is pinned to Y 20, the layout is redone around it, and only then are the
        /// form's width and height fitted.
        /// </summary>
        private void ProcedureTemplate_Load(object sender, EventArgs e)
        {
            // An instrument assigned before Load is kept; otherwise it comes from the application
            // when that exposes one.
            if (tgaInstrument == null)
                if (MainApp.App is IHasInstrument hasInst)
                {
                    tgaInstrument = hasInst.Instrument as TGAInstrument;
                }

            // Runs the full display build even if the Procedure setter already did, since the
            // setter builds only while the form is visible.
            UpdateProcedureDisplay();
            //These steps have to be done here, not so good, suboptimal inheritage. :(
            if (pnlTest.Controls.ContainsKey("C_DoIsothermal")) pnlTest.Controls["C_DoIsothermal"].Location = new Point(pnlTest.Controls["C_DoIsothermal"].Location.X, 20);
            // Re-run after C_DoIsothermal is moved, because the other controls are placed relative
            // to it.
            UpdateTempCalLayout();

            // Captured before the panel is collapsed below; OnEditTemplate restores this width.
            pnlEditingWidth = pnlEdting.Width;
            Width = pnlTemplate.Width + (Width - ClientSize.Width);
            pnlEdting.Width = 0;
            // Height is the sample panel plus the test panel plus the window frame plus 26 extra
            // pixels.
            Height = pnlSampleInfo.Height + pnlTest.Height + (Height - ClientSize.Height) + 26;


            // buttonPathDialog_Click finds the path box through this Tag.
            buttonPathDialog.Tag = textBoxDefaultPath;
            if (string.IsNullOrEmpty(ResolvedFileName))
                ResolveFileName();
            // Replaying the ramp handler with C_3_0 as sender copies its rate into every row of
            // both grids and re-clamps the remembered rows' limits.
            RampRateChanged(pnlTest.Controls["C_3_0"], EventArgs.Empty);
        }

        /// <summary>
        /// Sets the field directly, bypassing the setter's null check, so every procedure-derived
        /// getter returns null after closing.
        /// </summary>
        private void ProcedureTemplate_FormClosing(object sender, FormClosingEventArgs e)
        {
            _procedure = null;
        }

        private void TestInfo_TestType_TextChanged(object sender, EventArgs e)
        {

        }

        private void TestInfo_InstrumentMode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void TestInfo_TestType_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }
        #endregion

        #region Curie
        /// <summary>
        /// Adds a row with the default material key and ramp rate 10 to tempCalLimits; the bound
        /// grid gains the row, and the grid and form are resized to fit.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing when pnlTest has no C_DataGrid.
            if (pnlTest.Controls["C_DataGrid"] == null) return;
            tempCalLimits.Add(new CalLimit("Trios.TGA.Standard.Alumel", 10));
            SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);

        }//end addToolStripMenuItem_Click

        /// <summary>
        /// Removes the first selected row of C_DataGrid through its bound list and selects the row
        /// above. Example: removing row 2 selects row 1; removing row 0 selects nothing here.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(pnlTest.Controls["C_DataGrid"] is DataGridView dataGrid)) return;
            if (dataGrid.SelectedRows.Count == 0) return;
            // Selection is required; with no selected row the method returns above.
            int idx = dataGrid.SelectedRows[0].Index;
            // The grid is bound to tempCalLimits: removing the list entry also removes its row.
            ((System.Collections.IList)dataGrid.DataSource).RemoveAt(idx);
            if (idx > 0)
                dataGrid.Rows[idx - 1].Selected = true;
            SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
        }

        /// <summary>
        /// Routes an edit by the column's DataPropertyName; column index 0, which
        /// InitialDataGridView fills with ReferenceMaterial, goes to SetReferenceMaterial. Writes
        /// made by the clamping methods raise this event again, and that second pass sees an
        /// in-range value.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!(sender is DataGridView dataGrid)) return;

            if (dataGrid.Columns[e.ColumnIndex].DataPropertyName == "LowerLimit")
                SetLowerLimit(e.RowIndex, dataGrid);
            else if (dataGrid.Columns[e.ColumnIndex].DataPropertyName == "UpperLimit")
                SetUpperLimit(e.RowIndex, dataGrid);
            else if (dataGrid.Columns[e.ColumnIndex].DataPropertyName == "PanNumber")
               SetPanNumber(e.RowIndex, dataGrid);
            else if (e.ColumnIndex == 0) SetReferenceMaterial(e.RowIndex, dataGrid);
        }

        /// <summary>
        /// Selects the clicked row and records the grid name before GridRowSelectedIndex is set,
        /// because the setter finds the grid by that name.
        /// </summary>
        private void C_DataGrid_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (sender is DataGridView dataGrid)
            {
                dataGrid.Rows[e.RowIndex].Selected = true;
                _selectedDataGridName = dataGrid.Name;
            }

            GridRowSelectedIndex = e.RowIndex;
        }

        /// <summary>
        /// As on .NET, a row-header click moves the current cell to that row, so Remove takes the row
        /// picked by its header. Mono's grid neither moves it nor raises RowHeaderMouseClick.
        /// </summary>
        private void C_DataGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest takes grid client coordinates, which MouseEventArgs already gives;
            // CurrentCell set here is what RemoveExperimentButtonPress reads.
            var dataGrid = (DataGridView)sender;
            var hit = dataGrid.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.RowHeader)
                dataGrid.CurrentCell = dataGrid.Rows[hit.RowIndex].Cells[0];
        }

        /// <summary>
        /// Rejects a LowerLimit or UpperLimit entry that is not a number and a PanNumber entry that
        /// is not an integer, keeping the editor open; "12a" is refused, "12.5" passes for a limit
        /// but not for a pan. Parsing follows the current culture.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (sender is DataGridView dataGrid)
            {
                var cellView = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

                if (dataGrid.Columns[e.ColumnIndex].Name == "LowerLimit" || dataGrid.Columns[e.ColumnIndex].Name == "UpperLimit")
                {
                    // e.Cancel keeps the cell in edit mode until a parseable value is entered.
                    if (!double.TryParse(Convert.ToString(e.FormattedValue), out var goodValue))
                    {
                        e.Cancel = true;
                    }
                }
                else if(dataGrid.Columns[e.ColumnIndex].Name == "PanNumber")
                {
                    if (!int.TryParse(Convert.ToString(e.FormattedValue), out var goodValue))
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on C_3_0's Validated event and from ProcedureTemplate_Load. When the sender is a
        /// TextBox its text, parsed as a float in the current culture, becomes the RampRate of
        /// every row; each present grid is then redrawn and its remembered row re-clamped. Without
        /// C_DataGrid nothing happens, and C_DataGrid2 is skipped when absent.
        /// </summary>
        public void RampRateChanged(object sender, EventArgs e)
        {
            var idx = pnlTest.Controls.IndexOfKey("C_DataGrid");
            if (idx < 0) return;
            var dg1 = pnlTest.Controls[idx] as DataGridView;
            if (dg1 != null)
            {
                if (sender is TextBox rampRateCtrl)
                {
                    //Write new value into DataGridView
                    float newRampRate = Convert.ToSingle(rampRateCtrl.Text);
                    // Grid row n and tempCalLimits[n] describe the same entry, so the loop runs
                    // over the grid's rows.
                    for (int index = 0; index < dg1.Rows.Count; index++)
                        tempCalLimits[index].RampRate = newRampRate;
                }
                // Refresh redraws the bound rows so they show the new RampRate.
                dg1.Refresh();
                //Another new upper limit/lower limit will be calculated with some fomula based on the new ramp rate
                SetLowerLimit(_grid1RowSelectedIndex, dg1);
                SetUpperLimit(_grid1RowSelectedIndex, dg1);
            }
            // C_DataGrid2 gets the same treatment with tempCalLimits2 and its own remembered row.
            idx = pnlTest.Controls.IndexOfKey("C_DataGrid2");
            if (idx < 0) return;
            var dg2 = pnlTest.Controls[idx] as DataGridView;
            if (dg2 != null)
            {
                if (sender is TextBox rampRateCtrl)
                {
                    //Write new value into DataGridView
                    float newRampRate = Convert.ToSingle(rampRateCtrl.Text);
                    for (int index = 0; index < dg2.Rows.Count; index++)
                        tempCalLimits2[index].RampRate = newRampRate;
                }
                dg2.Refresh();
                //Another new upper limit/lower limit will be calculated with some fomula based on the new ramp rate
                SetLowerLimit(_grid2RowSelectedIndex, dg2);
                SetUpperLimit(_grid2RowSelectedIndex, dg2);
            }
        }
        /// <summary>
        /// _DoNothingOnDataError: A dummy DataError to adavoid datagridview catch exception and pop up error. Idealy, no exception should be sent.
        /// </summary>
        private void _DoNothingOnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        /// <summary>
        /// The combo's name picks its grid. The Resources.SetupStandards entry opens the standards
        /// options and resets the combo to its first entry; any other entry is written into the
        /// ReferenceMaterial cell of that grid's remembered row, which raises CellValueChanged and
        /// so SetReferenceMaterial.
        /// </summary>
        private void cmbStandards_SelectionChangeCommitted(object sender, EventArgs e)
        {
            DataGridView dataGrid;
            var comboBox = sender as ComboBox;
            if (((ComboBox)sender).Name == "cmbStandards")
                dataGrid = pnlTest.Controls["C_DataGrid"] as DataGridView;
            else
                dataGrid = pnlTest.Controls["C_DataGrid2"] as DataGridView;
            if (comboBox.Items[comboBox.SelectedIndex] as string == Resources.SetupStandards)
            {
                // Opens the options page named "OptionDSCStandards" and returns the combo to index
                // 0.
                iiAccessor.ShowOptionsDialog("OptionDSCStandards");
                comboBox.SelectedIndex = 0;
            }
            else
            {
                if (dataGrid != null)
                {
                    // The target is the grid's remembered row, set by header clicks, combo clicks,
                    // the hover that moves the combo onto a row and GridRowSelectedIndex.
                    var rowIndex = dataGrid.Name == "C_DataGrid" ? _grid1RowSelectedIndex : _grid2RowSelectedIndex;
                    //first, validate there is combox sender
                    //next, update the dataGrid based on the new value.
                    if (!(sender is ComboBox combox)) return;
                    //lookup the dynamic column index based on name
                    var column = dataGrid.Columns["ReferenceMaterial"];
                    // Writing the cell raises CellValueChanged, so the row's CalLimit, ramp rate
                    // and limits are updated through SetReferenceMaterial.
                    if (column != null)
                        dataGrid.Rows[rowIndex].Cells[column.Index].Value = combox.SelectedItem;
                    // For cmbStandards the line after this block hides it again; cmbStandards2
                    // stays shown.
                    combox.Visible = true;
                }
                // mask combo box after selection
                cmbStandards.Visible = false;
            }
        }

        /// <summary>
        /// The combo is a child of its grid, so its Location is in grid coordinates; a hit test 3
        /// px inside its top-left corner finds the row under it. That row is selected, the combo's
        /// selection is matched to the cell's text, and the row is remembered for the grid.
        /// </summary>
        private void cmbStandards_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView dataGrid;
            if (((ComboBox)sender).Name == "cmbStandards")
                dataGrid = pnlTest.Controls["C_DataGrid"] as DataGridView;
            else
                dataGrid = pnlTest.Controls["C_DataGrid2"] as DataGridView;
            if (dataGrid != null)
            {
                if (sender is Control combox)
                {
                    var location = new Point(combox.Location.X + 3, combox.Location.Y + 3);
                    var hit = dataGrid.HitTest(location.X, location.Y);
                    // A hit outside the data rows, such as on the column header, gives RowIndex -1
                    // and ends the method.
                    if (hit == null || hit.RowIndex < 0) return;
                    dataGrid.Rows[hit.RowIndex].Selected = true;
                    if (dataGrid.Name == "C_DataGrid")
                    {
                        var column = dataGrid.Columns["ReferenceMaterial"];
                        if (column != null)
                            cmbStandards.SelectedIndex = cmbStandards.Items.IndexOf(dataGrid.Rows[hit.RowIndex]
                                .Cells[column.Index].Value as string);
                        _grid1RowSelectedIndex = hit.RowIndex;
                    }
                    else
                    {
                        var column = dataGrid.Columns["ReferenceMaterial"];
                        if (column != null)
                            cmbStandards2.SelectedIndex = cmbStandards2.Items.IndexOf(dataGrid.Rows[hit.RowIndex]
                                .Cells[column.Index].Value as string);
                        _grid2RowSelectedIndex = hit.RowIndex;
                    }
                   

                }
            }
        }

        /// <summary>
        /// Commits any pending edit, then on a data row moves the grid's combo over that row's
        /// ReferenceMaterial cell, shows it and remembers the row; on the header row it only shows
        /// the combo where it already is.
        /// </summary>
        private void DataGridOnCellMouseEnter(object sender, DataGridViewCellEventArgs dataGridViewCellEventArgs)
        {
            if (sender is DataGridView dataGrid)
            {
                // EndEdit commits the cell being edited before the overlay combo moves away from
                // it.
                dataGrid.EndEdit();
                if (dataGridViewCellEventArgs.RowIndex >= 0)
                {
                    // The combo moves only when the row or the grid differs from the last one
                    // entered.
                    if (dataGridViewCellEventArgs.RowIndex == _lastRowIndex && dataGrid.Name == _lastRowGridName) return;
                    _lastRowIndex = dataGridViewCellEventArgs.RowIndex;
                    _lastRowGridName = dataGrid.Name;
                    var column = dataGrid.Columns["ReferenceMaterial"];
                    if (column != null)
                    {
                        // With cutOverflow false the rectangle covers the whole cell even if part
                        // of it is scrolled out of view.
                        var rect = dataGrid.GetCellDisplayRectangle(column.Index,
                            dataGridViewCellEventArgs.RowIndex, false);
                        if (dataGrid.Name == "C_DataGrid")
                        {
                            cmbStandards.Text =
                                dataGrid.Rows[dataGridViewCellEventArgs.RowIndex].Cells[column.Index].Value as
                                    string;
                            cmbStandards.Bounds = rect;
                            _grid1RowSelectedIndex = dataGridViewCellEventArgs.RowIndex;
                            cmbStandards.Visible = true;
                            cmbStandards.BringToFront();
                        }
                        else
                        {
                            cmbStandards2.Text =
                                dataGrid.Rows[dataGridViewCellEventArgs.RowIndex].Cells[column.Index].Value as
                                    string;
                            cmbStandards2.Bounds = rect;
                            _grid2RowSelectedIndex = dataGridViewCellEventArgs.RowIndex;
                            cmbStandards2.Visible = true;
                            cmbStandards2.BringToFront();
                        }
                    }
                }
                else
                {
                    if (dataGrid.Name == "C_DataGrid") cmbStandards.Visible = true;
                    else cmbStandards2.Visible = true;
                }
            }
        }
        /// <summary>
        /// Reselects the current cell's row when the mouse leaves; with no current cell, row 0 is
        /// selected. A null CurrentCell makes the lifted comparison false.
        /// </summary>
        private void dataGrid_MouseLeave(object sender, EventArgs e)
        {
            var dataGrid = sender as DataGridView;
            if (dataGrid != null && dataGrid.CurrentCell?.RowIndex >= 0)
                dataGrid.Rows[dataGrid.CurrentCell.RowIndex].Selected = true;
            else if (dataGrid != null) dataGrid.Rows[0].Selected = true;
        }

        /// <summary>
        /// Checking C_VerifyRadio makes grid 1 the verification grid, enables C_CalibrateCheckBox
        /// and clears and disables C_VerifyCheckBox; otherwise the reverse, with the criteria row
        /// hidden.
        /// </summary>
        private void RadioButtonPress(object sender, EventArgs e)
        {
            //Only one will be set from two radio buttons.
            var vRadio = pnlTest.Controls["C_VerifyRadio"] as RadioButton;
            if (vRadio != null && vRadio.Checked)
            {
                //Set this grid to be verification mode.
                pnlTest.Controls["L_Grid1Label"].Text = Resources.Verification_Experiments;
                pnlTest.Controls["C_CalibrateCheckBox"].Enabled = true;
                pnlTest.Controls["C_VerifyCheckBox"].Enabled = false;
                ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked = false;
                // Also reruns UpdateTempCalLayout before showing the criteria row.
                ShowVerCriteria();
            }
            else
            {
                pnlTest.Controls["L_Grid1Label"].Text = Resources.Calibration_Experiments;
                pnlTest.Controls["C_CalibrateCheckBox"].Enabled = false;
                ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked = false;
                pnlTest.Controls["C_VerifyCheckBox"].Enabled = true;
                HideCriteria();
            }
            //This step is necessary as the if only one grid is present, it will force display the one grid, which is not desired.
            CalibrateVerifyCheckBoxPress(null, null);
        }

        /// <summary>
        /// Checking either box shows grid 2 with its label and Add button, titled for verification
        /// when C_VerifyCheckBox is checked. Otherwise grid 2's controls are hidden and the
        /// criteria row is shown only while C_VerifyRadio is checked.
        /// </summary>
        private void CalibrateVerifyCheckBoxPress(object sender, EventArgs e)
        {
            //In the case that the sencondary grid is needed:
            if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked || ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked)
            {
                ShowVerCriteria();
                // Remove for grid 2 is not shown here; UpdateTempCalLayout, run through
                // ShowVerCriteria, shows it when the grid has more than one row.
                pnlTest.Controls["L_Grid2Label"].Show();
                pnlTest.Controls["C_DataGrid2"].Show();
                pnlTest.Controls["C_AddExperiment2"].Show();
                pnlTest.Controls["L_Grid2Label"].Text = ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked ? Resources.Verification_Experiments : Resources.Calibration_Experiments;
            }
            else
            {
                pnlTest.Controls["L_Grid2Label"].Hide();
                pnlTest.Controls["C_DataGrid2"].Hide();
                pnlTest.Controls["C_AddExperiment2"].Hide();
                pnlTest.Controls["C_RemoveExperiment2"].Hide();
                //If the user is doing verification, then the myst be some critera hide, so some critera should be shown
                RadioButton verify = pnlTest.Controls["C_VerifyRadio"] as RadioButton;
                if (verify != null && verify.Checked) ShowVerCriteria();
                else HideCriteria();
            }
        }
        #endregion

        #region event handlers
        #region UI events
        /// <summary>
        /// Records where the press happened, in the sender's coordinates.
        /// </summary>
        internal void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            _ptMouseDragAt = e.Location;
            // Outside edit mode this stays false, so OnControlMouseMove ignores the drag.
            _mouseDown = Editing;
        }

        internal void OnControlMouseUp(object sender, MouseEventArgs e)
        {
            _mouseDown = false;
        }

        /// <summary>
        /// e.Location is relative to the control, which moves with it, so the offset from the press
        /// point is the cursor's movement. Example: pressed at (5,5), now at (8,4), moves the
        /// control by (3,-1).
        /// </summary>
        internal void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            if (sender is Control control && _mouseDown)
            {
                if (control.Name != "sizeGrip")
                {
                    var pt = new Point(e.Location.X - _ptMouseDragAt.X, e.Location.Y - _ptMouseDragAt.Y);
                    control.Location = new Point(control.Left + pt.X, control.Top + pt.Y);
                }
                else
                {
                    // The grip sits on the control being resized, so that control's size becomes
                    // the grip's top-left plus the cursor position inside the grip. Example: grip
                    // at (90,40), cursor at (6,6), gives 96 x 46.
                    var parent = control.Parent;
                    parent.Height = sizeGrip.Top + e.Y;
                    parent.Width = sizeGrip.Left + e.X;
                }
            }
        }

        /// <summary>
        /// Entering the grip itself changes nothing, so the grip is not re-parented while it is
        /// dragged; any other control gets the grip at its bottom-right corner, visible only in
        /// edit mode.
        /// </summary>
        internal void OnControlMouseEnter(object sender, EventArgs e)
        {
            _curControl = sender as Control;
            if (_curControl != null && _curControl.Name == "sizeGrip")
                return;
            sizeGrip.Visible = Editing;
            // A sender that is not a Control leaves _curControl null, which takes the grip out of
            // any parent.
            sizeGrip.Parent = _curControl;
            if (_curControl != null)
            {
                // Inset 2 px from the corner. Example: a 100 x 30 control with an 8 x 8 grip puts
                // the grip at (90,20).
                sizeGrip.Location = new Point(_curControl.Width-sizeGrip.Width-2,_curControl.Height-sizeGrip.Height-2);
            }
        }
        #endregion
        #endregion
        #region private methods
        #region Update GUI
        /// <summary>
        /// Returns when the form has no parent. Otherwise compacts the sample panel, hides limit
        /// labels, moves C_0_0, C_3_1 and C_2_1 300 px above C_DoIsothermal, and stacks the
        /// remaining controls below it. Example: with C_DoIsothermal at Y 20, as
        /// ProcedureTemplate_Load sets it, those three land at Y -280, above the visible area while
        /// still holding their values.
        /// </summary>
        private void UpdateTempCalLayout()
        {
            if (Parent == null) return;

            C_SampleInfo_Name.Hide();
            lblSample.Hide();
            cmbStandards.Hide();
            label4.Location = new Point(10, label4.Location.Y);
            // The operator box is placed 20 px right of label4 and 3 px higher, so their texts
            // line up.
            SampleInfo_Operator.Location = new Point(label4.Location.X + label4.Width + 20, label4.Location.Y - 3);
            label9.Location = new Point(SampleInfo_Operator.Location.X + SampleInfo_Operator.Width + 20, label9.Location.Y);
            SampleInfo_Project.Location = new Point(label9.Location.X + label9.Width + 20, SampleInfo_Operator.Location.Y);
            // Fixed height for the compacted sample panel.
            pnlSampleInfo.Height = 110;
            //hide extra control
            var idx = pnlTest.Controls.IndexOfKey("L_0_0");
            if (idx >= 0) pnlTest.Controls[idx].Hide();
            idx = pnlTest.Controls.IndexOfKey("L_0_0_UNIT");
            if (idx >= 0) pnlTest.Controls[idx].Hide();
            idx = pnlTest.Controls.IndexOfKey("L_2_1");
            if (idx >= 0) pnlTest.Controls[idx].Hide();
            idx = pnlTest.Controls.IndexOfKey("L_3_1");
            if (idx >= 0) pnlTest.Controls[idx].Hide();
            idx = pnlTest.Controls.IndexOfKey("L_3_1_UNIT");
            if (idx >= 0) pnlTest.Controls[idx].Hide();
            idx = pnlTest.Controls.IndexOfKey("C_0_0");
            if (idx >= 0) pnlTest.Controls[idx].Location = new Point(10, pnlTest.Controls["C_DoIsothermal"].Location.Y - 300);
            idx = pnlTest.Controls.IndexOfKey("C_3_1");
            if (idx >= 0) pnlTest.Controls[idx].Location = new Point(10, pnlTest.Controls["C_DoIsothermal"].Location.Y - 300);
            idx = pnlTest.Controls.IndexOfKey("C_2_1");
            if (idx >= 0) pnlTest.Controls[idx].Location = new Point(10, pnlTest.Controls["C_DoIsothermal"].Location.Y - 300);
            // set other control position
            pnlTest.Controls["C_1_0"].Location = new Point(pnlTest.Controls["C_DoIsothermal"].Location.X + pnlTest.Controls["C_DoIsothermal"].Width + 15, pnlTest.Controls["C_DoIsothermal"].Location.Y + 1);
            pnlTest.Controls["L_1_0_UNIT"].Location = new Point(pnlTest.Controls["C_1_0"].Location.X + pnlTest.Controls["C_1_0"].Width + 5, pnlTest.Controls["C_DoIsothermal"].Location.Y);

            // The C_3_0 row sits 5 px below C_DoIsothermal, its input lined up under C_1_0.
            pnlTest.Controls["L_3_0"].Location = new Point(pnlTest.Controls["C_DoIsothermal"].Location.X, pnlTest.Controls["C_DoIsothermal"].Location.Y + pnlTest.Controls["C_DoIsothermal"].Height + 5);
            pnlTest.Controls["C_3_0"].Location = new Point(pnlTest.Controls["C_1_0"].Location.X, pnlTest.Controls["L_3_0"].Location.Y + 1);
            pnlTest.Controls["L_3_0_UNIT"].Location = new Point(pnlTest.Controls["C_3_0"].Location.X + pnlTest.Controls["C_3_0"].Width + 5, pnlTest.Controls["L_3_0"].Location.Y);
            // C_1_0 is editable only while C_DoIsothermal is checked.
            pnlTest.Controls["C_1_0"].Enabled = ((CheckBox)pnlTest.Controls["C_DoIsothermal"]).Checked;

            idx = pnlTest.Controls.IndexOfKey("L_Grid1Label");
            if (idx >=0)
            {
                pnlTest.Controls[idx].Enabled = true;
                pnlTest.Controls[idx].Visible = true;
                // The grid 1 label sits 10 px below the C_3_0 row.
                pnlTest.Controls[idx].Location = new Point(pnlTest.Controls["C_DoIsothermal"].Location.X, pnlTest.Controls["L_3_0"].Height + pnlTest.Controls["L_3_0"].Location.Y + 10);
                pnlTest.Controls[idx].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked ? Resources.Calibration_Experiments : Resources.Verification_Experiments;
            }
            pnlTest.Controls["C_DataGrid"].Location = new Point(pnlTest.Controls["C_DataGrid"].Location.X, pnlTest.Controls["L_Grid1Label"].Height + pnlTest.Controls["L_Grid1Label"].Location.Y);
            // Each control from here down is placed relative to the one above, so the order of
            // these lines sets the stacking.
            pnlTest.Controls["C_AddExperiment"].Location = new Point(pnlTest.Controls["C_DataGrid"].Location.X, pnlTest.Controls["C_DataGrid"].Height + pnlTest.Controls["C_DataGrid"].Location.Y + 2);
            pnlTest.Controls["C_RemoveExperiment"].Location = new Point(pnlTest.Controls["C_AddExperiment"].Location.X + pnlTest.Controls["C_AddExperiment"].Width + 10, pnlTest.Controls["C_AddExperiment"].Location.Y);
            pnlTest.Controls["C_CalibrateRadio"].Location = new Point(pnlTest.Controls["C_AddExperiment"].Location.X, pnlTest.Controls["C_AddExperiment"].Height + pnlTest.Controls["C_AddExperiment"].Location.Y + 10);
            pnlTest.Controls["C_VerifyCheckBox"].Location = new Point(pnlTest.Controls["C_CalibrateRadio"].Location.X + pnlTest.Controls["C_CalibrateRadio"].Width + 10, pnlTest.Controls["C_CalibrateRadio"].Location.Y);
            pnlTest.Controls["C_VerifyRadio"].Location = new Point(pnlTest.Controls["C_CalibrateRadio"].Location.X, pnlTest.Controls["C_CalibrateRadio"].Height + pnlTest.Controls["C_CalibrateRadio"].Location.Y + 5);
            pnlTest.Controls["C_CalibrateCheckBox"].Location = new Point(pnlTest.Controls["C_VerifyRadio"].Location.X + pnlTest.Controls["C_VerifyRadio"].Width + 10, pnlTest.Controls["C_VerifyRadio"].Location.Y);

            if (((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked) pnlTest.Controls["C_VerifyCheckBox"].Enabled = false;//You can't select verify as your primary, yet do verify as the secondary
            else pnlTest.Controls["C_CalibrateCheckBox"].Enabled = false;

            // Remove is shown only with more than one row; hiding it again is left to
            // RemoveExperimentButtonPress.
            if (((DataGridView)pnlTest.Controls["C_DataGrid"]).RowCount > 1) pnlTest.Controls["C_RemoveExperiment"].Show();

            pnlTest.Controls["L_VerifyCriteria"].Location = new Point(pnlTest.Controls["C_VerifyRadio"].Location.X, pnlTest.Controls["C_VerifyRadio"].Location.Y + pnlTest.Controls["C_VerifyRadio"].Height + 4);
            pnlTest.Controls["C_CurieText"].Location = new Point(pnlTest.Controls["L_VerifyCriteria"].Location.X + pnlTest.Controls["L_VerifyCriteria"].Width + 2, pnlTest.Controls["L_VerifyCriteria"].Location.Y + 1);
            pnlTest.Controls["L_CriteriaUnits"].Location = new Point(pnlTest.Controls["C_CurieText"].Location.X + pnlTest.Controls["C_CurieText"].Width + 2, pnlTest.Controls["C_CurieText"].Location.Y - 1);

            idx = pnlTest.Controls.IndexOfKey("C_DataGrid2");
            if ( idx >= 0)
            {
                pnlTest.Controls["L_Grid2Label"].Location = new Point(pnlTest.Controls["L_VerifyCriteria"].Location.X, pnlTest.Controls["L_VerifyCriteria"].Height + pnlTest.Controls["L_VerifyCriteria"].Location.Y + 10);
                // The grid 2 label stays hidden for plain calibration without secondary
                // verification.
                if (((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked && !((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked) pnlTest.Controls["L_Grid2Label"].Hide();
                pnlTest.Controls[idx].Location = new Point(pnlTest.Controls["L_Grid2Label"].Location.X,
                    pnlTest.Controls["L_Grid2Label"].Height + pnlTest.Controls["L_Grid2Label"].Location.Y);
                idx = pnlTest.Controls.IndexOfKey("C_AddExperiment2");
                if ( idx >= 0)
                {
                    // Grid 2's Add button sits 7 px under its grid, against 2 px for grid 1.
                    pnlTest.Controls["C_AddExperiment2"].Location = new Point(pnlTest.Controls["C_DataGrid2"].Location.X, pnlTest.Controls["C_DataGrid2"].Height + pnlTest.Controls["C_DataGrid2"].Location.Y + 7);
                }
                pnlTest.Controls["C_RemoveExperiment2"].Location = new Point(pnlTest.Controls["C_AddExperiment2"].Location.X + pnlTest.Controls["C_AddExperiment2"].Width + 10, pnlTest.Controls["C_AddExperiment2"].Location.Y);
                if (((DataGridView)pnlTest.Controls["C_DataGrid2"]).RowCount > 1) pnlTest.Controls["C_RemoveExperiment2"].Show();
            }
        }//end UpdateGUI

        /// <summary>
        /// Looks up a control's ControlObj by name in a freshly deserialized layout chosen by the
        /// control's parent: pnlTest uses the method layout, flowLayoutPanel1 the sample layout,
        /// any other parent throws. Names not starting with "C_" give null, as does a name not in
        /// the layout.
        /// </summary>
        public ControlObj GetControlObject(Control ctrl)
        {
            // test control's name property, should start with "C_"
            if (!ctrl.Name.StartsWith("C_")) return null;

            // retrieve control object from lists
            List<ControlObj> objs;
            if (ctrl.Parent.Name == "pnlTest") objs = MethodControlObjs;
            else if (ctrl.Parent.Name == "flowLayoutPanel1") objs = SampleControlObjs;
            else throw new NotSupportedException();
            foreach (ControlObj obj in objs)
            {
                if (obj.Name == ctrl.Name)
                    return obj;
            }
            return null;
        }//end GetControlObject

        public void SetControlObject(ControlObj ctrlObj, Panel containerIn)
        {
            List<ControlObj> objs;
            // The list is copied, an entry with the same name replaced, and the copy assigned
            // back, which re-serializes the whole layout.
            if (containerIn.Name == "pnlTest") objs = new List<ControlObj>(MethodControlObjs);
            else if (containerIn.Name == "flowLayoutPanel1") objs = new List<ControlObj>(SampleControlObjs);
            else
                throw new NotSupportedException();

            for (int i = 0; i < objs.Count; i++)
            {
                var cobj = objs[i];
                if (cobj.Name == ctrlObj.Name)
                {
                    objs[i] = ctrlObj;
                    if (containerIn.Name == "pnlTest") MethodControlObjs = objs;
                    else if (containerIn.Name == "flowLayoutPanel1") SampleControlObjs = objs;
                    // Only the first matching name is replaced; with no match nothing is written.
                    return;
                }
            }
        }//end SetControlObject
        /// <summary>
        /// This will initialize the DataGridView with necessary columns and events. 
        /// </summary>
        /// <param name="dataGrid"> The DataGridView that you want to initialize</param>
        public void InitialDataGridView(DataGridView dataGrid)
        {
            //Initialize the general view format.
            dataGrid.AutoGenerateColumns = false;
            // Columns are added by hand below, and Fill shares the grid's width among them.
            dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGrid.MultiSelect = false;
            dataGrid.RowHeadersWidth = 20;
            dataGrid.ShowEditingIcon = false;
            // Starting size only; SetGridViewHeight recomputes the height from the rows.
            dataGrid.Size = new Size(480, 46);
            dataGrid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dataGrid.AllowUserToResizeColumns = false;
            dataGrid.AllowUserToResizeRows = false;
            // Editing starts as soon as a cell gets the focus.
            dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGrid.ShowCellErrors = true;

            //suppress existing events. 
            dataGrid.CellValueChanged -= dataGridView1_CellValueChanged;
            // Removing each handler before adding it keeps exactly one subscription when this
            // method runs again on the same grid.
            dataGrid.RowHeaderMouseClick -= C_DataGrid_RowHeaderMouseClick;
            dataGrid.MouseDown -= C_DataGrid_MouseDown;
            dataGrid.DataError -= _DoNothingOnDataError;
            dataGrid.CellMouseEnter -= DataGridOnCellMouseEnter;
            dataGrid.MouseLeave -= dataGrid_MouseLeave;
            dataGrid.CellValidating -= dataGridView1_CellValidating;

            //Initialize available event
            dataGrid.CellValueChanged += dataGridView1_CellValueChanged;
            dataGrid.RowHeaderMouseClick += C_DataGrid_RowHeaderMouseClick;
            dataGrid.MouseDown += C_DataGrid_MouseDown;
            dataGrid.DataError += _DoNothingOnDataError;
            dataGrid.CellMouseEnter += DataGridOnCellMouseEnter;
            dataGrid.MouseLeave += dataGrid_MouseLeave;
            dataGrid.CellValidating += dataGridView1_CellValidating;

            // The order of these adds sets column indexes when the grid starts without columns:
            // ReferenceMaterial 0, MeltTemp 1, LowerLimit 2, UpperLimit 3, PanNumber 4;
            // dataGridView1_CellValueChanged relies on ReferenceMaterial being index 0. ReadOnly
            // blocks only typing, so the overlay combo can still write the material cell.
            dataGrid.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = "ReferenceMaterial",
                Name = "ReferenceMaterial",
                HeaderText = Resources.ReferenceMaterial,
                ReadOnly = true
            });
            dataGrid.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = "MeltTemp",
                Name = "MeltTemp",
                HeaderText = Resources.CurieTemp,
                ReadOnly = true
            });
            dataGrid.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = "LowerLimit",
                Name = "LowerLimit",
                HeaderText = Resources.LowerLimit
            });
            dataGrid.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = "UpperLimit",
                Name = "UpperLimit",
                HeaderText = Resources.UpperLimit
            });
            dataGrid.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = "PanNumber",
                Name = "PanNumber",
                HeaderText = Resources.Pan_Number
            });
            // MeltTemp is shaded gray to set the read-only column apart.
            var meltColumn = dataGrid.Columns["MeltTemp"];
            if (meltColumn != null) meltColumn.DefaultCellStyle.BackColor = Color.LightGray;


            // Create Remove button
            var btnRemove = new Button
            {
                Name = "C_RemoveExperiment",
                Text = Resources.Remove_Experiment,
                Size = pnlTest.Controls["C_AddExperiment"].Size,
                AutoSize = true,
                Visible = false
            };

            // The button starts hidden and is sized like C_AddExperiment, which must already be in
            // pnlTest; UpdateTempCalLayout shows it once the grid has more than one row.
            btnRemove.Click -= RemoveExperimentButtonPress;
            btnRemove.Click += RemoveExperimentButtonPress;
            pnlTest.Controls.Add(btnRemove);

            //The Grid 1 and verification mode
            if (dataGrid.Name == "C_DataGrid")
            {
                // The criteria row is visible when verification is either the primary choice
                // (C_VerifyRadio) or the secondary one (C_VerifyCheckBox).
                var vLabel = new Label
                {
                    Name = "L_VerifyCriteria",
                    Text = Resources.Verification_Criteria,
                    AutoSize = true,
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
                };
                pnlTest.Controls.Add(vLabel);
                // Default criterion of 2.0, replaced further down by a stored
                // L_VerificationCriteria value.
                double criteria = 2.0;
                var curieText = new TextBox
                {
                    Name = "C_CurieText",
                    Text = criteria.ToString(),
                    Size = new Size(25, 23),
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
                };
                pnlTest.Controls.Add(curieText);
                var units = new Label
                {
                    Name = "L_CriteriaUnits",
                    Text = "°C",
                    Size = new Size(25, 23),
                    Visible = ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked || ((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked
                };
                pnlTest.Controls.Add(units);
            }
            //The Grid 1
            if (dataGrid.Name == "C_DataGrid")
            {
                // Standards are loaded only into an empty combo. Width is the longest item's
                // character count times 7 px, e.g. 20 characters give 140 px; the extra 0 keeps
                // Max from failing on an empty list.
                if (cmbStandards.Items.Count == 0 && MainApp.App is IHasInstrument)
                {
                    var instApp = MainApp.App as IHasInstrument;
                    if (instApp.Instrument is TGAInstrument inst)
                    {
                        inst.Standards.FillStandardsComboBox(cmbStandards);
                        //now dynamically adjust width of combo box to longest item.
                        int width = cmbStandards.Items.Cast<string>().Select(item => item.Length)
                            .Concat(new[] { 0 }).Max();
                        cmbStandards.Width = width * 7;
                    }
                }

                // Made a child of the grid so its Bounds are in grid coordinates and it can sit
                // over a cell; it stays hidden until the mouse enters a row.
                if (!dataGrid.Controls.Contains(cmbStandards))
                {
                    dataGrid.Controls.Add(cmbStandards);
                    var column = dataGrid.Columns["ReferenceMaterial"];
                    if (column != null)
                    {
                        var rect = dataGrid.GetCellDisplayRectangle(column.Index, 0, true);
                        cmbStandards.Bounds = rect;
                    }
                    cmbStandards.Visible = false;
                }

                // Starts with one default row of ramp rate 10, replaced when C_DataRowInfo holds
                // stored rows.
                tempCalLimits = new BindingList<CalLimit> { new CalLimit("Trios.TGA.Standard.Alumel", 10) };
                dataGrid.DataSource = tempCalLimits;
                // C_DataRowInfo holds rows stored by SetLayoutLastUsedTemperature in the format
                // GetDataGridRowProcedures writes: one line per row with five "~"-separated fields
                // in invariant culture, passed in order to the CalLimit constructor. Example:
                // "A~10~350~370~1" gives CalLimit("A", 10, 350, 370, 1).
                if (pnlTest.Controls["C_DataRowInfo"].Text != "")
                {
                    tempCalLimits.Clear();
                    // Any line-break form splits rows; the empty entry after the trailing newline
                    // is skipped below.
                    string[] lines = Regex.Split(pnlTest.Controls["C_DataRowInfo"].Text, "\r\n|\r|\n");

                    foreach (string line in lines)
                    {
                        if (line != "")
                        {
                            string[] fields = Regex.Split(line, "~");
                            tempCalLimits.Add(new CalLimit(fields[0], float.Parse(fields[1], CultureInfo.InvariantCulture),
                                float.Parse(fields[2], CultureInfo.InvariantCulture),
                                float.Parse(fields[3], CultureInfo.InvariantCulture),
                                int.Parse(fields[4], CultureInfo.InvariantCulture)));
                        }
                    }
                }
                // The stored criterion is read in invariant culture and shown in the current one,
                // e.g. "2.5" shows as "2,5" under a comma-decimal culture.
                if (pnlTest.Controls["L_VerificationCriteria"].Text != "")
                    pnlTest.Controls["C_CurieText"].Text = double.Parse(pnlTest.Controls["L_VerificationCriteria"].Text, CultureInfo.InvariantCulture).ToString();
            }
            //Grid 2.
            else
            {
                // Same setup for grid 2 with cmbStandards2, whose width is not adjusted.
                if (cmbStandards2.Items.Count == 0 && MainApp.App is IHasInstrument)
                {
                    var instApp = MainApp.App as IHasInstrument;
                    if (instApp.Instrument is TGAInstrument inst)
                        inst.Standards.FillStandardsComboBox(cmbStandards2);
                }

                if (!dataGrid.Controls.Contains(cmbStandards2))
                {
                    dataGrid.Controls.Add(cmbStandards2);
                    var column = dataGrid.Columns["ReferenceMaterial"];
                    if (column != null)
                    {
                        var rect = dataGrid.GetCellDisplayRectangle(column.Index, 0, true);
                        cmbStandards2.Bounds = rect;
                    }
                    cmbStandards2.Visible = false;
                }

                tempCalLimits2 = new BindingList<CalLimit> { new CalLimit("Trios.TGA.Standard.Alumel", 10) };
                dataGrid.DataSource = tempCalLimits2;
                if (pnlTest.Controls["C_DataRowInfo2"].Text != "")
                {
                    tempCalLimits2.Clear();
                    string[] lines = Regex.Split(pnlTest.Controls["C_DataRowInfo2"].Text, "\r\n|\r|\n");

                    foreach (string line in lines)
                    {
                        if (line != "")
                        {
                            string[] fields = Regex.Split(line, "~");
                            tempCalLimits2.Add(new CalLimit(fields[0], float.Parse(fields[1], CultureInfo.InvariantCulture),
                                float.Parse(fields[2], CultureInfo.InvariantCulture),
                                float.Parse(fields[3], CultureInfo.InvariantCulture),
                                int.Parse(fields[4], CultureInfo.InvariantCulture)));
                        }
                    }
                }
            }
            // Sizes the grid to its rows and the form to the grid.
            SetGridViewHeight(dataGrid);

            //This step is necessary as if the custumer has no valid temperature value, it will be hard to proceed. 
            if (dataGrid.Rows.Count > 0) dataGrid.Rows[0].Selected = true;

            //add event handlers
            var ctrl = pnlTest.Controls["C_AddMaterial"];
            // The material buttons are wired only when present in the layout.
            if(ctrl != null)
            {
                ctrl.Click -= addToolStripMenuItem_Click;
                ctrl.Click += addToolStripMenuItem_Click;
            }

            ctrl = pnlTest.Controls["C_RemoveMaterial"];
            if(ctrl != null)
            {
                ctrl.Click -= deleteToolStripMenuItem_Click;
                ctrl.Click += deleteToolStripMenuItem_Click;
            }

            // create the secondary grid and its buttons if not there yet
            var idx = pnlTest.Controls.IndexOfKey("C_DataGrid2");
            // Grid 2 and its buttons are made once; the recursive call below finds C_DataGrid2
            // present and so does not create another.
            if (idx < 0)
            {
                Control newGrid = new DataGridView
                {
                    Name = "C_DataGrid2"
                };
                pnlTest.Controls.Add(newGrid);
                // Create Add button
                var btnAdd = new Button
                {
                    Name = "C_AddExperiment2",
                    Text = Resources.Add_Experiment,
                    Size = pnlTest.Controls["C_AddExperiment"].Size,
                    AutoSize = true,
                    Visible=false
                };
                // Create Remove button
                btnRemove = new Button
                {
                    Name = "C_RemoveExperiment2",
                    Text = Resources.Remove_Experiment,
                    Size = pnlTest.Controls["C_AddExperiment"].Size,
                    AutoSize = true,
                    Visible = false
                };
                // Both new buttons keep a single click handler.
                btnAdd.Click -= AddExperimentButtonPress;
                btnAdd.Click += AddExperimentButtonPress;
                btnRemove.Click -= RemoveExperimentButtonPress;
                btnRemove.Click += RemoveExperimentButtonPress;
                pnlTest.Controls.Add(btnAdd);
                pnlTest.Controls.Add(btnRemove);
                // Initialize dataGrid2
                var dataGrid2 = pnlTest.Controls["C_DataGrid2"] as DataGridView;
                // This call takes the grid 2 branch above, binding the grid to tempCalLimits2 and
                // its stored rows.
                InitialDataGridView(dataGrid2);
                //Initialize the hidden controls
                if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked || ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked)
                {
                    // Grid 2 starts shown only when one of the secondary check boxes is already
                    // checked.
                    pnlTest.Controls["C_DataGrid2"].Show();
                    pnlTest.Controls["C_AddExperiment2"].Show();
                }
                else
                {
                    pnlTest.Controls["C_DataGrid2"].Hide();
                    pnlTest.Controls["C_AddExperiment2"].Hide();
                }
            }

            // The grid 1 label names calibration when C_CalibrateRadio is checked, and grid 2's
            // the other kind; the second pair of blocks repeats the same assignments with the same
            // result.
            idx = pnlTest.Controls.IndexOfKey("L_Grid1Label");
            if (idx >= 0)
            {
                pnlTest.Controls[idx].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked
                    ? Resources.Calibration_Experiments
                    : Resources.Verification_Experiments;
            }
            idx = pnlTest.Controls.IndexOfKey("L_Grid2Label");
            if (idx >= 0)
            {
                pnlTest.Controls[idx].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked
                    ? Resources.Verification_Experiments
                    : Resources.Calibration_Experiments;
            }
            idx = pnlTest.Controls.IndexOfKey("L_Grid1Label");
            if (idx >= 0)
            {
                pnlTest.Controls[idx].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked
                    ? Resources.Calibration_Experiments
                    : Resources.Verification_Experiments;
            }
            idx = pnlTest.Controls.IndexOfKey("L_Grid2Label");
            if (idx >= 0)
            {
                pnlTest.Controls[idx].Text = ((RadioButton)pnlTest.Controls["C_CalibrateRadio"]).Checked
                    ? Resources.Verification_Experiments
                    : Resources.Calibration_Experiments;
            }
        }
        /// <summary>
        /// Fills test info, sample info and method segments in that order; without a procedure
        /// nothing is shown.
        /// </summary>
        private void UpdateProcedureDisplay()
        {
            if (_procedure == null) return;
            UpdateTestInfo();
            UpdateSampleInfo();
            UpdateMethodSegments();
        }//end UpdateProcedureDisplay

        private void UpdateTestInfo()
        {
            // Binds TestInfo's fields to controls under pnlEdting, which holds pnlTestInfo.
            BindControlToDataObject(TestInfo, pnlEdting, this);
        }//end UpdateTestInfo

        private void UpdateSampleInfo()
        {
            // The stored sample layout is applied to pnlSampleInfo before the fields are bound to
            // its controls.
            TAMethodHelper.LoadControlLayout(pnlSampleInfo, SampleInfo, toolTip1);
            BindControlToDataObject(SampleInfo, pnlTemplate, this);

            // The Tag carries the PanType list that FillPanTypeComboBox reads.
            SampleInfo_PanType.Tag = iiAccessor.GetObjectField("PanType", SampleInfo);
            FillPanTypeComboBox();
        }//end UpdateSampleInfo
        [Localizable(false)]
        private void UpdateMethodSegments()
        {
            // Builds the method panel: layout, segment binding, drag handlers, grid height,
            // segment list, read-only limit boxes, compact layout, row 0 as the current row, ramp
            // handler, and finally the combos synced to row 0.
            TAMethodHelper.LoadControlLayout(pnlTest, Test, toolTip1);
            TAMethodHelper.BindControlToSegmentsObject(Segments, pnlTest, this);
            BindSizeingMoveEvents();
            if (pnlTest.Controls["C_DataGrid"] != null)
                SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
            RefreshSegmentList();

            // The limit boxes become read-only because they mirror grid cells set through
            // SetLowerLimit and SetUpperLimit.
            if(pnlTest.Controls["C_DoIsothermal"] != null)
                SetUpperLowerControlReadOnly();
            UpdateTempCalLayout();
            //Set the default Grid1SelectedIndex()
            GridRowSelectedIndex = 0;
            //Redrive the event for RampRate to make sure the lower and upper limits get refreshed.
            if (pnlTest.Controls.IndexOfKey("C_DataGrid") >= 0)
            {
                // Remove-then-add keeps one Validated handler when the segments are loaded again.
                var ctrl = pnlTest.Controls["C_3_0"];
                ctrl.Validated -= RampRateChanged;
                ctrl.Validated += RampRateChanged;
                DataGridView grid1 = pnlTest.Controls["C_DataGrid"] as DataGridView;
                DataGridView grid2 = pnlTest.Controls["C_DataGrid2"] as DataGridView;
                if (grid1 != null)
                {
                    var column = grid1.Columns["ReferenceMaterial"];
                    if (column != null)
                        cmbStandards.Text = grid1.Rows[0].Cells[column.Index].Value.ToString();
                }
                
                cmbStandards_SelectionChangeCommitted(cmbStandards, EventArgs.Empty);
                if (grid2 != null)
                {
                    var column = grid2.Columns["ReferenceMaterial"];
                    if (column != null)
                        cmbStandards2.Text = grid2.Rows[0].Cells[column.Index].Value.ToString();
                }
                // The same replay for grid 2, run even when grid 2 has no matching column.
                cmbStandards_SelectionChangeCommitted(cmbStandards2, EventArgs.Empty);
            }
        }

        /// <summary>
        /// For each public field of dataObj, finds a non-public instance field of this form named
        /// TypeName_FieldName, or failing that C_TypeName_FieldName, and puts the field's value in
        /// that control's Tag. Example: a type named SampleInfo with a field Operator maps to
        /// SampleInfo_Operator. Controls other than buttons and list views also get
        /// TAMethodHelper.OnValidateData on Validating.
        /// </summary>
        private void BindControlToDataObject(object dataObj, Control containerIn, Form thisForm)
        {
            // argument check
            CheckArgument.EnsureNotNull(new object[] { dataObj, containerIn, thisForm });

            // Binding runs only when the container holds a direct child named "pnl" plus the type
            // name.
            if (containerIn.Controls["pnl" + dataObj.GetType().Name] != null)
            {
                var fields = dataObj.GetType().GetFields();
                foreach (var field in fields)
                {
                    var fieldName = dataObj.GetType().Name + "_" + field.Name;
                    // The "C_" fallback is what matches names such as C_SampleInfo_Name.
                    var fieldObj = thisForm.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance) ?? thisForm.GetType().GetField("C_" + fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fieldObj == null)
                    {
                        continue;
                    }

                    var ctrl = fieldObj.GetValue(thisForm) as Control;
                    if (ctrl != null)
                    {
                        // A null value leaves the control without a validator.
                        ctrl.Tag = field.GetValue(dataObj);
                        if (ctrl.Tag == null)
                            continue;

                        //button click and touching events, validation events are not required.
                        if (!(ctrl is Button) && !(ctrl is ListView))
                        {
                            // C_0_0 and C_3_1 are kept free of the validator; their text is set
                            // from the grid instead.
                            if (ctrl.Name != "C_0_0" && ctrl.Name != "C_3_1")
                            {
                                ctrl.Validating -= TAMethodHelper.OnValidateData;
                                ctrl.Validating += TAMethodHelper.OnValidateData;
                            }
                            else
                               ctrl.Validating -= TAMethodHelper.OnValidateData;
                        }
                    }
                }
            }
        }//end BindControlToDataObject

        /// <summary>
        /// Only controls named with "C_" or "L_" get the move and size handlers; re-running after a
        /// drop re-wires without doubling them. Some names also get their own click handlers.
        /// </summary>
        private void BindSizeingMoveEvents()
        {
            foreach (Control ctrl in pnlTest.Controls)
            {
                if (!ctrl.Name.StartsWith("C_") && !ctrl.Name.StartsWith("L_")) continue;

                ctrl.MouseDown -= OnControlMouseDown;
                ctrl.MouseUp -= OnControlMouseUp;
                ctrl.MouseMove -= OnControlMouseMove;
                ctrl.MouseEnter -= OnControlMouseEnter;

                ctrl.MouseDown += OnControlMouseDown;
                ctrl.MouseUp += OnControlMouseUp;
                ctrl.MouseMove += OnControlMouseMove;
                ctrl.MouseEnter += OnControlMouseEnter;

                //add wider event range for some kind of controls
                if (ctrl.Name == "C_AddMaterial")
                {
                    ctrl.Click -= addToolStripMenuItem_Click;
                    ctrl.Click += addToolStripMenuItem_Click;
                }
                else if (ctrl.Name == "C_RemoveMaterial")
                {
                    ctrl.Click -= deleteToolStripMenuItem_Click;
                    ctrl.Click += deleteToolStripMenuItem_Click;
                }
                // C_AddExperiment for grid 1 is wired here, while C_AddExperiment2 is wired when
                // InitialDataGridView creates it.
                if (ctrl.Name == "C_AddExperiment")
                {
                    ctrl.Click -= AddExperimentButtonPress;
                    ctrl.Click += AddExperimentButtonPress;
                }
                // Both radio buttons share RadioButtonPress, which reads C_VerifyRadio to decide.
                if(ctrl.Name == "C_VerifyRadio")
                {
                    ctrl.Click -= RadioButtonPress;
                    ctrl.Click += RadioButtonPress;
                }
                if (ctrl.Name == "C_CalibrateRadio")
                {
                    ctrl.Click -= RadioButtonPress;
                    ctrl.Click += RadioButtonPress;
                }
                // Both secondary check boxes share CalibrateVerifyCheckBoxPress.
                if (ctrl.Name == "C_VerifyCheckBox")
                {
                    ctrl.Click -= CalibrateVerifyCheckBoxPress;
                    ctrl.Click += CalibrateVerifyCheckBoxPress;
                }
                if (ctrl.Name == "C_CalibrateCheckBox")
                {
                    ctrl.Click -= CalibrateVerifyCheckBoxPress;
                    ctrl.Click += CalibrateVerifyCheckBoxPress;
                }
            }

        }//end BindSizeingMoveEvents

        public void RefreshSegmentList()
        {
            // Fills methodEditListView from Segments for display, not in edit mode.
            TAMethodHelper.FillSegmentList(Segments, false, false, null, methodEditListView, pnlTest);
        }

        /// <summary>
        /// Shows each pan type translated by GetInstString and selects the entry named by the
        /// list's first selection. Example: selections {2} selects the third item; an empty
        /// selection leaves none selected.
        /// </summary>
        private void FillPanTypeComboBox()
        {
            var customCruciblesAndPans = SampleInfo_PanType.Tag as TAListSet<string>;

            SampleInfo_PanType.Items.Clear();
            for (int i = 0; i < customCruciblesAndPans.items.Length; i++)
            {
                int idx = SampleInfo_PanType.Items.Add(
                    iiAccessor.GetInstString(customCruciblesAndPans.items[i], null));
                if (customCruciblesAndPans.selections.Length == 0 || i != customCruciblesAndPans.selections[0]) continue;
                SampleInfo_PanType.SelectedIndex = idx;

            }
            // Width follows the longest item at 7 px per character, as for cmbStandards.
            int width = SampleInfo_PanType.Items.Cast<string>().Select(item => item.Length)
                .Concat(new[] { 0 }).Max();
            SampleInfo_PanType.Width = width * 7;
        }//end FillPanTypeComboBox

        #endregion

        #region Internal operation

        private List<object> CreatCalibrationProcedure()
        {
            var accessor = iiAccessor.GetInstAccessor(null);
            // With no instrument accessor (the instrument is offline) there is nothing to send the
            // procedures to, so none are built.
            if (accessor == null) return null;
            // Per-instrument folder under the roaming application-data folder, keyed by the
            // instrument serial and ending in a backslash.
            var template = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                @"\TA Instruments\TRIOS\Discovery TGA\LastCalTemplates\" + accessor.Startup.InstSerial + @"\";

            // Stores the chosen output folder in SampleInfo before the procedures are built.
            if (SampleInfo != null) iiAccessor.SetObjectField("FilePath", SampleInfo, new object[] { new TAStringSet(filePath) });
            DataGridView dataGrid = pnlTest.Controls["C_DataGrid"] as DataGridView;
            string testinformation;
            // Grid 1 rows are always built; grid 2 rows are added only when a secondary check box
            // is checked.
            var procedures = new List<object>(GetDataGridRowProcedures(dataGrid, out testinformation));
            string methodinformation;
            if ((pnlTest.Controls["C_VerifyCheckBox"] as CheckBox).Checked || (pnlTest.Controls["C_CalibrateCheckBox"] as CheckBox).Checked)
            {
                dataGrid = pnlTest.Controls["C_DataGrid2"] as DataGridView;
                var procedures2 = new List<object>(GetDataGridRowProcedures(dataGrid, out string testinformation2));
                procedures.AddRange(procedures2);
                // Both grids' row texts are written into the layout so they reload next time; grid
                // 2 gets an empty string when not used.
                SetLayoutLastUsedTemperature(testinformation, testinformation2);
            }
            else
                SetLayoutLastUsedTemperature(testinformation, "");

            // Each procedure's layout gets C_DoAutoCal checked and is serialized back into its own
            // Test.
            foreach (var procedure in procedures)
            {
                var test = iiAccessor.GetObjectField("Test", procedure);
                var objs = TAMethodHelper.GetLayoutObjects(test);
                foreach (var obj in objs)
                {
                    if (obj.Name == "C_DoAutoCal")
                    {
                        obj.Checked = true;
                    }
                }
                var ser = new System.Xml.Serialization.XmlSerializer(objs.GetType());
                var writer = new MemoryStream();
                var xwriter = new System.Xml.XmlTextWriter(writer, Encoding.UTF8);
                ser.Serialize(xwriter, objs);
                xwriter.Close();
                var layout = new UTF8Encoding().GetString(writer.ToArray());
                iiAccessor.SetObjectField("Layout", test, new object[] { new TAStringSet(layout) });
               
            }
            // The sample panel layout is written into the form's own SampleInfo before that
            // procedure is saved below.
            TAMethodHelper.SaveControlLayout(pnlSampleInfo, SampleInfo, toolTip1, out methodinformation);

            // Saved under a fixed file name in the per-serial folder, replacing the copy from any
            // earlier run.
            iiAccessor.SaveProcedureToXmlDoc(template + "TGA.CalibrationTypes.CuriePoint.tmp", _procedure, InstType);
            return procedures;
        }
        /// <summary>
        /// Builds one procedure per row of the given grid. Each row is selected, clamped and
        /// mirrored into the controls; a verification row starts from the standard template, any
        /// other from a clone of _procedure. Pan number, sample name, ramp rate and isothermal time
        /// are then written in, and a line for the row is added to tableInformation.
        /// </summary>
        private List<object> GetDataGridRowProcedures(DataGridView dataGrid, out string tableInformation)
        {
            var procedures = new List<object>();
            var calLimits = dataGrid.Name == "C_DataGrid" ? tempCalLimits : tempCalLimits2;
            // build the new procedures pool to wait execution
            var procedure = new object[calLimits.Count]; // the proc for the first row
            tableInformation = "";
            // Grid rows map by index to entries of calLimits, so row n and calLimits[n] describe
            // the same experiment.
            for (int n = 0; n < calLimits.Count; n++)
            {
                var rampRateControl = pnlTest.Controls["C_3_0"];
                var isothermalTimeControl = pnlTest.Controls["C_1_0"];

                // Selecting the row and updating the remembered index keep the mirrored controls
                // on the row being built.
                dataGrid.Rows[n].Selected = true;
                //Synchronize the row selected with the UI control
                if (dataGrid.Name == "C_DataGrid")
                    _grid1RowSelectedIndex = n;
                else
                    _grid2RowSelectedIndex = n;
                // Clamping first means the limits parsed below are the in-range values.
                SetLowerLimit(n, dataGrid);
                SetUpperLimit(n, dataGrid);
                // Needs tgaInstrument, set in ProcedureTemplate_Load, and the row's key in
                // MaterialNamesIDs.
                C_SampleInfo_Name.Text = tgaInstrument.Standards.MaterialNamesIDs[calLimits[n].ReferenceMaterial];
                C_SampleInfo_Name.Focus();
                //
                // set up procedure test parameter according 'n'th line's value
                //
                double lowerLimit = double.Parse(dataGrid.Rows[n].Cells["LowerLimit"].Value.ToString());
                double upperLimit = double.Parse(dataGrid.Rows[n].Cells["UpperLimit"].Value.ToString());
                var panNumber = int.Parse(dataGrid.Rows[n].Cells["PanNumber"].Value.ToString());
                // rampRate holds the C_3_0 text and isothermalTime the C_1_0 text. Both are written
                // back below under those same control names.
                double rampRate = double.Parse(rampRateControl.Text);
                double isothermalTime = double.Parse(isothermalTimeControl.Text);

                // Special treatment to support verification
                if (((CheckBox)pnlTest.Controls["C_VerifyCheckBox"]).Checked && dataGrid.Name == "C_DataGrid2"
                    || ((RadioButton)pnlTest.Controls["C_VerifyRadio"]).Checked && dataGrid.Name == "C_DataGrid")
                {
                    //use standard template
                    procedure[n] = iiAccessor.OpenTemplateFile(
                    iiAccessor.LocalStdTemplatePath + @"\TGA.StandardTypes.CuriePoint.tmp");
                    var cloneProcedure = CloneObject(this._procedure);
                    // copy data object
                    var folderTest = iiAccessor.GetObjectField("Test", cloneProcedure);
                    iiAccessor.SetObjectField("Test", procedure[n], new object[] { iiAccessor.GetObjectField("Test", cloneProcedure) });
                    iiAccessor.SetObjectField("SampleInfo", procedure[n], new object[] { iiAccessor.GetObjectField("SampleInfo", cloneProcedure) });

                    var cloneTest = iiAccessor.GetObjectField("Test", cloneProcedure);
                    var objs = TAMethodHelper.GetLayoutObjects(cloneTest);
                    foreach (var obj in objs)
                    {
                        // The criterion is stored in invariant culture, as InitialDataGridView
                        // reads it back.
                        if(obj.Name == "L_VerificationCriteria") obj.Text = double.Parse(pnlTest.Controls["C_CurieText"].Text).ToString(CultureInfo.InvariantCulture);
                        if (obj.Name == "C_CalibrateCheckBox")
                        {
                            obj.Checked = ((CheckBox)pnlTest.Controls["C_CalibrateCheckBox"]).Checked;
                        }
                    }
                    var ser = new System.Xml.Serialization.XmlSerializer(objs.GetType());
                    var writer = new MemoryStream();
                    var xwriter = new System.Xml.XmlTextWriter(writer, Encoding.UTF8);
                    ser.Serialize(xwriter, objs);
                    xwriter.Close();
                    var layout = new UTF8Encoding().GetString(writer.ToArray());
                    // The edited layout goes into the clone's Test and is then copied into the
                    // Test of procedure[n].
                    iiAccessor.SetObjectField("Layout", folderTest, new object[] { new TAStringSet(layout) });
                    var test = iiAccessor.GetObjectField("Test", procedure[n]);
                    iiAccessor.SetObjectField("Layout", test, new object[] { iiAccessor.GetObjectField("Layout", folderTest) });
                }
                else
                    procedure[n] = CloneObject(this._procedure);

                //operate within the returned proc
                var sampleInfo = iiAccessor.GetObjectField("SampleInfo", procedure[n]);
                // Pan number comes from the grid cell; the name comes from C_SampleInfo_Name, set
                // above from the row's material.
                iiAccessor.SetObjectField("SamplePanNumber", sampleInfo, new object[] { new TAIntSet(Convert.ToInt32(dataGrid.Rows[n].Cells["PanNumber"].Value)) });
                iiAccessor.SetObjectField("Name", sampleInfo, new object[] { new TAStringSet(C_SampleInfo_Name.Text) });
                iiAccessor.SetObjectField("SampleInfo", procedure[n], new object[] { sampleInfo });
                var test1 = iiAccessor.GetObjectField("Test", procedure[n]);
                var objs1 = TAMethodHelper.GetLayoutObjects(test1);
                foreach (var obj in objs1)
                {
                    if (obj.Name == "C_3_0") obj.Text = rampRate.ToString(CultureInfo.InvariantCulture);
                    if (obj.Name == "C_1_0") obj.Text = isothermalTime.ToString(CultureInfo.InvariantCulture);
                }
                var ser1 = new System.Xml.Serialization.XmlSerializer(objs1.GetType());
                var writer1 = new MemoryStream();
                var xwriter1 = new System.Xml.XmlTextWriter(writer1, Encoding.UTF8);
                ser1.Serialize(xwriter1, objs1);
                xwriter1.Close();
                var layout1 = new UTF8Encoding().GetString(writer1.ToArray());
                iiAccessor.SetObjectField("Layout", test1, new object[] { new TAStringSet(layout1) });
                // change focus away to trigger validating
                dataGrid.Focus();
                //for verification. 
                tableInformation = tableInformation + C_SampleInfo_Name.Text + "~" + rampRate.ToString(CultureInfo.InvariantCulture) + "~" + lowerLimit.ToString(CultureInfo.InvariantCulture) + "~" + upperLimit.ToString(CultureInfo.InvariantCulture) + "~" + panNumber.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
                procedures.Add(procedure[n]);
            }
            return procedures;
        }

        /// <summary>
        /// Opens the calibration template to read its layout objects, copies in the row texts,
        /// check box and radio states and the criterion, then serializes them into this form's own
        /// Test. An empty grid2RowData leaves C_DataRowInfo2 as it was in the template.
        /// </summary>
        private void SetLayoutLastUsedTemperature(string grid1RowData, string grid2RowData = "")
        {
            //Open the template so we can update it as quickly as possible. 
            var template = iiAccessor.OpenTemplateFile(
                 iiAccessor.LocalCalTemplatePath + @"\TGA.CalibrationTypes.CuriePoint.tmp");
            var test = iiAccessor.GetObjectField("Test", template);
            var objs = TAMethodHelper.GetLayoutObjects(test);
            foreach (var obj in objs)
            {
                if (obj.Name == "C_DataRowInfo")
                    obj.Text = grid1RowData;
                if (obj.Name == "C_DataRowInfo2" && grid2RowData != "")
                    obj.Text = grid2RowData;
                // Each CheckBox or RadioButton in the layout is looked up in pnlTest by the same
                // name.
                if (obj.ControlType == "CheckBox") obj.Checked = ((CheckBox)pnlTest.Controls[obj.Name]).Checked;
                if (obj.ControlType == "RadioButton") obj.Checked = ((RadioButton)pnlTest.Controls[obj.Name]).Checked;
                if (obj.Name == "L_VerificationCriteria")
                {
                    obj.Text = double.Parse(pnlTest.Controls["C_CurieText"].Text).ToString(CultureInfo.InvariantCulture);
                    // L_VerificationCriteria keeps the enabled and visible states it has on the
                    // panel.
                    obj.Enabled = pnlTest.Controls["L_VerificationCriteria"].Enabled;
                    obj.Visible = pnlTest.Controls["L_VerificationCriteria"].Visible;
                }
            }
            var ser = new System.Xml.Serialization.XmlSerializer(objs.GetType());
            var writer = new MemoryStream();
            var xwriter = new System.Xml.XmlTextWriter(writer, Encoding.UTF8);
            ser.Serialize(xwriter, objs);
            xwriter.Close();
            var layout = new UTF8Encoding().GetString(writer.ToArray());
            iiAccessor.SetObjectField("Layout", Test, new object[] { new TAStringSet(layout) });
        }

        /// <summary>
        /// Copies the cell's material into the row's CalLimit, sets that row's RampRate from C_3_0,
        /// commits and redraws, re-clamps both limits and shows the material's display name.
        /// </summary>
        private void SetReferenceMaterial(int rowIndex, DataGridView dgv)
        {
            //Get column index
            DataGridViewColumn materialColumn = dgv.Columns["ReferenceMaterial"];
            if (materialColumn != null)
            {
                int comColumnIndex = materialColumn.Index;
                var textBoxCell = dgv.Rows[rowIndex].Cells[comColumnIndex] as DataGridViewTextBoxCell;
                if (textBoxCell != null && textBoxCell.Value != null)
                {
                    if (dgv.Name == "C_DataGrid")
                        tempCalLimits[rowIndex].ReferenceMaterial = textBoxCell.Value as string;
                    else
                        tempCalLimits2[rowIndex].ReferenceMaterial = textBoxCell.Value as string;

                    //Change the lower limit/upper limit relaxing factor based on Ramp-Rate factor on the control.
                    var curRampTypeControl = pnlTest.Controls["C_3_0"];

                    // An empty C_3_0 is filled with 20 first, so the row gets 20 as its ramp rate.
                    const double defaultValue = 20.0;
                    if (string.IsNullOrEmpty(curRampTypeControl.Text))
                    {
                        curRampTypeControl.Text = defaultValue.ToString();
                    }
                    var newRampRate = Convert.ToSingle(curRampTypeControl.Text);
                    if (dgv.Name == "C_DataGrid")
                        tempCalLimits[rowIndex].RampRate = newRampRate;
                    else
                        tempCalLimits2[rowIndex].RampRate = newRampRate;
                    //write the values back the dataGridView
                    //Make sure there is no further edit.
                    dgv.EndEdit();
                    dgv.Refresh();
                    // The row is selected again after Refresh, before the limits are re-clamped.
                    dgv.Rows[rowIndex].Selected = true;

                    //Another new upper limit/lower limit will be calculated with some fomula based on the new ramp rate
                    SetLowerLimit(rowIndex, dgv);
                    SetUpperLimit(rowIndex, dgv);

                    //3rd, refresh the information controls if we have anything different with the item displayed
                    var material = textBoxCell.Value as string;
                    // A key missing from MaterialNamesIDs leaves C_SampleInfo_Name as it was.
                    if (material != null && tgaInstrument.Standards.MaterialNamesIDs.ContainsKey(material))
                    {
                        C_SampleInfo_Name.Text = tgaInstrument.Standards.MaterialNamesIDs[material];
                    }

                    //for some reasons, the DataGridView will steal the focus away even these steps were finished.
                    //So wee ask the focus to other control
                    C_SampleInfo_Name.Focus();
                    dgv.Focus();
                }
            }
        }//end SetReferenceMaterial
        /// <summary>
        /// Keeps the row's UpperLimit inside CalLimit.GetLimits() (index 0 lowest, 1 highest) and
        /// shows it in C_3_1. The value is rounded by Convert.ToInt32 for the checks, so with a
        /// range of 100 to 1000 a cell of 1000.4 counts as 1000 and is copied as is, while 1200
        /// becomes 1000 in both control and cell.
        /// </summary>
        private void SetUpperLimit(int rowIndex, DataGridView dgv)
        {
            //Get corresponding control on the UI
            var uControlIdx = pnlTest.Controls.IndexOfKey("C_3_1");
            var uControl = pnlTest.Controls[uControlIdx];
            //Get column index
            var upperlimitcolumn = dgv.Columns["UpperLimit"];
            if (upperlimitcolumn != null)
            {
                var idx = upperlimitcolumn.Index;
                //even though limit is decided on the melt temp. However this minimal range will be checked at running time.
                var range = CalLimit.GetLimits();
                if (Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) >= range[0] && Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) <= range[1])
                    uControl.Text = Convert.ToString(dgv.Rows[rowIndex].Cells[idx].Value);
                else if (Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) > range[1])
                {
                    uControl.Text = Convert.ToString(range[1]);
                    // Writing the cell raises CellValueChanged, which calls this method again and
                    // finds the value in range.
                    dgv.Rows[rowIndex].Cells[idx].Value = (float)range[1];
                }
                else if (Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) < range[0])
                {
                    uControl.Text = Convert.ToString(range[0]);
                    dgv.Rows[rowIndex].Cells[idx].Value = (float)range[0];
                }
            }
            //for some reasons, the DataGridView will steal the focus away even these steps were finished.
            //So wee ask the focus to other control
            uControl.Focus();
            dgv.Focus();
        }

        /// <summary>
        /// Same clamping as SetUpperLimit, for the LowerLimit column and C_0_0.
        /// </summary>
        private void SetLowerLimit(int rowIndex, DataGridView dgv)
        {
            //Get corresponding control on the UI
            var lControlIdx = pnlTest.Controls.IndexOfKey("C_0_0");
            var lControl = pnlTest.Controls[lControlIdx];
            //Get column index
            var lowerlimitcolumn = dgv.Columns["LowerLimit"];
            if (lowerlimitcolumn != null)
            {
                var idx = lowerlimitcolumn.Index;
                //even though limit is decided on the melt temp. However this minimal range will be checked at running time.
                var range = CalLimit.GetLimits();
                if (Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) >= range[0] && Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) <= range[1])
                    lControl.Text = Convert.ToString(dgv.Rows[rowIndex].Cells[idx].Value);
                else if (Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) > range[1])
                {
                    lControl.Text = Convert.ToString(range[1]);
                    // Writing the clamped value raises CellValueChanged once more; that pass
                    // copies it unchanged.
                    dgv.Rows[rowIndex].Cells[idx].Value = (float)range[1];
                }
                else if (Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value) < range[0])
                {
                    lControl.Text = Convert.ToString(range[0]);
                    dgv.Rows[rowIndex].Cells[idx].Value = (float)range[0];
                }
            }

            //for some reasons, the DataGridView will steal the focus away even these steps were finished.
            //So wee ask the focus to other control
            lControl.Focus();
            dgv.Focus();
        }//end SetLowerLimit
        private void SetPanNumber(int rowIndex, DataGridView dgv)
        {
            if (dgv != null)
            {
                var panCol = dgv.Columns["PanNumber"];
                if (panCol != null)
                {
                    var idx = panCol.Index;
                    var number = Convert.ToInt32(dgv.Rows[rowIndex].Cells[idx].Value);
                    // Pan numbers from 0 to 50 are kept. A negative number becomes 0, and anything
                    // above 50 becomes 25 rather than 50, so 60 turns into 25. The written number
                    // raises CellValueChanged again, and that second pass finds the value in
                    // range.
                    if (number < 0)
                        dgv.Rows[rowIndex].Cells[idx].Value = 0;
                    if (number > 50)
                        dgv.Rows[rowIndex].Cells[idx].Value = 25;
                }
                // Focus returns to the grid after the check.
                dgv.Focus();
            }
        }
        /// <summary>
        /// C_3_1 and C_0_0 are made read-only only when they are TextBox controls.
        /// </summary>
        private void SetUpperLowerControlReadOnly()
        {
            //Set upper limit.
            var uControlIdx = pnlTest.Controls.IndexOfKey("C_3_1");
            var uControl = pnlTest.Controls[uControlIdx];
            var uTextBox = uControl as TextBox;
            if (uTextBox != null)
            {
                uTextBox.ReadOnly = true;
            }
            //Set lower limit.
            var lControlIdx = pnlTest.Controls.IndexOfKey("C_0_0");
            var lControl = pnlTest.Controls[lControlIdx];
            var lTextBox = lControl as TextBox;
            if (lTextBox != null)
            {
                lTextBox.ReadOnly = true;
            }
        }//end SetUpperLowerControlReadOnly

        /// <summary>
        /// Height is the column header plus each row's height plus 1 px. Example: a 23 px header
        /// and two 22 px rows give 23 + 23 + 23 = 69. The form height is then the sample panel plus
        /// the grid's bottom edge plus 46.
        /// </summary>
        private void SetGridViewHeight(DataGridView dgv)
        {
            int rowheights = dgv.Columns[0].HeaderCell.Size.Height;
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                rowheights += dgv.Rows[i].Height + 1;
            }
            dgv.Height = rowheights;
            Height = pnlSampleInfo.Height + dgv.Bottom + 26 + 20;
        }//end SetGridViewHeight
        /// <summary>
        /// Adds a row with the default material key and C_3_0's current rate, parsed in the current
        /// culture, to the grid named by the button, then relays out the panel.
        /// </summary>
        private void AddExperimentButtonPress(object sender, EventArgs e)
        {
            //Avoid the event trigger while GUI is undergoing a lot of changes. 
            pnlTest.SuspendLayout();

            //Separate Cases, but they are same.
            DataGridView dataGrid;
            if (((Button)sender).Name == "C_AddExperiment")
            {
                dataGrid = pnlTest.Controls["C_DataGrid"] as DataGridView;
                var rampRateControlIdx = pnlTest.Controls.IndexOfKey("C_3_0");
                if (rampRateControlIdx >=0)
                {
                    // No row is added when C_3_0 is missing from the panel.
                    tempCalLimits.Add(new CalLimit("Trios.TGA.Standard.Alumel", float.Parse(pnlTest.Controls["C_3_0"].Text)));
                    SetGridViewHeight(dataGrid);
                }
            }
            else
            {
                dataGrid = pnlTest.Controls["C_DataGrid2"] as DataGridView;
                var rampRateControlIdx = pnlTest.Controls.IndexOfKey("C_3_0");
                if (rampRateControlIdx >= 0)
                {
                    tempCalLimits2.Add(new CalLimit("Trios.TGA.Standard.Alumel", float.Parse(pnlTest.Controls["C_3_0"].Text)));
                    SetGridViewHeight(dataGrid);
                }
            }
            UpdateTempCalLayout();
            pnlTest.ResumeLayout();
        }//end AddExperimentButtonPress

        /// <summary>
        /// Removes the row of the grid's current cell, which C_DataGrid_MouseDown sets from a
        /// row-header click, then keeps both remembered rows inside their grids. Example: 3 rows
        /// with row 2 remembered; after removal 2 rows remain and the index becomes min(2, 1) = 1.
        /// </summary>
        private void RemoveExperimentButtonPress(object sender, EventArgs e)
        {
            DataGridView dataGrid;
            if (((Button)sender).Name == "C_RemoveExperiment")
                dataGrid = pnlTest.Controls["C_DataGrid"] as DataGridView;
            else
                dataGrid = pnlTest.Controls["C_DataGrid2"] as DataGridView;
            if (dataGrid == null) return;
            if (dataGrid.SelectedCells.Count == 0) return;
            int idx = dataGrid.CurrentCell.RowIndex;
            ((System.Collections.IList)dataGrid.DataSource).RemoveAt(idx);
            // Both remembered rows stay rows their grids still hold (a header click sets both).
            _grid1RowSelectedIndex = Math.Min(_grid1RowSelectedIndex, ((DataGridView)pnlTest.Controls["C_DataGrid"]).RowCount - 1);
            _grid2RowSelectedIndex = Math.Min(_grid2RowSelectedIndex, ((DataGridView)pnlTest.Controls["C_DataGrid2"]).RowCount - 1);
            // With one row left, the pressed Remove button is hidden so the last row stays.
            if (((DataGridView)pnlTest.Controls[dataGrid.Name]).RowCount <= 1)
                pnlTest.Controls[((Button)sender).Name].Hide();
            //Resize the height of the secondary grid
            if (((Button)sender).Name == "C_RemoveExperiment")
                SetGridViewHeight(pnlTest.Controls["C_DataGrid"] as DataGridView);
            else
                SetGridViewHeight(pnlTest.Controls["C_DataGrid2"] as DataGridView);
            UpdateTempCalLayout();
        }//end RemoveExperimentButtonPress
        #endregion

        #region GUI
        /// <summary>
        /// For zh-CN and ja-JP UI cultures the title font is switched to regular.
        /// </summary>
        private void RemoveBold()
        {
            if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN" || Thread.CurrentThread.CurrentUICulture.Name == "ja-JP")
            {
                lblTitle.Font = new Font(lblTitle.Font, FontStyle.Regular);
            }
        }
        #endregion

        #region design panel helper
        /// <summary>
        /// The menu item's name picks the control type; the new control is placed where the context
        /// menu opened, mapped into pnlTest, gets a fixed name and the move and size handlers. The
        /// material grid item makes a DataGridView named C_DataGrid.
        /// </summary>
        private void OnAddControl(object sender, EventArgs e)
        {
            if (!(sender is ToolStripDropDownItem subMenuItem)) return;
            var ctrlName = subMenuItem.Name;
            // The menu's screen position, converted to pnlTest client coordinates.
            var curMenuPoint = pnlTest.PointToClient(new Point(contextMenu4Controls.Left, contextMenu4Controls.Top));

            Control ctrl;
            if (ctrlName == "labelToolStripMenuItem")
            {
                ctrl = new Label
                {
                    Name = "NewLabel",
                    Text = Resources.Edit_me
                };
            }
            else if (ctrlName == "buttonToolStripMenuItem")
            {
                ctrl = new Button
                {
                    Name = "NewButton",
                    Text = Resources.Name_me
                };
            }
            else if (ctrlName == "textBoxToolStripMenuItem")
            {
                ctrl = new TextBox
                {
                    Name = "NewTextBox"
                };
            }
            else if (ctrlName == "checkBoxToolStripMenuItem")
            {
                ctrl = new CheckBox
                {
                    Name = "newCheckBox",
                    Text = Resources.Edit_me
                };
            }
            else if (ctrlName == "radioButtonToolStripMenuItem")
            {
                ctrl = new RadioButton
                {
                    Name = "NewRadioButton",
                    Text = Resources.Edit_me
                };
            }
            else if (ctrlName == "comboBoxToolStripMenuItem")
            {
                ctrl = new ComboBox();
                ((ComboBox)ctrl).DropDownStyle = ComboBoxStyle.DropDownList;
                ctrl.Name = "NewComboBox";
                ctrl.Text = Resources.Edit_me;
            }
            else if (ctrlName == "materialGridToolStripMenuItem")
            {
                ctrl = new DataGridView()
                {
                    Name = "C_DataGrid"
                };
            }
            else throw new NotSupportedException(Resources.ProcedureTemplate_OnAddControl_The_control_type_has_not_been_implemented_);

            // Every new control sizes itself to its content.
            ctrl.AutoSize = true;
            ctrl.Location = curMenuPoint;
            pnlTest.Controls.Add(ctrl);
            ctrl.MouseDown += OnControlMouseDown;
            ctrl.MouseUp += OnControlMouseUp;
            ctrl.MouseEnter += OnControlMouseEnter;
            ctrl.MouseMove += OnControlMouseMove;
        }

        /// <summary>
        /// Removes the last entered control from pnlTest and forgets it; without one nothing
        /// happens.
        /// </summary>
        private void OnDeleteControl(object sender, EventArgs e)
        {
            if (_curControl == null) return;
            pnlTest.Controls.Remove(_curControl);

            _curControl = null;
        }

        private void OnHideControl(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the property form for the last entered control and copies its tooltip. A hidden
        /// control inside the design panel is then made visible and tinted with a hide mask;
        /// controls already tinted with a hide or disable mask are shown or enabled again, and any
        /// other gets the window background color.
        /// </summary>
        private void OnControlProperties(object sender, EventArgs e)
        {
            if (_curControl == null) return;

            var propertyForm = new ControlObjPropertyForm(_curControl, toolTip1);
            propertyForm.ShowDialog();
            // bypass the necessary show of ControlObjPropertyForm::Tooltip (can't be set)
            toolTip1.SetToolTip(_curControl, propertyForm.Tooltip);

            // change visibility/enable states
            if (!_curControl.Visible && IsInDesigner(_curControl.Parent))
            {
                // set visibility, may be neccessary after control was hidden
                _curControl.Visible = true;
                // An enabled control gets ColorHideMask, a disabled one ColorDisableHideMask.
                _curControl.BackColor = _curControl.Enabled ? TAMethodHelper.ColorHideMask : TAMethodHelper.ColorDisableHideMask;
            }
            else if (_curControl.BackColor == TAMethodHelper.ColorHideMask)
            {
                // indicate relevant control was hidden previously
                _curControl.Visible = true;
            }
            else if (_curControl.BackColor == TAMethodHelper.ColorDisableMask)
            {
                // indicate relevant control was disabled previously
                _curControl.Enabled = true;
            }
            else
            {
                _curControl.BackColor = SystemColors.Window;
            }
        }

        private void pnlTest_DragEnter(object sender, DragEventArgs e)
        {
            // The first format the drag data offers is the one tested.
            var formats = e.Data.GetFormats();
            // check if drag event data supported by drop target
            if (e.Data.GetDataPresent(formats[0]))
            {
                // check to turn on drag mode
                var items = (ListView.SelectedListViewItemCollection)e.Data.GetData("System.Windows.Forms.ListView+SelectedListViewItemCollection");
                // Only items dragged from methodEditListView are accepted. Data of another kind (a
                // file or text from another application) gives no collection and is refused.
                if (items != null && items[0].ListView.Name == "methodEditListView")
                {
                    // Copy effect signals that the drop will be accepted.
                    e.Effect = DragDropEffects.Copy;
                    // set the methodEditListView.IsDragging flag
                    methodEditListView.IsDragging = true;
                    return;
                }
            }
            // Anything else is refused and the list's dragging flag is cleared.
            e.Effect = DragDropEffects.None;
            methodEditListView.IsDragging = false;
        }

        /// <summary>
        /// On a drop, switches the segment list to the design accessor and edit mode, refills it
        /// against pnlTest, then re-wires move and size handlers on the resulting controls.
        /// </summary>
        private void pnlTest_DragDrop(object sender, DragEventArgs e)
        {
            var formats = e.Data.GetFormats();
            // check if drag event data supported by drop target
            if (e.Data.GetDataPresent(formats[0]))
            {
                // don't use active accessor, since we want to get segment ranges
                methodEditListView.Accessor = iiAccessor.GetDesignAccessor(null);
                methodEditListView.Editing = true;
                // use design panel
                TAMethodHelper.FillSegmentList(Segments, false, true,
                    methodEditListView.Accessor.Startup, methodEditListView, pnlTest);
                BindSizeingMoveEvents();
            }
        }

        /// <summary>
        /// linkAddSegments lies in pnlTestInfo, so its Bounds are in that panel's coordinates and
        /// the form is placed at the link's bottom-right corner on screen.
        /// </summary>
        private void linkAddSegments_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (segmentSourceForm == null || segmentSourceForm.IsDisposed)
            {
                // create source form
                methodEditListView.Accessor = iiAccessor.GetDesignAccessor(null);
                // The design accessor is used so the source form offers segment ranges for design.
                segmentSourceForm = new TAMethodSourceForm(methodEditListView.Accessor, methodEditListView);
                // show, so handle and location are valid!
                segmentSourceForm.Show();
            }
            // move to right/bottom corner of link
            var pointToScreen = new Point(linkAddSegments.Bounds.Right, linkAddSegments.Bounds.Bottom);
            segmentSourceForm.Location = pnlTestInfo.PointToScreen(pointToScreen);
            segmentSourceForm.Visible = true;
            segmentSourceForm.BringToFront();
        }

        private void methodEditListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Drags the selected items collection, which pnlTest_DragEnter recognises by its type
            // name.
            methodEditListView.DoDragDrop(methodEditListView.SelectedItems, DragDropEffects.All);
        }

        internal void OnDragEnter(object sender, DragEventArgs e)
        {
            TAMethodHelper.CallOnDragEnter(e, methodEditListView);
        }

        /// <summary>
        /// Layout is suspended while the drop is applied and the list refilled from its segments.
        /// </summary>
        internal void OnDragDrop(object sender, DragEventArgs e)
        {
            methodEditListView.SuspendLayout();

            TAMethodHelper.CallOnDragDrop(e, methodEditListView, methodEditListView.Accessor, methodEditListView.TheSegments);

            // update segment list
            TAMethodHelper.FillSegmentList(methodEditListView.TheSegments, methodEditListView.MethodModified, methodEditListView.Editing, methodEditListView.Accessor.Startup, methodEditListView, methodEditListView);

            methodEditListView.ResumeLayout();
        }
        #endregion

        /// <summary>
        /// Walks from the last control down so removals do not shift the indexes still to be
        /// visited; only "C_" and "L_" controls are removed, so sizeGrip stays.
        /// </summary>
        private void clearEditSpaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var count = pnlTest.Controls.Count;
            for (int i = count - 1; i >= 0; i--)

            {
                if (pnlTest.Controls[i].Name.StartsWith("C_") || pnlTest.Controls[i].Name.StartsWith("L_"))
                    pnlTest.Controls.RemoveAt(i);
            }
        }

        /// <summary>
        /// Kind of check only in the design panel in the NG calibration
        /// </summary>
        /// <param name="containerIn"></param>
        /// <returns></returns>
        public bool IsInDesigner(Control containerIn)
        {
            // True only for a container named pnlTest whose parent is named pnlTemplate; null or
            // parentless containers give false.
            if (containerIn == null || containerIn.Parent == null) return false;
            return containerIn.Name == "pnlTest" && containerIn.Parent.Name == "pnlTemplate";
        }
        /// <summary>
        /// Refills the opened combo's list from the instrument's standards each time it drops down;
        /// nothing happens without an instrument.
        /// </summary>
        private void cmbStandards_DropDown(object sender, EventArgs e)
        {
            if (tgaInstrument != null)
            {
                tgaInstrument.Standards.FillStandardsComboBox((ComboBox)sender);
            }
        }

        private void ShowVerCriteria()
        {
            // The layout is redone first so the criteria row has its place before it is shown.
            UpdateTempCalLayout();           
            pnlTest.Controls["L_VerifyCriteria"].Show();
            pnlTest.Controls["C_CurieText"].Show();
            pnlTest.Controls["L_CriteriaUnits"].Show();
        }

        private void HideCriteria()
        {
            pnlTest.Controls["L_VerifyCriteria"].Hide();
            pnlTest.Controls["C_CurieText"].Hide();
            pnlTest.Controls["L_CriteriaUnits"].Hide();
        }
        #region file path events

        /// <summary>
        /// After clearing, the file name is resolved again, falling back to the "savepath"
        /// preference.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Clearing the box makes ResolveFileName fall back to the preference.
            textBoxDefaultPath.Text = "";
            ResolveFileName();
        }
        /// <summary>
        /// Keeps a non-empty path box, otherwise takes the "savepath" preference, and adds a
        /// trailing backslash for ResolvedFileName, e.g. "D:\data" becomes "D:\data\", while
        /// filePath keeps the text without it. Without application settings the name stays empty
        /// and the expander shows only the prefix.
        /// </summary>
        public void ResolveFileName()
        {
            var iiDocViewApp = (MainApp.App as IDocViewApp);
            ResolvedFileName = "";
            if (iiDocViewApp != null && iiDocViewApp.Settings != null)
            {
                textBoxDefaultPath.Text = !string.IsNullOrEmpty(textBoxDefaultPath.Text) ? textBoxDefaultPath.Text : iiDocViewApp.Settings.GetPreferenceValue("savepath").ToString();
                ResolvedFileName = textBoxDefaultPath.Text;
                filePath = ResolvedFileName;
            }
            if (ResolvedFileName.Length > 0 && ResolvedFileName[ResolvedFileName.Length - 1] != '\\')
                ResolvedFileName += @"\";

            controlExpander.ExpanderText = Resources.FileNamePrefix + ResolvedFileName;
        }
        /// <summary>
        /// Shows the folder browser; on OK the box stored in the sender's Tag, set in
        /// ProcedureTemplate_Load, gets the chosen folder.
        /// </summary>
        private void buttonPathDialog_Click(object sender, EventArgs e)
        {
            UIComponents.TAFolderBrowser folderDlg = new UIComponents.TAFolderBrowser();

            DialogResult result = folderDlg.ShowDialog();
            //if user press OK, update the path box
            if (result == DialogResult.OK)
            {
                //get tag
                if (sender is Control && (sender as Control).Tag is RichTextBox)
                {
                    RichTextBox pathBox = (sender as Control).Tag as RichTextBox;
                    if (pathBox != null)
                    {
                        //show folder name
                        pathBox.Text = folderDlg.SelectedDirectory;
                    }
                    // filePath takes the chosen folder; ResolveFileName then keeps this non-empty
                    // box text.
                    if (pathBox != null) filePath = pathBox.Text;
                    ResolveFileName();
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the procedures and queues them without running. The sent-message resource holds a
        /// singular and a plural form split by "|": 1 procedure uses the first, 3 use the second
        /// with 3 filled in. Answering Yes opens the last queued procedure.
        /// </summary>
        private void queueButton_Click(object sender, EventArgs e)
        {
            var procedures = CreatCalibrationProcedure();
            if (procedures == null || procedures.Count == 0) return;
            if (iiAccessor.SendProceduresToRunningQueue(procedures, true))
            {
                int procedureCount = procedures.Count;
                string[] titles = Resources
                    .CalibrationSentToRunningQueueFormat.Split(new[] { '|' });

                if (TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationGeneratedTitle,
                        string.Format(procedureCount == 1 ? titles[0] : titles[1], procedureCount), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk, "") == DialogResult.Yes)
                {
                    var accessor = iiAccessor.GetInstAccessor(null);

                    // The last GUID in procedureGUIDs is the one opened.
                    iiAccessor.GotoProcedureInExperimentView(accessor.SelectedSequenceGuid,
                        accessor.procedureGUIDs[accessor.procedureGUIDs.Length - 1], accessor);
                }
            }
        }

        /// <summary>
        /// Builds the procedures and sends them with the run flag; the run starts only when the
        /// instrument is online, has procedure GUIDs and is in the Sleep state.
        /// </summary>
        private void btnRunCalibration_Click(object sender, EventArgs e)
        {
            var procedures = CreatCalibrationProcedure();
            if (procedures == null || procedures.Count == 0) return;
            if (iiAccessor.SendProceduresToRunningQueue(procedures, false))
            {
                var accessor = iiAccessor.GetInstAccessor(null);
                if (accessor != null && !accessor.Startup.InstOffline && accessor.procedureGUIDs.Length > 0 && accessor.Startup.InstrumentState == ProcedureState.Sleep)
                {
                    // The first procedure GUID is scheduled before the sequence starts.
                    accessor.SetScheduledProcedure(accessor.procedureGUIDs[0]);
                    accessor.StartRunSequence(accessor.Startup);
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationStartTitle,
                        Resources.CalitionStartedMessage, MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk, "");
                }
            }
        }

        /// <summary>
        /// Only a missing list (no instrument) is held back; an empty one goes to ScheduleForm
        /// exactly as built.
        /// </summary>
        private void scheduleButton_Click(object sender, EventArgs e)
        {
            // Hands the built list to ScheduleForm.ScheduleSequence.
            var procedures = CreatCalibrationProcedure();
            if (procedures == null) return;
            ScheduleForm.ScheduleSequence(procedures);
        }
        #endregion
    }//end class
}//end namespace
