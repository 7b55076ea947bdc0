using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Entities;
using WelreLio.Core.Sync;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.Sqlite;

public sealed partial class SqliteDatabaseContext : IDisposable {
	/// <summary>
	/// Shared by all instances; it is created once in the static constructor before any instance
	/// exists.
	/// </summary>
	private static readonly ILogger _log;
	/// <summary>
	/// Page size for the keyset paging in Enumerate and EnumerateModified, and the largest id batch
	/// GetExistingIds sends in one query.
	/// </summary>
	private const int _UUID_COMPARISON_BATCH_SIZE = 1_000;
	/// <summary>
	/// Holds the full text of an embedded resource, read once when the type is first used.
	/// </summary>
	private static readonly string _setup;

	/// <summary>
	/// Every query, raw SQL statement and Add here goes through this context. The constructor
	/// creates it from the factory callback, and Dispose releases it.
	/// </summary>
	private readonly SqliteHybridDatabaseContext _SqliteHybridDatabaseContext;
	/// <summary>
	/// Wraps the SQLite context. Only Load goes through it; the other reads query the SQLite
	/// context directly.
	/// </summary>
	private readonly ServerHybridDatabaseContext _ServerHybridDatabaseContext;
	private readonly HybridDatabaseContext _HybridDatabaseContext;
	/// <summary>
	/// When true, PrepareTables does its work and ToDatabaseValue turns Guids into strings. When
	/// false, both leave things unchanged.
	/// </summary>
	private readonly bool _UsePrettyDocuments;

	public Guid BrainId { get; init; }
	public string DatabasePath { get; private set; } = default!;
	public Guid LastMetaDataVersion { get; set; }
	public DateTime StartedDateTime { get; init; }
	public bool AfterDatabaseSetup { get; set; }

	/// <summary>
	/// If the resource stream is missing, the StreamReader constructor throws, and the type cannot
	/// be initialized.
	/// </summary>
	static SqliteDatabaseContext() {
		_log = LogUtil.GetLogger(Decode("aT&\u0008#96\u0008C7\u0014ðì¾ÓÿÑÍ\u009Dø³©¦¸\u0099\u0085\u009F\u0093ºnfas~PB]W", "U\u00980\u0017(Ö\u0011k@O-s%à"));

		using var stream = typeof(SqliteDatabaseContext).Assembly.GetManifestResourceStream(Decode("Z}yaXPQQh\u000E;)\u0007G\"\u0012\rêùáùÄÛ\u0081âÕ«¾µ±\u0094\u00A0\u009C\u0094\u008Cl&ClEUW\u001BO2&", "\u0086\u0006Ç¹ÒÙ"))!;
		using var sr = new StreamReader(stream);
		_setup = sr.ReadToEnd();
	}

	/// <summary>
	/// The SQLite context must be built first because the server context wraps it. StartedDateTime
	/// and AfterDatabaseSetup are set only after Initialize has filled in DatabasePath.
	/// </summary>
	public SqliteDatabaseContext(Guid brainId, HybridDatabaseContext hybridDatabaseContext, bool usePrettyDocuments, Action<DbContextOptionsBuilder> factoryFunction) {
		BrainId = brainId;
		_HybridDatabaseContext = hybridDatabaseContext;
		_UsePrettyDocuments = usePrettyDocuments;
		_SqliteHybridDatabaseContext = new SqliteHybridDatabaseContext(usePrettyDocuments, factoryFunction);
		_ServerHybridDatabaseContext = new ServerHybridDatabaseContext(_SqliteHybridDatabaseContext);

		Initialize();
		StartedDateTime = DateTime.UtcNow;
		AfterDatabaseSetup = true;
	}

	/// <summary>
	/// Prepares the schema for the eleven entity types, but only in pretty-document mode. In the
	/// other mode it does nothing.
	/// </summary>
	public void PrepareTables() {
		if (_UsePrettyDocuments) {
			DatabaseSchemaUtil.Prepare<Thought>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Link>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Attachment>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Note>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<ThoughtType>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<LinkType>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Tag>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Pin>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<CalendarEvent>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Modification>(_SqliteHybridDatabaseContext);
			DatabaseSchemaUtil.Prepare<Setting>(_SqliteHybridDatabaseContext);
		}
	}

