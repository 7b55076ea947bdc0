/*
 * File states where every non-valid member is negative and Valid is 1; zero is unnamed.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum FileState
    {
        [UmbraPreserve]
        Missing = -3,
        [UmbraPreserve]
        Empty = -2,
        [UmbraPreserve]
        Corrupt = -1,
        [UmbraPreserve]
        Valid = 1
    }
}
