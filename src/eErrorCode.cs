/*
 * Defines the chiller's error codes, the bit positions in its three alarm status words, and the
 * bands a temperature reading can fall into.
 */
namespace AuroraChiller
{
    public enum ChillerErrorCode
    {
        /// <summary>
        /// NoError sits at -1 so that the protocol error codes can start at zero.
        /// </summary>
        NoError = -1,
        MemoryError = 0,
        OutOfSetRange = 1,
        SettingNotAllowd = 2,
        AbnormalCode = 3,
        FormatError = 4,
        BccError = 5,
        OverrunError = 6,
        FlemingError = 7,
        ParityError = 8,
        Unknown = 9

    }

 
    /// <summary>
    /// Each member's value is its bit position, counting from zero, and CNT equals 16, the number
    /// of positions.
    /// </summary>
    public enum eAlarmStatus1_Bit
    {	LOW_LEVEL_TANK =0,
        OVER_TEMP1,
        OVER_TEMP2,
        OVER_TEMP3,
        OVER_TEMP4,
        ERR_PRESSURE1,
        ERR_PUMP,
        ERR_PRESSURE2,
        ERR_PRESSURE3,
        ERR_COMPRESSOR1,
        ERR_COMPRESSOR2,
        OVER_TEMP5,
        ERR_COMPRESSOR3,
        ERR_UNUSED1,
        ERR_PRESSURE4,
        ERR_PRESSURE5,
        CNT
    }

    /// <summary>
    /// Numbered the same way as eAlarmStatus1_Bit, from bit zero up to CNT at 16.
    /// </summary>
    public enum eAlarmStatus2_Bit
    {
        ERR_PRESSURE = 0,
        OVERLOAD,
        ERR_COMM,
        ERR_MEM,
        ERR_DC,
        ERR_SENSOR_TEMP1,
        ERR_SENSOR_TEMP2,
        ERR_SENSOR_COMPRESS1,
        ERR_SENSOR_PRESSURE1,
        ERR_SENSOR_PRESSURE2,
        ERR_SENSOR_COMPRESS2,
        MAINTENANCE_PUMP,
        MAINTENANCE_MOTOR,
        MAINTENANCE_COMPRESS,
        ERR_SIGNAL1,
        ERR_SIGNAL2,
        CNT
    }

    /// <summary>
    /// Only the first four bits carry a meaning, and the rest are placeholders that keep CNT at 16.
    /// </summary>
    public enum eAlarmStatus3_Bit
    {
        WATER_LEAKAGE = 0,

        ERR_ELECTRIC1,
        ERR_ELECTRIC2,
        ERR_ELECTRIC3,
        UNSUED1,
        UNSUED2,
        UNSUED3,
        UNSUED4,
        UNSUED5,
        UNSUED6,
        UNSUED7,
        UNSUED8,
        UNSUED9,
        UNSUED10,
        UNSUED11,
        UNSUED12,
        CNT
    }
    /// <summary>
    /// The bands run from low to high with OK in the middle, and Stop lies outside that scale.
    /// </summary>
    public enum eTemperatureStatus
    {
        ERROR_LOW = 0,
        WARNING_LOW,
        OK,
        WARNING_HIGH,
        ERROR_HIGH,
        Stop
    }
}
