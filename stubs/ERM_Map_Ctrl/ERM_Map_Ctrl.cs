using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ERM_Map_Ctrl.Data_Structures.GSM_Location;

namespace ERM_Map_Ctrl
{
    public class ERM_Map_Ctrl : UserControl
    {
        public void Add_GPS_Debug_Location_To_Map(GPS_Debug_Object p0) {}
        public void Add_Regular_Location_To_Map(string p0, uint p1, double p2, double p3, GPS_Timestamp p4, string p5) {}
        public void Remove_All_PODs_From_Map() {}
        public void Show_Event_On_Map_Center(string p0, uint p1) {}
        public void Show_Map_Center_Only() {}
    }
}
