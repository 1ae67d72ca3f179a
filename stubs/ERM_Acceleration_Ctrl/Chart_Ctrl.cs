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
        public Color X_Color;
        public Color Y_Color;
        public Color Z_Color;
        public bool Show_Scroller;
        public float TotalG;
        public int Time_Base;
        public void AddPoint(short p0) {}
        public void AddPoint(short p0, short p1, short p2) {}
        public void AddPoint_When_Open_A_File(short p0, bool p1) {}
        public void AddPoint_When_Open_A_File(short p0, short p1, short p2, bool p3) {}
        public void Clear() {}
        public void Update_Scroll_Value(int p0) {}
        public void Update_Time_Base_Value(decimal p0) {}
        public void Update_Total_G_Value(decimal p0) {}
        public event Chart_Ctrl.Scroll_Event_Handler Scroll_Event_Trigger;
        public event Chart_Ctrl.Time_Base_Changed_Event_Handler Time_Base_Changed_Event_Trigger;
        public event Chart_Ctrl.Total_G_Changed_Event_Handler Total_G_Changed_Event_Trigger;
    }
}
