using System;

namespace SeltaNia
{
    /// <summary>
    /// The SiLA return value of a command: return code, message, duration and device class.
    /// </summary>
    [Serializable]
    public class SiLAReturnValue
    {
        public SiLAReturnValue()
        {
        }

        public SiLAReturnValue(int returnCode, string message, TimeSpan duration, int deviceClass)
        {
            ReturnCode = returnCode;
            Message = message;
            _Duration = duration;
            DeviceClass = deviceClass;
        }

        public int ReturnCode { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The (expected) duration of the command as announced by the device.
        /// </summary>
        public TimeSpan _Duration { get; set; }

        public int DeviceClass { get; set; }

        public override string ToString()
        {
            return ReturnCode + " " + Message;
        }
    }

    /// <summary>
    /// SiLA return codes that are tested by name.
    /// </summary>
    public enum SiLAReturnCode
    {
        LOCK_CONFLICT = 5
    }
}

namespace SeltaNia.Api
{
    /// <summary>
    /// SiLA return codes as integer constants.
    /// </summary>
    public static class ReturnCode
    {
        public const int CommandExecutedSuccessfully = 1;
        public const int Processing = 2;
        public const int WaitingForStartCommand = 3;
    }
}
