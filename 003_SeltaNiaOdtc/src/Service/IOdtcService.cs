using SeltaNia.DeviceService.API;

namespace SeltaNia.Odtc.Service
{
    /// <summary>
    /// The maintenance service of an ODTC.
    /// </summary>
    public interface IOdtcService : IServiceInterface
    {
    }
}
