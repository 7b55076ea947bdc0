/*
 * Gathers static helpers for Ixlerio. Text passes through wrapper-view and organizer objects to be
 * formatted, given a selection, truncated or exported. Images are classified from data URIs,
 * template strings, remote headers or file endings, and are saved, converted to PNG or downloaded.
 * Small string and Regex extensions support both areas. SaveImageAsync and DownloadStringAsync
 * download through DownloadToStreamAsync, which uses one of two shared HttpClient instances, while
 * GetImageUrl creates its own client. FormatText reuses one lazily created wrapper view for every
 * call, whereas CreateOrganizer and Truncate build a fresh view each time. Most constants,
 * patterns and lookup tables come from Unscramble, at type initialization or on each call.
 */
namespace Ixlerio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;

    using Ixlerio._xxxxxx_xxxxx_xx_xx;
    using Ixlerio.__x__x_xx__xx___x_x__xx;

    using SkiaSharp;

    using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
    using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

    public static class IxlerioUtils
    {
        /// <summary>
        /// Created once when the type initializes; the catch blocks below log through it instead of
        /// rethrowing.
        /// </summary>
        private static readonly ILogger logger = __x__x____x_x__x__x_xx_x.GetLogger(Unscramble("", ""));

        /// <summary>
        /// Client for regular downloads.
        /// </summary>
        public static HttpClient HttpClientDefault = new HttpClient();

        /// <summary>
        /// Client for downloads that must bypass caches.
        /// </summary>
        public static HttpClient HttpClientNoCache = new HttpClient();

        /// <summary>
        /// Ixlerio <see cref="IIxlerioWrapperView"/> used for text formatting.
        /// </summary>
        private static IIxlerioWrapperView wrapperView = null;

        /// <summary>
        /// Holds only the ordinary space, so TrimSpaces and TrimEndSpaces leave tabs, line breaks
        /// and other whitespace in place, unlike a plain Trim().
        /// </summary>
        private static char[] spaceChars = new char[] { ' ' };

        /// <summary>
        /// Static initializers run in textual order, so this field must stay above
        /// ImageTemplatePattern, which reads it; if it were moved below, it would still be null
        /// when the pattern is concatenated, and the pattern would be built without the tail.
        /// </summary>
        public static readonly string ImageTemplateTail = Unscramble("", "\u0080:Ó@\u0098+Ï");
        public static readonly string ImageTemplatePattern = Unscramble("kuk\u0006#:\u001E]", "") + ImageTemplateTail;
        /// <summary>
        /// Compiled once at type initialization and matched case-insensitively; IsImageTemplate
        /// uses it together with its own whole-string checks.
        /// </summary>
        public static readonly Regex ImageTemplateRegex = new Regex(ImageTemplatePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Both auxiliary patterns are restored once by Unscramble at type initialization and
        /// wrapped in compiled, case-insensitive regexes exposed as AuxRegex1 and AuxRegex2.
        /// </summary>
        private static readonly string auxPattern1 = Unscramble("ª¶ªÉâùß\u009A\u0092\u009A\u0094¸÷þÀÎÔÞ+#S9 \u001BumY;;3+q>AYGEÚ£ÏÇÕ\u0088\u0093\u0093\u009Bãëùñ½ÇÒÉ£Zlhf\\V\u0002k\u0016ma\u0012q_]5)\u000BÞ¢®¢ÄúÚ\u0099æè\u0092\u008C\u00A0\u0083ÌÓ¯¦=U>>5~pDgiwu\r\u0001\u0013F/SÛÛùÈµ\u009C\u0083\u0099\u0087\u0085â±\u0088¨Ë", "\rÅZU");
        public static readonly Regex AuxRegex1 = new Regex(auxPattern1, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string auxPattern2 = Unscramble("\u0082\u008E\u0084\u0082\u0098±\u0088\u008CËÁÏÍ¢Z2H0\u001D\u0001lSEt``'HAP*!»Ð¿·\u0080\u008Fó\u009F\u0094\u009F®ªë¢Ï±¨ÄX'?86{\u0007\u001Cg&2c*w90L!¬¦¯Ë·\u008C÷ÖÂôºçýãÙÊÛ\u0080([j>5\n\u0015\u0019\u0007\u0002b1\u0008\u000CK", "x.3ÐyE\u0004]\u0017");
        public static readonly Regex AuxRegex2 = new Regex(auxPattern2, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Six suffixes that TryGetTemplateImageType and TryGetFileImageType test in array order
        /// with an ordinal, case-insensitive EndsWith; the first suffix that fits is returned, so
        /// if an earlier entry is the tail of a later one, the earlier entry always wins.
        /// </summary>
        private static readonly string[] imageExtensions = new string[]
        {
            Unscramble("à¥²\u0084", "X\u0001\u00ADÇíûV"), Unscramble("\u008CÃÀÐ", ""),
            Unscramble("9tUIT", "\u0019ií¦\nÁº\u0098M"), Unscramble("g7>8", "\u008F¢VÀÆ|9#+m\u008A"),
            Unscramble("Qñèöë", "+¶%x\u009F-®B\u0003ånÏ"), Unscramble("\u008CÚÆÐ", "q\u0089ÜÊ§eu\t\\è"),
        };

        /// <summary>
        /// Flat list of pairs: each even index holds a MIME type and the following odd index the
        /// extension returned for it, giving five pairs in ten slots. The three lookups step by two
        /// and compare types with InvariantCultureIgnoreCase, so adding an entry without its
        /// partner would shift every later pair.
        /// </summary>
        private static readonly string[] mimeTypeMap = new string[]
        {
            Unscramble("85>\u0001\u0008[\u000Bìî", "hË&ö\u0083w"), Unscramble("", ""), Unscramble("LAR]$g%&8\u0003", "©û±ÍæßT½÷ÅÇX("),
            Unscramble("¢ùêÆ", ""), Unscramble("\u0090lihs2CBT", "\u0087FÃhÏ2'&Jd\u0013à¬"), Unscramble("\u0096Ø¯«", "îe\u0007]\u0007ÉçÅQ"),
            Unscramble("?0\u0005\u000C\u0017V÷âìå", "ûWO³¨ÊÏÀ]"), Unscramble("\u0083ÃÞ\u00A0¹", "ÅSð£\u001E¹"), Unscramble("ùúÿÂÉ\u009CÉ·¯ä®°\u0088", ".Ü\u009CèUá\u0011¿sÁß"),
            Unscramble("", ""),
        };

        static IxlerioUtils()
        {
            // The static constructor runs after the field initializers above, so both clients
            // already exist here. Only the no-cache client gets the no-cache Cache-Control request
            // header. Because the client is shared, every request sent through it carries that
            // header, while the default client sends none.
            HttpClientNoCache.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
        }

        #region Text processing.

        /// <summary>
        /// Passes text through the shared wrapper view and optionally expands marked lines.
        /// </summary>
        public static string FormatText(string text, bool expandMarkedLines, bool refresh = false)
        {
            // The wrapper view is created on the first call and reused by every later one; each
            // call overwrites the view's text and clears it again, so one call's text does not
            // carry into the next.
            if (wrapperView == null)
            {
                wrapperView = new ____xx___x_x_xxx_xxxxxx();
            }

            var textView = wrapperView.______xxx____xxxx_xx_x_.__xx___x_xxx__x_____;
            textView._xxxxxx_xxx___xxxx_xx_x(textView._xxx_xx__x___xx_xxx_xx__, text);
            // The organizer call that receives the refresh flag runs before the text is read back,
            // so the returned string reflects whatever that call changed.
            wrapperView.______xxx____xxxx_xx_x_._x_x____xxxx__xxx__x___x(refresh);
            string result = textView._x__x_x_x__xx_x____xxx__(textView._xxx_xx__x___xx_xxx_xx__);
            // Clearing the view's text after reading keeps the shared instance empty between
            // calls.
            textView._xxxxxx_xxx___xxxx_xx_x(textView._xxx_xx__x___xx_xxx_xx__, "");
            // Every occurrence of the constant is swapped for a one-character string, whether or
            // not marked lines are expanded afterwards.
            result = result.Replace(_xx____x__x_x_x___x_x_x_._xxx_____x____xxxxxx____, Unscramble("\u0099", "\u0008ní/\u009E"));

            if (expandMarkedLines)
            {
                // StringSplitOptions.None keeps empty entries, so a trailing '\n' yields a final
                // empty line that is appended without a separator after it.
                string[] lines = result.Split('\n', StringSplitOptions.None);
                StringBuilder builder = new StringBuilder();
                // Tracks whether the line just handled was marked, so the separator below is
                // inserted only between two consecutive marked lines.
                bool previousMarked = false;

                for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                {
                    string line = lines[lineIndex];
                    int position;
                    if (_xx____x__x_x_x___x_x_x_._xx____xxxxxxx__x_x___x_(line, out position))
                    {
                        if (previousMarked)
                        {
                            // Added only when the previous line was also marked; the first marked
                            // line of a run gets no leading separator.
                            builder.Append(Unscramble("{", "2Ø\u0019M3éËk%"));
                        }

                        string[] parts = _xx____x__x_x_x___x_x_x_._x___xx__xxx___x_____(line, false);
                        // Starts at 1 and stops before the last index, so the first and last parts
                        // of the split line are dropped and a split with two or fewer parts adds
                        // nothing. For parts [p0, p1, p2, p3], only p1 and p2 are appended, each
                        // with its replacement applied and a one-character suffix added.
                        for (int partIndex = 1; partIndex < parts.Length - 1; partIndex++)
                        {
                            builder.Append(parts[partIndex].Replace(_xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_, Unscramble("\u007F", "\u008B\u000Bxf\u0005M")) + Unscramble("\u0094", "\u0081#â\u0017\\¥"));
                        }

                        previousMarked = true;
                    }
                    else
                    {
                        // Unmarked lines are copied unchanged, with a one-character separator
                        // after every line except the last: lines a, b and c give a+s+b+s+c.
                        builder.Append(line);
                        if (lineIndex < lines.Length - 1)
                        {
                            builder.Append(Unscramble("¿", ""));
                        }

                        // Ends any run of marked lines, so the next marked line again starts
                        // without a leading separator.
                        previousMarked = false;
                    }
                }

                result = builder.ToString();
            }

            return result;
        }

        /// <summary>
        /// Three ordinal Replace calls run in a fixed order, and the second one deletes its
        /// matches. Each call works on the previous result, so a sequence produced by an earlier
        /// replacement can be matched again by a later one.
        /// </summary>
        public static string ReplaceEscapes(string text)
        {
            text = text.Replace(Unscramble("@\t", ""), Unscramble("", "÷)\\NÂù©Â\u009D©1["));
            text = text.Replace(Unscramble("³\u008A", "\u0018JÕa\u00A03.íC9ÑÝ"), "");
            return text.Replace(Unscramble("", "'^äðª/N"), Unscramble("ß\u00A0", "\u00884}IØIQ"));
        }

        /// <summary>
        /// Builds a fresh wrapper view on each call, loads the text into its organizer's text view
        /// and sets the organizer's selection. With useMarkers, the selection comes from the start
        /// and end marker strings found in the text, and each end falls back to the text's own
        /// start or end when its marker is absent. Without markers, the selection spans the whole
        /// text.
        /// </summary>
        private static IIxlerioOrganizer CreateOrganizer(string text, bool useMarkers)
        {
            IIxlerioWrapperView view = new ____xx___x_x_xxx_xxxxxx();
            IIxlerioOrganizer organizer = view.______xxx____xxxx_xx_x_;
            _xxxxx_x_x_____xx__x_xx textView = organizer.__xx___x_xxx__x_____;
            textView._xxxxxx_xxx___xxxx_xx_x(textView._xxx_xx__x___xx_xxx_xx__, text);

            _xxxx__xxxx_x_xxx_xxx___ textStart, textEnd;
            // Fetches the positions of the beginning and end of the loaded text; they serve as
            // fallbacks for missing markers and as the full range when markers are not used.
            textView._x____x____x_xx_xx_x_x__(textView._xxx_xx__x___xx_xxx_xx__, false, out textStart, out textEnd);

            if (useMarkers)
            {
                bool ignored;

                // Searches for the start marker between the text's start and end positions; a
                // result equal to the sentinel position means it was not found.
                var selectionStart = textView._xx__xxx__x__xxxxxxx_xxx(_xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx,
                    textView.___xxxxx_xxxx__x__x__xxx(textView._xxx_xx__x___xx_xxx_xx__), textView._x_xx_xx__xx__xxx_x_x(textView._xxx_xx__x___xx_xxx_xx__));
                if (selectionStart != _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_)
                {
                    textView._x_x__xx__xx_x_xxxx_xxx(selectionStart, _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx.Length, organizer._x_____xx____xxxx_xx_, out ignored);
                }
                else
                {
                    // With no start marker, the selection begins at the very start of the text.
                    selectionStart = textStart;
                }

                // The start marker is handled before the end marker is searched, so this search
                // runs on the text as the start step left it.
                var selectionEnd = textView._xx__xxx__x__xxxxxxx_xxx(_xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_,
                    textView.___xxxxx_xxxx__x__x__xxx(textView._xxx_xx__x___xx_xxx_xx__), textView._x_xx_xx__xx__xxx_x_x(textView._xxx_xx__x___xx_xxx_xx__));
                if (selectionEnd != _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_)
                {
                    textView._x_x__xx__xx_x_xxxx_xxx(selectionEnd, _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_.Length, organizer._x_____xx____xxxx_xx_, out ignored);
                }
                else
                {
                    // With no end marker, the selection runs to the end of the text.
                    selectionEnd = textEnd;
                }

                if (selectionStart == _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_ && selectionEnd == _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_)
                {
                    throw new Exception(Unscramble("ÆíýôÎÜ\u008FÐÔª¯òº\u0095\u0095\u009D\u009A\u008E${~xCBFZP'/#+\u007F\u000F\u0003T\u000Fçñä¹¾ðÂÒØ\u00AD\u00ADï¢²Ä\u0098\u0097\u008D!kzdnKY\u0012J4&:0|\n\u0004Q\u000B\nä\u00ADðôÁÜÝÒÐ±â", ""));
                }

                // The third position is set to the end position, as in ExtractSelection.
                var range = new __x_x____x_x_x_xxxxx__x
                {
                    _x__x_xxx_x__x_xxxx__ = selectionStart,
                    __x______xx___xx__xxx__ = selectionEnd,
                    _x_x_xxxxxxx__xxxxxxxx__ = selectionEnd
                };
                organizer._xx_xx__xx_xx___x_xxx_(new __x_______xx__x___xxx___(range), false);
            }
            else
            {
                // Without markers, the whole text from start to end is passed to the organizer.
                organizer.____xxx__xx__xx___x__xxx(textStart, textEnd, false);
            }

            return organizer;
        }

        /// <summary>
        /// The action runs synchronously before the organizer is returned, so anything it assigns
        /// is set by the time this method returns, and the caller gets the same organizer for
        /// further use.
        /// </summary>
        internal static IIxlerioOrganizer WithOrganizer(string text, bool useMarkers, Action<IIxlerioOrganizer> action)
        {
            IIxlerioOrganizer organizer = CreateOrganizer(text, useMarkers);
            action.Invoke(organizer);
            return organizer;
        }

        /// <summary>
        /// Builds an organizer over the whole text with markers off and gets its items in two
        /// calls: a query with three false flags, then a second call that turns that list into the
        /// returned one. The closure's write to the local is complete on return because
        /// WithOrganizer runs the action synchronously.
        /// </summary>
        internal static List<_x___x____x_x_x_xx___xx> GetItems(string text)
        {
            List<_x___x____x_x_x_xx___xx> items = null;
            WithOrganizer(text, false, organizer =>
            {
                var allItems = organizer._xx____x___x__x__xx__xx_._x_x___x_x______xx_xxxx(organizer._x_____xx____xxxx_xx_, false, false, false);
                items = organizer._xx____x___x__x__xx__xx_.____xxx_xx___xx_x_x__xxx(allItems, false);
            });
            return items;
        }

        /// <summary>
        /// Returns a selection whose three positions all lie on the given line, using the marker
        /// offsets as column values, and hands back the text with both markers removed. The end
        /// marker is searched after the start marker has been cut out, so its index is already in
        /// cleaned-text coordinates. Example: a 3-character start marker at index 2 and the end
        /// marker at index 9 of the original; after the first removal the end marker is found at 6,
        /// so the selection spans columns 2 to 6 of cleanText.
        /// </summary>
        internal static __x_______xx__x___xxx___ ExtractSelection(string text, int line, out string cleanText)
        {
            int startIndex = text.IndexOf(_xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx);
            // Both markers are required, and a missing one raises a plain Exception.
            // IndexOf(string) compares culture-sensitively here, and the column values are raw
            // string indices that count any line breaks before them.
            if (startIndex == -1)
            {
                throw new Exception(Unscramble("", "\u0017ô{ª\u009B½i\u00ADÒ"));
            }

            text = text.Remove(startIndex, _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx.Length);

            int endIndex = text.IndexOf(_xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_);
            if (endIndex == -1)
            {
                throw new Exception(Unscramble("", "~ñÇ\u0088#PJh\u0018lwG\u0088õ"));
            }

            // Only the first occurrence of each marker is removed; any further copies stay in
            // cleanText.
            cleanText = text.Remove(endIndex, _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_.Length);

            return new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x
            {
                _x__x_xxx_x__x_xxxx__ = new _xxxx__xxxx_x_xxx_xxx___(line, startIndex),
                __x______xx___xx__xxx__ = new _xxxx__xxxx_x_xxx_xxx___(line, endIndex),
                _x_x_xxxxxxx__xxxxxxxx__ = new _xxxx__xxxx_x_xxx_xxx___(line, endIndex)
            });
        }

        /// <summary>
        /// Loads the text into a new standalone text view and exports the range between the first
        /// components of the text's start and end positions. It forwards the option flag, an
        /// optional selection, the settings and two optional arguments, while every other argument
        /// is fixed at false or null.
        /// </summary>
        public static string ExportText(string text, bool option, __x_______xx__x___xxx___ selection,
            Dictionary<string, string> settings = null, string firstArgument = null, string secondArgument = null)
        {
            var textView = new _xxxxx_x_x_____xx__x_xx(_x_x__x_xxxxx_xxxxx_x__x._xx_x______x_x_xx_xx_x_x, false);
            textView._xxxxxx_xxx___xxxx_xx_x(textView._xxx_xx__x___xx_xxx_xx__, text);

            // The caller's selection object is left untouched. A new one is built in which each of
            // the three positions keeps its second component and has its first component raised by
            // one, so (0, 5) becomes (1, 5).
            if (selection != null)
            {
                selection = new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x
                {
                    _x__x_xxx_x__x_xxxx__ = new _xxxx__xxxx_x_xxx_xxx___(selection._x_x_x___xx_x__x_xxxx_xx._x_____x_xxxxxxxxx____xx + 1, selection._x_x_x___xx_x__x_xxxx_xx._x_x_xxx__xx__xx___x____),
                    __x______xx___xx__xxx__ = new _xxxx__xxxx_x_xxx_xxx___(selection.___xx__x___xx_x_x__xx_xx._x_____x_xxxxxxxxx____xx + 1, selection.___xx__x___xx_x_x__xx_xx._x_x_xxx__xx__xx___x____),
                    _x_x_xxxxxxx__xxxxxxxx__ = new _xxxx__xxxx_x_xxx_xxx___(selection.__x__x_x_xxxx__x____xx__._x_____x_xxxxxxxxx____xx + 1, selection.__x__x_x_xxxx__x____xx__._x_x_xxx__xx__xx___x____)
                });
            }

            return textView._x__x__xx__x_x__xxx____x(
                textView.___xxxxx_xxxx__x__x__xxx(textView._xxx_xx__x___xx_xxx_xx__)._x_____x_xxxxxxxxx____xx,
                textView._x_xx_xx__xx__xxx_x_x(textView._xxx_xx__x___xx_xxx_xx__)._x_____x_xxxxxxxxx____xx,
                option, false, selection, settings, false, null, firstArgument, secondArgument, null, null);
        }

        /// <summary>
        /// Shortens the text to about the given length.
        /// </summary>
        public static string Truncate(string text, int maxLength)
        {
            // Only a strictly larger maxLength returns the input as it is; a text whose length
            // equals maxLength still goes through the cut below.
            if (maxLength > text.Length)
            {
                return text;
            }

            // Uses its own organizer over a fresh wrapper view, with one member cleared to null
            // and a flag set, so the shared wrapper view used by FormatText is never touched.
            var organizer = new _xx__xx__xx___x__xxxxx_(new ____xx___x_x_xxx_xxxxxx()) { _x__xxx____x_xx____xx_x = null };
            organizer._x____x__xx_x__x_x_x___ = true;
            organizer.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(organizer.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__, text);

            // maxLength is turned into a position in the text, and the next call moves that
            // position using four fixed flags, so the cut need not fall exactly at maxLength
            // characters.
            var cutPosition = organizer.__xx___x_xxx__x_____._x_____xxxx_xx_x_xxx_(maxLength);
            cutPosition = organizer.__xx___x_xxx__x_____._x__x__xx_xxx__xxx_x___(cutPosition, ___x_______xx___x__x__x.__xxxx__xxx_xxx__x__xxx, true, true, false, false);
            var endPosition = organizer.__xx___x_xxx__x_____._x_xx_xx__xx__xxx_x_x(organizer.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__);
            // Selects from the cut position to the end of the text; the following call, with its
            // three flags, acts on that selection before the remaining text is read back.
            organizer.____xxx__xx__xx___x__xxx(cutPosition, endPosition, false);
            organizer._x___x_____x______xx__x_(true, false, false);

            return organizer.__xx___x_xxx__x_____._x__x_x_x__xx_x____xxx__(organizer.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__);
        }

        #endregion

        /// <summary>
        /// Encoding runs before the try block, so an exception from SKImage or Encode reaches the
        /// caller. Directory creation and file-writing errors are logged and reported as false. The
        /// parent directory is created if needed, and File.Create replaces any existing file.
        /// </summary>
        public static bool SaveBitmap(SKBitmap bitmap, string filePath, SKEncodedImageFormat format, int quality)
        {
            SKData data = SKImage.FromBitmap(bitmap).Encode(format, quality);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (FileStream stream = File.Create(filePath))
                {
                    // The encoded data is copied into a managed array and written in one call.
                    byte[] bytes = data.ToArray();
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception exception)
            {
                logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("?óúàä½×ÊÄÐ®\u00A0î¼±\u0082\u008D\u0094Ø", "\u001F\u0006ûY»\u001B[!)Ç¤zî") + exception));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one string from three fixed pieces, with elementName inserted twice between them,
        /// and tests it with a culture-sensitive EndsWith, so the name must appear in both places
        /// for a true result.
        /// </summary>
        public static bool EndsWithElement(string text, string elementName)
        {
            return text.EndsWith(Unscramble("9m3rSMI\u000B\u001F", "") + elementName + Unscramble("ïê", "@øv\u001E\u009Cxì") + elementName + Unscramble("F®é±", "¤\u008Eaåú\u0016å"));
        }

        /// <summary>
        /// Runs the action once after the given delay in milliseconds.
        /// </summary>
        public static void RunDelayed(int delayMilliseconds, Action action)
        {
            // System.Timers.Timer rejects intervals of zero or less, so such delays are raised to
            // 1 ms and the action runs almost at once.
            System.Timers.Timer timer = new System.Timers.Timer(delayMilliseconds <= 0 ? 1 : delayMilliseconds);
            // AutoReset set to false makes the timer fire only once.
            timer.AutoReset = false;
            // Elapsed is raised on a thread-pool thread, so the action does not run on the
            // caller's thread, and RunDelayed returns before the action starts.
            timer.Elapsed += (sender, e) =>
            {
                action.Invoke();
                timer.Stop();
            };
            timer.Start();
        }

        #region Extension methods.

        /// <summary>
        /// Replaces every occurrence of a fixed one-character string with a constant taken from
        /// another type and returns a new string, leaving the input unchanged.
        /// </summary>
        public static string ReplaceMarker(this string text)
        {
            return text.Replace(Unscramble("ë", "fù\u0098é\u00A0ûIbï\u001C"), _xx___x_x_____x_xx_x__x.__x__xx_xx__x_x_________);
        }

        public static string TrimSpaces(this string text)
        {
            return text.Trim(spaceChars);
        }

        public static string TrimEndSpaces(this string text)
        {
            return text.TrimEnd(spaceChars);
        }

        /// <summary>
        /// Splits a string at the matches of one group of a Regex.
        /// </summary>
        /// <param name="groupIndex">Index of the group to split at.</param>
        /// <param name="maxSplits">Maximal number of splits, -1 for no limit.</param>
        /// <remarks>Specially designed for a regex with groups in a code.</remarks>
        public static string[] SplitByGroup(this Regex regex, string text,
            int groupIndex, int maxSplits = -1)
        {
            // For each match, the text from the end of the previous group up to the start of this
            // match's group becomes a part. The group text itself is dropped, and the rest of the
            // match stays in the neighbouring parts. Example: regex "(,)" with group 1 on "a,b,c"
            // gives a, b and c; with maxSplits 1 it gives a and b,c.
            var matches = regex.Matches(text);
            List<string> parts = new List<string>();
            int nextStart = 0;
            int splitCount = 0;

            foreach (Match match in matches)
            {
                int groupStart = match.Groups[groupIndex].Index;
                int partStart = nextStart;
                parts.Add(text.Substring(partStart, groupStart - partStart));
                nextStart = groupStart + match.Groups[groupIndex].Length;
                splitCount++;

                // Once maxSplits splits have been made, the loop stops, and the rest of the text,
                // including later matches, goes into the final part.
                if (maxSplits != -1 && splitCount > maxSplits - 1)
                {
                    break;
                }
            }

            // Whether or not the limit was reached, the text after the last used group is
            // appended, so there is always one more part than splits. With no matches, the whole
            // text is the only part.
            if (maxSplits != -1 && splitCount > maxSplits - 1)
            {
                parts.Add(text.Substring(nextStart));
            }
            else
            {
                parts.Add(text.Substring(nextStart));
            }

            return parts.ToArray();
        }

        public static string ReplaceGroup(this Regex regex, string text,
            string replacement, int groupIndex)
        {
            // Walks the matches like SplitByGroup but writes the replacement in place of each
            // match's group text, keeping the text around the group. Example: regex "a(b)c", group
            // 1 and replacement "X" on "abcabc" give "aXcaXc"; group 0 replaces whole matches. The
            // replacement is inserted literally, without $-substitution, and with no matches the
            // text comes back unchanged.
            MatchCollection matches = regex.Matches(text);
            StringBuilder builder = new StringBuilder();
            int nextStart = 0;

            foreach (Match match in matches)
            {
                int groupStart = match.Groups[groupIndex].Index;
                int partStart = nextStart;
                builder.Append(text.Substring(partStart, groupStart - partStart));
                nextStart = groupStart + match.Groups[groupIndex].Length;
                builder.Append(replacement);
            }

            builder.Append(text.Substring(nextStart));
            return builder.ToString();
        }

        /// <summary>
        /// Returns true if the regular expression matches the complete string.
        /// </summary>        
        public static bool IsFullMatch(this Regex regex, string text)
        {
            // Only the first match found is checked, so a pattern that could match the whole text
            // but first matches a shorter prefix yields false: "a|ab" on "ab" matches "a" and
            // returns false.
            var match = regex.Match(text);
            return match.Success && match.Index == 0 && match.Length == text.Length;
        }

        #endregion

        #region File type recognition.

        /// <summary>Recognizes image file type name of a data URI.</summary>
        public static bool TryGetDataUriImageType(string dataUri, out string extension)
        {
            extension = null;
            // The prefix test ignores case under the invariant culture. The prefix is five
            // characters long, which is why the MIME type below starts at index 5.
            if (!dataUri.StartsWith(Unscramble("{GYU\u0001", "º\u000F¢²á\u001DS§ù\\V\u0004ÁÏ"), StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // The first semicolon ends the MIME type; without one the input is rejected.
            var separatorIndex = dataUri.IndexOf(';');
            if (separatorIndex == -1) return false;

            // Example: with the 5-character prefix followed by a 9-character type and a semicolon,
            // separatorIndex is 14 and Substring(5, 9) yields the type.
            var mimeType = dataUri.Substring(5, separatorIndex - 5);

            // The loop compares only the even (type) slots and returns the extension from the
            // following slot of the first pair that matches.
            for (int i = 0; i < mimeTypeMap.Length; i += 2)
            {
                if (mimeType.Equals(mimeTypeMap[i], StringComparison.InvariantCultureIgnoreCase))
                {
                    extension = mimeTypeMap[i + 1];
                    return true;
                }                
            }

            // No match found.
            return false;
        }

        /// <summary>
        /// Only strings that pass IsImageTemplate as a whole are considered. The extension is then
        /// chosen by suffix alone, taking the first match in imageExtensions order, and is returned
        /// as stored in that array rather than as written in the template.
        /// </summary>
        public static bool TryGetTemplateImageType(string template, out string extension)
        {
            if (!IsImageTemplate(template))
            {
                extension = null;
                return false;
            }

            var extensions = imageExtensions;
            for (int i = 0; i < extensions.Length; i++)
            {
                if (template.EndsWith(extensions[i], StringComparison.OrdinalIgnoreCase))
                {
                    extension = extensions[i];
                    return true;
                }
            }

            extension = null;
            return false;
        }

        /// <summary>
        /// The URL must first pass IsImageTemplate. The helper's response is then read for one
        /// header, whose value is matched against the MIME types of mimeTypeMap. A null response,
        /// or a header that matches no entry, gives false.
        /// </summary>
        public static bool TryGetRemoteImageType(string url, int timeout, out string extension)
        {
            if (!IsImageTemplate(url))
            {
                extension = null;
                return false;
            }

            HttpWebResponse response = null;
            // The async helper is run through Task.Run and waited on synchronously, so its
            // continuations do not depend on the caller's synchronization context; the calling
            // thread blocks until the helper completes.
            Task.Run(async () => response = await _x_xxx_xxx_____xx_xx_x_x.___x_xx__xx_x_xxxx__xx_x(url, timeout)).GetAwaiter().GetResult();
            if (response != null)
            {
                string contentType = response.GetResponseHeader(Unscramble("", "k\u0004°+wövýá°"));
                // The response is closed right after the header is read. The whole header value is
                // compared, so a value carrying extra parameters after the type matches no entry.
                response.Close();

                for (int i = 0; i < mimeTypeMap.Length; i += 2)
                {
                    if (contentType.Equals(mimeTypeMap[i], StringComparison.InvariantCultureIgnoreCase))
                    {
                        extension = mimeTypeMap[i + 1];
                        return true;
                    }
                }
            }

            extension = null;
            return false;
        }

        /// <summary>
        /// Requires the file to exist, then decides by the path's ending alone; the file's contents
        /// are never read.
        /// </summary>
        public static bool TryGetFileImageType(string filePath, out string extension)
        {
            if (!System.IO.File.Exists(filePath))
            {
                extension = null;
                return false;
            }

            var extensions = imageExtensions;
            for (int i = 0; i < extensions.Length; i++)
            {
                if (filePath.EndsWith(extensions[i], StringComparison.OrdinalIgnoreCase))
                {
                    extension = extensions[i];
                    return true;
                }
            }

            extension = null;
            return false;
        }

        #endregion

        #region Image file conversion.

        /// <summary>
        /// Convert image file into png.
        /// </summary>
        /// <param name="sourcePath">Path of the image file to convert.</param>
        /// <param name="targetPath">File path name to create.</param>
        public static void ConvertToPng(string sourcePath, string targetPath)
        {
            // The source file is decoded by path and re-encoded as PNG at quality 100.
            // FileMode.Create replaces any existing target, and the three using blocks release the
            // encoded data and both streams even on failure.
            using (var data = SkiaSharp.SKImage.FromEncodedData(sourcePath).Encode(SKEncodedImageFormat.Png, 100))
            using (FileStream fileStream = new FileStream(targetPath, FileMode.Create))
            using (Stream dataStream = data.AsStream())
            {
                dataStream.CopyTo(fileStream);
            }
        }

        /// <summary>
        /// Decodes the source stream and returns a stream over the PNG-encoded result; the caller
        /// owns the returned stream and should dispose it.
        /// </summary>
        public static System.IO.Stream ConvertToPngStream(Stream source)
        {
            var data = SkiaSharp.SKImage.FromEncodedData(source).Encode(SKEncodedImageFormat.Png, 100);
            return data.AsStream();
        }

        #endregion

        /// <summary>Recognize image template pattern.</summary>
        public static bool IsImageTemplate(string template)
        {
            // Quick adhoc checks since Regex.Matches does not enforce 100% that complete string passed.
            if (template.Trim() != template) return false;

            // Exactly one match is required, and it must start at 0 and cover the whole string;
            // zero matches, or a single match on only part of the input, give false.
            var matches = ImageTemplateRegex.Matches(template);
            if (matches.Count != 1) return false;
            if (matches[0].Index != 0 || matches[0].Length != template.Length) return false;

            return true;
        }

        // Path of a marker file that exists while a download into the given file is in progress.
        public static string GetPendingMarkerPath(string filePath)
        {
            // The marker path is the full file path plus a fixed suffix, so the marker lands
            // beside the target file in the same directory.
            return filePath + Unscramble("Péãðñ", "");
        }

        /// <summary>
        /// Writes an image from either a data URI or a downloadable source into filePath, creating
        /// the parent directory first. A data URI is decoded from the Base64 text after its first
        /// comma and written synchronously, with no pending marker. Other sources get an empty
        /// marker file while they download, and the target is opened with File.Create, replacing
        /// any earlier file. onCompleted runs only after a successful write. Errors are logged, not
        /// rethrown.
        /// </summary>
        internal static async Task SaveImageAsync(string source, bool noCache, string filePath, Action onCompleted)
        {
            var markerPath = GetPendingMarkerPath(filePath);
            try
            {
                System.IO.Directory.CreateDirectory(System.IO.Directory.GetParent(filePath).FullName);

                string imageType;
                if (TryGetDataUriImageType(source, out imageType))
                {
                    // Data URI image.
                    var commaIndex = source.IndexOf(',');
                    var bytes = System.Convert.FromBase64String(source.Substring(commaIndex + 1));
                    System.IO.File.WriteAllBytes(filePath, bytes);
                }
                else
                {
                    // Download file from url.
                    System.IO.File.Create(markerPath).Dispose();
                    // The pending marker is created just before this, so the target is never open
                    // for a download without it; disposing the marker's stream at once keeps the
                    // marker file from staying locked.
                    using (System.IO.FileStream fileStream = System.IO.File.Create(filePath))
                    {
                        await DownloadToStreamAsync(source, noCache, fileStream);
                    }
                }

                onCompleted.Invoke();
            }
            catch (Exception exception)
            {
                // Whatever exists at filePath is deleted on failure, including a partly downloaded
                // file.
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }

                logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "\u0011É.\u008B)8") + source +
                                                                     Unscramble("\u0015H,j", "") + filePath + Unscramble("IZ", "") + exception));
            }
            finally
            {
                // Runs on success and failure alike, so the marker never outlives the call; for
                // data URIs there is no marker and the check finds nothing.
                if (System.IO.File.Exists(markerPath))
                {
                    System.IO.File.Delete(markerPath);
                }
            }
        }

        #region File transfer.

        /// <summary>
        /// Downloads the whole body into memory and decodes it as UTF-8, whatever charset the
        /// server reports. Any failure, including a non-success HTTP status raised by
        /// GetStreamAsync, is logged and returns null instead of throwing.
        /// </summary>
        internal static async Task<string> DownloadStringAsync(string url, bool noCache)
        {
            try
            {
                // 10000 is only the initial capacity; the stream grows for larger bodies.
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(10000))
                {
                    await DownloadToStreamAsync(url, noCache, memoryStream);

                    Encoding encoding = Encoding.UTF8;
                    // ToArray copies the full contents regardless of the stream's position, so no
                    // rewind is needed after the copy.
                    return encoding.GetString(memoryStream.ToArray());
                }

            }
            catch (Exception exception)
            {
                logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("Uo}@\\GS.&o22\u0013\u0005\u001E\u0016áãçûû\u0083", "") + url +
                                                                 Unscramble("o|", "[¢N\t^û<\u0087¬") + exception));
                return null;
            }
        }

        /// <summary>
        /// noCache picks the shared client that sends the no-cache header. GetStreamAsync throws
        /// HttpRequestException for a non-success status, so callers must catch it. The target is
        /// written from its current position and is left open and not rewound.
        /// </summary>
        private static async Task DownloadToStreamAsync(string url, bool noCache, Stream target)
        {
            using (var responseStream = await (noCache ? HttpClientNoCache : HttpClientDefault).GetStreamAsync(url))
            {
                await responseStream.CopyToAsync(target);
            }
        }

        /// <summary>
        /// Copies with 100000-byte buffers and asynchronous, sequential-scan file handles.
        /// FileMode.CreateNew makes the copy fail when the target already exists; like any other
        /// error, this is logged rather than thrown, and onCompleted is skipped. Other readers may
        /// share the source, while the target is opened with FileShare.None until the copy is done.
        /// </summary>
        internal static async Task CopyFileAsync(string sourcePath, string targetPath, Action onCompleted)
        {
            try
            {
                System.IO.Directory.CreateDirectory(System.IO.Directory.GetParent(targetPath).FullName);

                using (System.IO.FileStream sourceStream = new System.IO.FileStream(sourcePath,
                    System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read,
                    100000, System.IO.FileOptions.SequentialScan | System.IO.FileOptions.Asynchronous))

                using (System.IO.FileStream targetStream = new System.IO.FileStream(targetPath,
                    System.IO.FileMode.CreateNew, System.IO.FileAccess.Write,
                    System.IO.FileShare.None, 100000,
                    System.IO.FileOptions.SequentialScan | System.IO.FileOptions.Asynchronous))
                {
                    await sourceStream.CopyToAsync(targetStream);
                }

                onCompleted.Invoke();
            }
            catch (Exception exception)
            {
                logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "Á\u0001\u0018ÕÁ\u008FHláÏ\\mQ\u000C=") + sourcePath +
                                                                 Unscramble("°ãñ\u0085", "") + targetPath + Unscramble("ãÀ", "ñæe\u009B¯\u0092") + exception));
            }
        }
        #endregion

        /// <summary>
        /// Returns the image url if it is available, otherwise the fallback url.
        /// </summary>
        public static string GetImageUrl(string imageName)
        {
            // Starts empty so the catch block has a value to log even if building the candidate
            // URL throws.
            string url = "";
            try
            {

                url = Unscramble("{nUX\\\u000C\u0012k\"?>N\u001E\u0001\0\u0008öèô¶üÉÀ\u009BÍ«æ", "") + imageName + Unscramble("Õohhe{VHV\\ =#\"s\u000E\u001B\u0015", "\u0098^Û(t¼Ú¤");

                HttpClient client = new HttpClient();
                // A HEAD request waited on with .Result, so the call blocks; every status other
                // than 404, including server errors, accepts the candidate URL.
                var response = client.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)).Result;
                if (response.StatusCode != HttpStatusCode.NotFound)
                {
                    return url;
                }
            }
            catch (Exception exception)
            {
                // Failures are logged through a different logger method than the download helpers
                // use, and control then falls through to the fallback.
                logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "A(\u0019Y\u008AÅR\\&E") + url +
                    Unscramble("x}\u000C\u001A\u0016\u001Cææûùè\u0083ÃÜÙØ£í£²\u008E\u0085Ð\u0095\u009B&xg~F\tYYM1)2>OH*\u000E\u001EáûæðÏÉ\u0094\u0095", "M;\u0007ÆC~D¶") + exception));
            }

            // The fallback URL is built from two other fixed pieces around imageName and is
            // reached after a 404 or any exception.
            return Unscramble("XCJ5?iuN\u0001\u0002\u0011SýäçíÕÅË\u009Bß¬§þ®¶É", "¼%ñ\\¶\u00AD¾") + imageName + Unscramble("(fdxFLPMS2c>+\u0005", "\u009AõÄ±B");
        }

        public static bool IsKnownLink(string url) {
            // Ordinal, case-insensitive prefix test against one fixed string.
            return url.StartsWith(Unscramble("ÂÅÌÏµ÷ûô\u008B\u0084\u0097Ù\u0087ix`n@L\u001ETQ(c%3N", "-©B\u0091êcfk\u0096(m¹âç"), StringComparison.OrdinalIgnoreCase);
        }

        #region Image data encoding for transfer.

        /// <summary>
        /// Returns false, with both outputs null, when the prefix, the encoding marker or a known
        /// MIME type is missing. Malformed Base64 in the payload is not caught and surfaces as a
        /// FormatException from Convert.FromBase64String.
        /// </summary>
        internal static bool TryDecodeDataUri(string dataUri, out string extension, out byte[] data)
        {
            data = null;
            extension = null;

            // The prefix is five characters long, which the Substring(5) below removes.
            if (!dataUri.StartsWith(Unscramble("ÄÆÚÔ\u0086", ""), System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            dataUri = dataUri.Substring(5);
            // The marker is eight characters long, matching the encodingIndex + 8 skip before the
            // payload, and the text before it is taken as the MIME type. Example: a 9-character
            // type gives encodingIndex 9, so the payload starts at index 17.
            var encodingIndex = dataUri.IndexOf(Unscramble("úª®¥¸ÒßÞ", "@\u0014\u0099Ó3fr"), StringComparison.OrdinalIgnoreCase);
            if (encodingIndex == -1)
            {
                return false;
            }
            var mimeType = dataUri.Substring(0, encodingIndex);

            // Unlike the other lookups, this loop does not stop at a match, so if a MIME type
            // appeared twice, the last pair would set the extension.
            for (int i = 0; i < mimeTypeMap.Length; i += 2)
            {
                if (mimeType.Equals(mimeTypeMap[i], StringComparison.InvariantCultureIgnoreCase))
                {
                    extension = mimeTypeMap[i + 1];
                }
            }

            if (extension == null)
            {
                return false;
            }

            data = System.Convert.FromBase64String(dataUri.Substring(encodingIndex + 8));
            return true;
        }

        #endregion

        /// <summary>
        /// Adds one tag for each set style flag in a fixed order, then at most one more tag from
        /// the switch on the style's enum value; values not listed add nothing.
        /// </summary>
        public static string GetStyleTags(__xxx__x____x______xx__x style)
        {
            var tags = new List<string>();

            if (style._x_xxxxx_____xx_xx__xx__)
            {
                tags.Add(Unscramble("", ""));
            }
            if (style.____x_x__x___xx_xxxx___x)
            {
                tags.Add(Unscramble("\u0019\u000BèîöèÒ", ""));
            }
            if (style.__xx_x__x___xx_xxx__xxx)
            {
                tags.Add(Unscramble("\u0095\u0095`oxxNPJE", "aùq*A\u009D4"));
            }
            if (style.__x___xx_xx_x__x____xx)
            {
                tags.Add(Unscramble("¯\u0094\u0088", "\u0094*\u0093\u008DCòÝÒt`$XÜ"));
            }

            // For this enum value with no flag set, a fixed string is returned at once and the
            // switch is skipped.
            if (style._xxxxx____xx_xx__x___ == _x__x____xx__x____xx__x.____x__x__x_xxxxxx_xx_xx && tags.Count == 0)
            {
                return Unscramble("", "»FS\u0096\u009Ed");
            }
            switch (style._xxxxx____xx_xx__x___)
            {
                case _x__x____xx__x____xx__x.______x__xx___xx__x_x__x: tags.Add(Unscramble("\u0016´", "êà;w\u0013\u00193¹")); break;
                case _x__x____xx__x____xx__x._x___x_xxx_xx___xx______: tags.Add(Unscramble("\u0013°", "?V\u0087^¹Ý")); break;
                case _x__x____xx__x____xx__x._x_x_x________x_xxx_x: tags.Add(Unscramble("\u0086Æ", "")); break;
                case _x__x____xx__x____xx__x._xxx_x_x_xx__xxxx: tags.Add(Unscramble("Ô÷", "FE\u0098\u0098]")); break;
                case _x__x____xx__x____xx__x.___xxx_xxxx_xxxx_xx_xx: tags.Add(Unscramble("g#", "")); break;
                case _x__x____xx__x____xx__x._xxx___xx_xx_xxx_xxxxxxx: tags.Add(Unscramble("£ä", "\u0007ñ\tÉ6@a")); break;
                case _x__x____xx__x____xx__x.____x_____x_x_x__xx____: tags.Add(Unscramble("\r", "±V²Â2è")); break;
                default:
                    break;
            }

            // Zero tags give an empty string, one tag gives that tag, and two or more give one
            // fixed string whichever tags were gathered.
            if (tags.Count == 0) return "";
            if (tags.Count == 1) return tags[0];
            return Unscramble("\t\u001E\u001E\ré÷âðï×ÓÝÝÌ", "v×ÀUÔ\u009F");
        }

        public static string GetBlockPrefix(_x__xx__xxx___x_xx__xx_x blockType)
        {
            // Block types not listed in the switch keep the empty default prefix.
            string prefix = "";
            switch (blockType)
            {
                case _x__xx__xxx___x_xx__xx_x.H1: prefix = Unscramble("Ä\u0082", ""); break;
                case _x__xx__xxx___x_xx__xx_x.H2: prefix = Unscramble("\u000CY", "\u000BS\u0014ñu\u001DÃ"); break;
                case _x__xx__xxx___x_xx__xx_x.H3: prefix = Unscramble("»é", ""); break;
                case _x__xx__xxx___x_xx__xx_x.H4: prefix = Unscramble("z-", ""); break;
                case _x__xx__xxx___x_xx__xx_x.H5: prefix = Unscramble(")}", ""); break;
                case _x__xx__xxx___x_xx__xx_x.H6: prefix = Unscramble("Ò÷", "×\u0001\u008ESà"); break;
                case _x__xx__xxx___x_xx__xx_x.BulletUnordered: prefix = Unscramble("ãýãúøÐØ", "'ô{éí\u0096kÇ"); break;
                case _x__xx__xxx___x_xx__xx_x.BulletOrdered: prefix = Unscramble("^BS')!)", ""); break;
                case _x__xx__xxx___x_xx__xx_x.BulletTodo: prefix = Unscramble("", "jõ\u0010AÐ\u0017^ó}S0"); break;
                case _x__xx__xxx___x_xx__xx_x.BulletDone: prefix = Unscramble("", "\u009F®\u008ChÚì"); break;
                case _x__xx__xxx___x_xx__xx_x.Code: prefix = Unscramble("\u0085\u008Ea", "\u001DTa#o\u008Fé"); break;
                case _x__xx__xxx___x_xx__xx_x.Normal: prefix = Unscramble("¥", "¿Âeí\u007FÛãSéw4\u0099}\u0098z\u007Fy"); break;
            }
            return prefix;
        }
        #region Tools

        #region String unscrambling.

        /// <summary>
        /// The seed is the sum of the first four key characters cast to char, and each character of
        /// value is XORed with (seed + 7·i) modulo 255. Later key characters are ignored, and the
        /// output has the same length as value. Example: a seed of 300 gives masks 45 for i = 0 and
        /// 52 for i = 1. Masks never exceed 254, so only the low byte of each character changes,
        /// and an empty value returns an empty string.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ ((int)seed + (i * 7)) % 255);
            }
            return new String(chars);
        }

        #endregion

        #endregion
    }
}
