/*
 * Applies incoming change records to a tracked Entity Framework context and answers queries about
 * its data. A change is deserialized from JSON into an entity, merged into any instance the
 * context already tracks with the same key, and then queued as an add, update or delete. Nothing
 * reaches the database until the save method runs; disposing with pending changes reports through
 * a helper before the context is released. Other members detect rows changed since a sync record,
 * list ids in a sync window, and count or total thoughts, links and attachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Newtonsoft.Json;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;


namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    public sealed partial class __xx___x_xxx__x__x_x__ : IDisposable
    {
        /// <summary>
        /// The JSON text and the type to build from it both come from the change record. The entity
        /// is merged into the tracker before the operation is chosen, so Add, Update and Remove
        /// always act on one tracked instance per key. Any other operation value throws.
        /// </summary>
        internal void ___x__________xxxxxx____(_xxx_x__x___xxxx__x_xx_.__x____x_xxxxx__xxxx_x__ change)
        {
            var entity = (___x__x_x_xxx___xx___x_x)JsonConvert.DeserializeObject(change._xxx_xx__xx__xxxx_xx___x, change._xxx_xxx___xxxx_x_xx__x_);
            var entry = AttachOrMerge(entity);

            var operation = change._xxxx_x_x__x__x_xxxxx___;

            if (operation == __x__xxx__x_xxxx__x__xxx.CreateEntity)
            {
                ____xxx__x___xxxx__xx___.Add(entry.Entity);
            }
            else if (operation == __x__xxx__x_xxxx__x__xxx.Update)
            {
                // An entry already marked Added or Deleted keeps that state rather than being
                // turned into an update of an existing row.
                if ((entry.State != EntityState.Added) && (entry.State != EntityState.Deleted))
                {
                    ____xxx__x___xxxx__xx___.Update(entry.Entity);
                }
            }
            else if (operation == __x__xxx__x_xxxx__x__xxx.Delete)
            {
                ____xxx__x___xxxx__xx___.Remove(entry.Entity);
            }
            else
            {
                throw new InvalidOperationException("" + operation);
            }
        }

        /// <summary>
        /// A lookup by runtime type and Id finds any instance already tracked. If there is none,
        /// the entity is attached as unchanged and later state comes from the caller's Add, Update
        /// or Remove. If there is one, every property's current value is copied from the incoming
        /// object onto the tracked one and the tracked entry is returned. This avoids tracking two
        /// instances with the same key.
        /// </summary>
        private EntityEntry AttachOrMerge(___x__x_x_xxx___xx___x_x entity)
        {
            var trackedEntry = ___xx__xxx_x_xx__x__x__._x___xx__xx_xx_x_xxx_(entity.GetType(), entity.Id);

            if (trackedEntry == null)
            {
                return ____xxx__x___xxxx__xx___.Attach(entity);
            }
            else
            {
                // Entry on the untracked incoming object only gives access to its property values;
                // the object itself is not tracked by this call.
                var incomingEntry = ____xxx__x___xxxx__xx___.Entry(entity);

                foreach (var property in trackedEntry.Properties)
                {
                    var name = property.Metadata.Name;
                    var incomingProperty = incomingEntry.Property(name);
                    property.CurrentValue = incomingProperty.CurrentValue;
                }

                return trackedEntry;
            }
        }

        /// <summary>
        /// The tracked instance with the same Id is removed when there is one, otherwise the passed
        /// object. This keeps a second instance with an already tracked key out of the context.
        /// </summary>
        public void __x_x_xxx_____x_x__x_x__<T>(T entity) where T : ___x__x_x_xxx___xx___x_x
        {
            ___x_x____x_x_x___x_xxx<T>(entity);

            var trackedEntity = ___xx__xxx_x_xx__x__x__._x___xx__xx_xx_x_xxx_<T>(entity.Id);
            ____xxx__x___xxxx__xx___.Remove(trackedEntity ?? entity);
        }

        /// <summary>
        /// Each entity loaded for the ids goes through the single-entity overload. Ids that match
        /// no entity produce no removal.
        /// </summary>
        public void __x_x_xxx_____x_x__x_x__<T>(IEnumerable<Guid> ids) where T : ___x__x_x_xxx___xx___x_x
        {
            var entities = _x__xxxx_xxx_xxx__xxxx_x<T>(ids);
            foreach (var entity in entities)
            {
                __x_x_xxx_____x_x__x_x__(entity);
            }
        }

        /// <summary>
        /// The raw SQL runs again and again until the set for T reports zero rows. It bypasses the
        /// change tracker, so tracked entries of T are not updated by it.
        /// </summary>
        public void _x_xx__x___xx__x_xxxx_xx<T>() where T : ___x__x_x_xxx___xx___x_x
        {
            var tableName = __xx_x_x_xx___x_xxxx___x<T>();
            var sql = "" + tableName + "" + _x_xxxxxx_x_x_xx_x_x_xx + "";

            while (__x____x__xxxxxxx_xxx_x<T>().Count() != 0)
            {
                ____xxx__x___xxxx__xx___.Database.ExecuteSqlRaw(sql);
            }
        }

        public bool _xx__xxxx_xxxx___x__x_x_<T>(Guid id) where T : ___x__x_x_xxx___xx___x_x
        {
            return ___xx__xxx_x_xx__x__x__._______xxxx_x_xxx___xx__<T>(id);
        }

        /// <summary>
        /// Persists every queued add, update and delete in one SaveChanges call.
        /// </summary>
        public void ____x_x_x__x_x_x_xx_xxx()
        {
            ____xxx__x___xxxx__xx___.SaveChanges();
        }

        /// <summary>
        /// Unsaved changes are not written here. They are dropped with the context after the helper
        /// call.
        /// </summary>
        public void Dispose()
        {
            if (____xxx__x___xxxx__xx___.ChangeTracker.HasChanges())
            {
                _xx_xxxxx__x___x_xx__xxx.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x("", new object[0]), 535);
            }

            ____xxx__x___xxxx__xx___.Dispose();
        }

        /// <summary>
        /// The record is loaded by id, and its creation time is the cutoff for the change check.
        /// </summary>
        public bool ___x____x____xx_xx_x_x_(Guid syncRecordId)
        {
            var syncRecord = __xx________x_x_x___x_<___x___xxxx_x_xxx_xx____>(syncRecordId);
            return HasChangesSince(syncRecord);
        }

        /// <summary>
        /// With no sync record at all this returns true. Otherwise the newest record by
        /// CreationDateTime sets the cutoff.
        /// </summary>
        public bool __xxxx__xxxxxx___xx_()
        {
            var latestRecord = __x____x__xxxxxxx_xxx_x<___x___xxxx_x_xxx_xx____>().OrderByDescending(item => item.CreationDateTime).FirstOrDefault();
            return latestRecord == null || HasChangesSince(latestRecord);
        }

        /// <summary>
        /// Checks ten entity sets in order and stops at the first one with a change.
        /// </summary>
        private bool HasChangesSince(___x___xxxx_x_xxx_xx____ syncRecord)
        {
            if (HasChangedSince<_xx_xxxx_x___x__x_x_xx__>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<ThoughtLink>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<___x_____xxx__x_x_______>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<_x______xx_____x_x___x_x>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<__x_x_x_x____x_x_____>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<___x_xx___xxxx__x_x_x_>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<____x_xx_xx_x____x______>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<_x___x_xx_xx___xxx__xx_>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<_x_xx_x_xx_xx_x_x__xxxx_>(syncRecord.CreationDateTime)) { return true; }
            if (HasChangedSince<___xx_xxxxxxxxxx___x>(syncRecord.CreationDateTime)) { return true; }
            return false;
        }

        /// <summary>
        /// Ids of sync records, newest first, for paging. For example, skip 20 and take 10 gives
        /// the 21st to 30th newest.
        /// </summary>
        public async Task<List<Guid>> _xx_x_________xx_x__xxxx(int skip, int take)
        {
            return await __x____x__xxxxxxx_xxx_x<___x___xxxx_x_xxx_xx____>()
                .OrderByDescending(item => item.CreationDateTime)
                .Skip(skip)
                .Take(take)
                .Select(item => item.Id)
                .ToListAsync();
        }

        /// <summary>
        /// Strictly later times count. A row modified exactly at the cutoff is not a change.
        /// </summary>
        private bool HasChangedSince<T>(DateTime since) where T : ___x__x_x_xxx___xx___x_x
        {
            return __x____x__xxxxxxx_xxx_x<T>().Any(item =>
                (item.ModificationDateTime > since) ||
                (item.SyncUpdateDateTime > since));
        }

        /// <summary>
        /// Uses the same filter as HasChangedSince but returns the matching ids instead of a yes or
        /// no.
        /// </summary>
        public HashSet<Guid> _x_xx______x___xxxxx_xxx<T>(DateTime since) where T : ___x__x_x_xxx___xx___x_x
        {
            return new HashSet<Guid>(__x____x__xxxxxxx_xxx_x<T>()
                .Where(item => (item.ModificationDateTime > since) ||
                    (item.SyncUpdateDateTime > since))
                .Select(item => item.Id));
        }

        /// <summary>
        /// Counts only Normal thoughts that have a ForgottenDateTime set.
        /// </summary>
        public int _x__x__x_x__xxxx_xxxxx()
        {
            return __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>()
                .Count(thought =>
                    (thought.ForgottenDateTime != null) &&
                    (thought.Kind == __xxx_xx_x______x____x__.Normal));
        }

        public int _x_xx__x_x_x__x_xxx__xx()
        {
            return __x____x__xxxxxxx_xxx_x<ThoughtLink>()
                .Count(link =>
                    (link.Kind == _____xx__xxx__xxxx__xxxx._xx_____xx__x__x_xx_x__x) &&
                    (link.Meaning == _x_x_x___x_xx_x__x__x___._x__x_x__xx______xx_xx_x));
        }

        /// <summary>
        /// This is the complement of the forgotten count among Normal thoughts: ForgottenDateTime
        /// is null.
        /// </summary>
        public int _xxxx_xx_x__xx___xxx_xx_()
        {
            return __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>()
                .Count(thought =>
                    (thought.ForgottenDateTime == null) &&
                    (thought.Kind == __xxx_xx_x______x____x__.Normal));
        }

        /// <summary>
        /// An empty type set gives zero.
        /// </summary>
        public int _xxx_x_x_x___xx___x__x__(HashSet<_xxxx_x_x__xxx___xx___> types)
        {
            return __x____x__xxxxxxx_xxx_x<___x_____xxx__x_x_______>()
                .Count(attachment => types.Contains(attachment.Type));
        }

        /// <summary>
        /// One attachment type always counts. The other counts only when its Name equals the name
        /// derived from MarkdownText.
        /// </summary>
        public int _xxxxx__x__x__x_x_xxxx__()
        {
            var markdownName = ___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(_x___x_xx___xxxx__xx__.MarkdownText);
            return __x____x__xxxxxxx_xxx_x<___x_____xxx__x_x_______>()
                .Count(attachment =>
                    (attachment.Type == _xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______) ||
                    ((attachment.Type == _xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____) && (attachment.Name == markdownName)));
        }

        /// <summary>
        /// Sums DataLength over two attachment types. No matching rows gives zero.
        /// </summary>
        public long ___xx__xxx_x___x_xx____x()
        {
            return __x____x__xxxxxxx_xxx_x<___x_____xxx__x_x_______>()
                .Where(attachment => (attachment.Type == _xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____) ||
                    (attachment.Type == _xxxx_x_x__xxx___xx___._x_x_xx_____x___x_xx_x_x))
                .Sum(attachment => attachment.DataLength);
        }

        public long _x__xx_x_x___xxx____()
        {
            return __x____x__xxxxxxx_xxx_x<___x_____xxx__x_x_______>()
                .Where(attachment => attachment.Type == _xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx)
                .Sum(attachment => attachment.DataLength);
        }

        /// <summary>
        /// Keeps items modified after the window opened, and only those not linked to the window's
        /// sync ids through either SyncReceivedId or SyncSentId, or with both ids null. For
        /// example, an item whose SyncSentId is in the window is left out. The ids are cast to
        /// Guid? so Contains compares them with the nullable columns.
        /// </summary>
        public List<Guid> _xxxxx__xxxxx___x__xxxx<T>(_x_xx__x_x_x_xx_______x_.SyncWindow syncWindow) where T : ___x__x_x_xxx___xx___x_x, new()
        {
            var syncIds = syncWindow.__x__xxxxx___x__x__x_x__.Select(id => (Guid?)id).ToArray();
            return __x____x__xxxxxxx_xxx_x<T>()
                .Where(item => (item.ModificationDateTime > syncWindow.WindowOpenDateTime) &&
                   ((!syncIds.Contains(item.SyncReceivedId) && !syncIds.Contains(item.SyncSentId)) ||
                 (item.SyncReceivedId == null && item.SyncSentId == null)))
                .Select(item => item.Id)
                .ToList();
        }

        /// <summary>
        /// The attachments for one source are loaded into a list at once.
        /// </summary>
        public List<___x_____xxx__x_x_______> ___x_xx__xx____xxx_x___x(Guid sourceId)
        {
            return __x____x__xxxxxxx_xxx_x<___x_____xxx__x_x_______>()
                .Where(attachment => attachment.SourceId == sourceId)
                .ToList();
        }
    }
}
