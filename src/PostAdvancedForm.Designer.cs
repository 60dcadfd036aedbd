namespace CalroVex.ThermalInstruments.NGTGA
{
    partial class PostAdvancedForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostAdvancedForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkEnableAirCool = new System.Windows.Forms.CheckBox();
            this.chkUserUnloaderTemp = new System.Windows.Forms.CheckBox();
            this.txtUnloadTemperature = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkWaitStable = new System.Windows.Forms.CheckBox();
            this.PreTestRpcDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.PostTestRpcDataLink = new CalroVex.ThermalGeneral.TARpcDataLink(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.flowLayoutPanel1);
            this.groupBox2.Controls.Add(this.chkEnableAirCool);
            this.groupBox2.Controls.Add(this.chkUserUnloaderTemp);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkEnableAirCool
            // 
            resources.ApplyResources(this.chkEnableAirCool, "chkEnableAirCool");
            this.chkEnableAirCool.Name = "chkEnableAirCool";
            this.PostTestRpcDataLink.SetRpcFieldName(this.chkEnableAirCool, "Instrument.Sequences.Procedures.TestInfo.PostTestParams.EnableAirCool [TABoolSet" +
        "]");
            this.chkEnableAirCool.UseVisualStyleBackColor = true;
            this.chkEnableAirCool.Click += new System.EventHandler(this.chkEnableAirCool_Click);
            // 
            // chkUserUnloaderTemp
            // 
            resources.ApplyResources(this.chkUserUnloaderTemp, "chkUserUnloaderTemp");
            this.chkUserUnloaderTemp.Name = "chkUserUnloaderTemp";
            this.PostTestRpcDataLink.SetRpcFieldName(this.chkUserUnloaderTemp, "Instrument.Sequences.Procedures.TestInfo.PostTestParams.EnableUnloadTemp [TABo" +
        "olSet]");
            this.chkUserUnloaderTemp.UseVisualStyleBackColor = true;
            this.chkUserUnloaderTemp.CheckedChanged += new System.EventHandler(this.chkUserUnloaderTemp_CheckedChanged);
            // 
            // txtUnloadTemperature
            // 
            resources.ApplyResources(this.txtUnloadTemperature, "txtUnloadTemperature");
            this.txtUnloadTemperature.Name = "txtUnloadTemperature";
            this.PostTestRpcDataLink.SetRpcFieldName(this.txtUnloadTemperature, "Instrument.Sequences.Procedures.TestInfo.PostTestParams.UnloadTemperatureMax " +
        "[TADoubleSet]");
            this.txtUnloadTemperature.TextChanged += new System.EventHandler(this.txtUnloadTemperature_TextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkWaitStable);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkWaitStable
            // 
            resources.ApplyResources(this.chkWaitStable, "chkWaitStable");
            this.chkWaitStable.Name = "chkWaitStable";
            this.PreTestRpcDataLink.SetRpcFieldName(this.chkWaitStable, "Instrument.Sequences.Procedures.TestInfo.PreTestParams.WaitForStability [TABoolS" +
        "et]");
            this.chkWaitStable.UseVisualStyleBackColor = true;
            this.chkWaitStable.Click += new System.EventHandler(this.chkWaitStable_Click);
            // 
            // PreTestRpcDataLink
            // 
            this.PreTestRpcDataLink.accessor = null;
            this.PreTestRpcDataLink.AutoGetData = true;
            this.PreTestRpcDataLink.ClientInterface = "TAInstInterface";
            this.PreTestRpcDataLink.IncludeUnitInTextBox = false;
            this.PreTestRpcDataLink.InstObjNamespace = "Instrument.Sequences.Procedures.TestInfo.PreTestParams";
            this.PreTestRpcDataLink.InstType = "NGTGA";
            this.PreTestRpcDataLink.MainAssembly = "InstrumentControl";
            this.PreTestRpcDataLink.ParentForm = this;
            this.PreTestRpcDataLink.Tag = null;
            // 
            // PostTestRpcDataLink
            // 
            this.PostTestRpcDataLink.accessor = null;
            this.PostTestRpcDataLink.AutoGetData = true;
            this.PostTestRpcDataLink.ClientInterface = "TAInstInterface";
            this.PostTestRpcDataLink.IncludeUnitInTextBox = false;
            this.PostTestRpcDataLink.InstObjNamespace = "Instrument.Sequences.Procedures.TestInfo.PostTestParams";
            this.PostTestRpcDataLink.InstType = "NGTGA";
            this.PostTestRpcDataLink.MainAssembly = "InstrumentControl";
            this.PostTestRpcDataLink.ParentForm = this;
            this.PostTestRpcDataLink.Tag = null;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.txtUnloadTemperature);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // PostAdvancedForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PostAdvancedForm";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtUnloadTemperature;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkUserUnloaderTemp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkWaitStable;
        private CalroVex.ThermalGeneral.TARpcDataLink PreTestRpcDataLink;
        private CalroVex.ThermalGeneral.TARpcDataLink PostTestRpcDataLink;
        private System.Windows.Forms.CheckBox chkEnableAirCool;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
