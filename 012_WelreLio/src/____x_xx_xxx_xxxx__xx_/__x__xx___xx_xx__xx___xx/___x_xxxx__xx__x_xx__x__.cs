/*
 * Opens and manages an on-disk Lucene.NET 4.8 full-text index for a search service, and offers
 * status queries and shutdown. The constructor only copies settings and dependencies. The
 * initialization method must run before any searching. It opens the index directory, picks a lock
 * factory, builds a per-field analyzer, reads or creates a persisted instance id, opens an
 * IndexWriter and wraps it in a SearcherManager. If it succeeds it sets _isInitialized and starts
 * three background tasks. If creating the writer or searcher fails in a way it catches, it records
 * the exception and sets _initializationFailed instead. Dispose closes these objects and deletes
 * the instance-id marker file kept inside the index folder.
 */
using CalsaVia;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.____x_xx_xxx_xxxx__xx_.__x__xx___xx_xx__xx___xx;
using WelreLio.______x_x_xx.____x_x._x__x_xx____x._x__xx_xxxx_x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_x_x_x_x_x__xx_x_;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_x_xx_xxxx_x_xx___xx_x;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxx___x___xxxx___x;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_;
using WelreLioCore;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using System.Text.Json;
using System.Timers;
using DocumentFormat.OpenXml.Packaging;
using System.IO;
using Path = System.IO.Path;
using PdfDocument = UglyToad.PdfPig.PdfDocument;
using DocumentFormat.OpenXml;
using WelreLio.__xxx_x__xxx_x____x_x___.__xx___x_x___xx_xx______;
using HtmlAgilityPack;
using Lucene.Net.Documents;
using System.Text.Encodings.Web;
using Directory = Lucene.Net.Store.Directory;
using WelreLio.__xxx_x__xxx_x____x_x___.__xx___x_x___xx_xx______.__xx_x_x_x_x_xx____xx___;

namespace WelreLio.____x_xx_xxx_xxxx__xx_.__x__xx___xx_xx__xx___xx
{
    public partial class ___x_xxxx__xx__x_xx__x__ : ISearcher, IDisposable
	{
		private const int MaxResults = 10000;

		private const int MaxSnippetLength = 150;

		private const int MaxFragments = 7;

		/// <summary>
		/// Lower bound for _intervalHours. The constructor applies it with Math.Max, so a
		/// configured 6 becomes 24 and 48 stays 48.
		/// </summary>
		private const int MinimumIntervalHours = 24;

		private const int MaxRetries = 5;

		/// <summary>
		/// Passed both to the WhitespaceAnalyzer and to IndexWriterConfig, so analysis and the
		/// writer share one compatibility level.
		/// </summary>
		public const LuceneVersion _x_x_x_xx_xxxxxx_xx_x_x = LuceneVersion.LUCENE_48;

		private ICoreBlobStore _blobStore;
		private IClientLogic _clientLogic;
		private WelreLio.AccessControl.DocumentTextExtractor _itemStore;
		private INativeClientUtilities _nativeUtilities;
		private _xxxxxx_xxx_xx_xx__x_ _folderProvider;
		private __xxxxxxx_x__xx____xx_x_ _versionInfo;

		private Directory _indexDirectory;
		/// <summary>
		/// The constructor sets _indexPath and _dataFolder. _instanceIdFileName is set only when
		/// the initialization method runs.
		/// </summary>
		private string _indexPath = null!;
		private string _dataFolder = null!;
		private string _instanceIdFileName = null!;

		private ___x_xx_xxx__xx__xx_x__x _indexSettings;

		private bool _indexContentEnabled;
		private bool _indexFilesEnabled;
		private bool _indexNotesEnabled;
		private bool _verboseLogging = false;
		private bool _diagnosticsEnabled = false;
		/// <summary>
		/// These three are null until the initialization method assigns them, despite the
		/// null-forgiving initializers. Dispose uses ?. so it still works when initialization never
		/// ran or stopped early.
		/// </summary>
		private IndexWriter _indexWriter = null!;
		private SearcherManager? _searcherManager = null!;
		private SnapshotDeletionPolicy _snapshotPolicy = null!;
		private ISearchResultAccessControlFilter _accessFilter;
		public List<string> _xxxxxxxxx_xxx_x_x____x_ { get; } = new List<string>();

