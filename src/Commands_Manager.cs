/*
 * Keeps one outgoing-command queue per device IMEI and numbers every queued command with a shared,
 * wrapping reference number. Each Add_*_Message method finds or creates the device's queue, takes
 * the next reference number, asks Commands_Builder for the command text and queues a
 * Command_To_Send_To_Device_Object only if the text is non-empty.
 * Add_Message_To_Send_To_All_Clients fans one message type out to many IMEIs through those same
 * methods. The Try_To_Update_* and Get_* methods look up an existing queue without creating one
 * and hand the call to it. Init must run first, because every lookup walks Devices_Commands.
 */
using System;
using System.Collections.Generic;

namespace BLE_Server
{
    public static class Commands_Manager
    {
        #region Private Members
        /// <summary>
        /// Holds the next reference number to hand out. It starts at 1 and stays in the range
        /// 1..999999999, so 0 is never issued.
        /// </summary>
        private static uint Command_Refernce_Number;
        #endregion

        #region Public Members

        /// <summary>
        /// One Device_Commands_List per IMEI, found by a linear search in
        /// Get_Specific_Device_Commands. It is null until Init runs, and every Add_* method returns
        /// false while it is null.
        /// </summary>
        public static List<Device_Commands_List> Devices_Commands;

        #endregion

        #region PRIVATE Manager Functions
        /// <summary>
        /// Restarts numbering at 1 and replaces the list, which discards every queued command for
        /// every device.
        /// </summary>
        public static void Init()
        {
            Command_Refernce_Number = 1;
            Devices_Commands = new List<Device_Commands_List>();
        }
        #endregion

