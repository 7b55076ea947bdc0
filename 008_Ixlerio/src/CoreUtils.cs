namespace Ixlerio;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using SkiaSharp;

using WelreLio.Core;
using WelreLio.Core.Logging;
using Ixlerio.Views;
using Ixlerio.Documents;


public static class CoreUtils {
    private static readonly ILogger Logger = LogManager.GetLogger(Deobfuscate("½\u0098\u007Fm=QDRNcI-';-\t\u0002\u001D", "]¿¼\u001DV\u001F"));
    /// <summary>
    /// The two clients are shared process-wide; DownloadToStreamAsync picks one per call, and the
    /// static constructor gives the second one a no-cache header.
    /// </summary>
    public static HttpClient DefaultHttpClient = new HttpClient();
    public static HttpClient NoCacheHttpClient = new HttpClient();

    /// <summary>
    /// Created on the first ProcessText call and reused afterwards; ProcessText empties its text
    /// after each use so no content carries into the next call.
    /// </summary>
    private static IIxlerioWrapperView SharedWrapperView = null;

    /// <summary>
    /// Only the plain space is trimmed by TrimSpaces and TrimEndSpaces; tabs and line breaks stay.
    /// </summary>
    private static char[] SpaceChars = [' '];

    public static readonly string UrlPatternBody =
        Deobfuscate("\u0004[N58<i!\u0002\u001F\u0002PÜÛ±¯À\u008Cö\u009E\u0090\u0097\u009D¬ù¡ÒÄÉÓ¡Z#H0\u0003u\u001Ak\u0019\u0019d\u000FsMS3I[¹×¿çýÛ\u008Bî\u008Cîó°õ¹»\u0096Æ\u0086*!9DC\u0019\u0017\u001C`#d*gs\\H,&¯Ô¤·Á\u008E÷\u0095åè\u009Bçùç¿Õ×Å\\*pH`\u0006q\u0001\u0015\u0006'`2\u0006\u0019[\r^U¬³Ó³\u009E\u0080\u0087\u009Eæ¥æ¨éÍÞ³©\u00A0;W<e{F\u0003O\u000Cns\u000C\u0003>K\u0017DV»¤Í½ÅÄ\u0081É\u008Aìñ\u0092\u008A\u0081Û·ÜÐ+Sn;gypS\u0014:wclq>@*\u0019Rü½¹¢ÿÕ\u0098\u009Fâ¡°\u0088ëÌÑ²ª\u0099y=O~Z\u001ARJ\u000F\u001F{\u007Fm=<^XEÞö£\u00ADÄ\u0096\u0080\u0081æë\u0095\u008Cè\u0082ËÅ\u0088É\u007F!\"\"E\u0015\u0001\u0006g=z\u0014fpP6)I\u00AD¾Óé\u00ADÿÎÊ\u008AÂº\u0091°§¹ØÝÎ£Zi=2\nul\u0008\u0004\u0019(xs^AG^UØ¤¹±ûÆ\u0083Ï\u008Cîóõ\u0087\u0083È±ß§,+M2C\u0001q\u001Cgkekm\u001ECQ/WÿÕó³Æ\u0094\u0086\u008BØí¡\u0093®î\u009EÃÛÑ*/R*4xK\u001CB\u000Fktp\u0004>G,\\\"ª\u00ADÏ°ý\u008Fó\u009Eáíçéã\u00A0ÁÓ©ÑzVn<{\u0017\u0003\u000C]n,\u000C#m\u001BD^R½\u00A0¯¾¡\u008Dðï\u0085âà\u0094·ð\u009EÛßÀ%WS8A\u000Fw\u001D\u0018\u001Cm\u0012r\0K6XTD¼Í²¦þ\u0084ÎêÂà\u0097ã÷Ø\u0089Â\u0090\u00A0~>n3\u000B\u0001\u0010",
           ""
        );
    /// <summary>
    /// UrlRegex is built from this prefix plus UrlPatternBody, so changing either string changes
    /// what IsUrl accepts.
    /// </summary>
    public static readonly string UrlPattern =
        Deobfuscate("ãíã¾\u009B²\u0086Õ", "Ñ\u0080|üJ")
        + UrlPatternBody;
    /// <summary>
    /// Compiled and case-insensitive; IsUrl, TryGetUrlExtension and TryGetRemoteContentType all
    /// depend on it.
    /// </summary>
    public static readonly Regex UrlRegex =
        new Regex(
            UrlPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase
        );
    private static readonly string LinkPattern =
        Deobfuscate("5\u001B\u0011lE\u001C4g}\u0007?\u001DP[[£«³±\u0089õ\u009F\u008A\u0081\u009B\u0093³¡\u009D\u0095\u0091Û\u00A0.$, }\u0006tjJehv|F@D^ ¬·®ÆÀÆÖÈÆ¼ä\u008Dü÷Ï¬ÛÅ8RL`C\r\u0013\ta\u001D?b\u000Bw?7\u0005$©¸ÒÉ£ÿ\u0084\u0098\u0093ä\u009Aº\u0089óÝÓ««\u0089+P>@~^m\u001E\u0001ldl`E\u00143\u0005T",
           "\u0085\u000F¦áUø9=×"
        );
    public static readonly Regex LinkRegex =
        new Regex(
            LinkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase
        );
    private static readonly string EmbedPattern =
        Deobfuscate("", "");
    public static readonly Regex EmbedRegex =
        new Regex(
            EmbedPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase
        );

