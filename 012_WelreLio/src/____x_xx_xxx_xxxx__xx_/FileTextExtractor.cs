/*
 * Pulls plain text out of a file's stream for indexing, choosing a reader by the file's
 * lower-cased extension. Plain text is read directly, PDFs go through PdfPig with layout analysis,
 * Word, PowerPoint and Excel files go through the Open XML SDK, and HTML goes through
 * HtmlAgilityPack. Several archive-based formats are expanded into a fresh folder under the temp
 * directory, and named entries are then read with a regex, an XML parser or a property-list
 * parser. Each public extraction call registers an ExtractionJob in a lock-guarded list for its
 * whole run, which the job listing reports. PDF opening runs on a separate task with a timeout,
 * and tasks that outlive it are parked in a concurrent set that a ten-second timer prunes.
 */
namespace WelreLio.____x_xx_xxx_xxxx__xx_
{
    using Claunia.PropertyList;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;
    using HtmlAgilityPack;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Linq;
    using UglyToad.PdfPig;
    using UglyToad.PdfPig.Content;
    using UglyToad.PdfPig.DocumentLayoutAnalysis;
    using UglyToad.PdfPig.DocumentLayoutAnalysis.PageSegmenter;

    /// <summary>
    /// Size and length limits are fixed per instance by the constructor. The job list and the
    /// abandoned-task set can be touched from several threads at once, so the first is always used
    /// under a lock and the second is a concurrent collection.
    /// </summary>
    public class FileTextExtractor
    {
        /// <summary>
        /// Describes one extraction in progress so the job listing can show what is running;
        /// instances live in activeJobs only between registration and the finally block of the
        /// extraction call.
        /// </summary>
        private class ExtractionJob : IComparable
        {
            private string status;

            public string FileName { get; private set; }

            public long Length { get; private set; }

            /// <summary>
            /// Setting the status also stamps LastUpdate with the current time, so the listing
            /// shows how long ago a job last reported progress.
            /// </summary>
            public string Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                    this.LastUpdate = DateTime.Now;
                }
            }

            public Guid Id { get; private set; } = Guid.NewGuid();

            public DateTime Started { get; private set; } = DateTime.Now;

            public DateTime LastUpdate { get; private set; } = DateTime.Now;

            public ExtractionJob(string fileName, long length)
            {
                this.FileName = fileName;
                this.Length = length;
            }

            /// <summary>
            /// Orders jobs by start time so a sorted listing shows the oldest job first; anything
            /// that is not an ExtractionJob, including null, compares as smaller, so this job sorts
            /// after it.
            /// </summary>
            public int CompareTo(object other)
            {
                FileTextExtractor.ExtractionJob job = other as FileTextExtractor.ExtractionJob;
                if (job == null)
                {
                    return 1;
                }
                return this.Started.CompareTo(job.Started);
            }

            /// <summary>
            /// Joins file name, length in thousands of bytes, start time, last update and status
            /// with fixed separators; the length is divided by 1000 and shown with group separators
            /// and no decimals, so 1,234,567 bytes shows as "1,235".
            /// </summary>
            public override string ToString()
            {
                string[] parts =
                {
                    this.FileName,
                    DecodeText("o|", "tjè\u008D§W)¥\u0080"),
                    $"{(double)this.Length / 1000.0:N0}",
                    DecodeText("¥Ç½º", "\u001BÎõ¥\u0098Ò\n"),
                    $"{this.Started}",
                    DecodeText("\u0099íç", ""),
                    $"{this.LastUpdate}",
                    DecodeText("\u0097à", "u'À\\a\u008CR¡\u0008"),
                    this.Status
                };
                return string.Concat(parts);
            }

            /// <summary>
            /// Same transform as DecodeString below, kept on the nested class so ToString can call
            /// it without reaching into the outer type.
            /// </summary>
            private static string DecodeText(string text, string key)
            {
                // The key must hold at least four characters, since the seed is the sum of its
                // first four; the char cast keeps only the low 16 bits of that sum.
                char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                    // 255, a value below 255, so only its low eight bits can change; applying the
                    // same key again restores the input.
                    chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }

        /// <summary>
        /// One logger for all instances, used for error, warning and summary messages throughout
        /// the extractors.
        /// </summary>
        private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Log = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(
               DecodeString("KNHvI# >y\r\0\r\u0001\u0019é¦ÛóåÐîÊÍ²¦\u00AD¡³\u0091",
                            "2@'ç\u0090£½|\"9v$Ü"));

        /// <summary>
        /// Fallback cap on extracted characters; the constructor always replaces it with the
        /// configured value.
        /// </summary>
        private const long DefaultMaxTextLength = 1000000L;

        /// <summary>
        /// Fallback cap on input stream length in bytes; the constructor replaces it too, and
        /// larger inputs yield an empty result.
        /// </summary>
        private const long DefaultMaxFileSize = 50000000L;

        /// <summary>
        /// Thirty seconds: how long ExtractPdf lets PdfDocument.Open run before giving up on it.
        /// </summary>
        private const int PdfOpenTimeoutMs = 30000;

        /// <summary>
        /// Root under which archive formats are expanded, each call using its own GUID-named
        /// subfolder so concurrent extractions never share files.
        /// </summary>
        private readonly string tempDirectory;

        /// <summary>
        /// Held in a field so the timer stays referenced for the life of the extractor and keeps
        /// firing.
        /// </summary>
        private Timer cleanupTimer;

        /// <summary>
        /// Used as a thread-safe set of PDF-open tasks that timed out; the byte value is never
        /// read.
        /// </summary>
        private ConcurrentDictionary<Task, byte> abandonedTasks = new ConcurrentDictionary<Task, byte>();

        /// <summary>
        /// Incremented each time ExtractPdf fails, and included in the failure log line.
        /// </summary>
        public int ____x_xxx_____x____x__xx { get; private set; }

        /// <summary>
        /// Incremented each time ExtractPdf finishes its page loop without an exception.
        /// </summary>
        public int ___xxx_xxxx_____xx_x_x_ { get; private set; }

        /// <summary>
        /// Number of timed-out PDF-open tasks still waiting for the cleanup timer to see them
        /// finish.
        /// </summary>
        public int __x_xx_x_xx__x______x
        {
            get
            {
                return this.abandonedTasks.Count;
            }
        }

