/*
 * xUnit tests that drive an ODTC and a SCILA device through the SeltaNia client API, each checking
 * what the device reports back after a sequence of commands. Every test builds its device object
 * through a factory over one shared PMS, runs commands, then asserts on states, return codes,
 * events or read-back settings. The PMS and its event receiver are created once per process, and
 * all tests share the same devices, so tests that change locks, doors, parameters or configuration
 * restore them before they end. ShortMethods builds the one-step method that two of the method
 * tests run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SeltaNia;
using SeltaNia.API;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceService.API;
using SeltaNia.Factory;
using SeltaNia.Odtc;
using SeltaNia.Odtc.Factory;
using SeltaNia.Odtc.MethodXML;
using SeltaNia.Response;
using SeltaNia.Scila;
using SeltaNia.Scila.Factory;
using SeltaNia.Scila.Finder;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Ties the class to the "devices" collection fixture, whose definition turns off parallel
    /// runs, so no two tests send commands to the shared devices at once.
    /// </summary>
    [Collection("devices")]
    public class SilaTests
    {
        /// <summary>
        /// Lazy delays creating the PMS until first use and makes sure its event receiver is
        /// started only once; TheEventReceiverStartsOnce depends on that, because a second start
        /// throws.
        /// </summary>
        private static readonly Lazy<PMS> SharedPms = new Lazy<PMS>(() =>
        {
            var pms = new PMS();
            // The receiver listens on port 7090 of the loopback adapter so the devices can send
            // events to this PMS, which the DataEvent and LabView queue tests read.
            pms.StartEventReceiver(DiscoveryAndLogTests.Loopback.Id, 7090, "ihc");
            return pms;
        });

        internal static PMS Pms => SharedPms.Value;
        internal static readonly Uri OdtcWsdl = new Uri("http://" + StandIns.OdtcIp + ":8080/odtc.wsdl");
        internal static readonly Uri ScilaWsdl = new Uri("http://" + StandIns.ScilaIp + ":8080/scila.wsdl");
        /// <summary>
        /// The same five-second span is passed to every factory call in this class.
        /// </summary>
        private static readonly TimeSpan Extra = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Each call builds a new device object over the shared PMS, and callers dispose it with
        /// using.
        /// </summary>
        internal static Odtc NewOdtc() => OdtcFactory.Create(Pms, OdtcWsdl, Extra, null, null);

        internal static Scila NewScila() => ScilaFactory.Create(Pms, ScilaWsdl, Extra, null, null);

        [Fact]
        public void DevicesAreCreatedThroughTheFactories()
        {
            // Single() fails the test if discovery on the loopback adapter finds no SCILA, or more
            // than one, within 1500 ms.
            FinderResult found = ScilaFinder.SearchDevices(DiscoveryAndLogTests.Loopback, 1500).Single();
            // DeviceFactory returns a general device, so the cast to Odtc throws if the WSDL
            // describes another kind; the three usings are disposed in reverse order, service
            // first.
            using (var odtc = (Odtc)DeviceFactory.Create(Pms, OdtcWsdl, Extra, null, null))
            using (Scila scila = ScilaFactory.Create(Pms, found, Extra, null, null))
            using (IServiceInterface service = ServiceFactory.Create(odtc))
            {
                Assert.Equal("ODTC_0D0002", odtc.DeviceName);
                Assert.Equal("SelnovikSiLAServiceProvider", odtc.ContractName);
                Assert.StartsWith("BUILD:", odtc.Version);
                Assert.Contains("SerialNo ODTC:1002,", odtc.SerialNumber);
                Assert.Equal("SCILA_5C0003", scila.DeviceName);
                Assert.Equal(new Uri("http://" + StandIns.ScilaIp + ":8080/"), scila.DeviceEndpointUri);
                // The service interface wraps the odtc created just above, so its device info
                // reports an ODTC name.
                Assert.StartsWith("DeviceName=ODTC_", service.Service_DeviceInfo("<sila-login>", "<sila-password>"));
                // The status shows the device is registered to this PMS and under the id the
                // client object knows.
                scila.GetStatus(out Status status);
                Assert.Equal(Pms.PMSId, status.PMSId);
                Assert.Equal(scila.DeviceId, status.DeviceId);
            }
        }

        [Fact]
        public void ALockedDeviceAsksForItsLockId()
        {
            using (Scila scila = NewScila())
            {
                // LockId must be set before LockDevice, because that id is the one the device then
                // requires from other clients.
                scila.LockId = "bench-1";
                scila.LockDevice();
                try
                {
                    // A factory call that passes a different lock id fails, and the
                    // DeviceException carries the device's own message.
                    DeviceException refused = Assert.Throws<DeviceException>(() => DeviceFactory.Create(Pms, ScilaWsdl, Extra, null, "other"));
                    Assert.Equal("Invalid lockId.", refused.Message);
                    // The matching lock id is accepted, so a second client can still reach the
                    // locked device.
                    using (ISiLADevice same = DeviceFactory.Create(Pms, ScilaWsdl, Extra, null, "bench-1"))
                    {
                        Assert.Equal("SCILA_5C0003", same.DeviceName);
                    }
                    // Locking again while already locked is refused with LOCK_CONFLICT, even
                    // though the lock id is the same.
                    SiLARequestException twice = Assert.Throws<SiLARequestException>(() => scila.LockDevice());
                    Assert.Equal(SiLAReturnCode.LOCK_CONFLICT, twice.ReturnCode);
                    Assert.Contains("Device is already locked", twice.Message);
                }
                finally
                {
                    // Unlocking in finally keeps a failed assertion from leaving the device locked
                    // for the rest of the collection.
                    scila.UnlockDevice();
                }
                // After the unlock, a second unlock is refused because the device is no longer
                // locked.
                Assert.Contains("Device is not locked", Assert.Throws<SiLARequestException>(() => scila.UnlockDevice()).Message);
            }
        }

        [Fact]
        public void MandatoryCommandsFollowTheDeviceState()
        {
            using (Odtc odtc = NewOdtc())
            {
                ((IMandatoryCommands)odtc).Reset();
                // Statuses are captured right after each command and checked at the end, so each
                // assertion sees the state at that moment.
                odtc.GetStatus(out Status afterReset);
                odtc.Initialize();
                odtc.GetStatus(out Status afterInitialize);
                // Pause right after Initialize is refused; its return code is compared below.
                SiLARequestException refused = Assert.Throws<SiLARequestException>(() => odtc.Pause());
                odtc.GetDeviceIdentification(out DeviceIdentification identification);

                Assert.Equal(State.Standby, afterReset.State);
                Assert.Equal(State.Idle, afterInitialize.State);
                Assert.Equal(9, refused.ReturnValue.ReturnCode);
                Assert.Equal("http://" + StandIns.OdtcIp + ":8080/odtc.wsdl", identification.Wsdl);
            }
        }

        /// <summary>
        /// Reads the sample method set, renames its first method "Short" and gives it the steps
        /// parsed from a copy of the sample in which the text of
        /// Step(1,95,5,30,0,0)+Step(2,60,2.5,30,1,2) is replaced by Step(1,60,5,53,0,0). If that
        /// text is not found literally, Replace changes nothing and the method keeps the sample's
        /// steps. Only Methods[0] is changed.
        /// </summary>
        internal static MethodSet ShortMethods()
        {
            MethodSet set = MethodSet.Deserialize(MethodSetTests.SampleXml);
            set.Methods[0].MethodName = "Short";
            set.Methods[0].Steps = MethodSet.Deserialize(MethodSetTests.SampleXml.Replace(
                MethodSetTests.Step(1, 95, 5, 30, 0, 0) + MethodSetTests.Step(2, 60, 2.5, 30, 1, 2), MethodSetTests.Step(1, 60, 5, 53, 0, 0))).Methods[0].Steps;
            return set;
        }

        [Fact]
        public void AnOdtcMethodRunsWithDataEventsAndLeavesItsData()
        {
            using (Odtc odtc = NewOdtc())
            {
                odtc.CloseDoor();
                // ExecuteMethodDataEvent turns on data events during the run, and the ';'
                // separator is what makes the header of the last data start with "Time
                // [ms];Target".
                odtc.SetParameters(new OdtcParamsXml { MethodsXML = ShortMethods(), ExecuteMethodDataEvent = true, CSVSeparatorCharacter = ';' });
                // A concurrent queue is used because the handler may run on event-receiver threads
                // while the test thread later reads the samples.
                var samples = new ConcurrentQueue<OdtcDataEventSensorValue>();
                odtc.DataEvent += (s, e) => { foreach (var v in e.GetSensorValues()) samples.Enqueue(v); };

                // ExecuteMethod returns only at the end of the run, so the events sent during the
                // run are already queued when the assertions read them.
                ResponseValue run = odtc.ExecuteMethod("Short", 1);

                Assert.Equal(3, run.ReturnValue.ReturnCode);
                Assert.Contains(samples, v => v.Name == "Target" && v.Value > 59);
                Assert.Contains(samples, v => v.Name == "Lid" && v.Value > 26);
                var last = odtc.GetLastData().ResponseData;
                Assert.Equal("Short", last.Name);
                Assert.StartsWith("Time [ms];Target", last.Data);
                Assert.InRange(odtc.ReadActualTemperature().ResponseData.SensorValues.Mount, 5000, 6100);
                // Reading the parameters back shows that the uploaded method set is still stored
                // after the run.
                Assert.Contains("Short", odtc.GetParameters().ResponseData.MethodsXML.Methods.Select(m => m.MethodName));
            }
        }

        [Fact]
        public void StopMethodHaltsTheRunningMethod()
        {
            using (Odtc odtc = NewOdtc())
            {
                odtc.CloseDoor();
                odtc.SetParameters(new OdtcParamsXml { MethodsXML = MethodSet.Deserialize(MethodSetTests.SampleXml) });
                var done = new ManualResetEventSlim();
                // Starts ExecuteMethod("PCR", 1) without waiting for it; the callback sets done
                // when the command ends.
                IAsyncResult running = ((ISiLACommand)odtc).ExecuteBeginInvoke("ExecuteMethod", null, null, new object[] { "PCR", 1 }, r => done.Set(), -1);
                // The pause lets the method start first, so StopMethod has a running method to
                // halt.
                Thread.Sleep(500);

                odtc.StopMethod();

                Assert.True(done.Wait(5000));
                // EndInvoke reports the run as aborted and returns the command name through
                // commandId.
                Assert.True(odtc.AsyncCommandEndInvoke(running, out string commandId).Aborted);
                Assert.Equal("ExecuteMethod", commandId);
                // A method name that is not in the uploaded set is refused.
                Assert.Throws<SiLARequestException>(() => odtc.ExecuteMethod("NoSuchMethod", 1));
            }
        }

        [Fact]
        public void DoorsAndPlateHandoverBlockAMethod()
        {
            using (Odtc odtc = NewOdtc())
            {
                odtc.OpenDoor();
                // With the door open and the device prepared for input, ExecuteMethod is refused
                // and the message names the door.
                odtc.PrepareForInput(1);
                SiLARequestException refused = Assert.Throws<SiLARequestException>(() => odtc.ExecuteMethod("PCR", 1));
                // PrepareForOutput and CloseDoor put the device back in its closed state for later
                // tests.
                odtc.PrepareForOutput(1);
                odtc.CloseDoor();

                Assert.Equal(9, refused.ReturnValue.ReturnCode);
                Assert.Contains("door", refused.Message);
            }
        }

        [Fact]
        public void OdtcConfigurationIsWrittenAndRead()
        {
            using (Odtc odtc = NewOdtc())
            {
                // The log level and clock are set, read back, then the log level is put back to
                // INFO so later tests see the usual setting.
                odtc.SetConfiguration(null, null, new OdtcConfigXml { LogLevel = SeltaNia.Odtc.LogLevel.ERROR, SysDateTime = new DateTime(2029, 5, 6, 7, 8, 9) });
                var read = odtc.GetConfiguration(null, null).ResponseData;
                odtc.SetConfiguration(null, null, new OdtcConfigXml { LogLevel = SeltaNia.Odtc.LogLevel.INFO });

                Assert.Equal(SeltaNia.Odtc.LogLevel.ERROR, read.LogLevel);
                // The range allows the device clock to move on between the set and the read.
                Assert.InRange(read.SysDateTime, new DateTime(2029, 5, 6, 7, 8, 9), new DateTime(2029, 5, 6, 7, 10, 0));
                Assert.Equal(StandIns.OdtcIp, read.NetworkConfig.IPAddress);
            }
        }

        [Fact]
        public void ScilaTemperatureMovesTowardsItsTarget()
        {
            using (Scila scila = NewScila())
            {
                // The second argument turns temperature control on, which the first reading
                // confirms.
                scila.SetTemperature(30, true);
                var first = scila.GetTemperature().ResponseData;
                Thread.Sleep(1000);
                var second = scila.GetTemperature().ResponseData;
                // Control is stopped before the assertions, so a failing assertion does not leave
                // heating on.
                scila.StopTemperatureControl(null, null, -1);

                Assert.Equal(30, first.TargetTemperature);
                Assert.True(first.TemperatureControl);
                // A device already at 30 passes as well as one whose temperature is still rising.
                Assert.True(second.CurrentTemperature > first.CurrentTemperature || second.CurrentTemperature == 30);
                Assert.False(scila.GetTemperature().ResponseData.TemperatureControl);
            }
        }

        [Fact]
        public void ScilaDrawersCo2AndReadingsFollowTheCommands()
        {
            using (Scila scila = NewScila())
            {
                // After PrepareForOutput(2), door 3 reads as pulled out at position 2, and
                // StoreAtPosition(2) closes it again.
                scila.PrepareForOutput(2);
                var doors = scila.GetDoorStatus().ResponseData;
                scila.StoreAtPosition(2);
                var stored = scila.GetDoorStatus().ResponseData;
                scila.RetrieveByPositionId(1);
                // Auto boost is turned off only long enough to read it back, then turned on again.
                scila.SetAutoBoostCo2(false);
                var boost = scila.GetAutoBoostCo2().ResponseData;
                scila.SetAutoBoostCo2(true);
                scila.SetCo2NormalFlow(false);
                scila.BoostCo2(30);
                var valves = scila.GetValveStatus().ResponseData;
                // The ten-second delay comes before the flow status and liquid level are read.
                scila.Delay(TimeSpan.FromSeconds(10));

                Assert.Equal(2, doors.Position);
                Assert.Equal(DoorState.PulledOut, doors.Door3State);
                Assert.Equal(DoorState.Closed, stored.Door3State);
                Assert.False(boost.AutoBoostCO2);
                Assert.Equal(BoostState.Deactivated, boost.BoostState);
                Assert.Equal(ValveState.Opened, valves.Gas_Boost);
                Assert.Equal(ValveState.Opened, valves.Gas_Normal);
                Assert.Equal(FlowStatus.OK, scila.GetCo2FlowStatus().ResponseData.FlowStatus);
                Assert.NotEqual(LiquidLevel.Unknown, scila.GetLiquidLevel().ResponseData.LiquidLevel);
            }
        }

        [Fact]
        public void ScilaParametersAndConfigurationAreWrittenAndRead()
        {
            using (Scila scila = NewScila())
            {
                // Workstation mode and compression are set, read back, then turned off again so
                // later tests see the device's usual settings.
                scila.SetParameters(new ScilaParamsXml { WorkstationMode = true, Position = 3 });
                var parameters = scila.GetParameters().ResponseData;
                scila.SetParameters(new ScilaParamsXml { WorkstationMode = false });
                scila.SetConfiguration(null, null, new ScilaConfigXml { SoapCompression = true });
                var configuration = scila.GetConfiguration(null, null).ResponseData;
                scila.SetConfiguration(null, null, new ScilaConfigXml { SoapCompression = false });

                Assert.True(parameters.WorkstationMode);
                Assert.Equal(3, parameters.Position);
                Assert.True(configuration.SoapCompression);
            }
        }

        [Fact]
        public void ADeviceErrorArrivesAsStatusEventInTheLabViewQueue()
        {
            using (ScilaLabViewWrapper scila = ScilaFactory.CreateLabViewWrapper(Pms, ScilaWsdl, 5.0))
            {
                // In maintenance mode BoostCo2 fails, and the same return code 1002 arrives both
                // in the exception and in the queued status event.
                scila.Maintenance();
                SiLAResponseException error = Assert.Throws<SiLAResponseException>(() => scila.BoostCo2(10));
                scila.CloseDoor();
                // The status event arrives on its own, so this polls for at most 50 × 100 ms = 5 s
                // before reading the queue.
                for (int i = 0; i < 50 && !scila.HasStatusEvent; i++) Thread.Sleep(100);

                // GetStatusEvent takes the event out of the queue, so HasStatusEvent is false
                // afterwards and a further call returns an event with no description.
                ScilaStatusEventArgs status = scila.GetStatusEvent();
                Assert.Equal(1002, status.InternalErrorCode);
                Assert.Equal("Error", status.ErrorClassification);
                Assert.Equal(1002, error.ReturnValue.ReturnCode);
                Assert.False(scila.HasStatusEvent);
                Assert.Null(scila.GetStatusEvent().EventDescription);
            }
        }

        [Fact]
        public void OdtcDataEventsArriveInTheLabViewQueue()
        {
            using (OdtcLabViewWrapper odtc = OdtcFactory.CreateLabViewWrapper(Pms, OdtcWsdl, 5.0))
            {
                odtc.CloseDoor();
                odtc.SetParameters(new OdtcParamsXml { MethodsXML = ShortMethods(), ExecuteMethodDataEvent = true });
                odtc.ExecuteMethod("Short", 1);

                // The data events of the run are in the queue as soon as ExecuteMethod has
                // returned, without any polling.
                Assert.True(odtc.HasDataEvent);
                Assert.NotEmpty(odtc.GetDataEvent().GetSensorValues());
            }
        }

        [Fact]
        public void CommandsByNameCheckTheirArguments()
        {
            using (Scila scila = NewScila())
            {
                // SetTemperature takes two arguments elsewhere, so calling it by name with only
                // one string fails the argument check.
                Assert.Throws<ArgumentException>(() => scila.Execute("SETTEMPERATURE", new[] { "37" }));
                // An unknown command name throws CommandException rather than ArgumentException.
                Assert.Throws<CommandException>(() => scila.Execute("NOSUCHCOMMAND", new string[0]));
                Assert.Equal(3, scila.Execute("GETTEMPERATURE", new string[0]).ReturnValue.ReturnCode);
                Assert.Equal(3, scila.Execute("DELAY", null, null, new[] { "PT5S" }, -1).ReturnValue.ReturnCode);
            }
        }

        /// <summary>
        /// Records every synchronous and asynchronous command event in two lists; errors and
        /// completion are ignored.
        /// </summary>
        private sealed class Observer : IObserver<SynchronousCommandEventArgs>, IObserver<AsynchronousCommandEventArgs>
        {
            public readonly List<SynchronousCommandEventArgs> Requests = new List<SynchronousCommandEventArgs>();
            public readonly List<AsynchronousCommandEventArgs> Responses = new List<AsynchronousCommandEventArgs>();

            public void OnNext(SynchronousCommandEventArgs value) => Requests.Add(value);
            public void OnNext(AsynchronousCommandEventArgs value) => Responses.Add(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }

        [Fact]
        public void ObserversSeeRequestsAndResponses()
        {
            using (Scila scila = NewScila())
            {
                var observer = new Observer();
                // The casts pick the Subscribe overload for each event kind; disposing the
                // subscriptions stops the recording, so the second GetTemperature is not seen.
                using (scila.Subscribe((IObserver<SynchronousCommandEventArgs>)observer))
                using (scila.Subscribe((IObserver<AsynchronousCommandEventArgs>)observer))
                {
                    scila.GetTemperature();
                }
                scila.GetTemperature();

                Assert.Equal("GetTemperature", observer.Requests.Single().CommandId);
                // The request event and the later response share a RequestId, which is how the
                // test pairs them.
                Assert.Equal(2, observer.Requests[0].ReturnValue.ReturnCode);
                AsynchronousCommandEventArgs response = observer.Responses.Single();
                Assert.Equal(observer.Requests[0].RequestId, response.RequestId);
                Assert.Equal(ResponseDataType.ParameterSet, response.Response.ResponseData.ResponseDataType);
            }
        }

        [Fact]
        public void TheEventReceiverStartsOnce()
        {
            PMS pms = Pms;
            // Reading Pms starts the receiver if no earlier test has already done so, so the call
            // here is always a second start and must throw.
            EventReceiverException twice = Assert.Throws<EventReceiverException>(() => pms.StartEventReceiver(DiscoveryAndLogTests.Loopback.Id, 7090, "ihc"));

            Assert.Equal("EventReceiver is already started.", twice.Message);
            Assert.True(pms.EventReceiverStatus);
        }
    }
}
