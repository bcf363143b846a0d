// Device stand-in (not the real device): the SiLA operations of a stand-in ODTC or SCILA and the WSDL that
// describes them (document/literal wrapped, schema inline).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DeviceStandIn
{
    internal sealed class Op
    {
        public Op(string name, string doc, string[] parameters, string[] outputs = null)
        {
            Name = name;
            Doc = doc;
            Parameters = parameters;
            Outputs = outputs ?? new string[0];
        }

        public string Name { get; }
        public string Doc { get; }

        /// <summary>"name:xsdType" or "name:xsdType?" (nillable), after requestId and lockId.</summary>
        public string[] Parameters { get; }

        public string[] Outputs { get; }
    }

    internal static class Wsdl
    {
        public const string SiLANs = "http://sila.coop";

        public static readonly Op[] Mandatory =
        {
            new Op("Reset", "Resets the device and registers the event receiver of the PMS.", new[] { "deviceId:string", "eventReceiverURI:string", "PMSId:string", "errorHandlingTimeout:duration?", "simulationMode:boolean" }),
            new Op("Initialize", "Initializes the device.", new string[0]),
            new Op("Abort", "Aborts the running command.", new string[0]),
            new Op("Pause", "Pauses the running command.", new string[0]),
            new Op("DoContinue", "Continues the paused command.", new string[0]),
            new Op("LockDevice", "Locks the device to the given lockId.", new[] { "lockTimeout:duration?", "eventReceiverURI:string", "PMSId:string" }),
            new Op("UnlockDevice", "Unlocks the device.", new string[0]),
            new Op("GetStatus", "Returns the state of the device.", null, new[] { "deviceId:string", "state:string", "subStates:string", "locked:boolean", "PMSId:string", "currentTime:dateTime" }),
            new Op("GetDeviceIdentification", "Returns the identification of the device.", new string[0], new[] { "deviceDescription:tns:DeviceDescription" }),
            new Op("GetParameters", "Returns the parameters of the device.", new string[0]),
            new Op("SetParameters", "Sets parameters of the device.", new[] { "paramsXML:string" }),
            new Op("GetConfiguration", "Returns the configuration of the device.", new[] { "configLevel:int?", "password:string" }),
            new Op("SetConfiguration", "Sets the configuration of the device.", new[] { "configLevel:int?", "password:string", "configXML:string" })
        };

        public static readonly Op[] Odtc =
        {
            new Op("ExecuteMethod", "Runs a stored method or pre-method.", new[] { "methodName:string", "priority:int?" }),
            new Op("StopMethod", "Stops the running method.", new string[0]),
            new Op("ReadActualTemperature", "Returns the actual sensor temperatures.", new string[0]),
            new Op("GetLastData", "Returns the data of the last method run.", new string[0]),
            new Op("OpenDoor", "Opens the door.", new string[0]),
            new Op("CloseDoor", "Closes the door.", new string[0]),
            new Op("PrepareForInput", "Prepares the device to receive a plate.", new[] { "position:int" }),
            new Op("PrepareForOutput", "Prepares the device to hand over a plate.", new[] { "position:int" })
        };

        public static readonly Op[] Scila =
        {
            new Op("Delay", "Waits for the given duration and then completes.", new[] { "duration:duration" }),
            new Op("BoostCO2", "Opens the CO2 boost valve for the given seconds.", new[] { "boostDuration:unsignedShort" }),
            new Op("CloseDoor", "Closes the door of the storage device.", new string[0]),
            new Op("OpenDoor", "Opens the door of the storage device.", new string[0]),
            new Op("GetAutoBoostCO2", "Returns the automatic CO2 boost setting and its state.", new string[0]),
            new Op("GetCO2FlowStatus", "Returns the CO2 flow status.", new string[0]),
            new Op("GetDoorStatus", "Returns the position and the state of the drawers.", new string[0]),
            new Op("GetLiquidLevel", "Returns the liquid level.", new string[0]),
            new Op("GetTemperature", "Returns the current and target temperature and the temperature control.", new string[0]),
            new Op("GetValveStatus", "Returns the state of the valves.", new string[0]),
            new Op("Maintenance", "Opens the door and disables the temperature and CO2 control.", new string[0]),
            new Op("PrepareForInput", "Moves the drawer at the position for input.", new[] { "position:int?" }),
            new Op("PrepareForOutput", "Moves the drawer at the position for output.", new[] { "position:int?" }),
            new Op("RetrieveByPositionId", "Retrieves from the given position.", new[] { "position:int" }),
            new Op("StoreAtPosition", "Stores at the given position.", new[] { "position:int" }),
            new Op("SetAutoBoostCO2", "Lets the device decide when to boost CO2.", new[] { "autoBoostCo2:boolean" }),
            new Op("SetCO2NormalFlow", "Constant (false) or intermittent (true) CO2 flow.", new[] { "co2NormalFlow:boolean" }),
            new Op("SetTemperature", "Sets the target temperature and the temperature control.", new[] { "targetTemperature:double?", "temperatureControl:boolean?" })
        };

        public static IEnumerable<Op> Operations(string kind)
        {
            return Mandatory.Concat(kind == "odtc" ? Odtc : Scila);
        }

        public static string Build(string kind, string contract, string address)
        {
            var types = new StringBuilder();
            var messages = new StringBuilder();
            var port = new StringBuilder();
            var binding = new StringBuilder();
            foreach (Op op in Operations(kind))
            {
                types.Append($"<xs:element name=\"{op.Name}\"><xs:complexType><xs:sequence>");
                types.Append(Element("requestId:int?"));
                if (op.Parameters != null)
                {
                    types.Append(Element("lockId:string"));
                    foreach (string p in op.Parameters) types.Append(Element(p));
                }
                types.Append("</xs:sequence></xs:complexType></xs:element>");
                types.Append($"<xs:element name=\"{op.Name}Response\"><xs:complexType><xs:sequence>");
                types.Append(Element(op.Name + "Result:tns:SiLAReturnValue"));
                foreach (string p in op.Outputs) types.Append(Element(p));
                types.Append("</xs:sequence></xs:complexType></xs:element>");
                messages.Append($"<wsdl:message name=\"{op.Name}SoapIn\"><wsdl:part name=\"parameters\" element=\"tns:{op.Name}\"/></wsdl:message>");
                messages.Append($"<wsdl:message name=\"{op.Name}SoapOut\"><wsdl:part name=\"parameters\" element=\"tns:{op.Name}Response\"/></wsdl:message>");
                port.Append($"<wsdl:operation name=\"{op.Name}\"><wsdl:documentation>{op.Doc}</wsdl:documentation>");
                port.Append($"<wsdl:input message=\"tns:{op.Name}SoapIn\"/><wsdl:output message=\"tns:{op.Name}SoapOut\"/></wsdl:operation>");
                binding.Append($"<wsdl:operation name=\"{op.Name}\"><soap:operation soapAction=\"{SiLANs}/{op.Name}\" style=\"document\"/>");
                binding.Append("<wsdl:input><soap:body use=\"literal\"/></wsdl:input><wsdl:output><soap:body use=\"literal\"/></wsdl:output></wsdl:operation>");
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                   $"<wsdl:definitions xmlns:wsdl=\"http://schemas.xmlsoap.org/wsdl/\" xmlns:soap=\"http://schemas.xmlsoap.org/wsdl/soap/\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:tns=\"{SiLANs}\" targetNamespace=\"{SiLANs}\" name=\"{contract}\">" +
                   $"<wsdl:types><xs:schema elementFormDefault=\"qualified\" targetNamespace=\"{SiLANs}\">" +
                   "<xs:complexType name=\"SiLAReturnValue\"><xs:sequence>" +
                   Element("returnCode:int") + Element("message:string") + Element("duration:duration") + Element("deviceClass:int") +
                   "</xs:sequence></xs:complexType>" +
                   "<xs:complexType name=\"DeviceDescription\"><xs:sequence>" +
                   string.Concat(new[] { "SiLAInterfaceVersion:string", "SiLADeviceClass:int", "SiLADeviceClassVersion:string", "DeviceName:string", "Wsdl:string",
                                         "DeviceManufacturer:string", "DeviceSerialNumber:string", "DeviceFirmwareVersion:string" }.Select(Element)) +
                   "</xs:sequence></xs:complexType>" +
                   types + "</xs:schema></wsdl:types>" + messages +
                   $"<wsdl:portType name=\"{contract}\">{port}</wsdl:portType>" +
                   $"<wsdl:binding name=\"{contract}\" type=\"tns:{contract}\"><soap:binding transport=\"http://schemas.xmlsoap.org/soap/http\"/>{binding}</wsdl:binding>" +
                   $"<wsdl:service name=\"{contract}\"><wsdl:port name=\"{contract}\" binding=\"tns:{contract}\"><soap:address location=\"{address}\"/></wsdl:port></wsdl:service>" +
                   "</wsdl:definitions>";
        }

        private static string Element(string spec)
        {
            string[] parts = spec.Split(new[] { ':' }, 2);
            string type = parts[1];
            bool nillable = type.EndsWith("?");
            type = type.TrimEnd('?');
            if (!type.StartsWith("tns:")) type = "xs:" + type;
            bool reference = type == "xs:string" || type.StartsWith("tns:");
            return $"<xs:element minOccurs=\"{(reference ? 0 : 1)}\" maxOccurs=\"1\" name=\"{parts[0]}\"{(nillable ? " nillable=\"true\"" : "")} type=\"{type}\"/>";
        }
    }
}
