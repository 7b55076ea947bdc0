/*
 * Opens, owns and shuts down one on-disk Lucene index for searching and indexing. The constructor
 * only copies dependencies and settings. Initialize then opens the directory, chooses a lock
 * factory, builds the per-field analyzer and snapshot policy, and resolves this client's owner id
 * from a file in the lock folder. With that id it opens the IndexWriter and then a SearcherManager
 * on top of it, and starts background tasks. Dispose tears these down in reverse. IsReady,
 * hasError and the last-error fields are the shared state that the small async accessors report.
 */
namespace WelreLio.Search;

using global::Lucene.Net.Analysis;
using global::Lucene.Net.Analysis.Core;
using global::Lucene.Net.Analysis.Miscellaneous;
using global::Lucene.Net.Index;
using global::Lucene.Net.Search;
using global::Lucene.Net.Store;
using global::Lucene.Net.Util;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using System;
using System.IO;
using System.Text;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using File = System.IO.File;

/// <summary>
/// Only one <see cref="LuceneSearcher"/> object should be instantiated for
/// the lifetime of your application because multiple instances against the same
/// Lucene index <see cref="Lucene.Net.Store.Directory"/> cause problems with locks.
/// </summary>
public partial class LuceneSearcher : ISearcher, IDisposable
{
#region CONSTANTS_ENUMS

    /* CONSTANTS */
    const int MAX_SEARCH_RESULTS = 10000;
    const int MIN_SEARCH_SUGGESTIONS = 150;

    const int MAX_DAILY_BACKUPS = 7;

    /// <summary>
    /// Also the floor for cleanupIntervalHours in the constructor, so a configured 6 becomes 24
    /// while 48 stays 48.
    /// </summary>
    const int MAX_NODES_PER_REQUEST = 24;

    const int MAX_NODES_TO_SEARCH_FOR_FILE_DIRECTORY_SIZE_HI_FIDELITY = 5;

    /// <summary>
    /// Initialize and OpenWriter pass the LUCENE_48 literal directly, so changing this constant
    /// alone does not change the version they use.
    /// </summary>
    public const LuceneVersion AppLuceneVersion = LuceneVersion.LUCENE_48;

#endregion CONSTANTS_ENUMS

#region INSTANCE_VARS

    ICoreBlobStore blobStore;

    IClientLogic clientLogic;

    _____x_xx_xx___x__x_x__x _cache;

    INativeClientUtilities nativeUtils;

    ___xx___xx________xx_x indexConfig;

    Options appVersion;

    /// <summary>
    /// Opened in Initialize and disposed last in Dispose, after the writer and analyzer that depend
    /// on it.
    /// </summary>
    global::Lucene.Net.Store.Directory directory;

    string baseDirectory;

    string lockFolder;

    /// <summary>
    /// Built in Initialize from the app version's major and minor numbers, so each major.minor pair
    /// keeps its own owner file in lockFolder.
    /// </summary>
    string ownerFileName;

    NumericPrecision.IndexMode syncMode;

    bool indexNotes;
    bool indexCalendarEvents;
    bool indexAttachments;
    bool isCommitPending;
    bool isIndexEmpty;

    IndexWriter indexWriter;

    /// <summary>
    /// Created from indexWriter, so it cannot exist before the writer opens, and Dispose must close
    /// it before the writer.
    /// </summary>
    SearcherManager searcherManager;

    /// <summary>
    /// Wraps KeepOnlyLastCommitDeletionPolicy, so older commits survive only while a snapshot holds
    /// them.
    /// </summary>
    SnapshotDeletionPolicy snapshotPolicy;

    ISearchResultAccessControlFilter accessFilter;

    SearchIndex searchIndex;

    /// <summary>
    /// The per-field wrapper built in Initialize, given to the writer config and disposed in
    /// Dispose.
    /// </summary>
    Analyzer analyzer;

    const bool TIME_SEARCHES = true;

#endregion INSTANCE_VARS

    /* CONSTANTS */
    const double SEARCH_SLOW_THRESHOLD_IN_SECONDS = 6.0;
    const int MAX_HISTORY_ITEMS = 50;
    const int MIN_FILE_SEARCH_TEXT_LENGTH = 250;

    const int TimingWindowSize = 1000;
    const int OneMinuteMilliseconds = 60000;

    long TotalSearches;
    long CacheLookups;
    long CacheHits;

    const int CommitIntervalMs = 5000;
    bool isDisposed = false;
    System.Timers.Timer commitTimer = null;

    bool IsRebuilding;

    bool isSnapshotting;

    int cleanupIntervalHours;
    int PendingCount;

