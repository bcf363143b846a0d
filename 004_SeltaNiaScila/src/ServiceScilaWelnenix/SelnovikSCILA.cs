namespace SeltaNia.Scila.ServiceScilaWelnenix {
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://selnovik.com", ConfigurationName="ServiceScilaWelnenix.SelnovikSCILA")]
    public interface SelnovikSCILA {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/DeviceData", ReplyAction="http://selnovik.com/DeviceDataResponse")]
        SeltaNia.Scila.ServiceScilaWelnenix.DeviceDataResponse DeviceData(SeltaNia.Scila.ServiceScilaWelnenix.DeviceDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://selnovik.com/DeviceData", ReplyAction="http://selnovik.com/DeviceDataResponse")]
        System.Threading.Tasks.Task<SeltaNia.Scila.ServiceScilaWelnenix.DeviceDataResponse> DeviceDataAsync(SeltaNia.Scila.ServiceScilaWelnenix.DeviceDataRequest request);
    }
}
