namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    partial class TempCalSetPanelTGA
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempCalSetPanelTGA));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.topPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.summaryRadio = new System.Windows.Forms.RadioButton();
            this.detailsRadio = new System.Windows.Forms.RadioButton();
            this.appendBtn = new System.Windows.Forms.Button();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.calInfoLbl = new System.Windows.Forms.Label();
            this.calWarningLbl = new System.Windows.Forms.Label();
            this.StdCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tmTheoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmMeasCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tOffCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tempChk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.viewBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.topPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StdCol,
            this.tmTheoCol,
            this.tmMeasCol,
            this.tOffCol,
            this.tempChk,
            this.viewBtn});
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.onCellContentClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.onCellEndEdit);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.onCellPainting);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.onDataError);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.onEditingControlShowing);
            this.dataGridView1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.onRowStateChng);
            // 
            // topPanel
            // 
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Controls.Add(this.flowLayoutPanel1);
            this.topPanel.Controls.Add(this.calInfoLbl);
            this.topPanel.Controls.Add(this.calWarningLbl);
            this.topPanel.Name = "topPanel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.summaryRadio);
            this.flowLayoutPanel1.Controls.Add(this.detailsRadio);
            this.flowLayoutPanel1.Controls.Add(this.appendBtn);
            this.flowLayoutPanel1.Controls.Add(this.deleteBtn);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // summaryRadio
            // 
            resources.ApplyResources(this.summaryRadio, "summaryRadio");
            this.summaryRadio.Checked = true;
            this.summaryRadio.Name = "summaryRadio";
            this.summaryRadio.TabStop = true;
            this.summaryRadio.UseVisualStyleBackColor = true;
            this.summaryRadio.CheckedChanged += new System.EventHandler(this.onViewToggle);
            // 
            // detailsRadio
            // 
            resources.ApplyResources(this.detailsRadio, "detailsRadio");
            this.detailsRadio.Name = "detailsRadio";
            this.detailsRadio.UseVisualStyleBackColor = true;
            // 
            // appendBtn
            // 
            resources.ApplyResources(this.appendBtn, "appendBtn");
            this.appendBtn.Name = "appendBtn";
            this.appendBtn.UseVisualStyleBackColor = true;
            this.appendBtn.Click += new System.EventHandler(this.onAddRecord);
            // 
            // deleteBtn
            // 
            resources.ApplyResources(this.deleteBtn, "deleteBtn");
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.UseVisualStyleBackColor = true;
            this.deleteBtn.Click += new System.EventHandler(this.onDeleteRecord);
            // 
            // calInfoLbl
            // 
            resources.ApplyResources(this.calInfoLbl, "calInfoLbl");
            this.calInfoLbl.Name = "calInfoLbl";
            // 
            // calWarningLbl
            // 
            resources.ApplyResources(this.calWarningLbl, "calWarningLbl");
            this.calWarningLbl.Name = "calWarningLbl";
            // 
            // StdCol
            // 
            this.StdCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.StdCol, "StdCol");
            this.StdCol.Name = "StdCol";
            this.StdCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // tmTheoCol
            // 
            this.tmTheoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.tmTheoCol.FillWeight = 60F;
            resources.ApplyResources(this.tmTheoCol, "tmTheoCol");
            this.tmTheoCol.Name = "tmTheoCol";
            this.tmTheoCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.tmTheoCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tmMeasCol
            // 
            this.tmMeasCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.tmMeasCol.FillWeight = 60F;
            resources.ApplyResources(this.tmMeasCol, "tmMeasCol");
            this.tmMeasCol.Name = "tmMeasCol";
            this.tmMeasCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.tmMeasCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tOffCol
            // 
            this.tOffCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.tOffCol.FillWeight = 60F;
            resources.ApplyResources(this.tOffCol, "tOffCol");
            this.tOffCol.Name = "tOffCol";
            this.tOffCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.tOffCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tempChk
            // 
            this.tempChk.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.tempChk, "tempChk");
            this.tempChk.Name = "tempChk";
            // 
            // viewBtn
            // 
            this.viewBtn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.viewBtn, "viewBtn");
            this.viewBtn.Name = "viewBtn";
            this.viewBtn.Text = "";
            // 
            // TempCalSetPanelTGA
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.topPanel);
            this.Name = "TempCalSetPanelTGA";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.RadioButton detailsRadio;
        private System.Windows.Forms.RadioButton summaryRadio;
        private System.Windows.Forms.Button deleteBtn;
        private System.Windows.Forms.Button appendBtn;
        private System.Windows.Forms.Label calWarningLbl;
        private System.Windows.Forms.Label calInfoLbl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.DataGridViewComboBoxColumn StdCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn tmTheoCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn tmMeasCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn tOffCol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tempChk;
        private System.Windows.Forms.DataGridViewButtonColumn viewBtn;
    }
}
