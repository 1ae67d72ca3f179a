using System;
using BLE2Lin_PC_Interface;

namespace BLE_Server
{
    public partial class Form1
    {
        /// <summary>
        /// Called by the adaptor library on its own thread: only queue the message, the Bluetooth timer handles it.
        /// </summary>
        private void On_Adaptor_New_Message_Recieved(object Message)
        {
            lock (Adaptor_Messages)
            {
                Adaptor_Messages.Enqueue(Message);
            }
        }
    }
}