	/// <summary>
	/// First puts 0 in the Attachment Position and NoteType columns where they are NULL. Then it
	/// runs the per-table statement for the same eleven types that PrepareTables handles.
	/// </summary>
	public void NormalizeData() {
		_SqliteHybridDatabaseContext.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [Position] = 0 WHERE [Position] IS NULL");
		_SqliteHybridDatabaseContext.Database.ExecuteSqlInterpolated($"UPDATE [Attachments] SET [NoteType] = 0 WHERE [NoteType] IS NULL");
		NormalizeTable<Thought>();
		NormalizeTable<Link>();
		NormalizeTable<Attachment>();
		NormalizeTable<Note>();
		NormalizeTable<ThoughtType>();
		NormalizeTable<LinkType>();
		NormalizeTable<Tag>();
		NormalizeTable<Pin>();
		NormalizeTable<CalendarEvent>();
		NormalizeTable<Modification>();
		NormalizeTable<Setting>();
	}

	public void Dispose() {
		_SqliteHybridDatabaseContext.Dispose();
	}

	public void ApplyModificationDateTime(DateTime modificationDateTime) {
		// The time is bound as a parameter, so it is never formatted into the SQL text.
		var parameter = new SqlParameter(Decode(",\u0017\u001Bõí", "yö\u0018ãi\u0012=Í\u0096¡÷×Ü4ñ"), modificationDateTime);
		_SqliteHybridDatabaseContext.Database.ExecuteSqlRaw(Decode("¤¨DFZP<aXPQQ5m\u0007\u001E6I<\u0016\rñÅýþÄÐæØÉ¡¬\u00A0°\u0094\u009E\u00AD\u009D\u0099g`2$\0gJTH&j\u0006\u0010\u001A4(T7ãúäÞðÁÉËó¯¼ª±¯\u008D\u009F\u008Bºiml}=\u001A\u000Br]!3+", "÷¬\u0004IÔ%_±Õ\u0012"), parameter);
	}

	private void Initialize() {
		DatabasePath = ResourceStrings.Get(1, 7);
	}

	/// <summary>
	/// The statement is built from the bracketed table name and the current UTC tick count. The
	/// tick count is a positive integer, so it goes into the SQL as plain digits.
	/// </summary>
	private void NormalizeTable<T>() where T : BrainEntity {
		var ticks = DateTime.UtcNow.Ticks;
		var sql = string.Concat(Decode("\u0086\u008A¥©»³Ý", "µ%ë\r²*\u008E/\u00ADâ"), GetTableName<T>(), Decode("", "\u0002O²°¢äöäo%^\u0001,¬"), $"{ticks}", Decode("î\u0082\u0094¦¸´Ø[Tw{\u007FvZUYK#\t5/\u0007=\u0019\u001A\u001BØ¬®º\u0091", "\u001A3f\u001BMôzßäçlÏò\u0016Ø"));
		_SqliteHybridDatabaseContext.Database.ExecuteSqlRaw(sql);
	}

	/// <summary>
	/// Only Guids change, and only in pretty-document mode, where they become their string form.
	/// All other values pass through unchanged.
	/// </summary>
	private object ToDatabaseValue(object value) {
		if (value is Guid && _UsePrettyDocuments) {
			return value.ToString()!;
		}

		return value;
	}

	/// <summary>
	/// Every read starts here, so rows that belong to other BrainIds are never seen.
	/// </summary>
	private IQueryable<T> Entities<T>() where T : BrainEntity {
		return _SqliteHybridDatabaseContext.Set<T>().Where(x => x.BrainId == BrainId);
	}

	/// <summary>
	/// Called by Add, so an entity whose BrainId differs from this context's is rejected before it
	/// reaches the change tracker.
	/// </summary>
	private void VerifyBrainId<T>(T entity) where T : BrainEntity {
		if (entity.BrainId != BrainId) {
			throw new InvalidOperationException(string.Concat(Decode("hCYV(m\u001D\u001FB", "¬\u0004K.Jö"), $"{entity.BrainId}", Decode("", ""), $"{BrainId}"));
		}
	}

