/*
 * Builds the XML parameter string for the device configuration from optional settings. Each
 * setting with a value becomes one Parameter with a fixed attribute name and type, and any setting
 * left null is left out of the list. The list is turned into XML by ParameterSet.GetXML and then
 * passed through PostXMLFormatter.Format before it is returned.
 */
using System;
using System.Globalization;
using SeltaNia.Selnovik;
using SeltaNia.Response;
using SeltaNia.Utilities;

namespace SeltaNia.Odtc
{
    public class OdtcConfigXml : ParamsXml
    {
        /// <summary>
        /// Null means the device date and time is not sent; a value is sent as a UTC timestamp.
        /// </summary>
        public DateTime? SysDateTime { get; set; }
        public NetworkType NetworkConfig { get; set; }
        public LogLevel? LogLevel { get; set; }
        public bool? UseDeviceClassDateTime { get; set; }
        public bool? SoapCompression { get; set; }
        /// <summary>
        /// Internal, so only code in this assembly can set it; when null it is left out like the
        /// public settings.
        /// </summary>
        internal bool? TraceAlways { get; set; }

        public override string GetParamsXml()
        {
            var psl = new ParameterSet();
            // Starts with an empty list, so with every setting null the result is a parameter set
            // with no entries.
            psl.ParameterList = new System.Collections.Generic.List<Parameter>();
            if (this.SysDateTime.HasValue)
            {
                // The value is converted to UTC first, and the trailing Z marks it as UTC. For
                // example, a local time of 14:00 at UTC+2 is sent as 12:00Z; InvariantCulture
                // keeps the digits and separators the same on any machine.
                var par = new Parameter
                {
                    AttributeName = "SysDateTime",
                    ParamType = ParameterType.DateTime,
                    ParamChoice = SysDateTime.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)
                };

                psl.ParameterList.Add(par);
            }
            // NetworkType is a reference type, so it is tested against null rather than HasValue
            // and then serialized into an XML string.
            if (this.NetworkConfig != null)
            {
                var par = new Parameter
                {
                    AttributeName = "NetworkConfig",
                    ParamType = ParameterType.XmlString,
                    ParamChoice = Serializer.SerializeNetworkXml(NetworkConfig)
                };
                psl.ParameterList.Add(par);
            }
            if (this.LogLevel.HasValue)
            {
                // The enum is sent as its member name text.
                var par = new Parameter
                {
                    AttributeName = "LogLevel",
                    ParamType = ParameterType.XmlString,
                    ParamChoice = LogLevel.Value.ToString()
                };
                psl.ParameterList.Add(par);
            }
            if (this.UseDeviceClassDateTime.HasValue)
            {
                // With InvariantCulture a bool gives "True" or "False".
                var par = new Parameter
                {
                    AttributeName = "UseDeviceClassDateTime",
                    ParamType = ParameterType.Bool,
                    ParamChoice = this.UseDeviceClassDateTime.Value.ToString(CultureInfo.InvariantCulture)
                };
                psl.ParameterList.Add(par);
            }
            if (this.SoapCompression.HasValue)
            {
                var par = new Parameter
                {
                    AttributeName = "SoapCompression",
                    ParamType = ParameterType.Bool,
                    ParamChoice = this.SoapCompression.Value.ToString(CultureInfo.InvariantCulture)
                };
                psl.ParameterList.Add(par);
            }
            if (this.TraceAlways.HasValue)
            {
                var par = new Parameter
                {
                    AttributeName = "TraceAlways",
                    ParamType = ParameterType.Bool,
                    ParamChoice = this.TraceAlways.Value.ToString(CultureInfo.InvariantCulture)
                };
                psl.ParameterList.Add(par);
            }
            // The formatter runs last, so it applies to the whole assembled parameter set.
            return PostXMLFormatter.Format(psl.GetXML());
        }
    }
}
