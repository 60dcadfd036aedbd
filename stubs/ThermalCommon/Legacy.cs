// Stand-in for the host application's legacy thermal results (CalroVex.ThermalCommon.Legacy): QS data files.
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalCommon.Legacy
{
    public class ResultsFileThermalQS : ResultsFileThermal
    {
        public ResultsFileThermalQS() : base((short)FastSerializationTypeIds.ResultsFileThermalQS, InstrumentType.QS) { }

        public override object Clone()
        {
            var clone = new ResultsFileThermalQS();
            clone.CopyFrom(this);
            return clone;
        }
    }

    public class ResultsFileLoaderThermalQS : ResultsFileLoaderThermal { }
}
