/*
 * Reasons a sync may be blocked, numbered 1 to 11 plus BrainInUnknownState at -1; zero matches no
 * member, so default(SyncBlockReason) is unnamed.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum SyncBlockReason
    {
        /// <summary>
        /// This is the only negative value, so a range check starting at 1 does not cover it.
        /// </summary>
        [UmbraPreserve]
        BrainInUnknownState = -1,
        [UmbraPreserve]
        TimeDifference = 1,
        [UmbraPreserve]
        Unauthorized = 2,
        [UmbraPreserve]
        MinimumClientVersion = 3,
        [UmbraPreserve]
        BrainIsDeleting = 4,
        [UmbraPreserve]
        BrainIsBackingUp = 5,
        [UmbraPreserve]
        BrainIsAssigningNewGUID = 6,
        [UmbraPreserve]
        BrainIsDeletingPreviousRestore = 7,
        [UmbraPreserve]
        TeamBrainServicesRequired = 8,
        [UmbraPreserve]
        ProServicesRequired = 9,
        [UmbraPreserve]
        SyncRestriction = 10,
        [UmbraPreserve]
        SyncServicesUnavailable = 11,
    }
}
