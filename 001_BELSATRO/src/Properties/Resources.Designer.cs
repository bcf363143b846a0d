namespace BELSATRO.Properties
{
    /// <summary>
    /// Strongly typed access to the program's images and icons.
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("BELSATRO.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon Pfeil => (global::System.Drawing.Icon)ResourceManager.GetObject("Pfeil");

        internal static global::System.Drawing.Icon Warning => (global::System.Drawing.Icon)ResourceManager.GetObject("Warning");

        internal static global::System.Drawing.Icon Danger => (global::System.Drawing.Icon)ResourceManager.GetObject("Danger");

        internal static global::System.Drawing.Bitmap Startgrafik_ODTC => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Startgrafik_ODTC");

        internal static global::System.Drawing.Bitmap Startgrafik_SCILA => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Startgrafik_SCILA");
    }
}
