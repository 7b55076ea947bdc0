/*
 * Provides data access for a single owner Guid, the BrainId, over a private DbContext and a lookup
 * helper built on that same context. Every query starts from a base query filtered to that
 * BrainId, and every add or update first checks that the entity carries the same BrainId. Large
 * reads are split into keyset pages of 1000 rows ordered by Id. Sync queries select entities whose
 * modification or sync-update time falls inside a half-open time window, minus an exclusion list.
 * The constructor must build the context before the helper, and the static constructor loads a
 * logger and an embedded text resource once per process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
public sealed partial class __x_xx_xx_xxxxxx__xx___ : IDisposable
{
    private static readonly ILogger _xx_x__xxxx_x__x__x_xxxx;

    /// <summary>
    /// Page size for both keyset loops and the batch size for the id-existence lookup; changing it
    /// changes how many rows or ids each database round trip handles.
    /// </summary>
    private const Int32 _xxxx_x__xxxxxxxxx_xxx__ = 1000;

    /// <summary>
    /// Whole text of an embedded resource, read once in the static constructor.
    /// </summary>
    private static readonly String _x__x_xx_x___xxx___x_xx_;
    public Guid _xxxx_xxxxxxx____x_xxxxx { get; init; }
    public String? _x__x______x_____xx_xxx { get; private set; }
    public Guid __xx__xx____xxx_xxx_x { get; set; }
    public DateTime _xxxx__x_x____xx_x__x_x { get; init; }

    #region SyncCriteria Data Cache

    /// <summary>
    /// Set to true only as the last step of the constructor, after all other setup has succeeded.
    /// </summary>
    public Boolean __xxxxx_xx___xxxxx______ { get; set; } = false;

    /// <summary>
    /// DbContext that all queries, raw SQL and staged adds or updates go through; built from the
    /// constructor flag and optional options callback.
    /// </summary>
    private readonly __x_xx_xx_xxxxxx__xx___._xxx_xxxx___xxxxxxxxx___ __xx_____x____xx__x_x___;
    /// <summary>
    /// Lookup helper wrapped around the same context instance, so its lookups see what the context
    /// tracks.
    /// </summary>
    private readonly __x_xx_xx_xxxxxx__xx___.__xx__xxx___x_x _xxx__x_xx____x_x____;

    private readonly __x__xx____xx_xxxx__xx_x ___x_xxxx_x__x__x_xxxxx;
    /// <summary>
    /// Constructor flag, also passed to the context; it gates the per-type calls below and the
    /// Guid-to-string conversion.
    /// </summary>
    private readonly Boolean _x_xx_xx__x__x_x_xxx_x_x;

    #endregion SyncCriteria Data Cache

    /// <summary>
    /// Runs once per process. Because the resource stream is null-forgiven, a missing resource
    /// makes the StreamReader constructor throw, and the type then fails to initialize with
    /// TypeInitializationException.
    /// </summary>
    static __x_xx_xx_xxxxxx__xx___()
    {
        _xx_x__xxxx_x__x__x_xxxx = _xx_x_xxxxxxxx__x__x.GetLogger(_xxxxx_x__xxxx_xx_xxx("MHBlG]*$\u007F\u001B0\u0014\u0008Z?ãýñ¹Ü×ÍÚÔ\u0085©»·\u009E\u008B\u0085\u009C\u009Cb|fys", "p3~öf|Ü\u0096"));
        using (var _xxxx___xxx__x___x__x_xxx = typeof(__x_xx_xx_xxxxxx__xx___).Assembly.GetManifestResourceStream(_xxxxx_x__xxxx_xx_xxx("î©\u00AD\u008D¤¼\u008D\u0085Üºnzj8OAX]L2$+&r7\u0002\u001E\r\u0018îùÓéÃÙØ\u009Aï°©¡£Ï\u009B\u009E\u009A", "l\u009B9y\u009DÔw~"))!)
        {
            using (var _xxx_xxx_x__xxxx_xx_xxx = new StreamReader(_xxxx___xxx__x___x__x_xxx))
            {
                _x__x_xx_x___xxx___x_xx_ = _xxx_xxx_x__xxxx_xx_xxx.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Builds the context before the helper because the helper takes the context as its argument.
    /// The creation time and the true boolean are set last, so they are written only when all
    /// earlier steps succeed.
    /// </summary>
    public __x_xx_xx_xxxxxx__xx___(Guid _xx__x_x_xx__xxx__, 
                                   __x__xx____xx_xxxx__xx_x _____xxxx_x_xxxx_x__xx_x,
                                   Boolean __x_xxx_xxxxx_x_xx___x__, 
                                   Action<DbContextOptionsBuilder>? _x_xx__xxxxxx___xxx_xxxx)
    {
        _xxxx_xxxxxxx____x_xxxxx = _xx__x_x_xx__xxx__;

        ___x_xxxx_x__x__x_xxxxx = _____xxxx_x_xxxx_x__xx_x;
        _x_xx_xx__x__x_x_xxx_x_x = __x_xxx_xxxxx_x_xx___x__;

        __xx_____x____xx__x_x___ = new __x_xx_xx_xxxxxx__xx___._xxx_xxxx___xxxxxxxxx___(__x_xxx_xxxxx_x_xx___x__, _x_xx__xxxxxx___xxx_xxxx);
        _xxx__x_xx____x_x____ = new __x_xx_xx_xxxxxx__xx___.__xx__xxx___x_x(__xx_____x____xx__x_x___);

        _xx_x__xxx_xx_xx_xx___xx();

        _xxxx__x_x____xx_x__x_x = DateTime.UtcNow;
        __xxxxx_xx___xxxxx______ = true;
    }

    /// <summary>
    /// Does nothing unless the constructor flag was true; otherwise passes the context to a static
    /// generic helper once for each of eleven entity types, in the same type order as the next
    /// method.
    /// </summary>
    public void ___xx______xx_x__xxxx___()
    {
        if (_x_xx_xx__x__x_x_xxx_x_x == true)
        {
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_.__xx_x__xx_____xx_xx__x_>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._xx_xx__xxx___xxxx_x_x_x>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>(__xx_____x____xx__x_x___);
            ______x__x_xx__x_x_x_x_.___xx_x_x_xx_xxx___xxx_x<__x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___>(__xx_____x____xx__x_x___);
        }
    }

    /// <summary>
    /// Sets null Position and NoteType values in Attachments to 0 first, then runs a generated raw
    /// statement against each of the same eleven entity tables in a fixed order.
    /// </summary>
    public void _x__x__x____x_______x_x_()
    {
        __xx_____x____xx__x_x___.Database.ExecuteSqlInterpolated(FormattableStringFactory.Create("UPDATE [Attachments] SET [Position] = 0 WHERE [Position] IS NULL"));
        __xx_____x____xx__x_x___.Database.ExecuteSqlInterpolated(FormattableStringFactory.Create("UPDATE [Attachments] SET [NoteType] = 0 WHERE [NoteType] IS NULL"));
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_.__xx_x__xx_____xx_xx__x_>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._xx_xx__xxx___xxxx_x_x_x>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>();
        __xxxxxxx_xxxx___x_x__<__x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___>();
    }

    private void _xx_x__xxx_xx_xx_xx___xx()
    {
        // Property value comes from a static call with arguments 1 and 7.
        _x__x______x_____xx_xxx = __xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__.__x___x____xxxx_____xx_x(1, 7);
    }

    /// <summary>
    /// Concatenates two transformed fragments around the table reference from the table-name
    /// method, then the current UTC tick count as a decimal string, then a final fragment. It runs
    /// the result with ExecuteSqlRaw, so the tick value is inlined in the text rather than passed
    /// as a parameter.
    /// </summary>
    private void __xxxxxxx_xxxx___x_x__<T>() where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        var nowTicks = DateTime.UtcNow.Ticks;
        var sql = String.Concat(
            _xxxxx_x__xxxx_xx_xxx("ÞÂÝáóë\u0095", "Ûãèâ½â\u008BÐsh\u0014"),
            _xxxx__x_____x_xx__x__xx<T>(),
            _xxxxx_x__xxxx_xx_xxx("v\u000E!?R\"ÓþàöÉÓÎÐÌÚ\u0082¬\u00A0¾¶\u0080\u009D\u0092£&04", "E½6\u001DÈ)¿%fKÎ"),
            nowTicks.ToString(),
            _xxxxx_x__xxxx_xx_xxx(",DRdzj\u0016f\u00172<:5\u0017\n\u0014\u0008æÎðìúòÄÙÞ\u009Féí÷î", "íUãä$r(\u008E L³b"));
        __xx_____x____xx__x_x___.Database.ExecuteSqlRaw(sql);
    }

    /// <summary>
    /// Returns a Guid as its string form only when the constructor flag is true; every other value,
    /// and Guids when the flag is false, come back unchanged.
    /// </summary>
    private Object _x___xx_xxx______x_x__xx(Object value)
    {
        if (value is Guid && _x_xx_xx__x__x_x_xxx_x_x == true)
        {
            return value.ToString()!;
        }
        return value;
    }

    /// <summary>
    /// Base query for every read in the class: the entity set restricted to rows whose BrainId
    /// equals this instance's owner id.
    /// </summary>
    private IQueryable<T> ____x_xxx_____x_x_xxxx_<T>() where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        return __xx_____x____xx__x_x___.Set<T>()
            .Where(___x_x_xxx__xx_____x__ => ___x_x_xxx__xx_____x__.BrainId == _xxxx_xxxxxxx____x_xxxxx);
    }

    /// <summary>
    /// Ownership guard called by both the add and the update method, before the context is touched.
    /// A mismatched BrainId throws InvalidOperationException whose message contains both ids.
    /// </summary>
    private void ______x__x__xx_xx___x_x<T>(T _xx___xx_x_x_xx___x__xxx) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        if (_xx___xx_x_x_xx___x__xxx.BrainId != _xxxx_xxxxxxx____x_xxxxx)
        {
            throw new InvalidOperationException(String.Concat(
                _xxxxx_x__xxxx_xx_xxx("~1+86\u007F/)T", "P5DrÌU¬âà÷"),
                _xx___xx_x_x_xx___x__xxx.BrainId.ToString(),
                _xxxxx_x__xxxx_xx_xxx("", "}Ú`ª\\.Ñj"),
                _xxxx_xxxxxxx____x_xxxxx.ToString()));
        }
    }

    /// <summary>
    /// Reads schema and table name from the EF model. T must be a mapped entity type, because the
    /// null-forgiven FindEntityType result is dereferenced right away. A non-empty schema yields a
    /// schema-qualified reference; otherwise only the table name is wrapped.
    /// </summary>
    private String _xxxx__x_____x_xx__x__xx<T>()
    {
        var entityType = __xx_____x____xx__x_x___.Model.FindEntityType(typeof(T))!;
        var schema = entityType.GetSchema();
        var tableName = entityType.GetTableName();
        if (!String.IsNullOrEmpty(schema))
        {
            return _xxxxx_x__xxxx_xx_xxx("ì", "Qg,ÒH\u001E¶1/h\u001Dgª\u0099sº") + schema + _xxxxx_x__xxxx_xx_xxx("E1}", "B\u001FX^$\u0083J¹C÷ûÒÒQ\u001B\t") + tableName + _xxxxx_x__xxxx_xx_xxx("\u009F", "Áäý\u001Es\u008E");
        }
        return _xxxxx_x__xxxx_xx_xxx("ì", "æe,?Öõ\u0016") + tableName + _xxxxx_x__xxxx_xx_xxx("\u0005", "");
    }

    /// <summary>
    /// Queries the owner-scoped set directly; SingleOrDefault throws if more than one row matches
    /// the id.
    /// </summary>
    public T? _xx_x___x__xx_x_xxxx_x_<T>(Guid ___xxx______xx___xx__x_) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        return ____x_xxx_____x_x_xxxx_<T>()
            .SingleOrDefault(___x_x_xxx__xx_____x__ => ___x_x_xxx__xx_____x__.Id == ___xxx______xx___xx__x_);
    }

    /// <summary>
    /// Seed is the sum of the first four key characters cast to Char. Each text character is XORed
    /// with (seed + index * 7) % 255. For example, with a seed of 300, index 0 uses mask 45 and
    /// index 2 uses mask (300 + 14) % 255 = 59. Applying it twice with the same key restores the
    /// input.
    /// </summary>
    private static String _xxxxx_x__xxxx_xx_xxx(String __x_xx_xxxx_x__xxx_x_x, String _x__xxxx_xxxx___xx___xxx)
    {
        var seed = (Char)(_x__xxxx_xxxx___xx___xxx[0] + _x__xxxx_xxxx___xx___xxx[1] + _x__xxxx_xxxx___xx___xxx[2] + _x__xxxx_xxxx___xx___xxx[3]);
        var chars = __x_xx_xxxx_x__xxx_x_x.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] = (Char)(chars[index] ^ ((seed + index * 7) % 255));
        }
        return new String(chars);
    }

    /// <summary>
    /// Translates to an existence query within the owner scope, so no entity is materialized.
    /// </summary>
    public Boolean __x_x_xxxx_xxx____x_<T>(Guid _xxx__xxx____xx___xx_xx) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        return ____x_xxx_____x_x_xxxx_<T>()
            .Any(___x_x_xxx__xx_____x__ => ___x_x_xxx__xx_____x__.Id == _xxx__xxx____xx___xx_xx);
    }

    /// <summary>
    /// Goes through the lookup helper instead of a fresh query, unlike the direct lookup method
    /// above.
    /// </summary>
    public T? _x__x_x_xxxx_xx_x___xx_x<T>(Guid _xx_xxx_xx___x____xx_xxx) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        return _xxx__x_xx____x_x____._xx__x__x__xxx_xxxxxx___<T>(_xx_xxx_xx___x____xx_xxx);
    }

    /// <summary>
    /// Materializes the whole paged sequence, so it still issues one query per page of 1000.
    /// </summary>
    public List<T> __x__xxx_xx___x__x_x_x__<T>() where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        return ___xxx_xxx___xx__xxx_x_<T>().ToList();
    }

    /// <summary>
    /// Lazy keyset paging: each page is queried only when enumeration reaches it. Each page is
    /// untracked, ordered by Id and limited to rows after the last Id yielded. With 2500 rows, the
    /// pages hold 1000, 1000 and 500, and the short third page ends the loop. With exactly 2000
    /// rows, a third empty query runs and ends the loop because no item was seen.
    /// </summary>
    public IEnumerable<T> ___xxx_xxx___xx__xxx_x_<T>() where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        Guid _xx_xx_x___xx__xx_x_x_xx = Guid.Empty;
        while (true)
        {
            var _x_x_x______x____x__xxxx = ____x_xxx_____x_x_xxxx_<T>()
                .AsNoTracking()
                .Where(___x_x_xxx__xx_____x__ => _xx_xx_x___xx__xx_x_x_xx == Guid.Empty || ___x_x_xxx__xx_____x__.Id.CompareTo(_xx_xx_x___xx__xx_x_x_xx) > 0)
                .OrderBy(___x_x_xxx__xx_____x__ => ___x_x_xxx__xx_____x__.Id)
                .Take(_xxxx_x__xxxxxxxxx_xxx__);

            T? _xx_xxx___xx__x__xxx__ = default;
            var _xxx___xx__x_x__xxxx = 0;
            foreach (var _xx__x_xx_x_x_xx_xx___xx in _x_x_x______x____x__xxxx)
            {
                yield return _xx__x_xx_x_x_xx_xx___xx;
                _xx_xxx___xx__x__xxx__ = _xx__x_xx_x_x_xx_xx___xx;

                _xxx___xx__x_x__xxxx++;
            }

            // A short page means no more rows exist; the null check covers an empty first or final
            // page.
            if (_xxx___xx__x_x__xxxx < _xxxx_x__xxxxxxxxx_xxx__ || _xx_xxx___xx__x__xxx__ is null)
            {
                break;
            }
            _xx_xx_x___xx__xx_x_x_xx = _xx_xxx___xx__x__xxx__.Id;
        }
    }

    /// <summary>
    /// Counts in the database within the owner scope.
    /// </summary>
    public Int32 _xxx__x__xx_x__x__x__x_<T>() where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        return ____x_xxx_____x_x_xxxx_<T>().Count();
    }

    /// <summary>
    /// Removes duplicate ids and sends them all as one IN-style filter, with no batching, unlike
    /// the id-existence method below.
    /// </summary>
    public List<T> _xxx__xxx_x__x_x__x__xx<T>(IEnumerable<Guid> __xxx_xx_xxxxxxx_xxx_xx_) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        var __x_x_x_x_xxxx___xxxx_x_ = __xxx_xx_xxxxxxx_xxx_xx_.Distinct().ToArray();
        return ____x_xxx_____x_x_xxxx_<T>()
            .Where(___x_x_xxx__xx_____x__ => __x_x_x_x_xxxx___xxxx_x_.Contains(___x_x_xxx__xx_____x__.Id))
            .ToList();
    }

    /// <summary>
    /// Returns the requested ids that exist for this owner, querying in batches of at most 1000
    /// distinct ids. For example, 2300 distinct ids give batches of 1000, 1000 and 300. Duplicates
    /// are collapsed only within a batch, so an id repeated across batches can appear twice in the
    /// result. Results follow query order, not input order.
    /// </summary>
    public List<Guid> __xx_____x_xx___xx___<T>(IEnumerable<Guid> ___xx_x__x___x_x_x_xx_) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___, new()
    {
        var _x__xxx__xxx_xx_x___x_ = new List<Guid>();
        var _x___xx__x______x_x_x_ = new Queue<Guid>(___xx_x__x___x_x_x_xx_);
        while (_x___xx__x______x_x_x_.Count > 0)
        {
            var ____xxx____x___x_x___x_ = new HashSet<Guid>();
            while (_x___xx__x______x_x_x_.Count > 0 && ____xxx____x___x_x___x_.Count < _xxxx_x__xxxxxxxxx_xxx__)
            {
                ____xxx____x___x_x___x_.Add(_x___xx__x______x_x_x_.Dequeue());
            }
            _x__xxx__xxx_xx_x___x_.AddRange(____x_xxx_____x_x_xxxx_<T>()
               .Where(___x_x_xxx__xx_____x__ => ____xxx____x___x_x___x_.Contains(___x_x_xxx__xx_____x__.Id))
               .Select(___x_x_xxx__xx_____x__ => ___x_x_xxx__xx_____x__.Id));
        }
        return _x__xxx__xxx_xx_x___x_;
    }

    /// <summary>
    /// Same lazy keyset paging as the plain enumeration, but over the sync-window query, so the
    /// window and exclusion filters apply to every page.
    /// </summary>
    public IEnumerable<T> _x_x___xx__xx_____xx____<T>(_xxx_xxx___xxx_x__xx_x_.__xxxxx_xxx___xx__x_x_xx ___xx__x____xx_______xxx) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___, new()
    {
        Guid lastId = Guid.Empty;
        while (true)
        {
            var page = __xxx_xxxx____x____x__x<T>(___xx__x____xx_______xxx)
                .AsNoTracking()
                .Where(___x_x_xxx__xx_____x__ => lastId == Guid.Empty || ___x_x_xxx__xx_____x__.Id.CompareTo(lastId) > 0)
                .OrderBy(___x_x_xxx__xx_____x__ => ___x_x_xxx__xx_____x__.Id)
                .Take(_xxxx_x__xxxxxxxxx_xxx__);

            T? lastItem = default;
            var count = 0;
            foreach (var item in page)
            {
                yield return item;
                lastItem = item;

                count++;
            }

            if (count < _xxxx_x__xxxxxxxxx_xxx__ || lastItem is null)
            {
                break;
            }
            lastId = lastItem.Id;
        }
    }

    /// <summary>
    /// Synchronous existence check over the same sync-window query.
    /// </summary>
    public Boolean _xx___xxx_xx_x_xxxxx____<T>(_xxx_xxx___xxx_x__xx_x_.__xxxxx_xxx___xx__x_x_xx _xxx___x__xxx_x__x_xxx__) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___, new()
    {
        return __xxx_xxxx____x____x__x<T>(_xxx___x__xxx_x__x_xxx__).Any();
    }

    /// <summary>
    /// Asynchronous form of the same existence check, using AnyAsync.
    /// </summary>
    public async Task<Boolean> _xx__x___xx__xxx_xxxxxxx<T>(_xxx_xxx___xxx_x__xx_x_.__xxxxx_xxx___xx__x_x_xx _x__x__x_x___x___xxxxxx_) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___, new()
    {
        return await __xxx_xxxx____x____x__x<T>(_x__x__x_x___x___xxxxxx_).AnyAsync();
    }

    /// <summary>
    /// Matches an entity when ModificationDateTime or SyncUpdateDateTime lies after the window's
    /// open time and at or before its close time. The exclusion filter is added only when the list
    /// is non-empty.
    /// </summary>
    private IQueryable<T> __xxx_xxxx____x____x__x<T>(_xxx_xxx___xxx_x__xx_x_.__xxxxx_xxx___xx__x_x_xx ____xx__x__xx_x_x___x_) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___, new()
    {
        var query = ____x_xxx_____x_x_xxxx_<T>()
            .Where(___x_x_xxx__xx_____x__ =>
                (___x_x_xxx__xx_____x__.ModificationDateTime > ____xx__x__xx_x_x___x_.WindowOpenDateTime && ___x_x_xxx__xx_____x__.ModificationDateTime <= ____xx__x__xx_x_x___x_.WindowCloseDateTime)
                || (___x_x_xxx__xx_____x__.SyncUpdateDateTime > ____xx__x__xx_x_x___x_.WindowOpenDateTime && ___x_x_xxx__xx_____x__.SyncUpdateDateTime <= ____xx__x__xx_x_x___x_.WindowCloseDateTime));

        if (____xx__x__xx_x_x___x_.__xx__x_________x.Any())
        {
            // Ids are cast to Guid? so Contains can be compared against the nullable
            // SyncReceivedId and SyncSentId columns as well as the entity Id.
            var excludedIds = ____xx__x__xx_x_x___x_.__xx__x_________x.Select(id => (Guid?)id).ToArray();
            // Keeps an entity only if neither sync id is in the exclusion list (null sync ids
            // pass) and its own Id is not excluded either.
            query = query.Where(___x_x_xxx__xx_____x__ =>
                (___x_x_xxx__xx_____x__.SyncReceivedId == null || excludedIds.Contains(___x_x_xxx__xx_____x__.SyncReceivedId) == false)
                && (___x_x_xxx__xx_____x__.SyncSentId == null || excludedIds.Contains(___x_x_xxx__xx_____x__.SyncSentId) == false)
                && excludedIds.Contains((Guid?)___x_x_xxx__xx_____x__.Id) == false);
        }
        return query;
    }

    /// <summary>
    /// Stages the entity for insertion on the context after the ownership check.
    /// </summary>
    public void __x__x_x__x_x__xxxx__<T>(T _______x__x___xx__xx__x_) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        ______x__x__xx_xx___x_x<T>(_______x__x___xx__xx__x_);

        __xx_____x____xx__x_x___.Add(_______x__x___xx__xx__x_);
    }

    /// <summary>
    /// Ownership is checked before the early return, so a foreign entity throws even when it would
    /// have been skipped. When the second flag is true, an entity the helper already finds by Id is
    /// left untouched.
    /// </summary>
    public void _x_xxxxx___x___x_xxxxx_<T>(T ___xx_x_x___x__xx___x_x_, Boolean ____x_x_xxxx__x________x = true, Boolean __x___x_xx__xx__x_xxx___ = false) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___
    {
        ______x__x__xx_xx___x_x<T>(___xx_x_x___x__xx___x_x_);

        // some entity types do not change so do not need to be replaced if they already exist
        if (__x___x_xx__xx__x_xxx___ == true && _xxx__x_xx____x_x____._xx__x__x__xxx_xxxxxx___<T>(___xx_x_x___x__xx___x_x_.Id) is not null)
        {
            return;
        }

        // Stamping ModificationDateTime with the current time and clearing the sync fields lets
        // the entity match a later sync window that contains that time. It also means the
        // exclusion list can no longer match it by sync id, only by its own Id.
        if (____x_x_xxxx__x________x == true)
        {
            ___xx_x_x___x__xx___x_x_.ModificationDateTime = DateTime.UtcNow;
            ___xx_x_x___x__xx___x_x_.SyncUpdateDateTime = null;
            ___xx_x_x___x__xx___x_x_.SyncReceivedId = null;
            ___xx_x_x___x__xx___x_x_.SyncSentId = null;
        }

        // Update marks the whole entity as modified on the context; saving is outside this method.
        __xx_____x____xx__x_x___.Update(___xx_x_x___x__xx___x_x_);
    }
}
