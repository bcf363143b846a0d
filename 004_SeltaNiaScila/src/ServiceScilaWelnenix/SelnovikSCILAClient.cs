using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SeltaNia.Scila.ServiceScilaWelnenix
{
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class SelnovikSCILAClient : ClientBase<SelnovikSCILA>, SelnovikSCILA
	{

		#region Constructors

		public SelnovikSCILAClient()
		{
		}

		public SelnovikSCILAClient(string endpointConfigurationName)
			: base(endpointConfigurationName)
		{
		}
		public SelnovikSCILAClient(string endpointConfigurationName, string remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
		}


		public SelnovikSCILAClient(string endpointConfigurationName, EndpointAddress remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
		}


		public SelnovikSCILAClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
		}

		#endregion

		#region Methods

		public DeviceDataResponse DeviceData(DeviceDataRequest request)
		{
			return Channel.DeviceData(request);
		}

		public Task<DeviceDataResponse> DeviceDataAsync(DeviceDataRequest request)
		{
			return Channel.DeviceDataAsync(request);
		}
		#endregion Methods
	}
}
