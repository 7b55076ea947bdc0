/*
 * Looks up change-tracker entries grouped by entity type in _serviceEntryDic, matching them by Id
 * and by EntityState. Find sees only Added entries, EntityGet sees entries in any state,
 * GetEntries yields entities whose state is in the given list, and Any reports whether an entity
 * with that Id is marked Deleted.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace WelreLio.Core.Memory;

public sealed partial class EntityDbContext : IDisposable
{
    internal sealed partial class __IEntityFinder
    {
        public T? Find<T>(Guid id) where T : IEntity
        {
            T? t = default;

            // SingleOrDefault throws if two Added entries of this type share the Id, so pending
            // inserts must have distinct ids.
            var entityEntry = _serviceEntryDic[typeof(T)].SingleOrDefault(d => d.State == EntityState.Added &&
                                                                ((T)d.Entity).Id == id);
            if (entityEntry != null)
            {
                t = (T)entityEntry.Entity;
            }

            return t;
        }

        public T? EntityGet<T>(Guid id) where T : IEntity
        {
            T? t = default;

            // Because no state is checked, two entries with the same Id in different states also
            // make SingleOrDefault throw.
            var entityEntry = _serviceEntryDic[typeof(T)].SingleOrDefault(d => ((T)d.Entity).Id == id);
            if (entityEntry != null)
            {
                t = (T)entityEntry.Entity;
            }

            return t;
        }

        public EntityEntry? EntityGet(Type type, Guid id)
        {
            var entityEntry = _serviceEntryDic[type].SingleOrDefault(d => ((IEntity)d.Entity).Id == id);

            return entityEntry;
        }

        public IEnumerable<T> GetEntries<T>(params EntityState[] entityStates) where T : IEntity
        {
            var serviceEntryDic = _serviceEntryDic[typeof(T)];

            // This runs lazily, only when the result is enumerated, and calling it with no states
            // yields nothing.
            foreach (var entityEntry in serviceEntryDic.Where(d => entityStates.Contains(d.State)))
                yield return (T)entityEntry.Entity;
        }

        public bool Any<T>(Guid id) where T : IEntity
        {
            return _serviceEntryDic[typeof(T)].Any(d => d.State == EntityState.Deleted && ((T)d.Entity).Id == id);
        }
    }
}
