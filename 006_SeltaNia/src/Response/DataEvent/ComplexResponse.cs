/*
 * Maps the ComplexResponse XML onto classes for XmlSerializer: each experimentStep holds named
 * dataSeries, and each series holds one value set whose entries are integers or strings, kept in
 * document order.
 */
using System.Xml.Serialization;

namespace SeltaNia.Response.DataEvent
{
    /// <summary>
    /// The ComplexResponse of a ResponseData: experiment steps with their data series.
    /// </summary>
    [XmlRoot("ComplexResponse")]
    public class ComplexResponse
    {
        [XmlElement("experimentStep")]
        public experimentStep[] experimentStep { get; set; }
    }

    public class experimentStep
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlElement("dataSeries")]
        public dataSeriesType[] dataSeries { get; set; }
    }

    public class dataSeriesType
    {
        [XmlAttribute]
        public string nameId { get; set; }

        public seriesValueSetType seriesValueSet { get; set; }
    }

    public class seriesValueSetType
    {
        /// <summary>
        /// Items keeps integerValue and stringValue entries together in one array, in the order
        /// they appear; each entry is either a seriesIntegerValueType or a seriesStringValueType,
        /// so readers must test its type.
        /// </summary>
        [XmlElement("integerValue", typeof(seriesIntegerValueType))]
        [XmlElement("stringValue", typeof(seriesStringValueType))]
        public object[] Items { get; set; }
    }

    public class seriesIntegerValueType
    {
        [XmlText]
        public int Value { get; set; }
    }

    public class seriesStringValueType
    {
        [XmlText]
        public string Value { get; set; }
    }
}
