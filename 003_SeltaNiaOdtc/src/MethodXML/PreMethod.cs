using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SeltaNia.Odtc.MethodXML
{
    /// <summary>
    /// A pre-method holds block and lid at target temperatures. Equality covers only the name and
    /// the two temperatures.
    /// </summary>
    [System.Serializable]
    public class PreMethod : IMethod, IEquatable<PreMethod>
    {
        // made once: a serializer with a root attribute is not cached by the framework
        private static readonly XmlSerializer PreMethodSerializer = new XmlSerializer(typeof(PreMethod), new XmlRootAttribute("PreMethod"));

        /// <summary>
        /// The name by which the PreMethod will be referenced.<br/>Use format "x.Y" to have ODTC decide based on measured start temperature (unless x=0) (e.g. “5.Y”, “0.Y”, “shortY”)<br/><br/>x = set to 0 to ensure that the temperature will be set even if the measured start temperature is already similar to the set temperature. From the given name, the controller will generate PreMethods and use the one corresponding with the measured start temperature, to save drift time. E.g., for x=”0.Y” the controller will generate three PreMethods, “0.Y”, “5.Y” an “10.Y” (in case the requested temperature is between 5 and 15°C), and execute the one with the temperature closest to the one measured at the start of the experiment. For x=5, the controller will generate three PreMethods, “5.Y”, “10.Y” an “15.Y” (in case the requested temperature is between 10 and 20°C), and execute the one with the temperature closest to the one measured at the start of the experiment. Even if you request 5°C your sample will be cooled to maximal 10°C during the pre-method. The pretemperature options are unchanged if the measured start temperature is outside the range (refer to “Revove PreMethods“ and ”DrawerDetected notification” in the “ODTC System” manual).<br/><br/>Y = Defines the temperature for the PreMethod. A value between 10 and 105°C [°C].<br/>Y may also be “Short” or “Short-“ to use reduced pre-temperature settings (faster heating but more overshoot/undershoot; must not be combined with “0.” prefix).<br/>If the requested temperature is in the range 37-52°C, the temperature of the pre-method is set according to the requested temperature, i.e the pre-method is meant to save drifting time.<br/>If not overwritten by parameter SetPreMethodToLowestValue, if the requested temperature is below 37°C, the pre-method temperature is 37°C, and if the requested temperature is higher than 52°C, the pre-method temperature is 52°C.<br/>To overwrite try 35.Y and 55.Y.
        /// </summary>
        [XmlAttribute(AttributeName = "methodName")]
        public string MethodName
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the method creator (user’s  name).
        /// </summary>
        [XmlAttribute(AttributeName = "creator")]
        public string Creator
        {
            get;
            set;
        }

        /// <summary>
        /// The method description
        /// </summary>
        [XmlAttribute(AttributeName = "description")]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// The time and date of method creation
        /// </summary>
        [XmlAttribute(AttributeName = "dateTime")]
        public DateTime DateTime
        {
            get;
            set;
        }

        /// <summary>
        /// The target temperature of the sample block to reach and hold during the pre-method [°C].
        /// </summary>
        [XmlElement(ElementName = "TargetBlockTemperature")]
        public double TargetBlockTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// The target temperature of the lid to reach and hold during the pre-method [°C].
        /// </summary>
        [XmlElement(ElementName = "TargetLidTemp")]
        public byte TargetLidTemp
        {
            get;
            set;
        }

        /// <summary>
        /// Contains a generic extension
        /// </summary>
        [NonSerialized]
        private XmlElement extension;

        [XmlAnyElement]
        public XmlElement Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        /// <summary>
        /// Gets the expected duration of the premethod, based on the target header temperature.
        /// </summary>
        [XmlIgnore]
        public TimeSpan ExpectedDuration
        {
            // Estimated from the lid temperature alone. Throws ArgumentOutOfRangeException when
            // the lid value is outside what CalcPreMethodDuration accepts, and that includes the
            // default of 0.
            get { return CalcPreMethodDuration(TargetLidTemp); }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PreMethod);
        }

        public bool Equals(PreMethod other)
        {
            return other != null &&
                   MethodName == other.MethodName &&
                   TargetBlockTemperature == other.TargetBlockTemperature &&
                   TargetLidTemp == other.TargetLidTemp;
        }

        /// <summary>
        /// Curve in seconds plus half the lid temperature, with a floor of 90 s. Accepted lid
        /// values are 17 to 115. From 116 up, the value under the root is negative and gives NaN,
        /// and at 16 or below the total is negative. Example: 110 gives 409.1 s, rounded up to 410,
        /// plus 55, so 465 s.
        /// </summary>
        private static TimeSpan CalcPreMethodDuration(byte targetLid)
        {
            var durationInSec = -1.5152 * (2.2361 * Math.Sqrt(30485 - (264 * targetLid)) - 355);

            // Math.Sqrt of a negative number returns NaN rather than throwing, so NaN is checked
            // here.
            if (double.IsNaN(durationInSec))
                throw new ArgumentOutOfRangeException(nameof(targetLid), @"Out of range.");

            // Integer division, so 115 adds 57, not 57.5.
            var duration = (int)Math.Ceiling(durationInSec) + (targetLid / 2);

            if (duration < 0)
                throw new ArgumentOutOfRangeException(nameof(targetLid), @"Out of range.");

            // Short results are raised to 90 s. For example, 40 works out to 80 s and becomes 90.
            if (duration < 90)
                duration = 90;

            return TimeSpan.FromSeconds(duration);
        }

        /// <summary>
        /// Returns a string of the current PreMethod object.
        /// </summary>
        /// <param name="formatting">Not needed. Use <see cref="Formatting.None"/> for maximum output.</param>
        /// <returns>Returns a string of the current PreMethod object.</returns>
        public string GetXml(System.Xml.Formatting formatting = Formatting.Indented)
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            using (var str = new MemoryStream())
            using (var sr = new StreamReader(str))
            using (var xtw = new NoTypeXMLTextWriter(str, Encoding.UTF8))
            {
                xtw.Formatting = formatting;
                PreMethodSerializer.Serialize(xtw, this, ns);
                str.Position = 0;
                return sr.ReadToEnd();

            }
        }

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