		private Analyzer _analyzer = null!;
		private const bool IsEnabled = true;

		private const double DefaultRamBufferSizeMb = 6.0;

		private const int BatchSize = 50;

		private const int MaxRamBufferSizeMb = 250;

		private const int CommitBatchSize = 1000;

		private const int CommitIntervalMs = 60000;

		private long _indexedCount;

		private long _pendingCount;

		private long _lastCommitTicks;

		private const int RefreshIntervalMs = 5000;

		private bool _commitPending;

		private System.Timers.Timer? _commitTimer;

		private bool _isCommitting;

		private bool _isRefreshing;

		private int _intervalHours;

		private int _workerCount;

		private bool _isInitialized;

		private bool _initializationFailed;

		private Exception? _writerException;

		private Exception? _searcherException;

		/// <summary>
		/// Marker file inside the index directory. It holds the id of the process whose writer
		/// opened the index. The lock-recovery path reads it, and Dispose deletes it.
		/// </summary>
		private string InstanceIdPath
		{
			get
			{
				return Path.Combine(_indexPath, __xx__xx____xx__xx_xx__x._x____x__xx__xxxx____xxx);
			}
		}

		/// <summary>
		/// Holds one fixed Guid, parsed from a decoded string when the object is constructed.
		/// Guid.Parse throws if the decoded text is not a valid Guid, which would make construction
		/// fail.
		/// </summary>
		private HashSet<Guid> _excludedIds = new HashSet<Guid> { Guid.Parse(DecodeString("¬®á¹\u0080ß\u0094Ë,=it{\t\u001F\u0007\u000C!j/0:RGE\u001AJçî£¯\u0090\u0098Õ\u008EÚ", "Xü4?àJY")) };

		private DateTime _lastRunTime = DateTime.MinValue;

		private int _lastCount = -1;

		private DateTime _lastStartTime = DateTime.MinValue;

		private TimeSpan _lastDuration = TimeSpan.Zero;

		private List<long> _durations = new List<long>();

		object _syncRoot = new object();
		object _commitLock = new object();

		private string _pattern = DecodeString("", "mÅÉÏA×úËÕ ");

		/// <summary>
		/// Returns 0 for an empty list, because Enumerable.Average throws InvalidOperationException
		/// on an empty sequence.
		/// </summary>
		private double AverageDuration
		{
			get
			{
				if (_durations.Count <= 0)
				{
					return 0;
				}
				return _durations.Average();
			}
		}

		/// <summary>
		/// Built by plain string concatenation, so the decoded suffix is appended directly to the
		/// index path text.
		/// </summary>
		private string AlternateIndexPath
		{
			get
			{
				return _indexPath + DecodeString("w] !$(", "Dg}\u000Cj\"óg");
			}
		}

		/// <summary>
		/// Each read creates and compiles a new Regex from _pattern. Callers that use it repeatedly
		/// pay that compilation cost every time.
		/// </summary>
		private Regex PatternRegex
		{
			get
			{
				return new Regex(_pattern, RegexOptions.Compiled);
			}
		}

		private bool IsNotInitialized
		{
			get
			{
				return !_isInitialized;
			}
		}

		/// <summary>
		/// Always returns true, whatever the state.
		/// </summary>
		public bool _x_x_______xx_x_x_xx_xx_
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Field-name constants declared elsewhere in this partial class. The analyzer map in the
		/// initialization method uses several of them.
		/// </summary>
		private List<string> _fieldNames = new List<string>
		{
			_x_x__xx_______x__xx,
			____x__x_xx_x___x___xx_,
			___xx_x__x_x_____xxxx_xx,
			___x____xx_xxxx_xx_x_xx,
			__xx_xxxx_xx_xx___xxx_x_,
			___xxxx____xxxxx__x_xxx_,
			_x_xx__x___x____xx__x_x,
			_x_xx___xxxx_x___xxx____,
			_____x_xx__x____x__x_x__,
			_x__xx_x_xxx_xx_x__xx_xx,
			____x_x_xxxx_x__x_xx____,
			___xxx_x_____x_xx_xxxx__,
			_x__x_xxx__xxxx_x_xxxxxx,
			___x_xx_xxxx_x_xxx_x__x,
			___xx_x____xxxx__x_xxx__,
			___x_x____xxx_x___xx_x_x,
			____xxx_xxx_x___x_xxxxxx,
			_x_x_xx_x_xxx__x___xx___
		};

