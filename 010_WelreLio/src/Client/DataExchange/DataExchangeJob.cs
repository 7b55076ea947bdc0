/*
 * Holds one data exchange job's state, with every property privately set. LoadFrom fills it from a
 * persistence record, copying each field across.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Sync;
using WelreLio.Core.Transfer;

namespace WelreLio.Client.DataExchange;

public sealed class DataExchangeJob : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
{
    public Guid Id { get; private set; }
    public Guid UserId { get; private set; }
    public Guid SiteId { get; private set; }
    public Guid PackageId { get; private set; }
    public DataExchangeJobKind Kind { get; private set; }
    public DataExchangeDirection Direction { get; private set; }
    /// <summary>
    /// Loaded separately from Direction, so the two can differ for the same job.
    /// </summary>
    public DataExchangeDirection OriginalDirection { get; private set; }
    public bool IsFullExchange { get; private set; }
    public bool IsRetry { get; private set; }
    public DataExchangeJobStatus Status { get; private set; }
    public long TotalBytes { get; private set; }
    public long TransferredBytes { get; private set; }
    /// <summary>
    /// Loaded as a raw tick count; no conversion happens here.
    /// </summary>
    public long CreatedTicks { get; private set; }
    public ClientAccessContext AccessContext { get; private set; }
    /// <summary>
    /// Assigned the record's list reference, so the job and the record share one list instance.
    /// </summary>
    public List<Guid> ItemIds { get; private set; }
    public bool IsCancelled { get; private set; }

    /// <summary>
    /// Overwrites all sixteen properties, and a null record throws when its first field is read.
    /// </summary>
    public void LoadFrom(Persistence.DataExchangeJobRecord record)
    {
        Id = record.Id;
        UserId = record.UserId;
        SiteId = record.SiteId;
        PackageId = record.PackageId;
        Kind = record.Kind;
        Direction = record.Direction;
        OriginalDirection = record.OriginalDirection;
        IsFullExchange = record.IsFullExchange;
        IsRetry = record.IsRetry;
        Status = record.Status;
        TotalBytes = record.TotalBytes;
        TransferredBytes = record.TransferredBytes;
        CreatedTicks = record.CreatedTicks;
        AccessContext = record.AccessContext;
        ItemIds = record.ItemIds;
        IsCancelled = record.IsCancelled;
    }
}
