namespace CalroVex.ThermalInstruments.NGTGA.Options
{
    partial class OptionGlobal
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionGlobal));
            this.txtSamplingInterval = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbltxtSamplingInterval = new System.Windows.Forms.Label();
            this.chkStopWhenFlowChanged = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbGas2 = new System.Windows.Forms.ComboBox();
            this.cmbGas1 = new System.Windows.Forms.ComboBox();
            this.optionsBorderBox2 = new CalroVex.Utils.OptionsBorderBox();
            this.optionsBorderBox1 = new CalroVex.Utils.OptionsBorderBox();
            this.txtBalanceFlowRate = new System.Windows.Forms.TextBox();
            this.textBalanceHousingTemp = new System.Windows.Forms.TextBox();
            this.lbltextBalanceHousingTemp = new System.Windows.Forms.Label();
            this.chkGasHeater = new System.Windows.Forms.CheckBox();
            this.textExHeatPower = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbltxtBalanceFlowRate = new System.Windows.Forms.Label();
            this.cmbGas4 = new System.Windows.Forms.ComboBox();
            this.cmbGas3 = new System.Windows.Forms.ComboBox();
            this.labelGas4 = new System.Windows.Forms.Label();
            this.labelGas3 = new System.Windows.Forms.Label();
            this.optionsBorderBox3 = new CalroVex.Utils.OptionsBorderBox();
            this.instBackupPanel1 = new CalroVex.ThermalGeneral.InstBackupPanel();
            this.InstPreferencesDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.CustomDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.GDMDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.lblBackupPrompt = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSamplingInterval
            // 
            resources.ApplyResources(this.txtSamplingInterval, "txtSamplingInterval");
            this.txtSamplingInterval.Name = "txtSamplingInterval";
            this.InstPreferencesDataLink.SetRpcFieldName(this.txtSamplingInterval, "Instrument.Preferences.SampleRate [TADoubleSet]");
            this.txtSamplingInterval.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbltxtSamplingInterval
            // 
            resources.ApplyResources(this.lbltxtSamplingInterval, "lbltxtSamplingInterval");
            this.lbltxtSamplingInterval.Name = "lbltxtSamplingInterval";
            // 
            // chkStopWhenFlowChanged
            // 
            resources.ApplyResources(this.chkStopWhenFlowChanged, "chkStopWhenFlowChanged");
            this.chkStopWhenFlowChanged.Name = "chkStopWhenFlowChanged";
            this.InstPreferencesDataLink.SetRpcFieldName(this.chkStopWhenFlowChanged, "Instrument.Preferences.StopOnFlowError [TABoolSet]");
            this.chkStopWhenFlowChanged.UseVisualStyleBackColor = true;
            this.chkStopWhenFlowChanged.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbGas2
            // 
            resources.ApplyResources(this.cmbGas2, "cmbGas2");
            this.cmbGas2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGas2.FormattingEnabled = true;
            this.cmbGas2.Name = "cmbGas2";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbGas2, "Instrument.Preferences.Gas2Type [TAListSet`1]");
            this.cmbGas2.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // cmbGas1
            // 
            resources.ApplyResources(this.cmbGas1, "cmbGas1");
            this.cmbGas1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGas1.FormattingEnabled = true;
            this.cmbGas1.Name = "cmbGas1";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbGas1, "Instrument.Preferences.Gas1Type [TAListSet`1]");
            this.cmbGas1.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // optionsBorderBox2
            // 
            resources.ApplyResources(this.optionsBorderBox2, "optionsBorderBox2");
            this.optionsBorderBox2.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox2.Name = "optionsBorderBox2";
            // 
            // optionsBorderBox1
            // 
            resources.ApplyResources(this.optionsBorderBox1, "optionsBorderBox1");
            this.optionsBorderBox1.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox1.Name = "optionsBorderBox1";
            // 
            // txtBalanceFlowRate
            // 
            resources.ApplyResources(this.txtBalanceFlowRate, "txtBalanceFlowRate");
            this.txtBalanceFlowRate.Name = "txtBalanceFlowRate";
            this.GDMDataLink.SetRpcFieldName(this.txtBalanceFlowRate, "Instrument.GDM.USBSetting_Flow1Rate [TADoubleSet]");
            this.txtBalanceFlowRate.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // textBalanceHousingTemp
            // 
            resources.ApplyResources(this.textBalanceHousingTemp, "textBalanceHousingTemp");
            this.textBalanceHousingTemp.Name = "textBalanceHousingTemp";
            this.CustomDataLink.SetRpcFieldName(this.textBalanceHousingTemp, "Instrument.CustomDataObjs.Transducer_USBSetting_BalanceHse_Temperature [TADoubleSet" +
                    "]");
            this.textBalanceHousingTemp.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lbltextBalanceHousingTemp
            // 
            resources.ApplyResources(this.lbltextBalanceHousingTemp, "lbltextBalanceHousingTemp");
            this.lbltextBalanceHousingTemp.Name = "lbltextBalanceHousingTemp";
            // 
            // chkGasHeater
            // 
            resources.ApplyResources(this.chkGasHeater, "chkGasHeater");
            this.chkGasHeater.Name = "chkGasHeater";
            this.CustomDataLink.SetRpcFieldName(this.chkGasHeater, "Instrument.CustomDataObjs.Transducer_USBSetting_ExhaustHtr_ExHtrEnable [TABoolSet]");
            this.chkGasHeater.UseVisualStyleBackColor = true;
            this.chkGasHeater.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // textExHeatPower
            // 
            resources.ApplyResources(this.textExHeatPower, "textExHeatPower");
            this.textExHeatPower.Name = "textExHeatPower";
            this.CustomDataLink.SetRpcFieldName(this.textExHeatPower, "Instrument.CustomDataObjs.Transducer_USBSetting_ExhaustHtr_ExHtrPercent [TADoubleSe" +
                    "t]");
            this.textExHeatPower.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lbltxtBalanceFlowRate
            // 
            resources.ApplyResources(this.lbltxtBalanceFlowRate, "lbltxtBalanceFlowRate");
            this.lbltxtBalanceFlowRate.Name = "lbltxtBalanceFlowRate";
            // 
            // cmbGas4
            // 
            resources.ApplyResources(this.cmbGas4, "cmbGas4");
            this.cmbGas4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGas4.FormattingEnabled = true;
            this.cmbGas4.Name = "cmbGas4";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbGas4, "Instrument.Preferences.Gas4Type [TAListSet`1]");
            this.cmbGas4.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // cmbGas3
            // 
            resources.ApplyResources(this.cmbGas3, "cmbGas3");
            this.cmbGas3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGas3.FormattingEnabled = true;
            this.cmbGas3.Name = "cmbGas3";
            this.InstPreferencesDataLink.SetRpcFieldName(this.cmbGas3, "Instrument.Preferences.Gas3Type [TAListSet`1]");
            this.cmbGas3.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // labelGas4
            // 
            resources.ApplyResources(this.labelGas4, "labelGas4");
            this.labelGas4.Name = "labelGas4";
            // 
            // labelGas3
            // 
            resources.ApplyResources(this.labelGas3, "labelGas3");
            this.labelGas3.Name = "labelGas3";
            // 
            // optionsBorderBox3
            // 
            resources.ApplyResources(this.optionsBorderBox3, "optionsBorderBox3");
            this.optionsBorderBox3.BackColor = System.Drawing.SystemColors.Window;
            this.optionsBorderBox3.Name = "optionsBorderBox3";
            // 
            // instBackupPanel1
            // 
            resources.ApplyResources(this.instBackupPanel1, "instBackupPanel1");
            this.instBackupPanel1.Modified = false;
            this.instBackupPanel1.Name = "instBackupPanel1";
            // 
            // InstPreferencesDataLink
            // 
            this.InstPreferencesDataLink.accessor = null;
            this.InstPreferencesDataLink.AutoGetData = true;
            this.InstPreferencesDataLink.ClientInterface = "TAInstInterface";
            this.InstPreferencesDataLink.IncludeUnitInTextBox = false;
            this.InstPreferencesDataLink.InstObjNamespace = "Instrument.Preferences";
            this.InstPreferencesDataLink.InstType = "NGTGA";
            this.InstPreferencesDataLink.MainAssembly = "InstrumentControl";
            this.InstPreferencesDataLink.ParentForm = this;
            this.InstPreferencesDataLink.Tag = null;
            // 
            // CustomDataLink
            // 
            this.CustomDataLink.accessor = null;
            this.CustomDataLink.AutoGetData = true;
            this.CustomDataLink.ClientInterface = "TAInstInterface";
            this.CustomDataLink.IncludeUnitInTextBox = false;
            this.CustomDataLink.InstObjNamespace = "Instrument.CustomDataObjs";
            this.CustomDataLink.InstType = "NGTGA";
            this.CustomDataLink.MainAssembly = "InstrumentControl";
            this.CustomDataLink.ParentForm = this;
            this.CustomDataLink.Tag = null;
            // 
            // GDMDataLink
            // 
            this.GDMDataLink.accessor = null;
            this.GDMDataLink.AutoGetData = true;
            this.GDMDataLink.ClientInterface = "TAInstInterface";
            this.GDMDataLink.IncludeUnitInTextBox = false;
            this.GDMDataLink.InstObjNamespace = "Instrument.GDM";
            this.GDMDataLink.InstType = "NGTGA";
            this.GDMDataLink.MainAssembly = "InstrumentControl";
            this.GDMDataLink.ParentForm = this;
            this.GDMDataLink.Tag = null;
            // 
            // lblBackupPrompt
            // 
            resources.ApplyResources(this.lblBackupPrompt, "lblBackupPrompt");
            this.lblBackupPrompt.Name = "lblBackupPrompt";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbltextBalanceHousingTemp, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbltxtSamplingInterval, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.textExHeatPower, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtSamplingInterval, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBalanceHousingTemp, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkGasHeater, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labelGas3, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.cmbGas3, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.cmbGas4, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelGas4, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.cmbGas2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbGas1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label5);
            this.flowLayoutPanel1.Controls.Add(this.txtBalanceFlowRate);
            this.flowLayoutPanel1.Controls.Add(this.lbltxtBalanceFlowRate);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // OptionGlobal
            // 
            this.AcceptButton = this.btnApply;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.instBackupPanel1);
            this.Controls.Add(this.chkStopWhenFlowChanged);
            this.Controls.Add(this.optionsBorderBox3);
            this.Controls.Add(this.optionsBorderBox2);
            this.Controls.Add(this.optionsBorderBox1);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lblBackupPrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OptionGlobal";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.VisibleChanged += new System.EventHandler(this.OptionGlobal_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ThermalGeneral.TARpcDataLink InstPreferencesDataLink;
        private ThermalGeneral.TARpcDataLink CustomDataLink;
        private System.Windows.Forms.TextBox txtSamplingInterval;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label label1;
        private Utils.OptionsBorderBox optionsBorderBox1;
        private System.Windows.Forms.Label lbltxtSamplingInterval;
        private System.Windows.Forms.CheckBox chkStopWhenFlowChanged;
        private System.Windows.Forms.Label label2;
        private Utils.OptionsBorderBox optionsBorderBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbGas2;
        private System.Windows.Forms.ComboBox cmbGas1;
        private ThermalGeneral.TARpcDataLink GDMDataLink;
        private System.Windows.Forms.TextBox textBalanceHousingTemp;
        private System.Windows.Forms.TextBox txtBalanceFlowRate;
        private System.Windows.Forms.TextBox textExHeatPower;
        private System.Windows.Forms.CheckBox chkGasHeater;
        private System.Windows.Forms.Label lbltextBalanceHousingTemp;
        private System.Windows.Forms.Label lbltxtBalanceFlowRate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelGas4;
        private System.Windows.Forms.Label labelGas3;
        private System.Windows.Forms.ComboBox cmbGas4;
        private System.Windows.Forms.ComboBox cmbGas3;
        private Utils.OptionsBorderBox optionsBorderBox3;
        private ThermalGeneral.InstBackupPanel instBackupPanel1;
        private System.Windows.Forms.Label lblBackupPrompt;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
