/*
 * Three image sizes ascending from 0 to 2; Small is the default.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum ImageSize
    {
        [UmbraPreserve]
        Small = 0,
        [UmbraPreserve]
        Medium = 1,
        [UmbraPreserve]
        Large = 2
    }
}
