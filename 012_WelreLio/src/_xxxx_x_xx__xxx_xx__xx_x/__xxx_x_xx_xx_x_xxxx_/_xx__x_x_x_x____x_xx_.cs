/*
 * Opens a Lucene.Net index at a configured folder and keeps one IndexWriter and a SearcherManager
 * over it for the life of the object. The constructor only stores settings. The initializer must
 * run next: it builds the per-field analyzer, a session id and the writer, then the searcher from
 * that writer. Only after both succeed does it mark itself initialized and start three background
 * tasks. A session id written beside the index lets a later start tell a lock left by this session
 * from one held by another, and Dispose tears everything down and removes that marker.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._x_x___x_xx_xx_xx______x;
using Directory = Lucene.Net.Store.Directory;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_
{
    public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
    {
        #region Constants

        private const int MaxHitCount = 10000;
        private const int ResultPageSize = 150;
        private const int DaysToKeep = 7;
        private const int MinimumConfiguredHours = 24;
        private const int MaxRetryCount = 5;
        private const bool UseBackgroundIndexing = true;
        private const double ScoreThreshold = 6d;
        private const int BatchSize = 50;
        /// <summary>
        /// Passed to IndexWriterConfig as the in-memory buffer size in megabytes; buffered
        /// documents are flushed to a new segment once memory use reaches this amount.
        /// </summary>
        private const int RamBufferSizeMb = 250;
        private const int ShortDelayMs = 1000;
        private const int OneMinuteMs = 60000;
        private const int TimerIntervalMs = 5000;
        /// <summary>
        /// Lucene compatibility version shared by the writer configuration and the whitespace
        /// analyzer.
        /// </summary>
        public const LuceneVersion __x__x_xx_xxxxxx_x_x_x_x = LuceneVersion.LUCENE_48;


        #endregion

        #region Variables - Injected

        private ICoreBlobStore _blobStore;
        private IClientLogic _clientLogic;
        private _____xxx_xx__x_xx__xxx__ _dataSource;
        private INativeClientUtilities _nativeUtilities;
        private __xx_x__xxx_x_xx__x__xx_ _storageLocator;
        private _x_______x________x___ _appInfo;

        #endregion

        #region Variables - Global

        /// <summary>
        /// Opened by the initializer, used by the writer, and disposed last in Dispose.
        /// </summary>
        private Directory _indexDirectory;
        private string _indexPath;
        private string _sessionFolder;
        private string _sessionFileName;
        private __x_xxxxxx_xxxx___x___._xx_x_xxx__x___x___x_x__ _indexMode;

        private bool _indexNotes;
        private bool _indexAttachments;
        private bool _indexFileContents;
        private bool _indexWebPages;
        private bool _indexArchived;

        private IndexWriter _indexWriter;
        private SearcherManager _searcherManager;
        private SnapshotDeletionPolicy _snapshotDeletionPolicy;
        private ISearchResultAccessControlFilter _accessFilter;
        private __x__x___xx_x__xxx_xx_ _indexSource;
        private Analyzer _analyzer;
        private long _processedCount;
        private long _skippedCount;
        private long _errorCount;
        private bool _timerBusy;
        private System.Timers.Timer _timer;
        private bool _isIndexing;
        private bool _stopRequested;
        private int _configuredHours;
        private int _pendingCount;
        private bool _isInitialized;
        private bool _initializationFailed;
        private Exception _writerException;
        private Exception _searcherException;
        /// <summary>
        /// Starts with one GUID parsed from text produced by Unscramble when the object is built;
        /// Guid.Parse throws if that text is not a GUID, which would fail construction.
        /// </summary>
        private HashSet<Guid> _excludedIds = new HashSet<Guid> { Guid.Parse(Unscramble("%)x29P\r@Tµáìó±\u0097\u009F\u0084Ù\u0092§¨²êÏÝ\u0092Â\u009Fe: )\u0013L\tS", "\u0010¹\u000Fh7xgå")) };
        private DateTime _lastRunTime = DateTime.MinValue;
        private int _lastCount = -1;
        private DateTime _lastCommitTime = DateTime.MinValue;
        private TimeSpan _lastDuration = TimeSpan.Zero;
        private List<long> _durations = new List<long>();
        private object _writeLock = new object();
        private object _queueLock = new object();
        /// <summary>
        /// Holds only the pattern text; PatternRegex compiles it when read.
        /// </summary>
        private string _pattern = Unscramble("¾¢\u009E÷ÁÅ\u009C¥çýãÙ«¿¼|H\\iRl~\u0018dL", "¨¦\u001D*\u0018õôQ]Õ=À");
        private List<string> _reservedNames = new List<string>
        {
            __x_xx__xxxx_____xx_xx,
            ___x_xxxx_x____x___x____,
            __x_x_xx___x_x__x__x__x_,
            ___x_xxxx_xx__xx__xx_xxx,
            _xx__xx_x__xx__xxxxxxxx,
            _x_____xxxxx__xx__x__x_x,
            __xx___xxxxxx_x__x_x_x_,
            _x_xx_x__x_x____xxx,
            _xx__xx____x_xxx_xx_xxxx,
            _x_xxx___x__xx____x_xx_x,
            __xxxx____xxx___xx__x_,
            _x__x__x___x__x_x___x__,
            _xxxxx__x_xxx___xxx_____,
            ___x_x___x__xx__x_x_xxx,
            _x____xx__xxxx___x_xxx_x,
            _xx_x__xxx_xxxxx_xxxx_x,
            _xx_x_x__x_x_x_x_xxx_x__,
            _x__xx___xxxxxx_xx__xxx_,
        };
        private _xx_x___xx_x______x__x<Guid> _pendingIds = new _xx_x___xx_x______x__x<Guid>();
        private _xx_x___xx_x______x__x<Guid> _removedIds = new _xx_x___xx_x______x__x<Guid>();
        private readonly TimeSpan _cacheLifetime = TimeSpan.FromMinutes(5d);
        private ConcurrentDictionary<Guid, DateTime> _lastSeen = new ConcurrentDictionary<Guid, DateTime>();
        private ConcurrentDictionary<Guid, CancellationTokenSource> _cancellations = new ConcurrentDictionary<Guid, CancellationTokenSource>();
        private ConcurrentDictionary<Guid, Guid> _parentIds = new ConcurrentDictionary<Guid, Guid>();

        #endregion

        #region Constructors

        public _xx__x_x_x_x____x_xx_(ICoreBlobStore blobStore, _xxx___x__xxxxxx_xx__x__ settings, IClientLogic clientLogic,
            _____xxx_xx__x_xx__xxx__ dataSource, ISearchResultAccessControlFilter accessFilter, INativeClientUtilities nativeUtilities,
            __xx_x__xxx_x_xx__x__xx_ storageLocator, _x_______x________x___ appInfo)
        {
            _blobStore = blobStore;
            _clientLogic = clientLogic;
            _dataSource = dataSource;
            _nativeUtilities = nativeUtilities;
            _appInfo = appInfo;
            _accessFilter = accessFilter;
            _indexPath = settings.__xxxxx___xxx___xxx__;
            _sessionFolder = storageLocator._____xxxx__x_xx___xxxx_x();
            _indexMode = settings._xxxx____xx_xxxx_x__x_x;
            _indexNotes = settings.__x_x_______x___xx______;
            _indexAttachments = settings._xxxxx_x_xx_x_x__xx_xxx;
            _indexFileContents = settings.__x_xx__xx_x__x_xx__x__x;
            _indexWebPages = settings._x_x__xx_x_x_xxxxxx_xxx;
            _indexArchived = settings._x_xxx_x_x_x__xxx___xx__;
            // Enforces a floor of MinimumConfiguredHours: a setting of 6 becomes 24, while 48
            // stays 48.
            _configuredHours = Math.Max(settings._xx_xx_x__x___x_____xxxx, MinimumConfiguredHours);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to 16 bits by the char
        /// cast. Character i is XORed with (seed + 7i) mod 255, since % binds tighter than ^. With
        /// a seed of 10, positions 0, 1 and 2 use masks 10, 17 and 24. The key needs at least four
        /// characters, and applying the same key a second time restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lives inside the index folder, so it records which session opened the writer on this
        /// particular index.
        /// </summary>
        private string WriterSessionFilePath => Path.Combine(_indexPath, __x_____xx_x_____xxxx__._____xx__xx_____x_xx_xx_);

        /// <summary>
        /// Mean of the recorded durations, or 0 when none are recorded, which avoids the exception
        /// Average throws on an empty list.
        /// </summary>
        private double AverageDuration => _durations.Count <= 0 ? 0 : _durations.Average();

        /// <summary>
        /// Plain concatenation, not Path.Combine, so the suffix extends the index folder name
        /// itself rather than naming a file inside it.
        /// </summary>
        private string AuxiliaryPath => _indexPath + Unscramble("VzABEG", "O\u0013ÊæS\u0015F\rzê\rÛ");

        /// <summary>
        /// Each access constructs and compiles a new Regex from _pattern; nothing is cached.
        /// </summary>
        private Regex PatternRegex => new Regex(_pattern, RegexOptions.Compiled);

        private bool IsNotInitialized => !_isInitialized;
        public bool ___xx_xx_xx_x_x____x_x_x => true;
        public List<string> _x___x___x___xxx_xxx_xxx { get; } = new List<string>();

        #endregion

        #region Intializers

        /// <summary>
        /// Must run after construction before the index is used. Ordinary failures are stored in
        /// _writerException or _searcherException with _initializationFailed set, and the method
        /// returns early without starting the background tasks. A lock held by another session is
        /// rethrown to the caller instead.
        /// </summary>
        public void _x__x_xx_xx_xxx_x_x__x_x(__x__x___xx_x__xxx_xx_ indexSource)
        {
            // The file name embeds the app version's Major and Minor numbers, so versions 3.1 and
            // 3.2 keep separate session files.
            _sessionFileName =
Unscramble("", "") + $"{_appInfo._xx__xxx_xx__x___xx___.Major}" + 
Unscramble("ø", "}gþñÁ\u0002") + $"{_appInfo._xx__xxx_xx__x___xx___.Minor}" +
Unscramble("{(\u001B\u001E", "");
            _indexSource = indexSource;
            // Resets status so a repeated call starts from a clean, not-initialized state.
            _initializationFailed = false;
            _isInitialized = false;
            _writerException = null;
            _searcherException = null;

            // Get Existing Index
            _indexDirectory = FSDirectory.Open(_indexPath);

            // NativeFSLockFactory uses operating-system locks that vanish with the process, while
            // SimpleFSLockFactory uses a lock file that can outlive a crash; the native utility's
            // answer for this path picks which one applies.
            if (!_nativeUtilities.___xxx_x_x_xxxxxxx____x_(_indexPath))
                _indexDirectory.SetLockFactory(new NativeFSLockFactory());
            else
                _indexDirectory.SetLockFactory(new SimpleFSLockFactory());

            // Instantiate Analyzers:
            Analyzer defaultAnalyzer = new _xx_xxx___xxx____x_x__x_(),
                keywordAnalyzer = new KeywordAnalyzer(),
                whitespaceAnalyzer = new WhitespaceAnalyzer(__x__x_xx_xxxxxx_x_x_x_x),
                symbolAnalyzer = new _x__xx_xxxx__x___xxxxxx_(),
                codeAnalyzer = new ___xxxx_____x________();

            // Create Global Analyzer:
            _analyzer = new PerFieldAnalyzerWrapper(defaultAnalyzer, new
Dictionary<string, Analyzer>
                {
                { __x_xx__xxxx_____xx_xx, keywordAnalyzer },
                { __x_x_xx___x_x__x__x__x_, keywordAnalyzer },
                { _xx_x__xxx_xxxxx_xxxx_x, keywordAnalyzer },
                { _x__xx___xxxxxx_xx__xxx_, keywordAnalyzer },
                { __xxxx____xxx___xx__x_, keywordAnalyzer },

                { _xxxxx__x_xxx___xxx_____, whitespaceAnalyzer },

                { _xxx___x_xxxxx__xx_x__xx, codeAnalyzer },
                { __x__x__xxx___x___xxxx, codeAnalyzer },

                { ___x_xxxx_xx__xx__xx_xxx, symbolAnalyzer },
                { _x_xxx___x__xx____x_xx_x, symbolAnalyzer },
                { ___x___x_xx_x___, symbolAnalyzer }
                });

            #region Search Managers

            // Keeps only the latest commit. The snapshot wrapper stops a snapshotted commit's
            // files from being deleted while that snapshot is held.
            IndexDeletionPolicy deletionPolicy = new KeepOnlyLastCommitDeletionPolicy();
            _snapshotDeletionPolicy = new SnapshotDeletionPolicy(deletionPolicy);

            Guid sessionId = Guid.Empty; // Guid to make this index session specific.
            string sessionFilePath = Path.Combine(_sessionFolder, _sessionFileName);
            // Guid.TryParse leaves sessionId as Guid.Empty when the content is not a GUID, which
            // the next check treats like a missing file.
            if (File.Exists(sessionFilePath)) { using (FileStream stream = new FileStream(sessionFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) using (StreamReader reader = new StreamReader(stream)) { Guid.TryParse(reader.ReadToEnd(), out sessionId); } }
            if (!File.Exists(sessionFilePath) || sessionId == Guid.Empty)
            {
                // Generate a new GUID and store in the file.
                sessionId = Guid.NewGuid();

                // File.Create replaces an existing file whose content could not be parsed.
                using (FileStream stream = File.Create(sessionFilePath))
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteAsync(sessionId.ToString());
                }
            }

            #region Initialize IndexWriter 1st - Write lock

            // The writer must exist first because the SearcherManager below opens its readers from
            // it.
            try { _indexWriter = CreateIndexWriter(_indexDirectory, _analyzer, _snapshotDeletionPolicy, sessionId); }
            catch (LockObtainFailedException lockException) // For singular write lock
            {
                if (sessionId == Guid.Empty) { ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", ""))); throw; }

                // A session id stored beside the index that differs from ours means another
                // session holds the lock, so the exception is rethrown. A throw from this catch
                // block is not handled by the general catch below and leaves the method.
                if (File.Exists(WriterSessionFilePath))
                {
                    Guid lockSessionId;
                    using (FileStream stream = new FileStream(WriterSessionFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) using (StreamReader reader = new StreamReader(stream)) Guid.TryParse(reader.ReadToEnd(), out lockSessionId);
                    if (lockSessionId != Guid.Empty && lockSessionId != sessionId) { ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("\u0092»¿´»\u0096\u009FÓ\u0093lmuo>R^ZN$:o?9D\u000F\u001D\u001Có§àúè\u0083ÇÐÌÜ®í§¾\u0083\u009B\u0093\u009FÞocp~Z\tGEW1)!z\u0008\u000CAV*íçþ¹ÎÈÚ\u0095É\u00AD¦¾»´Æ\u0084\u009A\u009Ffr?", "Ð\u001Dv^\u0012ö"))); throw; }
                }
                ____xxx_x_x___x_x_xx_x._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "") + $"{_indexDirectory}" + Unscramble("_ª¥¼¹åßÍÐÌ·£¾¶å", "\u008A\u0097^ü«æ×¡fx") + lockException.Message));
                // Otherwise the lock is taken as left over from this same session: it is
                // force-released and the writer is created once more. An exception from this retry
                // also propagates to the caller.
                IndexWriter.Unlock(_indexDirectory);
                ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("ãÂÝ¦©\u00A0©\u0087\u009D\u0083\u009A\u0084%y}vNKDSYd< 0\u0014\u0002N\u0013\u0015ïï±ññ\u0086ÉÝÉ§ª¤¸¬\u009CÌÑ", "ÐW7QËÑ") + $"{_indexDirectory}" + Unscramble("", "")));
                _indexWriter = CreateIndexWriter(_indexDirectory, _analyzer, _snapshotDeletionPolicy, sessionId);
            }
            catch (Exception ex) { _initializationFailed = true; _writerException = ex; ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("\u008F£ª°\u0094Í\u0097\u0089fkeqqA\r]U&,(w)\u0017\u0005\u0007\u001Fó¦¯\u009CØÜÈ×É´®¡»æÃ", "P\u0081\u0017áëÍ\u001B¨") + $"{ex}")); return; }

            #endregion

            #region Initialize Searcher

            // applyAllDeletes is false, so refreshed searchers need not reflect deletions made
            // since the last commit; the null factory yields default IndexSearcher instances.
            try { _searcherManager = new SearcherManager(_indexWriter, false, null); ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("XwxRDFx]-+6=-F\u000E\u0006\u001Eãýõó°", "\u000CÚÖM{±¢ÈÃ\u0085\u0089J\u0008Ôß"))); }
            catch (Exception ex) { _initializationFailed = true; _searcherException = ex; ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "ÉØ\u0097£®>=Ð¬[ý") + $"{ex}")); return; }

            #endregion

            #endregion

            // Set only after both the writer and the searcher exist, so the status method never
            // reports success for a half-built index.
            _isInitialized = true;

            // The three tasks start without being awaited, so exceptions inside them are not
            // observed here.
            Task.Run(_x__xx__x_x___x_xxx__xxx);
            Task.Run(_xxx_x__x___x__x__x);
            Task.Run(_x__xx_x_x__x_xx_x___x_x);
        }

        #endregion

        /// <summary>
        /// Returns the stored value as an already completed task; nothing runs asynchronously.
        /// </summary>
        public Task<string> __x__x_x_x__xxx__xx_x_x() => Task.FromResult(_indexPath);

        /// <summary>
        /// Reports false before initialization, after a failed one, and after Dispose.
        /// </summary>
        public Task<bool> _x___x_x______x_xx_xx() => Task.FromResult(_isInitialized);

        public Task<bool> _x__x__xxx_xx_x_xx_xxxxx() => Task.FromResult(_initializationFailed);

        public Task<double> ___x__xx__x_x__x_x____xx() => Task.FromResult(AverageDuration);

        /// <summary>
        /// Only one IndexWriter can hold the directory's write lock, so the constructor throws
        /// LockObtainFailedException when it is taken. The session file is written only after that
        /// succeeds, so it names a session that actually got the lock. A null sessionId skips
        /// writing it.
        /// </summary>
        private IndexWriter CreateIndexWriter(Directory directory, Analyzer analyzer, SnapshotDeletionPolicy deletionPolicy, Guid? sessionId)
        {
            Directory targetDirectory = directory;

            IndexWriterConfig conf = new IndexWriterConfig(__x__x_xx_xxxxxx_x_x_x_x, analyzer)
            {
                RAMBufferSizeMB = RamBufferSizeMb,
                MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default),
                IndexDeletionPolicy = deletionPolicy
            };
            IndexWriter writer = new IndexWriter(targetDirectory, conf);

            if (sessionId != null) File.WriteAllText(WriterSessionFilePath, sessionId.Value.ToString(), Encoding.UTF8);
            ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("Kgtrfr^ZN$:o5/\u0001\n\u0006\u001Cä©", "¯Ø\u001D\\\u0011ÏÐ²")));

            return writer;
        }

        #region Dispose

        /// <summary>
        /// The searcher manager is released before the writer it reads from. The writer, whose
        /// disposal releases the write lock, goes before the session file is deleted, and the
        /// directory goes last since both used it.
        /// </summary>
        public void Dispose()
        {
            _searcherManager?.Dispose();
            _indexWriter?.Dispose();
            _isInitialized = false;
            // Removing the marker lets the next start treat any leftover lock as not owned by
            // another session and release it.
            if (File.Exists(WriterSessionFilePath)) File.Delete(WriterSessionFilePath);
            _analyzer?.Dispose();
            _indexDirectory?.Dispose();
            ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "¥±H\u008E3\u008FP")));
            ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("(çèâôöÀÞ\u0093þ¨»¿¹®\u0081\u008FÜÙRmnd~LN@\u00192\"c63\r\u0019\u0005\n\nåùýôÌ\u0089ÑÙÚå¾¶÷\u0088\u0086\u0086\u0082\u0094d`z`@\\FYSd97(\u0015\u000E\u001C\u0010\u0018\u00AD", "")));
            ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "GLñ\u0006Ìn(£Ðê\u008D")));
        }

        #endregion
    }
}
