/*
 * Wraps an Entity Framework Core context as the client's local store, exposing generic and
 * entity-specific reads and queued writes for accounts, brains and their related records. Because
 * the context tracks nothing on query, every entity read comes back detached, and each write
 * method attaches it with Add, Update or Remove so it is queued for the next SaveChanges. Nothing
 * reaches the database until SaveChanges is called, except RepairNullColumns, which runs SQL at
 * once. A StoreContext nested inside builds the model from each entity type's own Configure
 * method, and EnsureTables creates tables for the same set of types when schema management is on.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Data;

namespace WelreLio.Client.Data
{
    public sealed class ClientDatabase : IDisposable
    {
        readonly StoreContext _context;
        readonly bool _manageSchema;
        /// <summary>
        /// Supplied by the caller and run by Validate against the live context and an entity.
        /// </summary>
        readonly Func<DbContext, EntityBase, Exception> _validator;

        public ClientDatabase(bool manageSchema, Action<DbContextOptionsBuilder> configure, Func<DbContext, EntityBase, Exception> validator)
        {
            _manageSchema = manageSchema;
            _validator = validator;
            _context = new StoreContext(manageSchema, configure);
            // With no-tracking queries and automatic change detection off, edits to a queried
            // entity are lost unless it is passed back through Update, which marks every property
            // as modified.
            _context.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;
            _context.ChangeTracker.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// Does nothing when the store was built without schema management, so the caller then owns
        /// table creation.
        /// </summary>
        public void EnsureTables()
        {
            if (_manageSchema)
            {
                TableInitializer.EnsureTable<Account>(_context);
                TableInitializer.EnsureTable<UserThoughtState>(_context);
                TableInitializer.EnsureTable<BrainState>(_context);
                TableInitializer.EnsureTable<BrainAccess>(_context);
                TableInitializer.EnsureTable<BrainMembership>(_context);
                TableInitializer.EnsureTable<ThoughtSelection>(_context);
                TableInitializer.EnsureTable<SyncRecord>(_context);
                TableInitializer.EnsureTable<BrainItem>(_context);
                TableInitializer.EnsureTable<ClientBrain>(_context);
                TableInitializer.EnsureTable<Setting>(_context);
                TableInitializer.EnsureTable<ServerConfiguration>(_context);
            }
        }

        /// <summary>
        /// Runs straight against the database rather than through SaveChanges, replacing NULLs in
        /// two columns with fixed defaults.
        /// </summary>
        public void RepairNullColumns()
        {
            _context.Database.ExecuteSqlInterpolated($"UPDATE [Accounts] SET [AuthenticationTokenId] = '00000000-0000-0000-0000-000000000000' WHERE [AuthenticationTokenId] IS NULL");
            _context.Database.ExecuteSqlInterpolated($"UPDATE [ClientBrains] SET [BrainStatus] = 0 WHERE [BrainStatus] IS NULL");
            _context.Database.ExecuteSqlRaw("");
        }

        /// <summary>
        /// SingleOrDefault returns null when no row matches and throws when more than one row has
        /// the id.
        /// </summary>
        public T Find<T>(Guid id) where T : EntityBase, new()
            => _context.Set<T>().SingleOrDefault(e => e.Id == id);

        /// <summary>
        /// Looks only at entities already attached by Add, Update or Remove in this context; since
        /// queries do not track, a row that exists only in the database is not found and default is
        /// returned.
        /// </summary>
        public T FindTracked<T>(Guid id) where T : EntityBase
        {
            var entry = _context.ChangeTracker.Entries<T>().Where(e => e.Entity.Id == id).FirstOrDefault();
            if (entry != null)
                return entry.Entity;
            return default(T);
        }

        public List<T> GetAll<T>() where T : EntityBase, new()
            => _context.Set<T>().ToList();

        public void Add<T>(T entity) where T : EntityBase
            => _context.Add(entity);

        public void Update<T>(T entity) where T : EntityBase
            => _context.Update(entity);

        public void Remove<T>(T entity) where T : EntityBase
            => _context.Remove(entity);

        /// <summary>
        /// Deletes by key without loading the row by attaching a new instance that has only Id set.
        /// Entity Framework throws if an instance with the same key is already tracked.
        /// </summary>
        public void Remove<T>(Guid id) where T : EntityBase, new()
        {
            var context = _context;
            var entity = new T();
            entity.Id = id;
            context.Remove(entity);
        }

        public void SaveChanges()
            => _context.SaveChanges();

        public void Dispose()
            => _context.Dispose();

        /// <summary>
        /// Queues each row of the source brain as deleted and adds a copy re-keyed for the target
        /// brain. Remove attaches the detached row so its current values can be copied into a new
        /// instance, and the copy gets new keys so the two do not clash in the change tracker.
        /// </summary>
        public void MoveBrainData(Guid sourceBrainId, Guid targetBrainId)
        {
            var translator = new IdTranslator(sourceBrainId, targetBrainId);

            foreach (var state in _context.Set<UserThoughtState>().Where(s => s.BrainId == sourceBrainId))
            {
                _context.Remove(state);
                var copy = (UserThoughtState)_context.Entry(state).CurrentValues.ToObject();
                copy.BrainId = targetBrainId;
                // The thought id is translated before the composite Id is rebuilt, because
                // CreateId builds the Id from owner, brain and thought.
                copy.ThoughtId = translator.Translate(copy.ThoughtId);
                copy.Id = UserThoughtState.CreateId(copy.OwnerId, copy.BrainId, copy.ThoughtId);
                _context.Add(copy);
            }

            // A brain state is keyed by the brain id itself, so the copy simply takes the target
            // brain id.
            foreach (var brainState in _context.Set<BrainState>().Where(s => s.Id == sourceBrainId))
            {
                _context.Remove(brainState);
                var copy = (BrainState)_context.Entry(brainState).CurrentValues.ToObject();
                copy.Id = targetBrainId;
                _context.Add(copy);
            }

            foreach (var record in _context.Set<SyncRecord>().Where(s => s.BrainId == sourceBrainId))
            {
                _context.Remove(record);
                var copy = (SyncRecord)_context.Entry(record).CurrentValues.ToObject();
                copy.BrainId = targetBrainId;
                copy.Id = translator.Translate(copy.Id);
                // The moved record is marked as never synced and pending.
                copy.LastSynced = DateTime.MinValue;
                copy.SyncState = SyncState.Pending;
                _context.Add(copy);
            }

            foreach (var item in _context.Set<BrainItem>().Where(s => s.BrainId == sourceBrainId))
            {
                _context.Remove(item);
                var copy = (BrainItem)_context.Entry(item).CurrentValues.ToObject();
                copy.BrainId = targetBrainId;
                // Only the row Id is translated; ItemId is copied unchanged, so GetBrainItem under
                // the target brain finds the item by its old item id.
                copy.Id = translator.Translate(copy.Id);
                _context.Add(copy);
            }
        }

        public List<UserThoughtState> GetUserThoughtStates(Guid ownerId, Guid brainId)
            => _context.Set<UserThoughtState>().Where(s => s.OwnerId == ownerId && s.BrainId == brainId).ToList();

        public List<BrainAccess> GetBrainAccesses(Guid accountId)
            => _context.Set<BrainAccess>().Where(a => a.AccountId == accountId).ToList();

        public ThoughtSelection GetThoughtSelection(Guid accountId, Guid brainId)
            => _context.Set<ThoughtSelection>().FirstOrDefault(s => s.AccountId == accountId && s.BrainId == brainId);

        /// <summary>
        /// Refreshes LastAccessed on an existing pair, or queues a new access row with a fresh id.
        /// </summary>
        public void TouchBrainAccess(Guid brainId, Guid accountId)
        {
            var access = _context.Set<BrainAccess>().FirstOrDefault(a => a.BrainId == brainId && a.AccountId == accountId);
            if (access != null)
            {
                access.LastAccessed = DateTime.UtcNow;
                _context.Update(access);
                return;
            }
            _context.Add(new BrainAccess
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                AccountId = accountId,
                LastAccessed = DateTime.UtcNow
            });
        }

        public void RemoveMembership(Guid accountId, Guid brainId)
        {
            var membership = _context.Set<BrainMembership>().FirstOrDefault(m => m.AccountId == accountId && m.BrainId == brainId);
            if (membership != null)
                _context.Remove(membership);
        }

        /// <summary>
        /// The check queries the database, so a membership added earlier but not yet saved is not
        /// seen and a second call before SaveChanges queues a duplicate.
        /// </summary>
        public void AddMembership(Guid accountId, Guid brainId)
        {
            if (_context.Set<BrainMembership>().FirstOrDefault(m => m.AccountId == accountId && m.BrainId == brainId) == null)
            {
                _context.Add(new BrainMembership
                {
                    Id = Guid.NewGuid(),
                    AccountId = accountId,
                    BrainId = brainId,
                    IsActive = true
                });
            }
        }

        /// <summary>
        /// Replaces the stored id list or creates a selection; the result is true on both paths.
        /// </summary>
        public bool SetThoughtSelection(Guid accountId, Guid brainId, List<Guid> thoughtIds)
        {
            var selection = _context.Set<ThoughtSelection>().FirstOrDefault(s => s.AccountId == accountId && s.BrainId == brainId);
            if (selection != null)
            {
                selection.ThoughtIds = thoughtIds;
                _context.Update(selection);
            }
            else
            {
                selection = ThoughtSelection.Create(accountId, brainId, thoughtIds);
                _context.Add(selection);
            }
            return true;
        }

        public string GetSetting(string key)
            => _context.Set<Setting>().FirstOrDefault(s => s.Key == key)?.Value;

        /// <summary>
        /// Same update-or-insert pattern as TouchBrainAccess, matched on Key and with no id
        /// assigned here.
        /// </summary>
        public void SetSetting(string key, string value)
        {
            var setting = _context.Set<Setting>().FirstOrDefault(s => s.Key == key);
            if (setting != null)
            {
                setting.Value = value;
                _context.Update(setting);
                return;
            }
            setting = new Setting { Key = key, Value = value };
            _context.Set<Setting>().Add(setting);
        }

        public Exception Validate<T>(T entity) where T : EntityBase
            => _validator(_context, entity);

        public BrainItem GetBrainItem(Guid brainId, Guid itemId)
            => _context.Set<BrainItem>().FirstOrDefault(i => i.BrainId == brainId && i.ItemId == itemId);

        public List<BrainItem> GetBrainItems(Guid brainId)
            => _context.Set<BrainItem>().Where(i => i.BrainId == brainId).ToList();

        /// <summary>
        /// Keeps the schema flag so each entity's Configure can shape the model to match, and takes
        /// its provider setup from the caller's delegate.
        /// </summary>
        internal sealed class StoreContext : DbContext
        {
            readonly bool _manageSchema;
            readonly Action<DbContextOptionsBuilder> _configure;

            public StoreContext(bool manageSchema, Action<DbContextOptionsBuilder> configure)
            {
                _manageSchema = manageSchema;
                _configure = configure;
            }

            /// <summary>
            /// The caller's delegate supplies all provider settings, such as the database
            /// connection, when the context first builds its options.
            /// </summary>
            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
                => _configure(optionsBuilder);

            /// <summary>
            /// The entity types match those in EnsureTables and appear in the same order, so a type
            /// added here also needs a line there for its table to be created.
            /// </summary>
            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                Account.Configure(_manageSchema, modelBuilder);
                UserThoughtState.Configure(_manageSchema, modelBuilder);
                BrainState.Configure(_manageSchema, modelBuilder);
                BrainAccess.Configure(_manageSchema, modelBuilder);
                BrainMembership.Configure(_manageSchema, modelBuilder);
                ThoughtSelection.Configure(_manageSchema, modelBuilder);
                SyncRecord.Configure(_manageSchema, modelBuilder);
                BrainItem.Configure(_manageSchema, modelBuilder);
                ClientBrain.Configure(_manageSchema, modelBuilder);
                // Setting is set up through ConfigureModel instead of Configure.
                Setting.ConfigureModel(_manageSchema, modelBuilder);
                ServerConfiguration.Configure(_manageSchema, modelBuilder);
            }
        }
    }
}
