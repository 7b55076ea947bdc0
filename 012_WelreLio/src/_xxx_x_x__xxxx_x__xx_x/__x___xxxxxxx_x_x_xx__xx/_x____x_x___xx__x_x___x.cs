/*
 * Builds and owns an on-disk Lucene.Net 4.8 full-text index. The constructor only copies services
 * and settings into fields. The public initialization method then opens the directory, picks a
 * lock factory, builds a per-field analyzer and a snapshot deletion policy, and loads or creates a
 * per-version instance id. It then opens the IndexWriter, recovering from a lock left behind by
 * the same instance, wraps it in a SearcherManager, and starts three background tasks. An owner
 * file in the index folder records which instance holds the writer; Dispose closes everything in
 * reverse dependency order and deletes that file.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using HtmlAgilityPack;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using Directory = Lucene.Net.Store.Directory;
using Document = Lucene.Net.Documents.Document;
using Path = System.IO.Path;
using Range = System.Range;
using Timer = System.Timers.Timer;
namespace WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx {
    public partial class _x____x_x___xx__x_x___x: ISearcher, IDisposable {
        private const int MaxHitCount = 10000;
        private const int BatchSize = 150;
        private const int RetentionDays = 7;
        /// <summary>
        /// Lower bound for refreshIntervalHours: the constructor takes the larger of this and the
        /// configured value.
        /// </summary>
        private const int MinimumIntervalHours = 24;
        private const int MaxRetries = 5;

        /// <summary>
        /// OpenIndexWriter and the whitespace analyzer pass LuceneVersion.LUCENE_48 directly rather
        /// than reading this constant.
        /// </summary>
        public const LuceneVersion __xx_xxxx___xx_x__xx_x__ = LuceneVersion.LUCENE_48;

        #region Fields

        WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx.ICoreBlobStore blobStore;
        WelreLio._______x____xxxxx_x_xxxx.IClientLogic clientLogic;

        _xxxx__xxx__xx_x_x_x_x_ fileSettings;
        WelreLio._______x____xxxxx_x_xxxx.INativeClientUtilities nativeClientUtilities;
        WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._x_xxxx__x_______x_x__x_ pathProvider;
        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x coreService;

        Directory indexDirectory; // search index
        string indexPath;
        string instanceFolderPath;
        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___x_xx_x_xxxx_xx_x__xxx searchMode;
        bool optionFlag1;
        bool optionFlag2;
        bool optionFlag3;
        bool optionFlag4;
        bool optionFlag5;

        private IndexWriter indexWriter; // adds to the index
        private SearcherManager searcherManager; // performs searches
        /// <summary>
        /// Wraps a keep-only-last-commit policy so commits can be pinned as snapshots; it must
        /// exist before OpenIndexWriter builds its config.
        /// </summary>
        private SnapshotDeletionPolicy snapshotDeletionPolicy;
        /// <summary>
        /// Supplied by the constructor and held for use when filtering search results.
        /// </summary>
        private ISearchResultAccessControlFilter accessControlFilter;
        /// <summary>
        /// Per-field wrapper built in the initialization method; the writer config reads it, so it
        /// must be assigned before OpenIndexWriter runs.
        /// </summary>
        private Analyzer analyzer;


        const double ScoreThreshold = 6d;
        const int SmallBatchSize = 50;
        const int LargeBatchSize = 250;
        long indexedCount;
        long skippedCount;
        long failedCount;
        const int TimerIntervalMs = 5000;
        bool isIndexing;
        Timer commitTimer;
        bool commitPending;
        bool isDisposing;
        int refreshIntervalHours;
        int activeSearchCount;
        #endregion Fields

        /// <summary>
        /// Holds the instance id of whoever opened the writer. OpenIndexWriter writes it, Dispose
        /// deletes it, and it is read only after a lock failure to decide whether the lock can be
        /// broken.
        /// </summary>
        private string OwnerFilePath { get { return Path.Combine(indexPath, _____x_____xx___x_xxx_x_._x_x_______x_x_x_x_x___); } }

        /// <summary>
        /// Plain string concatenation onto indexPath, so no directory separator is inserted.
        /// </summary>
        private string AlternateIndexPath {
            get { return indexPath + Unscramble("\u0003),=(\u0014", ""); }
        }

        /// <summary>
        /// Each access constructs and compiles a new Regex, so the compile cost is paid on every
        /// read of this property.
        /// </summary>
        private Regex PatternRegex { get { return new(regexPattern, RegexOptions.Compiled); } }

        private HashSet<Guid> excludedIds = new() {
            Guid.Parse(Unscramble("", "A\u009FÕNïÕ")),
        };

        public bool __xxx_x____xxxxx_xxx__xx { get { return true; } }
        /// <summary>
        /// The entry assembly's major and minor version numbers are embedded in the name, so each
        /// major.minor release reads and writes its own instance id file.
        /// </summary>
        string instanceIdFileName = string.Concat(new string[] { 
            Unscramble("ÇìÊÏÖÉ²\u0081¡²¸\u009C¼\u0080\u0090um}_y{]", "Ì¢í:Dx£>\u0092\u008C\u0003à-"), $"{Assembly.GetEntryAssembly().GetName().Version.Major}",
            Unscramble("\u007F", "Ï\u0012#Mù\r\u0010>tT"), $"{Assembly.GetEntryAssembly().GetName().Version.Minor}", 
            Unscramble("G\u0004\u000F\n", "y\u0095Á\u0098LÊ"), });


        DateTime lastCommitTime = DateTime.MinValue;
        int lastDocumentCount = -1;
        DateTime lastSearchTime = DateTime.MinValue;
        TimeSpan lastSearchDuration = TimeSpan.Zero;
        object syncRoot = new();

        string regexPattern = Unscramble("±\u009F\u009DòÆÀ\u009F¨øðàÜ¬º¿\u007FECdQiy\u001Dg1", "\u008DgÌ×\u0002áÌ{");

        /// <summary>
        /// Field-name constants listed as stored fields; several also get keyword or name analyzers
        /// in the initialization method.
        /// </summary>
        List<string> storedFieldNames = new() {
            _xxxxxx_xx_x_xx_xxxx_,
            ___x_____x_xx_x___x_xx_,
            _x____x_x_x__xxxx____,
            __xxxxx___x_xxxxxx___xx,
            __xxx_x__xx_x____xx_x_xx,
            ____x_xx___xxx__xx_x__x_,
            _____xx________x__x___x,
            _xx__x___xxx__xxxxx_x_,
            _xxx__x_x_xxxx___x______,
            ____x__x__x_x__x_xxx_xx_,
            _xx__xxxx_____xx_x___x_,
            __x__x_______x_x_x_x_x_,
            _x_x_xx___xx___x__x___,
            ____xxx__xx_xxxxxx,
            _xxx_x__xx______x____,
            _xx_x__xx___xxx___x_x_,
            _xx__x_x_x__x___x_x_x___,
            _x_xxx__xxxx_xx__x____x,
        };

        public List<string> _x__xx___x_x_x_____xx__ { get; } = new();
        /// <summary>
        /// Guid collections for documents awaiting indexing and, in the next field, awaiting
        /// removal.
        /// </summary>
        WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xxxx___x_x_xx_<Guid> pendingIndexIds = new();
        WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xxxx___x_x_xx_<Guid> pendingRemoveIds = new();
        /// <summary>
        /// Five-minute lifetime applied to requests tracked by id in the two dictionaries below.
        /// </summary>
        readonly TimeSpan requestExpiry = TimeSpan.FromMinutes(5);

        ConcurrentDictionary<Guid, DateTime> requestTimestamps = new();
        ConcurrentDictionary<Guid, CancellationTokenSource> requestCancellations = new();


        /// <summary>
        /// Does no I/O and opens no index; the initialization method must be called before
        /// searching, indexing or Dispose.
        /// </summary>
        public _x____x_x___xx__x_x___x(
                       WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx.ICoreBlobStore blobStore
                     , WelreLio.__xx__x__x_x__xxxxxx_x_x.__xxxx_x__x___xx_x____ settings
                     , WelreLio._______x____xxxxx_x_xxxx.IClientLogic clientLogic
                     , _xxxx__xxx__xx_x_x_x_x_ fileSettings
                     , ISearchResultAccessControlFilter accessControlFilter
                     , WelreLio._______x____xxxxx_x_xxxx.INativeClientUtilities nativeClientUtilities
                     , WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._x_xxxx__x_______x_x__x_ pathProvider
                     , WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x coreService
             ) {
            this.blobStore = blobStore;
            this.clientLogic = clientLogic;
            this.fileSettings = fileSettings;
            this.nativeClientUtilities = nativeClientUtilities;
            this.coreService = coreService;

            this.accessControlFilter = accessControlFilter;

            indexPath = settings.___x_x_xx_xx__xx____x__x;
            instanceFolderPath = pathProvider._x_xxxx__x__x______x__xx();
            searchMode = settings._____xx_x__xxxx____xx_x;
            optionFlag1 = settings.__x__x_xxxx__x_x_xx_x__x;
            optionFlag2 = settings.__x__x_xxx_xx_x__x_xx_;
            optionFlag3 = settings._x____xxxx___x_x_xxxxx__;
            optionFlag4 = settings.__xx_x_x____xxx__xxx____;
            optionFlag5 = settings._xxx__x____xx_xxxxx_xxx_;
            // Enforces the 24-hour floor, for example a configured 6 becomes 24 while 48 stays 48.
            refreshIntervalHours = Math.Max(
                    settings.______xxx___x__x__xx_
                , MinimumIntervalHours
            );
        }


        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters truncated to a char. For example, with seed 100 the character at index 2
        /// is XORed with 114. Because XOR is self-inverse, the same call both scrambles and
        /// restores a string.
        /// </summary>
        static string Unscramble( string scrambled, string key ) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = scrambled.ToCharArray();			for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); }			return new string(chars);
        }


        public void _xx__xx_x_xx___x_xx_xxx() {
            // Uses the native OS lock factory unless the utility check on indexPath returns true,
            // in which case it uses the simple file-based lock; the factory must be set before any
            // writer is opened.
            indexDirectory = FSDirectory.Open(indexPath);
            FSLockFactory lockFactory = !nativeClientUtilities.__xx__x__xxxxx____xx_xxx(indexPath) ?
                new NativeFSLockFactory() : new SimpleFSLockFactory();

            indexDirectory.SetLockFactory(lockFactory);
            Analyzer defaultAnalyzer = new _xxxxxxxxx_x__x____x___x();
            Analyzer keywordAnalyzer = new KeywordAnalyzer();
            Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(LuceneVersion.LUCENE_48);
            Analyzer nameAnalyzer = new _xxxxx__x__xx__x_______();
            Analyzer bodyAnalyzer = new _xx_x_xx__xxxxxx__xx___x();
            // Fields not listed fall back to defaultAnalyzer. Keyword fields become one
            // untokenized term, so they match only whole exact values, while name and body fields
            // get their own tokenizing analyzers.
            analyzer = new PerFieldAnalyzerWrapper(defaultAnalyzer, new Dictionary<string, Analyzer>
            {
                [_xxxxxx_xx_x_xx_xxxx_] = keywordAnalyzer,
                [_x____x_x_x__xxxx____] = keywordAnalyzer,
                [_xx_x__xx___xxx___x_x_] = keywordAnalyzer,
                [_x_xxx__xxxx_xx__x____x] = keywordAnalyzer,
                [_xx__xxxx_____xx_x___x_] = keywordAnalyzer,

                [_x_x_xx___xx___x__x___] = whitespaceAnalyzer,
                [_xxxxx_x__x_x_xx_x_] = bodyAnalyzer,
                [___xx_x_____x__xxxx_] = bodyAnalyzer,

                [__xxxxx___x_xxxxxx___xx] = nameAnalyzer,
                [____x__x__x_x__x_xxx_xx_] = nameAnalyzer,
                [____________xxxxx____] = nameAnalyzer,
            });
            // Only the newest commit is kept on disk, except commits currently held as snapshots
            // through snapshotDeletionPolicy.
            IndexDeletionPolicy keepOnlyLastCommit = new KeepOnlyLastCommitDeletionPolicy();
            snapshotDeletionPolicy = new SnapshotDeletionPolicy(keepOnlyLastCommit);


            // The id comes from the per-version file in the instance folder; an unparseable or
            // empty value is treated like a missing file and replaced by a freshly generated Guid.
            Guid instanceId = Guid.Empty;
            var instanceIdFile = Path.Combine(instanceFolderPath, instanceIdFileName);
            if (File.Exists(instanceIdFile)) {
                using (var stream = new FileStream(instanceIdFile, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    using (var reader = new StreamReader(stream)) {
                        Guid.TryParse(reader.ReadToEnd(), out instanceId);
                    }
                }
            }
            if (!File.Exists(instanceIdFile) || instanceId == Guid.Empty) {
                instanceId = Guid.NewGuid();
                using (var stream = File.Create(instanceIdFile)) {
                    using (var writer = new StreamWriter(stream, Encoding.UTF8)) {
                        writer.WriteAsync(instanceId.ToString());
                    }
                }
            }
            // On a lock failure the owner file decides the outcome. If it names a different
            // instance, the error is logged and rethrown. Otherwise the lock is treated as stale:
            // it is logged, unlocked and opened once more. For example, owner X with this instance
            // Y rethrows, while owner Y (left by an earlier run) is unlocked and reopened.
            try {
                OpenIndexWriter(instanceId);
            } catch (LockObtainFailedException lockException) {
                if (instanceId == Guid.Empty) {
                    _xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble(".÷ãðÿÒÛ\u008FßÓ\u00A0®ªù\u0097\u0095\u0087\u0081\u0099v+{}\0N]\u0015R6&=x0\u0014M\u001D\u0015ôèüþú\u008B\u008CäÓ\u00AD¤ï¸²\u0090Ë\u0087\u0097mgl}=MEV\\8i", "¿%!xT·¼K\u0089")), 300);
                    throw;
                }
                if (File.Exists(OwnerFilePath)) {
                    Guid ownerId;
                    using (var stream = new FileStream(OwnerFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                        using (var reader = new StreamReader(stream)) {
                            Guid.TryParse(reader.ReadToEnd(), out ownerId);
                        }
                    }

                    if (ownerId != Guid.Empty && ownerId != instanceId) {
                        _xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("üÁÕ¢\u00AD¼¥ý\u008D\u0085\u0096\u009Cy(xdtPN@\u0019)#n13\u0006\u0019Q\u0016\u0010ò\u00ADùúÖÊØ\u0097Í\u00A0\u00AD¡¹\u0089È\u0086\u0098\u0099`t3mSA[SOd\"6w@0\u0007\u0019\u0010£äþì¿ÓÃØÔ¡¢ð¾°\u0081\u0089\u008BÔ", "")), 318);
                        throw;
                    }
                }
                _xx___xx_x_xxxxx_xx__xx._xxx_xx_x_xx_xxx_xxxx_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Unscramble("", ""), $"{indexDirectory}", Unscramble("õðËÂÓ¿zjugjLC]\0", "#Ò\u0098Ióuoû#"), lockException.Message)), 323);
                IndexWriter.Unlock(indexDirectory);
                _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Unscramble("", ""), $"{indexDirectory}", Unscramble("£¦¯×éÐÎßÉ´®\u00A0²ü\u0097\u0085Ñ\u0088rhmpyG\nPK\u001F(\"&6\u0003\u0005^", "\n«×ó\u0088W\u000F{U"))), 325);
                // A second failure here escapes directly, because exceptions thrown inside a catch
                // block are not caught by the sibling catch below.
                OpenIndexWriter(instanceId);
            } catch (Exception ex) {
                _xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Unscramble("JdoKY\u0012Z2\"/!5\r\rQ\u0011\u0011âèì»ÕÛÙÃÛ·âóÐ¤\u0090\u008C\u0093\u008Dqe|t\u001B\u0008", "á\u00917dàó"), $"{ex}")), 330);
                throw;
            }
            try {
                // Near-real-time searcher built from the writer; passing false for applyAllDeletes
                // lets refreshed readers skip applying pending deletes.
                searcherManager = new(indexWriter, false, null);
                _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("i$)=55)\n\u001C\u0018çâüµÿÑÏÐÌÚ¢ã", "\u00174s{{")), 337);
            } catch (Exception ex) {
                _xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Unscramble("âÜÇÓ±ê²ªº\u0087\u0099\u009D\u0095d*b}~TN\\\u001B/(>69\0\u001E]Z\u008BÍ÷õøÔßÛÖ®ýî", "*\"I\u0012\u0013¥"), $"{ex}")), 339);
                throw;
            }
            // Three background loops started without awaiting; exceptions they throw stay inside
            // their Task objects and do not reach this method.
            Task.Run(____x_xx__x_xx__x___x__);
            Task.Run(_xx__x_xxx___x_x__x_xx);
            Task.Run(__x__xxxx___xxxx__xx____);
        }


        /// <summary>
        /// The writer flushes after buffering 250 MB of documents and warms merged segments before
        /// they become searchable.
        /// </summary>
        void OpenIndexWriter(Guid instanceId) {
            var directory = indexDirectory;
            var config = new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) {
                RAMBufferSizeMB = 250,
                MergedSegmentWarmer = new SimpleMergedSegmentWarmer(InfoStream.Default),
                IndexDeletionPolicy = snapshotDeletionPolicy
            };
            indexWriter = new(directory, config);
            // Written only after the writer constructor has obtained the index lock, so the file
            // names the instance that actually holds it.
            File.WriteAllText(OwnerFilePath, instanceId.ToString(), Encoding.UTF8);
            _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("", "G\u009B¼Ñ1")), 366);
        }


        /// <summary>
        /// Assumes initialization ran, since every field disposed here is assigned only there. The
        /// SearcherManager goes before the writer its readers come from, the owner file is deleted
        /// once the writer has released the lock, and the directory is closed last.
        /// </summary>
        public void Dispose() {
            searcherManager.Dispose();
            indexWriter.Dispose();
            if (File.Exists(OwnerFilePath)) { File.Delete(OwnerFilePath); }
            analyzer.Dispose();
            indexDirectory.Dispose();
            _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("", "ÊëªP\u009CÓ@\u00A0")), 380);
            _xx___xx_x_xxxxx_xx__xx._x_xxx_xx__xxx______x__(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("\u0095¨µ©\u0081\u0081\u0095\u0085ÞBdgkMZUS\u0010e\u001F6;\u0013\u000B\u0007\u0013\u000F¤ù÷´ÃÈÀÆÈ±¿²¬¶\u0089\u0083Ô\u009Amn1jz\u000BDZR6 1;7\u001F\r\u0007\u0013îæ¯äøÕÞÛË¥£à", "")), 381);
            _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("NG¼µ²«\u00A0\u0099\u0096\u008F\u0084ýúóèáÞ×ÌÅ=:3(", "ÛðÓÒ\u00A0Gé\u001E\u009B")), 382);
        }
    }
} // WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx
