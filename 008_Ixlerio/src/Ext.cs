/*
 * Collects static helpers that the rest of the program calls for text conversion, organizer setup
 * over a text section, regex splitting and replacing, URL and data-URI checks, SkiaSharp image
 * encoding, and file and HTTP transfers. Most literal strings in the class are built at run time
 * by Unscramble, a position-dependent XOR. Two shared HttpClient instances carry all stream
 * downloads, and the static constructor gives one of them a no-cache header. Static fields are
 * initialized in textual order, so UrlPattern must stay above FullUrlPattern, and FullUrlPattern
 * above UrlRegex.
 */
using Ixlerio.__xxx__x_x___xxx___x__x_;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using Logging = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Timer = System.Timers.Timer;

namespace Ixlerio
{
    public static class Ext
    {
        /// <summary>
        /// Built during type initialization, so Unscramble must stay a pure static method that
        /// reads no static field declared below it.
        /// </summary>
        private static readonly Logging.ILogger Logger = Logging.__x_xx__x_x____x____x_x_.GetLogger(Unscramble("", "3\u0096±\u0007&\u0018TwªYÐ`\u0006*(R´¦"));
        /// <summary>
        /// Shared for all stream downloads that allow caching; DownloadToStreamAsync picks between
        /// this and NoCacheClient.
        /// </summary>
        public static HttpClient Client = new();
        public static HttpClient NoCacheClient = new();
        /// <summary>
        /// Runs after every field initializer, so NoCacheClient already exists when its default
        /// headers are changed.
        /// </summary>
        static Ext()
        {
            // Default headers travel with every request sent through this client, so each download
            // made with noCache set carries Cache-Control: no-cache while Client stays unchanged.
            NoCacheClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
        }
        /// <summary>
        /// Created on first use and then reused for every ConvertText call, so its section keeps
        /// state between calls.
        /// </summary>
        private static IIxlerioWrapperView? _converterView = null;
        /// <summary>
        /// Loads text into the cached view's section, runs the conversion with option, reads the
        /// result back and then empties the section so the next call starts from blank. When
        /// mergeTableRows is set, consecutive table rows are folded into one line.
        /// </summary>
        public static string ConvertText(string text, bool mergeTableRows, bool option = false)
        {
            _converterView ??= new __xx_____xx__x_xxxx___x_();
            var sh = _converterView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__; sh.___xxxxxxx___x_x__xxxx(sh.__x_x_x_xx_xx_x____xxx, text); _converterView._x_x_xxxx_xxx_x_xxxxx_x_.__x_x_x________x_x__xx_(option);
            // The section is cleared only after its result has been read into s; swapping these
            // two steps would return an empty result.
            string s = sh.___xx____xxx_x_____xx__x(sh.__x_x_x_xx_xx_x____xxx); sh.___xxxxxxx___x_x__xxxx(sh.__x_x_x_xx_xx_x____xxx, ""); s = s.Replace(_____x__xx____x_x___xxxx.__x_xxx__x_xx__xx_xx_x__, Unscramble("l", "<^\u000C¿ãüJ\u0083¤¯"));
            if (mergeTableRows)
            {
                var lines = s.Split('\n'); var builder = new StringBuilder();
                // previousWasRow tracks whether the last line handled was a table row, so a
                // separator is written only between two adjacent rows.
                bool previousWasRow = false; for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i];
                    if (_____x__xx____x_x___xxxx.____xxxx__x_x_x_xx__x_x(line, out _))
                    {
                        if (previousWasRow) builder.Append(Unscramble("ô", ""));
                        // Loop bounds start at 1 and stop before the last index, so the first and
                        // last elements of the split are dropped; a row that splits into two or
                        // fewer elements adds no cell text.
                        var cells = _____x__xx____x_x___xxxx._x__x_______xxx___x___x_(line, false);
                        for (int j = 1; j < cells.Length - 1; j++) builder.Append(cells[j].Replace(_____x__xx____x_x___xxxx.___x__xx______x__x_x___, Unscramble("S", "")) + Unscramble("à", "VH\u008D¾\u0085ä."));
                        previousWasRow = true;
                    }
                    else
                    {
                        // Non-row lines get the separator unless they are the last line, which
                        // keeps the output from gaining a trailing separator.
                        builder.Append(line); if (i < lines.Length - 1) builder.Append(Unscramble("½", "©Á&&¼\u001B\u0081")); previousWasRow = false;
                    }
                }
                s = builder.ToString();
            }
            return s;
        }
        /// <summary>
        /// Reversible XOR: applying it twice with the same key restores the text. The key needs at
        /// least four characters, because its first four are summed into a seed; the character at
        /// index i is XORed with (seed + 7*i) % 255. For a seed of 10, index 0 uses 10, index 1
        /// uses 17 and index 40 uses 290 % 255 = 35.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // Adding four chars gives an int, and the cast back to char keeps only the low 16
            // bits.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
            return new string(array);
        }
        /// <summary>
        /// Three replacements run in sequence, so a later one also sees text produced by an earlier
        /// one.
        /// </summary>
        public static string CleanText(string text)
        {
            text = text.Replace(Unscramble("¨Ñ", ""), Unscramble("\n=,\u0005\u000C\u0004\u001EæÚäöìø", "o\u000C9\u009Cä\u00889"));
            text = text.Replace(Unscramble("FY", "âC¥\u00A0`$\u000E\u000B\u0003"), "");
            return text.Replace(Unscramble("", ""), Unscramble("¡/", ""));
        }
        /// <summary>
        /// Wraps text in a new view's section, asks the section for two fallback positions, and
        /// either marks a range from start and end markers or passes the fallback positions
        /// straight to the organizer.
        /// </summary>
        private static IIxlerioOrganizer CreateOrganizer(string text, bool useMarkers)
        {
            var organizer = ((IIxlerioWrapperView)new __xx_____xx__x_xxxx___x_())._x_x_xxxx_xxx_x_xxxxx_x_;
            var section = organizer.____x_x___x_x__; section.___xxxxxxx___x_x__xxxx(section.__x_x_x_xx_xx_x____xxx, text); section._____x_x_xxx_xxx____x_(section.__x_x_x_xx_xx_x____xxx, false, out var byIndexed, out var byTodo);
            if (useMarkers)
            {
                // When the start marker is found, it is deleted before the end marker is searched
                // for, so the end position is measured in the text with the start marker already
                // removed. A missing marker falls back to byIndexed.
                var start = section._xxx__x__x__x___x_x_x___(_x_xxx_xxx__xxx__xx__x._x_______x___xx___xxx___, section._xx__xx___xxx_xxxxx__(section.__x_x_x_xx_xx_x____xxx), section.___x______x__x__x__xxx_x(section.__x_x_x_xx_xx_x____xxx)); if (start != _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx) section._xx_xxxx____x_x__xxx___(start, _x_xxx_xxx__xxx__xx__x._x_______x___xx___xxx___.Length, organizer._____x_xxx__x_x_x_xxx__x, out _); else start = byIndexed;
                // A missing end marker falls back to byTodo.
                var end = section._xxx__x__x__x___x_x_x___(_x_xxx_xxx__xxx__xx__x._x__x___x__xx__xxxx, section._xx__xx___xxx_xxxxx__(section.__x_x_x_xx_xx_x____xxx), section.___x______x__x__x__xxx_x(section.__x_x_x_xx_xx_x____xxx)); if (end != _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx) section._xx_xxxx____x_x__xxx___(end, _x_xxx_xxx__xxx__xx__x._x__x___x__xx__xxxx.Length, organizer._____x_xxx__x_x_x_xxx__x, out _); else end = byTodo;
                // At this point start and end already hold either a found marker or a fallback, so
                // this throws only when both are still the not-found value.
                if (start == _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx && end == _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx) throw new Exception(Unscramble("", "ò\u0097¦³¥åØ2â7"));
                // end fills both the second and third range fields, making them one position.
                var range = new _xx__xx___xx__x__xxx_x_ { _xx_xxx____xxxx_xx_xx_x_ = start, ______x_xxxxx____xx___xx = end, ___x_x_xxx___xxxxx___xx_ = end };
                organizer._xxxxx__x_xx_x___xxx__x_(new _xx__xx_x___xxx__xxxxxxx(range), false);
            }
            else organizer._xx_x_____x__x__x______x(byIndexed, byTodo, false);
            return organizer;
        }
        /// <summary>
        /// Runs action synchronously on the new organizer and returns that organizer, so callers
        /// can keep working on it afterwards.
        /// </summary>
        internal static IIxlerioOrganizer WithOrganizer(string text, bool useMarkers, Action<IIxlerioOrganizer> action) { var organizer = CreateOrganizer(text, useMarkers); action(organizer); return organizer; }
        /// <summary>
        /// result is assigned inside the lambda, and because WithOrganizer calls it synchronously,
        /// result holds the list by the time it is returned.
        /// </summary>
        internal static List<___x__xx_x_x___xxxx__x> GetItems(string text)
        { List<___x__xx_x_x___xxxx__x> result = null; WithOrganizer(text, false, organizer => { var ss = organizer._xx__xx___xxxx_x__x_x_x_.____x_xxx_x________x_xxx(organizer._____x_xxx__x_x_x_xxx__x, false, false, false); result = organizer._xx__xx___xxxx_x__x_x_x_.__x_xxxxxx__xx___xx___x(ss, false); }); return result; }
        /// <summary>
        /// Both positions index into stripped, the text with both markers removed. With a start
        /// marker "&lt;" and end marker "&gt;", the text "ab&lt;cd&gt;ef" gives startIndex 2, then
        /// "abcd&gt;ef" gives endIndex 4, and stripped is "abcdef", so the range spans "cd". Throws
        /// when either marker is absent.
        /// </summary>
        internal static _xx__xx_x___xxx__xxxxxxx ExtractRange(string text, int position, out string stripped)
        {
            int startIndex = text.IndexOf(_x_xxx_xxx__xxx__xx__x._x_______x___xx___xxx___);
            if (startIndex == -1) throw new Exception(Unscramble("", "¦Þ0\u0014öÒ"));
            // The end marker is searched for only after the start marker is removed, which is why
            // endIndex is already in stripped-text coordinates.
            text = text.Remove(startIndex, _x_xxx_xxx__xxx__xx__x._x_______x___xx___xxx___.Length); int endIndex = text.IndexOf(_x_xxx_xxx__xxx__xx__x._x__x___x__xx__xxxx);
            if (endIndex == -1) throw new Exception(Unscramble("", "Kdþ¦B%\u00835§"));
            stripped = text.Remove(endIndex, _x_xxx_xxx__xxx__xx__x._x__x___x__xx__xxxx.Length);
            return new _xx__xx_x___xxx__xxxxxxx(new _xx__xx___xx__x__xxx_x_ { _xx_xxx____xxxx_xx_xx_x_ = new _x__x_xxx_x_x_x_xxxxxx(position, startIndex), ______x_xxxxx____xx___xx = new _x__x_xxx_x_x_x_xxxxxx(position, endIndex), ___x_x_xxx___xxxxx___xx_ = new _x__x_xxx_x_x_x_xxxxxx(position, endIndex) });
        }
        /// <summary>
        /// Loads text into a fresh section and formats it from the section's first position to its
        /// last, applying the optional replacements.
        /// </summary>
        public static string FormatSection(string text, Dictionary<string, string>? replacements = null)
        { var wSection = new _x_xxx_xxx__xxx__xx__x(____xxx__x____xx___x_x_x._x_xx__xx__x_x_x__x___x_, false); wSection.___xxxxxxx___x_x__xxxx(wSection.__x_x_x_xx_xx_x____xxx, text); return wSection._xx___x_x_xx__x_xx_x__x(wSection._xx__xx___xxx_xxxxx__(wSection.__x_x_x_xx_xx_x____xxx)._xxxx__x_x_____x____xx_, wSection.___x______x__x__x__xxx_x(wSection.__x_x_x_xx_xx_x____xxx)._xxxx__x_x_____x____xx_, false, null, replacements, false); }
        public static bool SaveBitmap(SkiaSharp.SKBitmap bitmap, string path, SkiaSharp.SKEncodedImageFormat format, int quality)
        {
            // Encoding runs before the try block, so a failure there reaches the caller as an
            // exception instead of a false result.
            var SKData = SkiaSharp.SKImage.FromBitmap(bitmap).Encode(format, quality);
            try
            {
                // Creates any missing parent folders; an exception from here or from the write is
                // logged and reported as false.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using var fileStream = File.Create(path);
                var bytes = SKData.ToArray(); fileStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Logger._xxxxxx_xxx____________x(Logging._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u0013/\u0016\u0004\0YóæøüòÄ\u008AØÕÞ¡¨ô", "âªÓô]j") + $"{ex}")); return false;
            }
            return true;
        }
        /// <summary>
        /// True only when text ends with three fixed pieces interleaved with tag twice, in the
        /// order piece, tag, piece, tag, piece.
        /// </summary>
        public static bool EndsWithTag(string text, string tag) => text.EndsWith(Unscramble("Àe+zkEA\u0013\u0017", "") + tag + Unscramble("½\u0098", "¨«âh©\u009D@\u008A0J") + tag + Unscramble("\u0011\u001BZ|", "e¾\u0098pÀ¢ïõK"));
        /// <summary>
        /// System.Timers.Timer rejects an interval of zero or less, so such requests are raised to
        /// 1 ms. Elapsed runs on a thread-pool thread, so action must not touch thread-bound state
        /// directly, and the timer is stopped after action returns.
        /// </summary>
        public static void RunAfterDelay(int milliseconds, Action action) { var timer = new Timer(milliseconds <= 0 ? 1 : milliseconds); timer.Start(); timer.Elapsed += (sender, e) => { action(); timer.Stop(); }; }
        public static string ReplaceMarker(this string text) => text.Replace(Unscramble("ã", "\u0018q¡¿.å«v-"), __xxx__x_x___xxx___x__x_._xxxx___x___x__xx_xxxxxx._xxxxx_x__xx__x_xxx_x_x_);
        /// <summary>
        /// Only the plain space is trimmed by TrimSpaces and TrimEndSpaces; tabs and line breaks
        /// stay.
        /// </summary>
        private static char[] SpaceChars = new char[] { ' ' };
        public static readonly string UrlPattern = Unscramble("ý´\u0097\u009E\u0081\u008B?{hal\nvm\u0007\u0005\u001Ab\u0008tJA+\u0016Sÿ¼¾£\u0085÷ó\u0098áïê\u008Eó¼À²Ý\u00A0-')E\u001F\u0001\u0013\u0018a?o\nhr_\u000CY\u001Dßò¢ê·\u008E\u0084ïæþòç\u008D¼É\u0091ÂÔ8,PJ3x\0\u0013ej\u001Bi\tt?C]C#¹«©¶ÿÕ\u0095ì\u008Eèõ²÷\u0087µ\u0094Ä\u0080,':%a\u0001\u0010\u001E\u0015l\u00103t\u001AWCL!ßÖ®Ä±ÚöÕ\u0096¸ùýî\u0083¾\u008DÞ\u00802$):C\u000FwR\u0017;xbo\087M%®®¤Îý\u008EÐìãÞë·äöÛÄ\u00ADÝ¥g n+\u000F\u0010mK\u0016m\u00107&:YBO Øïî¨üÃÕ\u0087Á¿ø\u008AèòÒ°¯Ë.3Ld-\u0013v\u0004\u0016w\u0014y\u000B\u0002Z0]Sú»ò¾¯\u0091ð\u0082\u0094õ\u009A²ç\u0087ÓÇÅ¥[7#,A_\u001Bm\\Dt0(\u0007\u0006\u0015+FS¼ÑÏþ\u0088\u0081\u0087êáûñ\u008E½ËÎÑÜÔ,#N6\u000B\u000FuT\u00119z|a{91Z'©Õ¿¶Â\u008Fð\u0094æé\u0094æúæÞ«ÔÄ,Us3F\u0014\u0006\u000BXm!\u0013.n\u001EC[QU®Ñ«³ùÈ\u009DÍ\u008Eèõ÷\u0085½Æ³Ý¡*-O0}\u000Fs\u001Eamgic ASX!ÿ¯Ê¨²\u009FÌ\u0099Ý\u009F²âª÷ÏÅÌÓ= /?By\u0013\u0010\u0012\u001A)b,mIRV&Ü©Ò¾À\u008C\u008Bí\u0092ãá\u0091ü\u0087ËµÝÛÅ<M2&\u000FWmK\u001B\u001E|~c\0E\t+\u0006¶ö»³\u0089\u0098", "^ÜØÁ|ÖVöÙ\"\u0018");
        /// <summary>
        /// Prefixes UrlPattern; it depends on UrlPattern being initialized first.
        /// </summary>
        public static readonly string FullUrlPattern = Unscramble("@PL#ø×á°", "ß\u0004\u001Chè") + UrlPattern;
        /// <summary>
        /// Compiled once at type initialization and shared by IsUrl, TryGetUrlImageExtension and
        /// TryGetRemoteImageExtension.
        /// </summary>
        public static readonly Regex UrlRegex = new Regex(FullUrlPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string SecondaryPattern = Unscramble("¢®¢ÁÚñÇ\u0092ê\u0092\u008C\u00A0ÿÆÈÖÜ%#;K1\u0018\u0013me!33+#I6YQ¿½Ò»ÇÿÝ\u0090\u009B\u009BãëóñÉµßÊÁXRt`^TN\u001Acney\u001AIWU-!óÖº¦\u009AüòÂ\u0091\u009Eà\u008A\u0084¨»ÄË§_5M66\rvhL\u001Faom\u00059\u001B^'«ÓÓáÀ\u008D\u0094\u009B\u0091ÿýê©\u0080\u0090Ã", "");
        public static readonly Regex SecondaryRegex = new Regex(SecondaryPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string TertiaryPattern = Unscramble("", "");
        public static readonly Regex TertiaryRegex = new Regex(TertiaryPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static string TrimSpaces(this string text) => text.Trim(SpaceChars);
        public static string TrimEndSpaces(this string text) => text.TrimEnd(SpaceChars);
        /// <summary>
        /// Returns the input pieces between occurrences of one capture group, dropping the group's
        /// text and keeping the rest of each match. Pattern "(,)" with group 1 on "a,b,c" gives
        /// "a", "b", "c"; n matches give n+1 pieces, and no match returns the whole input as one
        /// piece. The group must take part in every match.
        /// </summary>
        public static string[] SplitByGroup(this Regex regex, string input, int groupIndex)
        {
            var rMatches = regex.Matches(input);
            var array = new List<string>();
            int from = 0;
            foreach (Match match in rMatches)
            {
                var rGroup = match.Groups[groupIndex];
                int index = rGroup.Index, begin = from;
                array.Add(input.Substring(begin, index - begin));
                // from moves past the group, not the whole match, so match text after the group
                // begins the next piece.
                from = index + rGroup.Length;
            }
            array.Add(input.Substring(from));
            return array.ToArray();
        }
        /// <summary>
        /// Replaces only the chosen group inside each match and keeps the rest of the match.
        /// Pattern "a(b)c", replacement "X", group 1 on "abcabc" gives "aXcaXc".
        /// </summary>
        public static string ReplaceGroup(this Regex regex, string input, string replacement, int groupIndex)
        {
            var rMatches = regex.Matches(input);
            var builder = new StringBuilder();
            int from = 0;
            foreach (Match match in rMatches)
            {
                var rGroup = match.Groups[groupIndex];
                int index = rGroup.Index, begin = from;
                builder.Append(input.Substring(begin, index - begin));
                from = index + rGroup.Length; builder.Append(replacement);
            }
            builder.Append(input.Substring(from));
            return builder.ToString();
        }
        /// <summary>
        /// Checks only the leftmost match, which must start at 0 and cover the whole input; for
        /// pattern "ab", "ab" is true and "abc" is false.
        /// </summary>
        public static bool IsFullMatch(this Regex regex, string input)
        { var match = regex.Match(input); return match.Success && match.Index == 0 && match.Length == input.Length; }
        /// <summary>
        /// After a case-insensitive prefix check, reads from index 5, the length of that prefix, up
        /// to the first ';', then compares that text with each even entry of MimeExtensionPairs and
        /// returns the odd entry that follows the first match.
        /// </summary>
        public static bool TryGetDataUriExtension(string uri, out string? extension)
        {
            extension = null; if (!uri.StartsWith(Unscramble("\u0097\u009Bvh*", "\u000C\u009ETô\u0017%"), StringComparison.InvariantCultureIgnoreCase)) return false;
            int end = uri.IndexOf(';'); if (end == -1) return false; var ext = uri.Substring(5, end - 5); for (int i = 0; i < MimeExtensionPairs.Length; i += 2)
                if (ext.Equals(MimeExtensionPairs[i], StringComparison.InvariantCultureIgnoreCase)) { extension = MimeExtensionPairs[i + 1]; return true; }
            return false;
        }
        private static readonly string[] ImageExtensions = new string[] { Unscramble("®÷àò", "\u0010Ød3h¥O\u0013]"), Unscramble("\u009FÒÏ¡", ""), Unscramble("Þ\u009D\u008Ecj", ""), Unscramble("à²µ\u0085", "1\"X#mðô¡"), Unscramble("\u001CN%%>", ""), Unscramble("i=#;", "") };
        /// <summary>
        /// Flat list of pairs: each even index holds a value to compare, and the next odd index
        /// holds the extension returned for it. Keep the length even.
        /// </summary>
        private static readonly string[] MimeExtensionPairs = new string[] { Unscramble("", "ãªæÄ5"), Unscramble("¸íÊÌ", "¨vê\u008C7.s"), Unscramble("", "\r¯j\u00A0Ä\u0085"), Unscramble("_\u0012\u000Fá", "ýOå>(*OFZ"), Unscramble("ãüùøÃ\u0082ÓÒ¤", ""), Unscramble("\u001B[*,", "ä\u0004Ñz$\u001B~WàM\u008D+Z\u0091\u0002ÀÄ,"), Unscramble("\u0093ohwr1RIQJ", "tJhÓ¶\u0091"), Unscramble("J\u001C\u0017\u001Bð", "r\u001BÒ\u0004+P"), Unscramble("üñÂÍÔ\u0097Ì°ªÿ£\u008F\u0085", ""), Unscramble("\u00106:4", "U¦¾\u0083f") };
        /// <summary>
        /// Passes only for text that IsUrl accepts, then checks suffixes in ImageExtensions order,
        /// and the first ending that matches wins.
        /// </summary>
        public static bool TryGetUrlImageExtension(string url, out string? extension)
        {
            if (!IsUrl(url)) { extension = null; return false; }
            foreach (string ext in ImageExtensions) { if (url.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) { extension = ext; return true; } }
            extension = null; return false;
        }
        public static bool TryGetRemoteImageExtension(string url, int timeout, out string? extension)
        {
            if (!IsUrl(url)) { extension = null; return false; }
            // Reads one response header, closes the response before matching, and compares the
            // whole header value with each even entry, so a value carrying extra parameters finds
            // no pair. A null response yields false.
            var response = WelreLio._xxxxxx__xx__xx_xxxxxx._x___xx_xx_x__x__x__xx_._x_x__x_x__xx_xx____xx__(url, timeout); if (response != null) { string contentType = response.GetResponseHeader(Unscramble("", "2\\\u0007Qßv0ô\u008B¬:l\u0091>")); response.Close(); for (int i = 0; i < MimeExtensionPairs.Length; i += 2) if (contentType.Equals(MimeExtensionPairs[i], StringComparison.InvariantCultureIgnoreCase)) { extension = MimeExtensionPairs[i + 1]; return true; } }
            extension = null; return false;
        }
        /// <summary>
        /// Requires the file to exist but judges only by name ending, never by file content.
        /// </summary>
        public static bool TryGetFileImageExtension(string path, out string? extension) { if (!File.Exists(path)) { extension = null; return false; } foreach (string ext in ImageExtensions) { if (path.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) { extension = ext; return true; } } extension = null; return false; }
        /// <summary>
        /// Decodes the source file and writes it as PNG at quality 100; FileMode.Create overwrites
        /// an existing destination.
        /// </summary>
        public static void ConvertToPng(string sourcePath, string destinationPath) { using var value = SkiaSharp.SKImage.FromEncodedData(sourcePath).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100); using var destination = new FileStream(destinationPath, FileMode.Create); using var sourceStream = value.AsStream(); sourceStream.CopyTo(destination); }
        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public static Stream ConvertToPngStream(Stream source) => SkiaSharp.SKImage.FromEncodedData(source).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).AsStream();
        /// <summary>
        /// Rejects text with surrounding whitespace, then requires exactly one UrlRegex match that
        /// spans the whole text.
        /// </summary>
        public static bool IsUrl(string text) { if (text.Trim() != text) return false; var rMatches = UrlRegex.Matches(text); if (rMatches.Count != 1) return false; if (rMatches[0].Index != 0 || rMatches[0].Length != text.Length) return false; return true; }
        /// <summary>
        /// Writes a data URI's Base64 payload, or downloads a URL, to destinationPath. onCompleted
        /// runs only on success; on failure any file left behind is deleted and the error is
        /// logged.
        /// </summary>
        internal static async Task DownloadFileAsync(string url, bool noCache, string destinationPath, Action onCompleted)
        {
            try
            {
                Directory.CreateDirectory(Directory.GetParent(destinationPath).FullName); if (TryGetDataUriExtension(url, out string? ext))
                {
                    // Everything after the first comma is treated as Base64; invalid Base64 ends
                    // in the catch block.
                    int iOf = url.IndexOf(','); byte[] img = Convert.FromBase64String(url.Substring(iOf + 1)); File.WriteAllBytes(destinationPath, img);
                }
                else
                {
                    // The using scope closes fs before the catch block runs, so File.Delete there
                    // does not hit a still-open handle.
                    using var fs = File.Create(destinationPath); await DownloadToStreamAsync(url, noCache, fs);
                }
                onCompleted.Invoke();
            }
            catch (Exception ex)
            {
                if (File.Exists(destinationPath)) File.Delete(destinationPath);
                Logger._xxxxxx_xxx____________x(Logging._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("", "") + url + Unscramble("Å\u0098\u009CÚ", "-\u008D³w\u000Cü%") + destinationPath + Unscramble("¡\u0082", "") + $"{ex}"));
            }
        }
        /// <summary>
        /// Returns the body decoded as UTF-8 whatever charset the server declares, or null after
        /// logging when the download fails.
        /// </summary>
        internal static async Task<string> DownloadStringAsync(string url, bool noCache)
        {
            try
            {
                using var ms = new MemoryStream(10000); await DownloadToStreamAsync(url, noCache, ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (Exception ex) { Logger._xxxxxx_xxx____________x(Logging._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("", "") + url + Unscramble("óð", "") + $"{ex}")); }
            return null;
        }
        /// <summary>
        /// noCache picks the client that sends Cache-Control: no-cache; the response stream is
        /// disposed after copying.
        /// </summary>
        private static async Task DownloadToStreamAsync(string url, bool noCache, Stream destination) { using var data = await (noCache ? NoCacheClient : Client).GetStreamAsync(url); await data.CopyToAsync(destination); }
        /// <summary>
        /// FileMode.CreateNew makes the copy fail when destinationPath already exists; that failure
        /// is logged and onCompleted is not called.
        /// </summary>
        internal static async Task CopyFileAsync(string sourcePath, string destinationPath, Action onCompleted)
        {
            try
            {
                Directory.CreateDirectory(Directory.GetParent(destinationPath).FullName);
                using (var sourceStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize: 100000, options: FileOptions.Asynchronous | FileOptions.SequentialScan))
                using (var destinationStream = new FileStream(destinationPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, bufferSize: 100000, options: FileOptions.Asynchronous | FileOptions.SequentialScan)) await sourceStream.CopyToAsync(destinationStream);
                onCompleted.Invoke();
            }
            catch (Exception ex) { Logger._xxxxxx_xxx____________x(Logging._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("ÛÝÏÖÊµ¡\u00A0¸ý\u0087\u0084\u0082\u0080hfh6", "$¹\u0083=Í") + sourcePath + Unscramble("è»¹ý", "") + destinationPath + Unscramble("ÈÙ", "§Ç1R") + $"{ex}")); }
        }
        /// <summary>
        /// Builds a first candidate URL from name and sends a blocking HEAD request; any status
        /// other than 404 returns that candidate. On 404 or an exception, a second URL built from
        /// name is returned instead.
        /// </summary>
        public static string ResolveUrl(string name)
        {
            string text = ""; try { text = Unscramble("", "'-ëO\u0082") + name + Unscramble("\u001BV#1\"2-\u0001\t\u0015\u001Bôäû¸÷ÔÌ", "±í\u0006\u008E+ùØcOä"); var httpClient = new HttpClient(); if (httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, text)).Result.StatusCode != HttpStatusCode.NotFound) return text; }
            catch (Exception ex) { Logger._x___x_x_xxx_xxx_xxx_x(Logging._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("", "åµvÑdq\u0014") + text + Unscramble("tA\0\u001E\u0012\u0018âêçõÔ\u0087ÇØÝ¤¯ñ¯¶\u008A\u0081Ô\u0099f*dkzB\r]U1=56:KL6\u0002âíÿâôËÅ\u0088\u0099", "ÎdäB\u009E\u0080µc") + $"{ex}")); }
            return Unscramble("", "\u000Bä¬à\u008C_Ê") + name + Unscramble("\u0002\\J&,66+\t\u0018]\u0010ñï", "t?Ê®L1g^P");
        }
        /// <summary>
        /// Prefix test that is case-insensitive and ignores culture.
        /// </summary>
        public static bool IsSpecialLink(string text) => text.StartsWith(Unscramble("", "\u0017>t\u0014NvVò&¶"), StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// After the prefix, takes the text before an 8-character separator as the type and decodes
        /// the Base64 after it. The pair loop does not stop at a match, so when several entries
        /// match the last one wins; with no match the result is false and data stays null.
        /// </summary>
        internal static bool TryParseDataUri(string uri, out string extension, out byte[] data)
        { data = null; extension = null; if (!uri.StartsWith(Unscramble("`jfx\u001A", "9\u008EÐk\u001Bu\u0082çhßç"), StringComparison.OrdinalIgnoreCase)) return false; uri = uri.Substring(5); int titleIndex = uri.IndexOf(Unscramble("\u001BEOFYu~}", "u\\A\rØ\u0019\u0018¤"), StringComparison.OrdinalIgnoreCase); if (titleIndex == -1) return false; var metaPrefix = uri.Substring(0, titleIndex); for (int i = 0; i < MimeExtensionPairs.Length; i += 2) if (metaPrefix.Equals(MimeExtensionPairs[i], StringComparison.InvariantCultureIgnoreCase)) extension = MimeExtensionPairs[i + 1]; if (extension == null) return false; data = Convert.FromBase64String(uri.Substring(titleIndex + 8)); return true;
        }
        /// <summary>
        /// Collects up to four flag options and then one option for the enum value. An empty list
        /// returns "", one entry returns that entry, and two or more entries return one fixed
        /// string in place of the collected entries. One enum value with no flags set returns early
        /// with its own fixed string.
        /// </summary>
        public static string GetStyleOptions(_xxx_x_xxx___x______x_x style)
        { var opts = new List<string>(); if (style.____xx__xxx__x_x_xxx_xx) opts.Add(Unscramble("zjJAQO1", "Ü&ÉKýU¹ð")); if (style._xxxxxxx__xx__xxxxxx_xx_) opts.Add(Unscramble("\u009B\u0089iiwkS", "+_\u00A0Ê2¯È\u0016¶\u0089")); if (style._x_xx___xx_x_x_x_x_x_) opts.Add(Unscramble("\u009Aiml}\u007FKSWJ", "\u0001p½Ê$¯oåj-")); if (style.__x_xx_xxxx__x_x_xxx_x_) opts.Add(Unscramble("iRB", "S\u0094?ñE¥Ü\u001Cê")); if (style.__x__x_xx____xx_xxx == __x__x_x__x_x___xxx_xx__._x____xxx______xxxx && opts.Count == 0) return Unscramble("", ""); switch (style.__x__x_xx____xx_xxx) { case __x__x_x__x_x___xxx_xx__.__x_xxxx____x__xxx_xxx: opts.Add(Unscramble("p.", "")); break; case __x__x_x__x_x___xxx_xx__._xx_xxxxxxxx_x__xx_x_xx: opts.Add(Unscramble("K\u0018", "QGÒ·ô")); break; case __x__x_x__x_x___xxx_xx__._x_x_x_____x__xx____x___: opts.Add(Unscramble("\u009AÊ", "æ\u0088\u0082\u0001õ¶§/`9Al\u000C")); break; case __x__x_x__x_x___xxx_xx__.__x_x__xx_____x_xx_x: opts.Add(Unscramble("\u00926", "J\u0099ß7\ryÇ\u008B ÒWCáÏ")); break; case __x__x_x__x_x___xxx_xx__._xxxxx______x_x__xxx___x: opts.Add(Unscramble("\u00905", "Ä?\u008Aj\u009Drõ-àÆ")); break; case __x__x_x__x_x___xxx_xx__.____x_______xx__xx_x_x: opts.Add(Unscramble(">k", "")); break; case __x__x_x__x_x___xxx_xx__.___xx_x_xxxx___x__xx_x: opts.Add(Unscramble("å", "£Þà2í©|Ä")); break; } if (opts.Count == 0) return ""; if (opts.Count == 1) return opts[0]; return Unscramble("", "(ïÝÆH©5°\u0094\n$");
        }
        /// <summary>
        /// Maps each listed paragraph type to a fixed string; any value not in the switch yields
        /// "".
        /// </summary>
        public static string GetParagraphStyle(____xx_xx______xxx__x__x paragraphType)
        {
            string text = ""; switch (paragraphType) { case ____xx_xx______xxx__x__x.H1: text = Unscramble("v\u0014", "Þ\u0001cÚ+cÕî\u0001\u000Fµed"); break; case ____xx_xx______xxx__x__x.H2: text = Unscramble("¿ì", "Î°\u001B=\u0006ª{*\u000C"); break; case ____xx_xx______xxx__x__x.H3: text = Unscramble("é»", ""); break; case ____xx_xx______xxx__x__x.H4: text = Unscramble("\u0085À", "þR¼ßY<ãë\u0002\"\u0094"); break; case ____xx_xx______xxx__x__x.H5: text = Unscramble("àº", ""); break; case ____xx_xx______xxx__x__x.H6: text = Unscramble("\u0008Q", "\u00979FI\r-s"); break; case ____xx_xx______xxx__x__x.BulletUnordered: text = Unscramble("ñïÍÄÊÂÎ", "MO\u00ADI\u0011N*u}\u001BWÍ"); break; case ____xx_xx______xxx__x__x.BulletOrdered: text = Unscramble("XH))7+\u0013", "ht|ÜcÁö\u001D\u0094IåT°\u0015´o"); break; case ____xx_xx______xxx__x__x.BulletTodo: text = Unscramble("", "Äf0\u0083æ9\"¯y\u0014U¿\u0085×G"); break; case ____xx_xx______xxx__x__x.BulletDone: text = Unscramble("@BT[T$\",>\u0011", ""); break; case ____xx_xx______xxx__x__x.Code: text = Unscramble("ÃÈ¤", "e\u008C\u009D$(Ç\u000C¥F"); break; case ____xx_xx______xxx__x__x.Normal: text = Unscramble("\u0010", "õ¢j]"); break; } return text;
        }
    }
}
