/*
 * Fills the event details grid for each kind of server message, and handles the form's startup,
 * shutdown and buttons. The message handlers share one grid layout. Show_Event_Global_Fields
 * writes 21 common rows from the top, and most handlers then append their own rows after
 * Rows.Count. The trip and modem FOTA handlers instead write from row 0 and only centre the map.
 * The Is_TCP_Server_Active, Is_Serail_Server_Active and Is_Bluetooth_Adaptor_Active flags decide
 * whether each toggle button starts or stops. Command buttons first ask
 * Get_Clients_List_To_Send_Command for target devices, then queue messages in Commands_Manager.
 * On_Load must run first, because it creates the queues and lists that the handlers and log saving
 * use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using BLE2Lin_PC_Interface;

namespace BLE_Server
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Process When Recieved Trip Event 
        /// </summary>
        /// <param name="Message"></param>
        private void Show_Trip_Event_Message_Details(Server_Message Message)
        {
            // Both checks guard the cast below. If either is null, nothing is shown, the grid
            // keeps whatever rows it already has, and the map is not touched.
            if ((Message != null) && (Message.Message_Details != null))
            {// If You Have A Message
                try
                {
                    // A details object of any other type throws InvalidCastException here. The
                    // empty catch swallows it, so no rows are added and the map call is skipped
                    // too.
                    Trip_Event_Message Event = (Trip_Event_Message)Message.Message_Details;
                    int Index = 0;

                    if (Event != null)
                    {
                        Set_Event_Description("Trip Event Message");

                        // Index starts at 0, not at the row count, and no global fields are shown
                        // for trips. So the three labels go into rows 0 to 2, which on an empty
                        // grid are exactly the three rows just added.
                        Event_Details_Grid.Rows.Add(3);
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "Trip Total Seconds";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Event.Total_Trip_Time_In_Seconds.ToString();
                        Index++;
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "Trip Start Date & Time";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_EDT_Object_As_String(Event.Trip_Start_Date_And_Time);
                        Index++;
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "Trip End Date & Time";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_EDT_Object_As_String(Event.Trip_End_Date_And_Time);
                        Index++;
                    }

                    // Unlike the location events further down, this only centres the map and
                    // places no event on it. It sits outside the if, so it runs whenever the cast
                    // succeeds.
                    Events_Map_Ctrl.Show_Map_Center_Only();
                }
                catch { }
            }
        }
        /// <summary>
        /// Process When Recieved Modem FOTA Event 
        /// </summary>
        /// <param name="Message"></param>
        private void Show_Modem_FOTA_Status_Message_Details(Server_Message Message)
        {
            if ((Message != null) && (Message.Message_Details != null))
            {// If You Have A Message
                try
                {
                    // As with trips, a details object of another type fails this cast, and the
                    // catch below leaves grid and map unchanged.
                    Modem_FOTA_Status_Message Event = (Modem_FOTA_Status_Message)Message.Message_Details;
                    int Index = 0;

                    if (Event != null)
                    {
                        Set_Event_Description("Modem FOTA Status Message");

                        // One row is enough because exactly one of the two branches below fills
                        // it, always with the same label.
                        Event_Details_Grid.Rows.Add(1);
                        // Only a status of exactly 0 counts as success. Any other value, for
                        // example 1, shows the error text.
                        if (Event.FOTA_Status == 0)
                        {
                            Event_Details_Grid.Rows[Index].Cells[0].Value = "FOTA Status";
                            Event_Details_Grid.Rows[Index].Cells[1].Value = "Succsessfully Finish Modem FOTA";
                            Index++;
                        }
                        else
                        {
                            Event_Details_Grid.Rows[Index].Cells[0].Value = "FOTA Status";
                            Event_Details_Grid.Rows[Index].Cells[1].Value = "Error In Modem FOTA";
                            Index++;
                        }
                    }

                    // The map is only centred here, with no event marked, the same as for trip
                    // messages.
                    Events_Map_Ctrl.Show_Map_Center_Only();
                }
                catch { }
            }
        }
        /// <summary>
        /// Process When Recieved Zaltazo Slave Shadow Event 
        /// </summary>
        /// <param name="Message"></param>
        private void Show_Zaltazo_Slave_Shadow_Event_Message_Details(Server_Message Message)
        {
            if ((Message != null) && (Message.Message_Details != null))
            {// If You Have A Message
                try
                {
                    Zaltazo_Slave_Shadow_Message Event = (Zaltazo_Slave_Shadow_Message)Message.Message_Details;
                    if (Event != null)
                    {
                        Set_Event_Description("Zaltazo Slave Shadow Event Report");
                        // This must run before Index is read, because it appends the 21 shared
                        // rows. On an empty grid the three device rows below therefore land in
                        // rows 21 to 23.
                        Show_Event_Global_Fields(Message);
                        // Rows are appended after the global fields, with Index starting at the
                        // current row count: one row for each of the three values.
                        int Index = Event_Details_Grid.Rows.Count;
                        Event_Details_Grid.Rows.Add(3);
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "Device Status";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Event.Event_Description;
                        Index++;
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "Device MAC Address";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Event.Mac_Address;
                        Index++;
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "Device RSSI";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Event.RSSI;
                        Index++;
                        // This is inside the if, so the map is only moved once the rows are
                        // written. The IMEI and reference number are passed on to pick the event
                        // to show.
                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Process When Recieved Device Event About Input Change State 
        /// </summary>
        /// <param name="Message"></param>
        private void Show_Device_Input_Change_State_Message_Details(Server_Message Message)
        {
            if ((Message != null) && (Message.Message_Details != null))
            {// If You Have A Message
                try
                {
                    Device_Input_Change_State_Event Event = (Device_Input_Change_State_Event)Message.Message_Details;
                    if (Event != null)
                    {
                        Set_Event_Description("Device Input Change State Event Report Message");

                        Show_Event_Global_Fields(Message);
                        // The layout matches the shadow event: 21 shared rows first, then the new
                        // input state. On an empty grid that is row 21.
                        int Index = Event_Details_Grid.Rows.Count;
                        Event_Details_Grid.Rows.Add(1);
                        Event_Details_Grid.Rows[Index].Cells[0].Value = "New Input State";
                        Event_Details_Grid.Rows[Index].Cells[1].Value = Event.Input_State_Description;
                    }

                    // This sits outside the if, unlike in the shadow handler, so it runs for every
                    // message whose cast succeeds.
                    Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                }
                catch { }
            }
        }
        /// <summary>
        /// Process When Recieved Simple Events Without Other Location Info
        /// </summary>
        /// <param name="Message"></param>
        private void Show_Simple_Event_Report_Message_Details(Server_Message Message)
        {
            if ((Message != null) && (Message.Message_Details != null))
            {// If You Have A Message
                try
                {
                    Simple_Event_Report_Message Event = (Simple_Event_Report_Message)Message.Message_Details;
                    if (Event != null)
                    {
                        // The header text comes from the event itself, so each simple event kind
                        // shows its own title through this single handler.
                        Set_Event_Description(Event.Event_Description);

                        // Only the 21 shared rows are shown. This kind appends nothing after them.
                        Show_Event_Global_Fields(Message);

                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }
                }
                catch { }
            }
        }
        /// <summary> 
        /// This Function Show Event Global Fields That Have Most Of Messages
        /// </summary>
        /// <param name="Message"></param>
        private void Show_Event_Global_Fields(Server_Message Message)
        {
            // Index walks from row 0, so the common fields always occupy the top 21 rows. Callers
            // read Rows.Count only after this returns, to append their own rows below.
            int Index = 0;
            if (Message != null)
            {
                try
                {
                    // All rows are added before any value is written. If a later line throws, the
                    // empty catch leaves the rest of these rows blank rather than removing them.
                    Event_Details_Grid.Rows.Add(21);

                    // Rows.Add(21) appends one row for each of the 21 labels written below, from
                    // row 0 up.
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "Event Server Time Stamp";
                    // The time stamp is taken from column 0 of the row holding Grid's current
                    // cell, not from Message. With no current cell this line throws, and all 21
                    // added rows stay blank.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Grid.Rows[Grid.CurrentCell.RowIndex].Cells[0].Value;
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "Device IMEI";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Message.Device_IMEI;
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "Message Refernce #";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Message.Message_Reference_Number.ToString();
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "Message Type";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Message.Message_Type.ToString();
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "EDT(Event Date & Time)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_EDT_Object_As_String(Message.EDT);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "EID(Event ID)";
                    // Byte-sized fields such as EID, IGN, IGNL, SPD and SATN all go through the
                    // byte helper. The helper turns each value into text, so the grid cells hold
                    // strings.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Byte_Object_As_String(Message.EID);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "PDT(Location Date & Time)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_EDT_Object_As_String(Message.PDT);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "IGN(Ignition State)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Byte_Object_As_String(Message.IGN);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "IGNL(Ignition State Logic)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Byte_Object_As_String(Message.IGNL);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "SPD(GPS Speed)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Byte_Object_As_String(Message.SPD);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "LAT(GPS Latitude)";
                    // Latitude gets two integer digits and longitude three, enough for ±90 and
                    // ±180 degrees. Both keep six decimals.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Decimal_Object_As_String(Message.LAT, "00.000000");
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "LONG(GPS Longitude)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Decimal_Object_As_String(Message.LONG, "000.000000");
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "HEAD(GPS Heading)";
                    // HEAD, NC, LAC and CID go through the UINT helper.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_UINT_Object_As_String(Message.HEAD);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "SATN(Visible Satellites)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Byte_Object_As_String(Message.SATN);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "NC(Network Code)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_UINT_Object_As_String(Message.NC);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "CSS(The Active Cellular Antenna's Signal Strength In DBM)";
                    // CSS is the only field passed to the SINT helper. Signal strengths in dBm are
                    // usually below zero.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_SINT_Object_As_String(Message.CSS);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "LAC(The Active Cellular Antenna's Area Code)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_UINT_Object_As_String(Message.LAC);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "CID(The Active Cellular Antenna's Cell Id)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_UINT_Object_As_String(Message.CID);
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "VBAT(Device Battery)";
                    // VBAT and PBAT share the three-decimal format string.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Decimal_Object_As_String(Message.VBAT, "0.000");
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "PBAT(Battery Percentage)";
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Global_Functions.Get_Decimal_Object_As_String(Message.PBAT, "0.000");
                    Index++;
                    Event_Details_Grid.Rows[Index].Cells[0].Value = "Message Original Data";
                    // The last row shows Message_Row_Data as it is stored, with no helper
                    // formatting.
                    Event_Details_Grid.Rows[Index].Cells[1].Value = Message.Message_Row_Data;
                    Index++;
                }
                catch { }
            }
        }
        /// <summary>
        /// Set Event Description
        /// </summary>
        /// <param name="Description"></param>
        private void Set_Event_Description(string Description)
        {
            Event_Description_Label.Text = Description;
            // The label is centred horizontally in Event_Description_GroupBox. Its width must
            // already reflect the new text, so the Text assignment has to come first. For example,
            // a box 400 wide with a label 120 wide gives X = 200 - 60 = 140.
            int Middle = Event_Description_GroupBox.Width / 2;
            int Half_Label_Len = Event_Description_Label.Width / 2;
            // A label wider than the box gives a negative X. For example, a box 200 wide and a
            // label 300 wide give 100 - 150 = -50, so the label starts left of the box edge.
            int Start_X_Position = Middle - Half_Label_Len;
            // Y is fixed at 30, so only the horizontal position follows the text.
            Event_Description_Label.Location = new Point(Start_X_Position, 30);
        }

        public Form1() { InitializeComponent(); }

        /// <summary>
        /// Do All Application Starup Processes
        /// </summary>
        private void On_Load(object sender, EventArgs e)
        {
            GetAvailableComPorts(); //Get All Available Com Ports

            //Load Application Settings File

            AppSettings.Load_Application_Settings();

            Server_Clients_Manager.Init();//Init Clients Manager Class

            Client_Service.Init_Client_Service();//Init Client Service 

            Commands_Manager.Init();//Init Commands Manager

            Serial_Communication_Manager.Init(); //Init Serail Port Comm Process

            BLE2Lin_Processer.Init(); //Init Bluetooth Port Comm Process
            // Each subscription is added once, here. Adding the same handler again would deliver
            // every adaptor message twice.
            BLE2Lin_Processer.On_Adaptor_New_Message += new BLE2Lin_Processer.Adaptor_Messages_Event_Handler(On_Adaptor_New_Message_Recieved);

            // The subscribed handler only enqueues into Serial_Comm_Notifications_Queue, which is
            // created a few lines below. That queue must exist before the first notification is
            // raised.
            Serial_Communication_Manager.On_Communication_Notification += new Serial_Communication_Manager.Serial_Communication_Manager_Notifications_Handler(On_New_Notification_Recieved_From_Serial_Comm);

            // This object is handed by ref to the firmware parser in
            // Start_Firmware_Update_Button_Click, which fills it from the chosen file.
            DFU_Manager = new DFU_Manager_Object();//Init Firmware Update Process

            // These collections are shared by the form's handlers and are created once here.
            // Start_Serial_Server_Button_Click and Save_Events_Log clear the queue and the log
            // list in place instead of replacing them.
            Serial_Comm_Notifications_Queue = new Queue<Serial_Communication_Notification>();
            Clients_BlackBox_List = new List<Client_BlackBox_Data_Object>();
            Server_Incoming_Messages_List = new List<Server_Message>();
            Adaptor_Messages = new Queue<object>();
            Messages_List_To_Save_In_Log = new List<string>();

            // The major and patch parts are fixed. If MINOR_VERSION were 5, the title would read
            // "BLE Server Version 2.5.0".
            this.Text = string.Format("BLE Server Version {0}.{1}.{2}", 2, MINOR_VERSION, 0);
            // All four flags start false, so the first click on each start/stop button takes its
            // start branch.
            Is_TCP_Server_Active = false;
            Is_Serail_Server_Active = false;
            Is_Bluetooth_Adaptor_Active = false;
            Is_Connected_To_Adaptor = false;

            Build_Settings_Grid();

            Create_Events_Callbacks();

            Prefrom_Stop_Server_Operations();

            Update_GUI_With_Server_Client_List();

            Select_All_Messages_To_View_After_Device_PowerUp();

            Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Not_Connected_To_Adaptor);

        }
        /// <summary>
        /// Save Data In Files Before Exit
        /// </summary>
        private void On_Form_Closing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The save check runs before the stop, while the session data still exists.
                // Exceptions from either call are swallowed and e.Cancel is never set, so the form
                // still closes.
                Check_If_Need_To_Save_Server_Data();

                Prefrom_Stop_Server_Operations();
            }
            catch { }
        }
        /// <summary>
        /// When Customer Pick An Event , This Function Will Ruun And Show Event Details
        /// </summary>
        private void On_Events_Grid_Cell_Click(object sender, DataGridViewCellEventArgs e)
        {
            Show_Event_Details_On_GUI();
        }
        /// <summary>
        /// On Save Log Button Under Event Details Tab
        /// </summary>
        private void Save_Log_File_Button_Click(object sender, EventArgs e)
        {
            // Passing true forces the file dialog even when a log file name was already chosen.
            Save_Events_Log(true);
        }
        /// <summary>
        /// Change Filters State On Clients Sort Check Box Change State
        /// </summary>
        private void Sort_Clients_List_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Turning Sorted off does not restore the original item order, so the list is refilled
            // right after, in whichever order the new setting gives.
            Server_ClientsList.Sorted = Sort_Clients_List_CheckBox.Checked;
            Update_GUI_With_Server_Client_List();
        }
        /// <summary>
        /// On Changed Client In filter List So Add Messages Whith Spesific Client IMEI
        /// </summary>
        private void Clients_IDs_Filter_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a client refills the message view, so the IMEI filter applies to messages
            // already received as well.
            Add_All_Messages_To_GUI();
        }
        /// <summary>
        /// On Changed Messages Type Filter Add Messages
        /// </summary>
        private void On_Messages_Type_Filter_Changed(object sender, EventArgs e)
        {
            // This uses the same rebuild as the client filter, so the type filter also applies to
            // messages already received.
            Add_All_Messages_To_GUI();
        }
        /// <summary>
        /// On Exit Button Exit Server Application
        /// </summary>
        private void On_Exit_Button_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms before the message loop ends.
            Application.Exit();
        }
        /// <summary>
        /// Reset All Logs And Message Data
        /// </summary>
        private void Erase_Data_Button_Click(object sender, EventArgs e)
        {
            Reset_Data_From_GUI();
        }
        /// <summary>
        /// Process New Callback From Active Server Mode
        /// </summary>
        private void On_New_Notification_Recieved_From_Serial_Comm(Serial_Communication_Notification Notification)
        {
            // Nothing is handled here. Notifications wait in the queue, which
            // Start_Serial_Server_Button_Click empties before each new connection.
            Serial_Comm_Notifications_Queue.Enqueue(Notification);
        }
        /// <summary>
        /// When Change Tab On Event Tab Click Resize To Refresh Windows
        /// </summary>
        private void On_Tab_Changed(object sender, EventArgs e)
        {
            // Both arguments are null, so On_Resize must not use its sender or event args.
            On_Resize(null, null);
        }
        /// <summary>
        /// Update Leech Anti Theft Settings
        /// </summary>
        private void Update_Leech_Settings(object sender, EventArgs e)
        {
            // The checkbox states are only stored here. No command is sent until the Leech send
            // button is clicked.
            Leech_Settings.Disable_Engine_Start = Leech_Command_Disable_Engine_Start_CheckBox.Checked;
            Leech_Settings.Activate_Warning_Beeps = Leech_Command_Activate_Warning_Beeps_CheckBox.Checked;
        }
        /// <summary>
        /// Start TCP/IP Server Operations
        /// </summary>
        private void Start_TCP_Server_Button_Click(object sender, EventArgs e)
        {

            try
            {
                // One button both starts and stops the server, and Is_TCP_Server_Active picks the
                // branch.
                if (!Is_TCP_Server_Active)
                {
                    // Convert.ToUInt16 on the decimal port value throws OverflowException outside
                    // 0 to 65535, for example at 70000. The catch below then shows it in a message
                    // box. A failed start changes no flag or mode.
                    if (Client_Service.Start_TCP_Server(Convert.ToUInt16(Server_Port_Numeric.Value)))
                    {
                        // This runs before Reset_Data_From_GUI below, so the check still sees the
                        // previous session's data.
                        Check_If_Need_To_Save_Server_Data();
                        App_Working_Mode = Application_Working_Modes_Enum.Application_Works_In_Server_Mode;
                        Is_TCP_Server_Active = true;
                        Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_TCP_Server_Is_Active);
                        // The data is reset only after the start has succeeded. A failed start
                        // keeps the old messages on screen.
                        Reset_Data_From_GUI();
                        Show_Tool_Tip_Message("TCP/IP Server Is Runing...", false);
                    }
                    else
                    {
                        MessageBox.Show("Have An Error Can't Run TCP Server", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    App_Working_Mode = Application_Working_Modes_Enum.Application_Is_Not_Active;
                    Is_TCP_Server_Active = false;
                    Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_TCP_Server_Is_Not_Active);
                    // The received-message count starts again at 0 for the next session.
                    Total_Messages_Recieved = 0;
                    Device_Connected_To_Server_Label.Text = "Disconnected";
                    // The timer is stopped, so no tick turns the last count's green to red.
                    Device_Connected_To_Server_Label.ForeColor = Color.Red;
                    // The listener is stopped last, after the flags and GUI already show the
                    // stopped state.
                    Client_Service.Stop_TCP_Server();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Start Serial Port Server Operations
        /// </summary>
        private void Start_Serial_Server_Button_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Is_Serail_Server_Active)
                {
                    // A notice left from an earlier failed start would stop this session on its
                    // first tick.
                    Serial_Comm_Notifications_Queue.Clear();
                    // The port name is the combo box text, the same field the Bluetooth button
                    // uses. A failed connect leaves every flag and the mode unchanged.
                    if (Serial_Communication_Manager.Connect(Comm_Ports_ComboBox.Text))
                    {
                        Check_If_Need_To_Save_Server_Data();
                        App_Working_Mode = Application_Working_Modes_Enum.Application_Works_In_Serial_Comm_Mode;
                        Is_Serail_Server_Active = true;
                        Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_Serial_Server_Is_Active);
                        Reset_Data_From_GUI();
                        Show_Tool_Tip_Message("Serial Comm Server Is Runing...", false);
                    }
                    else
                    {
                        MessageBox.Show("Have An Error Can't Run Serial Server", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    App_Working_Mode = Application_Working_Modes_Enum.Application_Is_Not_Active;
                    Is_Serail_Server_Active = false;
                    Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_Serial_Server_Is_Not_Active);
                    // Unlike the TCP stop, this leaves Total_Messages_Recieved and the connection
                    // label as they are.
                    Serial_Communication_Manager.Disconnect();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Start BLE2 Lin Device Operations
        /// </summary>
        private void Start_Stop_Bluetooth_Monitor_Button_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Is_Bluetooth_Adaptor_Active)
                {
                    // Unlike the two server buttons, a successful start changes neither
                    // App_Working_Mode nor the stored messages.
                    if (BLE2Lin_Processer.Start(Comm_Ports_ComboBox.Text))
                    {
                        Is_Bluetooth_Adaptor_Active = true;
                        // The port is open but no adaptor link exists yet, so the connected flag
                        // is set false here.
                        Is_Connected_To_Adaptor = false;
                        Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_Bluetooth_Server_Is_Active);
                    }
                    else
                    {
                        MessageBox.Show("Have An Error Can't Run Bluetooth Server", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // The processor is stopped before the flags are cleared. The disconnect steps
                    // below then run with both flags already false.
                    BLE2Lin_Processer.Stop();
                    Is_Bluetooth_Adaptor_Active = false;
                    Is_Connected_To_Adaptor = false;
                    Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_Bluetooth_Server_Is_Not_Active);
                    // The device grids' rows belong to the closed session.
                    Prefrom_Disconnect_From_Bluetooth_Adaptor_Operations("");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Start Tracking Mode Command To Device
        /// </summary>
        private void Start_Tracking_Mode_Button_Click(object sender, EventArgs e)
        {
            // Every command button follows this pattern. Get_Clients_List_To_Send_Command receives
            // a text naming the command, and a null or empty result means nothing is queued and no
            // message is shown.
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Start Tracking Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                // Four settings go along: total active time, the location report interval, and
                // whether to send an event when the mode starts and when it stops.
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.ACTIVATE_TRACKING_MODE_MESSAGE, Tracking_Mode_Total_Active_Time_Numeric.Value, Tracking_Mode_Time_Interval_To_Send_Location_Report.Value, Tracking_Mode_Send_Event_When_Module_Start_CheckBox.Checked, Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox.Checked);
            }
        }
        /// <summary>
        /// Start Moving Stop Mode Command To Device
        /// </summary>
        private void Start_Moving_Stop_Mode_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Start Moving/Stop Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                // These are the same kind of settings as tracking mode, except that the second one
                // is the send-immediately checkbox instead of an interval.
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.ACTIVATE_MOVING_STOP_MODE_MESSAGE, Moving_Stop_Mode_Total_Active_Time_Numeric.Value, Send_Moving_Stop_Events_Immediately_CheckBox.Checked, Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox.Checked, Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox.Checked);
            }
        }
        /// <summary>
        /// Delete Device Park Location Memory Command
        /// </summary>
        private void Delete_Locations_DB_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Delete Locations DB Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                // Commands such as this one carry only the message type, with no extra arguments.
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.DELETE_PARKING_DB_MESSAGE);
            }
        }
        /// <summary>
        /// Send Command To Ask For Device Hardware And Software Version
        /// </summary>
        private void Read_Device_Version_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Read Device Version Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.DEVICE_VERSION_MESSAGE);
            }
        }
        /// <summary>
        /// Send Command For Reset To Device
        /// </summary>
        private void Prefrom_Reset_To_Device_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Prefrom Reset To Device Hardware Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.DO_RESET_TO_DEVICE_MESSAGE);
            }
        }
        /// <summary>
        /// Send Command For Send Device To Send It's Location
        /// </summary>
        private void Request_Current_Device_Location_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Request Device Location Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.REQUEST_DEVICE_LOCATION_MESSAGE);
            }
        }
        /// <summary>
        /// Send Command For Device Turn Off On Operations
        /// </summary>
        private void Turn_Device_Off_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Turn Off Device Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.TURN_OFF_DEVICE_MESSAGE);
            }
        }
        /// <summary>
        /// Send Command For Control Device Leech Features Anti Theft
        /// </summary>
        private void Send_Command_To_Leech_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Special Leech Command");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                // No settings are passed with this message. The checkbox states are only copied
                // into Leech_Settings by Update_Leech_Settings.
                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.LEECH_OPERATIONS_MESSAGE);
            }
        }
        /// <summary>
        /// Start Modem FOTA Process
        /// </summary>
        private void Start_Modem_FOTA_Button_Click(object sender, EventArgs e)
        {
            // A name must be 1 to 29 characters long. For example, a 29-character name is accepted
            // and a 30-character one is rejected with the error box below.
            if ((Modem_Fota_File_Name_TextBox.Text != null) && (Modem_Fota_File_Name_TextBox.Text != "") && (Modem_Fota_File_Name_TextBox.Text.Length < 30))
            {
                List<string> Devices_List = Get_Clients_List_To_Send_Command("Start Modem Firmware Update(FOTA) Command");
                if ((Devices_List != null) && (Devices_List.Count > 0))
                {
                    // The file name itself travels with the command.
                    Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.MODEM_FOTA_MESSAGE, Modem_Fota_File_Name_TextBox.Text);
                }
            }
            else
            {
                MessageBox.Show("Invalid File Name ,Can't Start FOTA To Modem ", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Save All Device Parameters By Settings In Parameters Grid
        /// </summary>
        private void Send_All_Parameters_To_Device_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Save All Parameters Settings Commands");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                // One save message is queued per grid row, with the ID from column 0 and the value
                // from column 2. Ten rows mean ten messages, each aimed at the whole device list.
                for (int i = 0; i < Parameters_Grid.RowCount; i++)
                {
                    Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.SAVE_PARAMETER_MESSAGE, (string)Parameters_Grid.Rows[i].Cells[0].Value, Parameters_Grid.Rows[i].Cells[2].Value);
                }
            }
        }
        /// <summary>
        /// Read All Device Parameters By Settings From Parameters Grid
        /// </summary>
        private void Read_All_Parameters_From_Device_Button_Click(object sender, EventArgs e)
        {
            List<string> Devices_List = Get_Clients_List_To_Send_Command("Read All Parameters Commands");
            if ((Devices_List != null) && (Devices_List.Count > 0))
            {
                // This queues one request per grid row, using only the ID column. No value goes
                // with a request.
                for (int i = 0; i < Parameters_Grid.RowCount; i++)
                {
                    Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE, (string)Parameters_Grid.Rows[i].Cells[0].Value);
                }
            }
        }
        /// <summary>
        /// Start Firmware Update Process
        /// </summary>
        private void Start_Firmware_Update_Button_Click(object sender, EventArgs e)
        {
            byte Hardware_Type = 0;
            // The && short-circuits, so Have_Valid_Data is read only after a successful parse.
            // Either failure shows the error below, but an empty device list shows nothing.
            if (BLE_FirmWare_Parser.Try_To_Parse_ZIP_File(Firmware_File_Result_Text_Box.Text, Prefrom_Hardware_Validation_CheckBox.Checked, ref DFU_Manager, ref Hardware_Type) && DFU_Manager.Have_Valid_Data)
            {
                List<string> Devices_List = Get_Clients_List_To_Send_Command("Firmware Update Commands");
                if ((Devices_List != null) && (Devices_List.Count > 0))
                {
                    for (int i = 0; i < DFU_Manager.Commands_List.Count; i++)
                    {
                        // Packets are added in Commands_List index order, one message each, and
                        // every one gets the same true flag.
                        Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE, DFU_Manager.Commands_List[i].Get_Firmware_Packet_Array(), true);
                    }
                }
            }
            else
            {
                MessageBox.Show("Have No Valid Firmware File.Pleace Choose File Before Start", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Inside Parameters Grid You Pick Parameter From Device Or Send Parameter To Device
        /// </summary>
        private void On_Parameters_Grid_Click(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A RowIndex of -1 means a header click, which does nothing.
                if (e.RowIndex >= 0)
                {
                    // Only columns 3 and 4 act: column 3 saves the row's value to devices, and
                    // column 4 requests it from them. Clicks in other columns do nothing.
                    if ((e.ColumnIndex == 3) || (e.ColumnIndex == 4))
                    {
                        // Both cells are cast to string. A cell holding another type throws, and
                        // the empty catch ends the click silently.
                        string Parameter_ID = (string)Parameters_Grid.Rows[e.RowIndex].Cells[0].Value;
                        string Value = (string)Parameters_Grid.Rows[e.RowIndex].Cells[2].Value;

                        List<string> Devices_List = null;

                        if (e.ColumnIndex == 3)
                        {// Send Parameter 
                            Devices_List = Get_Clients_List_To_Send_Command("Save Parameter " + Parameter_ID + " In Device Command");
                            if ((Devices_List != null) && (Devices_List.Count > 0))
                            {
                                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.SAVE_PARAMETER_MESSAGE, Parameter_ID, Value);
                            }
                        }
                        else
                        {// Request Parameter 
                            Devices_List = Get_Clients_List_To_Send_Command("Request Parameter " + Parameter_ID + " From Device Command");
                            if ((Devices_List != null) && (Devices_List.Count > 0))
                            {
                                Commands_Manager.Add_Message_To_Send_To_All_Clients(Devices_List, Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE, Parameter_ID);
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Click On Outgoing Messages Grid
        /// </summary>
        private void On_Outgoing_Messages_Grid_Click(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    // Only column 7 reacts. It opens the command history of the device whose IMEI
                    // is in column 0 of that row.
                    if (e.ColumnIndex == 7)
                    {// Command Time History
                        string Device_IMEI = (string)Outgoing_Messages_Grid.Rows[e.RowIndex].Cells[0].Value;
                        List<Command_To_Send_To_Device_Object> Client_Commands_List = Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI(Device_IMEI);
                        // The dialog opens only when the device has at least one command.
                        // Otherwise the click does nothing.
                        if ((Client_Commands_List != null) && (Client_Commands_List.Count > 0))
                        {
                            Commands_History_Dlg Dlg_Commands_History_Dlg = new Commands_History_Dlg(Device_IMEI, Client_Commands_List);
                            // Show(this) opens the dialog without blocking and with this form as
                            // its owner, so several history windows can be open at once.
                            Dlg_Commands_History_Dlg.Show(this);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Save Current Default Server Settings As In Parameters Grid
        /// </summary>
        private void Save_Server_Default_Settings_Button_Click(object sender, EventArgs e)
        {
            int Error_Count = 0;
            for (int i = 0; i < Parameters_Grid.RowCount; i++)
            {
                try
                {
                    // Each row is saved on its own, so one bad row does not stop the others.
                    // Convert returns 0 for a null ID cell and an empty string for a null value
                    // cell, so empty cells are saved rather than counted as errors.
                    AppSettings.Save_Parameter(Convert.ToUInt16(Parameters_Grid.Rows[i].Cells[0].Value), Convert.ToString(Parameters_Grid.Rows[i].Cells[2].Value));
                }
                catch
                {
                    Error_Count++;
                }
            }

            // The INI file is written even when some rows failed, keeping every row that
            // converted.
            AppSettings.Save_All_Parameters_To_INI_File();

            if (Error_Count > 0)
            {
                // For example, with three rows whose IDs are not numbers, this reads "Have 3
                // Errors ,While Try To Save Server Default Settings".
                Show_Tool_Tip_Message(String.Format("Have {0} Errors ,While Try To Save Server Default Settings", Error_Count), true);
            }
            else
            {
                Show_Tool_Tip_Message("Successfuly Finish To Save Server Default Settings.", false);
            }
        }
        /// <summary>
        /// Save Events Log To *.Log File
        /// </summary>
        private void Save_Events_Log(bool Save_As)
        {
            // With no collected messages, nothing is written and the error box below is shown.
            if ((Messages_List_To_Save_In_Log != null) && (Messages_List_To_Save_In_Log.Count > 0))
            {
                // The dialog appears when no file name has been chosen yet, or when the caller
                // forces Save As. With false and a stored name, the save goes straight to that
                // file.
                if ((SaveFileName == null) || (SaveFileName == "") || Save_As)
                {
                    SaveFileDlg.Title = "Create Server Log file";
                    SaveFileDlg.DefaultExt = "Log";
                    SaveFileDlg.FileName = "*.Log";
                    SaveFileDlg.Filter = "Server Log file(*.Log)|*.Log";
                    if (SaveFileDlg.ShowDialog() == DialogResult.Cancel)
                    {
                        // Cancelling returns before anything is written, so the collected messages
                        // stay in the list.
                        return;
                    }
                    else
                    {
                        // The chosen name is kept for later saves that do not force the dialog.
                        SaveFileName = SaveFileDlg.FileName;
                    }
                }

                try
                {
                    // StreamWriter(path) overwrites an existing file, so each save replaces the
                    // log.
                    StreamWriter Writer = new StreamWriter(SaveFileName);
                    Writer.AutoFlush = true;
                    Writer.BaseStream.Position = 0;
                    for (int i = 0; i < Messages_List_To_Save_In_Log.Count; i++)
                    {
                        // A failing line closes the file and fails the whole save, reported below.
                        try { Writer.WriteLine(Messages_List_To_Save_In_Log[i]); }
                        catch { Writer.Close(); throw; }
                    }

                    Writer.Close();
                    // The list is cleared only after every line was written. A later save to the
                    // same file then holds only messages collected after this one, while a failed
                    // save keeps the list for a retry.
                    Messages_List_To_Save_In_Log.Clear();
                    Show_Tool_Tip_Message("Successfuly Finish To Save Log.", false);
                }
                catch (Exception ex)
                {
                    // Errors from opening, writing or closing the file all end here, and the list
                    // is left unchanged.
                    MessageBox.Show("Have Error In File Saving " + ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Have No Data To Save", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }//Form1
}
