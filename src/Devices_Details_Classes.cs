/*
 * Holds per-device state for the server. Device_Details_Object carries one device's identity and
 * version strings, and Device_Commands_List tracks the commands queued for one device by IMEI. A
 * command is added to Commands_List, picked by Get_Next_Command_To_Send and marked as sent; it is
 * closed when a matching parameter, version or ACK message arrives. Closing always goes through
 * Do_Operations_While_Finish_To_Process_Command, which stamps the response, bumps the success or
 * error counter and moves the command from Commands_List to History_Commands_List. Incoming
 * messages are matched either by reference number or to the first waiting command of the right
 * type, and the matching methods return that command's reference number, or 0 when nothing
 * matched.
 */
using System;
using System.Collections.Generic;

namespace BLE_Server
{
    /// <summary>
    /// THis object will keep holden all details/version/data of device side from the moment that device send the details packet to the client
    /// </summary>
    public class Device_Details_Object
    {
        public string Device_IMEI;
        public string Software_Version;
        public string Hardware_Version;
        public string Device_MAC_Address;
        public string Modem_Version;
        public string SIM_Card_Number;
        public uint Settings_Bitmask;
        public string Last_Battery_Voltage;
        public string Device_Hardware_Type;
        public string Message_To_Show_On_ToolTip;

        /// <summary>
        /// Every string field starts as an empty string rather than null, and the bitmask starts as
        /// 0, so only the IMEI is known when the object is created.
        /// </summary>
        public Device_Details_Object(string _Device_IMEI)
        {
            Device_IMEI = _Device_IMEI;
            Software_Version = "";
            Hardware_Version = "";
            Device_MAC_Address = "";
            Modem_Version = "";
            SIM_Card_Number = "";
            Settings_Bitmask = 0;
            Last_Battery_Voltage = "";
            Device_Hardware_Type = "";
            Message_To_Show_On_ToolTip = "";
        }
    }

    /// <summary>
    /// This object will hold all commands that send to device. Last ACK messages recieved and compare with last command
    /// </summary>
    public class Device_Commands_List
    {
        public string Device_IMEI;
        /// <summary>
        /// Commands still pending, in the order they were added; a command leaves this list only
        /// through Do_Operations_While_Finish_To_Process_Command or Reset.
        /// </summary>
        public List<Command_To_Send_To_Device_Object> Commands_List;
        /// <summary>
        /// Finished commands, appended in the order they were closed, whether by ACK or NCK.
        /// </summary>
        public List<Command_To_Send_To_Device_Object> History_Commands_List;
        /// <summary>
        /// Every matched parameter read reply is appended here; Reset does not clear this list.
        /// </summary>
        public List<Parameter_Request_Message> Last_Parameters_Values_Recieved;
        public int Total_Commands_Succsessfully_Sent;
        public int Total_Commands_Sent_Have_Error;
        /// <summary>
        /// Set to -1 by Reset; nothing in this class reads it.
        /// </summary>
        public int Commands_Set_Position_In_GUI;
        public bool Have_Change_In_Command_Status;
        /// <summary>
        /// Null until the first send or response, otherwise a boxed DateTime that Get_Time_Stamp
        /// casts back.
        /// </summary>
        public object Last_Command_Sending_Time;
        public object Last_Command_Response_Time;

        public Device_Commands_List(string _Device_IMEI)
        {
            Device_IMEI = _Device_IMEI;
            Commands_List = new List<Command_To_Send_To_Device_Object>();
            History_Commands_List = new List<Command_To_Send_To_Device_Object>();
            Last_Parameters_Values_Recieved = new List<Parameter_Request_Message>();


            // Must come after the lists are created, because Reset calls Clear on them and would
            // throw on null lists; it also zeroes the counters, sets the GUI position to -1 and
            // nulls the times.
            Reset();
        }

        #region Commands Sending

