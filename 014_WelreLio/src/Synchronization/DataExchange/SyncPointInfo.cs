/*
 * Immutable record of a sync point: its id, creation time and an optional close time, all fixed at
 * construction, with ClosedDateTime allowed to be null.
 */
using System;

namespace WelreLio.Synchronization.DataExchange
{
   internal sealed class SyncPointInfo
   {
      public Guid Id { get; }

      public DateTime CreatedDateTime { get; }

      public DateTime? ClosedDateTime { get; }

      public SyncPointInfo(Guid id, DateTime createdDateTime, DateTime? closedDateTime)
      {
         Id = id;
         CreatedDateTime = createdDateTime;
         ClosedDateTime = closedDateTime;
      }
   }
}