    /// <summary>
    /// Checked in array order by TryGetUrlExtension and TryGetFileExtension, and the first suffix
    /// that matches wins, so an entry that is a suffix of a later one would hide it.
    /// </summary>
    private static readonly string[] ImageExtensions =
    [
        Deobfuscate("_\u0008\u0011á", "|ûu\u0083RyÂ"),
        Deobfuscate("\u0085ØÉ§", ""),
        Deobfuscate("Ü\u0093qmh", "Q3\u008Bâ-Ì´\u0089=Ó"),
        Deobfuscate("", "lþo\u0008\"x\u008CJ"),
        Deobfuscate("?ozD]", ""),
        Deobfuscate("¨þâü", "ãäVgÆéKG")
    ];
    /// <summary>
    /// Flat list of alternating pairs: an even index holds the value compared against, and the
    /// following odd index holds the value returned. The lookups read i + 1, so the array must keep
    /// an even length; the ten entries form five pairs.
    /// </summary>
    private static readonly string[] MimeTypePairs =
    [
        Deobfuscate("vKLS^m9>0", ""),
        Deobfuscate("Û\u008Cjl", "¤TÅ7J"),
        Deobfuscate("", ";h[¸ê\u0083Mþ"),
        Deobfuscate("ºñÒÎ", ""),
        Deobfuscate("\u009C\u0091elw6GNH", "ús\u009Fç×ðï\""),
        Deobfuscate("2DCW", "Õ«Z@\u0003³\u009Báa£Áyõ"),
        Deobfuscate("12\u0007\n\u0011Tõìòç", "ñ\t\u008AÒ9#\u0018"),
        Deobfuscate("", "¦ä\u0087B\u008DD<â½}>"),
        Deobfuscate(" =69\0C\0\u000Cæ£÷ûñ", "h±æHòõeî"),
        Deobfuscate("\u0087ÃÁÙ", "9ò¬ÐÛþw£\u008F:")
    ];

    /// <summary>
    /// Runs after every field initializer above, so NoCacheHttpClient already exists; the header is
    /// set once and then sent with each of that client's requests.
    /// </summary>
    static CoreUtils() {
        NoCacheHttpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue {
            NoCache = true
        };
    }

    /// <summary>
    /// Loads the text into the shared holder, lets the organizer process it (optionally rendering),
    /// reads the result back and clears the holder. The table placeholder token is then replaced,
    /// and if flattenTables is set each table row is rewritten as its cell texts while other lines
    /// are kept. Because the view is shared and mutated, concurrent calls would see each other's
    /// text.
    /// </summary>
    public static string ProcessText(string text, bool flattenTables, bool render = false) {
        if (SharedWrapperView == null) {
            SharedWrapperView = new IxlerioWrapperView();
        }
        IxlerioContentHolder holder = SharedWrapperView.Organizer.ContentHolder;
        holder.SetText(holder.FullRange, text);
        SharedWrapperView.Organizer.ProcessContent(render);
        string result = holder.GetText(holder.FullRange);
        // Clearing here is what lets the next call start from an empty holder.
        holder.SetText(holder.FullRange, "");
        result = result.Replace(TableFormat.PlaceholderToken, Deobfuscate("¿", "4m\t\u000BÚB\u00088t\u0081"));
        if (flattenTables) {
            string[] lines = result.Split(['\n']);
            StringBuilder builder = new StringBuilder();
            bool previousWasRow = false;
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
                string line = lines[lineIndex];
                if (TableFormat.IsTableRow(line, out int columnCount)) {
                    // The row separator goes only between consecutive rows, so the first row of a
                    // block gets no prefix.
                    if (previousWasRow) {
                        builder.Append(Deobfuscate("{", "mûL»\u0094\u00ADÓ\u0015QM"));
                    }
                    string[] cells = TableFormat.SplitTableRow(line, false);
                    // The first and last elements from SplitTableRow are skipped. For example,
                    // with four elements only indices 1 and 2 are written, each with escaped
                    // separators unescaped and a suffix appended.
                    for (int cellIndex = 1; cellIndex < (cells.Length - 1); cellIndex++) {
                        builder.Append(cells[cellIndex].Replace(TableFormat.EscapedSeparator, Deobfuscate("\u0081", "")) + Deobfuscate("D", "\u001F 0Þµ)"));
                    }
                    previousWasRow = true;
                } else {
                    builder.Append(line);
                    // Every non-row line except the last gets a trailing separator, so the output
                    // does not end with an extra one.
                    if (lineIndex < (lines.Length - 1)) {
                        builder.Append(Deobfuscate("¯", ""));
                    }
                    previousWasRow = false;
                }
            }
            result = builder.ToString();
        }

