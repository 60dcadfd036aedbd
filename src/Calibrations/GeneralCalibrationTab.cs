/*
 * Reads the calibration set applied on the connected instrument, shows it in a panel and lets the
 * user send a new set back. GetCalibrationSetFromInstrument asks the instrument for one GUID per
 * slot and resolves slot 0 into a calibration data object from history. StoreInstCalibrationSet
 * splits each object and marker pair into the static _instCalSet and _useLatest arrays, which
 * every tab instance shares. UpdateCalibrationSet reads those arrays, so it must run after the
 * store, to build or refresh the views and sync the header checkbox. The same read, store and
 * update sequence runs at construction, after a calibration set is saved, and after the header
 * checkbox pushes a set through SetClibrationSettoInstrument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.Utils;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.InstrumentGeneralUI;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalResources.Properties;
using System.ComponentModel;

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
    /// <summary>
    /// A view/user control to apply the chosen calibration.
    /// </summary>
    public class GeneralCalibrationTab : PrintableDocTabFromStringBase
    {
        /// <summary>
        /// Only set when the settings passed in are a GeneralCalibrationViewSettings.
        /// </summary>
        private readonly ThermalGeneral.Calibrations.GeneralCalibrationViewSettings _viewSettings;
        /// <summary>
        /// Raised only while SetSetAllCheckboxState changes the header checkbox, so
        /// chkUseAllLatest_CheckedChanged returns early instead of sending a set to the instrument.
        /// </summary>
        private static bool _block;
        /// <summary>
        /// One entry per slot reported by the instrument, holding its data object or null; stays
        /// null until the first store.
        /// </summary>
        private static object[] _instCalSet = null;
        /// <summary>
        /// Parallel to _instCalSet: true where the instrument reported the latest marker for that
        /// slot.
        /// </summary>
        private static bool[] _useLatest = null;
        /// <summary>
        /// The views in the panel last passed to UpdateCalibrationSet: each tab's panel holds its
        /// own pair, made on its first call and reused through UpdateView after that.
        /// </summary>
        private static TgaCalInfoForm _tempView;
        /// <summary>
        /// Weight calibration view; its use-latest box and new-calibration button are always
        /// hidden.
        /// </summary>
        private static TgaCalInfoForm _wgtCalView;
        private readonly iiAccessor _accessor;
        private TriosHeaderControl triosHeaderControl1;
        internal Panel pnlLayout;
        private Label lblOfflineMessage;
        internal CheckBox chkUseAllLatest;

        public GeneralCalibrationTab(IAppDoc doc, IAppViewSettings settings)
            : base(doc, settings)
        {
            Title = Resources.CalibrationDataTitle;
            // The cast yields null for any other settings type, and the tab then has no settings
            // to connect to or disconnect from.
            _viewSettings = settings as ThermalGeneral.Calibrations.GeneralCalibrationViewSettings;
            if (_viewSettings != null)
                _viewSettings.ConnectView(this);
            InitializeComponent();
            // InitializeComponent added the checkbox to the tab itself; it is moved onto the
            // header and brought to front so the header does not cover it.
            this.chkUseAllLatest.Parent = this.triosHeaderControl1;
            this.chkUseAllLatest.BringToFront();

            // Null when no instrument is connected; the offline label then stays in the panel,
            // nothing is read from the instrument and the header checkbox stays disabled.
            _accessor = iiAccessor.GetInstAccessor(null);
            chkUseAllLatest.Enabled = _accessor != null;
            if (_accessor != null)
            {
                pnlLayout.Controls.Remove(lblOfflineMessage);
                // The store must come before UpdateCalibrationSet, which reads both static arrays.
                object[,] objs = GetCalibrationSetFromInstrument(_accessor.Startup);
                StoreInstCalibrationSet(objs);
                UpdateCalibrationSet(_accessor, pnlLayout);
                ShowOrHideSections();
            }
            ConnectEvents();
            VisibleChanged += GeneralCalibrationTab_VisibleChanged;
        }

        /// <summary>
        /// Returns the shared array itself, which is null before the first store.
        /// </summary>
        public static bool[] UseLatest
        {
            get { return _useLatest; }
        }

        public static object[] InstCalSet
        {
            get { return _instCalSet; }
            set { _instCalSet = value; }
        }

        /// <summary>
        /// Builds a new array on each get. Example: a set holding one Curie point object with GUID
        /// g, then a null slot, gives g followed by the none marker string.
        /// </summary>
        public static string[] InstCalSetGuids
        {
            get
            {
                if (_instCalSet == null)
                    return new string[0];
                var ret = new string[_instCalSet.Length];
                for (int i = 0; i < ret.Length; i++)
                {
                    if (_instCalSet[i] is dbBaseTCalData)
                        ret[i] = (_instCalSet[i] as dbBaseTCalData).calibrationGuid;
                    else
                        ret[i] = "Common.Strings.CalGuidNone";
                }
                return ret;
            }
        }

        public static bool AutoExpend { get; set; }

        /// <summary>
        /// Column 0 of each row holds the data object and column 1 an optional marker string; both
        /// arrays are replaced and get one entry per row, so a 0-by-0 input leaves them empty.
        /// </summary>
        private static void StoreInstCalibrationSet(object[,] objs)
        {
            _instCalSet = new object[objs.GetLength(0)];
            _useLatest = new bool[objs.GetLength(0)];
            for (int i = 0; i < objs.GetLength(0); i++)
            {
                _instCalSet[i] = objs[i, 0];
                if (objs[i, 0] != null)
                {
                    var cal = objs[i, 0] as dbBaseTCalData;
                    if (cal != null)
                    {
                        InstCalSetGuids[i] = cal.calibrationGuid; ;
                    }
                }
                // True only for an exact match with the latest marker; null, empty or any other
                // text gives false. Example: row 0 filled by the latest branch below gets the
                // marker in column 1 and so yields true.
                _useLatest[i] = objs[i, 1] != null && !String.IsNullOrEmpty(objs[i, 1] as string) && ((objs[i, 1] as string) == "Common.Strings.CalGuidLatest");
            }
        }

        /// <summary>
        /// Returns a one-element array holding the first history object whose exact type is
        /// dbCuriePtCalData, or null when history has none.
        /// </summary>
        public static object[] GetLatestCalSetsFromDatabase(string instSerial)
        {
            object[] calSetObjects = CalibrationAccessor.GetCalibrationSetObjectsFromHistory(instSerial);
            //for TGA there is only one calibration
            return new object[] { 
                GetTypedObject(calSetObjects, typeof(dbCuriePtCalData))
            };
        }

        /// <summary>
        /// Maps a slot index to its calibration type string; only slot 0 is mapped, and any other
        /// index throws NotSupportedException.
        /// </summary>
        private static string GetCalTypeByInstReturnedGuidArray(int ndx)
        {
            switch (ndx)
            {
                case 0:
                    return "TGA.CalibrationTypes.CuriePoint";
                default:
                    throw new NotSupportedException(Resources.GeneralCalibrationTab_getCalTypeByInstReturnedGuidArray_New_calibration_type_is_not_yet_supported_);
            }
        }

        public static object[,] GetCalibrationSetFromInstrument(InstStartupInfo startup)
        {
            var calSetGuids = CalibrationAccessor.GetCalibrationSetFromInstrument();
            // A null or empty set from the instrument becomes a 0-by-0 array, which leaves both
            // static arrays empty.
            if (calSetGuids == null || calSetGuids.Length == 0)
                return new object[0, 0];

            return GetCalDataObjsFromReturnedInstrumenCalSetGuids(startup, calSetGuids);
        }

        /// <summary>
        /// Only slot 0 is resolved; any further rows stay null in both columns. Needs at least one
        /// GUID, which both callers check before calling.
        /// </summary>
        private static object[,] GetCalDataObjsFromReturnedInstrumenCalSetGuids(
            InstStartupInfo startup, string[] setGuids)
        {
            var objArray = new object[setGuids.Length, 2];

            if (setGuids[0] == null || setGuids[0].Length == 0 || (setGuids[0] == "Common.Strings.CalGuidNone"))
                objArray[0, 0] = null;

            // The latest marker is resolved to the newest Curie point GUID in history, and the
            // marker is kept in column 1 so the slot counts as using latest.
            if (setGuids[0] == "Common.Strings.CalGuidLatest")
            {
                string latestGuid = CalibrationAccessor.GetLatestCalGuid(startup.InstSerial, GetCalTypeByInstReturnedGuidArray(0));
                objArray[0, 0] = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, latestGuid);
                objArray[0, 1] = "Common.Strings.CalGuidLatest";
            }
            else
            {
                // A none or empty GUID resolves to null here as well, so the null assignment above is
                // simply overwritten.
                objArray[0, 0] = GetCalDataObjByGuidFromInst(startup, setGuids[0], 0);
            }

            return objArray;
        }

        /// <summary>
        /// Returns null for an empty or none GUID, and for the latest marker when history holds no
        /// GUID of the slot's type; otherwise the history results for the resolved GUID.
        /// </summary>
        private static object GetCalDataObjByGuidFromInst(InstStartupInfo startup, string guidIn, int ndx)
        {
            if (string.IsNullOrEmpty(guidIn) || (guidIn == "Common.Strings.CalGuidNone"))
                return null;

            object ret;
            if (guidIn == "Common.Strings.CalGuidLatest")
            {
                string[,] latestGuids = CalibrationAccessor.GetCalibrationGuidsByType(startup.InstSerial, GetCalTypeByInstReturnedGuidArray(ndx), null);
                if (latestGuids == null ||
                    latestGuids.GetLength(0) == 0)
                    return null;
                // Row 0, column 0 of the returned table is taken as the latest GUID.
                ret = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, latestGuids[0, 0]);
            }
            else
            {
                ret = CalibrationAccessor.GetCalibrationResultsFromHistory(startup.InstSerial, guidIn);
            }
            return ret;
        }

        /// <summary>
        /// The instrument answers with the set it applied; only a one-GUID answer is accepted and
        /// then re-read, stored and shown, while anything else throws TAXmlRpcException, which
        /// chkUseAllLatest_CheckedChanged catches.
        /// </summary>
        public static string[] SetClibrationSettoInstrument(iiAccessor accessor, string[] calSetGuids, Panel pnlLayout)
        {
            var setGuids = CalibrationAccessor.SetCalibrationSetToInstrument(calSetGuids);
            if (setGuids != null && setGuids.Length == 1)
            {
                object[,] objArray = GetCalDataObjsFromReturnedInstrumenCalSetGuids(accessor.Startup, setGuids);
                StoreInstCalibrationSet(objArray);
                UpdateCalibrationSet(accessor, pnlLayout);
                return setGuids;
            }
            throw new TAXmlRpcException(Resources.GeneralCalibrationTab_SetClibrationSettoInstrument_Cannot_set_calibration_set_to_the_instrument_);
        }

        /// <summary>
        /// Missing calibration types are replaced by empty default objects, so both views always
        /// have data to show.
        /// </summary>
        public static void UpdateCalibrationSet(iiAccessor accessor, Panel pnlLayout)
        {
            var calData = (GetTypedObject(_instCalSet, typeof(dbCuriePtCalData)) as
                                        dbCuriePtCalData) ?? new dbCuriePtCalData();
            // The cached view is reused only while it belongs to this panel; otherwise the panel
            // is searched for an existing Curie point view before a new one is made.
            if (_tempView == null || _tempView.parentCtrl != pnlLayout)
                _tempView = pnlLayout.Controls.OfType<TgaCalInfoForm>().FirstOrDefault(v => v.DataObject is dbCuriePtCalData);
            if (_tempView == null)
                _tempView = new TgaCalInfoForm(calData, accessor, pnlLayout);
            else
                _tempView.UpdateView(calData);
            // _useLatest is empty after the instrument returns no set; the box is then left as it is.
            if (_tempView.chkUseLatest != null && _useLatest.Length > 0 && (_tempView.chkUseLatest.Checked != _useLatest[0]))
                _tempView.chkUseLatest.Checked = _useLatest[0];
            _tempView.btnNewCalibration.Visible = false;

            var wgtCalData = (GetTypedObject(_instCalSet, typeof(dbWeightCalData)) as
                                        dbWeightCalData) ?? new dbWeightCalData("TGA.CalibrationTypes.Weight");
            // An existing weight view in the panel is reused as it is; a new one is built from
            // wgtCalData only when the panel has none.
            if (_wgtCalView == null || _wgtCalView.parentCtrl != pnlLayout)
                _wgtCalView = pnlLayout.Controls.OfType<TgaCalInfoForm>().FirstOrDefault(v => v.DataObject is dbWeightCalData)
                              ?? new TgaCalInfoForm(wgtCalData, accessor, pnlLayout);

            _wgtCalView.chkUseLatest.Visible = false;
            _wgtCalView.btnNewCalibration.Visible = false;

            // The header checkbox is synced only when the panel sits directly on a
            // GeneralCalibrationTab; other hosts skip that step.
            var par = _tempView.parentCtrl.Parent as GeneralCalibrationTab;
            if (par != null)
            {
                SetSetAllCheckboxState(par.chkUseAllLatest);
            }
        }

        public static void SetSetAllCheckboxState(CheckBox ck)
        {
            int latestCount = 0;
            for (int i = 0; i < _useLatest.Length; i++)
            {
                if (_useLatest[i]) latestCount++;
            }
            // The flag is raised around the change so the CheckedChanged event that follows is
            // ignored.
            _block = true;
            // Example: with 1 of 1 slots on latest the box is Checked; with 0 (or no slot) it is
            // Unchecked; a mix across several slots gives Indeterminate.
            ck.CheckState = (latestCount == 0) ? CheckState.Unchecked : (latestCount == _useLatest.Length ? CheckState.Checked : CheckState.Indeterminate);
            _block = false;
        }

        private void GeneralCalibrationTab_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the tab becomes visible, its document's file name is recorded as the
            // active document name.
            if (Visible)
            {
                DocTabBase tab = sender as DocTabBase;
                if (tab != null)
                {
                    //Rather than forcing this doc active I just need to know the correct doc so any calibrations will have correct ExpGuid.
                    ThermalGeneral.Calibrations.ThermalCalibrationBaseDoc.ActiveDocumentName = tab.Doc.FileName;
                }
            }
        }

        #region Print

        /// <summary>
        /// Text comes from the GlobalCalibrationHeader resource, where escaped \n and \t are turned
        /// into real characters before the markers are replaced.
        /// </summary>
        protected override string PrintString
        {
            get
            {
                string calData = "";
                // Empty when no Curie point view exists yet, as happens offline.
                if (_tempView != null && _tempView.DataObject != null)
                    calData = _tempView.DataObject + "\n";

                string ret = Resources.GlobalCalibrationHeader.Replace("\\n", "\n").Replace("\\t", "\t");

                const string cInameMarker = "<INAME>";
                const string cIipMarker = "<IIP>";
                const string cIserialMarker = "<ISERIAL>";

                var hasInst = MainApp.App as IHasInstrument;
                // The name, address and serial markers stay in the text when the app has no TGA
                // instrument.
                if (hasInst != null)
                {
                    var inst = hasInst.Instrument as TGAInstrument;
                    if (inst != null)
                    {
                        ret = ret.Replace(cInameMarker, inst.NameOnly);
                        ret = ret.Replace(cIipMarker, inst.IPAddress.ToString());
                        ret = ret.Replace(cIserialMarker, inst.SerialNumber);
                    }
                }
                ret = ret.Replace("<DATE>", DateTime.Now.ToString("dddd, MMMM dd, yyyy\thh:mm tt"));
                ret = ret.Replace("<TEMPSET>", calData);
                return ret;
            }
        }

        #endregion

        /// <summary>
        /// Return the object of specific type in the calibration result array
        /// </summary>
        private static object GetTypedObject(object[] objArray, Type requestedType)
        {
            // Matches only the exact runtime type, not subclasses; null entries are skipped, the
            // first match wins, and a null array or no match gives null.
            if (objArray == null) return null;

            for (int i = 0; i < objArray.Length; i++)
            {
                if (objArray[i] == null)
                {
                }

                else if (objArray[i].GetType() == requestedType)
                    return objArray[i];
            }
            return null;
        }

        /// <summary>
        /// Both handlers are removed again in DisconnectEvents, reached from Dispose; the static
        /// newCalSetSaved event would otherwise keep a disposed tab referenced.
        /// </summary>
        private void ConnectEvents()
        {
            var hasInst = MainApp.App as IHasInstrument;
            if (hasInst != null)
            {
                hasInst.Instrument.RunStateChanged += Instrument_RunStateChanged;
            }
            CalibrationAccessor.newCalSetSaved += CalibrationAccessor_newCalSetSaved;
        }

        /// <summary>
        /// Runs the same read, store and update sequence as the constructor, so the display follows
        /// the set now on the instrument.
        /// </summary>
        private void CalibrationAccessor_newCalSetSaved(object sender, System.EventArgs e)
        {
            if (_accessor != null)
            {
                // Removing a control that is no longer in the collection does nothing, so repeat
                // calls are harmless.
                pnlLayout.Controls.Remove(lblOfflineMessage);
                object[,] objs = GetCalibrationSetFromInstrument(_accessor.Startup);
                StoreInstCalibrationSet(objs);
                UpdateCalibrationSet(_accessor, pnlLayout);
                ShowOrHideSections();
            }
        }

        private void DisconnectEvents()
        {
            var hasInst = MainApp.App as IHasInstrument;
            if (hasInst != null)
            {
                hasInst.Instrument.RunStateChanged -= Instrument_RunStateChanged;
            }
            CalibrationAccessor.newCalSetSaved -= CalibrationAccessor_newCalSetSaved;
        }

        public static IAppViewSettings CreateDefaultViewSettings()
        {
            return new ThermalGeneral.Calibrations.GeneralCalibrationViewSettings();
        }

        public override void RefreshFromSettings()
        {
            //don't need to do anything for this view
        }

        private void ShowOrHideSections()
        {

        }

        void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
        {
            // The run-state event may arrive off the UI thread; BeginInvoke queues the update onto
            // the UI thread without waiting.
            if (InvokeRequired)
            {

                BeginInvoke(new NoParametersDelegate(OnRunStateChanged));
            }
            else
            {
                OnRunStateChanged();
            }
        }

        delegate void NoParametersDelegate();

        void OnRunStateChanged()
        {
            // Changing calibration is only allowed while the instrument is Ready; offline, never.
            if (_accessor == null)
                return;
            // Example: the checkbox is enabled when the state is Ready and disabled for any other
            // state.
            chkUseAllLatest.Enabled = (_accessor.Startup.InstrumentState == ProcedureState.Ready);
            // _tempView exists here because, when _accessor is set, the constructor's
            // UpdateCalibrationSet always creates it.
            _tempView.UpdateApplyCancelButtons();
        }


        private void GeneralCalibrationTab_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {

            }
        }

        private void GeneralCalibrationTab_Resize(object sender, EventArgs e)
        {
        }
        private void chkUseAllLatest_CheckedChanged(object sender, EventArgs e)
        {
            if (_block)
                return;

            // One entry because the TGA set has a single slot.
            var calSetGuids = new string[1];
            var checkBox = sender as CheckBox;
            // Checked sends the latest marker. Unchecked clears the slot's own latest box first,
            // so GetSelectedSetGuids returns the GUID chosen in the list or the none marker.
            if (checkBox != null && checkBox.Checked)
                calSetGuids[0] = "Common.Strings.CalGuidLatest";
            else
            {
                _tempView.chkUseLatest.Checked = false;    // so it won't be latest if user choose to use old calibration from the list.
                calSetGuids = GetSelectedSetGuids();
            }
            Cursor = Cursors.WaitCursor;
            pnlLayout.SuspendLayout();
            string mismatch;
            try
            {
                var setGuids = SetClibrationSettoInstrument(_accessor, calSetGuids, pnlLayout);
                // A set the instrument accepted but changed is logged with the mismatch detail,
                // and the user sees only a general warning.
                if (!Helpers.IfObjectValueEqual(calSetGuids, setGuids, out mismatch))
                {

                    string comment = Resources.CalibrationNotSetCorrectly +
                    Resources.GeneralCalibrationTab_chkUseAllLatest_CheckedChanged_ + mismatch;
                    MainAppNotify.NotifyNoDialog(NotificationLevel.DebugPlus, (ushort)UTIL_ERRORS.ERR_CMDRET_FAIL, comment, null, false);
                    TAMessageBox.Show(MainApp.App.MainForm, Resources.FailedToSetCalibrationTitle, Resources.CalibrationNotSetCorrectly, MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                }
            }
            catch (TAXmlRpcException ex)
            {
                // The instrument did not apply the set: the user is told, the header box shows the
                // set kept, and the layout and cursor are restored below.
                TAMessageBox.Show(MainApp.App.MainForm, Resources.FailedToSetCalibrationTitle, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                SetSetAllCheckboxState(chkUseAllLatest);
            }
            finally
            {
                pnlLayout.ResumeLayout();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads _tempView, so it needs a prior UpdateCalibrationSet; the latest box outranks any
        /// GUID selected in the list.
        /// </summary>
        public static string[] GetSelectedSetGuids()
        {
            var ret = new string[1];
            if (_tempView.chkUseLatest.Checked) ret[0] = "Common.Strings.CalGuidLatest";
            else ret[0] = !string.IsNullOrEmpty(_tempView.SelectedCalGuid) ? _tempView.SelectedCalGuid : "Common.Strings.CalGuidNone";

            return ret;
        }



        /// <summary>
        /// Cleanup runs only when disposing is true; Dispose calls this before the base dispose.
        /// </summary>
        public void SpecialDispose(bool disposing)
        {
            if (disposing)
            {
                DisposeForm();
                DisconnectEvents();
                // Null when the tab was built with settings of another type.
                _viewSettings?.DisconnectView();
            }
        }

        private void DisposeForm()
        {
        }

        /// <summary>
        /// Enables FilePrint here; every other command falls through to the base class.
        /// </summary>
        public override bool TweakMenuItem(MenuItemWrapper mi)
        {
            bool ret = false;
            switch (mi.MenuCmd)
            {
                case "FilePrint":
                    mi.Enabled = true;
                    ret = true;
                    break;
            }
            if (!ret)
            {
                ret = base.TweakMenuItem(mi);
            }
            return ret;
        }

        /// <summary>
        /// FilePrint is handled here by OnPrint; unhandled commands go to the base class.
        /// </summary>
        public override bool HandleCmd(MenuItemWrapper mi)
        {
            bool ret = false;
            switch (mi.MenuCmd)
            {
                case "FilePrint":
                    ret = true;
                    OnPrint();
                    break;
            }
            if (!ret)
            {
                ret = base.HandleCmd(mi);
            }
            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            SpecialDispose(disposing);
            base.Dispose(disposing);
        }

        /// <summary>
        /// The offline label starts inside the panel; the constructor removes it when an instrument
        /// accessor is found.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeneralCalibrationTab));
            this.triosHeaderControl1 = new TriosHeaderControl();
            this.pnlLayout = new Panel();
            this.lblOfflineMessage = new Label();
            this.chkUseAllLatest = new CheckBox();
            this.pnlLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // triosHeaderControl1
            // 
            resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
            this.triosHeaderControl1.HeaderImage = Resources.General24;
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
            // chkUseAllLatest
            // 
            resources.ApplyResources(this.chkUseAllLatest, "chkUseAllLatest");
            this.chkUseAllLatest.BackColor = System.Drawing.Color.Transparent;
            this.chkUseAllLatest.Name = "chkUseAllLatest";
            this.chkUseAllLatest.UseVisualStyleBackColor = false;
            this.chkUseAllLatest.CheckedChanged += new EventHandler(this.chkUseAllLatest_CheckedChanged);
            // 
            // GeneralCalibrationTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.chkUseAllLatest);
            this.Controls.Add(this.pnlLayout);
            this.Controls.Add(this.triosHeaderControl1);
            this.Name = "GeneralCalibrationTab";
            this.Load += new EventHandler(this.GeneralCalibrationTab_Load);
            this.Resize += new EventHandler(this.GeneralCalibrationTab_Resize);
            this.pnlLayout.ResumeLayout(false);
            this.pnlLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
