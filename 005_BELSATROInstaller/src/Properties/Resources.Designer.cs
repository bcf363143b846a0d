namespace BELSATRO.Installer.Properties
{
    /// <summary>
    /// Strongly typed access to the installer's resources.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("BELSATRO.Installer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The script that reserves the event receivers' URLs.
        /// </summary>
        internal static string InstallUrlReservation
        {
            get { return ResourceManager.GetString("InstallUrlReservation"); }
        }
    }
}
