// Stand-in for the host application's variables library (CalroVex.CommonComponents.Variables): the registered variables with names and units.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalroVex.CommonComponents.Variables
{
    public static class VariableConstants
    {
        public static readonly Guid TimeSeconds = new Guid("7a2d0001-0000-4000-8000-000000000001");
        public static readonly Guid ExperimentTimeSeconds = new Guid("7a2d0001-0000-4000-8000-000000000002");
        public static readonly Guid CycleNumber = new Guid("7a2d0001-0000-4000-8000-000000000003");
        public static readonly Guid HeatFlow = new Guid("7a2d0001-0000-4000-8000-000000000004");
        public static readonly Guid HeatFlowNormalized = new Guid("7a2d0001-0000-4000-8000-000000000005");
    }

    public class VariablePreferenceEventArgs : EventArgs { }

    public class VariablePreferences
    {
        public string NumberFormat { get; set; } = "0.###";
    }

    public class VariablesHandler
    {
        public VariablePreferences VariablePreferences { get; } = new VariablePreferences();
    }

    public interface IVariablesApp
    {
        VariablesHandler VariablesHandler { get; }
    }

    public class Variable
    {
        public static readonly string HeatFlowRelationship = "HeatFlow";
        private readonly Dictionary<string, List<Guid>> related = new Dictionary<string, List<Guid>>();

        public Variable(Guid id, string name, string units)
        {
            Id = id;
            Name = name;
            Units = units;
        }

        public Guid Id { get; }
        public string Name { get; }
        public string Units { get; }

        public string Format(double value, VariablePreferences preferences)
        {
            return value.ToString(preferences?.NumberFormat ?? "0.###", CultureInfo.CurrentCulture);
        }

        public string GetCurrentUnits(VariablePreferences preferences) { return Units; }

        public string GetCurrentName(VariablePreferences preferences, string format) { return string.Format(format, Name); }

        public void AddRelated(string relationship, Guid variable)
        {
            if (!related.TryGetValue(relationship, out var list))
                related[relationship] = list = new List<Guid>();
            list.Add(variable);
        }

        public IEnumerable<Guid> GetRelatedVariables(string relationship)
        {
            return related.TryGetValue(relationship, out var list) ? list : Enumerable.Empty<Guid>();
        }
    }

    public class VariablesManager
    {
        private readonly Dictionary<Guid, Variable> variables = new Dictionary<Guid, Variable>();

        private VariablesManager()
        {
            Register(new Variable(VariableConstants.TimeSeconds, "Time", "s"));
            Register(new Variable(VariableConstants.ExperimentTimeSeconds, "Time", "s"));
            Register(new Variable(VariableConstants.CycleNumber, "Cycle Number", ""));
            var heatFlow = Register(new Variable(VariableConstants.HeatFlow, "Heat Flow", "W"));
            Register(new Variable(VariableConstants.HeatFlowNormalized, "Heat Flow (Normalized)", "W/g"));
            heatFlow.AddRelated(Variable.HeatFlowRelationship, VariableConstants.HeatFlowNormalized);
        }

        public static VariablesManager Instance { get; } = new VariablesManager();

        public Variable Register(Variable variable)
        {
            variables[variable.Id] = variable;
            return variable;
        }

        public Variable FindVariable(Guid id)
        {
            return variables.TryGetValue(id, out Variable v) ? v : null;
        }

        public Variable FindVariable(string name)
        {
            return variables.Values.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
