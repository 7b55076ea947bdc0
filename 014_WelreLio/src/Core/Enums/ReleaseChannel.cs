/*
 * Release channels numbered 1 to 4 from Stable to Internal; zero is unnamed.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum ReleaseChannel
    {
        [UmbraPreserve]
        Stable = 1,
        [UmbraPreserve]
        Beta = 2,
        [UmbraPreserve]
        Alpha = 3,
        [UmbraPreserve]
        Internal = 4,
    }
}
