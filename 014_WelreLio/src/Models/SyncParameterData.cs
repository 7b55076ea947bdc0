/*
 * Immutable holder of the current sync point id and the window bounds, set once in the
 * constructor. Unlike SyncParameters, the close time here may be null.
 */
using System;

namespace WelreLio.Models;

internal sealed class SyncParameterData
{
    public Guid CurrentSyncPointId { get; }
    public DateTime WindowOpenDateTime { get; }
    public DateTime? WindowCloseDateTime { get; }

    public SyncParameterData(Guid currentSyncPointId, DateTime windowOpenDateTime, DateTime? windowCloseDateTime)
    {
        CurrentSyncPointId = currentSyncPointId;
        WindowOpenDateTime = windowOpenDateTime;
        WindowCloseDateTime = windowCloseDateTime;
    }
}
