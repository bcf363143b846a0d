namespace SeltaNia.Scila.ServiceScila {
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceScila.SelnovikSCILA", Namespace="http://selnovik.com")]
    internal interface SelnovikSCILA {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Configuration", ReplyAction="http://selnovik.com/ConfigurationResponse")]
        SeltaNia.Scila.ServiceScila.ConfigurationResponse Configuration(SeltaNia.Scila.ServiceScila.ConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Configuration", ReplyAction="http://selnovik.com/ConfigurationResponse")]
        System.IAsyncResult BeginConfiguration(SeltaNia.Scila.ServiceScila.ConfigurationRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.ConfigurationResponse EndConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Firmware", ReplyAction="http://selnovik.com/FirmwareResponse")]
        SeltaNia.Scila.ServiceScila.FirmwareResponse Firmware(SeltaNia.Scila.ServiceScila.FirmwareRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Firmware", ReplyAction="http://selnovik.com/FirmwareResponse")]
        System.IAsyncResult BeginFirmware(SeltaNia.Scila.ServiceScila.FirmwareRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.FirmwareResponse EndFirmware(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Sila", ReplyAction="http://selnovik.com/SilaResponse")]
        SeltaNia.Scila.ServiceScila.SilaResponse Sila(SeltaNia.Scila.ServiceScila.SilaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Sila", ReplyAction="http://selnovik.com/SilaResponse")]
        System.IAsyncResult BeginSila(SeltaNia.Scila.ServiceScila.SilaRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.SilaResponse EndSila(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Update", ReplyAction="http://selnovik.com/UpdateResponse")]
        SeltaNia.Scila.ServiceScila.UpdateResponse Update(SeltaNia.Scila.ServiceScila.UpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Update", ReplyAction="http://selnovik.com/UpdateResponse")]
        System.IAsyncResult BeginUpdate(SeltaNia.Scila.ServiceScila.UpdateRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.UpdateResponse EndUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Enable", ReplyAction="http://selnovik.com/EnableResponse")]
        SeltaNia.Scila.ServiceScila.EnableResponse Enable(SeltaNia.Scila.ServiceScila.EnableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Enable", ReplyAction="http://selnovik.com/EnableResponse")]
        System.IAsyncResult BeginEnable(SeltaNia.Scila.ServiceScila.EnableRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.EnableResponse EndEnable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Disable", ReplyAction="http://selnovik.com/DisableResponse")]
        SeltaNia.Scila.ServiceScila.DisableResponse Disable(SeltaNia.Scila.ServiceScila.DisableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Disable", ReplyAction="http://selnovik.com/DisableResponse")]
        System.IAsyncResult BeginDisable(SeltaNia.Scila.ServiceScila.DisableRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.DisableResponse EndDisable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/Command", ReplyAction="http://selnovik.com/CommandResponse")]
        SeltaNia.Scila.ServiceScila.CommandResponse Command(SeltaNia.Scila.ServiceScila.CommandRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/Command", ReplyAction="http://selnovik.com/CommandResponse")]
        System.IAsyncResult BeginCommand(SeltaNia.Scila.ServiceScila.CommandRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.CommandResponse EndCommand(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/SetDateTime", ReplyAction="http://selnovik.com/SetDateTimeResponse")]
        SeltaNia.Scila.ServiceScila.SetDateTimeResponse SetDateTime(SeltaNia.Scila.ServiceScila.SetDateTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/SetDateTime", ReplyAction="http://selnovik.com/SetDateTimeResponse")]
        System.IAsyncResult BeginSetDateTime(SeltaNia.Scila.ServiceScila.SetDateTimeRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.SetDateTimeResponse EndSetDateTime(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/DeviceInfo", ReplyAction="http://selnovik.com/DeviceInfoResponse")]
        SeltaNia.Scila.ServiceScila.DeviceInfoResponse DeviceInfo(SeltaNia.Scila.ServiceScila.DeviceInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/DeviceInfo", ReplyAction="http://selnovik.com/DeviceInfoResponse")]
        System.IAsyncResult BeginDeviceInfo(SeltaNia.Scila.ServiceScila.DeviceInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.DeviceInfoResponse EndDeviceInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/ErrorCatalog", ReplyAction="http://selnovik.com/ErrorCatalogResponse")]
        SeltaNia.Scila.ServiceScila.ErrorCatalogResponse ErrorCatalog(SeltaNia.Scila.ServiceScila.ErrorCatalogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/ErrorCatalog", ReplyAction="http://selnovik.com/ErrorCatalogResponse")]
        System.IAsyncResult BeginErrorCatalog(SeltaNia.Scila.ServiceScila.ErrorCatalogRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.ErrorCatalogResponse EndErrorCatalog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/StatusEnable", ReplyAction="http://selnovik.com/StatusEnableResponse")]
        SeltaNia.Scila.ServiceScila.StatusEnableResponse StatusEnable(SeltaNia.Scila.ServiceScila.StatusEnableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://selnovik.com/StatusEnable", ReplyAction="http://selnovik.com/StatusEnableResponse")]
        System.IAsyncResult BeginStatusEnable(SeltaNia.Scila.ServiceScila.StatusEnableRequest request, System.AsyncCallback callback, object asyncState);
        
        SeltaNia.Scila.ServiceScila.StatusEnableResponse EndStatusEnable(System.IAsyncResult result);
    }
}
