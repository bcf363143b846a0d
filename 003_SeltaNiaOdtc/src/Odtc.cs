/*
 * Exposes a SiLA device as an ODTC command set. The constructor checks the contract name and, when
 * the device is named plain "ODTC", renames it from the tail of the hardware address found by ARP.
 * Two Execute overrides turn a string command id and a string parameter array into calls on typed
 * methods. Those methods pack request id, lock id and arguments into an object array and pass it
 * to the base __Execute under the device command name. Results that carry data are rewrapped in
 * ResponseData types, and base status and data events are raised again with ODTC-specific argument
 * types.
 */
using SeltaNia.API;
using SeltaNia.Odtc.API;
using SeltaNia.Odtc.ResponseDataTypes;
using SeltaNia.Odtc.Service;
using SeltaNia.Response;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel.Description;
using SeltaNia.Factory.API;
using SeltaNia.DeviceService;
using SeltaNia.DeviceService.API;
using Utilities;
using SeltaNia.Response.DataEvent;

namespace SeltaNia.Odtc
{
	/// <summary>
	/// Overloads without a request id send null as the request id and use the base LockId and
	/// ResponseTimeout. The overloads that take requestId, lockId and responseTimeout pass the
	/// caller's values through unchanged.
	/// </summary>
	public class Odtc : SiLADevice, IOdtcCommands, IIServiceFactory 
	{
		/// <summary>
		/// Raised from the base StatusEvent with the same sender, its arguments wrapped in
		/// OdtcStatusEventArgs.
		/// </summary>
		public event EventHandler<OdtcStatusEventArgs> StatusEvent;
		/// <summary>
		/// Raised from the base DataEvent with the same sender, its arguments wrapped in
		/// OdtcDataEventArgs.
		/// </summary>
		public event EventHandler<OdtcDataEventArgs> DataEvent;
		/// <summary>
		/// Defaults to true. Together with a ResponseTimeout of -1 or below, it makes
		/// ExecuteMethod(string, int) wait for the duration the device reports instead of the fixed
		/// timeout.
		/// </summary>
		private bool ExecuteMethodTimeoutFix { get; set; } = true;

		internal Odtc(Assembly device, string contractName, OperationDescriptionCollection operations, ServiceEndpoint endPoint, TimeSpan extraTimeout, string pmsId, string customDeviceId, string lockId) : base(device, contractName, operations, endPoint, extraTimeout, pmsId, customDeviceId, lockId) 
		{
			// The handlers are attached before the contract check, so an instance that throws on
			// the next line still has them attached, though the caller never gets that instance.
			base.StatusEvent += Odtc_StatusEvent;
			base.DataEvent += Odtc_DataEvent;

			// Any contract name other than this exact, case-sensitive string rejects the device,
			// so this class is only built for that contract.
			if (ContractName != "SelnovikSiLAServiceProvider") { throw new InvalidOperationException("Not a ODTC"); }

			// Only a name equal to "ODTC" in any letter case is replaced; any other name, such as
			// one already made unique, is kept as it is.
			if (String.Equals(DeviceName, "ODTC", StringComparison.InvariantCultureIgnoreCase)) 
			{
				IPAddress ipAdr;
				// ARP needs a literal IP address. If the endpoint host is a DNS name, TryParse
				// fails and the name falls back to "ODTC_?".
				if (IPAddress.TryParse(DeviceEndpointUri.Host, out ipAdr)) 
				{
					// http://www.codeproject.com/KB/IP/sendarp.aspx
					PhysicalAddress mac;
					string err;
					if (IpHlpApi.SendARP(ipAdr, out mac, out err)) 
					{
						// An all-zero hardware address is treated like a failed lookup, so the
						// name gets "?" instead of a zero suffix.
						if (mac.Equals(new PhysicalAddress(new byte[6]))) 
						{
							DeviceName = "ODTC_?";
						} 
						else 
						{
							// PhysicalAddress.ToString gives 12 hex digits with no separators, and
							// Substring(6) keeps the last six. For example, 00-11-22-AA-BB-CC
							// becomes "001122AABBCC", then "AABBCC", and the name becomes
							// "ODTC_AABBCC".
							string s = mac.ToString().Substring(6);
							DeviceName = "ODTC_" + s;
						}
					}
					else 
					{
						DeviceName = "ODTC_?";
					}
				}
				else 
				{
					DeviceName = "ODTC_?";
				}
			}
		}