        /// <summary>
        /// Set of extensions reported as supported by the extension check below; the lookup is
        /// exact, so only lower-cased forms can ever match. The dispatch switch in the extraction
        /// method uses its own literal list.
        /// </summary>
        private readonly HashSet<string> supportedExtensions = new HashSet<string>
        {
            DecodeString("», ³O<粵\u001b:", " \u0082ØèÛz\u0002¨¾ß`dü"),
            DecodeString("9nAJ", "U\u0081\t7 pö"),
            DecodeString("0WXU", "Y\u0003Zg}\u0090íu"),
            DecodeString("f+9>", "ÛÏ\u001C\u0080/ôTëÅb+ê"),
            DecodeString("Â\u0097\u0095aq", "#ªEÙØ\\[ù}"),
            DecodeString("\u00105<'", ")y7d6¤wELg"),
            DecodeString("\n[BM8", "hVb\u0003^j"),
            DecodeString("i69/", "/pÐÖ¯"),
            DecodeString(",a5", "XiuV+Í;Ý"),
            DecodeString("y4\u0015\u000B", ";a\u008a"),
            DecodeString(",a5", "&%\u0086Ã%ÊÞB\u0080T à@;\"æ,¼<y\u0001\u009c¦¾ÃHíÜ®¡l"),
            DecodeString("I\u001E\u001B\u001B", "d<\u008F7±ÈD"),
            DecodeString(",a5", "¸åÉ\u0080\u001FÄ×¸è`øíRCxe»"),
            DecodeString("Â\u0087\u0082v", "\\$À«ö\u0090"),
            DecodeString("\u0003XT%", " Ðoº\b"),
            DecodeString("n**", "ü*8p°Ê¿Oç\n\u007f:f\u008bÑÖã\u0081Ô5\u0082¬p%1žE¤W[æ"),
            DecodeString("\\\u0016òà", "\u00A0Ïo\u0092\n=e"),
            DecodeString("Z\u0016ïèà", "öS\u0002($"),
            DecodeString("\u008DÃÜÀ", "ßðæë&å"),
            DecodeString("ÌÞíÞó", "wXé¬Ï\u0090'8"),
            DecodeString("\u001EZS", "Õ6Âç3±.Yª,6A²Hl!Fk&J±½\u009f£¢A©´ ó,ð«z\u0084¤&+?\u0007®"),
            DecodeString("À\u009C\u0088iq", "OG\u0095Â.A\u008A®o"),
            DecodeString("\u008BÁÚÔ¥", "=à\u008Aü|\u000BÖ"),
            DecodeString("`&1\u000E\u0012", "TEOe¤4òÊm£"),
            DecodeString("¬ä÷úæ", "óøÕ["),
            DecodeString("Kwßò,µ", "Äî+çW\u000F²")
        };

        /// <summary>
        /// Jobs currently being extracted; every access takes a lock on this list itself.
        /// </summary>
        private List<FileTextExtractor.ExtractionJob> activeJobs = new List<FileTextExtractor.ExtractionJob>();

        /// <summary>
        /// Inputs whose stream length exceeds this are skipped with an empty result.
        /// </summary>
        private readonly long maxFileSize = DefaultMaxFileSize;

        /// <summary>
        /// Most extractors stop adding text once their output passes this many characters; HTML
        /// compares it against UTF-8 bytes instead.
        /// </summary>
        private readonly long maxTextLength = DefaultMaxTextLength;

        /// <summary>
        /// Namespace URI bound to a prefix in ExtractDocx so its XPath queries can address elements
        /// of the main document part.
        /// </summary>
        private static readonly string WordNamespace = DecodeString(
                    "öÑØÃ\u0080îç¼µµ\u0081\u0086\u0093\u008A/g\u007Fss\\F^_/5#4(\u0010D\u001E\n\u0018©úûéÆÙÂØÝ\u00A0¿\u00A0³\u008F\u008F\u0082\u009AÒ7<#,\u000EEN_S",
                    "»\u0017\tÂXå2JÃ");
        private static readonly string ImxPattern = DecodeString(
            ") 5",
            ")9");
        /// <summary>
        /// Patterns are computed once at type load and compiled, since the same expressions are run
        /// on every file of their format.
        /// </summary>
        private static readonly Regex ImxRegex = new Regex(ImxPattern, RegexOptions.Compiled);
        private static readonly string ItmzPattern = DecodeString(
                    "üäÞÔÐ\u0083\u0086r062yw\u0012j\u0014msnxAA",
                    "¢2Æ9\u008F_l½");
        private static readonly Regex ItmzRegex = new Regex(ItmzPattern,
                                                                                           RegexOptions.Compiled);
        private static readonly string SmmxPattern = DecodeString(
                    "ÍÃÚÏ\u0088Ü\u0092ÖËÕÄÚÓ²³\u0087\u0091\u0083y-<Y2\"98«B\u0084\u001d¼8\u001fw\u00072x\u000bFaTR\u0094: Y`\u001cZÂÚµW\u001dzz}m{«",
                    "Y]\u0004ñ¹XÉc¸");
        private static readonly Regex SmmxRegex = new Regex(SmmxPattern, RegexOptions.Compiled);

        private static readonly string MgmxPattern = DecodeString(
                    "ÑØÞøÈ×º¬ñ\u0085d9ud\u000b(I:e\\=OYVï\u0004A9\u009cï·à-á\u009bO.",
                    "\u0091½ù»º¼Bö\u007f.");
        private static readonly Regex MgmxRegex = new Regex(MgmxPattern,
                                                                                           RegexOptions.Compiled);
        private static readonly string MindPattern = DecodeString(
                    "#Ý1\u0018p\u0011¨¨?\u000e\u0013d\u0082Ã\u001fß_\u0098¦\u008d»bw\u000b|¼\u00900Lt\u0019}Ý#!}\u00ADaô",
                    "¿¿\u007Fh\u0083yiý");
        private static readonly Regex MindRegex = new Regex(MindPattern,
                                                                                           RegexOptions.Compiled);
        private static readonly string FreemindPattern = DecodeString(
                    "üÒò=Q[\u007f:\u0019\u0017\"\u007fÆ°ó(F8wv@*-",
                    "ò/]³/®ì»¯Zb");
        private static readonly Regex FreemindRegex = new Regex(FreemindPattern, RegexOptions.Compiled);

