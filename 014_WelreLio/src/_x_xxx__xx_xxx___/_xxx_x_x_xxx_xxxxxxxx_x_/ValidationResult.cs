/*
 * Results of a validation check. The failures are negative and Valid is 1, so a test of value > 0
 * separates success, and zero has no name.
 */
using WelreLio.Umbra;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum ValidationResult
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
