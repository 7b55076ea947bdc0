/*
 * A two-way choice with no zero member, so default(AlwaysOrNever) names neither choice.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum AlwaysOrNever
    {
        [UmbraPreserve]
        Never = 1,
        [UmbraPreserve]
        Always = 2,
    }
}
