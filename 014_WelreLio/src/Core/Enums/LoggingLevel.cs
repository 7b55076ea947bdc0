/*
 * Orders log levels by rising severity, Debug 0 to Error 3, so comparing numbers ranks them.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Logging level
/// </summary>
public enum LoggingLevel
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
