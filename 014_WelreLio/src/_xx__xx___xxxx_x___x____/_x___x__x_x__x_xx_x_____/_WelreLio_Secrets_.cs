/*
 * Wraps one Entity Framework Core context so that every LINQ read and every Add is tied to a
 * single brain id, alongside raw SQL helpers for upgrading, repairing and cleaning tables. The
 * constructor builds the context and an entity factory that shares it, then tags the session.
 * BrainSet filters reads by BrainId, and EnsureSameBrain rejects inserts that carry another
 * brain's id. Bulk reads page through rows by ascending Id in batches of BatchSize, either over
 * all rows or over rows that changed inside a sync window built by QueryChanged. Raw SQL text is
 * put together at run time from Decode output and from table names read from the EF model.
 */
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable CS8600
#pragma warning disable CS8602
#pragma warning disable CS8603
#pragma warning disable CS8618

namespace WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

public sealed partial class BrainDatabase : IDisposable
{
    private static readonly ILogger _logger;
    /// <summary>
    /// Upper bound on rows per page in both enumerators and on ids per query in GetExistingIds.
    /// </summary>
    private const   Int32   BatchSize  = 1000;
    private static readonly String  _resourceText;
    private readonly _____x_x____xxx__xx_x_x  _context;
    private readonly ___xxxxx_xxxxxx____x___x  _entityFactory;
    private readonly __x_x_xx__x__xx__xxxx_x_  _configuration;
    private readonly Boolean  _isSqlite;
    static BrainDatabase()
    {
        // Any exception thrown here, including one from a missing manifest resource that leaves
        // the stream null, surfaces as a TypeInitializationException and makes the whole type
        // unusable.
        _logger = ____x_xxx__xx_x___xxx_x.GetLogger(Decode("", "Ä¸g\u001DÌ½"));
        using  Stream           e  = typeof(BrainDatabase).Assembly.GetManifestResourceStream(Decode("", "D\u0095_1\u0004=9"));
        using  StreamReader     s  = new StreamReader(e);
        // Read once per process and shared by every instance.
        _resourceText = s.ReadToEnd();
    }
    public  Guid   BrainId     { get; init; }
    public  String SessionTag        { get; private set; }
    public  Guid   CurrentId  { get; set; }
    public  DateTime          OpenedUtc { get; init; }
    public  Boolean          IsOpen { get; set; }
    public BrainDatabase(Guid brainId,
                                              __x_x_xx__x__xx__xxxx_x_  configuration,
                                              Boolean  isSqlite,
                                              Action<DbContextOptionsBuilder>  configureOptions)
    {
        BrainId         = brainId;
        _configuration        = configuration;
        _isSqlite  = isSqlite;
        // The entity factory below is built on this same context, so entities it creates and the
        // queries here share one change tracker.
        _context      = new  _____x_x____xxx__xx_x_x(isSqlite, configureOptions);
        _entityFactory        = new  ___xxxxx_xxxxxx____x___x(_context);
        // Runs before IsOpen is set, so SessionTag already has a value on any instance the
        // constructor returns.
        AssignTag(        );
        OpenedUtc = DateTime.UtcNow;
        IsOpen  = true;
    }
    public void
    UpgradeTables(                           )
    {
        // Only the SQLite path calls the upgrade helper; for other providers this method does
        // nothing. The eleven entity types are the same ones RepairData touches, in the same
        // order.
        if (_isSqlite)
        {
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_____xx_xx_xxx___xx_x>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_______x___xx_x__x______>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_x___xx______xx__xxx_x__>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_xx_xx_x__x___xx____x_>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<______x_x_x_xxx_xx_xx_xx>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<__xx___xxxx_xxxxx___x__>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_xx_x_x__xxxx_x_x___x__x>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<__x__x_x____x_x____xxx>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_xxxxx_x__x___x_____x_xx>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_xx__x_x_x_x___xx__>(_context);
            _xxxx_x_x__xx_xx__x___.___x_x_x_x_xxx__x_x_x__<_xx_x_____xx__x____x__x>(_context);
        }
    }
    public void
    RepairData(                           )
    {
        // The interpolated string has no holes, so this runs as fixed SQL with no parameters. It
        // and the next statement run for every provider and change only rows whose column is NULL,
        // so running them again is harmless.
        _context.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [Position] = 0 WHERE [Position] IS NULL");
        _context.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [NoteType] = 0 WHERE [NoteType] IS NULL");
        // Each call issues one raw statement against that entity's mapped table, stamped with the
        // current tick count.
        TouchTable<_____xx_xx_xxx___xx_x>(                                   );
        TouchTable<_______x___xx_x__x______>(                                   );
        TouchTable<_x___xx______xx__xxx_x__>(                                   );
        TouchTable<_xx_xx_x__x___xx____x_>(                                   );
        TouchTable<______x_x_x_xxx_xx_xx_xx>(                                   );
        TouchTable<__xx___xxxx_xxxxx___x__>(                                   );
        TouchTable<_xx_x_x__xxxx_x_x___x__x>(                                   );
        TouchTable<__x__x_x____x_x____xxx>(                                   );
        TouchTable<_xxxxx_x__x___x_____x_xx>(                                   );
        TouchTable<_xx__x_x_x_x___xx__>(                                   );
        TouchTable<_xx_x_____xx__x____x__x>(                                   );
    }
    private void
    AssignTag(                           )
    {
        // Overwrites any earlier tag; it is only called from the constructor, so the tag stays
        // fixed for the life of the instance.
        SessionTag = _x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.__x___x______x__x_xxx( 1, 7);
    }
    private void
    TouchTable<T>(                         ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // Taken once, so the statement built below carries a single tick value.
        var ticks      = DateTime.UtcNow.Ticks;
        var sqliteSql  = Decode("XD_c}u\u0017", "Ý\u0013¬oÑ\u0005¶±¯FO¦")
                       + GetTableName<T>(                          )
                       + Decode("\u0010d{\u0011l\u0008\t\u0018\u0006\u000C#\ràêæüäÆÚÐèª§´\u0085ÿÛÍ", "ó¬6Y\u008C¥õ")
                       + $"{ticks}"
                       + Decode("s\r)-=3]ßØë÷ÃòÞÑÝ·¯\u0095¹«\u0083¹\u009D\u0096fW1%?\u0016", "ywþcèø¨\u000C7ª\t¢FE");
        // The statement is built by concatenation; the only values put into it are the model's
        // table name and a numeric tick count.
        _context.Database.ExecuteSqlRaw(sqliteSql);
    }
    public void
    CleanUp(DateTime dateTime )
    {
        // The parameter name and the command text both come from Decode, so the command's effect
        // is only visible at run time.
        var par2 = new SqlParameter(Decode("Ãîðìú", ""), dateTime);
        _context.Database.ExecuteSqlRaw(                        Decode("", "0tò\u0084{·\u0098d\u000Bw"), par2);
    }
    private static
    String Decode(String text, String seed)
    {
        // Sums the codes of the first four seed characters, so the seed needs at least four
        // characters. The sum wraps into a 16-bit char in the default unchecked context.
        var  key   = (Char)(seed[0] + seed[1] + seed[2] + seed[3]);
        var  chars = text.ToCharArray();
        for (Int32 i = 0; i < chars.Length; i++)
        {
            // Because % binds tighter than ^, each character is XORed with (key + 7i) mod 255, so
            // the mask stays between 0 and 254. For example, seed codes 10, 20, 30 and 40 give key
            // 100 and masks 100, 107, 114 and so on. XOR is its own inverse, so running the output
            // through the same seed restores the input.
            chars[i] = (Char) (chars[i] ^ (key + (i * 7)) % 255);
        }
        return new String(chars);
    }
    private Object
    ToDbValue(Object value)
    {
        // Guids are turned into strings only for SQLite; other providers get the value unchanged.
        if (value is Guid && _isSqlite)
        {
            return value.ToString();
        }
        return value;
    }
    private IQueryable<T>
    BrainSet<T>(                     ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // The brain filter is part of the returned IQueryable, so it applies to every query
        // composed on top of it.
        return _context.Set<T>().Where(entity => entity.BrainId == BrainId);
    }
    private void
    EnsureSameBrain<T>(T   entity) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // Prevents an entity that belongs to another brain from being tracked through this
        // instance; the exception message includes both ids.
        if (entity.BrainId != BrainId)
        {
            throw new InvalidOperationException(Decode("", "|\u0011Ý{\u0007!aQ")
                                              + $"{entity.BrainId}"
                                              + Decode("\0N]\u0015U-<046\u0002CT>úùõôêÀÈ\u0093", "rÙ/¤}\u0085")
                                              + $"{BrainId}");
        }
    }

    private String
    GetTableName<T>(                         )
    {
        // FindEntityType returns null when T is not mapped in the context's model, and the next
        // line would then throw, so T must be a mapped entity type.
        var  entityType = _context.Model.FindEntityType(typeof(T));
        var  schema     = entityType.GetSchema(    );
        var  table      = entityType.GetTableName( );
        // With a schema, the name is built as a schema part and a table part joined by decoded
        // delimiters; without one, only the table name is wrapped.
        if (!String.IsNullOrEmpty(schema))
        {
            return                   Decode("P", "4¬)\u0001I\u0097á") 
                                   + schema 
                                   + Decode("\u0006L2", "\u0091\"ÐÖÄ") 
                                   + table 
                                   + Decode("\u001A", "");
        }
        else
        {
            return                  Decode("µ", "°H7¾\u009E\né)î\u000E")
                                   + table 
                                   + Decode("Û", "©ªÇj´Ïò");
        }
    }

    public T
    Find<T>(Guid id ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // SingleOrDefault returns null when no row in this brain has the id and throws when more
        // than one does.
        return BrainSet<T>().SingleOrDefault(entity => entity.Id == id);
    }
    public Boolean
    Exists<T>(Guid id) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        return BrainSet<T>().Any(entity => entity.Id == id);
    }
    public T
    Create<T>(Guid   id ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // The id is handed to the factory as is; nothing here checks whether it already exists.
        return _entityFactory._xx_xx_x_xx_x__xxx_x__<T>(id);
    }
    public List<T>
    GetAll<T>(                         ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // Materializes every page into one list, so memory grows with the row count.
        return EnumerateAll<T>().ToList();
    }
    public IEnumerable<T>
    EnumerateAll<T>(                         ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // Guid.Empty means no lower bound, so paging starts at the smallest Id.
        return EnumerateAll<T>(Guid.Empty);
    }
    public IEnumerable<T>
    EnumerateAll<T>(Guid   afterId ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // Keyset paging: each pass asks for up to BatchSize rows whose Id is greater than the last
        // Id seen, in Id order. With 2500 rows the passes return 1000, 1000 and 500, and the short
        // page ends the loop. With exactly 2000 rows a third pass returns nothing and stops the
        // loop.
        while (true)
        {
            var items = BrainSet<T>()
                       .AsNoTracking(                                             )
                       .Where(    entity => afterId == Guid.Empty || entity.Id.CompareTo(afterId) > 0)
                       .OrderBy(  entity => entity.Id)
                       .Take(     BatchSize);
            int   count = 0;
            T?    last  = null!;
            // Rows are yielded while the page is still being read, so a caller that stops early
            // never triggers the next query.
            foreach (var item in items)
            {
                yield return item;
                last = item;
                count++;
            }
            if (count < BatchSize || last == null)
            {
                break;
            }
            afterId = last.Id;
        }
    }
    public Int32
    Count<T>(                         ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        return BrainSet<T>().Count();
    }

    public List<T>
    GetByIds<T>(IEnumerable<Guid> idList) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // Duplicate ids collapse here; all ids go into one query with no batch limit, unlike
        // GetExistingIds.
        var   ids         = idList.ToHashSet();
        return BrainSet<T>(                             )
              .Where(    entity => ids.Contains(  entity.Id))
              .ToList(                    );      
    }

    public List<Guid>
    GetExistingIds<T>(                         IEnumerable<Guid> idList ) where T : _x_xxx___xxxx_xx__xx_xxx, new()
    {
        var ids   = new List<Guid>    (                     );
        // Ids are dequeued into sets of at most BatchSize, one query per set. For example, 2500
        // distinct ids cost three queries of 1000, 1000 and 500.
        var queue = new Queue<Guid>   (idList);
        while (queue.Count > 0)
        {
            var batch = new HashSet<Guid>(                                              );
            while (queue.Count > 0 && batch.Count < BatchSize)
            {
                batch.Add(queue.Dequeue());
            }
            // Returns only the ids that exist in this brain; input ids with no matching row are
            // left out.
            ids.AddRange(BrainSet<T>(               )
                      .Where(  entity => batch.Contains(entity.Id))
                      .Select( entity =>             entity.Id));
        }
        return ids;
    }

    public IEnumerable<T>
    EnumerateChanged<T>(          ____xx__x__xx__xx_x_x__.__xxxxxx_x_x_xx____xxx__ syncWindow ) where T : _x_xxx___xxxx_xx__xx_xxx, new()
    {
        // Uses the same keyset paging as EnumerateAll, but always starts from the smallest Id and
        // pages over QueryChanged's filtered rows.
        var lastId = Guid.Empty;
        while (true)
        {
            var items = QueryChanged<T>(syncWindow)
                       .AsNoTracking(                                             )
                       .Where(    entity => lastId == Guid.Empty || entity.Id.CompareTo(lastId) > 0)
                       .OrderBy(  entity => entity.Id)
                       .Take(     BatchSize);
            int   count = 0;
            T?    last  = null!;
            foreach (var item in items)
            {
                yield return item;
                last = item;
                count++;
            }
            if (count < BatchSize || last == null)
            {
                break;
            }
            lastId = last.Id;
        }
    }
    public Boolean
    HasChanges<T>(____xx__x__xx__xx_x_x__.__xxxxxx_x_x_xx____xxx__ syncWindow ) where T : _x_xxx___xxxx_xx__xx_xxx, new()
    {
        return QueryChanged<T>(syncWindow).Any();
    }
    public async Task<Boolean>
    HasChangesAsync<T>(____xx__x__xx__xx_x_x__.__xxxxxx_x_x_xx____xxx__  syncWindow ) where T : _x_xxx___xxxx_xx__xx_xxx, new()
    {
        // Same filter as HasChanges, but awaited through EF Core's AnyAsync.
        return  await QueryChanged<T>(syncWindow).AnyAsync();
    }
    private IQueryable<T>
    QueryChanged<T>(  ____xx__x__xx__xx_x_x__.__xxxxxx_x_x_xx____xxx__ syncWindow ) where T : _x_xxx___xxxx_xx__xx_xxx, new()
    {
        // && binds tighter than ||, so a row matches when either its modification time or its sync
        // update time falls in the window. The window is open at the start and closed at the end:
        // for a 10:00 to 11:00 window, a row stamped 10:00 is left out and one stamped 11:00 is
        // included.
        var  query    = BrainSet<T>().Where(entity => entity.ModificationDateTime >  syncWindow.WindowOpenDateTime
                                                                             && entity.ModificationDateTime <= syncWindow.WindowCloseDateTime
                                                                             || entity.SyncUpdateDateTime   >  syncWindow.WindowOpenDateTime
                                                                             && entity.SyncUpdateDateTime   <= syncWindow.WindowCloseDateTime  );
        
        // With no excluded ids the query stays as built above.
        if (syncWindow._xx_x__xxx_x____xx_xx_x_.Any())
        {
            // Ids are lifted to Guid? so the set can be compared against the nullable sync id
            // columns.
            var excludedIds = syncWindow._xx_x__xxx_x____xx_xx_x_.Select(id => id as Guid?).ToHashSet();
            // A row is dropped if its own Id, its SyncReceivedId or its SyncSentId is in the
            // excluded set. A null sync id never excludes a row.
            query           = query.Where(entity => (  entity.SyncReceivedId == null || excludedIds.Contains(entity.SyncReceivedId) == false)
                                                                 && (  entity.SyncSentId     == null || excludedIds.Contains(entity.SyncSentId    ) == false)
                                                                 && excludedIds.Contains(entity.Id) == false);
        }
        
        return  query;
    }
    public void
    Add<T>(T    entity ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        EnsureSameBrain<T>(entity);
        // The entity is only tracked here; nothing in this method writes it to the database.
        _context.Add(entity);
    }
    public void
    AddIfMissing<T>(T    entity ) where T : _x_xxx___xxxx_xx__xx_xxx
    {
        // The lookup is limited to this brain, so a row with the same Id under another brain
        // counts as missing. Add then still rejects the entity if its BrainId differs from this
        // instance's.
        if (Find<T>(entity.Id) == null)
        {
            Add<T>(entity);
        }
    }

}