		private WelreLio.__xxxxxx_x_x___x_xx___x._xx_x___xxxx__x_x___x__<Guid> _pendingAdds = new WelreLio.__xxxxxx_x_x___x_xx___x._xx_x___xxxx__x_x___x__<Guid>();

		private WelreLio.__xxxxxx_x_x___x_xx___x._xx_x___xxxx__x_x___x__<Guid> _pendingRemovals = new WelreLio.__xxxxxx_x_x___x_xx___x._xx_x___xxxx__x_x___x__<Guid>();

		/// <summary>
		/// Five-minute interval.
		/// </summary>
		private readonly TimeSpan _throttleInterval = TimeSpan.FromMinutes(5.0);

		private ConcurrentDictionary<Guid, DateTime> _lastUpdated = new ConcurrentDictionary<Guid, DateTime>();

		private ConcurrentDictionary<Guid, CancellationTokenSource> _cancellationSources = new ConcurrentDictionary<Guid, CancellationTokenSource>();

		private ConcurrentDictionary<Guid, Guid> _idMap = new ConcurrentDictionary<Guid, Guid>();

		private ___x_x___xx___x______xx_ _host = null!;

		/// <summary>
		/// Stores dependencies and settings only, with no file or index I/O. The index path comes
		/// from options.
		/// </summary>
		public ___x_xxxx__xx__x_xx__x__(ICoreBlobStore blobStore, _x____x___xx_x options, IClientLogic clientLogic, WelreLio.AccessControl.DocumentTextExtractor itemStore, ISearchResultAccessControlFilter accessFilter, INativeClientUtilities nativeUtilities, _xxxxxx_xxx_xx_xx__x_ folderProvider, __xxxxxxx_x__xx____xx_x_ versionInfo)
		{
			_blobStore = blobStore;
			_clientLogic = clientLogic;
			_itemStore = itemStore;
			_nativeUtilities = nativeUtilities;
			_versionInfo = versionInfo;
			_accessFilter = accessFilter;
			_indexPath = options._xxx_x___x__x_x_xxxxx_;
			_dataFolder = folderProvider._x_____xxx_xxx_x__xx___();
			_indexSettings = options.____xxxx___xx__xxxxxxxx_;
			_indexContentEnabled = options.___x_xx_x_xx_x___xxxx__;
			_indexFilesEnabled = options.__xxxxx_x_x_xx_xx_xxxx;
			_indexNotesEnabled = options._x___x__xxxx_xx_xx__x__x;
			_verboseLogging = options.___x_xxxx_xx_x_xx_xx__x;
			_diagnosticsEnabled = options.__xx__xxx__x_xx___x_xxx;
			_intervalHours = Math.Max(options._x_xxx____xxx_x_x___xx, MinimumIntervalHours);
		}


