// Stand-in for the sibling module's experiment view (CalroVex.ThermalInstruments.NGInstInterface): a plain window listing the instrument's procedures, with the instrument's sample pane and pre/post-test options of the selected one, and Run.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.ThermalGeneral;
using CalroVex.Utils;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalInstruments.NGInstInterface
{
    public class NGExperimentForm : Form
    {
        private readonly IThermalInstrument instrument;
        private readonly ListBox procedures = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Panel samplePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly Panel testPanel = new Panel { Dock = DockStyle.Bottom, Height = 170, AutoScroll = true };
        private readonly Type postAdvanced;
        public Label lblNamespace = new Label { Dock = DockStyle.Top, Height = 22 };

        public NGExperimentForm(IThermalInstrument instrument)
        {
            this.instrument = instrument;
            Name = "TAMethodForm";
            Text = "Experiment";
            Size = new Size(900, 650);
            var left = new Panel { Dock = DockStyle.Left, Width = 260 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 70 };
            buttons.Controls.Add(new Button { Text = "Add procedure", AutoSize = true });
            buttons.Controls.Add(new Button { Text = "Add Curie-point procedure", AutoSize = true });
            buttons.Controls.Add(new Button { Text = "Run", AutoSize = true });
            buttons.Controls[0].Click += (s, e) => Add(false);
            buttons.Controls[1].Click += (s, e) => Add(true);
            buttons.Controls[2].Click += (s, e) => Run();
            left.Controls.Add(procedures);
            left.Controls.Add(buttons);
            Controls.Add(samplePanel);
            Controls.Add(testPanel);
            Controls.Add(lblNamespace);
            Controls.Add(left);
            procedures.SelectedIndexChanged += (s, e) => Select(procedures.SelectedIndex);
            // A procedure sent to the queue, or a run that starts or ends, changes the queue the panes show.
            Accessor.ProcedureContentChanged += (s, e) => { RefreshList(); if (e.ProcGuid == "") AccessorChanged(); };
            instrument.RunStateChanged += (s, e) => { RefreshList(); RunStateChanged(); AccessorChanged(); };
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };

            SamplePane = instrument.CreateSamplePane(samplePanel, this);
            SamplePane.Show();
            Accessor.SelectedProcedureChanged += (s, e) => AccessorChanged();
            // The module's pre/post-test options are reached by their type's name, as the host finds a module's parts.
            postAdvanced = instrument.GetType().Assembly.GetType("CalroVex.ThermalInstruments.NGTGA.PostAdvancedForm");
            PostAdvanced("LoadPostAdvancedForm", testPanel);
            RefreshList();
        }

        public event EventHandler InstAccessorChanged;
        public bool EditingMode { get; set; }
        public Form SamplePane { get; }
        public iiAccessor Accessor { get { return instrument.Accessor; } }

        /// <summary>Adds a procedure to the instrument's queue and selects it.</summary>
        public void Add(bool curiePoint)
        {
            var procedure = Accessor.Instrument.AddProcedure(curiePoint);
            RefreshList();
            Select(Array.IndexOf(Accessor.procedureGUIDs, procedure.Guid));
        }

        /// <summary>Selects a procedure: the sample pane and the pre/post-test options show it.</summary>
        public void Select(int index)
        {
            if (index < 0 || index >= Accessor.procedureGUIDs.Length)
                return;
            if (procedures.SelectedIndex != index)
                procedures.SelectedIndex = index;
            if (Accessor.SelectedProcedureGuid != Accessor.procedureGUIDs[index])
                Accessor.SelectedProcedureGuid = Accessor.procedureGUIDs[index];
            PostAdvanced("GetAllData", Accessor);
        }

        /// <summary>Starts the instrument on the queue.</summary>
        public bool Run()
        {
            PostAdvanced("ValidateAndSaveAllControls");
            return Accessor.Instrument.StartRun();
        }

        public void RunStateChanged()
        {
            Text = "Experiment - " + Accessor.Instrument.Status.InstrumentState.value;
        }

        private void RefreshList()
        {
            var queue = Accessor.Instrument.Queue;
            for (int i = 0; i < queue.Count; i++)
            {
                string text = string.Format("{0}. {1} {2}", i + 1, iiAccessor.GetInstString(queue[i].SampleInfo.Name.value), queue[i].RunState);
                if (i < procedures.Items.Count)
                {
                    if ((string)procedures.Items[i] != text)
                        procedures.Items[i] = text;
                }
                else
                    procedures.Items.Add(text);
            }
        }

        /// <summary>Tells the panes that the accessor's queue or selected procedure changed.</summary>
        private void AccessorChanged() { InstAccessorChanged?.Invoke(Accessor, EventArgs.Empty); }

        private void PostAdvanced(string method, params object[] args)
        {
            postAdvanced?.GetMethod(method, BindingFlags.Public | BindingFlags.Static)?.Invoke(null, args);
        }
    }
}
