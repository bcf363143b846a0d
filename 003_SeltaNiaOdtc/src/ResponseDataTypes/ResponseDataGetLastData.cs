using SeltaNia.Response;
using SeltaNia.Response.DataEvent;

namespace SeltaNia.Odtc.ResponseDataTypes
{
    /// <summary>
    /// The <see cref="ResponseDataGetLastData"/> class is a container for the response data of the <see cref="PlateTempController.GetLastData"/> command.
    /// </summary>
    public class ResponseDataGetLastData : ResponseData
    {
        internal ResponseDataGetLastData(ResponseData rd)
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
        }


        /// <summary>
        /// The Name ID of the series.
        /// </summary>
        public string Name
        {
            get
            {
                try
                {
                    return ComplexResponse.experimentStep[0].dataSeries[0].nameId;
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The data.
        /// In case of an error or if there is no data, this is null.
        /// </summary>
        public string Data
        {
            get
            {
                try
                {
                    return ((seriesStringValueType)(((object[])ComplexResponse.experimentStep[0].dataSeries[0].seriesValueSet.Items))[0]).Value;
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }
    }
}