	/// <summary>
	/// T must be mapped in the model. With a schema the name comes out schema-qualified; without
	/// one it is a single bracketed name.
	/// </summary>
	private string GetTableName<T>() {
		var entityType = _SqliteHybridDatabaseContext.Model.FindEntityType(typeof(T));
		var schema = entityType.GetSchema();
		var tableName = entityType.GetTableName();

		return string.IsNullOrEmpty(schema) == false
			? Decode("\u0018", "\"Ãaû¯ë") + schema + Decode("\u0090ú\u0080", "õ½\u0018\u0002«½'*") + tableName + Decode("î", "#\u000B\u0092ò´")
			: "[" + tableName + Decode("/", "ÄÙ<\u0097|,");
	}

	/// <summary>
	/// Returns null when no row matches. It throws if two rows in this brain share the id.
	/// </summary>
	public T? Find<T>(Guid id) where T : BrainEntity {
		return Entities<T>().SingleOrDefault(x => x.Id == id);
	}

	public bool Exists<T>(Guid id) where T : BrainEntity {
		return Entities<T>().Any(x => x.Id == id);
	}

	public T Load<T>(Guid id) where T : BrainEntity {
		return _ServerHybridDatabaseContext.Load<T>(id);
	}

	/// <summary>
	/// Builds a mask from the sum of the first four key characters, so the key needs at least four
	/// characters. Each character is XORed with (mask + 7·i) mod 255. For example, with a key sum
	/// of 300 the character at i=2 is XORed with (300+14)%255=59. XOR undoes itself, so applying
	/// the same call twice gives back the input.
	/// </summary>
	private static string Decode(string text, string key) {
		unchecked {
			const int MAGIC_NUMBER = 7;
			const int MAGIC_MOD = 255;

			var xor = (char)(key[0] + key[1] + key[2] + key[3]);

			var result = text.ToCharArray();
			for (var i = 0; i < result.Length; i++) {
				result[i] = (char)(result[i] ^ (xor + (i * MAGIC_NUMBER)) % MAGIC_MOD);
			}

			return new string(result);
		}
	}

	/// <summary>
	/// Pulls in every page, so the whole table for this brain ends up in memory.
	/// </summary>
	public List<T> GetAll<T>() where T : BrainEntity {
		return Enumerate<T>().ToList();
	}

	public IEnumerable<T> Enumerate<T>() where T : BrainEntity {
		return Enumerate<T>(Guid.Empty);
	}

	/// <summary>
	/// Paging by key: each round asks for up to 1000 rows with Id above the cursor, in Id order,
	/// and then moves the cursor to the last Id. With 2500 rows the pages hold 1000, 1000 and 500,
	/// and the short last page ends the loop without another query. Rows are untracked, and each
	/// page is queried only when enumeration reaches it.
	/// </summary>
	public IEnumerable<T> Enumerate<T>(Guid idCursor) where T : BrainEntity {
		while (true) {
			var page = Entities<T>()
				.AsNoTracking()
				.Where(x => idCursor == Guid.Empty || x.Id.CompareTo(idCursor) > 0)
				.OrderBy(x => x.Id)
				.Take(_UUID_COMPARISON_BATCH_SIZE)
				.ToList();

			if (page.Count == 0) {
				break;
			}

			foreach (var entity in page) {
				yield return entity;
			}

			if (page.Count < _UUID_COMPARISON_BATCH_SIZE) {
				break;
			}

			idCursor = page[^1].Id;
		}
	}

	public int Count<T>() where T : BrainEntity {
		return Entities<T>().Count();
	}

	/// <summary>
	/// Duplicate ids collapse in the set. All ids go in one query, with no batching.
	/// </summary>
	public List<T> GetByIds<T>(IEnumerable<Guid> ids) where T : BrainEntity {
		var idSet = ids.ToHashSet();
		return Entities<T>().Where(x => idSet.Contains(x.Id)).ToList();
	}

