using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public static class Listener_Manager
    {
        public static bool Start_Listener_Manager(ushort p0) { return default(bool); }
        public static void Listen(object p0) {}
        public static void Listener_Manager_Init() {}
        public static void Stop_Listener_Manager() {}
    }
}
