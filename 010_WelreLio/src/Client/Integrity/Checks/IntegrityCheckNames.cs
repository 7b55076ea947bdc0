using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("WelreLio.Tests")]

namespace WelreLio.Client.Integrity.Checks
{
    // Gap types of the integrity checks in this folder (declared nowhere in the tree), written from the checks' use:
    // a check runs over the brain's entities of its type, mends them through the repository and reports issues.
    internal abstract class IntegrityCheck<T> where T : class
    {
        public abstract void Check(IntegrityCheckContext context, T entity);

        public void Run(IntegrityCheckContext context)
        {
            foreach (T entity in context.Repository.All<T>().ToList())
                Check(context, entity);
        }
    }

    internal sealed class IntegrityCheckContext
    {
        public IntegrityRepository Repository { get; } = new IntegrityRepository();
        public IntegrityChangeTracker ChangeTracker { get; } = new IntegrityChangeTracker();
        public List<IntegrityIssue> Issues { get; } = new List<IntegrityIssue>();
        // Messages the brain's event handlers raise (a set, as the data-integrity run context keeps them: each is reported once).
        public HashSet<string> Messages { get; } = new HashSet<string>();
    }

    internal sealed class IntegrityIssue
    {
        public string Description { get; set; }
        public string Resolution { get; set; }
        public object Entity { get; set; }
    }

    // The brain's entities the checks run over, by type and id; deleted ones are kept apart from the live ones.
    internal sealed class IntegrityRepository
    {
        readonly Dictionary<(Type, Guid), object> entities = new Dictionary<(Type, Guid), object>();
        readonly HashSet<(Type, Guid)> deleted = new HashSet<(Type, Guid)>();

        public IEnumerable<T> All<T>() => entities.Values.OfType<T>();

        public void Save(WelreLio.Core.Model.Link link, bool updateDates, bool track, bool notify) => entities[(link.GetType(), link.Id)] = link;
        // The form the scrambled copies of the checks call (a synced entity, two flags): stored the same way.
        public void Save<T>(T entity, bool updateDates, bool track) where T : WelreLio.Core.Model.SyncEntityBase => entities[(typeof(T), entity.Id)] = entity;

        // The row a refresh action inserts for an entity that has none yet.
        public void Insert<T>(T entity) where T : WelreLio.Core.Model.SyncEntityBase => entities[(typeof(T), entity.Id)] = entity;

        // The deletion-record check of a scrambled copy (as the repair folder's RepairRepository does).
        public bool IsDeleted<T>(Guid id) => deleted.Contains((typeof(T), id));

        public T Find<T>(Guid id) where T : class => entities.TryGetValue((typeof(T), id), out var entity) ? (T)entity : null;

        public void Delete<T>(T entity) where T : WelreLio.Core.Model.SyncEntityBase
        {
            entities.Remove((typeof(T), entity.Id));
            deleted.Add((typeof(T), entity.Id));
        }
    }

    // Ids of the entities a check changed, to be synced.
    internal sealed class IntegrityChangeTracker
    {
        public HashSet<Guid> Modified { get; } = new HashSet<Guid>();

        public void MarkModified(Guid[] ids) => Modified.UnionWith(ids);
    }
}
