using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalroVex.Utils;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

namespace CalroVex.ThermalInstruments.NGTGA.Options
{
    #region NGTGA Options Classes

    /// <summary>
    /// NGTGA general options subform class
    /// </summary>
    class NGTGAOptions : IOptionSubForm
    {
        /// <summary>
        /// Set only by the three-argument constructor; the name picks the header text, image and
        /// content panel, so it must equal one of the three option resource strings or OptionForm
        /// throws.
        /// </summary>
        private readonly string name;
        protected Panel BasePanel;

        /// <summary>
        /// information accessor to get/post dcs variables 
        /// </summary>
        protected iiAccessor accessor;

        /// <summary>
        /// Only the information page receives an instrument; for the global and autosampler pages
        /// it stays null.
        /// </summary>
        protected TGAInstrument instrument;

        /// <summary>
        /// Create an Options Subform that will be viewed in the 
        /// Options menu dialog on the right side form.
        /// </summary>
        /// <param name="OptionName">Instrument-specific 
        /// name of the subform</param>
        /// <param name="accessor">information accessor to get/post dcs variables</param>
        /// <remarks>Use a different name for each subform, because internally we use OptionName+OptionForm
        /// as the key for the options forms array.
        /// </remarks>
        public NGTGAOptions(string OptionName, iiAccessor accessor, TGAInstrument theInstrument = null)
        {
            this.accessor = accessor;
            name = OptionName;
            instrument = theInstrument;
        }

        /// <summary>
        /// Leaves name, accessor and instrument null, so OptionForm on an instance made this way
        /// reaches the unknown-option exception.
        /// </summary>
        public NGTGAOptions()
        {

        }

        #region IOptionSubForm Members

        /// <summary>
        /// The text string that is used in the combo-box menu drop-down for this subform.
        /// Note that since you can't have two subforms with the same ComboListString, we
        /// use this string in our key for the options form, so you can also assume this
        /// is drawn from resources and is unique.
        /// </summary>
        string IOptionSubForm.ComboListString
        {
            // Used as the subform key, so two subforms with the same name collide.
            get { return name; }
        }

        /// <summary>
        /// We've been closed, so kill any user control resources, etc.
        /// </summary>
        void IOptionSubForm.DialogClosed()
        {
            if (BasePanel != null)
            {
                // Disposing and clearing the panel lets OptionForm build a fresh one the next time
                // the dialog opens.
                BasePanel.Dispose();
                BasePanel = null;
            }
        }

        /// <summary>
        /// The title string for the header of this subform
        /// </summary>
        string IOptionSubForm.LabelHeader
        {
            get
            {
                // An unmatched name yields an empty header rather than an error.
                if (name == ThermalResources.Properties.Resources.TGAOptionAutoSampler)
                    return ThermalResources.Properties.Resources.TGAOptionAutoSamplerText;
                else if (name == ThermalResources.Properties.Resources.TGAOptionTGA)
                    return ThermalResources.Properties.Resources.TGAOptionTGAText;
                else  if (name == ThermalResources.Properties.Resources.TGAOptionInformation)
                    return ThermalResources.Properties.Resources.TGAOptionInformationText;
                else
                    return "";
            }
        }

        /// <summary>
        /// A form big enough for the content panel, but without any of the menu handling
        /// </summary>
        Panel IOptionSubForm.OptionForm
        {
            get
            {
                // The panel is built once and reused until DialogClosed, so the page content is
                // created only on first access.
                if (BasePanel == null)
                {
                    BasePanel = new ThermalOptionBasePanel();
                    // Each page type fills the base panel from its constructor; the created object
                    // itself is not kept, so the panel alone holds it.
                    if (name == ThermalResources.Properties.Resources.TGAOptionTGA)
                        Activator.CreateInstance(typeof(OptionGlobal), new object[] { BasePanel, accessor });
                    else if (name == ThermalResources.Properties.Resources.TGAOptionAutoSampler)
                        Activator.CreateInstance(typeof(OptionAutoSampler), new object[] { BasePanel, accessor });
                    else if (name == ThermalResources.Properties.Resources.TGAOptionInformation)
                        Activator.CreateInstance(typeof(CalroVex.ThermalGeneral.OptionInformation),
                            new object[] { BasePanel, instrument });
                    else
                        throw new Exception(ThermalResources.Properties.Resources.NGTGAOptions_OptionForm_Unknown_option);
                }
                // Set on every access, including a reused panel, so the panel always sizes to its
                // content.
                BasePanel.AutoSize = true;
                BasePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                return BasePanel;
            }
        }

        /// <summary>
        /// The image for the header of this subform, or null if there is none.
        /// </summary>
        Image IOptionSubForm.PictureHeader
        {
            get
            {
                // An unmatched name gives no header image instead of throwing.
                if (name == ThermalResources.Properties.Resources.TGAOptionAutoSampler)
                    return ThermalResources.Properties.Resources.AutoSamplerImage;
                else if (name == ThermalResources.Properties.Resources.TGAOptionTGA)
                        return ThermalResources.Properties.Resources.GlobalSettingsImage;
                else
                    if (name == ThermalResources.Properties.Resources.TGAOptionInformation)
                        return ThermalResources.Properties.Resources.Computer;
                    else
                        return null;
            }
        }

        #endregion   
    }

