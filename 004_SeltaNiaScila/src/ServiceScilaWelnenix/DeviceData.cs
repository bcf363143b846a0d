using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace SeltaNia.Scila.ServiceScilaWelnenix
{
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "DeviceData", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
	public class DeviceDataRequest
	{
	}
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "DeviceDataResponse", WrapperNamespace = "http://selnovik.com", IsWrapped = true)]
	public class DeviceDataResponse
	{
		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 0)]
		public int? currentTemperature;

		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 1)]
		public int? targetTemperature;

		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 2)]
		public int? temperatureControl;

		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 3)]
		public int? liquidLevel;

		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 4)]
		public int? drawerState;

		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 5)]
		public int? valves;

		[MessageBodyMember(Namespace = "http://selnovik.com", Order = 6)]
		public int? flowStatus;

		public DeviceDataResponse()
		{
		}

		public DeviceDataResponse(int? currentTemperature, int? targetTemperature, int? temperatureControl, int? liquidLevel, int? drawerState, int? valves, int? flowStatus)
		{
			this.currentTemperature = currentTemperature;
			this.targetTemperature = targetTemperature;
			this.temperatureControl = temperatureControl;
			this.liquidLevel = liquidLevel;
			this.drawerState = drawerState;
			this.valves = valves;
			this.flowStatus = flowStatus;
		}
	}
}
