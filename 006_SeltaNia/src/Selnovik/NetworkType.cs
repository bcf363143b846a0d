/*
 * Describes the network setup of a device and turns it to and from XML text with one shared
 * XmlSerializer. SerializeNetworkXml writes a Network root element, and DeserializeNetworkXml
 * reads one back into a NetworkType.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SeltaNia.Selnovik;

namespace SeltaNia.Selnovik
{
    /// <summary>
    /// The network setup of a device (the configuration parameter NetworkConfig).
    /// </summary>
    [Serializable]
    [XmlRoot("Network")]
    public class NetworkType
    {
        public bool DHCP { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        public string DNS1 { get; set; }
        public string DNS2 { get; set; }
    }
}

namespace SeltaNia.Utilities
{
    /// <summary>
    /// Reads and writes the NetworkConfig XML.
    /// </summary>
    public static class Serializer
    {
        private static readonly XmlSerializer NetworkSerializer = new XmlSerializer(typeof(NetworkType));

        public static string SerializeNetworkXml(NetworkType network)
        {
            // Adding the empty prefix and namespace pair stops the serializer from writing its
            // default xsi and xsd namespace declarations on the root element.
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            using (var writer = new StringWriter())
            {
                NetworkSerializer.Serialize(writer, network, ns);
                return writer.ToString();
            }
        }

        public static NetworkType DeserializeNetworkXml(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                // Text that is not a readable Network element throws InvalidOperationException,
                // and null text makes the StringReader throw ArgumentNullException.
                return (NetworkType)NetworkSerializer.Deserialize(reader);
            }
        }
    }
}