    /// <summary>
    /// The actual list of option forms. Each IOptionSubForm has its own key, so we can read
    /// its string from its body, and place it in the array. This means all of these have to
    /// have different ComboListStrings, too! In fact, you can't have two subforms with different
    /// Instrument references but the same ComboListString.
    /// </summary>
    class NGTGAOptionsParameters : IOptionItem
    {
        public NGTGAOptionsParameters(TGAInstrument tga)
        {
            // Four slots: three NGTGAOptions pages plus the standards page; adding a page means
            // growing this size.
            OptionItems = new IOptionSubForm[4];
            int i = 0;
            // Order here is the order of the pages; only the information page gets the instrument,
            // which OptionInformation is constructed with.
            OptionItems[i++] = new NGTGAOptions(ThermalResources.Properties.Resources.TGAOptionInformation, tga.Accessor, tga);
            OptionItems[i++] = new NGTGAOptions(ThermalResources.Properties.Resources.TGAOptionTGA,
                tga.Accessor);
            OptionItems[i++] = new NGTGAOptions(ThermalResources.Properties.Resources.TGAOptionAutoSampler, tga.Accessor);
            // No increment on the last slot, so i ends at 3, the final index.
            OptionItems[i] = new OptionTGAStandards(tga);
        }

        /// <summary>
        /// The array of subforms available
        /// </summary>
        public IOptionSubForm[] OptionItems { get; set; }

        /// <summary>
        /// Return the Options title/
        /// </summary>
        public string Title
        {
            get { return ThermalResources.Properties.Resources.TGAOptionsTitle; }
        }
    }
    #endregion

    #region TAStandard definition for NGTGA according to the material, temperature, Hf, material formula, industrial standard).

    public class TGASampleStandards : SampleStandardsBase<SampleStandardItem>
    {
        /// <summary>
        /// Loads the standards from the given file, or creates and saves the defaults
        /// if the file is missing or cannot be loaded.
        /// </summary>
        /// <param name="standardsFile">the path of the standard file</param>
        public TGASampleStandards(string standardsFile)
        {
            // Set before loading or saving so the file is written and read under this instrument
            // type.
            InstrumentType = "NGTGA";
            StandardsFilePath = standardsFile;
            // A missing file is created with the defaults at once, so later runs always find a
            // file.
            if(!File.Exists(standardsFile))
            {
                InitialStandards();
                SaveSampleStandards(standardsFile);
            }
            else
            {
                // A file that exists but fails to load is overwritten with the defaults,
                // discarding its contents.
                if (!LoadSampleStandards()) // the method in the base class
                {
                    InitialStandards();
                    SaveSampleStandards(standardsFile);
                }
            }
        }

        /// <summary>
        /// Fills the standards with the hard coded default values.
        /// </summary>
        public sealed override void InitialStandards()
        {
            // Cleared first so defaults replace any partly loaded entries rather than adding
            // duplicates, which Add would reject.
            StandardsDic.Clear();
            // Each key equals the item's id; the second value is the reference temperature and the
            // user value starts at zero.
            StandardsDic.Add("Trios.TGA.Standard.Alumel", new SampleStandardItem("Trios.TGA.Standard.Alumel", 152.600f, 0.000f));
            StandardsDic.Add("Trios.TGA.Standard.Nickel", new SampleStandardItem("Trios.TGA.Standard.Nickel", 358.200f, 0.000f));
            StandardsDic.Add("Trios.TGA.Standard.Ni83Co17", new SampleStandardItem("Trios.TGA.Standard.Ni83Co17", 554.400f, 0.000f));
            StandardsDic.Add("Trios.TGA.Standard.Ni63Co37", new SampleStandardItem("Trios.TGA.Standard.Ni63Co37", 746.400f, 0.000f));
            StandardsDic.Add("Trios.TGA.Standard.Ni37Co63", new SampleStandardItem("Trios.TGA.Standard.Ni37Co63", 930.800f, 0.000f));
            StandardsDic.Add("Trios.TGA.Standard.Colbalt", new SampleStandardItem("Trios.TGA.Standard.Colbalt", 1116.000f, 0.000f));

        }
        /// <summary>
        /// An unknown id returns 0, which cannot be told apart from a stored user value of 0.
        /// </summary>
        public float GetUserTemparature(string id)
        {
            var ss = GetStandard(id);
            return ss?.UserTemperature ?? 0;
        }

        /// <summary>
        /// An unknown id returns 0, the same as an unset value.
        /// </summary>
        public float GetUserHeatOfFusion(string id)
        {
            var ss = GetStandard(id);
            return ss?.UserHf ?? 0;
        }

        /// <summary>
        /// Store the users' temperature value in the data structure
        /// </summary>
        /// <param name="id">Standard material ID</param>
        /// <param name="meltingPoint">user defined value</param>
        public void SetUserTemperature(string id, float meltingPoint)
        {
            var ss = GetStandard(id);
            // An unknown id is ignored silently and leaves Dirty unchanged.
            if (ss == null)
                return;
            ss.UserTemperature = meltingPoint;
            // Marks the standards as changed; nothing is written to the file here.
            Dirty = true;
        }

        /// <summary>
        /// Store the users' heat of fusion value in the data structure
        /// </summary>
        /// <param name="id">Standard material ID</param>
        /// <param name="hf">user defined value</param>
        public void SetUserHf(string id, float hf)
        {
            var ss = GetStandard(id);
            // An unknown id is ignored silently and leaves Dirty unchanged.
            if (ss == null) return;
            ss.UserHf = hf;
            Dirty = true;
        }
    }
    #endregion
}
