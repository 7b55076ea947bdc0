/*
 * Declared as 2, 4, 3, so numeric order differs from declared order; 0 and 1 are unnamed.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum ItemKind
    {
        [UmbraPreserve]
        Thought = 2,
        [UmbraPreserve]
        Attachment = 4,
        [UmbraPreserve]
        Link = 3,
    }
}
