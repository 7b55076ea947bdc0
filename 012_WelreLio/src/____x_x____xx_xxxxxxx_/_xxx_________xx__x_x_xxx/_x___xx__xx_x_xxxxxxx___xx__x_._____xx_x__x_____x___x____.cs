/*
 * Maintains a Lucene 4.8 full-text index on disk behind the ISearcher contract. The constructor
 * only copies settings and services into fields. The initialization method opens the index
 * directory, picks a lock factory, builds a per-field analyzer, creates the IndexWriter and a
 * SearcherManager over it, and then starts three background tasks. An identity Guid, kept in a
 * file under the data folder, is written to an owner file beside the index each time a writer is
 * created. When the write lock cannot be obtained, that owner file is compared with the identity
 * to decide whether to force the unlock. Dispose releases the searcher before the writer and then
 * deletes the owner file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace WelreLio.____x_x____xx_xxxxxxx_._xxx_________xx__x_x_xxx;

public partial class ___x_x__xxx_xxxxxx : ISearcher, IDisposable
{
	private const int MaxResultCount = 10000;

	private const int MaxSnippetLength = 150;

	private const int RetentionDays = 7;

	/// <summary>
	/// Floor for the configured retention; the constructor raises a setting of 6 hours to 24.
	/// </summary>
	private const int MinimumRetentionHours = 24;

	private const int MaxRetries = 5;

	/// <summary>
	/// The same version is passed to the whitespace analyzer and to the writer configuration, so
	/// the two stay consistent.
	/// </summary>
	public const LuceneVersion _xxxx_xxxx__xx____xx_xx_ = LuceneVersion.LUCENE_48;

	/// <summary>
	/// The owner file sits inside the index folder and holds the Guid of the instance that last
	/// opened a writer there.
	/// </summary>
	private string OwnerFilePath => Path.Combine(indexPath, _x__xx__xx_x___xx_xxx_x._xx_____xx_xx__x__x__xxx);

	public List<string> _xxxxxxxx_x____xxx_x_xxx { get; } = new List<string>();

	/// <summary>
	/// Returns 0.0 for an empty list, because Average on an empty sequence would throw.
	/// </summary>
	private double AverageDuration => (durations.Count <= 0) ? 0.0 : durations.Average();

	/// <summary>
	/// Built by plain concatenation onto indexPath rather than Path.Combine, so no separator is
	/// inserted between the two parts.
	/// </summary>
	private string SecondaryIndexPath => indexPath + DecodeString("u_&'&*", "¶t,ßòc\u00075\"");

	/// <summary>
	/// Each read of this property builds and compiles a new Regex.
	/// </summary>
	private Regex FilterRegex => new Regex(filterPattern, RegexOptions.Compiled);

	private bool IsNotInitialized => !isInitialized;

	public bool _xx_x__x_x_xxx__xx__xx_x => true;

	/// <summary>
	/// Seeded at construction; Guid.Parse throws if the decoded text is not a Guid, which would
	/// fail construction.
	/// </summary>
	private HashSet<Guid> excludedIds = new HashSet<Guid>
	{
		Guid.Parse(DecodeString("s\u007F\u0012HW\u000E'zbc;\u0006\r_Mµ²ï¸ýÆÌ\u0080\u0095\u008B¤øµ¸ÕÝÂÆ\u009B?i", "\u0014\u0015Ã*Ý¯"))
	};

	private DateTime lastCommitTime = DateTime.MinValue;

	/// <summary>
	/// Starts at -1, below any real document count.
	/// </summary>
	private int lastDocumentCount = -1;

	private DateTime lastOptimizeTime = DateTime.MinValue;

	private TimeSpan lastDuration = TimeSpan.Zero;

	private List<long> durations = new List<long>();

	/// <summary>
	/// Separate lock objects let writer work and search work serialize independently of each other.
	/// </summary>
	private object writerLock = new object();

	private object searchLock = new object();

	private string filterPattern = DecodeString("HXT)\u000FÿÖó±·\u0099\u0097õõ\u0086µ\u009F\u0085¢«£§Ó^z", "{\u008Evßïóþ.");

	private List<string> fieldNames = new List<string>
	{
		_____xxxx__xx_xx_x_xx__, ___x_xxx_x_x_x_xx____x, ____x__xx__xxxxx_xx_, __xx__x_xxxx__x_x____xxx, _xx__xx___xxx_x_x_xxx_x_, ___x_xx__xxx__xx_xxxx_xx, __x_x___x___x_xx___, _xx_x__xxxxx__x_xx__xxxx, ___x_x_x__xxx__x_x__x___, ___xxx________xx_xxx_x,
		_x_x_x___x____x_x__, _x____x_x_xxx_x_xxxxx_, _xx_____xxxx___x_xxx_x__, ___x_x_x_x_x_x_xx__xx_xx, _xx_xx_x_______xx___xx, __xxx_xxx__xx___xxxxxx_x, _x_x__x_x_x_x_xx_xxxxxxx, ___xxxxx_x___xxxxxxxxx_x
	};

	private WelreLio.__x__x_xx_xx_xx___x__x_._x_x_xxx_x__xx_x_x_xx___<Guid> pendingIds = new WelreLio.__x__x_xx_xx_xx___x__x_._x_x_xxx_x__xx_x_x_xx___<Guid>();

	private WelreLio.__x__x_xx_xx_xx___x__x_._x_x_xxx_x__xx_x_x_xx___<Guid> removedIds = new WelreLio.__x__x_xx_xx_xx___x__x_._x_x_xxx_x__xx_x_x_xx___<Guid>();

	/// <summary>
	/// Five minutes.
	/// </summary>
	private readonly TimeSpan staleTimeout = TimeSpan.FromMinutes(5.0);

	private ConcurrentDictionary<Guid, DateTime> lastSeen = new ConcurrentDictionary<Guid, DateTime>();

	private ConcurrentDictionary<Guid, CancellationTokenSource> cancellationSources = new ConcurrentDictionary<Guid, CancellationTokenSource>();

	private ConcurrentDictionary<Guid, Guid> parentIds = new ConcurrentDictionary<Guid, Guid>();

	private readonly WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ICoreBlobStore blobStore;

	private readonly WelreLio.__x__x_xx____x______x_x_.IClientLogic clientLogic;

	private readonly _x_xxx__xxx_____xx_xxxx_ searchContext;

	private readonly WelreLio.__x__x_xx____x______x_x_.INativeClientUtilities nativeUtilities;

	private readonly WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.___x_____x_xx__xx___x__x storageService;

	private readonly WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x productInfo;

	private Lucene.Net.Store.Directory indexDirectory;

	private string indexPath;

	private string dataFolder;

	private string indexIdFileName;

	private WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_xx__x__x_x__x__xxxxx indexingOptions;

	private bool indexOption1;

	private bool indexOption2;

	private bool indexOption3;

	private bool indexOption4;

	private bool indexOption5;

	private IndexWriter indexWriter;

	private SearcherManager searcherManager;

	private SnapshotDeletionPolicy snapshotPolicy;

	private readonly ISearchResultAccessControlFilter accessControlFilter;

	private _xx_xxx__xxx__xxx___x___ initContext;

	private Analyzer analyzer;

	private const bool FeatureEnabled = true;

	private const double ScoreBoost = 6.0;

	private const int BatchSize = 50;

	private const int RamBufferSizeMb = 250;

	private const int CommitBatchSize = 1000;

	/// <summary>
	/// 60000 ms is one minute.
	/// </summary>
	private const int CommitIntervalMs = 60000;

	private long processedCount;

	private long queuedCount;

	private long skippedCount;

	private const int QueueThreshold = 5000;

	private bool isBusy;

	private System.Timers.Timer commitTimer;

	private bool isCommitPending;

	private bool isRebuilding;

	private int retentionHours;

	private int retryCount;

	private bool isInitialized;

	private bool hasInitializationFailed;

	private Exception writerException;

	private Exception searcherException;

	public ___x_x__xxx_xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ICoreBlobStore coreBlobStore, WelreLio._xx__xx__x_x_x___x__xxx_._x_x__xx_xx_______x__x__ settings, WelreLio.__x__x_xx____x______x_x_.IClientLogic logic, _x_xxx__xxx_____xx_xxxx_ context, ISearchResultAccessControlFilter filter, WelreLio.__x__x_xx____x______x_x_.INativeClientUtilities utilities, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.___x_____x_xx__xx___x__x storageProvider, WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x product)
	{
		blobStore = coreBlobStore;
		clientLogic = logic;
		searchContext = context;
		nativeUtilities = utilities;
		productInfo = product;
		accessControlFilter = filter;
		indexPath = settings.__x__x_x__x____x__xxxxxx;
		dataFolder = storageProvider.__x_xxx_x_____x___xx___x();
		indexingOptions = settings._x__x____x___xx___x_xxxx;
		indexOption1 = settings._xx___x_xx_x__x_____x___;
		indexOption2 = settings._xx_x__xx________x___xx_;
		indexOption3 = settings.__x__xxxxx___x_xxx___x__;
		indexOption4 = settings._x_xxxxxxx_x__xx_xx___x_;
		indexOption5 = settings._xx___xx_x__xxx___x__xxx;
		// A configured value below MinimumRetentionHours is replaced by it; larger values pass
		// unchanged.
		retentionHours = Math.Max(settings._xx_x__xxx_x_____x_xx_, MinimumRetentionHours);
	}

	/// <summary>
	/// Only the first four characters of key are read. Their char codes are summed into a 16-bit
	/// seed, which wraps on overflow. Each character is XORed with (seed + i*7) % 255; % binds
	/// tighter than ^, so the mask is 0..254. With key codes 1, 2, 3, 4 the seed is 10: index 0
	/// uses mask 10, index 1 uses mask 17, and index 35 uses (10+245)%255 = 0. XOR is its own
	/// inverse, so the same routine also encodes.
	/// </summary>
	private static string DecodeString(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

	public void _x___xxx___x_x_x__x___xx(_xx_xxx__xxx__xxx___x___ context)
	{
		// Appends the product's major and minor version to the name, so each major.minor version
		// reads its own identity file.
		indexIdFileName = DecodeString("µ\u009E\u009C\u0099gzc^pAIKm3!;3/-\u000F-\u000F", "ô,\u0016®\u0010½ÒgÃLÒx\u0089") + productInfo._x____x_xxxx_xxx_xxx_xx_.Major + DecodeString("Ì", "ù0\u0012¥ý\u009C") + productInfo._x____x_xxxx_xxx_xxx_xx_.Minor + DecodeString("³ÐÓÆ", "");
		initContext = context;
		hasInitializationFailed = false;
		isInitialized = false;
		writerException = null;
		searcherException = null;
		// FSDirectory.Open chooses a platform-appropriate directory implementation for the path.
		indexDirectory = FSDirectory.Open(indexPath);
		FSLockFactory lockFactory;
		// SimpleFSLockFactory treats the lock file's presence as the lock, so a crash can leave a
		// stale lock behind. The lock-failure path below can clear one with IndexWriter.Unlock.
		if (!nativeUtilities.__x_x__xxx_xxx______xx_(indexPath))
		{
			lockFactory = new NativeFSLockFactory();
		}
		else
		{
			lockFactory = new SimpleFSLockFactory();
		}
		indexDirectory.SetLockFactory(lockFactory);
		Analyzer defaultAnalyzer = new _xx___x_x___x_x_xxxxx__x();
		Analyzer keywordAnalyzer = new KeywordAnalyzer();
		Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(_xxxx_xxxx__xx____xx_xx_);
		Analyzer customAnalyzer = new _xx__xxx__x_xxx__xxx_x__();
		Analyzer secondaryAnalyzer = new _xx_x___xxxxxxx____x_xx_();
		// Fields missing from the map use defaultAnalyzer. Keyword fields are indexed as one
		// untokenized term for exact matching, and the whitespace field is split only on
		// whitespace.
		analyzer = new PerFieldAnalyzerWrapper(defaultAnalyzer, new Dictionary<string, Analyzer>
		{
			{ _____xxxx__xx_xx_x_xx__, keywordAnalyzer },
			{ ____x__xx__xxxxx_xx_, keywordAnalyzer },
			{ __xxx_xxx__xx___xxxxxx_x, keywordAnalyzer },
			{ ___xxxxx_x___xxxxxxxxx_x, keywordAnalyzer },
			{ _x_x_x___x____x_x__, keywordAnalyzer },
			{ _xx_____xxxx___x_xxx_x__, whitespaceAnalyzer },
			{ __xx____xxx__x_xx_x_x_, secondaryAnalyzer },
			{ _xx__x__xx_xxx__x____xx, secondaryAnalyzer },
			{ __xx__x_xxxx__x_x____xxx, customAnalyzer },
			{ ___xxx________xx_xxx_x, customAnalyzer },
			{ __xx__x_xxx__x_x____x, customAnalyzer }
		});
		// Keeps only the newest commit, except commits pinned by a snapshot; a pinned commit's
		// files stay readable while the writer keeps committing.
		snapshotPolicy = new SnapshotDeletionPolicy(new KeepOnlyLastCommitDeletionPolicy());
		Guid id = Guid.Empty;
		string path = Path.Combine(dataFolder, indexIdFileName);
		if (File.Exists(path))
		{
			using FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			using StreamReader streamReader = new StreamReader(stream);
			// Empty or unparseable content leaves id as Guid.Empty, which the next check treats
			// like a missing file.
			Guid.TryParse(streamReader.ReadToEnd(), out id);
		}
		// A new Guid is generated, and the identity file is recreated whenever none was read.
		if (!File.Exists(path) || id == Guid.Empty)
		{
			id = Guid.NewGuid();
			using FileStream stream2 = File.Create(path);
			using StreamWriter streamWriter = new StreamWriter(stream2, Encoding.UTF8);
			streamWriter.WriteAsync(id.ToString());
		}

		try
		{
			indexWriter = CreateIndexWriter(indexDirectory, analyzer, snapshotPolicy, id);
		}
		catch (LockObtainFailedException ex)
		{
			if (id == Guid.Empty)
			{
				________x____x_x_xx_x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("", "")));
				throw;
			}
			// When the owner file names a different, non-empty Guid, the lock is treated as held
			// by another owner and the exception is rethrown.
			if (File.Exists(OwnerFilePath))
			{
				Guid ownerId;
				using (FileStream stream3 = new FileStream(OwnerFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					using StreamReader streamReader2 = new StreamReader(stream3);
					Guid.TryParse(streamReader2.ReadToEnd(), out ownerId);
				}
				// A missing, unreadable or matching owner id falls through. The lock is then
				// assumed to be left over from this identity, so it is forcibly released and
				// writer creation is retried once.
				if (ownerId != Guid.Empty && ownerId != id)
				{
					________x____x_x_xx_x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("ÓøþûúÕÞ\u0094Ò¬\u00ADµ¯þ\u0092\u009E\u009A\u008Eg{0~z\u0005H\\_2h!9)D\u0006\u0013\rãï®æùÂØÒÐ\u009F¯£°¾\u009AÉ\u0087\u0085\u0097rhf;KM\u001E\u0017i, ?z\u000F\u0007\u001BV\u0008êçýúË\u0087ÇÛØ¦²ÿ", "ü±!³Ëiù\u009FnT\u000E")));
					throw;
				}
			}
			________x____x_x_xx_x._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("1ëèùÖÂÓÏÜÒ\u0085«¸´º\u0082¨\u008C\u0098fzeqpH\rWZ7.8#pE9\u001D\u0016îëäÿóÃ\u008BÅË©³«õº\u008A\u0086\u0094Øii.quQORLP44ty", "ozuLI5\u000F\u001DàüçóÎÆ\u0095") + indexDirectory + DecodeString("ozuLI5\u000F\u001DàüçóÎÆ\u0095", "U¬¹\u0091q\u0001c¦") + ex.Message));
			IndexWriter.Unlock(indexDirectory);
			________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("?\u0006\u0019âíüåûÑÇÞÀà²\u00A0¹³\u0080\u0081\u0094\u009C p||hF\nWQS#m=5B\r\u0019\u0005\u001BæøüèØ\u0088\u008D", "'W\u001AÓJñ\u0089TjÂÕ´\u0098") + indexDirectory + DecodeString("Û/(NbiAFBM)))u(\u000CJ\u0001\n\u0010åèñÿ\u0082ÈÃ\u0097Ðª¾¾»\u008DÆ", "\u0007\u0010Ç\u001BºL\u0013|°l\u000C>\t")));
			indexWriter = CreateIndexWriter(indexDirectory, analyzer, snapshotPolicy, id);
		}
		catch (Exception ex2)
		{
			// Any other failure marks initialization as failed, keeps the exception, and returns
			// with no SearcherManager and isInitialized still false.
			hasInitializationFailed = true;
			writerException = ex2;
			________x____x_x_xx_x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("JdoKY\u0012Z2\"/!5\r\rQ\u0011\u0011âèì»ÕÛÙÃÛ·âóÐ¤\u0090\u008C\u0093\u008Dqe|t\u001B\u0008", "") + ex2));
			return;
		}
		try
		{
			// The reader is drawn from the writer (near-real-time). applyAllDeletes false allows
			// reopened readers to skip applying pending deletes, and a null factory gives default
			// IndexSearchers.
			searcherManager = new SearcherManager(indexWriter, applyAllDeletes: false, null);
			________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("", "")));
		}
		catch (Exception ex3)
		{
			// The writer stays open here even though initialization is reported as failed.
			hasInitializationFailed = true;
			searcherException = ex3;
			________x____x_x_xx_x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("", "t\u0084\u0086\\Ð\u001B") + ex3));
			return;
		}
		// Set only after both the writer and the searcher exist, and before the background tasks
		// start, so those tasks see the initialized state.
		isInitialized = true;
		Task.Run(___xx_xx_x____x_x___xx);
		Task.Run(_x_x_xx_x_____x_x__x__x_);
		Task.Run(___x_xx______x________);
	}

	/// <summary>
	/// This and the following status accessors complete synchronously through Task.FromResult.
	/// </summary>
	public Task<string> _x__xx_x_x__xx_____x__x()
	{
		return Task.FromResult(indexPath);
	}

	public Task<bool> ______xxx___x____xx_xx__()
	{
		return Task.FromResult(isInitialized);
	}

	public Task<bool> _x__xx_x__xxx_xx_x_xx_x()
	{
		return Task.FromResult(hasInitializationFailed);
	}

	public Task<double> ________x_xx__x_xx_x___()
	{
		return Task.FromResult(AverageDuration);
	}

	/// <summary>
	/// The owner file is written only after the IndexWriter constructor has obtained the write
	/// lock. Passing a null ownerId skips writing it.
	/// </summary>
	private IndexWriter CreateIndexWriter(Lucene.Net.Store.Directory targetDirectory, Analyzer writerAnalyzer, SnapshotDeletionPolicy deletionPolicy, Guid? ownerId)
	{
		Lucene.Net.Store.Directory directory = targetDirectory;
		IndexWriterConfig indexWriterConfig = new IndexWriterConfig(_xxxx_xxxx__xx____xx_xx_, writerAnalyzer);
		// Same 250 MB as RamBufferSizeMb; pending documents are flushed to a segment once the
		// buffer fills.
		indexWriterConfig.RAMBufferSizeMB = 250.0;
		// Warms newly merged segments before near-real-time readers see them, so the first search
		// after a merge avoids that cost.
		indexWriterConfig.MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default);
		indexWriterConfig.IndexDeletionPolicy = deletionPolicy;
		IndexWriter writer = new IndexWriter(directory, indexWriterConfig);
		if (ownerId.HasValue)
		{
			File.WriteAllText(OwnerFilePath, ownerId.Value.ToString(), Encoding.UTF8);
		}
		________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("ÍåöüØðÜÜÈ¦¸ñ»\u00AD\u0083\u008C\u0080\u009Eg$", "")));
		return writer;
	}

	public void Dispose()
	{
		// Null-conditional calls cover an initialization that stopped partway. The searcher
		// manager is released before the writer it reads from.
		searcherManager?.Dispose();
		// Disposing an IndexWriter in Lucene.Net 4.8 waits for merges and commits pending changes
		// by default.
		indexWriter?.Dispose();
		isInitialized = false;
		if (File.Exists(OwnerFilePath))
		{
			// Removing the owner file means a later start does not find a leftover owner entry
			// when it fails to get the lock.
			File.Delete(OwnerFilePath);
		}
		analyzer?.Dispose();
		// The directory is closed last, after everything that uses it.
		indexDirectory?.Dispose();
		________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("Ä<52+ \u0019\u0016\u000F\u0004}zsha^WLEB»°©¦", "")));
		________x____x_x_xx_x._x__xx_x_xxxx_x__x_x_x_x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("àß\u00A0º¬¾¸\u0096Ë¶\u0090rx`ex@\u0005\u0012j%&<64\u0006\u0018Q\n\u001A«îûõÑÝÂÂÝ±¥¼´Á\u0089\u0081\u0092Ýwi>sOA[_\\(\"(8\u0014\u000E\u0001\u001B\\ñïàíöÔÈÐ\u0095", "")));
		________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("", "H\u001AKç$rGsé")));
	}
}