		/// <summary>
		/// Each character is XORed with (seed + index * 7) % 255. The seed is the sum of the key's
		/// first four characters, wrapped to a char. Example: with seed 100, index 0 uses mask 100,
		/// index 1 uses 107, and index 23 uses 261 % 255 = 6. The mask never exceeds 254, so only
		/// the low eight bits of each character change. Because XOR undoes itself, applying it
		/// twice with the same key gives back the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Must run before the index is used. On success it leaves a writer, a searcher manager and
		/// running background tasks. It also runs the order a reused or new instance id, then the
		/// writer, then the SearcherManager, then the flag, then the tasks.
		/// </summary>
		public void ____xxx_x_x__x_x_xxx__xx(___x_x___xx___x______xx_ host)
		{
			// The file name includes the major and minor version numbers, so each major.minor
			// version keeps its own instance-id file in the data folder.
			_instanceIdFileName = DecodeString("\u0099¢¸½\u0080\u009F\u0080³lmuoIWEG_3\u0001+\t+", "Îe$qzÈ:\u001A\u008B¸®\u008Eü`") + _versionInfo._xxx_x__xx_xxx_xx_x__xx_.Major + DecodeString("\u001B", "*QSg>\u00940Û") + _versionInfo._xxx_x__xx_xxx_xx_x__xx_.Minor + DecodeString("²×ÒÅ", "Xú/\u001A¹\u0013¥Pï");
			_host = host;
			// Resets the status flags and stored exceptions, so a repeated call starts from a
			// clean state.
			_initializationFailed = false;
			_isInitialized = false;
			_writerException = null;
			_searcherException = null;
			_indexDirectory = FSDirectory.Open(_indexPath);

			{
				// When the native check returns true for the index path, uses SimpleFSLockFactory,
				// which locks by the presence of a lock file. Otherwise uses NativeFSLockFactory,
				// which uses operating-system file locks. A SimpleFS lock file can outlive a
				// crashed process, and the unlock path below handles that case.
				var lockFactory = !_nativeUtilities._x_x____x_x_x__x_xxx(_indexPath) ? (FSLockFactory)new NativeFSLockFactory() : new SimpleFSLockFactory();

				var selectedLockFactory = lockFactory;

				_indexDirectory.SetLockFactory(selectedLockFactory);
			}

			Analyzer defaultAnalyzer = new _x_x_x_x______x__xx__x();

			Analyzer keywordAnalyzer = new KeywordAnalyzer();

			Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(_x_x_x_xx_xxxxxx_xx_x_x);

			Analyzer contentAnalyzer = new _x_xx_xxxxx_____xx_xx_xx();
			Analyzer nameAnalyzer = new _x_xx_xxx__x_xx_xxxxx();

			// Fields not listed use the default analyzer. Keyword fields are indexed as one exact
			// token. One field is split on whitespace only. Name and content fields use their own
			// analyzers.
			_analyzer = new Lucene.Net.Analysis.Miscellaneous.PerFieldAnalyzerWrapper(defaultAnalyzer, new Dictionary<string, Lucene.Net.Analysis.Analyzer> {
				{ _x_x__xx_______x__xx, keywordAnalyzer },
				{ ___xx_x__x_x_____xxxx_xx, keywordAnalyzer },
				{ ___x_x____xxx_x___xx_x_x, keywordAnalyzer },
				{_x_x_xx_x_xxx__x___xx___, keywordAnalyzer},
				{ ____x_x_xxxx_x__x_xx____, keywordAnalyzer },
				{ _x__x_xxx__xxxx_x_xxxxxx, whitespaceAnalyzer },
				{ __x___xxx_x_xx_x_xx_x_x, nameAnalyzer},
				{ ___xxx_x_xx_x__x__x_, nameAnalyzer },
				{ ___x____xx_xxxx_xx_x_xx, contentAnalyzer },
				{ _x__xx_x_xxx_xx_x__xx_xx, contentAnalyzer },
				{ __x_xxx_x_xxxxxx_x_x__x, contentAnalyzer }
			});

			IndexDeletionPolicy deletionPolicy = new KeepOnlyLastCommitDeletionPolicy();

			// Wrapping the keep-last-commit policy lets a caller snapshot a commit, which stops it
			// from being deleted while the snapshot is held.
			_snapshotPolicy = new SnapshotDeletionPolicy(deletionPolicy);

			{
				// Keeps one instance id per version across runs. If the file is missing, or its
				// contents fail Guid.TryParse (which leaves Guid.Empty), a new id is generated and
				// written.
				var instanceId = Guid.Empty;

				var instanceIdFile = Path.Combine(_dataFolder, _instanceIdFileName);

				if (File.Exists(instanceIdFile))
				{
					using (var stream = new FileStream(instanceIdFile, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						using var reader = new StreamReader(stream);

						Guid.TryParse(reader.ReadToEnd(), out instanceId);
					}
				}

				if (!File.Exists(instanceIdFile) || instanceId == Guid.Empty)
				{
					instanceId = Guid.NewGuid();

					using (var createdStream = File.Create(instanceIdFile))
					{
						using var writer = new StreamWriter(createdStream, Encoding.UTF8);

						writer.WriteAsync(instanceId.ToString());
					}
				}

				try
				{
					// Opening a writer takes the directory's write lock. If another holder has it,
					// LockObtainFailedException is thrown.
					_indexWriter = CreateIndexWriter(_indexDirectory, _analyzer, _snapshotPolicy, instanceId);
				}
				catch (LockObtainFailedException lockException)
				{
					if (instanceId == Guid.Empty)
					{
						____x_x__x_xx___x_x_xx_.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("_drGNAJ`. 19\u001BJ\u0006\n\u0016òèæ»ËÍ\u0090ÞÍå¢¦¶\u008DÈ\u0080\u0084Ýlbe{MAK\u0018\u001D\u0013\">5@\t\u0001\u0001\\öäý÷üÍ\u008DÝÕ¦¬¨ù", ""), Array.Empty<object>()), 315);

						throw;
					}

					// If the marker holds a different, non-empty id, another instance owns the
					// index and the exception is rethrown. If the marker is missing, empty or
					// holds this id, the lock is treated as left over from this instance's earlier
					// run: it is logged, forcibly released, and the writer is opened once more.
					if (File.Exists(InstanceIdPath))
					{
						Guid runningInstanceId;
						using (var runningStream = new FileStream(InstanceIdPath, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							using var runningReader = new StreamReader(runningStream);

							Guid.TryParse(runningReader.ReadToEnd(), out runningInstanceId);
						}

						if (!(runningInstanceId == Guid.Empty) && runningInstanceId != instanceId)
						{
							____x_x__x_xx___x_x_xx_.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("-öäñüÓÔ\u008EÜÒ§¯©ø¨\u0094\u0084\u0080\u009Eq*x|?BBQHb'?#~\u0008\r\u0007\u0019é¨üóüÖÈÚ\u0099©©ª°¤Ã\u009D\u0083\u0091tb|5uG\u0004\u0011oV*!t5\r\u001DP\u0002\u0010éãðñ\u0081ÁÁÒØ¼å", "fR¾\u0006\u0014L\u00A0]g"), Array.Empty<object>()), 333);

							// An exception thrown inside this catch block, whether this rethrow or
							// a failure on the retry below, is not caught by the sibling catch
							// (Exception). It leaves the method with _initializationFailed still
							// false.
							throw;
						}
					}

					____x_x__x_xx___x_x_xx_._x___xxx__xxxxxxx____xx_(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("xT!\"\u001F5*\u0004\u0005\u001D<àáãóùáÓÑÜ°³§º²Ã\u0089\u0090\u008Dgoz;<vD]W\\-$:<B\u001E\u0002\u001E\nà¬õóÍÍ\u008FßÓä¯»«\u0085\u0084\u009A\u009A\u008E}+0", "") + _indexDirectory + DecodeString("¡¤¿¶¿ãÕ×Þ²½¹¸°ß", "E´\u0015t\u0081ú_o") + lockException.Message, Array.Empty<object>()), 338);

