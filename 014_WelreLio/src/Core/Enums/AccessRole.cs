/*
 * Lists access roles; NoValue is zero and is the default.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum AccessRole
    {
        [UmbraPreserve]
        NoValue = 0,
        [UmbraPreserve]
        Reader = 1,
        [UmbraPreserve]
        Writer = 2,
        [UmbraPreserve]
        Admin = 3,
        /// <summary>
        /// Valued 4, above Admin, so a check like role &gt;= Admin also matches this.
        /// </summary>
        [UmbraPreserve]
        PublicReader = 4
    }
}
