#region using ...

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.InstrumentGeneralUI;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.Calibrations;
using CalroVex.ThermalInstruments.NGEGA.Original;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc.BaseInterface;

using Strings = CalroVex.ThermalResources.Properties.Resources;
#endregion using ...

namespace CalroVex.ThermalInstruments.NGTGA.Calibrations
{
  /// <summary>
  /// Weight Calibration Tab.
  /// </summary>
  public class WeightCalTab : DocTabBase
  {
    #region Member Variables

    /// <summary>
    /// gets the view settings as was passed to the constructor.
    /// </summary>
    private readonly WeightCalViewSettings viewSettings;

    /// <summary>
    /// Left null when no instrument is connected; the constructor then marks the header as offline.
    /// </summary>
    private readonly iiAccessor accessor;

    #endregion Member Variables

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public WeightCalTab(IAppDoc doc, IAppViewSettings settings)
      : base(doc, settings)
    {
      Title = Resources.CalibrationTabName;
      // The cast gives null for any other settings type; the view is linked only when the type
      // matches.
      viewSettings = settings as WeightCalViewSettings;
      if (viewSettings != null)
        viewSettings.ConnectView(this);

      InitializeComponent();
      // Runs after InitializeComponent so the designer controls already exist.
      ShowOrHideSections();
      ConnectEvents();
      // Reports this document's name as the active calibration document whenever the tab becomes
      // visible.
      VisibleChanged += WeightCalTab_VisibleChanged;
      // A null accessor means no instrument is connected, so the weight form is not created.
      accessor = iiAccessor.GetInstAccessor(null);
      if (accessor != null)
      {
        // The instance is not stored; the form is given this tab as its host.
        new WeightCalForm(accessor, this);
      }
      else
      {
        // Appends the offline note to the header text that the designer resources set.
        triosHeaderControl1.HeaderText += Resources.NotAllowedWhenOffline;
        return;
      }
    }

    void WeightCalTab_VisibleChanged(object sender, EventArgs e)
    {
      if (Visible)
      {
        var tab = sender as DocTabBase;
        if (tab != null)
        {
          // Tab.Doc is cast straight to IAppDocMain, so a document of any other type throws here.
          ThermalCalibrationBaseDoc.ActiveDocumentName = ((IAppDocMain)tab.Doc).FileName;
        }
      }

    }

    #endregion
        
    #region Event Handlers, Methods


    #region Overrides of TriosTab

    /// <summary>
    /// Both arguments are required; a null sender or null arguments throws before any refresh.
    /// </summary>
    void VariablePreferences_PreferenceChanged(object sender, CommonComponents.Variables.VariablePreferenceEventArgs e)
    {
      if (sender == null)
      {
        throw new ArgumentNullException("sender");
      }
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }
      RefreshPageValues();
    }

    void RefreshPageValues()
    {
    }

    /// <summary>
    /// Connect events.
    /// </summary>
    private void ConnectEvents()
    {
      // Subscribes only when the application has an instrument; otherwise run state changes never
      // reach this tab.
      IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
      if (hasInstrument != null)
      {
        hasInstrument.Instrument.RunStateChanged += Instrument_RunStateChanged;
      }
    }

    /// <summary>
    /// Disconnect Events
    /// </summary>
    private void DisconnectEvents()
    {
      IHasInstrument hasInstrument = MainApp.App as IHasInstrument;
      if (hasInstrument != null)
      {
        // Must match the subscription in ConnectEvents, or the instrument keeps a reference to the
        // disposed tab.
        hasInstrument.Instrument.RunStateChanged -= Instrument_RunStateChanged;
      }
    }

    #endregion Event Handlers, Methods

    /// <summary>
    /// Creates the default view settings.
    /// </summary>
    /// <returns></returns>
    public static IAppViewSettings CreateDefaultViewSettings()
    {
      return new WeightCalViewSettings();
    }

    /// <summary>
    /// Refreshes the form using values in the current ViewSettings object
    /// </summary>
    public override void RefreshFromSettings()
    {
    }

    void ShowOrHideSections()
    {
    }

    #endregion

    void Instrument_RunStateChanged(object sender, RunStateEventArgs e)
    {
      // Run state events can come from a non UI thread; BeginInvoke queues the handler on the UI
      // thread without waiting.
      if (InvokeRequired)
      {
        // Windows Forms are not Thread Safe, we need to invoke this :(
        // We're not in the UI thread, so we need to call BeginInvoke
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
    }

    void WeightCalTab_Load(object sender, EventArgs e)
    {
      // Skips work in the designer, where no instrument or application is present.
      if (!DesignMode)
      {
      }
    }

    public void SpecialDispose(bool disposing)
    {
      if (disposing)
      {
          DisposeForm();
          DisconnectEvents();
          // Null when the settings were not WeightCalViewSettings: the constructor linked none.
          viewSettings?.DisconnectView();
      }
    }

    void DisposeForm()
    {
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing )
    {
        // Frees tab resources and unhooks events before the base class disposes the controls.
        SpecialDispose(disposing );
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeightCalTab));
        this.triosHeaderControl1 = new CalroVex.InstrumentGeneralUI.TriosHeaderControl();
        this.SuspendLayout();
        // 
        // triosHeaderControl1
        // 
        resources.ApplyResources(this.triosHeaderControl1, "triosHeaderControl1");
        this.triosHeaderControl1.HeaderImage = global::CalroVex.ThermalResources.Properties.Resources.weight24;
        this.triosHeaderControl1.Name = "triosHeaderControl1";
        // 
        // WeightCalTab
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Window;
        this.Controls.Add(this.triosHeaderControl1);
        this.Name = "WeightCalTab";
        this.Load += new System.EventHandler(this.WeightCalTab_Load);
        this.ResumeLayout(false);

    }

    private CalroVex.InstrumentGeneralUI.TriosHeaderControl triosHeaderControl1;

    #endregion
  }
}
