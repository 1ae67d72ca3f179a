using System;
using System.Collections.Generic;
using System.Threading;

namespace BLE_Server
{
    /// <summary>
    /// Shared static state: one queue of clients that a fixed set of worker threads takes turns
    /// serving, plus output queues that the GUI drains.
    /// </summary>
    public class Client_Service
    {

        //The connected clients count can be set for more clients to be connected by incerasing the thread count!
        private const int SERVER_MAXIMAL_THREADS = 5;
        private static Queue<Client_Object> Clients_Queue = null;
        private static Queue<object> Incoming_Messages_List_Queue = null;
        private static Queue<Server_Row_Data_Object> Server_RowData_Queue = null;

        private static int Server_Total_Active_Clients = 0;
        public static int Total_Server_Errors_Cnt = 0;
        /// <summary>
        /// Volatile because worker threads poll it without a lock.
        /// </summary>
        private static volatile bool Server_Active = false;

        public static bool Init_Client_Service()
        {
            try
            {
                Listener_Manager.Listener_Manager_Init();
                // Items 1 and 2 go to the listener and the log writer, and workers take IDs 3 to
                // 5. That is three workers, each running a loop that never ends.
                ThreadPool.QueueUserWorkItem(Listener_Manager.Listen, 1);

                if (Log_File_Manager.Start_Log_File_Manager() == true)
                {
                    ThreadPool.QueueUserWorkItem(Log_File_Manager.Process_Log_File_Manager, 2);
                    Server_Total_Active_Clients = 0;
                    Server_Active = false;
                    Incoming_Messages_List_Queue = new Queue<object>();
                    Server_RowData_Queue = new Queue<Server_Row_Data_Object>();
                    Clients_Queue = new Queue<Client_Object>();



                    // Workers are started before the queues are cleared in Start_TCP_Server. They
                    // only touch the queues once Server_Active is set to true.
                    for (int i = 3; i <= SERVER_MAXIMAL_THREADS; i++)
                    {
                        Worker New_Worker = new Worker(i);
                        ThreadPool.QueueUserWorkItem(New_Worker.Process, i);
                    }

                    // Raising the pool minimum keeps the blocking loops from delaying the start of
                    // other queued items.
                    ThreadPool.SetMinThreads(SERVER_MAXIMAL_THREADS, SERVER_MAXIMAL_THREADS);
                    return true;
                }



            }
            catch
            {

            }

            return false;
        }


        public static bool Start_TCP_Server(ushort Server_Port)
        {
            try
            {
                // The queues are created in Init_Client_Service; Start before Init throws, and
                // the catch turns that into a false result. They are cleared before the listener
                // starts, so a client that connects at once is kept and counted.
                lock (Clients_Queue)
                {
                    Clients_Queue.Clear();
                }
                Incoming_Messages_List_Queue.Clear();
                Server_RowData_Queue.Clear();
                Server_Total_Active_Clients = 0;
                Total_Server_Errors_Cnt = 0;
                if (Listener_Manager.Start_Listener_Manager(Server_Port))
                {
                    Server_Active = true;
                    return true;
                }
            }
            catch
            {

            }

            return false;
        }


