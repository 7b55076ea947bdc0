/*
 * Item kinds valued like EntityType's Thought, Link and Attachment, so a cast keeps the name.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum ItemType
    {
        [UmbraPreserve]
        Thought = 2,
        [UmbraPreserve]
        Attachment = 4,
        [UmbraPreserve]
        Link = 3
    }
}
