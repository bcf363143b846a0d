/*
 * Checks that a method set XML loads from a file, can be changed and saved, and loads again with
 * the changes, and that expected run times come from the steps, their loops and the lid
 * temperature. SampleXml holds one pre-method and one method with two steps, where step 2 jumps
 * back to step 1 twice. Step builds the XML of a single step from its numbers. Each test
 * deserializes SampleXml again, so no test sees another's changes.
 */
using System;
using System.IO;
using System.Linq;
using SeltaNia.Odtc.MethodXML;
using Xunit;

namespace Tests
{
    public class MethodSetTests
    {
        /// <summary>
        /// Also used by ParamsXmlTests as the method set inside the ODTC parameters, so changing it
        /// can change what those tests read back.
        /// </summary>
        internal static readonly string SampleXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<MethodSet version=\"2026-12-01\"><DeleteAllMethods>false</DeleteAllMethods>" +
            "<PreMethod methodName=\"Pre\" creator=\"lab\" description=\"pre\" dateTime=\"2026-12-01T10:00:00Z\">" +
            "<TargetBlockTemperature>25</TargetBlockTemperature><TargetLidTemp>110</TargetLidTemp></PreMethod>" +
            "<Method methodName=\"PCR\" creator=\"lab\" description=\"two steps, looped\" dateTime=\"2026-12-01T10:00:00Z\">" +
            "<Variant>960000</Variant><PlateType>0</PlateType><FluidQuantity>1</FluidQuantity><PostHeating>true</PostHeating>" +
            "<StartBlockTemperature>25</StartBlockTemperature><StartLidTemperature>110</StartLidTemperature>" +
            Step(1, 95, 5, 30, 0, 0) + Step(2, 60, 2.5, 30, 1, 2) +
            "<PIDSet><PID number=\"1\"><PHeating>60</PHeating><PCooling>80</PCooling><IHeating>250</IHeating><ICooling>100</ICooling>" +
            "<DHeating>10</DHeating><DCooling>10</DCooling><PLid>100</PLid><ILid>70</ILid></PID></PIDSet></Method></MethodSet>";

        internal static string Step(int number, double temperature, double slope, double plateau, int gotoNumber, int loops)
        {
            // Invariant formatting writes 2.5 as "2.5" even under a culture whose decimal
            // separator is a comma, which the XML parser would not read as a number.
            return FormattableString.Invariant(
                $@"<Step><Number>{number}</Number><Slope>{slope}</Slope><PlateauTemperature>{temperature}</PlateauTemperature><PlateauTime>{plateau}</PlateauTime><OverShootSlope1>0.1</OverShootSlope1><OverShootTemperature>0</OverShootTemperature><OverShootTime>0</OverShootTime><OverShootSlope2>0.1</OverShootSlope2><GotoNumber>{gotoNumber}</GotoNumber><LoopNumber>{loops}</LoopNumber><PIDNumber>1</PIDNumber><LidTemp>110</LidTemp></Step>");
        }

        [Fact]
        public void MethodSetFileIsLoadedChangedAndSaved()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, SampleXml);

            MethodSet set = MethodSet.GetMethodSet(path);
            set.Methods[0].MethodName = "PCR-renamed";
            set.Methods[0].Steps[0].PlateauTime = 60;
            // Overwrites the same file, so the second load reads only what GetXml wrote and not
            // the sample text.
            File.WriteAllText(path, set.GetXml());

            MethodSet saved = MethodSet.GetMethodSet(path);
            // The file is deleted before the assertions, so a failing assertion does not leave the
            // temporary file behind.
            File.Delete(path);
            Assert.Equal("PCR-renamed", saved.Methods.Single().MethodName);
            Assert.Equal(60, saved.Methods[0].Steps[0].PlateauTime);
            // Both steps must survive the round trip, not only the changed first step.
            Assert.Equal(2, saved.Methods[0].Steps.Count);
            Assert.Equal("Pre", saved.PreMethods.Single().MethodName);
        }

        [Fact]
        public void ExpectedDurationExpandsTheLoops()
        {
            Method method = MethodSet.Deserialize(SampleXml).Methods[0];

            // 25->95: 14 s + 30 s; 95->60: 14 s + 30 s; the loop back to step 1 runs both steps twice more (60->95: 7 s + 30 s)
            Assert.Equal(TimeSpan.FromSeconds(44 + 44 + 2 * (37 + 44)), method.ExpectedDuration);
            // steps without overshoot may leave its slopes at zero
            string noOvershoot = SampleXml.Replace("<OverShootSlope1>0.1<", "<OverShootSlope1>0<").Replace("<OverShootSlope2>0.1<", "<OverShootSlope2>0<");
            // The zero slopes must give exactly the same duration as the 0.1 slopes above.
            Assert.Equal(method.ExpectedDuration, MethodSet.Deserialize(noOvershoot).Methods[0].ExpectedDuration);
        }

        [Fact]
        public void ExpectedDurationOfASingleStepRunsFromTheStartTemperature()
        {
            Method method = MethodSet.Deserialize(SampleXml).Methods[0];
            // Only step 1 is left, and its GotoNumber is 0, so nothing loops: 25 to 95 at slope 5
            // takes 70 / 5 = 14 s, plus the 30 s plateau, giving 44 s.
            method.Steps.RemoveAt(1);

            Assert.Equal(TimeSpan.FromSeconds(44), method.ExpectedDuration);
        }

        [Fact]
        public void PreMethodDurationFollowsTheLidTemperature()
        {
            PreMethod pre = MethodSet.Deserialize(SampleXml).PreMethods[0];

            // The 465 s is tied to the sample pre-method's block target of 25 and lid target of
            // 110, so changing either changes this number.
            Assert.Equal(TimeSpan.FromSeconds(465), pre.ExpectedDuration);
        }
    }
}
