// Stand-in for the map control: no map tiles, it keeps the event positions it is given and draws them
// on a blank panel, scaled to fit, each labelled with IMEI / reference number. The event named by
// Show_Event_On_Map_Center is put in the middle and highlighted with its description and time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ERM_Map_Ctrl.Data_Structures.GSM_Location;

namespace ERM_Map_Ctrl
{
    public class ERM_Map_Ctrl : UserControl
    {
        private class Map_Point
        {
            public string Device_IMEI;
            public uint Message_Reference_Number;
            public double Latitude;
            public double Longitude;
            public GPS_Timestamp Time;
            public string Text;
        }

        private List<Map_Point> Points = new List<Map_Point>();
        // IMEI and reference number of the centred event; null IMEI when none is
        private string Centred_IMEI;
        private uint Centred_Reference_Number;

        public ERM_Map_Ctrl()
        {
            BackColor = Color.WhiteSmoke;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Adds the fix as received, with the filter's error text, and the last valid fix.
        /// Convert_GPS_Debug_Object gives null when it cannot convert; nothing is added then.
        /// </summary>
        public void Add_GPS_Debug_Location_To_Map(GPS_Debug_Object GPS_Debug)
        {
            if (GPS_Debug != null)
            {
                Add_Regular_Location_To_Map(GPS_Debug.Device_IMEI, GPS_Debug.Message_Reference_Number, GPS_Debug.Current.GPS_Latitude, GPS_Debug.Current.GPS_Longitude, null, "GPS Debug: " + GPS_Debug.Filter_Error_Text);
                Add_Regular_Location_To_Map(GPS_Debug.Device_IMEI, GPS_Debug.Message_Reference_Number, GPS_Debug.Last_Valid.GPS_Latitude, GPS_Debug.Last_Valid.GPS_Longitude, null, "Last Valid GPS");
            }
        }

        public void Add_Regular_Location_To_Map(string Device_IMEI, uint Message_Reference_Number, double Latitude, double Longitude, GPS_Timestamp Time, string Text)
        {
            Points.Add(new Map_Point { Device_IMEI = Device_IMEI, Message_Reference_Number = Message_Reference_Number, Latitude = Latitude, Longitude = Longitude, Time = Time, Text = Text });
            Invalidate();
        }

        public void Remove_All_PODs_From_Map()
        {
            Points.Clear();
            Centred_IMEI = null;
            Invalidate();
        }

        public void Show_Event_On_Map_Center(string Device_IMEI, uint Message_Reference_Number)
        {
            Centred_IMEI = Device_IMEI;
            Centred_Reference_Number = Message_Reference_Number;
            Invalidate();
        }

        /// <summary>
        /// Centres the map on all its points, with no event highlighted.
        /// </summary>
        public void Show_Map_Center_Only()
        {
            Centred_IMEI = null;
            Invalidate();
        }

        private bool Is_Centred(Map_Point Point)
        {
            return Point.Device_IMEI == Centred_IMEI && Point.Message_Reference_Number == Centred_Reference_Number;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Points.Count == 0)
            {
                return;
            }

            // The centre is the centred event, or the middle of all points when there is none
            Map_Point Centre = Points.Find(Is_Centred);
            double Min_Latitude = Points[0].Latitude, Max_Latitude = Points[0].Latitude;
            double Min_Longitude = Points[0].Longitude, Max_Longitude = Points[0].Longitude;
            foreach (Map_Point Point in Points)
            {
                Min_Latitude = Math.Min(Min_Latitude, Point.Latitude);
                Max_Latitude = Math.Max(Max_Latitude, Point.Latitude);
                Min_Longitude = Math.Min(Min_Longitude, Point.Longitude);
                Max_Longitude = Math.Max(Max_Longitude, Point.Longitude);
            }
            double Centre_Latitude = (Centre != null) ? Centre.Latitude : (Min_Latitude + Max_Latitude) / 2;
            double Centre_Longitude = (Centre != null) ? Centre.Longitude : (Min_Longitude + Max_Longitude) / 2;

            // Degrees to pixels so that the point farthest from the centre still fits, with a margin
            double Span = Math.Max(0.001, Math.Max(Math.Max(Max_Latitude - Centre_Latitude, Centre_Latitude - Min_Latitude), Math.Max(Max_Longitude - Centre_Longitude, Centre_Longitude - Min_Longitude)));
            double Scale = (Math.Min(ClientSize.Width, ClientSize.Height) / 2 - 40) / Span;

            foreach (Map_Point Point in Points)
            {
                float X = (float)(ClientSize.Width / 2 + (Point.Longitude - Centre_Longitude) * Scale);
                float Y = (float)(ClientSize.Height / 2 - (Point.Latitude - Centre_Latitude) * Scale);
                string Label = Point.Device_IMEI + " / " + Point.Message_Reference_Number;
                if (Is_Centred(Point))
                {
                    e.Graphics.FillEllipse(Brushes.Red, X - 6, Y - 6, 12, 12);
                    Label += "\n" + Point.Text + ((Point.Time != null) ? "\n" + Point.Time : "");
                }
                else
                {
                    e.Graphics.FillEllipse(Brushes.RoyalBlue, X - 4, Y - 4, 8, 8);
                }
                e.Graphics.DrawString(Label, Font, Brushes.Black, X + 7, Y - 7);
            }
        }
    }
}
