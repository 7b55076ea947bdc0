/*
 * Names the reasons a sync can fail, each with a fixed number.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums;

public enum SyncErrorReason
{
    /// <summary>
    /// BrainInUnknownState is -1, set apart from the 1 to 11 run of the other reasons; no member is
    /// zero, so an unassigned value names no reason.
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
