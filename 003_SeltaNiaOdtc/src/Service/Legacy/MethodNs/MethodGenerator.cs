using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SeltaNia.Odtc.Service.Legacy.MethodNs
{
    internal class MethodGenerator
    {
        private static MethodGenerator instance = null;

        private List<MethodXML.Step> steps;
        private StepEnvelope[] stepGraph;
        private const int MAX_STEPCOUNTER = 100000;
        private readonly object lockMethodProcessing = new object();

        private readonly long MAX_DURATION = TimeSpan.FromHours(18).Ticks;

        #region Variables
        private int stepCounter;
        private long duration; // in TimeSpan.Ticks
        private double preTemp;
        #endregion

        private bool plateautimeAfterOvershoot = true;

        private MethodGenerator() { }

        internal static MethodGenerator GetInstance()
        {
            if (instance == null)
            {
                return instance = new MethodGenerator();
            }
            return instance;
        }

        internal StepEnvelope[] GenerateStepGraph(MethodXML.Method method, out TimeSpan estimatedDuration)
        {
            lock (lockMethodProcessing)
            {
                steps = GetSteps(method);

                stepGraph = new StepEnvelope[MAX_STEPCOUNTER];

                preTemp = method.StartBlockTemperature;

                stepCounter = 0;
                duration = 0;

                Stopwatch sw = Stopwatch.StartNew();

                // From Step 1 -> End Of Method
                CalcSkript(1, (byte)steps.Count, true);

                // Raise an exception if the method is too long
                if (duration > MAX_DURATION)
                {
                    throw new InvalidOperationException("Method max duration exceeded.");
                }

                // Calc real method length and convert from ticks to seconds
                double @double = (double)duration / TimeSpan.TicksPerSecond;

                // round the calculated duration to two digits, example 2,99999999999993 -> 3
                @double = Math.Round(@double, 2);

                // and back to ticks (we are losing precision here :-( but we can't avoid it
                estimatedDuration = TimeSpan.FromTicks((long)(@double * TimeSpan.TicksPerSecond));

                StepEnvelope[] stepgraph = new StepEnvelope[stepCounter];
                Array.Copy(stepGraph, stepgraph, stepCounter);

                return stepgraph;
            }
        }

        private List<MethodXML.Step> GetSteps(MethodXML.Method method)
        {
            Dictionary<int, MethodXML.PID> pidsDictionary = new Dictionary<int, MethodXML.PID>();
            List<MethodXML.Step> list = new List<MethodXML.Step>();

            list = method.Steps;
            list.Sort((x, y) => x.Number.CompareTo(y.Number));

            foreach (var pid in method.PIDSet)
            {
                pidsDictionary[pid.Number] = pid;
            }

            foreach (var step in list)
            {
                TimeSpan ts;
                ts = TimeSpan.FromSeconds(step.PlateauTime);
                step.PlateauTicks = ts.Ticks;

                ts = TimeSpan.FromSeconds(step.OverShootTime);
                step.OvershootPlateauTicks = ts.Ticks;

                if (0 == step.PIDNumber)
                {
                    throw new InvalidOperationException("PID Id 0 (default PID values) is not supported.");
                }

                try
                {
                    step.PID = pidsDictionary[step.PIDNumber];
                }
                catch (KeyNotFoundException)
                {
                    throw new InvalidOperationException("Requested PIDNumber not found in PIDSet: " + step.PIDNumber);
                }
            }

            return list;
        }

        private void CalcSkript(byte start, byte stop, bool root)
        {
            for (byte stepnumber = start; stepnumber <= stop; stepnumber++)
            {
                // raise an exception if the method has too many steps
                if (++stepCounter > MAX_STEPCOUNTER)
                {
                    throw new InvalidOperationException("Method step count greater than " + MAX_STEPCOUNTER + " detected.");
                }

                var step = steps[stepnumber - 1];
                // gather some values
                double blockTemp = step.BlockTemperature;
                double overShootTemp = step.OverShootTemperature;
                double slope = step.Slope;

                long nonOvershootTime = (long)(Math.Abs(blockTemp - preTemp) / slope * TimeSpan.TicksPerSecond);
                long totaltime = 0; // in ticks
                if (!plateautimeAfterOvershoot)
                {
                    totaltime = nonOvershootTime + step.PlateauTicks;
                }
                else
                {
                    // Calculate time to overshoot temp
                    long overShootTime = (long)(overShootTemp / step.OverShootSlope1 * TimeSpan.TicksPerSecond);
                    // calc time to normal target temp
                    long underShootTime = (long)(overShootTemp / step.OverShootSlope2 * TimeSpan.TicksPerSecond);
                    totaltime = nonOvershootTime + overShootTime + step.OvershootPlateauTicks + underShootTime + step.PlateauTicks;
                }



                // raise exception if the step is too short
                if (totaltime < TimeSpan.TicksPerSecond)
                {
                    throw new InvalidOperationException("Method step duration smaller than 1s detected.");
                }

                // raise exception if the method is too long
                try
                {
                    duration = checked(duration + totaltime);
                }
                catch (OverflowException)
                {
                    throw new InvalidOperationException("Method too long^^");
                }


                // Wird für die Berechnung der nächsten Step Zeit benötigt
                preTemp = blockTemp;

                // and save info into the stepgraph;
                this.stepGraph[stepCounter-1].Step = steps[stepnumber - 1];
                this.stepGraph[stepCounter-1].DueTime = totaltime / TimeSpan.TicksPerMillisecond;


                // let's recursvely go across loopbacks
                // lets check for loopbacks
                byte goToNumber = steps[stepnumber - 1].GoToNumber;

                if (goToNumber > stepnumber)
                {
                    // Don't jump to steps that are after the current one
                    throw new InvalidOperationException("Method step invalid jump forward detected.");
                }

                // only if we are not at the end ;-)
                // only if goto != 0
                if ((root == true) || (stepnumber != stop))
                {
                    if (goToNumber != 0)
                    {
                        for (int i = 0, loopNum = steps[stepnumber - 1].LoopNumber; i < loopNum; i++)
                        {
                            CalcSkript(goToNumber, stepnumber, false);
                        }
                    }
                }
            }
        }
    } // class
} // namespace

namespace SeltaNia.Odtc.Service.Legacy.MethodNs
{
    struct StepEnvelope
    {
        public MethodXML.Step Step { get; set; }
        public long DueTime { get; set; }
    }
}