		/// <summary>
		/// Passes the original sender through, and the ?. lets the event be raised when nobody is
		/// subscribed.
		/// </summary>
		private void Odtc_DataEvent(object sender, DataEventArgs e) 
		{
			DataEvent?.Invoke(sender, new OdtcDataEventArgs(e));
		}

		private void Odtc_StatusEvent(object sender, StatusEventArgs e) 
		{
			StatusEvent?.Invoke(sender, new OdtcStatusEventArgs(e));
		}

		/// <summary>
		/// Maps a command id (any letter case, since it is upper-cased) and a string array onto the
		/// typed methods, using the instance LockId and ResponseTimeout. Commands without arguments
		/// ignore the parameter array, even when it is null. Numbers are parsed with the invariant
		/// culture, so non-numeric text throws a FormatException, while a null entry for priority
		/// or position becomes 0.
		/// </summary>
		public override ResponseValue Execute(string commandId, string[] parameter)
		{
			if (commandId == null) { throw new ArgumentNullException(nameof(commandId)); }
			switch (commandId.ToUpperInvariant())
			{
		        // Expects [configLevel, password]. A null config level stays null instead of being
		        // parsed, so the device gets no level at all.
		        case "GETCONFIGURATION": 
			    {
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 2) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int? configLevel = null;
					if (parameter[0] != null)
					{
						configLevel = Convert.ToInt32(parameter[0],CultureInfo.InvariantCulture);
					}
		            return GetConfiguration(configLevel, parameter[1]).ToResponseValue();
		        }
		        // Expects [configLevel, password, configXml]. The XML string goes to the base
		        // string overload, not to the OdtcConfigXml overload in this class.
		        case "SETCONFIGURATION": 
			    {
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 3) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int? configLevel = null;
					if (parameter[0] != null)
					{
						configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
					}
		            return SetConfiguration(configLevel, parameter[1], parameter[2]);
		        }
		        case "GETPARAMETERS": 
				{
		            return GetParameters().ToResponseValue();
		        }
		        case "SETPARAMETERS": 
			    {
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 1) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
		            return SetParameters(parameter[0]);
		        }
		        // Expects [methodName, priority]. This routes to ExecuteMethod(string, int), so
		        // the duration-based wait applies here but not in the overload with requestId.
		        case "EXECUTEMETHOD": 
			    {
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 2) { throw new ArgumentException("Wrong array length. Expected: 2", nameof(parameter)); }

