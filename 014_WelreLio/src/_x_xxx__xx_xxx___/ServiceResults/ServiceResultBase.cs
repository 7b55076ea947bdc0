// Join: the result base that the results of this folder derive from, and that their callers name here, is
// WelreLio.CommonCore.Results.ResultBase<T>; the members the callers name are joined to ResultBase's (as they use
// them: an error made from messages, the success test, ApplyData that the results override).
namespace WelreLio._x_xxx__xx_xxx___.ServiceResults
{
    [System.Runtime.Serialization.DataContract]
    public abstract class ServiceResultBase<T> : WelreLio.CommonCore.Results.ResultBase<T> where T : ServiceResultBase<T>, new()
    {
        public static T _xxxxxx_x___x__xxxx__xx(params string[] errors) => Failure(errors);

        public static T _xxxxxx_x___x__xxxx__xx(System.Collections.Generic.List<string> errors) => Failure(errors);

        public bool __xxx__xxx_xx_x___xx___() => IsSuccess();

        public sealed override void ApplyData(object source) => _x_____xx_x_xx_x_xx_xx_x(source);

        public virtual void _x_____xx_x_xx_x_xx_xx_x(object source)
        {
        }
    }
}
