using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using SeltaNia.Odtc.MethodXML;

namespace SeltaNia.Odtc.ServiceOdtc
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://selnovik.com", ConfigurationName="ServiceOdtc.SelnovikODTC")]
    internal interface SelnovikODTC
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Configuration", ReplyAction="http://selnovik.com/ConfigurationResponse")]
        ConfigurationResponse Configuration(ConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Configuration", ReplyAction="http://selnovik.com/ConfigurationResponse")]
        System.IAsyncResult BeginConfiguration(ConfigurationRequest request, System.AsyncCallback callback, object asyncState);
        
        ConfigurationResponse EndConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Firmware", ReplyAction="http://selnovik.com/FirmwareResponse")]
        FirmwareResponse Firmware(FirmwareRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Firmware", ReplyAction="http://selnovik.com/FirmwareResponse")]
        System.IAsyncResult BeginFirmware(FirmwareRequest request, System.AsyncCallback callback, object asyncState);
        
        FirmwareResponse EndFirmware(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://selnovik.com/Sila", ReplyAction = "http://selnovik.com/SilaResponse")]
        SilaResponse Sila(SilaRequest request);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://selnovik.com/Sila", ReplyAction = "http://selnovik.com/SilaResponse")]
        System.IAsyncResult BeginSila(SilaRequest request, System.AsyncCallback callback, object asyncState);
        
        SilaResponse EndSila(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://selnovik.com/Update", ReplyAction = "http://selnovik.com/UpdateResponse")]
        UpdateResponse Update(UpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://selnovik.com/Update", ReplyAction = "http://selnovik.com/UpdateResponse")]
        System.IAsyncResult BeginUpdate(UpdateRequest request, System.AsyncCallback callback, object asyncState);
        
        UpdateResponse EndUpdate(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Enable", ReplyAction="http://selnovik.com/EnableResponse")]
        EnableResponse Enable(EnableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Enable", ReplyAction="http://selnovik.com/EnableResponse")]
        System.IAsyncResult BeginEnable(EnableRequest request, System.AsyncCallback callback, object asyncState);
        
        EnableResponse EndEnable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Disable", ReplyAction="http://selnovik.com/DisableResponse")]
        DisableResponse Disable(DisableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Disable", ReplyAction="http://selnovik.com/DisableResponse")]
        System.IAsyncResult BeginDisable(DisableRequest request, System.AsyncCallback callback, object asyncState);
        
        DisableResponse EndDisable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Command", ReplyAction="http://selnovik.com/CommandResponse")]
        CommandResponse Command(CommandRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Command", ReplyAction="http://selnovik.com/CommandResponse")]
        System.IAsyncResult BeginCommand(CommandRequest request, System.AsyncCallback callback, object asyncState);
        
        CommandResponse EndCommand(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/SetDateTime", ReplyAction="http://selnovik.com/SetDateTimeResponse")]
        SetDateTimeResponse SetDateTime(SetDateTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/SetDateTime", ReplyAction="http://selnovik.com/SetDateTimeResponse")]
        System.IAsyncResult BeginSetDateTime(SetDateTimeRequest request, System.AsyncCallback callback, object asyncState);
        
        SetDateTimeResponse EndSetDateTime(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/DeviceInfo", ReplyAction="http://selnovik.com/DeviceInfoResponse")]
        DeviceInfoResponse DeviceInfo(DeviceInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/DeviceInfo", ReplyAction="http://selnovik.com/DeviceInfoResponse")]
        System.IAsyncResult BeginDeviceInfo(DeviceInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        DeviceInfoResponse EndDeviceInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/ErrorCatalog", ReplyAction="http://selnovik.com/ErrorCatalogResponse")]
        ErrorCatalogResponse ErrorCatalog(ErrorCatalogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/ErrorCatalog", ReplyAction="http://selnovik.com/ErrorCatalogResponse")]
        System.IAsyncResult BeginErrorCatalog(ErrorCatalogRequest request, System.AsyncCallback callback, object asyncState);
        
        ErrorCatalogResponse EndErrorCatalog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/StatusEnable", ReplyAction="http://selnovik.com/StatusEnableResponse")]
        StatusEnableResponse StatusEnable(StatusEnableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/StatusEnable", ReplyAction="http://selnovik.com/StatusEnableResponse")]
        System.IAsyncResult BeginStatusEnable(StatusEnableRequest request, System.AsyncCallback callback, object asyncState);
        
        StatusEnableResponse EndStatusEnable(System.IAsyncResult result);
    }
}