    /// <summary>
    /// True only after both the writer and the searcher manager opened; set false again in Dispose.
    /// </summary>
    bool IsReady;
    /// <summary>
    /// Reset at the start of each Initialize and set when opening the writer or the searcher
    /// manager fails.
    /// </summary>
    bool hasError;

    Exception LastIndexError;
    Exception LastSearchError;

    /// <summary>
    /// Lives in the index directory, unlike the owner file in lockFolder. OpenWriter writes it,
    /// Initialize reads it after a lock failure, and Dispose deletes it.
    /// </summary>
    string GuidFilePath
    {
        get
        {
            return Path.Combine( baseDirectory, Resources.__x___x_xxx___x__xx_x_xx);
        }
    }

    /// <summary>
    /// Returns 0.0 for an empty list, because Enumerable.Average throws InvalidOperationException
    /// on an empty sequence.
    /// </summary>
    double AverageSample
    {
        get
        {
            if( RecentTimings.Count > 0 )
            {
                return (RecentTimings.Average());
            }
            else
            {
                return 0.0;
            }
        }
    }

    string ArchiveRoot
    {
        get
        {
            return baseDirectory + DecodeString("ÈðûôÓÝ", "\u0007\u0088S§Z8#Ü");
        }
    }

    /// <summary>
    /// Each read constructs a new Regex from tokenPattern.
    /// </summary>
    Regex TokenRegex
    {
        get { return new Regex(tokenPattern, RegexOptions.Compiled); }
    }

    bool IsDisabled
    {
        get
        {
            return !IsReady;
        }
    }

    public bool _x_xx_x__x_x__xx__xx_x_x
    {
        get { return true; }
    }

    readonly HashSet<Guid> _ownerFileIds = new HashSet<Guid>() { new Guid("_x_x_xx____xxxx_x_x_xxxx") };

    DateTime StartedAt = DateTime.MinValue;
    int FailureCount = -1;
    DateTime LastUpdated = DateTime.MinValue;
    TimeSpan Uptime = TimeSpan.Zero;
    List<long> RecentTimings = new List<long>();
    object stateLock = new object();
    object commitLock = new object();

    string tokenPattern = DecodeString(":&\u001A{]I`!cyge'#0\u0007ÍÛìÙÑñ\u0085ïÉ", "³ôµ³øì}Õwa\u00A0ý");

    List<string> knownFilters = new List<string>()
    {
        DocumentIdField,
        DateFieldName,
        idFieldName,
        DescriptionFieldName,
        EscapeMarker,
        TermBoundary,
        CreatedFieldName,
        AndOperator,
        Count,
        PathFieldName,
        _x__xx_x__x_x___x_xxxxx_,
        GroupOpen,
        GroupClose,
        EscapeChar,
        QuoteChar,
        LuceneSpecialPrefix,
        ReservedFieldName,
        WhitespaceToken,
    };

    ExpiringCache<Guid> IndexedIds = new();
    ExpiringCache<Guid> PendingIds = new();

    readonly TimeSpan cacheExpiry = TimeSpan.FromMinutes( 5 );

    ConcurrentDictionary<Guid, DateTime> lastUpdated = new ConcurrentDictionary<Guid, DateTime>();
    ConcurrentDictionary<Guid, CancellationTokenSource> cancellations = new ConcurrentDictionary<Guid, CancellationTokenSource>();
    ConcurrentDictionary<Guid, Guid> parentIds = new ConcurrentDictionary<Guid, Guid>();

    public List<string> Warnings { get; } = new List<string>();

#region CONSTRUCTORS

    /// <summary>
    /// Does no file or index work. Initialize must run before the index can be used.
    /// </summary>
    public LuceneSearcher( ICoreBlobStore coreBlobStore, _xx____x_____x____x_ searchSettings
                                  , IClientLogic logic, _____x_xx_xx___x__x_x__x cache
                                  , ISearchResultAccessControlFilter filter, INativeClientUtilities utilities
                                  , ___xx___xx________xx_x settingsProvider, Options options )
    {
        blobStore = coreBlobStore;
        clientLogic = logic;
        _cache = cache;
        nativeUtils = utilities;
        appVersion = options;
        accessFilter = filter;
        baseDirectory = searchSettings._xx__x__x_xx__xx_x__xx_;
        lockFolder = settingsProvider.__xx_x_xxxxxxx_xxxxxx_x_();
        syncMode = searchSettings._x_____x___xx_xx_x_xx_;
        indexNotes = searchSettings.___xxx_xxxxx_x_x_x__xx__;
        indexCalendarEvents = searchSettings.______x___x_xx_xxx_xx;
        indexAttachments = searchSettings.____xx__xxx_xxx__x_xxx__;
        isCommitPending = searchSettings._x__xxxxx___x__x____x___;
        isIndexEmpty = searchSettings._xxxxx___x_x____xxxx_;
        cleanupIntervalHours = Math.Max( searchSettings._____x__x_xx__xxx__x_x__, MAX_NODES_PER_REQUEST );
    }


#endregion CONSTRUCTORS

