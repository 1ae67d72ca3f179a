/*
 * Turns BLE adaptor traffic and stored server messages into grid rows on this form. Advertising
 * reports fill Adv_Grid. When a device connects, its row moves to Connected_Devices_Grid. Each
 * device's BLE_Device_Details object is kept in a cell of its row (cell 5 in Adv_Grid, cell 8 in
 * Connected_Devices_Grid), and the two row-index lookups scan those cells by Uniqe_Device_ID.
 * Commands sent to devices are logged in Row_Data_Grid. Selecting a row in Grid dispatches its
 * Server_Message by type byte to a Show_ handler, which writes label/value pairs into
 * Event_Details_Grid and then updates the events map.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO.Compression;

using BLE2Lin_PC_Interface;

namespace BLE_Server
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Byte codes compared against Message_Details.Get_Message_Type() in
        /// Show_Event_Details_On_GUI; each member is cast to byte in a case label, so the numeric
        /// values must match what that method returns.
        /// </summary>
        private enum Event_Details_Type_Enum : byte
        {
            Parameter_Request_Message = 1,
            Modem_Debug_Message = 2,
            Modem_GPS_Debug_Message = 3,
            Safety_Accident_Event = 4,
            Ignition_Event = 5,
            End_Trip_Details_Event = 6,
            Device_Firmware_Version_Event = 7,
            Device_Connected_To_Server_Event = 8,
            Device_Disconnected_From_Server_Event = 9,
            Get_Device_Location_Event = 11,
            Parking_Event = 12,
            Internal_Safety_Accident_Event = 13,
            Internal_Safety_Maneuver_Event = 14,
            Internal_Safety_BlackBox_Packet = 15,
            Internal_Safety_BlackBox_Accident_Report = 16,
            Trip_GPS_Position_Event = 17,
            Modem_FOTA_Status = 18,
            Device_Error_Report_Event = 19,
            Start_Auto_Tracking_Event = 20,
            Stop_Auto_Tracking_Event = 21,
            Device_Start_Or_Stop_Moving_Event = 22,
            TCOIN_Event = 23,
            Leech_Start_Trip = 24,
            Leech_End_Trip = 25,
            Zaltazo_Slave_Shadow = 26,
            Input_Change_State_Event = 27,
            Safety_Maneuver_Event = 28
        }

        /// <summary>
        /// Adds a row for a device on its first advertisement and refreshes RSSI, timestamp and
        /// device object on every later one; a null message is ignored and any exception is
        /// dropped, leaving the row with whatever cells were already set.
        /// </summary>
        private void Process_Adaptor_Advertising_Data_Message(Advertising_Data_Message Message)
        {
            try
            {
                if(Message != null)
                {

                    //Get_Advertising_Device_GUI_Row_Index
                    int row_index = Get_Advertising_Device_GUI_Row_Index(Message.BLE_Device.Uniqe_Device_ID);

                    bool Is_New_Device = false;

                    // The lookup returns -1 when no row's cell 5 holds a device with this
                    // Uniqe_Device_ID, so this branch runs once per device until the grid is
                    // cleared or the row is removed on connect.
                    if(row_index == -1)
                    {
                        Is_New_Device = true;

                        
                        // Column layout used throughout: 0 last-seen time, 1 RSSI, 2 MAC, 3
                        // connect button, 4 advertising payload, 5 the BLE_Device_Details object
                        // used for lookups.
                        row_index = Adv_Grid.Rows.Add();

                        Adv_Grid.Rows[row_index].Cells[2].Value = Message.BLE_Device.MAC_Address_Str;

                        // The payload is formatted only when the row is created, so later adverts
                        // with different data, or toggling the checkbox afterwards, do not change
                        // cell 4.
                        if (View_Bluetooth_Row_Data_As_Text_CheckBox.Checked)
                        {
                            Adv_Grid.Rows[row_index].Cells[4].Value = Global_Functions.Get_Advertising_Data_As_Text_String(Message.Advertising_Data);
                        }
                        else
                        {
                            Adv_Grid.Rows[row_index].Cells[4].Value = Global_Functions.Get_Binary_List_As_Binary_String(Message.Advertising_Data);
                        }


						// Only bit 0 of the bitmask is tested; for example 0x03 & 1 = 1 enables
						// the connect button, while 0x02 & 1 = 0 disables it and gives it empty
						// text.
						if ((Message.Advertising_Type_Bitmask & 1) > 0) //Can connect
						{
							Global_Functions.Set_GridCell_State(Adv_Grid.Rows[row_index].Cells[3], true, "Connect To Device...");
						}
						else
						{
							Global_Functions.Set_GridCell_State(Adv_Grid.Rows[row_index].Cells[3], false, "");
						}
                    }



                    // These three cells are rewritten for both new and known devices, so cell 0
                    // always shows the time of the latest advert received.
                    Adv_Grid.Rows[row_index].Cells[1].Value = Message.Rssi.ToString();
                    Adv_Grid.Rows[row_index].Cells[0].Value = Global_Functions.Get_Current_DateTime_As_String();
                    // Storing the device object here is what lets
                    // Get_Advertising_Device_GUI_Row_Index find this row on the next advert, and
                    // it keeps the newest details object for this ID.
                    Adv_Grid.Rows[row_index].Cells[5].Value = Message.BLE_Device;


                    // Selecting cell 0 of the new row moves the grid's current cell to it, so each
                    // newly seen device becomes the selected row.
                    if (Is_New_Device)
                    {
                        Adv_Grid.CurrentCell = Adv_Grid.Rows[row_index].Cells[0];
                    }
                }
            }
            catch
            {

            }
        }

        
        /// <summary>
        /// Sends the bytes to a connected device by MAC address, echoes them into the raw-data log
        /// as an outgoing row, then switches the adaptor controls to the communication-active
        /// state.
        /// </summary>
        private void Send_Command_To_Connected_Device(BLE_Device_Details Device, List<byte> Command_Data_List)
        {
            try
            {
                // A null device, a null list or an empty list does nothing at all: nothing is
                // sent, logged or changed in the GUI.
                if(Device != null && Command_Data_List != null && Command_Data_List.Count > 0)
                {
                    // The send happens before logging, so if it throws, the catch shows the error
                    // and no log row is added.
                    BLE2Lin_Processer.Send_Message_To_Connected_Device(Device.MAC_Address, Command_Data_List);

                    // Outgoing bytes use Get_Binary_List_As_Text_String for text view, while
                    // advertising payloads use Get_Advertising_Data_As_Text_String.
                    if (View_Bluetooth_Row_Data_As_Text_CheckBox.Checked)
                    {
                        Add_Row_Data_To_GUI(Device.MAC_Address_Str, Global_Functions.Get_Binary_List_As_Text_String(Command_Data_List), false);
                    }
                    else
                    {
                        Add_Row_Data_To_GUI(Device.MAC_Address_Str, Global_Functions.Get_Binary_List_As_Binary_String(Command_Data_List), false);
                    }

                    // Runs only after a send and a log that did not throw.
                    Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Communication_Active);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers in this file, a failure here is reported to the user
                // in an error dialog rather than dropped.
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Tears down the adaptor session and resets the GUI; a null or empty Error disconnects
        /// silently, any other text is shown in an error dialog after the teardown.
        /// </summary>
        private void Prefrom_Disconnect_From_Bluetooth_Adaptor_Operations(String Error)
        {
            try
            {

                // The connection flag is cleared first, before the processor is stopped and the
                // GUI reset.
                Is_Connected_To_Adaptor = false;

                BLE2Lin_Processer.Stop();

				Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Not_Connected_To_Adaptor);


                // Clearing both device grids removes every stored BLE_Device_Details object, so
                // after a reconnect each device is treated as new by the row lookups.
                Bluetooth_Timer.Stop();
                Adv_Grid.Rows.Clear();
                Connected_Devices_Grid.Rows.Clear(); 

                // The dialog comes last, so the grids are already empty and the controls already
                // reset by the time the user sees it.
                if (Error != null && Error != "")
                {
                   System.Windows.Forms.MessageBox.Show( Error, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {

            }
        }
        
        /// <summary>
        /// Removes a device's row from Connected_Devices_Grid by Uniqe_Device_ID; a null device or
        /// an ID with no row leaves the grid unchanged.
        /// </summary>
        private void Try_To_Remove_Connected_Device_From_GUI(BLE_Device_Details Device)
        {
            int row_index = -1;
            try
            {
                if (Device != null)
                {
                    //Get_Connected_Device_GUI_Row_Index
                    row_index = Get_Connected_Device_GUI_Row_Index(Device.Uniqe_Device_ID);

                    // Only the first matching row is removed, because the lookup returns the
                    // lowest matching index.
                    if(row_index != -1)
                    {
                        Connected_Devices_Grid.Rows.RemoveAt(row_index);
                    }
                }
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// Appends one entry to the raw-data log with columns 0 time, 1 MAC, 2 direction text, 3
        /// data string; the entry's colors come from its direction.
        /// </summary>
        private void Add_Row_Data_To_GUI(String MAC, String Data, bool Is_Recieved)
        {
            try
            {
                int row_index = Row_Data_Grid.Rows.Add();
                // Received data is labelled "Recieved" in DeepSkyBlue, sent data "Send" in
                // LimeGreen; these strings appear as they are in column 2.
                String Event_Type = Is_Recieved ? "Recieved" : "Send";
                Color Row_Color = Is_Recieved ? Color.DeepSkyBlue : Color.LimeGreen;

                Row_Data_Grid.Rows[row_index].Cells[0].Value = Global_Functions.Get_Current_DateTime_As_String();
                Row_Data_Grid.Rows[row_index].Cells[1].Value = MAC;
                Row_Data_Grid.Rows[row_index].Cells[2].Value = Event_Type;
                Row_Data_Grid.Rows[row_index].Cells[3].Value = Data;

                // Selection colors are set to the same values as the normal ones, so selecting a
                // log row does not change how it looks.
                Row_Data_Grid.Rows[row_index].DefaultCellStyle.ForeColor = Row_Color;
                Row_Data_Grid.Rows[row_index].DefaultCellStyle.SelectionForeColor = Row_Color;

                Row_Data_Grid.Rows[row_index].DefaultCellStyle.BackColor = Color.Black;
                Row_Data_Grid.Rows[row_index].DefaultCellStyle.SelectionBackColor = Color.Black;

                // Making the new row's first cell current scrolls the grid so the newest entry is
                // visible; with the checkbox off, the view stays where it is.
                if(Bluetooth_Auto_Scroll_Row_Data_CheckBox.Checked)
                {
                    Row_Data_Grid.CurrentCell = Row_Data_Grid.Rows[row_index].Cells[0];
                }
            }
            catch
            {

            }
        }
        
        /// <summary>
        /// Moves a device from the advertising list to the connected list: it adds a connected row
        /// if none exists for the ID, then removes the advertising row if one exists.
        /// </summary>
        private void Try_To_Add_New_Connected_Device_To_GUI(BLE_Device_Details Device)
        {
            int connected_row_index = -1;
            int advertising_row_index = -1;

            try
            {
                if (Device != null)
                {
                    //Get_Connected_Device_GUI_Row_Index
                    connected_row_index = Get_Connected_Device_GUI_Row_Index(Device.Uniqe_Device_ID);
                    advertising_row_index = Get_Advertising_Device_GUI_Row_Index(Device.Uniqe_Device_ID);

                    // Both row indexes are looked up before either grid is changed, and the two
                    // grids are separate, so removing the advertising row cannot shift the
                    // connected index.
                    if(connected_row_index == -1)
                    {
                        connected_row_index = Connected_Devices_Grid.Rows.Add();

                        Connected_Devices_Grid.Rows[connected_row_index].Cells[0].Value = Device.MAC_Address_Str;
                        // Cell 8 holds the device object that Get_Connected_Device_GUI_Row_Index
                        // reads; column 0 shows the MAC.
                        Connected_Devices_Grid.Rows[connected_row_index].Cells[8].Value = Device;

                        // Cells 2 to 7 become enabled action buttons; cell 1 is not set here.
                        Global_Functions.Set_GridCell_State(Connected_Devices_Grid.Rows[connected_row_index].Cells[2], true, "Send Message");
                        Global_Functions.Set_GridCell_State(Connected_Devices_Grid.Rows[connected_row_index].Cells[3], true, "Start Monitor Mode");
                        Global_Functions.Set_GridCell_State(Connected_Devices_Grid.Rows[connected_row_index].Cells[4], true, "Stop Monitor Mode");
                        Global_Functions.Set_GridCell_State(Connected_Devices_Grid.Rows[connected_row_index].Cells[5], true, "Start Modem Session");
                        Global_Functions.Set_GridCell_State(Connected_Devices_Grid.Rows[connected_row_index].Cells[6], true, "Start GPS Session");
                        Global_Functions.Set_GridCell_State(Connected_Devices_Grid.Rows[connected_row_index].Cells[7], true, "Disconnect");
                    }

                    // If the device is already in the connected grid, its advertising row is still
                    // removed, so calling this twice adds no duplicates.
                    if(advertising_row_index != -1)
                    {
                        Adv_Grid.Rows.RemoveAt(advertising_row_index);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Linear scan returning the first row whose cell 8 holds a device with the given ID, or -1
        /// when none does, including when the grid is empty.
        /// </summary>
        private int Get_Connected_Device_GUI_Row_Index(UInt32 Uniqe_Device_ID)
        {

            for(int index = 0; index < Connected_Devices_Grid.RowCount; index++)
            {
                try
                {
                    // A cell holding some other type makes the cast throw; the per-row catch skips
                    // that row and the scan goes on.
                    BLE_Device_Details device = (BLE_Device_Details)Connected_Devices_Grid.Rows[index].Cells[8].Value;

                    if(device != null)
                    {
                        if(device.Uniqe_Device_ID == Uniqe_Device_ID)
                        {
                            return index;
                        }
                    }
                }
                catch
                {

                }
            }

            // Reached when no row matched, so callers treat -1 as "not listed".
            return -1;
        }
        
        /// <summary>
        /// Same scan as the connected lookup, but over Adv_Grid with the device object in cell 5.
        /// </summary>
        private int Get_Advertising_Device_GUI_Row_Index(UInt32 Uniqe_Device_ID)
        {
            for (int index = 0; index < Adv_Grid.RowCount; index++)
            {
                try
                {
                    // Rows without a device object, or with another type in cell 5, are skipped.
                    BLE_Device_Details device = (BLE_Device_Details)Adv_Grid.Rows[index].Cells[5].Value;

                    if (device != null)
                    {
                        if (device.Uniqe_Device_ID == Uniqe_Device_ID)
                        {
                            return index;
                        }
                    }
                }
                catch
                {

                }
            }

            return -1;
        }
        /// <summary>
        /// Rebuilds the details panel for the row currently selected in Grid by reading its
        /// Server_Message from cell 5 and calling the handler for its message type.
        /// </summary>
        private void Show_Event_Details_On_GUI()
        {
            // The reset and clearing happen before any check, so with no rows, no current cell or
            // an unknown type, the panel is left empty rather than showing the previous event.
            Reset_Accident_From_GUI();

            Event_Details_Grid.Rows.Clear();
            Event_Description_Label.Text = "";

            // CurrentCell can remain set while rows change, so both a non-empty grid and a row
            // index below RowCount are required before indexing.
            if(Grid.RowCount > 0)
            { 
	            if (Grid.CurrentCell != null && Grid.CurrentCell.RowIndex < Grid.RowCount)
	            {
	                try
	                {

	                    // A cell that does not hold a Server_Message makes the cast throw, which
	                    // the catch below absorbs, leaving the panel empty.
	                    Server_Message message = (Server_Message)Grid.Rows[Grid.CurrentCell.RowIndex].Cells[5].Value;

	                    if (message != null)
	                    {
	                        if (message.Message_Details != null)
	                        {
	                            // Example: Get_Message_Type() returning 17 matches
	                            // Trip_GPS_Position_Event and calls
	                            // Show_Trip_Event_Message_Details.
	                            switch (message.Message_Details.Get_Message_Type())
	                            {
	                                case (byte)Event_Details_Type_Enum.Parameter_Request_Message:
	                                    {
	                                        Show_Parameter_Request_Message_Details(message);
	                                    } 
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Modem_Debug_Message:
	                                    {
	                                        Show_Modem_Debug_Message_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Modem_GPS_Debug_Message:
	                                    {
	                                        Show_GPS_Debug_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Safety_Accident_Event:
	                                    {
			                                Show_Safety_Accident_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Ignition_Event:
	                                    {
			                                Show_Ignition_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.End_Trip_Details_Event:
	                                    {
			                                Show_End_Trip_Details_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Device_Firmware_Version_Event:
	                                    {
	                                        Show_Version_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Device_Connected_To_Server_Event:
	                                    {
	                                        Show_Device_Connected_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Device_Disconnected_From_Server_Event:
	                                    {
			                                Show_Device_Disconnected_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Get_Device_Location_Event:
	                                    {
	                                        Show_Location_Report_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Parking_Event:
	                                    {
	                                        Show_Parking_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Internal_Safety_Accident_Event:
	                                    {
	                                        Show_Internal_Safety_Accident_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Internal_Safety_Maneuver_Event:
	                                    {
	                                        Show_Internal_Safety_Maneuver_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Internal_Safety_BlackBox_Packet:
	                                    {
	                                        Show_Internal_Safety_BlackBox_Packet_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Internal_Safety_BlackBox_Accident_Report:
	                                    {
                                            Show_Internal_Safety_BlackBox_Accident(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Trip_GPS_Position_Event:
	                                    {
	                                        Show_Trip_Event_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Modem_FOTA_Status:
	                                    {
	                                        Show_Modem_FOTA_Status_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Device_Error_Report_Event:
	                                    {
			                                Show_Error_Report_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Start_Auto_Tracking_Event:
	                                    {
	                                        Show_Start_Auto_Tracking_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Stop_Auto_Tracking_Event:
	                                    {
			                                Show_Stop_Auto_Tracking_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Device_Start_Or_Stop_Moving_Event:
	                                    {
			                                Show_Device_Start_Or_Stop_Moving_Message_Details(message);
	                                    }
	                                    break;

	                                case (byte)Event_Details_Type_Enum.TCOIN_Event:
	                                    {
			                                Show_TCOIN_Event_Message_Details(message);
	                                    }
	                                    break;

	                                case (byte)Event_Details_Type_Enum.Leech_Start_Trip:
	                                    {
			                                Show_Leech_Start_Trip_Message_Details(message);
	                                    }
	                                    break;
	                                case (byte)Event_Details_Type_Enum.Leech_End_Trip:
	                                    {
			                                Show_Leech_End_Trip_Message_Details(message);
	                                    }
	                                    break;

	                                case (byte)Event_Details_Type_Enum.Zaltazo_Slave_Shadow:
	                                    {
			                                Show_Zaltazo_Slave_Shadow_Event_Message_Details(message);
	                                    }
	                                    break;

	                                case (byte)Event_Details_Type_Enum.Input_Change_State_Event:
	                                    {
			                                Show_Device_Input_Change_State_Message_Details(message);
	                                    }
	                                    break;
		                                    
	                                // Safety maneuver events are shown by the generic
	                                // simple-report handler rather than a handler of their own.
	                                case (byte)Event_Details_Type_Enum.Safety_Maneuver_Event:
	                                    {
			                                Show_Simple_Event_Report_Message_Details(message);
	                                    }
	                                    break;

	                                // Any type byte not listed here leaves the cleared panel
	                                // empty.
	                                default:
	                                    break;
	                            }
	                        }
	                    }
	                }
	                catch
	                {

	                }
	            }
            }
        }
		/// <summary>
		/// Shows the parameter ID and value on two rows; unlike the event handlers below, it adds
		/// no global fields and writes from row 0.
		/// </summary>
		private void Show_Parameter_Request_Message_Details(Server_Message Message)
		{
	        if (Message != null)
	        {
                if( Message.Message_Details != null)
                {

		            try
		            {

		                Parameter_Request_Message parameter_Message = (Parameter_Request_Message)Message.Message_Details;
		                // Starting at row 0 depends on the caller having cleared
		                // Event_Details_Grid; in a grid that already had rows, these writes would
		                // land on the old rows rather than the new ones.
		                int current_row_index = 0;



		                if (parameter_Message != null)
		                {
                            
		                    Set_Event_Description("Parameter Value Response Message");

		                    // Exactly two rows are added to match the two writes below.
		                    Event_Details_Grid.Rows.Add(2);

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Parameter ID";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = parameter_Message.Parameter_ID.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Parameter Value";
		                    // The value comes from the message's own ToString(), not from a
		                    // separate field.
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = parameter_Message.ToString();
		                    current_row_index++;

		                }

		                // Parameter responses carry no position, so the map shows only its centre.
		                Events_Map_Ctrl.Show_Map_Center_Only();
		            }
		            catch
		            {
		               
		            }

				}
	        }
        }

		/// <summary>
		/// Shows battery level plus an optional modem section and an optional GPS section, each
		/// chosen by a bit in Device_Operations_BitMask.
		/// </summary>
		private void Show_Modem_Debug_Message_Message_Details(Server_Message Message)
		{
	        if (Message != null)
	        {
                if( Message.Message_Details != null)
                {

		            try
		            {

		                Modem_Debug_Message debug_Message = (Modem_Debug_Message)Message.Message_Details;
		                int current_row_index = 0;



		                if (debug_Message != null)
		                {
                            
		                    Set_Event_Description("Modem Debug Message");

		                    Event_Details_Grid.Rows.Add(1);

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Total Battery Left In %";
		                    // The stored value is divided by 1000 and shown with three decimals,
		                    // so 87654 is displayed as 87.654.
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = (debug_Message.Total_Battery_Left_In_Percentage / Convert.ToDouble(1000)).ToString("0.000");
		                    current_row_index++;



		                    //Modem_Last_Session_Operation_Bitmask

		                    if((debug_Message.Device_Operations_BitMask & 0x01) > 0) //Modem!
		                    {
								// Bit 0x01 turns on the modem section; six rows are added to hold
								// the six rows written below: connection result, signal strength,
								// antenna RSSI, session time, messages sent and attach seconds.
								Event_Details_Grid.Rows.Add(6);

								// Bit 0x04 only decides Yes or No for the server connection and
								// adds no row of its own.
								if((debug_Message.Device_Operations_BitMask & 0x04) > 0)
								{
									Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Is Connect To The Server Succsessfully";
		                            Event_Details_Grid.Rows[current_row_index].Cells[1].Value = "Yes";
		                            current_row_index++;
								}
		                        else
								{
									Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Is Connect To The Server Succsessfully";
		                            Event_Details_Grid.Rows[current_row_index].Cells[1].Value = "No";
		                            current_row_index++;
								}

		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Modem Last Session Signal Strangth";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Modem_Last_Session_Signal_Strangth.ToString();
		                        current_row_index++;


		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Modem Last Session Antena RSSI";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Modem_Last_Session_Antena_RSSI.ToString();
		                        current_row_index++;


		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Modem Last Session Total Time(Miliseconds)";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Modem_Last_Session_Total_Time.ToString();
		                        current_row_index++;


		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Modem Last Session Total Messages Sent";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Modem_Last_Session_Total_Messages_Sent.ToString();
		                        current_row_index++;

 
		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Total Seconds To Attach To Network";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Total_Seconds_To_Attach_To_Network.ToString();
		                        current_row_index++;
		                    }

                            

		                    //Last_Session_Operation_Bitmask

		                    if ((debug_Message.Device_Operations_BitMask & 0x02) > 0) //GPS2!
		                    {
		                        // Bit 0x02 turns on the GPS section, again six rows appended after
		                        // whatever the modem section wrote, so with 0x01 and 0x02 both set
		                        // the grid holds 1 + 6 + 6 = 13 rows.
		                        Event_Details_Grid.Rows.Add(6);

                                // 0x08 is tested first, so when 0x08 and 0x10 are both set the
                                // result reads "Yes,By Locations DB". Example: a bitmask of 0x0B
                                // (0x01|0x02|0x08) shows both sections, connection "No" and
                                // location found by DB.
                                if ((debug_Message.Device_Operations_BitMask & 0x08) > 0)
                                {
                                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Is Find Device Location";
                                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = "Yes,By Locations DB";
                                    current_row_index++;
                                }
                                else if ((debug_Message.Device_Operations_BitMask & 0x10) > 0)
		                        {
		                            Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Is Find Device Location";
		                            Event_Details_Grid.Rows[current_row_index].Cells[1].Value = "Yes,By GPS";
		                            current_row_index++;
		                        }
		                        else
		                        {
		                            Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Is Find Device Location";
		                            Event_Details_Grid.Rows[current_row_index].Cells[1].Value = "No";
		                            current_row_index++;
		                        }

		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Total Seconds To Try To Find Device Location";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Total_Seconds_To_Find_Device_Location.ToString();
		                        current_row_index++;

		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Total Seconds To Find GPS Clock";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.Total_Seconds_To_Find_GPS_Clock.ToString();
		                        current_row_index++;



		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "GPS AGCp";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.External_GPS_AGCp.ToString();
		                        current_row_index++;


		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "GPS Sattelites Count";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.External_GPS_SatCount.ToString();
		                        current_row_index++;


		                        Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "GPS Visible Satellites";
		                        Event_Details_Grid.Rows[current_row_index].Cells[1].Value = debug_Message.External_GPS_Visible_Satellites.ToString();
		                        current_row_index++;
		                    }

		                    


						}
                        Events_Map_Ctrl.Show_Map_Center_Only();
		            }
		            catch
		            {
		               
		            }

				}
	        }
        }
		/// <summary>
		/// Shows the common event fields, then trip distance, maximum speed, and start and end
		/// positions on ten rows.
		/// </summary>
		private void Show_End_Trip_Details_Event_Message_Details(Server_Message Message)
		{
	        if (Message != null)
	        {
                if( Message.Message_Details != null)
                {

		            try
		            {

		                End_Trip_Details_Event Event_Message = (End_Trip_Details_Event)Message.Message_Details;



		                if (Event_Message != null)
		                {
                            
		                    Set_Event_Description("Finish Of Trip Event");
			
					        // The global fields are written first, and the trip rows are appended
					        // after them.
					        Show_Event_Global_Fields(Message);

		                    // Taking the current row count as the start index puts the trip rows
		                    // after however many rows Show_Event_Global_Fields added, instead of
		                    // overwriting them.
		                    int current_row_index = Event_Details_Grid.Rows.Count;

		                    // Ten rows: distance, maximum speed, a blank separator, three
		                    // start-position rows, another blank separator and three end-position
		                    // rows.
		                    Event_Details_Grid.Rows.Add(10);


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip Total Distance In Meters";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_Total_Distance.ToString();
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip Maximal Speed";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_Max_Speed.ToString();
		                    current_row_index++;

		                    // Blank label and value cells act as a visual gap between groups.
		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = ""; 
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip Start GPS Latitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_Start_GPS.Latitude.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip Start GPS Longitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_Start_GPS.Longitude.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip Start GPS Date & Time";
		                    // The date and time row uses the position object's own ToString().
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_Start_GPS.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = "";
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip End GPS Latitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_End_GPS.Latitude.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip End GPS Longitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_End_GPS.Longitude.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Trip End GPS Date & Time";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Trip_End_GPS.ToString();
		                    current_row_index++;

		                }
                        Events_Map_Ctrl.Show_Map_Center_Only();
		            }
		            catch
		            {
		               
		            }

				}
	        }
        }
		/// <summary>
		/// Shows the common event fields, then the accident type, report type and the peak value on
		/// each of the X, Y and Z axes on five rows.
		/// </summary>
		private void Show_Safety_Accident_Event_Message_Details(Server_Message Message)
		{
	        if (Message != null)
	        {
                if( Message.Message_Details != null)
                {

		            try
		            {

		                Safety_Accident_Event Event_Message = (Safety_Accident_Event)Message.Message_Details;



		                if (Event_Message != null)
		                {
                            
		                    Set_Event_Description("Safety Accident Event");
			
					        Show_Event_Global_Fields(Message);

		                    // As in the trip handler, rows are appended after the global fields.
		                    int current_row_index = Event_Details_Grid.Rows.Count;

		                    Event_Details_Grid.Rows.Add(5);


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Accident Type";
		                    // The type codes are turned into readable text by Global_Functions
		                    // before being shown.
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Global_Functions.Get_Safety_Accident_Type_Description(Event_Message.Accident_Type);
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Accident Report Type";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Global_Functions.Get_Safety_Accident_Report_Type_Description(Event_Message.Accident_Report_Type);
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Accident Higest/Lowest Value On X";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Accident_Peak_On_X.ToString();
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Accident Higest/Lowest Value On Y";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Accident_Peak_On_Y.ToString();
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Accident Higest/Lowest Value On Z";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Accident_Peak_On_Z.ToString();
		                    current_row_index++;

		                }
                        Events_Map_Ctrl.Show_Map_Center_Only();
		            }
		            catch
		            {
		               
		            }

				}
	        }
        }
		/// <summary>
		/// Shows the common event fields, the filter error and the original and corrected
		/// positions, then centres the map on this event.
		/// </summary>
		private void Show_GPS_Debug_Message_Details(Server_Message Message)
		{
	        if (Message != null)
	        {
                if( Message.Message_Details != null)
                {

		            try
		            {

		                GPS_Debug_Message Event_Message = (GPS_Debug_Message)Message.Message_Details;



		                if (Event_Message != null)
		                {
                            
		                    Set_Event_Description("GPS Debug Event");
			
					        Show_Event_Global_Fields(Message);

		                    // Seven rows: filter description, three rows for the original position
		                    // and three for the corrected one.
		                    int current_row_index = Event_Details_Grid.Rows.Count;

		                    Event_Details_Grid.Rows.Add(7);

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "GPS Filter Error";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Global_Functions.Get_GPS_Debug_Filter_Description(Event_Message.Filter_Error_Bitmask);
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Original Pos Latitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Orignal_GPS.Latitude.ToString();
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Original Pos Longitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Orignal_GPS.Longitude.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Original Pos Date & Time";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Orignal_GPS.ToString();
		                    current_row_index++;



		                    // The rows labelled "Fixed" are filled from Last_Valid_GPS.
		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Fixed Pos Latitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Last_Valid_GPS.Latitude.ToString();
		                    current_row_index++;

		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Fixed Pos Longitude";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Last_Valid_GPS.Longitude.ToString();
		                    current_row_index++;


		                    Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Fixed Pos Date & Time";
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = Event_Message.Last_Valid_GPS.ToString();
		                    current_row_index++;

		                    // Unlike the other handlers here, this puts the event itself on the
		                    // map, identified by device IMEI and message reference number, and it
		                    // runs only when the cast produced a message.
		                    Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
		                }
		            }
		            catch
		            {
		               
		            }

				}
	        }
        }
		/// <summary>
		/// Shows the common event fields plus one row with the ignition state.
		/// </summary>
		private void Show_Ignition_Event_Message_Details(Server_Message Message)
		{
	        if (Message != null)
	        {
                if( Message.Message_Details != null)
                {

		            try
		            {

		                Ignition_Event ign_Event = (Ignition_Event)Message.Message_Details;

                        

		                if (ign_Event != null)
		                {
                            
		                    Set_Event_Description("Ignition Event");

				            Show_Event_Global_Fields(Message);

		                    // The single ignition row is appended after the global fields.
		                    int current_row_index = Event_Details_Grid.Rows.Count;

		                    Event_Details_Grid.Rows.Add(1);

				            Event_Details_Grid.Rows[current_row_index].Cells[0].Value = "Ignition New State";
		                    // The state text comes from the event object's own ToString().
		                    Event_Details_Grid.Rows[current_row_index].Cells[1].Value = ign_Event.ToString();
		                    current_row_index++;
			            }
		                // Ignition events leave the map showing only its centre.
		                Events_Map_Ctrl.Show_Map_Center_Only();
		            }
		            catch
		            {
		               
		            }

				}
	        }
        }
    }
}
