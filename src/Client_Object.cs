/*
 * Serves one connected device over TCP, one short cycle per call to Process. Each cycle checks
 * that the socket is still live and not idle. It then reads whatever bytes are waiting into a
 * reassembly buffer, cuts them into frames at carriage returns, and unescapes and checksum-checks
 * each frame. It answers keep-alives, handshakes and other text messages, and then moves a send
 * state machine one step; that machine carries one queued device command at a time. Partial frames
 * survive between cycles in Incoming_Data_Buffer, Last_Read_Data_Position and
 * Last_Pad_Byte_Recieved. Client_Real_ID and the handshake flag gate all command sending. Socket
 * errors close the connection and clear Active.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace BLE_Server
{
    /// <summary>
    /// Client_Service workers take an instance off the shared queue and call Process outside the
    /// queue lock. They requeue it only while Active, so a queued instance is worked by one worker
    /// at a time.
    /// </summary>
    public class Client_Object
    {
        //Public Members
        public TcpClient ClientSocket;
        /// <summary>
        /// Per-cycle results. The same object is cleared at the start of each live cycle and handed
        /// back by Process, so the caller must consume it before the next cycle.
        /// </summary>
        public Client_Process_Details Client_Process_Data;
        /// <summary>
        /// Idle timer: stamped at construction and whenever bytes are available to read.
        /// Check_If_Client_Is_Active closes the client once a minute passes with no bytes.
        /// </summary>
        public DateTime Last_Time_Read_Data_From_Client_Socket;

        //Private members
        private byte[] Incoming_Data_Buffer;

        /// <summary>
        /// A trailing 0x10, 0x24 or 0x2A stripped from the last decoded frame. The next read that
        /// finds bytes waiting writes it back in front of them; 0x00 means nothing is pending.
        /// </summary>
        public byte Last_Pad_Byte_Recieved;
        /// <summary>
        /// Cleared by Close_Client; once false, Process does nothing further and the worker stops
        /// requeuing the client.
        /// </summary>
        public bool Active;
        /// <summary>
        /// Capacity of Incoming_Data_Buffer: the socket's receive buffer size plus 10 bytes of
        /// slack.
        /// </summary>
        public int Max_Buffer_Size;
        /// <summary>
        /// Count of buffered bytes not yet cut into frames, and also the offset where the next read
        /// writes. Get_Fixed_Messages resets it to 0 or to the length of the leftover tail.
        /// </summary>
        public int Last_Read_Data_Position;
        public uint Log_File_Row_Counter;
        /// <summary>
        /// Empty until the first text message is parsed, then overwritten with field 0 of each
        /// parsed message. While empty, no commands are sent.
        /// </summary>
        public String Client_Real_ID;

        /// <summary>
        /// Holds the one command in flight, its send state, timestamp and send count.
        /// </summary>
        private Send_Commands_Manager_Object Send_Commands_Manager;

        /// <summary>
        /// Holds only the most recent caught exception message; each new one overwrites it.
        /// </summary>
        public String Last_Error;

        /// <summary>
        /// Incremented once per live cycle; as a UInt32 it wraps to 0 after 4294967295.
        /// </summary>
        public UInt32 Cycle_Number;

        /// <summary>
        /// Despite the name, stamped only at construction and when a handshake reply or ACK is
        /// sent. It starts the 300 ms gap before the next command may go out.
        /// </summary>
        public DateTime Last_Time_Message_Recieved;


        //C'tor
        public Client_Object(TcpClient New_TCP_Client)
        {
            ClientSocket = New_TCP_Client;
            Client_Process_Data = new Client_Process_Details();
            Last_Time_Read_Data_From_Client_Socket = DateTime.Now;
            // For example, a receive buffer size of 8192 gives Max_Buffer_Size 8202, and
            // Read_From_Client_Socket forces a flush once 8102 bytes are buffered.
            Max_Buffer_Size = ClientSocket.ReceiveBufferSize + 10;
            Incoming_Data_Buffer = new byte[Max_Buffer_Size];
            Send_Commands_Manager = new Send_Commands_Manager_Object();
            //Init values
            Last_Pad_Byte_Recieved = 0x00;
            Active = true;
            Last_Read_Data_Position = 0;
            Client_Real_ID = "";
            Last_Error = "";
            // From debug purpose
            Client_Process_Data.Client_Socket_Handler_ID = ClientSocket.Client.Handle.ToInt32();
            // The remote end point text is host:port; Get_Clean_Ip_Adress cuts at the last colon,
            // so "a.b.c.d:5000" becomes "a.b.c.d".
            Client_Process_Data.ClientIP = Get_Clean_Ip_Adress(ClientSocket.Client.RemoteEndPoint.ToString());
            //----------------------------------------
            Cycle_Number = 0;
            // Starting this at construction time means the first command waits at least 300 ms
            // after the object exists, as well as waiting for the handshake.
            Last_Time_Message_Recieved = DateTime.Now;
        }

        //Methods
        public Client_Process_Details Process()
        {
            // Every exception in a cycle is caught and kept in Last_Error, so a worker's loop
            // never sees one from here.
            try
            {
                // An inactive client gets no read, no send and no Clear, and the call just returns
                // the current Client_Process_Data.
                if (Active == true)
                {
                    // Fails when the socket reports closed or when no byte has arrived for a
                    // minute; either way the client is closed below.
                    if (Check_If_Client_Is_Active() == true)
                    {
                        Cycle_Number++;

                        // Cleared before reading, so what Process returns holds only this cycle's
                        // messages, row data and log lines. The handshake flag survives the clear.
                        Client_Process_Data.Clear();
                        //1. Recieving New messages from the server socket client
                        Process_Client_Reading();

                        //2. Sending Messages to this server socket client!
                        Process_Client_Sending();
                    }
                    else
                    { //otherwise close the client
                        // Sets Active false; the Client_Service worker then drops the client from
                        // its queue and decrements the connected count.
                        Close_Client();
                    }
                }
            }
            catch (Exception Ex)
            {
                Last_Error = Ex.Message;
            }
            // Returned even after a close or a caught exception; the caller gets the field itself,
            // not a copy.
            return Client_Process_Data;

        }

        private void Process_Client_Reading()
        {
            try
            {
                // Null when no bytes were waiting or the read failed; otherwise one entry per
                // complete frame found in the buffer.
                List<Fix_Message_Data> Incoming_Messages_List = Read_From_Client_Socket();
                if (Incoming_Messages_List != null)
                {
                    if (Incoming_Messages_List.Count > 0)
                    {
                        for (int i = 0; i < Incoming_Messages_List.Count; i++)
                        {
                            // Invalid frames (bad checksum, no '*', no known prefix) are passed
                            // over. Of the valid ones, only keep-alives and regular text messages
                            // lead to any action here.
                            if (Incoming_Messages_List[i].Message_Is_Valid == true)
                            {
                                if (Incoming_Messages_List[i].Message_Type == Fix_Messages_Types.Keep_Alive_Message)
                                {
                                    // The keep-alive reply is sent raw as three bytes ending in CR
                                    // LF, bypassing Send_String_To_Client, so it does not show in
                                    // the row data.
                                    Byte[] Keep_Alive_Response = new Byte[3];
                                    Keep_Alive_Response[0] = 0x3E;
                                    Keep_Alive_Response[1] = 0x0D;
                                    Keep_Alive_Response[2] = 0x0A;
                                    Send_Buffer_To_Client_Socket(Keep_Alive_Response);
                                }
                                else if (Incoming_Messages_List[i].Message_Type == Fix_Messages_Types.Regular_Text_Message)
                                {
                                    // Parses the text, may answer it and may end the wait for a
                                    // sent command, all within this same read step.
                                    Process_Incoming_Regular_Text_Message(Incoming_Messages_List[i]);
                                }

                            }
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                Last_Error = Ex.Message;
            }

        }


        private void Process_Client_Sending()
        {
            try
            {
                // Commands go out only after a device ID is known and the 101 handshake has been
                // answered. The handshake flag outlives Client_Process_Data.Clear, so commands go
                // out in the later cycles that follow the 300 ms gap.
                if (Client_Real_ID != "" && Client_Process_Data.Is_Prefrom_Handshake_With_Device == true)
                {
                    // Moves the send machine one step per cycle. From Not_Sending_Command it can
                    // pass straight into sending in the same cycle, while a resend after a timeout
                    // waits for the next cycle.
                    switch (Send_Commands_Manager.Send_Command_State)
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

            }
            catch (Exception Ex)
            {
                Last_Error = Ex.Message;
            }
        }

        private void Process_Searching_For_Next_Command_To_Send_State()
        {
            try
            {

                //This time protect us to not send data to fast to the device!
                if (DateTime.Now.Subtract(Last_Time_Message_Recieved).TotalMilliseconds >= 300)
                {
                    // Asks the shared command store for the next pending command for this device
                    // ID; null means nothing is waiting and the state stays Not_Sending_Command.
                    Command_To_Send_To_Device_Object Next_Command_To_Send = Commands_Manager.Get_Next_Command_To_Send(Client_Real_ID);
                    if (Next_Command_To_Send != null)
                    {
                        //Command need to be send to client
                        Send_Commands_Manager.Send_Command_State = Send_Command_State_Enum.Send_Command_To_Client;
                        Send_Commands_Manager.Command_To_Send = Next_Command_To_Send;
                        // The send counter starts fresh for each new command. It is raised on each
                        // send that needs a response, first send included.
                        Send_Commands_Manager.Total_Retries_To_Send_Command = 0;
                        // Sends at once rather than waiting for the next cycle, so a command goes
                        // out in the same cycle it is picked.
                        Process_Send_Command_To_Client_State();
                    }
                }
            }
            catch (Exception Ex)
            {
                Last_Error = Ex.Message;
            }
        }


        private void Process_Send_Command_To_Client_State()
        {
            try
            {
                // With no command loaded the state is left unchanged, so a later cycle will look
                // here again.
                if (Send_Commands_Manager.Command_To_Send != null)
                {

                    // False for a null or empty command string or a failed write. The write
                    // failure has already closed the socket, and the command is dropped by the
                    // Reset below.
                    if (Send_String_To_Client(Send_Commands_Manager.Command_To_Send.String_Command_Data) == true)
                    {
                        // A command that expects no reply is reported finished right after one
                        // successful write and the manager is reset, so the next cycle can look
                        // for another command.
                        if (Send_Commands_Manager.Command_To_Send.Is_Need_To_Wait_For_Command_Response == false)
                        {
                            Commands_Manager.Try_To_Update_Command_Status_After_Finish_To_Send_it_With_No_Retries(Client_Real_ID, Send_Commands_Manager.Command_To_Send.Command_Reference_Number);
                            Send_Commands_Manager.Reset();
                        }
                        else
                        {
                            // Moves to waiting and stamps the send time, which starts the 10
                            // second reply timer. The store is told the command now waits for a
                            // response, on the first send and again on every resend.
                            Send_Commands_Manager.Send_Command_State = Send_Command_State_Enum.Waiting_For_Command_ACK;
                            Send_Commands_Manager.Command_Sent_TimeStamp = DateTime.Now;
                            Send_Commands_Manager.Total_Retries_To_Send_Command++;
                            Commands_Manager.Try_To_Update_Command_Status_After_Finish_To_Send_it(Client_Real_ID, Send_Commands_Manager.Command_To_Send.Command_Reference_Number, Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response);
                        }
                    }
                    else
                    {
                        // A failed send drops the command locally with no status update to the
                        // command store.
                        Send_Commands_Manager.Reset();
                    }
                }

            }
            catch (Exception Ex)
            {
                Last_Error = Ex.Message;
                // An exception while sending also drops the command so the machine cannot stay
                // stuck in the sending state.
                Send_Commands_Manager.Reset();
            }
        }


        private void Process_Waiting_For_Command_ACK_State()
        {
            try
            {
                //Waiting for 10 seconds to the command response
                if (DateTime.Now.Subtract(Send_Commands_Manager.Command_Sent_TimeStamp).TotalSeconds >= 10)
                {
                    // Trace: sends at about 0, 10, 20 and 30 seconds raise the count to 1, 2, 3
                    // and 4. At about 40 seconds 4 > 3, so the command is dropped after four
                    // sends, with no status update to the store. A matching reply reference number
                    // ends the wait earlier through Process_Check_If_Finish_To_Send_Message.
                    if (Send_Commands_Manager.Total_Retries_To_Send_Command > 3)
                    {
                        Send_Commands_Manager.Reset();
                    }
                    else
                    {//Send the same command again
                        // Only the state changes here; the resend happens on the next cycle, which
                        // also restamps the send time and raises the count.
                        Send_Commands_Manager.Send_Command_State = Send_Command_State_Enum.Send_Command_To_Client;
                    }
                }
            }
            catch (Exception Ex)
            {
                Last_Error = Ex.Message;
            }
        }

        private void Process_Incoming_Regular_Text_Message(Fix_Message_Data Message)
        {
            if (Message != null)
            {
                if (Message.Message_Data != null)
                {
                    if (Message.Message_Data.Count > 0)
                    {
                        // Any parse or send failure below falls into the empty catch, so the
                        // message is dropped with no counters, GUI entry or reply. A failure at
                        // the type or reference conversion leaves Client_Real_ID unchanged.
                        try
                        {
                            //Parse Message Data
                            string Recieved_Str = System.Text.Encoding.Default.GetString(Message.Message_Data.ToArray());

                            // Fields 0, 1 and 2 are read here as device ID, message type and
                            // reference number; the parser receives the whole array for the rest.
                            string[] Parameters = Recieved_Str.Split(',');

                            Server_Message New_Server_Message = new Server_Message();
                            // The parser may set this to the reference number of the command the
                            // device is answering. Left at UInt32.MaxValue, it matches only a
                            // command whose reference number is that value.
                            UInt32 Recieved_Message_Reference_Number_To_remove = UInt32.MaxValue;
                            Write_Debug_Message("Get New Message From Device ==> " + Recieved_Str);


                            // Text with fewer than three comma-separated fields is ignored with no
                            // reply.
                            if (Parameters.Length >= 3)
                            {
                                //1.Update The Server Message Object and the Client Process Data
                                New_Server_Message.Device_IMEI = Parameters[0];
                                // Convert.ToByte throws for non-numeric text or values above 255,
                                // and Convert.ToUInt32 likewise for the next field, which sends
                                // the message to the catch.
                                New_Server_Message.Message_Type = Convert.ToByte(Parameters[1]);
                                New_Server_Message.Message_Reference_Number = Convert.ToUInt32(Parameters[2]);

                                // Runs before Client_Real_ID is set, so the parser sees the new
                                // message while the field still holds the previous device ID.
                                StarLink_Parser.Try_To_Parse_StarLink_Message_Recieved(Parameters, ref New_Server_Message, ref Recieved_Message_Reference_Number_To_remove);

                                //Check if this is the command that we wait for, and if so then reset!
                                Process_Check_If_Finish_To_Send_Message(Recieved_Message_Reference_Number_To_remove);
                                //--------
                                Client_Real_ID = New_Server_Message.Device_IMEI;
                                // Rebuilt from the decoded bytes, not the raw frame, so escape
                                // pairs appear once. The checksum is the computed one, which
                                // equals the received value because only valid frames reach here;
                                // for example 0x25 gives "*25".
                                New_Server_Message.Message_Row_Data = "$SLU" + Recieved_Str + "*" + Message.Message_Checksum.ToString("X2");
                                Client_Process_Data.Total_Regular_Messages_Recieved_Counter++;
                                Client_Process_Data.Messages_To_Show_In_GUI.Add(New_Server_Message);
                                Client_Process_Data.Messages_To_Write_In_Log.Add(new Log_File_Message_Details(New_Server_Message.Message_Row_Data, true));

                                //2.Get Next Referenece Number for ACK Response
                                //3.Check if need to send ACK response from G320 desvice

                                string Handshake_Response = "";
                                // A handshake gets a handshake reply and no ACK. The reply carries
                                // a new reference number from the command store plus the device's
                                // own reference number.
                                if (New_Server_Message.Message_Type == (byte)Messages_Types_Enum.HANDSHAKE_MESSAGE)
                                {
                                    Handshake_Response = Commands_Builder.Get_Handshake_Command(Client_Real_ID, Commands_Manager.Get_Next_Refernce_Number(), New_Server_Message.Message_Reference_Number);
                                    Send_String_To_Client(Handshake_Response);
                                    Client_Process_Data.Messages_To_Write_In_Log.Add(new Log_File_Message_Details(Handshake_Response, true));
                                    Client_Process_Data.Total_Ack_Messages_Sent_Counter++;
                                    // Setting this flag, together with a non-empty Client_Real_ID,
                                    // is what lets Process_Client_Sending start picking commands.
                                    Client_Process_Data.Is_Prefrom_Handshake_With_Device = true;
                                    // Restamped so the first command goes out no sooner than 300
                                    // ms after the handshake reply.
                                    Last_Time_Message_Recieved = DateTime.Now;

                                }
                                else if (Check_If_Need_To_Send_ACK_Response_To_Recieved_Message(New_Server_Message.Message_Type) == true)
                                {
                                    // Every other type except those excluded by
                                    // Check_If_Need_To_Send_ACK_Response_To_Recieved_Message gets
                                    // an ACK, built with a new reference number, the device's
                                    // reference number and true. The return value of the send is
                                    // not checked.
                                    string ACK_Response = Commands_Builder.Get_ACK_NCK_Command(Client_Real_ID, Commands_Manager.Get_Next_Refernce_Number(), New_Server_Message.Message_Reference_Number, true);
                                    Send_String_To_Client(ACK_Response);
                                    Client_Process_Data.Messages_To_Write_In_Log.Add(new Log_File_Message_Details(ACK_Response, true));
                                    Client_Process_Data.Total_Ack_Messages_Sent_Counter++;
                                    Last_Time_Message_Recieved = DateTime.Now;
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        private bool Check_If_Need_To_Send_ACK_Response_To_Recieved_Message(byte Message_Type)
        {
            // Only these two types get no reply; any other value, including types this code does
            // not otherwise know, is acknowledged.
            if ((Message_Type == (byte)Messages_Types_Enum.ACK_MESSAGE) || (Message_Type == (byte)Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void Process_Check_If_Finish_To_Send_Message(UInt32 Message_Refernce_Number_Finish_To_Process)
        {
            try
            {
                if (Send_Commands_Manager.Command_To_Send != null)
                {
                    // Resets in whatever state the machine is in, including a pending resend after
                    // a timeout, so a late reply still ends the command.
                    if (Message_Refernce_Number_Finish_To_Process == Send_Commands_Manager.Command_To_Send.Command_Reference_Number)
                    {
                        Send_Commands_Manager.Reset();
                    }
                }
            }
            catch
            {

            }

        }



        //Adding Server Row data to Client_Process_Data
        private void Update_Server_Row_Data(String Data, bool Is_Data_Recieved)
        {
            if (Is_Data_Recieved == true)
            {
                Client_Process_Data.Server_Row_Data_List.Add(new Server_Row_Data_Object(Data, true));
            }
            else
            {
                Client_Process_Data.Server_Row_Data_List.Add(new Server_Row_Data_Object(Data, false));
            }
        }


        private List<Fix_Message_Data> Read_From_Client_Socket()
        {
            int Bytes_To_Read = 0;
            int Bytes_Read = 0;
            string Server_RowData_Message = "";

            try
            {
                // With nothing waiting, the idle timer is not restamped and null is returned, so a
                // silent socket reaches the one-minute limit.
                if (ClientSocket.Available > 0)
                {
                    Last_Time_Read_Data_From_Client_Socket = DateTime.Now;

                    // The stripped pad byte goes at the current end of buffered data, ahead of the
                    // bytes about to be read, and the write offset moves past it.
                    if (Last_Pad_Byte_Recieved != 0x00)
                    {//Add the Pad Byte to the buffer for correct data!
                        Incoming_Data_Buffer[Last_Read_Data_Position] = Last_Pad_Byte_Recieved;
                        Last_Pad_Byte_Recieved = 0x00;
                        Last_Read_Data_Position++;
                    }


                    // Reads no more than the free space or the bytes waiting, so Read has data
                    // ready. Example: with 6 bytes buffered and 50 waiting, Bytes_To_Read is
                    // min(Max_Buffer_Size - 6, 50) = 50, written from index 6.
                    Bytes_To_Read = Max_Buffer_Size - Last_Read_Data_Position;
                    if (Bytes_To_Read > ClientSocket.Available)
                    {
                        Bytes_To_Read = ClientSocket.Available;
                    }
                    // Read may return fewer bytes than asked; the loop below uses Bytes_Read, not
                    // Bytes_To_Read.
                    Bytes_Read = ClientSocket.GetStream().Read(Incoming_Data_Buffer, Last_Read_Data_Position, Bytes_To_Read);
                    // Walks only the new bytes, so a re-inserted pad byte is not in the row text.
                    // Convert.ToChar maps each byte 0-255 to the char with the same code.
                    for (int i = 0; i < Bytes_Read; i++)
                    {
                        try
                        {
                            Server_RowData_Message = Server_RowData_Message + Convert.ToChar(Incoming_Data_Buffer[Last_Read_Data_Position]);
                        }
                        catch
                        {
                        }
                        Last_Read_Data_Position++;

                    }

                    // One row-data entry per read holds exactly the bytes this read returned,
                    // before any framing.
                    Update_Server_Row_Data(Server_RowData_Message, true);
                    Client_Process_Data.Total_Bytes_Recieved_Cnt = Client_Process_Data.Total_Bytes_Recieved_Cnt + Bytes_Read;

                    // Within 100 bytes of capacity, Get_Fixed_Messages is told to flush; if no CR
                    // is in the buffer, everything buffered is parsed as one frame and discarded.
                    if (Last_Read_Data_Position >= (Max_Buffer_Size - 100))
                    {
                        return Get_Fixed_Messages(true);
                    }
                    else
                    {
                        return Get_Fixed_Messages(false);
                    }

                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                Write_Debug_Message("Reading Data Exception 1");
                Close_Client();
            }
            catch (System.IO.IOException)
            {
                Write_Debug_Message("Reading Data Exception 2");
                Close_Client();
            }
            catch (System.ArgumentNullException)
            {
                Write_Debug_Message("Reading Data Exception 3");
                Close_Client();
            }
            catch (System.ObjectDisposedException)
            {
                Write_Debug_Message("Reading Data Exception 4");
                Close_Client();
            }
            catch (Exception)
            {
                Write_Debug_Message("Reading Data Exception 1");
                Close_Client();
            }

            // Reached when no bytes were waiting or after any exception; every caught exception
            // has closed the client first.
            return null;
        }


        //Sending to client
        public bool Send_Buffer_To_Client_Socket(Byte[] Buffer_To_Send)
        {
            try
            {
                // An empty buffer returns false without closing the client; only a failed write
                // closes it.
                if (Buffer_To_Send.Length > 0)
                {
                    ClientSocket.GetStream().Write(Buffer_To_Send, 0, Buffer_To_Send.Length);
                    return true;
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                Write_Debug_Message("Sending Data Exception 1");
                Close_Client();
            }
            catch (System.IO.IOException)
            {
                Write_Debug_Message("Sending Data Exception 2");
                Close_Client();
            }
            catch (System.ArgumentNullException)
            {
                Write_Debug_Message("Sending Data Exception 3");
                Close_Client();
            }
            catch (System.ObjectDisposedException)
            {
                Write_Debug_Message("Sending Data Exception 4");
                Close_Client();
            }
            catch (Exception)
            {
                Write_Debug_Message("Sending Data Exception 6");
                Close_Client();
            }

            // False after any caught exception, and by then the socket is closed and Active is
            // false.
            return false;
        }

        private bool Send_String_To_Client(string Data)
        {
            try
            {
                if (Data != null)
                {
                    if (Data != "")
                    {
                        // Recorded as outgoing row data before the write, so it appears there even
                        // if the write then fails.
                        Update_Server_Row_Data(Data, false);
                        Write_Debug_Message("Real Sending Message ==> " + Data);
                        // Code page 28591 is ISO-8859-1: each char up to U+00FF becomes one byte
                        // of the same value, and chars above that become '?'.
                        if (Send_Buffer_To_Client_Socket(System.Text.Encoding.GetEncoding(28591).GetBytes(Data)) == true)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                Close_Client();
            }
            return false;
        }


        /// <summary>
        /// Decodes one frame, the bytes from Original_Start_Data_Position up to but not including
        /// Original_End_Data_Position, where the end is the CR that closed it.
        /// </summary>
        private Fix_Message_Data Get_Message_Details(int Original_Start_Data_Position, int Original_End_Data_Position)
        {
            Fix_Message_Data Message = new Fix_Message_Data();
            int Message_Start_Data_Position = -1;
            int End_Data_Position = -1;
            byte CheckSum_Value = 0;

            // An empty or reversed range returns the message as constructed, with no type or
            // validity set here.
            if (Original_End_Data_Position > Original_Start_Data_Position)
            {
                //1. Check for keep ALive Message
                if ((Original_End_Data_Position - Original_Start_Data_Position) == 1)
                {
                    // A frame of exactly one byte with this value is a keep-alive and needs no
                    // checksum.
                    if (Incoming_Data_Buffer[Original_Start_Data_Position] == 0x3C)
                    {
                        Message.Message_Type = Fix_Messages_Types.Keep_Alive_Message;
                        Message.Message_Is_Valid = true;
                        return Message;
                    }
                }



                // Scans forward for the first known tag. Bytes before it are skipped, and the
                // first tag found decides the type.
                for (int i = Original_Start_Data_Position; i < Original_End_Data_Position; i++)
                {
                    //2. Check for $SLU - Identifier for Regular Text Message
                    if (Incoming_Data_Buffer[i] == 0x53 && Incoming_Data_Buffer[i + 1] == 0x4C && Incoming_Data_Buffer[i + 2] == 0x55)
                    {
                        //$SLU
                        Message.Message_Type = Fix_Messages_Types.Regular_Text_Message;
                        // Data starts right after the three-letter tag. Each tag seeds
                        // Message_Checksum with its own starting value, and every decoded byte is
                        // then added to it.
                        Message_Start_Data_Position = i + 3; //fourth chracter (Index 3)
                        Message.Message_Checksum = 0xF4; //244
                        break;
                    }

                    //3. Check for $SLB - Identifier for Regular Binary Message
                    if (Incoming_Data_Buffer[i] == 0x53 && Incoming_Data_Buffer[i + 1] == 0x4C && Incoming_Data_Buffer[i + 2] == 0x42)
                    {
                        //$SLB
                        Message.Message_Type = Fix_Messages_Types.Regular_Binary_Message;
                        Message_Start_Data_Position = i + 3; //fourth chracter (Index 3)
                        Message.Message_Checksum = 0xE1; //225;
                        break;
                    }

                    //4. Check for $SLC - Identifier for Compressed Message
                    if (Incoming_Data_Buffer[i] == 0x53 && Incoming_Data_Buffer[i + 1] == 0x4C && Incoming_Data_Buffer[i + 2] == 0x43)
                    {
                        //$SLC
                        Message.Message_Type = Fix_Messages_Types.Compressed_Message;
                        Message_Start_Data_Position = i + 3; //fourth chracter (Index 3)
                        Message.Message_Checksum = 0xE2; //226;
                        break;
                    }

                    //4. Check for $SLP - Identifier for Google Protocol
                    if (Incoming_Data_Buffer[i] == 0x53 && Incoming_Data_Buffer[i + 1] == 0x4C && Incoming_Data_Buffer[i + 2] == 0x50)
                    {
                        //$SLP
                        Message.Message_Type = Fix_Messages_Types.Google_Protocol_Message;
                        Message_Start_Data_Position = i + 3; //fourth chracter (Index 3)
                        Message.Message_Checksum = 0xEF; //239;
                        break;
                    }

                    //5. Check for $PROXY: - Special proxy message
                    if (Incoming_Data_Buffer[i] == 0x50 && Incoming_Data_Buffer[i + 1] == 0x52 && Incoming_Data_Buffer[i + 2] == 0x4F && Incoming_Data_Buffer[i + 3] == 0x58 && Incoming_Data_Buffer[i + 4] == 0x59)
                    {//PROXY
                        // A proxy frame is valid with no checksum or unescaping; its data is the
                        // raw bytes from the 'P' of the tag to the end of the frame.
                        Message.Message_Type = Fix_Messages_Types.Special_Proxy_Message; Message.Message_Is_Valid = true;
                        for (int j = i; j < Original_End_Data_Position; j++)
                        {
                            Message.Message_Data.Add(Incoming_Data_Buffer[j]);
                        }
                        return Message;
                    }
                }
                if (Message.Message_Type == Fix_Messages_Types.Regular_Text_Message || Message.Message_Type == Fix_Messages_Types.Regular_Binary_Message || Message.Message_Type == Fix_Messages_Types.Compressed_Message || Message.Message_Type == Fix_Messages_Types.Google_Protocol_Message)
                {
                    //Get the Star symbal location for CheckSum calculation
                    int CheckSum_Data_Position = Get_Message_CheckSum_Pos(Message_Start_Data_Position, Original_End_Data_Position);
                    // Get_Message_CheckSum_Pos returns the last '*' in the frame; the two
                    // characters after it hold the transmitted checksum in hex.
                    if (CheckSum_Data_Position != -1)
                    {
                        End_Data_Position = CheckSum_Data_Position;
                        // Those two characters are parsed as hex, for example '4' and 'A' give
                        // 0x4A; characters that are not valid hex give 0.
                        CheckSum_Value = Get_CheckSum_Real_Value(Incoming_Data_Buffer[End_Data_Position + 1], Incoming_Data_Buffer[End_Data_Position + 2]);
                    }
                    else
                    {
                        // A tagged frame with no '*' after its data is marked unknown and invalid
                        // at once.
                        Message.Message_Type = Fix_Messages_Types.Unknown_Type;
                        Message.Message_Is_Valid = false;
                        return Message;
                    }

                }

                // Skips decoding when no tag was found, since both positions are still -1, and
                // when the '*' comes right after the tag.
                if (Message_Start_Data_Position != End_Data_Position)
                {
                    if (Message_Start_Data_Position != -1)
                    {
                        if (End_Data_Position != -1)
                        {
                            bool Last_Char_Was_Escaped = false;
                            // The index advances by 1 for a plain byte and by 2 for an escape
                            // pair, so the loop ends exactly at the '*'.
                            for (int i = Message_Start_Data_Position; i < End_Data_Position;)
                            {
                                // The byte just before the '*' is always taken as-is, even if it
                                // begins an escape pair, and it clears the escaped flag.
                                if (i == End_Data_Position - 1)
                                {//Last char!
                                    Last_Char_Was_Escaped = false;
                                    Message.Message_Data.Add(Incoming_Data_Buffer[i]);
                                    // Message_Checksum is a byte, so the sum wraps modulo 256; for
                                    // example 0xF4 + 0x31 = 0x125 is stored as 0x25.
                                    Message.Message_Checksum += Incoming_Data_Buffer[i];
                                    i++;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x10) && (Incoming_Data_Buffer[i + 1] == 0x01))
                                { //0x0D   0x10  //0x01
                                    // Each recognised pair collapses to one byte, which is added
                                    // to both the data and the checksum. For example 0x10 0x01
                                    // becomes 0x0D, as the pad-character notes below list for all
                                    // the 0x10 pairs.
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x0D);
                                    Message.Message_Checksum += 0x0D;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x10) && (Incoming_Data_Buffer[i + 1] == 0x02))
                                { //0x0A   0x10  //0x02
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x0A);
                                    Message.Message_Checksum += 0x0A;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x10) && (Incoming_Data_Buffer[i + 1] == 0x03))
                                { //0x00    0x10  //0x03
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x00);
                                    Message.Message_Checksum += 0x00;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x10) && (Incoming_Data_Buffer[i + 1] == 0x04))
                                { //0x11   0x10 //0x04
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x11);
                                    Message.Message_Checksum += 0x11;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x10) && (Incoming_Data_Buffer[i + 1] == 0x05))
                                { //0x13    0x10   //0x05
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x13);
                                    Message.Message_Checksum += 0x13;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x10) && (Incoming_Data_Buffer[i + 1] == 0x10))
                                { //0x10  0x10
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x10);
                                    Message.Message_Checksum += 0x10;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x24) && (Incoming_Data_Buffer[i + 1] == 0x24))
                                { //0x24 0x24
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x24);
                                    Message.Message_Checksum += 0x24;
                                    i = i + 2;
                                }
                                else if ((Incoming_Data_Buffer[i] == 0x2A) && (Incoming_Data_Buffer[i + 1] == 0x2A))
                                { //0x2A  0x2A
                                    Last_Char_Was_Escaped = true;
                                    Message.Message_Data.Add(0x2A);
                                    Message.Message_Checksum += 0x2A;
                                    i = i + 2;
                                }
                                else
                                {
                                    Last_Char_Was_Escaped = false;
                                    Message.Message_Data.Add(Incoming_Data_Buffer[i]);
                                    Message.Message_Checksum += Incoming_Data_Buffer[i];
                                    i++;
                                }



                            }
                            // Only a plain final byte can be a pad byte; if the last step was an
                            // escape pair, any pending pad byte is cleared.
                            if ((Last_Char_Was_Escaped == false))
                            {//Try to remove pad character!
                             //0x2A - Star // 0x24 - Dollar //  0x10 - Delt
                             //10 02 is a line feed “\n”, 10 01 is a carriage return “\r”, 10 10 is a “<DLE>“, 10 03 is “<NUL>” 
                             //10 04 is "DC1" and 10 05 is "DC3"
                             //Get The last byte
                                if (Message.Message_Data[Message.Message_Data.Count - 1] == 0x10 || Message.Message_Data[Message.Message_Data.Count - 1] == 0x24 || Message.Message_Data[Message.Message_Data.Count - 1] == 0x2A)
                                {
                                    // Stored for Read_From_Client_Socket to put back in front of
                                    // the next bytes read. Its value was already added to
                                    // Message_Checksum before removal.
                                    Last_Pad_Byte_Recieved = Message.Message_Data[Message.Message_Data.Count - 1];

                                    Message.Message_Data.RemoveAt(Message.Message_Data.Count - 1);//Remove Last Byte!
                                }
                                else
                                {
                                    Last_Pad_Byte_Recieved = 0x00;
                                }
                            }
                            else
                            {
                                Last_Pad_Byte_Recieved = 0x00;
                            }

                            //CheckSum calculations
                            if (Message.Message_Type == Fix_Messages_Types.Regular_Text_Message || Message.Message_Type == Fix_Messages_Types.Regular_Binary_Message || Message.Message_Type == Fix_Messages_Types.Compressed_Message || Message.Message_Type == Fix_Messages_Types.Google_Protocol_Message)
                            {
                                // Valid only when the wrapped byte sum equals the transmitted hex
                                // value; otherwise the type becomes unknown, validity false and
                                // the checksum 0.
                                if (Message.Message_Checksum == CheckSum_Value)
                                {
                                    Message.Message_Is_Valid = true;
                                }
                                else
                                {
                                    Message.Message_Type = Fix_Messages_Types.Unknown_Type;
                                    Message.Message_Is_Valid = false;
                                    Message.Message_Checksum = 0;
                                }
                            }
                        }
                    }
                }
            }


            return Message;
        }

        /// <summary>
        /// Cuts the buffer into CR-ended frames and keeps any unfinished tail. Example: "AB\r\nCD"
        /// has its CR at index 2, so frame [0,2) is decoded, the scan jumps over the LF to 4, and
        /// "CD" is moved to the front with Last_Read_Data_Position set to 2.
        /// </summary>
        private List<Fix_Message_Data> Get_Fixed_Messages(bool Force_Remove_From_Buffer)
        {

            List<Fix_Message_Data> Messages_List = new List<Fix_Message_Data>();
            int Found_Message_Start_Pos = 0;
            int Found_Message_End_Pos = 0;
            int Buffer_Pos = 0;



            // Start and end move together while scanning, so the bytes from start to end are
            // always the frame collected so far.
            while (Buffer_Pos < Last_Read_Data_Position)
            {
                // Each CR closes the frame collected so far; the LF that may follow is not needed
                // to end a frame.
                if (Incoming_Data_Buffer[Buffer_Pos] == 0x0D)
                {//Message end
                    // Only a CR at the very front of the buffer leaves Found_Message_End_Pos at 0,
                    // and it ends no frame.
                    if (Found_Message_End_Pos > 0)
                    {
                        // Two CRs in a row, or a CR LF CR, give an empty frame, which is skipped.
                        if (Found_Message_Start_Pos != Found_Message_End_Pos)
                        {
                            Messages_List.Add(Get_Message_Details(Found_Message_Start_Pos, Found_Message_End_Pos));
                        }

                    }
                    //A7.4 Newline and return are next to each other
                    if (Incoming_Data_Buffer[Buffer_Pos + 1] == 0x0A)
                    {
                        // A CR directly followed by LF is skipped as a pair, a lone CR as one
                        // byte; both restart the next frame after them.
                        Buffer_Pos = Buffer_Pos + 2;
                    }
                    else
                    {
                        Buffer_Pos++;
                    }
                    Found_Message_Start_Pos = Buffer_Pos;
                    Found_Message_End_Pos = Buffer_Pos;
                    // Any CR found cancels a forced flush, because the bytes before it were framed
                    // normally and only the tail after it remains.
                    Force_Remove_From_Buffer = false;
                }
                else
                {
                    Found_Message_End_Pos++;
                    Buffer_Pos++;

                }

            }


            // Forced flush with no CR in the buffer: the whole buffer is decoded as one frame and
            // dropped, freeing the space for new reads.
            if (Force_Remove_From_Buffer == true)
            {
                Messages_List.Add(Get_Message_Details(Found_Message_Start_Pos, Found_Message_End_Pos));
                Last_Read_Data_Position = 0;
            }
            else
            if (Found_Message_Start_Pos != Found_Message_End_Pos)
            {//need to remove from buffer some bytes!
                // The unfinished frame after the last CR is the tail; its bytes stay buffered
                // until a later read brings its CR.
                int Tail_Length = Found_Message_End_Pos - Found_Message_Start_Pos;
                for (int i = 0; i < Tail_Length; i++)
                {
                    // Copies left from the tail's start to index 0. Each source index is at or
                    // ahead of its destination, so the forward copy does not overwrite bytes still
                    // to be moved.
                    Incoming_Data_Buffer[i] = Incoming_Data_Buffer[i + Found_Message_Start_Pos];
                }
                Last_Read_Data_Position = Tail_Length;
            }
            else
            {//No more read data needed
                Last_Read_Data_Position = 0;
            }
            return Messages_List;

        }




        /// <summary>
        /// Turns two ASCII hex digits into one byte, for example '3' and 'F' into 0x3F (63). Any
        /// character that is not valid hex makes the conversion throw, and 0 is returned instead.
        /// </summary>
        private byte Get_CheckSum_Real_Value(byte CheckSum_Char_High, byte CheckSum_Char_Low)
        {

            try
            {
                string Checksum_String = "";
                Checksum_String = Checksum_String + Convert.ToChar(CheckSum_Char_High);
                Checksum_String = Checksum_String + Convert.ToChar(CheckSum_Char_Low);
                return Convert.ToByte(Checksum_String, 16);
            }
            catch
            {
            }
            return 0;
        }


        private int Get_Message_CheckSum_Pos(int Start_Data_Pos, int End_Data_Pos)
        {
            // Searches from the end backwards, both ends inclusive, so the last '*' in the range
            // wins even if the data holds escaped '*' pairs earlier.
            for (int i = End_Data_Pos; i >= Start_Data_Pos; i--)
            {
                if (Incoming_Data_Buffer[i] == 0x2A)
                {//* Char
                    return i;
                }
            }
            return -1;
        }

        private string Get_Clean_Ip_Adress(string Original)
        {
            // LastIndexOf finds the colon before the port, so for a bracketed IPv6 end point the
            // colons inside the brackets are kept.
            int Port_Separator_Position = Original.LastIndexOf(":");
            return Original.Remove(Port_Separator_Position);
        }


        //tell us if the socket is still connected to client
        public bool IsConnected()
        {
            try
            {
                // A null socket, or one whose Connected flag is already false, counts as
                // disconnected without polling.
                if ((ClientSocket != null) && (ClientSocket.Client != null) && ClientSocket.Client.Connected)
                {
                    // Poll with a zero timeout returns true at once if data is waiting or the peer
                    // has closed; the peek below tells the two apart.
                    if (ClientSocket.Client.Poll(0, SelectMode.SelectRead))
                    {
                        byte[] Peek_Buffer = new byte[1];
                        // Peek leaves the byte in the socket for Read_From_Client_Socket. A result
                        // of 0 means the peer closed the connection in an orderly way.
                        if (ClientSocket.Client.Receive(Peek_Buffer, SocketFlags.Peek) == 0)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    // Nothing readable and no close reported means the connection is treated as
                    // live.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        //Checking if this Client object (From client connection) is still active, if not close it on the server!
        private bool Check_If_Client_Is_Active()
        {
            if (IsConnected() == true)
            {
                // A client that sent no byte for one minute counts as inactive even when the
                // socket is still connected, and is closed by Process.
                if (DateTime.Now.Subtract(Last_Time_Read_Data_From_Client_Socket).TotalMinutes < 1.0)
                {
                    return true;
                }
            }
            return false;
        }


        //Close the client conenction
        public void Close_Client()
        {
            try
            {
                // Active is cleared only if Close returns normally; if Close throws, the catch
                // leaves Active unchanged.
                ClientSocket.Close();
                Active = false;
            }
            catch
            {
            }

        }

        private void Write_Debug_Message(string Message)
        {
        }

    }
}
