using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public class PopUp : Form
    {
        public PopUp(Form p0, string p1, Color p2) { }
    }
}
