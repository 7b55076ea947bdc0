/*
 * Names the kinds of item; numbering starts at 2, so 0 and 1 match none.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum ItemKind
{
    [UmbraPreserve]
    Thought = 2, // Thought
    [UmbraPreserve]
    Link = 3, // Link
    [UmbraPreserve]
    Attachment = 4, // Attachment
}