        return result;
    }
    /// <summary>
    /// The three replacements run in sequence, and each later one sees the output of the earlier
    /// ones, so their order matters.
    /// </summary>
    public static string NormalizeText(string text) {
        text = text.Replace(Deobfuscate("\u0018a", ""), Deobfuscate("(\u001FòëîæøÀøÆØ²\u009A", ""));
        text = text.Replace(Deobfuscate("ËÂ", "Ô\u000E\u0098fbS-"), "");
        return text.Replace(Deobfuscate("Sje~E[W]\u00133/'\u0001", ""), Deobfuscate("\nw", ""));
    }
    /// <summary>
    /// Builds a new, unshared view, loads the text and gets its outer bounds. With markers enabled,
    /// the start marker is found and deleted first, and the end marker is searched only afterwards,
    /// so its position already reflects the removed start marker. A marker that is not found falls
    /// back to the document start or end. The caret is placed at the selection end.
    /// </summary>
    private static IIxlerioOrganizer CreateOrganizer(string text, bool useSelectionMarkers) {
        IIxlerioOrganizer organizer = ((IIxlerioWrapperView)new IxlerioWrapperView()).Organizer;
        IxlerioContentHolder holder = organizer.ContentHolder;
        holder.SetText(holder.FullRange, text);
        holder.GetBounds(holder.FullRange, false, out TextPosition start, out TextPosition end);
        if (useSelectionMarkers) {
            TextPosition selectionStart = holder.Find(IxlerioContentHolder.SelectionStartMarker, holder.GetStart(holder.FullRange), holder.GetEnd(holder.FullRange));
            TextPosition selectionEnd;
            if (selectionStart != TextPosition.Invalid) {
                holder.Delete(selectionStart, IxlerioContentHolder.SelectionStartMarker.Length, organizer.ChangeTracker, out _);
            } else {
                selectionStart = start;
            }
            TextSelectionRange range;
            selectionEnd = holder.Find(IxlerioContentHolder.SelectionEndMarker, holder.GetStart(holder.FullRange), holder.GetEnd(holder.FullRange));
            if (selectionEnd != TextPosition.Invalid) {
                holder.Delete(selectionEnd, IxlerioContentHolder.SelectionEndMarker.Length, organizer.ChangeTracker, out _);
            } else {
                selectionEnd = end;
            }
            // Both positions have fallen back to the bounds by this point, so this throws only
            // when those bounds themselves are Invalid.
            if (selectionStart == TextPosition.Invalid && selectionEnd == TextPosition.Invalid) {
                throw new Exception(Deobfuscate("", ""));
            }
            range = new TextSelectionRange() {
                Start = selectionStart,
                End = selectionEnd,
                Caret = selectionEnd
            };
            organizer.SetSelection(new TextSelection(range), false);
        } else {
            // Without markers, the whole text is selected.
            organizer.Select(start, end, false);
        }
        return organizer;
    }
    /// <summary>
    /// The action runs synchronously on the new organizer, which is then returned so the caller can
    /// read its state afterwards.
    /// </summary>
    internal static IIxlerioOrganizer WithOrganizer(string text, bool useSelectionMarkers, Action<IIxlerioOrganizer> action) {
        IIxlerioOrganizer organizer = CreateOrganizer(text, useSelectionMarkers);
        action.Invoke(organizer);
        return organizer;
    }
    /// <summary>
    /// entries is assigned inside the callback, which has finished by the time WithOrganizer
    /// returns.
    /// </summary>
    internal static List<LibraryItem> GetLibraryItems(string text) {
        List<LibraryItem> entries = null;
        WithOrganizer(text, false, (IIxlerioOrganizer organizer) => {
            List<LibraryItem> items = organizer.Library.CollectItems(organizer.ChangeTracker, false, false, false);
            entries = organizer.Library.CreateEntries(items, false);
        });
        return entries;
    }
    /// <summary>
    /// Works on the raw string, unlike CreateOrganizer. The start marker is removed before the end
    /// marker is searched, so endIndex is measured in the shortened text. For example, with a start
    /// marker at index 2 of length 3 and the end marker then found at index 4, the selection covers
    /// the two characters between them. Both positions use the given paragraphIndex. The method
    /// throws if either marker is missing.
    /// </summary>
    internal static TextSelection ExtractSelection(string text, int paragraphIndex, out string cleanedText) {
        int startIndex = text.IndexOf(IxlerioContentHolder.SelectionStartMarker);
        if (startIndex == -1) {
            throw new Exception(Deobfuscate("P{OF@B\u001D\"\"<=@\u0002\u0016\u0005\u0019àþôü¿ÅØÆÈ\u00AD»ð§²\u0084\u008F\u0096\u0092metrl\u0005E]\u001A5-7\"s", "H§K×"));
        }
        text = text.Remove(startIndex, IxlerioContentHolder.SelectionStartMarker.Length);
        int endIndex = text.IndexOf(IxlerioContentHolder.SelectionEndMarker);
        if (endIndex == -1) {
            throw new Exception(Deobfuscate("[~HC[Ob/99:E\t\u000B\näëûóù\u0084ÈÇË³¨¼õ¹\u008D\u008EÑ\u0088lfmptLFU]Mf$:{\u0016\u000C\u0008\u0003P", "\u00A0\t%I1·k"));
        }
        cleanedText = text.Remove(endIndex, IxlerioContentHolder.SelectionEndMarker.Length);
        return new TextSelection(new TextSelectionRange() {
            Start = new TextPosition(paragraphIndex, startIndex),
            End = new TextPosition(paragraphIndex, endIndex),
            Caret = new TextPosition(paragraphIndex, endIndex)
        });
    }
    /// <summary>
    /// Uses a standalone holder that is separate from any view. The formatted text spans the
    /// holder's full start and end offsets, and the optional replacements are passed through.
    /// </summary>
    public static string ConvertContent(string text, Dictionary<string, string> replacements = null) {
        IxlerioContentHolder holder = new IxlerioContentHolder(ContentKind.Standalone, false);
        holder.SetText(holder.FullRange, text);
        return holder.GetFormattedText(holder.GetStart(holder.FullRange).Offset, holder.GetEnd(holder.FullRange).Offset, false, null, replacements, false);
    }
    /// <summary>
    /// Encoding happens before the try block, so an encoding failure propagates to the caller. Only
    /// directory creation and writing are caught; on those errors the method logs and returns
    /// false.
    /// </summary>
    public static bool SaveBitmap(SKBitmap bitmap, string path, SKEncodedImageFormat format, int quality) {
        SKData data = SKImage.FromBitmap(bitmap).Encode(format, quality);
        try {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using FileStream stream = File.Create(path);
            byte[] bytes = data.ToArray();
            stream.Write(bytes, 0, bytes.Length);
        } catch (Exception ex) {
            Logger.Error(LogMessage.Format(Deobfuscate("\u001A\u0014\u001F\u001B\t¢úñá÷ËË\u0093Ó¬©¨³ý", "ð\u001C(*\"HÓ\u0008Y") + $"{ex}"));
            return false;
        }
        return true;
    }
    /// <summary>
    /// The expected suffix is built from three literal pieces with the tag inserted twice, and the
    /// match is a plain EndsWith against it.
    /// </summary>
    public static bool EndsWithTag(string text, string tag) {
        return text.EndsWith(Deobfuscate("", "ó×p\u008F\u0013a") + tag + Deobfuscate("^½", "V\n-î'Ò¨lnbÄ1\u009F¥\u0093") + tag + Deobfuscate("4 w#", "E«aµ@"));
    }
    /// <summary>
    /// System.Timers.Timer rejects intervals of zero or less, so such delays are raised to 1 ms.
    /// The handler runs on a thread-pool thread and stops the timer after invoking the action,
    /// because the timer would otherwise keep firing every interval.
    /// </summary>
    public static void RunDelayed(int delay, Action action) {
        System.Timers.Timer timer = new System.Timers.Timer(delay <= 0 ? 1 : delay);
        timer.Start();
        timer.Elapsed += new System.Timers.ElapsedEventHandler((sender, args) => {
            action.Invoke();
            timer.Stop();
        });
    }

    public static string NormalizeLineBreaks(this string text) {
        return text.Replace(Deobfuscate("\u008F", "W¾öy\u009DÀ"), ViewConstants.LineBreak);
    }
    public static string TrimSpaces(this string text) {
        return text.Trim(SpaceChars);
    }
    public static string TrimEndSpaces(this string text) {
        return text.TrimEnd(SpaceChars);
    }

    /// <summary>
    /// Like Regex.Split, except that only the span of the given group is cut out and the rest of
    /// each match stays in the neighbouring parts. For example, pattern a(,)b on xa,by with group 1
    /// gives xa and by. With maxCount set, the loop stops after maxCount matches, giving at most
    /// maxCount + 1 parts; 0 and 1 both stop after the first match, and -1 means no limit.
    /// </summary>
    public static string[] SplitByGroup(this Regex regex, string input, int groupIndex, int maxCount = -1) {
        MatchCollection matches = regex.Matches(input);
        List<string> parts = new List<string>();
        int position = 0;
        int count = 0;
        foreach (Match match in matches) {
            int groupStart = match.Groups[groupIndex].Index;
            int partStart = position;
            parts.Add(input.Substring(partStart, groupStart - partStart));
            position = groupStart + match.Groups[groupIndex].Length;
            count++;
            if (maxCount != -1 && count > (maxCount - 1)) {
                break;
            }
        }
        // The text after the last cut is always added as the final part, so the result holds one
        // more part than the number of cuts.
        if (maxCount != -1 && count > (maxCount - 1)) {
            parts.Add(input.Substring(position));
        } else {
            parts.Add(input.Substring(position));
        }
        return parts.ToArray();
    }
    /// <summary>
    /// Walks the matches the same way SplitByGroup does, but writes the replacement in place of
    /// each group span. For example, pattern a(,)b on xa,by with replacement ; gives xa;by.
    /// </summary>
    public static string ReplaceGroup(this Regex regex, string input, string replacement, int groupIndex) {
        MatchCollection matches = regex.Matches(input);
        StringBuilder builder = new StringBuilder();
        int position = 0;
        foreach (Match match in matches) {
            int groupStart = match.Groups[groupIndex].Index;
            int partStart = position;
            builder.Append(input.Substring(partStart, groupStart - partStart));
            position = groupStart + match.Groups[groupIndex].Length;
            builder.Append(replacement);
        }
        builder.Append(input.Substring(position));
        return builder.ToString();
    }

    /// <summary>
    /// Only the first match is tested; it must start at index 0 and cover the whole input.
    /// </summary>
    public static bool IsFullMatch(this Regex regex, string input) {
        Match match = regex.Match(input);
        return match.Success && match.Index == 0 && match.Length == input.Length;
    }

    /// <summary>
    /// The prefix check ignores case. The type is the text from character 5 up to the first
    /// semicolon; for a semicolon at index 14 that is the nine characters at indices 5 to 13. The
    /// type is then looked up in MimeTypePairs and the mapped value is returned.
    /// </summary>
    public static bool TryGetDataUriType(string uri, out string mimeType) {
        mimeType = null;
        if (!uri.StartsWith(Deobfuscate("ñý×Ë\u008B", "\u001Dúó\u0089CäØ"), StringComparison.InvariantCultureIgnoreCase)) {
            return false;
        }
        int separatorIndex = uri.IndexOf(';');
        if (separatorIndex == -1) {
            return false;
        }
        string type = uri.Substring(5, separatorIndex - 5);
        for (int i = 0; i < MimeTypePairs.Length; i += 2) {
            if (type.Equals(MimeTypePairs[i], StringComparison.InvariantCultureIgnoreCase)) {
                mimeType = MimeTypePairs[i + 1];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The text must first pass IsUrl as a whole. Only then is its end compared, ignoring case,
    /// with the known extensions.
    /// </summary>
    public static bool TryGetUrlExtension(string url, out string extension) {
        if (!IsUrl(url)) {
            extension = null;
            return false;
        }
        foreach (string candidate in ImageExtensions) {
            if (url.EndsWith(candidate, StringComparison.OrdinalIgnoreCase)) {
                extension = candidate;
                return true;
            }
        }
        extension = null;
        return false;
    }

    /// <summary>
    /// Sends a HEAD request with the given timeout and closes the response as soon as the header
    /// has been read. The header must equal a pair key exactly apart from case, so a value carrying
    /// extra parameters matches nothing.
    /// </summary>
    public static bool TryGetRemoteContentType(string url, int timeout, out string mimeType) {
        if (!IsUrl(url)) {
            mimeType = null;
            return false;
        }
        HttpWebResponse response = HttpHelper.GetHeadResponse(url, timeout);
        if (response != null) {
            string type = response.GetResponseHeader(Deobfuscate("h}wTB@A\u001173!=", ""));
            response.Close();
            for (int i = 0; i < MimeTypePairs.Length; i += 2) {
                if (type.Equals(MimeTypePairs[i], StringComparison.InvariantCultureIgnoreCase)) {
                    mimeType = MimeTypePairs[i + 1];
                    return true;
                }
            }
        }
        mimeType = null;
        return false;
    }
    /// <summary>
    /// The file must exist before its path suffix is checked; the file's content is not inspected.
    /// </summary>
    public static bool TryGetFileExtension(string path, out string extension) {
        if (!File.Exists(path)) {
            extension = null;
            return false;
        }
        foreach (string candidate in ImageExtensions) {
            if (path.EndsWith(candidate, StringComparison.OrdinalIgnoreCase)) {
                extension = candidate;
                return true;
            }
        }
        extension = null;
        return false;
    }
    /// <summary>
    /// Decodes any format SkiaSharp can read from the source file and writes it as PNG.
    /// FileMode.Create overwrites an existing target.
    /// </summary>
    public static void ConvertImageFile(string sourcePath, string targetPath) {
        using (SKData data = SKImage.FromEncodedData(sourcePath).Encode(SKEncodedImageFormat.Png, 100)) {
            using FileStream target = new FileStream(targetPath, FileMode.Create);
            using Stream source = data.AsStream();
            source.CopyTo(target);
        }
    }
    /// <summary>
    /// The returned stream reads the PNG data encoded here; the caller is responsible for disposing
    /// it.
    /// </summary>
    public static Stream ConvertImageStream(Stream source) {
        return SKImage.FromEncodedData(source).Encode(SKEncodedImageFormat.Png, 100).AsStream();
    }

    /// <summary>
    /// Rejects surrounding whitespace, then requires exactly one UrlRegex match that spans the
    /// whole text. For example, two URLs separated by a space produce two matches and fail.
    /// </summary>
    public static bool IsUrl(string text) {
        if (text.Trim() != text) {
            return false;
        }
        MatchCollection matches = UrlRegex.Matches(text);
        if (matches.Count != 1) {
            return false;
        }
        if (matches[0].Index != 0 || matches[0].Length != text.Length) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Data URIs are decoded locally from the Base64 text after the first comma; any other URL is
    /// streamed over HTTP. onCompleted runs only on success. On any exception, the partly written
    /// file is deleted and the error is logged, and nothing is rethrown.
    /// </summary>
    internal static async Task DownloadFileAsync(string url, bool noCache, string targetPath, Action onCompleted) {
        try {
            Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);
            if (TryGetDataUriType(url, out string _)) {
                int commaIndex = url.IndexOf(',');
                byte[] bytes = Convert.FromBase64String(url.Substring(commaIndex + 1));
                File.WriteAllBytes(targetPath, bytes);
            } else {
                using FileStream target = File.Create(targetPath);
                // The using declaration is scoped to this else block, so the file handle is closed
                // before the catch block tries to delete the file.
                await DownloadToStreamAsync(url, noCache, target);
            }
            onCompleted.Invoke();
        } catch (Exception ex) {
            if (File.Exists(targetPath)) {
                File.Delete(targetPath);
            }
            Logger.Error(LogMessage.Format(Deobfuscate("rF&)#.\u0008\u0007\u0001V\u0019ëüüõÏÆÊÜÒ¤ê", "\u0090¸ùóã¿À") + url + Deobfuscate("°ãñ\u0085", "w#\u0014á\u0095\t") + targetPath + Deobfuscate("\u0017\u0014", "Cø®BOpúÛ\u0081") + $"{ex}"));
        }
    }
    /// <summary>
    /// The buffer starts with a capacity of 10000 bytes and grows as needed. The bytes are decoded
    /// as UTF-8, and null is returned after any failure has been logged.
    /// </summary>
    internal static async Task<string> DownloadStringAsync(string url, bool noCache) {
        try {
            using MemoryStream buffer = new MemoryStream(10000);
            await DownloadToStreamAsync(url, noCache, buffer);
            return Encoding.UTF8.GetString(buffer.ToArray());
        } catch (Exception ex) {
            Logger.Error(LogMessage.Format(Deobfuscate("ÐäÀÏÁÌÖ©£ô¿\u008D\u009E\u009E\u009B\u0091gi}uE\t", "!ÚOJ\u009Cqq,±\n") + url + Deobfuscate("}n", "Ý}\u000Bàò2D\u0085é\u0006") + $"{ex}"));
        }
        return null;
    }
    /// <summary>
    /// HttpClient.GetStreamAsync throws on a non-success status, and that exception is how HTTP
    /// errors reach the callers' catch blocks.
    /// </summary>
    private static async Task DownloadToStreamAsync(string url, bool noCache, Stream target) {
        using Stream source = await (noCache ? NoCacheHttpClient : DefaultHttpClient).GetStreamAsync(url);
        await source.CopyToAsync(target);
    }
    /// <summary>
    /// FileMode.CreateNew makes an existing target throw. Like every other failure here, that is
    /// logged and not rethrown, and onCompleted is not invoked. Both streams use 100000-byte
    /// buffers with asynchronous, sequential access.
    /// </summary>
    internal static async Task CopyFileAsync(string sourcePath, string targetPath, Action onCompleted) {
        try {
            Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);
            using (FileStream source = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize: 100000, FileOptions.Asynchronous | FileOptions.SequentialScan)) {
                using FileStream target = new FileStream(targetPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, bufferSize: 100000, FileOptions.Asynchronous | FileOptions.SequentialScan);
                await source.CopyToAsync(target);
            }
            onCompleted.Invoke();
        } catch (Exception ex) {
            Logger.Error(LogMessage.Format(Deobfuscate("", "\u008DÞänª·«UD") + sourcePath + Deobfuscate("ó®\u008EÈ", ":áLk°òCr4\u008A<õÃ") + targetPath + Deobfuscate("ÔÕ", "\u0007¢oÕ.7W") + $"{ex}"));
        }
    }

    /// <summary>
    /// Builds a candidate URL from the name and sends a HEAD request, blocking on Result. Any
    /// status other than NotFound returns the candidate. A NotFound status or any exception falls
    /// through to the second URL form; url starts empty so the warning can still be written if
    /// building it fails.
    /// </summary>
    public static string GetResourceUrl(string name) {
        string url = "";
        try {
            url = Deobfuscate("", "Æ`hw") + name + Deobfuscate("", "\n\t¹\u0086\u000BDbrÅ\u008FoÉ");
            HttpClient client = new HttpClient();
            if (client.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)).Result.StatusCode != HttpStatusCode.NotFound) {
                return url;
            }
        } catch (Exception ex) {
            Logger.Warn(LogMessage.Format(Deobfuscate(")\u000B\u0019äøûÿòÊ\u008BÕÜ´³§»»Ã\u0083\u009C\u0099gb.`nO\nC]L6\":(\u0007I\u0003\u0003\u001Fñùà\u00A0\u0081", "ñ)3\u001E\u001F") + url + Deobfuscate("DQ\u0010\u000Eâèòú×ÅÄ\u0097×¨\u00AD´¿Á\u009F\u0086\u009A\u0091%nv:T[JR\u001D-%!-\u0005\u0006\n[\\ÆòòýïÒÄÛÕøé", "²ø\u001B££|à\u009E\u008EÊ") + $"{ex}"));
        }
        return Deobfuscate("", "") + name + Deobfuscate("m!!3;\u0003\r\u0006\u0016õ¦åæú", "§ªU\u009AÁÔô1[");
    }
    /// <summary>
    /// An ordinal prefix test that ignores case.
    /// </summary>
    public static bool IsInternalLink(string text) {
        return text.StartsWith(Deobfuscate("cfmPT\u0014\u001A\u0013*'6v&\t\u0018\0\u000Eàì¾ôñÈ\u0083ÅÓî", "\u009D[R¿Ç\n"), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// After the prefix check, the first five characters are dropped and the type is taken from
    /// before the marker. The loop does not break, so the last matching pair wins. The Base64 data
    /// starts eight characters after the start of the marker, and invalid Base64 throws
    /// FormatException to the caller.
    /// </summary>
    internal static bool TryDecodeDataUri(string uri, out string mimeType, out byte[] data) {
        data = null;
        mimeType = null;
        if (!uri.StartsWith(Deobfuscate("", "dì\u0002\u0098º×4"), StringComparison.OrdinalIgnoreCase)) {
            return false;
        }
        uri = uri.Substring(5);
        int markerIndex = uri.IndexOf(Deobfuscate("", "Õ\u001ABEG°"), StringComparison.OrdinalIgnoreCase);
        if (markerIndex == -1) {
            return false;
        }
        string type = uri.Substring(0, markerIndex);
        for (int i = 0; i < MimeTypePairs.Length; i += 2) {
            if (type.Equals(MimeTypePairs[i], StringComparison.InvariantCultureIgnoreCase)) {
                mimeType = MimeTypePairs[i + 1];
            }
        }
        if (mimeType == null) {
            return false;
        }
        data = Convert.FromBase64String(uri.Substring(markerIndex + 8));
        return true;
    }

    /// <summary>
    /// Collects a label for each set flag. A Default source with no flags returns a fixed label
    /// early; otherwise a label for the source type is added. The result is empty for zero labels,
    /// the single label for one, and a fixed string for two or more. For example, IsInternal with a
    /// Web source gives two labels and so the fixed string.
    /// </summary>
    public static string GetEntryLabel(LibraryEntry entry) {
        List<string> labels = [];
        if (entry.IsInternal) {
            labels.Add(Deobfuscate("ìàðÏÏÅË", ""));
        }
        if (entry.IsExternal) {
            labels.Add(Deobfuscate("ÃÁÖ\u00A0¬¢¤", ""));
        }
        if (entry.IsMissing) {
            labels.Add(Deobfuscate("", "Ä$4Jê\u00032Y("));
        }
        if (entry.IsLinked) {
            labels.Add(Deobfuscate("\u0086\u008F`", "û±´\u0094´"));
        }
        if (entry.Source == SourceType.Default && labels.Count == 0) {
            return Deobfuscate("5*\n\u0019\u001D\u000BîìããçÉÉÀ", "wyo÷cU\u0095R");
        }
        switch (entry.Source) {
        case SourceType.Web:
            labels.Add(Deobfuscate("\u0008V", ""));
            break;
        case SourceType.File:
            labels.Add(Deobfuscate("\u0086Ç", ""));
            break;
        case SourceType.Image:
            labels.Add(Deobfuscate("\u009BÉ", ""));
            break;
        case SourceType.Video:
            labels.Add(Deobfuscate("ì¿", "+öéx_ U"));
            break;
        case SourceType.Audio:
            labels.Add(Deobfuscate("P\n", "C\u00906.=Øö\u009DDO¢"));
            break;
        case SourceType.Document:
            labels.Add(Deobfuscate("\u0008Q", "\u001F°a/bKèÅ"));
            break;
        case SourceType.Other:
            labels.Add(Deobfuscate("!", "\u0003D?ÊwõûB"));
            break;
        }
        if (labels.Count == 0) {
            return "";
        }
        if (labels.Count == 1) {
            return labels[0];
        }
        return Deobfuscate("ujJY]K.,##'\t\t\0", "lþ$\u0088ÁóÓÎ\u0015÷E-");
    }
    /// <summary>
    /// Any style not listed keeps the empty name.
    /// </summary>
    public static string GetStyleName(ParagraphStyle style) {
        string name = "";
        switch (style) {
        case ParagraphStyle.H1:
            name = Deobfuscate("Ss", "®R9\u0001©YÍ\u0001ä");
            break;
        case ParagraphStyle.H2:
            name = Deobfuscate("Òó", "'UÞ_Ïz°");
            break;
        case ParagraphStyle.H3:
            name = Deobfuscate("\u009EÎ", "\u009AÐ\u0092øÅÄæ");
            break;
        case ParagraphStyle.H4:
            name = Deobfuscate("\u001BN", "ºè'¨µâ");
            break;
        case ParagraphStyle.H5:
            name = Deobfuscate("i=", "î7vd\u0001Oþ");
            break;
        case ParagraphStyle.H6:
            name = Deobfuscate("2W", ",Õ;\u001D!Í\n¤m");
            break;
        case ParagraphStyle.BulletUnordered:
            name = Deobfuscate("Ø´¤£³©\u0097", "\u000EÚõÛ]c÷ÂÚÚ");
            break;
        case ParagraphStyle.BulletOrdered:
            name = Deobfuscate("ÊÞßÛ¥µ½", "õ)~\u0007");
            break;
        case ParagraphStyle.BulletTodo:
            name = Deobfuscate("ÂÀÊÕÖ¦¤ª¼\u0093", "");
            break;
        case ParagraphStyle.BulletDone:
            name = Deobfuscate("m}y@ASWG#>", "");
            break;
        case ParagraphStyle.Code:
            name = Deobfuscate("", "");
            break;
        case ParagraphStyle.Normal:
            name = Deobfuscate("¸", "µ\u0081X9\u001Cb§Õ");
            break;
        }
        return name;
    }

    /// <summary>
    /// The seed is the sum of the first four key characters, truncated to a 16-bit char, so the key
    /// needs at least four characters. Each character is XORed with (seed + 7i) % 255. For example,
    /// with seed 100 the masks are 100, 107, and so on, until i = 23 wraps to 261 % 255 = 6.
    /// Because XOR undoes itself, applying the method twice with the same key returns the input.
    /// The output length always equals the input length.
    /// </summary>
    private static string Deobfuscate(string value, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)((int)chars[i] ^ (((int)seed + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
