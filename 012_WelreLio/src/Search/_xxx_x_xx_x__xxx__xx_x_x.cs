/*
 * Maintains an on-disk Lucene index of entries and their attached files and makes it available for
 * searching. The constructor only captures collaborators and settings from the data store.
 * Initialize must run next: it opens the directory, builds a per-field analyzer, creates the
 * IndexWriter and a SearcherManager over it, and starts two background tasks. The two Add methods
 * turn an item's metadata and extracted text into a Lucene document, write its name into several
 * fields with different analysis and boosts, and pass it to the shared writer. Dispose releases
 * the manager, writer, analyzer and directory in the reverse order of their creation.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using Lucene.Net.Index;
using WelreLio;
using FormattableStrings = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx;

namespace WelreLio.Search
{
    /// <summary>
    /// Lucene-based searcher that keeps the index of entries and attached files
    /// </summary>
    public partial class _xxx_x_xx_x__xxx__xx_x_x : ISearcher, IDisposable
    {
        private const int MaxHitCount = 10000;
        private const int DefaultHitCount = 150;

        private ICoreBlobStore blobStore;
        private IClientLogic clientLogic;
        private __xx_xxx_xxx_x______xx_ searchSource;
        private Directory indexDirectory;
        private string indexPath;
        private WelreLio.garvabex._x____x___x__x__xx_xx__.__xx___x__xx_xxxxx_xx__x storeContext;
        private bool optionFlag1;
        private bool optionFlag2;
        private bool optionFlag3;
        private bool optionFlag4;
        private bool optionFlag5;
        /// <summary>
        /// Single writer shared by both Add methods. Lucene holds the directory's write lock for as
        /// long as this writer is open, so a second writer on the same path cannot be opened.
        /// </summary>
        private IndexWriter indexWriter;
        /// <summary>
        /// Hands out near-real-time IndexSearcher instances built from the writer. Callers acquire
        /// and release them, and documents added through the writer become visible only after the
        /// manager refreshes.
        /// </summary>
        private SearcherManager searcherManager;

        private ISearchResultAccessControlFilter accessControlFilter;
        private Analyzer analyzer;

        private const double IndexMemoryFactor = 6;
        private const int SearchIndexMemoryMB = 50;
        /// <summary>
        /// Same 250 figure as the literal passed to RAMBufferSizeMB in Initialize.
        /// </summary>
        private const int WriteIndexMemoryMB = 250; // allocation to write index in MB

        private long lastDiskUpdateTicks;
        private long lastMemoryUpdateTicks;
        private long diskVersionTimeout;
        private const int TimerIntervalMs = 5000;
        private bool updatePending;
        private System.Timers.Timer updateTimer;
        private bool timerActive;
        private int updateCount;

        public bool IncludesSybeVik => true;

        Regex PatternRegex => new Regex(pattern, RegexOptions.Compiled);
        private string pattern = Unscramble("W¹·ÈèÞõÒ\u009E\u0096úö\u0092\u0094¥\u0094\u00A0¤\u0081KCG3}[", "Û#P0,Ìïv\u001B²\u009D\u009Dz");
        /// <summary>
        /// Guid.Parse runs during construction and throws FormatException if the unscrambled text
        /// is not a GUID, so construction would fail.
        /// </summary>
        private HashSet<Guid> excludedIds = new HashSet<Guid>() { Guid.Parse(Unscramble("ß£þ´³ê\u0083ÞÞÏdkv:*\u0010\u0019R\u0017 -)gpP\tG\u0018ã°º§\u00ADÆ\u0093Õ", "")) };
        private DateTime lastCheckTime = DateTime.MinValue;
        private int lastCount = -1;
        private DateTime lastRefreshTime = DateTime.MinValue;

        /// <summary>
        /// Lists the key, type, folder, version, numeric and derived fields that the Add methods
        /// write, plus three fields they do not write. It leaves out the plain, boosted and bigram
        /// name fields, the stored trigram name field and the raw extracted-text field.
        /// </summary>
        private List<string> indexedFieldNames = new List<string>()
        {
            ___x__xx__xxx_x_xx______, _x_xxx____xx_x_xxx_xxx_x, _____xx__x_xxx__x_xxx_xx, _x_x_xxx_xx___x_x_x_x_xx, _x_____xx_____x__x_xx_xx, ___x_____x_x__x___xxx_,
            ___xxxxxx__x____x___x__, __xxxxxxxx__xxxx__x___x, _x__x_________xx___xx_x, _xx_xx_x_x__x_x__x____x_,
            __x__xx__xxx_x__xxxxxx__, _xx__x_xxx__x_x__xx___x,__xx_x___x_x_xxxx__x__, _xx_xxx_x_xxxx_x____x_x_, __xxx_x_x__xxx____x___xx,
            __x_xxxxx_xx_xx_____xxx, _x______x_x_xx_x__xx_x_, _xxxxx_xxx_x_x___x_xxxx,
        };
        WelreLio._x__x____xx___x__x_xx_x_._xxxx_xxx___x____x_xxx<Guid> removalDiagnostics = new WelreLio._x__x____xx___x__x_xx_x_._xxxx_xxx___x____x_xxx<Guid>();
        WelreLio._x__x____xx___x__x_xx_x_._xxxx_xxx___x____x_xxx<Guid> additionDiagnostics = new WelreLio._x__x____xx___x__x_xx_x_._xxxx_xxx___x____x_xxx<Guid>();

        #region search stats
        public List<string> SearchStats { get; } = new List<string>();
        #endregion
        object syncRoot = new object();

        readonly TimeSpan refreshInterval = TimeSpan.FromMinutes(5);
        System.TimeSpan elapsed = System.TimeSpan.Zero;
        private System.Collections.Concurrent.ConcurrentDictionary<System.Guid, System.DateTime> lastUpdated = new System.Collections.Concurrent.ConcurrentDictionary<System.Guid, System.DateTime>();
        private System.Collections.Concurrent.ConcurrentDictionary<System.Guid, System.Threading.CancellationTokenSource> pendingCancellations = new System.Collections.Concurrent.ConcurrentDictionary<System.Guid, System.Threading.CancellationTokenSource>();

        /// <summary>
        /// Reads the path, store context and five flags from the data store once. It does not open
        /// the index, so Initialize must be called before any other member that uses the writer.
        /// </summary>
        public _xxx_x_xx_x__xxx__xx_x_x(ICoreBlobStore blobStore, ISearchDirectoryDataStore dataStore, IClientLogic clientLogic,
            __xx_xxx_xxx_x______xx_ searchSource, ISearchResultAccessControlFilter accessControlFilter)
        {
            this.blobStore = blobStore;
            this.clientLogic = clientLogic;
            this.searchSource = searchSource;
            this.accessControlFilter = accessControlFilter;

            indexPath = dataStore._________xx__x_xx_xx____;
            storeContext = dataStore.__x_xxxx_x__xxxxx__x__;
            optionFlag1 = dataStore.____x__x_xx___xxxx___xxx;
            optionFlag2 = dataStore.__x_xx_xx__x___x______xx;
            optionFlag3 = dataStore._xx_x__x__x__x__x_x_x_x_;
            optionFlag4 = dataStore._xx__x_x_xxx___x__xx__x;
            optionFlag5 = dataStore._xx____x___x_xx_xx___x;
        }

        /// <summary>
        /// XORs each character with a value derived from the key and the character's position.
        /// Applying it twice with the same key returns the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum of the first four key characters wraps modulo 65536 because of the char
            // cast. The key therefore needs at least four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, this is chars[i] ^ ((seed + 7*i) % 255). For
                // example, with seed 100 and i = 2 the mask is 114, so every mask stays between 0
                // and 254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Must run exactly once after construction. Later steps depend on earlier ones: the
        /// directory comes before the writer, and the writer comes before the SearcherManager.
        /// </summary>
        public void Initialize()
        {
            this.indexDirectory = FSDirectory.Open(this.indexPath);
            // Analyzer for every field not named in the map below, including the plain and boosted
            // name fields and the raw extracted-text field.
            Analyzer defaultAnalyzer = new __xx_xx__x__x_x_xx__xx__();
            Analyzer keywordAnalyzer = new KeywordAnalyzer();
            Analyzer whitespaceAnalyzer = new WhitespaceAnalyzer(LuceneVersion.LUCENE_48);
            Analyzer trigramAnalyzer = new _x___x__x_xxx___xx______();
            Analyzer bigramAnalyzer = new ___xx_x___xx___x_____x_x();
            // Keyword fields keep the whole value as one token for exact matching, one field
            // splits only on whitespace, and the bigram and trigram fields break text into
            // fragments so partial words can match. The same wrapper is used for indexing and
            // holds the analyzers for the writer's lifetime.
            this.analyzer = new PerFieldAnalyzerWrapper(defaultAnalyzer, new Dictionary<string, Analyzer>
            {
                {
                    ___x__xx__xxx_x_xx______,
                    keywordAnalyzer
                },
                {
                    _____xx__x_xxx__x_xxx_xx,
                    keywordAnalyzer
                },
                {
                    __x_xxxxx_xx_xx_____xxx,
                    keywordAnalyzer
                },
                {
                    _xxxxx_xxx_x_x___x_xxxx,
                    keywordAnalyzer
                },
                {
                    __x__xx__xxx_x__xxxxxx__,
                    keywordAnalyzer
                },
                {
                    __xx_x___x_x_xxxx__x__,
                    whitespaceAnalyzer
                },
                {
                    _x_x__xxxxx_______xx_xx_,
                    bigramAnalyzer
                },
                {
                    __x_xx_x__x_xx_x_x_x__xx,
                    bigramAnalyzer
                },
                {
                    _x_x_xxx_xx___x_x_x_x_xx,
                    trigramAnalyzer
                },
                {
                    _xx_xx_x_x__x_x__x____x_,
                    trigramAnalyzer
                },
                {
                    ___xxxx_____xxx_xx_x_,
                    trigramAnalyzer
                }
            });
            // Each failure is logged with the exception text and rethrown, so a broken index
            // aborts Initialize instead of leaving half-built fields.
            try
            {
                IndexWriterConfig config = new IndexWriterConfig(LuceneVersion.LUCENE_48, this.analyzer);
                // Lucene flushes buffered documents to a new segment once they use about 250 MB of
                // memory.
                config.RAMBufferSizeMB = 250.0;
                this.indexWriter = new IndexWriter(indexDirectory, config);
                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("", "\u000E\u0005HXÈ\u000BÈÃ"), new object[0]));
            }
            catch (Exception ex)
            {
                ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("c_FT0i3%;\u0004\u0018\u001A\u0014æ¨æøùÁÓ\u0092Î²®º°®ÍÊû½xdkehJE_\u0002\u001F", "") + $"{ex}", new object[0]));
                throw;
            }
            try
            {
                // applyAllDeletes is false, so refreshed searchers may still see documents deleted
                // after the last flush. A null factory gives plain IndexSearcher instances.
                this.searcherManager = new SearcherManager(this.indexWriter, false, null);
                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("", "\u0017p\u0016/"), new object[0]));
            }
            catch (Exception ex)
            {
                ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("kGN,8q;-\u0003\u000C\0\u0012ìî°äûÄÞÐÒá¥®¸¼\u0083\u008E\u0080×!\u0002Jn~A[FP/)tu", "¢yPÁHÌ3Ê") + $"{ex}", new object[0]));
                throw;
            }
            // Both tasks are started without being awaited. Initialize returns at once, and
            // exceptions inside them are not observed here.
            System.Threading.Tasks.Task.Run(new System.Action(_x__x__x__x__x__xxxx_x));
            System.Threading.Tasks.Task.Run(new Func<Task>(_xxx_x____x________xx___));
        }

        /// <summary>
        /// Assumes Initialize has completed, because every disposed field is assigned there.
        /// Disposing the writer commits pending changes and waits for merges before the directory
        /// is closed.
        /// </summary>
        public void Dispose()
        {
            // The manager's searchers read from the writer, so the manager is released first.
            this.searcherManager.Dispose();
            this.indexWriter.Dispose();
            this.analyzer.Dispose();
            this.indexDirectory.Dispose();
            ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("", " aó%1ûm5 "), new object[0]));
            ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("üÓÜ¶¨º¼\u0092Çª\u009C\u008Ftda|D\t\u000EfY\"820:\u0014M\u0006\u001E¯êÿùíÑÞÆÙµ¡\u00A0¸ý\u0085\u0085\u0096Ùsm\"\u007FsM_[X,.44(\n\u0005\u001FX\rãüáòÐÌÔ\u0099", "8.Xð\u000EBná\u0097Ðq"), new object[0]));
            ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(FormattableStrings._xx_x_xx_xxxxx_xxxxx___x(Unscramble("\u0086ÿôíêãØÑÎÇ?4-*#\u0018\u0011\u000E\u0007|urk`", ""), new object[0]));
        }

        /// <summary>
        /// Builds an entry document and appends it. AddDocument never replaces anything, so an
        /// existing document with the same key stays in the index unless it is deleted first.
        /// </summary>
        private void AddEntryDocument(string key, int fileId, string shortName, string name, string extractedText, int versionId, int folderId, int nodeType, string linkedParentId, string nameOrder, long extra1, long extra2, long extra3)
        {
            TextField nameField = new TextField(__x_xxx__x_x___x__x__x, name, Field.Store.NO);
            // Index-time boosts are folded into the field norms. A match in the two boosted name
            // fields (12) therefore outweighs one in these plain name fields (2) by a factor of
            // six.
            nameField.Boost = 2f;
            TextField nameBigramField = new TextField(_x_x__xxxxx_______xx_xx_, name, Field.Store.NO);
            nameBigramField.Boost = 2f;
            TextField boostedNameField = new TextField(___xx_x_x__xx_xx_xxx__x_, name, Field.Store.NO);
            boostedNameField.Boost = 12f;
            TextField boostedNameBigramField = new TextField(__x_xx_x__x_xx_x_x_x__xx, name, Field.Store.NO);
            boostedNameBigramField.Boost = 12f;
            Lucene.Net.Documents.Document document = new Lucene.Net.Documents.Document
            {
                new Int32Field(_x_____xx_____x__x_xx_xx, 2, Field.Store.YES),
                new StringField(___x__xx__xxx_x_xx______, key, Field.Store.YES),
                new Int32Field(_x_xxx____xx_x_xxx_xxx_x, fileId, Field.Store.NO),
                new StringField(_____xx__x_xxx__x_xxx_xx, shortName, Field.Store.YES),
                nameField,
                nameBigramField,
                boostedNameField,
                boostedNameBigramField,
                new TextField(_x_x_xxx_xx___x_x_x_x_xx, __x_xxxxxx_x__x___xx__x(name), Field.Store.NO),
                new TextField(___xxxx_____xxx_xx_x_, name, Field.Store.YES),
                new TextField(____x_xxxxx___xx____x_xx, extractedText, Field.Store.NO),
                new TextField(_xx_xx_x_x__x_x__x____x_, __x_xxxxxx_x__x___xx__x(extractedText), Field.Store.NO),
                new Int32Field(_xx_xxx_x_xxxx_x____x_x_, versionId, Field.Store.NO),
                new Int32Field(___x_____x_x__x___xxx_, folderId, Field.Store.YES),
                new Int32Field(_xx__x_xxx__x_x__xx___x, nodeType, Field.Store.NO),
                new StringField(__x__xx__xxx_x__xxxxxx__, linkedParentId, Field.Store.NO),
                new TextField(__xx_x___x_x_xxxx__x__, nameOrder, Field.Store.NO),
                new Int64Field(___xxxxxx__x____x___x__, extra1, Field.Store.NO),
                new Int64Field(__xxxxxxxx__xxxx__x___x, extra2, Field.Store.NO),
                new Int64Field(_x__x_________xx___xx_x, extra3, Field.Store.NO)
            };
            // The document is buffered in the writer. It is not searchable until the
            // SearcherManager refreshes and not durable until a commit.
            this.indexWriter.AddDocument(document);
        }

        /// <summary>
        /// Mirrors AddEntryDocument with type marker 3, but writes the version to a different
        /// version field and has no node-type or name-order fields. Queries on those fields
        /// therefore match only entries.
        /// </summary>
        private void AddAttachmentDocument(string key, int fileId, string shortName, string name, string extractedText, int version, int folderId, string linkedParentId, long extra1, long extra2, long extra3)
        {
            TextField nameField = new TextField(__x_xxx__x_x___x__x__x, name, Field.Store.NO);
            nameField.Boost = 2f;
            TextField nameBigramField = new TextField(_x_x__xxxxx_______xx_xx_, name, Field.Store.NO);
            nameBigramField.Boost = 2f;
            TextField boostedNameField = new TextField(___xx_x_x__xx_xx_xxx__x_, name, Field.Store.NO);
            boostedNameField.Boost = 12f;
            TextField boostedNameBigramField = new TextField(__x_xx_x__x_xx_x_x_x__xx, name, Field.Store.NO);
            boostedNameBigramField.Boost = 12f;
            Lucene.Net.Documents.Document document = new Lucene.Net.Documents.Document
            {
                new Int32Field(_x_____xx_____x__x_xx_xx, 3, Field.Store.YES),
                new StringField(___x__xx__xxx_x_xx______, key, Field.Store.YES),
                new Int32Field(_x_xxx____xx_x_xxx_xxx_x, fileId, Field.Store.NO),
                new StringField(_____xx__x_xxx__x_xxx_xx, shortName, Field.Store.YES),
                nameField,
                nameBigramField,
                boostedNameField,
                boostedNameBigramField,
                new TextField(_x_x_xxx_xx___x_x_x_x_xx, __x_xxxxxx_x__x___xx__x(name), Field.Store.NO),
                new TextField(___xxxx_____xxx_xx_x_, name, Field.Store.YES),
                new TextField(____x_xxxxx___xx____x_xx, extractedText, Field.Store.NO),
                new TextField(_xx_xx_x_x__x_x__x____x_, __x_xxxxxx_x__x___xx__x(extractedText), Field.Store.NO),
                new Int32Field(__xxx_x_x__xxx____x___xx, version, Field.Store.NO),
                new Int32Field(___x_____x_x__x___xxx_, folderId, Field.Store.YES),
                new StringField(__x__xx__xxx_x__xxxxxx__, linkedParentId, Field.Store.NO),
                new Int64Field(___xxxxxx__x____x___x__, extra1, Field.Store.NO),
                new Int64Field(__xxxxxxxx__xxxx__x___x, extra2, Field.Store.NO),
                new Int64Field(_x__x_________xx___xx_x, extra3, Field.Store.NO)
            };
            // Attachments are appended through the same writer as entries and follow the same
            // visibility rules.
            this.indexWriter.AddDocument(document);
        }

        /// <summary>
        /// Same Lucene version as the one passed to the whitespace analyzer and the writer config
        /// in Initialize.
        /// </summary>
        public const LuceneVersion AppLuceneVersion = LuceneVersion.LUCENE_48;
    }
}
