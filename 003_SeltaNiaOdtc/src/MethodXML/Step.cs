/*
 * Holds one step of a thermal method as XML-mapped values, plus runtime-only plateau tick counts
 * and a PID object that neither XML nor binary serialization writes. CalcDuration estimates a
 * step's length from the temperature of the step before it. Equality compares every XML-mapped
 * field, and the same class also serves as a comparer for whole step lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SeltaNia.Odtc.MethodXML
{
    [Serializable]
    public class Step : IEquatable<Step>, IEqualityComparer<List<Step>>
    {
        /// <summary>
        /// These three values are never persisted and are not compared in Equals.
        /// </summary>
        [NonSerialized] private long plateauTicks;
        [NonSerialized] private long overshootPlateauTicks;
        [NonSerialized] private PID pid;

        [XmlIgnore]
        internal long PlateauTicks
        {
            get => plateauTicks;
            set => plateauTicks = value;
        }

        [XmlIgnore]
        internal long OvershootPlateauTicks
        {
            get => overshootPlateauTicks;
            set => overshootPlateauTicks = value;
        }

        [XmlIgnore]
        internal PID PID
        {
            get => pid;
            set => pid = value;
        }

        [XmlElement(ElementName = "Number")]
        public byte Number { get; set; }

        [XmlElement(ElementName = "Slope")]
        public double Slope { get; set; }

        /// <summary>
        /// Written to XML under the element name PlateauTemperature, not BlockTemperature.
        /// </summary>
        [XmlElement(ElementName = "PlateauTemperature")]
        public double BlockTemperature { get; set; }

        [XmlElement(ElementName = "PlateauTime")]
        public double PlateauTime { get; set; }

        [XmlElement(ElementName = "OverShootSlope1")]
        public double OverShootSlope1 { get; set; }

        [XmlElement(ElementName = "OverShootTemperature")]
        public double OverShootTemperature { get; set; }

        [XmlElement(ElementName = "OverShootTime")]
        public double OverShootTime { get; set; }

        [XmlElement(ElementName = "OverShootSlope2")]
        public double OverShootSlope2 { get; set; }

        [XmlElement(ElementName = "GotoNumber")]
        public byte GoToNumber { get; set; }

        [XmlElement(ElementName = "LoopNumber")]
        public byte LoopNumber { get; set; }

        [XmlElement(ElementName = "PIDNumber")]
        public int PIDNumber { get; set; }

        [XmlElement(ElementName = "LidTemp")]
        public byte LidTemp { get; set; }

        internal TimeSpan CalcDuration(double preTemp)
        {
            //计算公式简化为：G/K2+ABS(T2-T1)+PID压升+压顶+PID压降
            double overShoot1Time = OverShootTemperature == 0 ? 0 : OverShootTemperature / OverShootSlope1;
            // Each overshoot ramp takes OverShootTemperature divided by its slope, and both ramps
            // are zero when OverShootTemperature is zero, though OverShootTime is still added.
            // Example: preTemp 25, BlockTemperature 95, Slope 2, no overshoot and PlateauTime 30
            // give 70/2 + 30 = 65 seconds.
            double overShoot2Time = OverShootTemperature == 0 ? 0 : OverShootTemperature / OverShootSlope2;
            // Abs makes a cooling ramp take the same time per degree as a heating ramp.
            double blockChangeTime = Math.Abs((BlockTemperature) - (preTemp)) / Slope;
            return TimeSpan.FromSeconds(blockChangeTime + overShoot1Time + OverShootTime + overShoot2Time +
                                        PlateauTime);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Step);
        }

        public bool Equals(Step other)
        {
            return other != null &&
                   Number == other.Number &&
                   Slope == other.Slope &&
                   BlockTemperature == other.BlockTemperature &&
                   PlateauTime == other.PlateauTime &&
                   OverShootSlope1 == other.OverShootSlope1 &&
                   OverShootTemperature == other.OverShootTemperature &&
                   OverShootTime == other.OverShootTime &&
                   OverShootSlope2 == other.OverShootSlope2 &&
                   GoToNumber == other.GoToNumber &&
                   LoopNumber == other.LoopNumber &&
                   PIDNumber == other.PIDNumber &&
                   LidTemp == other.LidTemp;
        }

        public override int GetHashCode()
        {
            // Only three of the compared fields are hashed, so equal steps still get equal hashes.
            return Number.GetHashCode() ^ BlockTemperature.GetHashCode() ^ PlateauTime.GetHashCode();
        }

        public bool Equals(List<Step> x, List<Step> y)
        {
            // Steps are paired by position, so order matters, and each pair is compared with
            // Step.Equals.
            return x.SequenceEqual(y);
        }

        public int GetHashCode(List<Step> obj)
        {
            // Lists that are equal by sequence always have the same count, so Count is a valid
            // hash. A null list hashes to zero.
            return obj?.Count ?? 0;
        }

        /// <summary>
        /// Each access builds a new Step, which is used only for its list-comparer methods.
        /// </summary>
        public static IEqualityComparer<List<Step>> DefaultStepListEqualityComparer => new Step();
    }
}
