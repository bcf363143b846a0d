using System;

namespace SeltaNia
{
    /// <summary>
    /// The device description returned by the SiLA command GetDeviceIdentification.
    /// </summary>
    [Serializable]
    public class DeviceIdentification
    {
        public string SiLAInterfaceVersion { get; set; }
        public int SiLADeviceClass { get; set; }
        public string SiLADeviceClassVersion { get; set; }
        public string DeviceName { get; set; }
        public string Wsdl { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceSerialNumber { get; set; }
        public string DeviceFirmwareVersion { get; set; }
    }

    /// <summary>
    /// The answer of the SiLA command GetStatus.
    /// </summary>
    [Serializable]
    public class Status
    {
        public string DeviceId { get; set; }
        public State State { get; set; }
        public string SubStates { get; set; }
        public bool Locked { get; set; }
        public string PMSId { get; set; }
        public DateTime CurrentTime { get; set; }
    }

    /// <summary>
    /// SiLA device states; NotFound when no device answered.
    /// </summary>
    public enum State
    {
        NotFound,
        Startup,
        Standby,
        Idle,
        Busy,
        Paused,
        InError
    }

    /// <summary>
    /// How the PMS reaches the device's WSDL: the system proxy, no proxy or a manually configured one.
    /// </summary>
    public enum ProxySetting
    {
        NoProxy = 0,
        None = NoProxy,
        IE = 1,
        System = IE,
        Manual = 2,
        Custom = Manual
    }
}
