/*
 * Five font sizes, 0 to 4 in ascending size, so numeric comparisons follow the size order.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum FontSize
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
        ExtraLarge = 4
    }
}
