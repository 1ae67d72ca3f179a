namespace BLE_Server.BLE2LIN
{
    /// <summary>
    /// Detail tags (Get_Message_Type()) of the messages Form1 places on the map or uses to update
    /// its lists; Extended_BlackBox_Event is also the type byte of a collected black box.
    /// </summary>
    public enum Message_Types_Enum
    {
        Power_Monitoring_Event = 2,
        Gps_Debug_Location_Report_OK_Message = 3,
        Device_Version_Update_Event = 7,
        Absolute_Location_Report_Basic_Message = 11,
        Parking_State = 12,
        Consolidated_Accident_Event = 13,
        Internal_Safety_Accident_BlackBox = 15,
        Extended_BlackBox_Event = 16,
        Moving_State_Event = 22,

        // No detail class carries these: they lie above the last tag (28), so no message matches.
        Absolute_Location_Report_Extended_Message = 29,
        Accelerometer_Calibration_Event = 30,
        Device_IBUTTON_Authorization_Failed = 31,
        Device_IBUTTON_Periodic_Message = 32,
        Device_On_External_Power_Source_Event = 33,
    }
}
