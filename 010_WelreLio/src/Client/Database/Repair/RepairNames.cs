using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Client.Database.Repair
{
    // Gap types of the fixers in this folder (declared nowhere in the tree), written from their use: a fixer mends one
    // entity of the brain through the repair repository and logs what it repaired.
    internal abstract class EntityFixer<T> where T : class
    {
        public abstract void Fix(RepairContext context, T entity);
    }

    internal sealed class RepairContext
    {
        public RepairRepository Repository { get; } = new RepairRepository();
        public List<RepairLogEntry> RepairLog { get; } = new List<RepairLogEntry>();
    }

    internal sealed class RepairLogEntry
    {
        public string LogId { get; set; }
        public string Message { get; set; }
        public object Attachment { get; set; }
    }

    // The brain's entities the fixers run over, by type and id; deleted ones are kept apart from the live ones.
    internal sealed class RepairRepository
    {
        readonly Dictionary<(Type, Guid), SyncEntityBase> live = new Dictionary<(Type, Guid), SyncEntityBase>();
        readonly HashSet<(Type, Guid)> deleted = new HashSet<(Type, Guid)>();

        public bool IsDeleted<T>(Guid id) => deleted.Contains((typeof(T), id));

        public T Find<T>(Guid id) where T : SyncEntityBase => live.TryGetValue((typeof(T), id), out var entity) ? (T)entity : null;

        public void Save<T>(T entity, bool updateDates, bool notify) where T : SyncEntityBase => live[(typeof(T), entity.Id)] = entity;

        public void Delete<T>(T entity) where T : SyncEntityBase
        {
            live.Remove((typeof(T), entity.Id));
            deleted.Add((typeof(T), entity.Id));
        }
    }
}
