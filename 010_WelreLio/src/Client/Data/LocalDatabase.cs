/*
 * Wraps an Entity Framework Core context over the local store and exposes typed get, add, update
 * and remove calls, plus helpers for settings, bookmarks, id lists, brain access records and local
 * changes. The constructor turns off query tracking and automatic change detection, so entities
 * read here are detached, and writes are only queued by Add, Update or Remove until the caller
 * runs SaveChanges. The isClientDatabase flag flows into model building and schema upgrade, and it
 * gates the client-only helpers, which throw when it is false. Adding, updating or removing a
 * LocalChange through the generic methods also notifies the change listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using WelreLio.Core;
using WelreLio.Core.Storage;
using WelreLio.Client.Entities;


namespace WelreLio.Client.Data
{
    public sealed class LocalDatabase : IDisposable
    {
        /// <summary>
        /// Context whose provider setup comes from the caller's delegate and whose model is built
        /// from each entity type's own static configuration, with the client flag passed through.
        /// </summary>
        internal sealed class LocalDbContext : DbContext
        {
            private readonly bool _isClientDatabase;

            private readonly Action<DbContextOptionsBuilder> _configure;

            public LocalDbContext(bool isClientDatabase, Action<DbContextOptionsBuilder> configure)
            {
                _isClientDatabase = isClientDatabase;
                _configure = configure;
            }

            /// <summary>
            /// Runs the caller's delegate each time EF Core configures the context, which is where
            /// the provider and connection are chosen.
            /// </summary>
            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            {
                _configure(optionsBuilder);
            }

            /// <summary>
            /// Each entity type registers its own mapping. The flag lets an entity map itself
            /// differently for a client or non-client store. Setting is configured through
            /// BuildModel rather than ConfigureModel.
            /// </summary>
            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                Account.ConfigureModel(_isClientDatabase, modelBuilder);
                BrainItemState.ConfigureModel(_isClientDatabase, modelBuilder);
                ClientBrain.ConfigureModel(_isClientDatabase, modelBuilder);
                BrainAccess.ConfigureModel(_isClientDatabase, modelBuilder);
                Bookmark.ConfigureModel(_isClientDatabase, modelBuilder);
                GuidListEntry.ConfigureModel(_isClientDatabase, modelBuilder);
                SyncRecord.ConfigureModel(_isClientDatabase, modelBuilder);
                LocalChange.ConfigureModel(_isClientDatabase, modelBuilder);
                CachedFile.ConfigureModel(_isClientDatabase, modelBuilder);
                Setting.BuildModel(_isClientDatabase, modelBuilder);
                BrainSnapshot.ConfigureModel(_isClientDatabase, modelBuilder);
            }
        }

        private readonly LocalDbContext _context;

        private readonly bool _isClientDatabase;

        /// <summary>
        /// Called by Validate with the live context and an entity, and returns the exception it
        /// produces.
        /// </summary>
        private readonly Func<DbContext, EntityBase, Exception> _validator;

        /// <summary>
        /// Receives OnLocalChangesUpdated whenever a LocalChange is queued through Add, Update or
        /// either Remove overload.
        /// </summary>
        private IChangeListener _changeListener;

        private Guid _instanceId = Guid.NewGuid();

        /// <summary>
        /// The logger name is produced by Decode when the type is first initialized.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("²\u0085\u0091¹qkxv1eA]^,=~\u0013?\u0011\r]9íáêøéàÊÆØ\u0083¨\u00A0»¹\u0080\u009E\u0098\u0097n", "▼"));

        public LocalDatabase(bool isClientDatabase, Action<DbContextOptionsBuilder> configure, Func<DbContext, EntityBase, Exception> validator, IChangeListener changeListener)
        {
            _isClientDatabase = isClientDatabase;
            _validator = validator;
            _context = new LocalDbContext(isClientDatabase, configure);
            // With NoTracking, queried entities are not attached, so editing one has no effect
            // until it is passed to Update. GetTracked can only find entities that were explicitly
            // added, updated or removed.
            _context.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;
            _context.ChangeTracker.AutoDetectChangesEnabled = false;
            _changeListener = changeListener;
        }

        /// <summary>
        /// Runs one SchemaUpgrader pass per entity type, in the same order as OnModelCreating. It
        /// does nothing when the flag is false.
        /// </summary>
        public void UpgradeSchema()
        {
            if (_isClientDatabase)
            {
                SchemaUpgrader.UpgradeTable<Account>(_context);
                SchemaUpgrader.UpgradeTable<BrainItemState>(_context);
                SchemaUpgrader.UpgradeTable<ClientBrain>(_context);
                SchemaUpgrader.UpgradeTable<BrainAccess>(_context);
                SchemaUpgrader.UpgradeTable<Bookmark>(_context);
                SchemaUpgrader.UpgradeTable<GuidListEntry>(_context);
                SchemaUpgrader.UpgradeTable<SyncRecord>(_context);
                SchemaUpgrader.UpgradeTable<LocalChange>(_context);
                SchemaUpgrader.UpgradeTable<CachedFile>(_context);
                SchemaUpgrader.UpgradeTable<Setting>(_context);
                SchemaUpgrader.UpgradeTable<BrainSnapshot>(_context);
            }
        }

        /// <summary>
        /// XORs each character with a mask derived from the key and its position. XOR undoes
        /// itself, so running the same key over the output gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of the first four key characters is taken as a char, so it wraps modulo
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, so it lies between 0 and 254 and only the low
                // byte of each character changes. For example, a seed of 300 gives a mask of 45 at
                // i = 0, 52 at i = 1 and 59 at i = 2.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Executes immediately against the database, outside the queued changes. It needs no
        /// SaveChanges.
        /// </summary>
        public void FixLegacyData()
        {
            // Replaces NULL tokens with the all-zero GUID value, so that reading the column as a
            // non-nullable Guid succeeds.
            _context.Database.ExecuteSqlInterpolated($"UPDATE [Accounts] SET [AuthenticationTokenId] = '00000000-0000-0000-0000-000000000000' WHERE [AuthenticationTokenId] IS NULL");
            _context.Database.ExecuteSqlInterpolated($"UPDATE [ClientBrains] SET [BrainStatus] = 0 WHERE [BrainStatus] IS NULL");
            // A third statement, whose SQL text is produced by Decode at run time.
            _context.Database.ExecuteSqlRaw(Decode("è\u0094\u008F\u0093\u008D¥Çµ¶\u0090mn|mbUO\\R0\u0017q\u000B\u001A2M/8íçãòýÐØÚÌ¤\u009B¶¸¾¢\u008A\u009B\u0095tzjUrQEFd`zne|4\"4*:¦Ö×ôÌÚÕÔË±¥¥¿²\u0091\u0081\u0095»de\u007FoSMlYH*?\u000Fy)4N;)ÏÆ", "¼\u0094\u0091ÚþDGß¾F"));
        }

        /// <summary>
        /// SingleOrDefault returns null when no row matches and throws InvalidOperationException
        /// when more than one does. The result is detached.
        /// </summary>
        public T Get<T>(Guid id) where T : EntityBase, new()
        {
            return _context.Set<T>().SingleOrDefault((T entity) => entity.Id == id);
        }

        /// <summary>
        /// Searches only the change tracker and never queries the database. It returns null when no
        /// tracked entry of type T has this id.
        /// </summary>
        public T GetTracked<T>(Guid id) where T : EntityBase
        {
            EntityEntry<T>? entry = _context.ChangeTracker.Entries<T>().Where((EntityEntry<T> e) => e.Entity.Id == id).FirstOrDefault();
            if (entry != null)
            {
                return entry.Entity;
            }

            return default(T);
        }

        public List<T> GetAll<T>() where T : EntityBase, new()
        {
            return _context.Set<T>().ToList();
        }

        /// <summary>
        /// Only queues the insert. The listener is called before anything is saved.
        /// </summary>
        public void Add<T>(T entity) where T : EntityBase
        {
            _context.Add(entity);
            if (entity is LocalChange)
            {
                _changeListener.OnLocalChangesUpdated();
            }
        }

        public void Update<T>(T entity) where T : EntityBase
        {
            _context.Update(entity);
            if (entity is LocalChange)
            {
                _changeListener.OnLocalChangesUpdated();
            }
        }

        public void Remove<T>(T entity) where T : EntityBase
        {
            _context.Remove(entity);
            if (entity is LocalChange)
            {
                _changeListener.OnLocalChangesUpdated();
            }
        }

        /// <summary>
        /// Deletes by key without loading the row: a new T holding only the id is attached in the
        /// Deleted state. EF Core throws if another instance with the same key is already tracked.
        /// </summary>
        public void Remove<T>(Guid id) where T : EntityBase, new()
        {
            T stub = new T();
            stub.Id = id;
            T entity = stub;
            _context.Remove(entity);
            if (entity is LocalChange)
            {
                _changeListener.OnLocalChangesUpdated();
            }
        }

        /// <summary>
        /// Writes every queued insert, update and delete in one call. Nothing that the other
        /// methods queue reaches the database before this.
        /// </summary>
        public void SaveChanges()
        {
            _context.SaveChanges();
        }

        public void Dispose()
        {
            _context.Dispose();
        }

        /// <summary>
        /// Moves the item states, the brain row, the sync records and the local changes from the
        /// old brain id to the new one. Key values cannot be changed in place, so each row is
        /// queued for delete and a re-keyed copy is queued for insert. It writes through the
        /// context directly, so the change listener is not notified.
        /// </summary>
        public void ChangeBrainId(Guid oldBrainId, Guid newBrainId)
        {
            // Client-only methods throw a plain Exception, whose message comes from Decode, when
            // the flag is false.
            if (!_isClientDatabase)
            {
                throw new Exception(Decode(@"ￂ￼ￓﾴ妼搎ﾰ琪ￌþ┡﾿ﾗﾘﾙﾻx‡…」ﾮﾄ﾿mn]ny4\-'\2/0", "\u001BëpÐö"));
            }

            IdRemapper remapper = new IdRemapper(oldBrainId, newBrainId);
            foreach (BrainItemState item in _context.Set<BrainItemState>().Where(x => x.BrainId == oldBrainId))
            {
                _context.Remove(item);
                // CurrentValues.ToObject builds a separate instance from the entry's values. The
                // copy can then take new keys while the original stays marked Deleted.
                BrainItemState copy = (BrainItemState)_context.Entry(item).CurrentValues.ToObject();
                copy.BrainId = newBrainId;
                copy.ItemId = remapper.Map(copy.ItemId);
                // The id is derived from account, brain and item, so it is recomputed after the
                // brain and item ids change.
                copy.Id = BrainItemState.ComputeId(copy.AccountId, copy.BrainId, copy.ItemId);
                _context.Add(copy);
            }

            foreach (ClientBrain brain in _context.Set<ClientBrain>().Where(x => x.Id == oldBrainId))
            {
                _context.Remove(brain);
                ClientBrain copy = (ClientBrain)_context.Entry(brain).CurrentValues.ToObject();
                copy.Id = newBrainId;
                _context.Add(copy);
            }

            foreach (SyncRecord record in _context.Set<SyncRecord>().Where(x => x.BrainId == oldBrainId))
            {
                _context.Remove(record);
                SyncRecord copy = (SyncRecord)_context.Entry(record).CurrentValues.ToObject();
                copy.BrainId = newBrainId;
                copy.Id = remapper.Map(copy.Id);
                // Moved sync records are reset to Pending, with SyncedUtc set to
                // DateTime.MinValue.
                copy.SyncedUtc = DateTime.MinValue;
                copy.Status = SyncStatus.Pending;
                _context.Add(copy);
            }

            foreach (LocalChange change in _context.Set<LocalChange>().Where(x => x.BrainId == oldBrainId))
            {
                _context.Remove(change);
                LocalChange copy = (LocalChange)_context.Entry(change).CurrentValues.ToObject();
                copy.BrainId = newBrainId;
                copy.Id = remapper.Map(copy.Id);
                _context.Add(copy);
            }
        }

        /// <summary>
        /// Returns all item states for this account and brain pair, detached. It returns an empty
        /// list when none exist.
        /// </summary>
        public List<BrainItemState> GetItemStates(Guid accountId, Guid brainId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode("5íüðôöÂ\u008DÃÓ§§ð¹±\u0091Ì\u0081\u008Flgyyy\u0005C]\u001A\u00129#?)\u0001E", "ò\u001DÁªá\u009F"));
            }

            return (from state in _context.Set<BrainItemState>()
                    where state.AccountId == accountId && state.BrainId == brainId
                    select state).ToList();
        }

        public List<BrainAccess> GetBrainAccesses(Guid accountId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode("TJ]SU)#n\"4\u0006\u0004Q\u0016\u0010ò\u00ADæîÌÇÙÙÙå£½ú²\u0099\u0083\u009F\u0089`\"", "ｉｦｬｱｴ℮살蓊猋㩈決̱"));
            }

            return (from access in _context.Set<BrainAccess>()
                    where access.AccountId == accountId
                    select access).ToList();
        }

        /// <summary>
        /// Returns the first entry for this owner and key, or null. Ids are not stored in a set
        /// order, so the choice among duplicates is not defined.
        /// </summary>
        public GuidListEntry GetIdList(Guid ownerId, Guid keyId)
        {
            return _context.Set<GuidListEntry>().Where((entry) => entry.OwnerId == ownerId && entry.KeyId == keyId).FirstOrDefault();
        }

        /// <summary>
        /// Inserts or updates the access record for this brain and account, stamping the current
        /// UTC time. The lookup sees only saved rows, so two calls before SaveChanges both add a
        /// record.
        /// </summary>
        public void TouchBrainAccess(Guid brainId, Guid accountId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode("3ïþîúôÀ\u008BÅÑ¥©î»³\u0097Ê\u0083\u008Dnig{{\u0003E_\u0018l7!=/\u0007G", ";\u0081Áû@XGõMA"));
            }

            BrainAccess access = (from a in _context.Set<BrainAccess>()
                          where a.BrainId == brainId && a.AccountId == accountId
                          select a).FirstOrDefault();
            if (access != null)
            {
                access.LastAccessedUtc = DateTime.UtcNow;
                // The record came from a no-tracking query, so Update attaches it with every
                // property marked modified.
                _context.Update(access);
            }
            else
            {
                _context.Add(new BrainAccess
                {
                    Id = Guid.NewGuid(),
                    BrainId = brainId,
                    AccountId = accountId,
                    LastAccessedUtc = DateTime.UtcNow
                });
            }
        }

        public void RemoveBookmark(Guid ownerId, Guid targetId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode(@"ﾄﾦﾴﾾﾰﾱﾷﾴ￈¿þ懴潙熣ÿ杮ºý㖨ýđ̬ĉ̴мŨ似Ûx", "Ð ZIå\u009D\u0086FÊØ"));
            }

            Bookmark bookmark = (from b in _context.Set<Bookmark>()
                           where b.OwnerId == ownerId && b.TargetId == targetId
                           select b).FirstOrDefault();
            if (bookmark != null)
            {
                _context.Remove(bookmark);
            }
        }

        /// <summary>
        /// Adds an enabled bookmark with a fresh id only when no saved row already links this owner
        /// to this target. A bookmark queued but not yet saved is not seen by the check.
        /// </summary>
        public void AddBookmark(Guid ownerId, Guid targetId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode("¸\u0096vfb|x\u0003]Y]Qf#;/B\u001B\u0005\u0019\u0010ìâôºÎÆ\u008FåÌ¨¢¦¼Î", "S@£ºÆ¹,B"));
            }

            if (_context.Set<Bookmark>().Where((b) => b.OwnerId == ownerId && b.TargetId == targetId).FirstOrDefault() == null)
            {
                _context.Add(new Bookmark
                {
                    Id = Guid.NewGuid(),
                    OwnerId = ownerId,
                    TargetId = targetId,
                    IsEnabled = true
                });
            }
        }

        /// <summary>
        /// Replaces the id list stored under this owner and key, or creates one through
        /// GuidListEntry.Create. The return value is always true.
        /// </summary>
        public bool SaveIdList(Guid ownerId, Guid keyId, List<Guid> ids)
        {
            GuidListEntry entry = _context.Set<GuidListEntry>().Where((e) => e.OwnerId == ownerId && e.KeyId == keyId).FirstOrDefault();
            if (entry != null)
            {
                entry.Ids = ids;
                _context.Update(entry);
            }
            else
            {
                entry = GuidListEntry.Create(ownerId, keyId, ids);
                _context.Add(entry);
            }

            return true;
        }

        /// <summary>
        /// Returns null both when the key is absent and when it is stored with a null value.
        /// </summary>
        public string? GetSetting(string key)
        {
            return _context.Set<Setting>().Where((s) => s.Key == key).FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Inserts or updates a setting matched by Key. A null value is stored as given, not
        /// treated as a delete.
        /// </summary>
        public void SetSetting(string key, string? value)
        {
            Setting setting = _context.Set<Setting>().Where((s) => s.Key == key).FirstOrDefault();
            if (setting != null)
            {
                setting.Value = value;
                _context.Update(setting);
            }
            else
            {
                setting = new Setting
                {
                    Key = key,
                    Value = value
                };
                _context.Set<Setting>().Add(setting);
            }
        }

        public Exception? Validate<T>(T entity) where T : EntityBase
        {
            return _validator(_context, entity);
        }

        /// <summary>
        /// Returns the first local change for this brain and item, or null when none matches.
        /// </summary>
        public LocalChange? GetLocalChange(Guid brainId, Guid itemId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode("s/>.:4\0K\u0005\u0011åé®ûó×\u008AÃÍÑ¨¤º¼Â\u0086\u009E×\u00ADwa}oG\u0007", "Êö\u0006rý\u0085"));
            }

            return _context.Set<LocalChange>().Where((c) => c.BrainId == brainId && c.ItemId == itemId).FirstOrDefault();
        }

        /// <summary>
        /// Returns every local change for the brain as detached entities, in no set order.
        /// </summary>
        public List<LocalChange> GetLocalChanges(Guid brainId)
        {
            if (!_isClientDatabase)
            {
                throw new Exception(Decode("~P3-?3\u0005H\u0018\u001E\u0018ê«üöÔ\u0087ÜÀÒ\u00AD£¿¿ÿ\u0089\u0083Ô¨rfxlz\u0008", "Äl\u0010õp6>øof~Û"));
            }

            return (from change in _context.Set<LocalChange>()
                    where change.BrainId == brainId
                    select change).ToList();
        }
    }
}
