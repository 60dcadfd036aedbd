// Stand-in for the host application's custom controls (CalroVex.Misc.CustomControls): the autosampler tray, drawn plainly, with progress.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CalroVex.Misc.CustomControls
{
    /// <summary>One pan of the tray: whether the user chose it, and what the instrument did with it.</summary>
    public class PanState
    {
        /// <summary>What was done with a pan; the names the module spells two ways are one value.</summary>
        public enum Actionstate { Idle, Empty, Unreserved = Empty, Reserved, InProgress, Running = InProgress, Tared, Punching, Punched }
        public enum Selectedstate { None, Empty = None, NotSelected = None, Selected }

        public Actionstate ActionState { get; set; } = Actionstate.Idle;
        public Selectedstate SelectedState { get; set; } = Selectedstate.None;
    }

    public class TrayCheckChangedArgs : EventArgs
    {
        public TrayCheckChangedArgs(int pan, bool selected)
        {
            Pan = pan;
            Selected = selected;
        }

        public int Pan { get; }
        public bool Selected { get; }
    }

    /// <summary>The tray: pans in a circle (clicking one checks or unchecks it) around a centre button.</summary>
    public class TrayControl : Control
    {
        public enum StartButtonState { Start, Run = Start, Stop, Idle, NoCheckItemSelected }

        private StartButtonState buttonState = StartButtonState.Idle;
        private TimeSpan timeRemaining;

        public TrayControl(int pans = 25)
        {
            Pans = Enumerable.Range(0, pans).Select(i => new PanState()).ToArray();
            DoubleBuffered = true;
            Size = new Size(300, 300);
        }

        public event EventHandler CenterButtonPressed;
        public event EventHandler<TrayCheckChangedArgs> ItemCheckStateChanged;

        public PanState[] Pans { get; }
        public StartButtonState ButtonState { get { return buttonState; } set { buttonState = value; Invalidate(); } }
        public TimeSpan TimeRemaining { get { return timeRemaining; } set { timeRemaining = value; Invalidate(); } }
        public int CheckedItems { get { return Pans.Count(p => p.SelectedState == PanState.Selectedstate.Selected); } }

        /// <summary>The checked pans, zero-based.</summary>
        public int[] SelectedItems { get { return Enumerable.Range(0, Pans.Length).Where(i => Pans[i].SelectedState == PanState.Selectedstate.Selected).ToArray(); } }

        public void SelectALL(bool selected)
        {
            foreach (var pan in Pans)
                pan.SelectedState = selected ? PanState.Selectedstate.Selected : PanState.Selectedstate.None;
            Invalidate();
        }

        /// <summary>Checks or unchecks a pan, as a click on it does.</summary>
        public void TogglePan(int pan)
        {
            bool selected = Pans[pan].SelectedState != PanState.Selectedstate.Selected;
            Pans[pan].SelectedState = selected ? PanState.Selectedstate.Selected : PanState.Selectedstate.None;
            if (selected && ButtonState == StartButtonState.NoCheckItemSelected)
                ButtonState = StartButtonState.Start;
            Invalidate();
            ItemCheckStateChanged?.Invoke(this, new TrayCheckChangedArgs(pan, selected));
        }

        /// <summary>Presses the centre button; with no pan checked, nothing starts and the button says so (a running command can still be stopped).</summary>
        public void PressCenterButton()
        {
            if (CheckedItems == 0 && ButtonState != StartButtonState.Stop)
                ButtonState = StartButtonState.NoCheckItemSelected;
            else
                CenterButtonPressed?.Invoke(this, EventArgs.Empty);
        }

        private Rectangle PanBounds(int pan)
        {
            int size = Math.Min(Width, Height), r = size / 2 - 18;
            double angle = 2 * Math.PI * pan / Pans.Length - Math.PI / 2;
            return new Rectangle((int)(Width / 2 + r * Math.Cos(angle)) - 14, (int)(Height / 2 + r * Math.Sin(angle)) - 14, 28, 28);
        }

        private Rectangle CenterBounds { get { return new Rectangle(Width / 2 - 45, Height / 2 - 30, 90, 60); } }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CenterBounds.Contains(e.Location))
            {
                PressCenterButton();
                return;
            }
            for (int i = 0; i < Pans.Length; i++)
                if (PanBounds(i).Contains(e.Location))
                    TogglePan(i);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            for (int i = 0; i < Pans.Length; i++)
            {
                var bounds = PanBounds(i);
                Color fill;
                switch (Pans[i].ActionState)
                {
                    case PanState.Actionstate.Reserved: case PanState.Actionstate.Tared: case PanState.Actionstate.Punched: fill = Color.LightGreen; break;
                    case PanState.Actionstate.InProgress: case PanState.Actionstate.Punching: fill = Color.Orange; break;
                    case PanState.Actionstate.Empty: fill = Color.White; break;
                    default: fill = Color.Gainsboro; break;
                }
                using (var brush = new SolidBrush(fill))
                    g.FillEllipse(brush, bounds);
                g.DrawEllipse(Pans[i].SelectedState == PanState.Selectedstate.Selected ? new Pen(Color.Blue, 3) : Pens.Gray, bounds);
                TextRenderer.DrawText(g, (i + 1).ToString(), Font, bounds, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            g.FillRectangle(Brushes.WhiteSmoke, CenterBounds);
            g.DrawRectangle(Pens.DimGray, CenterBounds);
            TextRenderer.DrawText(g, ButtonState + "\n" + TimeRemaining.ToString(@"hh\:mm\:ss"), Font, CenterBounds, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>The tray with a progress bar under it.</summary>
    public class ProgressTrayControl : UserControl
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom, Height = 18 };

        public ProgressTrayControl()
        {
            Tray = new TrayControl { Dock = DockStyle.Fill };
            Controls.Add(Tray);
            Controls.Add(bar);
            Size = new Size(320, 340);
        }

        public TrayControl Tray { get; }

        public int Progress
        {
            get { return bar.Value; }
            set { bar.Value = Math.Max(0, Math.Min(100, value)); }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; Tray.ContextMenuStrip = value; }
        }
    }
}
