namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    /// <summary>
    /// Success and Error can only be set through the two factories below, so instances are fixed
    /// once created.
    /// </summary>
    public class BrainCreateResult:ResponseBase<BrainCreateResult >
    {

        public bool Success { get; private set; }

        public string Error { get; private set; }

        /// <summary>
        /// Sets Success to true and stores the given string in Error unchanged.
        /// </summary>
        public static BrainCreateResult CreateSucceeded(string error)
        {
            var result = new BrainCreateResult();
            result.Success = true;
            result.Error = error;
            return result;
        }

        /// <summary>
        /// Error is never assigned here, so a failed result always carries a null Error.
        /// </summary>
        public static BrainCreateResult CreateFailed()
        {
            var result = new BrainCreateResult();
            result.Success = false;
            return result;
        }
    }
}
