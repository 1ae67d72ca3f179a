using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public static class StarLink_Parser
    {
        public static void Try_To_Parse_StarLink_Message_Recieved(string[] p0, ref Server_Message p1, ref uint p2) {}
    }
}
