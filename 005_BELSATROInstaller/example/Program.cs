// Example: does the installer host's part for the custom action (what the MSI does on Windows):
// sets the install parameters and runs Install, Commit and Uninstall with one saved state.
using System;
using System.Collections;
using System.Configuration.Install;
using BELSATRO.Installer;

namespace BELSATRO.InstallerExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string targetDir = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            string prodName = args.Length > 1 ? args[1] : "ODTC Device Manager";
            var state = new Hashtable();
            using (var installer = new Installer1())
            {
                installer.Context = new InstallContext();
                installer.Context.Parameters["DP_TargetDir"] = targetDir;
                installer.Context.Parameters["ProdName"] = prodName;
                installer.Install(state);
                Console.WriteLine("Installed: TargetDir=" + state["TargetDir"]);
                installer.Commit(state);
                Console.WriteLine("Committed: URL reservations and firewall rules requested");
                installer.Uninstall(state);
                Console.WriteLine("Uninstalled: " + prodName);
            }
            return 0;
        }
    }
}