					Lucene.Net.Index.IndexWriter.Unlock(_indexDirectory);
					____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("ñÜÓÔÛ¶¿µ¯\u008D\u0084\u0096Ö\u0088k`|yJMK\u0016J6\"&<@\u0001\u0007\u0019\u0019£ãÿ¸ûÏßÑØ¶¦¢®þÇ", "H\u0095>\u0086") + _indexDirectory + DecodeString("ÄÃÔºw~tuoRDZ\\b=?w.\u0017\u0003\u0010\u001Fäì¯÷î\u0084ÅÝË\u00AD¦¢û", ""), Array.Empty<object>()), 340);

					_indexWriter = CreateIndexWriter(_indexDirectory, _analyzer, _snapshotPolicy, instanceId);
				}
				catch (Exception writerException)
				{
					// Other writer failures are recorded for the status queries, and the method
					// returns before creating a searcher, so _isInitialized stays false.
					_initializationFailed = true;

					_writerException = writerException;
					____x_x__x_xx___x_x_xx_.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "") + writerException, Array.Empty<object>()), 349);

					return;
				}

				try
				{
					// Passing false for applyAllDeletes means reopened searchers may not yet show
					// buffered deletions. The null factory gives default IndexSearcher instances.
					_searcherManager = new SearcherManager(_indexWriter, false, null);
					____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", ":Ð°(ÊÓ½Nh^\u009Dõ\u00A0í^"), Array.Empty<object>()), 359);

				}
				catch (Exception searcherException)
				{
					_initializationFailed = true;

					_searcherException = searcherException;
					____x_x__x_xx___x_x_xx_.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "") + searcherException, Array.Empty<object>()), 365);

					return;
				}

				// The flag is set before the background tasks start, so they see an initialized
				// index.
				_isInitialized = true;
				Task.Run(_xx_____x_x_xx_xxx_xxx__);

				Task.Run(_____xx_x____xxx___);
				Task.Run(_xx_xxxx_xx__xx__x_);
			}
		}

		/// <summary>
		/// The status accessors wrap current field values in already-completed tasks. They do no
		/// asynchronous work.
		/// </summary>
		public Task<string?> _xxxx_xxxx____xx_xx__xx()
		{
			return Task.FromResult<string?>(_indexPath);
		}

		public Task<bool> __x_____x_xx__xx__xx__x_()
		{
			return Task.FromResult(_isInitialized);
		}

		public Task<bool> __x__x_x_xx_x_xxx_xxx___()
		{
			return Task.FromResult(_initializationFailed);
		}

		public Task<double> __x_x___x__xxxx_x_xxxx_()
		{
			return Task.FromResult(AverageDuration);
		}
		/// <summary>
		/// Buffers up to 250 MB of added documents in RAM before flushing a segment, and warms
		/// merged segments before they become visible. The instance id is written to the marker
		/// only after the writer has opened and taken the lock. A null id skips writing the marker.
		/// </summary>
		private IndexWriter CreateIndexWriter(Directory directory, Analyzer analyzer, SnapshotDeletionPolicy deletionPolicy, Guid? instanceId)
		{
			var targetDirectory = directory;

			var config = new IndexWriterConfig(_x_x_x_xx_xxxxxx_xx_x_x, analyzer)
			{
				RAMBufferSizeMB = MaxRamBufferSizeMb,
				MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default),
				IndexDeletionPolicy = deletionPolicy
			};

			IndexWriter indexWriter = new IndexWriter(targetDirectory, config);

			if (instanceId is not null)
			{
				File.WriteAllText(InstanceIdPath, instanceId.Value.ToString(), Encoding.UTF8);
			}
			____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "~¦\u001EdY¥¡Ô"), Array.Empty<object>()), 415);

			return indexWriter;
		}

		/// <summary>
		/// Disposes the searcher manager before the writer it was built on. Disposing a Lucene 4.8
		/// IndexWriter commits pending changes. Deleting the marker means the next start will not
		/// mistake this process for a foreign owner. The analyzer and directory are released last,
		/// after nothing that uses them remains open.
		/// </summary>
		public void Dispose()
		{
			_searcherManager?.Dispose();
			_indexWriter?.Dispose();

			_isInitialized = false;

			if (File.Exists(InstanceIdPath))
			{
				File.Delete(InstanceIdPath);
			}
			_analyzer?.Dispose();
			_indexDirectory?.Dispose();

			____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", ""), Array.Empty<object>()), 433);

			____x_x__x_xx___x_x_xx_.____xx___x_x__xxxx__xx_x(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("\u00A0\u009Fc{s\u007F{W\u000CwS28 %8\0ER*åæüöôÆØ\u0091ÊÚë®»µ\u0091\u009D\u0082\u0082\u009Drd{u\u0002H^S\u001E7)~3\u000F\u0001\u001B\u001F\u001CèâèøÔÎÁÛ\u009C±¯\u00A0\u00AD¶\u0094\u0088\u0090Õ", "õ½Øgø"), Array.Empty<object>()), 434);

			____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("úóèáÞ×ÌÅ=:3(!\u001E\u0017\u000C\u0005\u0002{pif_T", "ð\u0002Õþ\u0002µñ"), Array.Empty<object>()), 435);
		}
	}
}
