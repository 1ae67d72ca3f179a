using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BLE_Server
{
    /// <summary>
    /// Owns the server's listening port. Listen runs forever on its own pool thread and hands each
    /// accepted connection to Client_Service, whose workers then serve it.
    /// </summary>
    public static class Listener_Manager
    {
        private static TcpListener Server_Listener;
        /// <summary>
        /// Volatile because the Listen thread polls it without a lock.
        /// </summary>
        private static volatile bool Listener_Active;

        public static void Listener_Manager_Init()
        {
            Server_Listener = null;
            Listener_Active = false;
        }

        /// <summary>
        /// Opens the port on all local addresses. A port that is already taken gives false.
        /// </summary>
        public static bool Start_Listener_Manager(UInt16 Server_Port)
        {
            try
            {
                Server_Listener = new TcpListener(IPAddress.Any, Server_Port);
                Server_Listener.Start();
                Listener_Active = true;
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static void Stop_Listener_Manager()
        {
            Listener_Active = false;
            try
            {
                Server_Listener.Stop();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts only when a client is pending, so the loop never blocks in Accept and Stop can
        /// close the port at any time.
        /// </summary>
        public static void Listen(Object ID)
        {
            while (true)
            {
                try
                {
                    while (Listener_Active == true && Server_Listener.Pending() == true)
                    {
                        Client_Service.Add_New_Client_To_Server(new Client_Object(Server_Listener.AcceptTcpClient()));
                    }
                }
                catch
                {
                }
                Thread.Sleep(50);
            }
        }
    }
}
