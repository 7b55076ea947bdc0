/*
 * Request kinds numbered 0 to 7, with Get as the default.
 */
namespace WelreLio.Core.Enums
{
    public enum RequestKind
    {
        Get = 0,
        Post = 1,
        Put = 2,
        Delete = 3,
        Head = 4,
        Options = 5,
        Patch = 6,
        Trace = 7
    }
}