    /// <summary>
    /// XOR with a position-dependent mask, so applying it twice with the same key restores the
    /// input. The seed is the sum of key's first four characters, so key needs at least four. For a
    /// seed of 300, position 0 uses 300 % 255 = 45 and position 1 uses 307 % 255 = 52. Masks stay
    /// below 255, so only the low byte of each character changes.
    /// </summary>
    static string DecodeString( string encoded, string key )
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for( int i = 0; i < chars.Length; i++ )
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    // AUTOMATICALLY CALLED
    // INITIALIZE
    public void Initialize(SearchIndex index)
    {
        ownerFileName = $"{DecodeString("8\u001D\u0019\u001EáøáÐÎÃËÍë±£¥½\u00AD¯\u0089«\u008D", "")}{appVersion._____xxx_xxxxxx_x___xx.Major}{DecodeString("°", "")}{appVersion._____xxx_xxxxxx_x___xx.Minor}{DecodeString("Å\u0086\u0081u", "\u00893¿o~Ñ´á")}";

        // Clears state from any earlier run, so a repeated Initialize starts from not-ready and
        // error-free.
        searchIndex = index;
        hasError = false;
        IsReady = false;
        LastIndexError = null;
        LastSearchError = null;

        // Lucene docs suggest opening one static instance for your entire application...
        directory = global::Lucene.Net.Store.FSDirectory.Open(baseDirectory);

        // The utility's result for baseDirectory picks the factory. SimpleFSLockFactory marks the
        // lock with a plain file, which can outlive a crashed process. NativeFSLockFactory uses
        // operating-system locks.
        FSLockFactory lockFactory = nativeUtils.__xx_x_x_x_xxxxxxxx_(baseDirectory)
                                                            ? new SimpleFSLockFactory()
                                                            : new NativeFSLockFactory()

        ;
        directory.SetLockFactory(lockFactory);

        Analyzer defaultAnalyzer = new EnglishTextAnalyzer();
        Analyzer keywordAnalyzer = new KeywordAnalyzer();
        Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(LuceneVersion.LUCENE_48);
        Analyzer lowercaseKeywordAnalyzer = new LowercaseKeywordAnalyzer();
        Analyzer whitespaceCommaAnalyzer = new WhitespaceCommaAnalyzer();

        // Fields missing from the map fall back to EnglishTextAnalyzer. Keyword-mapped fields are
        // indexed as one unsplit token, and the lowercase keyword fields become one lowercased
        // token.
        analyzer = new PerFieldAnalyzerWrapper(
                                    defaultAnalyzer
                                    , new Dictionary<string, Analyzer>()
                                    {
                                        { DocumentIdField, keywordAnalyzer },
                                        { idFieldName, keywordAnalyzer },
                                        { LuceneSpecialPrefix, keywordAnalyzer },
                                        { WhitespaceToken, keywordAnalyzer },
                                        { _x__xx_x__x_x___x_xxxxx_, keywordAnalyzer },
                                        { GroupClose, whitespaceAnalyzer },
                                        { FieldSuffix, whitespaceCommaAnalyzer },
                                        { BoostOperator, whitespaceCommaAnalyzer },
                                        { DescriptionFieldName, lowercaseKeywordAnalyzer },
                                        { PathFieldName, lowercaseKeywordAnalyzer },
                                        { DefaultSeparator, lowercaseKeywordAnalyzer }
                                    });

        IndexDeletionPolicy mainPolicy = new KeepOnlyLastCommitDeletionPolicy();
        snapshotPolicy = new SnapshotDeletionPolicy(mainPolicy);


        // get the owner file for this index. We can not modify an index with another client
        Guid ownerId = Guid.Empty;
        string ownerIdFile = Path.Combine(lockFolder, ownerFileName);
        // TryParse leaves ownerId as Guid.Empty when the file content is not a valid GUID.
        if( File.Exists( ownerIdFile ) )
        {

            using (var fs = new FileStream(ownerIdFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var sr = new StreamReader(fs))
                {
                    Guid.TryParse(sr.ReadToEnd(), out ownerId);
                }
            }

        }

        // A missing or unparsable owner file gets a fresh id, which is written back so the next
        // start reuses it.
        if ( !(File.Exists( ownerIdFile ) ) || (ownerId == Guid.Empty) )
        {
            ownerId = Guid.NewGuid();
            using (var fs = File.Create(ownerIdFile))
            {
               using( var sw = new StreamWriter(fs, Encoding.UTF8 ) )
                {
                    sw.WriteAsync(ownerId.ToString());
                }
            }

        }

        try
        {
            // Throws LockObtainFailedException when the write lock is already held, which leads to
            // the ownership check below.
            indexWriter = OpenWriter( directory, analyzer, snapshotPolicy, ownerId);
        }
        catch( LockObtainFailedException lockException )
        {
            // Without an owner id there is nothing to compare against GuidFilePath, so the failure
            // is logged and rethrown.
            if( ownerId == Guid.Empty )
            {
                logger._x____xxx__xx_xxxx_x(MessageFormatter.Format(DecodeString("ýÆÔ¡¬£¤þ\u008C\u0082\u0097\u009Fz)gewQIA\u001A(,o?.D\u0005\u0007\u0015ì§áç¼ÊÄÇÙÓ¯©úûµ\u0080\u009C\u009BÞhb`;WG\\X].l:4\u0005\r\u0017X", "æjÞ}r<F/\u0007")));
                throw;
            }
            // GuidFilePath records the id of the last writer that opened this index. A missing,
            // empty or matching id is treated as this client's own stale lock.
            if( File.Exists(GuidFilePath) )
            {
                Guid ownerOrLockId;
                using (var fs = new FileStream(GuidFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        Guid.TryParse(sr.ReadToEnd(), out ownerOrLockId);
                    }
                }

                // A different, non-empty id means another client holds the index, so the lock must
                // not be broken.
                if( (ownerOrLockId != Guid.Empty) && (ownerOrLockId != ownerId) )
                {
                   logger._x____xxx__xx_xxxx_x(MessageFormatter.Format(DecodeString("÷ÜÚß¦¹¢ø¶\u0088\u0089\u0091\u0083#}cqkC_\u0014R&i48;\u0016L\u001D\u0015õ¨â÷éÇÃ\u0092Ê¥¦¼¶´Ã\u0083\u009F\u009Ce\u007F.bnJ^TJ\u001F/)z{5\0\u001C\u001B^ëãçºÔÆÃÙÞ¯ë»·\u0084\u0082\u0096Û", "")));
                   throw; // mustnt overwrite file this client does not own
                }
            }

            logger.Error(MessageFormatter.Format(string.Concat(DecodeString("¾\u0096bc@tiEB\\\u007F!.\"08&\u0012\u0012\u001D\u000Fòäûõ\u0082ÊÑÂÙ\u00AD¸ýú´\u0086\u0083\u0099\u009Ene}}\u0001_]_I!k40\u000C\u0002N\u001C\u0012£îøêúÅÙÛÉ»éò", "p'«¯Æ\u0011\u0013lûj\u0088tp"), $"{directory}", DecodeString("¥\u00A0»²\u0083ïÉÛÚ¶¹½´\u008CÓ", ""), lockException.Message)));
            // Forcibly removes the write lock and retries once. An exception from this retry
            // leaves Initialize, because a sibling catch clause does not catch it, so hasError
            // stays unset and IsReady stays false.
            global::Lucene.Net.Index.IndexWriter.Unlock(directory);
            logger.Info(MessageFormatter.Format(string.Concat(DecodeString("ÔûöÿÆÙÂÞÊª¡\u00ADû\u0097\u0087\u009C\u0098\u009Dmhp;U[YC[e*:6\u0004H\u0006\u0018]àâàüÃÓÁÇÅãè", "g=-µJ!9¬@üzÚ"), $"{directory}", DecodeString("Ø,)Qcj@ACN(&(v)\u000BK\u0002\u000Bïäëðø\u0083ËÂ\u0098Ñ©¿¹º\u008EÇ", "\u007FaÒGÄÔ*3"))));
            indexWriter = OpenWriter( directory, analyzer, snapshotPolicy, ownerId);
        }
        catch (Exception ex)
        {
            // Any other open failure is recorded and ends Initialize with no searcher manager and
            // IsReady false.
            hasError = true;
            LastIndexError = ex;
            logger._x____xxx__xx_xxxx_x(MessageFormatter.Format(string.Concat(DecodeString("ù±¸¾ªÿ\u0085\u009F\u0091\u009Awc\u007F\u007F?OCP^:i'%7\u0011\t\u0001T¡\u0082ÊîþÁÛÆÐ¯©ôõ", "\u0001fÁ\u0093²Ýu"), $"{ex}")));
            return;
        }

        try
        {

            // Near-real-time searchers come from the writer. Passing false for applyAllDeletes
            // lets refreshed searchers skip buffered deletes, and the null factory gives default
            // IndexSearchers.
            searcherManager = new global::Lucene.Net.Search.SearcherManager(indexWriter, false, null);
            logger.Info(MessageFormatter.Format(DecodeString("àß\u00A0º¬¾\u0090\u0085\u0085\u0093\u009Edz/uoAJF\\$i", "|î_èeÜ\u008B¬")));
        }
        catch (Exception ex)
        {
            hasError = true;
            LastSearchError = ex;

            logger._x____xxx__xx_xxxx_x(MessageFormatter.Format(string.Concat(DecodeString("\u000B'.\u000C\u0018Q\u001B\rãìàòÌÎ\u0090ÄÛ¤¾°²Á\u0085\u008E\u0098\u009Cbia4\u0001\"jN^!;&0\u000F\tTU", ""), $"{ex}")));
            return;
        }

        IsReady = true;

        // These tasks start only once the index is ready. Nothing here awaits them or observes
        // their exceptions.
        Task.Run(RunSearchBenchmark);
        Task.Run( RunRefreshLoop);
        Task.Run( PeriodicCleanup);

    }


