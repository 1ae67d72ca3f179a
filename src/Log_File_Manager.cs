/*
 * Writes log lines to a file from a background loop. Producers enqueue message objects under a
 * lock on the shared queue. A worker running Process_Log_File_Manager drains up to 100 messages
 * per pass into a StreamWriter, then sleeps 100 ms. Start_Log_File_Manager must run first, because
 * the queue and writer are created there. Stop_Log_File_Manager clears the active flag and then
 * releases the queue and writer under the same lock. Failures in adding or writing are swallowed,
 * so a lost message leaves no trace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;


namespace BLE_Server
{
    public static class Log_File_Manager
    {
        private static String Current_Log_File_Name_And_Location;
        private static Boolean Log_File_Manager_Active;
        /// <summary>
        /// This object is also the lock shared by producers, the drain loop and Stop; it is null
        /// before Start and again after Stop.
        /// </summary>
        private static Queue<Log_File_Message_Details> Log_Manager_Messages_Queue;
        private static StreamWriter LogFile;

        /// <summary>
        /// Opens the configured path with StreamWriter(path), which replaces any existing file, and
        /// enables AutoFlush so each line reaches disk as it is written. The active flag is set
        /// last, so it is raised only once the writer is open. Any exception returns false.
        /// </summary>
        public static Boolean Start_Log_File_Manager()
        {
            try
            {
                
                Current_Log_File_Name_And_Location = AppSettings.Get_Log_File_Name_And_Location();
                Log_Manager_Messages_Queue = new Queue<Log_File_Message_Details>();
                LogFile=new StreamWriter(Current_Log_File_Name_And_Location);
                LogFile.AutoFlush=true;
                LogFile.BaseStream.Position = 0;
                Log_File_Manager_Active = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// If Start never ran, the queue is null and the lock throws, so this returns false after
        /// clearing the flag.
        /// </summary>
        public static Boolean Stop_Log_File_Manager()
        {
            try
            {
                // The flag is cleared first so the writer loop exits its inner and outer loops; the
                // queue and writer are released under the queue lock, so no drain or producer is
                // using them then.
                Log_File_Manager_Active = false;
                lock (Log_Manager_Messages_Queue)
                {
                    Log_Manager_Messages_Queue.Clear();
                    Log_Manager_Messages_Queue = null;
                    LogFile.Close();
                    LogFile.Dispose();
                    LogFile = null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The whole batch is enqueued under one lock, so its messages stay contiguous even with
        /// other producers. Before Start or after Stop the queue is null; the lock then throws and
        /// the batch is silently dropped. Null entries are queued but skipped when drained.
        /// </summary>
        public static void Add_Messages_To_Log( List<Log_File_Message_Details> Messages)
        {
            try
            {
                if (Messages != null && Messages.Count>0)
                {
                    lock (Log_Manager_Messages_Queue)
                    {
                        for (int i = 0; i < Messages.Count; i++)
                        {
                            Log_Manager_Messages_Queue.Enqueue(Messages[i]);
                        }
                    }
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// A null message is ignored, and a message added while the queue is null is dropped
        /// without error.
        /// </summary>
        public static void Add_Message_To_Log(Log_File_Message_Details Message)
        {
            try
            {
                if (Message != null)
                {
                    lock (Log_Manager_Messages_Queue)
                    {
                        Log_Manager_Messages_Queue.Enqueue(Message);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formats the time as HH:mm:ss:fff, for example 09:05:03:007. Now is read once, so every
        /// field comes from the same instant.
        /// </summary>
        private static String Get_Time_In_Long_Format()
        {
            String Time = "";
            System.DateTime Now = System.DateTime.Now;
            Time += Now.Hour.ToString("00") + ":";
            Time += Now.Minute.ToString("00") + ":";
            Time += Now.Second.ToString("00") + ":";
            Time += Now.Millisecond.ToString("000");
            return Time;
        }

        /// <summary>
        /// Runs until the active flag clears or the queue is gone. Each pass holds the queue lock
        /// while it writes, so producers block for that time. For example, 250 queued messages are
        /// written over three passes of 100, 100 and 50, with 100 ms between them.
        /// </summary>
        public static void Process_Log_File_Manager(Object ID)
        {
            while (Log_File_Manager_Active)
            {
                int Total_Packets_To_Read = 100;
                // Stop may null the queue after the flag was checked: the loop then ends.
                Queue<Log_File_Message_Details> Messages_Queue = Log_Manager_Messages_Queue;
                if (Messages_Queue == null)
                    break;

                lock (Messages_Queue)
                {
                    // The post-decrement lets the body run 100 times from 100. Rechecking the flag
                    // on each message lets a drain end quickly once Stop clears it, and Stop is
                    // waiting for this lock.
                    while (Log_File_Manager_Active && Log_Manager_Messages_Queue.Count > 0 && Total_Packets_To_Read-- > 0)
                    {
                        // A failing write loses only that message; the drain continues with the
                        // next one.
                        try
                        {
                            Log_File_Message_Details Message = Log_Manager_Messages_Queue.Dequeue();
                            if (Message != null)
                            {
                                if (Message.Add_Time_Stamp)
                                {
                                    LogFile.WriteLine(Get_Time_In_Long_Format() + " " + Message.Message_Data);
                                }
                                else
                                {
                                    LogFile.WriteLine(Message.Message_Data);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                Thread.Sleep(100);
            }
        }
    }
}
