/*
 * Wraps an Entity Framework Core context so that one instance serves the data of a single brain
 * id: most reads go through BrainQuery, which adds a BrainId filter, and Add and Update reject
 * entities whose BrainId differs. The constructor builds the context and an entity finder over
 * that same context, so tracked lookups and queries see the same entities. PrepareTables runs its
 * per-type step only when Guids are stored as text, and RepairData patches rows with raw SQL.
 * ChangesQuery selects rows whose modification or sync-update time falls in a window, and Update
 * clears the sync fields so an edited row falls in the window covering its new modification time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx
{
    public sealed partial class _xxxx__xx___xxxx_x___xx_ : IDisposable
    {
        /// <summary>
        /// Created once in the static constructor and shared by all instances.
        /// </summary>
        private static readonly ILogger _logger;

        /// <summary>
        /// Holds the whole embedded resource, read once when the type is first used; if reading
        /// fails, type initialization fails and every later use of the class throws.
        /// </summary>
        private static readonly string _embeddedText;

        private readonly _x_xx_xx___xx_xx__xxx__x _context;

        private readonly _x_x____x__x__xx__x_xxxx _entityFinder;

        /// <summary>
        /// The brain id this instance is scoped to; BrainQuery, EnsureSameBrain and the
        /// SearchTokens delete in Update all compare against it.
        /// </summary>
        private readonly Guid __x_x_xx_xx____x____xxx_;

        private readonly _xxx_x__xxx________xxx_x _configuration;

        /// <summary>
        /// When true, raw SQL parameters pass Guids as strings through ToDbValue, and PrepareTables
        /// does its work.
        /// </summary>
        private readonly bool _storeGuidsAsText;

        static _xxxx__xx___xxxx_x___xx_()
        {
            _logger = _x____xxxx_xxxx__x___.GetLogger(Decode("Y|~`[Q^Pk\u000F<(\u0004F+\u0017\tå¥ÐëÁÎÀñÝ·«\u0092·±\u0088\u0088\u0097\u008Fje\u007F", "-¹VÏPèbæ"));
            using (Stream stream = typeof(_xxxx__xx___xxxx_x___xx_).Assembly.GetManifestResourceStream(Decode("\"\u0015áÉàøÉÉ\u0080öÓ±¯ÿ\u008Aº\u0095\u0082\u0081\u0089`ob6KNBA\\*=\u0017%?\u0015\u0004^+ôíýï³×ÚÞ", ";\u0091\u0083&Áu")))
            using (StreamReader streamReader = new StreamReader(stream))
            {
                _embeddedText = streamReader.ReadToEnd();
            }
        }

        public _xxxx__xx___xxxx_x___xx_(Guid brainId, _xxx_x__xxx________xxx_x configuration, bool storeGuidsAsText, Action<DbContextOptionsBuilder> configureOptions)
        {
            __x_x_xx_xx____x____xxx_ = brainId;
            _configuration = configuration;
            _storeGuidsAsText = storeGuidsAsText;
            _context = new _x_xx_xx___xx_xx__xxx__x(storeGuidsAsText, configureOptions);
            // Built on the same context, so FindLocal and the skipIfTracked check in Update see
            // what this instance has tracked.
            _entityFinder = new _x_x____x__x__xx__x_xxxx(_context);
        }

        /// <summary>
        /// XORs each char with (c + i*7) % 255, where c is the sum of the key's first four chars;
        /// later key chars are ignored. If those four sum to 300, index 0 uses mask 45 and index 1
        /// uses 52. The mask is below 255, so only the low eight bits of each char change, and
        /// applying the same key twice returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// With Guids stored as binary this does nothing; otherwise the same helper runs for twelve
        /// entity types.
        /// </summary>
        public void PrepareTables()
        {
            if (_storeGuidsAsText)
            {
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_x____x____x_xx_x___x_xx>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<__xxxxxxx_xx__xx_x_xxx>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_xxxxx_x__x_x___xx_xx_x>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<__x_xxx_x____xx_xx_x_x>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<____xx__x____x__x_x_x__>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<__x_xxxxxx_x_x___xxxxx>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<___xxxx___x_x_xxx_x__x__>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_xx__x_x_xxx___xx_xx_x__>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_x______x_____xxx_x_xx>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_x___x_xx__xxx___x_x__x_>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_xxx_x__x_x_x_____xx__x>(_context);
                __xx___x_xxx____xx_xx_x_._xxx__xx___x___x_x_xxx__<_x_xx_x_x____xxxxx___xx_>(_context);
            }
        }

        /// <summary>
        /// Executes immediately, not at SaveChanges: NULL Position and NoteType in Attachments
        /// become 0, then RepairTable runs for eleven entity types.
        /// </summary>
        public void RepairData()
        {
            _context.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [Position] = 0 WHERE [Position] IS NULL");
            _context.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [NoteType] = 0 WHERE [NoteType] IS NULL");
            RepairTable<_x____x____x_xx_x___x_xx>();
            RepairTable<__xxxxxxx_xx__xx_x_xxx>();
            RepairTable<_xxxxx_x__x_x___xx_xx_x>();
            RepairTable<__x_xxx_x____xx_xx_x_x>();
            RepairTable<____xx__x____x__x_x_x__>();
            RepairTable<__x_xxxxxx_x_x___xxxxx>();
            RepairTable<___xxxx___x_x_xxx_x__x__>();
            RepairTable<_xx__x_x_xxx___xx_xx_x__>();
            RepairTable<_x___x_xx__xxx___x_x__x_>();
            RepairTable<_xxx_x__x_x_x_____xx__x>();
            RepairTable<_x_xx_x_x____xxxxx___xx_>();
        }

        /// <summary>
        /// The SQL is assembled as text: decoded fragments, the mapped table name and the current
        /// UTC tick count are concatenated, and ExecuteSqlRaw runs it with no parameters.
        /// </summary>
        private void RepairTable<T>() where T : _x___xxxxx________x_x__x
        {
            long ticks = DateTime.UtcNow.Ticks;
            string sql = Decode("", "&\u00AD§3«q\u0089") + GetTableName<T>() + Decode("@4+!\\ØÙèöüóÝÐÚ¶¬\u0094¶ª\u0080¸\u009A\u0097gT0*>", "") + $"{ticks}" + Decode("\u0006z|~\u0010\u000Cp\u000C\r\u001C\u0002\u0010/ñìîâøàÊÆÜ\u0094®£°\u0081Ã×ÑÈ", "\u0019Ê\u0008:ÐWÓ2 ");
            _context.Database.ExecuteSqlRaw(sql);
        }

        /// <summary>
        /// Turns a Guid into its string form only when Guids are stored as text; any other value,
        /// null included, is returned unchanged.
        /// </summary>
        private object ToDbValue(object value)
        {
            if (value is Guid && _storeGuidsAsText)
            {
                return value.ToString();
            }
            return value;
        }

        /// <summary>
        /// Builds by hand the predicate entity =&gt; entity.BrainId == this brain id, reading the
        /// id field through this instance and comparing with Guid's equality operator.
        /// </summary>
        private IQueryable<T> BrainQuery<T>() where T : _x___xxxxx________x_x__x
        {
            DbSet<T> dbSet = _context.Set<T>();
            ParameterExpression parameterExpression = Expression.Parameter(typeof(T), "entity");
            Expression<Func<T, bool>> predicate = Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.Property(parameterExpression, typeof(_x___xxxxx________x_x__x).GetMethod("get_BrainId", new Type[0])), Expression.Field(Expression.Constant(this, typeof(_xxxx__xx___xxxx_x___xx_)), typeof(_xxxx__xx___xxxx_x___xx_).GetField("__x_x_xx_xx____x____xxx_", BindingFlags.Instance | BindingFlags.NonPublic)), false, typeof(Guid).GetMethod("op_Equality", new Type[2]
            {
            typeof(Guid),
            typeof(Guid)
            })), parameterExpression);
            return Queryable.Where(dbSet, predicate);
        }

        /// <summary>
        /// Filters this one entity type on its own Guid property against the brain id instead of on
        /// BrainId.
        /// </summary>
        private IQueryable<_x______x_____xxx_x_xx> BrainRecordsQuery()
        {
            Expression<Func<_x______x_____xxx_x_xx, bool>> predicate = entity => entity._x___x___xxx_xxx_____xxx == __x_x_xx_xx____x____xxx_;

            return Queryable.Where(_context.Set<_x______x_____xxx_x_xx>(), predicate);
        }

        /// <summary>
        /// Throws InvalidOperationException whose message carries both the entity's BrainId and
        /// this instance's id.
        /// </summary>
        private void EnsureSameBrain<T>(T entity) where T : _x___xxxxx________x_x__x
        {
            if (entity.BrainId != __x_x_xx_xx____x____xxx_)
            {
                throw new InvalidOperationException(Decode("", "\u0098Ztï%e°L\u008DEà\nH\u001EÁ") + $"{entity.BrainId}" + Decode("\u0007GF\u001C*$'93\u000F\tZ[ÇñàòýÑÉ×\u009A", "o]§²\"\u0097©¢¶þWÒ") + $"{__x_x_xx_xx____x____xxx_}");
            }
        }

        /// <summary>
        /// T must be mapped in the context's model. With a schema, the result is the schema and
        /// table each wrapped in decoded delimiters; without one, only the table is wrapped.
        /// </summary>
        private string GetTableName<T>()
        {
            IEntityType entityType = _context.Model.FindEntityType(typeof(T));
            string schema = RelationalEntityTypeExtensions.GetSchema(entityType);
            string tableName = RelationalEntityTypeExtensions.GetTableName(entityType);
            if (!string.IsNullOrEmpty(schema))
            {
                return Decode("ô", "å\"\u009D\n\tÞI") + schema + Decode("\u009Cæ\u0094", "") + tableName + Decode("#", "\u0094ÝDÇ%\u0017");
            }
            return Decode("\u008A", "\u0004mólº;U±<H~") + tableName + Decode("&", "\\8øíñ\u0080¡KTc&B\u0007SßÒ\u009Aä");
        }

        /// <summary>
        /// Returns null when no row with this id exists in this brain, and throws if more than one
        /// matches.
        /// </summary>
        public T Get<T>(Guid id) where T : _x___xxxxx________x_x__x => Queryable.SingleOrDefault<T>(BrainQuery<T>(), (Expression<Func<T, bool>>)((T entity) => entity.Id == id));

        public bool Exists<T>(Guid id) where T : _x___xxxxx________x_x__x => Queryable.Any<T>(BrainQuery<T>(), (Expression<Func<T, bool>>)((T entity) => entity.Id == id));

        /// <summary>
        /// Unlike Get, no brain filter is applied here; the lookup is left to the entity finder.
        /// </summary>
        public T FindLocal<T>(Guid id) where T : _x___xxxxx________x_x__x => _entityFinder.___x_x___xxxxx_x_x_xx__x<T>(id);

        public List<T> GetAll<T>() where T : _x___xxxxx________x_x__x => Enumerable.ToList<T>(BrainQuery<T>());

        /// <summary>
        /// Returns a deferred query: each enumeration runs it again, and the entities are not
        /// tracked.
        /// </summary>
        public IEnumerable<T> GetAllNoTracking<T>() where T : _x___xxxxx________x_x__x => EntityFrameworkQueryableExtensions.AsNoTracking<T>(BrainQuery<T>());

        public List<T> GetMany<T>(IEnumerable<Guid> ids) where T : _x___xxxxx________x_x__x
        {
            // Duplicates are removed so the IN list sent to the database is smaller; an empty
            // input yields an empty list.
            Guid[] distinctIds = Enumerable.ToArray<Guid>(Enumerable.Distinct<Guid>(ids));
            return Enumerable.ToList<T>(Queryable.Where<T>(BrainQuery<T>(), (Expression<Func<T, bool>>)((T entity) => Enumerable.Contains<Guid>((IEnumerable<Guid>)distinctIds, entity.Id))));
        }

        /// <summary>
        /// Sends ids in batches of up to 1000 distinct values: 2500 distinct ids give three queries
        /// of 1000, 1000 and 500. Duplicates inside one batch collapse, but an id repeated across
        /// batches can appear twice in the result.
        /// </summary>
        public List<Guid> GetExistingIds<T>(IEnumerable<Guid> ids) where T : _x___xxxxx________x_x__x, new()
        {
            List<Guid> list = new List<Guid>();
            Queue<Guid> queue = new Queue<Guid>(ids);
            while (queue.Count > 0)
            {
                HashSet<Guid> batch = new HashSet<Guid>();
                while (queue.Count > 0 && batch.Count < 1000)
                {
                    batch.Add(queue.Dequeue());
                }
                // AddRange runs the query at once, so each pass uses only the batch just filled.
                list.AddRange(Queryable.Select<T, Guid>(Queryable.Where<T>(BrainQuery<T>(), (Expression<Func<T, bool>>)((T entity) => batch.Contains(entity.Id))), (Expression<Func<T, Guid>>)((T entity) => entity.Id)));
            }
            return list;
        }

        /// <summary>
        /// Untracked and ordered by Id, so paging callers see a stable order; the query runs only
        /// when enumerated.
        /// </summary>
        public IEnumerable<T> GetChanges<T>(_x___x__x_xxx_xxx___x_xx window) where T : _x___xxxxx________x_x__x, new() => Queryable.OrderBy<T, Guid>(EntityFrameworkQueryableExtensions.AsNoTracking<T>(ChangesQuery<T>(window)), (Expression<Func<T, Guid>>)((T entity) => entity.Id));

        public bool HasChanges<T>(_x___x__x_xxx_xxx___x_xx window) where T : _x___xxxxx________x_x__x, new() => Queryable.Any<T>(ChangesQuery<T>(window));

        public async Task<bool> HasChangesAsync<T>(_x___x__x_xxx_xxx___x_xx window) where T : _x___xxxxx________x_x__x, new() => await EntityFrameworkQueryableExtensions.AnyAsync<T>(ChangesQuery<T>(window), default(CancellationToken));

        private IQueryable<T> ChangesQuery<T>(_x___x__x_xxx_xxx___x_xx window) where T : _x___xxxxx________x_x__x, new()
        {
            // Each window bound is open at the start and closed at the end: a row stamped exactly
            // at the open time belongs to the previous window, one stamped at the close time is
            // included. Either timestamp matching is enough.
            IQueryable<T> queryable = Queryable.Where<T>(BrainQuery<T>(), (Expression<Func<T, bool>>)((T entity) => entity.ModificationDateTime > window.WindowOpenDateTime && entity.ModificationDateTime <= window.WindowCloseDateTime || entity.SyncUpdateDateTime > window.WindowOpenDateTime && entity.SyncUpdateDateTime <= window.WindowCloseDateTime));
            if (Enumerable.Any<Guid>(window.__xx_x_xx__x_xx_xxx_x__x))
            {
                // Converted to Guid? so Contains can compare against the nullable sync-id columns.
                Guid?[] excludedIds = Enumerable.ToArray<Guid?>(Enumerable.Select<Guid, Guid?>(window.__xx_x_xx__x_xx_xxx_x__x, (Func<Guid, Guid?>)((Guid id) => (Guid?)id)));
                // A row is dropped if its Id, SyncReceivedId or SyncSentId is in the excluded
                // list; a null sync id never excludes it.
                queryable = Queryable.Where<T>(queryable, (Expression<Func<T, bool>>)((T entity) => (entity.SyncReceivedId == null || Enumerable.Contains<Guid?>((IEnumerable<Guid?>)excludedIds, entity.SyncReceivedId) == false) && (entity.SyncSentId == null || Enumerable.Contains<Guid?>((IEnumerable<Guid?>)excludedIds, entity.SyncSentId) == false) && Enumerable.Contains<Guid?>((IEnumerable<Guid?>)excludedIds, (Guid?)entity.Id) == false));
            }
            return queryable;
        }

        /// <summary>
        /// Only attaches the entity as Added; nothing is saved until the context saves. Three
        /// entity types also get the extra per-entity step that Update repeats after deleting
        /// search tokens.
        /// </summary>
        public void Add<T>(T entity) where T : _x___xxxxx________x_x__x
        {
            EnsureSameBrain(entity);
            _context.Add(entity);
            if (entity is _xxx_x__x_x_x_____xx__x || entity is ___xxxx___x_x_xxx_x__x__ || entity is __x_xxx_x____xx_xx_x_x)
            {
                __x__x___x_xxx_xxx__xxx_(entity);
            }
        }

        public void Update<T>(T entity, bool markModified = true, bool refreshSearchTokens = true, bool skipIfTracked = false) where T : _x___xxxxx________x_x__x
        {
            // Runs before the skip check, so an entity from another brain throws even if it is
            // already tracked.
            EnsureSameBrain(entity);
            if (skipIfTracked && _entityFinder.___x_x___xxxxx_x_x_xx__x<T>(entity.Id) != null)
            {
                return;
            }
            // Stamping the current UTC time and clearing the sync fields makes the row match
            // ChangesQuery by ModificationDateTime in the window that contains now.
            if (markModified)
            {
                entity.ModificationDateTime = DateTime.UtcNow;
                entity.SyncUpdateDateTime = null;
                entity.SyncReceivedId = null;
                entity.SyncSentId = null;
            }
            if (refreshSearchTokens)
            {
                if (entity is _xxx_x__x_x_x_____xx__x || entity is ___xxxx___x_x_xxx_x__x__ || entity is __x_xxx_x____xx_xx_x_x)
                {
                    // Runs at once, before the context saves: this brain's SearchTokens rows for
                    // the entity are removed, then rebuilt by the call below. ToDbValue keeps the
                    // parameters in the stored Guid format.
                    _context.Database.ExecuteSqlInterpolated($"DELETE FROM [SearchTokens] WHERE [BrainId] = {ToDbValue(__x_x_xx_xx____x____xxx_)} AND [SourceId] = {ToDbValue(entity.Id)}");
                    __x__x___x_xxx_xxx__xxx_(entity);
                }
            }
            // Marks the whole entity as modified in the context; the database row changes only
            // when the context saves.
            _context.Update(entity);
        }
    }
}
