/*
 * Runs the installer example's Main in-process with a target directory and a product name,
 * capturing console output by swapping Console.Out. It checks the exit code, two lines of output
 * and that two script files in the temp folder are gone afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class InstallerTests
    {
        [Fact]
        public void InstallCommitAndUninstallRunAsTheInstallerHostCallsThem()
        {
            string targetDir = Path.Combine(Path.GetTempPath(), "DeviceManagerInstall");
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            int rc;
            try
            {
                rc = BELSATRO.InstallerExample.Program.Main(new[] { targetDir, "ODTC Device Manager" });
            }
            finally
            {
                // Restored in finally, so a throwing Main does not leave later tests writing into
                // this StringWriter.
                Console.SetOut(console);
            }

            Assert.Equal(0, rc);
            Assert.Contains("TargetDir=" + targetDir, output.ToString());
            Assert.Contains("Uninstalled: ODTC Device Manager", output.ToString());
            // the scripts the custom action writes are removed again
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "InstallUrlReservation.cmd")));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "netsh.bat")));
        }
    }
}
