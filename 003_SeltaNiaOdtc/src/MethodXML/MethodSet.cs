using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SeltaNia.API;

namespace SeltaNia.Odtc.MethodXML
{
    /// <summary>
    /// Root of a MethodSet document. Order fixes the element sequence: the delete choice first,
    /// then PreMethods, then Methods.
    /// </summary>
    [XmlRoot("MethodSet")]
    public class MethodSet
    {
        // made once: a serializer with extra types is not cached by the framework
        private static readonly XmlSerializer MethodSetSerializer = new XmlSerializer(typeof(MethodSet), new[] { typeof(Choice) });

        /// <summary>
        /// Contains all PreMethods. Can be NULL.
        /// </summary>
        [XmlElement(ElementName = "PreMethod", Order = 1)]
        public List<PreMethod> PreMethods
        {
            get;
            set;
        }

        /// <summary>
        /// Contains all Methods. Can be NULL.
        /// </summary>
        [XmlElement(ElementName = "Method", Order = 2)]
        public List<Method> Methods
        {
            get;
            set;
        }

        /// <summary>
        /// Version of the MethodSet syntax (not to be confused with the version number of the ODTC software) . <br/>V20: PreMethods.DynamicPidSet is not supported anymore, PreMethods.Version changed, different XML validation.
        /// </summary>
        [XmlAttribute(AttributeName = "version")]
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Every element member carries Order because the serializer rejects a class where only
        /// some members do. DeleteChoice names the element written for this value and is filled
        /// from the element name on read. It must match the value's type, a bool for
        /// DeleteAllMethods or a DeleteMethods object, or serialization fails.
        /// </summary>
        [XmlChoiceIdentifier("DeleteChoice")]
        [XmlElement("DeleteAllMethods", typeof(bool), Order = 0)]
        [XmlElement("DeleteMethods", typeof(DeleteMethods), Order = 0)]
        public object DeleteChoiceObject = false;
        [XmlIgnore]
        public Choice DeleteChoice;
        
        /// <summary>
        /// Translates the XML-formatted string into a valid MethodSet object.
        /// </summary>
        /// <param name="methodSet">The XML-formatted method set.</param>
        /// <returns>The deserialized version of this method set.</returns>
        /// <exception cref="ArgumentNullException">Thrown when methodSet is null.</exception>
        /// <exception cref="ArgumentException">Thrown when methodSet is not a valid MethodSet.</exception>
        public static MethodSet Deserialize(string methodSet)
        {
            // Null is rejected up front. Every other failure, whether XML or mapping, surfaces as
            // ArgumentException with the cause as the inner exception.
            if (methodSet == null)
                throw new ArgumentNullException(nameof(methodSet));

            try
            {
                MethodSet result = null;
                using (TextReader reader = new StringReader(methodSet))
                using (XmlReader xmlReader = XmlReader.Create(reader))
                {
                    result = MethodSetSerializer.Deserialize(xmlReader) as MethodSet;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Not a valid MethodSet.", nameof(methodSet), ex);
            }
        }

        /// <summary>
        /// A missing file gives ArgumentException. Errors while opening or reading the file are not
        /// wrapped, while parse errors come back as ArgumentException from Deserialize.
        /// </summary>
        public static MethodSet GetMethodSet(string pathToMethodSetXml)
        {
            FileInfo fi = new FileInfo(pathToMethodSetXml);
            if (!fi.Exists)
                throw new ArgumentException("Path does't exists.", nameof(pathToMethodSetXml));

            using (var fs = fi.OpenRead())
            using (var sr = new StreamReader(fs))
            {
                return Deserialize(sr.ReadToEnd());
            }
        }

        /// <summary>
        /// Sorts items by concrete type. A null item or any other IMethod type throws before
        /// anything is assigned. A group with no items leaves the existing list unchanged rather
        /// than clearing it.
        /// </summary>
        public void ImportIMethods(List<IMethod> methodSet)
        {
            if (methodSet == null)
                throw new ArgumentNullException(nameof(methodSet));

            var methods = new List<Method>();
            var premethods = new List<PreMethod>();
            foreach (var item in methodSet)
            {
                if (item is Method)
                    methods.Add(item as Method);
                else if (item is PreMethod)
                    premethods.Add(item as PreMethod);
                else throw new InvalidOperationException("Unknown IMethod type.");
            }

            if (methods.Any())
                this.Methods = methods;
            if (premethods.Any())
                this.PreMethods = premethods;
        }

        /// <summary>
        /// Returns a string of the current MethodSet object.
        /// </summary>
        /// <param name="formatting">Not needed. Use <see cref="Formatting.None"/> for maximum output.</param>
        /// <returns>Returns a string of the current MethodSet object.</returns>
        public string GetXml(System.Xml.Formatting formatting = Formatting.None)
        {
            // The plain type constructor reuses a serializer the framework caches, so building one
            // per call stays cheap.
            var xmlSerializer = new XmlSerializer(typeof(MethodSet));
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            using (var str = new MemoryStream())
            using (var sr = new StreamReader(str))
            using (var xtw = new NoTypeXMLTextWriter(str, encoding: Encoding.UTF8))
            {
                xtw.Formatting = formatting;
                xmlSerializer.Serialize(xtw, this, ns);
                str.Position = 0;
                return sr.ReadToEnd();

            }
        }

        /// <summary>
        /// Same attribute filtering as the writer in Method: it drops xsi:type and the generated q1
        /// declaration.
        /// </summary>
        private class NoTypeXMLTextWriter : XmlTextWriter
        {
            private bool skip;

            public NoTypeXMLTextWriter(TextWriter w) : base(w) { }
            public NoTypeXMLTextWriter(Stream w, Encoding encoding) : base(w, encoding) { }
            public NoTypeXMLTextWriter(string filename, Encoding encoding) : base(filename, encoding) { }

            /// <summary>
            /// Sets the namespace to empty, if type is anonymous.
            /// </summary>
            public override void WriteStartAttribute(string prefix, string localName, string ns)
            {
                if ((ns == "http://www.w3.org/2001/XMLSchema-instance") && (localName == "type"))
                {
                    this.skip = true;
                    return;
                }
                
                if ((ns == "http://www.w3.org/2000/xmlns/") && (localName == "q1"))
                {
                    this.skip = true;
                    return;
                }
                base.WriteStartAttribute(prefix, localName, ns);
            }

            /// <summary>
            /// Skips text, if type is anonymous.
            /// </summary>
            public override void WriteString(string text)
            {
                if (!this.skip)
                {
                    base.WriteString(text);
                }
            }
            /// <summary>
            /// Skips to write end attribute, if type is anonymous.
            /// </summary>
            public override void WriteEndAttribute()
            {
                if (!this.skip)
                {
                    base.WriteEndAttribute();
                }
                this.skip = false;
            }
        }
    }
}
