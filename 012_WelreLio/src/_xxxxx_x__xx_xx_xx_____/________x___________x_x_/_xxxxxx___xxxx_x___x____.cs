/*
 * Opens and manages a file-system Lucene index for searching, and wraps its state in
 * task-returning accessors. Construction only stores dependencies and copies settings. The startup
 * method then builds per-field analyzers and reads or creates a GUID id file in the configuration
 * folder. It opens an IndexWriter, retrying once after a forced unlock when the lock is taken, and
 * then a SearcherManager over that writer. Background tasks start only when both steps succeed;
 * otherwise the failure flag and the captured exception record what went wrong. Dispose closes the
 * manager, writer, analyzer and directory and deletes the id copy kept in the index folder.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Text.RegularExpressions;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio._xxxxx_x__xx_xx_xx_____.________x___________x_x_;

public partial class _xxxxxx___xxxx_x___x____ : ISearcher, IDisposable
{
    /// <summary>
    /// Id file inside the index folder, separate from the one in the configuration folder.
    /// CreateIndexWriter writes it, the lock-failure path in startup reads it, and Dispose deletes
    /// it.
    /// </summary>
    private string IndexIdFilePath => Path.Combine(_indexPath, _x_xxx___x_x_x_x__xxx__x._xxxxxxxx_x__x_x_x__xx_x);


    private const int LargeBatchSize  = 10000;
    private const int SmallBatchSize  = 150;
    private const int RetentionDays  = 7;
    private const int MinReturnedResults  = 24;
    private const int RetryCount  = 5;
    /// <summary>
    /// Lucene version shared by the writer configuration and the whitespace analyzer, so indexing
    /// and analysis agree on version-dependent behavior.
    /// </summary>
    public const LuceneVersion _xxx__xx_x__x_______x__ = LuceneVersion.LUCENE_48;

    /// <summary>
    /// Returns 0 for an empty list because Enumerable.Average throws InvalidOperationException on
    /// an empty sequence.
    /// </summary>
    double AverageDuration => _durations.Count > 0 ? _durations.Average() : 0;

    private string TempPath => this._indexPath + DecodeText("ôÜ§\u00A0§©", "");

    /// <summary>
    /// Builds a new Regex from _filterPattern on every read, so each access pays the compile cost
    /// of RegexOptions.Compiled again.
    /// </summary>
    Regex FilterRegex => new Regex(_filterPattern, RegexOptions.Compiled);

    bool IsNotReady => !this._isReady;

    public bool
        __xxx_xx_xx_x_xxx_x_xx_x => true;

    private ICoreBlobStore
        _blobStore;

    private IClientLogic
        _clientLogic;

    private _x_xx_x____xxx___xx_xxx_
        _searchConfiguration;

    /// <summary>
    /// Seeded with one GUID parsed from decoded text; Guid.Parse throws FormatException if that
    /// text is not a GUID, which would abort construction of the instance.
    /// </summary>
    private HashSet<Guid>
        _excludedIds = new() { Guid.Parse(DecodeText("FH\u0007SZq*awT\u000E\r\u0010P°¾§ø\u008DÆËÓ\u008Dîþ³í¾\u0085ÚÀÉ2o(|", "Ã3WÓ\u000E\u0007'")) };

    private INativeClientUtilities
        _nativeUtilities;

    private string
        _indexPath;

    private
        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.
        ____x__x__x_xxxxxxxx_x_x
        _searchSettings;

    private string
        _configurationFolder;

    private string
        _indexIdFileName;

    private bool
        _configOption1,
        _configOption2,
        _configOption3,
        _configOption4,
        _configOption5;

    private IndexWriter
        _indexWriter;

    private SearcherManager
        _searcherManager;

    private SnapshotDeletionPolicy
        _snapshotPolicy;

    private ISearchResultAccessControlFilter
        _accessControlFilter;

    private __xx_x_xx__x_xxx___x
        _startupContext;

    private __x_xxxxx_xxxx__x_x_
        _folderProvider;

    private WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x
        _appInfo;

    private long
        _counterA,
        _counterB,
        _counterC;

    private System.Timers.Timer
        _timer;

    private Analyzer
        _analyzer;

    private Lucene.Net.Store.Directory
        _indexDirectory;

    private bool
        _stateFlagA,
        _stateFlagB,
        _stateFlagC;

    public List<string>
        __x__xxxx___xxxxxx_xx_x_ { get; } = new();
    private int
        _maxReturnedResults,
        _pendingCount,
        _lastIndex = -1;
    private bool
        _isReady,
        _hasFailed;
    private Exception
        _writerError,
        _readerError;
    private DateTime
        _lastRunTime = DateTime.MinValue,
        _lastCheckTime = DateTime.MinValue;
    private TimeSpan
        _lastDuration = TimeSpan.Zero;

    private const bool DefaultFlag = true;
    private const double Factor = 6;
    private const int SmallLimit = 50,
                      RamBufferSizeMB = 250,
                      MediumLimit = 1000,
                      OneMinuteMs = 60000;

    private List<long> _durations = new();

    private readonly object
        _syncRoot = new(),
        _statsLock = new();

    private string
        _filterPattern = DecodeText("ÍÓÉ¦quLu7\r\u0013\t{\u000F\u000C3\u0019\u000F\u0018%=-©Ûý", "");

    private const int FiveSecondsMs = 5000;

    private List<string> _fieldNames = new() {
        ___xx_x_xx__xx___,
        _xx_xxxxxx_x___xx__x___x,
        _xxx___xx___xx_xx_x_x,
        __x_xxxxx_xx_xxxxxx_x_x,
        ___x___x_x_x____xx__x_,
        ___xxxxx___xx_xx_xxx__x_,
        __xx___x_x_x__x___xxx__,
        _x__x_xx_x__xxxxxxx__xx,
        __xxxx__xx_xx_x_xx_xx__x,
        __xx_xxxxx__xx__x_xx_,
        _x_xx_______xx_x__x_xx_,
        _xx_xxx____xx_xx__x_x,
        _xx_____x____xxxxx__xx_,
        _xxx_xx___x__x_x_x__x_xx,
        _x_xxxx_xxx_xx___xxxxx_,
        _____xxxxx_x__x_xxx_x_x,
        _xxx_x_x_x___x__x_xxx_x_,
        _x__xx__x____xx_____x_
    };

    private _x_____x___x_xxx__x___xx<Guid> _queuedIds = new();
    private _x_____x___x_xxx__x___xx<Guid> _activeIds = new();
    private readonly TimeSpan _retentionSpan = TimeSpan.FromMinutes(5);
    private ConcurrentDictionary<Guid, DateTime> _timestamps = new();
    private ConcurrentDictionary<Guid, CancellationTokenSource> _cancellationSources = new();
    private ConcurrentDictionary<Guid, Guid> _idMap = new();


    #region Logger

    private static readonly ILogger Logger;

    #endregion Logger

    #region Construct

    /// <summary>
    /// Stores dependencies and copies configuration values only; the index is not opened here, so
    /// the startup method must run before any index access.
    /// </summary>
    public _xxxxxx___xxxx_x___x____(
        ICoreBlobStore blobStore
        , WelreLio._xxx_____xx_x_x_xx__x._x____x_xxx_x__x____xx_x configuration
        , IClientLogic clientLogic
        , _x_xx_x____xxx___xx_xxx_ searchConfiguration
        , ISearchResultAccessControlFilter accessControlFilter
        , INativeClientUtilities nativeUtilities
        , __x_xxxxx_xxxx__x_x_ folderProvider
        , WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x appInfo)
    {
        _blobStore = blobStore;
        _clientLogic = clientLogic;
        _searchConfiguration = searchConfiguration;
        _nativeUtilities = nativeUtilities;
        _appInfo = appInfo;
        _accessControlFilter = accessControlFilter;

        this._indexPath = configuration.___x____xxx___xx__x__xx;
        this._configurationFolder = folderProvider._x_x_x_xxxx_xxxxx__xxxx_();

        this._searchSettings = configuration._x_xxxxxx_x__x__x_x_x__;
        this._configOption1 = configuration._____xx____x_xxxx_x___;
        this._configOption2 = configuration.__x_x__xx___x__x___x_x_;
        this._configOption3 = configuration.___x_x_xxx_x_xxx_xx_x__x;
        this._configOption4 = configuration.__x_xx_x_x_x_x_xxx___x;
        this._configOption5 = configuration.___x__xx_x_xx___x_xxx;

        // Floors the result cap at MinReturnedResults: a configured 10 becomes 24, while a
        // configured 100 stays 100.
        this._maxReturnedResults = Math.Max(configuration.__x_xxxxx_xx_xx_xx_x___, MinReturnedResults);  // MaxReturnedResults
    } // func

    #endregion Construct

    /// <summary>
    /// Startup entry point. The id file name embeds the application's Major and Minor version
    /// numbers, so a change to either looks up a different file and yields a fresh id. Flags and
    /// errors are reset first so that a repeated call reports only its own outcome.
    /// </summary>
    public void __xxxx___x_x____xx_x__(__xx_x_xx__x_xxx___x context)
    {
        this._indexIdFileName = DecodeText("ÁêðÅÈÇÈ\u008B§´²¦²\u009E\u009A\u008Eg{YsAS", "ïð²ýDíiT") + $"{_appInfo._x__xxxx_xxxxx__x_x__.Major}" + DecodeText("ï", "_í\u000Ci\"Ñº\u0005MU") + $"{_appInfo._x__xxxx_xxxxx__x_x__.Minor}" + DecodeText("\u00ADþéì", "Âý\u0011±1Ö~");
        this._startupContext = context;
        this._hasFailed = false;
        this._isReady = false;
        this._writerError = null;
        this._readerError = null;

        // The utility's result picks the lock factory. When it returns false, NativeFSLockFactory
        // uses OS file locks; otherwise SimpleFSLockFactory treats the mere presence of the lock
        // file as held.
        this._indexDirectory = Lucene.Net.Store.FSDirectory.Open(this._indexPath);
        this._indexDirectory.SetLockFactory(
            !_nativeUtilities._x_x_x_x_xx_xx__xx_x_xx(this._indexPath)
            ? new Lucene.Net.Store.NativeFSLockFactory()
            : new Lucene.Net.Store.SimpleFSLockFactory());

        Analyzer defaultAnalyzer = new _xxx_____x___xx_x___x_();
        Analyzer keywordAnalyzer = new KeywordAnalyzer();
        Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(_xxx__xx_x__x_______x__);
        Analyzer textAnalyzer = new _xxx_x_x_____x_xxx_xx_x();
        Analyzer secondaryAnalyzer = new ___x_x_xx__x_____x__x_();

        // Fields missing from the dictionary fall back to the first argument. Keyword fields are
        // indexed as a single unsplit token, and the whitespace field splits only on spaces.
        this._analyzer = new PerFieldAnalyzerWrapper(defaultAnalyzer, // This is the default analyzer.
            new Dictionary<string, Analyzer>
            {
                // KeywordAnalyzer
                [___xx_x_xx__xx___] = keywordAnalyzer,
        [_xxx___xx___xx_xx_x_x] = keywordAnalyzer,
        [_____xxxxx_x__x_xxx_x_x] = keywordAnalyzer,
        [_x__xx__x____xx_____x_] = keywordAnalyzer,
        [_x_xx_______xx_x__x_xx_] = keywordAnalyzer,

        // WhitespaceAnalyzer
        [_xx_____x____xxxxx__xx_] = whitespaceAnalyzer,

        [__xxxx___x_x_xx____xx_x_] = secondaryAnalyzer,
        [_x_xxx___x___xxxxxxx__xx] = secondaryAnalyzer,

        [__x_xxxxx_xx_xxxxxx_x_x] = textAnalyzer,
        [__xx_xxxxx__xx__x_xx_] = textAnalyzer,
        [____x__xxxxx__x_xx_x__xx] = textAnalyzer
            });


        // **************************************************************************************
        // Open index
        // **************************************************************************************
        // Only the last commit is kept.
        var deletionPolicy = new KeepOnlyLastCommitDeletionPolicy();
        // The snapshot wrapper lets a caller pin the current commit while the inner policy
        // otherwise deletes every older commit.
        this._snapshotPolicy = new SnapshotDeletionPolicy(deletionPolicy);

        // TryParse leaves Guid.Empty when the file content is not a GUID, and that value sends
        // control into the regeneration branch below.
        Guid indexId = Guid.Empty;
        string idFilePath = Path.Combine(this._configurationFolder, this._indexIdFileName);

        if (File.Exists(idFilePath))
        {
            using (FileStream stream = new(idFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (StreamReader reader = new(stream))
                Guid.TryParse(reader.ReadToEnd(), out indexId);
        } // -> read

        // In the first version the file did not exist. So we create it.
        if (!File.Exists(idFilePath) || indexId == Guid.Empty)
        {
            // Reached when the file is missing or unparsable, so indexId is non-empty from here
            // on.
            indexId = Guid.NewGuid();
            using (FileStream stream = File.Create(idFilePath))
            using (StreamWriter writer = new(stream, Encoding.UTF8))
                writer.WriteAsync(indexId.ToString());
        } // if

        // Unlock directory: Unlock might succeed if it detects that the lock was obtained by this very instance
        // It also might happen that an IndexWriter wasn't properly closed on exit. Then the directory might be stuck with an active write.lock.
        // Obviously this can only be true when there's no other IndexWriter open
        try
        {
            // Besides opening the writer, CreateIndexWriter copies indexId into the index-folder
            // id file.
            this._indexWriter = this.CreateIndexWriter(this._indexDirectory, this._analyzer, this._snapshotPolicy, indexId);
        }
        catch (LockObtainFailedException lockException)
        {
            if (indexId == Guid.Empty)
            {
                Logger._x_xxx_xx__x__x____x___x(
                    ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                        DecodeText("[`vCB]F\u001C*$5='F\u001A\u0006\u0012öìâ·÷Á\u008CÚÉá¦ºº±Ä\u0084\u0080ÙhfywqMO\u001C\u0019\u0017.\"9|\r\u0005\u0005X\nèáûøÉ\u0089ÙÙÚ\u00A0´ý", "AbB؞Ҳᕝ")));
                throw;
            }

            // Guards the forced unlock. If the index folder holds a different non-empty id, the
            // lock exception is rethrown. For example, config id A with stored id B rethrows,
            // whereas stored id A, an unreadable file or a missing file all proceed to unlock.
            if (File.Exists(this.IndexIdFilePath))
            {
                Guid storedId;
                using (FileStream stream = new(this.IndexIdFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader reader = new(stream))
                    Guid.TryParse(reader.ReadToEnd(), out storedId);

                if (storedId != Guid.Empty && storedId != indexId)
                {
                    Logger._x_xxx_xx__x__x____x___x(
                        ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                            DecodeText("ÂëÏÄËÆÏã£¿¼º\u009EÍ\u0083\u0089j~tj?OI\u0014_-,#w0\n\u0018S\u0017àüìþ½×ÎÓË£¯î¼²\u0087\u008F\u0089ØwugayQ\nX\\\u0011f\u001A=7\u000EI\u001E\u0018\n¥ùýöÎËÄ\u0096Ôª¯·¡Î", "5ò\u000C^zõ_")));
                    throw;
                }
            }

            Logger.__xxxx__x__xxxxx__xxx(
                ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                    DecodeText("", "\u000E»\u001B\\AÒgÀo\u0001") +
                    $"{_indexDirectory}" +
                    DecodeText("Ø,'>7[]OVJ5! 8g", "ï,ùä\u0013YIÁá\u008C¥s") +
                    $"{lockException.Message}"));

            // Forcibly releases the write lock and retries. An exception from this retry leaves
            // the method, because a catch clause does not handle exceptions thrown inside a
            // sibling catch.
            IndexWriter.Unlock(this._indexDirectory);

            Logger.__xxxx__x_x_x_xxx_x_x_x_(
                ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                    DecodeText("$ӭκմ˝à¢Ѷ൮Ѯ", "7 9ּ૴\x27ࠞᘺᒚጻㅜ캳캦ˉӍöߌ")
                    + $"{_indexDirectory}"
                    + DecodeText("ݦ́¦⧘6¨", "Øb\u0012\u0001b{?¦AÓ\u009Eï=")));

            this._indexWriter = this.CreateIndexWriter(this._indexDirectory, this._analyzer, this._snapshotPolicy, indexId);
        }
        catch (Exception exception)
        {
            // Any non-lock failure leaves _isReady false and returns before the SearcherManager is
            // created, so no background task is started.
            this._hasFailed = true;
            this._writerError = exception;
            Logger._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeText("QiPFB\u0017]7)2.\u0008\u0006\u0008V\u0014êï÷á\u0080ÐÜÜÈ¦¸ÿøÕ£\u0095\u0097\u009Es~xwq\u001C\r", "\u0082íPS\u0004nÒéf") +
              $"{exception}"));
            return;
        } // catch

        try
        {
            // Near-real-time manager over the writer: after a refresh, searchers see the writer's
            // uncommitted changes. With applyAllDeletes false, buffered deletes need not be
            // visible, and the null factory yields default IndexSearchers.
            this._searcherManager = new Lucene.Net.Search.SearcherManager(this._indexWriter, false, null);
            Logger.__xxxx__x_x_x_xxx_x_x_x_(
                ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeText("\u001A56,\u0006\u0004>\u001Bïéèóï\u0084ÈÀÜ¡³«±ò", "ýæ\u0094Ï¯r\u008AH")));
        }
        catch (Exception exception)
        {
            this._hasFailed = true;
            this._readerError = exception;
            Logger._x_xxx_xx__x__x____x___x(
                ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                    DecodeText("åÕÜÚÎã©£½¾\u0092\u0084\u009A\u009C#ytymEE\u0014V#'10;\u0017BSpÄðìóíÐÂÝ×úç", "ɞɖɹΣϽ\x06̯ʿǭÇĖӿꄍᙖ") +
                    $"{exception}"));
            return;
        }

        // Set before the background tasks start, so they observe a ready instance from their first
        // step.
        this._isReady = true;
        Task.Run(this.__xx_x_xx_x_x___x____);
        _ = Task.Run(this._xxxx_x_xx______xx_x);
        _ = Task.Run(this.__x_xx__xxx_xxx__xxx_xx_);
    } // ctor

    /// <summary>
    /// Task.FromResult wraps the synchronous value; no I/O happens.
    /// </summary>
    public Task<string> ____x_____x_x________x_x() => Task.FromResult<string>(this._indexPath);

    public Task<bool> _x_x___xx__x_xxxx_x___x() => Task.FromResult(this._isReady);

    /// <summary>
    /// Symmetric XOR transform. c is the sum of the key's first four characters (the key must hold
    /// at least four), truncated to 16 bits. Each character i is XORed with (c + 7*i) % 255, which
    /// changes only its low eight bits. With c = 10, the masks run 10, 17, 24, and so on. Applying
    /// the function twice with the same key restores the input.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);

        var array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    /// <summary>
    /// True only when writer or SearcherManager creation threw; the exception is kept in
    /// _writerError or _readerError.
    /// </summary>
    public Task<bool> _x_x_x__x_x_x_xx_x__xxxx() => Task.FromResult<bool>(this._hasFailed);

    public Task<double> ___xxxxxxx_____x_x_xxx_() => Task.FromResult(this.AverageDuration);


    /// <summary>
    /// 250 MB of buffered documents are held in RAM before a flush. The warmer loads newly merged
    /// segments before near-real-time readers can see them. Both shown callers pass a value, so the
    /// id file is rewritten on each writer creation.
    /// </summary>
    private IndexWriter CreateIndexWriter(
        Lucene.Net.Store.Directory directory  // Index.
       , Analyzer analyzer  // Analyzer.
       , SnapshotDeletionPolicy deletionPolicy  // SnapshotDeletionPolicy.
       , Guid? indexId)  // Index unique id.
    {
        var indexDirectory = directory;
        var config = new IndexWriterConfig(_xxx__xx_x__x_______x__, analyzer);  // LuceneVersion, Analyzer.

        config.RAMBufferSizeMB = 250;
        config.MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default);
        config.IndexDeletionPolicy = deletionPolicy;

        IndexWriter writer = new(indexDirectory, config);

        if (indexId.HasValue)
            System.IO.File.WriteAllText(this.IndexIdFilePath, indexId.Value.ToString(), Encoding.UTF8);

        Logger.__xxxx__x_x_x_xxx_x_x_x_(
            ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                DecodeText("", "")));
        return writer;
    } // CreateIndexWriter

    /// <summary>
    /// The SearcherManager is released before the writer whose readers it holds. The analyzer and
    /// directory are released last because the writer uses both.
    /// </summary>
    public void Dispose()
    {
        this._searcherManager?.Dispose();

        this._indexWriter?.Dispose();

        this._isReady = false;


        // Removing the index-folder id means the next startup's lock-failure path finds no stored
        // id and goes straight to the forced unlock.
        if (System.IO.File.Exists(this.IndexIdFilePath))
            System.IO.File.Delete(this.IndexIdFilePath);

        this._analyzer?.Dispose();

        #region Index

        // Dispose directory
        this._indexDirectory?.Dispose();
        #endregion Index

        Logger.__xxxx__x_x_x_xxx_x_x_x_(
            ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                DecodeText("", "")));
        Logger.___x_x__x_xx__x_xx_____x(
            ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                DecodeText(".áêàúÈÂÜ\u0095øª¹¡·¬\u0083\u0089ÚÛPopj|NHF\u001B0,}41\u000B\u001F\u0007\u0008ôëûÿòÊ\u008BÓ×¤ç¼°ñ\u008A\u0084\u0098\u008Cifb|fB^XWQf?1*\u0017\0\u0002\u0012\u001A«", "+N#à\u0007b&¸F\u0084Î×")));
        Logger.__xxxx__x_x_x_xxx_x_x_x_(
            ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                DecodeText("Ã;0)&\u001F\u0014\r\n\u0003xqng\\URK@¹¶¯¤\u009D", "+}ïf\u0017xïP")));
    } // Dispose
}
