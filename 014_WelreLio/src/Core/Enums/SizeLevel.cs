/*
 * Five sizes numbered 0 to 4; Small here is 1, while in BasicSize it is 0.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum SizeLevel
    {
        [UmbraPreserve]
        ExtraSmall = 0,
        [UmbraPreserve]
        Small = 1,
        [UmbraPreserve]
        Medium = 2,
        [UmbraPreserve]
        Large = 3,
        [UmbraPreserve]
        ExtraLarge = 4,
    }
}