        /// <summary>
        /// A null command is ignored and leaves the change flag untouched.
        /// </summary>
        public void Add_New_Command_To_Send(Command_To_Send_To_Device_Object Cmd)
        {
            if (Cmd != null)
            {
                Commands_List.Add(Cmd);
                Have_Change_In_Command_Status = true;
            }
        }

        /// <summary>
        /// The count is cast to 16 bits, so a count above 65535 wraps.
        /// </summary>
        public UInt16 Get_Total_Waiting_Messages_To_Send_To_Client()
        {
            return (UInt16)Commands_List.Count;
        }


        /// <summary>
        /// Returns a new list with history first and then pending commands, so finished commands
        /// come before waiting ones.
        /// </summary>
        public List<Command_To_Send_To_Device_Object> Get_All_Device_Commands()
        {
            List<Command_To_Send_To_Device_Object> All_Commands = new List<Command_To_Send_To_Device_Object>();

            All_Commands.AddRange(History_Commands_List);
            All_Commands.AddRange(Commands_List);

            return All_Commands;
        }

        /// <summary>
        /// Progress is the share of all commands that are finished. For 1 waiting out of 4 in
        /// total, 1/4*100 = 25, and 100 - 25 gives "75.0 %".
        /// </summary>
        public string Get_Progress_Percentage()
        {
            int Total_Commands = Commands_List.Count + History_Commands_List.Count;
            int Total_Waiting_Commands = Commands_List.Count;
            float Current_Persentage_Progress = 0;

            // With no commands at all a text is returned instead of a percentage, and with none
            // waiting the result is fixed at 100.0 %.
            if (Total_Commands == 0)
                return "No Commands To Send";
            if (Total_Waiting_Commands == 0)
                return "100.0 %";

            Current_Persentage_Progress = ((float)Total_Waiting_Commands / (float)Total_Commands) * 100;
            Current_Persentage_Progress = 100 - Current_Persentage_Progress;

            return Current_Persentage_Progress.ToString("0.0") + " %";
        }

        public string Get_Last_Sending_Time()
        {
            return Get_Time_Stamp(Last_Command_Sending_Time);
        }

        public string Get_Last_Response_Time()
        {
            return Get_Time_Stamp(Last_Command_Response_Time);
        }

        /// <summary>
        /// Formats as a four-digit year/month/day followed by hour:minute:second:millisecond, all
        /// zero-padded, with a colon before the milliseconds too. A null value, or any value that
        /// is not a boxed DateTime and so fails the cast, gives an empty string.
        /// </summary>
        public string Get_Time_Stamp(object Val)
        {
            try
            {
                if (Val != null)
                {
                    DateTime Time_Stamp = (DateTime)Val;

                    return string.Format("{0}/{1}/{2} {3}:{4}:{5}:{6}", Time_Stamp.Year.ToString("0000"), Time_Stamp.Month.ToString("00"), Time_Stamp.Day.ToString("00"),
                                        Time_Stamp.Hour.ToString("00"), Time_Stamp.Minute.ToString("00"), Time_Stamp.Second.ToString("00"), Time_Stamp.Millisecond.ToString("000"));
                }
            }
            catch
            { }

            return "";
        }

