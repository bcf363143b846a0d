/*
 * Chooses deleting all methods or individual ones; XmlEnum attributes set each member's serialized
 * XML name.
 */
using SeltaNia.Odtc.MethodXML.Parameters;

namespace SeltaNia.Odtc.MethodXML
{
    public enum Choice
    {
        [System.Xml.Serialization.XmlEnumAttribute("DeleteAllMethods")]
        DeleteAll,
        [System.Xml.Serialization.XmlEnumAttribute("DeleteMethods")]
        DeleteIndividual,
    }
}
