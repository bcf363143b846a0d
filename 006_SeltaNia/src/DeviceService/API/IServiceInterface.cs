/*
 * Declares the maintenance-service contract that each device kind's client provides. Calls that
 * read or change device settings take a user name and password on every call, and the update and
 * enable calls also take an API key as a SecureString. Service_Command takes only a command id and
 * parameter bytes and returns a CmdRV. Service_OnReceive delivers ReceiverEventArgs; both CmdRV
 * and ReceiverEventArgs carry a ReturnCode and a SequenceNumber. Clients are IDisposable, so
 * callers release them when done.
 */
using System;
using System.Security;

namespace SeltaNia.DeviceService.API
{
    /// <summary>
    /// The maintenance service of a device.
    /// </summary>
    public interface IServiceInterface : IDisposable
    {
        event EventHandler<ReceiverEventArgs> Service_OnReceive;

        string ServiceEndpoint { get; }

        bool Service_SetDateTime(string userName, string password, DateTime value);

        string Service_GetConfiguration(string userName, string password);

        string Service_DeviceInfo(string userName, string password);

        UpdateRV Service_FirmwareUpdate(string userName, string password, byte[] fw, byte[] fuses, byte[] setupIni, SecureString apiKey);

        UpdateRV Service_AnyUpdate(string userName, string password, byte[] data, SecureString apiKey);

        EnableRV Service_EnableLowLevelApi(string userName, string password, SecureString apiKey);

        /// <summary>
        /// Same as the overload above, with a callback Uri passed as well.
        /// </summary>
        EnableRV Service_EnableLowLevelApi(string userName, string password, Uri callback, SecureString apiKey);

        EnableRV Service_DisableLowLevelApi(string userName, string password, SecureString apiKey);

        StatusEnableRV Service_StatusLowLevelApi(string userName, string password);

        /// <summary>
        /// The only call without credentials or an API key.
        /// </summary>
        CmdRV Service_Command(ushort id, byte[] parameter);
    }

    /// <summary>
    /// Result of a firmware or any update.
    /// </summary>
    public class UpdateRV
    {
        /// <summary>
        /// Leaves Protocol null.
        /// </summary>
        public UpdateRV(bool result, string message) : this(result, message, null)
        {
        }

        public UpdateRV(bool result, string message, string protocol)
        {
            Result = result;
            Message = message;
            Protocol = protocol;
        }

        public bool Result { get; }
        public string Message { get; }
        public string Protocol { get; }
    }

    /// <summary>
    /// Result of enabling or disabling the low-level channel.
    /// </summary>
    public class EnableRV
    {
        public EnableRV(bool result, string message)
        {
            Result = result;
            Message = message;
        }

        public bool Result { get; }
        public string Message { get; }
    }

    /// <summary>
    /// Whether the low-level channel is enabled, and its callback.
    /// </summary>
    public class StatusEnableRV
    {
        /// <summary>
        /// Settable, so instances can be filled after creation, unlike the immutable UpdateRV and
        /// EnableRV.
        /// </summary>
        public bool Result { get; set; }
        public string CallbackURL { get; set; }
    }

    /// <summary>
    /// The answer of a low-level command.
    /// </summary>
    public class CmdRV
    {
        public int ReturnCode { get; set; }
        public uint SequenceNumber { get; set; }
        public uint McDuration { get; set; }
        public byte[] ResponseData { get; set; }
        public byte[] InputData { get; set; }
    }

    public enum ErrorType
    {
        ACK,
        NACK
    }

    /// <summary>
    /// A low-level ResponseEvent received from the device.
    /// </summary>
    public class ReceiverEventArgs : EventArgs
    {
        public int ReturnCode { get; set; }
        public uint SequenceNumber { get; set; }
        public ErrorType ErrorType { get; set; }
    }
}
