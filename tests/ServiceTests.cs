/*
 * Integration tests against the ODTC and SCILA device services, which listen on port 8080 at the
 * StandIns addresses. They read device and service information, set the device clock and check it
 * through PMS.GetStatus, and send signed updates, then poll the ODTC until it reports the new
 * build. They also check that wrong API keys are refused, and they enable, use and disable the
 * low-level command channel, whose callbacks arrive through Service_OnReceive. Key turns text into
 * a SecureString, and Zip builds a one-entry zip archive in memory. Sharing the "devices"
 * collection keeps these tests from running in parallel with ProgramTests.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Security.Authentication;
using System.ServiceModel;
using System.Text;
using System.Threading;
using SeltaNia;
using SeltaNia.DeviceService;
using SeltaNia.DeviceService.API;
using Xunit;
using OdtcServiceClient = SeltaNia.Odtc.Service.Service;
using ScilaServiceClient = SeltaNia.Scila.Service.Service;

namespace Tests
{
    [Collection("devices")]
    public class ServiceTests
    {
        private static readonly Uri Odtc = new Uri("http://" + StandIns.OdtcIp + ":8080/");
        private static readonly Uri Scila = new Uri("http://" + StandIns.ScilaIp + ":8080/");

        internal static SecureString Key(string text)
        {
            // Builds the SecureString one character at a time from the given text.
            var key = new SecureString();
            foreach (char c in text) key.AppendChar(c);
            return key;
        }

        [Fact]
        public void DeviceInfoAndServiceInfoAreRead()
        {
            using (IServiceInterface odtc = new OdtcServiceClient(Odtc))
            using (IServiceInterface scila = new ScilaServiceClient(Scila))
            {
                Assert.StartsWith("DeviceName=ODTC_", odtc.Service_DeviceInfo("<sila-login>", "<sila-password>"));
                Assert.StartsWith("DeviceName=SCILA_", scila.Service_DeviceInfo("welnenix", "password"));
                Assert.Contains("IP=" + StandIns.ScilaIp, scila.Service_GetConfiguration("<service-user>", "<service-password>"));
                // Wrong credentials are reported as "401" inside the returned text rather than as
                // an exception.
                Assert.Contains("401", odtc.Service_GetConfiguration("someone", "wrong"));
            }
        }

        [Fact]
        public void SetDateTimeSetsTheDeviceClock()
        {
            // The time is given as local time, and the assertion compares in UTC. It allows up to
            // one minute for the device clock to run on between setting and reading.
            var time = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Local);
            using (IServiceInterface scila = new ScilaServiceClient(Scila))
            {
                Assert.True(scila.Service_SetDateTime("<service-user>", "<service-password>", time));
            }

            Status status = PMS.GetStatus(IPAddress.Parse(StandIns.ScilaIp), 8080);
            Assert.InRange(status.CurrentTime.ToUniversalTime(), time.ToUniversalTime(), time.ToUniversalTime().AddMinutes(1));
        }

        internal static byte[] Zip(string name, string content)
        {
            var stream = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable after the archive is disposed. The archive
            // is only complete once disposed, so ToArray has to run after the using block.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                writer.Write(content);
            }
            return stream.ToArray();
        }

        [Fact]
        public void UpdatesAreSignedAndTheDeviceReportsTheNewBuild()
        {
            using (IServiceInterface odtc = new OdtcServiceClient(Odtc))
            {
                // Sends firmware bytes and setup bytes signed with the API key; the returned
                // Protocol must name both files, fw.srec and setup.ini.
                UpdateRV firmware = odtc.Service_FirmwareUpdate("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", Encoding.ASCII.GetBytes("S00600004844521B"), null,
                                                                Encoding.ASCII.GetBytes("[setup]"), Key(StandIns.ApiKey));
                Assert.True(firmware.Result, firmware.Message);
                Assert.Contains("fw.srec", firmware.Protocol);
                Assert.Contains("setup.ini", firmware.Protocol);
                Thread.Sleep(4000);

                UpdateRV any = odtc.Service_AnyUpdate("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", Zip("Version.txt", "2312.01001"), Key(StandIns.ApiKey));
                Assert.True(any.Result, any.Message);
            }

            DeviceIdentification identification = null;
            // Polls up to 40 times, 250 ms apart, until the reported firmware starts with the new
            // build. While the identification or its version is still null, the ?. chain gives
            // null, and != true keeps the loop going.
            for (int i = 0; i < 40 && identification?.DeviceFirmwareVersion?.StartsWith("BUILD:2312.01001") != true; i++)
            {
                Thread.Sleep(250);
                try
                {
                    PMS.GetDeviceIdentification(IPAddress.Parse(StandIns.OdtcIp), 8080, null, out identification, 1000);
                }
                catch (ConnectException)
                {
                    // the device restarts
                }
            }
            Assert.StartsWith("BUILD:2312.01001,ODTC_", identification.DeviceFirmwareVersion);
        }

        [Fact]
        public void AWrongApiKeyIsRefused()
        {
            using (IServiceInterface odtc = new OdtcServiceClient(Odtc))
            using (IServiceInterface scila = new ScilaServiceClient(Scila))
            {
                // The two devices refuse the same wrong key differently: the ODTC throws an
                // AuthenticationException, while the SCILA returns Result false with "not
                // authorized".
                Assert.Throws<AuthenticationException>(() => odtc.Service_AnyUpdate("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", Zip("Version.txt", "2312.01001"), Key("wrong")));
                UpdateRV refused = scila.Service_AnyUpdate("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", Zip("Version.txt", "2312.01001"), Key("wrong"));
                Assert.False(refused.Result);
                Assert.Equal("not authorized", refused.Message);
                Assert.Throws<AuthenticationException>(() => scila.Service_EnableLowLevelApi("welnenix", "password", Key("wrong")));
            }
        }

        [Fact]
        public void LowLevelCommandsRunWhileTheChannelIsEnabled()
        {
            var received = new BlockingCollection<ReceiverEventArgs>();
            using (IServiceInterface scila = new ScilaServiceClient(Scila))
            {
                scila.Service_OnReceive += (s, e) => received.Add(e);
                // Enabling the channel sets the callback URL that the status call reports, ending
                // in port 7071 and the LLReceiver path.
                EnableRV enabled = scila.Service_EnableLowLevelApi("welnenix", "password", Key(StandIns.ApiKey));
                Assert.True(enabled.Result, enabled.Message);
                StatusEnableRV status = scila.Service_StatusLowLevelApi("welnenix", "password");
                Assert.True(status.Result, "status");
                Assert.EndsWith(":7071/LLReceiver", status.CallbackURL);

                // Command 0x0064 with a two-byte payload answers return code 1 and ASCII text
                // starting "BUILD:". Its callback then arrives as an ACK with the same sequence
                // number.
                CmdRV answer = scila.Service_Command(0x0064, new byte[] { 1, 2 });
                Assert.Equal(1, answer.ReturnCode);
                Assert.StartsWith("BUILD:", Encoding.ASCII.GetString(answer.ResponseData));
                Assert.True(received.TryTake(out ReceiverEventArgs callback, 10000), "callback");
                Assert.Equal(answer.SequenceNumber, callback.SequenceNumber);
                Assert.Equal(ErrorType.ACK, callback.ErrorType);

                EnableRV disabled = scila.Service_DisableLowLevelApi("welnenix", "password", Key(StandIns.ApiKey));
                Assert.True(disabled.Result, disabled.Message);
                Assert.False(scila.Service_StatusLowLevelApi("welnenix", "password").Result);
                // Once the channel is disabled, commands throw instead of being sent.
                ServiceException refused = Assert.Throws<ServiceException>(() => scila.Service_Command(0x0064, null));
                Assert.Equal("The ll service is not enabled.", refused.Message);
            }

            // a device that does not answer: its failures are reported, not taken for answers
            var unreachable = new Uri("http://127.0.0.1:1/");
            using (IServiceInterface scila = new ScilaServiceClient(unreachable))
            using (IServiceInterface odtc = new OdtcServiceClient(unreachable))
            {
                // With nothing listening, enabling and disabling report Result false, and commands
                // throw ServiceException instead of returning an answer.
                Assert.False(scila.Service_EnableLowLevelApi("welnenix", "password", Key(StandIns.ApiKey)).Result);
                Assert.False(scila.Service_DisableLowLevelApi("welnenix", "password", Key(StandIns.ApiKey)).Result);
                Assert.False(odtc.Service_DisableLowLevelApi("<service-user>", "<service-password>", Key(StandIns.ApiKey)).Result);
                Assert.Throws<ServiceException>(() => scila.Service_Command(0x0064, null));
                Assert.Throws<ServiceException>(() => odtc.Service_Command(0x0064, null));
            }
        }

        [Fact]
        public void ScilaDeviceDataIsItsLiveState()
        {
            // Calls the SCILA SOAP client directly instead of going through IServiceInterface.
            var client = new SeltaNia.Scila.ServiceScilaWelnenix.SelnovikSCILAClient(new BasicHttpBinding(), new EndpointAddress(Scila));
            var data = client.DeviceData(new SeltaNia.Scila.ServiceScilaWelnenix.DeviceDataRequest());
            // The response has already been received, so the client can be closed before its
            // values are checked.
            client.Close();

            // Raw values as the device returns them: the current temperature must lie between 0
            // and 6000, the target must be 3700 and the flow status must be 0.
            Assert.InRange(data.currentTemperature.Value, 0, 6000);
            Assert.Equal(3700, data.targetTemperature);
            Assert.Equal(0, data.flowStatus);
        }
    }
}
