/*
 * Checks that LogFile_Utils can write a Server_Message as a '#'-separated log line and read it
 * back. Most cases use Round_Trip, which writes the parsed result again and compares it with the
 * first line. The cases cover an ignition event, a black-box packet with motion samples and GPS, a
 * shorter line that is extended by hand, a type-101 message, and corrupted lines, which must give
 * null.
 */
using System;
using System.Collections.Generic;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    public class LogFile_Utils_Tests
    {
        /// <summary>
        /// Only the type and details vary between tests. The fixed values are deliberately distinct
        /// (EDT minute 0 against PDT minute 59, milliseconds 250), so a field read into the wrong
        /// slot shows up in the assertions.
        /// </summary>
        private static Server_Message New_Event(byte Message_Type, Message_Details_Base_Object Details)
        {
            return new Server_Message
            {
                Message_TimeStamp = new TimeStamp_Object { Day = 14, Month = 12, Year = 2026, Hour = 10, Minute = 0, Seconds = 1, Miliseonds = 250 },
                Device_IMEI = "356000000000001",
                Message_Reference_Number = 17,
                Message_Type = Message_Type,
                Message_Row_Data = "$SLU356000000000001,6,17*CS",
                EDT = new GPS_TimeStamp_Details_Object { Day = 14, Month = 12, Year = 2026, Hour = 10, Minute = 0, Seconds = 0 },
                EID = (byte)5,
                PDT = new GPS_TimeStamp_Details_Object { Day = 14, Month = 12, Year = 2026, Hour = 9, Minute = 59, Seconds = 58 },
                IGN = (byte)1,
                IGNL = (byte)1,
                SPD = (byte)0,
                LAT = 32.1m,
                LONG = 34.8m,
                HEAD = 90u,
                SATN = (byte)7,
                CSS = -70,
                NC = 425u,
                LAC = 100u,
                CID = 2001u,
                VBAT = 12.45m,
                PBAT = 87.5m,
                Message_Details = Details
            };
        }

        // Writes the message, reads the line back and checks that writing the result gives the same line.
        private static Server_Message Round_Trip(Server_Message Message)
        {
            string Line = LogFile_Utils.Get_Server_Message_To_Save_In_LOG(Message);
            Server_Message Read = LogFile_Utils.Get_Server_Message_From_Log_File(Line);

            Assert.NotNull(Read);
            // Comparing the rewritten line with the first one checks every written field, not only
            // the few that the callers assert.
            Assert.Equal(Line, LogFile_Utils.Get_Server_Message_To_Save_In_LOG(Read));
            return Read;
        }

        [Fact]
        public void Ignition_Event_Reads_Back_Equal()
        {
            // Type 6 with state 1 is the case whose details must come back as an Ignition_Event
            // that prints "Ignition Is On".
            Server_Message Read = Round_Trip(New_Event(6, new Ignition_Event { Ignition_New_State = (IGNITION_Events_Types_Enum)1 }));

            Assert.Equal("356000000000001", Read.Device_IMEI);
            Assert.Equal(17u, Read.Message_Reference_Number);
            Assert.Equal(250, Read.Message_TimeStamp.Miliseonds);
            Assert.Equal(59, Read.PDT.Minute);
            Assert.Equal(32.1m, Read.LAT);
            Assert.Equal(-70, Read.CSS);
            Assert.Equal(12.45m, Read.VBAT);
            Ignition_Event Details = Assert.IsType<Ignition_Event>(Read.Message_Details);
            Assert.Equal("Ignition Is On", Details.ToString());
        }

        [Fact]
        public void BlackBox_Packet_With_Samples_And_GPS_Reads_Back_Equal()
        {
            // Packet_Total_Samples matches the list's two entries, and the samples mix negative
            // and four-digit values so sign and width are both exercised.
            Internal_Safety_BlackBox_Data_Packet Packet = new Internal_Safety_BlackBox_Data_Packet
            {
                Packet_Number = 3,
                Packet_Total_Samples = 2,
                Is_Last_Packet = 1,
                Packet_Samples_List = new List<Accelerometer_And_Gyro_Sample_Object>
                {
                    new Accelerometer_And_Gyro_Sample_Object { Acc_X_Val = 1, Acc_Y_Val = -2, Acc_Z_Val = 1000, Gyro_X_Val = 4, Gyro_Y_Val = 5, Gyro_Z_Val = -6 },
                    new Accelerometer_And_Gyro_Sample_Object { Acc_X_Val = 7, Acc_Y_Val = 8, Acc_Z_Val = 9, Gyro_X_Val = 10, Gyro_Y_Val = 11, Gyro_Z_Val = 12 }
                },
                Is_Binary_BlackBox_Packet_Data_With_GPS = 1,
                GPS_Lat = 32100000,
                GPS_Long = -34800000,
                GPS_Heading = 270,
                GPS_Speed = 55,
                GPS_Date_And_Time = new GPS_TimeStamp_Details_Object { Day = 1, Month = 2, Year = 2027, Hour = 3, Minute = 4, Seconds = 5 }
            };

            Internal_Safety_BlackBox_Data_Packet Read = Assert.IsType<Internal_Safety_BlackBox_Data_Packet>(Round_Trip(New_Event(6, Packet)).Message_Details);

            Assert.Equal(2, Read.Packet_Samples_List.Count);
            Assert.Equal(1000, Read.Packet_Samples_List[0].Acc_Z_Val);
            Assert.Equal(-6, Read.Packet_Samples_List[0].Gyro_Z_Val);
            Assert.Equal(12, Read.Packet_Samples_List[1].Gyro_Z_Val);
            // The integer coordinates come back scaled by one million with six decimals: 32100000
            // gives "32.100000". The longitude is padded to three degree digits, so -34800000
            // gives "-034.800000".
            Assert.Equal("01/02/2027 03:04:05", Read.Get_GPS_Dat_And_Time_As_String());
            Assert.Equal("32.100000", Read.Get_GPS_Lat_Or_Long_As_String(true));
            Assert.Equal("-034.800000", Read.Get_GPS_Lat_Or_Long_As_String(false));
        }

        [Fact]
        public void Short_Version_Line_Is_Written_Back_With_Empty_Optional_Fields()
        {
            // The appended "7#1.2#3.4#5#" supplies only some trailing fields. Writing the result
            // back keeps those four values, then three empty fields, then a 0.
            string Line = LogFile_Utils.Get_Server_Message_To_Save_In_LOG(New_Event(1, null));

            Server_Message Read = LogFile_Utils.Get_Server_Message_From_Log_File(Line + "7#1.2#3.4#5#");

            Assert.EndsWith("#7#1.2#3.4#5####0#", LogFile_Utils.Get_Server_Message_To_Save_In_LOG(Read));
        }

        [Fact]
        public void Handshake_Line_Reads_Back_Without_Details()
        {
            // For type 101 the written line ends "#5#0#", and reading it back gives no details
            // even though an Ignition_Event was supplied.
            string Line = LogFile_Utils.Get_Server_Message_To_Save_In_LOG(New_Event(101, new Ignition_Event()));

            Server_Message Read = LogFile_Utils.Get_Server_Message_From_Log_File(Line);

            Assert.EndsWith("#5#0#", Line);
            Assert.Equal(101, Read.Message_Type);
            Assert.Equal("356000000000001", Read.Device_IMEI);
            Assert.Null(Read.Message_Details);
        }

        [Fact]
        public void Corrupt_Line_Gives_Null()
        {
            string Line = LogFile_Utils.Get_Server_Message_To_Save_In_LOG(New_Event(6, new Ignition_Event()));

            // One unparsable number and a line cut to 40 characters must both give null rather
            // than throw.
            Assert.Null(LogFile_Utils.Get_Server_Message_From_Log_File(Line.Replace("#17#", "#x17#")));
            Assert.Null(LogFile_Utils.Get_Server_Message_From_Log_File(Line.Substring(0, 40)));
        }
    }
}
