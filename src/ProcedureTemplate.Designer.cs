using CalroVex.Misc.CustomControls;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.ThermalResources.Properties;
using CalroVex.UIComponents;

namespace CalroVex.ThermalInstruments.NGTGA
{
    partial class ProcedureTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label5;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureTemplate));
            System.Windows.Forms.Label label12;
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            ListViewColumnSorter listViewColumnSorter1 = new ListViewColumnSorter();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.linkAddSegments = new System.Windows.Forms.LinkLabel();
            this.btnSelectSavedSignals = new System.Windows.Forms.Button();
            this.btnOpenTemplateFromFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.TestInfo_TestType = new System.Windows.Forms.ComboBox();
            this.pnlTemplate = new System.Windows.Forms.Panel();
            this.pnlTest = new System.Windows.Forms.Panel();
            this.contextMenu4Controls = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNewControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radioButtonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.materialGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.clearEditSpaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.openTemplateToEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.propetiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sizeGrip = new System.Windows.Forms.PictureBox();
            this.pnlSampleInfo = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.SampleInfo_Operator = new System.Windows.Forms.TextBox();
            this.SampleInfo_Comments = new System.Windows.Forms.TextBox();
            this.SampleInfo_PanType = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.SampleInfo_Project = new System.Windows.Forms.TextBox();
            this.lblSample = new System.Windows.Forms.Label();
            this.lbltxSamleSize = new System.Windows.Forms.Label();
            this.lbltxSamplePanWeight = new System.Windows.Forms.Label();
            this.lbltxRefPanWeight = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.C_SampleInfo_Name = new System.Windows.Forms.TextBox();
            this.cmbStandards = new System.Windows.Forms.ComboBox();
            this.lbltxRefSize = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnEndEdit = new System.Windows.Forms.Button();
            this.panelFileTemplate = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDefaultPath = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonPathDialog = new System.Windows.Forms.Button();
            this.controlExpander = new ControlExpander();
            this.scheduleButton = new System.Windows.Forms.Button();
            this.queueButton = new System.Windows.Forms.Button();
            this.runButton = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openTemplateFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbStandards2 = new System.Windows.Forms.ComboBox();
            this.pnlEdting = new System.Windows.Forms.Panel();
            this.methodEditListView = new TAMethodEditListView();
            this.pnlTestInfo = new System.Windows.Forms.Panel();
            this.txTemplateName = new System.Windows.Forms.TextBox();
            this.TestInfo_InstrumentMode = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblTitle = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            label5 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            this.pnlTemplate.SuspendLayout();
            this.pnlTest.SuspendLayout();
            this.contextMenu4Controls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sizeGrip)).BeginInit();
            this.pnlSampleInfo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.panelFileTemplate.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlEdting.SuspendLayout();
            this.pnlTestInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // linkAddSegments
            // 
            resources.ApplyResources(this.linkAddSegments, "linkAddSegments");
            this.linkAddSegments.Name = "linkAddSegments";
            this.linkAddSegments.TabStop = true;
            this.linkAddSegments.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAddSegments_LinkClicked);
            // 
            // btnSelectSavedSignals
            // 
            resources.ApplyResources(this.btnSelectSavedSignals, "btnSelectSavedSignals");
            this.btnSelectSavedSignals.Image = Resources.branch_element_new;
            this.btnSelectSavedSignals.Name = "btnSelectSavedSignals";
            this.btnSelectSavedSignals.UseVisualStyleBackColor = true;
            this.btnSelectSavedSignals.Click += new System.EventHandler(this.btnSelectSavedSignals_Click);
            // 
            // btnOpenTemplateFromFile
            // 
            resources.ApplyResources(this.btnOpenTemplateFromFile, "btnOpenTemplateFromFile");
            this.btnOpenTemplateFromFile.Image = Resources.folder_out1;
            this.btnOpenTemplateFromFile.Name = "btnOpenTemplateFromFile";
            this.btnOpenTemplateFromFile.UseVisualStyleBackColor = true;
            this.btnOpenTemplateFromFile.Click += new System.EventHandler(this.openTemplateFileToolStripMenuItem_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TestInfo_TestType
            // 
            resources.ApplyResources(this.TestInfo_TestType, "TestInfo_TestType");
            this.TestInfo_TestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TestInfo_TestType.FormattingEnabled = true;
            this.TestInfo_TestType.Name = "TestInfo_TestType";
            this.TestInfo_TestType.SelectedIndexChanged += new System.EventHandler(this.TestInfo_TestType_SelectedIndexChanged_1);
            this.TestInfo_TestType.TextChanged += new System.EventHandler(this.TestInfo_TestType_TextChanged);
            // 
            // pnlTemplate
            // 
            resources.ApplyResources(this.pnlTemplate, "pnlTemplate");
            this.pnlTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTemplate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTemplate.Controls.Add(this.pnlTest);
            this.pnlTemplate.Controls.Add(this.pnlSampleInfo);
            this.pnlTemplate.Controls.Add(this.pnlFooter);
            this.pnlTemplate.Name = "pnlTemplate";
            // 
            // pnlTest
            // 
            this.pnlTest.AllowDrop = true;
            resources.ApplyResources(this.pnlTest, "pnlTest");
            this.pnlTest.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTest.ContextMenuStrip = this.contextMenu4Controls;
            this.pnlTest.Controls.Add(this.sizeGrip);
            this.pnlTest.Name = "pnlTest";
            this.pnlTest.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlTest_DragDrop);
            this.pnlTest.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlTest_DragEnter);
            this.pnlTest.DoubleClick += new System.EventHandler(this.OnEditTemplate);
            // 
            // contextMenu4Controls
            // 
            this.contextMenu4Controls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewControlToolStripMenuItem,
            this.hideToolStripMenuItem,
            this.deleteToolStripMenuItem1,
            this.clearEditSpaceToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveLayoutToolStripMenuItem,
            this.toolStripSeparator2,
            this.openTemplateToEditToolStripMenuItem,
            this.toolStripSeparator3,
            this.propetiesToolStripMenuItem});
            this.contextMenu4Controls.Name = "contextMenu4Controls";
            resources.ApplyResources(this.contextMenu4Controls, "contextMenu4Controls");
            // 
            // addNewControlToolStripMenuItem
            // 
            this.addNewControlToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelToolStripMenuItem,
            this.textBoxToolStripMenuItem,
            this.buttonToolStripMenuItem,
            this.checkBoxToolStripMenuItem,
            this.radioButtonToolStripMenuItem,
            this.comboBoxToolStripMenuItem,
            this.materialGridToolStripMenuItem});
            this.addNewControlToolStripMenuItem.Name = "addNewControlToolStripMenuItem";
            resources.ApplyResources(this.addNewControlToolStripMenuItem, "addNewControlToolStripMenuItem");
            // 
            // labelToolStripMenuItem
            // 
            this.labelToolStripMenuItem.Name = "labelToolStripMenuItem";
            resources.ApplyResources(this.labelToolStripMenuItem, "labelToolStripMenuItem");
            this.labelToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // textBoxToolStripMenuItem
            // 
            this.textBoxToolStripMenuItem.Name = "textBoxToolStripMenuItem";
            resources.ApplyResources(this.textBoxToolStripMenuItem, "textBoxToolStripMenuItem");
            this.textBoxToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // buttonToolStripMenuItem
            // 
            this.buttonToolStripMenuItem.Name = "buttonToolStripMenuItem";
            resources.ApplyResources(this.buttonToolStripMenuItem, "buttonToolStripMenuItem");
            this.buttonToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // checkBoxToolStripMenuItem
            // 
            this.checkBoxToolStripMenuItem.Name = "checkBoxToolStripMenuItem";
            resources.ApplyResources(this.checkBoxToolStripMenuItem, "checkBoxToolStripMenuItem");
            this.checkBoxToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // radioButtonToolStripMenuItem
            // 
            this.radioButtonToolStripMenuItem.Name = "radioButtonToolStripMenuItem";
            resources.ApplyResources(this.radioButtonToolStripMenuItem, "radioButtonToolStripMenuItem");
            this.radioButtonToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // comboBoxToolStripMenuItem
            // 
            this.comboBoxToolStripMenuItem.Name = "comboBoxToolStripMenuItem";
            resources.ApplyResources(this.comboBoxToolStripMenuItem, "comboBoxToolStripMenuItem");
            this.comboBoxToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // materialGridToolStripMenuItem
            // 
            this.materialGridToolStripMenuItem.Name = "materialGridToolStripMenuItem";
            resources.ApplyResources(this.materialGridToolStripMenuItem, "materialGridToolStripMenuItem");
            this.materialGridToolStripMenuItem.Click += new System.EventHandler(this.OnAddControl);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            resources.ApplyResources(this.hideToolStripMenuItem, "hideToolStripMenuItem");
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.OnHideControl);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            resources.ApplyResources(this.deleteToolStripMenuItem1, "deleteToolStripMenuItem1");
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.OnDeleteControl);
            // 
            // clearEditSpaceToolStripMenuItem
            // 
            this.clearEditSpaceToolStripMenuItem.Name = "clearEditSpaceToolStripMenuItem";
            resources.ApplyResources(this.clearEditSpaceToolStripMenuItem, "clearEditSpaceToolStripMenuItem");
            this.clearEditSpaceToolStripMenuItem.Click += new System.EventHandler(this.clearEditSpaceToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // saveLayoutToolStripMenuItem
            // 
            this.saveLayoutToolStripMenuItem.Name = "saveLayoutToolStripMenuItem";
            resources.ApplyResources(this.saveLayoutToolStripMenuItem, "saveLayoutToolStripMenuItem");
            this.saveLayoutToolStripMenuItem.Click += new System.EventHandler(this.OnSaveLayout);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // openTemplateToEditToolStripMenuItem
            // 
            this.openTemplateToEditToolStripMenuItem.Name = "openTemplateToEditToolStripMenuItem";
            resources.ApplyResources(this.openTemplateToEditToolStripMenuItem, "openTemplateToEditToolStripMenuItem");
            this.openTemplateToEditToolStripMenuItem.Click += new System.EventHandler(this.OnEditTemplate);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // propetiesToolStripMenuItem
            // 
            this.propetiesToolStripMenuItem.Name = "propetiesToolStripMenuItem";
            resources.ApplyResources(this.propetiesToolStripMenuItem, "propetiesToolStripMenuItem");
            this.propetiesToolStripMenuItem.Click += new System.EventHandler(this.OnControlProperties);
            // 
            // sizeGrip
            // 
            resources.ApplyResources(this.sizeGrip, "sizeGrip");
            this.sizeGrip.BackColor = System.Drawing.Color.Green;
            this.sizeGrip.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.sizeGrip.Name = "sizeGrip";
            this.sizeGrip.TabStop = false;
            this.sizeGrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.sizeGrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.sizeGrip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseUp);
            // 
            // pnlSampleInfo
            // 
            this.pnlSampleInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSampleInfo.Controls.Add(this.tableLayoutPanel1);
            this.pnlSampleInfo.Controls.Add(this.lblSample);
            this.pnlSampleInfo.Controls.Add(this.lbltxSamleSize);
            this.pnlSampleInfo.Controls.Add(this.lbltxSamplePanWeight);
            this.pnlSampleInfo.Controls.Add(this.lbltxRefPanWeight);
            this.pnlSampleInfo.Controls.Add(this.flowLayoutPanel2);
            this.pnlSampleInfo.Controls.Add(this.lbltxRefSize);
            resources.ApplyResources(this.pnlSampleInfo, "pnlSampleInfo");
            this.pnlSampleInfo.Name = "pnlSampleInfo";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_Operator, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_Comments, 1, 2);
            this.tableLayoutPanel1.Controls.Add(label12, 0, 2);
            this.tableLayoutPanel1.Controls.Add(label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.SampleInfo_PanType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel3, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel4, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SampleInfo_Operator
            // 
            resources.ApplyResources(this.SampleInfo_Operator, "SampleInfo_Operator");
            this.SampleInfo_Operator.Name = "SampleInfo_Operator";
            // 
            // SampleInfo_Comments
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.SampleInfo_Comments, 2);
            resources.ApplyResources(this.SampleInfo_Comments, "SampleInfo_Comments");
            this.SampleInfo_Comments.Name = "SampleInfo_Comments";
            // 
            // SampleInfo_PanType
            // 
            resources.ApplyResources(this.SampleInfo_PanType, "SampleInfo_PanType");
            this.SampleInfo_PanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SampleInfo_PanType.FormattingEnabled = true;
            this.SampleInfo_PanType.Name = "SampleInfo_PanType";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // flowLayoutPanel4
            // 
            resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.Controls.Add(this.label9);
            this.flowLayoutPanel4.Controls.Add(this.SampleInfo_Project);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            // 
            // SampleInfo_Project
            // 
            resources.ApplyResources(this.SampleInfo_Project, "SampleInfo_Project");
            this.SampleInfo_Project.Name = "SampleInfo_Project";
            // 
            // lblSample
            // 
            resources.ApplyResources(this.lblSample, "lblSample");
            this.lblSample.Name = "lblSample";
            // 
            // lbltxSamleSize
            // 
            resources.ApplyResources(this.lbltxSamleSize, "lbltxSamleSize");
            this.lbltxSamleSize.Name = "lbltxSamleSize";
            // 
            // lbltxSamplePanWeight
            // 
            resources.ApplyResources(this.lbltxSamplePanWeight, "lbltxSamplePanWeight");
            this.lbltxSamplePanWeight.Name = "lbltxSamplePanWeight";
            // 
            // lbltxRefPanWeight
            // 
            resources.ApplyResources(this.lbltxRefPanWeight, "lbltxRefPanWeight");
            this.lbltxRefPanWeight.Name = "lbltxRefPanWeight";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.C_SampleInfo_Name);
            this.flowLayoutPanel2.Controls.Add(this.cmbStandards);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // C_SampleInfo_Name
            // 
            resources.ApplyResources(this.C_SampleInfo_Name, "C_SampleInfo_Name");
            this.C_SampleInfo_Name.Name = "C_SampleInfo_Name";
            // 
            // cmbStandards
            // 
            resources.ApplyResources(this.cmbStandards, "cmbStandards");
            this.cmbStandards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStandards.FormattingEnabled = true;
            this.cmbStandards.Name = "cmbStandards";
            this.cmbStandards.DropDown += new System.EventHandler(this.cmbStandards_DropDown);
            this.cmbStandards.SelectionChangeCommitted += new System.EventHandler(this.cmbStandards_SelectionChangeCommitted);
            this.cmbStandards.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbStandards_MouseClick);
            // 
            // lbltxRefSize
            // 
            resources.ApplyResources(this.lbltxRefSize, "lbltxRefSize");
            this.lbltxRefSize.Name = "lbltxRefSize";
            // 
            // pnlFooter
            // 
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Controls.Add(this.flowLayoutPanel5);
            this.pnlFooter.Name = "pnlFooter";
            // 
            // btnEndEdit
            // 
            resources.ApplyResources(this.btnEndEdit, "btnEndEdit");
            this.btnEndEdit.Name = "btnEndEdit";
            this.btnEndEdit.UseVisualStyleBackColor = true;
            this.btnEndEdit.Click += new System.EventHandler(this.OnSaveTemplate);
            // 
            // panelFileTemplate
            // 
            resources.ApplyResources(this.panelFileTemplate, "panelFileTemplate");
            this.panelFileTemplate.Controls.Add(this.flowLayoutPanel1);
            this.panelFileTemplate.Name = "panelFileTemplate";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.textBoxDefaultPath);
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.buttonPathDialog);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxDefaultPath
            // 
            resources.ApplyResources(this.textBoxDefaultPath, "textBoxDefaultPath");
            this.textBoxDefaultPath.Name = "textBoxDefaultPath";
            this.textBoxDefaultPath.ReadOnly = true;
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
            this.buttonPathDialog.Click += new System.EventHandler(this.buttonPathDialog_Click);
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
            // 
            // scheduleButton
            // 
            resources.ApplyResources(this.scheduleButton, "scheduleButton");
            this.scheduleButton.Name = "scheduleButton";
            this.scheduleButton.UseVisualStyleBackColor = true;
            this.scheduleButton.Click += new System.EventHandler(this.scheduleButton_Click);
            // 
            // queueButton
            // 
            resources.ApplyResources(this.queueButton, "queueButton");
            this.queueButton.Name = "queueButton";
            this.queueButton.UseVisualStyleBackColor = true;
            this.queueButton.Click += new System.EventHandler(this.queueButton_Click);
            // 
            // runButton
            // 
            resources.ApplyResources(this.runButton, "runButton");
            this.runButton.Name = "runButton";
            this.runButton.UseVisualStyleBackColor = true;
            this.runButton.Click += new System.EventHandler(this.btnRunCalibration_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openTemplateFileToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // openTemplateFileToolStripMenuItem
            // 
            resources.ApplyResources(this.openTemplateFileToolStripMenuItem, "openTemplateFileToolStripMenuItem");
            this.openTemplateFileToolStripMenuItem.Name = "openTemplateFileToolStripMenuItem";
            this.openTemplateFileToolStripMenuItem.Click += new System.EventHandler(this.openTemplateFileToolStripMenuItem_Click);
            // 
            // cmbStandards2
            // 
            this.cmbStandards2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStandards2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStandards2, "cmbStandards2");
            this.cmbStandards2.Name = "cmbStandards2";
            this.cmbStandards2.DropDown += new System.EventHandler(this.cmbStandards_DropDown);
            this.cmbStandards2.SelectionChangeCommitted += new System.EventHandler(this.cmbStandards_SelectionChangeCommitted);
            this.cmbStandards2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbStandards_MouseClick);
            // 
            // pnlEdting
            // 
            this.pnlEdting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEdting.Controls.Add(this.methodEditListView);
            this.pnlEdting.Controls.Add(this.pnlTestInfo);
            resources.ApplyResources(this.pnlEdting, "pnlEdting");
            this.pnlEdting.Name = "pnlEdting";
            // 
            // methodEditListView
            // 
            this.methodEditListView.Accessor = null;
            this.methodEditListView.AlterColor = System.Drawing.Color.MistyRose;
            this.methodEditListView.BoundedProcedure = null;
            this.methodEditListView.Column0ExtraPoints = 11;
            resources.ApplyResources(this.methodEditListView, "methodEditListView");
            this.methodEditListView.Editing = false;
            this.methodEditListView.ErrorBoxShown = false;
            this.methodEditListView.ErrorString = null;
            this.methodEditListView.FullRowSelect = true;
            this.methodEditListView.GridLines = true;
            this.methodEditListView.HeaderBackgroundColor = System.Drawing.Color.Empty;
            this.methodEditListView.HeaderBackImage = null;
            this.methodEditListView.HeaderEndGradientColor = System.Drawing.Color.Empty;
            this.methodEditListView.HideSelection = false;
            this.methodEditListView.InitialSortOrder = System.Windows.Forms.SortOrder.None;
            this.methodEditListView.IsDragging = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.methodEditListView.ItemFormats = new System.Drawing.StringFormat[] {
        stringFormat1,
        stringFormat2};
            this.methodEditListView.LastSelectedIndex = -1;
            this.methodEditListView.LastTopIndex = -1;
            listViewColumnSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            listViewColumnSorter1.SortColumn = 0;
            listViewColumnSorter1.SortTypes = null;
            this.methodEditListView.LvColumnSorter = listViewColumnSorter1;
            this.methodEditListView.MethodModified = false;
            this.methodEditListView.Name = "methodEditListView";
            this.methodEditListView.OwnerDraw = true;
            this.methodEditListView.ParentForm = null;
            this.methodEditListView.PbDropGuidLine = null;
            this.methodEditListView.SelectedInstIndex = -1;
            this.methodEditListView.SelectedRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.methodEditListView.SelectedTextColor = System.Drawing.Color.Black;
            this.methodEditListView.ShowItemToolTips = true;
            this.methodEditListView.SortIndicatorColor = System.Drawing.Color.Empty;
            this.methodEditListView.TemplateDesign = true;
            this.methodEditListView.UseCompatibleStateImageBehavior = false;
            this.methodEditListView.View = System.Windows.Forms.View.Details;
            this.methodEditListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.methodEditListView_ItemDrag);
            this.methodEditListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.methodEditListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            // 
            // pnlTestInfo
            // 
            this.pnlTestInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTestInfo.Controls.Add(this.txTemplateName);
            this.pnlTestInfo.Controls.Add(this.linkAddSegments);
            this.pnlTestInfo.Controls.Add(this.btnSelectSavedSignals);
            this.pnlTestInfo.Controls.Add(this.btnOpenTemplateFromFile);
            this.pnlTestInfo.Controls.Add(this.label2);
            this.pnlTestInfo.Controls.Add(this.label1);
            this.pnlTestInfo.Controls.Add(this.TestInfo_TestType);
            this.pnlTestInfo.Controls.Add(this.TestInfo_InstrumentMode);
            resources.ApplyResources(this.pnlTestInfo, "pnlTestInfo");
            this.pnlTestInfo.Name = "pnlTestInfo";
            // 
            // txTemplateName
            // 
            resources.ApplyResources(this.txTemplateName, "txTemplateName");
            this.txTemplateName.Name = "txTemplateName";
            // 
            // TestInfo_InstrumentMode
            // 
            resources.ApplyResources(this.TestInfo_InstrumentMode, "TestInfo_InstrumentMode");
            this.TestInfo_InstrumentMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TestInfo_InstrumentMode.FormattingEnabled = true;
            this.TestInfo_InstrumentMode.Name = "TestInfo_InstrumentMode";
            this.TestInfo_InstrumentMode.SelectedIndexChanged += new System.EventHandler(this.TestInfo_InstrumentMode_SelectedIndexChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTitle.ContextMenuStrip = this.contextMenuStrip1;
            this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Tag = "up";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnEndEdit, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.runButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.queueButton, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.scheduleButton, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // flowLayoutPanel5
            // 
            resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
            this.flowLayoutPanel5.Controls.Add(this.controlExpander);
            this.flowLayoutPanel5.Controls.Add(this.panelFileTemplate);
            this.flowLayoutPanel5.Controls.Add(this.tableLayoutPanel2);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            // 
            // ProcedureTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlTemplate);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlEdting);
            this.Name = "ProcedureTemplate";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcedureTemplate_FormClosing);
            this.Load += new System.EventHandler(this.ProcedureTemplate_Load);
            this.pnlTemplate.ResumeLayout(false);
            this.pnlTemplate.PerformLayout();
            this.pnlTest.ResumeLayout(false);
            this.pnlTest.PerformLayout();
            this.contextMenu4Controls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sizeGrip)).EndInit();
            this.pnlSampleInfo.ResumeLayout(false);
            this.pnlSampleInfo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.panelFileTemplate.ResumeLayout(false);
            this.panelFileTemplate.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlEdting.ResumeLayout(false);
            this.pnlTestInfo.ResumeLayout(false);
            this.pnlTestInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkAddSegments;
        private System.Windows.Forms.Button btnSelectSavedSignals;
        private System.Windows.Forms.Button btnOpenTemplateFromFile;
        private TAMethodEditListView methodEditListView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox TestInfo_TestType;
        private System.Windows.Forms.Panel pnlTemplate;
        private System.Windows.Forms.Panel pnlEdting;
        private System.Windows.Forms.Panel pnlTestInfo;
        private System.Windows.Forms.ComboBox TestInfo_InstrumentMode;
        private System.Windows.Forms.ToolStripMenuItem openTemplateFileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox SampleInfo_Project;
        private System.Windows.Forms.TextBox SampleInfo_Operator;
        private System.Windows.Forms.TextBox C_SampleInfo_Name;
        private System.Windows.Forms.ComboBox SampleInfo_PanType;
        private System.Windows.Forms.Label lbltxRefSize;
        private System.Windows.Forms.Label lbltxRefPanWeight;
        private System.Windows.Forms.Label lbltxSamplePanWeight;
        private System.Windows.Forms.Label lbltxSamleSize;
        private System.Windows.Forms.Panel pnlSampleInfo;
        private System.Windows.Forms.TextBox SampleInfo_Comments;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txTemplateName;
        private System.Windows.Forms.ContextMenuStrip contextMenu4Controls;
        private System.Windows.Forms.ToolStripMenuItem addNewControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem labelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buttonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem radioButtonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem propetiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem clearEditSpaceToolStripMenuItem;
        public System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ComboBox cmbStandards;
        private System.Windows.Forms.ComboBox cmbStandards2;
        private System.Windows.Forms.ToolStripMenuItem materialGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem comboBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openTemplateToEditToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public System.Windows.Forms.Label lblSample;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel pnlTest;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel panelFileTemplate;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonPathDialog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox textBoxDefaultPath;
        internal ControlExpander controlExpander;
        private System.Windows.Forms.Button scheduleButton;
        private System.Windows.Forms.Button queueButton;
        private System.Windows.Forms.Button runButton;
        private System.Windows.Forms.PictureBox sizeGrip;
        private System.Windows.Forms.Button btnEndEdit;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
    }
}
