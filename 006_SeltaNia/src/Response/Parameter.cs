/*
 * Models SiLA parameters and converts a ParameterSet between its XML text and a list of typed
 * values. GetXML writes each Parameter with its wire type name in two places: as the parameterType
 * attribute and as the name of the child element that holds the value. ParseParameters reads the
 * same shape back and turns the text into bool, int or double where the kind calls for it. Both
 * directions index WireNames with the numeric kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SeltaNia.Response
{
    /// <summary>
    /// The kind of a SiLA parameter. The files use several names for the same kind; they are aliases.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Each numeric value is the index of its name in ParameterSet.WireNames, so adding or
        /// reordering a kind needs the same change there.
        /// </summary>
        Bool = 0,
        ParamTypeBoolean = Bool,
        Int32 = 1,
        ParamTypeInteger = Int32,
        Double = 2,
        String = 3,
        ParamTypeString = String,
        DateTime = 4,
        ParamTypeDatetime = DateTime,
        XmlString = 5,
        XMLDataType = XmlString
    }

    /// <summary>
    /// One parameter of a ParameterSet.
    /// </summary>
    public class Parameter
    {
        public Parameter()
        {
        }

        public Parameter(string name, object value, ParameterType type)
        {
            AttributeName = name;
            ParamChoice = value;
            ParamType = type;
        }

        public string AttributeName { get; set; }

        public ParameterType ParamType { get; set; }

        /// <summary>
        /// The value: bool, int, double or string as received.
        /// </summary>
        public object ParamChoice { get; set; }

        public override string ToString()
        {
            return AttributeName + "=" + ParamChoice;
        }
    }

    /// <summary>
    /// A SiLA ParameterSet as sent in paramsXML and configXML.
    /// </summary>
    public class ParameterSet
    {
        private static readonly string[] WireNames = { "Boolean", "Int32", "Double", "String", "DateTime", "XMLDataType" };

        public ParameterSet()
        {
            ParameterList = new List<Parameter>();
        }

        public List<Parameter> ParameterList { get; set; }

        public string GetXML()
        {
            var root = new XElement("ParameterSet");
            foreach (Parameter p in ParameterList)
            {
                // Example: Parameter("Speed", 12, Int32) becomes <Parameter name="Speed"
                // parameterType="Int32"><Int32>12</Int32></Parameter>, and the alias
                // ParamTypeInteger writes exactly the same.
                string wireName = WireNames[(int)p.ParamType];
                root.Add(new XElement("Parameter",
                                      new XAttribute("name", p.AttributeName),
                                      new XAttribute("parameterType", wireName),
                                      new XElement(wireName, ToText(p.ParamType, p.ParamChoice))));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        internal static List<Parameter> ParseParameters(XElement parameterSet)
        {
            var list = new List<Parameter>();
            foreach (XElement p in parameterSet.Elements("Parameter"))
            {
                string wireName = (string)p.Attribute("parameterType");
                // The kind comes first from the parameterType attribute, then from the first
                // child's local name, and falls back to String. A parameter without the attribute
                // holding <Double>1.5</Double> reads as Double 1.5, while a child named Float
                // keeps its text as a string.
                int kind = Array.IndexOf(WireNames, wireName);
                XElement value = p.Elements().FirstOrDefault();
                if (kind < 0)
                {
                    kind = value == null ? -1 : Array.IndexOf(WireNames, value.Name.LocalName);
                }
                if (kind < 0)
                {
                    kind = (int)ParameterType.String;
                }
                // Value joins the text of the whole child element; with no child element the value
                // stays null.
                list.Add(new Parameter((string)p.Attribute("name"), FromText((ParameterType)kind, value?.Value), (ParameterType)kind));
            }
            return list;
        }

        private static string ToText(ParameterType type, object value)
        {
            if (value == null)
            {
                return "";
            }
            switch (type)
            {
                case ParameterType.Bool:
                    return XmlConvert.ToString(Convert.ToBoolean(value, CultureInfo.InvariantCulture));
                case ParameterType.Int32:
                    // Convert.ToInt32 rounds a tie to the even integer, so 2.5 is written as 2 and
                    // 3.5 as 4.
                    return XmlConvert.ToString(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                case ParameterType.Double:
                    return XmlConvert.ToString(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                case ParameterType.DateTime:
                    // A DateTime keeps its Kind, so a UTC time ends in Z. Any other value, such as
                    // a string, is written as it is.
                    return value is DateTime dt ? XmlConvert.ToString(dt, XmlDateTimeSerializationMode.RoundtripKind) : value.ToString();
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object FromText(ParameterType type, string text)
        {
            if (text == null)
            {
                return null;
            }
            switch (type)
            {
                case ParameterType.Bool:
                    // XmlConvert.ToBoolean accepts only true, false, 1 and 0, so lowering the text
                    // lets True or TRUE pass.
                    return XmlConvert.ToBoolean(text.Trim().ToLowerInvariant());
                // Int32 or Double text that is empty or not a number throws a FormatException,
                // which ends the whole parse.
                case ParameterType.Int32:
                    return XmlConvert.ToInt32(text);
                case ParameterType.Double:
                    return XmlConvert.ToDouble(text);
                default:
                    return text;
            }
        }
    }

    /// <summary>
    /// Base of the typed parameter and configuration sets that are sent as paramsXML or configXML.
    /// </summary>
    public abstract class ParamsXml
    {
        public abstract string GetParamsXml();
    }

    /// <summary>
    /// Brings an XML text into the compact form in which it is sent to a device.
    /// </summary>
    public static class PostXMLFormatter
    {
        public static string Format(string xml)
        {
            XDocument doc = XDocument.Parse(xml);
            // Only the root element is kept, so comments or processing instructions outside it are
            // dropped. The declaration, if there is one, is put back in front.
            string text = doc.Root.ToString(SaveOptions.DisableFormatting);
            return doc.Declaration == null ? text : doc.Declaration + text;
        }
    }
}
