/*
 * Wraps one Entity Framework context over the client meta database and gives callers generic CRUD
 * plus brain-specific lookups and upserts. Queries return untracked objects and automatic change
 * detection is off, so every write must go through Insert, Update, Delete or a helper that calls
 * Add, Update or Remove. Those calls only stage work; nothing reaches the database until
 * SaveChanges, except the migration SQL and TryInsertWithConstraint, which write at once.
 * Initialize should run before other calls on SQLite so the tables exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Data.Storage;

namespace WelreLio.Client.Data
{
    public sealed class ClientDataConnection : IDisposable
    {
        private readonly ClientDbContext ctx;
        private readonly bool isSqlite;
        /// <summary>
        /// Supplied by the connection manager; it receives the live context, so any insert strategy
        /// it uses shares this connection's pending changes.
        /// </summary>
        private readonly Func<DbContext, EntityBase, bool> tryInsertWithConstraintDelegate;

        public ClientDataConnection(bool isSqlite, Action<DbContextOptionsBuilder> configurationDelegate, Func<DbContext, EntityBase, bool> tryInsertWithConstraintDelegate)
        {
            this.isSqlite = isSqlite;
            this.tryInsertWithConstraintDelegate = tryInsertWithConstraintDelegate;
            ctx = new ClientDbContext(isSqlite, configurationDelegate);
            // With no tracking, query results are detached copies: editing one has no effect
            // unless it is passed to Update, and changes to an object after it is tracked are not
            // scanned for, since auto-detect is off.
            ctx.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;
            ctx.ChangeTracker.AutoDetectChangesEnabled = false;
        }

        public void Initialize()
        {
            // Only SQLite gets tables created here, one per entity type registered in
            // OnModelCreating; any other provider does nothing in this method.
            if (isSqlite)
            {
                ctx.CreateTableIfNotExists<Account>();
                ctx.CreateTableIfNotExists<AttachmentToRevert>();
                ctx.CreateTableIfNotExists<Model.Brain>();
                ctx.CreateTableIfNotExists<BrainActivation>();
                ctx.CreateTableIfNotExists<BrainAutoSync>();
                ctx.CreateTableIfNotExists<BrainPastThoughtsList>();
                ctx.CreateTableIfNotExists<ClientBrain>();
                ctx.CreateTableIfNotExists<ClientBrainAccessEntry>();
                ctx.CreateTableIfNotExists<Model.Endpoint>();
                ctx.CreateTableIfNotExists<Model.MetaSetting>();
                ctx.CreateTableIfNotExists<PersistedClientSyncJob>();
            }
        }

        /// <summary>
        /// Fills NULLs in columns that later became non-nullable, so rows written earlier can load.
        /// These statements run immediately rather than through SaveChanges, and running them twice
        /// changes nothing because they only touch NULL rows.
        /// </summary>
        public void MigrateFromPre12()
        {
            //Accounts - AuthenticationTokenId not nullable
            //ClientBrains - BrainStatus not nullable, ConsecutiveSyncFailureCount not nullable 
            ctx.Database.ExecuteSqlInterpolated($"UPDATE [Accounts] SET [AuthenticationTokenId] = '00000000-0000-0000-0000-000000000000' WHERE [AuthenticationTokenId] IS NULL");
            ctx.Database.ExecuteSqlInterpolated($"UPDATE [ClientBrains] SET [BrainStatus] = 0 WHERE [BrainStatus] IS NULL");
            ctx.Database.ExecuteSqlRaw("UPDATE [ClientBrains] SET [ConsecutiveSyncFailureCount] = 0 WHERE [ConsecutiveSyncFailureCount] IS NULL");
        }

        public T Get<T>(Guid entityId) where T : EntityBase, new()
        {
            // Returns null when no row matches and throws if more than one does; the object
            // returned is not tracked.
            return ctx.Set<T>().SingleOrDefault(e => e.Id == entityId);
        }

        /// <summary>
        /// Searches only entities this context already tracks, such as ones passed to Insert or
        /// Update before SaveChanges; untracked query results are never found, and null is returned
        /// when nothing matches.
        /// </summary>
        public T GetAdded<T>(Guid entityId) where T : EntityBase
        {
            EntityEntry<T> entry = ctx.ChangeTracker.Entries<T>().Where(e => e.Entity.Id == entityId).FirstOrDefault();
            if (entry != null)
            {
                return entry.Entity;
            }
            else
            {
                return default(T);
            }
        }

        public List<T> GetAll<T>() where T : EntityBase, new()
        {
            return ctx.Set<T>().ToList();
        }

        public void Insert<T>(T entity) where T : EntityBase
        {
            ctx.Add(entity);
        }

        public void Update<T>(T entity) where T : EntityBase
        {
            ctx.Update(entity);
        }

        public void Delete<T>(T entity) where T : EntityBase
        {
            ctx.Remove(entity);
        }

        /// <summary>
        /// Builds a stub that carries only the key and marks it Deleted, so the row is removed on
        /// SaveChanges without being loaded first.
        /// </summary>
        public void Delete<T>(Guid entityId) where T : EntityBase, new()
        {
            ClientDbContext context = ctx;
            var entity = new T { Id = entityId };
            context.Remove(entity);
        }

        public void SaveChanges()
        {
            ctx.SaveChanges();
        }

        public void Dispose()
        {
            ctx.Dispose();
        }

        #region Special client business logic methods

        /// <summary>
        /// Moves every meta row for one brain onto a new brain id by staging, for each matching
        /// row, a delete of the old entity and an insert of a copy with the new keys. Nothing is
        /// written until SaveChanges.
        /// </summary>
        public void ChangeBrainGuidInMetaDatabase(Guid brainId, Guid newBrainId)
        {
            GuidMapper guidTransformer = new GuidMapper(brainId, newBrainId);

            foreach (AttachmentToRevert e in ctx.Set<AttachmentToRevert>().Where(a => a.BrainId == brainId))
            {
                // Remove attaches the untracked result as Deleted, after which its entry exists
                // and CurrentValues.ToObject can build a separate copy that keeps the old row's
                // values.
                ctx.Remove(e);
                AttachmentToRevert newEntity = (AttachmentToRevert)ctx.Entry(e).CurrentValues.ToObject();
                newEntity.BrainId = newBrainId;
                // The attachment id goes through the GuidMapper built from the old and new brain
                // ids, and the composite Id is then recomputed from the updated user, brain and
                // attachment ids, so it stays consistent with them.
                newEntity.AttachmentId = guidTransformer.Map(newEntity.AttachmentId);
                newEntity.Id = AttachmentToRevert.GetId(newEntity.UserId, newEntity.BrainId, newEntity.AttachmentId);
                ctx.Add(newEntity);
            }

            foreach (Model.Brain e in ctx.Set<Model.Brain>().Where(o => o.Id == brainId))
            {
                ctx.Remove(e);
                Model.Brain newEntity = (Model.Brain)ctx.Entry(e).CurrentValues.ToObject();
                newEntity.Id = newBrainId;
                ctx.Add(newEntity);
            }

            foreach (ClientBrain e in ctx.Set<ClientBrain>().Where(o => o.BrainId == brainId))
            {
                ctx.Remove(e);
                ClientBrain newEntity = (ClientBrain)ctx.Entry(e).CurrentValues.ToObject();
                newEntity.BrainId = newBrainId;
                newEntity.Id = guidTransformer.Map(newEntity.Id);
                // The copied brain is reset to Local with a minimum sync date, so it no longer
                // carries the old brain's sync state.
                newEntity.LastSyncDate = DateTime.MinValue;
                newEntity.BrainStatus = BrainStatus.Local;
                ctx.Add(newEntity);
            }

            foreach (ClientBrainAccessEntry e in ctx.Set<ClientBrainAccessEntry>().Where(o => o.BrainId == brainId))
            {
                ctx.Remove(e);
                ClientBrainAccessEntry newEntity = (ClientBrainAccessEntry)ctx.Entry(e).CurrentValues.ToObject();
                newEntity.BrainId = newBrainId;
                newEntity.Id = guidTransformer.Map(newEntity.Id);
                ctx.Add(newEntity);
            }
        }

        public List<AttachmentToRevert> GetAttachmentsToRevert(Guid userId, Guid brainId)
        {
            return ctx.Set<AttachmentToRevert>().Where(a => a.UserId == userId && a.BrainId == brainId).ToList();
        }

        public List<BrainActivation> GetBrainActivations(Guid userId)
        {
            return ctx.Set<BrainActivation>().Where(a => a.UserId == userId).ToList();
        }

        public BrainPastThoughtsList GetBrainPastThoughts(Guid brainId, Guid userId)
        {
            return ctx.Set<BrainPastThoughtsList>().SingleOrDefault(e => e.BrainId == brainId && e.UserId == userId);
        }

        /// <summary>
        /// Upsert: a row for this brain and user gets a fresh UTC Accessed time, and otherwise a
        /// new row with a new id is staged. SingleOrDefault throws if duplicates already exist.
        /// </summary>
        public void LogBrainActivation(Guid brainId, Guid userId)
        {
            BrainActivation activation = ctx.Set<BrainActivation>()
                .SingleOrDefault(a => a.BrainId == brainId && a.UserId == userId);

            if (activation != null)
            {
                activation.Accessed = DateTime.UtcNow;
                ctx.Update(activation);
            }
            else
            {
                ctx.Add(new BrainActivation() { Id = Guid.NewGuid(), BrainId = brainId, UserId = userId, Accessed = DateTime.UtcNow });
            }
        }

        public void RemoveBrainAutoSync(Guid brainId, Guid userId)
        {
            BrainAutoSync sync = ctx.Set<BrainAutoSync>().SingleOrDefault(s => s.BrainId == brainId && s.UserId == userId);
            if (sync != null)
            {
                ctx.Remove(sync);
            }
        }

        /// <summary>
        /// Adds an auto-sync row only when none exists; an existing row is left as it is, even if
        /// its AutoSync flag is false.
        /// </summary>
        public void SaveAutoSyncBrain(Guid brainId, Guid userId)
        {
            BrainAutoSync sync = ctx.Set<BrainAutoSync>().SingleOrDefault(s => s.BrainId == brainId && s.UserId == userId);

            // Create a new sync
            if (sync == null)
            {
                sync = new BrainAutoSync() { Id = Guid.NewGuid(), BrainId = brainId, UserId = userId, AutoSync = true };
                ctx.Add(sync);
            }
        }

        /// <summary>
        /// Replaces the whole stored id list instead of merging it, or creates the list when it is
        /// missing. The result is always true, and the write is only staged.
        /// </summary>
        public bool SaveBrainPastThoughts(Guid brainId, Guid userId, List<Guid> thoughtIds)
        {
            BrainPastThoughtsList thoughtsList = ctx.Set<BrainPastThoughtsList>().SingleOrDefault(l => l.BrainId == brainId && l.UserId == userId);
            if (thoughtsList != null)
            {
                thoughtsList.ThoughtIds = thoughtIds;
                ctx.Update(thoughtsList);
            }
            else
            {
                thoughtsList = BrainPastThoughtsList.Create(brainId, userId, thoughtIds);
                ctx.Add(thoughtsList);
            }

            return true;
        }

        #endregion

        #region Special meta methods

        public string GetMetaSetting(string name)
        {
            var setting = ctx.Set<Model.MetaSetting>().SingleOrDefault(s => s.Name == name);
            // Null means the setting does not exist, but a stored null value returns null too.
            return setting?.Value;
        }

        /// <summary>
        /// Upsert by name: changes the value of an existing setting or stages a new one.
        /// </summary>
        public void SetMetaSetting(string name, string value)
        {
            var setting = ctx.Set<Model.MetaSetting>().SingleOrDefault(s => s.Name == name);
            if (setting != null)
            {
                setting.Value = value;
                ctx.Update(setting);
            }
            else
            {
                setting = new Model.MetaSetting { Name = name, Value = value };
                ctx.Set<Model.MetaSetting>().Add(setting);
            }
        }

        #endregion

        // TryInsertWithConstraint
        public bool TryInsertWithConstraint<T>(T entity) where T : EntityBase
        {
            // Unlike the other writes, the SQLite delegate calls SaveChanges itself, so any
            // changes already staged on this connection are committed together with the entity.
            return tryInsertWithConstraintDelegate(ctx, entity);
        }

        public ClientBrainAccessEntry GetBrainAccessEntry(Guid brainId, Guid accessorId)
        {
            return ctx.Set<ClientBrainAccessEntry>().SingleOrDefault(e => e.BrainId == brainId && e.AccessorId == accessorId);
        }

        public List<ClientBrainAccessEntry> GetBrainAccessEntriesForBrain(Guid brainId)
        {
            return ctx.Set<ClientBrainAccessEntry>().Where(e => e.BrainId == brainId).ToList();
        }

        #region Client DbContext for EntityFramework

        /// <summary>
        /// The model is built once per context from the per-entity BuildModel methods, and the
        /// isSqlite flag is passed to each. A new entity type must be added both here and to
        /// Initialize.
        /// </summary>
        internal sealed class ClientDbContext : DbContext
        {
            private readonly bool isSqlite;
            private readonly Action<DbContextOptionsBuilder> configurationDelegate;

            public ClientDbContext(bool isSqlite, Action<DbContextOptionsBuilder> configurationDelegate)
            {
                this.isSqlite = isSqlite;
                this.configurationDelegate = configurationDelegate;
            }

            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            {
                // The provider and connection string come wholly from the delegate, so this
                // context does not depend on any particular database.
                configurationDelegate(optionsBuilder);
            }

            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                Account.BuildModel(isSqlite, modelBuilder);
                AttachmentToRevert.BuildModel(isSqlite, modelBuilder);
                WelreLio.Client.Model.Brain.BuildModel(isSqlite, modelBuilder);
                BrainActivation.BuildModel(isSqlite, modelBuilder);
                BrainAutoSync.BuildModel(isSqlite, modelBuilder);
                BrainPastThoughtsList.BuildModel(isSqlite, modelBuilder);
                ClientBrain.BuildModel(isSqlite, modelBuilder);
                ClientBrainAccessEntry.BuildModel(isSqlite, modelBuilder);
                WelreLio.Client.Model.Endpoint.BuildModel(isSqlite, modelBuilder);
                WelreLio.Client.Model.MetaSetting.BuildModel(isSqlite, modelBuilder);
                PersistedClientSyncJob.BuildModel(isSqlite, modelBuilder);
            }
        }

        #endregion

    }
}
