namespace SeltaNia.Response
{
    /// <summary>
    /// The result of a command: its return value and the data of its response.
    /// </summary>
    public class ResponseValue
    {
        public ResponseValue(SiLAReturnValue returnValue, ResponseData responseData) : this(returnValue, responseData, false)
        {
        }

        public ResponseValue(SiLAReturnValue returnValue, ResponseData responseData, bool aborted)
        {
            ReturnValue = returnValue;
            ResponseData = responseData ?? new ResponseData();
            Aborted = aborted;
        }

        public SiLAReturnValue ReturnValue { get; }

        public ResponseData ResponseData { get; }

        /// <summary>
        /// True when the command was halted by Reset() or Abort().
        /// </summary>
        public bool Aborted { get; }
    }

    /// <summary>
    /// The result of a command with typed response data.
    /// </summary>
    public class ResponseValue<T> : ResponseValue where T : ResponseData
    {
        public ResponseValue(SiLAReturnValue returnValue, T responseData) : base(returnValue, responseData)
        {
        }

        internal ResponseValue(SiLAReturnValue returnValue, T responseData, bool aborted) : base(returnValue, responseData, aborted)
        {
        }

        public new T ResponseData
        {
            get { return base.ResponseData as T; }
        }

        public ResponseValue ToResponseValue()
        {
            return new ResponseValue(ReturnValue, base.ResponseData, Aborted);
        }
    }
}
