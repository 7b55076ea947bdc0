/*
 * Describes one unit of exchange work: a job id, the brain, the time window and the object ids
 * involved. The private constructor leaves creation to two factories, a full job with a fresh id
 * or a copy of an existing sync job's id, brain and window.
 */
using System.Collections.Generic;
using WelreLio.Synchronization.DataExchange;
using WelreLio.Utilities;

namespace WelreLio.Synchronization.DataExchange
{
   public class DataExchangeJob : IDataExchangeLoggable
   {
      public System.Guid JobId { get; }

      /// <summary>
      /// Read through Brain, so a null brain makes this property throw.
      /// </summary>
      public System.Guid BrainId { get => Brain.Id; }

      public BrainInfo Brain { get; }

      public SyncWindow SyncWindow { get; }

      public List<System.Guid> ObjectIds { get; }

      private DataExchangeJob(System.Guid jobId, BrainInfo brain, SyncWindow syncWindow, List<System.Guid> objectIds)
      {
         JobId = jobId;
         Brain = brain;
         SyncWindow = syncWindow;
         ObjectIds = objectIds;
      }

      public static DataExchangeJob CreateFull(BrainInfo brain)
      {
         // MinValue to MaxValue spans every possible timestamp, and the common sync point id stays
         // null.
         SyncWindow e = new SyncWindow()
         {
            BrainId = brain.Id,
            WindowOpenDateTime = System.DateTime.MinValue,
            WindowCloseDateTime = System.DateTime.MaxValue,
         };
         return new DataExchangeJob(SequentialGuid.NewGuid(), brain, e, new List<System.Guid>());
      }

      public static DataExchangeJob FromSyncJob(ISyncJob syncJob, List<System.Guid> objectIds)
      {
         // The caller's list is stored as is, so later changes to it show in ObjectIds.
         return new DataExchangeJob(syncJob.JobId, syncJob.Brain, syncJob.SyncWindow, objectIds);
      }
   }
}
