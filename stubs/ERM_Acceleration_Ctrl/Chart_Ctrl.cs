// Stand-in for the accelerometer chart control: it keeps the samples it is given and draws them as
// lines. Samples are taken as milli-G: the chart's height spans -TotalG to +TotalG, its width Time_Base
// samples from the scroll bar's position on. One value a sample is drawn yellow; three values a sample
// are drawn in X_Color, Y_Color and Z_Color, 9999 meaning the axis is not shown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ERM_Acceleration_Ctrl
{
    public class Chart_Ctrl : UserControl
    {
        public delegate void Scroll_Event_Handler(object sender, ScrollEventArgs e);
        public delegate void Time_Base_Changed_Event_Handler(object sender, Int32 value);
        public delegate void Total_G_Changed_Event_Handler(object sender, Single value);
        public event Chart_Ctrl.Scroll_Event_Handler Scroll_Event_Trigger;
        public event Chart_Ctrl.Time_Base_Changed_Event_Handler Time_Base_Changed_Event_Trigger;
        public event Chart_Ctrl.Total_G_Changed_Event_Handler Total_G_Changed_Event_Trigger;

        public Color X_Color = Color.Red;
        public Color Y_Color = Color.Lime;
        public Color Z_Color = Color.DeepSkyBlue;
        public float TotalG = 2;
        public int Time_Base = 500;

        private const short Axis_Not_Selected = 9999;
        private List<short[]> Points = new List<short[]>();
        private HScrollBar Scroller = new HScrollBar { Dock = DockStyle.Bottom, Visible = false, Maximum = 0, LargeChange = 500 };
        private NumericUpDown Time_Base_Numeric = new NumericUpDown { Location = new Point(70, 2), Width = 70, Minimum = 10, Maximum = 100000, Increment = 50, Value = 500 };
        private NumericUpDown Total_G_Numeric = new NumericUpDown { Location = new Point(200, 2), Width = 60, DecimalPlaces = 1, Minimum = 0.1M, Maximum = 16, Increment = 0.5M, Value = 2 };
        // Set while any chart raises its time base or G event: the charts the handler updates then do
        // not raise theirs again, which would bounce the value between the charts without end
        private static bool Raising_Event;

        public Chart_Ctrl()
        {
            BackColor = Color.Black;
            DoubleBuffered = true;
            Controls.Add(Scroller);
            Controls.Add(Time_Base_Numeric);
            Controls.Add(Total_G_Numeric);
            Scroller.Scroll += new ScrollEventHandler(On_Scroll);
            Time_Base_Numeric.ValueChanged += new EventHandler(On_Time_Base_Changed);
            Total_G_Numeric.ValueChanged += new EventHandler(On_Total_G_Changed);
        }

        public bool Show_Scroller
        {
            get { return Scroller.Visible; }
            set { Scroller.Visible = value; }
        }

        public void AddPoint(short Value)
        {
            AddPoint_When_Open_A_File(Value, true);
        }

        public void AddPoint(short X, short Y, short Z)
        {
            AddPoint_When_Open_A_File(X, Y, Z, true);
        }

        // Redraw false leaves the drawing to the caller's Refresh once all points are in
        public void AddPoint_When_Open_A_File(short Value, bool Redraw)
        {
            Add_Sample(new short[] { Value }, Redraw);
        }

        public void AddPoint_When_Open_A_File(short X, short Y, short Z, bool Redraw)
        {
            Add_Sample(new short[] { X, Y, Z }, Redraw);
        }

        private void Add_Sample(short[] Sample, bool Redraw)
        {
            Points.Add(Sample);
            Scroller.Maximum = Points.Count;
            if (Redraw)
            {
                Invalidate();
            }
        }

        public void Clear()
        {
            Points.Clear();
            Scroller.Value = 0;
            Scroller.Maximum = 0;
            Scroller.Visible = false;
            Invalidate();
        }

        // Follows another chart's scrolling; a chart with fewer samples stops at its last one
        public void Update_Scroll_Value(int Value)
        {
            Scroller.Value = Math.Min(Value, Scroller.Maximum);
            Invalidate();
        }

        // An unchanged value raises the event as well, so a chart's own value can be pushed to the others
        public void Update_Time_Base_Value(decimal Value)
        {
            if (Time_Base_Numeric.Value == Value)
            {
                On_Time_Base_Changed(null, null);
            }
            else
            {
                Time_Base_Numeric.Value = Value;
            }
        }

        public void Update_Total_G_Value(decimal Value)
        {
            if (Total_G_Numeric.Value == Value)
            {
                On_Total_G_Changed(null, null);
            }
            else
            {
                Total_G_Numeric.Value = Value;
            }
        }

        private void On_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
            if (Scroll_Event_Trigger != null)
            {
                Scroll_Event_Trigger(this, e);
            }
        }

        private void On_Time_Base_Changed(object sender, EventArgs e)
        {
            Time_Base = (int)Time_Base_Numeric.Value;
            Scroller.LargeChange = Time_Base;
            Invalidate();
            if (!Raising_Event && Time_Base_Changed_Event_Trigger != null)
            {
                Raising_Event = true;
                Time_Base_Changed_Event_Trigger(this, Time_Base);
                Raising_Event = false;
            }
        }

        private void On_Total_G_Changed(object sender, EventArgs e)
        {
            TotalG = (float)Total_G_Numeric.Value;
            Invalidate();
            if (!Raising_Event && Total_G_Changed_Event_Trigger != null)
            {
                Raising_Event = true;
                Total_G_Changed_Event_Trigger(this, TotalG);
                Raising_Event = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString("Time Base", Font, Brushes.White, 2, 5);
            e.Graphics.DrawString("Total G", Font, Brushes.White, 148, 5);

            float Middle = (ClientSize.Height - (Scroller.Visible ? Scroller.Height : 0)) / 2f;
            float Y_Scale = Middle / (TotalG * 1000);
            float X_Step = (float)ClientSize.Width / Time_Base;
            e.Graphics.DrawLine(Pens.Gray, 0, Middle, ClientSize.Width, Middle);

            Color[] Three_Axes_Colors = { X_Color, Y_Color, Z_Color };
            int First = Scroller.Value;
            for (int i = First + 1; i < Points.Count && i <= First + Time_Base; i++)
            {
                short[] From = Points[i - 1];
                short[] To = Points[i];
                for (int Axis = 0; Axis < Math.Min(From.Length, To.Length); Axis++)
                {
                    if (From[Axis] != Axis_Not_Selected && To[Axis] != Axis_Not_Selected)
                    {
                        using (Pen Line_Pen = new Pen((To.Length == 1) ? Color.Yellow : Three_Axes_Colors[Axis]))
                        {
                            e.Graphics.DrawLine(Line_Pen, (i - 1 - First) * X_Step, Middle - From[Axis] * Y_Scale, (i - First) * X_Step, Middle - To[Axis] * Y_Scale);
                        }
                    }
                }
            }
        }
    }
}
