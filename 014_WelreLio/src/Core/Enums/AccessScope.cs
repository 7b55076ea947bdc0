/*
 * Visibility scopes in which Public is zero, so an unset value reads as Public.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum AccessScope
    {
        [UmbraPreserve]
        Public = 0,
        [UmbraPreserve]
        Private = 1,
        [UmbraPreserve]
        Specified = 2,
    }
}
