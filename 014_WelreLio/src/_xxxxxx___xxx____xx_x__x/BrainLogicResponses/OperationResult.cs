namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    /// <summary>
    /// Succeeded and Message are fixed by the constructor, while Data stays settable afterwards.
    /// </summary>
    public sealed class OperationResult
    {
        public bool Succeeded { get; }
        public string Message { get; }
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x Data { get; set; }

        public OperationResult(bool succeeded, string message,  WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x data)
        {
            Succeeded = succeeded;
            Message = message;
            Data = data;
        }
    }
}
