using System;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.PublicInterfaces;
using CalroVex.PublicInterfaces.Guardian;
using Divelements.SandRibbon;
using CalroVex.RibbonSupport;
using System.IO;

namespace CalroVex.ThermalInstruments.NGTGA {
	public partial class RibbonForm : System.Windows.Forms.Form {

		public RibbonForm() {
			InitializeComponent();
			//By language, load the tool tips
			ToolTipLocalization tooltipLocalized = new ToolTipLocalization();
			//By language, load the tool tips
			tooltipLocalized.SetToolTips(this, tooltipLocalized.ConstructToolTipFullPathFileName("NGTGAToolTips"));

            this.ribbon1.ApplicationToolTip = new Divelements.SandRibbon.SuperToolTip(CalroVex.ThermalResources.Properties.Resources.RibbonFileToolTipFeature, CalroVex.ThermalResources.Properties.Resources.RibbonFileToolTipDescription, null, true);
 
			// Setup for the options
			buttonOptions.Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator + OptionInformation.panelName;
            // Shown only when the user level is ServiceLevel or lower and TADmc.exe exists; the
            // relative path is checked against the current working directory.
            ribbonChunkDMC.Visible = MainApp.App.UserLevel <= UserRoles.ServiceLevel && File.Exists("TADmc.exe");
            // With no Guardian the calibration chunk is always shown; otherwise the current user
            // needs the calibrate setting enabled.
            ribbonChunkCalibrate.Visible = (MainApp.App.Guardian == null || (MainApp.App.Guardian != null && MainApp.App.Guardian.CurrentUser.IsEnabled(SettingConstants.CalibrateInstrumentSettingGuid)));
		} //RibbonForm

		// event for handling the user clicking the menu
		private void item_Activate(object sender, EventArgs e) {
			WidgetBase item = sender as WidgetBase;
			if (item != null) {
				// The Tag carries the command name, so untagged widgets are ignored.
				if (item.Tag != null) {
					ICmdConsumer commandTarget = MainApp.App as ICmdConsumer;
					// If the application does not consume commands, the click is silently dropped.
					if (commandTarget != null) {
						commandTarget.HandleCmd(new MenuItemSandRibbonWrapper(item));
					} //if
				}
			} //if

		} //item_Activate

		private void ribbonTabInstrument_Click(object sender, EventArgs e) {
		} //ribbonTabInstrument_Click

		#region Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			} //if
			base.Dispose(disposing);
		} //Dispose

		#endregion Cleanup


	} //RibbonForm
} //CalroVex.ThermalInstruments.NGTGA
