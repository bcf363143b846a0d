namespace SeltaNia.Logging
{
    /// <summary>
    /// Switches the logging of SOAP messages to files under Path.
    /// </summary>
    public sealed class LoggerSettings
    {
        private LoggerSettings()
        {
        }

        public static LoggerSettings Instance { get; } = new LoggerSettings();

        public string Path { get; set; }

        public bool Enabled { get; set; }
    }
}
