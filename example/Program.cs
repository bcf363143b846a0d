// Example: does the LabVIEW caller's part for the ODTC and SCILA libraries (what a LabVIEW program does): creates the
// LabVIEW wrappers through the factories, sends commands and takes the status and data events from their queues.
// Usage: LabViewExample <network adapter> <ODTC address> <SCILA address> <MethodSet XML file>
using System;
using System.Linq;
using SeltaNia;
using SeltaNia.Odtc;
using SeltaNia.Odtc.Factory;
using SeltaNia.Odtc.MethodXML;
using SeltaNia.Scila;
using SeltaNia.Scila.Factory;

namespace SeltaNia.LabViewExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly four arguments are required; a usage error returns 2, before any event
            // receiver is started.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: LabViewExample <network adapter> <ODTC address> <SCILA address> <MethodSet XML file>");
                return 2;
            }
            var pms = new PMS();
            // The event receiver is started before any wrapper is created, on the given adapter
            // and port 7071.
            pms.StartEventReceiver(args[0], 7071, "ihc");
            Console.WriteLine("Event receiver: " + pms.EventReceiverUri);
            try
            {
                // The WSDL address is built from the ODTC address on port 8080; the using block
                // disposes the wrapper even when a command throws.
                using (OdtcLabViewWrapper odtc = OdtcFactory.CreateLabViewWrapper(pms, new Uri("http://" + args[1] + ":8080/odtc.wsdl"), 5.0))
                {
                    MethodSet set = MethodSet.GetMethodSet(args[3]);
                    // Only the first method of the set is run, so a set with no methods throws
                    // here.
                    string method = set.Methods[0].MethodName;
                    Console.WriteLine("ODTC CloseDoor: return code " + odtc.CloseDoor().ReturnValue.ReturnCode);
                    Console.WriteLine("ODTC SetParameters: return code " + odtc.SetParameters(new OdtcParamsXml { MethodsXML = set, ExecuteMethodDataEvent = true }).ReturnValue.ReturnCode);
                    Console.WriteLine("ODTC ExecuteMethod " + method + ": return code " + odtc.ExecuteMethod(method, 1).ReturnValue.ReturnCode);
                    // Drains every queued data event before the ODTC wrapper is disposed.
                    while (odtc.HasDataEvent)
                    {
                        // Sensor values are grouped by their time, so each printed line shows all
                        // values for one time point.
                        foreach (var sample in odtc.GetDataEvent().GetSensorValues().GroupBy(v => v.Time))
                        {
                            Console.WriteLine($"  data event, {sample.Key} s: " + string.Join(", ", sample.Select(v => v.Name + " " + v.Value)));
                        }
                    }
                }
                using (ScilaLabViewWrapper scila = ScilaFactory.CreateLabViewWrapper(pms, new Uri("http://" + args[2] + ":8080/scila.wsdl"), 5.0))
                {
                    Console.WriteLine("SCILA SetTemperature 37 with control on: return code " + scila.SetTemperature(37, true).ReturnValue.ReturnCode);
                    var temperature = scila.GetTemperature().ResponseData;
                    Console.WriteLine($"SCILA temperature: target {temperature.TargetTemperature}, control {(temperature.TemperatureControl ? "on" : "off")}, current {temperature.CurrentTemperature}");
                    // At most one status event is taken from the queue; any further ones are left
                    // unread.
                    if (scila.HasStatusEvent)
                    {
                        ScilaStatusEventArgs status = scila.GetStatusEvent();
                        Console.WriteLine($"SCILA status event: {status.ErrorClassification} {status.InternalErrorCode}: {status.ReturnValue?.Message}");
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                // Any failure prints its type and message and gives exit code 1.
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
                return 1;
            }
            finally
            {
                // Runs on success and on error alike, so the event receiver is always stopped once
                // it has been started.
                pms.StopEventReceiver();
            }
        }
    }
}
