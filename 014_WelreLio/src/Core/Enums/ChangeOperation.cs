/*
 * Kinds of change numbered 0 to 6: three plain data operations, then attachment moves to trash and
 * to a path with a matching restore for each.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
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
