/*
 * Static helpers shared across the editor: text round-trips through an editor document, regex
 * splitting and matching, URL, data-URL and image-type checks, file and HTTP transfers, and fixed
 * labels and prefixes for styles and paragraph kinds. Every fixed string is produced by
 * DecodeString at the point of use or once in the static constructor, which also builds the
 * regexes and lookup tables that IsUrl and the image and MIME checks read. ReformatText keeps one
 * lazily created wrapper view for all calls. CreateOrganizer, WithOrganizer and GetOutlineItems
 * instead build a fresh view per call. Downloads go through DownloadToStreamAsync, which picks one
 * of the two shared HttpClient instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio.Documents;
using Ixlerio.Views;
using SkiaSharp;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace Ixlerio
{
    public static class CoreUtils
    {
        /// <summary>
        /// Created first in the static constructor, so the error paths of the download, copy and
        /// save helpers can log through it.
        /// </summary>
        private static readonly ILogger Logger;
        /// <summary>
        /// Shared by all ordinary downloads; HttpClient is meant to be reused rather than created
        /// per request.
        /// </summary>
        public static HttpClient SharedClient;
        /// <summary>
        /// Same role as SharedClient, but the static constructor gives it a no-cache Cache-Control
        /// default header, so every request through it asks caches to revalidate.
        /// </summary>
        public static HttpClient NoCacheClient;
        /// <summary>
        /// Stays null until the first ReformatText call creates it; later calls reuse the same view
        /// and document.
        /// </summary>
        private static IIxlerioWrapperView _sharedView;
        /// <summary>
        /// Only the ASCII space, so TrimSpaces and TrimEndSpaces leave tabs and line breaks in
        /// place.
        /// </summary>
        private static char[] SpaceChars;
        public static readonly string UrlPatternBody;
        /// <summary>
        /// The full URL pattern: a fixed prefix followed by UrlPatternBody.
        /// </summary>
        public static readonly string UrlPattern;
        public static readonly Regex UrlRegex;
        private static readonly string SecondaryPattern;
        public static readonly Regex SecondaryRegex;
        private static readonly string TertiaryPattern;
        public static readonly Regex TertiaryRegex;
        /// <summary>
        /// Suffixes compared against the end of a URL or file path; the first one that matches is
        /// reported as the extension.
        /// </summary>
        private static readonly string[] ImageExtensions;
        /// <summary>
        /// Flat list of pairs: each even index holds a MIME type and the following odd index holds
        /// its extension. The length must stay even, or the i + 1 lookups run past the end.
        /// </summary>
        private static readonly string[] MimeTypeExtensions;

        /// <summary>
        /// Runs once, before the first use of any member. Order matters: UrlPattern reads
        /// UrlPatternBody, so the body has to be assigned first. The regexes are compiled here,
        /// which moves their build cost to this one-time step.
        /// </summary>
        static CoreUtils()
        {
            Logger =
                LogManager.GetLogger(
                DecodeString("", ""));

            SharedClient = (new HttpClient());
            NoCacheClient = (new HttpClient());

            _sharedView = null;
            SpaceChars = new char[] { ' ' };
            UrlPatternBody =
                DecodeString(
                    "Ç\u009E\u0089q|`%]N[F\u0014\u0018\u0017mc<H2ZT«Ñðµå\u0096\u0080\u008D\u009F\u009D\u0095þ\u008BõÄ°Ù¦%U8K7\t\u0017o\u0005gub\u000B!A0BT¹æ£óÁØ\u0098Ì\u0091\u0094î\u0091\u0088äØÁ«\u0096Ó|=9\"\u0006vl\u0019bnm\u000Fp=O3^!\u00AD§©Å\u009F\u0081\u0093\u0098á¿ï\u008Aèòß\u008CÙ\u009D^q#e6\r\u0004\u000B{kvx\u007Fv>\r^\0±¥¶ËÁø\u0094î\u0097¼\u009C¯ø¦ÓÇÈ¥[f#o,\u000E\u0013\u001Ce\u0015\u001D,y!RDI*\"Ù³Ï´\u0088\u0082ô×\u0090¾\u0096\u0089¸Í\u009DÞØÅ)V8BA\nT\u0005\u0011z\u0017-pw:\t\u0008 ³¤©ÊÂÁÐ\u0082æ¥³ý«¡Ö°ÂÔ5UT&0\u001DvN\u000Bu\u001C~xi>C-$@Ú£½à\u0091Ô\u0098\u0085\u008B\u009Eüþï¼\u0094Ý\u00ADÍ(8NA\u0011\u0005\u0016kAu\u00176\"R\u001A\u0012)\u0018ÿÑ\u00A0µ¦ûñÐ\u0092ëá\u008C\u008Báß°\u0097Ñ+69?6\rp\u001C\u0011i\u0013.{'TFK]ßÛ\u00A0É·ÿ\u0085\u0090ä\u0095\u009Aê\u0088ó¾ÀÜÌÄF+)6\u007FU\u0015l\u000Ehu2w\u00075\u0014D\0\u00AD¡»³\u0088û\u0091\u009Dç¢ç«èòßÉ«§-V:D0\u0007q\u001Ege\u0015x\u000BwIWI:§µ¢Ëá\u0081ð\u0082\u0094ù¦ã³\u0081\u0098Ø\u008CÑ*.1<#\n\u0015\u0019dcyn|\0\u0003D\nGS¼¨ÌÆ\u008Fô\u0084ê\u0092å\u0097ø\u0085Ç»Æ©ÕX&>\"\u001Ag\u0008\u0008\u0011=\u0017-}\u0004V@M\u001A¯ïÍì¬Ø\u0085\u0099\u0093þ",
                    "Rq\u008F\u009C|æ");

            // Concatenation requires UrlPatternBody to be set already; swapping these assignments
            // would prepend the prefix to null.
            UrlPattern = DecodeString("=#\u0019tMdLo", "") + UrlPatternBody;
            // IgnoreCase lets scheme and host letters match in any case. IsUrl relies on this
            // regex matching the whole trimmed text exactly once.
            UrlRegex = (new Regex(UrlPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase));

            SecondaryPattern =
                DecodeString(
                    "<$\u0018wLkMld\u0008\u0006\u0016ILRX¢¬¸²ü\u0088\u0093\u008Aâ\u009Cªª¤¢\u0098À©Ð+5+D1}qC\u001AamuqyOG/U¼·ÑÉýß×ÏÇí\u009Aåüö£ÂÎÂ[[yH4\u001C\u0010jdHk\u0010~\0>\u001E-^AÙÐ¬Æ\u008F\u0081\u0084íá³\u0096úæÚ¼²\u0082ÑY!IEWz\u0007\n\u0015kuk|#:\u001E]",
                    "Ö\u0081Ol_\u008E~Í\nNxP");
            SecondaryRegex = (new Regex(SecondaryPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase));

            TertiaryPattern =
                DecodeString("", "");
            TertiaryRegex = (new Regex(TertiaryPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase));

            ImageExtensions =
                new[]
                    {
                        DecodeString("\u0082ÃÔ¦", "PÊí£åÁøá"),
                        DecodeString("\u008BÆÃÝ", "\nádUOAM"),
                        DecodeString("Ø\u0097uit", ""),
                        DecodeString("°ÂÅÕ", "\n\\óDcÞ\u0081"),
                        DecodeString("\u0084ÆÝÝ¶", ""),
                        DecodeString(")}c{", "\n-Ì\u0003·&"),
                    };
            // Ten entries, read as five MIME-type and extension pairs by the data-URL and
            // remote-image lookups.
            MimeTypeExtensions =
                new[]
                    {
                        DecodeString("", "u\u000C{ã"),
                        DecodeString("å¢·\u0087", "ø\u0004æç"),
                        DecodeString("\u0090lihs2N[W^", ""),
                        DecodeString("Ý\u0090rn", ""),
                        DecodeString("", ":\u000E²fê\u009D"),
                        DecodeString("", "Èü\n\u0015¡t"),
                        DecodeString("", ""),
                        DecodeString("J\u001C\u0017\u001Bð", "¥o\u0013<É@~"),
                        DecodeString("\u009E\u0093gjq4Q_W\u001CF( ", "µ\u00970zÖõk¦håòäyYl"),
                        DecodeString("", "]\u001ErlÍt\u009D6"),
                    };
            // Set after both clients exist; only NoCacheClient carries this header, which is what
            // separates the two clients.
            NoCacheClient.DefaultRequestHeaders.CacheControl = (new CacheControlHeaderValue() { NoCache = true });
        }

        /// <summary>
        /// Loads text into the shared document, runs the organizer's reformat, and reads the result
        /// back. With flattenTables set, each table row becomes a run of its cell texts, each
        /// followed by a fixed separator. Consecutive rows get another fixed string between them,
        /// and non-row lines keep a line separator after them except the last line.
        /// </summary>
        public static string ReformatText(string text, bool flattenTables, bool reformatOption = false)
        {
            // Lazy creation means the cost of building a WrapperView is paid only once, on the
            // first call.
            if (_sharedView == null)
                _sharedView = (new WrapperView());

            TextDocument document = _sharedView.Organizer.Document;
            document.SetText(document.Root, text);
            _sharedView.Organizer.Reformat(reformatOption);
            string result = document.GetText(document.Root);
            // Emptying the shared document leaves it blank for the next caller and keeps it from
            // holding this call's text.
            document.SetText(document.Root, "");
            result = result.Replace(TableText.Placeholder, DecodeString("w", "S¶Î¤\u00A0fmc2Úy("));

            if (flattenTables)
            {
                // The split is on '\n' only, so any '\r' stays at the end of a line and is passed
                // to TableText.IsRow along with it.
                string[] lines = result.Split(new[] { '\n' });
                StringBuilder builder = (new StringBuilder());
                // Tracks whether the previous line was a table row, so a separator goes between
                // two adjacent rows but not before the first row after plain text.
                bool previousWasRow = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    string line;
                    // cellCount is not used afterwards; only the true or false result decides the
                    // branch.
                    if (TableText.IsRow(line = lines[i], out int cellCount))
                    {
                        if (previousWasRow)
                        {
                            // Example: lines "a", row1, row2 produce "a" plus the line separator,
                            // then row1's cells, then this separator string, then row2's cells.
                            builder.Append(DecodeString("±", ""));
                        }

                        string[] cells = TableText.SplitRow(line, false);
                        // The first and last elements of the split are skipped; only the inner
                        // elements are written as cell text.
                        for (int cell = 1; cell < cells.Length - 1; cell++)
                        {
                            // Escaped cell delimiters are turned back into text before the cell is
                            // appended, and each cell is followed by the same fixed suffix.
                            builder.Append(cells[cell]
                                .Replace(TableText.CellEscape, DecodeString("Ã", "\u0011Æúö\u0012.µr+\""))
                                + DecodeString("L", "\u0004]\u0091SlñAz"));
                        }

                        previousWasRow = true;
                    }
                    else
                    {
                        builder.Append(line);
                        // No separator after the final line, so the flattened text does not gain a
                        // trailing break that the input lacked.
                        if (i < lines.Length - 1)
                        {
                            builder.Append(DecodeString("\u000C", "s|\u0010\u0006«ZÒ"));
                        }

                        previousWasRow = false;
                    }
                }

                result = builder.ToString();
            }

            return result;
        }

        /// <summary>
        /// Applies three fixed substitutions in sequence. Each one runs on the output of the one
        /// before, so reordering them can change the result when one replacement produces text that
        /// a later pattern matches.
        /// </summary>
        public static string ApplyReplacements(string text)
        {
            text = text.Replace(DecodeString("q\u001E", "ón+\u009FT\u00ADñÌ\u0005¬\r"),
                                DecodeString("E@_P[1-+\u0005)\u0005\u0019/", "r\u0096JÊLãkQ"));
            text =
                text.Replace(DecodeString("'>", ""),
                             "");

            return text.Replace(DecodeString("", "¾\nIÍvnãyª\u0093¶!R\u007Få"),
                                DecodeString("\u0019f", "Õ¹ÜØ¿åü\u0091\u000C"));
        }


        /// <summary>
        /// Builds a fresh organizer over text, independent of ReformatText's shared view. With
        /// restoreSelection, it takes the selection from embedded start and end markers and deletes
        /// them from the document. A marker that is not found falls back to the document's start or
        /// end bound. Without restoreSelection, the whole document is selected.
        /// </summary>
        private static IIxlerioOrganizer CreateOrganizer(string text, bool restoreSelection)
        {
            IIxlerioOrganizer organizer =
                ((IIxlerioWrapperView)new WrapperView()).Organizer;
            TextDocument document = organizer.Document;
            document.SetText(document.Root, text);
            TextPosition start;
            TextPosition end;
            // Bounds are read before any marker is deleted. They serve as the fallbacks when a
            // marker is missing, and the whole range is selected when restoreSelection is false.
            document.GetBounds(document.Root, false, out start, out end);
            if (restoreSelection)
            {
                TextPosition selectionStart =
                    document.Find(TextDocument.SelectionStartMarker,
                                  document.GetStart(document.Root),
                                  document.GetEnd(document.Root));
                TextPosition selectionEnd;
                bool removed;
                if (selectionStart != TextPosition.None)
                {
                    // Deleting the start marker before searching for the end marker means the end
                    // position is found in the text after the first deletion, so both positions
                    // refer to the final marker-free document.
                    document.Delete(selectionStart, TextDocument.SelectionStartMarker.Length,
                                    organizer.EditContext, out removed);
                }
                else
                {
                    selectionStart = start;
                }

                selectionEnd =
                    document.Find(TextDocument.SelectionEndMarker,
                                  document.GetStart(document.Root),
                                  document.GetEnd(document.Root));
                if (selectionEnd != TextPosition.None)
                {
                    document.Delete(selectionEnd, TextDocument.SelectionEndMarker.Length,
                                    organizer.EditContext, out removed);
                }
                else
                {
                    selectionEnd = end;
                }

                if (selectionStart == TextPosition.None &&
                    selectionEnd == TextPosition.None)
                {
                    throw new Exception(DecodeString("", "\u007FV¤à6>"));
                }

                // The caret goes at the end of the range, matching a selection dragged from start
                // to end.
                SelectionRange range = new SelectionRange()
                    {
                        Start = selectionStart, End = selectionEnd, Caret = selectionEnd
                    };
                organizer.SetSelection(new TextSelection(range), false);
            }
            else
            {
                organizer.Select(start, end, false);
            }

            return organizer;
        }

        /// <summary>
        /// Returns the organizer after the action has run, so callers can read state the action
        /// changed.
        /// </summary>
        internal static IIxlerioOrganizer WithOrganizer(string text, bool restoreSelection, Action<IIxlerioOrganizer> action)
        {
            IIxlerioOrganizer organizer = CreateOrganizer(text, restoreSelection);
            action(organizer);
            return organizer;
        }

        /// <summary>
        /// Collects the outline inside the callback and hands it out through the captured local.
        /// The nested items are flattened into a single list.
        /// </summary>
        internal static List<OutlineItem> GetOutlineItems(string text)
        {
            List<OutlineItem> items = null;
            WithOrganizer(text, false,
                          organizer =>
                              {
                                  List<OutlineItem> allItems =
                                      organizer.Outline.GetItems(
                                          organizer.EditContext, false, false, false);
                                  items =
                                      organizer.Outline.Flatten(allItems, false);
                              });
            return items;
        }

        /// <summary>
        /// Finds the two selection markers in a single line of text, removes them, and returns both
        /// offsets as positions in the given paragraph. Example: text "ab", start marker, "cd", end
        /// marker, "e" gives start 2. After the first removal the end marker sits at index 4, so
        /// end is 4 and cleanText is "abcde". It throws if either marker is missing.
        /// </summary>
        internal static TextSelection ExtractSelection(string text,
                                                       int paragraph,
                                                       out string cleanText)
        {
            int start = text.IndexOf(TextDocument.SelectionStartMarker);
            if (start == -1)
            {
                throw new Exception(DecodeString("ý¤¢½µ\u0095È\u0089\u009F\u0093a,vbQMLBX k1,\u0012\u0014\u0001\u0007\\óæðûúÎÂØß§»ð¾°Å\u0098\u0096\u0082v'", ""));
            }

            text = text.Remove(start, TextDocument.SelectionStartMarker.Length);
            // The search runs on the text with the start marker already removed, so end is an
            // offset in cleanText and needs no adjustment.
            int end = text.IndexOf(TextDocument.SelectionEndMarker);
            if (end == -1)
            {
                throw new Exception(DecodeString("\u001B>\u0008\u0003\u001B\u000F¢ïùùú\u0085ÉËÊ¤«»³¹Ä\u0088\u0087\u008Brg}6xJO\u0012I,&-04\u000C\u0006\u0015\u001D\r¦äú»ÖÌÈÃ\u0090", "m\u00867-¡²}ËÄ\u0088"));
            }

            cleanText = text.Remove(end, TextDocument.SelectionEndMarker.Length);
            return new TextSelection(new SelectionRange()
                {
                    Start = new TextPosition(paragraph, start),
                    End = new TextPosition(paragraph, end),
                    Caret = new TextPosition(paragraph, end)
                });
        }

        /// <summary>
        /// Uses a throwaway document in the default format, so no editor view is created. The
        /// export covers the root from its start offset to its end offset, with the optional
        /// replacements applied during export.
        /// </summary>
        public static string ExportText(string text, Dictionary<string, string> replacements = null)
        {
            TextDocument document = new TextDocument(DocumentFormat.Default, false);
            document.SetText(document.Root, text);
            return document.Export(document.GetStart(document.Root).Offset, document.GetEnd(document.Root).Offset, false, null, replacements, false);
        }

        /// <summary>
        /// Encodes the bitmap in the requested format and quality, creates the target directory if
        /// needed, and writes the bytes, overwriting any existing file. Any exception inside the
        /// try is logged and turns into a false result instead of being thrown.
        /// </summary>
        public static bool SaveBitmap(SKBitmap bitmap, string path, SKEncodedImageFormat format, int quality)
        {
            // Encoding happens before the try block, so only the directory creation, file creation
            // and write steps are covered by the catch below.
            SKData data = SKImage.FromBitmap(bitmap).Encode(format, quality);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream stream = File.Create(path))
                {
                    byte[] bytes = data.ToArray();
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(
                    LogFormatter.Format(
                        DecodeString("", "\u0090è±^\u009BS`") +
                        $"{exception}"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when text ends with the tag placed between three fixed strings, with the tag
        /// appearing twice in that suffix. The comparison uses String.EndsWith(string), which
        /// compares using the current culture.
        /// </summary>
        public static bool EndsWithTag(string text, string tag)
        {
            return text.EndsWith(DecodeString("§Ã\u0089ØÅÛ£ññ", "Gf¿.&~\u0083v»") + tag +
                                 DecodeString("Ø<", "¯¡\u000B\u009E;") + tag + DecodeString("|h/k",
                                  "!Ëgëg\u0002ÃóÛ"));
        }

        /// <summary>
        /// Runs action once, after roughly the given delay, on a System.Timers.Timer thread-pool
        /// callback rather than the caller's thread.
        /// </summary>
        public static void RunAfterDelay(int milliseconds, Action action)
        {
            // System.Timers.Timer rejects intervals of zero or less, so those are raised to 1 ms;
            // for example, -5 becomes 1.
            System.Timers.Timer timer = new System.Timers.Timer((milliseconds <= 0 ? 1 : milliseconds));
            timer.Start();
            timer.Elapsed += delegate
                {
                    action();
                    // The timer repeats by default, so stopping it after the action is what limits
                    // the callback to the first tick.
                    timer.Stop();
                };
        }

        /// <summary>
        /// Swaps one fixed sequence for IxlerioConstants.LineSeparator everywhere in the string.
        /// </summary>
        public static string NormalizeLineBreaks(this string text)
        {
            return text.Replace(DecodeString("\u0015", "¢F¥\u008Dª¶:\u0001"), IxlerioConstants.LineSeparator);
        }

        /// <summary>
        /// Unlike string.Trim(), this strips only spaces from the ends.
        /// </summary>
        public static string TrimSpaces(this string text)
        {
            return text.Trim(SpaceChars);
        }

        public static string TrimEndSpaces(this string text)
        {
            return text.TrimEnd(SpaceChars);
        }

        /// <summary>
        /// Works like Regex.Split, but only the span of the given group is cut out; text the match
        /// covers outside the group stays in the pieces. Example: pattern a(,)b on "xa,by" with
        /// group 1 gives "xa" and "by". maxCount of -1 means no limit; otherwise at most maxCount
        /// cuts are made. The group has to take part in every match, since its Index is used as the
        /// cut point.
        /// </summary>
        public static string[] SplitByGroup(this Regex regex, string input, int groupIndex, int maxCount = -1)
        {
            MatchCollection matches = regex.Matches(input);
            List<string> parts = new List<string>();
            int position = 0;
            int count = 0;

            foreach (Match match in matches)
            {
                int groupStart = match.Groups[groupIndex].Index;
                int partStart = position;

                parts.Add(input.Substring(partStart, groupStart - partStart));
                position = groupStart + match.Groups[groupIndex].Length;

                ++count;
                // count > maxCount - 1 is count >= maxCount. With maxCount 2 the loop stops after
                // the second cut, giving three parts.
                if (maxCount != -1 && count > maxCount - 1)
                {
                    break;
                }
            }

            // Both branches append the rest of the input after the last cut, so the result always
            // has one more part than the number of cuts.
            if (maxCount != -1 && count > maxCount - 1)
            {
                parts.Add(input.Substring(position));
            }
            else
            {
                parts.Add(input.Substring(position));
            }

            return parts.ToArray();
        }

        /// <summary>
        /// Replaces only each match's group span with replacement, keeping the rest of every match.
        /// The replacement is inserted as literal text, so $ sequences are not expanded the way
        /// Regex.Replace expands them.
        /// </summary>
        public static string ReplaceGroup(this Regex regex, string input, string replacement,
                                          int groupIndex)
        {
            MatchCollection matches = regex.Matches(input);
            StringBuilder builder = new StringBuilder();
            int position = 0;

            foreach (Match match in matches)
            {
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
        /// Only the first match is checked; the result is true when that match starts at 0 and
        /// spans the whole input.
        /// </summary>
        public static bool IsFullMatch(this Regex regex, string input)
        {
            Match match = regex.Match(input);
            return match.Success && match.Index == 0 && match.Length ==
                   input.Length;
        }

        /// <summary>
        /// Reads the MIME type between a fixed five-character prefix and the first ';', then looks
        /// it up in the pair table. The prefix is checked ignoring case. Example: with ';' at index
        /// 14, the MIME type is the nine characters at indexes 5 to 13. The first matching pair
        /// wins.
        /// </summary>
        public static bool TryGetDataUrlExtension(string url, out string extension)
        {
            extension = null;

            if (!url.StartsWith(DecodeString("-1#?_", "PgCN\u0017\u0001QéÕaXÙ\u0015"),
                                StringComparison.InvariantCultureIgnoreCase)) return false;

            int separator = url.IndexOf(';');
            if (separator == -1) return false;

            string mimeType = url.Substring(5, separator - 5);
            for (int i = 0; i < MimeTypeExtensions.Length; i += 2)
            {
                if (!mimeType.Equals(MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase)) continue;

                extension = MimeTypeExtensions[i + 1];
                return true;
            }

            return false;
        }

        /// <summary>
        /// The URL must pass IsUrl, and then it must end in one of the known image suffixes. The
        /// returned extension is the table entry, not the URL's own casing.
        /// </summary>
        public static bool IsImageUrl(string url, out string extension)
        {
            if (!IsUrl(url))
            {
                extension = null;
                return false;
            }

            foreach (string candidate in ImageExtensions)
            {
                if (!url.EndsWith(candidate, StringComparison.OrdinalIgnoreCase)) continue;

                extension = candidate;
                return true;
            }

            extension = null;
            return false;
        }

        /// <summary>
        /// Sends a HEAD request with the given timeout and reads one response header as the MIME
        /// type. The response is closed before the table lookup, and no body is downloaded. A null
        /// response, for example after a failed request, gives false.
        /// </summary>
        public static bool TryGetRemoteImageExtension(string url, int timeout,
                                                      out string extension)
        {
            if (!IsUrl(url))
            {
                extension = null;
                return false;
            }

            HttpWebResponse response =
                WebUtils.GetHeadResponse(url,
                                         timeout);
            if (response != null)
            {
                string mimeType = response.GetResponseHeader(DecodeString("", ""));
                response.Close();

                for (int i = 0; i < MimeTypeExtensions.Length; i += 2)
                {
                    if (!mimeType.Equals(MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase)) continue;

                    extension = MimeTypeExtensions[i + 1];
                    return true;
                }
            }

            extension = null;
            return false;
        }

        /// <summary>
        /// Decides by file existence and name suffix only; the file's contents are never read.
        /// </summary>
        public static bool IsImageFile(string path,
                                       out string extension)
        {
            if (!File.Exists(path))
            {
                extension = null;
                return false;
            }

            foreach (string candidate in ImageExtensions)
            {
                if (!path.EndsWith(candidate, StringComparison.OrdinalIgnoreCase)) continue;

                extension = candidate;
                return true;
            }

            extension = null;
            return false;
        }

        /// <summary>
        /// Decodes the image file at sourcePath and re-encodes it as PNG at quality 100.
        /// FileMode.Create overwrites an existing target.
        /// </summary>
        public static void ConvertToPng(string sourcePath, string targetPath)
        {
            using (SKData data = SKImage.FromEncodedData(sourcePath)
                .Encode(SKEncodedImageFormat.Png, 100))
            {
                using (FileStream target = new FileStream(targetPath, FileMode.Create))
                {
                    using (Stream source = data.AsStream())
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }

        /// <summary>
        /// The returned stream reads the encoded PNG data; disposing it is the caller's job.
        /// </summary>
        public static Stream ToPngStream(Stream source)
        {
            return SKImage.FromEncodedData(source).Encode(SKEncodedImageFormat.Png, 100).AsStream();
        }

        /// <summary>
        /// Rejects text with surrounding whitespace. Then it requires exactly one regex match that
        /// starts at 0 and covers the whole string, so a string holding two URLs, or a URL with
        /// trailing text, gives false.
        /// </summary>
        public static bool IsUrl(string text)
        {
            if (text.Trim() != text) return false;

            MatchCollection matches = UrlRegex.Matches(text);
            if (matches.Count != 1) return false;
            return matches[0].Index == 0 && matches[0].Length == text.Length;
        }

        /// <summary>
        /// Writes url's content to targetPath: data URLs are decoded locally and anything else is
        /// fetched over HTTP. onCompleted runs only after the file is written. On any exception the
        /// target file is deleted if present, the error is logged, and nothing is thrown to the
        /// caller.
        /// </summary>
        internal static async Task DownloadFileAsync(string url, bool noCache,
                                                     string targetPath, Action onCompleted)
        {
            try
            {
                Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);

                if (TryGetDataUrlExtension(url, out string extension))
                {
                    // The payload is everything after the first comma, decoded as base64; a
                    // malformed payload throws FormatException and goes to the catch.
                    int comma = url.IndexOf(',');
                    byte[] bytes = Convert.FromBase64String(url.Substring(comma + 1));
                    File.WriteAllBytes(targetPath, bytes);
                }
                else
                {
                    using (FileStream target = File.Create(targetPath))
                    {
                        await DownloadToStreamAsync(url, noCache, target);
                    }

                }

                // It sits inside the try, so an exception thrown by onCompleted is also caught,
                // and the finished file is deleted as if the download had failed.
                onCompleted();
            }
            catch (Exception exception)
            {
                if (File.Exists(targetPath))
                {
                    File.Delete(targetPath);
                }

                Logger.Error(
                    LogFormatter.Format(
                        DecodeString("?ùëêæéÍÄÜ\u0099¤¨¹»°\u008C\u008B\u0095\u0091n`.", "3\niÓ\u0014\u009EÖÖ|") +
                        url + DecodeString("·êÊ\u008C", "\u001E´\u001C¨Aù") +
                        targetPath + DecodeString("¥\u0086", "") + $"{exception}"));
            }
        }

        /// <summary>
        /// Downloads into memory and decodes the bytes as UTF-8. It returns null after logging on
        /// any failure. The 10000-byte capacity is only a starting size; the MemoryStream grows as
        /// needed.
        /// </summary>
        internal static async Task<string> DownloadStringAsync(string url, bool noCache)
        {
            try
            {
                using (MemoryStream buffer = new MemoryStream(10000))
                {
                    await DownloadToStreamAsync(url, noCache, buffer);
                    return Encoding.UTF8.GetString(buffer.ToArray());
                }
            }
            catch (Exception exception)
            {
                Logger.Error(
                    LogFormatter.Format(DecodeString("", "<»*\\øÈJ\u008C") + url +
                                        DecodeString("N[", "É Ò·Í=º\u001F") + $"{exception}"));
            }

            return null;
        }

        /// <summary>
        /// noCache chooses the client that sends the no-cache header. The target stream is neither
        /// rewound nor disposed here; the caller owns it.
        /// </summary>
        private static async Task DownloadToStreamAsync(string url, bool noCache, Stream target)
        {
            using (Stream source =
                   await (noCache ? NoCacheClient : SharedClient).GetStreamAsync(
                       url))
            {
                await source.CopyToAsync(target);
            }
        }

        /// <summary>
        /// Copies a file asynchronously with 100000-byte buffers and sequential-scan hints.
        /// FileMode.CreateNew makes the copy fail if targetPath already exists. That failure, like
        /// others, is logged, onCompleted is skipped, and the existing file is left untouched.
        /// </summary>
        internal static async Task CopyFileAsync(string sourcePath, string targetPath, Action onCompleted)
        {
            try
            {
                Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);

                using (FileStream source = new FileStream(sourcePath, FileMode.Open,
                                                          FileAccess.Read, FileShare.Read, 100000,
                                                          FileOptions.SequentialScan | FileOptions.Asynchronous))
                using (FileStream target = new FileStream(targetPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 100000, FileOptions.SequentialScan | FileOptions.Asynchronous))
                    await source.CopyToAsync(target);

                onCompleted();
            }
            catch (Exception exception)
            {
                Logger.Error(
                    LogFormatter.Format(DecodeString("<øäëåèÊÅß\u0098Ü©½\u00AD²\u008C\u008EÐ", "¨y=\u001AûãÜ)Ñ") + sourcePath +
                                        DecodeString("\u000BFV`", "}Ð\u0083YûãT") + targetPath + DecodeString("B_",
                                                                                                            "xCÄ÷qªc\u0010Ô¯À") +
                                        $"{exception}"));
            }
        }

        /// <summary>
        /// Builds a candidate URL from id and probes it with a blocking HEAD request. Any status
        /// other than 404 returns the candidate. A 404, or any exception (which .Result wraps in an
        /// AggregateException), falls through to a second URL built from id with different fixed
        /// parts.
        /// </summary>
        public static string ResolveResourceUrl(string id)
        {
            string url = "";
            try
            {
                url = DecodeString("¦¡¨\u0093\u0099Ë×/ncr2ZEDLJ$(z8\r\u0004_\u0001\u0017ª", "6©\u0081m|/>") +
                      id +
                      DecodeString("s\u000E\u000B\t\n\u001AõéñýÃÜÜÃ\u0090¯¼´", "Þ=§\u0098Ï95\u0013'");
                // A new HttpClient per call, unlike the shared clients above.
                HttpClient client = new HttpClient();
                if (client.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)).Result.StatusCode !=
                    HttpStatusCode.NotFound)
                {
                    return url;
                }
            }
            catch (Exception exception)
            {
                Logger.Warning(
                    LogFormatter.Format(DecodeString("ýÇ¥¨¤¯\u008B\u0086\u009E×\u0099cy`rLN\u0010^S$+6z\u0014\u001A\u0003V\u000FáøâöÎÔË\u0095Ï·«¥\u00AD¬ÜÍ",
                                                     "") + url +
                                        DecodeString("¨\u00ADüêÆÌÖÖË©¸ó³\u008C\u0089\u0088\u0093Ýre\u007Fv\u0001JJ\u0016H7.6y\t\t\u001D\u0001\u0019âî¿¸ÚÞÎÑË¶\u00A0¿¹äÅ", "") + $"{exception}"));
            }

            return DecodeString("", "\u0005\u008Aßj_c ÚGÁo") + id + DecodeString("#{kEMIWH(?|3\u0010\0",
                                                                                  "Êe\u009AAó\u0014ô");
        }

        /// <summary>
        /// Case-insensitive ordinal test for one fixed prefix.
        /// </summary>
        public static bool StartsWithScheme(string text)
        {
            return text.StartsWith(DecodeString("", "ÉXeg\u001E¹3=,"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses a data URL into an extension and decoded bytes. The MIME type runs from after a
        /// five-character prefix up to an eight-character separator, and the base64 payload starts
        /// right after that separator. Unlike TryGetDataUrlExtension, the loop does not stop at a
        /// hit, so if the table had duplicate MIME types the last pair would win. A bad base64
        /// payload throws FormatException from this method.
        /// </summary>
        internal static bool TryParseDataUrl(string url, out string extension, out byte[] data)
        {
            data = null;
            extension = null;

            if (!url.StartsWith(DecodeString("\u0016\u0018ôæ´", ""), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            url = url.Substring(5);
            int separator = url.IndexOf(DecodeString("\u0099ËÑÄÛóøÿ", "º\u0099\u0080Í!Ú"), StringComparison.OrdinalIgnoreCase);
            if (separator == -1) return false;

            string mimeType = url.Substring(0, separator);
            for (int i = 0; i < MimeTypeExtensions.Length; i += 2)
            {
                if (!mimeType.Equals(MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase)) continue;

                extension = MimeTypeExtensions[i + 1];
            }

            // An unknown MIME type leaves extension null, so the method returns false before any
            // decoding is attempted.
            if (extension == null) return false;

            data = Convert.FromBase64String(url.Substring(separator + 8));
            return true;
        }

        /// <summary>
        /// Gathers labels for the set style flags in a fixed order (bold, italic, underline,
        /// strikethrough), then a size label for any size other than Normal. Normal size with no
        /// flags returns one fixed string.
        /// </summary>
        public static string DescribeFormat(TextStyle style)
        {
            List<string> parts = new List<string>();
            if (style.Bold)
                parts.Add(DecodeString("rbrIIGI", ""));
            if (style.Italic)
                parts.Add(DecodeString("", ""));
            if (style.Underline)
                parts.Add(DecodeString("\u000F\u001B\u001FâãíùåÁØ", ""));
            if (style.Strikethrough)
                parts.Add(DecodeString("ãèÄ", ""));

            if (style.Size == FontSizeKind.Normal &&
                parts.Count == 0)
                return DecodeString("\u0012óáàòÒÅÕÄÊ¼\u00A0¶©", "m\u001BS£7Ù\u001Em%");

            // FontSizeKind.Normal has no case here and adds nothing; by this point Normal size
            // always comes with at least one flag label.
            switch (style.Size)
            {
                case FontSizeKind.Smallest:
                    parts.Add(DecodeString("g'", ""));
                    break;
                case FontSizeKind.Smaller:
                    parts.Add(DecodeString("¤á", "=TöD´R"));
                    break;
                case FontSizeKind.Small:
                    parts.Add(DecodeString(";i", "\u008F0k(³Óò°"));
                    break;
                case FontSizeKind.Large:
                    parts.Add(DecodeString("Ð\u008B", ""));
                    break;
                case FontSizeKind.Larger:
                    parts.Add(DecodeString("K\u001F", "ÅKj§Ï¦f"));
                    break;
                case FontSizeKind.Largest:
                    parts.Add(DecodeString("\u001AO", "\u0011NºXûh\u0084!b"));
                    break;
                case FontSizeKind.Huge:
                    parts.Add(DecodeString("\u000E", "GxQmp\u00ADO"));
                    break;
            }

            // An empty list is possible only when Size holds a value the switch does not list.
            // With two or more labels a single fixed string is returned, whatever the labels are.
            if (parts.Count == 0) return "";
            if (parts.Count == 1) return parts[0];
            return DecodeString("åúúéÍÛÞÜ³³·¹¹\u0090", "Wó&\u0017Be×Ö¿Þ");
        }

        /// <summary>
        /// Maps a paragraph kind to its fixed prefix string; any kind not listed returns the empty
        /// string.
        /// </summary>
        public static string GetParagraphPrefix(ParagraphKind kind)
        {
            string prefix = "";
            switch (kind)
            {
                case ParagraphKind.H1:
                    prefix = DecodeString("(v", "");
                    break;
                case ParagraphKind.H2:
                    prefix = DecodeString("Í\u009E", "Ñõñëö+º\u0008À");
                    break;
                case ParagraphKind.H3:
                    prefix = DecodeString("°ì", "4\u0015\u009Bóö)");
                    break;
                case ParagraphKind.H4:
                    prefix = DecodeString("õ\u0090", "");
                    break;
                case ParagraphKind.H5:
                    prefix = DecodeString("Ã\u0087", "Áà~\u008A}");
                    break;
                case ParagraphKind.H6:
                    prefix = DecodeString("Ø\u0081", "k¹.]y");
                    break;
                case ParagraphKind.BulletUnordered:
                    prefix = DecodeString("Ø´¤£³©\u0097", "]T\u0006\u0003F");
                    break;
                case ParagraphKind.BulletOrdered:
                    prefix = DecodeString("\n\u001E\u001F\u001Båõý", "  ½f¸)\u0012Æ,\u0081");
                    break;
                case ParagraphKind.BulletTodo:
                    prefix = DecodeString("\u0010\u0012äëäôòÜÎÁ", "\u009Bg}ò\u0095");
                    break;
                case ParagraphKind.BulletDone:
                    prefix = DecodeString("", "/\u0013W\u001B!©u|À6");
                    break;
                case ParagraphKind.Code:
                    prefix = DecodeString("bkE", "");
                    break;
                case ParagraphKind.Normal:
                    prefix = DecodeString("\u009E", "`7\u001B<+LgÌ¥ã\u008E\u008D");
                    break;
            }
            return prefix;
        }

        /// <summary>
        /// Produces a string by XOR-ing each character of encoded with a mask built from key. The
        /// key must have at least four characters, because its first four are summed into the seed;
        /// the unchecked cast keeps only the low 16 bits. The mask for index i is (seed + 7i) %
        /// 255. For example, seed 400 gives 145 at index 0 and 152 at index 1. XOR-ing twice with
        /// the same mask restores a character, so the same routine reverses its own output.
        /// </summary>
        private static string DecodeString(
            string encoded,
            string key) {
            char seed = unchecked((char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]));
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = unchecked((char)((int)chars[i] ^ ((int)seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
