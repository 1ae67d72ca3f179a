using System.IO.Compression;
using System.Windows.Forms;

namespace BLE_Server
{
    /// <summary>
    /// Leech device settings, packed into a bitmask when sent to the device
    /// </summary>
    public static class Leech_Settings
    {
        public static bool Disable_Engine_Start;
        public static bool Activate_Warning_Beeps;

        public static byte Get_Leech_Settings_Bitmask()
        {
            // Bit 0 is Disable_Engine_Start and bit 1 is Activate_Warning_Beeps, so both set gives
            // 0x03.
            byte Settings_Bitmask = 0;

            if (Disable_Engine_Start)
                Settings_Bitmask |= 0x01;
            if (Activate_Warning_Beeps)
                Settings_Bitmask |= 0x02;

            return Settings_Bitmask;
        }
    }


}