    /// <summary>
    /// These accessors return already-completed tasks over current field values and do no
    /// asynchronous work.
    /// </summary>
    public Task<string> GetIndexPathAsync()
    {
        return Task.FromResult(baseDirectory);
    }

    public Task<bool> IsRunningAsync2()
    {
        return Task.FromResult( IsReady );
    }


    public Task<bool> HasErrorAsync()
    {
        return Task.FromResult(hasError);
    }

    public Task<double> GetAverageSampleAsync()
    {
        return Task.FromResult(AverageSample);
    }

    /// <summary>
    /// The 250 MB RAM buffer delays flushing new segments, and the warmer readies merged segments
    /// before searchers see them. Constructing the IndexWriter takes the write lock, and the owner
    /// id is written only after that succeeds. That order keeps a failed open from overwriting
    /// another client's id in GuidFilePath. Passing null skips the write.
    /// </summary>
    IndexWriter OpenWriter(global::Lucene.Net.Store.Directory indexDirectory, Analyzer Analyzer2, 
                                     SnapshotDeletionPolicy deletionPolicy, Guid? ownerId)
    {
        var dir = indexDirectory;


        var indexWriterConfig = new IndexWriterConfig(LuceneVersion.LUCENE_48, Analyzer2);
        indexWriterConfig.RAMBufferSizeMB = 250.0;
        indexWriterConfig.MergedSegmentWarmer = new global::Lucene.Net.Index.SimpleMergedSegmentWarmer(InfoStream.Default);
        indexWriterConfig.IndexDeletionPolicy = deletionPolicy;
        var wr = new global::Lucene.Net.Index.IndexWriter( dir, indexWriterConfig );

        if (ownerId.HasValue)
        {
            System.IO.File.WriteAllText(GuidFilePath, ownerId.Value.ToString(), Encoding.UTF8);
        }

        logger.Info( MessageFormatter.Format(DecodeString("iIJPD\u001488,:\u0014M\u0017\tçèäòú\u008B", "\u0012\u0090\u0005xï#²s,_6LÕ")));
        return wr;
    }


    /// <summary>
    /// Closing the searcher manager first releases the readers it took from the writer, and closing
    /// the writer releases the write lock.
    /// </summary>
    public void Dispose()
    {

        // the following should ensure threads are aware we are shutting down
        searcherManager?.Dispose();
        indexWriter?.Dispose();

        IsReady = false;

        // Removing the id file means the next lock failure finds no recorded owner and may unlock
        // the index.
        if (System.IO.File.Exists(GuidFilePath))
        {
            System.IO.File.Delete(GuidFilePath);
        }

        // The analyzer and directory go last because the writer used both until it closed.
        analyzer?.Dispose();
        directory?.Dispose();

        logger.Info( MessageFormatter.Format(DecodeString("", "")));
        logger.Warning(MessageFormatter.Format(DecodeString("Úéÿ÷ò\u008CõËí×ä°þ\u008A±", "\u0086ª\u000CC0µ")));
        logger.Info( MessageFormatter.Format(DecodeString("êãØÑÎÇ?4-*#\u0018\u0011\u000E\u0007|urk`YVOD", "\u0098_¶)VÜ")));

    }




}
