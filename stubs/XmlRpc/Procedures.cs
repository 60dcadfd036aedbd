// Stand-in for the instrument: the simulated TGA's procedures (sequence, procedure, sample info, test info, segments, pre/post-test parameters), read by reflection under these exact names.
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.XmlRpc
{
    /// <summary>
    /// Procedure data held as serializable typed sets with fixed defaults: sample details, test
    /// information with its pre- and post-test parameters, and a test's segments. Every Procedure
    /// gets a fresh Guid. Given another Procedure, it takes a binary-serialized deep copy of that
    /// one's test, sample and test information, so the two share no sets and no ValueChanged
    /// handlers.
    /// </summary>
    [Serializable]
    public class SampleInfo
    {
        public TAStringSet Layout = new TAStringSet("");
        public TAStringSet Name = new TAStringSet("Sample");
        public TAIntSet SamplePanNumber = new TAIntSet(1) { min = 1, max = SimulatedInstrument.TraySize };
        public TAListSet<string> PanType = new TAListSet<string>("TGA.PanType.Platinum", "TGA.PanType.Ceramic", "TGA.PanType.Aluminum") { selections = new[] { 0 } };
        public TAStringSet Operator = new TAStringSet("");
        public TAStringSet Project = new TAStringSet("");
        public TAStringSet Comments = new TAStringSet("");
        public TADoubleSet SampleSize = new TADoubleSet(10) { min = 0, max = 1000, units = "mg" };
        public TADoubleSet PreWeigh = new TADoubleSet(0) { min = 0, max = 1000, units = "mg" };
        public TAStringSet FilePath = new TAStringSet("");
    }

    [Serializable]
    public class PreTestParams
    {
        public TABoolSet WaitForStability = new TABoolSet(false);
    }

    [Serializable]
    public class PostTestParams
    {
        public TABoolSet EnableAirCool = new TABoolSet(false);
        public TABoolSet EnableUnloadTemp = new TABoolSet(true);
        public TADoubleSet UnloadTemperatureMax = new TADoubleSet(50) { min = 25, max = 1000, units = "°C" };
    }

    [Serializable]
    public class TestInfo
    {
        public TAListSet<string> InstrumentMode = new TAListSet<string>("TGA.InstrumentMode.Standard", "TGA.InstrumentMode.Calibration") { selections = new[] { 0 } };
        public TAListSet<string> SignalList = new TAListSet<string>("Signal.Common.Temperature", "Signal.TGA.Weight") { selections = new[] { 0, 1 } };
        public TAStringSet TemplateName = new TAStringSet("TGA.Template.Ramp");
        public TAStringSet TestType = new TAStringSet("Ramp");
        public PreTestParams PreTestParams = new PreTestParams();
        public PostTestParams PostTestParams = new PostTestParams();

        public string _InstrumentMode { get; set; } = "TGA.InstrumentMode.Standard";
        public string _TestType { get; set; } = "Ramp";
    }

    /// <summary>One step of a test: its kind and its parameters (rate, temperature, time, ...).</summary>
    [Serializable]
    public class Segment
    {
        public Segment() { }

        public Segment(string name, params TADoubleSet[] parameters)
        {
            Name = name;
            Parameters = parameters.ToList();
        }

        public string Name { get; set; }
        public List<TADoubleSet> Parameters { get; set; } = new List<TADoubleSet>();

        public override string ToString()
        {
            return Name + " " + string.Join(" ", Parameters.Select(p => p.ValueText));
        }
    }

    [Serializable]
    public class Test
    {
        public TAStringSet Layout = new TAStringSet("");
        public List<Segment> Segments = new List<Segment>();
    }

    [Serializable]
    public class Procedure
    {
        public Procedure() : this(true, null) { }

        /// <summary>A new procedure; given a procedure, a copy of its test, sample and test information.</summary>
        public Procedure(bool isNew, object procedureType)
        {
            Guid = System.Guid.NewGuid().ToString();
            if (procedureType is Procedure source)
            {
                var copy = (Procedure)Helpers.CloneObjectBin(source);
                Test = copy.Test;
                SampleInfo = copy.SampleInfo;
                TestInfo = copy.TestInfo;
            }
        }

        public string Guid;
        public Test Test = new Test();
        public SampleInfo SampleInfo = new SampleInfo();
        public TestInfo TestInfo = new TestInfo();
        /// <summary>Not yet run, running, done, or stopped before its end.</summary>
        public string RunState = "";
    }

    [Serializable]
    public class Sequence
    {
        public string Guid;
        public List<Procedure> Procedures = new List<Procedure>();
    }
}
