using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace SeltaNia.Odtc.MethodXML
{
    /// <summary>
    /// Describes a Proportional, Integral, Derivative settings.
    /// </summary>
    [System.Serializable]
    public class PID : IEquatable<PID>, IEqualityComparer<List<PID>>
    {
        /// <summary>
        /// Number of the PID’s, beginning with 1.
        /// </summary>
        [XmlAttribute(AttributeName = "number")]
        public int Number
        {
            get;
            set;
        }

        /// <summary>
        /// Proportional factor for heating will be used for all temperatures below
        /// </summary>
        [XmlElement(ElementName = "PHeating")]
        public byte PHeating
        {
            get;
            set;
        }

        /// <summary>
        /// Proportional factor for cooling will be used for all temperatures below
        /// </summary>
        [XmlElement(ElementName = "PCooling")]
        public byte PCooling
        {
            get;
            set;
        }

        /// <summary>
        /// Integral factor for heating will be used for all temperatures below
        /// </summary>
        [XmlElement(ElementName = "IHeating")]
        public byte IHeating
        {
            get;
            set;
        }

        /// <summary>
        /// Integral factor of cooling will be used for all temperatures below
        /// </summary>
        [XmlElement(ElementName = "ICooling")]
        public byte ICooling
        {
            get;
            set;
        }

        /// <summary>
        /// Derivative factor for heating will be used for all temperatures below
        /// </summary>
        [XmlElement(ElementName = "DHeating")]
        public byte DHeating
        {
            get;
            set;
        }

        /// <summary>
        /// Derivative factor of cooling will be used for all temperatures below
        /// </summary>
        [XmlElement(ElementName = "DCooling")]
        public byte DCooling
        {
            get;
            set;
        }

        /// <summary>
        /// Proportional factor of PID for lid temperature (note, it is crucial for even sample temperature distribution that it is identical for all PID slots)
        /// </summary>
        [XmlElement(ElementName = "PLid")]
        public byte PLid
        {
            get;
            set;
        }

        /// <summary>
        /// Integral factor of PID for lid temperature (note, it is crucial for even sample temperature distribution that it is identical for all PID slots)
        /// </summary>
        [XmlElement(ElementName = "ILid")]
        public byte ILid
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PID);
        }

        public bool Equals(PID other)
        {
            return other != null &&
                   Number == other.Number &&
                   PHeating == other.PHeating &&
                   PCooling == other.PCooling &&
                   IHeating == other.IHeating &&
                   ICooling == other.ICooling &&
                   DHeating == other.DHeating &&
                   DCooling == other.DCooling &&
                   PLid == other.PLid &&
                   ILid == other.ILid;
        }

        public static IEqualityComparer<List<PID>> PidListEqualityComparer
        {
            get { return new PID(); }
        }

        public bool Equals(List<PID> x, List<PID> y)
        {
            if (x == y)
                return true;

            if (x == null || y == null)
                return false;

            return x.SequenceEqual(y);
        }

        public int GetHashCode(List<PID> obj)
        {
            return obj == null ? 0 : obj.Count;
        }
    }
}
