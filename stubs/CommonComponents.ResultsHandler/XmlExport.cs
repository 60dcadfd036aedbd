// Stand-in for the host application's XML export types (CalroVex.CommonComponents.ResultsHandler.XmlExport).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using CalroVex.CommonComponents.Variables;

namespace CalroVex.CommonComponents.ResultsHandler.XmlExport
{
    public enum DatasetType { DSC, TGA, DMA, TMA }

    public enum TA_DatasetExperimentalDataDataType { DSCData, TGAData }

    public enum AtmosphereType { Nitrogen, Air, Oxygen, Argon, Helium, Other }

    public class TA_DatasetSource
    {
        public string FileName { get; set; }
        public string InstrumentName { get; set; }
        public DateTime RunDate { get; set; }
    }

    public class TA_DatasetSample
    {
        public string Name { get; set; }
        public double Size { get; set; }
    }

    public class TaDatasetEquipmentDma { }

    public class XmlExportColumn
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Units { get; set; }
    }

    /// <summary>One zone's data: the columns and one row of values per point, each scaled by its variable's factor.</summary>
    public class XmlExportDatasetDataFromResults
    {
        private readonly Dictionary<Guid, double> factors = new Dictionary<Guid, double>();

        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string ValueType { get; set; }
        [XmlAttribute] public TA_DatasetExperimentalDataDataType DataType { get; set; }
        [XmlElement("Column")] public XmlExportColumn[] Columns { get; set; }
        [XmlElement("Row")] public string[] Rows { get; set; }

        public void AddFactor(Guid variable, double factor) { factors[variable] = factor; }

        public void Fill(ResultsZone zone)
        {
            var variables = zone.Matrix.Variables;
            Columns = variables.Select(v => VariablesManager.Instance.FindVariable(v))
                .Select((v, i) => new XmlExportColumn { Name = v?.Name ?? variables[i].ToString(), Units = v?.Units }).ToArray();
            Rows = Enumerable.Range(0, zone.Matrix.PointCount)
                .Select(p => string.Join(" ", variables.Select(v => (zone.Matrix.GetValue(v, p) * (factors.TryGetValue(v, out double f) ? f : 1)).ToString("R", CultureInfo.InvariantCulture))))
                .ToArray();
        }
    }

    public abstract class BaseXmlExporter
    {
        public static bool IsIUPACSchema(string schema)
        {
            return schema != null && schema.StartsWith("IUPAC", StringComparison.OrdinalIgnoreCase);
        }

        public virtual string GetStyleSheetName(string schema) { return "TAThermal1html.xsl"; }
    }
}
