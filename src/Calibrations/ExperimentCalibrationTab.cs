/*
 * Hosts the Curie-point calibration procedure form inside a document tab. When an instrument
 * accessor is available, the constructor creates a per-instrument folder of last-used templates
 * and asks the user whether to start from it when it holds any file. It then opens the template
 * from that folder or from the local template path and gives the resulting form pnlLayout. Static
 * members hold a calibration set and the template folder for use outside the instance. The tab
 * also records the active document name when it becomes visible, enables File Print, and
 * disconnects its view settings on disposal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using CalroVex.CommonComponents.General;

using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalCommonUI;

using CalroVex.ThermalResources;
using CalroVex.ThermalResources.Properties;

using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;

using CalroVex.Utils;

using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
	public class ExperimentCalibrationTab : PrintableDocTabFromStringBase
	{
		private readonly ExperimentCalibrationViewSettings    _viewSettings	= null;

		private static object[]	_instCalSet			= null;
		public static object[]	InstCalSet			{ get { return _instCalSet; } set { _instCalSet = value; } }
		/// <summary>
		/// Returns an empty array when no set is stored; otherwise one entry per element in the
		/// same order, and elements that are not dbBaseTCalData get a fixed placeholder string
		/// instead of a GUID.
		/// </summary>
		public static string[]	InstCalSetGuids
		{ 
			get 
			{ 
				if (_instCalSet == null)
					return new string[0]; 
				else
				{
					string[]	ids	= new string[_instCalSet.Length];
					for (int i = 0; i < ids.Length; i++)
					{
						if (_instCalSet[i] is dbBaseTCalData)
							ids[i] = (_instCalSet[i] as dbBaseTCalData).calibrationGuid;
						else
							ids[i] = "Common.Strings.CalGuidNone";
					}
					return ids;
				}
			} 
		}

		public static bool					AutoExpend			{ get; set; }

		bool _useLastSaved = false;
		private TriosHeaderControl triosHeaderControl1;
		internal Panel pnlLayout;
		private Label lblOfflineMessage;
		/// <summary>
		/// Static, so the last tab constructed with an accessor sets the folder that
		/// LastUsedFileExists checks; it stays empty while no accessor has been found.
		/// </summary>
		static public string lastUsedTemplateRoot = "";


		public ExperimentCalibrationTab(IAppDoc doc, IAppViewSettings settings) : base(doc, settings)
		{
			// Settings of any other type leave _viewSettings null, so connecting and disconnecting
			// are both skipped.
			_viewSettings = settings as ExperimentCalibrationViewSettings;

			if (_viewSettings != null)
				_viewSettings.ConnectView(this);

			InitializeComponent();

			iiAccessor accessor = iiAccessor.GetInstAccessor(null);

			if (accessor != null)
			{
				lastUsedTemplateRoot = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
									 + "\\TA Instruments\\TRIOS\\Discovery TGA\\LastCalTemplates\\"
									 + accessor.Startup.InstSerial;
				if (!Directory.Exists(lastUsedTemplateRoot))
					Directory.CreateDirectory(lastUsedTemplateRoot);

				// The offline message is removed only when an accessor is found; without one it
				// stays in the panel and no procedure form is created.
				pnlLayout.Controls.Remove(lblOfflineMessage);

				// _useLastSaved has to be decided before CreateProcedureTemplate, which reads it
				// to choose the folder.
				if (LastUsedFileExists())
				{
					var res = TAMessageBox.Show(MainApp.App.MainForm, Resources.CalibrationSetup, Resources.AutoCalUseLatest,
												MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (res == DialogResult.Yes)
					{
						_useLastSaved = true;
					}
				}

				CreateProcedureTemplate(accessor);
			}
			VisibleChanged += new EventHandler(ExperimentCalibrationTab_VisibleChanged);
		}

        private void ExperimentCalibrationTab_VisibleChanged(object sender, EventArgs e)
        {
            // Only becoming visible updates the shared active document name; hiding the tab leaves
            // it unchanged.
            if (Visible)
            {
                DocTabBase tab = sender as DocTabBase;
                if (tab != null)
                {
					ThermalCalibrationBaseDoc.ActiveDocumentName = tab.Doc.FileName;
                }
            }
		}

		public static IAppViewSettings CreateDefaultViewSettings()
		{
			return new ExperimentCalibrationViewSettings();
		}

		private void CreateProcedureTemplate(iiAccessor accessor)
		{
			string templateFolder = _useLastSaved ? lastUsedTemplateRoot : iiAccessor.LocalCalTemplatePath;
			string                  templateFile = string.Format("{0}\\TGA.CalibrationTypes.CuriePoint.tmp", templateFolder);
			object                  tpl     = iiAccessor.OpenTemplateFile(templateFile);

			// If opening from the last-used folder fails, the flag is cleared and the method
			// retries once with the local template path, and it cannot recurse again because the
			// flag is now false. Only a failure on the local path shows a message.
			if (tpl == null)
			{
				if (_useLastSaved)
				{
					_useLastSaved = false;
					CreateProcedureTemplate(accessor);
					return;
				}
				else
				{
					TAMessageBox.Show(MainApp.App.MainForm,
									  Resources.FailOpenTemplateTitle,
									  string.Format(Resources.FailedOpenTemplate, Resources.CalExperimentSetTitle),
									  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}

			// The procedure form is handed pnlLayout along with the template and accessor.
			Form procedureMaker = new ProcedureTemplate(tpl, "TGA.CalibrationTypes.CuriePoint", accessor, pnlLayout);
			procedureMaker.Show();
		}

		/// <summary>
		/// The view settings, when they are ExperimentCalibrationViewSettings, are disconnected
		/// only when disposing from managed code.
		/// </summary>
		public void SpecialDispose(bool disposing)
		{
			if (disposing)
				_viewSettings?.DisconnectView();
		}
		
		private static bool LastUsedFileExists()
		{
			// Files in subfolders count too, so a folder holding only nested files still offers
			// the last-used option.
			return Directory.Exists(lastUsedTemplateRoot) && Directory.EnumerateFiles(lastUsedTemplateRoot, "*", SearchOption.AllDirectories).Any();
		}

		#region Handle Mneu & Toolbar Commands
		public override bool TweakMenuItem(MenuItemWrapper mi)
		{
			bool	handled	= false;

			// Print is always enabled for this tab; any other command is left to the base class.
			switch (mi.MenuCmd)
			{
				case "FilePrint":
					mi.Enabled	= true;
					handled		= true;
					break;
			}

			if (!handled)
				handled = base.TweakMenuItem(mi);

			return handled;
		}

		public override bool HandleCmd(MenuItemWrapper mi)
		{
			bool	handled	= false;

			switch (mi.MenuCmd)
			{
				case "FilePrint":
					handled = true;
					OnPrint();
					break;
			}

			if (!handled)
				handled = base.HandleCmd(mi);

			return handled;
		}
		#endregion

		#region DocTabBase Overrides
		protected override string PrintString	{ get { return string.Empty; } }
		#endregion

		#region Dispose(bool)
		protected override void Dispose(bool disposing)
		{
			// Disconnects the view settings before the base class disposes the controls.
			SpecialDispose(disposing);

			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent()
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExperimentCalibrationTab));
			this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
			this.pnlLayout = new System.Windows.Forms.Panel();
			this.lblOfflineMessage = new System.Windows.Forms.Label();
			this.pnlLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// triosHeaderControl1
			// 
			resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
			this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.General24;
			this.triosHeaderControl1.Name = "triosHeaderControl1";
			// 
			// pnlLayout
			// 
			resources.ApplyResources(this.pnlLayout, "pnlLayout");
			this.pnlLayout.Controls.Add(this.lblOfflineMessage);
			this.pnlLayout.Name = "pnlLayout";
			// 
			// lblOfflineMessage
			// 
			resources.ApplyResources(this.lblOfflineMessage, "lblOfflineMessage");
			this.lblOfflineMessage.Name = "lblOfflineMessage";
			// 
			// ExperimentCalibrationTab
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.pnlLayout);
			this.Controls.Add(this.triosHeaderControl1);
			this.Name = "ExperimentCalibrationTab";
			this.pnlLayout.ResumeLayout(false);
			this.pnlLayout.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
