using System.Text;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    public class Commands_Builder_Tests
    {
        [Fact]
        public void Save_Parameter_Command_Is_Framed_With_Checksum_And_CR_LF()
        {
            // Data "SRV356000000000001,04,7,1001,30": its characters sum to 0x74A, so the checksum byte is 0x4A.
            string Frame = Commands_Builder.Get_Save_Parameter_In_Device_Command("356000000000001", 7, 1001, 30);

            Assert.Equal(Encoding.ASCII.GetBytes("$SRV356000000000001,04,7,1001,30*4A\r\n"), Encoding.ASCII.GetBytes(Frame));
        }

        [Fact]
        public void Dollar_And_Star_Inside_The_Data_Are_Doubled_But_Summed_Once()
        {
            // The checksum 0x67 is that of the unescaped data "SRV356000000000001,04,8,0049,a$b*c".
            string Frame = Commands_Builder.Get_Save_Parameter_In_Device_Command("356000000000001", 8, 49, "a$b*c");

            Assert.Equal("$SRV356000000000001,04,8,0049,a$$b**c*67\r\n", Frame);
        }
    }
}
