using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server.BLE2LIN
{
    public enum Message_Types_Enum
    {
        Absolute_Location_Report_Basic_Message,
        Absolute_Location_Report_Extended_Message,
        Accelerometer_Calibration_Event,
        Consolidated_Accident_Event,
        Device_IBUTTON_Authorization_Failed,
        Device_IBUTTON_Periodic_Message,
        Device_On_External_Power_Source_Event,
        Device_Version_Update_Event,
        Extended_BlackBox_Event,
        Gps_Debug_Location_Report_OK_Message,
        Internal_Safety_Accident_BlackBox,
        Moving_State_Event,
        Parking_State,
        Power_Monitoring_Event,
    }
}
