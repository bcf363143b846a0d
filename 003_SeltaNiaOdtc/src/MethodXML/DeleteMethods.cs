using System.Collections.Generic;
using System.Xml.Serialization;

namespace SeltaNia.Odtc.MethodXML
{
    /// <summary>
    /// Contains parameters for DeleteMethods request.
    /// </summary>
    [System.Serializable]
    public class DeleteMethods
    {
        /// <summary>
        /// All Name of a method to be deleted.
        /// </summary>
        [XmlElement(ElementName = "MethodName")]
        public List<string> MethodNames { get; set; }
    }
}