        /// <summary>
        /// Returns the first pending command, in list order, for which
        /// Global_Functions.Is_Finish_To_Process_Command returns false, or null if there is none;
        /// the command stays in the list.
        /// </summary>
        public Command_To_Send_To_Device_Object Get_Next_Command_To_Send()
        {
            for (int i = 0; i < Commands_List.Count; i++)
            {
                if (Global_Functions.Is_Finish_To_Process_Command(Commands_List[i]) == false)
                {
                    return Commands_List[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Linear search returning the index of the first pending command with this reference
        /// number, or -1; history is not searched, so a closed command is never found.
        /// </summary>
        private int Get_Command_Position_According_To_Command_Refernce_Number(UInt32 Command_Ref_Number)
        {
            for (int i = 0; i < Commands_List.Count; i++)
            {
                if (Commands_List[i].Command_Reference_Number == Command_Ref_Number)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Records that the command went out: it sets the status and sending time but leaves the
        /// command in the pending list, so the response handlers can still match it.
        /// </summary>
        public void Update_Command_Status_After_Finish_To_Send_it(UInt32 Command_Ref_Number, Command_To_Send_Status_Enum Status)
        {
            int Command_Pos = Get_Command_Position_According_To_Command_Refernce_Number(Command_Ref_Number);

            if (Command_Pos >= 0 && Commands_List.Count > 0)
            {
                Have_Change_In_Command_Status = true;
                Last_Command_Sending_Time = DateTime.Now;
                Commands_List[Command_Pos].Command_Status = Status;
                Commands_List[Command_Pos].Sending_Time = DateTime.Now;
            }
        }

        /// <summary>
        /// For a command that expects no reply: it stamps the sending time and then closes the
        /// command at once as acknowledged, moving it to history.
        /// </summary>
        public void Update_Command_Status_After_Finish_To_Send_it_With_No_Retries(UInt32 Command_Ref_Number)
        {
            int Command_Pos = Get_Command_Position_According_To_Command_Refernce_Number(Command_Ref_Number);

            if (Command_Pos >= 0 && Commands_List.Count > 0)
            {
                Commands_List[Command_Pos].Sending_Time = DateTime.Now;
                Last_Command_Sending_Time = DateTime.Now;
                Do_Operations_While_Finish_To_Process_Command(Command_Pos, "Command is acknowledged", Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK);
            }
        }

        /// <summary>
        /// Closes by reference number with the given response text and status; an unknown number
        /// gives position -1 and is ignored.
        /// </summary>
        public void Finish_To_Process_Command_According_To_Command_Refernce_Number(UInt32 Command_Ref_Number, string Response_Data, Command_To_Send_Status_Enum Status)
        {
            int Command_Pos = Get_Command_Position_According_To_Command_Refernce_Number(Command_Ref_Number);

            Do_Operations_While_Finish_To_Process_Command(Command_Pos, Response_Data, Status);
        }



        /// <summary>
        /// Matches the reply to the first pending read-parameter command that is waiting for a
        /// response and has the same parameter ID. The reply is stored and the command is closed as
        /// acknowledged with the message text. Returns that command's reference number, or 0 if no
        /// command matched.
        /// </summary>
        public UInt32 Process_Parameter_Request_Message_Recieved(Parameter_Request_Message Message_Recieved)
        {
            if (Message_Recieved != null && Commands_List.Count > 0)
            {
                for (int i = 0; i < Commands_List.Count; i++)
                {
                    if ((Commands_List[i].Command_Status == Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response) &&
                        (Commands_List[i].Command_Type == Commands_Types_Enum.Read_Parmeter_Value_Command) &&
                        (Message_Recieved.Parameter_ID == Commands_List[i].Command_Parameter_ID))
                    {
                        // Read before closing, because closing removes the entry and index i would
                        // then point at the next command.
                        UInt32 Command_Reference_Number = Commands_List[i].Command_Reference_Number;
                        Last_Parameters_Values_Recieved.Add(Message_Recieved);
                        Do_Operations_While_Finish_To_Process_Command(i, Message_Recieved.ToString(), Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK);
                        return Command_Reference_Number;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Any version reply closes the first pending read-version command that is waiting, without
        /// checking the message content; returns its reference number or 0.
        /// </summary>
        public UInt32 Process_Version_Message_Recieved(Devie_Version_Message Message_Recieved)
        {
            if (Message_Recieved != null && Commands_List.Count > 0)
            {
                for (int i = 0; i < Commands_List.Count; i++)
                {
                    if ((Commands_List[i].Command_Status == Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response) &&
                        (Commands_List[i].Command_Type == Commands_Types_Enum.Read_Device_Version_Command))
                    {
                        UInt32 Command_Reference_Number = Commands_List[i].Command_Reference_Number;
                        Do_Operations_While_Finish_To_Process_Command(i, Message_Recieved.ToString(), Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK);
                        return Command_Reference_Number;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Finds the pending command by the reference number carried in the ACK and handles it only
        /// while it is waiting for a response, dispatching on the command type. The reference
        /// number is returned only if the handler closed the command; otherwise, or on any
        /// exception, 0 is returned.
        /// </summary>
        public UInt32 Process_ACK_Message_Recieved(Device_ACK_Message Message_Recieved)
        {
            try
            {
                if (Message_Recieved != null)
                {
                    int Command_Pos = Get_Command_Position_According_To_Command_Refernce_Number(Message_Recieved.Original_Message_Refernce_Number);

                    if (Command_Pos >= 0 && Commands_List.Count > 0 && Commands_List[Command_Pos].Command_Status == Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response)
                    {
                        bool ACK_Process_Done = false;
                        // Captured before dispatch, since the handler removes the command from the
                        // list.
                        UInt32 Command_Reference_Number = Commands_List[Command_Pos].Command_Reference_Number;

                        switch (Commands_List[Command_Pos].Command_Type)
                        {
                            case Commands_Types_Enum.Set_Parmeter_Value_Command: ACK_Process_Done = Process_Set_Parameter_Value_ACK(Message_Recieved, Command_Pos); break;

                            case Commands_Types_Enum.Send_Firmware_Packet_Command: ACK_Process_Done = Process_Save_Firmware_Packet_ACK(Message_Recieved, Command_Pos); break;

                            default: ACK_Process_Done = Process_Regular_ACK(Message_Recieved, Command_Pos); break;
                        }

                        if (ACK_Process_Done == true)
                        {
                            return Command_Reference_Number;
                        }
                    }
                }
            }
            catch
            { }

            return 0;
        }

        /// <summary>
        /// The ACK must name the same parameter ID as the command. A save ACK closes it as
        /// acknowledged and a save NCK closes it as not acknowledged; any other result, or another
        /// parameter ID, returns false and leaves the command waiting.
        /// </summary>
        private bool Process_Set_Parameter_Value_ACK(Device_ACK_Message Message_Recieved, int Command_Position)
        {
            try
            {
                if (Message_Recieved != null && Commands_List[Command_Position].Command_Parameter_ID == Message_Recieved.Save_Parameter_ID)
                {
                    if (Message_Recieved.ACK_Result == (byte)Response_Command_Status.Save_Command_ACK)
                    {
                        Do_Operations_While_Finish_To_Process_Command(Command_Position, Global_Functions.Get_Response_Command_Status_Description(Message_Recieved.ACK_Result), Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK);
                        return true;
                    }
                    else if (Message_Recieved.ACK_Result == (byte)Response_Command_Status.Save_Command_NCK)
                    {
                        Do_Operations_While_Finish_To_Process_Command(Command_Position, Global_Functions.Get_Response_Command_Status_Description(Message_Recieved.ACK_Result), Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK);
                        return true;
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Every result other than New_Packet_Recieved is treated as a failure: the packet command
        /// is closed as NCK, and then all remaining firmware packet commands are closed too.
        /// Returns true for any non-null message.
        /// </summary>
        private bool Process_Save_Firmware_Packet_ACK(Device_ACK_Message Message_Recieved, int Command_Position)
        {
            try
            {
                if (Message_Recieved != null)
                {
                    Save_DFU_Packet_Result_Enum Packet_Result = (Save_DFU_Packet_Result_Enum)Message_Recieved.ACK_Result;
                    string Result_Description = Global_Functions.Get_Save_DFU_Packet_Response_Command_Status_Description(Packet_Result);

                    if (Packet_Result == Save_DFU_Packet_Result_Enum.New_Packet_Recieved)
                    {
                        Do_Operations_While_Finish_To_Process_Command(Command_Position, Result_Description, Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK);
                    }
                    else
                    {
                        Do_Operations_While_Finish_To_Process_Command(Command_Position, Result_Description, Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK);
                        // Runs after the current packet is already in history, so only the other
                        // queued packets are affected; each one also adds to the error count.
                        Reset_All_DFU_Commands_When_Get_NCK();
                    }
                    return true;
                }
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Only Command_OK counts as success; every other result code closes the command as NCK,
        /// with its description as the response data.
        /// </summary>
        private bool Process_Regular_ACK(Device_ACK_Message Message_Recieved, int Command_Position)
        {
            try
            {
                if (Message_Recieved != null)
                {
                    if (Message_Recieved.ACK_Result == (byte)Response_Command_Status.Command_OK)
                    {
                        Do_Operations_While_Finish_To_Process_Command(Command_Position, Global_Functions.Get_Response_Command_Status_Description(Message_Recieved.ACK_Result), Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK);
                    }
                    else
                    {
                        Do_Operations_While_Finish_To_Process_Command(Command_Position, Global_Functions.Get_Response_Command_Status_Description(Message_Recieved.ACK_Result), Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK);
                    }
                    return true;
                }
            }
            catch
            { }

            return false;
        }

        private void Reset_All_DFU_Commands_When_Get_NCK()
        {
            for (int i = 0; i < Commands_List.Count; i++)
            {
                if (Commands_List[i].Command_Type == Commands_Types_Enum.Send_Firmware_Packet_Command)
                {
                    Do_Operations_While_Finish_To_Process_Command(i, "Stop DFU Process When Get NCK", Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK);
                    // Closing removed element i, so the next command has moved into slot i, and
                    // stepping back keeps it from being skipped. Example: with packets at 0 and 1,
                    // closing 0 moves the second packet to 0, and i-- followed by i++ rechecks
                    // slot 0.
                    i--;
                }
            }
        }


        /// <summary>
        /// The one place a command is finished. It sets status, response time and data, and counts
        /// the command as a success only for Finish_To_Send_And_Get_ACK, with every other status
        /// counted as an error. It then appends the command to history and removes it from the
        /// pending list. Callers must not reuse the index afterwards, since later commands shift
        /// down by one, and any exception is swallowed.
        /// </summary>
        private void Do_Operations_While_Finish_To_Process_Command(int Command_Position, string Response_Data, Command_To_Send_Status_Enum Status)
        {
            try
            {
                // A position of -1, for a reference number not in the list, changes nothing.
                if (Commands_List.Count > 0 && Command_Position >= 0 && Command_Position < Commands_List.Count)
                {
                    Have_Change_In_Command_Status = true;
                    Last_Command_Response_Time = DateTime.Now;
                    Commands_List[Command_Position].Command_Status = Status;
                    Commands_List[Command_Position].Response_Time = DateTime.Now;
                    Commands_List[Command_Position].Response_Data = Response_Data;

                    if (Status == Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK)
                    {
                        Total_Commands_Succsessfully_Sent++;
                    }
                    else
                    {
                        Total_Commands_Sent_Have_Error++;
                    }

                    // Appended before RemoveAt, so the element at this index is still the closed
                    // command.
                    History_Commands_List.Add(Commands_List[Command_Position]);
                    Commands_List.RemoveAt(Command_Position);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Clears the pending and history lists and the counters; Last_Parameters_Values_Recieved
        /// and the IMEI are kept.
        /// </summary>
        public void Reset()
        {
            Commands_List.Clear();
            History_Commands_List.Clear();
            Total_Commands_Succsessfully_Sent = 0;
            Total_Commands_Sent_Have_Error = 0;
            Commands_Set_Position_In_GUI = -1;
            Have_Change_In_Command_Status = false;
            Last_Command_Sending_Time = null;
            Last_Command_Response_Time = null;
        }

        #endregion
    }
}
