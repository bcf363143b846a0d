using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using SeltaNia.Response.DataEvent;

namespace SeltaNia.Response
{
    /// <summary>
    /// Which kind of data ResponseDataChoice holds.
    /// </summary>
    public enum ResponseDataType
    {
        /// <summary>A ParameterSet, held as List&lt;Parameter&gt;.</summary>
        ParameterSet,

        /// <summary>A ComplexResponse, shown as raw XML.</summary>
        PMSResponseData
    }

    /// <summary>
    /// Timing the PMS records for an asynchronous command.
    /// </summary>
    public class CommandTrace
    {
        public TimeSpan AsynchronousResponseDuration { get; set; }
    }

    /// <summary>
    /// The responseData of a ResponseEvent or the dataValue of a DataEvent.
    /// </summary>
    public class ResponseData
    {
        private static readonly XmlSerializer ComplexResponseSerializer = new XmlSerializer(typeof(ComplexResponse));

        public ResponseData()
        {
            CommandTrace = new CommandTrace();
        }

        public CommandTrace CommandTrace { get; set; }

        public ComplexResponse ComplexResponse { get; set; }

        public string NoNameSpaceSchemaLocation { get; set; }

        /// <summary>
        /// The received XML text.
        /// </summary>
        public string Raw { get; set; }

        /// <summary>
        /// A List&lt;Parameter&gt; for a ParameterSet, the ComplexResponse for a ComplexResponse, null without data.
        /// </summary>
        public object ResponseDataChoice { get; set; }

        public ResponseDataType ResponseDataType { get; set; }

        public List<Parameter> ParameterList
        {
            get { return ResponseDataChoice as List<Parameter>; }
        }

        /// <summary>
        /// The first (usually the only) parameter, null when there is none.
        /// </summary>
        public Parameter Parameter
        {
            get { return ParameterList?.FirstOrDefault(); }
        }

        /// <summary>
        /// Parses the ResponseData XML text; an empty text gives data without content.
        /// </summary>
        public static ResponseData Parse(string xml)
        {
            var rd = new ResponseData { Raw = xml };
            if (string.IsNullOrWhiteSpace(xml))
            {
                return rd;
            }

            XElement root = XElement.Parse(xml);
            rd.NoNameSpaceSchemaLocation = (string)root.Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "noNamespaceSchemaLocation");
            XElement parameterSet = root.Name.LocalName == "ParameterSet" ? root : root.Element("ParameterSet");
            XElement complexResponse = root.Element("ComplexResponse");
            if (parameterSet != null)
            {
                rd.ResponseDataType = ResponseDataType.ParameterSet;
                rd.ResponseDataChoice = ParameterSet.ParseParameters(parameterSet);
            }
            else if (complexResponse != null)
            {
                using (var reader = complexResponse.CreateReader())
                {
                    rd.ComplexResponse = (ComplexResponse)ComplexResponseSerializer.Deserialize(reader);
                }
                rd.ResponseDataType = ResponseDataType.PMSResponseData;
                rd.ResponseDataChoice = rd.ComplexResponse;
            }
            return rd;
        }
    }
}
