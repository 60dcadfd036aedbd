/*
 * Hosts the sample-information editor of an experiment form. It binds its text boxes and combo
 * boxes to instrument sample fields through SampleInfoRpcDataLink, and it builds a data file name
 * from a save folder and a token template. The constructor subscribes to procedure-status,
 * selected-procedure and accessor-change events, and DisposeMain removes the same handlers. When
 * the selected procedure or accessor changes, the form pulls all fields from the accessor,
 * reapplies any stored layout, resolves the file name and then recomputes which controls are
 * editable. Folder and template are stored together as one "path;template" string in
 * textBoxInstrumentFilePath, which ResolveFileName writes and the get-completed handler splits
 * back apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Deployment.Application;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Misc.CustomControls;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalInstruments.NGInstInterface;
using CalroVex.ThermalResources.Properties;
using CalroVex.UIComponents;
using CalroVex.Utils;
using static CalroVex.Utils.MainApp;
using System.Reflection;
using CalroVex.PublicInterfaces.Guardian;
using System.Globalization;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// The public table-view hooks and BarButtonClicked let an outside table view trigger refreshes
    /// of this form.
    /// </summary>
    public class SampleInfoForm : System.Windows.Forms.Form, ITATableViewEvents
    {
        /// <summary>
        /// Accessor the form reads from and writes to. Handlers replace it with the sender of
        /// accessor and procedure events, so later reads go to whichever accessor raised the latest
        /// change.
        /// </summary>
        private iiAccessor accessor;
        /// <summary>
        /// True only while OnSelectedProcedureChanged loads every field. The TextChanged and
        /// Validated events fired by that load then skip ResolveFileName, and a single resolve runs
        /// once the load is done.
        /// </summary>
        private bool gettingAllData;
        /// <summary>
        /// Snapshot of text, location, size, visibility and read-only state, taken by SetLayout
        /// before it applies a stored layout. ResetLayout restores from it and clears it. While it
        /// is non-empty SetLayout does nothing, so two layouts are never stacked on each other.
        /// </summary>
        private List<ControlObj> orgLayout;
        /// <summary>
        /// Supplies the token values and, for a TGAInstrument, the list of standards shown in
        /// cmbStandard.
        /// </summary>
        private readonly IThermalInstrument instrument;

        /// <summary>
        /// GUID of the procedure last handled by OnSelectedProcedureChanged. OnFormLoad and
        /// OnFormVisible compare it with the accessor's selection to decide whether to reload.
        /// </summary>
        public string procedureGuid { get; private set; }
        
        /// <summary>
        /// Exposes the standards combo so code outside the form can reach it.
        /// </summary>
        public ComboBox CmbStandard
        {
            
            get
            {
                return cmbStandard;
            }
        }

        /// <summary>
        /// mainExpForm is only checked for null, after the accessor and instrument fields are
        /// already assigned. A non-null parent makes this a non-top-level child placed inside that
        /// panel; a null parent leaves it as a sizable top-level window.
        /// </summary>
        public SampleInfoForm(Panel parent, Form mainExpForm, iiAccessor accessor, IThermalInstrument instrument)
        {
            this.accessor = accessor;
            this.instrument = instrument;

            if(mainExpForm == null)
                throw new ArgumentNullException("mainExpForm");

            InitializeComponent();
            if (parent != null)
            {
                this.SetTopLevel(false);// Specifies if Form displays as an application and not as a child
                parent.Controls.Add(this);
            }
            else
                this.FormBorderStyle = FormBorderStyle.Sizable;

            //  Turn on double buffering, so that the form will not flicker when updating
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            //  Add handler to buttonPathDialog.
            buttonPathDialog.Tag = textBoxDefaultPath;
            // The path button's Tag points at textBoxDefaultPath, so buttonPathDialog_Click knows
            // which RichTextBox receives the chosen folder.
            buttonPathDialog.Click += new System.EventHandler(buttonPathDialog_Click);

            //  Reset the filetemplate 
            textBoxDefaultTemplate.Text = "";
            // Update the read-only state when the ProcedureStatus was updated
            if(accessor.IsInstAccessor())
            {
                // Only an instrument accessor subscribes to the shared ProcedureStatus object.
                // DisposeMain removes this handler under the same test.
                TAStringSet ts = iiAccessor.GetStatusObject("ProcedureStatus") as TAStringSet;
                if(ts != null)
                {
                    ts.ValueChanged += status_ValueChanged;
                }
            }

            // Hook-up the instrument dataset's event listener :
            if(!accessor.IsDataFileAccessor())
            {
                // The instrument accessor and the design accessor for the same startup both report
                // selection changes to one handler, which then adopts whichever accessor raised
                // the event.
                iiAccessor instAccessor = iiAccessor.GetInstAccessor(accessor.Startup);
                if(instAccessor != null)
                    instAccessor.SelectedProcedureChanged += OnSelectedProcedureChanged;

                instAccessor = iiAccessor.GetDesignAccessor(accessor.Startup);
                if(instAccessor != null)
                    instAccessor.SelectedProcedureChanged += OnSelectedProcedureChanged;

                // ParentForm is resolved through the panel this form was just added to. If no
                // experiment form contains that panel yet, the result is null and no
                // InstAccessorChanged hook is made.
                NGExperimentForm experimentForm = this.ParentForm as NGExperimentForm;
                if(experimentForm != null)
                {
                    //Add Handler for InstAccessorChanged event for NG TGA/MTGA
                    experimentForm.InstAccessorChanged += SampleInfoForm_InstAccessorChanged;
                }
            }

            buttonTokens.Click += new System.EventHandler(buttonTokens_Click);

            // Applies only when a user manager exists and the current user lacks the file-path
            // setting. UpdateFileNameTextBoxes and the get-completed handler can later set
            // textBoxDefaultPath.Enabled again.
            if(MainApp.App.Guardian != null && !MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.SetFilePathInExperimentFormSettingGuid))
            {
                flowLayoutPanel2.Enabled = false;
                flowLayoutPanel1.Enabled = false;
                textBoxDefaultPath.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the event raised from the NG TGA/MTGA InstAccessor when it was changed, e.g. by opening a new data file.
        /// </summary>
        void SampleInfoForm_InstAccessorChanged(object sender, EventArgs e)
        {
            // Adopts the accessor that raised the change. The refresh block below runs only when
            // the cast succeeds.
            accessor = sender as iiAccessor;

            if(accessor != null)
            {
                // A returned accessor may hold sequences with none selected. Picking the first one
                // gives CurrentSampleInfo something to resolve against before the load below.
                if(accessor.CurrentSequence == null && accessor.sequenceGUIDs.Length > 0)
                {
                    //accessor instacne has changed by the instrument comes back. but there is no sequencd selected.
                    accessor.SelectedSequenceGuid = accessor.sequenceGUIDs[0];
                }

                if(accessor.CurrentSampleInfo != null)
                {
                    SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
                }
                // With no procedures at all, the linked fields are cleared instead of keeping the
                // previous accessor's values.
                if(accessor.procedureGUIDs.Length == 0)
                    SampleInfoRpcDataLink.ClearAllData();//no procudure
            }

            // Values and layout are refreshed first, then the editable state is computed from the
            // new accessor.
            setControlValues();
            SetFormControlsReadOnly();
        }

        /// <summary>
        /// Any change of the shared procedure status re-evaluates which controls are editable.
        /// </summary>
        private void status_ValueChanged(object sender, TADataSet<string>.DataSetValueChangedEventArgs e)
        {
            SetFormControlsReadOnly();
        }

        private void OnTableViewDataChanged(Object sender, ProcedureContentChangedEventArgs e)
        {
            // Adopts the table view's accessor if it differs. Changes to other procedures, or
            // changes made while experiment view updates are suppressed, are ignored.
            if(sender is iiAccessor && !object.Equals(accessor, sender as iiAccessor)) accessor = sender as iiAccessor;
            if(e.ProcGuid != accessor.SelectedProcedureGuid
                || iiAccessor.NoExperimentViewUpdate)
                return;

            if(accessor != null)
                SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
            setControlValues();
        }

        private void buttonTokens_Click(object sender, EventArgs e)
        {
            // The template box itself is handed to the dialog. Any edit the dialog makes there
            // fires OnTokenEditChanged and re-resolves the name.
            using(TokenDialog dialog = new TokenDialog(textBoxDefaultTemplate))
                dialog.ShowDialog(this);
        }

        private void buttonPathDialog_Click(object sender, System.EventArgs e)
        {
            TAFolderBrowser Dialog = new TAFolderBrowser();
            DialogResult result = Dialog.ShowDialog();

            if(result == System.Windows.Forms.DialogResult.OK)
            {
                // Only a sender whose Tag is a RichTextBox is handled. The chosen folder goes into
                // that box, and the resolve that follows also saves the combined path string.
                if(sender is Control && (sender as Control).Tag is RichTextBox)
                {
                    RichTextBox control = (sender as Control).Tag as RichTextBox;
                    if(control != null)
                    {
                        control.Text = Dialog.SelectedDirectory;
                    }

                    ResolveFileName();
                }
            }
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            // Without current sample info nothing is loaded, but the expander is still collapsed
            // and the read-only test below still runs.
            if(accessor.CurrentSampleInfo != null)
            {
                SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
                setControlValues();
            }

            // Starts with the file-name details collapsed. OnExpanderFileNameChanged keeps
            // panelFileTemplate's visibility in step with this state.
            controlExpander.ExpandedState = false;

            //in RO mode,we will always get empty accessor
            if(accessor.IsDataFileAccessor() ||
                string.IsNullOrEmpty(accessor.SelectedProcedureGuid))
                SetFormControlsReadOnly();
        }

        /// <summary>
        /// Data-file accessors never follow selection changes. While the method editor form is open
        /// in editing mode, events from an accessor other than the current one are ignored, so this
        /// form stays on the procedure being edited.
        /// </summary>
        private void OnSelectedProcedureChanged(object sender, GUIDChangedEventArgs e)
        {
            if(accessor.IsDataFileAccessor())
                return;

            object methodForm = Application.OpenForms["TAMethodForm"];
            if(methodForm != null &&
                ((bool)iiAccessor.GetObjectProperty("EditingMode", methodForm) && accessor != (sender as iiAccessor)))
                return;

            if(sender != null && accessor != (sender as iiAccessor))
                accessor = sender as iiAccessor;

            procedureGuid = e.currentGuid;
            // Without a current procedure object, the selection is cleared and then set to
            // procedureGuid. The final assignment is therefore never a same-value write.
            if(accessor != null && accessor.CurrentProcedure == null)
            {
                accessor.SelectedProcedureGuid = "";
                accessor.SelectedProcedureGuid = procedureGuid;
            }

            // An empty GUID means no procedure: the fields are cleared and editability is
            // recomputed from the accessor's state.
            if(string.IsNullOrEmpty(e.currentGuid))
            {
                SampleInfoRpcDataLink.ClearAllData();
                SetFormControlsReadOnly();
            }
            else
            {
                try
                {
                    // Suppresses OnTokenEditChanged while the fields load; the ResolveFileName
                    // call after the load then uses the final values.
                    gettingAllData = true;
                    if(accessor != null)
                    {
                        SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
                        // When the standards combo is shown, its text follows the sample name as
                        // mapped by GetInstString.
                        if(cmbStandard.Visible)
                        {
                            cmbStandard.Text = accessor.GetInstString(C_SampleInfo_Name.Text);
                        }
                    }
                    gettingAllData = false;
                    ResolveFileName();
                }
                catch(Exception ex)
                {
                    // A failed load clears the flag too, so later token edits still re-resolve.
                    gettingAllData = false;
                    MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 3502, "OnSelectedProcedureChanged function call failed.", ex, false);
                }

                // After every non-empty selection the parent experiment form is told the run state
                // may have changed.
                NGExperimentForm experimentForm = this.ParentForm as NGExperimentForm;
                if(experimentForm != null)
                {
                    experimentForm.RunStateChanged();
                }
                SetFormControlsReadOnly();
            }
        }

        /// <summary>
        /// Layout is reset before new values are written, so every control starts from its original
        /// state. The layout is then applied again from the new sample info. The parent's namespace
        /// label is emptied when no procedure or sequence is selected.
        /// </summary>
        private void setControlValues()
        {
            ResetLayout();
            SampleInfoRpcDataLink.SetControlValues();
            SetLayout();

            NGExperimentForm experimentForm = this.ParentForm as NGExperimentForm;
            if(experimentForm != null)
            {
                if(string.IsNullOrEmpty(accessor.SelectedProcedureGuid) || string.IsNullOrEmpty(accessor.SelectedSequenceGuid))
                {
                    experimentForm.lblNamespace.Text = "";
                }
                else
                {
                    // A non-instrument accessor reports Design. An instrument accessor reports the
                    // running queue when the sequence GUID is the literal "ExperimentQueue", and
                    // incomplete otherwise. For example, run 3 in that sequence is formatted with
                    // StringRunningQueue.
                    string location = !accessor.IsInstAccessor()
                        ? Resources.Design
                        : accessor.SelectedSequenceGuid == "ExperimentQueue" ? Resources.StringRunningQueue : Resources.StringIncomplete;
                    experimentForm.lblNamespace.Text = string.Format(Resources.StringFormat_Run__0__in_the__1_,
                        iiAccessor.GetRunNoByProcGuid(accessor, accessor.SelectedProcedureGuid), location);
                }
            }
        }

        /// <summary>
        /// Controls are found by name among the form's direct Controls only, so controls nested in
        /// panels are not restored. The list is cleared so the next SetLayout takes a fresh
        /// snapshot.
        /// </summary>
        public void ResetLayout()
        {
            if(orgLayout == null || orgLayout.Count == 0)
                return;

            foreach(ControlObj controlObj in orgLayout)
            {
                Control control = this.Controls[controlObj.Name];
                if(control != null)
                {
                    control.Text = controlObj.Text;
                    control.Location = controlObj.Location;
                    control.Size = controlObj.Size;
                    control.Visible = controlObj.Visible;
                    if(control is TextBox)
                        (control as TextBox).ReadOnly = controlObj.ReadOnly;
                }
            }
            orgLayout.Clear();
        }

        public void SetLayout()
        {
            // Skips when the form is hidden or a snapshot is already held. orgLayout is replaced
            // with an empty list before the early returns, so a sample without a layout leaves
            // nothing for ResetLayout to restore.
            if(!this.Visible || (orgLayout != null && orgLayout.Count > 0))
                return;

            orgLayout = new List<ControlObj>();
            if(accessor.CurrentSampleInfo == null)
                return;

            TAStringSet layoutField = iiAccessor.GetObjectField("Layout", accessor.CurrentSampleInfo) as TAStringSet;
            if(layoutField == null)
                return;

            string layoutXml = layoutField.value;
            if(string.IsNullOrEmpty(layoutXml))
                return;

            // The Layout field holds an XML-serialized List<ControlObj>. Each matched control's
            // current state is captured first, and then only its Visible and ReadOnly values are
            // taken from the stored entry.
            List<ControlObj> layout = iiAccessor.DeserializeXmlStringToObject(typeof(List<ControlObj>), layoutXml,
                accessor.Startup.InstType, accessor.IsDataFileAccessor()) as List<ControlObj>;
            if(layout == null)
                return;

            foreach(ControlObj controlObj in layout)
            {
                Control control = this.Controls[controlObj.Name];
                if(control != null)
                {
                    orgLayout.Add(new ControlObj(control, toolTip1));
                    control.Visible = controlObj.Visible;
                    if(control is TextBox)
                        (control as TextBox).ReadOnly = controlObj.ReadOnly;
                }
            }
        }

        private void OnButtonBrowseDataFile(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = Resources.OpenThermalDataFileFilter,
                InitialDirectory = textBoxDefaultPath.Text,
                FileName = "",
                Title = Resources.PleaseEnterFileName,
                CheckFileExists = false
            };

            if(dialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDefaultPath.Text = dialog.FileName;
                if(!textBoxDefaultPath.ReadOnly)
                    textBoxDefaultPath.Focus();
                else
                    SampleInfoRpcDataLink.ValidateAndSave(textBoxDefaultPath, false);
            }
        }

        /// <summary>
        /// Clearing the folder makes ResolveFileName fall back to the "savepath" preference.
        /// UpdateFileNameTextBoxes then splits the stored path string into the boxes again.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            textBoxDefaultPath.Text = "";
            ResolveFileName();
            UpdateFileNameTextBoxes();
        }

        private void OnSetServerDataCompleted(object sender, EventArgs e)
        {
            accessor.InformProcedureContentChanged(this, "", accessor.SelectedSequenceGuid, accessor.SelectedProcedureGuid);
        }

        /// <summary>
        /// Keeps the template panel's visibility equal to the expander's expanded state.
        /// </summary>
        private void OnExpanderFileNameChanged(object sender, EventArgs e)
        {
            panelFileTemplate.Visible = controlExpander.ExpandedState;
        }

        /// <summary>
        /// Must be paired with UnhookTableViewEvent on the same view to remove this handler again.
        /// </summary>
        public void HookTableViewEvent(TATableViewForm tableView)
        {
            if(tableView != null)
                tableView.TableViewDataChanged += OnTableViewDataChanged;
        }

        public void UnhookTableViewEvent(TATableViewForm tableView)
        {
            if(tableView != null)
                tableView.TableViewDataChanged -= OnTableViewDataChanged;
        }

        /// <summary>
        /// Splits the stored path string first. It then catches up with any selection made before
        /// the form loaded, passing the old and the new GUID. A resolve runs only if none has
        /// produced a name yet.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            UpdateFileNameTextBoxes();
            if(this.procedureGuid != accessor.SelectedProcedureGuid)
            {
                this.OnSelectedProcedureChanged(accessor, new GUIDChangedEventArgs(procedureGuid, accessor.SelectedProcedureGuid));
                SetLayout();
            }
            if(String.IsNullOrEmpty(ResolvedFileName))
                ResolveFileName();
        }

        /// <summary>
        /// On becoming visible, an empty or stale selection is replaced by the first procedure. For
        /// example, a selected GUID missing from procedureGUIDs becomes procedureGUIDs[0]; the same
        /// catch-up as in OnFormLoad then runs.
        /// </summary>
        private void OnFormVisible(object sender, EventArgs e)
        {
            if(!Visible) return;

            if(accessor.procedureGUIDs.Length == 0)
                return;

            if(accessor.SelectedProcedureGuid == "" ||
                iiAccessor.GetIndexFromStringArray(accessor.procedureGUIDs, accessor.SelectedProcedureGuid) < 0
                )
                accessor.SelectedProcedureGuid = accessor.procedureGUIDs[0];

            if(this.procedureGuid != accessor.SelectedProcedureGuid)
            {
                this.OnSelectedProcedureChanged(accessor, new GUIDChangedEventArgs(procedureGuid, accessor.SelectedProcedureGuid));
                SetLayout();
            }
        }

        /// <summary>
        /// Full path built by ResolveFileName: the folder with a trailing backslash, then the
        /// resolved template or the default name, then ".tri".
        /// </summary>
        public string ResolvedFileName { get; set; }

        /// <summary>
        /// Example: "c:\data;&lt;samplename&gt;" puts "c:\data" in the path box and
        /// "&lt;samplename&gt;" in the template box and enables both. A value without ";" is taken
        /// as a finished file name and disables both boxes. A blank value changes nothing.
        /// </summary>
        private void UpdateFileNameTextBoxes()
        {
            if(!String.IsNullOrEmpty(textBoxInstrumentFilePath.Text.Trim()))
            {
                //if fileTemplate is empty then the filename string will not contain ";", 
                //so we need to populate the textBoxDefaultPath and textBoxDefaultTemplate accordingly 
                if(!textBoxInstrumentFilePath.Text.Contains(";"))
                {
                    ResolvedFileName = textBoxInstrumentFilePath.Text;
                    textBoxDefaultPath.Enabled = false;
                    textBoxDefaultTemplate.Enabled = false;
                }
                else
                {
                    string[] fileNameParts = textBoxInstrumentFilePath.Text.Split(';');
                    textBoxDefaultPath.Text = fileNameParts[0];
                    if(fileNameParts.Length > 1)
                        textBoxDefaultTemplate.Text = fileNameParts[1];

                    textBoxDefaultPath.Enabled = true;
                    textBoxDefaultTemplate.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Does nothing without current sample info. An empty path box falls back to the "savepath"
        /// preference, and an empty template box falls back to "savefilenametemplate".
        /// </summary>
        public void ResolveFileName()
        {
            if(accessor.CurrentSampleInfo != null)
            {
                string SaveDataFilePath;
                string FileNameTemplate = "";

                IDocViewApp app = MainApp.App as IDocViewApp;
                if(app != null)
                {
                    ResolvedFileName = !String.IsNullOrEmpty(textBoxDefaultPath.Text) ? textBoxDefaultPath.Text : app.Settings.GetPreferenceValue("savepath").ToString();
                    // The backslash is added only if it is missing, so "C:\Data" becomes
                    // "C:\Data\" and "C:\Data\" stays unchanged.
                    if(ResolvedFileName.Length > 0)
                        if(ResolvedFileName[ResolvedFileName.Length - 1] != '\\')
                            ResolvedFileName += '\\';

                    FileNameTemplate = !String.IsNullOrEmpty(textBoxDefaultTemplate.Text) ? textBoxDefaultTemplate.Text : app.Settings.GetPreferenceValue("savefilenametemplate").ToString();
                }

                // The bare folder is kept before the file part is appended, so it can be written
                // back into the path box.
                SaveDataFilePath = ResolvedFileName;

                // Tokens are resolved against the current procedure, using the experiment start
                // time for a data file and the current time otherwise.
                string fileNameResult =
                    FileNamingHelper.ResolveTokensToString(FileNameTemplate, accessor.CurrentProcedure,
                        accessor.IsDataFileAccessor() ? accessor.AttachedDataFileInfo.ExperimentStartTime : DateTime.Now);
                fileNameResult = fileNameResult.Trim();
      
                // Example: folder "C:\Data\" with a template that resolves to "Sample1" gives
                // "C:\Data\Sample1.tri". A blank result uses FileNamingHelper.DefaultFileName
                // instead.
                ResolvedFileName += !String.IsNullOrEmpty(fileNameResult) ? fileNameResult : FileNamingHelper.DefaultFileName;
                ResolvedFileName += ".tri";
                controlExpander.ExpanderText = Resources.FileNamePrefix + ResolvedFileName;

                textBoxDefaultPath.Text = SaveDataFilePath;
                
                // The stored value is the lower-cased "path;template". It is written and saved
                // only when it differs from the bound box, so repeated resolves do not save each
                // time. A value of just ";" (both parts empty) is stored as an empty string.
                string valueToSave = textBoxDefaultPath.Text.ToLower() + ";" + textBoxDefaultTemplate.Text.ToLower();
                if(valueToSave != textBoxInstrumentFilePath.Text)
                {
                    textBoxInstrumentFilePath.Text = valueToSave == ";" ? "" : valueToSave;
                    SampleInfoRpcDataLink.ValidateAndSave(textBoxInstrumentFilePath, false);
                }
            }
        }

        private string ResolveTokensToString(string nameTemplateString)
        {
            while(nameTemplateString.Contains("<") || nameTemplateString.Contains(">"))
            {
                int startIndex = nameTemplateString.IndexOf('<');
                int endIndex = nameTemplateString.IndexOf('>');
                if(endIndex != -1 && startIndex != -1 && endIndex > startIndex)
                {
                    string replaceToken = nameTemplateString.Substring(startIndex + 1, endIndex - startIndex - 1);
                    string newToken = "";
                    switch (replaceToken.ToLower())
                    {
                        case "holder":
                            newToken = this.cbPanType.Text;
                            break;
                        case "instrumenttype":
                            newToken = instrument.InstrumentTypeName.ToString(CultureInfo.InvariantCulture);
                            break;
                        case "instrumentserialnumber":
                            newToken = instrument.SerialNumber.ToString(CultureInfo.InvariantCulture);
                            break;
                        case "operator":
                            newToken = this.txOperator.Text;
                            break;
                        case "project":
                            newToken = this.txProject.Text;
                            break;
                        case "samplename":
                            newToken = this.C_SampleInfo_Name.Text;
                            break;
                        case "date":
                            newToken = DateTime.Now.ToShortDateString();
                            break;
                        case "instrumentname":
                            newToken = instrument.Name.ToString(CultureInfo.InvariantCulture);
                            break;
                        case "runnumber":
                            newToken = ((IDocViewApp)MainApp.App).Settings.GetPreferenceValue("runNumber").ToString();
                            break;
                    }

                    if (!String.IsNullOrEmpty(newToken))
                    {
                        newToken = FileUtils.RemoveInvalidPathChars(newToken, false);
                    }

                    nameTemplateString = nameTemplateString.Replace(nameTemplateString.Substring(startIndex, endIndex - startIndex + 1), newToken);
                }
                else
                {
                    // Remove any trailing < or >
                    if(endIndex != -1)
                        nameTemplateString = nameTemplateString.Replace(nameTemplateString.Substring(endIndex, 1), "");

                    if(startIndex != -1)
                        nameTemplateString = nameTemplateString.Replace(nameTemplateString.Substring(startIndex, 1), "");
                }
            }

            return nameTemplateString;
        }

        /// <summary>
        /// Wired to TextChanged of the template box and the pan type combo, and to Validated of the
        /// name, operator and project boxes. Each such edit re-resolves the name and may save the
        /// path string.
        /// </summary>
        private void OnTokenEditChanged(object sender, EventArgs e)
        {
            if(gettingAllData)
                return;

            ResolveFileName();
        }

        /// <summary>
        /// readOnly comes from the accessor. Only for a closed data file are sample size, operator,
        /// project and comments kept as exceptions, and the sample name becomes editable. In every
        /// other case the sample size controls are hidden.
        /// </summary>
        public void SetFormControlsReadOnly()
        {
            bool readOnly = accessor.ShouldFormReadOnly();
            bool nameReadOnly = readOnly;
            bool preWeighVisible = false;

            List<string> dataFileRWControls = new List<string>();

            //in DF should only allow user to edit sample size, operator, project and comments
            if(readOnly && accessor.IsDataFileAccessor() && accessor.AttachedDataFileInfo.IsClosed)
            {
                dataFileRWControls.Add("Instrument.Sequences.Procedures.SampleInfo.SampleSize");
                dataFileRWControls.Add("Instrument.Sequences.Procedures.SampleInfo.Operator");
                dataFileRWControls.Add("Instrument.Sequences.Procedures.SampleInfo.Project");
                dataFileRWControls.Add("Instrument.Sequences.Procedures.SampleInfo.Comments");
                //Defect 8809 : issue with exportoptions window accessing Methodand SampleInfor forms in the Data file accessor
                nameReadOnly = false;

                double preweighValue;
                // Pre-weight controls appear only for a closed data file whose pre-weight text
                // parses, in the current culture, to a value above 1e-20. Text that fails to parse
                // yields 0 and keeps them hidden.
                double.TryParse(this.txSamplePreWeight.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out preweighValue);
                if(preweighValue > 1e-20)
                {
                    preWeighVisible = true;
                }
            }
            else
            {
                this.txSampleSize.Visible = false;
                this.lbltxSampleSize.Visible = false;
                this.lblSampleSize.Visible = false;
            }

            this.txSamplePreWeight.Visible = preWeighVisible;
            this.lbltxSamplePreWeight.Visible = preWeighVisible;
            this.lblSamplePreWeight.Visible = preWeighVisible;

            // thisReadOnly holds the Enabled value. Every linked control is enabled when the form
            // is editable. When the form is read-only, a control stays enabled only if its linked
            // FieldInfo matches one of the exception fields.
            foreach(Control control in SampleInfoRpcDataLink.ControlInfoDic.Keys)
            {
                // Value of this control's readOnly flag
                bool thisReadOnly = !readOnly;

                // Get interface FieldInfo dictionary for this experiment type
                Dictionary<string, System.Reflection.FieldInfo> interfacedic = CalroVex.XmlRpc.TAXmlRpcProxyBase.GetInterfaceFieldInfoDic(accessor.Startup.InstType, accessor.IsDataFileAccessor());

                // If interface FieldInfo is readOnly, search for its name in the list of exceptions
                if(readOnly && interfacedic != null)
                {
                    // Loop through all data file read write controls
                    foreach(string rwcontrol in dataFileRWControls)
                    {
                        // Get FieldInfo for this read write control
                        System.Reflection.FieldInfo fieldInfo = interfacedic[rwcontrol];
                        // If this FieldInfo is on the list of exceptions, set this control RO flag to false
                        if(SampleInfoRpcDataLink.ControlInfoDic[control].LinkedFieldInfo == fieldInfo)
                        {
                            thisReadOnly = true;
                            break;
                        }
                    }
                }
                control.Enabled = thisReadOnly;
            }

            // The file-template panel is disabled whenever the form is read-only, whatever the
            // exception list holds.
            panelFileTemplate.Enabled = !readOnly;

            // Standard and sample name fields
            ShowHideSampleStandardControls(readOnly, nameReadOnly);
        }

        /// <summary>
        /// When called off the UI thread it re-posts itself there and returns, so the reload and
        /// the editability update run on the UI thread.
        /// </summary>
        public void RunStateChanged()
        {
            //If form LO, set all controls to read only
            if(accessor != null)
            {
                if(MainApp.App.InvokeRequiredForUI)
                    MainApp.App.BeginInvokeForUI(new NoParametersDelegate(RunStateChanged));
                else
                {
                    SampleInfoRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentSampleInfo, true);
                    SetFormControlsReadOnly();
                }
            }
        }

        /// <summary>
        /// Sets visibility for combo-box and textfield for sample name
        /// </summary>
        /// <param name="readOnly">Indicates whether to set controls to read only</param>
        private void ShowHideSampleStandardControls(bool readOnly, bool nameReadOnly)
        {
            // With test info, calibration mode is detected from an "_InstrumentMode" value ending
            // in ".InstrumentMode.Calibration"; without test info the plain name box is shown.
            if(accessor.CurrentTestInfo != null)
            {
                string mode = iiAccessor.GetObjectProperty("_InstrumentMode", accessor.CurrentTestInfo) as string;
                bool isCalibrationMode = (mode != null) && mode.EndsWith(".InstrumentMode.Calibration");

                TAStringSet templateName = iiAccessor.GetObjectField("TemplateName", accessor.CurrentTestInfo) as TAStringSet;
                if(templateName != null)
                {
                    // Per US 789/2668 variation on a standard temp programs will not trigger the std dropdown
                    // Also skip over Custom and NonTargeted
                    bool templateIsCalibration = !(templateName.value.EndsWith("Types.CuriePoint") &&
                        (templateName.value != "Common.Template.Custom")) || !templateName.value.Contains(".");
                    bool showStandard = !readOnly &&
                        (isCalibrationMode || templateName.value.EndsWith("Types.CuriePoint")) &&
                        !templateIsCalibration;
                    cmbStandard.Visible = showStandard;
                    C_SampleInfo_Name.Visible = !showStandard;

                    // Allow edits unless already in an running experiment or is calibration
                    if(!showStandard && !nameReadOnly && !isCalibrationMode)
                        C_SampleInfo_Name.Enabled = true;
                }

                // TFS 32798 Need to regenerate the standards list every time the user clicks on a different sample, format could have changed.
                if(instrument is TGAInstrument && ((TGAInstrument)instrument).StandardsItems.Count != cmbStandard.Items.Count - 1)
                {
                    TGAInstrument ngTGA = instrument as TGAInstrument;
                    ngTGA.Standards.FillStandardsComboBox(cmbStandard);
                }

                // Selects the entry that exactly matches the mapped sample name. With no match
                // FindStringExact returns -1, which clears the selection.
                cmbStandard.SelectedIndex = cmbStandard.FindStringExact(accessor.GetInstString( C_SampleInfo_Name.Text));
                C_SampleInfo_Name.ReadOnly = nameReadOnly || isCalibrationMode;
            }
            else
            {
                cmbStandard.Visible = false;
                C_SampleInfo_Name.Visible = true;
                C_SampleInfo_Name.ReadOnly = nameReadOnly;
            }
        }

        /// <summary>
        /// After the link reads server data, the stored "path;template" string is split into the
        /// two boxes with the template upper-cased, or both boxes are cleared when it is empty. The
        /// name is then re-resolved, which compares against the lower-cased stored form.
        /// </summary>
        private void SampleInfoRpcDataLink_GetServerDataCompleted(object sender, EventArgs e)
        {
            UpdateFileNameTextBoxes();

            bool textBoxEnabled = textBoxDefaultPath.Enabled;
            textBoxDefaultPath.Enabled = false;
            if(!String.IsNullOrEmpty(textBoxInstrumentFilePath.Text))
            {
                string[] result = textBoxInstrumentFilePath.Text.Split(';');
                textBoxDefaultPath.Text = result[0];

                if(result.Length > 1)
                    textBoxDefaultTemplate.Text = result[1].ToUpper();
            }
            else
            {
                textBoxDefaultTemplate.Text = "";
                textBoxDefaultPath.Text = "";
            }

            textBoxDefaultPath.Enabled = textBoxEnabled;
            ResolveFileName();
        }

        /// <summary>
        /// Commits with no selection are ignored. The name field is first reloaded from the
        /// accessor when the link's last result belongs to a different sample info. Picking the
        /// setup entry restores the combo to the current name and opens the standards options
        /// dialog. Any other pick takes the StandardsDic key at the same index, so combo items must
        /// follow the dictionary's key order.
        /// </summary>
        public void cmbStandard_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if(comboBox == null || comboBox.SelectedIndex < 0)
                return;

            TGAInstrument ngTGA = instrument as TGAInstrument;
            if(ngTGA != null)
            {
                if(!accessor.CurrentSampleInfo.Equals(SampleInfoRpcDataLink.ControlInfoDic[C_SampleInfo_Name].RpcMethodResult))
                    SampleInfoRpcDataLink.GetDataFromAccessor(accessor, accessor.CurrentSampleInfo, C_SampleInfo_Name, false, true);

                string[] keys = new string[ngTGA.Standards.StandardsDic.Count + 1];
                ngTGA.Standards.StandardsDic.Keys.CopyTo(keys, 0);

                if(comboBox.Items[comboBox.SelectedIndex] as string == Resources.SetupStandards)
                {
                    comboBox.Text = C_SampleInfo_Name.Text;
                    comboBox.SelectedIndex = comboBox.FindStringExact(accessor.GetInstString( C_SampleInfo_Name.Text));
                    iiAccessor.ShowOptionsDialog("OptionDSCStandards");
                    return;
                }
                else
                {
                    iiAccessor.SetObjectProperty("value", C_SampleInfo_Name.Tag, new object[] { keys[comboBox.SelectedIndex] });
                    C_SampleInfo_Name.Text = keys[comboBox.SelectedIndex];
                }
            }
            iiAccessor.SetObjectProperty("value", C_SampleInfo_Name.Tag, new object[] { "" });
            SampleInfoRpcDataLink.ValidateAndSave(C_SampleInfo_Name, false);
        }

        /// <summary>
        /// For a TGA instrument the standards are refilled on every drop-down, and the combo text
        /// is then reset to the mapped sample name.
        /// </summary>
        public void cmbStandard_DropDown(object sender, System.EventArgs e)
        {
            if(instrument != null)
            {
                TGAInstrument ngTGA = instrument as TGAInstrument;
                if(ngTGA != null)
                {
                    ngTGA.Standards.FillStandardsComboBox(cmbStandard);
                }
            }
            cmbStandard.Text = accessor.GetInstString( C_SampleInfo_Name.Text);
        }

        /// <summary>
        /// Clears the link's back reference to this form and removes each subscription the
        /// constructor made, under the same conditions. The inner local named accessor shadows the
        /// field, so this.accessor supplies Startup.
        /// </summary>
        private void DisposeMain(bool disposing)
        {
            if(disposing)
            {
                SampleInfoRpcDataLink.ParentForm = null;
                if(accessor != null && accessor.IsInstAccessor())
                {
                    TAStringSet ts = iiAccessor.GetStatusObject("ProcedureStatus") as TAStringSet;
                    if(ts != null)
                        ts.ValueChanged -= status_ValueChanged;
                }
                if(accessor != null && !accessor.IsDataFileAccessor())
                {
                    iiAccessor accessor = iiAccessor.GetInstAccessor(this.accessor.Startup);
                    if(accessor != null)
                    {
                        accessor.SelectedProcedureChanged -= OnSelectedProcedureChanged;
                    }
                    accessor = iiAccessor.GetDesignAccessor(this.accessor.Startup);
                    if(accessor != null)
                    {
                        accessor.SelectedProcedureChanged -= OnSelectedProcedureChanged;
                    }
                    if(this.ParentForm!=null)
                    {
                        NGExperimentForm experimentForm = this.ParentForm as NGExperimentForm;
                        if(experimentForm != null)
                        {
                            experimentForm.InstAccessorChanged -= SampleInfoForm_InstAccessorChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only button index 0 has an effect: it rewrites the values and reapplies the layout.
        /// </summary>
        public void BarButtonClicked(int buttonIndex)
        {
            if(buttonIndex == 0)
            {
                setControlValues();
            }
        }

        /// <summary>
        /// After the link saves, listeners are told that the current procedure's content changed,
        /// with this form as the source.
        /// </summary>
        private void SampleInfoRpcDataLink_SetServerDataCompleted(object sender, System.EventArgs e)
        {
            accessor.InformProcedureContentChanged(this, "", accessor.SelectedSequenceGuid, accessor.SelectedProcedureGuid);
        }

        /// <summary>
        /// Each pan type pick is validated and saved at once instead of waiting for focus to leave.
        /// </summary>
        private void cbPanType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SampleInfoRpcDataLink.ValidateAndSave(cbPanType, false);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            // Unhooks the status, procedure and accessor events so that the long-lived status and
            // accessors no longer reference this disposed form.
            DisposeMain(disposing);
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Binds each data control to a SampleInfo field path with a type tag through
        /// SetRpcFieldName, and sets up both links for the NGTGA instrument with automatic get and
        /// apply.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label12;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalroVex.ThermalInstruments.NGTGA.SampleInfoForm));
            label12 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            this.lblSample = new System.Windows.Forms.Label();
            this.txNotes = new System.Windows.Forms.TextBox();
            this.textBoxSamplePanNo = new System.Windows.Forms.TextBox();
            this.panelFileTemplate = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxRestRunNumber = new System.Windows.Forms.CheckBox();
            this.textBoxInstrumentFilePath = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxDefaultTemplate = new System.Windows.Forms.RichTextBox();
            this.buttonTokens = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxDefaultPath = new System.Windows.Forms.RichTextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonPathDialog = new System.Windows.Forms.Button();
            this.cbPanType = new System.Windows.Forms.ComboBox();
            this.C_SampleInfo_Name = new System.Windows.Forms.TextBox();
            this.txOperator = new System.Windows.Forms.TextBox();
            this.txProject = new System.Windows.Forms.TextBox();
            this.lbltxSampleSize = new System.Windows.Forms.Label();
            this.controlExpander = new CalroVex.Misc.CustomControls.ControlExpander();
            this.cmbStandard = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.txSampleSize = new System.Windows.Forms.TextBox();
            this.txSamplePreWeight = new System.Windows.Forms.TextBox();
            this.SampleInfoRpcDataLink = new CalroVex.ThermalGeneral.TARpcDataLink();
            this.TestInfoRpcDataLink = new CalroVex.ThermalGeneral.TARpcDataLink();
            this.lblSampleSize = new System.Windows.Forms.Label();
            this.lblSamplePreWeight = new System.Windows.Forms.Label();
            this.lbltxSamplePreWeight = new System.Windows.Forms.Label();
            this.panelFileTemplate.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // lblSample
            // 
            resources.ApplyResources(this.lblSample, "lblSample");
            this.lblSample.Name = "lblSample";
            // 
            // txNotes
            // 
            resources.ApplyResources(this.txNotes, "txNotes");
            this.txNotes.Name = "txNotes";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txNotes, "Instrument.Sequences.Procedures.SampleInfo.Comments [TAStringSet]");
            // 
            // textBoxSamplePanNo
            // 
            resources.ApplyResources(this.textBoxSamplePanNo, "textBoxSamplePanNo");
            this.textBoxSamplePanNo.Name = "textBoxSamplePanNo";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.textBoxSamplePanNo, "Instrument.Sequences.Procedures.SampleInfo.SamplePanNumber [TAIntSet]");
            // 
            // panelFileTemplate
            // 
            resources.ApplyResources(this.panelFileTemplate, "panelFileTemplate");
            this.panelFileTemplate.Controls.Add(this.flowLayoutPanel2);
            this.panelFileTemplate.Controls.Add(this.tableLayoutPanel1);
            this.panelFileTemplate.Name = "panelFileTemplate";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.checkBoxRestRunNumber);
            this.flowLayoutPanel2.Controls.Add(this.textBoxInstrumentFilePath);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // checkBoxRestRunNumber
            // 
            resources.ApplyResources(this.checkBoxRestRunNumber, "checkBoxRestRunNumber");
            this.checkBoxRestRunNumber.Name = "checkBoxRestRunNumber";
            this.checkBoxRestRunNumber.UseVisualStyleBackColor = true;
            // 
            // textBoxInstrumentFilePath
            // 
            resources.ApplyResources(this.textBoxInstrumentFilePath, "textBoxInstrumentFilePath");
            this.textBoxInstrumentFilePath.Name = "textBoxInstrumentFilePath";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.textBoxInstrumentFilePath, "Instrument.Sequences.Procedures.SampleInfo.FilePath [TAStringSet]");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.textBoxDefaultTemplate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonTokens, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxDefaultPath, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // textBoxDefaultTemplate
            // 
            resources.ApplyResources(this.textBoxDefaultTemplate, "textBoxDefaultTemplate");
            this.textBoxDefaultTemplate.Name = "textBoxDefaultTemplate";
            this.textBoxDefaultTemplate.TextChanged += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // buttonTokens
            // 
            resources.ApplyResources(this.buttonTokens, "buttonTokens");
            this.buttonTokens.Name = "buttonTokens";
            this.buttonTokens.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // textBoxDefaultPath
            // 
            resources.ApplyResources(this.textBoxDefaultPath, "textBoxDefaultPath");
            this.textBoxDefaultPath.Name = "textBoxDefaultPath";
            this.textBoxDefaultPath.ReadOnly = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.buttonPathDialog);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonPathDialog
            // 
            resources.ApplyResources(this.buttonPathDialog, "buttonPathDialog");
            this.buttonPathDialog.Name = "buttonPathDialog";
            this.buttonPathDialog.UseVisualStyleBackColor = true;
            // 
            // cbPanType
            // 
            this.cbPanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPanType.FormattingEnabled = true;
            resources.ApplyResources(this.cbPanType, "cbPanType");
            this.cbPanType.Name = "cbPanType";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.cbPanType, "Instrument.Sequences.Procedures.SampleInfo.PanType [TAListSet`1]");
            this.cbPanType.SelectedIndexChanged += new System.EventHandler(this.cbPanType_SelectedIndexChanged);
            this.cbPanType.TextChanged += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // C_SampleInfo_Name
            // 
            resources.ApplyResources(this.C_SampleInfo_Name, "C_SampleInfo_Name");
            this.C_SampleInfo_Name.Name = "C_SampleInfo_Name";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.C_SampleInfo_Name, "Instrument.Sequences.Procedures.SampleInfo.Name [TAStringSet]");
            this.C_SampleInfo_Name.Validated += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // txOperator
            // 
            resources.ApplyResources(this.txOperator, "txOperator");
            this.txOperator.Name = "txOperator";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txOperator, "Instrument.Sequences.Procedures.SampleInfo.Operator [TAStringSet]");
            this.txOperator.Validated += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // txProject
            // 
            resources.ApplyResources(this.txProject, "txProject");
            this.txProject.Name = "txProject";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txProject, "Instrument.Sequences.Procedures.SampleInfo.Project [TAStringSet]");
            this.txProject.Validated += new System.EventHandler(this.OnTokenEditChanged);
            // 
            // lbltxSampleSize
            // 
            resources.ApplyResources(this.lbltxSampleSize, "lbltxSampleSize");
            this.lbltxSampleSize.Name = "lbltxSampleSize";
            // 
            // controlExpander
            // 
            this.controlExpander.AttachedPanel = this.panelFileTemplate;
            resources.ApplyResources(this.controlExpander, "controlExpander");
            this.controlExpander.BackColor = System.Drawing.Color.Transparent;
            this.controlExpander.ExclusiveOpen = false;
            this.controlExpander.ExpandedState = true;
            this.controlExpander.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.controlExpander.ForwardFocus = false;
            this.controlExpander.Name = "controlExpander";
            this.controlExpander.SimpleExpander = true;
            this.controlExpander.ExpandedStateChanged += new System.EventHandler(this.OnExpanderFileNameChanged);
            // 
            // cmbStandard
            // 
            resources.ApplyResources(this.cmbStandard, "cmbStandard");
            this.cmbStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStandard.FormattingEnabled = true;
            this.cmbStandard.Name = "cmbStandard";
            this.cmbStandard.DropDown += new System.EventHandler(this.cmbStandard_DropDown);
            this.cmbStandard.SelectionChangeCommitted += new System.EventHandler(this.cmbStandard_SelectionChangeCommitted);
            // 
            // txSampleSize
            // 
            resources.ApplyResources(this.txSampleSize, "txSampleSize");
            this.txSampleSize.Name = "txSampleSize";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txSampleSize, "Instrument.Sequences.Procedures.SampleInfo.SampleSize [TADoubleSet]");
            // 
            // txSamplePreWeight
            // 
            resources.ApplyResources(this.txSamplePreWeight, "txSamplePreWeight");
            this.txSamplePreWeight.Name = "txSamplePreWeight";
            this.SampleInfoRpcDataLink.SetRpcFieldName(this.txSamplePreWeight, "Instrument.Sequences.Procedures.SampleInfo.PreWeigh [TADoubleSet]");
            // 
            // lblSampleSize
            // 
            resources.ApplyResources(this.lblSampleSize, "lblSampleSize");
            this.lblSampleSize.Name = "lblSampleSize";
            // 
            // lblSamplePreWeight
            // 
            resources.ApplyResources(this.lblSamplePreWeight, "lblSamplePreWeight");
            this.lblSamplePreWeight.Name = "lblSamplePreWeight";
            // 
            // lbltxSamplePreWeight
            // 
            resources.ApplyResources(this.lbltxSamplePreWeight, "lbltxSamplePreWeight");
            this.lbltxSamplePreWeight.Name = "lbltxSamplePreWeight";
            // 
            // SampleInfoRpcDataLink
            // 
            this.SampleInfoRpcDataLink.accessor = null;
            this.SampleInfoRpcDataLink.AutoApplyData = true;
            this.SampleInfoRpcDataLink.AutoGetData = true;
            this.SampleInfoRpcDataLink.ClientInterface = "TAInstInterface";
            this.SampleInfoRpcDataLink.IncludeUnitInTextBox = false;
            this.SampleInfoRpcDataLink.InstObjNamespace = "Instrument.Sequences.Procedures.SampleInfo";
            this.SampleInfoRpcDataLink.InstType = "NGTGA";
            this.SampleInfoRpcDataLink.MainAssembly = "InstrumentControl";
            this.SampleInfoRpcDataLink.ParentForm = this;
            this.SampleInfoRpcDataLink.Tag = "";
            this.SampleInfoRpcDataLink.GetServerDataCompleted += new EventHandler<EventArgs>(this.SampleInfoRpcDataLink_GetServerDataCompleted);
            this.SampleInfoRpcDataLink.SetServerDataCompleted += new EventHandler<EventArgs>(this.SampleInfoRpcDataLink_SetServerDataCompleted);
            // 
            // TestInfoRpcDataLink
            // 
            this.TestInfoRpcDataLink.accessor = null;
            this.TestInfoRpcDataLink.AutoApplyData = true;
            this.TestInfoRpcDataLink.AutoGetData = true;
            this.TestInfoRpcDataLink.ClientInterface = "TAInstInterface";
            this.TestInfoRpcDataLink.IncludeUnitInTextBox = false;
            this.TestInfoRpcDataLink.InstObjNamespace = "Instrument.Sequences.Procedures.TestInfo";
            this.TestInfoRpcDataLink.InstType = "NGTGA";
            this.TestInfoRpcDataLink.MainAssembly = "InstrumentControl";
            this.TestInfoRpcDataLink.ParentForm = this;
            this.TestInfoRpcDataLink.Tag = "";
            // 
            // SampleInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblSamplePreWeight);
            this.Controls.Add(this.lbltxSamplePreWeight);
            this.Controls.Add(this.txSamplePreWeight);
            this.Controls.Add(this.lblSampleSize);
            this.Controls.Add(this.txSampleSize);
            this.Controls.Add(this.cmbStandard);
            this.Controls.Add(this.panelFileTemplate);
            this.Controls.Add(this.controlExpander);
            this.Controls.Add(label9);
            this.Controls.Add(label2);
            this.Controls.Add(label12);
            this.Controls.Add(this.txNotes);
            this.Controls.Add(this.textBoxSamplePanNo);
            this.Controls.Add(this.txProject);
            this.Controls.Add(this.txOperator);
            this.Controls.Add(this.C_SampleInfo_Name);
            this.Controls.Add(this.cbPanType);
            this.Controls.Add(this.lblSample);
            this.Controls.Add(label3);
            this.Controls.Add(label5);
            this.Controls.Add(this.lbltxSampleSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SampleInfoForm";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.VisibleChanged += new System.EventHandler(this.OnFormVisible);
            this.panelFileTemplate.ResumeLayout(false);
            this.panelFileTemplate.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void OnMouseClick(object sender, MouseEventArgs mouseEventArgs)
        {
            if(!Focused)
                Focus();
        }

        #endregion

        private TextBox textBoxSamplePanNo;
        private TextBox txNotes;
        private ComboBox cbPanType;
        private TextBox C_SampleInfo_Name;
        private TextBox txOperator;
        private TextBox txProject;
        private RichTextBox textBoxDefaultPath;
        /// <summary>
        /// Owns the mapping from controls to sample-info fields. Its ControlInfoDic keys are the
        /// bound controls that SetFormControlsReadOnly walks through.
        /// </summary>
        private TARpcDataLink SampleInfoRpcDataLink;
        private Label lbltxSampleSize;
        private Button buttonPathDialog;
        private Button buttonTokens;
        private Label label8;
        private Label label7;
        private RichTextBox textBoxDefaultTemplate;
        private Panel panelFileTemplate;
        private Button button1;
        private CheckBox checkBoxRestRunNumber;
        /// <summary>
        /// Bound to the FilePath field. It holds either the combined "path;template" string or a
        /// finished file name without ";".
        /// </summary>
        private TextBox textBoxInstrumentFilePath;
        /// <summary>
        /// Its header text shows the resolved file name, and collapsing it hides panelFileTemplate.
        /// </summary>
        internal ControlExpander controlExpander;
        public System.Windows.Forms.Label lblSample;
        private ComboBox cmbStandard;
        private ToolTip toolTip1;
        private TARpcDataLink TestInfoRpcDataLink;
        private Label lblSampleSize;
        private TextBox txSampleSize;
        private Label lblSamplePreWeight;
        private Label lbltxSamplePreWeight;
        private TextBox txSamplePreWeight;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        /// <summary>
        /// Lets RunStateChanged re-post itself to the UI thread.
        /// </summary>
        private delegate void NoParametersDelegate();
    }

}
