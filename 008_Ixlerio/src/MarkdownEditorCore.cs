/*
 * Static helpers around the markdown editor. They run text through a wrapper view's editor to get
 * markdown, and they build organizers over text, optionally selecting the span between tag
 * markers. They also split and replace text by regex groups, recognise links, data URLs and MIME
 * types, re-encode images with SkiaSharp, and copy or download files over HTTP. Almost every
 * string literal is stored XOR-encoded and turned back into text by Decode, either during type
 * initialisation or at call time. Downloads go through one of two shared HttpClients, chosen by a
 * no-cache flag. Failures in the file and network helpers are logged and swallowed, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio._x___x_x____x___x____x__;
using SkiaSharp;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace Ixlerio
{
    // For outside use
    public static class 
    MarkdownEditorCore
    {
        /// <summary>
        /// Assigned in the static constructor; the catch blocks below report failures through it
        /// instead of rethrowing.
        /// </summary>
        static readonly ILogger _logger;
        /// <summary>
        /// Used by DownloadToStream when noCache is false; a single instance serves every such
        /// download.
        /// </summary>
        public static HttpClient ___x__xxxx__x_____xxx_;
        /// <summary>
        /// Used by DownloadToStream when noCache is true; the static constructor gives it a
        /// Cache-Control no-cache default header, so every request it sends carries that header.
        /// </summary>
        public static HttpClient _xx__x___x__xxxx_x_xxxx;
        // In here only the wrapper view knows the markdown editor
        static IIxlerioWrapperView _wrapperView;
        /// <summary>
        /// Only the space character is trimmed by the two trim extensions, so tabs and line breaks
        /// survive.
        /// </summary>
        static char[] _trimChars = new[] { ' ' };
        public static readonly string __xx__x__xx__xx_x_xxxx_ = Decode("", "");

        /// <summary>
        /// Static field initializers run in textual order, so the field above already holds its
        /// decoded value when it is appended here.
        /// </summary>
        public static readonly string __xx_xx_xxx___xxxx__xxxx = Decode("#-#~[rF\u0015", "\u0084a!\u0004²6") + __xx__x__xx__xx_x_xxxx_;
        /// <summary>
        /// Compiled and case-insensitive; the whole-string link check uses it and demands exactly
        /// one match that spans the entire text.
        /// </summary>
        public static readonly Regex _xx_x__x_x__x_xxx__x_ = new Regex(__xx_xx_xxx___xxxx__xxxx, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        static readonly string _tagPattern = Decode("ËÕË¦|[}<4xvF\u0019\u001Cbhr|HB,XCºÒÌúÚÔÒÈ\u0090\u0099àúæÚ»À®\u00A0s*1=\u0005\u0001\t\u001F\u0017\u001Felg\u00019\r\u000F\u0007ÿ÷½Êµ\u008C\u0086ó\u0092þò\u0094\u008Aª¹ÃÍÃZTx;@\u000EpnN\u001Dnq\t\0\\6_QTÝÑãÆ\u008A\u0096\u008Aìâ²á\u008Eðº´\u0098«Ô:%;%\u001B\u000CSjNm", "\u0010 ºø");
        /// <summary>
        /// Built from _tagPattern, which is declared and decoded just above; moving these two
        /// fields apart in the wrong order would build the regex from null.
        /// </summary>
        public static readonly Regex __x__xx___xxxx___x__x_xx = new Regex(_tagPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        static readonly string _linkPattern = Decode("\u0086\u008A\u0080þ\u0094\u00AD\u0084\u0088ÏÅËÁ_V.D4\u0019\u0005h_9x|d#LEL&Ý·Ô»³\u0084\u0083ï\u0093è\u009Bª®ï\u009EÃ\u00AD¤?\\#;<\nw\u001B\u0010c\"6g&K5,H%¨¢³Ç\u008B\u0080óÒÆð¶ûñßÝÎß\u0084,Wv2\t\u000E\u0011\u001D\u0003~n-\u0004\u0008O", "K8àJ\t");
        /// <summary>
        /// Compiled and case-insensitive like the other patterns; _linkPattern is initialised first
        /// because it is declared first.
        /// </summary>
        public static readonly Regex _xxxxxx___x___x_xxx____x = new Regex(_linkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// The suffix checks walk this array in order and return the first entry the text ends
        /// with, compared case-insensitively.
        /// </summary>
        static readonly string[] _linkExtensions;

        /// <summary>
        /// Read as pairs: each even index holds a type compared against input, and the next odd
        /// index holds the extension returned for it. The lookups step by two and read index + 1,
        /// so the length must stay even.
        /// </summary>
        static readonly string[] _mimeTypes;

        // For outside use
        static MarkdownEditorCore()
        {
            // set up logger
            _logger = _xx_x_x__xxx____x_x__.GetLogger("");

            // set up network members
            ___x__xxxx__x_____xxx_ = new HttpClient();
            // A second client is kept so that the no-cache header set at the end of this
            // constructor affects only requests made through it.
            _xx__x___x__xxxx_x_xxxx = new HttpClient();

            // the view is created on first use
            _wrapperView = null;

            // Six suffixes, in the order the link and path checks try them.
            _linkExtensions = new[]
            {
                Decode("", "\u001Bïåï"),
                Decode("Réúö", "ÓÖÞò\u000E\u0092(°"),
                Decode("#~kGN", "y\rô\u0091iÐ7å¯"),
                Decode("Uåàö", "5\u009C\u0007¢hf¦¤"),
                Decode("[\u000Bæèá", ""),
                Decode("g#!9", "m\u0090\u00138 õ\u007F³ü4Ô¨å7")
            };
            // Ten entries form five type/extension pairs, laid out in the order the lookups scan
            // them.
            _mimeTypes = new[]
            {
                "",
                Decode("[\u000Cíí", "¬ì\u0086U\u008B«:\u00ADñÜÑ/"),
                Decode("", "8ßOØ\u000EB0Kæ\u0008í£VÉFL"),
                Decode("ï¢¿±", "Ú\u0097Î\u0080@§v"),
                Decode("", ""),
                Decode("\rMX^", ""),
                Decode("\u001B\u0014áàëºëÆÈÁ", ""),
                Decode("\u0086ØÓß´", "ôì\n¼¶\u0016¨6F5Y"),
                Decode("85>\u0001\u0008[\u0008ôî»ïóÉ", ""),
                Decode("à¦ª\u0084", "ñÅ¼Z\u0002\u0008£õÕ%X")
            };

            // Default headers apply to every later request from this client, so this line must run
            // before any download uses it.
            _xx__x___x__xxxx_x_xxxx.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue() { NoCache = true };
        }

        /// <summary>
        /// Loads text into the shared wrapper view's editor, runs the editor step with parseFlag,
        /// reads the result back and then empties the editor. With processLinkLines, every line
        /// that passes the link-line test is replaced by the inner pieces of its split. Each piece
        /// is followed by its own suffix, and a separator is written only when the previous line
        /// was also converted.
        /// </summary>
        public static string _x__xx__x_xx__x__x__x__(string text, bool processLinkLines, bool parseFlag = false)
        {
            // Created on the first call and reused by every later call. CreateOrganizer, by
            // contrast, builds a fresh view each time.
            if (_wrapperView == null)
                _wrapperView = new _x_x__x_x_xxxx_xxxxxx();
            var si = _wrapperView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x;

            si._xx_x_xx_xx_xx_x_x_xxx_(si._x___x___x____x_x__x_x, text);

            // The editor step has to run before the read below, because the read returns whatever
            // the editor holds after it.
            _wrapperView._xxx_x__x____xxxx_xx_xx_.__xx_xxx_x____xxx__x__x_(parseFlag);
            string markdown = si._x_x__x_x_xx_x___x__x__(si._x___x___x____x_x__x_x);

            // clean up
            si._xx_x_xx_xx_xx_x_x_xxx_(si._x___x___x____x_x__x_x, "");

            // Decode keeps the length of its input, so the marker is replaced by a single
            // character.
            markdown = markdown.Replace(Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___x__xx___xxxxxx__x, Decode("È", ""));

            if (processLinkLines)
            {
                // Splitting only on '\n' leaves any preceding '\r' at the end of each line.
                string[] lines = markdown.Split('\n');
                StringBuilder sb = new StringBuilder();
                // True only right after a converted link line; it decides whether a separator goes
                // in front of the next converted line.
                bool isPrevLineParagraph = false;
                for (int index = 0; index < lines.Length; index++)
                {
                    string line = lines[index];
                    // The out value is discarded; only the true/false result picks the branch.
                    if (Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(line, out int _))
                    {
                        if (isPrevLineParagraph)
                            sb.Append(Decode("O", "j\u00ADéCNü"));

                        string[] linksToConvert = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(line, false);
                        // The first and last entries of the split are skipped. With four entries,
                        // only entries 1 and 2 are appended; with two or fewer, nothing from this
                        // line is written.
                        for (int i = 1; i < linksToConvert.Length - 1; ++i)
                        {
                            sb.Append(linksToConvert[i].Replace(Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_, Decode("ú", "\u0081!Ûrû£&\u0006b")) + Decode("\r", "IÓÍ\u001C×à²[Í"));
                        }

                        isPrevLineParagraph = true;
                        // continue bypasses the newline handling below, because converted lines
                        // already end each piece with their own suffix.
                        continue;
                    }

                    sb.Append(line);
                    // The newline is restored between lines but not after the last, so a text
                    // without a trailing '\n' doesn't gain one.
                    if (index < lines.Length - 1)
                        sb.Append(Decode("ò", "7\u008F²\u007F"));
                    isPrevLineParagraph = false;
                }
                markdown = sb.ToString();
            }

            return markdown;
        }

        /// <summary>
        /// Three chained replacements. Each later pattern is matched against text the earlier ones
        /// have already changed, so their order affects the result.
        /// </summary>
        public static string ___xx_xxxxx_xx_xx__x_xx_(string text)
        {
            string cleanedText = text.Replace(Decode("an", "u\rðÉÖW\u0005\u008DÊ"), Decode("", ""));
            text = cleanedText.Replace(Decode("4\u000F", "ÁÕO7§"), "");
            return text.Replace(Decode("½\u0088\u0087\u0098bzt|LRLFf", "´¯¬Õ\u0006¾¬±\u0093"), Decode("Ç\u0088", ""));
        }

        /// <summary>
        /// Builds a fresh wrapper view, loads text into its editor and takes the start and end
        /// positions of the whole text. With selectTagContent, it looks for the open and close
        /// markers within that span and passes each marker found, with its length, to an editor
        /// call. It then selects from the open position to the close position, and a missing marker
        /// falls back to the matching end of the text. Without the flag, the whole span is
        /// selected.
        /// </summary>
        static IIxlerioOrganizer CreateOrganizer(string text, bool selectTagContent)
        {
            IIxlerioOrganizer
            organizer = ((IIxlerioWrapperView)new _x_x__x_x_xxxx_xxxxxx())._xxx_x__x____xxxx_xx_xx_;

            var si = organizer.__x___garvabex_x;
            si._xx_x_xx_xx_xx_x_x_xxx_(si._x___x___x____x_x__x_x, text);

            // start and end bound the full text and serve as fallbacks when a marker is not found.
            si._xxxx_x____xxxx__x__x_(si._x___x___x____x_x__x_x, false, out _xx___x_xx_x_x__xxxxxxx start, out _xx___x_xx_x_x__xxxxxxx end);

            if (selectTagContent)
            {
                // The search runs between the editor's first and last positions, so it covers the
                // whole loaded text.
                _xx___x_xx_x_x__xxxxxxx openTag = si.____x_xx___x__xx_x_xxx_(Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_, si.___x__x_____xxx__x_xx__x(si._x___x___x____x_x__x_x), si._____xx_x__xxx____x_x__(si._x___x___x____x_x__x_x));
                if (openTag != _xx___x_xx_x_x__xxxxxxx.None)
                {
                    // The out result of this call is ignored; only its effect on the editor
                    // matters here.
                    si._xxx_xx___xxx_xx_xx_xxx(openTag, Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_.Length, organizer.__x__xx_xx_xx________xx, out _);
                }
                else
                    openTag = start;

                // The close marker is searched only after the open-marker call above has run, so
                // it is found in the editor's content as left by that call.
                _xx___x_xx_x_x__xxxxxxx closeTag = si.____x_xx___x__xx_x_xxx_(Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___, si.___x__x_____xxx__x_xx__x(si._x___x___x____x_x__x_x), si._____xx_x__xxx____x_x__(si._x___x___x____x_x__x_x));
                if (closeTag != _xx___x_xx_x_x__xxxxxxx.None)
                {
                    si._xxx_xx___xxx_xx_xx_xxx(closeTag, Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___.Length, organizer.__x__xx_xx_xx________xx, out _);
                }
                else
                    closeTag = end;

                // Both tags have already fallen back to start and end, so this throws only when
                // those positions are themselves None.
                if (openTag == _xx___x_xx_x_x__xxxxxxx.None && closeTag == _xx___x_xx_x_x__xxxxxxx.None)
                    throw new Exception(Decode("", ""));

                // The third position is set to the close tag, the same value as the second.
                __x______x_x___xxx_xxxx_ range = new __x______x_x___xxx_xxxx_
                {
                    _xxxx_x_x_x__xx_____xx = openTag,
                    __xx_____xx_x_xxx_xxx__x = closeTag,
                    _xxxxx_xxx__xx_x__x__ = closeTag
                };

                organizer._x____xxx_x_xxxx_xx___(new __xxx_xxxxx_xxxx__xx_x_(range), false);
            }
            else
                organizer.__xxxx___xx_x_xx_xxxx_x_(start, end, false);
            return organizer;
        }

        /// <summary>
        /// The action runs synchronously on the new organizer before it is returned, so the caller
        /// receives the organizer in whatever state the action left it.
        /// </summary>
        internal static IIxlerioOrganizer _______xx_x_xx_x__x(string text, bool selectTagContent, Action<IIxlerioOrganizer> action)
        {
            IIxlerioOrganizer
            organizer = CreateOrganizer(text, selectTagContent);
            action(organizer);
            return organizer;
        }

        internal static List<EditorClipboardItem> ___xxx______x_xx_xx_x_xx(string text)
        {
            // Stays null until the callback runs. The callback always runs before
            // _______xx_x_xx_x__x returns, so the value is set by the return below.
            List<EditorClipboardItem> markdownLinkParts = null;
            _______xx_x_xx_x__x(text, false, organizer =>
            {
                var parts = organizer.__xx_xxx__xx___xx_xx_x.___xxxxx__xxx_xx_xx___x(organizer.__x__xx_xx_xx________xx, false, false, false);
                markdownLinkParts = organizer.__xx_xxx__xx___xx_xx_x._x_xx_x____xx____xxxxxx(parts, false);
            });
            return markdownLinkParts;
        }

        /// <summary>
        /// Removes the first open marker and the first close marker that follows it from a single
        /// line of text. It returns a range on the given line from the open marker's index to the
        /// close marker's index, and throws if either marker is missing. The close index is found
        /// after the open marker is removed. Example: open marker of length 3 at index 2 and close
        /// marker originally at index 7 give a close index of 4.
        /// </summary>
        internal static __xxx_xxxxx_xxxx__xx_x_ ____xxxxxxx_______xx___(string text, int line, out string cleanedText)
        {
            int openIndex = text.IndexOf(Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_);
            if (openIndex == -1)
                throw new Exception(Decode("\u00A0\u008B\u009F\u0096os.suMN\u0011]G6(7/\u0007\rP\u0014\u000B÷ÿüè\u0081ØÃ×Þ¡£½µ\u0084\u0082\u009CÕ\u0095j+f|XS\0", ""));

            // Removing the open marker before searching for the close marker keeps both indexes
            // valid in cleanedText.
            text = text.Remove(openIndex, Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_.Length);

            int closeIndex = text.IndexOf(Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___);
            if (closeIndex == -1)
                throw new Exception(Decode("åÌÚÕ\u00AD½ð±·\u008B\u0088Ó\u009Fzyutj@H\u0013Y4:<9/D\u000E\u001C\u001D\u00A0÷âôÿÆÂÞÔÛ£¿ô²\u008CÉ\u0084\u0092\u0086r#", "|O¯+\u0098·ìüî\u0080"));

            cleanedText = text.Remove(closeIndex, Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___.Length);

            // Both positions use the caller's line number; the third position repeats the close
            // position.
            return new __xxx_xxxxx_xxxx__xx_x_(new __x______x_x___xxx_xxxx_
            {
                _xxxx_x_x_x__xx_____xx = new _xx___x_xx_x_x__xxxxxxx(line, openIndex),
                __xx_____xx_x_xxx_xxx__x = new _xx___x_xx_x_x__xxxxxxx(line, closeIndex),
                _xxxxx_xxx__xx_x__x__ = new _xx___x_xx_x_x__xxxxxxx(line, closeIndex)
            });
        }


        /// <summary>
        /// Loads text into a new instance built with false and returns the output of its conversion
        /// call over the whole text, from the first position to the last. values is passed through
        /// and may be null.
        /// </summary>
        public static string ____xx__x_xxxxxxx_x__x_x(string text, Dictionary<string, string> values = null)
        {
            var si = new Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___._x__x_x____xx__x_x___x_x, false);
            si._xx_x_xx_xx_xx_x_x_xxx_(si._x___x___x____x_x__x_x, text);
            return si.____x_x_x_x_xx_xxxx__x__(si.___x__x_____xxx__x_xx__x(si._x___x___x____x_x__x_x).__x_x_xxx_x_xxxxx__x_xx, si._____xx_x__xxx____x_x__(si._x___x___x____x_x__x_x).__x_x_xxx_x_xxxxx__x_xx, false, null, values, false);
        }


        public static bool __x_xx_xxx__xxxxxx_xx__x(SKBitmap bitmap, string path, SKEncodedImageFormat format, int quality)
        {
            // Encoding happens outside the try, so an encoding failure propagates to the caller
            // instead of returning false.
            SKData data = SKImage.FromBitmap(bitmap).Encode(format, quality);
            try
            {
                // Creates any missing parent folders; File.Create then overwrites an existing file
                // at path.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using var stream = File.Create(path);
                var bytes = data.ToArray();
                stream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                // Any directory or write failure is logged and reported as false, not thrown.
                _logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "") + $"{ex}"));
                return false;
            }
            return true;
        }


        /// <summary>
        /// True only when text ends with a suffix built around name twice, compared with the
        /// default culture-sensitive EndsWith.
        /// </summary>
        public static bool _x_x_xx_x____x__x__xxx__(string text, string name) => text.EndsWith(Decode("×\u0093Ùizjp \u0006", "µLM\u009C«ÓXh\"\u007FX") + name + Decode("º¡", "Ô(©ñ") + name + Decode("", ""));

        public static void __xxx_xxxx_xxxxx_xx__(int delay, Action action)
        {
            // run the action once a set time has passed since starting.
            // 1 is the lower extreme of the interval
            var timer = new System.Timers.Timer(delay <= 0 ? 1 : delay);
            // Starts a System.Timers.Timer with an interval of at least 1 millisecond.
            timer.Start();
            // The handler runs on a thread-pool thread, not the caller's, and stops the timer only
            // after action returns.
            timer.Elapsed += (sender, e) =>
            {
                action();
                timer.Stop();
            };
        }

        /// <summary>
        /// XORs each character with a value derived from the key. Applying it again with the same
        /// key gives back the input, and the output always has the same length as the input. Only
        /// the first four characters of key are read.
        /// </summary>
        private static string Decode(string encoded, string key) 
        {
            char[] chars = encoded.ToCharArray();       
            // The sum of the four key characters is cast to char, so it wraps modulo 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Replaces each occurrence of a decoded one-character string with a constant from another
        /// part of the program.
        /// </summary>
        public static string _xx__xxx_x____x_x__xxx(this string text) => text.Replace(Decode("5", ""), Ixlerio._x___x_x____x___x____x__._xx_____x_x__x_x_xxx___x._xx_x_______x___x__x_x);

        /// <summary>
        /// Trims spaces from both ends; other whitespace stays, because _trimChars holds only ' '.
        /// </summary>
        public static string _x___x_x____x____x_xx(this string text) => text.Trim(_trimChars);

        /// <summary>
        /// Trims trailing spaces only.
        /// </summary>
        public static string _xx___xxxxx__xxxx_x___x (this string text) => text.TrimEnd(_trimChars);



        // Regex stuff
        public static string[] _xx_xxxx_x_x_x___x____(this Regex regex, string input, int groupIndex, int maxSplits = -1)
        {
            // Splits input at each match of the given group and returns the text between those
            // group spans, plus the remainder after the last one. With maxSplits -1 there is no
            // limit. Example: regex "," on "a,b,c" with maxSplits 1 gives ["a", "b,c"]; with -1 it
            // gives ["a", "b", "c"]. With no match the result is [input].
            var matches = regex.Matches(input);
            List<string> notMatched = new List<string>();
            int lastSplit = 0;
            int splitCount = 0;
            foreach(Match matchedGroup in matches)
            {
                // Only the chosen group's span is cut out, so text the rest of the match covers
                // outside that group stays in the pieces.
                int matchIndex = matchedGroup.Groups[groupIndex].Index;
                int lastSplitCorrect = lastSplit;

                notMatched.Add(input.Substring(lastSplitCorrect, matchIndex - lastSplitCorrect));

                lastSplit = matchIndex + matchedGroup.Groups[groupIndex].Length;
                ++splitCount;

                // Stops once splitCount reaches maxSplits, so at most maxSplits + 1 pieces are
                // returned.
                if (maxSplits != -1 && splitCount > maxSplits - 1)
                    break;
            }

            // Both branches add the same remainder, so the text after the last split is always
            // appended.
            if (maxSplits != -1 && splitCount > maxSplits - 1)
                notMatched.Add(input.Substring(lastSplit));
            else 
                notMatched.Add(input.Substring(lastSplit));

            return notMatched.ToArray();
        }

        public static string _x___xxxx_xx_x______x__x(this Regex regex, string input, string replacement, int groupIndex)
        {
            // Rebuilds input with each chosen group's span swapped for replacement and keeps
            // everything else. Example: pattern "(\d)" on "a1b2", group 1, replacement "#" gives
            // "a#b#".
            var matches = regex.Matches(input);
            StringBuilder updatedString = new StringBuilder();
            int lastSplit = 0;
            foreach(Match matchedGroup in matches)
            {
                int matchIndex = matchedGroup.Groups[groupIndex].Index;
                int lastSplitCorrect = lastSplit;

                updatedString.Append(input.Substring(lastSplitCorrect, matchIndex - lastSplitCorrect));

                lastSplit = matchIndex + matchedGroup.Groups[groupIndex].Length;
                updatedString.Append(replacement);

            }
            // Appends the tail after the last replaced span, or the whole input when nothing
            // matched.
            updatedString.Append(input.Substring(lastSplit));
            return updatedString.ToString();
        }

        public static bool _x_xx____xxx_x___xx_(this Regex regex, string input)
        {
            // Only the first match is checked; it must start at index 0 and cover the entire
            // input.
            Match match = regex.Match(input);
            return match.Success && match.Index == 0 && match.Length == input.Length;
        }

        /// <summary>
        /// Recognises a prefixed URL and looks up the text between index 5 and the first ';' among
        /// the type entries. It returns the paired extension on an exact case-insensitive match,
        /// and false otherwise or when there is no ';'.
        /// </summary>
        public static bool __x_xx_____x_x___x_xxx(string url, out string fileExtension)
        {
            (fileExtension) = (null);
            // The encoded prefix has five characters, and Decode keeps length, which is why the
            // substring below starts at index 5.
            if (!url.StartsWith(Decode("'+%9e", "h*@p@\u0093\u001A"), StringComparison.InvariantCultureIgnoreCase))
                return false;

            int index = url.IndexOf(';');
            if (index == -1)
                return false;

            string extension = url.Substring(5, index - 5);
            // The loop returns on the first matching pair, so with duplicate types the earliest
            // pair wins.
            for (int index2 = 0; index2 < _mimeTypes.Length; index2 += 2)
            {
                if (extension.Equals(_mimeTypes[index2], StringComparison.InvariantCultureIgnoreCase))
                {
                    (fileExtension) = (_mimeTypes[index2 + 1]);
                    return true;
                }
            }

            return false;
        }

        public static bool _xx_x____xx_x_xxx___xxx(string text, out string linkExtension)
        {
            // The text must first pass the whole-string link check; only then is its suffix
            // compared with the known link extensions.
            if (!_xx__xx_x___xx_xxx_xx_(text))
            {
                (linkExtension) = (null);
                return false;
            }

            foreach (var extension in _linkExtensions)
                if (text.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    (linkExtension) = (extension);
                    return true;
                }

            (linkExtension) = (null);
            return false;
        }

        public static bool ___x_xx__x___xx_x__x_xx(string url, int timeout, out string fileExtension)
        {
            // The URL must pass the same whole-string link check before any request is made.
            if (!_xx__xx_x___xx_xxx_xx_(url))
            {
                (fileExtension) = (null);
                return false;
            }

            // The response comes from a helper given the timeout; a null response skips the lookup
            // and returns false.
            var response = _xx_x_x___x__xx_x___x_._x_x___xxxxx_xx_x_xx_xx_(url, timeout);
            if (response != null)
            {
                var contentType = response.GetResponseHeader(Decode("", "O\u001FS\u001D*>"));
                // The response is closed right after reading the header, before the comparison
                // loop.
                response.Close();

                for (int index = 0; index < _mimeTypes.Length; index += 2)
                {
                    // The whole header value is compared with each type entry, ignoring case, so a
                    // header with extra parameters does not equal a bare type.
                    if (contentType.Equals(_mimeTypes[index], StringComparison.InvariantCultureIgnoreCase))
                    {
                        (fileExtension) = (_mimeTypes[index + 1]);
                        return true;
                    }
                }
            }

            (fileExtension) = (null);
            return false;
        }


        public static bool __xx__x_x_xxx_x__xxxx_(string path, out string linkExtension)
        {
            // The file must exist on disk before its suffix is checked against the link
            // extensions.
            if (!File.Exists(path))
            {
                (linkExtension) = (null);
                return false;
            }

            foreach (var extension in _linkExtensions)
                if (path.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    (linkExtension) = (extension);
                    return true;
                }

            (linkExtension) = (null);
            return false;
        }

        public static void _x_xxxxxxx_x_xxxxx____(string sourcePath, string targetPath)
        {
            // Decodes the source file, re-encodes it as PNG at quality 100 and writes it to
            // targetPath, overwriting any existing file. The using declarations dispose the three
            // objects in reverse order when the method ends.
            using var pngData = SKImage.FromEncodedData(sourcePath).Encode(SKEncodedImageFormat.Png, 100);
            using var fileStream = new FileStream(targetPath, FileMode.Create);
            using var pngStream = pngData.AsStream();
            pngStream.CopyTo(fileStream);
        }


        // the caller is responsible for disposing the returned stream
        public static Stream _xxx_x____x___x_xx__x_x_(Stream imageStream) => SKImage.FromEncodedData(imageStream).Encode(SKEncodedImageFormat.Png, 100).AsStream();

        /// <summary>
        /// Accepts text only when it has no leading or trailing whitespace and the link regex
        /// matches it exactly once, covering every character. Example: " link" is rejected at the
        /// first check.
        /// </summary>
        public static bool _xx__xx_x___xx_xxx_xx_(string text)
        {
            // Match only works on non padded text
            if (text.Trim() != text)
                return false;

            // check if the whole string is in the pattern
            var matches = _xx_x__x_x__x_xxx__x_.Matches(text);

            // is it matching multiple times
            if (matches.Count != 1)
                return false;

            // did it not match the full string
            if (matches[0].Index != 0 || matches[0].Length != text.Length)
                return false;

            return true;
        }

        /// <summary>
        /// Writes url's content to targetPath and calls onDone only when writing succeeds. Prefixed
        /// data URLs are base64-decoded from the text after the first comma; anything else is
        /// streamed over HTTP. On any failure, a partly written target is deleted and the error is
        /// logged, never rethrown.
        /// </summary>
        internal static async Task _xx_xx_x_x_x_x__xxx_x_x(string url, bool noCache, string targetPath, Action onDone)
        {
            try
            {

                // Parent folders are created first, so both branches can write without them
                // existing.
                Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);

                if (__x_xx_____x_x___x_xxx(url, out _)){
                    var commaIndex = url.IndexOf(',');
                    byte[] data = Convert.FromBase64String(url.Substring(commaIndex + 1));

                    File.WriteAllBytes(targetPath, data);
                }
                else
                {
                    // The using scope ends with this block, so the stream is closed before the
                    // catch tries to delete the file.
                    using var fileStream = File.Create(targetPath);
                    await DownloadToStream(url, noCache, fileStream);
                }
                // An exception thrown by onDone also reaches the catch, which then deletes the
                // file just written.
                onDone();
            }
            catch (Exception ex)
            {
                // in case we had a partial copy of the url, delete it
                if (File.Exists(targetPath))
                    File.Delete(targetPath);
                _logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\\XDKEH*%?x;\t\u001A\u001A\u0017íèôþðÂ\u008C", "") + url + Decode("ò\u00AD\u008FÇ", "å\u0006uqøõ") + targetPath + Decode("\u008C\u009D", "©~w\u0017æÌ\u0003") + $"{ex}"));
            }
        }

        /// <summary>
        /// Downloads url into memory and returns it decoded as UTF-8, or null after logging if
        /// anything fails.
        /// </summary>
        internal static async Task<string> _x_x_x__x_____xx_x__xxx_(string url, bool noCache)
        {
            try
            {
                // The capacity of 10000 bytes is only a starting size; the stream grows as needed.
                using var memoryStream = new MemoryStream(10000);
                await DownloadToStream(url, noCache, memoryStream);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
            catch (Exception ex)
            {
                _logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("ýÇ¥¨¤¯\u008B\u0086\u009E×\u009AizzwMHT^P\"l", "iµ\u000F\u008A$,") + url + Decode("\n\u0017", "") + $"{ex}"));
            }

            return null;
        }

        static async Task DownloadToStream(string url, bool noCache, Stream target)
        {
            using Stream dataStream = await (noCache ? _xx__x___x__xxxx_x_xxxx : ___x__xxxx__x_____xxx_).GetStreamAsync(url);
            // The response stream is copied in full to target, and the using declaration disposes
            // it afterwards; target stays open for the caller.
            await dataStream.CopyToAsync(target);
        }

        /// <summary>
        /// Copies sourcePath to a new file at targetPath asynchronously and calls onDone only on
        /// success. Failures, including an existing target, are logged and swallowed, and onDone is
        /// then not called.
        /// </summary>
        internal static async Task ________x____x__xxxx_x_(string sourcePath, string targetPath, Action onDone)
        {
            try
            {
                Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);
                // The source opens shared for reading. The target uses FileMode.CreateNew with no
                // sharing, so an existing file at targetPath makes the copy fail instead of being
                // overwritten.
                using (var sourceStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize: 100000, FileOptions.Asynchronous | FileOptions.SequentialScan))
                using (var targetStream = new FileStream(targetPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, bufferSize: 100000, FileOptions.Asynchronous | FileOptions.SequentialScan))
                {
                    await sourceStream.CopyToAsync(targetStream);
                }

                onDone();
            }
            catch (Exception ex)
            {
                _logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("þºªµ§ª\u008C\u0083\u009DÚaf`nwKK\u0013", "") + sourcePath + Decode("!|`6", "") + targetPath + Decode("8)", "\u0083ía/ªÈ0¼«") + $"{ex}"));
            }
        }

        /// <summary>
        /// Probes a URL built from baseUrl with a HEAD request and returns it unless the server
        /// answers 404. On a 404 or any exception, it returns a second URL built from baseUrl with
        /// a different suffix.
        /// </summary>
        public static string _x_x__xx____xx__xx__x___(string baseUrl)
        {
            string cacheBuster = "";
            try
            {
                cacheBuster = Decode("", "") + baseUrl + Decode(";vCQBRM!)5;\u0014\u0004\u001BX\u0017ôì", "");
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Head, cacheBuster);
                // .Result blocks the calling thread until the request finishes; a failure arrives
                // wrapped in an AggregateException and is caught below.
                var response = client.SendAsync(request).Result;
                // Any status other than 404, errors included, counts as success here.
                if (response.StatusCode != HttpStatusCode.NotFound)
                    return cacheBuster;
            }
            catch (Exception ex)
            {
                // This catch logs through a different logger method from the other catch blocks.
                _logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("Cuw~R]YXPe+6.\u0015\u0001\u0001\u0011]íæóþÅ\u0087ÛÇÐã¸´«¯\u0089\u0083\u0087\u009E#yeykS^\u000E\u001B", "¨\u0092k_¡Ò\u0001#í") + cacheBuster + Decode("DQ\u0010\u000Eâèòú×ÅÄ\u0097×¨\u00AD´¿Á\u009F\u0086\u009A\u0091%nv:T[JR\u001D-%!-\u0005\u0006\n[\\ÆòòýïÒÄÛÕøé", "§0LF³\u0097") + $"{ex}"));
            }
            return Decode("", "ÇàèpÜs½î\u0091") + baseUrl + Decode("Ø\u0096wiq}C\\\\C\u0010/<4", "$«ØO\u000FS\u001D\u000C\\Â");
        }

        /// <summary>
        /// Case-insensitive prefix test against a decoded string.
        /// </summary>
        public static bool __xxx___xx_xxxxx___xxx_(string text) => text.StartsWith(Decode("/:!,\u0010P^W\u0016ëêºâÍÜÄÂÜ\u00A0â°µ\u008CÇ\u0099\u009FÒ", "\u0083Ú%ÃLæ*4{¶"), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Parses a prefixed URL into a file extension and its decoded bytes. It looks up the text
        /// between the 5-character prefix and a marker among the type entries and base64-decodes
        /// everything after the marker. It returns false, with both outputs null, when the prefix,
        /// the marker or a known type is missing.
        /// </summary>
        internal static bool __x__xxx_xxx___xxx_x(string url, out string fileExtension, out byte[] data)
        {
            (data) = (null);
            (fileExtension) = (null);
            if (!url.StartsWith(Decode("úÄØÒ\u0080", ""), StringComparison.OrdinalIgnoreCase))
                return false;

            url = url.Substring(5);
            // The encoded marker has eight characters, and Decode keeps length, so skipping
            // fileIndex + 8 later lands just after the marker.
            int fileIndex = url.IndexOf(Decode("=ouhG\u001F\u0004\u001B", "¬\rÛp´L"), StringComparison.OrdinalIgnoreCase);
            if (fileIndex == -1)
                return false;

            string extension = url.Substring(0, fileIndex);
            // Unlike the other lookups, this loop doesn't break, so with duplicate types the last
            // matching pair decides the extension.
            for (int index = 0; index < _mimeTypes.Length; index += 2)
            {
                if (extension.Equals(_mimeTypes[index], StringComparison.InvariantCultureIgnoreCase))
                    (fileExtension) = (_mimeTypes[index + 1]);
            }

            if (fileExtension == null)
                return false;

            (data) = (Convert.FromBase64String(url.Substring(fileIndex + 8)));
            // Convert.FromBase64String throws on malformed input, and nothing here catches it, so
            // the caller receives the exception.
            return true;
        }

        /// <summary>
        /// Collects one part for each of four set flags, then one more for the enum value when the
        /// switch covers it. Zero parts give "", one part gives that part, and two or more give a
        /// single fixed string rather than a joined list.
        /// </summary>
        public static string __x_xxx__x____x__xxx____(_xx__x__x__xxx__x__x____ format)
        {
            List<string> parts = new List<string>();
            if (format._x__x__x______x_xxxxx_xx)
                parts.Add(Decode("5+\t\0\u0016\u000Eò", "/\u0019²\\e9`\u00862ús"));

            if (format._______xx_x_xx__x_x___x_)
                parts.Add(Decode("", ""));

            if (format._x_x_xxx_x___xxx_x_x__xx)
                parts.Add(Decode("", "¶3ëæç*\n·è0"));

            if (format._x___xx__xxx_x___xxx___x)
                parts.Add(Decode("ÚÃÝ", ""));

            // This enum value with no flags set returns its own fixed string before the switch is
            // reached.
            if (format._x_xx_xx_x___x___xxxx__ == _xx_x____x_x_xxxxxx__x__._xxx_x_xxxxx_x_xxxx__x_x && parts.Count == 0)
                return Decode("\u0094td{\u007FmHNAM9++&", "Tªf\u0094Æ");

            // Enum values without a case add nothing, so they can still yield "" when no flags are
            // set.
            switch (format._x_xx_xx_x___x___xxxx__)
            {
                case _xx_x____x_x_xxxxxx__x__.____x___xxx___xx___xx_x_:
                    parts.Add(Decode("Tr", ""));
                    break;
                case _xx_x____x_x_xxxxxx__x__._xx___x_xx_xx__xx_x_____:
                    parts.Add(Decode("O\u001C", ""));
                    break;
                case _xx_x____x_x_xxxxxx__x__._xx__x_____xx_x__x__xx_:
                    parts.Add(Decode(" |", ""));
                    break;
                case _xx_x____x_x_xxxxxx__x__._xxx_xxx_x_____x____x___:
                    parts.Add(Decode("k>", "çv\u0080$\u00A0"));
                    break;
                case _xx_x____x_x_xxxxxx__x__.__xxx_xxxx__x_xx____x___:
                    parts.Add(Decode("/{", "R;ôÄ\u0013ì]"));
                    break;
                case _xx_x____x_x_xxxxxx__x__._x_x__xx_xxxxxx_xx_x___x:
                    parts.Add(Decode("ô\u0095", "§ï°T ùÊv"));
                    break;
                case _xx_x____x_x_xxxxxx__x__._x_x_xx__xx__xxx_x_xxx_x:
                    parts.Add(Decode("\u0091", "b\u0086y\u007F»\\"));
                    break;
            }

            if (parts.Count == 0)
                return "";

            if (parts.Count == 1)
                return parts[0];

            // Returned for any combination of two or more parts, whatever they are.
            return Decode("\u0016÷åäþîÉÉÀÎ¸¤ª¥", "\u0096°=öìÕó\u009Cì");
        }


        /// <summary>
        /// Maps each listed paragraph type to a decoded prefix string; types without a case get the
        /// empty prefix.
        /// </summary>
        public static string __xx_x_xxx_x_xx_x_x___xx(ParagraphBlockType lineType)
        {
            string prefix = "";
            switch (lineType)
            {
                case ParagraphBlockType.H1:
                    prefix = Decode("&d", "");
                    break;
                case ParagraphBlockType.H2:
                    prefix = Decode("!b", "þ_\u009DM");
                    break;
                case ParagraphBlockType.H3:
                    prefix = Decode("@\u001C", "q\u000C\u0012\u0098ïe\u0008¨Eoñ\\F©");
                    break;
                case ParagraphBlockType.H4:
                    prefix = Decode("\u0081Ä", "Ûû$íÜÀ\u000EÍ\u0015");
                    break;
                case ParagraphBlockType.H5:
                    prefix = Decode("G\u0003", "");
                    break;
                case ParagraphBlockType.H6:
                    prefix = Decode("\u0082Ç", "c5ÙxéÓ\u0087¨");
                    break;
                case ParagraphBlockType.BulletUnordered:
                    prefix = Decode("GY_V$<<", "=RNG_ð¼\u0084Þ\u0084´\u0085]");
                    break;
                case ParagraphBlockType.BulletOrdered:
                    prefix = Decode("", "");
                    break;
                case ParagraphBlockType.BulletTodo:
                    prefix = Decode("", "&fµ\u0099y¤S³§\u0019");
                    break;
                case ParagraphBlockType.BulletDone:
                    prefix = Decode("", "\\\u0011ò`\u000C0Û¢ó");
                    break;
                case ParagraphBlockType.Code:
                    prefix = Decode("¹¢²", "");
                    break;
                case ParagraphBlockType.Normal:
                    prefix = Decode("\n", "Ù\u0016ð\u0099¾>");
                    break;
            }
            return prefix;
        }
    }
}
