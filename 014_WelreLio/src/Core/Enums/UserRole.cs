/*
 * Roles numbered 0 to 4 with NoValue at zero; PublicReader is numerically above Admin.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum UserRole
    {
        [UmbraPreserve]
        NoValue = 0,
        [UmbraPreserve]
        Reader = 1,
        [UmbraPreserve]
        Writer = 2,
        [UmbraPreserve]
        Admin = 3,
        [UmbraPreserve]
        PublicReader = 4,
    }
}
