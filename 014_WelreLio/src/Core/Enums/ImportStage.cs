/*
 * Import stages numbered 0 to 6 in declared order, so comparing two values compares their position
 * in this list.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum ImportStage
    {
        [UmbraPreserve]
        InsertingAttachments = 0,
        [UmbraPreserve]
        InsertingThoughts = 1,
        [UmbraPreserve]
        InsertingLinks = 2,
        [UmbraPreserve]
        InsertingCalendarEvents = 3,
        [UmbraPreserve]
        InsertingInternalItems = 4,
        [UmbraPreserve]
        MovingAttachments = 5,
        [UmbraPreserve]
        InsertingSyncPoints = 6,
    }
}
