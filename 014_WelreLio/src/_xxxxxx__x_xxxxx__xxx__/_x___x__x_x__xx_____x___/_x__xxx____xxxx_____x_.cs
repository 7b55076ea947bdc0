/*
 * Gives access to one brain's stored entities through an Entity Framework context that each
 * instance creates and keeps for its lifetime. Queries built in this class are filtered by the
 * instance's brain id, and the add methods check an entity's BrainId before handing it to the
 * context. Large reads run as keyset pages of up to 1000 rows ordered by Id, over all rows of a
 * type or over rows changed inside a sync window. Maintenance methods run SQL across the same
 * eleven entity types, in the same order, in two separate lists.
 */
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;
namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
public sealed partial class _x__xxx____xxxx_____x_:IDisposable{
 /// <summary>
 /// Created once for the type, when the type initializes, and shared by all instances.
 /// </summary>
 private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger __x_xxx__xx_xx__xx_xx_x_=WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(___x_xxx_x_x_xxxxx___xx("\u000E\t\r-\u0004\u001Cíå¼ÚÏÕË\u009Bø¢¾°ö\u009D\u0094\u008C\u009D\u0095Gkey\\ICZ^!=980","OÎÞ]ñO.¯ÀM#"));
 /// <summary>
 /// Page size for both keyset enumerations and batch size for the id lookup in
 /// _x__xx_xx_____x_xx_x_xx_.
 /// </summary>
 private const int _x_____x__xx_____x___xx=1000;
 /// <summary>
 /// Holds the whole text of an embedded resource, filled once by the static constructor.
 /// </summary>
 private static readonly string _x_xxxx___xxxxxx_x_xx_x_;
 /// <summary>
 /// The context behind every query, raw SQL call and Add in this class.
 /// </summary>
 private readonly _x__xxx____xxxx_____x_._x______x_____x_x_xxxxx ____x_xxxx_x____xxxx_xxx;
 /// <summary>
 /// A helper built around the same context; __x__xxx___xx___x____x_ delegates to it.
 /// </summary>
 private readonly _x__xxx____xxxx_____x_._xxxx_______xx_x__x_x__x __xx__x_xx_x____x_____x_;
 private readonly AppDescription _xxx__xxxxx__xxxxxx_x_x_;
 private readonly bool _x___xxxx_x__xx_xxx__x_x;
 /// <summary>
 /// If the resource is missing, the stream is null and the StreamReader constructor throws
 /// ArgumentNullException, so the type fails to initialize and no instance can be created.
 /// </summary>
 static _x__xxx____xxxx_____x_(){using(System.IO.Stream? stream=typeof(_x__xxx____xxxx_____x_).Assembly.GetManifestResourceStream($"{___x_xxx_x_x_xxxxx___xx("öÁÕõÌ¤¥½ô¢\u0087\u009D\u0093ÓWi`uTZLSNj\u001F:6\u0015\0\u0006\u0001;ñëáð²÷ØÑÉ»ç£¦²","7\u008D\u0082[vàâ")}"))using(System.IO.StreamReader reader=new System.IO.StreamReader(stream)){_x_xxxx___xxxxxx_x_xx_x_=reader.ReadToEnd();return;}}
 /// <summary>
 /// Every query built by __xxxx_x__xx__x_xxx_x___ is scoped to this id.
 /// </summary>
 public Guid _xx____x___xxx__xxx_xxx{get;init;}
 public string ___x__xxxx__xx___x_x___x{get;private set;}
 public Guid ___x_x__xxx_xxx_xx_x__{get;set;}
 public DateTime __x__xx_________xx_xx___{get;init;}
 public bool __xxx_xx_x____xx_x_xx___{get;set;}
 /// <summary>
 /// The context must exist before the helper is built, because the helper receives it. The creation
 /// time and the flag are set last, after the random value has been assigned.
 /// </summary>
 public _x__xxx____xxxx_____x_(Guid brainId,AppDescription settings,bool localMode,Action<DbContextOptionsBuilder>? configureOptions){_xx____x___xxx__xxx_xxx=brainId;
 _xxx__xxxxx__xxxxxx_x_x_=settings;_x___xxxx_x__xx_xxx__x_x=localMode;____x_xxxx_x____xxxx_xxx=new _x__xxx____xxxx_____x_._x______x_____x_x_xxxxx(localMode,configureOptions);
 __xx__x_xx_x____x_____x_=new _x__xxx____xxxx_____x_._xxxx_______xx_x__x_x__x(____x_xxxx_x____xxxx_xxx);_xx_xxxx_xx____xxx__x_x_();__x__xx_________xx_xx___=DateTime.UtcNow;__xxx_xx_x____xx_x_xx___=true;}
 /// <summary>
 /// Does nothing unless the instance was built in local mode. Otherwise it calls the same generic
 /// helper once for each of eleven entity types, passing the context.
 /// </summary>
 public void _x__xxx_x___xxx_xx_x_xx(){if(_x___xxxx_x__xx_xxx__x_x){_x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientBrainUser>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(____x_xxxx_x____xxxx_xxx);
 _x__x___x_x_x__x____x__.__x_xx____x___x_xx_x_xx<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(____x_xxxx_x____xxxx_xxx);}}
 /// <summary>
 /// Both UPDATEs run at once against the database without going through the change tracker, so no
 /// save is needed. Afterwards the per-table SQL runs for the same eleven types that the local-mode
 /// method lists.
 /// </summary>
 public void _xxx_x_x__x_x_xxx_____xx(){RelationalDatabaseFacadeExtensions.ExecuteSqlInterpolated(____x_xxxx_x____xxxx_xxx.Database,System.Runtime.CompilerServices.FormattableStringFactory.Create("UPDATE [Attachments] SET [Position] = 0 WHERE [Position] IS NULL",Array.Empty<object?>()));
 RelationalDatabaseFacadeExtensions.ExecuteSqlInterpolated(____x_xxxx_x____xxxx_xxx.Database,System.Runtime.CompilerServices.FormattableStringFactory.Create("UPDATE [Attachments] SET [NoteType] = 0 WHERE [NoteType] IS NULL",Array.Empty<object?>()));
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientBrainUser>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>();
 this._xxx_x__xx_xx_xxx_xx_x_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>();}
 /// <summary>
 /// Called once, from the constructor. It gives ___x__xxxx__xx___x_x___x a fresh value on each
 /// instance.
 /// </summary>
 void _xx_xxxx_xx____xxx__x_x_()=>___x__xxxx__xx___x_x___x=WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.RandomString(1,7);
 /// <summary>
 /// Builds the statement text from decoded fragments around the quoted table name of T and the
 /// current UTC tick count. The tick count is formatted straight into the SQL, not passed as a
 /// parameter, and the statement runs immediately.
 /// </summary>
 void _xxx_x__xx_xx_xxx_xx_x_<T>() where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity{var ticks=System.DateTime.UtcNow.Ticks;
 var sql=$"{___x_xxx_x_x_xxxxx___xx("rµdÓLÑ\u0097·r¿d¥L","r¿d¥L")}{this._x_xx___x__x___xxx_x___x<T>()}{___x_xxx_x_x_xxxxx___xx("²¿'|hÙ\u0099³}","²¿'|hÙ\u0099³}")}{ticks}{___x_xxx_x_x_xxxxx___xx("g\u0019\u001D\u00191/Q#,ÿã÷ÎÒÍÑÃÛ\u0081\u00AD§¿µ\u0081\u0082\u0093\u00A0%13*","g\u0019\u001D\u00191/Q#,\u00FF\u00E3\u00F7\u00CE\u00D2\u00CD\u00D1\u00C3\u00DB\u00A1\u00AD\u00A7\u00BF\u00B5\u0081\u0082\u00A3%13*")}";
 RelationalDatabaseFacadeExtensions.ExecuteSqlRaw(____x_xxxx_x____xxxx_xxx.Database,sql,Array.Empty<object?>());}
 /// <summary>
 /// The cutoff travels as a SqlParameter, not as text in the statement.
 /// </summary>
 public void _xxx_x_xx_xx_x__xxxxx_x(DateTime cutoff){var parameter=new SqlParameter(___x_xxx_x_x_xxxxx___xx("ì×Ûµ\u00AD","ÌÊX¼Ñip9"),cutoff);
 RelationalDatabaseFacadeExtensions.ExecuteSqlRaw(____x_xxxx_x____xxxx_xxx.Database,___x_xxx_x_x_xxxxx___xx("ì×Ûµ\u00ad","Üh¼\u009C\u0080LéÆ"),parameter);}
 /// <summary>
 /// In local mode a Guid is turned into its string form; every other value, null included, passes
 /// through unchanged.
 /// </summary>
 private object? _x_x_x____x_x_x_____xxxx(object? value)=>value is Guid&&_x___xxxx_x__xx_xxx__x_x?value.ToString():value;
 /// <summary>
 /// Each character is XORed with (seed + 7·i) % 255, where the seed is the first four key
 /// characters summed and cast to char. For example, with a seed of 400 and i = 2 the mask is (400
 /// + 14) % 255 = 159. Because the mask stays below 255, only the low eight bits of a character
 /// change, and running the routine again with the same key restores the input. The key needs at
 /// least four characters, or indexing throws.
 /// </summary>
 private static string ___x_xxx_x_x_xxxxx___xx(string data,string key){var seed=(char)(key[0]+key[1]+key[2]+key[3]);
 var chars=data.ToCharArray();for(int i=0;i<chars.Length;i++) chars[i]=(char)(chars[i]^((seed+(i*7))%255));return new string(chars);}
 /// <summary>
 /// This is the base of most reads in the class, so it keeps rows from other brains out of their
 /// results.
 /// </summary>
 private IQueryable<T> __xxxx_x__xx__x_xxx_x___<T>() where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>____x_xxxx_x____xxxx_xxx.Set<T>().Where(entity=>entity.BrainId==_xx____x___xxx__xxx_xxx);
 /// <summary>
 /// Rejects an entity that belongs to another brain. The message carries both ids.
 /// </summary>
 private void _x__x_xxxx_x_xx______x_x<T>(T entity)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity{if(entity.BrainId!=_xx____x___xxx__xxx_xxx)throw new InvalidOperationException($"{___x_xxx_x_x_xxxxx___xx("\u0010_\u009aL±±Ô\t","\u0010_\u009AL±±Ô\t")}{entity.BrainId}{___x_xxx_x_x_xxxxx___xx("c#\"x6\u0008\u001B\u0015\u0017ëí¾·ÛÝÜÖÙµ\u00AD«ö","c#\"x6\u0008\u001B\u0015\u00EB\u00ED\u00BE\u00B7\u00DB\u00DD\u00DC\u00D6\u00D9\u00B5\u00AD\u00AB\u00F6")}{_xx____x___xxx__xxx_xxx}")
;}
 /// <summary>
 /// T must be mapped in the context's model, because FindEntityType returns null for an unmapped
 /// type. The result is the schema-qualified name when a schema is set, and the bare table name
 /// otherwise.
 /// </summary>
 private string _x_xx___x__x___xxx_x___x<T>(){var entityType=____x_xxxx_x____xxxx_xxx.Model.FindEntityType(typeof(T));
 var schema=entityType.GetSchema();var tableName=entityType.GetTableName();
 if(!string.IsNullOrEmpty(schema))return ___x_xxx_x_x_xxxxx___xx("\u0092","¯(\u001A×GÌÁå¾")+schema+___x_xxx_x_x_xxxxx___xx("~\u0004j","BC\u009B\u0002N¤¸")+tableName+___x_xxx_x_x_xxxxx___xx("+","¦ñpmg)Ù\u008F/ÙÏW");return ___x_xxx_x_x_xxxxx___xx("§","@=¼ÂJ")+tableName+___x_xxx_x_x_xxxxx___xx("&","¯\u00830\u0018}ö!");}
 /// <summary>
 /// SingleOrDefault throws if two rows in this brain share the id.
 /// </summary>
 public T? __xxx____x_x_x_x___x___x<T>(Guid id) where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>this.__xxxx_x__xx__x_xxx_x___<T>().SingleOrDefault(entity=>entity.Id==id);
 public bool ___xxxxxx_x_x_xxx_x_xx__<T>(Guid id)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>this.__xxxx_x__xx__x_xxx_x___<T>().Any(entity=>entity.Id==id);
 public T? __x__xxx___xx___x____x_<T>(Guid id)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>__xx__x_xx_x____x_____x_._x__xxxxxxxxx___x_xx_x_<T>(id);
 /// <summary>
 /// Reads every page into one list.
 /// </summary>
 public List<T> _xxxxx__x_____x__x_<T>()where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>this.___xxxx__x__xx_x__x_xx_x<T>().ToList();
 /// <summary>
 /// Guid.Empty is the start marker: it turns off the "greater than" filter on the first page.
 /// </summary>
 public IEnumerable<T> ___xxxx__x__xx_x__x_xx_x<T>()where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>this.___xxxx__x__xx_x__x_xx_x<T>(Guid.Empty);
 /// <summary>
 /// Each page is a new query for ids above the last one returned, so rows are read without tracking
 /// and without offsets. With 2500 rows the pages hold 1000, 1000 and 500 rows, and the short page
 /// ends the loop; with exactly 2000 rows a third query returns nothing and ends it. The
 /// enumeration is lazy, so the context must stay usable while the caller iterates.
 /// </summary>
 public IEnumerable<T> ___xxxx__x__xx_x__x_xx_x<T>(Guid afterId) where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity{while(true){IQueryable<T> page=this.__xxxx_x__xx__x_xxx_x___<T>().AsNoTracking().Where(entity=>afterId==Guid.Empty||entity.Id.CompareTo(afterId)>0).OrderBy(entity=>entity.Id).Take(_x_____x__xx_____x___xx);
 T? last = null; // Track last id returned
 var count=0;
 foreach(var item in page){yield return item;
 last=item;count++;}
 if(count<_x_____x__xx_____x___xx||last==null)break;afterId=((T)last).Id;}}
 public int ______x_x__xxxx_____xxx_<T>()where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity=>this.__xxxx_x__xx__x_xxx_x___<T>().Count();
 /// <summary>
 /// The ids go into a set, which removes duplicates, and the whole set goes into a single query.
 /// </summary>
 public List<T> _xxxxx______x__xx_x_xxx<T>(IEnumerable<Guid> ids)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity{var idSet=ids.ToHashSet();
 return this.__xxxx_x__xx__x_xxx_x___<T>().Where(entity=>idSet.Contains(entity.Id)).ToList();}
 /// <summary>
 /// Sends the ids in batches of up to 1000, one query per batch. With 2300 ids the batches hold
 /// 1000, 1000 and 300. Duplicates in one batch collapse, but an id repeated across batches can be
 /// returned twice, and the result comes back in database order, not input order.
 /// </summary>
 public List<Guid> _x__xx_xx_____x_xx_x_xx_<T>(IEnumerable<Guid> ids)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity,new(){var found=new List<Guid>();
 var queue = new Queue<Guid>(ids);
 while(queue.Count>0){var batch=new HashSet<Guid>();
 while(queue.Count>0 && batch.Count<_x_____x__xx_____x___xx)batch.Add(queue.Dequeue());
 found.AddRange(this.__xxxx_x__xx__x_xxx_x___<T>().Where(entity=>batch.Contains(entity.Id)).Select(entity=>entity.Id));}
 return found;}
 /// <summary>
 /// Uses the same keyset paging as ___xxxx__x__xx_x__x_xx_x, over the rows in the sync window.
 /// </summary>
 public IEnumerable<T> _xx__xx__x_x_____xx__<T>(WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___x_xxxx___x_x_xx_xx_x_ syncWindow)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity,new(){var lastId=Guid.Empty;
 while(true){IQueryable<T> page=this.____x__xxx___x_x_x___<T>(syncWindow).AsNoTracking().Where(entity=>lastId==Guid.Empty||entity.Id.CompareTo(lastId)>0).OrderBy(entity=>entity.Id).Take(_x_____x__xx_____x___xx);
 T? last = null; // Track last id returned
 var count = 0;
 foreach(var item in page){yield return item;
 last=item;count++;}
 if(count<_x_____x__xx_____x___xx||last==null)break;lastId=((T)last).Id;}
 }
 public bool _x__xxxx__xxx_x_x___x_<T>(WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___x_xxxx___x_x_xx_xx_x_ syncWindow)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity,new()=>this.____x__xxx___x_x_x___<T>(syncWindow).Any();
 public async Task<bool> _x_x_xx___x_x___xx_x__<T>(WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___x_xxxx___x_x_xx_xx_x_ syncWindow)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity,new()=>await this.____x__xxx___x_x_x___<T>(syncWindow).AnyAsync();
 /// <summary>
 /// A row qualifies when its ModificationDateTime or SyncUpdateDateTime falls after the window
 /// opens, up to and including the moment it closes. With a 10:00–11:00 window, a change at exactly
 /// 10:00 is left out and one at 11:00 is kept.
 /// </summary>
 private IQueryable<T> ____x__xxx___x_x_x___<T>(WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___x_xxxx___x_x_xx_xx_x_ syncWindow)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity,new(){IQueryable<T> query = this.__xxxx_x__xx__x_xxx_x___<T>().Where(entity=>entity.ModificationDateTime > syncWindow.WindowOpenDateTime && entity.ModificationDateTime <= syncWindow.WindowCloseDateTime || entity.SyncUpdateDateTime > syncWindow.WindowOpenDateTime && entity.SyncUpdateDateTime <= syncWindow.WindowCloseDateTime);
 if(syncWindow._xxxx_x_xxxxx_xx_x_xx_x_.Any()){var excluded=syncWindow._xxxx_x_xxxxx_xx_x_xx_x_.Select(guid=>new Guid?(guid)).ToHashSet();
 // Drops rows whose own Id, SyncReceivedId or SyncSentId is in the exclusion list; a null sync id
 // never excludes a row. The set holds Guid? values so that it can be compared with the nullable
 // columns.
 query = query.Where(entity=>(entity.SyncReceivedId == null || excluded.Contains(entity.SyncReceivedId) == false) && (entity.SyncSentId == null || excluded.Contains(entity.SyncSentId) == false) && excluded.Contains(entity.Id) == false);}
 return query;}
 /// <summary>
 /// Only marks the entity as added; nothing is written until the context is saved.
 /// </summary>
 public void __x__x_xx_x_xxx____xx__<T>(T entity) where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity{this._x__x_xxxx_x_xx______x_x<T>(entity);
 ____x_xxxx_x____xxxx_xxx.Add(entity);}
 /// <summary>
 /// The lookup is scoped to this brain and reads the database, so a row with the same id under
 /// another brain, or an entity added earlier but not yet saved, does not count as existing.
 /// </summary>
 public void __x_x_xxx____xxx_xxxxx<T>(T entity)where T:WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity{if(this.__xxx____x_x_x_x___x___x<T>(entity.Id)==null)this.__x__x_xx_x_xxx____xx__<T>(entity);}
}
