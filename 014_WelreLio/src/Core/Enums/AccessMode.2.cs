/*
 * Defines three access modes; Undefined is zero, so it is the default value.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum AccessMode
    {
        [UmbraPreserve]
        Undefined = 0,
        [UmbraPreserve]
        ReadOnly = 1,
        [UmbraPreserve]
        ReadWrite = 2
    }
}