					int priority = Convert.ToInt32(parameter[1], CultureInfo.InvariantCulture);
                    return ExecuteMethod(parameter[0], priority);
		        }
		        case "GETLASTDATA": 
			    {
		            return GetLastData().ToResponseValue();
		        }
		        case "READACTUALTEMPERATURE": 
			    {
		            return ReadActualTemperature().ToResponseValue();
		        }
		        case "STOPMETHOD": 
			    {
		            return StopMethod();
		        }
		        case "OPENDOOR": 
			    {
		            return OpenDoor();
		        }
		        case "CLOSEDOOR": 
			    {
		            return CloseDoor();
		        }
		        // Expects a single position, which is parsed to an int and passed to the device
		        // unchanged.
		        case "PREPAREFORINPUT": 
			    {
					if (parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if (parameter.Length != 1) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
		            return PrepareForInput(position);
		        }
		        case "PREPAREFOROUTPUT": 
			    {
					if (parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if (parameter.Length != 1) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    return PrepareForOutput(position);
		        }
		        // Unknown ids throw a CommandException that wraps a NotSupportedException, not an
		        // ArgumentException.
		        default: 
				{
		            throw new CommandException(commandId, "CommandId " + commandId + " is not supported.", new NotSupportedException());
		        }
		    }
		}

		/// <summary>
		/// Same dispatch and parameter rules as the other Execute, but the caller's requestId,
		/// lockId and responseTimeout go to every command. Because EXECUTEMETHOD calls the
		/// five-argument ExecuteMethod, the duration-based wait never applies on this path.
		/// </summary>
		public override ResponseValue Execute(string commandId, int? requestId, string lockId, string[] parameter, int responseTimeout)
		{
			if (commandId == null) { throw new ArgumentNullException(nameof(commandId)); }
			switch (commandId.ToUpperInvariant())
			{
				case "GETCONFIGURATION":
					{
						if (parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
						if (parameter.Length != 2) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
						int? configLevel = null;
						if (parameter[0] != null)
						{
							configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
						}
						return GetConfiguration(requestId, lockId, configLevel, parameter[1], responseTimeout).ToResponseValue();
					}
		        case "SETCONFIGURATION": 
			    {
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 3) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int? configLevel = null;
					if (parameter[0] != null)
					{
						configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
					}
					return SetConfiguration(requestId, lockId, configLevel, parameter[1], parameter[2], responseTimeout);
		        }
		        case "GETPARAMETERS": 
				{
		            return GetParameters(requestId, lockId, responseTimeout).ToResponseValue();
		        }
		        case "SETPARAMETERS":
				{
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 1) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
		            return SetParameters(requestId, lockId, parameter[0], responseTimeout);
		        }
		        case "EXECUTEMETHOD": 
			    {
					if(parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if(parameter.Length != 2) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int priority = Convert.ToInt32(parameter[1], CultureInfo.InvariantCulture);
                    return ExecuteMethod(requestId, lockId, parameter[0], priority, responseTimeout);
		        }
		        case "GETLASTDATA": 
			    {
		            return GetLastData(requestId, lockId, responseTimeout).ToResponseValue();
		        }
		        case "READACTUALTEMPERATURE": 
			    {
		            return ReadActualTemperature(requestId, lockId, responseTimeout).ToResponseValue();
		        }
		        case "STOPMETHOD": 
			    {
		            return StopMethod(requestId, lockId, responseTimeout);
		        }
		        case "OPENDOOR": 
			    {
		            return OpenDoor(requestId, lockId, responseTimeout);
		        }
		        case "CLOSEDOOR": 
			    {
		            return CloseDoor(requestId, lockId, responseTimeout);
		        }
		        case "PREPAREFORINPUT": 
			    {
					if (parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if (parameter.Length != 1) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
		            return PrepareForInput(requestId, lockId, position, responseTimeout);
		        }
		        case "PREPAREFOROUTPUT": 
			    {
					if (parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
					if (parameter.Length != 1) { throw new ArgumentException("Wrong array length.", nameof(parameter)); }
					int position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    return PrepareForOutput(requestId, lockId, position, responseTimeout);
		        }
		        default: 
				{
		            throw new CommandException(commandId, "CommandId " + commandId + " is not supported.", new NotSupportedException());
		        }
		    }
		}

		public ResponseValue ExecuteMethod(string methodName)
		{
			if (methodName == null) { throw new ArgumentNullException(nameof(methodName)); }
			// The slot order is request id, lock id, method name, priority. Priority is sent as
			// null, so the device chooses its own default.
			object[] __parameter = { null, LockId, methodName, null };
			return __Execute("ExecuteMethod", __parameter, ResponseTimeout);
		}

		/// <summary>
		/// With a fixed timeout, or with the flag off, the call runs as usual. Otherwise it is
		/// split into begin and end: the begin reply carries the duration the device expects, and
		/// that duration, scaled, becomes the wait passed to _EndExecute.
		/// </summary>
		public ResponseValue ExecuteMethod(string methodName, int priority)
		{
			if (methodName == null) { throw new ArgumentNullException(nameof(methodName)); }
			object[] __parameter = { null, LockId, methodName, priority };
			if (ResponseTimeout <= -1 && ExecuteMethodTimeoutFix) 
			{
				double expectedDuration;
				try 
				{
					// The command is sent first so that its reply can supply the duration, and the
					// wait can only be computed after that.
					SiLACommand.BeginExecuteResult beginExecuteResult = _BeginExecute("ExecuteMethod", __parameter);
					Console.WriteLine("ExpectedDuration: " + beginExecuteResult.ReturnValue._Duration);
					expectedDuration = beginExecuteResult.ReturnValue._Duration.TotalMilliseconds;
					// Example: a reported duration of 100000 ms becomes 100130 ms, giving the
					// method a little extra time before the wait ends.
					expectedDuration *= 1.0013; // device clock is not so precise :(
					Console.WriteLine("ExpectedDuration corrected: " + TimeSpan.FromMilliseconds(expectedDuration));
					// The cast to int drops the fraction, so 100130.9 ms becomes 100130. Durations
					// above about 24.8 days go past int.MaxValue milliseconds.
					return _EndExecute(beginExecuteResult,(int)expectedDuration);
				} 
				catch (Exception) 
				{
					throw;
				}
			} 
			else 
			{
				return __Execute("ExecuteMethod", __parameter, ResponseTimeout);
			}
		}

		/// <summary>
		/// Caller-supplied ids and timeout are sent as given. Unlike the two-argument overload,
		/// this one never looks at the expected duration.
		/// </summary>
		public ResponseValue ExecuteMethod(int? requestId, string lockId, string methodName, int? priority, int responseTimeout)
		{
			if (methodName == null) { throw new ArgumentNullException(nameof(methodName)); }
			object[] __parameter = { requestId, lockId, methodName, priority };
			return __Execute("ExecuteMethod", __parameter, responseTimeout);
		}

		public ResponseValue<ResponseDataGetLastData> GetLastData()
		{
			object[] __parameter = { null, LockId };
			var __result = __Execute("GetLastData", __parameter, ResponseTimeout);
			// The untyped ResponseData is parsed into ResponseDataGetLastData, and the base
			// ReturnValue is kept as it is.
			return new ResponseValue<ResponseDataGetLastData>(__result.ReturnValue, new ResponseDataGetLastData(__result.ResponseData));
		}

		public ResponseValue<ResponseDataGetLastData> GetLastData(int? requestId, string lockId, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId };
			var __result = __Execute("GetLastData", __parameter, responseTimeout);
			return new ResponseValue<ResponseDataGetLastData>(__result.ReturnValue, new ResponseDataGetLastData(__result.ResponseData));
		}

		public ResponseValue<ResponseDataReadActualTemperature> ReadActualTemperature()
		{
			// These commands take only request id and lock id, so the array has two slots.
			object[] __parameter = { null, LockId };
			var __result = __Execute("ReadActualTemperature", __parameter, ResponseTimeout);
			// Wraps the raw response data in ResponseDataReadActualTemperature, so callers get a
			// typed result.
			return new ResponseValue<ResponseDataReadActualTemperature>(__result.ReturnValue, new ResponseDataReadActualTemperature(__result.ResponseData));
		}

		public ResponseValue<ResponseDataReadActualTemperature> ReadActualTemperature(int? requestId, string lockId, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId };
			var __result = __Execute("ReadActualTemperature", __parameter, responseTimeout);
			return new ResponseValue<ResponseDataReadActualTemperature>(__result.ReturnValue, new ResponseDataReadActualTemperature(__result.ResponseData));
		}

		/// <summary>
		/// StopMethod, OpenDoor and CloseDoor return the base ResponseValue with no typed data,
		/// since they only report completion.
		/// </summary>
		public ResponseValue StopMethod()
		{
			object[] __parameter = { null, LockId };
			return __Execute("StopMethod", __parameter, ResponseTimeout);
		}

		public ResponseValue StopMethod(int? requestId, string lockId, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId };
			return __Execute("StopMethod", __parameter, responseTimeout);
		}

		public ResponseValue OpenDoor()
		{
			object[] __parameter = { null, LockId };
			return __Execute("OpenDoor", __parameter, ResponseTimeout);
		}

		public ResponseValue OpenDoor(int? requestId, string lockId, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId };
			return __Execute("OpenDoor", __parameter, responseTimeout);
		}

		public ResponseValue CloseDoor()
		{
			object[] __parameter = { null, LockId };
			return __Execute("CloseDoor", __parameter, ResponseTimeout);
		}

		public ResponseValue CloseDoor(int? requestId, string lockId, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId };
			return __Execute("CloseDoor", __parameter, responseTimeout);
		}

		public ResponseValue PrepareForInput(int position)
		{
			// Position goes in the third slot after request id and lock id, matching what the
			// device command expects.
			object[] __parameter = { null, LockId, position };
			return __Execute("PrepareForInput", __parameter, ResponseTimeout);
		}

		public ResponseValue PrepareForInput(int? requestId, string lockId, int position, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId, position };
			return __Execute("PrepareForInput", __parameter, responseTimeout);
		}

		public ResponseValue PrepareForOutput(int position)
		{
			object[] __parameter = { null, LockId, position };
			return __Execute("PrepareForOutput", __parameter, ResponseTimeout);
		}

		public ResponseValue PrepareForOutput(int? requestId, string lockId, int position, int responseTimeout)
		{
			object[] __parameter = { requestId, lockId, position };
			return __Execute("PrepareForOutput", __parameter, responseTimeout);
		}

		public ResponseValue<ResponseDataGetParameters> GetParameters()
		{
			// Goes through the base implementation, which takes no position list here, and then
			// converts its ResponseData to the ODTC parameter type.
			var __result = base.GetParameters();
			return new ResponseValue<ResponseDataGetParameters>(__result.ReturnValue, new ResponseDataGetParameters(__result.ResponseData));
		}

		public ResponseValue<ResponseDataGetParameters> GetParameters(int? requestId, string lockId, int responseTimeout)
		{
			var __result = base.GetParameters(requestId, lockId, responseTimeout);
			return new ResponseValue<ResponseDataGetParameters>(__result.ReturnValue, new ResponseDataGetParameters(__result.ResponseData));
		}

		public ResponseValue SetParameters(OdtcParamsXml paramsXml)
		{
			if (paramsXml == null) { throw new ArgumentNullException(nameof(paramsXml)); }
			// The typed object is turned into an XML string, then passed to the base string
			// overload, which sends it.
			string param = paramsXml.GetParamsXml();
			return SetParameters(param);
		}

		public ResponseValue SetParameters(int? requestId, string lockId, OdtcParamsXml paramsXml, int responseTimeout)
		{
			if (paramsXml == null) { throw new ArgumentNullException(nameof(paramsXml)); }
			string param = paramsXml.GetParamsXml();
			return SetParameters(requestId, lockId, param, responseTimeout);
		}

		public ResponseValue<ResponseDataGetConfiguration> GetConfiguration(int? configLevel, string password)
		{
			// Delegates to the base call and wraps the raw data in ResponseDataGetConfiguration. A
			// null configLevel is passed to the base as it is.
			var __result = base.GetConfiguration(configLevel, password);
			return new ResponseValue<ResponseDataGetConfiguration>(__result.ReturnValue, new ResponseDataGetConfiguration(__result.ResponseData));
		}

		public ResponseValue<ResponseDataGetConfiguration> GetConfiguration(int? requestId, string lockId, int? configLevel, string password, int responseTimeout)
		{
			var __result = base.GetConfiguration(requestId, lockId, configLevel, password, responseTimeout);
			return new ResponseValue<ResponseDataGetConfiguration>(__result.ReturnValue, new ResponseDataGetConfiguration(__result.ResponseData));
		}

		public ResponseValue SetConfiguration(int? configLevel, string password, OdtcConfigXml configXml)
		{
			if (configXml == null) { throw new ArgumentNullException(nameof(configXml)); }
			// GetParamsXml turns the configuration object into the string the base
			// SetConfiguration expects.
			string param = configXml.GetParamsXml();
			return SetConfiguration(configLevel, password, param);
		}

		public ResponseValue SetConfiguration(int? requestId, string lockId, int? configLevel, string password, OdtcConfigXml configXml, int responseTimeout)
		{
			if (configXml == null) { throw new ArgumentNullException(nameof(configXml)); }
			string param = configXml.GetParamsXml();
			return SetConfiguration(requestId, lockId, configLevel, password, param, responseTimeout);
		}

		/// <summary>
		/// Implemented explicitly, so it can only be reached through an IIServiceFactory reference.
		/// Each call builds a new OdtcService bound to the current DeviceEndpointUri.
		/// </summary>
		IServiceInterface IIServiceFactory.GetServiceClient()
		{
		    return new OdtcService(DeviceEndpointUri);
		}
	}
}
