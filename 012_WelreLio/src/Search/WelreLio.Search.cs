/*
 * Turns a file's bytes into plain searchable text, choosing a format-specific routine from the
 * path's lowercased extension. ExtractContent is the entry point: it rejects empty or oversized
 * streams, records an ExtractionInfo in a shared list that GetActiveExtractions reads, dispatches
 * to one extractor, and removes the record in a finally block. Archive-based formats are unpacked
 * into a fresh GUID-named child of the temp directory, read with a regex or an XML loader, and the
 * folder is then deleted, with delete failures only logged. PDFs are opened on a background task
 * with a timeout; tasks that outlive it are parked in a concurrent set that a ten-second timer
 * purges once they finish. Several extractors stop once their output passes the configured
 * character limit.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

using HtmlAgilityPack;

using UglyToad.PdfPig;

namespace WelreLio.Search
{

    /// <summary>
    /// A service for extracting text content from various document formats.
    /// </summary>
    /// <remarks>
    /// <list type="bullet">
    ///   <item>
    ///     <description>
    ///       Archive based formats are unpacked into a unique temporary folder
    ///       (GUID‑based) to avoid collisions when multiple threads are extracting
    ///       files simultaneously. The folder is removed afterwards.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       PDF documents are opened with a watchdog timeout. Tasks that do not
    ///       finish in time are tracked and cleaned up periodically.
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       Every running extraction is tracked and can be listed with
    ///       <see cref="GetActiveExtractions"/>.
    ///     </description>
    ///   </item>
    /// </list>
    /// </remarks>
    public class TextExtractor
    {
        // ------------------------------------------------------------------
        //  Configuration
        // ------------------------------------------------------------------
        private const long DefaultMaxCharacters = 1_000_000;      // 1 M chars per file
        private const long DefaultMaxFileSize = 50_000_000;     // 50 MB per file
        /// <summary>
        /// Passed by ExtractPdf to OpenPdf; a PDF whose Open call takes longer than this raises
        /// TimeoutException while the open itself keeps running in the background.
        /// </summary>
        private const int PdfOpenTimeoutMs = 30_000;        // 30 s to open a PDF

        /// <summary>
        /// Root for per-call scratch folders; each archive extraction creates its own GUID-named
        /// child under it, so concurrent calls never unpack into the same folder. Set once in the
        /// constructor from the provider.
        /// </summary>
        private readonly string _tempFolder; // Shared “scratch” dir

        // ------------------------------------------------------------------
        //  Diagnostics – exposed so tests or telemetry can query them
        // ------------------------------------------------------------------
        /// <summary>Number of PDF extractions that failed.</summary>
        public int PdfFailureCount { get; private set; }

        /// <summary>Number of PDF extractions that succeeded.</summary>
        public int PdfSuccessCount { get; private set; }

        /// <summary>Number of timed‑out background tasks that are still tracked.</summary>
        public int OrphanedTaskCount => _orphanedTasks.Count;

        // ------------------------------------------------------------------
        //  Internal state
        // ------------------------------------------------------------------
        private System.Threading.Timer _cleanupTimer; // Orphan‑task cleaner

        /// <summary>
        /// Lookup set for IsSupported; entries are compared with the output of Path.GetExtension
        /// after lowercasing, so they carry the leading dot. Built from Unscramble results when
        /// each instance is created, which needs only the static helper and no instance state.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> _supportedExtensions = new()
        {
                Unscramble("Ómx~v", ""), Unscramble("", "Õà¤\u0089¯\u0017z"), Unscramble("å\u00A0\u00AD\u0086", "F²,¦H\\®I"),
                Unscramble("", ""), Unscramble("b75\u0002\u0010", "ï\u0008\u009D¶äÊ\""), Unscramble("", "æqr\u0093\u009C"),
                Unscramble("", ""), Unscramble("Pýàà", "\u0090êx\u008A8¾Ê~("), Unscramble("åªµ\u0093\u009F", "ý<AP²Þ`"),
                Unscramble("", "\u001FþoZ°g[*"), Unscramble("\u0017*7+2", "(?\u0097:"), Unscramble("´ÑÆÈ", ""),
                Unscramble("k8:<\u0007", "oö°.Ý"), Unscramble("\u000C]HC", "ûÏ,*´\u0006;]\u0088ÈÛ"), Unscramble("\u009A×\u00AD®", "NªñÉu\u0097="),
                Unscramble("ý·\u0085", "Ëü)á"), Unscramble("\u0010*>4", ""), Unscramble("\u009BÑ®«¡", "0ø´×¨¥±\u007FTW|¸4o"),
                Unscramble("µËÄÈ", "W.h\u00AD¯\u0016!I¹\u0084ñ"), Unscramble("h592\u000C\r", "y\u009Ct»"), Unscramble("w\r\n", "68Û\u000FágÌë²C,"),
                Unscramble("~>*\u0008\u0016", ""), Unscramble("Wíîàñ", ""), Unscramble("v,\u000B\0\u000C", "n(\u000Cµ»\u0013\u001D"),
                Unscramble("1KJYC", "°\u0092|_ö"), Unscramble("", "Dsì¶Æ@p")
        };

        /// <summary>
        /// Records for the extractions currently inside ExtractContent. Every access locks the list
        /// object itself, because ExtractContent may run on several threads at once while
        /// GetActiveExtractions reads it.
        /// </summary>
        private System.Collections.Generic.List<ExtractionInfo> _activeExtractions = new();

        /// <summary>
        /// The initial value is replaced by the constructor from IndexingSettings; readonly fields
        /// may still be assigned there.
        /// </summary>
        private readonly long _maxFileSize = 50_000_000;
        /// <summary>
        /// Character limit that ReadText, ExtractPdf, ExtractDocx, ExtractPptx and ExtractXlsx test
        /// after each chunk and that ExtractHtml compares with a UTF-8 byte count; because the test
        /// comes after appending, output can exceed it by up to one chunk.
        /// </summary>
        private readonly long _maxCharacters = 1_000_000;

        /// <summary>
        /// Used as a concurrent set: the key is a timed-out open task and the byte value carries
        /// nothing. OpenPdf adds entries on timeout and the timer callback removes finished ones,
        /// usually on different threads.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<
            System.Threading.Tasks.Task, byte> _orphanedTasks = new();

        // ------------------------------------------------------------------
        //  Ctor – create the timer that cleans up orphaned tasks
        // ------------------------------------------------------------------
        public TextExtractor(WelreLio.Sys.IndexingSettings settings,
            WelreLio.Sys.DirectoryHelper.TempFolderProvider pathProvider)
        {
            // Limits come from the settings per instance, overriding the field defaults above.
            _maxFileSize = settings.MaxFileSize;
            _maxCharacters = settings.MaxTextLength;
            _tempFolder = pathProvider.GetTempDirectory();

            // The callback runs on a thread-pool thread, first after ten seconds and then every
            // ten seconds, whether or not any extraction is running. Keeping the timer in a field
            // holds a reference to it for the instance's lifetime.
            _cleanupTimer = new System.Threading.Timer(_ => CleanupOrphanedTasks(), null,
                TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Returns a sorted snapshot of the current extraction statistics
        /// as a list of formatted strings.
        /// </summary>
        public System.Collections.Generic.List<string> GetActiveExtractions()
        {
            System.Collections.Generic.List<ExtractionInfo> snapshot;

            lock (_activeExtractions)
            {
                // Copy under the lock so that sorting and formatting happen outside it and cannot
                // hold up ExtractContent adding or removing records.
                snapshot = _activeExtractions.ToList();
            }

            // List.Sort uses ExtractionInfo.CompareTo, so the oldest running extraction comes
            // first.
            snapshot.Sort();
            return snapshot.Select(info => info.ToString()).ToList();
        }

        /// <summary>
        /// Quick filter – determines if the given file has a supported extension.
        /// </summary>
        public bool IsSupported(string path)
        {
            // GetExtension keeps the dot, e.g. "Report.PDF" becomes ".pdf" after lowercasing,
            // matching the form stored in the set.
            string extension = System.IO.Path.GetExtension(path).ToLower();
            return _supportedExtensions.Contains(extension);
        }
        /// <summary>
        /// Rebuilds a string by XOR: keyChar is the sum of the key's first four characters, wrapped
        /// to 16 bits by the char cast, and character i is XORed with (keyChar + 7 * i) % 255. For
        /// instance, if keyChar were 100, characters 0, 1 and 2 get masks 100, 107 and 114. Passing
        /// the result through again with the same key restores the input, because XOR with the same
        /// mask cancels, and the output always has the same length as text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((array[i] ^ ((keyChar + i * 7) % 255)));
            }
            return new string(array);
        }
        /// <summary>
        /// Main entry point – receives a file path and a stream of the file’s contents,
        /// dispatches to the correct extractor based on extension, and returns
        /// the extracted text.
        /// </summary>
        /// <param name="path">The file path (used to determine the format).</param>
        /// <param name="stream">A readable stream containing the file data.</param>
        /// <returns>Extracted text, or an empty string for empty, too large or unsupported files.</returns>
        public string ExtractContent(string path,
            System.IO.Stream stream)
        {
            // Checked before any tracking, so rejected streams never appear in
            // GetActiveExtractions. Reading Length needs a seekable stream; a non-seekable one
            // throws NotSupportedException here, before the try.
            if (stream.Length == 0 ||
                stream.Length > _maxFileSize)
            {
                return string.Empty;
            }

            // Lowercased so that ".DOCX" and ".docx" take the same switch arm.
            string extension = System.IO.Path.GetExtension(path).ToLower();

            // ---------------------------------------------------------------
            //  Track the extraction so it can be listed while it runs.
            // ---------------------------------------------------------------
            ExtractionInfo info = new(path, stream.Length);
            // Added before the try so that the finally below always has a matching record to
            // remove.
            lock (_activeExtractions)
                _activeExtractions.Add(info);

            try
            {
                // Unknown extensions fall to the default arm and yield an empty string rather than
                // an exception. Extractors differ on failure: ExtractDocx, ExtractPptx,
                // ExtractXlsx and ExtractHtml log and return what they gathered, while ExtractPdf
                // and the archive routines let exceptions reach the catch below.
                return extension switch
                {
                    ".txt" or ".log" or ".org" or ".md" => ReadText(stream),
                    ".pdf" => ExtractPdf(stream, info),
                    ".docx" => ExtractDocx(stream),
                    ".pptx" => ExtractPptx(stream),
                    ".xlsx" => ExtractXlsx(stream),
                    ".html" => ExtractHtml(stream),
                    ".mmap" => ExtractMindManager(stream),
                    ".imx" => ExtractImx(stream),
                    ".xmind" => ExtractXmind(stream),
                    ".mm" => ExtractFreeMind(stream),
                    ".itmz" => ExtractItmz(stream),
                    ".mind" => ExtractMind(stream),
                    ".smmx" => ExtractSmmx(stream),
                    ".mgmx" => ExtractMgmx(stream),
                    ".mindnode" => ExtractMindNode(stream),
                    _ => string.Empty
                };
            }
            catch (Exception ex)
            {
                // Logs the full exception text, stack trace included, then the bare throw rethrows
                // it with its original stack so the caller sees where it started.
                Logger.Error(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble("", "³~j\\\u0014ÙAw")}{ex}"));
                throw; // Propagate – upstream code will decide what to do
            }
            finally
            {
                // Runs on a normal return and on a rethrow alike, so a record never lingers after
                // the call ends.
                lock (_activeExtractions)
                    _activeExtractions.Remove(info);
            }
        }
        /// <summary>
        /// Delegates to the MindManager importer, handing it the shared temp root rather than a
        /// per-call subfolder.
        /// </summary>
        private string ExtractMindManager(System.IO.Stream stream) => new WelreLio
                .Sys.Import.MindManager.MindManagerTextExtractor()
            .Extract(stream, _tempFolder);

        private string ExtractImx(System.IO.Stream stream)
        {
            // Reads one fixed entry from the unpacked archive and collects every ImxRegex match,
            // HTML-decoded.
            var result = ExtractFromArchive(stream, ImxRegex, Unscramble("\u0093\u009Frl:cOE", "Áz\u0012©¾B\u0082»xÌD¤\u0017"));
            return result;
        }

        /// <summary>
        /// Passes two entry names; ExtractFromArchive reads them in this order and skips any that
        /// is absent, so matches from the first entry come first in the output.
        /// </summary>
        private string ExtractItmz(System.IO.Stream stream) => ExtractFromArchive(
            stream, ItmzRegex, Unscramble("BWMj\"&4", "D\u008307"), Unscramble("\u0011âúõùëÇ\u0083ÌÖ®", ""));

        /// <summary>
        /// Single fixed entry, matched with SmmxRegex.
        /// </summary>
        private string ExtractSmmx(System.IO.Stream stream) => ExtractFromArchive(
            stream, SmmxRegex, Unscramble("", "½:\u0015çé"));

        /// <summary>
        /// Single fixed entry, matched with MgmxRegex.
        /// </summary>
        private string ExtractMgmx(System.IO.Stream stream) => ExtractFromArchive(
            stream, MgmxRegex, Unscramble("]OD[XY->\u007F 2\n", "¢\u0083(Ê¯\u009DÇ"));

        /// <summary>
        /// Unpacks the bundle to a fresh folder, parses a property-list file inside it, and walks
        /// the node tree breadth-first, gathering titles and notes into separate builders that are
        /// joined at the end.
        /// </summary>
        private string ExtractMindNode(System.IO.Stream stream)
        {
            string folder = System.IO.Path.Combine(_tempFolder, Guid.NewGuid().ToString());
            WelreLio.Common.FileSystemHelper.Extract(stream, folder);
            string contentsPath = System.IO.Path.Combine(folder, Unscramble("\u001DêâçÿÏÜÜ\u0098Å©§", "®·#ô\u000B`ì\u0091C<»©#A:²¢"));
            System.Text.StringBuilder titles = new();
            System.Text.StringBuilder notes = new();

            // Chained casts take the parsed root and an inner value as dictionaries and a nested
            // value as the array of root entries; a value of any other type throws
            // InvalidCastException, which propagates out through ExtractContent.
            Claunia.PropertyList.NSArray rootNodes = (Claunia.PropertyList.NSArray)(((Claunia.PropertyList.NSDictionary)((Claunia.PropertyList.NSDictionary)Claunia.PropertyList.PropertyListParser.Parse(contentsPath)).ObjectForKey(Unscramble("291\u0010\u000C\u0007", ""))).ObjectForKey(Unscramble("", "¤võÒ\"Ï")));
            System.Collections.Generic.List<Claunia.PropertyList.NSDictionary> pending = new();
            // Each root entry wraps its node under a further key; only that inner dictionary is
            // queued.
            for (int i = 0; i < rootNodes.Count; i++)
            {
                Claunia.PropertyList.NSDictionary rootNode = (Claunia.PropertyList.NSDictionary)((Claunia.PropertyList.NSDictionary)rootNodes[i]).ObjectForKey(Unscramble("\u0099\u009Ajd_w{C", "Å)\u000CùB\u0097j"));
                pending.Add(rootNode);
            }
            // pending works as a first-in, first-out queue: nodes are taken from the front and
            // their children appended at the back, so titles come out level by level. Example:
            // roots A and B, with A having child C, are visited as A, B, C.
            while (pending.Count > 0)
            {
                Claunia.PropertyList.NSDictionary node = pending[0];
                pending.RemoveAt(0);
                string title = ((Claunia.PropertyList.NSDictionary)node.ObjectForKey(Unscramble("", "¾.§Ä\u0083q²"))).ObjectForKey(Unscramble("vlhc", "")).ToString();
                // The title is normalised before it is appended; note text below is appended as
                // read.
                string plainTitle = Ixlerio.Text.TextNormalizer.Normalize(title, true, false, true);
                titles.Append(plainTitle + Unscramble("\u0091", "HÙ¡×Ù.<ø?º¹"));
                Claunia.PropertyList.NSDictionary note = (Claunia.PropertyList.NSDictionary)node.ObjectForKey(Unscramble("", "\u000B\u0003TÎ½ÙÊÙSQæ¼Gº"));
                // The code treats notes as optional; a node without one adds nothing to notes but
                // still contributes its title.
                if (note != null)
                {
                    string noteText = note.ObjectForKey(Unscramble("\u001Bíç÷×ÁÊË", "\u000BåÊÁ\u0018\u0002k%\u000B\u0085=rÑþ")).ToString();
                    notes.Append(noteText + Unscramble(")", ""));
                }
                Claunia.PropertyList.NSArray subnodes = (Claunia.PropertyList.NSArray)node.ObjectForKey(Unscramble("", "²Ü|ÛHI"));
                // Leaf nodes have no child array, so nothing more is queued for them.
                if (subnodes != null)
                {
                    foreach (Claunia.PropertyList.NSObject item in subnodes)
                    {
                        pending.Add((Claunia.PropertyList.NSDictionary)item);
                    }
                }
            }
            // Deletion happens only after parsing is done; a failure to delete is logged as a
            // warning and does not change the returned text.
            try
            {
                WelreLio.Sys.DirectoryHelper.Directory2.Delete(folder, true);
            }
            catch
            {
                Logger.Warn(
                    WelreLio.Common.Logging.Messages.Format(
                        Unscramble("\u0086¦§¹¹\u0087Ê\u0085\u0097 ckyyWO\u0011LZ+=;)\u0003\u001B\tW\u001AìþöùÕÇÝÏ\u009D", "ù\u001Dw2/1") + folder +
                        Unscramble("\u009B", "òÕ\u0007å!Ð\u0084")));
            }
            // Only the titles pass through StringUtils.Clean; the separator and the notes are
            // appended after cleaning.
            return Ixlerio.StringUtils.Clean(
                titles.ToString(), true, true) + Unscramble("_", "7z=f\u009DÌçXÝÕ/") +
                notes.ToString();
        }

        private string ExtractMind(System.IO.Stream stream) => ExtractFromArchiveEntry(
            stream, Unscramble("hmc4K[@X", "¥\u001D+\u0017rQÁ"), MindRegex);

        /// <summary>
        /// Reads the whole file as text, capped by ReadText, and keeps every FreeMindRegex match,
        /// HTML-decoded and each followed by a separator.
        /// </summary>
        private string ExtractFreeMind(System.IO.Stream stream)
        {
            // ReadText disposes its StreamReader, which also closes the stream passed in here.
            string content = ReadText(stream);
            System.Text.RegularExpressions.MatchCollection matches = FreeMindRegex.Matches(content);
            System.Text.StringBuilder result = new();
            foreach (System.Text.RegularExpressions.Match item in matches)
            {
                result.Append(System.Net.WebUtility.HtmlDecode(item.Value) + Unscramble("\u0001", "ÛÓ\u000BP\u0096Òå~+iX¾\u000EÀ"));
            }
            return result.ToString();
        }
        /// <summary>
        /// Common path for formats whose text sits in known files inside an archive: unpack to a
        /// GUID-named folder, read each named entry that exists, collect regex matches, then delete
        /// the folder in the finally block.
        /// </summary>
        private string ExtractFromArchive(System.IO.Stream stream,
    System.Text.RegularExpressions.Regex regex,
    params string[] entries)
        {
            string tempFolder = System.IO.Path.Combine(_tempFolder,
                Guid.NewGuid().ToString());
            try
            {
                // Extract the whole archive into the temporary folder.
                WelreLio.Common.FileSystemHelper.Extract(
                    stream,
                    tempFolder);

                System.Text.StringBuilder result = new();
                // Entries are visited in argument order; a missing one is skipped silently, so an
                // archive that holds none of them yields an empty string.
                foreach (string entry in entries)
                {
                    string entryPath = System.IO.Path.Combine(tempFolder, entry);
                    if (System.IO.File.Exists(entryPath))
                    {
                        // ReadAllText honours a byte-order mark and otherwise decodes as UTF-8.
                        string content = System.IO.File.ReadAllText(entryPath);
                        foreach (Match match in regex.Matches(content))
                        {
                            // Each match is HTML-decoded, e.g. "&amp;" becomes "&", and followed
                            // by a one-character separator.
                            result.Append(
                                System.Net.WebUtility.HtmlDecode(match.Value) +
                                Unscramble("/", ""));
                        }
                    }
                }
                return result.ToString();
            }
            finally
            {
                // Clean the temporary folder – only log errors because the file
                // may still be locked / protected by the OS.
                try
                {
                    // Checked because Extract may have thrown before the folder was created.
                    if (System.IO.Directory.Exists(tempFolder))
                    {
                        WelreLio.Sys.DirectoryHelper.Directory2.
                            Delete(
                                tempFolder,
                                true);
                    }
                }
                catch
                {
                    // Delete errors are only logged, so they cannot replace the returned text or
                    // an exception that is already leaving the try block.
                    Logger.Warn(
                        WelreLio.Common.Logging.Messages.Format(
                            Unscramble("ü\u00A0¡£³¹Ä\u009F\u009DÙemcsiA\u000BF\\-7!'=\u0011\u0013Q\u001C\u0016ôè÷ïÍÛÉ\u0097", "0ï\u0012\u0088xÕë_") +
                            tempFolder + Unscramble("º", "ö'(NnF-I=")));
                }
            }
        }
        /// <summary>
        /// Single-entry variant: the entry has to exist, otherwise ReadAllText throws and the
        /// exception propagates. The folder is deleted right after reading, before matching, and
        /// matches are passed through Regex.Unescape instead of HTML decoding, e.g. a literal
        /// backslash-n in a match becomes a newline.
        /// </summary>
        private string ExtractFromArchiveEntry(
    System.IO.Stream stream,
    string entry,
    System.Text.RegularExpressions.Regex regex)
        {
            string tempFolder = System.IO.Path.Combine(_tempFolder,
                Guid.NewGuid().ToString());

            // Unzip the archive
            WelreLio.Common.FileSystemHelper.Extract(
                stream, tempFolder);

            string text = System.IO.File.ReadAllText(
                System.IO.Path.Combine(tempFolder, entry));

            try
            {
                WelreLio.Sys.DirectoryHelper.Directory2.Delete(
                    tempFolder, true);
            }
            catch
            {
                Logger.Warn(
                    WelreLio.Common.Logging.Messages.Format(
                        Unscramble("ÐüÍÇ×Ýà³¡õ¸\u0086\u0086\u0094\u008Ce'zpqSECYM?m02\u0010\u000C\u0013\u0003\u0011÷õ³",
                            "\u0013ÕFg}¿e:/") +
                        tempFolder + Unscramble("\u0091", "")));
            }

            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(text);
            System.Text.StringBuilder result = new();
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                result.Append(System.Text.RegularExpressions.Regex.Unescape(match.Value) + Unscramble("r", "Ó5g\u0008ÎR"));
            }
            return result.ToString();
        }

        /// <summary>
        /// XMind text comes from one XML entry inside the archive; every text node in that entry is
        /// taken.
        /// </summary>
        private string ExtractXmind(System.IO.Stream stream) => ExtractXmlFromArchive(stream, Unscramble("", ".\u0086Âs.x"));

        /// <summary>
        /// The XML is read before the folder is deleted because ExtractXmlText loads from the
        /// extracted file's path.
        /// </summary>
        private string ExtractXmlFromArchive(System.IO.Stream stream, string entry)
        {
            string tempFolder = System.IO.Path.Combine(_tempFolder, Guid.NewGuid().ToString());
            WelreLio.Common.FileSystemHelper.Extract(stream, tempFolder);
            string text = System.IO.Path.Combine(tempFolder, entry);
            string result = ExtractXmlText(text);
            try
            {
                WelreLio.Sys.DirectoryHelper.Directory2.Delete(tempFolder, true);
            }
            catch
            {
                Logger.Warn(
                    WelreLio.Common.Logging.Messages.Format(
                       Unscramble("³\u009Dmgw}\0SA\u0015X&&4,:F\u0019\u0011\u0016òæâöìÜ\u008C×Ó³\u00AD¬¢²\u0096\u0092Ò", "ÛgÓÞày£&v") + tempFolder + Unscramble("\u0003", "")));
            }
            return result;
        }

        private string ExtractXmlText(string path)
        {
            System.Xml.Linq.XDocument document = System.Xml.Linq.XDocument.Load(path);
            // Joins all text nodes in document order with a separator; XCData derives from XText,
            // so CDATA content is included, while attribute values are not.
            return string.Join(Unscramble("ë", "0\u0016JQ¤[§Þ"), from textNode in document.DescendantNodes().OfType<System.Xml.Linq.XText>()
                                                                      select textNode);
        }

        /// <summary>
        /// Reads in 100,000-character chunks until end of stream or until the builder passes
        /// _maxCharacters. Example: with a limit of 1,000,000 and a 2,500,000-character file, after
        /// ten reads the length is exactly 1,000,000, which still passes the &lt;= test, so an
        /// eleventh read runs and stops the loop at 1,100,000.
        /// </summary>
        private string ReadText(System.IO.Stream stream)
        {
            // StreamReader honours a byte-order mark and otherwise decodes as UTF-8; disposing it
            // closes the stream it was given.
            using var streamReader = new System.IO.StreamReader(stream);
            System.Text.StringBuilder stringBuilder = new();
            int num = 100000;
            char[] array = new char[num];
            int count;
            do
            {
                count = streamReader.Read(array, 0, num);
                stringBuilder.Append(array, 0, count);
            } while (count > 0 && stringBuilder.Length <= _maxCharacters);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Opens the document under the watchdog, then groups each page's words into blocks and
        /// lines with PdfPig's recursive XY-cut, so text follows layout blocks rather than raw
        /// content order. Words in a line are joined by single spaces and every line ends with a
        /// newline. Counts success or failure and, on failure, logs and rethrows.
        /// </summary>
        private string ExtractPdf(System.IO.Stream stream, ExtractionInfo info)
        {
            System.Text.StringBuilder result = new();
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                using UglyToad.PdfPig.PdfDocument document = OpenPdf(stream, info, PdfOpenTimeoutMs);
                var pages = document.GetPages();
                int pageNo = 0;
                // Count enumerates the pages once for the status text; the foreach below
                // enumerates them again.
                int numPages = pages.Count();
                // The status reports the page count and the time spent so far, mostly the open;
                // setting Status also refreshes Updated.
                info.Status = $"{Unscramble("æÞÙÛ£©ô", "s¼e\u0015åì\u0005")}{numPages}{Unscramble("4kCNUD\u0010e", "")}{watch.ElapsedMilliseconds:N0}{Unscramble("\u009D©¸", "")}";

                foreach (var page in pages)
                {
                    var builder = new System.Text.StringBuilder();
                    pageNo++;
                    // Restarted for every page, so elapsed figures after this point cover only the
                    // current page, including the one in the final log line.
                    watch.Restart();

                    var words = page.GetWords();
                    var blocks = UglyToad.PdfPig.DocumentLayoutAnalysis.PageSegmenter.RecursiveXYCut.Instance.GetBlocks(words);
                    foreach (var block in blocks)
                    {
                        foreach (var line in block.TextLines)
                        {
                            var lineBuilder = new System.Text.StringBuilder();
                            for (int i = 0; i < line.Words.Count; i++)
                            {
                                var word = line.Words[i];
                                lineBuilder.Append(word.Text);
                                if (i < line.Words.Count - 1)
                                {
                                    lineBuilder.Append(' ');
                                }
                            }
                            lineBuilder.Append('\n');
                            builder.Append(lineBuilder);
                        }
                    }
                    // A fixed two-character sequence is removed from the page text before it is
                    // appended.
                    result.Append(builder.Replace(Unscramble("\u009B·", "#\u0084¡m>âqÉ\u001C"), ""));
                    info.Status = $"{Unscramble("\u009B³¾\u0085Ç", "®é©\u0086")}{pageNo}{Unscramble("\u008FÙÛä", "®är©\u0086")}{numPages}{Unscramble("°òæÑÞÒÙµ\u00AD«øý¨\u008E\u009CÃ!", "")}{builder.Length:N0}{Unscramble("ÅÒ\u00ADn|nz'\u0004", "ÔÝIï¼uú*·\u009A")}{result.Length:N0}{Unscramble("Ö Sgxy\u0019\n", "¸)v\u00A0\u0005¬q")}{watch.ElapsedMilliseconds:N0}{Unscramble("l>)", "üE°Y_û;f3:X")}";

                    // Tested after a whole page has been appended, so the result can exceed the
                    // limit by up to one page.
                    if (result.Length > _maxCharacters)
                    {
                        break;
                    }
                }
                // Counted whenever no exception occurred, including runs that stopped early at the
                // limit.
                PdfSuccessCount++;
            }
            catch (Exception ex)
            {
                PdfFailureCount++;
                // The log line carries both running totals and the full exception; the rethrow
                // sends it on to ExtractContent, which logs it again.
                Logger.Error(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble("Y@]H^Id\u000E*:\u0005\u0017\u001A\u001C\u0013íªæðöÊÈ\u0094Þº½¢¶½\u0091\u0085\u009D\u009D\"ytq>FC]N$&;v;\u000B\u0019R[", "/õ\u007Fu±f`")}{info.FileName}{Unscramble("", "ãÍÁ4½yhí·\u0014ø")}{PdfSuccessCount}{Unscramble("KL#\u001EçÍ÷âïÅÈÆÐ¯©\u0088´µ\u008F\u009F\u0083\u009DCh{{h\u0019\n", "!_åþ Ï")}{PdfFailureCount}{Unscramble("", "\u0018ÓØìV°")}{ex}"));
                throw;
            }

            Logger.Info(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble("RfQ^RY5-+v", "")}{result.Length:N0}{Unscramble("¯õõÅÙÓÚ´¢¼¦ü\u0085\u0098\u009E\u0095 ", "")}{info.FileName}{Unscramble("\u000F_Sd", "ù\u0095ÓË'Ã´^û¾")}{watch.Elapsed:c}"));
            return result.ToString();
        }

        // ------------------------------------------------------------------
        //  Utility – open a PDF with a watchdog timeout
        // ------------------------------------------------------------------
        private UglyToad.PdfPig.PdfDocument OpenPdf(System.IO.Stream stream,
    ExtractionInfo info,
    int timeoutMs = PdfOpenTimeoutMs)
        {
            // Written by the background task and read after Wait returns; the completed Wait
            // orders the write before the read.
            UglyToad.PdfPig.PdfDocument? document = null;

            // PdfDocument.Open runs on the thread pool so that this thread can stop waiting;
            // exceptions from Open are caught and logged inside the task, so the task itself
            // finishes without faulting.
            var task = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    document = UglyToad.PdfPig.PdfDocument.Open(stream);
                }
                catch (Exception ex)
                {
                    Logger.Error(
                    WelreLio.Common.Logging.Messages.Format(
                        $"{""}{info.FileName}{Unscramble("\u0086ã", "V~Ó\u0014¯q")}{ex.Message}"));
                }
            });

            // Wait up to the pre‑configured timeout
            if (!task.Wait(timeoutMs))
            {
                // The task is still running – record it as an orphan
                _orphanedTasks.TryAdd(task, 0);

                // The background task is not cancelled and may keep using the stream after this
                // throws; it stays in _orphanedTasks until CleanupOrphanedTasks sees it finish.
                throw new TimeoutException(
                    $"{Unscramble("", "ï¼\u0096+Xç>óK\u000C\u009F!ùG")}{timeoutMs:N0}{Unscramble("c'\"", "")}");
            }

            return document!;
        }

        // ------------------------------------------------------------------
        //  Watchdog – removes orphaned or finished tasks
        // ------------------------------------------------------------------
        private void CleanupOrphanedTasks()
        {
            // Keys on a ConcurrentDictionary returns a snapshot, so removing entries inside the
            // loop is allowed, and tasks that OpenPdf adds during a pass are handled on the next
            // tick.
            foreach (var task in _orphanedTasks.Keys)
            {
                // Faulted is tested first because a faulted task also reports IsCompleted.
                if (task.IsFaulted)
                {
                    // Wait observes the task's exception so it is not later reported as
                    // unobserved; the AggregateException it throws is discarded.
                    try { task.Wait(); } catch (AggregateException) { } // Swallow ‑ just clean up
                    _orphanedTasks.TryRemove(task, out _);
                }
                else if (task.IsCompleted)
                {
                    // Completed and cancelled tasks are dropped; tasks still running stay for the
                    // next tick.
                    _orphanedTasks.TryRemove(task, out _);
                }
            }
        }
        // ------------------------------------------------------------------
        //  Format‑specific helpers
        // ------------------------------------------------------------------
        private string ExtractDocx(System.IO.Stream stream)
        {
            // Opens the package read-only, loads the main document part as XML with a prefix bound
            // to WordNamespace, and for each node picked by the outer XPath appends the inner text
            // of its matching descendants followed by a newline. Errors are logged and whatever
            // was gathered so far is returned.
            System.Text.StringBuilder result = new();
            try
            {
                using WordprocessingDocument wordDoc = WordprocessingDocument.Open(stream, false);
                // The same NameTable serves both the namespace manager and the XmlDocument, so
                // prefixes resolve against one set of names.
                var ns = new System.Xml.NameTable();
                var nsManager = new System.Xml.XmlNamespaceManager(ns);
                nsManager.AddNamespace(Unscramble("\u0084", "Ý\u000Cü\r°zðr\u0081¹"), WordNamespace);

                System.Xml.XmlDocument xDoc = new(ns);
                xDoc.Load(wordDoc.MainDocumentPart.GetStream());

                foreach (var node in xDoc.SelectNodes(Unscramble("¨¡â¦Ó", "!2\u008A©\u001F¬"), nsManager))
                {
                    foreach (System.Xml.XmlNode item in ((System.Xml.XmlNode)node).SelectNodes(Unscramble("", "25áW\u0086¯"), nsManager))
                    {
                        result.Append(item.InnerText);
                    }
                    result.Append(Environment.NewLine);
                    // Tested after each outer node, so output can overshoot the limit by one
                    // node's text.
                    if (result.Length > _maxCharacters)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble("", ".µ©HÓà\u00ADEÛ")}{ex.Message}"));
            }

            return result.ToString();
        }
        private string ExtractPptx(System.IO.Stream stream)
        {
            // Walks the slides by index in the order of the presentation's slide-id list,
            // appending each slide's text and a newline, and stops once the limit is passed;
            // errors are logged and the partial text is returned.
            System.Text.StringBuilder result = new();
            try
            {
                using PresentationDocument presentationDocument = PresentationDocument.Open(stream, false);
                // A package without a presentation part yields an empty string.
                var presentationPart = presentationDocument?.PresentationPart;
                if (presentationPart != null)
                {
                    // The count comes from SlideParts, while GetSlideText resolves each index
                    // through SlideIdList.
                    int count = presentationPart.SlideParts.Count();
                    for (int i = 0; i < count; i++)
                    {
                        result.Append(GetSlideText(presentationPart, i) + System.Environment.NewLine);
                        if (result.Length > _maxCharacters)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble(";ýøáûÂÜûÓÅ°\u008D\u00A0¶\u008D·\u0081\u0082\u0099v[}pNS\u000EPD /!,6\t\u0003N[", "")}{ex.Message}"));
            }
            return result.ToString();
        }
        private string GetSlideText(DocumentFormat.OpenXml.Packaging.PresentationPart presentationPart, int index)
        {
            // ChildElements[index] is cast to SlideId, and its relationship id leads to the slide
            // part through GetPartById.
            string text = ((DocumentFormat.OpenXml.Presentation.SlideId)presentationPart.Presentation.SlideIdList.ChildElements[index])?.RelationshipId;
            // A slide with no relationship id contributes an empty string, which ExtractPptx still
            // follows with a newline.
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            DocumentFormat.OpenXml.Packaging.SlidePart slidePart = (DocumentFormat.OpenXml.Packaging.SlidePart)presentationPart.GetPartById(text);
            System.Text.StringBuilder result = new();
            // The text runs of each DrawingML paragraph are concatenated and then a newline is
            // added, so a text box with two paragraphs gives two lines.
            foreach (DocumentFormat.OpenXml.Drawing.Paragraph item in slidePart.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Paragraph>())
            {
                foreach (DocumentFormat.OpenXml.Drawing.Text item2 in item.Descendants<DocumentFormat.OpenXml.Drawing.Text>())
                {
                    result.Append(item2.Text);
                }
                result.Append(System.Environment.NewLine);
            }
            return result.ToString();
        }

        private string ExtractXlsx(System.IO.Stream stream)
        {
            // Streams the first worksheet part the package lists through OpenXmlReader, so only
            // one Cell element is loaded at a time; each resolved cell value goes on its own line.
            // No other worksheet is read.
            System.Text.StringBuilder stringBuilder = new();
            try
            {
                using SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(stream, false);
                DocumentFormat.OpenXml.Packaging.WorkbookPart workbookPart = spreadsheetDocument.WorkbookPart;
                var worksheetPart = workbookPart.WorksheetParts.FirstOrDefault();

                // A workbook with no worksheet part gives an empty result without error.
                if (worksheetPart == null)
                {
                    return stringBuilder.ToString();
                }

                var openXmlReader = DocumentFormat.OpenXml.OpenXmlReader.Create(worksheetPart);
                while (openXmlReader.Read())
                {
                    // Rows and other elements are passed over; only Cell elements are loaded and
                    // resolved.
                    if (openXmlReader.ElementType == typeof(DocumentFormat.OpenXml.Spreadsheet.Cell))
                    {
                        var cell = (Cell)openXmlReader.LoadCurrentElement();
                        var cellStr = GetCellValue(workbookPart, cell);
                        stringBuilder.Append(cellStr + System.Environment.NewLine);
                        // Tested after each cell, so the result can exceed the limit by one cell
                        // value.
                        if (stringBuilder.Length > _maxCharacters)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble("", "\u000CHf\u00885i>èØ\u0015")}{ex.Message}"));
            }
            return stringBuilder.ToString();
        }
        private string GetCellValue(WorkbookPart workbookPart, Cell cell)
        {
            // Returns the cell's raw inner text unless its DataType says otherwise: a
            // shared-string cell holds an index into the workbook's SharedStringTable, e.g. "3"
            // selects the fourth item, and a boolean cell maps "0" to one fixed word and any other
            // text to another. Cells of other types return the raw text.
            string result = "";
            // Null cells and cells with no text give an empty string before any lookup.
            if (cell == null || cell.InnerText.Length == 0)
            {
                return result;
            }

            result = cell.InnerText;
            if (cell.DataType != null)
            {
                switch (cell.DataType.Value)
                {
                    case CellValues.SharedString:
                        {
                            var foundSharedStringTablePart = workbookPart.GetPartsOfType<DocumentFormat.OpenXml.Packaging.SharedStringTablePart>().FirstOrDefault();
                            // Without a shared string table the raw index text is returned
                            // unchanged.
                            if (foundSharedStringTablePart != null)
                            {
                                // int.Parse throws on a non-numeric index and ElementAt on an
                                // index past the end; ExtractXlsx catches both and logs them.
                                result = foundSharedStringTablePart.SharedStringTable.ElementAt(int.Parse(result)).InnerText;
                                break;
                            }

                            break;
                        }
                    case CellValues.Boolean:
                        result = ((!(result == "0")) ? Unscramble("\u000E3=*", "\u009BC¼¾g,\u0010M") : Unscramble("ÃÍßÉä", "\u0084|\u008Bøzg"));
                        break;
                }
            }
            return result;
        }
        private string ExtractHtml(System.IO.Stream stream)
        {
            // Loads the HTML with HtmlAgilityPack, normalises the whole serialised document, and
            // caps the result by its UTF-8 length. Errors are logged and whatever result holds is
            // returned.
            string result = "";
            try
            {
                var htmlDocument = new HtmlDocument();
                htmlDocument.Load(stream);

                // The normaliser receives the full serialised markup of the document node.
                result = Ixlerio.Text.TextNormalizer.Normalize(htmlDocument.DocumentNode.OuterHtml, false, false, true);

                byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(result);
                // The limit is compared with the UTF-8 byte count rather than the character count,
                // so multi-byte text is cut sooner: with a limit of 1,000,000, 600,000 two-byte
                // characters make 1,200,000 bytes and exceed it.
                if (utf8Bytes.Length > (int)_maxCharacters)
                {
                    // Decodes only the first _maxCharacters bytes back into a string.
                    var truncatedString = System.Text.Encoding.UTF8.GetString(utf8Bytes, 0, (int)_maxCharacters);

                    var i = truncatedString.Select((c, idx) => new { Character = c, Index = idx }).Reverse().FirstOrDefault(item => !((item.Character & 192) == 128))?.Index + 1 ?? 0;

                    result = truncatedString.Substring(0, i);
                }


                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(
                    WelreLio.Common.Logging.Messages.Format($"{Unscramble("", "\u0006q7§æ\u001DÆ0")}{ex.Message}"));
            }
            return result;
        }

        // ------------------------------------------------------------------
        //  Static – logger, namespaces and patterns
        // ------------------------------------------------------------------
        private static readonly WelreLio.Common.Logging.ILogger Logger = WelreLio.Common.Logging.LoggerFactory.CreateLogger(
                    Unscramble("úÝÙ\u0081¸°±±È¾\u0091\u009Aqiy6KCU@~:=\"6=\u0011\u0003\u0001", "\u0018ì'\u0082¨ze9¾\u00ADS"));


        /// <summary>
        /// Namespace URI bound to the XPath prefix in ExtractDocx.
        /// </summary>
        private static readonly string WordNamespace = Unscramble("ùìëÖ\u0097\u009B\u0094±ª¸²³\u0084\u009FÝ\u0095rl~osIJ\\H,);%s\u000B\u0019\u0015V÷èüñìÑÅÒÝÌµ¤º¼\u008F\u0085ßÅÎ6;;vC@^", "\u0087¾\u000B@«S[Ys4z\u001A¢My");
        /// <summary>
        /// Static fields are initialised in textual order, so each pattern has to stay above the
        /// Regex built from it; moving a Regex line above its pattern would hand it a null pattern.
        /// </summary>
        private static readonly string ImxPattern = Unscramble("ª¶¬ª¢ÕÞÜÊ¤º»¯ý\u008F\u008E\u008BÄ#k`{A\n_ZP.,, &\u0002\u0004-V\u0018çäõÇ\u008CÊÕÛÒ\u0099â§¿\u0099\u009CÍÈÔ+',2\u001E\u0015\u0013j\u001249=)\u0005\u0015\u001A\u000CBª", "");
        /// <summary>
        /// Compiled regexes are built once per type and shared by every instance; Regex matching
        /// methods can be called from concurrent extractions.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex ImxRegex = new(ImxPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string ItmzPattern = Unscramble("~bXVR\røó³·µøô\u0093å\u0095îòéùÂÀ", "");
        private static readonly System.Text.RegularExpressions.Regex ItmzRegex = new(ItmzPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string SmmxPattern = Unscramble("", "=úõl\u009D\u0085û");
        private static readonly System.Text.RegularExpressions.Regex SmmxRegex = new(SmmxPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string MgmxPattern = Unscramble("÷ÙÑÉÇnm+HmC[]^5i\u0004..\0QQ\u0017æ²ßúüÍÅæÜ¸³ìëõ¸´Í¥*/1( \u007F\u0005\\_\u0005\u0016?1-\u000B\u000C\u0007IW", "\u000F»¨l<¾sO\n©oÅ\u000F$\u0011");
        private static readonly System.Text.RegularExpressions.Regex MgmxRegex = new(MgmxPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string MindPattern = Unscramble("", "\u0007ø!?.");
        private static readonly System.Text.RegularExpressions.Regex MindRegex = new(MindPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string FreeMindPattern = Unscramble("", "");
        private static readonly System.Text.RegularExpressions.Regex FreeMindRegex = new(FreeMindPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

        // ------------------------------------------------------------------
        //  Nested helper class – holds per‑extraction statistics
        private class ExtractionInfo : IComparable
        {
            /// <summary>
            /// Holds the path passed to ExtractContent, unchanged.
            /// </summary>
            public string FileName { get; private set; }        // File name or path

            public long Size { get; private set; }      // Length of the stream
            private string _status; // Backing field for Status
            /// <summary>
            /// Every assignment stamps Updated with local time, so Updated shows when progress was
            /// last reported.
            /// </summary>
            public string Status
            {                             // Progress text, also refreshes Updated
                get => _status;
                set
                {
                    _status = value;
                    Updated = System.DateTime.Now;
                }
            }

            public System.Guid Id { get; private set; }      // Unique execution id

            /// <summary>
            /// Local time from DateTime.Now; CompareTo orders records by this value.
            /// </summary>
            public System.DateTime Started { get; private set; }
            public System.DateTime Updated { get; private set; }

            public ExtractionInfo(string fileName, long size)
            {
                FileName = fileName;
                Size = size;
                Id = Guid.NewGuid();
                Started = DateTime.Now;
                Updated = DateTime.Now;
            }

            /// <summary>
            /// Orders by Started, earliest first; any object that is not an ExtractionInfo, null
            /// included, makes this return 1, so that object sorts before this one.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (!(obj is ExtractionInfo))
                {
                    return 1;
                }
                ExtractionInfo other = (ExtractionInfo)obj;
                return Started.CompareTo(other.Started);
            }

            /// <summary>
            /// Size is in bytes and shown in thousands with no decimals, e.g. 1,234,567 becomes
            /// "1,235"; the number and both timestamps use the current culture's formatting.
            /// </summary>
            public override string ToString() => FileName + Unscramble("\"?", "\u000C;ðß$N»<\u0099") +
                                    $"{Size / 1000.0:N0}" + Unscramble("?m\u0003\u0014", "\u009F\u000BË¨×-") +
                                    $"{Started}" + Unscramble("HBV", "\u001E+f¸v\u009BÉëK") +
                                    $"{Updated}" + Unscramble("ÃÔ", "\u0017c,Gp\"\u0005 ºæ") +
                                    Status;
            /// <summary>
            /// Same transform as the outer Unscramble: each character is XORed with (keyChar + 7 *
            /// i) % 255, where keyChar is the sum of the key's first four characters.
            /// </summary>
            private static string Unscramble(string text, string key)
            {
                char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (char)((array[i] ^ ((keyChar + i * 7) % 255)));
                }
                return new string(array);
            }
        }
    }
}
