/*
 * Keeps the form's enabled, visible and text state in step with a small set of server modes.
 * Set_App_GUI handles the TCP, serial and Bluetooth start and stop buttons, passes the Bluetooth
 * panel to Set_Bluetooth_Adaptor_GUI and the twelve device-operation buttons to
 * Enable_Disable_Global_Operations_Buttons, and also starts or stops Refresh_Data_Timer and
 * Bluetooth_Timer. Prefrom_Stop_Server_Operations and Reset_Data_From_GUI shut down services or
 * clear shared lists, grids and counters, and smaller helpers keep per-client black-box packets,
 * the settings grid and the message filters up to date. The three accelerometer charts are linked
 * through handlers wired in Create_Events_Callbacks and laid out by On_Resize.
 * Get_Clients_List_To_Send_Command and the two filter checks decide which devices get commands and
 * which messages are shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using BLE2Lin_PC_Interface;
using ERM_Map_Ctrl;
using ERM_Acceleration_Ctrl;

namespace BLE_Server
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each branch sets only the controls it names, so every other control keeps whatever an
        /// earlier call left, and the final state depends on the order of calls. Example: after
        /// Serial_Server_Is_Active the TCP button stays disabled until Serial_Server_Is_Not_Active
        /// or All_Servers_Off enables it again.
        /// </summary>
        private void Set_App_GUI(Set_GUI_Options_Enum GUI_State)
        {
            #region Comm GUI & Leds Setup

            // The RX and TX LEDs are reset to gray and hidden on every call; only the serial-active
            // and Bluetooth-active branches show them again.
            Led_RX.BackColor = Color.Gray;
            Led_TX.BackColor = Color.Gray;
            Led_RX.Visible = false;
            Led_TX.Visible = false;

            #endregion

            #region Server Control State

            // All-off is the only branch that re-enables every starter control and stops both
            // timers, so it is the full reset used when all servers are shut down together.
            if (GUI_State == Set_GUI_Options_Enum.Set_GUI_While_All_Servers_Off)
            {
                #region Sever Activator Control State

                Comm_Ports_ComboBox.Enabled = true;
                Server_Port_Numeric.Enabled = true;
                Start_TCP_Server_Button.Enabled = true;
                Start_Serial_Server_Button.Enabled = true;
                Start_Stop_Bluetooth_Monitor_Button.Enabled = true;
                // Image index 0 goes with every "Start/Connect" label and index 1 with every
                // "Stop/Disconnect" label in this method, so the image list must keep that order.
                Start_TCP_Server_Button.Image = Images_Array.Images[0];
                Start_Serial_Server_Button.Image = Images_Array.Images[0];
                Start_Stop_Bluetooth_Monitor_Button.Image = Images_Array.Images[0];
                Start_TCP_Server_Button.Text = "Start TCP Server";
                Start_Serial_Server_Button.Text = "Start Serial Server";
                Start_Stop_Bluetooth_Monitor_Button.Text = "Connect To BLE Adaptor";

                #endregion

                // With no server running, all device-operation buttons are disabled and the status
                // label shows the off text.
                Enable_Disable_Global_Operations_Buttons(false, "Server Status: Server Is Off");
                
                Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Not_Connected_To_Adaptor);
                
                // Refresh_Data_Timer belongs to the TCP and serial modes and Bluetooth_Timer to
                // the Bluetooth mode; both stop here because nothing is running.
                Refresh_Data_Timer.Stop();
                
                Bluetooth_Timer.Stop();
            }
            else if(GUI_State == Set_GUI_Options_Enum.Set_GUI_While_TCP_Server_Is_Active)
            {
                #region TCP Server Is On,Set GUI State

                // While TCP runs, the port number and the serial starter are locked. The Bluetooth
                // button is left as it was, so Bluetooth can still run alongside TCP.
                Start_TCP_Server_Button.Text = "Stop TCP Server";
                Start_TCP_Server_Button.Image = Images_Array.Images[1];

                Server_Port_Numeric.Enabled = false;
                Start_Serial_Server_Button.Enabled = false;
                #endregion

                Enable_Disable_Global_Operations_Buttons(true, "Server Status: Server Is Runing(TCP/IP)");

                // Refresh_Data_Timer runs only while a TCP or serial server is active; each
                // matching Not_Active branch stops it again.
                Refresh_Data_Timer.Start();
            }
            else if(GUI_State == Set_GUI_Options_Enum.Set_GUI_While_TCP_Server_Is_Not_Active)
            {
                #region TCP Server Is Off,Set GUI State

                Start_TCP_Server_Button.Text = "Start TCP Server";
                Start_TCP_Server_Button.Image = Images_Array.Images[0];
                Server_Port_Numeric.Enabled = true;

                // Serial can start again only if the Bluetooth adaptor is inactive, because the
                // Bluetooth-active branch also disables it. Example: TCP stops while
                // Is_Bluetooth_Adaptor_Active is true, so the serial button stays disabled.
                Start_Serial_Server_Button.Enabled = (Is_Bluetooth_Adaptor_Active ? false : true);
              
                #endregion

                Enable_Disable_Global_Operations_Buttons(false, "Server Status: Server Is Off");

                Refresh_Data_Timer.Stop();
            }
            else if(GUI_State == Set_GUI_Options_Enum.Set_GUI_While_Serial_Server_Is_Active)
            {
                #region Serial Server Works,Set GUI State

                Start_Serial_Server_Button.Text = "Stop Serial Server";
                Start_Serial_Server_Button.Image = Images_Array.Images[1];

                // Serial mode holds the COM port, so the port list and both other starters are
                // locked until the serial-off branch restores them.
                Comm_Ports_ComboBox.Enabled = false;
                Start_TCP_Server_Button.Enabled = false;
                Start_Stop_Bluetooth_Monitor_Button.Enabled = false;
                Led_RX.Visible = true;
                Led_TX.Visible = true;
                #endregion

                Enable_Disable_Global_Operations_Buttons(true, "Server Status: Server Is Runing(Serial Communication)");

                // Serial mode disables the whole Bluetooth panel, including Row_Data_Grid, which
                // the not-connected option enables again when serial stops.
                Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Bluetooth_Monitor_Is_Disabled);
                
                Refresh_Data_Timer.Start();
            }
            else if(GUI_State == Set_GUI_Options_Enum.Set_GUI_While_Serial_Server_Is_Not_Active)
            {
                #region Serial Server Is Off,Set GUI State

                Start_Serial_Server_Button.Text = "Start Serial Server";
                Start_Serial_Server_Button.Image = Images_Array.Images[0];

                // These three lines undo exactly what the serial-active branch disabled.
                Comm_Ports_ComboBox.Enabled = true;
                Start_TCP_Server_Button.Enabled = true;
                Start_Stop_Bluetooth_Monitor_Button.Enabled = true;
                #endregion

                Enable_Disable_Global_Operations_Buttons(false, "Server Status: Server Is Off");

                // Restores the Bluetooth panel to its idle layout, which re-enables Row_Data_Grid
                // and clears the adaptor version label.
                Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Not_Connected_To_Adaptor);

                Refresh_Data_Timer.Stop();
            }
            else if(GUI_State == Set_GUI_Options_Enum.Set_GUI_While_Bluetooth_Server_Is_Active)
            {
                #region Bluetooth Monitor Is On,Set GUI State

                // This branch does not call Enable_Disable_Global_Operations_Buttons, so the
                // device-operation buttons and the status label keep their previous state while
                // Bluetooth runs.
                Start_Stop_Bluetooth_Monitor_Button.Text = "Disconnect From Bluetooth Adaptor";
                Start_Stop_Bluetooth_Monitor_Button.Image = Images_Array.Images[1];

                Comm_Ports_ComboBox.Enabled = false;
                Start_Serial_Server_Button.Enabled = false;
                Led_RX.Visible = true;
                Led_TX.Visible = true;
                #endregion

                // The Communication_Active option disables the panel's buttons and grids but
                // leaves Row_Data_Grid and the version label untouched; Bluetooth_Timer then
                // starts polling.
                Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Communication_Active);
                Bluetooth_Timer.Start();
            }
            else if(GUI_State == Set_GUI_Options_Enum.Set_GUI_While_Bluetooth_Server_Is_Not_Active)
            {
                #region Bluetooth Monitor Is Off,Set GUI State

                // Only the port list and the serial starter are restored here, since the
                // Bluetooth-active branch changed only those two.
                Start_Stop_Bluetooth_Monitor_Button.Text = "Connect To Bluetooth Adaptor";
                Start_Stop_Bluetooth_Monitor_Button.Image = Images_Array.Images[0];

                Comm_Ports_ComboBox.Enabled = true;
                
                // The serial server stays disabled while the TCP server runs, because the two
                // cannot run together.
                Start_Serial_Server_Button.Enabled = (Is_TCP_Server_Active ? false : true);

                
                #endregion

                // Puts the Bluetooth panel back to its not-connected layout before the timer
                // stops.
                Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Not_Connected_To_Adaptor);

                Bluetooth_Timer.Stop();
            }

            #endregion
        }

        /// <summary>
        /// Sets the Bluetooth panel for one of four options. Each option lists its own controls,
        /// and the two middle options do not touch Row_Data_Grid or
        /// Bluetooth_Adaptor_Version_Label, which keep their earlier values.
        /// </summary>
        private void Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum GUI_Option)
        {
            Led_RX.BackColor = Color.Gray;
            Led_TX.BackColor = Color.Gray;

            // Not connected: the log tools (reset, auto-scroll, text view, save) and Row_Data_Grid
            // stay usable so captured data can still be reviewed, but scanning, sending and both
            // device grids are disabled.
            if (GUI_Option == BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Not_Connected_To_Adaptor)
            {
                Reset_Bluetooth_Data_From_GUI_Button.Enabled = true;

                Start_Bluetooth_Scan_Button.Enabled = false;
                Stop_Bluetooth_Scan_Button.Enabled = false;
                Disconnect_From_All_Connected_Devices_Button.Enabled = false;

                Send_Message_To_All_Devices_Over_Bluetooth_Button.Enabled = false;

                Bluetooth_Auto_Scroll_Row_Data_CheckBox.Enabled = true;

                View_Bluetooth_Row_Data_As_Text_CheckBox.Enabled = true;

                Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Enabled = true;

                Connected_Devices_Grid.Enabled = false;
                
                Adv_Grid.Enabled = false;

                Row_Data_Grid.Enabled = true;

                Bluetooth_Adaptor_Version_Label.Text = "";
            }
           
            else if (GUI_Option == BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Connected_To_Adaptor)
            {
                // Connected: every scan, send and grid control is enabled. The raw-data grid and
                // the version label are not set here, so they keep what the not-connected option
                // left.
                Reset_Bluetooth_Data_From_GUI_Button.Enabled = true;

                Start_Bluetooth_Scan_Button.Enabled = true;
                Stop_Bluetooth_Scan_Button.Enabled = true;
                Disconnect_From_All_Connected_Devices_Button.Enabled = true;

                Send_Message_To_All_Devices_Over_Bluetooth_Button.Enabled = true;

                Bluetooth_Auto_Scroll_Row_Data_CheckBox.Enabled = true;

                View_Bluetooth_Row_Data_As_Text_CheckBox.Enabled = true;

                Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Enabled = true;

                Connected_Devices_Grid.Enabled = true;

                Adv_Grid.Enabled = true;
            }
            else if (GUI_Option == BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Communication_Active)
            {
                // Communication active disables every listed control, including the log tools, but
                // not Row_Data_Grid.
                Reset_Bluetooth_Data_From_GUI_Button.Enabled = false;

                Start_Bluetooth_Scan_Button.Enabled = false;
                Stop_Bluetooth_Scan_Button.Enabled = false;
                Disconnect_From_All_Connected_Devices_Button.Enabled = false;

                Send_Message_To_All_Devices_Over_Bluetooth_Button.Enabled = false;

                Bluetooth_Auto_Scroll_Row_Data_CheckBox.Enabled = false;

                View_Bluetooth_Row_Data_As_Text_CheckBox.Enabled = false;

                Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Enabled = false;

                Connected_Devices_Grid.Enabled = false;

                Adv_Grid.Enabled = false;
            }
            else if (GUI_Option == BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Bluetooth_Monitor_Is_Disabled)
            {
                // Monitor disabled is the only option that also disables Row_Data_Grid; serial
                // mode uses it to lock the whole panel.
                Reset_Bluetooth_Data_From_GUI_Button.Enabled = false;

                Start_Bluetooth_Scan_Button.Enabled = false;
                Stop_Bluetooth_Scan_Button.Enabled = false;
                Disconnect_From_All_Connected_Devices_Button.Enabled = false;

                Send_Message_To_All_Devices_Over_Bluetooth_Button.Enabled = false;

                Bluetooth_Auto_Scroll_Row_Data_CheckBox.Enabled = false;

                View_Bluetooth_Row_Data_As_Text_CheckBox.Enabled = false;

                Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Enabled = false;

                Connected_Devices_Grid.Enabled = false;

                Adv_Grid.Enabled = false;

                Row_Data_Grid.Enabled = false;

                Bluetooth_Adaptor_Version_Label.Text = "";
                
            }
        }

        /// <summary>
        /// One flag drives all twelve device-operation buttons, so a new device command button must
        /// be added here to follow the server on/off state.
        /// </summary>
        private void Enable_Disable_Global_Operations_Buttons(bool Enable,string Server_Status)
        {
            Start_Tracking_Mode_button.Enabled = Enable;
            Start_Moving_Stop_Mode_Button.Enabled = Enable;
            Send_All_Settings_Button.Enabled = Enable;
            Read_All_Settings_Button.Enabled = Enable;
            Start_Firmware_Update_Button.Enabled = Enable;
            Delete_Locations_DB_Button.Enabled = Enable;
            Read_Device_Version_Button.Enabled = Enable;
            Prefrom_Reset_To_Device_Button.Enabled = Enable;
            Request_Current_Device_Location_Button.Enabled = Enable;
            Turn_Device_Off_Button.Enabled = Enable;
            Start_Modem_FOTA_Button.Enabled = Enable;
            Send_Command_To_Leech_Button.Enabled = Enable;
            
            Server_Status_Label.Text = Server_Status;
        }

        /// <summary>
        /// Puts the application into the not-active mode, resets the GUI, then stops the TCP
        /// server, the serial link and the BLE2Lin processor in that order. Any exception ends the
        /// sequence at that call and is discarded, so the calls after it in the block do not run.
        /// </summary>
        private void Prefrom_Stop_Server_Operations()
        {
            //Stop All Clients Services,Disable Server Operations And Set GUI
            try
            {
                
                // The mode changes first, so Get_Clients_List_To_Send_Command refuses commands
                // from this point on.
                App_Working_Mode = Application_Working_Modes_Enum.Application_Is_Not_Active;
                // The serial link is closed below, so the next click of its button starts it again.
                Is_Serail_Server_Active = false;

                // The GUI is reset before the services stop, so the controls show the off state
                // even if a stop call throws.
                Set_App_GUI(Set_GUI_Options_Enum.Set_GUI_While_All_Servers_Off);

                Device_Connected_To_Server_Label.Text = "Disconnected";
                Device_Connected_To_Server_Label.ForeColor = Color.Red;

                Server_Incoming_Messages_List.Clear();
                
                Refresh_Data_Timer.Stop();

                // The TCP, serial and BLE2Lin services are all stopped whatever mode was active,
                // so this also serves as a global shutdown.
                Client_Service.Stop_TCP_Server();
                Serial_Communication_Manager.Disconnect();
                BLE2Lin_Processer.Stop();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clears every event and message grid, the pending device commands, the incoming message
        /// list, the charts and the map, and zeroes both counters. Black-box data and the settings
        /// grid are not cleared here.
        /// </summary>
        private void Reset_Data_From_GUI()
        {
            //Reset All Data From GUI
            Event_Details_Grid.Rows.Clear();
            Grid.Rows.Clear();
            Debug_View_Grid.Rows.Clear();
            Outgoing_Messages_Grid.Rows.Clear();
            

            Commands_Manager.Devices_Commands.Clear();
            Server_Incoming_Messages_List.Clear();
           
            Reset_Accident_From_GUI();

            // The counters are zeroed before the labels are rewritten, so both labels show 0
            // afterwards.
            Total_Messages_Recieved = 0;
            Client_Service.Total_Server_Errors_Cnt = 0;

            Total_Messages_Recieved_Label.Text = "Total Messages Recieved: " + Total_Messages_Recieved.ToString();
            Total_Errors_Label.Text = "Total Errors: " + Client_Service.Total_Server_Errors_Cnt;

            Events_Map_Ctrl.Remove_All_PODs_From_Map();

            Set_Event_Description("");

            Grid.Update();
            Grid.Refresh();
        }

        /// <summary>
        /// Asks to save only when Messages_List_To_Save_In_Log holds at least one entry; a null or
        /// empty list skips the check silently.
        /// </summary>
        private void Check_If_Need_To_Save_Server_Data()
        {
            if((Messages_List_To_Save_In_Log != null) && (Messages_List_To_Save_In_Log.Count > 0))
            {
                // A setting of 0 or below turns the prompt off, so unsaved log data is then
                // dropped without asking.
                if(AppSettings.Show_Warning_When_Need_To_Save_Server_Data > 0)
                {
                    // Only Yes saves; No and Cancel both return without saving, and the caller
                    // gets no result to tell them apart.
                    if (MessageBox.Show("There Is Unsaved Log Data,Do You Want To Save It Now", "BLE Server", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Save_Events_Log(false);
                    }
                }
            }
        }

        /// <summary>
        /// Clears all three accelerometer charts, then calls Update and Refresh on each so the
        /// cleared state is drawn at once rather than on the next paint.
        /// </summary>
        private void Reset_Accident_From_GUI()
        {
            Accelerometer_X.Clear();
            Accelerometer_Y.Clear();
            Accelerometer_Z.Clear();

            Accelerometer_X.Update();
            Accelerometer_Y.Update();
            Accelerometer_Z.Update();

            Accelerometer_X.Refresh();
            Accelerometer_Y.Refresh();
            Accelerometer_Z.Refresh();
        }

        /// <summary>
        /// Error messages show in red and others in blue; the popup gets the form as its owner.
        /// </summary>
        private void Show_Tool_Tip_Message(string Message, bool isError)
        {
            PopUp CurrentPop;
            if (isError)
                CurrentPop = new PopUp(this, Message, Color.Red);
            else
                CurrentPop = new PopUp(this, Message, Color.Blue);

            CurrentPop.Show(this);
            // Focus goes back to the form after the popup opens.
            base.Focus();
        }

        /// <summary>
        /// Fills Parameters_Grid from AppSettings.Application_Parameters_List; a null or empty list
        /// leaves the grid as it is, and any exception is discarded.
        /// </summary>
        private void Build_Settings_Grid()
        {
            //Build Application Settings
            try
            {
                if ((AppSettings.Application_Parameters_List != null) && (AppSettings.Application_Parameters_List.Count > 0))
                {
                    // Rows.Add(count) creates all rows at once, and the loop below fills them by
                    // index starting at 0.
                    Parameters_Grid.Rows.Add(AppSettings.Application_Parameters_List.Count);

                    for (int i = 0; i < AppSettings.Application_Parameters_List.Count; i++)
                    {
                        // The ID is stored as a string; Try_To_Set_Parameter_Value_On_GUI converts
                        // it back with Convert.ToUInt16 to find the row.
                        Parameters_Grid.Rows[i].Cells[0].Value = AppSettings.Application_Parameters_List[i].Parameter_ID.ToString();
                        Parameters_Grid.Rows[i].Cells[1].Value = AppSettings.Application_Parameters_List[i].Parameter_Description;
                        Parameters_Grid.Rows[i].Cells[2].Value = AppSettings.Application_Parameters_List[i].Parameter_Value;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds the first row whose column 0 matches Parameter_ID and writes the value into column
        /// 2. If no row matches, nothing changes.
        /// </summary>
        private void Try_To_Set_Parameter_Value_On_GUI(UInt16 Parameter_ID,string Parameter_Value)
        {
            #region Search For Parameter On List And Set It's Value
            for (int i = 0; i < Parameters_Grid.RowCount; i++)
            {
                // Convert.ToUInt16 parses the ID text written by Build_Settings_Grid. Example: a
                // cell holding "12" matches Parameter_ID 12.
                if (Convert.ToUInt16(Parameters_Grid.Rows[i].Cells[0].Value) == Parameter_ID)
                {
                    Parameters_Grid.Rows[i].Cells[2].Value = Parameter_Value;
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns the index of the client's entry in Clients_BlackBox_List and adds a new entry if
        /// none exists, so the result is always a valid index. Example: with two entries and an
        /// unknown IMEI, a third entry is added and 2 is returned.
        /// </summary>
        private int Get_Client_Position_Inside_BlackBoxes_Data_List(string Client_IMEI)
        {
            int i;

            for (i = 0; i < Clients_BlackBox_List.Count; i++)
            {
                // The IMEI match ignores case, so "ab12" and "AB12" share one entry.
                if (String.Compare(Clients_BlackBox_List[i].Device_IMEI, Client_IMEI, true) == 0)
                {
                    return i;
                }
            }

            //Need To Add New Client To DataBase List
            Clients_BlackBox_List.Add(new Client_BlackBox_Data_Object(Client_IMEI));

            // The new entry is at the end of the list, so its index is Count - 1.
            return Clients_BlackBox_List.Count - 1;
        }

        /// <summary>
        /// Appends the packet to the client's list unless a packet with the same Packet_Number is
        /// already there, so repeated packets are stored once. A null packet or an index at or past
        /// the end of the list is ignored.
        /// </summary>
        private void Try_To_Add_BlackBox_Packet_Into_BlackBox_Data_List(int Client_Pos,Internal_Safety_BlackBox_Data_Packet BlackBox_Packet)
        {
            if((BlackBox_Packet != null) && (Client_Pos < Clients_BlackBox_List.Count))
            {
                int i;
                
                // A linear search that stops at the first matching Packet_Number; if none matches,
                // i ends equal to Count.
                for (i = 0; i < Clients_BlackBox_List[Client_Pos].BlackBox_Packets_List.Count; i++)
                {
                    if (Clients_BlackBox_List[Client_Pos].BlackBox_Packets_List[i].Packet_Number == BlackBox_Packet.Packet_Number)
                        break;
                }

                // i equals Count only when no packet matched, which is the one case where the new
                // packet is added.
                if(i >= Clients_BlackBox_List[Client_Pos].BlackBox_Packets_List.Count)
                {
                    Clients_BlackBox_List[Client_Pos].BlackBox_Packets_List.Add(BlackBox_Packet);
                }
            }
        }

        /// <summary>
        /// Wires the scroll, time-base and total-G events of all three charts to shared handlers,
        /// so each handler must work out which chart raised the event from sender.
        /// </summary>
        private void Create_Events_Callbacks()
        {
            Accelerometer_X.Scroll_Event_Trigger += new Chart_Ctrl.Scroll_Event_Handler(On_Ctrl_Scrolling);
            Accelerometer_Y.Scroll_Event_Trigger += new Chart_Ctrl.Scroll_Event_Handler(On_Ctrl_Scrolling);
            Accelerometer_Z.Scroll_Event_Trigger += new Chart_Ctrl.Scroll_Event_Handler(On_Ctrl_Scrolling);

            Accelerometer_X.Time_Base_Changed_Event_Trigger += new Chart_Ctrl.Time_Base_Changed_Event_Handler(On_Ctrl_Time_Base_Changed);
            Accelerometer_Y.Time_Base_Changed_Event_Trigger += new Chart_Ctrl.Time_Base_Changed_Event_Handler(On_Ctrl_Time_Base_Changed);
            Accelerometer_Z.Time_Base_Changed_Event_Trigger += new Chart_Ctrl.Time_Base_Changed_Event_Handler(On_Ctrl_Time_Base_Changed);

            Accelerometer_X.Total_G_Changed_Event_Trigger += new Chart_Ctrl.Total_G_Changed_Event_Handler(On_Ctrl_G_Value_Changed);
            Accelerometer_Y.Total_G_Changed_Event_Trigger += new Chart_Ctrl.Total_G_Changed_Event_Handler(On_Ctrl_G_Value_Changed);
            Accelerometer_Z.Total_G_Changed_Event_Trigger += new Chart_Ctrl.Total_G_Changed_Event_Handler(On_Ctrl_G_Value_Changed);
        }

        /// <summary>
        /// When OneAllcheckBox is checked, the scroll position of the chart that raised the event
        /// is copied to the other two. The sender is found by its Name, so renaming a chart control
        /// would make it update itself as well.
        /// </summary>
        private void On_Ctrl_Scrolling(object sender, ScrollEventArgs e)
        {
            if (OneAllcheckBox.Checked)//Change Scroll Value On ALL Components As Well
            {
                if (((Chart_Ctrl)sender).Name != "Accelerometer_X")
                    Accelerometer_X.Update_Scroll_Value(e.NewValue);

                if (((Chart_Ctrl)sender).Name != "Accelerometer_Y")
                    Accelerometer_Y.Update_Scroll_Value(e.NewValue);

                if (((Chart_Ctrl)sender).Name != "Accelerometer_Z")
                    Accelerometer_Z.Update_Scroll_Value(e.NewValue);
            }
        }

        /// <summary>
        /// Same linking as scrolling, for the time base; the Int32 value is widened to decimal for
        /// the chart's update method.
        /// </summary>
        private void On_Ctrl_Time_Base_Changed(object sender, Int32 Time_Base_Value)
        {
            if (OneAllcheckBox.Checked)//Change Time Base Value On ALL Components As Well
            {
                if (((Chart_Ctrl)sender).Name != "Accelerometer_X")
                    Accelerometer_X.Update_Time_Base_Value((decimal)Time_Base_Value);

                if (((Chart_Ctrl)sender).Name != "Accelerometer_Y")
                    Accelerometer_Y.Update_Time_Base_Value((decimal)Time_Base_Value);

                if (((Chart_Ctrl)sender).Name != "Accelerometer_Z")
                    Accelerometer_Z.Update_Time_Base_Value((decimal)Time_Base_Value);
            }
        }

        /// <summary>
        /// Same linking for the total-G value; the Single is converted to decimal for the chart's
        /// update method.
        /// </summary>
        private void On_Ctrl_G_Value_Changed(object sender, Single Total_G_Value)
        {
            if (OneAllcheckBox.Checked)//Change G Value On ALL Components As Well
            {
                if (((Chart_Ctrl)sender).Name != "Accelerometer_X")
                    Accelerometer_X.Update_Total_G_Value((decimal)Total_G_Value);

                if (((Chart_Ctrl)sender).Name != "Accelerometer_Y")
                    Accelerometer_Y.Update_Total_G_Value((decimal)Total_G_Value);

                if (((Chart_Ctrl)sender).Name != "Accelerometer_Z")
                    Accelerometer_Z.Update_Total_G_Value((decimal)Total_G_Value);
            }
        }

        /// <summary>
        /// Switches between showing all three charts stacked (checked) and showing only the X chart
        /// (unchecked), then redoes the layout, clears the charts and redraws the current event.
        /// </summary>
        private void Regular_View_Mode_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (Regular_View_Mode_CheckBox.Checked)
            {
                Accelerometer_Y.Visible = true;
                Accelerometer_Z.Visible = true;

                // Linking the charts only makes sense when all three are visible, so the link box
                // is forced on and enabled in stacked view and forced off and disabled in single
                // view.
                OneAllcheckBox.Checked = true;
                OneAllcheckBox.Enabled = true;

                View_X_CheckBox.ForeColor = Color.Yellow;
                View_Y_CheckBox.ForeColor = Color.Yellow;
                View_Z_CheckBox.ForeColor = Color.Yellow;
            }
            else
            {
                Accelerometer_Y.Visible = false;
                Accelerometer_Z.Visible = false;

                OneAllcheckBox.Checked = false;
                OneAllcheckBox.Enabled = false;

                // In single view the check-box labels take each chart's axis color; in stacked
                // view they are all yellow.
                View_X_CheckBox.ForeColor = Accelerometer_X.X_Color;
                View_Y_CheckBox.ForeColor = Accelerometer_Y.Y_Color;
                View_Z_CheckBox.ForeColor = Accelerometer_Z.Z_Color;
            }
            
            // On_Resize does not use its arguments, so null is passed to recompute the layout for
            // the new mode.
            On_Resize(null,null);

            Reset_Accident_From_GUI();
            Show_Event_Details_On_GUI();

            Accelerometer_X.Update();
            Accelerometer_Y.Update();
            Accelerometer_Z.Update();

            Accelerometer_X.Refresh();
            Accelerometer_Y.Refresh();
            Accelerometer_Z.Refresh();

            this.Update();
            this.Refresh();
        }

        /// <summary>
        /// When linking is turned on, each chart's current total-G and time-base values are pushed
        /// back through its update method. Turning linking off changes nothing.
        /// </summary>
        private void OneAllcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (OneAllcheckBox.Checked)
            {
                Accelerometer_X.Update_Total_G_Value((decimal)Accelerometer_X.TotalG);
                Accelerometer_Y.Update_Total_G_Value((decimal)Accelerometer_Y.TotalG);
                Accelerometer_Z.Update_Total_G_Value((decimal)Accelerometer_Z.TotalG);

                Accelerometer_X.Update_Time_Base_Value((decimal)Accelerometer_X.Time_Base);
                Accelerometer_Y.Update_Time_Base_Value((decimal)Accelerometer_Y.Time_Base);
                Accelerometer_Z.Update_Time_Base_Value((decimal)Accelerometer_Z.Time_Base);

                Accelerometer_X.Update();
                Accelerometer_Y.Update();
                Accelerometer_Z.Update();
                
                Accelerometer_X.Refresh();
                Accelerometer_Y.Refresh();
                Accelerometer_Z.Refresh();
            }
        }

        /// <summary>
        /// Stacked view gives the three charts equal heights in Panel2 with 5-pixel gaps; single
        /// view shrinks Y and Z to zero size and docks X to fill.
        /// </summary>
        private void On_Resize(object sender, EventArgs e)
        {
            if (Regular_View_Mode_CheckBox.Checked)
            {
                Accelerometer_X.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                Accelerometer_Y.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                Accelerometer_Z.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                Size Chart_Ctrl_Size = new Size();
                Point Chart_Location = new Point(5, 5);

                Int32 Control_Top_Position = 5;

                // Example: Panel2 at 800 x 400 gives Parent_Width 795 and Parent_Height 395, then
                // 390 to work with, so each chart is (390 / 3) - 5 = 125 high and 795 - 10 = 785
                // wide.
                Int32 Parent_Width = Event_Details_Split_Container.Panel2.Width - 5;
                Int32 Parent_Height = Event_Details_Split_Container.Panel2.Height - 5;
                Int32 Parent_Height_To_Work_With = Parent_Height - 5;
                Int32 One_Control_Height = (Parent_Height_To_Work_With / 3) - 5;
                Int32 One_Control_Width = Parent_Width - 10;

                Chart_Ctrl_Size.Width = One_Control_Width;
                Chart_Ctrl_Size.Height = One_Control_Height;

                Accelerometer_X.Size = Chart_Ctrl_Size;
                Accelerometer_Y.Size = Chart_Ctrl_Size;
                Accelerometer_Z.Size = Chart_Ctrl_Size;

                // Each chart starts one height plus 5 below the one before. With the example
                // above, X is at y 5, Y at 135 and Z at 265. Point is a value type, so changing
                // Chart_Location afterwards does not move a chart already placed.
                Chart_Location.Y = Control_Top_Position;
                Control_Top_Position += One_Control_Height + 5;

                Accelerometer_X.Location = Chart_Location;
                Chart_Location.Y = Control_Top_Position;
                Control_Top_Position += One_Control_Height + 5;

                Accelerometer_Y.Location = Chart_Location;
                Chart_Location.Y = Control_Top_Position;
                Control_Top_Position += One_Control_Height + 5;

                Accelerometer_Z.Location = Chart_Location;
            }
            else
            {
                // Y and Z are shrunk to zero size in addition to being hidden by the view handler,
                // and X fills the panel.
                Accelerometer_Y.Size = new Size(0, 0);
                Accelerometer_Z.Size = new Size(0, 0);
                Accelerometer_X.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Rebuilds the COM port list from the system's port names, each passed through
        /// Global_Functions.Get_Fixed_Port_Name, and selects the first one. With no ports the list
        /// is empty and nothing is selected.
        /// </summary>
        private void GetAvailableComPorts()
        {
            string[] Ports = System.IO.Ports.SerialPort.GetPortNames();

            Comm_Ports_ComboBox.Items.Clear();

            for (int i = 0; i < Ports.Length; i++)
            {
                Comm_Ports_ComboBox.Items.Add(Global_Functions.Get_Fixed_Port_Name(Ports[i]));
            }

            if (Ports.Length > 0)
                Comm_Ports_ComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the client list and the IMEI filter from Server_Clients_Manager.Devices_List.
        /// Every client starts checked, so commands go to all clients unless the user unchecks
        /// some.
        /// </summary>
        private void Update_GUI_With_Server_Client_List()
        {
            Server_ClientsList.Items.Clear();

            Clients_IDs_Filter_ComboBox.Items.Clear();
            Clients_IDs_Filter_ComboBox.Items.Add("View All Clients Messages");

            for (int i = 0; i < Server_Clients_Manager.Devices_List.Count; i++)
            {
                Server_ClientsList.Items.Add(Server_Clients_Manager.Devices_List[i].Device_IMEI, true);
                Clients_IDs_Filter_ComboBox.Items.Add(Server_Clients_Manager.Devices_List[i].Device_IMEI);
            }

            // Index 0 is the "View All Clients Messages" entry added first.
            // Check_If_Need_To_Add_Message_To_GUI_According_To_Device_IMEI relies on this index,
            // and each rebuild resets the filter to show all clients.
            Clients_IDs_Filter_ComboBox.SelectedIndex = 0;
        }

        private void Select_All_Clients_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            //Check All Clients As Selected
            for (int i = 0; i < Server_ClientsList.Items.Count; i++)
                Server_ClientsList.SetItemChecked(i, Select_All_Clients_CheckBox.Checked);
        }

        /// <summary>
        /// Checks every message type in Messages_Types_Filter, so all message types are shown
        /// again.
        /// </summary>
        private void Select_All_Messages_To_View_After_Device_PowerUp()
        {
            //Select All Messages To View On GUI
            for (int i = 0; i < Messages_Types_Filter.Items.Count; i++)
                Messages_Types_Filter.SetItemChecked(i, true);
        }

        /// <summary>
        /// Returns the targets for a command, or null when nothing should be sent: server not
        /// running, no client checked, the user declines the warning, or an exception. Callers must
        /// treat null as "do not send".
        /// </summary>
        private List<String> Get_Clients_List_To_Send_Command(string Warning_Message_To_Show)
        {
            //Return List Of Client To Send Command
            try
            {
                if (App_Working_Mode != Application_Working_Modes_Enum.Application_Is_Not_Active)
                {
                    // Serial mode has one device on the link, so a single "Serial" entry is
                    // returned with no confirmation.
                    if (App_Working_Mode == Application_Working_Modes_Enum.Application_Works_In_Serial_Comm_Mode)//Serial
                    {
                        List<String> Clients_List = new List<String>();

                        Clients_List.Add("Serial");

                        return Clients_List;
                    }
                    else//TCP/IP(Bluetooth & WiFi)
                    {
                        List<String> Clients_List = new List<String>();

                        String Msg = String.Format("You Are Going To Send \"{0}\" To", Warning_Message_To_Show);

                        Msg += "\n";

                        // Only checked items become targets, and each one is also listed in the
                        // warning text so the user sees who will receive the command.
                        for (int i = 0; i < Server_ClientsList.Items.Count; ++i)
                        {
                            if (Server_ClientsList.GetItemChecked(i))
                            {
                                Clients_List.Add(Server_ClientsList.GetItemText(Server_ClientsList.Items[i]));

                                Msg += Server_ClientsList.GetItemText(Server_ClientsList.Items[i]) + "\n";
                            }
                        }

                        Msg += "Devices ,Are You Sure That You Want To Continue ?";

                        if (Clients_List.Count > 0)
                        {
                            // A setting above 0 asks for confirmation; otherwise the checked
                            // clients are returned at once.
                            if (AppSettings.Show_Warning_While_Sending_Data_To_Devices > 0)
                            {
                                // Only Yes returns the list; No or Cancel falls through to the
                                // final return of null.
                                if (MessageBox.Show(Msg, "BLE Server", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    return Clients_List;
                            }
                            else
                                return Clients_List;
                        }
                        else
                        {
                            // An empty selection shows an error and returns null instead of an
                            // empty list.
                            MessageBox.Show("No Clients To Send Data Selected,Pleace Choose Clients To Send", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Can't Send Command While Server Is Not Runing,Turn On The Server And Try Again", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception Exception_Error)
            {
                MessageBox.Show(Exception_Error.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Maps each received message type to its row in Messages_Types_Filter (rows 0 to 7 in the
        /// listed order). The filter's item order must match this mapping, and any type without a
        /// row, including unknown values, is always shown.
        /// </summary>
        private bool Check_If_Need_To_Add_Message_To_GUI_According_To_Message_Type(byte Message_Type)
        {
            bool Add_Message = true;
            
            #region Check If Need To Add Message To GUI

            // The byte is cast straight to the enum, so a value with no named member reaches the
            // default case and is shown.
            switch ((Messages_Types_Enum)Message_Type)
            {
                case Messages_Types_Enum.DEVICE_VERSION_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(0);
                    break;
                case Messages_Types_Enum.ACK_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(1);
                    break;
                case Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(2);
                    break;
                case Messages_Types_Enum.EVENT_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(3);
                    break;
                case Messages_Types_Enum.HANDSHAKE_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(4);
                    break;
                case Messages_Types_Enum.PARKING_EVENT_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(5);
                    break;
                case Messages_Types_Enum.TRIP_EVENT_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(6);
                    break;
                case Messages_Types_Enum.DEBUG_MESSAGE:
                    Add_Message = Messages_Types_Filter.GetItemChecked(7);
                    break;
                // These outgoing command types have no filter row and keep the default of true.
                case Messages_Types_Enum.SAVE_PARAMETER_MESSAGE:
                    break;
                case Messages_Types_Enum.REQUEST_DEVICE_LOCATION_MESSAGE:
                    break;
                case Messages_Types_Enum.ACTIVATE_TRACKING_MODE_MESSAGE:
                    break;
                case Messages_Types_Enum.DELETE_PARKING_DB_MESSAGE:
                    break;
                case Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE:
                    break;
                default:
                    break;
            }
            
            #endregion

            return Add_Message;
        }

        /// <summary>
        /// A message is shown when the filter is on "View All Clients Messages" (index 0) or when
        /// the selected text equals the IMEI exactly.
        /// </summary>
        private bool Check_If_Need_To_Add_Message_To_GUI_According_To_Device_IMEI(String Device_IMEI)
        {
            // This comparison is case-sensitive, unlike the case-insensitive IMEI lookup in
            // Get_Client_Position_Inside_BlackBoxes_Data_List.
            if ((Clients_IDs_Filter_ComboBox.SelectedIndex == 0) || (Clients_IDs_Filter_ComboBox.Text == Device_IMEI))
                return true;

            return false;
        }
    }
}
