using System;

namespace SeltaNia.Odtc.Service.Legacy.MethodNs
{
    internal enum CommandCode : ushort
    {
        /// <summary>
        /// Command Code 0x0001 - Soft reset of firmware
        /// </summary>
        CMD_SOFT_RESET = 0x0001,
        /// <summary>
        /// Command Code 0x0004 - Test error response
        /// </summary>
        CMD_DO_ERROR = 0x0004,
        /// <summary>
        /// Command Code 0x0006 - Get date and time
        /// </summary>
        CMD_GET_DATE_TIIME = 0x0006,


        //OUTPUTS

        /// <summary>
        /// Command Code 0x000A - Get value of VIS LED
        /// </summary>
        CMD_GET_LED_STATUS = 0x000A,
        /// <summary>
        /// Command Code 0x000B - Set VIS LED state
        /// </summary>
        CMD_SET_LED_STATUS = 0x000B,
        /// <summary>
        /// Command Code 0x001E - Get drawer state
        /// </summary>
        CMD_GET_DRAWER_STATUS = 0x001E,
        /// <summary>
        /// Command Code 0x001F - Set drawer state
        /// </summary>
        CMD_SET_DRAWER_STATUS = 0x001F,
        /// <summary>
        /// Command Code 0x0028 Get actual sensor data with status information
        /// </summary>
        CMD_GET_ACTUAL_SENSOR_DATA_EXT = 0x0028,


        //TEMPERATURE CONTROL

        /// <summary>
        /// Command Code 0x002A Read actual TEC temperature
        /// </summary>
        CMD_GET_TEC_TEMPERATURE = 0x002A,
        /// <summary>
        /// Command Code 0x002B Set Temperature of TEC
        /// </summary>
        CMD_SET_TEC_TEMPERATURE = 0x002B,
        /// <summary>
        /// Command Code 0x002D Set PID parameter
        /// </summary>
        CMD_SET_PID_PARAMETER = 0x002D,
        /// <summary>
        /// Command Code 0x002E Enable TEC
        /// </summary>
        CMD_SET_TEC_POWER_ON = 0x002E,
        /// <summary>
        /// Command Code 0x0033 Enable lid heating
        /// </summary>
        CMD_SET_LID_POWER_ON = 0x0033,
        /// <summary>
        /// Command Code 0x0034 Read actual lid temperature
        /// </summary>
        CMD_GET_LID_TEMPERATURE = 0x0034,
        /// <summary>
        /// Command Code 0x0035 Set Temperature of lid
        /// </summary>
        CMD_SET_LID_TEMPERATURE = 0x0035,
        /// <summary>
        /// Command Code 0x0036 Get set temperature, status flags.
        /// </summary>
        CMD_GET_CONFIGURATION = 0x0036,
        /// <summary>
        /// Command Code 0x0038 Read default PID Parameter
        /// </summary>
        CMD_GET_DEFAULT_PID_PARAMETER = 0x0038,


        //MAINTENANCE

        /// <summary>
        /// Command Code 0x0064 Read Version Numbers.
        /// </summary>
        CMD_GET_ODTC_FIRMWARE_INFO = 0x0064,
        /// <summary>
        /// Command Code 0x0098 Read Sensor Calibration Data
        /// </summary>
        CMD_GET_UC_CALIBRATION_DATA = 0x0098,
        /// <summary>
        /// Command Code 0x009C Read device life time counters 
        /// </summary>
        CMD_GET_LIFE_TIME = 0x009C,
        /// <summary>
        /// Command Code 0x009E Read TEC energy consumption  
        /// </summary>
        CMD_GET_TEC_ENERGY_COUNTER = 0x009E,
        /// <summary>
        /// Command Code 0x00A2 Read error flags 
        /// </summary>
        CMD_GET_ERRORCODES = 0x00A2,
        /// <summary>
        /// Command Code 0x00AD Read sensor geometrical limits
        /// </summary>
        CMD_GET_LIMITS = 0x00AD,
        /// <summary>
        /// Command Code 0x00AF Read sensor limits for A/D input
        /// </summary>
        CMD_GET_LIMITSADINT = 0x00AF,
        /// <summary>
        /// Command Code 0x00B1 MinMax measure system
        /// </summary>
        CMD_GET_MINMAX = 0x00B1,
        /// <summary>
        /// Command Code 0x00B3 Read drawer limits
        /// </summary>
        CMD_GET_DRAWER_LIMITS = 0x00B3,
        /// <summary>
        /// Command Code 0x00B5  Read Limits of temperature controller
        /// </summary>
        CMD_GET_LIMITS_TEMPCONTRL = 0x00B5,
        /// <summary>
        /// Command Code 0x00C8 Set and get standard command parameters.
        /// </summary>
        CMD_SET_AND_GET_STANDARD_CMD = 0x00C8,
    }
}