        /// <summary>
        /// Copies the size and text limits from the settings, asks the platform object for the temp
        /// directory root, then starts the cleanup timer.
        /// </summary>
        public FileTextExtractor(WelreLio._x_xx__xx_____xxx___x__x._x____x___xx_x indexSettings,
            WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xxxxxx_xxx_xx_xx__x_ platform)
        {
            this.maxFileSize = indexSettings._x_xxxxx_x__x____xxx____;
            this.maxTextLength = indexSettings.__x___x_x_xx__x__x__xx_x;
            this.tempDirectory = platform._x_x___xxx__x_xxxxxx_x_x();
            // First tick comes ten seconds after construction and then every ten seconds; each
            // tick runs on a thread-pool thread.
            this.cleanupTimer = new Timer((_) =>
            {
                this.CleanupAbandonedTasks();
            }, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Returns one descriptive line per running job, oldest first.
        /// </summary>
        public List<string> _xxxx_xx_xxx_xxxx__xx()
        {
            List<ExtractionJob> jobs;
            lock (this.activeJobs)
            {
                // Copies the list under the lock so sorting and formatting happen without holding
                // it and cannot race with jobs being added or removed.
                jobs = this.activeJobs.ToList();
            }
            jobs.Sort();
            return (from job in jobs
                    select job.ToString()).ToList();
        }

        /// <summary>
        /// Path.GetExtension keeps the leading dot and returns an empty string when there is no
        /// extension; lower-casing makes "Report.PDF" match the same entry as "report.pdf".
        /// </summary>
        public bool __x_xx_xx_____xx__xx__x_(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLower();
            return this.supportedExtensions.Contains(extension);
        }

        /// <summary>
        /// Main entry point. It returns "" for empty, oversized or unknown inputs, otherwise the
        /// text from the matching extractor. Callers must pass a stream that reports its Length.
        /// </summary>
        public string _____x___xxxxxx_xxxxxxxx(string fileName, Stream stream)
        {
            // Checked before a job is registered, so skipped files never appear in the job
            // listing; a zero-length stream and one of maxFileSize + 1 bytes both return at once.
            if (stream.Length == 0L || stream.Length > this.maxFileSize)
            {
                return "";
            }

            string extension = Path.GetExtension(fileName).ToLower();
            // The job is created here but only the PDF path updates its status; the others show an
            // empty status for as long as they run.
            FileTextExtractor.ExtractionJob job = new FileTextExtractor.ExtractionJob(fileName, stream.Length);
            lock (this.activeJobs)
            {
                this.activeJobs.Add(job);
            }
            try
            {
                // Dispatch matches the lower-cased extension, so "Notes.TXT" becomes ".txt" and
                // goes to ReadPlainText; anything not listed returns "" while still briefly
                // registered as a job.
                switch (extension)
                {
                    case ".txt":
                    case ".log":
                    case ".org":
                    case ".md":
                        return this.ReadPlainText(stream);
                    case ".pdf":
                        return this.ExtractPdf(stream, job);
                    case ".docx":
                        return this.ExtractDocx(stream);
                    case ".pptx":
                        return this.ExtractPptx(stream);
                    case ".xlsx":
                        return this.ExtractXlsx(stream);
                    case ".html":
                        return this.ExtractHtml(stream);
                    case ".mmap":
                        return this.ExtractMindManager(stream);
                    case ".imx":
                        return this.ExtractImx(stream);
                    case ".xmind":
                        return this.ExtractXmind(stream);
                    case ".mm":
                        return this.ExtractFreemind(stream);
                    case ".itmz":
                        return this.ExtractItmz(stream);
                    case ".mind":
                        return this.ExtractMind(stream);
                    case ".smmx":
                        return this.ExtractSmmx(stream);
                    case ".mgmx":
                        return this.ExtractMgmx(stream);
                    case ".mindnode":
                        return this.ExtractMindNode(stream);
                    default:
                        return "";
                }
            }
            catch (Exception ex)
            {
                // The Word, PowerPoint, Excel and HTML extractors catch their own exceptions, so
                // failures that arrive here come from the other paths. They are logged with full
                // detail and rethrown to the caller.
                Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString("\u0094\u00A0«\u0094\u008C\u0097\u008FWoil?CUW^2=980E", "¹)+Ã") + $"{ex}"));
                throw;
            }
            finally
            {
                // Runs on every exit path, including early returns from the switch and rethrown
                // exceptions, so the listing never keeps a finished job.
                lock (this.activeJobs)
                {
                    this.activeJobs.Remove(job);
                }
            }
        }

        /// <summary>
        /// Hands the stream and temp directory root to a separate extractor and returns whatever it
        /// produces.
        /// </summary>
        private string ExtractMindManager(Stream stream)
        {
            return new WelreLio._x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__x_x_x_xx__x__xxxx____x()._xx_x___xx_xx__xxxx_x__x(stream, this.tempDirectory);
        }

        /// <summary>
        /// Reads a single named entry from the expanded archive and keeps the matches of ImxRegex.
        /// </summary>
        private string ExtractImx(Stream stream)
        {
            return this.ExtractArchiveMatches(stream, ImxRegex,
                DecodeString("g=1",
                             "_p\u0015þiì\u0003v"));
        }

        /// <summary>
        /// Passes two entry names; ExtractArchiveMatches visits them in this order and skips any
        /// that are missing.
        /// </summary>
        private string ExtractItmz(Stream stream)
        {
            return this.ExtractArchiveMatches(stream, ItmzRegex,
                DecodeString(
                    "\u009e",
                    "×Ý¨iò\u0001Àû\u0013"),
                DecodeString(
                    "\u001E\u001Bñìîâü\u008AÓßÕ",
                    "3\u0087Njf\u0096fÅÆÂ\u0007ü\u000C6"));
        }

        /// <summary>
        /// Reverses the stored form of a literal by XORing character i with (seed + 7i) mod 255,
        /// where the seed is the sum of the key's first four characters. With key "abcd" the seed
        /// is 97+98+99+100 = 394, so the first character is XORed with 394 mod 255 = 139 and the
        /// second with 401 mod 255 = 146.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Single-entry regex extraction with SmmxRegex.
        /// </summary>
        private string ExtractSmmx(Stream stream)
        {
            return this.ExtractArchiveMatches(stream, SmmxRegex,
                DecodeString(
                    "\u008e",
                    "¨"));
        }

