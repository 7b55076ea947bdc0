/*
 * Severities numbered 0 to 3 from Debug to Error, so comparing values follows that order.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum LogSeverity
    {
        [UmbraPreserve]
        Debug = 0,
        [UmbraPreserve]
        Info = 1,
        [UmbraPreserve]
        Warn = 2,
        [UmbraPreserve]
        Error = 3,
    }
}
