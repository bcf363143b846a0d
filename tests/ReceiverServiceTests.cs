/*
 * Hosts the shared ReceiverService instance over WCF at a local address and calls ResponseEvent
 * through a client channel, the way a device reports back. The test checks that every subscribed
 * handler receives each event and that return code 3 arrives as ACK while -1 arrives as NACK, each
 * with its sequence number. The handlers add events to BlockingCollections, so the test thread
 * waits up to 10 s for each one. Because the instance is shared, the handlers are removed and the
 * host is closed in finally.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using SeltaNia.DeviceService.API;
using SeltaNia.LLReceiver;
using Xunit;

namespace Tests
{
    public class ReceiverServiceTests
    {
        [Fact]
        public void ResponseEventsArriveAsAckOrNack()
        {
            var received = new BlockingCollection<ReceiverEventArgs>();
            var second = new BlockingCollection<ReceiverEventArgs>();
            EventHandler<ReceiverEventArgs> handler = (s, e) => received.Add(e);
            EventHandler<ReceiverEventArgs> secondHandler = (s, e) => second.Add(e);
            var address = new Uri("http://localhost:7079/LLReceiver");
            var host = new ServiceHost(ReceiverService.Instance, address);
            ReceiverService.Instance.OnResponse += handler;
            ReceiverService.Instance.OnResponse += secondHandler;
            try
            {
                host.Open();
                var factory = new ChannelFactory<IReceiverService>(new BasicHttpBinding(), new EndpointAddress(address));
                IReceiverService device = factory.CreateChannel();

                // Return code 3 with sequence number 42 must come back as an ACK carrying both
                // values.
                device.ResponseEvent(3, 42);
                Assert.True(received.TryTake(out ReceiverEventArgs ack, 10000));
                // Return code -1 must come back as a NACK.
                device.ResponseEvent(-1, 43);
                Assert.True(received.TryTake(out ReceiverEventArgs nack, 10000));
                // Two takes from the second collection show that the second handler also got both
                // events, not just the first.
                Assert.True(second.TryTake(out ReceiverEventArgs _, 10000) && second.TryTake(out ReceiverEventArgs _, 10000), "each handler is called");
                factory.Close();

                Assert.Equal(ErrorType.ACK, ack.ErrorType);
                Assert.Equal(42u, ack.SequenceNumber);
                Assert.Equal(3, ack.ReturnCode);
                Assert.Equal(ErrorType.NACK, nack.ErrorType);
                Assert.Equal(43u, nack.SequenceNumber);
            }
            finally
            {
                ReceiverService.Instance.OnResponse -= handler;
                ReceiverService.Instance.OnResponse -= secondHandler;
                host.Close();
            }
        }
    }
}
