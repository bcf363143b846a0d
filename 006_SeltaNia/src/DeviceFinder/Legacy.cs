using System.Linq;
using System.Net.NetworkInformation;

namespace SeltaNia.DeviceFinder.Legacy
{
    /// <summary>
    /// The classic finder: asks every device on the subnet of the network interface with the general discovery request
    /// and keeps those whose name starts with Prefix.
    /// </summary>
    public class LegacyFinder
    {
        private const int Port = 4711;

        public LegacyFinder() : this(null)
        {
        }

        public LegacyFinder(string nicId)
        {
            NicId = nicId;
            Prefix = "";
        }

        public string NicId { get; }

        public string Prefix { get; protected set; }

        /// <summary>
        /// Blocks until the search ends. Names are compared ordinally ignoring case, so prefix
        /// "abc" keeps "ABC-7".
        /// </summary>
        public FinderResult[] Search(int timeout)
        {
            // from any free local port: the replies come back to it, not to a finder that listens on Port
            return Finder.SearchDevices(NicId, RequestMethod.Unicast, ResponseMethod.Unicast, null, new byte[] { 0x01, 0x02 }, 0, Port, timeout)
                         .Where(r => r.Name.StartsWith(Prefix, System.StringComparison.OrdinalIgnoreCase)).ToArray();
        }
    }
}
