/*
 * Builds the XML parameter string for method-related options and the method set sent to the
 * device. Optional flags and the CSV separator become Parameters only when they have a value. The
 * method set comes either from the MethodsXML object or from XML text loaded earlier with
 * ImportMethodSetXml. When both are present, only the object is sent.
 */
using System;
using System.IO;
using SeltaNia.Odtc.MethodXML;
using SeltaNia.Response;

namespace SeltaNia.Odtc
{
    public class OdtcParamsXml : ParamsXml
    {
        /// <summary>
        /// Holds the formatted text of the last file given to ImportMethodSetXml; stays null until
        /// that method succeeds.
        /// </summary>
        private string _methodSet;

        public MethodSet MethodsXML { get; set; }
        public bool? ExecuteMethodDataEvent { get; set; }
        public bool? MatchLidTemperatures { get; set; }
        public bool? DynamicPreMethodDuration { get; set; }
        public char? CSVSeparatorCharacter { get; set; }
        
        /// <summary>
        /// Call before GetParamsXml. A later call replaces the stored text, and the text is used
        /// only while MethodsXML is null.
        /// </summary>
        public void ImportMethodSetXml(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            try
            {
                // Reads the whole file as text. Any IO error reaches the caller unchanged, because
                // the catch block only rethrows it.
                var xmlString = File.ReadAllText(path);
                _methodSet = PostXMLFormatter.Format(xmlString);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override string GetParamsXml()
        {
            var psl = new ParameterSet();
            psl.ParameterList = new System.Collections.Generic.List<Parameter>();
            if (ExecuteMethodDataEvent.HasValue)
            {
                // Unlike the configuration parameters, the bool itself is passed as ParamChoice
                // rather than a string.
                var par = new Parameter
                {
                    AttributeName = "ExecuteMethodDataEvent",
                    ParamType = ParameterType.Bool,
                    ParamChoice = ExecuteMethodDataEvent.Value
                };
                psl.ParameterList.Add(par);
            }
            if (MatchLidTemperatures.HasValue)
            {
                var par = new Parameter
                {
                    AttributeName = "MatchLidTemperatures",
                    ParamType = ParameterType.Bool,
                    ParamChoice = MatchLidTemperatures.Value
                };
                psl.ParameterList.Add(par);
            }
            if (DynamicPreMethodDuration.HasValue)
            {
                var par = new Parameter
                {
                    AttributeName = "DynamicPreMethodDuration",
                    ParamType = ParameterType.Bool,
                    ParamChoice = DynamicPreMethodDuration.Value
                };
                psl.ParameterList.Add(par);
            }
            if (CSVSeparatorCharacter.HasValue)
            {
                // The single character is passed as ParamChoice under the XmlString type.
                var par = new Parameter
                {
                    AttributeName = "CSVSeparatorCharacter",
                    ParamType = ParameterType.XmlString,
                    ParamChoice = CSVSeparatorCharacter.Value
                };
                psl.ParameterList.Add(par);
            }

            // The object takes priority, so a file imported earlier is ignored while MethodsXML is
            // set.
            if (MethodsXML != null)
            {
                // Formatting.None serializes the method set without indentation before it is
                // embedded as a parameter value.
                var par = new Parameter
                {
                    AttributeName = "MethodsXML",
                    ParamType = ParameterType.XmlString,
                    ParamChoice = MethodsXML.GetXml(System.Xml.Formatting.None)
                };
                psl.ParameterList.Add(par);
            }

            else if (_methodSet != null)
            {
                // Here the stored text is used as it is, already formatted at import time, with no
                // check against MethodSet.
                var par = new Parameter
                {
                    AttributeName = "MethodsXML",
                    ParamType = ParameterType.XmlString,
                    ParamChoice = _methodSet
                };
                psl.ParameterList.Add(par);
            }
            // With no options set and no method set, this formats a parameter set with no entries.
            return PostXMLFormatter.Format(psl.GetXML());
        }
    }
}
