namespace CalroVex.ThermalInstruments.NGTGA.XmlExport
{
    using System;
    using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
    using CalroVex.CommonComponents.ResultsHandler.XmlExport;
    using CalroVex.CommonComponents.Variables;
    using CalroVex.ThermalCommon;
    using CalroVex.ThermalGeneral.XmlExport;

    /// <summary>
    /// Exporter for weight-loss (TGA) results. Fixes the dataset type, the value-type name and the
    /// stylesheet, scales sample weight and heat flow, and refuses modulated procedures.
    /// </summary>
    public class TGAXmlExporter : ThermalXmlExporter
    {
        #region Constructors and Destructor

        public TGAXmlExporter()
        { }

        #endregion Constructors and Destructor

        #region BaseThermalXmlExporter Members

        /// <summary>
        /// Get the IUPAC dataset type for the XML dataset being created
        /// </summary>
        protected override DatasetType IupacDatasetType
        {
            get
            {
                return DatasetType.TGA;
            }
        }

        /// <summary>
        /// Get the IUPAC data type for the experimental data XML
        /// </summary>
        protected override TA_DatasetExperimentalDataDataType TaDatasetType
        {
            get
            {
                return TA_DatasetExperimentalDataDataType.TGAData;
            }
        }

        /// <summary>
        /// Get the name of the IUPAC DataTypeSet.ValueTypes element
        /// </summary>
        protected override string IupacValueTypeName
        {
            get { return "TGA"; }
        }

        /// <summary>
        /// When exporting data from Mod/Modulated TGA files, we only want to export the Step
        /// and Ramp data.  We don't want to export the block data (Isothermal data which was 
        /// created by the modulated profile) since the standard XML schema exporter has no way
        /// to represent the isothermal periods, and so the XML created when block data was included
        /// is very confusing and not representative of the experiment which was run.
        /// </summary>
        /// <param name="procedureType"> Procedure type of the experiment being exported</param>
        /// <param name="rampType">Ramp type of the experiment being exported</param>
        /// <returns>True if the data can be exported, false otherwise</returns>
        public override bool CanExport(string schema, ProcedureType procedureType, int rampType)
        {
            // Only the procedure type decides this. The schema and ramp type are ignored, so every
            // non-modulated experiment is exportable under any schema.
            return procedureType != ProcedureType.Modulated;
        }

        /// <summary>
        /// Gets the XSL stylesheet file name to apply for the specified XML schema.
        /// </summary>
        /// <param name="schema">XML schema for which to query the stylesheet name e.g. IUPAC, ANSTM and ASTMISO.</param>
        /// <returns>
        /// 	<para>If <c><paramref name="schema"/></c> is IUPAC, the base stylesheet name is returned.</para>
        /// 	<para>Otherwise <b>TATGAThermal1html.xsl</b> is returned.</para>
        /// </returns>
        [System.ComponentModel.Localizable(false)]
        public override string GetStyleSheetName(string schema)
        {
            // IUPAC schemas keep the base stylesheet. Every other schema, including an
            // unrecognised one, falls through to the fixed TGA HTML stylesheet.
            if (BaseXmlExporter.IsIUPACSchema(schema))
            {
                return base.GetStyleSheetName(schema);
            } 
            return "TATGAThermal1html.xsl";
        }

        /// <summary>
        /// Create the ROOT node in the in-memory XML tree.
        /// </summary>
        /// <returns>The data ROOT node.</returns>
        protected override object CreateTaDataset()
        {
            ThermalTaDataset dataset = new ThermalTaDataset();
            dataset.Type = IupacDatasetType;
            // With no results or no zones, the dataset goes out with only its defaults. Source,
            // sample, equipment and data stay null, so XmlSerializer writes none of those
            // elements.
            if ((Results != null) && (ZonesToExport != null))
            {
                dataset.Source = CreateTaSource();
                dataset.Sample = CreateTaSample();
                // Equipment is built after the sample part. CreateTaEquipment calls UpdateSample
                // itself before it reads Results.Sample.
                dataset.Equipment = CreateTaEquipment();
                dataset.Data = CreateTaData();
            }
            return dataset;
        }

        /// <summary>
        /// Adds appropriate multipliers for the data stream.
        /// </summary>
        /// <param name="data">The data stream to which to add the factors.</param>
        protected override void AddFactors(XmlExportDatasetDataFromResults data)
        {
            // Heat flow is exported multiplied by 1000, e.g. a stored 0.0025 is written as 2.5.
            // The same factor goes to every variable related to heat flow, so they stay in one
            // scale.
            data.AddFactor(VariableConstants.HeatFlow, 1000);
            Variable variable = VariablesManager.Instance.FindVariable(VariableConstants.HeatFlow);
            // If heat flow is not registered with VariablesManager, only the direct factor is
            // added and related variables keep their stored scale.
            if (variable != null)
            {
                var related = variable.GetRelatedVariables(Variable.HeatFlowRelationship);
                foreach (Guid guid in related)
                    data.AddFactor(guid, 1000);
            }
        }

        #endregion BaseThermalXmlExporter Members

        #region Private Methods
        /// <summary>
        /// Returns null when there are no results. If the sample is not a SampleThermal, it returns
        /// an equipment element with every field empty and no TGA item.
        /// </summary>
        protected ThermalTaDatasetEquipment CreateTaEquipment()
        {
            ThermalTaDatasetEquipment taEquipment = null;
            if (Results != null)
            {
                taEquipment = new ThermalTaDatasetEquipment();

                // Currently if we don't update the sample here, any new sample information
                // may not be set in the SampleThermal object (for example if this export
                // is for an open and migrate / recalc process).  It might be best to move
                // this call to OpenSessionForExport but there may be other side-effects...
                if (ThermalResults != null)
                {
                    // This must run before Results.Sample is read below, so sample details changed
                    // since the results were loaded reach the export.
                    ThermalResults.UpdateSample();
                }

                SampleThermal sampleT = Results.Sample as SampleThermal;
                if (sampleT != null)
                {
                    taEquipment.EquipmentName = MakeEquipmentName();

                    AtmosphereType atmosphereType;
                    taEquipment.MeasurementAtmosphere = GetAtmosphere(out atmosphereType);

                    taEquipment.EquipmentSerialNumber = GetInstrumentSerialNumber();
                    taEquipment.EquipmentSoftwareVersion = GetInstrumentSoftwareVersion();
                    taEquipment.EnvironmentalController = GetEnvironmentalController();
                    int ignoreIt;
                    // Only the procedure type is needed here. The ramp type out-value is
                    // discarded.
                    ProcedureType procedureType = GetProcedureAndRampType(out ignoreIt);
                    taEquipment.ProcedureType = procedureType.ToString();

                    TaDatasetEquipmentTga taTga = new TaDatasetEquipmentTga()
                    {
                        SampleWeight = sampleT.SampleSize * 1000000.0,
                        Atmosphere = atmosphereType,
                        AtmosphereSpecified = true,
                        PanType = sampleT.PanType
                    };
                    taEquipment.Item = taTga;
                }
            }

            return taEquipment;
        }

        protected override string GetEnvironmentalController()
        {
            // Always null for TGA, so the EnvironmentalController element is left out of the
            // output.
            return null;
        }

        #endregion Private Methods
    }
}
