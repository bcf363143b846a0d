/*
 * Wraps a generic GetParameters response and reads Position and WorkstationMode from its parameter
 * list, matching names case-insensitively. Missing or unparsable values leave the property at 0 or
 * false.
 */
using System;
using System.Globalization;
using SeltaNia.Response;

namespace SeltaNia.Scila.ResponseDataTypes
{
	public class ResponseDataGetParameters : ResponseData
	{
		#region Constructors

		internal ResponseDataGetParameters(ResponseData rd)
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
				if (string.Equals(param.AttributeName, "Position", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						// Only integer text parses: "12" gives 12, while "12.5" throws and leaves
						// the earlier value.
						Position = Convert.ToInt32(param.ParamChoice.ToString(), CultureInfo.InvariantCulture);
					}
					catch (Exception)
					{
					}

					continue;
				}


				if (string.Equals(param.AttributeName, "WorkstationMode", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						// Convert.ToBoolean accepts True or False in any case, but "1" throws and
						// leaves the earlier value.
						WorkstationMode = Convert.ToBoolean(param.ParamChoice.ToString(), CultureInfo.InvariantCulture);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		#endregion Constructors

		#region Properties

		public int Position { get; }
		public bool WorkstationMode { get; }

		#endregion Properties
	}
}