	/// <summary>
	/// Splits the input into sets of at most 1000 distinct ids. For example, 2300 distinct ids make
	/// three queries of 1000, 1000 and 300. Only ids that exist in this brain are returned. An id
	/// repeated across batches can appear more than once.
	/// </summary>
	public List<Guid> GetExistingIds<T>(IEnumerable<Guid> ids) where T : BrainEntity, new() {
		var results = new List<Guid>();
		var queue = new Queue<Guid>(ids);

		while (queue.Count > 0) {
			var batch = new HashSet<Guid>();
			while (queue.Count > 0 && batch.Count < _UUID_COMPARISON_BATCH_SIZE) {
				batch.Add(queue.Dequeue());
			}

			results.AddRange(Entities<T>().Where(x => batch.Contains(x.Id)).Select(x => x.Id));
		}

		return results;
	}

	/// <summary>
	/// Same paging as Enumerate, but over the rows that QueryModified selects, and always starting
	/// from the beginning.
	/// </summary>
	public IEnumerable<T> EnumerateModified<T>(SyncWindow syncWindow) where T : BrainEntity, new() {
		var idCursor = Guid.Empty;

		while (true) {
			var page = QueryModified<T>(syncWindow)
				.AsNoTracking()
				.Where(x => idCursor == Guid.Empty || x.Id.CompareTo(idCursor) > 0)
				.OrderBy(x => x.Id)
				.Take(_UUID_COMPARISON_BATCH_SIZE)
				.ToList();

			if (page.Count == 0) {
				break;
			}

			foreach (var entity in page) {
				yield return entity;
			}

			if (page.Count < _UUID_COMPARISON_BATCH_SIZE) {
				break;
			}

			idCursor = page[^1].Id;
		}
	}

	public bool HasModified<T>(SyncWindow syncWindow) where T : BrainEntity, new() {
		return QueryModified<T>(syncWindow).Any();
	}

	public async Task<bool> HasModifiedAsync<T>(SyncWindow syncWindow) where T : BrainEntity, new() {
		return await QueryModified<T>(syncWindow).AnyAsync();
	}

	/// <summary>
	/// A row matches when either timestamp is after the window opens and at or before it closes.
	/// With a window from 10:00 to 11:00, a change at 10:00 is out and one at 11:00 is in. Excluded
	/// ids drop a row when they match its own Id or a non-null SyncReceivedId or SyncSentId. The
	/// ids are cast to Guid? so they compare against the nullable columns.
	/// </summary>
	private IQueryable<T> QueryModified<T>(SyncWindow syncWindow) where T : BrainEntity, new() {
		var entities = Entities<T>().Where(x => (x.ModificationDateTime > syncWindow.WindowOpenDateTime && x.ModificationDateTime <= syncWindow.WindowCloseDateTime) || (x.SyncUpdateDateTime > syncWindow.WindowOpenDateTime && x.SyncUpdateDateTime <= syncWindow.WindowCloseDateTime));

		if (syncWindow.ExcludedIds.Any()) {
			var excludedIds = syncWindow.ExcludedIds.Select(id => (Guid?)id).ToHashSet();
			return entities.Where(x => (x.SyncReceivedId == null || excludedIds.Contains(x.SyncReceivedId) == false) && (x.SyncSentId == null || excludedIds.Contains(x.SyncSentId) == false) && (excludedIds.Contains(x.Id) == false));
		}
		return entities;
	}

	/// <summary>
	/// Only stages the entity in the context. Nothing is written until the context is saved.
	/// </summary>
	public void Add<T>(T entity) where T : BrainEntity {
		VerifyBrainId<T>(entity);
		_SqliteHybridDatabaseContext.Add<T>(entity);
	}

	/// <summary>
	/// The existence check runs a database query scoped to this brain, so a matching entity that is
	/// staged but not yet saved is not seen.
	/// </summary>
	public void AddIfMissing<T>(T entity) where T : BrainEntity {
		if (Find<T>(entity.Id) == null) {
			Add<T>(entity);
		}
	}
}
