using System;

namespace SeltaNia
{
    /// <summary>
    /// A command could not be sent: unknown command, wrong arguments or a failure on the client side.
    /// </summary>
    [Serializable]
    public class CommandException : Exception
    {
        public CommandException(string commandId, string message, Exception inner) : base(message, inner)
        {
            CommandId = commandId;
        }

        public string CommandId { get; }
    }

    /// <summary>
    /// The device refused the request synchronously.
    /// </summary>
    [Serializable]
    public class SiLARequestException : Exception
    {
        public SiLARequestException(string commandId, SiLAReturnValue returnValue)
            : base(returnValue.ReturnCode + ": " + returnValue.Message)
        {
            CommandId = commandId;
            ReturnValue = returnValue;
        }

        public string CommandId { get; }

        public SiLAReturnValue ReturnValue { get; }

        public SiLAReturnCode ReturnCode
        {
            get { return (SiLAReturnCode)ReturnValue.ReturnCode; }
        }
    }

    /// <summary>
    /// What went wrong with an asynchronous response.
    /// </summary>
    public enum ResponseErrorKind
    {
        ErrorResponse,
        Timeout
    }

    /// <summary>
    /// The asynchronous response of a command reported an error or did not arrive in time.
    /// </summary>
    [Serializable]
    public class SiLAResponseException : Exception
    {
        public SiLAResponseException(string commandId, string message, ResponseErrorKind errorKind, SiLAReturnValue returnValue)
            : base(message)
        {
            CommandId = commandId;
            ErrorKind = errorKind;
            ReturnValue = returnValue;
        }

        public string CommandId { get; }

        public ResponseErrorKind ErrorKind { get; }

        public SiLAReturnValue ReturnValue { get; }
    }

    /// <summary>
    /// The device object could not be created, e.g. "Invalid lockId.".
    /// </summary>
    [Serializable]
    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message)
        {
        }

        public DeviceException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The device could not be reached or its WSDL could not be read.
    /// </summary>
    [Serializable]
    public class ConnectException : Exception
    {
        public ConnectException(string message) : base(message)
        {
        }

        public ConnectException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The event receiver could not be started or stopped.
    /// </summary>
    [Serializable]
    public class EventReceiverException : Exception
    {
        public EventReceiverException(string message) : base(message)
        {
        }

        public EventReceiverException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
