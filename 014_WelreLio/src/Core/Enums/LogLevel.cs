/*
 * Log levels ascend from 0 to 3, so level >= Warn selects Warn and Error.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum LogLevel
    {
        [UmbraPreserve]
        Debug = 0,
        [UmbraPreserve]
        Info = 1,
        [UmbraPreserve]
        Warn = 2,
        [UmbraPreserve]
        Error = 3
    }
}
