/*
 * Client platforms numbered 1 to 4; zero, the default, is not a named platform.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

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
        Ios = 4
    }

}
