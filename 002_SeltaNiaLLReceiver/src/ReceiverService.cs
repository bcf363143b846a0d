/*
 * Receives WCF callbacks that carry a return code and a sequence number, marks each as ACK or
 * NACK, and passes it to subscribers of OnResponse without waiting for them. One ReceiverService
 * object, created in the static constructor, serves every call, and hosts can reach it only
 * through Instance.
 */
namespace SeltaNia.LLReceiver
{
    using SeltaNia.DeviceService.API;
    using System;
    using System.ServiceModel;

    [ServiceContract(Namespace = "http://selnovik.com")]
    public interface IReceiverService
    {
        [OperationContract]
        void ResponseEvent(int returnCode, uint sequenceNumber);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ReceiverService : IReceiverService
    {
        // 객체
        private static readonly ReceiverService instance;

        // 이벤트
        public event EventHandler<ReceiverEventArgs> OnResponse;

        //생성자
        static ReceiverService()
        {
            instance = new ReceiverService();
        }

        private ReceiverService()
        {
        }

        // 객체
        public static ReceiverService Instance
        {
            get { return instance; }
        }

        // recv 콜백
        // error or ACK
        public void ResponseEvent(int returnCode, uint sequenceNumber)
        {
            var args = new ReceiverEventArgs {ReturnCode = returnCode, SequenceNumber = sequenceNumber};
            // Only a positive code counts as ACK, so a code of 0 or -3 becomes NACK.
            if (returnCode > 0)
            {
                args.ErrorType = ErrorType.ACK;
            }
            else
            {
                args.ErrorType = ErrorType.NACK;
            }
            // non-blocking; a delegate with several targets is not invoked asynchronously as a whole
            foreach (EventHandler<ReceiverEventArgs> handler in OnResponse?.GetInvocationList() ?? new Delegate[0])
            {
                // Each subscriber gets its own asynchronous call with the same args object, and
                // none runs when no handler is attached.
                handler.BeginInvoke(this, args, null, null);
            }
        }
    }
}
