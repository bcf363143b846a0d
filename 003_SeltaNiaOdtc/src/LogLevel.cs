/*
 * Severity levels from ALL through OFF; the enum values rise in that order.
 */
namespace SeltaNia.Odtc
{
    public enum LogLevel
    {
        ALL, DEBUG, INFO, WARN, ERROR, FATAL, OFF
    }
}
