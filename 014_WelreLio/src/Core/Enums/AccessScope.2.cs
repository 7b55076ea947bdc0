/*
 * Lists three access scopes; Public is zero, so an unset value reads as Public.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum AccessScope
    {
        [UmbraPreserve]
        Public = 0,
        [UmbraPreserve]
        Private = 1,
        [UmbraPreserve]
        Specified = 2
    }
}
