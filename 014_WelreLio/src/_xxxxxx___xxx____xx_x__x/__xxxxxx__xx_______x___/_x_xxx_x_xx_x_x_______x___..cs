/*
 * Wraps one database context behind an Entity Framework data layer whose reads, inserts and
 * updates are all confined to a single brain identifier. The constructor builds the context and a
 * lookup helper over it, and every public query starts from a base query that filters on that
 * identifier. Large reads page through rows with keyset pagination in batches of 1,000. A second
 * kind of read selects rows whose modification or sync timestamps fall inside a window, minus
 * excluded ids. Maintenance methods run raw SQL per table against the same eleven entity types,
 * and many literals are decoded at runtime by a small XOR routine.
 */
using Humanizer;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;

public sealed partial class ___x___xxxxxxxxx_x__x__x : IDisposable
{
    private static readonly _xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger __x__xx__x_xxx_x__xx_;

    /// <summary>
    /// Batch size shared by both paging enumerators and by the id-existence lookup, which splits
    /// its input into sets of at most this many ids.
    /// </summary>
    private const int ___x_____x__xx_xx_x_xxxx = 1_000;

    private readonly _x_xx___xx_x__x__x_xxxx_ _____xxx_xx_____xxxxx_;

    /// <summary>
    /// Lookup helper built over the same context, used for id lookups that do not go through the
    /// brain-scoped base query.
    /// </summary>
    private readonly ____x___x__xx_xxxxx_xx__ ___xx_x_xxx_xxxxxx__xx_x;

    /// <summary>
    /// Brain identifier checked against every entity written and used as the filter of the base
    /// query for every read.
    /// </summary>
    public Guid __x____xx_xx_xx_x___xxxx { get; init; }
    /// <summary>
    /// Set once during construction from a static call with arguments 1 and 7.
    /// </summary>
    public string __x__xx___x__xx____xx { get; private set; } = null!;
    public Guid __xxx_xx____xx__x_xx__x { get; set; } = default!;

    private readonly ClientInfo _xx__x_____x_x_xx_x_x_;

    private readonly bool _xx_____x_x__xxx_xx__x__;

    public DateTime ___xx___xxxx___x___xxxx { get; init; }

    /// <summary>
    /// Set to true at the end of the constructor.
    /// </summary>
    public bool _x__xx___xxx_xxxx__xx { get; set; }

    /// <summary>
    /// Full text of an embedded manifest resource, read once by the static constructor.
    /// </summary>
    private static readonly string _x_x___xx_xx_x_x_x_x____;

