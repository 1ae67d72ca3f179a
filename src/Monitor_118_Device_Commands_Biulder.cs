/*
 * Builds command byte lists for a monitor. Each command starts with a single opcode byte, and the
 * activate command adds a duration in seconds.
 */
using System;
using System.Collections.Generic;


namespace BLE_Server
{
    public static class Monitor_118_Device_Commands_Biulder
    {
        public static List<byte> Get_Activate_118_Monitor_Command(UInt16 Total_Seconds_To_Activate_Monitor)
        {
            List<byte> Command = new List<byte>();

            Command.Add((byte)0x65);

            // The seconds follow in big-endian order. For example, 300 (0x012C) gives 0x65, 0x01,
            // 0x2C.
            Command.Add((byte)((Total_Seconds_To_Activate_Monitor >> 8) & 0xff));
            Command.Add((byte)(Total_Seconds_To_Activate_Monitor & 0xff));

            return Command;
        }

        public static List<byte> Get_Deactivate_118_Monitor_Command()
        {
            List<byte> Command = new List<byte>();

            Command.Add((byte)0x66);
            return Command;
        }

        public static List<byte> Get_Activate_Modem_Session_For_Monitor_Command()
        {
            List<byte> Command = new List<byte>();
            Command.Add((byte)0x67);

            return Command;
        }

        public static List<byte> Get_Activate_GPS_Session_For_Monitor_Command()
        {
            List<byte> Command = new List<byte>();
            Command.Add((byte)0x68);

            return Command;
        }
    }
}
