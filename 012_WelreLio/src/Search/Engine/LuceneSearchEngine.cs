/*
 * Opens, maintains and closes a Lucene.Net full-text index behind ISearcher. The constructor only
 * copies dependencies and settings. Initialize opens the index directory with a lock factory
 * suited to the path, builds a per-field analyzer, creates the IndexWriter and a SearcherManager
 * over it, and then starts background commit, maintenance and initial-indexing tasks. A
 * per-installation instance id is kept in the data directory and copied into a writer id file
 * inside the index, so a later run can tell whether a held write lock is stale or belongs to
 * another instance. Dispose releases everything in reverse dependency order and removes that file.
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
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Platform;
using WelreLio.Core.Storage;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Directory = Lucene.Net.Store.Directory;

namespace WelreLio.Search.Engine
{
    public partial class LuceneSearchEngine : ISearcher, IDisposable
    {
        private const int MaxHitCount = 10000;
        private const int MaxSnippetLength = 150;
        private const int DefaultDaysBack = 7;
        /// <summary>
        /// Floor for the configured retention, applied in the constructor: a configured 6 hours
        /// becomes 24, while 48 stays 48.
        /// </summary>
        private const int MinimumRetentionHours = 24;
        private const int MaxRetryCount = 5;
        /// <summary>
        /// Passed to both IndexWriterConfig and WhitespaceAnalyzer, so the writer and that analyzer
        /// share the same Lucene 4.8 compatibility behaviour.
        /// </summary>
        public const LuceneVersion MainLuceneVersion = LuceneVersion.LUCENE_48;
        private const bool CommitOnChange = true;
        private const double CommitIntervalHours = 6;
        private const int MaxFileSizeMb = 50;
        /// <summary>
        /// Set as IndexWriterConfig.RAMBufferSizeMB: the writer buffers up to this many megabytes
        /// of added documents in memory before flushing a new segment.
        /// </summary>
        private const int RamBufferSizeMb = 250;
        private const int CommitDelayMilliseconds = 1000;
        private const int StatisticsIntervalMilliseconds = 60000;

        private long _searchTicks = 0;

        private long _queryTicks = 0;

        private long _directSearchTicks = 0;

        private const int StatisticsLogInterval = 5000;

        private bool _rebuildRequested = false;

        private System.Timers.Timer _commitTimer;
        private bool _commitPending = false;
        private bool _isCommitting = false;
        private int _retentionHours = 0;
        private int _pendingDocumentCount = 0;
        /// <summary>
        /// Becomes true only after both the writer and the searcher manager exist, and Dispose sets
        /// it back to false.
        /// </summary>
        private bool _isInitialized = false;
        private bool _initializationFailed = false;
        /// <summary>
        /// Each holds the exception from the step of Initialize that failed, and both are reset to
        /// null whenever Initialize starts.
        /// </summary>
        private Exception _writerException;
        private Exception _searcherException;

        public bool SupportsFullTextSearch => true;

        #region Common

        /// <summary>
        /// Lives inside the index directory, not the data directory. CreateIndexWriter writes it
        /// and Dispose deletes it.
        /// </summary>
        private string WriterIdFilePath { get { return Path.Combine(_indexPath, SearchFileNames.WriterIdFileName); } }

        /// <summary>
        /// Returns 0 when no durations are recorded, because Average on an empty list would throw.
        /// </summary>
        private double AverageSearchTime => _searchDurations.Count > 0 ? _searchDurations.Average() : 0;

        /// <summary>
        /// Joined to _indexPath by plain concatenation, so no path separator is inserted.
        /// </summary>
        private string IndexMarkerPath => _indexPath + DecryptString("\t3:\u000B\u0012\u001E", "sMT6º£e\tÚ@Q\u0004");

        /// <summary>
        /// Each access builds a new compiled Regex from _phrasePattern.
        /// </summary>
        private Regex PhraseRegex => new(_phrasePattern, RegexOptions.Compiled);

        /// <summary>
        /// True before Initialize completes and again after Dispose. It does not consult
        /// _initializationFailed.
        /// </summary>
        private bool IsIndexUnavailable
        {
            get
            {
                return !_isInitialized;
            }
        }

        /// <summary>
        /// Guid.Parse runs in the field initializer, so text that is not a valid Guid would throw
        /// during construction.
        /// </summary>
        private HashSet<Guid> _knownBrainIds = new HashSet<Guid>()
            {
                Guid.Parse(DecryptString("öø\u0097ÃÊ\u0081Úñçä¾½\u0080ÀÀÎ6k<yz@\u001C\u0019\u000F |14iQ^B\u001F¸ì", "")),
            };

        private DateTime _lastCommitTime = DateTime.MinValue;
        /// <summary>
        /// Starts at -1, a value no real document count can take.
        /// </summary>
        private int _lastDocumentCount = -1;

        private DateTime _lastStatisticsTime = DateTime.MinValue;
        private TimeSpan _lastCommitDuration = TimeSpan.Zero;
        private List<long> _searchDurations = new();

        private object _writerLock = new object();
        private object _statisticsLock = new object();

        private string _phrasePattern = DecryptString("\u0089\u0097\u0095êÎ¸\u0097°ðÈØÔ´²@w]K\\iaa\u0015\u001F9", "");

        /// <summary>
        /// Fields missing from the analyzer map in Initialize, such as _xxxxxxxxxx___xxx_______,
        /// are tokenized by the ContentAnalyzer default.
        /// </summary>
        private List<string> _searchableFields = new()
        {
            _xxxxxx_x__x_xx___xx_xxx,
            _xxxxxxxxxx___xxx_______,
            _x_x_xx_xx_xxx_xxxx___xx,
            ___xx_xx___xxxxx_x_xx_xx,
            __xxxxxxx_xx_xx_xxxxx_,
            ___x__x_x____xxx_x____,
            _xx_______x_x_xxxxxxxxx_,
            _xxx_x_x_xxxxxx__xxx_x__,
            __x_xxx_xxxxxxx__xx_xxx_,
            _x_____x__xx_xxx___xxxx_,
            ______xxx__xx_xx__xxxx__,
            __xxx_xx_xx__xxx__xx__xx,
            _____x__xx___xxxx___xxx,
            _xx___xx__x_x__x__x___xx,
            __xxx___xxxx___xx_xx__x_,
            ___x_xxx___x__xx____x___,
            _x_xx__xx_xxx_x_xx___x_,
            _xx_xx_x__x__x___x_x_
        };

        private CappedSet<Guid> _recentlyIndexedIds = new CappedSet<Guid>();
        private CappedSet<Guid> _recentlyRemovedIds = new CappedSet<Guid>();

        private readonly TimeSpan _backgroundTaskInterval = TimeSpan.FromMinutes(5);
        private ConcurrentDictionary<Guid, DateTime> _lastBackgroundRun = new ConcurrentDictionary<Guid, DateTime>();

        private ConcurrentDictionary<Guid, CancellationTokenSource> _runningTasks = new ConcurrentDictionary<Guid, CancellationTokenSource>();

        private ConcurrentDictionary<Guid, Guid> _runningTaskIds = new ConcurrentDictionary<Guid, Guid>();

        public List<string> ExcludedPaths { get; } = new List<string>();

        #endregion

        private ICoreBlobStore _blobStore;
        private IClientLogic _clientLogic;
        private ISearchContentSource _contentSource;
        private INativeClientUtilities _nativeUtilities;
        private IAppPaths _appPaths;
        private IAppInfo _appInfo;
        private Directory _indexDirectory;
        private string _indexPath;
        private string _dataDirectory;
        private string _instanceIdFileName;
        private SearchSettings.IndexingOptions _indexingOptions;
        private bool _indexAttachments;
        private bool _indexNotes;
        private bool _indexPdfContent;
        private bool _indexOfficeContent;
        private bool _indexWebPages;
        private IndexWriter _indexWriter;
        private SearcherManager _searcherManager;
        private SnapshotDeletionPolicy _snapshotPolicy;
        private ISearchResultAccessControlFilter _accessControlFilter;
        private ISearchIndexHost _host;
        private Analyzer _analyzer;

        /// <summary>
        /// No file or index work happens here; the index is touched only by Initialize. The data
        /// directory is resolved once from appPaths.
        /// </summary>
        public LuceneSearchEngine(ICoreBlobStore blobStore,
                                  SearchConfiguration configuration,
                                  IClientLogic clientLogic,
                                  ISearchContentSource contentSource,
                                  ISearchResultAccessControlFilter accessControlFilter,
                                  INativeClientUtilities nativeUtilities,
                                  IAppPaths appPaths,
                                  IAppInfo appInfo)
        {
            _blobStore = blobStore;
            _clientLogic = clientLogic;
            _contentSource = contentSource;
            _nativeUtilities = nativeUtilities;
            _appInfo = appInfo;
            _accessControlFilter = accessControlFilter;
            _indexPath = configuration.IndexPath;
            _dataDirectory = appPaths.GetDataDirectory();
            _indexingOptions = configuration.IndexingOptions;
            _indexAttachments = configuration.IndexAttachments;
            _indexNotes = configuration.IndexNotes;
            _indexPdfContent = configuration.IndexPdfContent;
            _indexOfficeContent = configuration.IndexOfficeContent;
            _indexWebPages = configuration.IndexWebPages;
            // Clamped so retention is never below MinimumRetentionHours.
            _retentionHours = Math.Max(configuration.RetentionHours, MinimumRetentionHours);
        }

        /// <summary>
        /// Call once before searching. Failures creating the writer or the searcher manager are
        /// stored and flagged rather than thrown. A write-lock conflict with another live instance,
        /// or a failure on the retry after unlocking, propagates to the caller.
        /// </summary>
        public void Initialize(ISearchIndexHost host)
        {
            // The name includes the app's major and minor version, so each major.minor release
            // reads and writes its own instance id file.
            _instanceIdFileName = DecryptString("ÙâøýÀßÀó¯¬ª®\u008A\u0096\u0082\u0086\u009CsAkIk", "àäÑñ\u001Cò\u008CI")
                + $"{_appInfo.Version.Major}"
                + DecryptString("\u0091", "\u0088\tDæ/\u0086")
                + $"{_appInfo.Version.Minor}"
                + DecryptString("\u000F\\WB", "");
            _host = host;
            _initializationFailed = false;
            _isInitialized = false;
            _writerException = null;
            _searcherException = null;

            _indexDirectory = FSDirectory.Open(_indexPath);
            FSLockFactory lockFactory;
            // Native OS locks are used for local paths. Network paths use a plain lock file, which
            // can outlive a crashed process; the unlock path below handles that. The factory must
            // be set before CreateIndexWriter takes the lock.
            if (!_nativeUtilities.IsNetworkPath(_indexPath))
            {
                lockFactory = new NativeFSLockFactory();
            }
            else
            {
                lockFactory = new SimpleFSLockFactory();
            }
            _indexDirectory.SetLockFactory(lockFactory);

            Analyzer contentAnalyzer = new ContentAnalyzer();
            Analyzer keywordAnalyzer = new KeywordAnalyzer();
            Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(MainLuceneVersion);
            Analyzer pathAnalyzer = new PathTokenAnalyzer();
            Analyzer exactAnalyzer = new ExactTokenAnalyzer();
            // Keyword fields are indexed as one untokenized term, and the whitespace field splits
            // only on spaces. Path and exact fields use the custom analyzers.
            _analyzer = new PerFieldAnalyzerWrapper(contentAnalyzer, new Dictionary<string, Analyzer>()
            {
                { _xxxxxx_x__x_xx___xx_xxx, keywordAnalyzer },
                { _x_x_xx_xx_xxx_xxxx___xx, keywordAnalyzer },
                { ___x_xxx___x__xx____x___, keywordAnalyzer },
                { _xx_xx_x__x__x___x_x_, keywordAnalyzer },
                { ______xxx__xx_xx__xxxx__, keywordAnalyzer },
                { _____x__xx___xxxx___xxx, whitespaceAnalyzer },
                { __x__xx___xxx_xxxxxx___x, exactAnalyzer },
                { ___xx_x____x_x_x__xx, exactAnalyzer },
                { ___xx_xx___xxxxx_x_xx_xx, pathAnalyzer },
                { _x_____x__xx_xxx___xxxx_, pathAnalyzer },
                { __x__x_xx_x_xx___xxx_, pathAnalyzer }
            });

            // KeepOnlyLastCommitDeletionPolicy drops older commits after each new one. Wrapping it
            // in SnapshotDeletionPolicy lets a snapshot pin a commit so its files survive until
            // released.
            IndexDeletionPolicy deletionPolicy = new KeepOnlyLastCommitDeletionPolicy();
            _snapshotPolicy = new SnapshotDeletionPolicy(deletionPolicy);

            Guid instanceId = Guid.Empty;
            string instanceIdPath = Path.Combine(_dataDirectory, _instanceIdFileName);
            if (File.Exists(instanceIdPath))
            {
                using (FileStream stream = new FileStream(instanceIdPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader reader = new StreamReader(stream))
                {
                    // A malformed file leaves instanceId as Guid.Empty, which makes the next block
                    // generate a new id.
                    Guid.TryParse(reader.ReadToEnd(), out instanceId);
                }
            }

            // A new id is generated and the file rewritten when the file is missing or its content
            // does not parse to a non-empty Guid.
            if (!File.Exists(instanceIdPath) || instanceId == Guid.Empty)
            {
                instanceId = Guid.NewGuid();
                using (FileStream stream = File.Create(instanceIdPath))
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteAsync(instanceId.ToString());
                }
            }

            try
            {
                // Passing instanceId makes the writer id file name this instance once the writer
                // has the lock.
                _indexWriter = CreateIndexWriter(_indexDirectory, _analyzer, _snapshotPolicy, instanceId);
            }
            catch (LockObtainFailedException lockException)
            {
                // The write lock is held by someone. This check tests the local instanceId, not
                // the lock owner.
                if (instanceId == Guid.Empty)
                {
                    __xx__xx____xxxx__xx_xxx.Error(LogMessage.Create(DecryptString("", "I:\nH\n")));
                    throw;
                }

                // If the writer id file is missing, unparsable, or names this instance, the lock
                // is treated as stale and forcibly removed below. Only a different non-empty owner
                // id causes a rethrow.
                if (File.Exists(WriterIdFilePath))
                {
                    Guid lockOwnerId;
                    using (FileStream stream = new FileStream(WriterIdFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        Guid.TryParse(reader.ReadToEnd(), out lockOwnerId);
                    }

                    if (lockOwnerId != Guid.Empty && lockOwnerId != instanceId)
                    {
                        __xx__xx____xxxx__xx_xxx.Error(LogMessage.Create(DecryptString("©sglsnW\u000B[W$\"6u+\u0011\u0003\u0005\u001D\r¦äð»ÆÆÕÄ\u009E«£§ú\u008C\u0089\u009B\u0095\u0095%\u007Fv{SKG\u0016T*/7!@\u0010\u001C\u001C\u0008æø±ñû\u0088\u008DãÒ®¥ð¹±\u0091Ì\u0086\u0094nfs|>LBW_9f", "")));
                        throw;
                    }
                }

                __xx__xx____xxxx__xx_xxx.Warning(LogMessage.Create(
                    DecryptString("9\u0013àáÞúëÇÄÚý£\u00A0¼²º\u00A0\u0094\u0090\u009Fr}yxp\u0005ORO& ;x}1\u0005\u001E\u0016ãìçûû\u0083ÝÃÑË£í²²\u008E\u008CÐ\u009E\u0090&i}iGJDXL<lq", "É·Ù\u001A¤{^\u0091QêL")
                    + $"{_indexDirectory}"
                    + DecryptString("$#:5\u0002lHT[58:5\u000FR", "y\u009Dp~¥¬×#A")
                    + lockException.Message));
                // Removes the write lock regardless of holder before opening the writer again. An
                // exception from this second attempt leaves Initialize directly, because the
                // general catch below does not cover code inside this catch block.
                IndexWriter.Unlock(_indexDirectory);
                __xx__xx____xxxx__xx_xxx.Info(LogMessage.Create(DecryptString("", "ªÐ\u008BPOZ") + $"{_indexDirectory}" + DecryptString("", "")));
                _indexWriter = CreateIndexWriter(_indexDirectory, _analyzer, _snapshotPolicy, instanceId);
            }
            catch (Exception exception)
            {
                // Initialize returns with no searcher manager and no background tasks. Callers
                // learn of the failure through HasInitializationFailedAsync.
                _initializationFailed = true;
                _writerException = exception;
                __xx__xx____xxxx__xx_xxx.Error(LogMessage.Create(DecryptString("", "1¬!Vøt") + $"{exception}"));
                return;
            }

            try
            {
                // Opening from the writer gives near-real-time searchers that see uncommitted
                // changes after a refresh. Passing false means refreshed searchers are not
                // required to apply all pending deletes, and null selects the default searcher
                // factory.
                _searcherManager = new SearcherManager(_indexWriter, false, null);
                __xx__xx____xxxx__xx_xxx.Info(LogMessage.Create(DecryptString("", "àûJ\u0002\u009F`q")));
            }
            catch (Exception exception)
            {
                _initializationFailed = true;
                _searcherException = exception;
                __xx__xx____xxxx__xx_xxx.Error(LogMessage.Create(DecryptString("", "ù±{ÏÝç\u009C~\u001Dó],\n\u000F") + $"{exception}"));
                return;
            }

            // Set before the background tasks start so they see the index as available. The tasks
            // are started without being awaited.
            _isInitialized = true;
            Task.Run(StartCommitTimer);
            Task.Run(RunIndexMaintenanceAsync);
            Task.Run(RunInitialIndexingAsync);
        }

        public Task<string> GetIndexPathAsync()
        {
            return Task.FromResult(_indexPath);
        }

        /// <summary>
        /// Stays false until Initialize fully succeeds, and is false again after Dispose.
        /// </summary>
        public Task<bool> IsInitializedAsync()
        {
            return Task.FromResult(_isInitialized);
        }

        public Task<bool> HasInitializationFailedAsync()
        {
            return Task.FromResult(_initializationFailed);
        }

        public Task<double> GetAverageSearchTimeAsync()
        {
            return Task.FromResult(AverageSearchTime);
        }

        /// <summary>
        /// Opening IndexWriter acquires the directory's write lock and throws
        /// LockObtainFailedException if another holder has it. The writer id file is written only
        /// after that succeeds, so it names the actual lock holder; a null writerId skips the file.
        /// </summary>
        private IndexWriter CreateIndexWriter(Directory directory, Analyzer analyzer, SnapshotDeletionPolicy deletionPolicy, Guid? writerId)
        {
            Directory xDirectory = directory;

            IndexWriterConfig xIndexWriterConfig = new IndexWriterConfig(MainLuceneVersion, analyzer);

            xIndexWriterConfig.RAMBufferSizeMB = RamBufferSizeMb;
            // Warms newly merged segments before near-real-time readers see them, so the first
            // search after a merge does not pay that cost.
            xIndexWriterConfig.MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default);
            xIndexWriterConfig.IndexDeletionPolicy = deletionPolicy;

            IndexWriter xIndexWriter = new IndexWriter(xDirectory, xIndexWriterConfig);

            if (writerId != null)
            {
                File.WriteAllText(WriterIdFilePath, writerId.Value.ToString(), Encoding.UTF8);
            }

            __xx__xx____xxxx__xx_xxx.Info(LogMessage.Create(DecryptString("\u001D5\u0006\u000C\u0008 \u000Cìøöè\u0081ËÝÓÜ°®¶÷", "¤O\u00AD²$T\u0094²y")));
            return xIndexWriter;
        }

        /// <summary>
        /// The searcher manager is disposed before the writer it was built from, and the analyzer
        /// and directory last because the writer uses both. Deleting the writer id file makes a
        /// later Initialize treat any leftover lock as stale rather than as another instance's.
        /// </summary>
        public void Dispose()
        {
            _searcherManager?.Dispose();
            _indexWriter?.Dispose();
            _isInitialized = false;
            if (File.Exists(WriterIdFilePath))
            {
                File.Delete(WriterIdFilePath);
            }
            _analyzer?.Dispose();
            _indexDirectory?.Dispose();
            __xx__xx____xxxx__xx_xxx.Info(LogMessage.Create(DecryptString("ÑÎÇ?4-*#\u0018\u0011\u000E\u0007|urk`YVOD½º³", "")));
            __xx__xx____xxxx__xx_xxx.Debug(LogMessage.Create(DecryptString("ëÚ§¿·³\u0087\u009BÐ³\u0097u}{hGM\u001E\u0017m -!9\t\r\u001DV\u000Fá¦ñöÎÔÚÇÉ\u00A0¾¸·±Æ\u008C\u009A\u009F#xt5vHD@R#%9-?\u0011\u0005\u001C\u0014¡úêçèÍÙ×Ýî", "Coì\u0019ôs\u0081¦iÌmMU")));
            __xx__xx____xxxx__xx_xxx.Info(LogMessage.Create(DecryptString("`YVOD½º³¨¡\u009E\u0097\u008C\u0085\u0082ûðéæßÔÍÊÃ", "fs'\\äLc¯\u0014±\u0097Öå")));
        }
    }
}
