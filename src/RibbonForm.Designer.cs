namespace CalroVex.ThermalInstruments.NGTGA {
	partial class RibbonForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonForm));
			this.CellConstCalSet = new Divelements.SandRibbon.MenuItem();
			this.button2 = new Divelements.SandRibbon.Button();
			this.menuItem1 = new Divelements.SandRibbon.MenuItem();
			this.menuItem2 = new Divelements.SandRibbon.MenuItem();
			this.menuItem3 = new Divelements.SandRibbon.MenuItem();
			this.ribbon1 = new Divelements.SandRibbon.Ribbon();
			this.ribbonTabHome = new Divelements.SandRibbon.RibbonTab();
			this.ribbonChunkExperiment = new Divelements.SandRibbon.RibbonChunk();
			this.buttonGroup1 = new Divelements.SandRibbon.ButtonGroup();
			this.button7 = new Divelements.SandRibbon.Button();
			this.popup2 = new Divelements.SandRibbon.Popup();
			this.ribbonTabInstrument = new Divelements.SandRibbon.RibbonTab();
			this.instrumentControlChunk = new Divelements.SandRibbon.RibbonChunk();
			this.button1 = new Divelements.SandRibbon.Button();
			this.flashButton = new Divelements.SandRibbon.Button();
			this.ribbonChunkCalibrate = new Divelements.SandRibbon.RibbonChunk();
			this.button3 = new Divelements.SandRibbon.Button();
			this.popup1 = new Divelements.SandRibbon.Popup();
			this.ribbonChunk4 = new Divelements.SandRibbon.RibbonChunk();
			this.buttonOptions = new Divelements.SandRibbon.Button();
			this.ribbonChunkDMC = new Divelements.SandRibbon.RibbonChunk();
			this.buttonShowDMC = new Divelements.SandRibbon.Button();
			this.rbckDesign = new Divelements.SandRibbon.RibbonChunk();
			this.btnProperties = new Divelements.SandRibbon.Button();
			this.quickAccessToolBar1 = new Divelements.SandRibbon.QuickAccessToolBar();
			this.statusBar1 = new Divelements.SandRibbon.StatusBar();
			Divelements.SandRibbon.StatusBarStrip ParentStripResultsFile = new Divelements.SandRibbon.StatusBarStrip();
			Divelements.SandRibbon.Menu ParentMenuResultsFile = new Divelements.SandRibbon.Menu();
			Divelements.SandRibbon.Menu ParentMenuCalibrate = new Divelements.SandRibbon.Menu();
			Divelements.SandRibbon.StripLayout ParentStripFurnaceControl = new Divelements.SandRibbon.StripLayout();
			Divelements.SandRibbon.Menu ControlStopMenu = new Divelements.SandRibbon.Menu();
			this.ribbon1.SuspendLayout();
			this.SuspendLayout();
            // 
            // ParentMenuCalibrate
            // 
            ParentMenuCalibrate.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.CellConstCalSet});
            this.CellConstCalSet.Tag = "ResultsManagerTGATempCalSetTransformation";
            resources.ApplyResources(this.CellConstCalSet, "CellConstCalSet");
            this.CellConstCalSet.Activate += new System.EventHandler(this.item_Activate);
            // 
            // ParentStripFurnaceControl
            // 
            ParentStripFurnaceControl.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.button2});
            ParentStripFurnaceControl.LayoutDirection = Divelements.SandRibbon.LayoutDirection.Up;
            // 
            // button2
            // 
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Tag = "InstrumentShutdown";
            resources.ApplyResources(this.button2, "button2");
            this.button2.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAlignedToText;
            this.button2.Activate += new System.EventHandler(this.item_Activate);
            // 
            // ControlStopMenu
            // 
            ControlStopMenu.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3});
            // 
            // menuItem1
            // 
            this.menuItem1.Image = global::CalroVex.ThermalResources.Properties.Resources.media_stop_red3;
            this.menuItem1.Tag = "ControlStop";
            resources.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItem1.Activate += new System.EventHandler(this.item_Activate);
            // 
            // menuItem2
            // 
            this.menuItem2.Image = global::CalroVex.ThermalResources.Properties.Resources.gear_stop;
            this.menuItem2.Tag = "StopAfterRun";
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItem2.Activate += new System.EventHandler(this.item_Activate);
            // 
            // menuItem3
            // 
            this.menuItem3.Image = global::CalroVex.ThermalResources.Properties.Resources.stopandGo;
            this.menuItem3.Tag = "StopAndContinueNext";
            resources.ApplyResources(this.menuItem3, "menuItem3");
            this.menuItem3.Activate += new System.EventHandler(this.item_Activate);
            // 
            // ribbon1
            // 
            this.ribbon1.ChunkAreaSize = 90;
            this.ribbon1.Controls.Add(this.ribbonTabHome);
            this.ribbon1.Controls.Add(this.ribbonTabInstrument);
            resources.ApplyResources(this.ribbon1, "ribbon1");
            this.ribbon1.Name = "ribbon1";
            this.ribbon1.ToolBar = this.quickAccessToolBar1;
            // 
            // ribbonTabHome
            // 
            this.ribbonTabHome.Chunks.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.ribbonChunkExperiment});
            resources.ApplyResources(this.ribbonTabHome, "ribbonTabHome");
            this.ribbonTabHome.Name = "ribbonTabHome";
			this.ribbonTabHome.Tag = "HomeTab";

            // 
            // ribbonChunkExperiment
            // 
            this.ribbonChunkExperiment.FurtherOptions = false;
            this.ribbonChunkExperiment.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.buttonGroup1,
            this.button7});
			this.ribbonChunkExperiment.Tag = "HomeTabExperimentChunk";
			resources.ApplyResources(this.ribbonChunkExperiment, "ribbonChunkExperiment");
			this.ribbonChunkExperiment.Visible = false;
			// 
			// buttonGroup1
			// 
			this.buttonGroup1.LayoutDirection = Divelements.SandRibbon.LayoutDirection.Up;
			// 
			// button7
			// 
			this.button7.DropDownStyle = Divelements.SandRibbon.DropDownStyle.Top;
            this.button7.Image = global::CalroVex.ThermalResources.Properties.Resources.media_stop_red;
			this.button7.PopupWidget = this.popup2;
			this.button7.Tag = "ControlStop";
			resources.ApplyResources(this.button7, "button7");
			this.button7.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAlignedToText;
			// 
			// popup2
			// 
            this.popup2.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            ControlStopMenu});
            // 
            // ribbonTabInstrument
            // 
            this.ribbonTabInstrument.Chunks.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.instrumentControlChunk,
            this.ribbonChunkCalibrate,
            this.ribbonChunk4,
            this.ribbonChunkDMC,
            this.rbckDesign});
			resources.ApplyResources(this.ribbonTabInstrument, "ribbonTabInstrument");
			this.ribbonTabInstrument.Name = "ribbonTabInstrument";
			this.ribbonTabInstrument.Tag = "InstrumentTab";
			this.ribbonTabInstrument.Click += new System.EventHandler(this.ribbonTabInstrument_Click);
			// 
			// instrumentControlChunk
			// 
			this.instrumentControlChunk.FurtherOptions = false;
            this.instrumentControlChunk.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.button1,
            ParentStripFurnaceControl,
            this.flashButton});
			this.instrumentControlChunk.Tag = "InstrumentControlChunk";
			resources.ApplyResources(this.instrumentControlChunk, "instrumentControlChunk");
			// 
			// button1
			// 
			this.button1.Image = global::CalroVex.ThermalResources.Properties.Resources.sort_up_down1;
			this.button1.Tag = "FurnaceAction";
			resources.ApplyResources(this.button1, "button1");
			this.button1.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAlignedToText;
			this.button1.Activate += new System.EventHandler(this.item_Activate);
			// 
			// flashButton
			// 
			this.flashButton.Image = global::CalroVex.ThermalResources.Properties.Resources.TouchScreen;
			this.flashButton.Tag = "TouchScreenInterface";
			resources.ApplyResources(this.flashButton, "flashButton");
			this.flashButton.Activate += new System.EventHandler(this.item_Activate);
			// 
			// ribbonChunkCalibrate
			// 
			this.ribbonChunkCalibrate.FurtherOptions = false;
            this.ribbonChunkCalibrate.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.button3});
			resources.ApplyResources(this.ribbonChunkCalibrate, "ribbonChunkCalibrate");
			// 
			// button3
			// 
			this.button3.DropDownStyle = Divelements.SandRibbon.DropDownStyle.Top;
			this.button3.Image = global::CalroVex.ThermalResources.Properties.Resources.gear_view;
			this.button3.PopupWidget = this.popup1;
			this.button3.Tag = "Calibrate";
			resources.ApplyResources(this.button3, "button3");
			this.button3.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAlignedToText;
			// 
			// popup1
			// 
            this.popup1.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            ParentMenuCalibrate});
			// 
			// ribbonChunk4
			// 
			this.ribbonChunk4.FurtherOptions = false;
            this.ribbonChunk4.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.buttonOptions});
			resources.ApplyResources(this.ribbonChunk4, "ribbonChunk4");
			// 
			// buttonOptions
			// 
			this.buttonOptions.Image = global::CalroVex.ThermalResources.Properties.Resources.form_green2;
			this.buttonOptions.Tag = "ToolsOptions";
			this.buttonOptions.TextContentRelation = Divelements.SandRibbon.TextContentRelation.ImageAlignedToText;
			resources.ApplyResources(this.buttonOptions, "buttonOptions");
			this.buttonOptions.Activate += new System.EventHandler(this.item_Activate);
			// 
			// ribbonChunkDMC
			// 
			this.ribbonChunkDMC.FurtherOptions = false;
            this.ribbonChunkDMC.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.buttonShowDMC});
			resources.ApplyResources(this.ribbonChunkDMC, "ribbonChunkDMC");
			// 
			// buttonShowDMC
			// 
			this.buttonShowDMC.Image = global::CalroVex.ThermalResources.Properties.Resources.Objects;
			this.buttonShowDMC.Tag = "ShowDMC";
			resources.ApplyResources(this.buttonShowDMC, "buttonShowDMC");
			this.buttonShowDMC.Activate += new System.EventHandler(this.item_Activate);
			// 
			// rbckDesign
			// 
			this.rbckDesign.FurtherOptions = false;
            this.rbckDesign.Items.AddRange(new Divelements.SandRibbon.WidgetBase[] {
            this.btnProperties});
			resources.ApplyResources(this.rbckDesign, "rbckDesign");
			// 
			// btnProperties
			// 
			this.btnProperties.Image = ((System.Drawing.Image)(resources.GetObject("btnProperties.Image")));
			this.btnProperties.Tag = "TableViewProperties";
			resources.ApplyResources(this.btnProperties, "btnProperties");
			this.btnProperties.Activate += new System.EventHandler(this.item_Activate);
			// 
			// quickAccessToolBar1
			// 
			resources.ApplyResources(this.quickAccessToolBar1, "quickAccessToolBar1");
			// 
			// statusBar1
			// 
			this.statusBar1.ExtendedStrip = null;
			resources.ApplyResources(this.statusBar1, "statusBar1");
			this.statusBar1.MainStrip = ParentStripResultsFile;
			this.statusBar1.Name = "statusBar1";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.ribbon1);
			this.Name = "RibbonForm";
			this.ribbon1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.button1.Guid = new System.Guid("3205e3b0-49f1-4cbf-aafc-2b00a33af452");
			this.button3.Guid = new System.Guid("ddd61049-5610-4037-8fe3-f79e6c7af5f0");
			this.buttonOptions.Guid = new System.Guid("319b3400-a6e7-4abb-bdf9-54356659f7d6");
			this.buttonShowDMC.Guid = new System.Guid("85c26870-bdda-4247-ac94-91b16d293b8f");
			this.button2.Guid = new System.Guid("098dd53a-fe9d-4e35-953e-7de0cf20fe1a");
			this.btnProperties.Guid = new System.Guid("53e1daeb-7fc7-4b8d-83b4-f7150d825bc9");
			this.flashButton.Guid = new System.Guid("87749e68-2e9d-469c-88a9-f8044a29cd02");
			this.CellConstCalSet.Guid = new System.Guid("86be9c00-97c1-4b9b-9908-b695a96b253c");
			this.button7.Guid = new System.Guid("5d1e41e9-c64a-4852-9ff2-bcb686c4e00a");
			this.menuItem1.Guid = new System.Guid("f5873869-71a1-4317-ac80-4da62e10ec1a");
			this.menuItem2.Guid = new System.Guid("d716f546-26a1-4bca-85f7-23851ae93e1e");
			this.menuItem3.Guid = new System.Guid("342c889b-ce0c-479f-9892-6c2a10cc8cfd");

		}

		public Divelements.SandRibbon.Ribbon ribbon1;
		private Divelements.SandRibbon.RibbonTab ribbonTabHome;
		private Divelements.SandRibbon.RibbonChunk ribbonChunkExperiment;
		private Divelements.SandRibbon.QuickAccessToolBar quickAccessToolBar1;
		private Divelements.SandRibbon.StatusBar statusBar1;
		private Divelements.SandRibbon.RibbonTab ribbonTabInstrument;
		private Divelements.SandRibbon.RibbonChunk instrumentControlChunk;
		private Divelements.SandRibbon.ButtonGroup buttonGroup1;
		private Divelements.SandRibbon.Button button1;
		private Divelements.SandRibbon.RibbonChunk ribbonChunkCalibrate;
		private Divelements.SandRibbon.Button button3;
		private Divelements.SandRibbon.Popup popup1;
		private Divelements.SandRibbon.RibbonChunk ribbonChunk4;
		private Divelements.SandRibbon.Button buttonOptions;
		private Divelements.SandRibbon.RibbonChunk ribbonChunkDMC;
		private Divelements.SandRibbon.Button buttonShowDMC;
        private Divelements.SandRibbon.Button button2;
        private Divelements.SandRibbon.RibbonChunk rbckDesign;
        private Divelements.SandRibbon.Button btnProperties;
        private Divelements.SandRibbon.Button flashButton;
		private Divelements.SandRibbon.MenuItem CellConstCalSet;
		private Divelements.SandRibbon.Button button7;
        private Divelements.SandRibbon.Popup popup2;
		private Divelements.SandRibbon.MenuItem menuItem1;
		private Divelements.SandRibbon.MenuItem menuItem2;
		private Divelements.SandRibbon.MenuItem menuItem3;
	}
}
