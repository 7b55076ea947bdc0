using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Undefined is 0 and the default, and ReadWrite (2) is greater than ReadOnly (1), so a numeric
/// comparison ranks privileges.
/// </summary>
public enum AccessPrivilege
{
    /// <summary>
    /// Undefined
    /// </summary>
    [UmbraPreserve]
    Undefined = 0,
    /// <summary>
    /// Read-only privileges
    /// </summary>
    [UmbraPreserve]
    ReadOnly = 1,
    /// <summary>
    /// Read-write privileges
    /// </summary>
    [UmbraPreserve]
    ReadWrite = 2
}
