/*
 * Sync error codes with explicit values: BrainInUnknownState at -1, then 1 to 11 without gaps.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    /// <summary>
    /// give more specific error codes to the client
    /// </summary>
    public enum SyncErrorCode
    {
        /// <summary>
        /// Negative, and no member is zero, so default(SyncErrorCode) matches no named code.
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

        /// <summary>
        /// Highest code, at 11; a new code at 12 leaves the existing numbers unchanged.
        /// </summary>
        [UmbraPreserve]
        SyncServicesUnavailable = 11
    }
}
