/*
 * Checks that the parameter and configuration writers produce XML that the matching response types
 * read back with the same values and types. Each writer (OdtcParamsXml, OdtcConfigXml,
 * ParameterSet, ScilaParamsXml, ScilaConfigXml) makes a ParameterSet string. AsResponse wraps it
 * in a ResponseData element, the way a device returns it, and a response type parses it. The SCILA
 * test also feeds a hand-written parameter of an unknown type, to check that its value falls back
 * to plain text.
 */
using System;
using System.Collections.Generic;
using SeltaNia.Odtc;
using SeltaNia.Odtc.MethodXML;
using SeltaNia.Response;
using SeltaNia.Scila;
using SeltaNia.Selnovik;
using Xunit;
using OdtcConfiguration = SeltaNia.Odtc.ResponseDataTypes.ResponseDataGetConfiguration;
using OdtcParameters = SeltaNia.Odtc.ResponseDataTypes.ResponseDataGetParameters;
using ScilaParameters = SeltaNia.Scila.ResponseDataTypes.ResponseDataGetParameters;

namespace Tests
{
    public class ParamsXmlTests
    {
        // the ResponseData a device sends back for a ParameterSet it holds
        private static ResponseData AsResponse(string parameterSetXml)
        {
            // The xsi namespace and schema location attributes are included so the parsed response
            // can report NoNameSpaceSchemaLocation as "ResponseData.xsd", which the first test
            // asserts.
            return ResponseData.Parse(
                "<ResponseData xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"ResponseData.xsd\">" +
                parameterSetXml + "</ResponseData>");
        }

        [Fact]
        public void OdtcParametersAreWrittenAndReadBack()
        {
            var paramsXml = new OdtcParamsXml
            {
                ExecuteMethodDataEvent = true,
                MatchLidTemperatures = false,
                CSVSeparatorCharacter = ';',
                MethodsXML = MethodSet.Deserialize(MethodSetTests.SampleXml)
            };

            var read = new OdtcParameters(AsResponse(paramsXml.GetParamsXml()));

            Assert.True(read.ExecuteMethodDataEvent);
            Assert.False(read.MatchLidTemperatures);
            Assert.Equal(';', read.CSVSeparatorCharacter);
            Assert.Equal("PCR", read.MethodsXML.Methods[0].MethodName);
            Assert.Equal("ResponseData.xsd", read.NoNameSpaceSchemaLocation);
        }

        [Fact]
        public void OdtcConfigurationIsWrittenAndReadBack()
        {
            var configXml = new OdtcConfigXml
            {
                SysDateTime = new DateTime(2026, 12, 11, 10, 0, 0),
                LogLevel = SeltaNia.Odtc.LogLevel.WARN,
                UseDeviceClassDateTime = true,
                NetworkConfig = new NetworkType { DHCP = false, IPAddress = "10.0.0.5", SubnetMask = "255.255.255.0" }
            };

            var read = new OdtcConfiguration(AsResponse(configXml.GetParamsXml()));

            // DateTime equality compares only the ticks, not the Kind, so this checks the clock
            // reading. The Utc kind in the expected value is not compared against the Unspecified
            // value that was written.
            Assert.Equal(new DateTime(2026, 12, 11, 10, 0, 0, DateTimeKind.Utc), read.SysDateTime);
            Assert.Equal(SeltaNia.Odtc.LogLevel.WARN, read.LogLevel);
            Assert.True(read.UseDeviceClassDateTime);
            // SoapCompression was never set on the writer, so it must read back as null rather
            // than false; compare the SCILA test, where false is set and read back.
            Assert.Null(read.SoapCompression);
            Assert.Equal("10.0.0.5", read.NetworkConfig.IPAddress);
        }

        [Fact]
        public void ScilaReadingsKeepTheirTypes()
        {
            var set = new ParameterSet
            {
                ParameterList = new List<Parameter>
                {
                    new Parameter("CurrentTemperature", 36.5, ParameterType.Double),
                    new Parameter("TargetTemperature", 37.0, ParameterType.Double),
                    new Parameter("TemperatureControl", true, ParameterType.ParamTypeBoolean)
                }
            };

            // The temperature response picks each reading out by its parameter name and keeps it
            // as a double or a bool, matching the declared ParameterType.
            var read = new ResponseDataGetTemperature(AsResponse(set.GetXML()));

            Assert.Equal(36.5, read.CurrentTemperature);
            Assert.Equal(37.0, read.TargetTemperature);
            Assert.True(read.TemperatureControl);
            // a value of a type that is not known is kept as its text
            Parameter other = AsResponse("<ParameterSet><Parameter name=\"Serial\" parameterType=\"Text\"><Text>5C0003</Text></Parameter></ParameterSet>").ParameterList[0];
            // The unknown "Text" type is mapped to String, and ParamChoice holds the element's
            // text unchanged.
            Assert.Equal(ParameterType.String, other.ParamType);
            Assert.Equal("5C0003", other.ParamChoice);
        }

        [Fact]
        public void ScilaParametersAndConfigurationAreWrittenAndReadBack()
        {
            // The writer's XML is parsed straight into the SCILA parameters response, so Position
            // 3 and WorkstationMode true must come back as an int and a bool.
            var parameters = new ScilaParameters(AsResponse(new ScilaParamsXml { Position = 3, WorkstationMode = true }.GetParamsXml()));
            var configuration = new SeltaNia.Scila.ResponseDataTypes.ResponseDataGetConfiguration(
                AsResponse(new ScilaConfigXml { LogLevel = SeltaNia.Scila.LogLevel.DEBUG, SoapCompression = false }.GetParamsXml()));

            Assert.Equal(3, parameters.Position);
            Assert.True(parameters.WorkstationMode);
            Assert.Equal(SeltaNia.Scila.LogLevel.DEBUG, configuration.LogLevel);
            // Here SoapCompression was set to false explicitly, so it reads back as false and not
            // as null.
            Assert.False(configuration.SoapCompression);
        }
    }
}