        /// <summary>
        /// Single-entry regex extraction with MgmxRegex.
        /// </summary>
        private string ExtractMgmx(Stream stream)
        {
            return this.ExtractArchiveMatches(stream, MgmxRegex,
                DecodeString(
                    "6\u0016ãòãðò×\u0084ÉÕÓ",
                    "7y&\u009B\u009E8òÚçOêNº "));
        }

        /// <summary>
        /// Expands the archive, parses a property list inside it, then walks every node of every
        /// map breadth-first, collecting titles and notes into two separate buffers joined at the
        /// end.
        /// </summary>
        private string ExtractMindNode(Stream stream)
        {
            //Lets start by saving the file to the temp directory
            string folder = Path.Combine(this.tempDirectory, Guid.NewGuid().ToString());
            // The GUID subfolder keeps this call's expanded files apart from any other extraction
            // running at the same time.
            WelreLio.__xxxxxx_x_x___x_xx___x._x__xx_x_x__xx_xx_x___xx._xxx_xx_x_x_xxxxxxxxxxx_(stream, folder);
            string plistPath = Path.Combine(folder, DecodeString(
                                              "h}wTB@AOm2<4",
                                              "ycÜQî\u000FL<\n\têJ\u0012í"));
            StringBuilder titles = new StringBuilder();
            StringBuilder notes = new StringBuilder();
            // The casts throw InvalidCastException when the plist has a different shape; that
            // exception reaches the caller through the rethrow in the main entry point.
            NSDictionary root = (NSDictionary)PropertyListParser.Parse(plistPath);
            NSDictionary document = (NSDictionary)root.ObjectForKey(DecodeString("完整文件路径", "Ò%º5³&Ü\u001B\u007F\u0094"));
            NSArray mindMaps = (NSArray)document.ObjectForKey(DecodeString("êçûøîËÁË", "2s4ef80y45bb839ett"));
            // Used as a FIFO queue: nodes are taken from index 0 and children appended at the end,
            // so a root A with children B and C, where B has child D, is visited A, B, C, D.
            List<NSDictionary> pending = new List<NSDictionary>();
            for (int i = 0; i < mindMaps.Count; i++)
            {
                // Seeds the queue with the top node of each map, so several maps are walked
                // together level by level rather than one after another.
                NSDictionary mainNode = (NSDictionary)((NSDictionary)mindMaps[i]).ObjectForKey("脑图数据结构");
                pending.Add(mainNode);
            }
            while (pending.Count > 0)
            {
                NSDictionary node = pending[0];
                pending.RemoveAt(0);
                NSDictionary titleEntry = (NSDictionary)node.ObjectForKey(DecodeString("3'!0\u0006", "§øl:+Ø\u0098o"));
                string rawText = titleEntry.ObjectForKey(DecodeString("ÌÚ¾¹", "ß\u0084ëh")).ToString();
                // The title text passes through a shared helper with fixed flags before it is
                // stored; its exact handling is defined there.
                string title = Ixlerio._xx_xx__x__x___xxx_x__x_.___xx__xx_x__x_x____x_x.___x__xxxx_xx_x__xxx_x(rawText, true, false, true);
                titles.Append(title + DecodeString(
                              "k",
                              "\u009BÅ)Ö\u0087C+·"));
                NSDictionary note = (NSDictionary)node.ObjectForKey(
                    DecodeString("\u001FñøòùÉÅÊØÉ",
                                 "® {É·Æ¨¿¼"));
                NSArray children;
                // Nodes without a note, or without children below, pass these null checks and add
                // nothing to that buffer.
                if (note != null)
                {
                    string noteText = note.ObjectForKey(
                        DecodeString(
                            "·\u008b\u0094hÊ½= ×\u0081Òv'³Äb\u0012",
                            "\u001FtîlØNÁ\u001EcÇ"))
                               .ToString();
                    notes.Append(noteText + DecodeString(
                                   "¬",
                                   "L"));
                }
                children = (NSArray)node.ObjectForKey(
                    DecodeString(
                        "¼Èàßù½ãè¿\u008cÇ7",
                        "¸\u0087µUZ"));
                if (children != null)
                {
                    foreach (NSObject child in children)
                    {
                        // Each child is cast to a dictionary before queuing, so a non-dictionary
                        // child throws here.
                        pending.Add((NSDictionary)child);
                    }
                }
            }
            // Deletion failures are only logged, so a locked or busy temp folder does not cost the
            // text already collected.
            try
            {
                WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxxx______xxx__x_x_x(folder, true);
            }
            catch
            {
                Log._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString(
                    "\u008D³°\u008C\u0082\u008AÕ\u0088k+v|LBZP\u001C7/<(0\u0014\u000C\u0006\u0002¢íùåûÆØÜÈ¸è", "§Ågö\u008A\u0002ôD|k") + folder + DecodeString("\u0003", "\u0094k¥\u0087{º(")));
            }
            // The titles are run through another helper before the separator and the raw note text
            // are appended, so titles always come before notes in the result.
            return Ixlerio._____xx__x_x_x____x____._x_x_x___x_x_x_x_x___xx_(titles.ToString(), true, true) + DecodeString(
                    "\u0013",
                    "\u001DMZTä?")
                + notes.ToString();
        }

        /// <summary>
        /// Reads one named entry and unescapes each match of MindRegex, rather than HTML-decoding
        /// it.
        /// </summary>
        private string ExtractMind(Stream stream)
        {
            return this.ExtractArchiveEscapedMatches(stream, DecodeString(
                                                                             "ÐÏåæ\u00964\u008b&¥6¼ß(9á£w³ú",
                                                                             "¢½ow_¬»ï§"), MindRegex);
        }

        /// <summary>
        /// Treats the whole file as text and keeps only what FreemindRegex matches; no temp folder
        /// is needed.
        /// </summary>
        private string ExtractFreemind(Stream stream)
        {
            // ReadPlainText disposes the stream and stops after roughly maxTextLength characters,
            // so matches beyond that point are never seen.
            string text = this.ReadPlainText(stream);
            MatchCollection matches = FreemindRegex.Matches(text);
            StringBuilder result = new StringBuilder();
            foreach (Match match in matches)
            {
                // HtmlDecode turns entities such as "&amp;" into "&"; every match, including the
                // last, is followed by the same separator.
                result.Append(WebUtility.HtmlDecode(match.Value) + DecodeString("\u0086", "\u0015"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Shared path for formats whose text is found by a regex in one or more archive entries.
        /// Results from all listed entries are concatenated in the order given, and the temp folder
        /// is removed whether or not extraction succeeds.
        /// </summary>
        private string ExtractArchiveMatches(Stream stream, Regex regex,
            params string[] entryNames)
        {
            string folder = Path.Combine(this.tempDirectory, Guid.NewGuid().ToString());
            try
            {
                WelreLio.__xxxxxx_x_x___x_xx___x._x__xx_x_x__xx_xx_x___xx._xxx_xx_x_x_xxxxxxxxxxx_(stream, folder);
                StringBuilder result = new StringBuilder();
                foreach (string entryName in entryNames)
                {
                    string entryPath = Path.Combine(folder, entryName);
                    // Missing entries are skipped, so an archive containing none of them yields an
                    // empty string rather than an error.
                    if (File.Exists(entryPath))
                    {
                        string content = File.ReadAllText(entryPath);
                        foreach (Match match in regex.Matches(content))
                        {
                            // Each match is HTML-decoded and followed by a separator, keeping
                            // separate matches apart in the indexed text.
                            result.Append(WebUtility.HtmlDecode(match.Value) + DecodeString(
                                "8",
                                "\u0086|ØVF\u0093"));
                        }
                    }
                }
                return result.ToString();
            }
            finally
            {
                // Cleanup errors are logged instead of thrown so they cannot replace the returned
                // text or an exception already in flight.
                try
                {
                    if (Directory.Exists(folder))
                    {
                        WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxxx______xxx__x_x_x(folder, true);
                    }
                }
                catch
                {
                    Log._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString(
                        "\u0003-:6\u0004\u000CO\u0002\u0012¤ï÷õÅÓË\u0095È¦§¡·\u00AD\u0087\u009F\u008DÛgcc}|RBFBb",
                        "<Y¯²Âúô¢") + folder + DecodeString("\u0003", "¥?( \t÷e.Ð")));
                }
            }
        }

        /// <summary>
        /// Like ExtractArchiveMatches but for a single entry that must exist, and it applies
        /// Regex.Unescape to each match instead of HTML decoding.
        /// </summary>
        private string ExtractArchiveEscapedMatches(Stream stream, string entryName,
            Regex regex)
        {
            //Lets start by saving the file to the temp directory
            string folder = Path.Combine(this.tempDirectory, Guid.NewGuid().ToString());
            WelreLio.__xxxxxx_x_x___x_xx___x._x__xx_x_x__xx_xx_x___xx._xxx_xx_x_x_xxxxxxxxxxx_(stream, folder);
            // The entry is read fully into memory before the folder is deleted, so matching below
            // no longer needs the files on disk.
            string content = File.ReadAllText(Path.Combine(folder, entryName));
            try
            {
                WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxxx______xxx__x_x_x(folder, true);
            }
            catch
            {
                Log._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString(
                    "CmzvDL\u000FBRd/75\u0005\u0013\u000BU\u0008æçá÷íÇßÍ\u009B¦\u00A0¢²½\u0091\u0083\u0081\u0083\"",
                    "^dcÞ\u0097¾t") + folder + DecodeString("\u0004", "\u00aa")));
            }
            MatchCollection matches = regex.Matches(content);
            StringBuilder result = new StringBuilder();
            foreach (Match match in matches)
            {
                result.Append(Regex.Unescape(match.Value) + DecodeString(
                               "ü",
                               "5\u0086qÉ¥ápÔ\r"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Reads one XML entry from the archive and returns all of its text nodes.
        /// </summary>
        private string ExtractXmind(Stream stream)
        {
            return this.ExtractArchiveXml(stream,
                DecodeString(
                    "~KEF\\.3`-1\u000F",
                    "8sÖ\u009A\u000Cç"));
        }

        /// <summary>
        /// Expands the archive, extracts the text of one XML entry, deletes the folder and returns
        /// the text; a missing or malformed entry makes XDocument.Load throw to the caller.
        /// </summary>
        private string ExtractArchiveXml(Stream stream, string entryName)
        {
            //Lets start by saving the file to the temp directory
            string folder = Path.Combine(this.tempDirectory, Guid.NewGuid().ToString());
            WelreLio.__xxxxxx_x_x___x_xx___x._x__xx_x_x__xx_xx_x___xx._xxx_xx_x_x_xxxxxxxxxxx_(stream, folder);
            string entryPath = Path.Combine(folder, entryName);
            string text = this.ReadXmlText(entryPath);
            try
            {
                WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxxx______xxx__x_x_x(folder, true);
            }
            catch
            {
                Log._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString(
                    "ÔøÉËËÑ\u009C·¥ñ¼º\u008A\u0088\u0080\u009E#~tuoI_UI;i4>,\0\u000F\u0007\u0015óñ¯",
                    "\u0088ፚኻá\u0082~°ê﫱") + folder + DecodeString("Û", "\u000CÏ\u0013\u0007")));
            }
            return text;
        }

        private string ReadXmlText(string path)
        {
            XDocument document = XDocument.Load(path);
            // Collects every text node in document order, at any depth, joined by one separator;
            // attribute values are not nodes in LINQ to XML and are left out.
            return string.Join(DecodeString("ç", "¤]R\u0099õ$Îd|"),
                document.DescendantNodes().OfType<XText>());
        }

        /// <summary>
        /// Reads the stream as text in chunks, stopping at end of stream or once the length passes
        /// maxTextLength.
        /// </summary>
        private string ReadPlainText(Stream stream)
        {
            // Disposing the reader also disposes the caller's stream, so nothing may read the
            // stream after this method.
            using (StreamReader reader = new StreamReader(stream))
            {
                StringBuilder text = new StringBuilder();
                int bufferSize = 100000;
                char[] buffer = new char[bufferSize];
                int read;
                // The length check follows the append, so output can exceed the cap by up to one
                // buffer. With a cap of 1,000,000, ten full reads reach exactly 1,000,000, which
                // does not stop the loop, and the eleventh brings it to 1,100,000.
                do
                {
                    read = reader.Read(buffer, 0, bufferSize);
                    text.Append(buffer, 0, read);
                } while (read > 0 && text.Length <= this.maxTextLength);
                return text.ToString();
            }
        }

        /// <summary>
        /// Opens the PDF with a timeout, then builds text page by page from layout-analysed blocks
        /// and lines. It updates the job status as it goes and keeps success and failure counters.
        /// Failures are logged with both counters and rethrown.
        /// </summary>
        private string ExtractPdf(Stream stream,
            FileTextExtractor.ExtractionJob job)
        {
            StringBuilder text = new StringBuilder();
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // A null document from OpenPdf, after a logged open failure, throws on the page
                // call below and is counted as a failure.
                using (PdfDocument document = this.OpenPdf(stream, job, PdfOpenTimeoutMs))
                {
                    IEnumerable<Page> pages = document.GetPages();
                    int pageNumber = 0;
                    // Counting enumerates the pages once before the loop enumerates them again;
                    // the count is only used in status text.
                    int pageCount = pages.Count<Page>();
                    job.Status =
                        DecodeString(
                            "ÿÕ\u00A0¬ª²ý",
                            "}¸Ï\u00ADFù\u0095")
                        + $"{pageCount}" + DecodeString(
                            "¿ÖÌÓÞ±çð",
                            "ñDòvodB.\u0018å\u0006\u000CÓ>\u0018") + $"{stopwatch.ElapsedMilliseconds:N0}"
                        + DecodeString(";OZ", "ó:g\u0085J4d\u001E=");
                    foreach (Page page in pages)
                    {
                        StringBuilder pageText = new StringBuilder();
                        pageNumber++;
                        stopwatch.Restart();
                        IEnumerable<Word> words = page.GetWords();
                        // RecursiveXYCut groups the page's words into blocks in reading order;
                        // each line's words are joined by single spaces and ended with a newline.
                        foreach (TextBlock block in RecursiveXYCut.Instance.GetBlocks(words))
                        {
                            foreach (TextLine line in block.TextLines)
                            {
                                StringBuilder lineText = new StringBuilder();
                                for (int i = 0; i < line.Words.Count; i++)
                                {
                                    Word word = line.Words[i];
                                    lineText.Append(word.Text);

                                    // Add a space only if it's not the last word in the line
                                    if (i < line.Words.Count - 1)
                                    {
                                        lineText.Append(' ');
                                    }
                                }
                                lineText.Append('\n');
                                pageText.Append(lineText);
                            }
                        }
                        // Removes every occurrence of one fixed sequence from the page text before
                        // it is added to the result.
                        text.Append(pageText.Replace(
                            DecodeString(
                                "3/",
                                "b"),
                            ""));
                        job.Status =
                            DecodeString("k#.5w", "A") + $"{pageNumber}" + DecodeString(
                                "c%7x",
                                "\nu\u007FD*6/4\u0096±Ü") + $"{pageCount}" + DecodeString(
                                "\u0001MWBO%(&<\u0004IN9\u0019í°±",
                                "\u0014+\u0094M÷¬Ðº\u0084EéHî") + $"{(pageText.Length):N0}" + DecodeString(
                                "'0CqQM_\0a",
                                "Ü9É)Ãm}ý\u000B\u0091\u000BÆM\u001Fº") + $"{(text.Length):N0}"
                            + DecodeString(
                                "òÃ¾\u0098\u0095e=.",
                                "HíÖÏÐ\u008FqX")
                            + $"{stopwatch.ElapsedMilliseconds:N0}" + DecodeString(
                                "\u009C®¹",
                                "õ z,lÓjÞ");
                        // Checked only after a whole page is added, so the output can run past the
                        // cap by up to one page's text.
                        if (text.Length > this.maxTextLength)
                        {
                            break;
                        }
                    }
                }
                // Reached only when the page loop and disposal both finish without an exception.
                this.___xxx_xxxx_____xx_x_x_++;
            }
            catch (Exception ex)
            {
                this.____x_xxx_____x____x__xx++;
                Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString(
                        "@kd\u007FwR\rqC!, #7\n\u0002S\réáãó½ÁÓÆË¡¤º¼²\u0084Ê\u0081\u009Cf'mzrWO_L\u001F \"&{@",
                        "gUgZ7g54giuu") + job.FileName + DecodeString("½²õÐÍãâÅðàð", "æÍÓèóã³¬·½×Úí\u009c²ß") + $"{this.___xxx_xxxx_____xx_x_x_}" + DecodeString("4*",
                        "JDCÌA#~É\\Z\u001dh") + $"{this.____x_xxx_____x____x__xx}" + DecodeString(
                        "ÂÓðGqsrnQE\\T{", "ÈÙæüÀÒÖ¯Äº§Ê°ÈÎ") + $"{ex}"));
                // Rethrowing sends the failure through the main entry point's logging and finally
                // block, which removes the job.
                throw;
            }
            // The stopwatch is restarted at each page, so the elapsed time in this summary counts
            // from the start of the last page processed.
            Log.____xx___x_x__xxxx__xx_x(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString(
                                                                  "ÀôçèÀËÛÓÙä",
                                                                  "\u0090\u0093\u0098æ\u008dâÎÙï\u0096Ï·")
                                                              + $"{text.Length:N0}" + DecodeString(
                                                                  "o",
                                                                  "hÔ¶Ï%\u009Eá")
                                                              + job.FileName
                                                              + DecodeString(
                                                                  "o?3D", "½Ìäßî0") + $"{stopwatch.Elapsed:c}"));
            return text.ToString();
        }

        /// <summary>
        /// Runs PdfDocument.Open on a thread-pool task and waits at most timeoutMs. It returns the
        /// document, or null if opening threw; after a timeout it throws.
        /// </summary>
        private PdfDocument OpenPdf(Stream stream,
            FileTextExtractor.ExtractionJob job, int timeoutMs = 30000)
        {
            PdfDocument document = null;
            // The lambda writes the captured local; after a timeout the task may still finish and
            // set it, but by then nothing reads it.
            Task openTask = Task.Run(() =>
            {
                try
                {
                    // Exceptions are caught and logged inside the task, so an open failure
                    // completes the task normally with a null document instead of faulting it.
                    document = PdfDocument.Open(stream);
                }
                catch (Exception ex)
                {
                    Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        DecodeString(
                            "ëÏéÄÅÏÍÒÖÊÞ\u00001\u00006æë©éå×é´«ã·¥Ï¨¬ó±Í¿´²pm",
                            "$\u009EtìrÄ\u009B") + job.FileName
                        + DecodeString("vs", "ùÛJ,È®7ò\u008C÷") + ex.Message));
                }
            });
            // Wait returns false when the time runs out while the task is still running; the task
            // is not stopped and keeps its thread.
            if (!openTask.Wait(timeoutMs))
            {
                // Parking the task lets the cleanup timer drop it once it ends and lets the count
                // property report how many are still outstanding.
                this.abandonedTasks.TryAdd(openTask, 0);
                throw new TimeoutException(DecodeString(
                                               "IwtHNV\u00194(n93\u0002\u000EQ(;À\u00ADýõ\u0082",
                                               "'§îQÂ>T") + $"{timeoutMs:N0}" +
                                           DecodeString("#gb", "\u000EÃ\u0080°x\u0014feþN$SÐ"));
            }
            return document;
        }

        /// <summary>
        /// Called by the timer every ten seconds. It removes parked tasks that have ended and
        /// leaves running ones for a later tick.
        /// </summary>
        private void CleanupAbandonedTasks()
        {
            // The Keys collection of a ConcurrentDictionary is a snapshot, so removing entries
            // while looping over it is allowed.
            foreach (Task task in this.abandonedTasks.Keys)
            {
                // Faulted is tested first because IsCompleted is also true for faulted tasks.
                if (task.IsFaulted)
                {
                    try
                    {
                        // Waiting on a faulted task rethrows its exception as an
                        // AggregateException; swallowing it marks the exception observed before
                        // the task is dropped.
                        task.Wait();
                    }
                    catch (AggregateException)
                    {
                    }
                    this.abandonedTasks.TryRemove(task, out _);
                }
                else if (task.IsCompleted)
                {
                    // Covers tasks that ran to completion or were cancelled.
                    this.abandonedTasks.TryRemove(task, out _);
                }
            }
        }

        /// <summary>
        /// Walks paragraphs in the main document part with XPath, concatenating the text of each
        /// paragraph's selected child nodes and ending every paragraph with a newline. Errors are
        /// logged and whatever text was gathered so far is returned.
        /// </summary>
        private string ExtractDocx(Stream stream)
        {
            StringBuilder text = new StringBuilder();
            try
            {
                // The second argument opens the package read-only, so the caller's stream is never
                // written.
                using (WordprocessingDocument document =
                       WordprocessingDocument.Open(stream,
                           false))
                {
                    // The XmlDocument and the namespace manager share one name table so the prefix
                    // registered below resolves in both.
                    NameTable nameTable = new NameTable();
                    XmlNamespaceManager namespaces = new XmlNamespaceManager(nameTable);
                    namespaces.AddNamespace(DecodeString("2", "å³õ÷ÌÓî«¡"), WordNamespace);
                    XmlDocument xml = new XmlDocument(nameTable);
                    xml.Load(document.MainDocumentPart.GetStream());
                    // The outer query selects paragraph nodes and the inner one selects nodes
                    // relative to each paragraph, both through the registered prefix.
                    foreach (XmlNode paragraph in xml.SelectNodes(DecodeString("\";l\u0018Y",
                        "\u007fê\u009cÛ\u008f×Ò"), namespaces))
                    {
                        XmlNodeList runs = paragraph.SelectNodes(DecodeString(
                            "\u0014ng8l)",
                            "K_CLlâ\u0092;"), namespaces);
                        foreach (XmlNode run in runs)
                        {
                            text.Append(run.InnerText);
                        }
                        text.Append(Environment.NewLine);
                        // Tested after each whole paragraph, so the result can exceed the cap by
                        // one paragraph.
                        if (text.Length > this.maxTextLength)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the PDF path, this failure is not rethrown, so a damaged document yields
                // partial or empty text.
                Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString(
                                                                     "ú\u00827{R{¹QNw(²Ïñ³úæõ©Æ§¥æÏ¾¨ÍÀµ¾Ç@´!\f#+,\u001e\u0001kÅºÙîèÜÅ¬ïê\u009c¦òæ¾µÏâìã×ÌÀí¯ÄÃº°¿®§ÄÊÒ¸´ÇùýêìÙï©íÞèçþ\u009e¼¥²Ðí°¯ìÓºÍ¯ÍÃ°¨ô¸Ã¼áÝô¤¸±æêû³ñÄÊÊåù¨¡®ÌÈÔØÚ½ÃѹñêùȱÜßîÉð\u00800șù±¬õ®´±ÅîëÞé©ãê·ÛúÙÛÞÜôçîãÒ°ïÂÃ´çëûù¶ã¼¦ç4·ìªÝÇãôÝðàÒϯíÏÄ¢¯ñ¢¢¢ÂÀÂ·ãÂùÉÊÑÕ½°Çòè\u00789ÐêÌǬú¿½°¿æã¨µÞÙÄÉÛšõŰàÐÞÕÉìÏÜË®ÉëíÏÄ¢§¥¥¡£"
                                                                     + "o^jdd\u0001__ \"&'",
                                                                     "² ¤È9rçö\u0087l") + ex.Message));
            }
            return text.ToString();
        }

        /// <summary>
        /// Appends the text of each slide in presentation order with a newline after it, stopping
        /// once the cap is passed. Failures are logged and partial text is returned.
        /// </summary>
        private string ExtractPptx(Stream stream)
        {
            StringBuilder text = new StringBuilder();
            try
            {
                using (PresentationDocument document =
                       PresentationDocument.Open(stream,
                           false))
                {
                    // A package without a presentation part yields an empty string.
                    PresentationPart presentationPart = document?.PresentationPart;
                    if (presentationPart != null)
                    {
                        // The number of slide parts sets the loop bound, while GetSlideText looks
                        // slides up by position in the slide id list.
                        int slideCount = presentationPart.SlideParts.Count<SlidePart>();
                        for (int i = 0; i < slideCount; i++)
                        {
                            text.Append(this.GetSlideText(presentationPart, i) + Environment.NewLine);
                            if (text.Length > this.maxTextLength)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString(
                        "NjmRFMAh&2%\u001E-\t\0$\u0014õìâÇñÌÂÇ\u009A¤°¬³\u00AD\u0090\u0082\u009D\u0097;(",
                        "uÝEr\u0093\u00017Lê") + ex.Message));
            }
            return text.ToString();
        }

        /// <summary>
        /// Maps a position in the presentation's slide id list to its slide part through the
        /// relationship id, then gathers the text runs of every drawing paragraph on the slide, one
        /// line per paragraph.
        /// </summary>
        private string GetSlideText(PresentationPart presentationPart, int slideIndex)
        {
            // An index past the end of the list throws here, which ExtractPptx catches and logs.
            DocumentFormat.OpenXml.Presentation.SlideId slideId =
                (DocumentFormat.OpenXml.Presentation.SlideId)presentationPart.Presentation.SlideIdList
                .ChildElements[slideIndex];
            string relationshipId = slideId?.RelationshipId;
            // Slides with no relationship id contribute an empty line in ExtractPptx.
            if (string.IsNullOrEmpty(relationshipId))
            {
                return "";
            }
            SlidePart slidePart =
                (SlidePart)presentationPart.GetPartById(relationshipId);
            StringBuilder text = new StringBuilder();
            // Descendants reaches paragraphs at any depth, including those nested in shapes and
            // tables.
            foreach (DocumentFormat.OpenXml.Drawing.Paragraph paragraph in slidePart.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Paragraph>())
            {
                foreach (DocumentFormat.OpenXml.Drawing.Text run in paragraph.Descendants<DocumentFormat.OpenXml.Drawing.Text>())
                {
                    text.Append(run.Text);
                }
                text.Append(Environment.NewLine);
            }
            return text.ToString();
        }

        /// <summary>
        /// Streams the cells of the first worksheet part with a forward-only reader, writing each
        /// cell's text on its own line. Errors are logged and partial text is returned.
        /// </summary>
        private string ExtractXlsx(Stream stream)
        {
            StringBuilder text = new StringBuilder();
            try
            {
                using (SpreadsheetDocument document =
                       SpreadsheetDocument.Open(stream, false))
                {
                    WorkbookPart workbookPart = document.WorkbookPart;
                    // Only one worksheet part is read; a workbook without any returns an empty
                    // string at once.
                    WorksheetPart worksheetPart = workbookPart.WorksheetParts.FirstOrDefault<WorksheetPart>();
                    if (worksheetPart == null)
                    {
                        return text.ToString();
                    }
                    // OpenXmlReader walks the part without building the whole sheet in memory,
                    // which matters for large sheets.
                    OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);
                    while (reader.Read())
                    {
                        if (reader.ElementType == typeof(Cell))
                        {
                            // LoadCurrentElement materialises just this cell so its type and value
                            // can be inspected.
                            Cell cell = (Cell)reader.LoadCurrentElement();
                            string cellText = this.GetCellText(workbookPart, cell);
                            text.Append(cellText + Environment.NewLine);
                            if (text.Length > this.maxTextLength)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString(
                        "Cu`iCJDc[=8\u0015(\u000E\u0005*\u000E\u001Eáç²üØÄËÅÈª¥¿âÿ",
                        "\"\u007F±²p\u00035") + ex.Message));
            }
            return text.ToString();
        }

        /// <summary>
        /// Turns a cell into display text: shared-string indexes are resolved to their string,
        /// boolean values become one of two fixed words, and every other value is returned as
        /// stored.
        /// </summary>
        private string GetCellText(WorkbookPart workbookPart, Cell cell)
        {
            string value = "";
            // Empty cells and null cells both give an empty string, and ExtractXlsx still writes
            // an empty line for them.
            if (cell == null || cell.InnerText.Length == 0)
            {
                return value;
            }
            value = cell.InnerText;
            // A cell with no data type keeps its raw text, so numbers come back exactly as stored.
            if (cell.DataType != null)
            {
                SharedStringTablePart sharedStrings;
                if (cell.DataType.Value != CellValues.Boolean)
                {
                    if (cell.DataType.Value == CellValues.SharedString)
                    {
                        sharedStrings = workbookPart.GetPartsOfType<SharedStringTablePart>()
                            .FirstOrDefault<SharedStringTablePart>();
                        if (sharedStrings != null)
                        {
                            // The stored value is a zero-based index into the shared string table:
                            // a value of "3" selects the fourth entry. A non-numeric value makes
                            // int.Parse throw, which ExtractXlsx logs.
                            value = sharedStrings.SharedStringTable.ElementAt<OpenXmlElement>(int.Parse(value)).InnerText;
                        }
                    }
                }
                else if (value == "0")
                {
                    // A boolean stored as "0" maps to one fixed word, and any other boolean value
                    // maps to the other.
                    value = DecodeString("á½Ñ»¶§¸Î",
                                         "\u0086ÌíÖ÷¿");
                }
                else
                {
                    value = DecodeString("\u0082\u008F±®",
                                         "aG");
                }
            }
            return value;
        }

        /// <summary>
        /// Loads the HTML, converts the whole document through a shared helper, and cuts the result
        /// to fit maxTextLength measured in UTF-8 bytes. Errors are logged, and the text set before
        /// the failure is returned, which is empty if the helper never returned.
        /// </summary>
        private string ExtractHtml(Stream stream)
        {
            string text = "";
            try
            {
                HtmlDocument document = new HtmlDocument();
                document.Load(stream);
                // The full outer HTML of the root node, markup included, is handed to the helper
                // with fixed flags.
                text = Ixlerio._xx_xx__x__x___xxx_x__x_.___xx__xx_x__x_x____x_x.___x__xxxx_xx_x__xxx_x(document.DocumentNode.OuterHtml,
                    false, false, true);
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                // The cap here counts bytes, not characters, so text with many multi-byte
                // characters is cut shorter than in other formats.
                if ((long)bytes.Length > this.maxTextLength)
                {
                    // Decoding the first maxTextLength bytes can leave a broken sequence at the
                    // end, which decodes to a replacement character.
                    string truncated = Encoding.UTF8.GetString(bytes, 0, (int)this.maxTextLength);
                    // Scans from the end for the last character whose top two bits within the low
                    // byte are not 10. Text ending in "abc" keeps everything, since 0x63 & 0xC0 is
                    // 0x40; trailing characters in the range U+0080 to U+00BF, such as '©', are
                    // dropped.
                    var lastStart = truncated
                        .Select((character, index) => new { Character = character, Index = index })
                        .Reverse()
                        .FirstOrDefault(entry => (entry.Character & 192) != 128);
                    // If no character qualifies the text becomes empty; otherwise the length runs
                    // up to and including the character found.
                    int length = (lastStart == null) ? 0 : (lastStart.Index + 1);
                    text = truncated.Substring(0, length);
                }
            }
            catch (Exception ex)
            {
                Log.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString(
                        "ÈÍäöôóÎÄÞøãÈë:¨Ó7\b#it",
                        "¾Ò\u00126ºä{¥")
                    + ex.Message));
            }
            return text;
        }
    }
}
