using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BLE2Lin_PC_Interface;

namespace BLE_Server
{
    public partial class Form1
    {
        // Seconds of monitor mode asked for by the Start Monitor Mode cell: the value in the example
        // of Get_Activate_118_Monitor_Command.
        private const UInt16 MONITOR_MODE_TIME_SECONDS = 300;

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

        /// <summary>
        /// Hands every queued adaptor message to its method on the GUI thread. Connect and send
        /// requests leave the controls in their communication-active state, so a connected,
        /// disconnected or sent reply brings them back. An adaptor error and a lost port both end
        /// the session with their text: Prefrom_Disconnect_From_Bluetooth_Adaptor_Operations is the
        /// only error path the window has, and it is what frees the controls when a request fails.
        /// </summary>
        private void On_Bluetooth_Timer_Tick(object sender, EventArgs e)
        {
            while (true)
            {
                object Message;
                lock (Adaptor_Messages)
                {
                    if (Adaptor_Messages.Count == 0)
                    {
                        return;
                    }
                    Message = Adaptor_Messages.Dequeue();
                }

                switch (Message)
                {
                    case Adaptor_Version_Message Version_Message:
                        Is_Connected_To_Adaptor = true;
                        Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Connected_To_Adaptor);
                        Bluetooth_Adaptor_Version_Label.Text = "Adaptor Version: " + Version_Message.Version;
                        break;
                    case Advertising_Data_Message Advertising_Message:
                        Process_Adaptor_Advertising_Data_Message(Advertising_Message);
                        break;
                    case Device_Connected_Message Connected_Message:
                        Try_To_Add_New_Connected_Device_To_GUI(Connected_Message.BLE_Device);
                        Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Connected_To_Adaptor);
                        break;
                    case Device_Disconnected_Message Disconnected_Message:
                        Try_To_Remove_Connected_Device_From_GUI(Disconnected_Message.BLE_Device);
                        Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Connected_To_Adaptor);
                        break;
                    case Data_Sent_Message _:
                        Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Connected_To_Adaptor);
                        break;
                    case Data_Recieved_Message Data_Message:
                        if (View_Bluetooth_Row_Data_As_Text_CheckBox.Checked)
                        {
                            Add_Row_Data_To_GUI(Data_Message.BLE_Device.MAC_Address_Str, Global_Functions.Get_Binary_List_As_Text_String(Data_Message.Data), true);
                        }
                        else
                        {
                            Add_Row_Data_To_GUI(Data_Message.BLE_Device.MAC_Address_Str, Global_Functions.Get_Binary_List_As_Binary_String(Data_Message.Data), true);
                        }
                        break;
                    case Adaptor_Error_Message Error_Message:
                        Prefrom_Disconnect_From_Bluetooth_Adaptor_Operations(Error_Message.Error_Text);
                        break;
                    case Adaptor_Disconnected_Message Lost_Message:
                        Prefrom_Disconnect_From_Bluetooth_Adaptor_Operations(Lost_Message.Error_Text);
                        break;
                }
            }
        }

        private void Start_Bluetooth_Scan_Button_Click(object sender, EventArgs e)
        {
            BLE2Lin_Processer.Start_Scan();
        }

        private void Stop_Bluetooth_Scan_Button_Click(object sender, EventArgs e)
        {
            BLE2Lin_Processer.Stop_Scan();
        }

        /// <summary>
        /// Column 3 is the connect cell; a device that cannot be connected has it disabled (read
        /// only). As on a double click in the clients list, the controls wait for the reply.
        /// </summary>
        private void On_Adv_Grid_Cell_Click(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex == 3) && !Adv_Grid.Rows[e.RowIndex].Cells[3].ReadOnly)
            {
                BLE2Lin_Processer.Connect_To_Device(((BLE_Device_Details)Adv_Grid.Rows[e.RowIndex].Cells[5].Value).MAC_Address);
                Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Communication_Active);
            }
        }

        /// <summary>
        /// Columns 2 to 7 are the button cells Try_To_Add_New_Connected_Device_To_GUI writes; cell 8
        /// holds the row's device.
        /// </summary>
        private void On_Connected_Devices_Grid_Cell_Click(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            BLE_Device_Details Device = (BLE_Device_Details)Connected_Devices_Grid.Rows[e.RowIndex].Cells[8].Value;
            switch (e.ColumnIndex)
            {
                case 2:
                    Send_Command_To_Connected_Device(Device, Get_Bluetooth_Message_To_Send());
                    break;
                case 3:
                    Send_Command_To_Connected_Device(Device, Monitor_118_Device_Commands_Biulder.Get_Activate_118_Monitor_Command(MONITOR_MODE_TIME_SECONDS));
                    break;
                case 4:
                    Send_Command_To_Connected_Device(Device, Monitor_118_Device_Commands_Biulder.Get_Deactivate_118_Monitor_Command());
                    break;
                case 5:
                    Send_Command_To_Connected_Device(Device, Monitor_118_Device_Commands_Biulder.Get_Activate_Modem_Session_For_Monitor_Command());
                    break;
                case 6:
                    Send_Command_To_Connected_Device(Device, Monitor_118_Device_Commands_Biulder.Get_Activate_GPS_Session_For_Monitor_Command());
                    break;
                case 7:
                    BLE2Lin_Processer.Disconnect_From_Device(Device.MAC_Address);
                    break;
            }
        }

        private void Send_Message_To_All_Devices_Over_Bluetooth_Button_Click(object sender, EventArgs e)
        {
            List<byte> Message = Get_Bluetooth_Message_To_Send();
            foreach (DataGridViewRow Row in Connected_Devices_Grid.Rows)
            {
                Send_Command_To_Connected_Device((BLE_Device_Details)Row.Cells[8].Value, Message);
            }
        }

        private void Disconnect_From_All_Connected_Devices_Button_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow Row in Connected_Devices_Grid.Rows)
            {
                BLE2Lin_Processer.Disconnect_From_Device(((BLE_Device_Details)Row.Cells[8].Value).MAC_Address);
            }
        }

        private void Reset_Bluetooth_Data_From_GUI_Button_Click(object sender, EventArgs e)
        {
            Row_Data_Grid.Rows.Clear();
        }

        /// <summary>
        /// Writes the row data grid, one line per row: time, MAC, direction and data.
        /// </summary>
        private void Save_Bluetooth_Connected_Devices_Row_Data_Log_Button_Click(object sender, EventArgs e)
        {
            SaveFileDlg.Title = "Create Bluetooth Row Data Log file";
            SaveFileDlg.DefaultExt = "Log";
            SaveFileDlg.FileName = "*.Log";
            SaveFileDlg.Filter = "Bluetooth Row Data Log file(*.Log)|*.Log";
            if (SaveFileDlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                using (StreamWriter Writer = new StreamWriter(SaveFileDlg.FileName))
                {
                    foreach (DataGridViewRow Row in Row_Data_Grid.Rows)
                    {
                        Writer.WriteLine(String.Join(",", Row.Cells[0].Value, Row.Cells[1].Value, Row.Cells[2].Value, Row.Cells[3].Value));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Have Error In File Saving " + ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The message box read as text or as hex bytes, as the row data is viewed; an empty box (or
        /// hex that does not parse) gives null, which Send_Command_To_Connected_Device does not send.
        /// </summary>
        private List<byte> Get_Bluetooth_Message_To_Send()
        {
            if (View_Bluetooth_Row_Data_As_Text_CheckBox.Checked)
            {
                return Global_Functions.Get_List_From_String(Bluetooth_Message_TextBox.Text);
            }
            return Global_Functions.Get_Binary_Text_String_As_Binary_List(Bluetooth_Message_TextBox.Text);
        }
    }
}
