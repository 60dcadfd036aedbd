// Stand-in for the instrument: an in-process simulated TGA behind the host's RPC proxy (CalroVex.XmlRpc), no network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.XmlRpc
{
    /// <summary>The instrument's status parameters, as public fields.</summary>
    public class StatusParameters
    {
        public TAIntSet SamplePanNumber = new TAIntSet(0);
        public TAStringSet InstrumentState = new TAStringSet("Idle");
        public TAStringSet ProcedureStatus = new TAStringSet("Common.Procedure.State.Idle");
        public TAStringSet DiagnosticsStatus = new TAStringSet("Common.Diagnostics.State.Idle");
        public TAStringSet Gas1 = new TAStringSet("Instrument.Gas.Nitrogen");
        public TAStringSet Gas2 = new TAStringSet("Instrument.Gas.Air");
        public TAStringSet Gas3 = new TAStringSet("Instrument.Gas.Oxygen");
        public TAStringSet Gas4 = new TAStringSet("Instrument.Gas.Argon");
        public TABoolSet FurnaceOpen = new TABoolSet(false);
        public TABoolSet Event1State = new TABoolSet(false);
        public TABoolSet AirCoolState = new TABoolSet(false);
        public TABoolSet HeatExchangerEnable = new TABoolSet(false);
    }

    public class StatusBlock
    {
        public StatusParameters StatusParameters = new StatusParameters();
    }

    public class RealTimeBlock
    {
        public TAList<RealTimeSignal> SignalList = new TAList<RealTimeSignal>();
    }

    /// <summary>A group of the instrument's values under one name, e.g. "Instrument.GDM": its fields are the values below it.</summary>
    public class InstrumentObject
    {
        public InstrumentObject(SimulatedInstrument instrument, string prefix)
        {
            Instrument = instrument;
            Prefix = prefix;
        }

        public SimulatedInstrument Instrument { get; }
        public string Prefix { get; }
        public ITADataSet Field(string name) { return Instrument.Find(Prefix + "." + name); }
    }

    /// <summary>
    /// The simulated TGA: a table of named values (Get returns a copy, Set stores and echoes), the status block and real-time
    /// signals, and commands that change the status and complete after a few steps of a WinForms timer.
    /// </summary>
    public class SimulatedInstrument
    {
        public const int TraySize = 25;
        /// <summary>A pan's pre-weigh or tare value when it has none.</summary>
        public const double NoValue = -999;
        private readonly Dictionary<string, ITADataSet> values = new Dictionary<string, ITADataSet>();
        private readonly Queue<Action> steps = new Queue<Action>();
        private readonly Timer timer = new Timer();
        private readonly Random random = new Random(1);
        private DateTime nextStep;
        private double balanceOffset;

        public SimulatedInstrument(InstStartupInfo startup)
        {
            Startup = startup;
            startup.Instrument = this;
            var status = StatusBlock.StatusParameters;
            foreach (var field in typeof(StatusParameters).GetFields())
                Add("Instrument.StatusBlock.StatusParameters." + field.Name, (ITADataSet)field.GetValue(status));
            Add("Instrument.AutoSampler.USBSetting.AutoSamplerCalMode", new TAIntSet(0));
            Add("Instrument.AutoSampler.Cmd.LoadSamplePan", new TAIntSet(0) { min = 1, max = TraySize });
            Add("Instrument.AutoSampler.Cmd.PanToFront", new TAIntSet(0) { min = 1, max = TraySize });
            Add("Instrument.ControlPanel.TareOffsetValues", new TAListSet<double>(Enumerable.Repeat(NoValue, TraySize).ToArray()));
            Add("Instrument.ControlPanel.PreWeighValues", new TAListSet<double>(Enumerable.Repeat(NoValue, TraySize).ToArray()));
            Add("Instrument.ControlPanel.PanNumbers", new TAListSet<int>(Enumerable.Range(1, TraySize).ToArray()));
            Add("Instrument.Diagnostics.TestType", new TAListSet<string>("TGA.Diagnostics.Test.Transducer.BulbCheck", "TGA.Diagnostics.Test.AutoSampler.Cycle") { selections = new[] { 0 } });
            Add("Instrument.GDM.USBSetting.BlendingLinePresent", new TAIntSet(1));
            Add("Instrument.GDM.USBSetting.BlendFlow2Percent", new TAIntSet(100) { min = 0, max = 100 });
            Add("Instrument.GDM.USBSetting.GasSelectorSetting", new TAIntSet(0) { min = 0, max = 1 });
            Add("Instrument.GDM.USBSetting.GasSelectorSettingChannel3", new TAIntSet(0) { min = 0, max = 1 });
            Add("Instrument.GDM.USBSetting.Flow1Rate", new TADoubleSet(40) { min = 0, max = 100, units = "mL/min" });
            Add("Instrument.GDM.USBSetting.Flow2Rate", new TADoubleSet(25) { min = 0, max = 100, units = "mL/min" });
            Add("Instrument.GDM.USBSetting.FlowTotalRate", new TADoubleSet(60) { min = 0, max = 200, units = "mL/min" });
            Add("Instrument.Preferences.GasSelectorFlowChannel3", new TAListSet<string>("Instrument.Gas.Oxygen", "Instrument.Gas.Argon") { selections = new[] { 0 } });
            Add("Instrument.Preferences.SampleRate", new TADoubleSet(1) { min = 0.1, max = 60, units = "s" });
            Add("Instrument.Preferences.StopOnFlowError", new TABoolSet(true));
            for (int gas = 1; gas <= 4; gas++)
            {
                // The status names each gas as the gas-type preference (set on the Options page) says.
                var type = new TAListSet<string>(Gases) { selections = new[] { gas - 1 } };
                var name = Value<TAStringSet>("Instrument.StatusBlock.StatusParameters.Gas" + gas);
                type.ValueChanged += (sender, e) => name.Update(type.items[type.selections[0]]);
                Add("Instrument.Preferences.Gas" + gas + "Type", type);
            }
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.ThermocoupleSerialNumber", new TAStringSet("TC-1001"));
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.BalanceSerialNumber", new TAStringSet("BAL-2002"));
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.FurnaceSerialNumber", new TAStringSet("FUR-3003"));
            Add("Instrument.CustomDataObjs.AutoSampler.SerialNumber", new TAStringSet("AS-4004"));
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.RoomTempCal.HeaterCalTemp", new TADoubleSet(0) { min = -50, max = 50, units = "°C" });
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.RoomTempCal.SampleCalTemp", new TADoubleSet(0) { min = -50, max = 50, units = "°C" });
            Add("Instrument.CustomDataObjs.Transducer.TGAThermoTypeList", new TAListSet<string>("TGA.ThermocoupleType.K", "TGA.ThermocoupleType.N", "TGA.ThermocoupleType.S") { selections = new[] { 0 } });
            Add("Instrument.Hub.USBSetting.TransducerSerialNumber", new TAStringSet(startup.InstSerial));
            Add("Instrument.AutoSampler.PunchForceCalibration.Table", new TADoubleArraySet(2));
            Add("Instrument.AutoSampler.USBSetting.AutoSamplerlastPunchedPan", new TAIntSet(0));
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.WeightCal.Slope", new TADoubleSet(1.0002));
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.WeightCal.Bias", new TADoubleSet(-0.0031) { units = "mg" });
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.WeightCal.KnownWeight", new TADoubleSet(100) { units = "mg" });
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.BalanceHse.Temperature", new TADoubleSet(40) { min = 30, max = 50, units = "°C" });
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.ExhaustHtr.ExHtrEnable", new TABoolSet(true));
            Add("Instrument.CustomDataObjs.Transducer.USBSetting.ExhaustHtr.ExHtrPercent", new TADoubleSet(50) { min = 0, max = 100, units = "%" });
            foreach (var signal in new[] { "Signal.Common.Temperature", "Signal.TGA.Weight", "Signal.TGA.BalancePurgeFlow", "Signal.TGA.SamplePurgeFlow",
                "Signal.Common.FlowRateChannel3", "Signal.Common.TotalBlendFlow", "Signal.Common.RuntimeInfoTime" })
                RealTimeBlock.SignalList.Add(new RealTimeSignal(signal, new TADoubleSet(0)));
            for (int pan = 0; pan < TraySize; pan++)
            {
                PanWeights[pan] = 20 + 0.001 * random.Next(0, 20000);
                SampleMasses[pan] = 5 + 0.01 * random.Next(0, 1500);
            }
            status.InstrumentState.ValueChanged += (sender, e) =>
                Startup.InstrumentState = e.NewValue == "Idle" ? ProcedureState.Idle : ProcedureState.Running;
            timer.Interval = 100;
            timer.Tick += (s, e) => Tick();
            timer.Start();
        }

        public const string QueueGuid = "ExperimentQueue";

        /// <summary>The sequences the instrument holds: its running queue.</summary>
        public List<Sequence> Sequences { get; } = new List<Sequence> { new Sequence { Guid = QueueGuid } };
        public List<Procedure> Queue { get { return Sequences[0].Procedures; } }

        /// <summary>Where a run writes its data file when the procedure names no folder.</summary>
        public static string DataFolder { get; set; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "calrovex", "data");

        /// <summary>What each tray pan holds (index 0 is pan 1), in mg: the empty pan's weight and its sample's mass.</summary>
        public double[] PanWeights { get; } = new double[TraySize];
        public double[] SampleMasses { get; } = new double[TraySize];

        /// <summary>Adds a procedure to the running queue: a ramp, or the Curie-point standard procedure of the shipped template.</summary>
        public Procedure AddProcedure(bool curiePoint = false)
        {
            string template = System.IO.Path.Combine(CalroVex.ThermalGeneral.iiAccessor.LocalStdTemplatePath, "TGA.StandardTypes.CuriePoint.tmp");
            var procedure = curiePoint ? (Procedure)CalroVex.ThermalGeneral.iiAccessor.OpenTemplateFile(template) : new Procedure();
            if (!curiePoint)
                procedure.Test.Segments.Add(new Segment("Ramp", new TADoubleSet(20) { Name = "Rate", units = "°C/min", min = 0.1, max = 100 }, new TADoubleSet(600) { Name = "Temperature", units = "°C", min = 25, max = 1200 }));
            procedure.SampleInfo.SamplePanNumber.value = Queue.Count % TraySize + 1;
            Queue.Add(procedure);
            return procedure;
        }

        /// <summary>Runs each queued procedure that has not run, one after another: each writes its data file.</summary>
        public bool StartRun()
        {
            var pending = Queue.Where(p => p.RunState == "").ToList();
            if (!IsIdle || pending.Count == 0)
                return false;
            stopAfterRun = false;
            steps.Enqueue(RunNext);
            nextStep = DateTime.Now.AddMilliseconds(StepMilliseconds);
            return true;
        }

        /// <summary>How many steps a run takes.</summary>
        public const int RunSteps = 10;
        private int runStep;
        private bool stopAfterRun;

        /// <summary>Starts the next queued procedure that has not run, unless the runs are to stop after the last one; else the runs are over.</summary>
        private void RunNext()
        {
            var procedure = stopAfterRun ? null : Queue.FirstOrDefault(p => p.RunState == "");
            if (procedure == null)
            {
                LoadPan(0);
                SetState("Idle");
                return;
            }
            procedure.RunState = "Running";
            runStep = 1;
            LoadPan(procedure.SampleInfo.SamplePanNumber.value);
            SetState("Test");
            for (int step = 2; step < RunSteps; step++)
                steps.Enqueue(() => runStep++);
            steps.Enqueue(() => { runStep++; EndRun(); RunNext(); });
        }

        /// <summary>Ends the running run, if one runs: it writes its data file as far as it got; false when none runs.</summary>
        private bool EndRun()
        {
            var procedure = Queue.FirstOrDefault(p => p.RunState == "Running");
            if (procedure == null)
                return false;
            double reached = (double)runStep / RunSteps;
            DataFiles.Add(RunData.Write(this, procedure, reached));
            procedure.RunState = reached < 1 ? "Stopped" : "Done";
            return true;
        }

        /// <summary>The calibration set the instrument applies: one slot, the Curie-point calibration (a GUID or a marker).</summary>
        public string[] CalibrationSet { get; set; } = { "Common.Strings.CalGuidNone" };

        /// <summary>The procedure the next run starts at.</summary>
        public string ScheduledProcedure { get; set; }

        /// <summary>The instrument's errors and warnings, newest last.</summary>
        public List<string> ErrorsAndWarnings { get; } = new List<string> { "Warning: the furnace thermocouple was recalibrated.", "Error: autosampler pan 14 was not detected." };

        /// <summary>When the queue is scheduled to start, if it is.</summary>
        public DateTime? ScheduledStart { get; set; }

        /// <summary>The data files the runs wrote, newest last.</summary>
        public List<string> DataFiles { get; } = new List<string>();

        public static readonly string[] Gases = { "Instrument.Gas.Nitrogen", "Instrument.Gas.Air", "Instrument.Gas.Oxygen", "Instrument.Gas.Argon", "Instrument.Gas.Helium" };

        /// <summary>How long one step of a command takes.</summary>
        public static int StepMilliseconds { get; set; } = 400;

        public InstStartupInfo Startup { get; }
        public StatusBlock StatusBlock { get; } = new StatusBlock();
        public RealTimeBlock RealTimeBlock { get; } = new RealTimeBlock();
        public StatusParameters Status { get { return StatusBlock.StatusParameters; } }
        public bool IsIdle { get { return steps.Count == 0 && Status.InstrumentState.value == "Idle"; } }

        /// <summary>Adds a value under its name; a name is the same with dots or underscores.</summary>
        public void Add(string name, ITADataSet set)
        {
            set.Name = name;
            values[Key(name)] = set;
        }

        public ITADataSet Find(string name)
        {
            return values.TryGetValue(Key(name), out ITADataSet set) ? set : null;
        }

        public T Value<T>(string name) where T : class, ITADataSet { return Find(name) as T; }

        private static string Key(string name) { return name.Replace('_', '.'); }

        /// <summary>An RPC call: a command, or a Get (a copy of the value) or a Set (stores and echoes the value).</summary>
        public object Call(string method, object[] args)
        {
            if (Startup.InstOffline)
                return null;
            if (method == "Instrument.ControlPanel.StartCommand")
                return StartCommand(args.Length > 0 ? args[0] as string : null);
            if (method == "Instrument.ControlPanel.Stop" || method == "Instrument.Cmd.Stop")
                return Stop();
            if (method == "Instrument.Transducer.Cmd.WeightAutoZero" || method == "Instrument.Transducer.Cmd.WeightClearOffset")
            {
                // Auto-zero takes the balance's present reading as its zero; clear offset drops that zero.
                balanceOffset = method.EndsWith("AutoZero") ? balanceOffset + Signal("Signal.TGA.Weight").value : 0;
                return true;
            }
            if (method == "Instrument.Transducer.Cmd.TGATareResetAll")
                return ResetTare();
            if (method == "Instrument.AutoSampler.Cmd.ResetPunchForceFile")
                return PunchForceFile.Reset(this);
            if (method == "Instrument.Diagnostics.StartCommand")
                return StartDiagnostics(args.Length > 0 ? args[0] as string : null);
            ITADataSet set = Find(method);
            if (set == null)
                return null;
            if (args.Length >= 2 && args[0] is TACommandType type && type == TACommandType.Set && args[1] != null)
            {
                var sent = (ITADataSet)((ITADataSet)args[1]).Copy();
                if (method == "Instrument.AutoSampler.Cmd.PanToFront")
                    return PanToFront((TAIntSet)sent);
                Clamp(sent, set);
                set.Assign(sent);
            }
            return set.Copy();
        }

        private static void Clamp(ITADataSet sent, ITADataSet stored)
        {
            if (sent is TADoubleSet d && stored is TADoubleSet limits)
                d.value = Math.Max(limits.min, Math.Min(limits.max, d.value));
            if (sent is TAIntSet i && stored is TAIntSet intLimits)
                i.value = Math.Max(intLimits.min, Math.Min(intLimits.max, i.value));
        }

        /// <summary>Runs a host command aimed at the instrument (a ribbon or panel button's Tag); false when it is none of them.</summary>
        public bool HostCommand(string command)
        {
            var toggles = new Dictionary<string, TABoolSet>
            {
                { "FurnaceAction", Status.FurnaceOpen }, { "TGAEvent", Status.Event1State },
                { "TGAAirCool", Status.AirCoolState }, { "TGAHeatExchanger", Status.HeatExchangerEnable },
            };
            if (toggles.TryGetValue(command, out TABoolSet toggle))
            {
                Run(command, () => toggle.Update(!toggle.value));
                return true;
            }
            switch (command)
            {
                case "ResetAutoSampler":
                case "ParkAutoSampler":
                    Run(command == "ResetAutoSampler" ? "Reset" : "Park", () => LoadPan(0));
                    return true;
                case "ControlStop":
                    Stop();
                    return true;
                case "StopAfterRun":
                    stopAfterRun = true;
                    return true;
                case "StopAndContinueNext":
                    if (EndRun())
                    {
                        steps.Clear();
                        RunNext();
                    }
                    return true;
                case "InstrumentShutdown":
                    Stop();
                    SetState("Shutdown");
                    return true;
            }
            return false;
        }

        private bool StartCommand(string command)
        {
            if (command == null || !IsIdle)
                return false;
            string type = command.Substring(command.LastIndexOf('.') + 1);
            var selected = Value<TAListSet<int>>("Instrument.ControlPanel.PanNumbers").selections;
            switch (type)
            {
                case "Load":
                    Run("Load", () => LoadPan(selected.Length > 0 ? selected[0] + 1 : 0));
                    return true;
                case "Unload":
                    Run("Unload", () => LoadPan(0));
                    return true;
                case "Tare":
                    var tare = Value<TAListSet<double>>("Instrument.ControlPanel.TareOffsetValues");
                    RunPans("Tare", tare.selections, pan => Store(tare, pan, PanWeights[pan]));
                    return true;
                case "PreWeigh":
                    var weights = Value<TAListSet<double>>("Instrument.ControlPanel.PreWeighValues");
                    RunPans("PreWeigh", weights.selections, pan => Store(weights, pan, SampleMasses[pan]));
                    return true;
                case "Punch":
                    RunPans("Punch", selected, pan =>
                    {
                        PunchForceFile.Append(this, pan + 1, random);
                        Value<TAIntSet>("Instrument.AutoSampler.USBSetting.AutoSamplerlastPunchedPan").Update(pan + 1);
                    });
                    return true;
            }
            return false;
        }

        private bool ResetTare()
        {
            var tare = Value<TAListSet<double>>("Instrument.ControlPanel.TareOffsetValues");
            for (int pan = 0; pan < tare.items.Length; pan++)
                Store(tare, pan, NoValue);
            return true;
        }

        private void Store(TAListSet<double> list, int pan, double value)
        {
            var items = (double[])list.items.Clone();
            items[pan] = value;
            var copy = (TAListSet<double>)list.Copy();
            copy.items = items;
            list.Assign(copy);
        }

        private bool Stop()
        {
            EndRun();
            steps.Clear();
            if (Status.DiagnosticsStatus.value == "Common.Diagnostics.State.Test")
                Status.DiagnosticsStatus.Update("Common.Diagnostics.State.Aborted");
            SetState("Idle");
            return true;
        }

        /// <summary>A diagnostic test: the diagnostics state is Test, the test writes its data file to the instrument's share, then Complete.</summary>
        private bool StartDiagnostics(string test)
        {
            var types = Value<TAListSet<string>>("Instrument.Diagnostics.TestType");
            int index = Array.IndexOf(types.items, test);
            if (!IsIdle || index < 0)
                return false;
            types.selections = new[] { index };
            SetState("Test");
            Status.DiagnosticsStatus.Update("Common.Diagnostics.State.Test");
            steps.Enqueue(() => { });
            steps.Enqueue(() => { });
            steps.Enqueue(() => { DataFiles.Add(RunData.WriteDiagnostic(this, test)); Status.DiagnosticsStatus.Update("Common.Diagnostics.State.Complete"); });
            steps.Enqueue(() => SetState("Idle"));
            nextStep = DateTime.Now.AddMilliseconds(StepMilliseconds);
            return true;
        }

        /// <summary>The instrument's share folder of data files, as the host reaches it on this computer.</summary>
        public string ShareFolder
        {
            get { return string.Format(@"\\{0}\TAShare\DataFiles\", Startup.InstDotIP).Replace('\\', System.IO.Path.DirectorySeparatorChar); }
        }

        /// <summary>A command of one step: the state shows its name, then the action, then idle.</summary>
        private void Run(string state, Action action)
        {
            SetState(state);
            steps.Enqueue(action);
            steps.Enqueue(() => SetState("Idle"));
            nextStep = DateTime.Now.AddMilliseconds(StepMilliseconds);
        }

        /// <summary>A command on the given zero-based pans, one after another: each is loaded, then done.</summary>
        private void RunPans(string state, int[] pans, Action<int> done)
        {
            SetState(state);
            foreach (int pan in pans)
            {
                steps.Enqueue(() => LoadPan(pan + 1));
                steps.Enqueue(() => done(pan));
            }
            steps.Enqueue(() => LoadPan(0));
            steps.Enqueue(() => SetState("Idle"));
            nextStep = DateTime.Now.AddMilliseconds(StepMilliseconds);
        }

        private TAIntSet PanToFront(TAIntSet sent)
        {
            var stored = Value<TAIntSet>("Instrument.AutoSampler.Cmd.PanToFront");
            if (sent.value >= stored.min && sent.value <= stored.max && IsIdle)
                stored.Update(sent.value);
            return (TAIntSet)stored.Copy();
        }

        private void LoadPan(int pan)
        {
            Status.SamplePanNumber.Update(pan);
        }

        private void SetState(string state)
        {
            Status.InstrumentState.Update(state);
            Status.ProcedureStatus.Update("Common.Procedure.State." + state);
        }

        /// <summary>One timer tick: the signals move, and the next step of a command runs when it is due.</summary>
        public void Tick()
        {
            if (Startup.InstOffline)
                return;
            double Noise() { return (random.NextDouble() - 0.5) * 0.2; }
            double Flow(string name) { return Value<TADoubleSet>(name).value; }
            Signal("Signal.TGA.BalancePurgeFlow").Update(Flow("Instrument.GDM.USBSetting.Flow1Rate") + Noise());
            // With a blending line, gas A (sample purge) and gas B (channel 3) share the total flow at the blend's percentages.
            bool blend = Value<TAIntSet>("Instrument.GDM.USBSetting.BlendingLinePresent").value == 1;
            double share = Value<TAIntSet>("Instrument.GDM.USBSetting.BlendFlow2Percent").value / 100.0;
            Signal("Signal.TGA.SamplePurgeFlow").Update((blend ? Flow("Instrument.GDM.USBSetting.FlowTotalRate") * share : Flow("Instrument.GDM.USBSetting.Flow2Rate")) + Noise());
            Signal("Signal.Common.FlowRateChannel3").Update((blend ? Flow("Instrument.GDM.USBSetting.FlowTotalRate") * (1 - share) : 0) + Noise());
            Signal("Signal.Common.TotalBlendFlow").Update(Flow("Instrument.GDM.USBSetting.FlowTotalRate") + Noise());
            Signal("Signal.Common.Temperature").Update(25 + Noise());
            Signal("Signal.TGA.Weight").Update((Status.SamplePanNumber.value == 0 ? 0 : Reading(Status.SamplePanNumber.value) + Noise() * 0.01) - balanceOffset);
            Signal("Signal.Common.RuntimeInfoTime").Update(DateTime.Now.TimeOfDay.TotalSeconds);
            if (ScheduledStart <= DateTime.Now && IsIdle)
            {
                ScheduledStart = null;
                StartRun();
            }
            if (steps.Count > 0 && DateTime.Now >= nextStep)
            {
                steps.Dequeue()();
                nextStep = DateTime.Now.AddMilliseconds(StepMilliseconds);
            }
        }

        /// <summary>What the balance reads with a pan of the tray loaded: the empty pan and its sample, less the pan's tare.</summary>
        private double Reading(int pan)
        {
            if (pan < 1 || pan > TraySize)
                return 0;
            double tare = Value<TAListSet<double>>("Instrument.ControlPanel.TareOffsetValues").items[pan - 1];
            return PanWeights[pan - 1] + SampleMasses[pan - 1] - (tare == NoValue ? 0 : tare);
        }

        /// <summary>The balance's own gain and zero error: with a mass on it, it reads gain × mass + zero error (in mg), give or take 0.001 mg.</summary>
        public const double BalanceGain = 0.9986, BalanceZeroError = 0.0125;

        /// <summary>What the balance reads, in mg, with that mass (mg) on it.</summary>
        public double ReadBalance(double mass)
        {
            return BalanceGain * mass + BalanceZeroError + (random.NextDouble() - 0.5) * 0.002;
        }

        public TADoubleSet Signal(string name)
        {
            return (TADoubleSet)RealTimeBlock.SignalList[RealTimeBlock.SignalList.Contains(name)].Data;
        }
    }

    /// <summary>The host's RPC proxy to the instrument; here it calls the simulated instrument.</summary>
    public static class TAXmlRpcProxyBase
    {
        public static object CallRemoteMethod(string method, Type resultType, InstStartupInfo startup, params object[] args)
        {
            if (args != null && args.Length == 1 && args[0] is object[] packed)
                args = packed;
            return startup?.Instrument?.Call(method, args ?? new object[0]);
        }

        public static object CallRemoteMethod(string method, InstStartupInfo startup)
        {
            return CallRemoteMethod(method, null, startup);
        }

        /// <summary>The fields of the instrument's procedure objects by name, e.g. "Instrument.Sequences.Procedures.SampleInfo.SampleSize".</summary>
        public static Dictionary<string, System.Reflection.FieldInfo> GetInterfaceFieldInfoDic(string instType, bool isDataFile)
        {
            var fields = new Dictionary<string, System.Reflection.FieldInfo>();
            foreach (var type in new[] { typeof(SampleInfo), typeof(TestInfo) })
                foreach (var field in type.GetFields())
                    fields["Instrument.Sequences.Procedures." + type.Name + "." + field.Name] = field;
            return fields;
        }
    }
}
