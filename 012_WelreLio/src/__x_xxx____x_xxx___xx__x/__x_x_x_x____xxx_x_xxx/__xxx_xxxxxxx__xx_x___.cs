/*
 * Opens and owns a Lucene.Net 4.8 file-system index and exposes its state to callers. The
 * constructor only copies settings and dependencies. The initialization method then builds, in
 * order, the directory with its lock factory, a per-field analyzer, a snapshot deletion policy, an
 * ownership token, the IndexWriter and a SearcherManager over that writer. The token is read from
 * or written to a lock file in a separate folder, and CreateIndexWriter copies it into an owner
 * file inside the index; when the write lock is taken, that owner file decides whether to give up
 * or force the lock open. Failures are recorded in the corruption flag and exception fields
 * instead of being thrown, except on the lock paths, and Dispose closes everything in reverse
 * order and removes the owner file.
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
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;
using WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx;

public partial class __xxx_xxxxxxx__xx_x___ : ISearcher, IDisposable {
    private const int DefaultMaxHits = 10000;
    private const int DefaultBatchSize = 150;
    private const int DefaultRetryCount = 7;
    private const int MinimumThreshold = 24;
    private const int MaxAttempts = 5;
    /// <summary>
    /// Lucene version passed both to IndexWriterConfig and to the whitespace analyzer, so the index
    /// format and tokenizing behaviour follow this one value.
    /// </summary>
    public const LuceneVersion __x_xxxxxx_xx__xxxx_ = LuceneVersion.LUCENE_48;

    /// <summary>
    /// Owner file inside the index folder: CreateIndexWriter writes the current token here after
    /// the writer opens, the lock-failure path reads it, and Dispose deletes it.
    /// </summary>
    private string OwnerFilePath => Path.Combine(_indexPath,
        __x_x_xxxx__x____xx____._x__xxxx_xx_x__xx__x_xxx);

    private readonly WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x.ICoreBlobStore
        _blobStore;

    private readonly WelreLio._x__xx_____x____xx_xx_x_.IClientLogic _clientLogic;
    private readonly __x___xx_xxx_xxxx______x _helper;
    private readonly WelreLio._x__xx_____x____xx_xx_x_.INativeClientUtilities _nativeClientUtilities;

    private readonly WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_
        _pathProvider;

    private readonly WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx
        _appInfo;

    /// <summary>
    /// Opened in the initialization method and disposed last in Dispose, after the writer and
    /// analyzer that use it.
    /// </summary>
    private Lucene.Net.Store.Directory _indexDirectory;

    private readonly string _indexPath;

    private readonly string _lockFileFolder;

    /// <summary>
    /// Not readonly because it is built in the initialization method, not the constructor, from the
    /// application version.
    /// </summary>
    private string _lockFileName;

    private readonly
        WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x_xxx_x____x__xxx___
        _indexSettings;

    /// <summary>
    /// These flags are copied from the options once in the constructor and are not changed in this
    /// code.
    /// </summary>
    private bool _indexNotes;
    private bool _indexAttachments;
    private bool _indexWebContent;
    private bool _indexTypes;
    private bool _indexTags;
    private IndexWriter _indexWriter;
    private SearcherManager _searcherManager;
    /// <summary>
    /// Wraps a keep-only-last-commit policy so that a snapshotted commit's files survive later
    /// commits until the snapshot is released.
    /// </summary>
    private SnapshotDeletionPolicy _snapshotPolicy;
    private ISearchResultAccessControlFilter _accessControlFilter;
    private _____xx____xx_xxx_xx_x _indexContext;

    private Analyzer _analyzer;

    public List<string> ___xx_____x_x_x_x_xxxxxx { get; } = new();

    private const bool UseThrottling = true;
    private const double ThrottleFactor = 6;
    private const int MinDelay = 50;
    private const int MaxSampleCount = 250;
    private const int MaxDelay = 1000;
    private const int MonitorInterval = 60000;
    private long _operationCount;
    private long _totalElapsed;
    private long _lastElapsed;
    private readonly List<long> _durations = new();

    /// <summary>
    /// Returns 0 when no durations have been recorded, because Enumerable.Average throws on an
    /// empty sequence.
    /// </summary>
    private double AverageDuration => _durations.Count > 0 ? _durations.Average() : 0;

    private const int TimerInterval = 5000;
    private bool _timerRunning;
    private System.Timers.Timer? _timer;

    private string StatusPath => _indexPath +
                                 Unscramble("{!$% ,", "ÂúÇ³P>\u0008v\u0090õ0iÍ");

    private bool _isBusy;


    private readonly object _syncLock = new();
    private readonly object _stateLock = new();
    private readonly string _patternText = Unscramble("\u0010\0|\u0011''>\u000BY_A¿ÍÝÞÝçýÊó\u008B\u009Fû\u0085\u0093", "°ºC\u0089`");

    /// <summary>
    /// Each read of this property constructs a new Regex with RegexOptions.Compiled from the stored
    /// pattern text; nothing keeps the instance between reads.
    /// </summary>
    private System.Text.RegularExpressions.Regex PatternRegex =>
        new(_patternText, RegexOptions.Compiled);

    private bool _isPaused;
    /// <summary>
    /// Set in the constructor to the configured value but never below MinimumThreshold.
    /// </summary>
    private int _threshold;
    private int _counter;


    private int _lastCount = -1;
    private DateTime _lastCheckTime = DateTime.MinValue;
    private DateTime _lastRunTime = DateTime.MinValue;
    private TimeSpan _lastDuration = TimeSpan.Zero;

    /// <summary>
    /// True until the initialization method has created both the writer and the searcher manager,
    /// and again after Dispose.
    /// </summary>
    private bool IsNotReady => !_isInitialized;

    public bool _xxx__x__x_xxxx_x____x_ => true;


    /// <summary>
    /// Guid.Parse runs during construction, so the unscrambled text must be a valid Guid or the
    /// constructor throws FormatException.
    /// </summary>
    private readonly HashSet<Guid> _excludedIds = new()
        { Guid.Parse(Unscramble("ln!y@\u001FT\u000Bmr(7:N^DM\u001E«ìñý\u0093\u0084\u0084Õ\u008B¤¯äîÓÙ\u008AÏ\u0099", "*çh\u008DV\u008Boe)@\u008CËxë")) };

    private readonly List<string> _fieldNames = new()
    {
        _xxx_xx_xx__x_x__xx__x, _xx__x____x_____x__xxx_, _xxxx_x_xx_xx_xx_x, __x__xx_x_x___xxxxx_xx__,
        __xxxx_x__xx_x_x___xxx__, __x_x_____xx_____x_xxx, __xxxxx_x__x__xxxxxxx__x, _______xxx_xxx___x_xx_,
        _x_xx_____xxx__x__x_x_xx, _xxxxx______xx_x_xxxxxxx, _x__xx___xxxxx_x_xxxx_x, _x__xxx_xx_xxx__x____x__,
        __x__xxxx____xxxxx, _____xxxx_x___x_xx__xxx, __xxx___x__xx_xx__xxx_x_, _xx__xx_________xxxx__xx,
        __x____x__xx__xxxxxx_, _xx_x_xxxx_x__x___xx___
    };

    private readonly WelreLio._x_x_xxx__x____x_xx_xx._x__x_x________xx__x__<Guid> _pendingIds = new();

    private readonly WelreLio._x_x_xxx__x____x_xx_xx._x__x_x________xx__x__<Guid> _processingIds = new();

    /// <summary>
    /// Becomes true only on the last step of a fully successful initialization; every early return
    /// leaves it false.
    /// </summary>
    private bool _isInitialized;

    /// <summary>
    /// Set when opening the writer or the searcher manager fails with a non-lock error; the
    /// matching exception field keeps the cause.
    /// </summary>
    private bool _isCorrupted;
    private Exception? _writerException;
    private Exception? _searcherException;

    private readonly TimeSpan _throttleInterval =
        TimeSpan.FromMinutes(5);


    private readonly ConcurrentDictionary<Guid, DateTime> _lastUpdated = new();
    private readonly ConcurrentDictionary<Guid, CancellationTokenSource> _cancellationSources = new();
    private readonly ConcurrentDictionary<Guid, Guid> _idMap = new();

    /// <summary>
    /// Only stores references and copies settings from the options; no file or index work happens
    /// until the initialization method is called.
    /// </summary>
    public __xxx_xxxxxxx__xx_x___(WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x.ICoreBlobStore
            blobStore,
        WelreLio._xxxxx_xxxx__x_xx____x._x___xx_x__x____x___x_x_ options,
        WelreLio._x__xx_____x____xx_xx_x_.IClientLogic clientLogic, __x___xx_xxx_xxxx______x
            helper,
        ISearchResultAccessControlFilter accessControlFilter,
        WelreLio._x__xx_____x____xx_xx_x_.INativeClientUtilities nativeClientUtilities,
        WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_
            pathProvider,
        WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx
            appInfo)
    {
        _blobStore = blobStore;
        _clientLogic = clientLogic;
        _helper = helper;
        _nativeClientUtilities = nativeClientUtilities;
        _appInfo = appInfo;
        _accessControlFilter = accessControlFilter;


        _indexPath = options._xxx__xx__x__x__x_xxxx;
        // The lock file lives in this provider-supplied folder, apart from the index folder that
        // holds the owner file.
        _lockFileFolder = pathProvider._xx__x___x_x_x_x___xx_();
        _indexSettings = options._xxx_xxx_xx_x___x_xxxxx_;

        _indexNotes = options._xx_x_x__x__xx_x_xxxxxxx;
        _indexAttachments = options._xxx___xx____x_xx_x_xx_;
        _indexWebContent = options._x_x_xxxxx___x_____xx_xx;
        _indexTypes = options.____xxx_____xx_x_xx___xx;
        _indexTags = options.__x__xx_____x_xx__x__xx_;
        // For example, a configured value of 10 gives 24 and a value of 100 stays 100.
        _threshold = Math.Max(
            options._x__xxx_x_xxxxxx_xxx___, MinimumThreshold);
    }

    /// <summary>
    /// Must run before any index work. It rebuilds the directory, analyzers, writer and searcher,
    /// so fields from a previous call are replaced, not disposed. Failures while opening end in an
    /// early return with the flags set, while a foreign owner or a failed retry after a forced
    /// unlock throws to the caller.
    /// </summary>
    public void _xx__x_x_x_xx___x_x_x_(_____xx____xx_xxx_xx_x context)
    {
        // The major and minor version numbers are part of the name, so builds differing in either
        // use separate lock files and separate tokens.
        _lockFileName = Unscramble("ï´¢·¾\u0091\u009A¹\u0099\u009AcuCiK]UEw!\u0013%", "µ\u00871¨¸´²\u0003\u008EÎ®\u007F¤}\u00ADT") +
                        $"{_appInfo._x_x________xx_x_xx___.Major}" + Unscramble("'", "!\u000EB\u0098\t") +
                        $"{_appInfo._x_x________xx_x_xx___.Minor}" + Unscramble("'doj", "á6e\u008Be\u0016");

        _indexContext = context;

        // Set corruption flags to false
        _isCorrupted = false;
        // Cleared at the start so that a repeated call reports not-ready until this run succeeds.
        _isInitialized = false;

        // Initialize exceptions to null
        _writerException = null;
        _searcherException = null;

        // Create directory
        _indexDirectory = FSDirectory.Open(_indexPath);

        // Configure lock factory
        var lockFactory = (FSLockFactory)(!_nativeClientUtilities._x_xx_x_x_x_____x_xx(_indexPath)
            ? new NativeFSLockFactory()
            : new SimpleFSLockFactory());

        // NativeFSLockFactory is used when the utility check on the index path returns false,
        // SimpleFSLockFactory when it returns true; the cast gives both branches the common
        // FSLockFactory type.
        _indexDirectory.SetLockFactory(lockFactory);

        // Create analyzers
        Analyzer domainAnalyzer = new _xx_____xx_xx_xx_x__x_();
        Analyzer keywordAnalyzer = new KeywordAnalyzer(); // Exact matches
        // WhitespaceAnalyzer splits only on whitespace and does not lowercase, so terms in fields
        // mapped to it must match case and punctuation exactly.
        Analyzer standardAnalyzer = new WhitespaceAnalyzer(__x_xxxxxx_xx__xxxx_);
        Analyzer snowballAnalyzer =
            new __xx_xx___xxx_____x__x_();
        Analyzer standardAnalyzer2 = new _x__x____x_x_x__xx_x_x_x();

        // Map fields to analyzers
        _analyzer = new PerFieldAnalyzerWrapper(domainAnalyzer,
            new Dictionary<string, Analyzer>
            {
                [_xxx_xx_xx__x_x__xx__x] = keywordAnalyzer,
                [_xxxx_x_xx_xx_xx_x] = keywordAnalyzer,
                [_xx__xx_________xxxx__xx] = keywordAnalyzer,
                [_xx_x_xxxx_x__x___xx___] = keywordAnalyzer,
                [_x__xx___xxxxx_x_xxxx_x] = keywordAnalyzer,
                [__x__xxxx____xxxxx] = standardAnalyzer,
                [_xx__xxxx_xxx____xxxxxx_] = standardAnalyzer2,
                [___x_xx__x_xxx__xx___xxx] = standardAnalyzer2,
                [__x__xx_x_x___xxxxx_xx__] = snowballAnalyzer,
                [_xxxxx______xx_x_xxxxxxx] = snowballAnalyzer,
                [_xx_xxxx___xx_x_____x__x] = snowballAnalyzer
            });

        // Snapshot policy for backups
        IndexDeletionPolicy indexDeletionPolicy = new KeepOnlyLastCommitDeletionPolicy();
        // Only the latest commit is kept on disk unless a snapshot holds an older one.
        _snapshotPolicy = new SnapshotDeletionPolicy(indexDeletionPolicy);

        // === LOCK MANAGEMENT ===
        Guid ownershipToken = Guid.Empty;
        var lockFilePath = Path.Combine(_lockFileFolder, _lockFileName);

        // Read existing token if file exists
        if (File.Exists(lockFilePath))
        {
            // TryParse leaves the token as Guid.Empty when the file content is not a Guid, which
            // the next check treats like a missing file.
            using var fs = new FileStream(lockFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            using var reader = new StreamReader(fs);
            Guid.TryParse(reader.ReadToEnd(), out ownershipToken);
        }

        // Only create new token if no valid existing token
        if (!File.Exists(lockFilePath) || ownershipToken == Guid.Empty)
        {
            // A new token is made and saved when the lock file is missing or empty or its content
            // does not parse, so a valid existing token is reused across runs.
            ownershipToken = Guid.NewGuid();
            using var fs = File.Create(lockFilePath);
            using var writer = new StreamWriter(fs, Encoding.UTF8);
            writer.WriteAsync(ownershipToken.ToString());
        }

        // Initialize writer with ownership
        try
        {
            // Opening the writer takes Lucene's write lock; LockObtainFailedException means
            // another writer or a stale lock holds it.
            _indexWriter =
                CreateIndexWriter(_indexDirectory, _analyzer,
                    _snapshotPolicy, ownershipToken);
        }
        catch (LockObtainFailedException ex)
        {
            if (ownershipToken == Guid.Empty)
            {
                _x_xx_x__xxxx______x_x_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                        Unscramble(
                            "¹\u0082\u0098\u009Dc~g;KGTRFe;!3\u0015\r\u001DV\u0014à«ûê\u0080ÉÛÙÐã¥£ø¶\u0088\u009B\u0095\u0097jn?8HOAX\u001B,&$w+\u000B\0\u001C\u0019ê¨æøùÁÓ\u009C", 
                            "øã[±"), Array.Empty<object>()), 314);
                throw;
            }

            // Check existing lock status
            if (File.Exists(OwnerFilePath))
            {
                // Stays Guid.Empty when the owner file does not parse.
                Guid existingOwner;
                using (var fs = new FileStream(OwnerFilePath, FileMode.Open, FileAccess.Read,
                           FileShare.Read))
                using (var reader = new StreamReader(fs))
                {
                    Guid.TryParse(reader.ReadToEnd(), out existingOwner);
                }

                // A different non-empty token means another owner holds the index, so the lock is
                // not forced and the original exception is rethrown with its stack trace.
                if (existingOwner != Guid.Empty && existingOwner != ownershipToken)
                {
                    _x_xx_x__xxxx______x_x_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                            Unscramble(
                                "î·£°¿\u0092\u009BÏ\u009F\u0093aik:VZFBX6k;=@\u0003\u0001\u0010\u000F£äþì¿ËÌÀØªé£²¿\u0097\u008F\u009BÚkgtrf\u0005[AS5-=v4\0ER.éëâµòÌÞ\u0091ÍÑª¢·°Â\u0080\u009E\u0093\u009B~#", 
                                "M\u00ADíÕ\u0099×\u000BT"), Array.Empty<object>()), 332);
                    throw;
                }
            }

            // Reached when the owner file is missing, unreadable or holds this process's own
            // token, so the lock is treated as left behind and released by force.
            _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    Unscramble(
                        "³ñõûÌÖà­Ó\"M\u008C¯L\u009DëèÉ\u008Dæ 3QUaÚ£ä²U/Y©Û<%2!\0!\"ó¶Â°¶²¨n9p6]¸ÝÁ½¡#AüÐáåïë¾gkJfh·¨¬ÁÈæê½Vãæá4ä×<Pt&×0?\"+×ÄÌ¶¨×iAE/0\v®|\u00034_1/-=æò7ÏÓ ·½÷÷ù¿Á~_æ·@ÓîÕ\\a)iÛ§EÓª", 
                        "ø}»öäë") + $"{_indexDirectory}" +
                    Unscramble("¥\u00A0»²\u0083ïÉÛÚ¶¹½´\u008CÓ", "¥dß\u009Dþ6XÎ") + ex.Message, Array.Empty<object>()), 337);
            // Removes the write lock regardless of who holds it, which is why the owner check
            // above must reject a foreign token first.
            Lucene.Net.Index.IndexWriter.Unlock(_indexDirectory);
            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
                ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    Unscramble("×®°¦¶¨¦®±²ÞÉáêØÏÛÜÞÖàŵë¼¦¥\u00AD\u009CÈwG5:\t2DJ<!\v#¤¥³«²¡D¨dPf?>'T2I7\u001dæÌå²êÕ®¼°È@¸xÅÏ¦Ø", "ÆÕÓâ¼ÉÊ¿óÙ") +
                    $"{_indexDirectory}" +
                    Unscramble("©¼¹áÓÚÐÑ³¾¸¶¸Æ\u0099\u009BÛsx~{zCI\u0014Z1i>8,\u0008\r\u001FT", "\u009F»Åj}²ÜW\u0012"),
                    Array.Empty<object>()), 339);
            // Single retry. An exception thrown here is not caught by the catch clause below,
            // because exceptions from inside a catch block skip its sibling catch clauses and go
            // to the caller.
            _indexWriter =
                CreateIndexWriter(_indexDirectory, _analyzer,
                    _snapshotPolicy, ownershipToken);
        }
        catch (Exception ex)
        {
            // Any non-lock failure while opening the writer is recorded and the method returns
            // without a searcher manager, leaving the instance not initialized.
            _isCorrupted = true;
            _writerException = ex;


            _x_xx_x__xxxx______x_x_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
                ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    Unscramble("ì\u008Bb\u008AvQï?ÌÛØÔâÎÄîîÜàÐÂäÚÌ!é¿·§]®¼³!¡³«µ.^+g´ÚKÎÒ¯¥ÊÀÌ´\u0082tdz~ÈÜêíó·Ç/+k4j¨ãðâìê´<«[lªçêÞÚÐÊãÜ7,æÍßå±\u0090Ù¿ó×êÝ%{xmòÓáßÉºùù\t$%¦-;5a|t¯Ý<\\Iusù\u009FÓõø¶î²:", "\u008AOXÆS\u001Aª") +
                    $"{ex}", Array.Empty<object>()), 348);

            return;
        }

        // === SEARCHER SETUP ===
        try
        {
            // Near-real-time searcher manager opened from the writer itself, so refreshed
            // searchers see uncommitted changes; applyAllDeletes is false and a null factory means
            // default IndexSearcher instances.
            _searcherManager = new SearcherManager(_indexWriter, false, null);
            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
                ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("ß±",
                    "Çr\u0018\u009AIÝ'º"), Array.Empty<object>()), 358);
        }
        catch (Exception ex)
        {
            // The writer stays open in this case, but the instance remains not initialized.
            _isCorrupted = true;
            _searcherException = ex;


            _x_xx_x__xxxx______x_x_._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
                ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    Unscramble("9ñøþê¿ÅßÑÚ¶\u00A0¾°þ\u0096\u0089\u0092\u0088aa0z\u007FKMT_3fo\\\u0018\u001C\u0008\u0017\tôîáû¦\u0083", "4M\u0007ó") +
                    $"{ex}", Array.Empty<object>()), 364);
            return;
        }

        // === SUCCESS ===
        _isInitialized = true;

        // Start background tasks
        Task.Run(_xxx__xx_xxxxxxxx_x_x_x);
        // The three background tasks start only after full success and are not awaited, so the
        // method returns while they run.
        Task.Run(___xx_xxxxxx___x__x_xx_x);
        Task.Run(_x_____x__x___x_xxxxxxx_);
    }

    /// <summary>
    /// Wrap current field values in completed tasks; no work runs asynchronously.
    /// </summary>
    public Task<string> _xxxxx_xxx___xxxxx______()
    {
        return Task.FromResult(_indexPath);
    }

    public Task<bool> ___x_xxx_x_x_xxx__xx__()
    {
        return Task.FromResult(_isInitialized);
    }

    public Task<bool> _xxxxx__x__xx__x_xx_x___()
    {
        return Task.FromResult(_isCorrupted);
    }

    /// <summary>
    /// XOR is its own inverse, so the same call both scrambles and restores text. The key's first
    /// four characters are added into one char value, wrapping above 65535, and the key must have
    /// at least four characters or indexing throws IndexOutOfRangeException. Character i is XORed
    /// with (numKey + 7*i) % 255, a mask in 0 to 254; for example, a key sum of 300 gives masks 45,
    /// 52 and 59 for the first three characters.
    /// </summary>
    private static string Unscramble(string sValue, string sKey)
    {
        var numKey = (char)(sKey[0] + sKey[1] + sKey[2] + sKey[3]);
        var chars = sValue.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (numKey + i * 7) % 255);
        return new string(chars);
    }

    public Task<double> ____x_x___xx______x____x()
    {
        return Task.FromResult(AverageDuration);
    }

    /// <summary>
    /// Builds a writer with a 250 MB RAM buffer before segments are flushed, a warmer that preloads
    /// newly merged segments, and the given snapshot policy. A null token skips the owner file
    /// write.
    /// </summary>
    private IndexWriter CreateIndexWriter(
        Lucene.Net.Store.Directory indexDirectory, Analyzer analyzer,
        SnapshotDeletionPolicy snapshotPolicy, Guid? ownershipToken)
    {
        var directory = indexDirectory;
        var indexConfig = new IndexWriterConfig(__x_xxxxxx_xx__xxxx_, analyzer)
        {
            RAMBufferSizeMB = 250,
            MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default),
            IndexDeletionPolicy = snapshotPolicy
        };

        // The owner file is written only after this constructor has acquired the write lock, so a
        // failed open never overwrites another owner's token.
        var writer = new IndexWriter(directory, indexConfig);
        if (ownershipToken.HasValue)
            File.WriteAllText(OwnerFilePath, ownershipToken.Value.ToString(),
                Encoding.UTF8);

        _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
            ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("Û÷ÄÂÖâÎª¾´ªÿ\u0085\u009F\u0091\u009Awou6", "H\u0002ðWXª·³"), Array.Empty<object>()), 415);
        return writer;
    }

    /// <summary>
    /// Closes the searcher manager before the writer its readers come from, then removes the owner
    /// file so the next start does not see this token as a current owner. The null-conditional
    /// calls let Dispose run even when initialization stopped early.
    /// </summary>
    public void Dispose()
    {
        _searcherManager?.Dispose();
        // Disposing an IndexWriter in Lucene.Net 4.8 commits pending changes and releases the
        // write lock.
        _indexWriter?.Dispose();
        _isInitialized = false;
        if (File.Exists(OwnerFilePath))
            File.Delete(OwnerFilePath);
        _analyzer?.Dispose();
        // Disposed last because the writer and searcher read from it until they are closed.
        _indexDirectory?.Dispose();

        _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
            ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("Æ>7,%\"\u001B\u0010\t\u0006\u007FtmjcXQNG¼µ²«\u00A0", "DYìq6¹Ó{s±Ma\u009AZ\u009E"), System.Array.Empty<object>()), 433);

        _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
            ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("óèÙóåæå\u009C\u008C¦", "X\u0011b\u000B\u000BíÝÖ"), System.Array.Empty<object>()), 434);

        _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__
            ._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("Òï\u0083¾¼ÅÐÅç159C\u0015=Ba¯\u0080\u0085}pPx|²", "\u00ADxî Aù\u0004:§§"), System.Array.Empty<object>()), 435);
    }
}
