/*
 * Access levels where zero, which an unset field holds, means Undefined.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum AccessMode
    {
        [UmbraPreserve]
        Undefined = 0,
        [UmbraPreserve]
        ReadOnly = 1,
        [UmbraPreserve]
        ReadWrite = 2,
    }
}
