/*
 * Holds the form state shared by the timer, file and message handlers: the working mode picks
 * which link each tick polls, and the lists keep received messages for replay and logging.
 */
using System;
using System.Collections.Generic;

namespace BLE_Server
{
    public partial class Form1
    {
        // The middle number of the version shown in the title: "BLE Server Version 2.MINOR_VERSION.0".
        private const int MINOR_VERSION = 1;

        private Application_Working_Modes_Enum App_Working_Mode = Application_Working_Modes_Enum.Application_Is_Not_Active;
        private DFU_Manager_Object DFU_Manager;

        private bool Is_TCP_Server_Active = false;
        private bool Is_Serail_Server_Active = false;
        private bool Is_Bluetooth_Adaptor_Active = false;
        private bool Is_Connected_To_Adaptor = false;

        /// <summary>
        /// Counts every message passed to the GUI, including filtered ones, and is reset to 0
        /// before a full replay.
        /// </summary>
        private int Total_Messages_Recieved = 0;
        private string SaveFileName = "";

        private Queue<Serial_Communication_Notification> Serial_Comm_Notifications_Queue;
        private List<Client_BlackBox_Data_Object> Clients_BlackBox_List;
        private List<Server_Message> Server_Incoming_Messages_List;
        private Queue<object> Adaptor_Messages;
        private List<string> Messages_List_To_Save_In_Log;
    }
}
