using SeltaNia.Odtc.MethodXML;
using SeltaNia.Response;
using System;
using System.Globalization;

namespace SeltaNia.Odtc.ResponseDataTypes
{
    /// <summary>
    /// The <see cref="ResponseDataGetParameters"/> class is a container for the response data of the <see cref="PlateTempController.GetParameters"/> command.
    /// </summary>
    public class ResponseDataGetParameters : ResponseData
    {
        internal ResponseDataGetParameters(ResponseData rd)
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
                if (string.Equals(parameter.AttributeName, "MethodsXML", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        MethodSet set = MethodSet.Deserialize(parameter.ParamChoice.ToString());
                        MethodsXML = set;
                    }
                    catch (Exception) { /* do nothing */ }
                }
                else if (string.Equals(parameter.AttributeName, "ExecuteMethodDataEvent", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        ExecuteMethodDataEvent = Convert.ToBoolean(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception) { /* do nothing */ }
                }
                else if (string.Equals(parameter.AttributeName, "MatchLidTemperatures", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        MatchLidTemperatures = Convert.ToBoolean(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception) { /* do nothing */ }
                }
                else if (string.Equals(parameter.AttributeName, "DynamicPreMethodDuration", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        DynamicPreMethodDuration = Convert.ToBoolean(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception) { /* do nothing */ }
                }
                else if (string.Equals(parameter.AttributeName, "CSVSeparatorCharacter", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        CSVSeparatorCharacter = Convert.ToChar(parameter.ParamChoice.ToString(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception) { /* do nothing */ }
                }

            }
        }


        /// <summary>
        /// The MethodSet.
        /// </summary>
        public MethodSet MethodsXML { get; }

        /// <summary>
        /// True, if the Plate Temp Controller will send an <see cref="PlateTempController.ExecuteMethodDataEvent"/> soap post.
        /// </summary>
        public bool ExecuteMethodDataEvent { get; }

        /// <summary>
        /// True, if the lid will always keep the same temperature that the block has through its method
        /// </summary>
        public bool MatchLidTemperatures { get; }

        /// <summary>
        /// The configuration of the DynamicPreMethodDuration setting.
        /// </summary>
        public bool DynamicPreMethodDuration { get; }


        /// <summary>
        /// Central Separator for CSV Data
        /// </summary>
        public char CSVSeparatorCharacter { get; }
    }
}
