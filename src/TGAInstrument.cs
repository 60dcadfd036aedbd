using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalCommonUI;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalInstruments.NGTGA
{
    /// <summary>
    /// The TGA instrument the host gets from InstrumentFactory: it creates the module's parts the
    /// host shows.
    /// </summary>
    public class TGAInstrument : IInstrument
    {
        private readonly INST_ACCESS access;

        public TGAInstrument(INST_ACCESS instAccess)
        {
            access = instAccess;
        }

        public InstrumentType InstrumentType
        {
            get { return InstrumentType.TGA; }
        }

        public IExperimentTokensHelper CreateExperimentTokens(IResultsFile resultsFile)
        {
            return new TGAExperimentTokens(resultsFile);
        }

        public object CreateXmlExporter()
        {
            return new XmlExport.TGAXmlExporter();
        }
    }
}
