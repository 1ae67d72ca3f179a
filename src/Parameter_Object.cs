using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public class Parameter_Object
    {
        public string Parameter_Description;
        public string Parameter_Value;
        public ushort Parameter_ID;
        public Parameter_Object() { }
        public Parameter_Object(ushort p0, string p1, string p2) { }
    }
}
