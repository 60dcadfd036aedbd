// Stand-in for the host application's thermal XML exporter (CalroVex.ThermalGeneral.XmlExport): drives an instrument's exporter and writes the dataset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.CommonComponents.ResultsHandler.XmlExport;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalCommon;

namespace CalroVex.ThermalGeneral.XmlExport
{
    public class TaDatasetEquipmentCvm { }

    public abstract class ThermalXmlExporter : BaseXmlExporter
    {
        protected ResultsFile Results { get; private set; }
        protected IList<ResultsZone> ZonesToExport { get; private set; }
        protected ResultsFileThermal ThermalResults { get { return Results as ResultsFileThermal; } }

        protected abstract DatasetType IupacDatasetType { get; }
        protected abstract TA_DatasetExperimentalDataDataType TaDatasetType { get; }
        protected abstract string IupacValueTypeName { get; }
        public abstract bool CanExport(string schema, ProcedureType procedureType, int rampType);
        protected abstract object CreateTaDataset();
        protected abstract void AddFactors(XmlExportDatasetDataFromResults data);
        protected abstract string GetEnvironmentalController();

        /// <summary>Writes the zones of a results file that this exporter can export to an XML file, with the schema's stylesheet.</summary>
        public void Export(ResultsFile results, string schema, string fileName)
        {
            Results = results;
            ZonesToExport = results.Zones.Where(z => CanExport(schema, z.ProcedureType, 0)).ToList();
            object dataset = CreateTaDataset();
            using (var writer = System.Xml.XmlWriter.Create(fileName, new System.Xml.XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + GetStyleSheetName(schema) + "\"");
                new XmlSerializer(dataset.GetType()).Serialize(writer, dataset);
            }
        }

        protected TA_DatasetSource CreateTaSource()
        {
            return new TA_DatasetSource { InstrumentName = MakeEquipmentName(), RunDate = Results.RunDateTime, FileName = (Results as ResultsFileThermalNG)?.OriginalFileName };
        }

        protected TA_DatasetSample CreateTaSample()
        {
            var sample = Results.Sample as SampleThermal;
            return new TA_DatasetSample { Name = sample?.Name, Size = sample?.SampleSize ?? 0 };
        }

        protected XmlExportDatasetDataFromResults[] CreateTaData()
        {
            return ZonesToExport.Select(zone =>
            {
                var data = new XmlExportDatasetDataFromResults { Name = zone.Name, ValueType = IupacValueTypeName, DataType = TaDatasetType };
                AddFactors(data);
                data.Fill(zone);
                return data;
            }).ToArray();
        }

        protected string MakeEquipmentName()
        {
            string name = Results.ScalarPool[ScalarIds.InstrumentName].Value as string;
            return string.IsNullOrEmpty(name) ? Results.InstrumentType.ToString() : name;
        }

        protected string GetAtmosphere(out AtmosphereType atmosphereType)
        {
            string gas = Results.ScalarPool[ScalarIds.PurgeGas].Value as string;
            if (!Enum.TryParse(gas, true, out atmosphereType))
                atmosphereType = AtmosphereType.Other;
            return gas;
        }

        protected string GetInstrumentSerialNumber() { return Results.ScalarPool[ScalarIds.InstrumentSerialNumber].Value as string; }

        protected string GetInstrumentSoftwareVersion() { return Results.ScalarPool[ScalarIds.SoftwareVersion].Value as string; }

        protected ProcedureType GetProcedureAndRampType(out int rampType)
        {
            rampType = 0;
            return Results.Zones.Count > 0 ? Results.Zones[0].ProcedureType : ProcedureType.Default;
        }
    }
}