        public static bool Stop_TCP_Server()
        {
            try
            {
                Listener_Manager.Stop_Listener_Manager();
                Server_Active = false;
                Server_Total_Active_Clients = 0;
                Total_Server_Errors_Cnt = 0;
                // Server_Active is cleared first, so workers stop dequeuing; a client still in a
                // worker's cycle is closed by that worker instead of being requeued.
                Close_All_Clients();
                Clients_Queue.Clear();
                Incoming_Messages_List_Queue.Clear();
                Server_RowData_Queue.Clear();

                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool Close_All_Clients()
        {
            try
            {
                Server_Active = false;
                if (Clients_Queue != null)
                {
                    // Under the queue lock, which a worker takes to requeue its client, so each
                    // client is either queued and closed here or closed by its worker.
                    lock (Clients_Queue)
                    {
                        while (Clients_Queue.Count > 0)
                        {
                            Client_Object Client_Dequeued = Clients_Queue.Dequeue();
                            Client_Dequeued.Close_Client();
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;

        }


        /// <summary>
        /// //New Client connection to the server!
        /// </summary>
        /// <param name="New_Client"></param>
        public static void Add_New_Client_To_Server(Client_Object New_Client)
        {
            try
            {
                // Counted before the enqueue. A worker that dequeues a closed client decrements
                // the count, so the two stay balanced.
                Interlocked.Increment(ref Server_Total_Active_Clients);
                lock (Clients_Queue)
                {
                    Clients_Queue.Enqueue(New_Client);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adding New data to the tasks queue
        /// </summary>
        /// <param name="Data"></param>
        private static void Update_Client_Processing_Result_Data(Client_Process_Details Data)
        {
            try
            {
                if (Data != null)
                {
                    Update_New_Messages_Recieved_From_Client(Data.Messages_To_Show_In_GUI);
                    Update_RowData_Recieved_From_Client(Data.Server_Row_Data_List);
                    Log_File_Manager.Add_Messages_To_Log(Data.Messages_To_Write_In_Log);
                    // Not atomic; several workers add here, so this total is approximate.
                    Total_Server_Errors_Cnt = Total_Server_Errors_Cnt + Data.Total_Communication_Errors_Cnt;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// //Adding New messages recieved to messages list
        /// </summary>
        /// <param name="Messages"></param>
        private static void Update_New_Messages_Recieved_From_Client(List<Object> Messages)
        {
            try
            {
                if ((Messages != null))
                {
                    if (Messages.Count > 0)
                    {
                        lock (Incoming_Messages_List_Queue)
                        {
                            for (int i = 0; i < Messages.Count; i++)
                            {
                                Incoming_Messages_List_Queue.Enqueue(Messages[i]);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        private static void Update_RowData_Recieved_From_Client(List<Server_Row_Data_Object> RowData_Objects_List)
        {
            try
            {
                if ((RowData_Objects_List != null))
                {
                    if (RowData_Objects_List.Count > 0)
                    {
                        lock (Server_RowData_Queue)
                        {
                            for (int i = 0; i < RowData_Objects_List.Count; i++)
                            {
                                Server_RowData_Queue.Enqueue(RowData_Objects_List[i]);
                            }
                        }
                    }
                }
            }
            catch
            {

            }

        }


        //Getting from Incoming recieved queue the new messages
        public static List<object> Get_New_Messages_Recieved_From_Client()
        {
            List<object> Result = new List<object>();
            lock (Incoming_Messages_List_Queue)
            {
                while (Incoming_Messages_List_Queue.Count > 0)
                {
                    try
                    {
                        Result.Add(Incoming_Messages_List_Queue.Dequeue());
                    }
                    catch
                    {
                    }

                }
            }
            return Result;
        }

        //Getting the server row data
        public static List<Server_Row_Data_Object> Get_Server_Row_Data(int Max_Messages_To_Get)
        {
            List<Server_Row_Data_Object> Result = new List<Server_Row_Data_Object>();
            lock (Server_RowData_Queue)
            {
                // At most Max_Messages_To_Get rows are taken each call; the rest stay for the next
                // call.
                while (Server_RowData_Queue.Count > 0 && Max_Messages_To_Get > 0)
                {
                    Max_Messages_To_Get = Max_Messages_To_Get - 1;
                    try
                    {
                        Result.Add(Server_RowData_Queue.Dequeue());
                    }
                    catch
                    {
                    }

                }
            }
            return Result;
        }


        public static int Get_Total_Connected_Clients()
        {
            return Server_Total_Active_Clients;
        }

        //***********************************************Threds For Multiple Clients Management ************************************8

        public class Worker
        {
            public int WorkerID;

            //Ctor Method
            public Worker(int Worker_ID)
            {
                WorkerID = Worker_ID;
            }

            //Methods
            public void Process(Object ID)
            {
                int Recieved_Tread_ID = (int)ID;
                while (true)
                {
                    if (Server_Active == false)
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        try
                        {
                            Client_Object Current_Client_Object = null;
                            // Only the dequeue and the requeue hold the queue lock; the client
                            // cycle, with its socket I/O, runs outside it, so a slow client holds
                            // up only its own worker.
                            lock (Clients_Queue)
                            {
                                if (Clients_Queue.Count > 0)
                                {
                                    Current_Client_Object = Clients_Queue.Dequeue();
                                }
                                else
                                {
                                    Current_Client_Object = null;
                                }
                            }

                            if (Current_Client_Object != null)
                            {
                                Update_Client_Processing_Result_Data(Current_Client_Object.Process());

                                // A closed client is not requeued and is counted out here; that
                                // is the only place a client leaves the queue while the server
                                // runs. One the server stopped under this cycle is closed here,
                                // as Close_All_Clients has already run.
                                lock (Clients_Queue)
                                {
                                    if (Current_Client_Object.Active == true && Server_Active == true)
                                    {
                                        Clients_Queue.Enqueue(Current_Client_Object);
                                    }
                                    else if (Current_Client_Object.Active == true)
                                    {
                                        Current_Client_Object.Close_Client();
                                    }
                                    else
                                    {
                                        Interlocked.Decrement(ref Server_Total_Active_Clients);
                                    }
                                }
                            }

                        }
                        catch
                        { }


                        // 1 ms back-off while clients exist, 50 ms when idle. With the lock held
                        // per cycle, extra workers mostly just wait.
                        if (Server_Total_Active_Clients > 0)
                        {
                            Thread.Sleep(1);
                        }
                        else
                        {
                            Thread.Sleep(50);
                        }
                    }
                }
            }
        }
    }
}
