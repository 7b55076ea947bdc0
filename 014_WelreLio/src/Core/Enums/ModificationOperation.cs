/*
 * Modification operations with implicit values, Insert at 0 through RestoreAttachmentFromPath at
 * 6; adding a member mid-list shifts every later value.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum ModificationOperation
    {
        [UmbraPreserve]
        Insert,
        [UmbraPreserve]
        Update,
        [UmbraPreserve]
        Delete,

        [UmbraPreserve]
        MoveAttachmentToTrash,
        [UmbraPreserve]
        RestoreAttachmentFromTrash,

        [UmbraPreserve]
        MoveAttachmentToPath,
        [UmbraPreserve]
        RestoreAttachmentFromPath
    }
}
