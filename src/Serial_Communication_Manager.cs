/*
 * Runs one serial link to a device on a background worker that alternately reads incoming frames
 * and sends queued commands. Connect opens the port and starts the worker, and Init must run first
 * because it creates the port and the shared command state. Each cycle, the reader first tries to
 * match a complete frame to the command in flight and finish it. Then the sender moves that
 * command through a three-state cycle: pick it from Commands_Manager, send it, and wait for the
 * reply with retries. Errors become notifications, and an error notification also tears the link
 * down when a handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace BLE_Server
{
    public static class Serial_Communication_Manager
    {
        /// <summary>
        /// Handlers receive each notification and may run on the worker thread, because Process and
        /// its helpers raise notifications too.
        /// </summary>
        public delegate void Serial_Communication_Manager_Notifications_Handler(Serial_Communication_Notification Notification);

         #region Consts

        /// <summary>
        /// The retry check uses a strict greater-than against the count of sends made so far, so a
        /// command that keeps timing out is transmitted up to four times before it is dropped.
        /// </summary>
        private const int MAX_RETRIES_TO_SEND_MESSAGE = 3;
        private const int MAX_TIMEOUT_TO_WAIT_FOR_MESSAGE_RESPONE = 100;
        #endregion

        #region Fields

        /// <summary>
        /// Raised from Process_New_Notification, which also decides whether to disconnect, and only
        /// when this event has a subscriber.
        /// </summary>
        public static event Serial_Communication_Manager_Notifications_Handler On_Communication_Notification;

        /// <summary>
        /// Holds the command in flight, its send state, the retry count and the send timestamp. The
        /// reader and sender on the worker share it, and disconnect also resets it.
        /// </summary>
        private static Send_Commands_Manager_Object Serial_Commands_Manager;

        private static SerialPort Serial_Port;

        /// <summary>
        /// Used as the worker loop's run flag. Connect sets it to active before the thread starts,
        /// so the loop does not exit at once, and disconnect clears it to stop the loop.
        /// </summary>
        private static Serial_Communication_Status Serial_Communication_Status;

        /// <summary>
        /// Null whenever no worker is running, which Kill_Processing_Thread and
        /// Prefrom_Disconnect_Operations check before joining or aborting it.
        /// </summary>
        private static Thread Main_Process_Thread;
        #endregion
  
        #region Public Methods

        /// <summary>
        /// Must be called once before Connect or Disconnect, because both use Serial_Port and
        /// Serial_Commands_Manager without a null check. Only the baud rate is fixed here; the port
        /// name is given later by Connect.
        /// </summary>
        public static void Init()
        {
            Enet3_Manager.Start_Enet3_Manager();
            Serial_Port = new SerialPort();
            Serial_Commands_Manager = new Send_Commands_Manager_Object();
                       
            Serial_Communication_Status = Serial_Communication_Status.Communication_Not_Active;

            Main_Process_Thread = null;
            Serial_Port.BaudRate = 57600;
        }

        /// <summary>
        /// Returns true once the port is open and the worker has started. If opening fails, an
        /// error notification is raised, which also runs the disconnect steps when a handler is
        /// attached, and false is returned.
        /// </summary>
        public static Boolean Connect(String Comm_Name)
        {
            try
            {
                // A link still open is ended first, worker included, so one worker drives the port.
                if (Serial_Port.IsOpen)
                {
                    Prefrom_Disconnect_Operations();
                }
                // The port name is set only while the port is closed, which the check above
                // ensures.
                Serial_Port.PortName = Comm_Name;
                Serial_Port.Open();

                Main_Process_Thread = new Thread(Process);
                Serial_Communication_Status = Serial_Communication_Status.Communication_Active;
                Main_Process_Thread.Start();
                return true;
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true,true, exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Exceptions are turned into an error notification rather than thrown to the caller.
        /// </summary>
        public static void Disconnect()
        {
            try
            {
                Prefrom_Disconnect_Operations();
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true,true, exc.Message);
            }
        }
        #endregion

        #region Main Proccess Methods

        /// <summary>
        /// Loops every 10 ms while the status stays active. Reading comes before sending in each
        /// cycle, so a reply that finishes a command frees the state, and the next command can be
        /// picked in the same cycle.
        /// </summary>
        private static void Process()
        {
            String Error_Message="";
            while (Serial_Communication_Status == Serial_Communication_Status.Communication_Active)
            {
                try
                {
                    // If the port has closed under the worker, the loop ends, and the message is
                    // sent only after leaving the loop so the disconnect it triggers does not run
                    // mid-cycle.
                    if (Serial_Port.IsOpen)
                    {
                        Process_Messages_Reading();
                        Process_Messages_Sending();
                    }
                    else
                    {
                       Error_Message="Application Is Disconnected From Device(Serial)";
                       break;
                    }
                    
                }
                catch (System.Exception exc)
                {
                    // An exception in one cycle raises a notification that, with a subscriber,
                    // disconnects and ends this thread. Without a subscriber the loop just carries
                    // on.
                    Process_New_Notification(true,true, exc.Message);
                }
                Thread.Sleep(10);
            }
            if (Error_Message != "")
            {
                Process_New_Notification(true,true, Error_Message);
            }
        }

        /// <summary>
        /// Asks Enet3_Manager whether a full frame has arrived on the port and, if a command is
        /// awaiting a reply, picks the parser by that command's type. A parser returns false when
        /// the frame does not match, and the command then keeps waiting until its timeout.
        /// </summary>
        private static void Process_Messages_Reading()
        {
            try
            {
                if (Enet3_Manager.Process_Enet_Manager(Serial_Port))
                {
                    if (Serial_Commands_Manager.Send_Command_State != Send_Command_State_Enum.Not_Sending_Command)
                    {
                        Boolean Command_Finished = false;
                        if (Serial_Commands_Manager.Command_To_Send.Command_Type == Commands_Types_Enum.Read_Parmeter_Value_Command)
                        {
                            // Every parser reads the same shared buffer,
                            // Enet3_Manager.Incoming_Data_Buffer, which is only valid until
                            // Reset_Communication below.
                            Command_Finished = Try_To_Process_Load_Parameter_Response(Enet3_Manager.Incoming_Data_Buffer);
                        }
                        else if (Serial_Commands_Manager.Command_To_Send.Command_Type == Commands_Types_Enum.Set_Parmeter_Value_Command)
                        {
                            Command_Finished = Try_To_Process_Save_Parameter_Response(Enet3_Manager.Incoming_Data_Buffer);
                        }
                        else if (Serial_Commands_Manager.Command_To_Send.Command_Type == Commands_Types_Enum.Send_Firmware_Packet_Command)
                        {
                            Command_Finished = Try_To_Process_Firmware_Packet_Response(Enet3_Manager.Incoming_Data_Buffer);
                        }
                        else if (Serial_Commands_Manager.Command_To_Send.Command_Type == Commands_Types_Enum.Read_Device_Version_Command)
                        {
                            Command_Finished = Try_To_Process_Version_Response(Enet3_Manager.Incoming_Data_Buffer);
                        }
                        else
                        {
                            Command_Finished = Try_To_Process_Regular_ACK_Or_NCK_Response(Enet3_Manager.Incoming_Data_Buffer);
                        }
                        if (Command_Finished)
                        {
                            // The success message is raised only when no more commands for
                            // "Serial" are waiting. It carries no disconnect request, so the link
                            // stays open.
                            if (Commands_Manager.Get_Total_Waiting_Messages_To_Send_To_Client("Serial") == 0)
                            {
                                Process_New_Notification(false, false, "Successfully Finish To Send Command/s To Device Over Serial Communication");
                            }
                            Serial_Commands_Manager.Reset();
                        }
                    }
                    // The frame is cleared whether or not a command was pending or the parser
                    // accepted it, so a frame that arrives while idle, or one that does not match,
                    // is discarded.
                    Enet3_Manager.Reset_Communication();
                }
            }
            catch (System.Exception exc)
            {
                // The buffer is cleared before notifying, so a disconnect raised by the
                // notification leaves no half-read frame behind.
                Enet3_Manager.Reset_Communication();
                Process_New_Notification(true, true, exc.Message);
            }
        }

        /// <summary>
        /// Runs one step of the send cycle per call. The state moves from Not_Sending_Command to
        /// Send_Command_To_Client to Waiting_For_Command_ACK, and it returns to Not_Sending_Command
        /// on completion, on give-up or on a failed send.
        /// </summary>
        private static void Process_Messages_Sending()
        {
            try
            {

                switch (Serial_Commands_Manager.Send_Command_State)
                {
                    case Send_Command_State_Enum.Not_Sending_Command:
                        Process_Searching_For_Next_Command_To_Send_State();
                        break;
                    case Send_Command_State_Enum.Send_Command_To_Client:
                        Process_Send_Command_To_Client_State();
                        break;
                    case Send_Command_State_Enum.Waiting_For_Command_ACK:
                        Process_Waiting_For_Command_ACK_State();
                        break;
                }
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true,true, exc.Message);
            }
        }

        /// <summary>
        /// When Commands_Manager has a command for "Serial", it is stored with a zero retry count
        /// and sent at once in the same cycle instead of waiting for the next one.
        /// </summary>
        private static void Process_Searching_For_Next_Command_To_Send_State()
        {
            try
            {
                Command_To_Send_To_Device_Object Command = Commands_Manager.Get_Next_Command_To_Send("Serial");
                if (Command != null)
                {
                    Serial_Commands_Manager.Send_Command_State = Send_Command_State_Enum.Send_Command_To_Client;
                    Serial_Commands_Manager.Command_To_Send = Command;
                    Serial_Commands_Manager.Total_Retries_To_Send_Command = 0;
                    Process_Send_Command_To_Client_State();
                }
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true, true, exc.Message);
            }
        }

        /// <summary>
        /// A command that needs no reply is marked done in Commands_Manager and cleared right after
        /// sending. Otherwise the timestamp and retry count are set, and the state moves to
        /// waiting.
        /// </summary>
        private static void Process_Send_Command_To_Client_State()
        {
            try
            {
                if (Serial_Commands_Manager.Command_To_Send != null)
                {
                    if (Try_To_Send_Current_Command_To_Serial_Comm())
                    {
                        if (!Serial_Commands_Manager.Command_To_Send.Is_Need_To_Wait_For_Command_Response)
                        {
                            Commands_Manager.Try_To_Update_Command_Status_After_Finish_To_Send_it_With_No_Retries("Serial",Serial_Commands_Manager.Command_To_Send.Command_Reference_Number);
                            Serial_Commands_Manager.Reset();
                        }
                        else
                        {
                            Serial_Commands_Manager.Send_Command_State = Send_Command_State_Enum.Waiting_For_Command_ACK;
                            Serial_Commands_Manager.Command_Sent_TimeStamp = DateTime.Now;
                            // This counts sends, not failures. The first send makes it 1, and each
                            // resend after a timeout adds 1.
                            Serial_Commands_Manager.Total_Retries_To_Send_Command++;
                            Commands_Manager.Try_To_Update_Command_Status_After_Finish_To_Send_it("Serial",Serial_Commands_Manager.Command_To_Send.Command_Reference_Number, Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response);
                        }
                    }
                    else
                    {
                        // If the send fails or there is no data to send, the command is cleared
                        // from this manager with no status update made here.
                        Serial_Commands_Manager.Reset();
                    }
                }
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true, true, exc.Message);
            }
        }

        /// <summary>
        /// The timeout is measured against the command's own
        /// Maximal_Time_To_Wait_For_Command_Response. For example, with a 500 ms limit and a count
        /// of 2, a reply missing after 500 ms sets the state back to sending, and the next cycle
        /// resends it. At a count of 4, the command is dropped instead.
        /// </summary>
        private static void Process_Waiting_For_Command_ACK_State()
        {
            try
            {
                if (DateTime.Now.Subtract(Serial_Commands_Manager.Command_Sent_TimeStamp).TotalMilliseconds >= Serial_Commands_Manager.Command_To_Send.Maximal_Time_To_Wait_For_Command_Response)
                {
                    if (Serial_Commands_Manager.Total_Retries_To_Send_Command > MAX_RETRIES_TO_SEND_MESSAGE)
                    {
                        Serial_Commands_Manager.Reset();
                    }
                    else
                    {
                        Serial_Commands_Manager.Send_Command_State = Send_Command_State_Enum.Send_Command_To_Client;
                    }
                }
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true, true, exc.Message);
            }
        }

        /// <summary>
        /// Firmware packets need non-empty binary data, and other command types need a non-empty
        /// string. A command with neither sends nothing and returns false.
        /// </summary>
        private static Boolean Try_To_Send_Current_Command_To_Serial_Comm()
        {
            try
            {
                if (Serial_Commands_Manager.Command_To_Send != null)
                {
                    if (Serial_Commands_Manager.Command_To_Send.Command_Type == Commands_Types_Enum.Send_Firmware_Packet_Command)
                    {
                        if (Serial_Commands_Manager.Command_To_Send.Binary_Command_Data != null && Serial_Commands_Manager.Command_To_Send.Binary_Command_Data.Length > 0)
                        {
                            return Enet3_Manager.Send_Enet3_Binary_Command(Serial_Port, Serial_Commands_Manager.Command_To_Send.Binary_Command_Data, false);
                        }
                    }
                    else if (Serial_Commands_Manager.Command_To_Send.String_Command_Data != null && Serial_Commands_Manager.Command_To_Send.String_Command_Data != "")
                    {
                        return Enet3_Manager.Send_Enet3_Command(Serial_Port, Serial_Commands_Manager.Command_To_Send.String_Command_Data, false);
                    }
                }
            }
            catch (System.Exception exc)
            {
                Process_New_Notification(true, true, exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Accepts a frame whose first field is "3" and that has at least a parameter ID in field
        /// 1. Field 2, when present and non-empty, is the value. The device gets an ACK before
        /// Commands_Manager is updated.
        /// </summary>
        private static Boolean Try_To_Process_Load_Parameter_Response( List<Byte> Incoming_Data_Buffer)
        {
            try
            {
                List<String> Curr_Incoming_Data = Global_Functions.Get_Fixed_Data_List(Incoming_Data_Buffer, false);
                if (Curr_Incoming_Data != null && Curr_Incoming_Data.Count >= 2 && Curr_Incoming_Data[0] == "3")
                {
                    //Send ACK Back
                    Enet3_Manager.Send_Ack_Or_Nck(Serial_Port, true);

                    Parameter_Request_Message Res = new Parameter_Request_Message();
                    // Convert.ToUInt16 throws on text that is not a number in range. The empty
                    // catch below turns that into false, so the command keeps waiting.
                    Res.Parameter_ID = Convert.ToUInt16(Curr_Incoming_Data[1]);
                    if (Curr_Incoming_Data.Count >= 3 && Curr_Incoming_Data[2] != null && Curr_Incoming_Data[2] != "")
                    {
                        Res.Parameter_Value = Curr_Incoming_Data[2];
                    }
                    Commands_Manager.Try_To_Update_Command_Status_When_Parameter_Request_Messsage_Recieved("Serial",Res);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Needs a first field of "1" and at least six fields. Fields 6 to 9 are optional and
        /// filled in only when the count reaches them. For example, fields 1 to 4 of "2", "5", "1",
        /// "0" give a software version of "2.5" and a hardware version of "1.0".
        /// </summary>
        private static Boolean Try_To_Process_Version_Response(List<Byte> Incoming_Data_Buffer)
        {
            try
            {

                List<String> Curr_Incoming_Data = Global_Functions.Get_Fixed_Data_List(Incoming_Data_Buffer, false);
                if (Curr_Incoming_Data != null && Curr_Incoming_Data.Count >= 6 && Curr_Incoming_Data[0] == "1")
                {
                   
                    Enet3_Manager.Send_Ack_Or_Nck(Serial_Port, true);

                    Devie_Version_Message Res = new Devie_Version_Message();
                    Res.Software_Version = Curr_Incoming_Data[1]+"."+ Curr_Incoming_Data[2];
                    Res.Hardware_Version = Curr_Incoming_Data[3] + "." + Curr_Incoming_Data[4];
                    // Field 5 is parsed as an unsigned 32-bit number. A value that cannot be
                    // parsed fails the whole response, even though the ACK has already been sent
                    // above.
                    Res.Active_Modules_And_Applications_BitMask = Convert.ToUInt32(Curr_Incoming_Data[5]);
                    if (Curr_Incoming_Data.Count >= 7)
                    {
                        Res.Device_MAC_Address = Curr_Incoming_Data[6];
                    }
                    if (Curr_Incoming_Data.Count >= 8)
                    {
                        Res.Modem_Version = Curr_Incoming_Data[7];
                    }
                    if (Curr_Incoming_Data.Count >= 9)
                    {
                        Res.SIM_Card_Number = Curr_Incoming_Data[8];
                    }
                    if (Curr_Incoming_Data.Count >= 10)
                    {
                        Res.Device_Hardware_Type =Convert.ToByte(Curr_Incoming_Data[9]);
                    }
                    Commands_Manager.Try_To_Update_Command_Status_When_Version_Messsage_Recieved("Serial",Res);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Matches a first field of "4" with at least three fields. Field 1 is the result byte and
        /// field 2 the saved parameter ID. The reference number comes from the command in flight,
        /// not from the frame.
        /// </summary>
        private static Boolean Try_To_Process_Save_Parameter_Response(List<Byte> Incoming_Data_Buffer)
        {
            try
            {

                List<String> Curr_Incoming_Data = Global_Functions.Get_Fixed_Data_List(Incoming_Data_Buffer, false);
                if (Curr_Incoming_Data != null && Curr_Incoming_Data.Count >= 3 && Curr_Incoming_Data[0] == "4")
                {
                    //Send ACK Back
                    Enet3_Manager.Send_Ack_Or_Nck(Serial_Port, true);

                    Device_ACK_Message Res = new Device_ACK_Message();
                    Res.Original_Message_Refernce_Number = Serial_Commands_Manager.Command_To_Send.Command_Reference_Number;
                    Res.ACK_Result = Convert.ToByte(Curr_Incoming_Data[1]);
                    Res.Save_Parameter_ID = Convert.ToUInt16(Curr_Incoming_Data[2]);
                    Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved("Serial",Res);
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Handles every command type without its own parser. It matches a first field of "2" and
        /// takes the result from field 2, and field 1 is not read here.
        /// </summary>
        private static Boolean Try_To_Process_Regular_ACK_Or_NCK_Response(List<Byte> Incoming_Data_Buffer)
        {
            try
            {

                List<String> Curr_Incoming_Data = Global_Functions.Get_Fixed_Data_List(Incoming_Data_Buffer, false);
                if (Curr_Incoming_Data != null && Curr_Incoming_Data.Count >= 3 && Curr_Incoming_Data[0] == "2")
                {
                    //Send ACK Back
                    Enet3_Manager.Send_Ack_Or_Nck(Serial_Port, true);

                    Device_ACK_Message Res = new Device_ACK_Message();
                    Res.Original_Message_Refernce_Number = Serial_Commands_Manager.Command_To_Send.Command_Reference_Number;
                    Res.ACK_Result = Convert.ToByte(Curr_Incoming_Data[2]);
                    Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved("Serial",Res);
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Works on the raw bytes rather than the parsed fields. It needs at least seven bytes,
        /// with byte 5 equal to 2, and takes byte 6 as the result. Unlike the other parsers, it
        /// sends no ACK back to the device.
        /// </summary>
        private static Boolean Try_To_Process_Firmware_Packet_Response(List<Byte> Incoming_Data_Buffer)
        {
            try
            {
                if (Incoming_Data_Buffer != null && Incoming_Data_Buffer.Count >= 7 && Incoming_Data_Buffer[5] == 2)
                {
                    Device_ACK_Message Res = new Device_ACK_Message();
                    Res.Original_Message_Refernce_Number = Serial_Commands_Manager.Command_To_Send.Command_Reference_Number;
                    Res.ACK_Result = Incoming_Data_Buffer[6];
                    Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved("Serial",Res);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        
        #endregion

        #region Utilities Methods

        /// <summary>
        /// Always leaves Main_Process_Thread null afterwards, even if Join or Abort throws, so a
        /// later Connect starts from a clean state.
        /// </summary>
        private static void Kill_Processing_Thread()
        {
            try
            {
                if (Main_Process_Thread != null)
                {
                    // Waits only 1 ms before aborting; called from another thread, the worker has
                    // already had its time to leave the loop. When this runs on the worker itself,
                    // through an error notification, Join returns at once and Abort ends the
                    // current thread.
                    Main_Process_Thread.Join(1);
                    Main_Process_Thread.Abort();
                }
            }
            catch
            {
            }
            Main_Process_Thread = null;
        }

        /// <summary>
        /// Safe to reach from the worker itself through an error notification: the Join is skipped
        /// for the current thread, so the worker never waits on itself. When called from another
        /// thread, it waits up to one second.
        /// </summary>
        private static void Prefrom_Disconnect_Operations()
        {
            try
            {
                // The status is cleared first, and another thread waits for the worker to finish
                // its cycle and leave the loop before the port closes underneath it.
                Serial_Communication_Status = Serial_Communication_Status.Communication_Not_Active;
                if (Main_Process_Thread != null && Main_Process_Thread != Thread.CurrentThread)
                    Main_Process_Thread.Join(1000);
                Serial_Port.Close();
                // The command in flight is cleared without telling Commands_Manager, so its status
                // stays as last set there.
                Serial_Commands_Manager.Reset();
                Kill_Processing_Thread();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The disconnect runs only inside the subscriber check. With no handler attached, an error
        /// notification neither reports anything nor closes the link. The handler is called before
        /// the disconnect, so it sees the link still up.
        /// </summary>
        private static void Process_New_Notification(Boolean Is_Error_Notification,Boolean Is_Need_To_Prefrom_Disconnection, String Message)
        {
            if (On_Communication_Notification!=null)
            {
                On_Communication_Notification(new Serial_Communication_Notification(Is_Error_Notification,Is_Need_To_Prefrom_Disconnection, Message));
                if (Is_Need_To_Prefrom_Disconnection)
                {
                    Prefrom_Disconnect_Operations();
                }
            }
        }
        #endregion
    }
}
