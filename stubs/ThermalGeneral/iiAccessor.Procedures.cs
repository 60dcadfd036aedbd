// Stand-in for the host application's instrument accessor (CalroVex.ThermalGeneral.iiAccessor): the procedures of the simulated instrument and the selected one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    public class GUIDChangedEventArgs : EventArgs
    {
        public GUIDChangedEventArgs(string previousGuid, string currentGuid)
        {
            this.previousGuid = previousGuid;
            this.currentGuid = currentGuid;
        }

        public string previousGuid;
        public string currentGuid;
    }

    public class ProcedureContentChangedEventArgs : EventArgs
    {
        public ProcedureContentChangedEventArgs(string procGuid) { ProcGuid = procGuid; }
        public string ProcGuid { get; }
    }

    /// <summary>A data file an accessor is attached to.</summary>
    public class AttachedDataFileInfo
    {
        public DateTime ExperimentStartTime { get; set; }
        public bool IsClosed { get; set; }
    }

    public partial class iiAccessor
    {
        private string selectedSequenceGuid = SimulatedInstrument.QueueGuid;
        private string selectedProcedureGuid = "";

        public event EventHandler<GUIDChangedEventArgs> SelectedProcedureChanged;
        /// <summary>A procedure's content changed (the sender saved a field of it).</summary>
        public event EventHandler<ProcedureContentChangedEventArgs> ProcedureContentChanged;

        public static bool NoExperimentViewUpdate { get; set; }

        public string[] sequenceGUIDs { get { return Instrument.Sequences.Select(s => s.Guid).ToArray(); } }
        public string[] procedureGUIDs { get { return (CurrentSequence as Sequence)?.Procedures.Select(p => p.Guid).ToArray() ?? new string[0]; } }

        public string SelectedSequenceGuid
        {
            get { return selectedSequenceGuid; }
            set { selectedSequenceGuid = value ?? ""; }
        }

        /// <summary>Selecting a procedure makes its objects the current ones, and tells when the selection changes.</summary>
        public string SelectedProcedureGuid
        {
            get { return selectedProcedureGuid; }
            set
            {
                string previous = selectedProcedureGuid;
                selectedProcedureGuid = value ?? "";
                if (previous != selectedProcedureGuid)
                    SelectedProcedureChanged?.Invoke(this, new GUIDChangedEventArgs(previous, selectedProcedureGuid));
            }
        }

        public object CurrentSequence { get { return Instrument.Sequences.FirstOrDefault(s => s.Guid == selectedSequenceGuid); } }
        public object CurrentProcedure { get { return (CurrentSequence as Sequence)?.Procedures.FirstOrDefault(p => p.Guid == selectedProcedureGuid); } }
        public object CurrentSampleInfo { get { return (CurrentProcedure as Procedure)?.SampleInfo; } }
        public object CurrentTestInfo { get { return (CurrentProcedure as Procedure)?.TestInfo; } }
        public object CurrentPreTestParams { get { return (CurrentProcedure as Procedure)?.TestInfo.PreTestParams; } }
        public object CurrentPostTestParams { get { return (CurrentProcedure as Procedure)?.TestInfo.PostTestParams; } }
        public AttachedDataFileInfo AttachedDataFileInfo { get { return null; } }

        public bool IsInstAccessor() { return true; }
        public bool IsDataFileAccessor() { return false; }

        /// <summary>A procedure that is running or has run can no longer be changed.</summary>
        public bool ShouldFormReadOnly()
        {
            var procedure = CurrentProcedure as Procedure;
            return procedure == null || procedure.RunState != "";
        }

        public void InformProcedureContentChanged(object sender, string name, string sequenceGuid, string procedureGuid)
        {
            ProcedureContentChanged?.Invoke(sender, new ProcedureContentChangedEventArgs(procedureGuid));
        }

        /// <summary>Runs the procedures of the running queue that have not run yet.</summary>
        public void StartRunSequence(InstStartupInfo startup) { Instrument.StartRun(); }

        public static iiAccessor GetDesignAccessor(object startup) { return null; }

        /// <summary>Adds copies of the procedures to the instrument's running queue.</summary>
        public static bool SendProceduresToRunningQueue(List<object> procedures, bool queueOnly)
        {
            var accessor = GetInstAccessor();
            // The instrument gives each procedure it receives a GUID of its own.
            foreach (var procedure in procedures.OfType<Procedure>())
            {
                procedure.Guid = Guid.NewGuid().ToString();
                accessor.Instrument.Queue.Add(procedure);
            }
            accessor.ProcedureContentChanged?.Invoke(accessor, new ProcedureContentChangedEventArgs(""));
            return true;
        }

        /// <summary>A procedure's run number: its place in the running queue, from 1.</summary>
        public static object GetRunNoByProcGuid(iiAccessor accessor, string procedureGuid)
        {
            return Array.IndexOf(accessor.procedureGUIDs, procedureGuid) + 1;
        }

        public static int GetIndexFromStringArray(string[] values, string value) { return Array.IndexOf(values, value); }

        public static object DeserializeXmlStringToObject(Type type, string xml, string instType, bool isDataFile)
        {
            using (var reader = new StringReader(xml))
                return new XmlSerializer(type).Deserialize(reader);
        }

        /// <summary>Opens the host's options dialog at the page of that panel name.</summary>
        public static void ShowOptionsDialog(string panelName)
        {
            (MainApp.App as ICmdConsumer)?.HandleCmd(new MenuItemWrapper(new { Tag = "ToolsOptions" + MenuItemWrapper.ParameterSeperator + panelName }));
        }
    }
}
