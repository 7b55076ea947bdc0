using WelreLio.Umbra;

namespace WelreLio.Core.Enums;

/// <summary>
/// Access type for a brain
/// Must match AccessType in Brains service
/// </summary>
public enum AccessType
{
    /// <summary>
    /// Unspecified
    /// </summary>
    [UmbraPreserve]
    Undefined = 0,
    /// <summary>
    /// Accessible by invitation only
    /// </summary>
    [UmbraPreserve]
    Private = 1,
    /// <summary>
    /// Accessible by link share, not searchable
    /// </summary>
    [UmbraPreserve]
    Unlisted = 2,
    /// <summary>
    /// Accessible by link share
    /// </summary>
    [UmbraPreserve]
    Public = 3,
    /// <summary>
    /// Accessible to the public
    /// </summary>
    [UmbraPreserve]
    Discoverable = 4,
}
