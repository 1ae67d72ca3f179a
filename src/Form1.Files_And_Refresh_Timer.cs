/*
 * Handles the form's file dialogs and its periodic refresh. Settings move between the parameters
 * grid and a file, either through AppSettings for .INI files or as one "ID@Value" line per
 * parameter for any other extension. Log files are read into Server_Incoming_Messages_List and
 * then drawn in one pass. Each timer tick shows connection statistics, drains the TCP or serial
 * side according to App_Working_Mode, then updates command progress and the RX/TX LEDs. Each
 * message taken from Client_Service or read from a log first goes through Try_To_Add_BlackBox_Data
 * and is then stored in Server_Incoming_Messages_List, which Add_All_Messages_To_GUI uses to
 * rebuild the event grid and map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ERM_Map_Ctrl;
using System.IO;
using BLE_Server.BLE2LIN;
using ERM_Map_Ctrl.Data_Structures.GSM_Location;

namespace BLE_Server
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes the parameters grid to a file the user picks, in the format chosen by its
        /// extension. Column 0 of each row is taken as the parameter ID and column 2 as its value;
        /// column 1 is not saved. A row that fails to convert is counted and skipped rather than
        /// aborting the save, so the file may hold fewer entries than the grid. A failure to create
        /// the file, or any throw outside the row loops, lands in the outer catch and shows a
        /// message box instead of the tool tip.
        /// </summary>
        private void Save_Server_Settings_Button_Click(object sender, EventArgs e)
        {             
            SaveFileDlg.Title = "Create Server Settings file";
            SaveFileDlg.DefaultExt = "INI";
            SaveFileDlg.FileName = "*.INI";
            SaveFileDlg.Filter = "INI File(*.INI)|*.INI| Regular File(*.SET)|*.SET";
            SaveFileDlg.FilterIndex = 0;
            SaveFileDlg.RestoreDirectory = true;
            // Any result other than Cancel goes ahead and writes the file.
            if (SaveFileDlg.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                try
                {
                    int Errors_Counter = 0;
                    // The extension test ignores case, so "a.ini" and "a.INI" both take the INI
                    // path; .SET and every other extension fall through to the plain-text format.
                    if (String.Compare(Path.GetExtension(SaveFileDlg.FileName), ".INI", true) == 0)
                    {
                        //Force To Save Server DATA To INI File.                        

                        List<Parameter_Object> Current_Server_Settings_List = new List<Parameter_Object>();

                        for (int i = 0; i < Parameters_Grid.RowCount; i++)
                        {
                            try
                            {
                                // An ID that is not a number, or lies outside 0..65535, throws
                                // here and is counted as an error. A null cell value converts to 0
                                // instead of throwing.
                                ushort Parameter_ID = Convert.ToUInt16(Parameters_Grid.Rows[i].Cells[0].Value);
                                // A null value cell becomes an empty string, so the parameter is
                                // still saved, with an empty value.
                                string Parameter_Value = Convert.ToString(Parameters_Grid.Rows[i].Cells[2].Value);
                                // The name argument is left empty; only ID and value come from the
                                // grid.
                                Current_Server_Settings_List.Add(new Parameter_Object(Parameter_ID, "", Parameter_Value));
                            }
                            catch
                            {
                                Errors_Counter++;
                            }
                        }

                        //Save Server Settings To INI_FILE.
                        if (!AppSettings.Save_Settings_To_INI_File(Current_Server_Settings_List, SaveFileDlg.FileName))
                        {
                            // A failed INI save counts as one error on top of any row errors.
                            Errors_Counter++;
                        }
                    }
                    else
                    {
                        // Opening the writer this way replaces any existing file, so the result
                        // holds only the current grid rows.
                        StreamWriter saving_stream = new StreamWriter(SaveFileDlg.FileName);
                        //Force To Save Server DATA To SERVER_SETTINGS File.
                        saving_stream.AutoFlush = true;
                        saving_stream.BaseStream.Position = 0;
                        for (int i = 0; i < Parameters_Grid.RowCount; i++)
                        {
                            try
                            {
                                ushort Parameter_ID = Convert.ToUInt16(Parameters_Grid.Rows[i].Cells[0].Value);                                
                                string Parameter_Value = Convert.ToString(Parameters_Grid.Rows[i].Cells[2].Value);

                                // Each parameter becomes one line, for example "12@5000" for ID 12
                                // and value 5000. Open_Server_Settings_Button_Click splits on the
                                // same '@' to read it back.
                                saving_stream.WriteLine(String.Format("{0}@{1}", Parameter_ID, Parameter_Value));
                            }
                            catch
                            {
                                Errors_Counter++;
                            }
                        }
                        // Closing releases the file before the result is reported.
                        saving_stream.Close();
                    }

                    // Row errors and a failed INI save are added together; any non-zero total
                    // gives an error tool tip that shows the count.
                    if (Errors_Counter > 0)
                    {
                        //Have Error
                        Show_Tool_Tip_Message(String.Format("Have {0} Errors ,While Try To Save Server Settings File", Errors_Counter), true);
                    }
                    else
                    {
                        //All OK
                        Show_Tool_Tip_Message("Successfuly Finish To Save Server Settings File.", false);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Have Error In File Saving " + ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Loads parameter values from a settings file into the parameters grid, using the two
        /// formats that Save_Server_Settings_Button_Click writes. Each value goes through
        /// Try_To_Set_Parameter_Value_On_GUI by ID, so parameters absent from the file keep their
        /// current grid values. Bad lines are counted rather than stopping the load. The window
        /// title names the file afterwards, even when errors were counted.
        /// </summary>
        private void Open_Server_Settings_Button_Click(object sender, EventArgs e)
        {
            OpenAFileDlg.Title = "Open Server Settings File";
            OpenAFileDlg.DefaultExt = "INI";
            OpenAFileDlg.FileName = "*.INI";
            OpenAFileDlg.Filter = "INI File(*.INI)|*.INI| Regular File(*.SET)|*.SET";
            if (OpenAFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int Errors_Counter = 0;
                // Same case-insensitive extension test as the save, so a file is read back in the
                // format it was written in.
                if (String.Compare(Path.GetExtension(OpenAFileDlg.FileName), ".INI", true) == 0)
                {
                    List<Parameter_Object> Server_Settings_List = AppSettings.Get_Settings_From_INI_File(OpenAFileDlg.FileName);
                    // A null list from the INI reader counts as one error and changes no grid
                    // value.
                    if (Server_Settings_List != null)
                    {
                        for (int i = 0; i < Server_Settings_List.Count; i++)
                        {
                            Try_To_Set_Parameter_Value_On_GUI(Server_Settings_List[i].Parameter_ID, Server_Settings_List[i].Parameter_Value);
                        }
                    }
                    else
                    {
                        Errors_Counter++;
                    }
                }
                else
                {
                    StreamReader Reader = new StreamReader(OpenAFileDlg.FileName);

                    Reader.BaseStream.Position = 0;
                    while (Reader.EndOfStream == false)
                    {
                        try
                        {
                            string Current_Row = Reader.ReadLine();
                            // Splitting "12@5000" gives ["12", "5000"]. A line such as "12@a@b"
                            // gives three pieces and only "a" is used. An empty line, or one with
                            // no '@', gives a single piece and is counted as an error.
                            string[] Data_Array = Current_Row.Trim().Split(new char[] { '@' });
                            if (Data_Array != null && Data_Array.Length >= 2)
                            {
                                // A non-numeric or out-of-range ID throws into the catch below and
                                // costs only that line.
                                ushort Parameter_ID = Convert.ToUInt16(Data_Array[0]);                                
                                string Parameter_Value = Data_Array[1];
                                Try_To_Set_Parameter_Value_On_GUI(Parameter_ID, Parameter_Value);
                            }
                            else
                            {
                                Errors_Counter++;
                            }
                        }
                        catch
                        {
                            Errors_Counter++;
                        }
                    }
                    Reader.Close();
                }

                //Update GUI.
                Parameters_Grid.Update();
                // Update followed by Refresh repaints the grid now, so the loaded values are drawn
                // at once.
                Parameters_Grid.Refresh();

                if (Errors_Counter > 0)
                {
                    //Have Error
                    Show_Tool_Tip_Message(String.Format("Have {0} Errors ,While Try To Open Server Settings File", Errors_Counter), true);
                }
                else
                {
                    //All OK
                    Show_Tool_Tip_Message("Successfuly Finish To Update Server Settings From File.", false);
                }

                // The title shows version 2.MINOR_VERSION.0 (for example 2.5.0 when MINOR_VERSION
                // is 5), followed by the full path of the file just read.
                this.Text = String.Format("BLE Server Version {0}.{1}.{2}  ,Current Settings File Name {3}", 2, MINOR_VERSION, 0, OpenAFileDlg.FileName);
            }
        }        

        /// <summary>
        /// Resets the shown data, then loads the messages stored in a log file. LogFile_Utils
        /// parses each line. Lines that parse to null or throw are skipped silently, with no error
        /// count or tool tip. Every parsed message goes through black box assembly and into
        /// Server_Incoming_Messages_List. The grid and map are then drawn once at the end by
        /// Add_All_Messages_To_GUI instead of once per line.
        /// </summary>
        private void Open_Log_File_Button_Click(object sender, EventArgs e)
        {
            OpenAFileDlg.Title = "Open Log File";
            OpenAFileDlg.DefaultExt = "Log";
            OpenAFileDlg.Filter = "Log File(*.Log)|*.LOG";
            OpenAFileDlg.FileName = "*.LOG";

            if (OpenAFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                StreamReader Log_Reader = new StreamReader(OpenAFileDlg.FileName);

                Log_Reader.BaseStream.Position = 0;

                // The reset happens only after the dialog was confirmed, so cancelling keeps the
                // current data.
                Reset_Data_From_GUI();
                
                while (Log_Reader.EndOfStream == false)
                {
                    try
                    {
                        string Current_Row = Log_Reader.ReadLine();

                        Server_Message Message = LogFile_Utils.Get_Server_Message_From_Log_File(Current_Row);
                        
                        if (Message != null)
                        {
                            // Packets are gathered before the message is stored. When the last
                            // packet of an accident arrives, the assembled black box message
                            // enters Server_Incoming_Messages_List just ahead of the packet that
                            // completed it.
                            Try_To_Add_BlackBox_Data(Message);
                            // Messages from a log are not added to Messages_List_To_Save_In_Log,
                            // unlike live TCP messages, so loading a log does not queue its rows
                            // for logging again.
                            Server_Incoming_Messages_List.Add(Message);
                        }
                    }
                    catch
                    {
                    }
                }
                Log_Reader.Close();

                //All Messages Already Recived And save , Need To Add All To GUI.
                Add_All_Messages_To_GUI();
            }
        }

        /// <summary>
        /// Lets the user pick a ZIP firmware package and loads it into DFU_Manager through
        /// BLE_FirmWare_Parser. The package counts as usable only when the parser returns true and
        /// DFU_Manager then reports valid data. Otherwise DFU_Manager is reset and the file and
        /// hardware fields are cleared, so no partly loaded firmware stays selected. Cancelling the
        /// dialog leaves the firmware chosen before in place.
        /// </summary>
        private void Choose_Firmware_File_Button_Click(object sender, EventArgs e)
        {
            // Filled by the parser through ref; it stays 0 unless the parser sets it.
            Byte Recieved_Hardware_Type = 0;

            OpenAFileDlg.Title = "Open File To Burn";
            OpenAFileDlg.DefaultExt = "ZIP";
            OpenAFileDlg.Filter = "Data To Burn File(*.ZIP)|*.ZIP";
            OpenAFileDlg.FileName = "*.ZIP";

            if (OpenAFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {                             
                //Now Try To Parse FirmWare File
                if (BLE_FirmWare_Parser.Try_To_Parse_ZIP_File(OpenAFileDlg.FileName, Prefrom_Hardware_Validation_CheckBox.Checked, ref DFU_Manager, ref Recieved_Hardware_Type) && DFU_Manager.Have_Valid_Data)
                {                    
                    //We Have Firmware File , Need To Send It To Device
                    Firmware_File_Result_Text_Box.Text = OpenAFileDlg.FileName;

                    // The same checkbox that was passed to the parser decides whether the returned
                    // hardware type is described here or the label reads "Unknown".
                    if (Prefrom_Hardware_Validation_CheckBox.Checked)
                    {
                        Result_DFU_Hardware_Type_Label.Text = Global_Functions.Get_Hardware_Type_Description(Recieved_Hardware_Type);
                    }
                    else
                    {
                        Result_DFU_Hardware_Type_Label.Text = "Unknown";
                    }
                }
                else
                {
                    //Bad File Structure.
                    DFU_Manager.Reset();
                    Firmware_File_Result_Text_Box.Text = "";
                    Result_DFU_Hardware_Type_Label.Text = "";
                    MessageBox.Show("Invalid Firmware File File Can't Process", "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                }
            }
        }

        /// <summary>
        /// Runs the periodic refresh in a fixed order. Statistics update on every tick; then the
        /// TCP side runs in server mode or the serial notifications in serial mode; then command
        /// progress and LEDs. In any other working mode neither communication step runs, but
        /// statistics, commands and LEDs still update. Each tick lowers the LED countdowns by one,
        /// so the timer interval sets how long a LED stays lit.
        /// </summary>
        private void On_Refresh_Data_Timer_Tick(object sender, EventArgs e)
        {            
            Process_Update_Communication_Statistics();

            if (App_Working_Mode == Application_Working_Modes_Enum.Application_Works_In_Server_Mode)
            {
                Process_TCP_Communication();
            }
            else if (App_Working_Mode == Application_Working_Modes_Enum.Application_Works_In_Serial_Comm_Mode)
            {
                Process_Serial_Communication();
            }
            Process_Update_Commands_Sending_Status_On_GUI();
            Process_Leds();
        }

        /// <summary>
        /// Drains every queued serial notification in one tick and shows each as a tool tip, in
        /// error style when the notification is flagged as an error. A notification that asks for
        /// disconnection stops the server operations. Null entries are dequeued and dropped. An
        /// exception shows a message box and ends this tick's draining; entries not yet dequeued
        /// stay queued for the next tick.
        /// </summary>
        private void Process_Serial_Communication()
        {
            try
            {
                if (Serial_Comm_Notifications_Queue != null && Serial_Comm_Notifications_Queue.Count > 0)
                {
                    while (Serial_Comm_Notifications_Queue.Count > 0)
                    {
                        Serial_Communication_Notification Current_Notification = Serial_Comm_Notifications_Queue.Dequeue();

                        if (Current_Notification != null)
                        {
                            if (Current_Notification.Is_Error_Notification)
                            {
                                Show_Tool_Tip_Message(Current_Notification.Message, true);
                            }
                            else
                            {
                                Show_Tool_Tip_Message(Current_Notification.Message, false);
                            }

                            if (Current_Notification.Is_Need_To_Prefrom_Disconnection)
                            {
                                Prefrom_Stop_Server_Operations();                             
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the server side on each tick. The raw traffic view is refreshed first, then
        /// every new message from Client_Service is processed. Each message goes to black box
        /// assembly, the grid, Server_Incoming_Messages_List and Messages_List_To_Save_In_Log, in
        /// that order. A per-message failure is skipped silently. Scrolling and repainting happen
        /// only when the batch is non-empty.
        /// </summary>
        private void Process_TCP_Communication()
        {
            try
            {
                Process_Update_Server_RowData_To_GUI();
                List<Object> New_Messages_List = Client_Service.Get_New_Messages_Recieved_From_Client();
                if (New_Messages_List != null && New_Messages_List.Count > 0)
                {
                    for (int j = 0; j < New_Messages_List.Count; j++)
                    {
                        try
                        {                            
                            // An item that is not a Server_Message throws InvalidCastException,
                            // caught below, so one bad item does not stop the batch; a null item
                            // passes the cast and is skipped by the check.
                            Server_Message Message = (Server_Message)New_Messages_List[j];
                            if (Message != null)
                            {
                                Try_To_Add_BlackBox_Data(Message);
                                // The message is shown before it is stored.
                                // Add_All_Messages_To_GUI later redraws only from the stored list,
                                // so a message missing from that list would vanish on the next
                                // redraw.
                                Try_To_Add_New_Message_To_GUI(Message);                                
                                Server_Incoming_Messages_List.Add(Message);
                                Messages_List_To_Save_In_Log.Add(LogFile_Utils.Get_Server_Message_To_Save_In_LOG(Message));
                            }
                        }
                        catch
                        {
                        }
                    }
                    //Scrool Down
                    if (Grid.RowCount > 0 && Scroll_CheckBox.Checked)
                    {
                        // Selecting the first cell of the last row scrolls the grid to the newest
                        // message, and its details are then shown. With the checkbox cleared, the
                        // user's current selection is kept.
                        Grid.CurrentCell = Grid.Rows[(Grid.RowCount) - 1].Cells[0];
                        Show_Event_Details_On_GUI();
                    }

                    Grid.Update();
                    Grid.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fades the RX and TX indicators using countdowns held by Enet3_Manager in serial mode, or
        /// by the BLE2Lin processor when the Bluetooth adaptor is active. Each tick lowers a
        /// non-zero countdown by one. A LED keeps its colour while the countdown is still above
        /// zero after the decrement and turns gray when it reaches zero. For example, a countdown
        /// of 3 shows green for two ticks and gray on the third, and is left alone afterwards. In
        /// server mode without an active adaptor, neither LED is touched.
        /// </summary>
        private void Process_Leds()
        {
            
            if(App_Working_Mode == Application_Working_Modes_Enum.Application_Works_In_Serial_Comm_Mode)
            {
                //Update Leds.
                if (Enet3_Manager.LED_RX_ON_TIMER > 0)
                {
                    Enet3_Manager.LED_RX_ON_TIMER--;
                    if (Enet3_Manager.LED_RX_ON_TIMER > 0)
                    {
                        Led_RX.BackColor = Color.LimeGreen;
                    }
                    else
                    {
                        Led_RX.BackColor = Color.Gray;
                    }
                }

                if (Enet3_Manager.LED_TX_ON_TIMER > 0)
                {
                    Enet3_Manager.LED_TX_ON_TIMER--;
                    if (Enet3_Manager.LED_TX_ON_TIMER > 0)
                    {
                        Led_TX.BackColor = Color.Orange;
                    }
                    else
                    {
                        Led_TX.BackColor = Color.Gray;
                    }
                }
            }
            else if(Is_Bluetooth_Adaptor_Active)
            {
                //Update Leds.
                if (BLE2Lin_PC_Interface.BLE2Lin_Processer.Led_RX > 0)
                {
                    BLE2Lin_PC_Interface.BLE2Lin_Processer.Led_RX--;
                    if (BLE2Lin_PC_Interface.BLE2Lin_Processer.Led_RX > 0)
                    {
                        Led_RX.BackColor = Color.LimeGreen;
                    }
                    else
                    {
                        Led_RX.BackColor = Color.Gray;
                    }
                }

                if (BLE2Lin_PC_Interface.BLE2Lin_Processer.Led_TX > 0)
                {
                    BLE2Lin_PC_Interface.BLE2Lin_Processer.Led_TX--;
                    if (BLE2Lin_PC_Interface.BLE2Lin_Processer.Led_TX > 0)
                    {
                        Led_TX.BackColor = Color.Orange;
                    }
                    else
                    {
                        Led_TX.BackColor = Color.Gray;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the raw traffic reported by Client_Service to Debug_View_Grid, one row per item.
        /// Column 0 holds the date-time string taken when the row is added, column 1 the direction
        /// and column 2 the data. Received items are drawn sky blue and sent items green, and both
        /// keep their colour when selected, on a dark gray background. After the batch, the last
        /// row is selected so the view follows the newest traffic.
        /// </summary>
        private void Process_Update_Server_RowData_To_GUI()
        {
            try
            {
                // When the call returns null or an empty list, the grid and its selection stay
                // untouched for this tick.
                List<Server_Row_Data_Object> Server_Debug_Data_List = Client_Service.Get_Server_Row_Data(100);
                if (Server_Debug_Data_List != null && Server_Debug_Data_List.Count > 0)
                {
                    for (int i = 0; i < Server_Debug_Data_List.Count; i++)
                    {
                        try
                        {
                            Server_Row_Data_Object Current_Row_Data = Server_Debug_Data_List[i];
                            // Null items get no row and are skipped silently.
                            if (Current_Row_Data != null)
                            {
                                
                                int Debug_Grid_Number_Of_Row = Debug_View_Grid.Rows.Add();
                                Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].Cells[0].Value = Global_Functions.Get_Current_DateTime_As_String();
                                Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].Cells[2].Value = Current_Row_Data.Message_Data;
                                if (Current_Row_Data.Is_Data_Recieved)
                                {
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].Cells[1].Value = "Server Recieved";
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].DefaultCellStyle.ForeColor = Color.DeepSkyBlue;
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].DefaultCellStyle.SelectionForeColor = Color.DeepSkyBlue;
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
                                }
                                else
                                {
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].Cells[1].Value = "Server Send";
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].DefaultCellStyle.ForeColor = Color.LimeGreen;
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].DefaultCellStyle.SelectionForeColor = Color.LimeGreen;
                                    Debug_View_Grid.Rows[Debug_Grid_Number_Of_Row].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(64, 64, 64);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    Debug_View_Grid.CurrentCell = Debug_View_Grid.Rows[(Debug_View_Grid.RowCount) - 1].Cells[0];
                    Debug_View_Grid.Update();
                    Debug_View_Grid.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows how many clients Client_Service reports as connected: green with the count when
        /// there is at least one, red with "No Device Connected" at zero. The server's running
        /// error total is shown beside it.
        /// </summary>
        private void Process_Update_Communication_Statistics()
        {
            int Current_Connected_Clients = Client_Service.Get_Total_Connected_Clients();
            if (Current_Connected_Clients > 0)
            {
                Device_Connected_To_Server_Label.Text = Current_Connected_Clients.ToString() + " Devices Connected";
                Device_Connected_To_Server_Label.ForeColor = Color.LimeGreen;
            }
            else
            {
                Device_Connected_To_Server_Label.Text = "No Device Connected";
                Device_Connected_To_Server_Label.ForeColor = Color.Red;
            }
            Total_Errors_Label.Text = "Total Errors: " + Client_Service.Total_Server_Errors_Cnt.ToString();
        }

        /// <summary>
        /// Mirrors Commands_Manager into Outgoing_Messages_Grid, one row per device command set,
        /// and does so only when the manager reports a change. A set with position -1 has no row
        /// yet: a row is added and its index is stored back on the set, so later updates rewrite
        /// that same row. Rows in this grid must therefore keep their indices. Parameter values a
        /// device returned are pushed into the parameters grid. Any exception ends the pass
        /// silently.
        /// </summary>
        private void Process_Update_Commands_Sending_Status_On_GUI()
        {
            if (Commands_Manager.Is_Have_Change_In_Any_Command_Status())
            {
                //Found change , Update GUI.
                try
                {
                    for (int i = 0; i < Commands_Manager.Devices_Commands.Count; i++)
                    {
                        //First , Need To Add New Command If There is.
                        if (Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI == -1)
                        {
                            //Need To Add Commands.
                            int Commands_Row = Outgoing_Messages_Grid.Rows.Add();
                            Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI = Commands_Row;

                            //Fill Row
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[0].Value = Commands_Manager.Devices_Commands[i].Device_IMEI;
                            // Columns are 0 IMEI, 1 command count, 2 sent successfully, 3 sent
                            // with error, 4 progress, 5 last sending time and 6 last response
                            // time. The status update below rewrites columns 1 to 6 in the same
                            // order.
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[1].Value = Commands_Manager.Devices_Commands[i].Commands_List.Count.ToString();
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[2].Value = Commands_Manager.Devices_Commands[i].Total_Commands_Succsessfully_Sent.ToString();
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[3].Value = Commands_Manager.Devices_Commands[i].Total_Commands_Sent_Have_Error.ToString();
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[4].Value = Commands_Manager.Devices_Commands[i].Get_Progress_Percentage();
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[5].Value = Commands_Manager.Devices_Commands[i].Get_Last_Sending_Time();
                            Outgoing_Messages_Grid.Rows[Commands_Row].Cells[6].Value = Commands_Manager.Devices_Commands[i].Get_Last_Response_Time();
                        }

                        if (Commands_Manager.Devices_Commands[i].Last_Parameters_Values_Recieved.Count > 0)
                        {
                            for (int j = 0; j < Commands_Manager.Devices_Commands[i].Last_Parameters_Values_Recieved.Count; j++)
                            {
                                // Values are matched to parameter grid rows by parameter ID and
                                // written as their ToString text.
                                Try_To_Set_Parameter_Value_On_GUI(Commands_Manager.Devices_Commands[i].Last_Parameters_Values_Recieved[j].Parameter_ID, Commands_Manager.Devices_Commands[i].Last_Parameters_Values_Recieved[j].ToString());
                            }
                            // Clearing after applying keeps the same values from being written
                            // again on a later changed tick.
                            Commands_Manager.Devices_Commands[i].Last_Parameters_Values_Recieved.Clear();
                            Parameters_Grid.Update();
                            Parameters_Grid.Refresh();
                        }

                        //Second , Update Status If Needed.
                        if (Commands_Manager.Devices_Commands[i].Have_Change_In_Command_Status)
                        {
                            // The flag is lowered before the row is rewritten, so each status
                            // change is drawn once.
                            Commands_Manager.Devices_Commands[i].Have_Change_In_Command_Status = false;

                            //Update Data.
                            Outgoing_Messages_Grid.Rows[Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI].Cells[1].Value = Commands_Manager.Devices_Commands[i].Commands_List.Count.ToString();
                            Outgoing_Messages_Grid.Rows[Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI].Cells[2].Value = Commands_Manager.Devices_Commands[i].Total_Commands_Succsessfully_Sent.ToString();
                            Outgoing_Messages_Grid.Rows[Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI].Cells[3].Value = Commands_Manager.Devices_Commands[i].Total_Commands_Sent_Have_Error.ToString();
                            Outgoing_Messages_Grid.Rows[Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI].Cells[4].Value = Commands_Manager.Devices_Commands[i].Get_Progress_Percentage();
                            Outgoing_Messages_Grid.Rows[Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI].Cells[5].Value = Commands_Manager.Devices_Commands[i].Get_Last_Sending_Time();
                            Outgoing_Messages_Grid.Rows[Commands_Manager.Devices_Commands[i].Commands_Set_Position_In_GUI].Cells[6].Value = Commands_Manager.Devices_Commands[i].Get_Last_Response_Time();
                        }
                    }
                    Outgoing_Messages_Grid.Update();
                    Outgoing_Messages_Grid.Refresh();                    
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Puts a marker on Events_Map_Ctrl for the message types handled here. GPS debug reports
        /// are converted by Global_Functions before adding. Parking events take their coordinates
        /// from the parking details and pass no time. Every other listed type uses the message's
        /// own LAT, LONG and EDT. Moving state events get a start/stop moving label and parking
        /// events a parking label; the rest share the location report label. Types not listed add
        /// nothing. A conversion failure is swallowed, and the grid row added before this call
        /// stays.
        /// </summary>
        private void Try_To_Add_Object_To_Map(Server_Message Message)
        {
            try
            {
                if (Message != null && Message.Message_Details != null)
                {
                    // The type comes from the details object rather than from
                    // Message.Message_Type. A details object that is not a
                    // Message_Details_Base_Object throws InvalidCastException here, and no marker
                    // is added.
                    byte Message_Type = ((Message_Details_Base_Object)Message.Message_Details).Get_Message_Type();
                    if (Message_Type == (byte)Message_Types_Enum.Gps_Debug_Location_Report_OK_Message)
                    {
                        //GPS_Debug_Message
                        Events_Map_Ctrl.Add_GPS_Debug_Location_To_Map(Global_Functions.Convert_GPS_Debug_Object(Message.Device_IMEI, (GPS_Debug_Message)(Message.Message_Details), Message.Message_Reference_Number));
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Absolute_Location_Report_Basic_Message)
                    {
                        //Absolute_Location_Report_Basic_Message
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Absolute_Location_Report_Extended_Message)
                    {
                        //Absolute_Location_Report_Extended_Message
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Power_Monitoring_Event)
                    {
                        //Power_Monitoring_Event
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Moving_State_Event)
                    {
                        //Moving_State_Event
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Device Start/Stop Moving Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Parking_State)
                    {
                        //Prking_State
                        Parking_Event_Message Parking_Data = (Parking_Event_Message)Message.Message_Details;
                        // Null is passed where the other branches pass the converted EDT time.
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Parking_Data.Parking_Latitude), Convert.ToDouble(Parking_Data.Parking_Longitude), null, "Prking Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Consolidated_Accident_Event)
                    {
                        //Consolidated_Accident_Event
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Accelerometer_Calibration_Event)
                    {
                        //Accelerometer_Calibration_Event
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Device_IBUTTON_Authorization_Failed)
                    {
                        //Device_IBUTTON_Authorization_Failed
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Device_IBUTTON_Periodic_Message)
                    {
                        //Device_IBUTTON_Periodic_Message
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Device_On_External_Power_Source_Event)
                    {
                        //Device_On_External_Power_Source_Event
                        Events_Map_Ctrl.Add_Regular_Location_To_Map(Message.Device_IMEI, Message.Message_Reference_Number, Convert.ToDouble(Message.LAT), Convert.ToDouble(Message.LONG), Global_Functions.Convert_GPS_Date_And_Time(Message.EDT), "Location Report Event");
                    }
                    
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps per-client data current from incoming messages. A version update message refreshes
        /// the client's version data. A power monitoring event stores its VBAT as text using the
        /// "0.000" format. Other types leave client data unchanged, and any failure is ignored.
        /// </summary>
        private void Try_To_Update_Server_Clients_List_Data_When_New_Message_Recieved(Server_Message Message)
        {
            try
            {
                if (Message != null && Message.Message_Details != null)
                {
                    byte Message_Type = ((Message_Details_Base_Object)Message.Message_Details).Get_Message_Type();
                    if (Message_Type == (byte)Message_Types_Enum.Device_Version_Update_Event)
                    {
                        //Devie_Version_Message
                        Server_Clients_Manager.Update_Client_Data_When_Version_Message_Recieved(Message.Device_IMEI, (Devie_Version_Message)Message.Message_Details);
                    }
                    else if (Message_Type == (byte)Message_Types_Enum.Power_Monitoring_Event)
                    {
                        Server_Clients_Manager.Update_Client_Last_Last_Battery_Voltage(Message.Device_IMEI, Global_Functions.Get_Decimal_Object_As_String(Message.VBAT, "0.000"));
                    }
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Collects the packets of an internal safety accident black box per device IMEI and turns
        /// a finished set into one Extended_BlackBox_Event message. Other message types pass
        /// through untouched. The new message takes IMEI, time stamp and reference number from the
        /// message carrying the last packet, and is both shown and stored in
        /// Server_Incoming_Messages_List. It is not queued for the log. The log keeps only the raw
        /// packets, and opening that log runs them through this method again to rebuild the black
        /// box.
        /// </summary>
        private void Try_To_Add_BlackBox_Data(Server_Message Message)
        {
            //Process Internal_Safety_Accident_BlackBox
            try
            {
                if (Message != null && Message.Message_Details != null)
                {
                    byte Message_Type = ((Message_Details_Base_Object)Message.Message_Details).Get_Message_Type();
                    if (Message_Type == (byte)Message_Types_Enum.Internal_Safety_Accident_BlackBox)
                    {
                        Internal_Safety_BlackBox_Data_Packet Current_Packet = (Internal_Safety_BlackBox_Data_Packet)Message.Message_Details;
                        if (Current_Packet != null)
                        {
                            //Found Internal_Safety_Accident_BlackBox Message From Current Client , Need To Check If Already Recieved Prev Packets From Current Client
                            int Clients_BlackBox_Position_Index = Get_Client_Position_Inside_BlackBoxes_Data_List(Message.Device_IMEI);

                            Try_To_Add_BlackBox_Packet_Into_BlackBox_Data_List(Clients_BlackBox_Position_Index, Current_Packet);

                            // Any non-zero Is_Last_Packet marks the set as complete.
                            if (Current_Packet.Is_Last_Packet > 0)
                            {
                                //Last Packet Recieved , Need Save BlackBox In Server As New Message.
                                Server_Message Converted_Message_From_BlackBox = new Server_Message();
                                //Update Message Data.
                                Converted_Message_From_BlackBox.Device_IMEI = Message.Device_IMEI;
                                Converted_Message_From_BlackBox.Message_TimeStamp = Message.Message_TimeStamp;
                                Converted_Message_From_BlackBox.Message_Reference_Number = Message.Message_Reference_Number;
                                Converted_Message_From_BlackBox.Message_Type = (byte)Message_Types_Enum.Extended_BlackBox_Event;
                                Converted_Message_From_BlackBox.Message_Row_Data = "Accident BlackBox Data";
                                // The entry must be wrapped before the RemoveAt below. After
                                // removal, the index would point at another device's entry or past
                                // the end of the list.
                                Converted_Message_From_BlackBox.Message_Details = new Client_BlackBox_Data_Object(Clients_BlackBox_List[Clients_BlackBox_Position_Index]);
                                
                                // Added to the grid directly. In the log path,
                                // Add_All_Messages_To_GUI clears and redraws from the stored list
                                // afterwards, so the message appears once either way.
                                Try_To_Add_New_Message_To_GUI(Converted_Message_From_BlackBox);                      
                                Server_Incoming_Messages_List.Add(Converted_Message_From_BlackBox);
                                // The device's next accident starts a black box of its own.
                                Clients_BlackBox_List.RemoveAt(Clients_BlackBox_Position_Index);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Feeds one X, Y, Z accelerometer sample to the charts. In regular view, each checked axis
        /// goes to its own chart: Accelerometer_X, Accelerometer_Y or Accelerometer_Z. In advanced
        /// view, all three values go to Accelerometer_X together, and 9999 is passed for each
        /// unchecked axis. From_File_Opening selects the AddPoint_When_Open_A_File variant, called
        /// with false, instead of AddPoint. Failures are ignored.
        /// </summary>
        private void Try_To_Add_Accelerometer_Data_To_GUI(Int16 X, Int16 Y, Int16 Z, bool From_File_Opening)
        {
            try
            {                
                //Add Accelerometer Data To GUI
                if (Regular_View_Mode_CheckBox.Checked)
                {                    
                    if (From_File_Opening)
                    {
                        //Add X Accelerometer
                        if (View_X_CheckBox.Checked)
                        {
                            Accelerometer_X.AddPoint_When_Open_A_File(X, false);
                        }

                        //Add Y Accelerometer
                        if (View_Y_CheckBox.Checked)
                        {
                            Accelerometer_Y.AddPoint_When_Open_A_File(Y, false);
                        }

                        //Add Z Accelerometer
                        if (View_Z_CheckBox.Checked)
                        {
                            Accelerometer_Z.AddPoint_When_Open_A_File(Z, false);
                        }
                    }
                    else
                    {
                        //Add X Accelerometer
                        if (View_X_CheckBox.Checked)
                        {
                            Accelerometer_X.AddPoint(X);
                        }

                        //Add Y Accelerometer
                        if (View_Y_CheckBox.Checked)
                        {
                            Accelerometer_Y.AddPoint(Y);
                        }

                        //Add Z Accelerometer
                        if (View_Z_CheckBox.Checked)
                        {
                            Accelerometer_Z.AddPoint(Z);
                        }
                    }
                }
                else
                {
                    //Advanced Mode
                    Int16 X_To_Plot = 9999;
                    Int16 Y_To_Plot = 9999;
                    Int16 Z_To_Plot = 9999;
                    //Add X Accelerometer
                    if (View_X_CheckBox.Checked)
                    {
                        X_To_Plot = X;
                    }

                    //Add Y Accelerometer
                    if (View_Y_CheckBox.Checked)
                    {
                        Y_To_Plot = Y;
                    }

                    //Add Z Accelerometer
                    if (View_Z_CheckBox.Checked)
                    {
                        Z_To_Plot = Z;
                    }
                    if (From_File_Opening)
                    {
                        // Advanced view always plots through the X chart, whichever axes are
                        // checked.
                        Accelerometer_X.AddPoint_When_Open_A_File(X_To_Plot, Y_To_Plot, Z_To_Plot, false);
                    }
                    else
                    {
                        Accelerometer_X.AddPoint(X_To_Plot, Y_To_Plot, Z_To_Plot);
                    }
                }

            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Registers the message's device, updates its client data, counts the message, and adds a
        /// grid row and map marker when the message passes both the type filter and the IMEI
        /// filter. The counter grows for every non-null message that gets this far, so the total
        /// label includes messages hidden by the filters. Any failure shows a message box; during
        /// Add_All_Messages_To_GUI that means one box for each failing message.
        /// </summary>
        private void Try_To_Add_New_Message_To_GUI(Server_Message Message)
        {
            try
            {
                if (Message != null)
                {
                    // The client list is redrawn only when this IMEI was not yet known.
                    if(Server_Clients_Manager.Try_To_Add_New_Client_Into_Clients_List(Message.Device_IMEI))
                    {
                        //Add Result New Client.
                        Update_GUI_With_Server_Client_List();
                    }

                    Try_To_Update_Server_Clients_List_Data_When_New_Message_Recieved(Message);

                    Total_Messages_Recieved++;

                    // A message that fails either filter gets neither a grid row nor a map marker,
                    // though it stays counted and stored.
                    if (Check_If_Need_To_Add_Message_To_GUI_According_To_Message_Type(Message.Message_Type) &&
                        Check_If_Need_To_Add_Message_To_GUI_According_To_Device_IMEI(Message.Device_IMEI))
                    {
                        //Add To Grid And Add Color As needed
                        int Event_Grid_Number_Of_Row = Grid.Rows.Add();
                        Grid.Rows[Event_Grid_Number_Of_Row].Cells[0].Value = Global_Functions.Get_TimeStamp_Object_As_String(Message.Message_TimeStamp);
                        Grid.Rows[Event_Grid_Number_Of_Row].Cells[1].Value = Message.Device_IMEI;
                        Grid.Rows[Event_Grid_Number_Of_Row].Cells[2].Value = Message.Message_Reference_Number.ToString();
                        Grid.Rows[Event_Grid_Number_Of_Row].Cells[3].Value = Global_Functions.Get_Message_Type_Description(Message.Message_Type);
                        Grid.Rows[Event_Grid_Number_Of_Row].Cells[4].Value = Message.Message_Row_Data;
                        // Column 5 stores the Server_Message object itself rather than text.
                        Grid.Rows[Event_Grid_Number_Of_Row].Cells[5].Value = Message;                        
                        Grid.Rows[Event_Grid_Number_Of_Row].DefaultCellStyle.ForeColor = Global_Functions.Get_Message_Type_Fore_Color(Message);

                        //Add Object To Map
                        Try_To_Add_Object_To_Map(Message);
                    }

                    Total_Messages_Recieved_Label.Text = ("Total Messages Recieved: " + Total_Messages_Recieved.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        // Set while the stored list is redrawn. A new client met in the redraw refreshes the client
        // list, whose reset of the IMEI filter must not start a second redraw inside this one.
        private bool Is_Adding_All_Messages_To_GUI = false;

        /// <summary>
        /// Rebuilds the event grid, event details, accident view, counter and map from
        /// Server_Incoming_Messages_List. Each stored message goes through
        /// Try_To_Add_New_Message_To_GUI, so the current type and IMEI filters are applied again
        /// and the counter is recounted from 0. A call made while a rebuild is already running
        /// returns at once and changes nothing.
        /// </summary>
        private void Add_All_Messages_To_GUI()
        {
            if (Is_Adding_All_Messages_To_GUI == true)
                return;
            Is_Adding_All_Messages_To_GUI = true;
            // Everything drawn from the stored list is cleared first, so the replay does not
            // duplicate rows or markers.
            Event_Details_Grid.Rows.Clear();
            Grid.Rows.Clear();
            Reset_Accident_From_GUI();
            Total_Messages_Recieved = 0;
            Total_Messages_Recieved_Label.Text = ("Total Messages Recieved: 0");
            Events_Map_Ctrl.Remove_All_PODs_From_Map();
            Set_Event_Description("");
            //Add Messages To GUI
            if (Server_Incoming_Messages_List != null && Server_Incoming_Messages_List.Count > 0)
            {
                for (int i = 0; i < Server_Incoming_Messages_List.Count; i++)
                {
                    Try_To_Add_New_Message_To_GUI(Server_Incoming_Messages_List[i]);
                }
            }
            // The flag is lowered only after every stored message has been replayed, so the next
            // call can rebuild again.
            Is_Adding_All_Messages_To_GUI = false;

            Grid.Update();
            Grid.Refresh();
        }
    }
}
