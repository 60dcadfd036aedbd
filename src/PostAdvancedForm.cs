/*
 * Hosts pre-test and post-test advanced settings in a borderless form embedded in a caller's
 * panel, kept as one static instance. LoadPostAdvancedForm must run before ClearAllData or
 * GetAllData, which throw otherwise. Each control is bound through a data link to a field under
 * PreTestParams or PostTestParams. GetAllData fills the controls from an accessor, and the event
 * handlers save each edit through the matching link.
 */
using System;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.CommonComponents.General;
namespace CalroVex.ThermalInstruments.NGTGA
{
    public partial class PostAdvancedForm : Form
    {
        public static PostAdvancedForm PostAdvanced;
        public PostAdvancedForm(Panel parent)
        {
            InitializeComponent();
            // A top-level form cannot be added as a child control, so this must come before adding
            // the form to the parent panel.
            SetTopLevel(false);
            parent.Controls.Add(this);
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public static void LoadPostAdvancedForm(Panel container)
        {    
            // Later calls, even with a different container, keep the first instance and its
            // original parent.
            if (PostAdvanced == null)
            {
                PostAdvanced = new PostAdvancedForm(container);
                PostAdvanced.Show();
            }
        }
        

        public static void ClearAllData()
        {
            if (PostAdvanced == null) throw new Exception("The caller must call LoadPostAdvancedForm first!");
            PostAdvanced.PreTestRpcDataLink.ClearAllData();
            PostAdvanced.PostTestRpcDataLink.ClearAllData();
        }

        public static void GetAllData(iiAccessor accessor)
        {
            if (PostAdvanced == null) throw new Exception("The caller must call LoadPostAdvancedForm first!");
            PostAdvanced.PreTestRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentPreTestParams, true);
            PostAdvanced.PostTestRpcDataLink.GetAllDataFromAccessor(accessor, accessor.CurrentPostTestParams, true);
        }

        public static void ValidateAndSaveAllControls()
        {
            PostAdvanced.PreTestRpcDataLink.ValidateAndSaveAllControls();
            PostAdvanced.PostTestRpcDataLink.ValidateAndSaveAllControls();
        }

        private void chkUserUnloaderTemp_CheckedChanged(object sender, EventArgs e)
        {
            txtUnloadTemperature.Visible = (sender as CheckBox).Checked;
            label6.Visible = (sender as CheckBox).Checked;
            PostTestRpcDataLink.ValidateAndSaveAllControls();
            chkUserUnloaderTemp.Visible = false;
            // If the box was unchecked, setting it checked raises this handler again, which then
            // shows the text box and label and saves again. The box ends up hidden and checked.
            if (!chkUserUnloaderTemp.Checked)chkUserUnloaderTemp.Checked = true;
        }

        private void chkWaitStable_Click(object sender, EventArgs e)
        {
            PreTestRpcDataLink.ValidateAndSave(sender as Control, true);
        }

        private void chkEnableAirCool_Click(object sender, EventArgs e)
        {
            PostTestRpcDataLink.ValidateAndSave(sender as Control, true);
        }
        private void txtUnloadTemperature_TextChanged(object sender, EventArgs e)
        {
            PostTestRpcDataLink.ValidateAndSave(sender as Control, true);
        }
    }
}
