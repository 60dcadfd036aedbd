// Stand-in for the host application's scheduler (CalroVex.ThermalGeneral.Scheduling): a plain window listing the procedures it is given, which schedules them on the instrument.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVex.XmlRpc;

namespace CalroVex.ThermalGeneral.Scheduling
{
    public class ScheduleForm : Form
    {
        /// <summary>The procedures the last schedule form was given.</summary>
        public static List<object> LastScheduled { get; private set; }

        private readonly DateTimePicker start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Dock = DockStyle.Top };

        public ScheduleForm(List<object> procedures)
        {
            Text = "Schedule";
            Size = new Size(420, 320);
            var list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(procedures.OfType<Procedure>().Select(p => (object)iiAccessor.GetInstString(p.SampleInfo.Name.value)).ToArray());
            var schedule = new Button { Text = "Schedule", Dock = DockStyle.Bottom };
            schedule.Click += (s, e) => { Schedule(procedures, start.Value); Close(); };
            Controls.Add(list);
            Controls.Add(start);
            Controls.Add(schedule);
        }

        /// <summary>Shows the procedures to schedule.</summary>
        public static void ScheduleSequence(List<object> procedures)
        {
            LastScheduled = procedures;
            if (CalroVex.Utils.MainAppNotify.ShowDialogs)
                new ScheduleForm(procedures).Show(CalroVex.Utils.MainApp.App?.MainForm);
        }

        /// <summary>Queues the procedures on the instrument, to start at the time given.</summary>
        public static void Schedule(List<object> procedures, DateTime at)
        {
            var accessor = iiAccessor.GetInstAccessor();
            iiAccessor.SendProceduresToRunningQueue(procedures, true);
            accessor.Instrument.ScheduledStart = at;
        }
    }
}
