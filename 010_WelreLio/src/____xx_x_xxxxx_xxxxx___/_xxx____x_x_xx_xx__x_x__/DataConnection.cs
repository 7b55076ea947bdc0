/*
 * Wraps an Entity Framework Core context in a small data-access API. It offers generic get, add,
 * update and remove for entities that share one base type with a Guid key, plus keyed lookups and
 * upserts for particular tables. The constructor builds a nested DbContext: a caller-supplied
 * delegate sets up its provider, and static configuration methods on each entity type build its
 * model, each given the client flag. Queries run untracked and automatic change detection is off,
 * so the mutating methods only stage work through explicit Add, Update or Remove calls, and
 * nothing is written until SaveChanges; ReplaceAll and FixNullColumns are the exceptions and write
 * at once. Many methods throw unless the instance was created as a client, and staging changes to
 * one entity type also calls the notifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.EntityFrameworkCore;

using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;

using WelreLio._xxxxxx___xxx____xx_x__x;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__
{
    /// <summary>
    /// Owns one DbContext for its whole lifetime, so an instance must be disposed and must not be
    /// shared across threads, since DbContext is not thread safe.
    /// </summary>
    public sealed class DataConnection : IDisposable
    {
        /// <summary>
        /// The single context behind every method; all staged inserts, updates and deletes build up
        /// here until SaveChanges runs.
        /// </summary>
        private readonly DataContext _context;

        /// <summary>
        /// Fixed at construction and also passed into the context's model building; when false,
        /// EnsureTables does nothing and the client-only methods throw.
        /// </summary>
        private readonly bool _isClient;
        /// <summary>
        /// Caller-supplied check that gets the live context and an entity and returns an Exception;
        /// Validate hands that value back without throwing it.
        /// </summary>
        private readonly Func<DbContext, WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x, Exception> _validator;
        /// <summary>
        /// Called after Add, Update or Remove stages a change to the entity type those methods test
        /// for, before anything is saved.
        /// </summary>
        private _x___x_x__x__xxx__xxxxx _notifier;

        private readonly Guid _connectionId = Guid.NewGuid();
        private static readonly ILogger _logger = __x__x__x_xxx_xxxx_x_x__.GetLogger(nameof(DataConnection));

        /// <summary>
        /// The configure delegate is not run here; EF Core calls it through OnConfiguring the first
        /// time the context needs its options.
        /// </summary>
        public DataConnection(bool isClient, Action<DbContextOptionsBuilder> configure, Func<DbContext, WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x, Exception> validator, _x___x_x__x__xxx__xxxxx notifier)
        {
            _isClient = isClient;

            _validator = validator;

            _context = new DataContext(isClient, configure);
            // With NoTracking, query results never enter the change tracker, so editing a returned
            // entity has no effect unless it is passed to Update, and GetTracked finds only
            // entities attached by Add, Update or Remove.
            _context.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;

            // For speed
            _context.ChangeTracker.AutoDetectChangesEnabled = false;

            _notifier = notifier;
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters truncated to a char; % binds tighter than ^, so the mask always
        /// lies in 0..254. With seed 100, position 2 uses mask 114 and position 30 uses (100 + 210)
        /// % 255 = 55. XOR undoes itself, so applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Server instances return at once. Clients call the same generic helper once for each of
        /// the eleven entity types that OnModelCreating configures, in the same order.
        /// </summary>
        public void EnsureTables()
        {
            if (_isClient == false)
                return;

            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xxxxxxxx_xxx______xxx_x>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_xxx___xx___xx___x_>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.____x_xxx_____xxx_xxxxx>(_context);
            WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x_xxx____xx_x_xxxx>(_context);
        }

        /// <summary>
        /// Runs straight against the database on both clients and servers, bypassing the change
        /// tracker and needing no SaveChanges. The interpolated strings have no holes, so no
        /// parameters are created and the SQL runs as written, backfilling NULLs in two columns
        /// with fixed values.
        /// </summary>
        public void FixNullColumns()
        {
            _context.Database.ExecuteSqlInterpolated($"UPDATE [Accounts] SET [AuthenticationTokenId] = '00000000-0000-0000-0000-000000000000' WHERE [AuthenticationTokenId] IS NULL");
            _context.Database.ExecuteSqlInterpolated($"UPDATE [ClientBrains] SET [BrainStatus] = 0 WHERE [BrainStatus] IS NULL");

            _context.Database.ExecuteSqlRaw(DecodeString("", "°°\u0096~ë\u0096dùÇü"));
        }

        /// <summary>
        /// SingleOrDefault returns null when no row has the id and throws InvalidOperationException
        /// when more than one does; the result is untracked.
        /// </summary>
        public T Get<T>(Guid id) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x, new()
        {
            return _context.Set<T>().SingleOrDefault(entity => entity.__x__xxxx_x_xx__x_x__x == id);
        }

        /// <summary>
        /// Looks only in the change tracker and never queries the database, so it returns null for
        /// any entity that was merely read through Get or GetAll. FirstOrDefault is enough because
        /// the tracker holds at most one instance per key.
        /// </summary>
        public T GetTracked<T>(Guid id) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x
        {
            var entry = _context.ChangeTracker.Entries<T>().Where(e => e.Entity.__x__xxxx_x_xx__x_x__x == id).FirstOrDefault();
            if (entry != null)
                return entry.Entity;

            return null;
        }

        /// <summary>
        /// Loads the whole table into memory as untracked objects; an empty table gives an empty
        /// list, not null.
        /// </summary>
        public List<T> GetAll<T>() where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x, new()
        {
            return _context.Set<T>().ToList();
        }

        /// <summary>
        /// Stages an insert only. The notifier fires right away, before SaveChanges, so it is
        /// called even if the save later fails or never happens.
        /// </summary>
        public void Add<T>(T entity) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x
        {
            _context.Add(entity);

            if (entity is WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__)
                _notifier.__xxx_xxx__x__xxx__xx();
        }

        /// <summary>
        /// Update attaches the entity and marks every property Modified, which is needed because
        /// queried entities are untracked; the save then writes all columns, not just the changed
        /// ones.
        /// </summary>
        public void Update<T>(T entity) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x
        {
            _context.Update(entity);

            if (entity is WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__)
                _notifier.__xxx_xxx__x__xxx__xx();
        }

        /// <summary>
        /// Marks the entity Deleted; the row goes only on the next SaveChanges.
        /// </summary>
        public void Remove<T>(T entity) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x
        {
            _context.Remove(entity);

            if (entity is WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__)
                _notifier.__xxx_xxx__x__xxx__xx();
        }

        /// <summary>
        /// Builds a stub with only its key set and marks it Deleted, so no read is needed first. EF
        /// Core throws if another instance with the same key is already tracked, and SaveChanges
        /// raises a concurrency exception if no row with that key exists.
        /// </summary>
        public void Remove<T>(Guid id) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x, new()
        {
            var entity = new T()
            {
                __x__xxxx_x_xx__x_x__x = id
            };

            _context.Remove(entity);

            if (entity is WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__)
                _notifier.__xxx_xxx__x__xxx__xx();
        }

        /// <summary>
        /// With automatic change detection off, this writes what the explicit Add, Update and
        /// Remove calls have staged; edits made to an Unchanged tracked entity without calling
        /// Update are not picked up.
        /// </summary>
        public void SaveChanges()
        {
            _context.SaveChanges();
        }

        /// <summary>
        /// Disposes the owned context; the instance cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _context.Dispose();
        }

        /// <summary>
        /// Allowed for one entity type only and throws for any other. It reads every row, detaches
        /// tracked copies, runs a raw statement built around the mapped table name and inserts the
        /// rows again, all in one transaction.
        /// </summary>
        public void ReplaceAll<T>() where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x, new()
        {
            if (typeof(T) != typeof(WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x_xxx____xx_x_xxxx))
                throw new InvalidOperationException(DecodeString("¼\u0087\u009F\u008E%avnIGK\u0016T7k=7\u000C\u001EN\u001C\u0012÷ïÿüúÂ\u008DÀÔâ«µ÷«\u0096\u0089\u0097Údfb7]IEVT5\n=74\n*\u0011\u001AåôýÐò×ØÈ", ""));

            // The rows are read before the transaction starts and come back untracked, so AddRange
            // can attach them all as new inserts.
            List<T> items = _context.Set<T>().ToList();

            // GetTableName returns null when the type is not mapped to a table, and the
            // null-conditional also covers a type missing from the model; both cases throw below.
            var entityType = _context.Model.FindEntityType(typeof(T));
            var tableName = entityType?.GetTableName();
            if (tableName is null)
                throw new InvalidOperationException(DecodeString("ÿ¬¿½¼ÿ\u0088\u0082\u0080Ûec\u007F|?RLVW'i>63\0L\u0015\u0015ó¨ûïíÁ\u008B", "") + typeof(T).Name);

            // Detaching is needed because AddRange would throw on an entity whose key matches an
            // instance already in the tracker.
            foreach (var entry in _context.ChangeTracker.Entries<T>())
                entry.State = EntityState.Detached;

            using (var transaction = _context.Database.BeginTransaction())
            {
                try
                {
                    // The table name comes from the EF model mapping and is concatenated between
                    // two decoded pieces of the statement.
                    _context.Database.ExecuteSqlRaw(DecodeString("", "ÏsÀ\u008Etù³,\u0081ä\u008EÁ¿^") + tableName + DecodeString("\u0018", "4Aãë\u0017òv"));

                    _context.AddRange(items);
                    // SaveChanges joins the transaction begun on this context's Database, so the
                    // raw statement and the inserts commit or fail together.
                    _context.SaveChanges();

                    transaction.Commit();
                }
                catch
                {
                    // After rollback neither the raw statement nor the inserts take effect, and
                    // the bare throw keeps the original exception and its stack trace.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Client only. For four entity sets, each row tied to the old owner is removed and an
        /// edited copy is added, because EF Core cannot change a tracked key in place. Ids are
        /// translated by a mapper built from the old and new owner ids, and everything stays staged
        /// until SaveChanges.
        /// </summary>
        public void MoveToNewOwner(Guid oldOwnerId, Guid newOwnerId)
        {
            if (_isClient == false)
                throw new Exception(DecodeString("", "\u000Cå~jç6 Öú\u00AD"));

            var idMapper = new WelreLio._xxxxxx___xxx____xx_x__x._x__xxx__x_x_xxx_x______(oldOwnerId, newOwnerId);

            foreach (var oldItem in _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx>().Where(item => item.__x__xx__xx_xxxx__xx___ == oldOwnerId))
            {
                _context.Remove(oldItem);
                // CurrentValues.ToObject creates a new, detached instance holding the same scalar
                // values, so the copy does not share identity with the entity just marked Deleted;
                // navigation properties are not copied.
                var newItem = (WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx)_context.Entry(oldItem).CurrentValues.ToObject();

                newItem.__x__xx__xx_xxxx__xx___ = newOwnerId;
                newItem._x_x_xxxx__xxxx_x_x = idMapper._xx___xxx___x_x_xx__x_x(newItem._x_x_xxxx__xxxx_x_x);
                // The key is recomputed from three fields by a static method, so it has to come
                // after the owner and mapped-field assignments above or it would be built from the
                // old values.
                newItem.__x__xxxx_x_xx__x_x__x = WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx._x____xxxx_x__xx_xx_xx(newItem.___x___x_____x_x_xxx__xx, newItem.__x__xx__xx_xxxx__xx___, newItem._x_x_xxxx__xxxx_x_x);

                _context.Add(newItem);
            }

            foreach (var oldOwner in _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_>().Where(item => item.__x__xxxx_x_xx__x_x__x == oldOwnerId))
            {
                _context.Remove(oldOwner);
                var newOwner = (WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_)_context.Entry(oldOwner).CurrentValues.ToObject();

                // For this set the row's own key is the owner id, so the copy takes newOwnerId
                // directly instead of going through the mapper.
                newOwner.__x__xxxx_x_xx__x_x__x = newOwnerId;
                _context.Add(newOwner);
            }

            foreach (var oldRecord in _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__>().Where(item => item.__x_____xxxxx___xxxxx_xx == oldOwnerId))
            {
                _context.Remove(oldRecord);
                var newRecord = (WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__)_context.Entry(oldRecord).CurrentValues.ToObject();

                newRecord.__x_____xxxxx___xxxxx_xx = newOwnerId;
                newRecord.__x__xxxx_x_xx__x_x__x = idMapper._xx___xxx___x_x_xx__x_x(newRecord.__x__xxxx_x_xx__x_x__x);
                // Beyond the owner and mapped key, the copied record also has one timestamp reset
                // to DateTime.MinValue and one field set to a fixed enum value.
                newRecord.__x_x_xx_____x_x___xxxxx = DateTime.MinValue;
                newRecord._x__xx_x___x_____x__x__ = _x___x_____x___xx_xx__.__x___x_x___x___x_xxxx_;

                _context.Add(newRecord);
            }

            foreach (var oldOwned in _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__>().Where(item => item._x_x____xxx_____x__xx_xx == oldOwnerId))
            {
                _context.Remove(oldOwned);
                var newOwned = (WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__)_context.Entry(oldOwned).CurrentValues.ToObject();

                newOwned._x_x____xxx_____x__xx_xx = newOwnerId;
                // The owned row keeps its other fields, while its key is translated through the
                // same mapper used for the other sets.
                newOwned.__x__xxxx_x_xx__x_x__x = idMapper._xx___xxx___x_x_xx__x_x(newOwned.__x__xxxx_x_xx__x_x__x);

                _context.Add(newOwned);
            }
        }

        /// <summary>
        /// Client only; returns the rows matching both the source id and the owner id, as an
        /// untracked list that may be empty.
        /// </summary>
        public List<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx> GetItems(Guid sourceId, Guid ownerId)
        {
            if (_isClient == false)
                throw new Exception(DecodeString("", "\u0015sÊ\u000FÏÃ9,£"));

            return _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx>().Where(item => item.___x___x_____x_x_xxx__xx == sourceId && item.__x__xx__xx_xxxx__xx___ == ownerId).ToList();
        }

        /// <summary>
        /// Client only; returns every visit row for the owner, untracked.
        /// </summary>
        public List<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x> GetVisits(Guid ownerId)
        {
            if (_isClient == false)
            {
                throw new Exception(DecodeString("ÕÍÜÐÔÖ¢í£³\u0087\u0087Ð\u0099\u0091r-fnLGYYYe#=z2\u0019\u0003\u001F\tá¥", "bÄ/F"));
            }

            return _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x>().Where(visit => visit.___x_xxx_xxx_____xx___xx == ownerId).ToList();
        }

        /// <summary>
        /// Available on clients and servers alike. It returns null when no row matches the pair of
        /// ids, and the first match when there are several.
        /// </summary>
        public WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_xxx___xx___xx___x_ GetGuidList(Guid firstId, Guid secondId)
        {
            return _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_xxx___xx___xx___x_>().FirstOrDefault(list => list._x_____xxxxx__x_x_xxxx_x == firstId && list._xx____x_x__xx_x_x___x_ == secondId);
        }

        /// <summary>
        /// Client only upsert: refreshes the UTC timestamp on an existing row or stages a new row
        /// with a fresh Guid key. The lookup reads the database, not pending inserts, so two calls
        /// for the same pair before SaveChanges stage two new rows.
        /// </summary>
        public void RecordVisit(Guid visitedId, Guid ownerId)
        {
            if (_isClient == false)
            {
                throw new Exception(DecodeString("iIXTP*.q/7\u0003\u0003T\u0015íý°åëËÂÚÔ¦è\u00A0¸ý·\u009A\u009E\u0090um!", ""));
            }

            var visit = _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x>().FirstOrDefault(item => item._____x_x__xxx__x__x_xx == visitedId && item.___x_xxx_xxx_____xx___xx == ownerId);
            if (visit != null)
            {
                visit._x_xxx_x_xxx_x_x__x__ = DateTime.UtcNow;
                _context.Update(visit);
            }
            else
            {
                _context.Add(new WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x()
                {
                    __x__xxxx_x_xx__x_x__x = Guid.NewGuid(),
                    _____x_x__xxx__x__x_xx = visitedId,
                    ___x_xxx_xxx_____xx___xx = ownerId,
                    _x_xxx_x_xxx_x_x__x__ = DateTime.UtcNow
                });
            }
        }

        /// <summary>
        /// Client only; does nothing when no matching link exists, otherwise marks the first match
        /// Deleted.
        /// </summary>
        public void RemoveLink(Guid fromId, Guid toId)
        {
            if (_isClient == false)
            {
                throw new Exception(DecodeString("", "QK&KÁê"));
            }

            var link = _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xxxxxxxx_xxx______xxx_x>().FirstOrDefault(item => item._x_x____x___xxxx__xx_xxx == fromId && item._xx_x_____x__xxxxxxx == toId);
            if (link != null)
            {
                _context.Remove(link);
            }
        }

        /// <summary>
        /// Client only; stages a new link with a fresh key and its flag set to true only when the
        /// database has none for this pair. The same caveat as RecordVisit applies to repeated
        /// calls before saving.
        /// </summary>
        public void AddLink(Guid fromId, Guid toId)
        {
            if (_isClient == false)
            {
                throw new Exception(DecodeString("", "ó'\u0081*1¹o#/"));
            }

            var link = _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xxxxxxxx_xxx______xxx_x>().FirstOrDefault(item => item._x_x____x___xxxx__xx_xxx == fromId && item._xx_x_____x__xxxxxxx == toId);
            if (link == null)
            {
                _context.Add(new WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xxxxxxxx_xxx______xxx_x()
                {
                    __x__xxxx_x_xx__x_x__x = Guid.NewGuid(),
                    _x_x____x___xxxx__xx_xxx = fromId,
                    _xx_x_____x__xxxxxxx = toId,
                    _xxxxx_x_xx_xx___x_xxxx_ = true
                });
            }
        }

        /// <summary>
        /// Upsert by the pair of ids: an existing row gets the list reference and is marked
        /// Modified, otherwise the entity's static factory builds a new row that is staged. It
        /// returns true in both cases.
        /// </summary>
        public bool SetGuidList(Guid firstId, Guid secondId, List<Guid> ids)
        {
            var list = _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_xxx___xx___xx___x_>().FirstOrDefault(item => item._x_____xxxxx__x_x_xxxx_x == firstId && item._xx____x_x__xx_x_x___x_ == secondId);
            if (list != null)
            {
                list._____x__xx_x____xx_xx_x_ = ids;
                _context.Update(list);
            }
            else
            {
                list = WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_xxx___xx___xx___x_.__x_x_xxxxx_xx_xxxxx__(firstId, secondId, ids);
                _context.Add(list);
            }

            return true;
        }

        /// <summary>
        /// Returns null when no setting has the key, through the null-conditional; the first match
        /// wins if keys repeat.
        /// </summary>
        public string GetSetting(string key)
        {
            return _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.____x_xxx_____xxx_xxxxx>().FirstOrDefault(setting => setting.__x__x__xx____xxxx___xxx == key)?._xx_xx_xxx_x_xx_xx_x_xxx;
        }

        /// <summary>
        /// Upsert by key on clients and servers alike; adding through the typed DbSet works like
        /// _context.Add for a new setting.
        /// </summary>
        public void SetSetting(string key, string value)
        {
            var setting = _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.____x_xxx_____xxx_xxxxx>().FirstOrDefault(item => item.__x__x__xx____xxxx___xxx == key);
            if (setting != null)
            {
                setting._xx_xx_xxx_x_xx_xx_x_xxx = value;
                _context.Update(setting);
            }
            else
            {
                setting = new()
                {
                    __x__x__xx____xxxx___xxx = key,
                    _xx_xx_xxx_x_xx_xx_x_xxx = value
                };

                _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.____x_xxx_____xxx_xxxxx>().Add(setting);
            }
        }

        /// <summary>
        /// Runs the validator against the live context, so it can see staged changes, and returns
        /// its result for the caller to throw or ignore.
        /// </summary>
        public Exception Validate<T>(T entity) where T : WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x___x_xxxx__x
        {
            return _validator(_context, entity);
        }

        /// <summary>
        /// Client only; returns the first owned row matching both ids, or null.
        /// </summary>
        public WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__ FindOwnedItem(Guid ownerId, Guid otherId)
        {
            if (_isClient == false)
                throw new Exception(DecodeString("ôª½³µ\u0089\u0083Î\u0082\u0094ae2wOS\u000EGI-$868F\u0002\u001A[ÑøüþêÀ\u0082", "»KTb"));

            return _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__>().FirstOrDefault(item => item._x_x____xxx_____x__xx_xx == ownerId && item._xxxxx___xx__xxxxx___x == otherId);
        }

        /// <summary>
        /// Client only; returns every owned row for the owner as an untracked list.
        /// </summary>
        public List<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__> GetOwnedItems(Guid ownerId)
        {
            if (_isClient == false)
                throw new Exception(DecodeString("!\u0001\0\u001Cèâö¹×ÏËÛ\u009C\u00AD¥¥ø\u00AD\u0093\u0083\u009A\u0092mm1wq\u0006~EW+=5y", ""));

            return _context.Set<WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__>().Where(item => item._x_x____xxx_____x__xx_xx == ownerId).ToList();
        }

        /// <summary>
        /// Keeps the client flag and provider delegate so that configuration and model building,
        /// which EF Core runs lazily, can read them later.
        /// </summary>
        internal sealed class DataContext : DbContext
        {
            private readonly bool _isClient;
            private readonly Action<DbContextOptionsBuilder> _configure;

            public DataContext(bool isClient, Action<DbContextOptionsBuilder> configure)
            {
                _isClient = isClient;
                _configure = configure;
            }

            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            {
                // Provider and connection choice are left entirely to the caller's delegate;
                // nothing is set here.
                _configure(optionsBuilder);
            }

            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                // Each entity type sets up its own mapping from the client flag, so the model
                // built for a client can differ from a server's; the settings type uses a
                // differently named method.
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._____xxxxxxx___x_xxx.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xxxxxxxx_xxx______xxx_x.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_xxx___xx___xx___x_.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.____x_xxx_____xxx_xxxxx.__x__xxxxx____x_________(_isClient, modelBuilder);
                WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.___x_xxx____xx_x_xxxx.__x_xxxx_xx___x_x__(_isClient, modelBuilder);
            }
        }
    }
}
