using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Values run 0 to 4 without gaps and rise with size, so default(SizeOption) is ExtraSmall and
/// numeric comparisons follow size order.
/// </summary>
public enum SizeOption
{
    /// <summary>
    /// Extra small size
    /// </summary>
    [UmbraPreserve]
    ExtraSmall = 0,
    /// <summary>
    /// Small size
    /// </summary>
    [UmbraPreserve]
    Small = 1,
    /// <summary>
    /// Medium size
    /// </summary>
    [UmbraPreserve]
    Medium = 2,
    /// <summary>
    /// Large size
    /// </summary>
    [UmbraPreserve]
    Large = 3,
    /// <summary>
    /// Extra large size
    /// </summary>
    [UmbraPreserve]
    ExtraLarge = 4,
}
