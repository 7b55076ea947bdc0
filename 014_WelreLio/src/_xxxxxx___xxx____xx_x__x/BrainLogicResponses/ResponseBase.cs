// Join: the response base that the responses of this folder derive from, and that their callers name here, is
// WelreLio.CommonCore.Results.ResultBase<T>; the members the callers name are joined to ResultBase's (as they use
// them: an error made from messages, the success and error tests, the conversion of an error to another response).
namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    [System.Runtime.Serialization.DataContract]
    public abstract class ResponseBase<T> : WelreLio.CommonCore.Results.ResultBase<T> where T : ResponseBase<T>, new()
    {
        public static T CreateError(params string[] errors) => Failure(errors);

        public static T CreateError(System.Collections.Generic.List<string> errors) => Failure(errors);

        public bool Succeeded() => IsSuccess();

        public bool Failed() => HasFailed();
    }
}