        #region PUBLIC Functions To Build Command Messages 
        /// <summary>
        /// Every Add_* method follows these steps. It finds or creates the device queue, takes a
        /// reference number, builds the command text, and queues the command only if the text is
        /// non-null and non-empty. Any exception inside the try is swallowed and turned into false.
        /// </summary>
        public static bool Add_Save_Parameter_In_Device_Message(string Device_IMEI, UInt16 Parameter_ID, object Parameter_Value)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    // Passing true creates the device's queue on first use, so an IMEI gets an
                    // entry even if building its command then fails.
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    // The number is taken before the build, so a failed or empty build still uses
                    // up a reference number and leaves a gap in the sequence.
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Save_Parameter_In_Device_Command(Device_IMEI, Next_Ref_Num, Parameter_ID, Parameter_Value);
                    // An empty or null result counts as a failed build, so the method returns
                    // false and queues nothing.
                    if (Command != null && Command != "")
                    {
                        // The same Next_Ref_Num goes to both the builder and the queued object,
                        // which keeps the command text and its queue entry under one reference.
                        // Parameter_ID is stored on the object here. The commands that have no
                        // parameter pass 0 in this place.
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Set_Parmeter_Value_Command, Parameter_ID, 1500, true));   
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds the command the same way as the save method, but queues it as a read with only
        /// the parameter ID and no value.
        /// </summary>
        public static bool Add_Read_Parameter_From_Device_Message(string Device_IMEI, UInt16 Parameter_ID)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command = Commands_Builder.Get_Read_Parameter_From_Device_Command(Device_IMEI, Next_Ref_Num, Parameter_ID);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Read_Parmeter_Value_Command, Parameter_ID, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Both UInt32 values and both flags are handed unchanged to the builder. The queued object
        /// gets 0 where the parameter ID would go.
        /// </summary>
        public static bool Add_Activate_Tracking_Mode_Message(string Device_IMEI, UInt32 Total_Time_Tracking_Mode_Active, UInt32 Time_Interval_To_Send_Location_Report, bool Send_Event_When_Module_Start, bool Send_Event_When_Module_Stop)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Activate_Tracking_Mode_Command(Device_IMEI, Next_Ref_Num, Total_Time_Tracking_Mode_Active, Time_Interval_To_Send_Location_Report, Send_Event_When_Module_Start, Send_Event_When_Module_Stop);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Activate_Tracking_Mode_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds and queues the command in the same way as the tracking-mode method, with one
        /// duration and three flags passed to the builder.
        /// </summary>
        public static bool Add_Activate_Moving_Stop_Mode_Message(string Device_IMEI, UInt32 Total_Time_Mode_Active, bool Send_Events_Imediatally, bool Send_Event_When_Module_Start, bool Send_Event_When_Module_Stop)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Activate_Moving_Stop_Mode_Command(Device_IMEI, Next_Ref_Num, Total_Time_Mode_Active, Send_Events_Imediatally, Send_Event_When_Module_Start, Send_Event_When_Module_Stop);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Activate_Moving_Stop_Mode_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds and queues a command that needs only the IMEI and the reference number.
        /// </summary>
        public static bool Add_Delete_Parking_DB_Message(string Device_IMEI)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Delete_Parking_DB_Command(Device_IMEI, Next_Ref_Num);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Delete_Parking_DB_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds and queues a command that needs only the IMEI and the reference number.
        /// </summary>
        public static bool Add_Turn_Off_Device_Message(string Device_IMEI)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();                    
                    string Command    = Commands_Builder.Get_Turn_Off_Device_Command(Device_IMEI, Next_Ref_Num);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Turn_Off_Device_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds and queues a command that needs only the IMEI and the reference number.
        /// </summary>
        public static bool Add_Leech_Operations_Message(string Device_IMEI)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Leech_Operations_Command(Device_IMEI, Next_Ref_Num);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Leech_operations_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds and queues a command that needs only the IMEI and the reference number.
        /// </summary>
        public static bool Add_Read_Version_Message(string Device_IMEI)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Read_Version_Command(Device_IMEI, Next_Ref_Num);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Read_Device_Version_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// This is the only Add_* method whose last constructor argument is a fixed false. The
        /// other fixed-argument methods pass true.
        /// </summary>
        public static bool Add_Prefrom_Reset_To_Device_Message(string Device_IMEI)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();                    
                    string Command    = Commands_Builder.Get_Prefrom_Reset_To_Device_Command(Device_IMEI, Next_Ref_Num);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Reset_Command, 0, 1500, false));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Builds and queues a command that needs only the IMEI and the reference number.
        /// </summary>
        public static bool Add_Request_Device_Location_Message(string Device_IMEI)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Request_Device_Location_Command(Device_IMEI, Next_Ref_Num);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Request_Location_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// File_Name goes only to the builder. The queued object keeps the built text, not the
        /// name.
        /// </summary>
        public static bool Add_Start_Fota_Message(string Device_IMEI, string File_Name)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();

                    string Command = Commands_Builder.Get_Start_Fota_Command(Device_IMEI, Next_Ref_Num, File_Name);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, null, Commands_Types_Enum.Start_Fota_Command, 0, 1500, true));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }


        /// <summary>
        /// Unlike the other methods, this one keeps the raw Command_Data on the queued object next
        /// to the built text. It passes 10000 where the others pass 1500. It also takes the final
        /// flag from the caller instead of fixing it.
        /// </summary>
        public static bool Add_Send_Firmware_Packet_Message(string Device_IMEI, byte[] Command_Data, bool Need_To_Wait_For_Command_Response)
        {
            if (Devices_Commands != null)
            {
                try
                {
                    int Device_Index  = Get_Specific_Device_Commands(Device_IMEI, true);
                    uint Next_Ref_Num = Get_Next_Refernce_Number();
                    string Command    = Commands_Builder.Get_Send_Firmware_Packet_Command(Device_IMEI, Next_Ref_Num, Command_Data);
                    if (Command != null && Command != "")
                    {
                        Devices_Commands[Device_Index].Add_New_Command_To_Send(new Command_To_Send_To_Device_Object(Device_IMEI, Next_Ref_Num, Command, Command_Data, Commands_Types_Enum.Send_Firmware_Packet_Command, 0, 10000, Need_To_Wait_For_Command_Response));
                        return true;
                    }
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Queues one message type for every IMEI in Clients_List, with Val1..Val4 unpacked per
        /// type. It returns true only when every client succeeded. A failure for one client does
        /// not stop the loop or undo commands already queued for the others. For example, with
        /// three clients where the second fails, the first and third still get their commands,
        /// Errors_Counter ends at 1 and the result is false.
        /// </summary>
        public static bool Add_Message_To_Send_To_All_Clients(List<string> Clients_List, Messages_Types_Enum Message_Type, object Val1 = null, object Val2 = null, object Val3 = null, object Val4 = null)
        {
            int Errors_Counter = 0;
            try
            {
                // A null or empty list returns false, because the success return sits inside this
                // check.
                if (Clients_List != null && Clients_List.Count > 0)
                {                    
                    for (int i = 0; i < Clients_List.Count; i++)
                    {
                        bool Message_Sended = false;
                        try
                        {
                            // A Messages_Types_Enum value with no case here leaves Message_Sended
                            // false, so it counts as an error for every client.
                            switch (Message_Type)
                            {
                                // Convert.ToUInt32 and Convert.ToBoolean turn a null object into 0
                                // and false, so omitted values become a zero duration or a cleared
                                // flag rather than an error.
                                case Messages_Types_Enum.ACTIVATE_TRACKING_MODE_MESSAGE:
                                    Message_Sended = Add_Activate_Tracking_Mode_Message(
                                            Clients_List[i],
                                            Convert.ToUInt32(Val1),
                                            Convert.ToUInt32(Val2),
                                            Convert.ToBoolean(Val3),
                                            Convert.ToBoolean(Val4));
                                    break;

                                case Messages_Types_Enum.ACTIVATE_MOVING_STOP_MODE_MESSAGE:
                                    Message_Sended = Add_Activate_Moving_Stop_Mode_Message(
                                            Clients_List[i],
                                            Convert.ToUInt32(Val1),
                                            Convert.ToBoolean(Val2),
                                            Convert.ToBoolean(Val3),
                                            Convert.ToBoolean(Val4));
                                    break;

                                case Messages_Types_Enum.TURN_OFF_DEVICE_MESSAGE:
                                    Message_Sended = Add_Turn_Off_Device_Message(
                                        Clients_List[i]);
                                    break;

                                case Messages_Types_Enum.LEECH_OPERATIONS_MESSAGE:
                                    Message_Sended = Add_Leech_Operations_Message(
                                        Clients_List[i]);
                                    break;

                                case Messages_Types_Enum.DELETE_PARKING_DB_MESSAGE:
                                    Message_Sended = Add_Delete_Parking_DB_Message(
                                        Clients_List[i]);
                                    break;

                                case Messages_Types_Enum.DEVICE_VERSION_MESSAGE:
                                    Message_Sended = Add_Read_Version_Message(
                                         Clients_List[i]);
                                    break;

                                case Messages_Types_Enum.DO_RESET_TO_DEVICE_MESSAGE:
                                    Message_Sended = Add_Prefrom_Reset_To_Device_Message(
                                        Clients_List[i]);
                                    break;

                                case Messages_Types_Enum.REQUEST_DEVICE_LOCATION_MESSAGE:
                                    Message_Sended = Add_Request_Device_Location_Message(
                                        Clients_List[i]);
                                    break;

                                // Val1 must fit in UInt16, or Convert throws OverflowException and
                                // the client is counted as failed. Val2 is passed to the builder
                                // unconverted.
                                case Messages_Types_Enum.SAVE_PARAMETER_MESSAGE:
                                    Message_Sended = Add_Save_Parameter_In_Device_Message(
                                        Clients_List[i],
                                        Convert.ToUInt16(Val1),
                                        Val2);
                                    break;

                                case Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE:
                                    Message_Sended = Add_Read_Parameter_From_Device_Message(
                                        Clients_List[i],
                                        Convert.ToUInt16(Val1));
                                    break;

                                // These are plain casts. A null Val2 throws when unboxed to bool
                                // and counts as a failure, while a null Val1 gets through as a
                                // null array. The values are converted again for each client, so a
                                // bad value fails every client.
                                case Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE:
                                    Message_Sended = Add_Send_Firmware_Packet_Message(
                                        Clients_List[i],
                                        (byte[])Val1,
                                        (bool)Val2);
                                    break;

                                case Messages_Types_Enum.MODEM_FOTA_MESSAGE:
                                    Message_Sended = Add_Start_Fota_Message(
                                        Clients_List[i],
                                        (string)Val1);
                                    break;
                            }
                        }
                        catch
                        {
                            // A thrown conversion or call counts here and then again below,
                            // because Message_Sended stays false. Only whether the total is zero
                            // matters.
                            Errors_Counter++;
                        }
                        if (Message_Sended == false)
                        {
                            Errors_Counter++;
                        }
                    }
                    // A single failed client anywhere in the list makes the whole call return
                    // false.
                    if(Errors_Counter == 0)
                    {
                        return true;
                    }
                }
            }
            catch
            {

            }
            return false;
        }
        #endregion

        #region PUBLIC Functions To Interact With Command Updates
        /// <summary>
        /// Passes an incoming ACK to the device's queue and returns whatever reference number that
        /// queue reports. It returns 0 for a null message, an unknown IMEI or an exception. Passing
        /// false means an unknown IMEI never creates a queue.
        /// </summary>
        public static uint Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(string Device_IMEI, Device_ACK_Message Message_Recieved)
        {
            uint Updated_Command_Ref = 0;
            try
            {
                if (Message_Recieved != null)
                {
                    int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                    // The range check also rejects the -1 that the lookup returns for an unknown
                    // IMEI.
                    if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                    {
                        Updated_Command_Ref = Devices_Commands[Device_Index].Process_ACK_Message_Recieved(Message_Recieved);
                    }
                }
            }
            catch
            {

            }
            return Updated_Command_Ref;
        }

        /// <summary>
        /// Follows the same lookup and 0-on-failure pattern as the ACK method, but for a parameter
        /// reply.
        /// </summary>
        public static uint Try_To_Update_Command_Status_When_Parameter_Request_Messsage_Recieved(string Device_IMEI, Parameter_Request_Message Message_Recieved)
        {
            uint Updated_Command_Ref = 0;
            try
            {
                if (Message_Recieved != null)
                {
                    int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                    if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                    {
                        Updated_Command_Ref = Devices_Commands[Device_Index].Process_Parameter_Request_Message_Recieved(Message_Recieved);
                    }
                }
            }
            catch
            {

            }
            return Updated_Command_Ref;
        }

        /// <summary>
        /// Follows the same lookup and 0-on-failure pattern as the ACK method, but for a version
        /// reply.
        /// </summary>
        public static uint Try_To_Update_Command_Status_When_Version_Messsage_Recieved(string Device_IMEI, Devie_Version_Message Message_Recieved)
        {
            uint Updated_Command_Ref = 0;
            try
            {
                if (Message_Recieved != null)
                {
                    int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                    if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                    {
                        Updated_Command_Ref = Devices_Commands[Device_Index].Process_Version_Message_Recieved(Message_Recieved);
                    }
                }
            }
            catch
            {

            }
            return Updated_Command_Ref;
        }

        /// <summary>
        /// Passes the final send status of one command to its device queue. An unknown IMEI or an
        /// exception is silently ignored.
        /// </summary>
        public static void Try_To_Update_Command_Status_After_Finish_To_Send_it(string Device_IMEI, uint Command_Ref_Number, Command_To_Send_Status_Enum Status)
        {
            try
            {
                int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                {
                    Devices_Commands[Device_Index].Update_Command_Status_After_Finish_To_Send_it(Command_Ref_Number, Status);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Follows the same pattern as the method above but calls the queue's no-retries update.
        /// The caller gets no result.
        /// </summary>
        public static void Try_To_Update_Command_Status_After_Finish_To_Send_it_With_No_Retries(string Device_IMEI, uint Command_Ref_Number)
        {
            try
            {
                int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                {
                    Devices_Commands[Device_Index].Update_Command_Status_After_Finish_To_Send_it_With_No_Retries(Command_Ref_Number);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns true as soon as any device queue reports a status change. It has no try block,
        /// so Init must have run first.
        /// </summary>
        public static bool Is_Have_Change_In_Any_Command_Status()
        {
            for (int i = 0; i < Devices_Commands.Count; i++)
            {
                if (Devices_Commands[i].Have_Change_In_Command_Status)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region PUBLIC Functions To Handle Waiting Commands
        /// <summary>
        /// Returns 0 both for an unknown IMEI and for a known device with nothing waiting.
        /// </summary>
        public static UInt16 Get_Total_Waiting_Messages_To_Send_To_Client(string Device_IMEI)
        {
            try
            {
                int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                {
                    return Devices_Commands[Device_Index].Get_Total_Waiting_Messages_To_Send_To_Client();
                }
            }
            catch
            {

            }
            return 0;
        }

        /// <summary>
        /// Returns null for an unknown IMEI, on an exception, or whenever the device queue itself
        /// returns null.
        /// </summary>
        public static Command_To_Send_To_Device_Object Get_Next_Command_To_Send(string Device_IMEI)
        {
            try
            {
                int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                {
                    return Devices_Commands[Device_Index].Get_Next_Command_To_Send();
                }
            }
            catch
            {

            }
            return null;
        }
        #endregion

        #region PUBLIC Functions To GUI
        /// <summary>
        /// Returns the device queue's full command list for display, or null when the IMEI has no
        /// queue.
        /// </summary>
        public static List<Command_To_Send_To_Device_Object> Get_Device_All_Commands_To_Show_In_GUI(string Device_IMEI)
        {
            try
            {
                int Device_Index = Get_Specific_Device_Commands(Device_IMEI, false);
                if (Device_Index >= 0 && Device_Index < Devices_Commands.Count)
                {
                    return Devices_Commands[Device_Index].Get_All_Device_Commands();                    
                }
            }
            catch
            {

            }
            return null;
        }
        #endregion


        #region Private Functions To Manage Commands
        /// <summary>
        /// Returns the current number and then advances the counter. For example, when the counter
        /// is 999999999, that value is returned and the increment to 1000000000 goes past the
        /// limit, so the counter resets to 1. Nothing here locks the counter.
        /// </summary>
        public static UInt32 Get_Next_Refernce_Number()
        {
            UInt32 Next_Ref_Num;
            Next_Ref_Num = Command_Refernce_Number;
            if (++Command_Refernce_Number > 999999999)
            {
                Command_Refernce_Number = 1;
            }
            return Next_Ref_Num;
        }

        /// <summary>
        /// Searches by exact, case-sensitive string equality and returns the first match. When the
        /// IMEI is missing, it either appends a new queue and returns its index, which is Count -
        /// 1, or returns -1. A new queue is added only when no match exists, so this method never
        /// creates a duplicate IMEI entry.
        /// </summary>
        static int Get_Specific_Device_Commands(string Device_IMEI, bool Add_If_Not_Exist)
        {
            for (int i = 0; i < Devices_Commands.Count; i++)
            {
                if (Devices_Commands[i].Device_IMEI == Device_IMEI)
                {
                    return i;
                }
            }
            if (Add_If_Not_Exist)
            {
                Devices_Commands.Add(new Device_Commands_List(Device_IMEI));
            }
            else
            {
                return -1;
            }
            return (Devices_Commands.Count - 1);

        }
        #endregion
    }
}
