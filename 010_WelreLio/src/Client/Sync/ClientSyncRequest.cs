/*
 * Holds the stored state of one sync job: who and what it covers, the period range, its flags and
 * mode, record counters and whether it finished. Every property has a private setter, so LoadFrom
 * is the only place where the shown code fills an instance. Before LoadFrom runs, each property
 * keeps its type's default value.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Persistence;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Periods;

namespace WelreLio.Client.Sync;

public sealed class ClientSyncRequest : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
{
    public Guid JobId
    {
        get;
        private set;
    }

    public Guid CompanyId
    {
        get;
        private set;
    }

    public Guid IntegrationId
    {
        get;
        private set;
    }

    public Guid UserId
    {
        get;
        private set;
    }

    public SyncJobType SyncType
    {
        get;
        private set;
    }

    public SyncPeriod From
    {
        get;
        private set;
    }

    public SyncPeriod To
    {
        get;
        private set;
    }

    public bool IsManual
    {
        get;
        private set;
    }

    public bool IsBatch
    {
        get;
        private set;
    }

    public DataExchangeMode Mode
    {
        get;
        private set;
    }

    /// <summary>
    /// The read, written and failed counters only take the record's values; nothing in this class
    /// changes them.
    /// </summary>
    public long RecordsRead
    {
        get;
        private set;
    }

    public long RecordsWritten
    {
        get;
        private set;
    }

    public long RecordsFailed
    {
        get;
        private set;
    }

    public AccessContext AccessContext
    {
        get;
        private set;
    }

    public List<Guid> EntityIds
    {
        get;
        private set;
    }

    public bool IsCompleted
    {
        get;
        private set;
    }

    /// <summary>
    /// Copies every field of the record one to one and overwrites earlier values, so a second call
    /// reloads the request from a newer record. A null record throws NullReferenceException before
    /// any property is set.
    /// </summary>
    public void LoadFrom(SyncJobRecord record)
    {
        JobId = record.JobId;
        CompanyId = record.CompanyId;
        IntegrationId = record.IntegrationId;
        UserId = record.UserId;
        SyncType = record.SyncType;
        From = record.From;
        To = record.To;
        IsManual = record.IsManual;
        IsBatch = record.IsBatch;
        Mode = record.Mode;
        RecordsRead = record.RecordsRead;
        RecordsWritten = record.RecordsWritten;
        RecordsFailed = record.RecordsFailed;
        AccessContext = record.AccessContext;
        // The list is assigned by reference, not copied, so later changes to the record's list
        // also show through this property.
        EntityIds = record.EntityIds;
        IsCompleted = record.IsCompleted;
    }
}
