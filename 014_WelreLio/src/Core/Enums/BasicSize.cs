/*
 * Three sizes numbered 0 to 2, so an unset value reads as Small.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum BasicSize
    {
        [UmbraPreserve]
        Small = 0,
        [UmbraPreserve]
        Medium = 1,
        [UmbraPreserve]
        Large = 2,
    }
}
