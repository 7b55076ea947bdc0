// Join: the result base that the results of this folder derive from, and that their callers name here, is
// WelreLio.CommonCore.Results.ResultBase<T>; the members the callers name are joined to ResultBase's (as they use
// them: an error made from messages, the success test, ApplyData that the results override).
namespace WelreLio._x_xxx__xx_xxx___.ServiceResults
{
    [System.Runtime.Serialization.DataContract]
    public abstract class ServiceResultBase<T> : WelreLio.CommonCore.Results.ResultBase<T> where T : ServiceResultBase<T>, new()
    {
        public static T CreateError(params string[] errors) => Failure(errors);

        public static T CreateError(System.Collections.Generic.List<string> errors) => Failure(errors);

        public bool Succeeded() => IsSuccess();

        public sealed override void ApplyData(object source) => Populate(source);

        public virtual void Populate(object source)
        {
        }
    }
}
