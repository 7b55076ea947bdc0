/*
 * Holds the identifiers and settings of one data exchange job, and stamps a new sync point with
 * the time the job is constructed.
 */
using System;
using WelreLio.Sys;

namespace WelreLio.DataExchange.Jobs;

public sealed class DataExchangeJob 
   : IDataExchangeJob, IDataExchangeLoggable
{
   public DataExchangeSettings Settings { get; }
   public SyncPointInfo SyncPoint { get; }
   public Guid JobId { get; }
   public Guid SourceId { get; }
   public Guid TargetId { get; }

   public DataExchangeJob (Guid sourceId, 
      Guid targetId, string description, 
      Guid jobId, DataExchangeSettings settings) 
   {
      Settings = settings;
      JobId = jobId;
      // The time is read at construction in UTC, so each instance's sync point marks its own
      // creation.
      SyncPoint = new SyncPointInfo 
      {
         NewSyncPointDateTime = DateTime.UtcNow
      };
      SourceId = sourceId;
      TargetId = targetId;
   }
}
