/*
 * In-memory ICoreCache that keeps object records, change records and per-owner related-id lists in
 * three separate LruCache instances keyed by Guid. Each Add or Set method stores under the
 * record's own Id or the given owner id, and the matching Get reads from that same cache. The
 * caches are independent, so storing one kind of entry never touches another.
 */
using WelreLio;
using WelreLio.Synchronization;
using WelreLio.Synchronization.Model;
using WelreLio.Utilities;
using WelreLio.Synchronization.Interfaces;

namespace WelreLio.Synchronization.Services.Local
{
   public sealed class LocalCoreCache : ICoreCache
   {
      public void AddObjectRecord(WelreLio.Synchronization.Model.Entities.ObjectRecord objectRecord)
      {
         // A null record throws NullReferenceException when its Id is read.
         _objectRecords.Set(objectRecord.Id, objectRecord);
      }

      public WelreLio.Synchronization.Model.Entities.ObjectRecord GetObjectRecord(System.Guid objectId)
      {
         return _objectRecords.Get(objectId);
      }

      public void AddChangeRecord(WelreLio.Synchronization.Model.Entities.ChangeRecord changeRecord)
      {
         _changeRecords.Set(changeRecord.Id, changeRecord);
      }

      public WelreLio.Synchronization.Model.Entities.ChangeRecord GetChangeRecord(System.Guid changeId)
      {
         return _changeRecords.Get(changeId);
      }

      public void SetRelatedIds(System.Guid ownerId, System.Collections.Generic.List<System.Guid> relatedIds)
      {
         _relatedIds.Set(ownerId, relatedIds);
      }

      public System.Collections.Generic.List<System.Guid> GetRelatedIds(System.Guid ownerId)
      {
         // Uses GetValueOrDefault rather than Get, unlike the two record lookups.
         return _relatedIds.GetValueOrDefault(ownerId);
      }

      private readonly WelreLio.Utilities.LruCache<System.Guid, WelreLio.Synchronization.Model.Entities.ObjectRecord> _objectRecords = new WelreLio.Utilities.LruCache<System.Guid, WelreLio.Synchronization.Model.Entities.ObjectRecord>();

      private readonly WelreLio.Utilities.LruCache<System.Guid, System.Collections.Generic.List<System.Guid>> _relatedIds = new WelreLio.Utilities.LruCache<System.Guid, System.Collections.Generic.List<System.Guid>>();

      private readonly WelreLio.Utilities.LruCache<System.Guid, WelreLio.Synchronization.Model.Entities.ChangeRecord> _changeRecords = new WelreLio.Utilities.LruCache<System.Guid, WelreLio.Synchronization.Model.Entities.ChangeRecord>();
   }
}
