/*
 * Wraps a generic device response to the actual-temperature read, copying its shared fields and
 * parsing the parameter's XML payload into sensor readings.
 */
using SeltaNia.Response;
using SeltaNia.Odtc.ResponseDataTypes.XML;

namespace SeltaNia.Odtc.ResponseDataTypes
{
    /// <summary>
    /// The <see cref="ResponseDataReadActualTemperature"/> class is a container for the response data of the <see cref="PlateTempController.ReadActualTemperature"/> command.
    /// </summary>
    public class ResponseDataReadActualTemperature : ResponseData
    {
        internal ResponseDataReadActualTemperature(ResponseData rd)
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

            // FromXML returns null instead of throwing when the XML cannot be deserialized, so
            // SensorValues may be null, as it also is when rd is null.
            SensorValues = SensorValues.FromXML(rd.Parameter.ParamChoice.ToString());
        }

        public SensorValues SensorValues { get; }
    }
}
