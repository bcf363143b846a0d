/*
 * Gives typed access to the SCILA maintenance contract through WCF's ClientBase. Each method hands
 * its request message unchanged to the ClientBase channel and returns the reply message as it is,
 * so faults and communication errors from the channel reach the caller directly. The endpoint
 * comes only from the binding and address given to the constructor.
 */
namespace SeltaNia.Scila.ServiceScila
{
    /// <summary>
    /// Client of the SCILA maintenance service contract.
    /// </summary>
    internal class SelnovikSCILAClient : System.ServiceModel.ClientBase<SelnovikSCILA>
    {
        /// <summary>
        /// Takes the binding and address from the caller, so no endpoint needs to be set up in the
        /// application configuration; the channel is created by ClientBase when it is first used.
        /// </summary>
        public SelnovikSCILAClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public ConfigurationResponse Configuration(ConfigurationRequest request)
        {
            return Channel.Configuration(request);
        }

        public FirmwareResponse Firmware(FirmwareRequest request)
        {
            return Channel.Firmware(request);
        }

        public UpdateResponse Update(UpdateRequest request)
        {
            return Channel.Update(request);
        }

        public EnableResponse Enable(EnableRequest request)
        {
            return Channel.Enable(request);
        }

        public DisableResponse Disable(DisableRequest request)
        {
            return Channel.Disable(request);
        }

        public CommandResponse Command(CommandRequest request)
        {
            return Channel.Command(request);
        }

        public SetDateTimeResponse SetDateTime(SetDateTimeRequest request)
        {
            return Channel.SetDateTime(request);
        }

        public DeviceInfoResponse DeviceInfo(DeviceInfoRequest request)
        {
            return Channel.DeviceInfo(request);
        }

        public ErrorCatalogResponse ErrorCatalog(ErrorCatalogRequest request)
        {
            return Channel.ErrorCatalog(request);
        }

        public StatusEnableResponse StatusEnable(StatusEnableRequest request)
        {
            return Channel.StatusEnable(request);
        }
    }
}
