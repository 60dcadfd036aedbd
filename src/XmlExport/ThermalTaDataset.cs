/*
 * Defines the XmlSerializer classes that make up the exported thermal dataset tree. The exporter's
 * CreateTaDataset builds a ThermalTaDataset, always sets its Type, and fills Source, Sample,
 * Equipment and Data only when results and zones to export are present. ThermalTaDatasetEquipment
 * carries instrument details, plus one technique-specific block whose element name follows its
 * runtime type. TaDatasetEquipmentTga is that block for TGA. Each *Specified flag decides whether
 * XmlSerializer writes the value member it pairs with.
 */
namespace CalroVex.ThermalInstruments.NGTGA.XmlExport
{
    using System.Xml.Serialization;
    using CalroVex.CommonComponents.ResultsHandler.XmlExport;

    #region ThermalTaDataset

    /// <summary>
    /// The class is the document root in the empty namespace, and its schema type is anonymous, so
    /// no named type is declared for it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    public class ThermalTaDataset
    {
        #region Fields

        private TA_DatasetSource sourceField;
        private TA_DatasetSample sampleField;
        private ThermalTaDatasetEquipment equipmentField;
        /// <summary>
        /// Because of the XmlElement attribute on Data, each array entry is written as its own
        /// repeated Data element directly under the root, with no wrapping array element.
        /// </summary>
        private XmlExportDatasetDataFromResults[] dataField;
        private DatasetType typeField;

        #endregion Fields

        #region Properties

        public TA_DatasetSource Source
        {
            get { return sourceField; }
            set { sourceField = value; }
        }

        public TA_DatasetSample Sample
        {
            get { return sampleField; }
            set { sampleField = value; }
        }

        public ThermalTaDatasetEquipment Equipment
        {
            get { return equipmentField; }
            set { equipmentField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Data")]
        public XmlExportDatasetDataFromResults[] Data
        {
            get { return dataField; }
            set { dataField = value; }
        }

        /// <summary>
        /// Type is written as an attribute on the root element rather than as a child; the TGA
        /// exporter sets it to DatasetType.TGA.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DatasetType Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        #endregion Properties
    }

    #endregion ThermalTaDataset

    #region ThermalTaDatasetEquipment

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    public class ThermalTaDatasetEquipment
    {
        #region Fields

        private string equipmentNameField;
        private string equipmentSerialNumberField;
        private string equipmentSoftwareVersionField;
        private string equipmentTypeField;
        private string environmentalControllerField;
        private string procedureTypeField;
        private string measurementAtmosphereField;
        private string measurementStandardField;
        private object itemField;

        #endregion Fields

        #region Properties

        public string EquipmentName
        {
            get { return equipmentNameField; }
            set { equipmentNameField = value; }
        }

        /// <summary>
        /// The XML element name is fixed here, so renaming the property does not change the
        /// exported document.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EquipmentSN")]
        public string EquipmentSerialNumber
        {
            get { return equipmentSerialNumberField; }
            set { equipmentSerialNumberField = value; }
        }

        public string EquipmentType
        {
            get { return equipmentTypeField; }
            set { equipmentTypeField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("EquipmentSWVersion")]
        public string EquipmentSoftwareVersion
        {
            get { return equipmentSoftwareVersionField; }
            set { equipmentSoftwareVersionField = value; }
        }

        /// <summary>
        /// A null string is left out of the output; the TGA exporter's GetEnvironmentalController
        /// returns null, so this element does not appear in TGA exports.
        /// </summary>
        public string EnvironmentalController
        {
            get { return environmentalControllerField; }
            set { environmentalControllerField = value; }
        }

        public string ProcedureType
        {
            get { return procedureTypeField; }
            set { procedureTypeField = value; }
        }

        public string MeasurementAtmosphere
        {
            get { return measurementAtmosphereField; }
            set { measurementAtmosphereField = value; }
        }

        public string MeasurementStandard
        {
            get { return measurementStandardField; }
            set { measurementStandardField = value; }
        }

        /// <summary>
        /// XmlSerializer picks the element name from the runtime type of Item, so a
        /// TaDatasetEquipmentTga is written as TGA. Assigning any type not listed here makes
        /// serialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CVM", typeof(CalroVex.ThermalGeneral.XmlExport.TaDatasetEquipmentCvm))]
        [System.Xml.Serialization.XmlElementAttribute("DMA", typeof(CalroVex.CommonComponents.ResultsHandler.XmlExport.TaDatasetEquipmentDma))]
        [System.Xml.Serialization.XmlElementAttribute("TGA", typeof(TaDatasetEquipmentTga))]
        public object Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        #endregion Properties
    }

    #endregion ThermalTaDatasetEquipment

    #region TaDatasetEquipmentTga

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    public class TaDatasetEquipmentTga
    {
        #region Fields

        private double sampleWeightField;
        private AtmosphereType atmosphereField;
        private bool atmosphereFieldSpecified;
        private System.DateTime tgaCommentField;
        private bool tgaCommentFieldSpecified;

        #endregion Fields

        #region Properties

        /// <summary>
        /// CreateTaEquipment stores the sample's SampleSize multiplied by 1,000,000, so a
        /// SampleSize of 0.00001 is exported as 10.
        /// </summary>
        public double SampleWeight
        {
            get { return sampleWeightField; }
            set { sampleWeightField = value; }
        }

        public AtmosphereType Atmosphere
        {
            get { return atmosphereField; }
            set { atmosphereField = value; }
        }

        /// <summary>
        /// Atmosphere is an enum and so always has a value; it is written only while this flag is
        /// true. CreateTaEquipment sets the flag to true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AtmosphereSpecified
        {
            get { return atmosphereFieldSpecified; }
            set { atmosphereFieldSpecified = value; }
        }

        /// <summary>
        /// The value is serialized as xs:time, which keeps only the time of day.
        /// TGACommentSpecified defaults to false and is not set by the exporter, so this element is
        /// normally omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime TGAComment
        {
            get { return tgaCommentField; }
            set { tgaCommentField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TGACommentSpecified
        {
            get { return tgaCommentFieldSpecified; }
            set { tgaCommentFieldSpecified = value; }
        }

        #endregion Properties

        /// <summary>
        /// PanType has no serializer attributes, so it is written as a PanType element. It is
        /// copied from the sample's PanType and left out when null.
        /// </summary>
        public string PanType
        {
            get;
            set;
        }
    }

    #endregion TaDatasetEquipmentTga
}
