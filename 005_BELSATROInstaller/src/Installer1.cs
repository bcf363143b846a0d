/*
 * Registers custom actions that the Windows installer framework runs around setup. Install stores
 * the DP_TargetDir context parameter in the saved state under "TargetDir", where Commit and
 * Uninstall read it back. Commit runs a script taken from the project resources, then writes a
 * batch file of netsh firewall rules and an ngen precompile step and runs it elevated through
 * cmd.exe. Uninstall deletes a registry key and runs a matching batch that removes the rules and
 * the native image. Script runs, temp file deletions and the registry deletion swallow their
 * exceptions, so those failures do not stop setup.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

namespace BELSATRO.Installer
{
    /// <summary>
    /// RunInstaller(true) lets InstallUtil and setup custom actions find this class and call its
    /// overrides.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        private IContainer components;

        public Installer1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Perform Commit custom action phase of installation. Add or modify firewall rules for target directory.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Commit(System.Collections.IDictionary savedState)
        {
            // The base commit runs before the custom steps, so any nested installers are committed
            // first.
            base.Commit(savedState);

            // try to add URL reservation
            string urlReservationCmd = Path.Combine(Path.GetTempPath(), "InstallUrlReservation.cmd");
            // The script text comes from the resources and is written to a fixed temp file name,
            // so any older file of that name is overwritten.
            string urlReservationBatFileContents = Properties.Resources.InstallUrlReservation;
            try
            {
                File.WriteAllText(urlReservationCmd, urlReservationBatFileContents);

                // With only FileName set, the .NET Framework defaults to shell execute, so the
                // .cmd file runs through its file association.
                var urlReservationProcess = Process.Start(new ProcessStartInfo() { FileName = urlReservationCmd });
                // A script still running after 5000 ms is killed so that Commit cannot hang, and
                // its exit code has no effect on the installation.
                if (urlReservationProcess.WaitForExit(5000))
                {
                    int ignoredProcessExitCode = urlReservationProcess.ExitCode;
                }
                else urlReservationProcess.Kill();
            }
            catch (Exception)
            {
                // ignore any problems... the application will not be able to receive any events!
                // (user will need to manually grant access)
            }
            finally
            {
                // cleanup
                try { File.Delete(urlReservationCmd); }
                catch (Exception)
                {
                    // ignore deletion problems
                }
            }

            // firewall initialization
            string targetDirectory = savedState["TargetDir"].ToString().Replace("\\\\", "\\");
            // The rule name is the last folder of the target path: after doubled backslashes
            // become single, "C:\Program Files\Foo\" gives "Foo".
            string prodName = new DirectoryInfo(targetDirectory).Name;

            // The batch first deletes any rules with this name, so running Commit again replaces
            // them instead of adding duplicates. Because all three rules share the name, one
            // delete in Uninstall removes all of them.
            string firewallBatFileContents = "@ECHO OFF\r\n";

            // remove outdated obsolete Window firewall exceptions
            firewallBatFileContents +=
                "netsh advfirewall firewall delete rule name=\"" + prodName + "\"\r\n";

            // open TCP and UDP ports
            firewallBatFileContents +=
                  "netsh advfirewall firewall add rule name=\"" + prodName + "\" dir=in program=System action=allow profile=private,domain localport=7071-7075 protocol=tcp\r\n";
            // Unlike the private and domain rule above, which is limited to program=System, this
            // public-profile rule opens TCP 7071-7075 for any program.
            firewallBatFileContents +=
                  "netsh advfirewall firewall add rule name=\"" + prodName + "\" dir=in action=allow profile=public localport=7071-7075 protocol=tcp\r\n";
            // UDP 4711-4715 is opened for DeviceManager.exe in the target directory only, on every
            // profile.
            firewallBatFileContents +=
                   "netsh advfirewall firewall add rule name=\"" + prodName + "\" dir=in program=\"" + Path.Combine(targetDirectory, "DeviceManager.exe") + "\" action=allow profile=any localport=4711-4715 protocol=udp\r\n";

            // Precompile for faster (first time) start
            firewallBatFileContents +=
                "C:\\Windows\\Microsoft.Net\\Framework\\v4.0.30319\\ngen.exe install \"" + Path.Combine(targetDirectory, "DeviceManager.exe") + "\"\r\n";

            // GetTempFileName creates an empty, uniquely named file that receives the batch
            // output.
            string netshCmd = Path.Combine(Path.GetTempPath(), "netsh.bat");
            string netshCmdOutputTmp = Path.GetTempFileName();
            // The whole command is wrapped in an extra pair of quotes because cmd /C strips the
            // first and last quote, e.g. /C ""C:\Temp\netsh.bat" > "C:\Temp\tmp1.tmp"".
            // UseShellExecute must stay true for the runas verb to take effect.
            var netshStartInfo = new ProcessStartInfo("cmd.exe")
            {
                Arguments = "/C \"\"" + netshCmd + "\" > \"" + netshCmdOutputTmp + "\"\"",
                RedirectStandardOutput = false,
                UseShellExecute = true,
                CreateNoWindow = true
            };

            // request admin privileges
            // (Vista, Win 7, Win 8)
            if (Environment.OSVersion.Version.Major >= 6)
                netshStartInfo.Verb = "runas";

            try
            {
                File.WriteAllText(netshCmd, firewallBatFileContents);

                var netshProcess = Process.Start(netshStartInfo);
                // The batch also runs ngen, and it gets up to 60000 ms before it is killed.
                if (netshProcess.WaitForExit(60000))
                {
                    if (netshProcess.ExitCode != 0)
                    {
                        string msg = File.ReadAllText(netshCmdOutputTmp).TrimEnd();
                    }
                }
                else netshProcess.Kill();
            }
            catch (Exception)
            {
            }
            finally
            {
                // cleanup
                try { File.Delete(netshCmd); }
                catch (Exception)
                {
                }
                // Each temp file is deleted in its own try, so a failure on the batch file does
                // not leave the output file behind.
                try { File.Delete(netshCmdOutputTmp); }
                catch (Exception)
                {
                }
            }
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // DP_TargetDir must be passed to the installer. If it is missing, ToString on null
            // throws and Install fails. Saving it here gives Commit and Uninstall the same path.
            stateSaver.Add("TargetDir", Context.Parameters["DP_TargetDir"].ToString());
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            // find and remove registry entries
            string prodName = null;
            // ProdName is optional. When it is missing or empty, the registry step is skipped.
            try { prodName = Context.Parameters["ProdName"]; }
            catch (Exception) { }
            if (!string.IsNullOrEmpty(prodName))
            {
                // DeleteSubKey throws when the key is missing or still has subkeys, and both cases
                // are ignored here.
                try { Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\SELNOVIK GmbH\" + prodName + @"\Restrictions\"); }
                catch (Exception) { }
            }

            // firewall cleanup
            string targetDirectory = savedState["TargetDir"]?.ToString().Replace("\\\\", "\\");
            // The name is derived the same way as in Commit, so the delete below matches the rules
            // that Commit added.
            string firewallRuleName = new DirectoryInfo(targetDirectory).Name;
            string firewallBatFileContents = "@ECHO OFF\r\n";
            firewallBatFileContents +=
                "netsh advfirewall firewall delete rule name=\"" + firewallRuleName + "\"\r\n";
            // ngen uninstall removes the native image that Commit created for the same executable
            // path.
            firewallBatFileContents +=
                "C:\\Windows\\Microsoft.Net\\Framework\\v4.0.30319\\ngen.exe uninstall \"" + Path.Combine(targetDirectory, "DeviceManager.exe") + "\"\r\n";

            string netshCmd = Path.Combine(Path.GetTempPath(), "netsh.bat");
            string netshCmdOutputTmp = Path.GetTempFileName();
            var netshStartInfo = new ProcessStartInfo("cmd.exe")
            {
                Arguments = "/C \"\"" + netshCmd + "\" > \"" + netshCmdOutputTmp + "\"\"",
                RedirectStandardOutput = false,
                UseShellExecute = true,
                CreateNoWindow = true
            };

            // request admin privileges
            // (Vista, Win 7, Win 8)
            if (Environment.OSVersion.Version.Major >= 6)
                netshStartInfo.Verb = "runas";

            try
            {
                File.WriteAllText(netshCmd, firewallBatFileContents);

                var netshProcess = Process.Start(netshStartInfo);
                // Here the batch gets only 5000 ms before it is killed.
                if (netshProcess.WaitForExit(5000))
                {
                    if (netshProcess.ExitCode != 0)
                    {
                        string msg = File.ReadAllText(netshCmdOutputTmp).TrimEnd();
                    }
                }
                else netshProcess.Kill();
            }
            catch (Exception)
            {
            }
            finally
            {
                // cleanup
                try { File.Delete(netshCmd); }
                catch (Exception)
                {
                }
                try { File.Delete(netshCmdOutputTmp); }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// These overrides only call the base class, which raises the matching
        /// Before/After/Committing/Committed events.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
        }

        protected override void OnAfterRollback(IDictionary savedState)
        {
            base.OnAfterRollback(savedState);
        }

        protected override void OnAfterUninstall(IDictionary savedState)
        {
            base.OnAfterUninstall(savedState);
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
        }

        protected override void OnBeforeRollback(IDictionary savedState)
        {
            base.OnBeforeRollback(savedState);
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
        }

        protected override void OnCommitted(IDictionary savedState)
        {
            base.OnCommitted(savedState);
        }

        protected override void OnCommitting(IDictionary savedState)
        {
            base.OnCommitting(savedState);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer, and
            // only if it was ever set.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
