/*
 * Wraps a generic GetConfiguration response: it copies the base fields, then fills typed
 * properties from the parameter list by name. Each value is parsed in its own try block, so a
 * malformed entry leaves only that property at its default.
 */
using System;
using System.Globalization;
using System.Xml;
using SeltaNia.Selnovik;
using SeltaNia.Response;
using SeltaNia.Utilities;

namespace SeltaNia.Scila.ResponseDataTypes
{
	public class ResponseDataGetConfiguration : ResponseData
	{

		#region Constructors

		internal ResponseDataGetConfiguration(ResponseData rd)
		{
			if (rd == null) return;

			CommandTrace = rd.CommandTrace;
			ComplexResponse = rd.ComplexResponse;
			NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
			Raw = rd.Raw;
			ResponseDataChoice = rd.ResponseDataChoice;
			ResponseDataType = rd.ResponseDataType;


			if (rd.ParameterList == null) return;

			foreach (Parameter param in rd.ParameterList)
			{
				// Names are compared after upper-casing, so sysDateTime and SYSDATETIME both
				// match. When a name repeats, the last value that parses wins.
				switch (param.AttributeName.ToUpperInvariant())
				{
					case "SYSDATETIME":
						try
						{
							SysDateTime = XmlConvert.ToDateTime(param.ParamChoice.ToString(), XmlDateTimeSerializationMode.Utc);
						}
						catch (Exception)
						{
						}
						break;
					case "NETWORKCONFIG":
						try
						{
							NetworkConfig = Serializer.DeserializeNetworkXml(param.ParamChoice.ToString());
						}
						catch (Exception)
						{
						}
						break;

					case "SOAPCOMPRESSION":
						try
						{
							SoapCompression = Convert.ToBoolean(param.ParamChoice.ToString(), CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
						}
						break;

					case "USEDEVICECLASSDATETIME":
						try
						{
							UseDeviceClassDateTime = Convert.ToBoolean(param.ParamChoice.ToString(), CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
						}
						break;

					case "LOGLEVEL":
						try
						{
							// Enum.Parse here is case-sensitive and also accepts numbers. "WARN"
							// and "3" both give WARN, while "warn" fails and leaves the previous
							// value.
							LogLevel = (LogLevel)Enum.Parse(LogLevel.GetType(), param.ParamChoice.ToString());
						}
						catch (Exception)
						{
						}
						break;
				}
			}
		}

		#endregion Constructors

		#region Properties

		public DateTime SysDateTime { get; }

		public LogLevel LogLevel { get; }

		public NetworkType NetworkConfig { get; }

		public bool? SoapCompression { get; }

		public bool? UseDeviceClassDateTime { get; }

		#endregion Properties
	}
}
