/*
 * Numbers the kinds of change an item can go through, from Insert at 0 up to 6. Values 3 to 6
 * cover attachment moves to and from trash or a path.
 */
using WelreLio.Attributes;

namespace WelreLio.Core.Model
{
    public enum ChangeOperation
    {
        [UmbraPreserve]
        Insert = 0,

        [UmbraPreserve]
        Update = 1,

        [UmbraPreserve]
        Delete = 2,

        [UmbraPreserve]
        MoveAttachmentToTrash = 3,

        [UmbraPreserve]
        RestoreAttachmentFromTrash = 4,

        [UmbraPreserve]
        MoveAttachmentToPath = 5,

        [UmbraPreserve]
        RestoreAttachmentFromPath = 6,
    }
}
