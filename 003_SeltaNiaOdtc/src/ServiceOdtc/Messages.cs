// The messages of the maintenance service contract ("http://selnovik.com"). The same set serves the ODTC
// (SeltaNia.Odtc.ServiceOdtc) and, compiled with SCILA defined, the SCILA (SeltaNia.Scila.ServiceScila).
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;

#if SCILA
namespace SeltaNia.Scila.ServiceScila
#else
namespace SeltaNia.Odtc.ServiceOdtc
#endif
{
    [MessageContract(IsWrapped = false)]
    public class ConfigurationRequest
    {
        [MessageBodyMember(Name = "Configuration", Namespace = "http://selnovik.com", Order = 0)]
        public ConfigurationRequestBody Body;

        public ConfigurationRequest()
        {
            Body = new ConfigurationRequestBody();
        }

        public ConfigurationRequest(ConfigurationRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class ConfigurationRequestBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class ConfigurationResponse
    {
        [MessageBodyMember(Name = "ConfigurationResponse", Namespace = "http://selnovik.com", Order = 0)]
        public ConfigurationResponseBody Body;

        public ConfigurationResponse()
        {
            Body = new ConfigurationResponseBody();
        }

        public ConfigurationResponse(ConfigurationResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class ConfigurationResponseBody
    {
        [DataMember(Order = 0)]
        public string result;

        public ConfigurationResponseBody()
        {
        }

        public ConfigurationResponseBody(string result)
        {
            this.result = result;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class DeviceInfoRequest
    {
        [MessageBodyMember(Name = "DeviceInfo", Namespace = "http://selnovik.com", Order = 0)]
        public DeviceInfoRequestBody Body;

        public DeviceInfoRequest()
        {
            Body = new DeviceInfoRequestBody();
        }

        public DeviceInfoRequest(DeviceInfoRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class DeviceInfoRequestBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class DeviceInfoResponse
    {
        [MessageBodyMember(Name = "DeviceInfoResponse", Namespace = "http://selnovik.com", Order = 0)]
        public DeviceInfoResponseBody Body;

        public DeviceInfoResponse()
        {
            Body = new DeviceInfoResponseBody();
        }

        public DeviceInfoResponse(DeviceInfoResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class DeviceInfoResponseBody
    {
        [DataMember(Order = 0)]
        public string result;

        public DeviceInfoResponseBody()
        {
        }

        public DeviceInfoResponseBody(string result)
        {
            this.result = result;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class ErrorCatalogRequest
    {
        [MessageBodyMember(Name = "ErrorCatalog", Namespace = "http://selnovik.com", Order = 0)]
        public ErrorCatalogRequestBody Body;

        public ErrorCatalogRequest()
        {
            Body = new ErrorCatalogRequestBody();
        }

        public ErrorCatalogRequest(ErrorCatalogRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class ErrorCatalogRequestBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class ErrorCatalogResponse
    {
        [MessageBodyMember(Name = "ErrorCatalogResponse", Namespace = "http://selnovik.com", Order = 0)]
        public ErrorCatalogResponseBody Body;

        public ErrorCatalogResponse()
        {
            Body = new ErrorCatalogResponseBody();
        }

        public ErrorCatalogResponse(ErrorCatalogResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class ErrorCatalogResponseBody
    {
        [DataMember(Order = 0)]
        public string result;

        public ErrorCatalogResponseBody()
        {
        }

        public ErrorCatalogResponseBody(string result)
        {
            this.result = result;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class FirmwareRequest
    {
        [MessageBodyMember(Name = "Firmware", Namespace = "http://selnovik.com", Order = 0)]
        public FirmwareRequestBody Body;

        public FirmwareRequest()
        {
            Body = new FirmwareRequestBody();
        }

        public FirmwareRequest(FirmwareRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class FirmwareRequestBody
    {
        [DataMember(Order = 0)]
        public string data;

        [DataMember(Order = 1)]
        public string signature;

        public FirmwareRequestBody()
        {
        }

        public FirmwareRequestBody(string data, string signature)
        {
            this.data = data;
            this.signature = signature;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class FirmwareResponse
    {
        [MessageBodyMember(Name = "FirmwareResponse", Namespace = "http://selnovik.com", Order = 0)]
        public FirmwareResponseBody Body;

        public FirmwareResponse()
        {
            Body = new FirmwareResponseBody();
        }

        public FirmwareResponse(FirmwareResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class FirmwareResponseBody
    {
        [DataMember(Order = 0)]
        public UpdateReturnValue result;

        public FirmwareResponseBody()
        {
        }

        public FirmwareResponseBody(UpdateReturnValue result)
        {
            this.result = result;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class UpdateRequest
    {
        [MessageBodyMember(Name = "Update", Namespace = "http://selnovik.com", Order = 0)]
        public UpdateRequestBody Body;

        public UpdateRequest()
        {
            Body = new UpdateRequestBody();
        }

        public UpdateRequest(UpdateRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class UpdateRequestBody
    {
        [DataMember(Order = 0)]
        public string data;

        [DataMember(Order = 1)]
        public string signature;

        public UpdateRequestBody()
        {
        }

        public UpdateRequestBody(string data, string signature)
        {
            this.data = data;
            this.signature = signature;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class UpdateResponse
    {
        [MessageBodyMember(Name = "UpdateResponse", Namespace = "http://selnovik.com", Order = 0)]
        public UpdateResponseBody Body;

        public UpdateResponse()
        {
            Body = new UpdateResponseBody();
        }

        public UpdateResponse(UpdateResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class UpdateResponseBody
    {
        [DataMember(Order = 0)]
        public UpdateReturnValue result;

        public UpdateResponseBody()
        {
        }

        public UpdateResponseBody(UpdateReturnValue result)
        {
            this.result = result;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class UpdateReturnValue
    {
        [DataMember(Order = 0)]
        public bool result;

        [DataMember(Order = 1)]
        public string message;

        [DataMember(Order = 2)]
        public string protocol;
    }

    [MessageContract(WrapperName = "Enable", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
    public class EnableRequest
    {
        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
        public string callbackURL;

        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 1)]
        public string signature;

        public EnableRequest()
        {
        }

        public EnableRequest(string callbackURL, string signature)
        {
            this.callbackURL = callbackURL;
            this.signature = signature;
        }
    }

    [MessageContract(WrapperName = "EnableResponse", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
    public class EnableResponse
    {
        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
        public bool result;

        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 1)]
        public string message;

        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 2)]
        public ulong session;

        public EnableResponse()
        {
        }
    }

    [MessageContract(WrapperName = "Disable", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
    public class DisableRequest
    {
        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
        public string signature;

        public DisableRequest()
        {
        }

        public DisableRequest(string signature)
        {
            this.signature = signature;
        }
    }

    [MessageContract(WrapperName = "DisableResponse", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
    public class DisableResponse
    {
        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
        public bool result;

        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 1)]
        public string message;

        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 2)]
        public ulong session;

        public DisableResponse()
        {
        }
    }

    [MessageContract(WrapperName = "SetDateTime", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
    public class SetDateTimeRequest
    {
        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
        public long ticks;

        public SetDateTimeRequest()
        {
        }

        public SetDateTimeRequest(long ticks)
        {
            this.ticks = ticks;
        }
    }

    [MessageContract(WrapperName = "SetDateTimeResponse", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
    public class SetDateTimeResponse
    {
        [MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
        public bool result;

        public SetDateTimeResponse()
        {
        }
    }

    [MessageContract(IsWrapped = false)]
    public class StatusEnableRequest
    {
        [MessageBodyMember(Name = "StatusEnable", Namespace = "http://selnovik.com", Order = 0)]
        public StatusEnableRequestBody Body;

        public StatusEnableRequest()
        {
            Body = new StatusEnableRequestBody();
        }

        public StatusEnableRequest(StatusEnableRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class StatusEnableRequestBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class StatusEnableResponse
    {
        [MessageBodyMember(Name = "StatusEnableResponse", Namespace = "http://selnovik.com", Order = 0)]
        public StatusEnableResponseBody Body;

        public StatusEnableResponse()
        {
            Body = new StatusEnableResponseBody();
        }

        public StatusEnableResponse(StatusEnableResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class StatusEnableResponseBody
    {
        [DataMember(Order = 0)]
        public StatusEnableReturnValue result;

        public StatusEnableResponseBody()
        {
        }

        public StatusEnableResponseBody(StatusEnableReturnValue result)
        {
            this.result = result;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class StatusEnableReturnValue
    {
        [DataMember(Order = 0)]
        public bool isEnabled;

        [DataMember(Order = 1)]
        public string callbackURL;
    }

    [MessageContract(IsWrapped = false)]
    public class CommandRequest
    {
        [MessageBodyMember(Name = "Command", Namespace = "http://selnovik.com", Order = 0)]
        public CommandRequestBody Body;

        public CommandRequest()
        {
            Body = new CommandRequestBody();
        }

        public CommandRequest(CommandRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class CommandRequestBody
    {
        [DataMember(Order = 0)]
        public ushort id;

        [DataMember(Order = 1)]
        public string data;

        public CommandRequestBody()
        {
        }

        public CommandRequestBody(ushort id, string data)
        {
            this.id = id;
            this.data = data;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class CommandResponse
    {
        [MessageBodyMember(Name = "CommandResponse", Namespace = "http://selnovik.com", Order = 0)]
        public CommandResponseBody Body;

        public CommandResponse()
        {
            Body = new CommandResponseBody();
        }

        public CommandResponse(CommandResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class CommandResponseBody
    {
        [DataMember(Order = 0)]
        public CommandReturnValue result;

        public CommandResponseBody()
        {
        }

        public CommandResponseBody(CommandReturnValue result)
        {
            this.result = result;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class CommandReturnValue
    {
        [DataMember(Order = 0)]
        public long returnCode;

        [DataMember(Order = 1)]
        public uint sequenceNumber;

        [DataMember(Order = 2)]
        public uint mcDuration;

        [DataMember(Order = 3)]
        public string responseData;
    }

    [MessageContract(IsWrapped = false)]
    public class SilaRequest
    {
        [MessageBodyMember(Name = "Sila", Namespace = "http://selnovik.com", Order = 0)]
        public SilaRequestBody Body;

        public SilaRequest()
        {
            Body = new SilaRequestBody();
        }

        public SilaRequest(SilaRequestBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class SilaRequestBody
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SilaResponse
    {
        [MessageBodyMember(Name = "SilaResponse", Namespace = "http://selnovik.com", Order = 0)]
        public SilaResponseBody Body;

        public SilaResponse()
        {
            Body = new SilaResponseBody();
        }

        public SilaResponse(SilaResponseBody body)
        {
            Body = body;
        }
    }

    [DataContract(Namespace = "http://selnovik.com")]
    public class SilaResponseBody
    {
    }

#if !SCILA
    public class ConfigurationCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (ConfigurationResponse)results[0];
        }

        public ConfigurationResponse Result { get; }
    }

    public class FirmwareCompletedEventArgs : AsyncCompletedEventArgs
    {
        public FirmwareCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (FirmwareResponse)results[0];
        }

        public FirmwareResponse Result { get; }
    }

    public class SilaCompletedEventArgs : AsyncCompletedEventArgs
    {
        public SilaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (SilaResponse)results[0];
        }

        public SilaResponse Result { get; }
    }

    public class UpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public UpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (UpdateResponse)results[0];
        }

        public UpdateResponse Result { get; }
    }

    public class EnableCompletedEventArgs : AsyncCompletedEventArgs
    {
        public EnableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (EnableResponse)results[0];
        }

        public EnableResponse Result { get; }
    }

    public class DisableCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DisableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (DisableResponse)results[0];
        }

        public DisableResponse Result { get; }
    }

    public class CommandCompletedEventArgs : AsyncCompletedEventArgs
    {
        public CommandCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (CommandResponse)results[0];
        }

        public CommandResponse Result { get; }
    }

    public class SetDateTimeCompletedEventArgs : AsyncCompletedEventArgs
    {
        public SetDateTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (SetDateTimeResponse)results[0];
        }

        public SetDateTimeResponse Result { get; }
    }

    public class DeviceInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DeviceInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (DeviceInfoResponse)results[0];
        }

        public DeviceInfoResponse Result { get; }
    }

    public class ErrorCatalogCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ErrorCatalogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (ErrorCatalogResponse)results[0];
        }

        public ErrorCatalogResponse Result { get; }
    }

    public class StatusEnableCompletedEventArgs : AsyncCompletedEventArgs
    {
        public StatusEnableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            Result = results == null ? null : (StatusEnableResponse)results[0];
        }

        public StatusEnableResponse Result { get; }
    }
#endif
}
