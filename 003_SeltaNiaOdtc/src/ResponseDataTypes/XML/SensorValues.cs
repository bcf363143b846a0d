using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

namespace SeltaNia.Odtc.ResponseDataTypes.XML
{
    /// <summary>
    /// The <see cref="SensorValues"/> class is a container for an encapsulated sensor values XML structure.
    /// </summary>
    [XmlRoot("SensorValues")]
    public class SensorValues
    {
        /*
        <SensorValues timestamp="2016-10-19T18:03:02.2804500Z">
              <Mount>2950</Mount>
              <Mount_Monitor>2956</Mount_Monitor>
              <Lid>11016</Lid>
              <Lid_Monitor>0</Lid_Monitor>
              <Ambient>2488</Ambient>
              <PCB>2920</PCB>
              <Heatsink>2567</Heatsink>
              <Heatsink_TEC>2693</Heatsink_TEC>
        </SensorValues>
        */

        // this is the real timestamp value
        private string _timestamp;
        /// <summary>
        /// The timestamp.
        /// </summary>
        [XmlIgnore]
        public DateTime Timestamp { get; private set; }
        /// <summary>
        /// the timestamp string (to comply with the existing xml structure).
        /// </summary>
        [XmlAttribute("timestamp")]
        public string STimestamp 
        {
            get
            {
                return _timestamp;
            }
            set
            {
                Timestamp = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                _timestamp = value;
            }
        }

        /// <summary>
        /// Block temperature, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Mount")]
        public int Mount { get; set; }
        /// <summary>
        /// Block temperature monitor, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Mount_Monitor")]
        public int MountMonitor { get; set; }
        /// <summary>
        /// Lid heater temperature, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Lid")]
        public int Lid { get; set; }
        /// <summary>
        /// Lid heater temperature monitor, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Lid_Monitor")]
        public int LidMonitor { get; set; }
        /// <summary>
        /// Ambient temperature, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Ambient")]
        public int Ambient { get; set; }
        /// <summary>
        /// PCB temperature, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("PCB")]
        public int Pcb { get; set; }
        /// <summary>
        /// Heatsink temperature, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Heatsink")]
        public int Heatsink { get; set; }
        /// <summary>
        /// Heatsink TEC temperature, multiply by 0,01 (two decimal places) to obtain °C.
        /// If you simple use ToString(), use string.Split('.')[0] to divide the decimal places without any rounding.
        /// </summary>
        [XmlElement("Heatsink_TEC")]
        public int HeatsinkTec { get; set; }

        /// <summary>
        /// Returns the string of the sensor values in the human readable form.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Mount: ").Append((Mount / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("Mount Monitor: ").Append((MountMonitor / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("Lid: ").Append((Lid / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("Lid Monitor: ").Append((LidMonitor / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("Ambient: ").Append((Ambient / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("PCB: ").Append((Pcb / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("Heatsink: ").Append((Heatsink / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");
            sb.Append("Heatsink TEC: ").Append((HeatsinkTec / 100.0).ToString(CultureInfo.InvariantCulture)).AppendLine("°C");

            return sb.ToString();
        }


        public static SensorValues FromXML(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            var serializer = new XmlSerializer(typeof(SensorValues));

            try
            {
                using (StringReader sr = new StringReader(xml))
                using (XmlReader xr = XmlReader.Create(sr))
                {
                    return serializer.Deserialize(xr) as SensorValues;
                }
            }
            catch (Exception) { /*do nothing*/ }

            return null;
        }
    }
}
