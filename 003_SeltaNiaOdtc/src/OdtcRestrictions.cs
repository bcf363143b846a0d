using System;

namespace SeltaNia.Odtc
{
    /// <summary>
    /// Functions of the ODTC Device Manager that an administrator can switch off (registry value Restrictions).
    /// </summary>
    [Flags]
    public enum OdtcRestrictions
    {
        None = 0,
        ExtendedPreferences = 1,
        Update = 2,
        SetDateTime = 4,
        DeviceService = 8,
        DeviceConfiguration = 16,
        DeviceLockUnlock = 32,
        OdtcMethodManager = 64
    }
}
