/*
 * Client operating systems numbered 1 to 4, so a zero value names no platform.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum ClientPlatform
    {
        [UmbraPreserve]
        Windows = 1,
        [UmbraPreserve]
        MacOs = 2,
        [UmbraPreserve]
        Android = 3,
        [UmbraPreserve]
        Ios = 4,
    }
}
