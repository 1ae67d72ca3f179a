namespace BLE_Server
{
    public enum Messages_Types_Enum
    {
        // The transport message type byte. Values of the commands as Commands_Builder writes them.
        DEVICE_VERSION_MESSAGE = 1,
        ACK_MESSAGE = 2,
        PARAMETER_REQUEST_MESSAGE = 3,
        SAVE_PARAMETER_MESSAGE = 4,
        REQUEST_DEVICE_LOCATION_MESSAGE = 5,
        EVENT_MESSAGE = 6,
        DO_RESET_TO_DEVICE_MESSAGE = 99,
        HANDSHAKE_MESSAGE = 101,
        ACTIVATE_TRACKING_MODE_MESSAGE = 102,
        DELETE_PARKING_DB_MESSAGE = 103,
        FIRMWARE_PACKET_MESSAGE = 104,
        MODEM_FOTA_MESSAGE = 108,
        ACTIVATE_MOVING_STOP_MODE_MESSAGE = 111,
        TURN_OFF_DEVICE_MESSAGE = 112,
        LEECH_OPERATIONS_MESSAGE = 117,

        // Values distinct from the ones above and unused by them (16 is the black-box message's).
        PARKING_EVENT_MESSAGE = 7,
        TRIP_EVENT_MESSAGE = 8,
        DEBUG_MESSAGE = 9,
        SAFETY_BINARY_BLACKBOX_DATA_MESSAGE = 10,
        SAFETY_BLACKBOX_DATA_MESSAGE = 11,
        SAFETY_MANEUVER_REPORT_MESSAGE = 12,
        SAFETY_ACCIDENT_REPORT_MESSAGE = 13,
    }

    public enum Error_Types_Enum
    {
        // The device's error codes (Error_Report_Message.Error_Type), numbered 1, 2, 3... in the
        // order Global_Functions.Get_Error_Type_Description lists them, leaving 0 as "Unknown
        // Error Type".
        SIM_card_not_inserted_in_the_unit = 1,
        Unable_to_register_to_network = 2,
        Unable_to_connect_to_GPRS = 3,
        Unable_to_connect_to_server = 4,
        No_communication_with_GNSS = 5,
        Unable_to_send_SMS_message = 6,
        Keep_alive_not_received_from_server = 7,
        GNSS_is_unable_to_find_current_location = 8,
        Message_logger_is_full = 9,
        Incoming_SMS_was_rejected = 10,
        Powering_off_due_to_low_backup_battery = 11,
        Too_many_errors_detected_on_eNet3 = 12,
        Too_many_errors_detected_on_eNet2 = 13,
        Global_SMS_daily_limit_reached = 14,
        Server_SMS_daily_limit_reached = 15,
        Simple_SMS_daily_limit_reached = 16,
        Unwanted_disconnection_from_server = 17,
        Unable_to_send_data_to_server = 18,
        Modem_was_reset_according_to_Modem_reset_limit = 19,
        Cellular_signal_degradation = 20,
        GPS_entered_garage = 21,
        GPS_exited_garage_mode = 22,
        Authentication_failed = 23,
        System_was_reset = 24,
        CAN_Odometer_wasnt_received = 25,
        SIM_was_refreshed = 26,
        Parameters_corruption_was_detected = 27,
        Invalid_Network_Details_After_Network_Attach = 28,
        Modem_Is_Disconnected_From_The_Server_Prefrom_Retry = 29,
        Modem_Is_Disconnected_From_The_Server_And_Finish_All_Retries = 30,
        Send_Message_To_The_Server_And_Dont_Get_Low_Level_ACK_From_Modem = 31,
        Remove_Event_From_Logger_Because_Dont_Get_ACK_From_Server = 32,
        Cant_Allocate_Modem_Socket = 33,
        Finish_All_Sending_Retries_And_No_Reponse_From_Modem = 34,
        Modem_Have_No_Valid_IMEI = 35,
        GPS_Validation_Manager_Dont_Get_First_Valid_Data_Timeout_Event = 36,
        GPS_Validation_Manager_Dont_Get_First_Valid_Clcok_Timeout_Event = 37,
        GPS_Validation_Manager_Dont_Get_First_Valid_Location_Timeout_Event = 38,
        Start_To_Process_Enet_Event = 39,
    }

    public enum Error_Levels_Enum
    {
        // As the error level parameter (1008) describes them: 0 No Report, 1 High, 2 Medium, 3 Low,
        // 4 Warning, 5 Info.
        Error_Level_High = 1,
        Error_Level_Medium = 2,
        Error_Level_Low = 3,
        Error_Level_Warning = 4,
        Error_Level_Information = 5,
    }

    public enum Hardware_Types_Enum
    {
        // Numbered in the order of Get_Hardware_Type_Description; they start at 1 because the
        // firmware parser takes only a type above 0 as valid.
        HT__HARDWARE_TPMNOR_2E1 = 1,
        HT__HARDWARE_TPMNOR_2E2 = 2,
        HT__HARDWARE_TPMNOR_2E3 = 3,
        HT__HARDWARE_TPMAST_2E3 = 4,
        HT__HARDWARE_GCC91E1 = 5,
        HT__HARDWARE_GCCTPM1E1 = 6,
        HT__HARDWARE_GTNC1E1 = 7,
    }

    public enum SAFETY_Accidents_Reports_Types_Enum
    {
        Real_Accident_Report_Type = 1,
        Accident_Suspisiuos_Report_Type = 2,
    }

    public enum SAFETY_Accidents_Types_Enum
    {
        // No trigger is 0; the others are numbered in the order of
        // Get_Safety_Accident_Type_Description.
        No_Accident_Trigger_Found = 0,
        Found_Accident_Trigger_In_Front = 1,
        Found_Accident_Trigger_In_Front_Left = 2,
        Found_Accident_Trigger_In_Front_Right = 3,
        Found_Accident_Trigger_In_Back = 4,
        Found_Accident_Trigger_In_Back_Left = 5,
        Found_Accident_Trigger_In_Back_Right = 6,
        Found_Accident_Trigger_In_Left = 7,
        Found_Accident_Trigger_In_Right = 8,
        Found_Accident_Trigger_In_Z_Axle = 9,
        Found_Car_Flip = 10,
    }

    // The ignition state byte of an Ignition_Event (0 off, any other value on, as
    // Global_Functions.Get_IGN_Field_Description reads it).
    public enum IGNITION_Events_Types_Enum
    {
    }
}
