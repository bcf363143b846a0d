using System;
using System.Globalization;
using System.Xml;
using SeltaNia.Utilities;
using SeltaNia.Selnovik;
using SeltaNia.Response;

namespace SeltaNia.Odtc.ResponseDataTypes
{
    /// <summary>
    /// The <see cref="ResponseDataGetConfiguration"/> class is a container for the response data of the <see cref="PlateTempController.GetConfiguration"/> command.
    /// </summary>
    public class ResponseDataGetConfiguration : ResponseData
    {
        internal ResponseDataGetConfiguration(ResponseData rd)
        {
            if (rd == null)
            {
                return;
            }

            CommandTrace = rd.CommandTrace;
            ComplexResponse = rd.ComplexResponse;
            NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            Raw = rd.Raw;
            ResponseDataChoice = rd.ResponseDataChoice;
            ResponseDataType = rd.ResponseDataType;

            if (rd.ParameterList == null)
            {
                return;
            }

            foreach (Parameter parameter in rd.ParameterList)
            {
                switch (parameter.AttributeName.ToUpperInvariant())
                {
                    case "SYSDATETIME":
                        {
                            try
                            {
                                SysDateTime = XmlConvert.ToDateTime(parameter.ParamChoice.ToString(), XmlDateTimeSerializationMode.Utc);
                            }
                            catch (Exception)
                            { /* do nothing */ }
                        }
                        break;

                    case "NETWORKCONFIG":
                        {
                            try
                            {
                                NetworkConfig = Serializer.DeserializeNetworkXml(parameter.ParamChoice.ToString());
                            }
                            catch (Exception)
                            { /* do nothing */ }
                        }
                        break;

                    case "SOAPCOMPRESSION":
                        {
                            try
                            {
                                SoapCompression = Convert.ToBoolean(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            { /* do nothing */ }
                        }
                        break;

                    case "USEDEVICECLASSDATETIME":
                        {
                            try
                            {
                                UseDeviceClassDateTime = Convert.ToBoolean(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            { /* do nothing */ }
                        }
                        break;

                    case "LOGLEVEL":
                        {
                            try
                            {
                                LogLevel = (LogLevel)Enum.Parse(LogLevel.GetType(), parameter.ParamChoice.ToString());
                            }
                            catch (Exception)
                            { /* do nothing */ }
                        }
                        break;

                    case "TRACEALWAYS":
                        {
                            try
                            {
                                TraceAlways = Convert.ToBoolean(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            { /* do nothing */ }
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// The current timestamp of the device.
        /// </summary>
        public DateTime SysDateTime { get; }
        /// <summary>
        /// The configuration of the LogLevel.
        /// </summary>
        public LogLevel LogLevel { get; }
        /// <summary>
        /// The network configuration of the device.
        /// </summary>
        public NetworkType NetworkConfig { get; }
        /// <summary>
        /// The configuration of the SoapCompression setting.
        /// If the setting was not reported, this value will be null.
        /// </summary>
        public bool? SoapCompression { get; }
        /// <summary>
        /// The configuration of the UseDeviceClassDateTime setting.
        /// If the setting was not reported, this value will be <see langword="null"/>.
        /// </summary>
        public bool? UseDeviceClassDateTime { get; }
        /// <summary>
        /// The configuration of the TraceAlways setting.
        /// If the setting was not reported, this value will be null.
        /// </summary>
        internal bool? TraceAlways { get; }
    }
}
