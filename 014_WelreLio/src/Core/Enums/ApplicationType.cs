using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Specifies the application type
/// </summary>
public enum ApplicationType
{
    /// <summary>
    /// Client application such as WelreLio
    /// </summary>
    [UmbraPreserve]
    Client = 0,

    /// <summary>
    /// Server application such as Brains
    /// </summary>
    [UmbraPreserve]
    Server = 1,

    /// <summary>
    /// Client application specifically for the iOS client
    /// </summary>
    [UmbraPreserve]
    VulcanClient = 2
}
