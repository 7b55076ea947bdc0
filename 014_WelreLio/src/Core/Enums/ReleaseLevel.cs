using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Release level for a build
/// Must match ReleaseLevel in Brains service
/// </summary>
public enum ReleaseLevel
{
    /// <summary>
    /// Stable build for general use
    /// </summary>
    [UmbraPreserve]
    Stable = 1,
    /// <summary>
    /// Beta build for early testing
    /// </summary>
    [UmbraPreserve]
    Beta = 2,
    /// <summary>
    /// Alpha build for intensive testing
    /// </summary>
    [UmbraPreserve]
    Alpha = 3,
    /// <summary>
    /// Internal build for team use 
    /// </summary>
    [UmbraPreserve]
    Internal = 4
}