    /// <summary>
    /// Seeds from the sum of the key's first four characters, wrapped to a char, and XORs each
    /// character with (seed + 7 * index) mod 255; for a seed of 300 at index 2 the mask is (300 +
    /// 14) % 255 = 59. Because XOR undoes itself, running the result through again with the same
    /// key gives back the input.
    /// </summary>
    private static string __xxx_x____x_x____x_xxxx(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 0xFF);
        }
        return new string(chars);
    }

    /// <summary>
    /// Runs once per type: obtains the static logger by a decoded name, then reads the decoded
    /// manifest resource to the end into the static text field.
    /// </summary>
    static ___x___xxxxxxxxx_x__x__x()
    {
        __x__xx__x_xxx_x__xx_ = _xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(__xxx_x____x_x____x_xxxx("ïª¬\u0092¥¿\u008C\u0082Ý¹m{u9ZDXR\u0014\u0003:.?3 \n\u0006\u0018ÃèàûùÀÞØ×Ñ", ""));


        using Stream resourceStream = typeof(___x___xxxxxxxxx_x__x__x).Assembly.GetManifestResourceStream(__xxx_x____x_x____x_xxxx("\u0086±\u0085¥\u009C\u0094\u0095j%QvRB\0gY0%$*<\u0003\u001EZ/êæåðöÑëÁÛ±\u00A0â\u0087¨\u0081\u0099\u008B×ryc", "9Å\u0003Ðm>7"));
        using StreamReader reader = new StreamReader(resourceStream);
        _x_x___xx_xx_x_x_x_x____ = reader.ReadToEnd();
    }

    /// <summary>
    /// Order matters here: the lookup helper takes the context created just before it, so the
    /// context must exist first. The creation timestamp is taken in UTC after all setup.
    /// </summary>
    public ___x___xxxxxxxxx_x__x__x(Guid brainId, ClientInfo databaseType, bool useStringIds, Action<DbContextOptionsBuilder> configureOptions)
    {
        __x____xx_xx_xx_x___xxxx = brainId;

        _xx__x_____x_x_xx_x_x_ = databaseType;

        _xx_____x_x__xxx_xx__x__ = useStringIds;

        _____xxx_xx_____xxxxx_ = new _x_xx___xx_x__x__x_xxxx_(useStringIds, configureOptions);

        ___xx_x_xxx_xxxxxx__xx_x = new ____x___x__xx_xxxxx_xx__(_____xxx_xx_____xxxxx_);

        ____x_xxx___x_xxxx_xxxxx();

        ___xx___xxxx___x___xxxx = DateTime.UtcNow;

        _x__xx___xxx_xxxx__xx = true;
    }

    /// <summary>
    /// Does nothing unless string ids were requested; otherwise hands the context to a generic
    /// static routine once for each of the eleven entity types.
    /// </summary>
    public void __x_x_xxxxxxx_xx_x___x()
    {
        if (_xx_____x_x__xxx_xx__x__)
        {
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.__x__xxxxx_xx__x__x_x___>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.CustomFieldInstance>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(_____xxx_xx_____xxxxx_);
            ___x___xxx_____x______xx._xx__x___xxxx_x_xx__xx<___x_xx_x___xxx_x__xxxx_._x_x_x__xx_____xx_xx___x>(_____xxx_xx_____xxxxx_);
        }
    }

    /// <summary>
    /// First sets NULL Position and NoteType values in Attachments to 0, then runs the per-table
    /// raw SQL below for the same eleven types in the same order as the string-id setup.
    /// </summary>
    public void _xx_x__xx_____xxx__xx()
    {
        _____xxx_xx_____xxxxx_.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [Position] = 0 WHERE [Position] IS NULL");
        _____xxx_xx_____xxxxx_.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [NoteType] = 0 WHERE [NoteType] IS NULL");

        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.__x__xxxxx_xx__x__x_x___>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.CustomFieldInstance>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>();
        this.____x_xx_xxx__x__xxx__<___x_xx_x___xxx_x__xxxx_._x_x_x__xx_____xx_xx___x>();
    }

    private void ____x_xxx___x_xxxx_xxxxx()
    {
        __x__xx___x__xx____xx = _xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x_xx___xxx_xxx_xxxx_x_x(1, 7);
    }

    /// <summary>
    /// The SQL text is assembled from decoded fragments around the table name and the current UTC
    /// tick count. The ticks are embedded as a literal number, so each call yields different text.
    /// </summary>
    private void ____x_xx_xxx__x__xxx__<T>() where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        long ticks = DateTime.UtcNow.Ticks;

        string sql = __xxx_x____x_x____x_xxxx("´¸«·©@,", "È\tâ-ôwF") + this.__x_x_xx_x____x_____x__<T>() +
                     __xxx_x____x_x____x_xxxx("k\u0001\u001C4G5&\u0005íéÄèûÇÙÑÿ£½µ\u0083·\u0088\u0089®Ú?)", "!\u001EJÁ³¿ºe") + $"{ticks}" +
                     __xxx_x____x_x____x_xxxx("?qeqi\u0007i\u000B\u0004'\u000B\u000F&\nåéûóÙÅß×í©ª«\u0088üÞÊÁ", "£Ìý°j-\u0003\u0094y");

        // Runs immediately against the database, outside change tracking, so nothing pending in
        // the context is involved.
        _____xxx_xx_____xxxxx_.Database.ExecuteSqlRaw(sql);
    }

    /// <summary>
    /// The date is passed as a SqlParameter, not spliced into the SQL text.
    /// </summary>
    public void ___xxx__x__x_x__x___x(DateTime dateTime)
    {
        var parameter = new SqlParameter(__xxx_x____x_x____x_xxxx("", "Â\u009F$Ö¿²²"), dateTime);

        _____xxx_xx_____xxxxx_.Database.ExecuteSqlRaw(__xxx_x____x_x____x_xxxx("", "\u007F¶¿²òáÀÐª}§ÛJï"), parameter);
    }

    /// <summary>
    /// In string-id mode a Guid becomes its string form; any other value, or any value when that
    /// mode is off, is returned unchanged.
    /// </summary>
    private object _xx___x___xxx_xxx___x__x(object value)
    {
        if (value is Guid && _xx_____x_x__xxx_xx__x__)
        {
            return value.ToString()!;
        }

        return value;
    }

    #region id //

    /// <summary>
    /// Guard used before every add and update: an entity whose BrainId differs from this instance's
    /// throws InvalidOperationException, and the message includes both ids.
    /// </summary>
    void _xxx_x__x_x__x____xx_x_<T>(T entity) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        if (entity.BrainId != __x____xx_xx_xx_x___xxxx)
        {
            throw new InvalidOperationException(

                __xxx_x____x_x____x_xxxx("ù°¨¹¹þ¬¨Ó", "åÓÀÏÚ") +
                $"{entity.BrainId}" +
                __xxx_x____x_x____x_xxxx("\u0006DG\u001B+'&62\u000C\u0008]ZÄðÿóþÐÎÖ\u0099", "]ÖN£¾^9P") +
                $"{__x____xx_xx_xx_x___xxxx}");
        }
    }

    #endregion id

    /// <summary>
    /// Resolves the mapped table for T from the context model and returns it qualified by schema
    /// when a schema is set, otherwise just the table name, each wrapped in decoded delimiters.
    /// </summary>
    private string __x_x_xx_x____x_____x__<T>()
    {
        var entityType = _____xxx_xx_____xxxxx_.Model.FindEntityType(typeof(T))!;

        var schema = entityType.GetSchema();
        var tableName = entityType.GetTableName();

        if (!string.IsNullOrEmpty(schema))
        {
            return __xxx_x____x_x____x_xxxx("ý", "¿©¶¸¤¹¼´¸²") + schema + __xxx_x____x_x____x_xxxx("|\u0006t", ".") + tableName +
                   __xxx_x____x_x____x_xxxx("ï", "±®¿Éòí");
        }

        return __xxx_x____x_x____x_xxxx("½", ",-¿«»") + tableName + __xxx_x____x_x____x_xxxx("¼",

            "¥Ñ28W\u000FjO¸Â(ü)x");
    }

    /// <summary>
    /// SingleOrDefault returns null when no row in this brain has the id and throws if more than
    /// one does.
    /// </summary>
    public T? __xx_x_______x___xxx__xx<T>(Guid id) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => this._x__xxx__x_x_xxx_xx___x<T>().SingleOrDefault(entity => entity.Id == id);

    public bool ___x_xx__xx_xxxxxxxx___x<T>(Guid id) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => this._x__xxx__x_x_xxx_xx___x<T>().Any(entity => entity.Id == id);

    /// <summary>
    /// Unlike the lookup above, this goes through the helper and not through the brain-scoped base
    /// query.
    /// </summary>
    public T? _xxxxx_xx_x____xxxx__x_<T>(Guid id) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => ___xx_x_xxx_xxxxxx__xx_x._xxx_xxx_x_xx_____x_x<T>(id);

    /// <summary>
    /// Materialises every row of T in this brain, fetched in batches by the enumerator below.
    /// </summary>
    public List<T> _xxx_xx__xxx__x___x_x_x_<T>() where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => ___xx_____x_____xxxxxxxx<T>().ToList();

    public IEnumerable<T> ___xx_____x_____xxxxxxxx<T>() where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => ___xx_____x_____xxxxxxxx<T>(Guid.Empty);

    /// <summary>
    /// Keyset pagination: each round asks for up to 1,000 untracked rows with Id above lastId,
    /// ordered by Id, and the next round resumes after the last one yielded. With 2,500 rows the
    /// rounds return 1,000, 1,000 and 500, and the short third round ends the loop. With exactly
    /// 2,000 a third query returns nothing and the loop ends. Guid.Empty means start from the
    /// beginning.
    /// </summary>
    public IEnumerable<T> ___xx_____x_____xxxxxxxx<T>(Guid lastId) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        int count = 0;

        while (true)
        {
            var batch = this._x__xxx__x_x_xxx_xx___x<T>()
                .AsNoTracking() // read-only, fast
                .Where(entity => lastId == Guid.Empty ||
                                     entity.Id.CompareTo(lastId) > 0)
                .OrderBy(entity => entity.Id) // ensure deterministic ordering
                .Take(___x_____x__xx_xx_x_xxxx);

            T? last = null;
            // Reset each round so the stop test sees only this batch's size.
            count = 0;

            foreach (var item in batch)
            {
                yield return item;
                last = item;
                count++;
            }

            // A short batch means the rows are exhausted; last is null only when the batch was
            // empty.
            if (count < ___x_____x__xx_xx_x_xxxx || last == null) break;
            lastId = last.Id;
        }
    }

    public int __x_xxx_xxx_xxx___x_____<T>() where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => this._x__xxx__x_x_xxx_xx___x<T>().Count();

    /// <summary>
    /// Runs one query with all ids in a single Contains filter, without splitting them into
    /// batches.
    /// </summary>
    public List<T> _x_xx_x__xx_x_xxx__xxx<T>(IEnumerable<Guid> ids) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        var idSet = ids.ToHashSet(); // convert to HashSet once

        return this._x__xxx__x_x_xxx_xx___x<T>().Where(entity => idSet.Contains(entity.Id)).ToList();
    }

    /// <summary>
    /// Returns the IDs among the given ones that exist in this brain, queried in batches.
    /// </summary>
    /// <param name="ids"> The IDs to look for.</param>
    /// <returns> The IDs that were found.</returns>
    public List<Guid> _xxxx_x_x__xx_xx__xx____<T>(IEnumerable<Guid> ids) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___, new()
    {
        var result = new List<Guid>();
        var queue = new Queue<Guid>(ids);

        while (queue.Count > 0)
        {
            var batch = new HashSet<Guid>();
            while (queue.Count > 0 && batch.Count < ___x_____x__xx_xx_x_xxxx)
            {
                batch.Add(queue.Dequeue());
            }

            result.AddRange(this._x__xxx__x_x_xxx_xx___x<T>()
                .Where(entity => batch.Contains(entity.Id)).Select(entity => entity.Id));
        }

        return result;
    }

    /// <summary>
    /// Base query for all brain-scoped reads: the DbSet of T filtered to this instance's brain id.
    /// </summary>
    private IQueryable<T> _x__xxx__x_x_xxx_xx___x<T>() where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ => _____xxx_xx_____xxxxx_.Set<T>().Where(entity => entity.BrainId == __x____xx_xx_xx_x___xxxx);

    /// <summary>
    /// A row qualifies when its ModificationDateTime or its SyncUpdateDateTime lies after the
    /// window's open time and at or before its close time. With open 10:00 and close 10:05, 10:00
    /// is outside and 10:05 inside.
    /// </summary>
    private IQueryable<T> _xxx_xxx_x__x__xxx__x_xx<T>(__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x window) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___, new()
    {
        var query = this._x__xxx__x_x_xxx_xx___x<T>().Where(entity =>
            (entity.ModificationDateTime > window.WindowOpenDateTime && entity.ModificationDateTime <= window.WindowCloseDateTime) ||
            (entity.SyncUpdateDateTime > window.WindowOpenDateTime && entity.SyncUpdateDateTime <= window.WindowCloseDateTime));

        // When the window lists ids, rows are dropped if their own Id, SyncReceivedId or
        // SyncSentId is one of them. The ids are cast to Guid? so they compare with the nullable
        // sync columns.
        if (window._xxxxxxx__________x_xxxx.Any())
        {
            var excludedIds = window._xxxxxxx__________x_xxxx.Select(id => (Guid?)id).ToHashSet();
            query = query.Where(entity => (entity.SyncReceivedId == null || !excludedIds.Contains(entity.SyncReceivedId)) && (entity.SyncSentId == null || !excludedIds.Contains(entity.SyncSentId))
                && !excludedIds.Contains(entity.Id));
        }

        return query;
    }

    /// <summary>
    /// Same keyset paging as the brain-wide enumerator, applied to the window query; batches stop
    /// on the first round shorter than 1,000 rows.
    /// </summary>
    public IEnumerable<T> _x_x______xx_x_x___x__<T>(__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x window) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___, new()
    {
        var lastId = Guid.Empty;

        int count = 0;

        while (true)
        {
            var batch =
                this._xxx_xxx_x__x__xxx__x_xx<T>(window)
                    .AsNoTracking()
                    .Where(entity =>
                        lastId == Guid.Empty ||
                        entity.Id.CompareTo(lastId) > 0)
                    .OrderBy(entity => entity.Id) // ensure deterministic order
                    .Take(___x_____x__xx_xx_x_xxxx);



            T? last = null;
            count = 0;

            foreach (var item in batch)
            {
                yield return item;
                last = item;
                count++;
            }

            if (count < ___x_____x__xx_xx_x_xxxx || last == null) break;
            lastId = last.Id;
        }
    }

    /// <summary>
    /// Tells whether any row of T falls in the window, without loading rows.
    /// </summary>
    public bool _______x_xxxx___x_xxxx_<T>(__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x window) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___, new() => this._xxx_xxx_x__x__xxx__x_xx<T>(window).Any();

    public async Task<bool> _____x_xxx_xxx_xx__x__x<T>(__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x window) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___, new() => await this._xxx_xxx_x__x__xxx__x_xx<T>(window).AnyAsync();

    /// <summary>
    /// Checks the brain id, then only marks the entity for insertion in the context; no changes are
    /// saved here.
    /// </summary>
    public void __x_x_____xx__xx_x_x__x_<T>(T entity) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        this._xxx_x__x_x__x____xx_x_(entity);

        _____xxx_xx_____xxxxx_.Add(entity);

    }

    /// <summary>
    /// Adds only when no row with this Id exists in this brain, using the SingleOrDefault lookup,
    /// so more than one row with that Id makes it throw.
    /// </summary>
    public void ___x___xxxx_x_x__x__x___<T>(T entity) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        if (this.__xx_x_______x___xxx__xx<T>(entity.Id) == null)
        {
            this.__x_x_____xx__xx_x_x__x_(entity);
        }
    }



    // ---------------------------
    // UPDATE
    // --------------------------

    public void _xxx___x_xx_x_x__x_x_xxx<T>(T entity, bool updateModification = true, bool skipIfExisting = false) where T : ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        // The brain check comes first, so a foreign entity throws even when it would later be
        // skipped.
        this._xxx_x__x_x__x____xx_x_(entity);

        // Only update if it doesn't exist after checking the previous ID's - it could be that its already been updated by a sync
        if (skipIfExisting && ___xx_x_xxx_xxxxxx__xx_x._xxx_xxx_x_xx_____x_x<T>(entity.Id) != null)
            return;

        // Stamps the current UTC time and clears the three sync fields, which puts the entity into
        // any later window covering now by modification time. Passing false keeps the existing
        // timestamps and sync ids.
        if (updateModification)
        {
            entity.ModificationDateTime = DateTime.UtcNow;
            entity.SyncUpdateDateTime = null;
            entity.SyncReceivedId = null;
            entity.SyncSentId = null;
        }

        // Marks the whole entity as modified in the context.
        _____xxx_xx_____xxxxx_.Update(entity);
    }
}
