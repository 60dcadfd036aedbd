// Stand-in for the host application's thermal UI library (CalroVex.ThermalCommonUI): the sample and procedure parameters shown for a results file.
using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.ResultsHandler;

namespace CalroVex.ThermalCommonUI
{
    public interface IParameterInformation
    {
        string Name { get; }
        string Value { get; }
        bool IsSection { get; }
    }

    public class ParameterInformation : IParameterInformation
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsSection { get; set; }
    }

    public interface IParametersChange
    {
        event EventHandler ParametersChanged;
    }

    /// <summary>Tells when a scalar pool changes.</summary>
    public class ScalarPoolMonitor : IParametersChange
    {
        public ScalarPoolMonitor(ScalarPool pool)
        {
            pool.Changed += (s, e) => ParametersChanged?.Invoke(this, e);
        }

        public event EventHandler ParametersChanged;
    }

    public interface IExperimentSampleParameters
    {
        bool HasSample { get; }
        List<IParameterInformation> SampleParameters { get; }
        IParametersChange GetSampleMonitor();
    }

    public interface IExperimentProcedureParameters
    {
        bool HasProcedure { get; }
        List<IParameterInformation> ProcedureParameters { get; }
        IParametersChange GetProcedureMonitor();
    }

    public interface IExperimentTokensHelper
    {
        string GetTemplateType(object testInfo);
        string GetTemplateName(object testInfo);
    }
}
