/*
 * Data exchange jobs can be built only through two factory methods, because the constructor is
 * private. One method starts a fresh job for a sync target; the other rebuilds a job from an
 * existing ISyncJob with a new list of extra sync points. The second Guid property reads through
 * to the target, which is the same value the fresh window takes as its BrainId.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_;

public class DataExchangeJob : IDataExchangeLoggable
{
    public Guid _xxxx_x_x_x_x__xxxxx__x_ { get; }

    public Guid ___xxx____xx_xxxxx_xxx => SyncTarget._x______x_____x_xxx__xx_;

    private DataExchangeJob(
        Guid SyncJobId, 
        _xxx____xx_____xx___x_ syncTarget,
        DataExchangeWindow window,
        List<Guid> additionalSyncPointIds) 
    {
        _xxxx_x_x_x_x__xxxxx__x_ = SyncJobId;
        SyncTarget = syncTarget;
        Window = window;
        AdditionalSyncPointIds = additionalSyncPointIds;
    }

    public static DataExchangeJob CreateForTarget(_xxx____xx_____xx___x_ syncTarget)
    {
        // The window runs from DateTime.MinValue to DateTime.MaxValue, so no time falls outside
        // it.
        var dataExchangeWindow = new DataExchangeWindow()
        {
            BrainId = syncTarget._x______x_____x_xxx__xx_,
            WindowOpenDateTime = DateTime.MinValue,
            WindowCloseDateTime = DateTime.MaxValue
        };
        return new DataExchangeJob(WelreLio.__xxx_xxxxx_xxxx__xxx_.______xxx____x__xxxx_x_x._x_x_x__xxxxxxxxx___xxx_(), syncTarget, dataExchangeWindow, new List<Guid>());
    }

    public DataExchangeWindow Window { get; }

    public static DataExchangeJob CreateFromJob(ISyncJob syncJob, List<Guid> newAdditionalSyncPoints)
    {
        // The given list is stored by reference, so later changes the caller makes to it show in
        // AdditionalSyncPointIds.
        return new DataExchangeJob(
            syncJob._xxxx_x_x_x_x__xxxxx__x_,
            syncJob._____x__xxx__x_x_____xx,
            syncJob.__xxxx_x_x_____xx_xx__x_,
            newAdditionalSyncPoints);
    }

    public _xxx____xx_____xx___x_ SyncTarget { get; }

    public List<Guid> AdditionalSyncPointIds { get; }
}
