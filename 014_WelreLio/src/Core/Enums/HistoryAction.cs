/*
 * Names the history actions: plain insert, update and delete come first at 0 to 2, then paired
 * values for moving an attachment to trash or to a path and restoring it.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum HistoryAction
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
