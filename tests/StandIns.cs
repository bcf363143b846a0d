using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a stand-in ODTC on 127.0.0.2 and a stand-in SCILA on 127.0.0.3 for the tests of a collection.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public const string OdtcIp = "127.0.0.2";
        public const string ScilaIp = "127.0.0.3";
        public const string ApiKey = "API_KEY_PLACEHOLDER";
        public const double TimeFactor = 20;

        // the credentials the program's callers send
        private static readonly string[] Credentials =
        {
            "<sila-login>:<sila-password>", "welnenix:password", "<SERVICE_USER>:<SERVICE_PASSWORD>",
            "<service-user>:<service-password>", "USER_PLACEHOLDER:PASSWORD_PLACEHOLDER"
        };

        private readonly Process _odtc;
        private readonly Process _scila;
        private static readonly string Lab = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "devices.sh");

        public StandIns()
        {
            // this process holds the WCF hosts of the tests' own PMS and of each main window, and Mono's hosts keep pool
            // threads waiting for requests: without threads at hand, a call's continuations wait for the pool to grow
            ThreadPool.SetMinThreads(32, 32);
            // a stand-in ODTC (10.211.0.2) and SCILA (10.211.0.3) behind the veth adapter dm-pc, for the main window
            Run("bash", "\"" + Lab + "\" stop");
            // the loopback stand-ins (and their FTP servers) of a run whose process ended without disposing this fixture
            Run("bash", "-c \"pkill -f 'DeviceStandIn.exe --kind [a-z]* --ip 127[.]0[.]0[.][23] ' && sleep 2 || true\"");
            Run("bash", "\"" + Lab + "\" start " + TimeFactor);
            _odtc = Start("odtc", OdtcIp);
            _scila = Start("scila", ScilaIp);
            // Both processes start before any wait, so their startups overlap.
            WaitFor(OdtcIp);
            WaitFor(ScilaIp);
            WaitFor("10.211.0.2");
            WaitFor("10.211.0.3");
        }

        private static Process Start(string kind, string ip)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");
            string args = $"\"{exe}\" --kind {kind} --ip {ip} --time-factor {TimeFactor} --api-key {ApiKey}";
            // Each pair goes as its own quoted --credentials argument.
            foreach (string c in Credentials) args += " --credentials \"" + c + "\"";
            var info = new ProcessStartInfo("mono", args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            var process = Process.Start(info);
            // AutoFlush keeps lines written up to a kill; the file is overwritten each run and
            // shared by both reader threads.
            var log = new StreamWriter(Path.Combine(Path.GetTempPath(), "standin-" + kind + ".log")) { AutoFlush = true };
            foreach (StreamReader output in new[] { process.StandardOutput, process.StandardError })
            {
                // a thread of its own: Mono's asynchronous read holds a pool thread for the whole run, and the program's
                // WCF calls and event receivers wait for pool threads
                new Thread(() =>
                {
                    // Reads until the stream closes at process exit; the lock keeps stdout and
                    // stderr lines whole in the one log.
                    string line;
                    while ((line = output.ReadLine()) != null) lock (log) log.WriteLine(line);
                }) { IsBackground = true }.Start();
            }
            return process;
        }

        private static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
            {
                // Blocks until the command ends, so the next step sees its effect.
                p.WaitForExit();
            }
        }

        private static void WaitFor(string ip)
        {
            // Polls port 8080 up to 100 times with a 100 ms pause after each refused connect, so
            // about 10 s plus connect time before the TimeoutException.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(ip, 8080);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("stand-in at " + ip + " did not start");
        }

        public void Dispose()
        {
            // The lab runs outside this process and is stopped here as well as before each start.
            Run("bash", "\"" + Lab + "\" stop");
            foreach (Process p in new[] { _odtc, _scila })
            {
                try
                {
                    p.Kill();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }

    [CollectionDefinition("devices", DisableParallelization = true)]
    public class DevicesCollection : ICollectionFixture<StandIns>
    {
    }
}
