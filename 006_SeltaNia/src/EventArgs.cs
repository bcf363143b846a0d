using System;

namespace SeltaNia
{
    /// <summary>
    /// A ResponseEvent arrived that matches no device or pending request.
    /// </summary>
    public class UncertainResponseEventArgs : EventArgs
    {
        public UncertainResponseEventArgs(int requestId, SiLAReturnValue returnValue, string responseData)
        {
            RequestId = requestId;
            ReturnValue = returnValue;
            ResponseData = responseData;
        }

        public int RequestId { get; }
        public SiLAReturnValue ReturnValue { get; }
        public string ResponseData { get; }
    }

    /// <summary>
    /// A StatusEvent arrived from a device that is not connected to this PMS.
    /// </summary>
    public class UncertainStatusEventArgs : EventArgs
    {
        public UncertainStatusEventArgs(string deviceId, SiLAReturnValue returnValue, string eventDescription)
        {
            DeviceId = deviceId;
            ReturnValue = returnValue;
            EventDescription = eventDescription;
        }

        public string DeviceId { get; }
        public SiLAReturnValue ReturnValue { get; }
        public string EventDescription { get; }
    }

    /// <summary>
    /// A DataEvent arrived that matches no pending request.
    /// </summary>
    public class UncertainDataEventArgs : EventArgs
    {
        public UncertainDataEventArgs(int requestId, string dataValue)
        {
            RequestId = requestId;
            DataValue = dataValue;
        }

        public int RequestId { get; }
        public string DataValue { get; }
    }

    /// <summary>
    /// GetStatus reported a deviceId or PMSId other than the expected one.
    /// </summary>
    public class GetStatusIdDeviationEventArgs : EventArgs
    {
        public GetStatusIdDeviationEventArgs(string expectedDeviceId, string deviceId, string expectedPMSId, string pmsId)
        {
            ExpectedDeviceId = expectedDeviceId;
            DeviceId = deviceId;
            ExpectedPMSId = expectedPMSId;
            PMSId = pmsId;
        }

        public string ExpectedDeviceId { get; }
        public string DeviceId { get; }
        public string ExpectedPMSId { get; }
        public string PMSId { get; }
    }

    /// <summary>
    /// The address of the event receiver changed.
    /// </summary>
    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(Uri oldAddress, Uri newAddress)
        {
            OldAddress = oldAddress;
            NewAddress = newAddress;
        }

        public Uri OldAddress { get; }
        public Uri NewAddress { get; }
    }
}
