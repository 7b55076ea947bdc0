/*
 * Static helpers turn byte counts into decimal or binary size text, dates into relative-day or
 * formatted text, and brain URLs into a link kind plus brain and item ids. They also rewrite note
 * markup, build the system and default topics for a brain, probe whether files or directory trees
 * can be opened, and toggle a word between singular and plural. Most literal text is stored
 * scrambled and rebuilt at run time by Unscramble, and the static Logger, UrlPrefix and
 * SpecialUrls fields are built from it when the class is initialised. ItemEventArgs carries one
 * item for event handlers.
 */
namespace WelreLio.___xx_xxx_________xx_x__
{
    using _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Text;

    using Pluralize.NET;
    using WelreLio._xxx__xxx__xx__x__x_xxxx;

    /// <summary>
    /// Formatting, link parsing, topic and file helpers
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Uses powers of 1000: below 1000 the raw count is formatted, otherwise it is divided by
        /// the highest unit it reaches, so 1500 becomes 1.5 and 2500000 becomes 2.5. A negative
        /// count is always below 1000 and takes the first branch.
        /// </summary>
        public static string FormatDecimalSize(long byteCount)
        {
            if (byteCount < 1000)
            {
                var unit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("\u009B¡µ\u008F\u0099ß«tug{{\rhHLZ5", "\u0086o/©î9"));
                return string.Format(Unscramble("<~(|", "*$Ò&<\u00A0\u0091óPì\u0085æ\u008E") + unit, byteCount);
            }

            if (byteCount < 1000000)
            {
                var unit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "õ\u000FÒÍ4\"\u0090"));
                return string.Format(Unscramble("", "·nî\"5ë") + unit, byteCount / 1000.0);
            }

            if (byteCount < 1000000000)
            {
                var unit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("\u001F%13\u0015C'\u000Fðàþð°èî", ""));
                return string.Format(Unscramble("÷£\u00A0ï\u0099Ò\u0096", "ªÃå8C9") + unit, byteCount / 1000000.0);
            }

            var gigaUnit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "R\u0081è\u009Dl¹ü\u00865îO<¿\u0085\u00A0@Ú"));
            return string.Format(Unscramble("\u000BGDË¾îº", "&×Û\u0096«¦M\u000BÕ") + gigaUnit, byteCount / 1000000000.0);
        }

        /// <summary>
        /// Same ladder as FormatDecimalSize with powers of 1024 (1048576 is 1024², 1073741824 is
        /// 1024³), so 1536 becomes 1.5 and 3145728 becomes 3.
        /// </summary>
        public static string FormatBinarySize(long byteCount)
        {
            if (byteCount < 1024)
            {
                var unit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("÷ÝÙÛÍë\u009F§¨\u0088\u0086\u0088Ø¿|xvi", "¿zf\u00022"));
                return string.Format(Unscramble("¥Õ\u0091Ó", "") + unit, byteCount);
            }

            if (byteCount < 1048576)
            {
                var unit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("¾\u0086\u0090m{!EiVB\\^n\u000C'\u0017", "\u0095Cm¥"));
                return string.Format(Unscramble("Q\u0001\u0002q;m", "¨tê\"JT¬ÅbHÆÎ") + unit, byteCount / 1024.0);
            }

            if (byteCount < 1073741824)
            {
                var unit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("", ""));
                return string.Format(Unscramble("=}n\u0015S\u0014P", "\u009E=¶³L_\u009F") + unit, (byteCount / 1048576.0));
            }

            var gibiUnit = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("_eqsU\u0003gO0 >0p\"\u00051", "\u008EÈjHcp\u0089©à"));
            return string.Format(Unscramble("\u0091ÁÂN5s5", "\u0002+\u001B¢E\u0011ÜòÈ=") + gibiUnit, (byteCount / 1073741824.0));
        }

        /// <summary>
        /// Derives a seed from the first four characters of key, then XORs each character of text
        /// with (seed + index * 7) % 255. For example, key characters summing to 300 give masks 45
        /// at index 0 and 52 at index 1. Applying it twice with the same key returns the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));

            return new string(chars);
        }
        /// <summary>
        /// Compares against midnight today, so the three strict ranges pick out tomorrow, today and
        /// yesterday. A value exactly on a midnight boundary, such as DateTime.Today itself,
        /// matches none of them and falls through to the formatted output.
        /// </summary>
        public static string ToFriendlyDateString(this DateTime date, bool longFormat = false)
        {
            var today = DateTime.Today;

            if (date > today + TimeSpan.FromDays(1) && date < today + TimeSpan.FromDays(2))                
                return _x_x_xx___xxx_x_x_x___.GetText(Unscramble("", ""));
            

            if (date > today && date < today + TimeSpan.FromDays(1))            
                return _x_x_xx___xxx_x_x_x___.GetText(Unscramble("", ""));


            if (date > today - TimeSpan.FromDays(1) && date < today)            
                return _x_x_xx___xxx_x_x_x___.GetText(Unscramble("7äûü÷úÁ\u0085ëÜ³³«§¸\u0082\u0093", "ðTíGziêrÎçv"));
            

            if (longFormat)
                return _x_x_xx___xxx_x_x_x___.__x_____xxx__x__x_xxx_(date, false, true, true);

            return _x_x_xx___xxx_x_x_x___.___x__xxx__xx_xx_x__xx_(date, true, true);
        }


        /// <summary>
        /// The day part always uses the short form of ToFriendlyDateString, and detailedTime only
        /// flips the last argument of the time formatting call.
        /// </summary>
        public static string ToFriendlyDateTimeString(this DateTime date, bool detailedTime = true)
        {
            return date.ToFriendlyDateString() + _x_x_xx___xxx_x_x_x___.___xxx_x__xx_xx____xx_x + (detailedTime ? _x_x_xx___xxx_x_x_x___.___x__xxx__xx_xx_x__xx_(date, false, false, true, true) : _x_x_xx___xxx_x_x_x___.___x__xxx__xx_xx_x__xx_(date, false, false, true, false));
        }

        /// <summary>
        /// Zero and negative percentages map to 1.5 instead of 0, so 0 and 150 both give 1.5, while
        /// 50 gives 0.5.
        /// </summary>
        public static double PercentToScale(int percent)
        {
            return percent <= 0 ? 1.5 : 1.0 * percent / 100.0;
        }

        private static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(Unscramble("z]Y\u00018011H.\u001B\tç§ÓøìÀùÇÓ\u00AD¡»¿¸\u0097", "Óa}{±¬»U¸h"));
        
        public static readonly string UrlPrefix = Unscramble("|WMZT{g`", "\u0010çí8µá");

        /// <summary>
        /// Holds pairs: each even index is a URL text and the next index is the link kind returned
        /// for it. ParseBrainUrl steps through it by two and casts both halves, so entries must
        /// keep this order and type.
        /// </summary>
        private static readonly object[] SpecialUrls = new object[] 
        {
            Unscramble("=78\u000F\u0003", "[\u009DÝz\u008A\u000B/Àó"),        _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.__xx_xxxxx_xx_x____x__x,
            Unscramble(",()<2N\u0008\u0003\u0019\u0016èþ¹÷ËÚÄ", "\u001C2¾3è\u001FOá^"),    _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.__x___xxxxx_x__xx_x__x__,
            Unscramble("", ""),      _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx.__x__x_x__x____xxx_x____
        };

        /// <summary>
        /// Both ids start as Guid.Empty, so a return path that does not parse them leaves them
        /// empty. A URL without UrlPrefix returns the final kind with no parsing.
        /// </summary>
        public static _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx ParseBrainUrl(string url, out Guid brainId, out Guid itemId)
        {
            brainId = default(Guid);
            itemId = default(Guid);

            if (url.StartsWith(UrlPrefix))
            {
                url = url.Substring(UrlPrefix.Length);

                // Sometimes there's a trailing slash
                if (url.EndsWith(Unscramble("5", "\u001ATu6\r")))
                    url = url.Remove(url.Length - 1);

                // An exact match on a special URL wins before any splitting and reports empty ids.
                for (int index = 0; index < SpecialUrls.Length; index += 2)
                {
                    if (url == (string)SpecialUrls[index])
                    {
                        brainId = Guid.Empty;
                        itemId = Guid.Empty;
                        return (_xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx)SpecialUrls[index + 1];
                    }
                }

                // The text is split on '/'. With three or more parts, parts[0] is skipped, and
                // parts[1] and parts[2] give the brain and item ids, so "x/a/b" parses a and b.
                var parts = url.Split(new char[]{'/'});

                // guid/id
                if (parts.Length >= 3)
                {
                    try
                    {
                        brainId = _xx_xx_xx_xxxx_x___xx__.__xx__xx__x_____xx_x___x(parts[1]);
                        // If this second parse throws, brainId still holds the value already
                        // parsed from parts[1] when the failure kind is returned.
                        itemId = _xx_xx_xx_xxxx_x___xx__.__xx__xx__x_____xx_x___x(parts[2]);
                    }
                    catch (FormatException exception)
                    {
                        Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("ð®±¯¹µ\u0087Ê¶\u00ADIC&f5\u0003C_\u0018]4,=5XF_\u001F\u0011öø¼Øóéæø\u0090\u0083\u009E\u009B\u009DÏ³¦º©CCF4grgq\u0013\u000B?<914\u0008\u0015\u001Fãëüò¾\u009F\u008C", "") + exception.Message, Array.Empty<object>()), 130);

                        return _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx._x_x_x__xxx_x__x____xxxx;
                    }

                    return _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx._x_xxx__xxx_x_x____x_;
                }

                // Non-Qualified alias
                if (parts.Length >= 1)
                {
                    try
                    {
                        itemId = _xx_xx_xx_xxxx_x___xx__.__xx__xx__x_____xx_x___x(parts[0]);
                    }
                    catch (FormatException exception)
                    {
                        Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("²m|ptvB\rsn\u000B\rp>0E\u000E\u0001\u001Bèæµ¹²ðãýì\u0087\u008F\u009Aø\u009B¶£µ×HrctrqOP\\^$!1{XI", "") + exception.Message, Array.Empty<object>()), 139);

                        return _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx._x_x_x__xxx_x__x____xxxx;
                    }

                    return _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx._x_xxxx_x___xxxxxx_xxx_;
                }
            }

            return _xx_xxxx___xx_x____xxx_.___x_x__xx__x_x_x_x___xx._xx___x_xxxxx___xxxx_xx;
        }

        //-----------------------------------------------------------------------------------
        public static string NormalizeNoteContent(string content)
        {
            try
            {
                if (string.IsNullOrEmpty(content))
                    return "";

                if (content.IndexOf(_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xx___xx__xx___xx_____x_) == 0)
                    return content;

                var start = content.IndexOf(Unscramble("", ".\u00A0ÃÈ@K"));
                if (start == -1)
                    return content;

                // The fixed offset of 6 moves start past the matched opening delimiter. If the
                // last closing delimiter lies before that point, Substring throws, and the catch
                // below returns the input unchanged.
                start += 6;
                var end = content.LastIndexOf(Unscramble("_E\u0013\u0017\u001Bÿ³", "£òXt)\u0092\u0003JíûfÀ"));
                if (end == -1)
                    return content;

                content = _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xx___xx__xx___xx_____x_ + "\n" + content.Substring(start, end - start).Trim();
                content = content.Replace(Unscramble("õñúó\u0091\u0084\u009C\u008FeadU\u007FVIfh\rebh\r\u0001\u0019\u0001\u0016îæâ×îÂÃß\u0098ñ©¹±¨Í", ">!\u000E\\½ÜÉº\u001D"), _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx.__xxx_x___x_x_x___xx_x + Unscramble("f", "[\u0019\u0086Ný\r"));

                return content;
            }
            catch(Exception)
            {
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("kGN,8q-/\u0002\u000C\0\u0012ìî°ùñÑÉÀ\u009A§§½»¼\u0090ÇÒ\u008Bd|zdsMEU\u0019%?'&(\n\u0004\u0016X\u0011éùñè\u0082ÏßÅÓ¤¸", ""), Array.Empty<object>()), 181); 

                return content;
            }
        }

        //-----------------------------------------------------------------------------------
        public static Guid GetSystemTopicId(Guid brainId)
        {
            // CreateSystemTopic sets the topic's Id from this method, from brainId and a fixed
            // string.
            return _xx_xx_xx_xxxx_x___xx__._x_xxxxx_x__x__xxxx_xxx(brainId, Unscramble("R`~CvJYTR5\u0001+", "7¦»h\n|"));
        }

        //-----------------------------------------------------------------------------------
        public static _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x CreateSystemTopic(Guid brainId)
        {
            // The returned topic is tied to brainId and marked System. Each call builds a new
            // object.
            var topic = _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x.__x_xx__xxxxx_x__xx_x_x_(Unscramble("bP.)+1", ""));
            topic.Id = GetSystemTopicId(brainId);
            topic.BrainId = brainId;
            topic.Kind = _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.System;
            return topic;
        }

        //-----------------------------------------------------------------------------------
        public static Guid GetDefaultTopicId(Guid brainId)
        {
            // CreateDefaultTopic sets its topic's Id from this method, using a different fixed
            // string than GetSystemTopicId.
            return _xx_xx_xx_xxxx_x___xx__._x_xxxxx_x__x__xxxx_xxx(brainId, Unscramble("ÄàéÈÆÀÐØ\u0082¾¥¹¼\u008E\u0080\u0091\u0095wyEppSJ\\O\u000B-", "íuEâ\u008D{<ö\u00A0T"));
        }

        //-----------------------------------------------------------------------------------
        public static _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x CreateDefaultTopic(Guid brainId)
        {
            // Unlike the system topic, the name goes through GetText and the kind is Normal.
            var topic = _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x.__x_xx__xxxxx_x__xx_x_x_(_x_x_xx___xxx_x_x_x___.GetText(Unscramble(">\u0013õãáî\u008FçÝÆÕ¥¥·½¡\u0093\u009A\u0094\u009FlfwwTTz]S6-9,\u0011\u0007\0\u0011", "")));
            topic.Id = GetDefaultTopicId(brainId);
            topic.BrainId = brainId;
            topic.Kind = _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Normal;
            return topic;
        }

        //-----------------------------------------------------------------------------------
        public static _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__ GetFileState(string path)
        {
            try
            {
                // File.Open with only a FileMode asks for read/write access with no sharing, so
                // any other open handle or a read-only file makes it fail. The handle is closed at
                // once.
                using (File.Open(path, FileMode.Open)) { }
            }
            catch (IOException exception)
            {
                // The mask keeps the low 16 bits of HResult. For example, 0x80070020 masks to 32,
                // which maps to Locked. Any other IOException leaves this catch without returning,
                // so the method reports Ready.
                var errorCode = exception.HResult & ((1 << 16) - 1);
                if (errorCode == 32 || errorCode == 33)
                {
                    return _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.Locked;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.ReadOnly;
            }
            catch (Exception)
            {
                return _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.UnknownNotReady;
            }

            return _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.Ready;
        }

        //-----------------------------------------------------------------------------------
        public static _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__ GetDirectoryState(string directory, out string blockingPath)
        {
            var files = Directory.GetFiles(directory).ToList();
            var directories = Directory.GetDirectories(directory).ToList();

            foreach(var file in files)
            {
                var fileState = GetFileState(file);

                if (fileState != _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.Ready)
                {
                    blockingPath = file;
                    return fileState;
                }
            }

            foreach (var subdirectory in directories)
            {
                var directoryState = GetDirectoryState(subdirectory, out blockingPath);

                if (directoryState != _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.Ready)                
                    return directoryState;                
            }

            blockingPath = null;
            return _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.Ready;
        }

        //-----------------------------------------------------------------------------------
        public static string TogglePlural(string word, out string commonPrefix)
        {
            // Words shorter than two characters are returned as is, with the whole word as the
            // prefix.
            if (word.Length < 2)
            {
                commonPrefix = word;
                return word;
            }

            try
            {
                string result;
                // Pluralize.NET decides the direction: plural input is singularised, anything else
                // is pluralised. If "cats" toggles to "cat", commonPrefix is "cat".
                if (WordPluralizer.IsPlural(word))
                {
                    result = WordPluralizer.Singularize(word);
                }
                else
                {
                    result = WordPluralizer.Pluralize(word);
                }

                commonPrefix = CommonPrefix(word, result);

                return result;

            }
            catch(Exception exception)
            {
                // Any failure in the library is logged with the word and message, and the input is
                // returned unchanged as both result and prefix.
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("qC!, #7\n\u0002S\u001BõüêûíÐÂÜÞà³¡õ»\u0086\u009EÑ\u0088lr|tp\u000CYXVX3!5)B\u001F\u0015\u0005\rìãýºÇÇÝ\u0096\u009A", "") + word + Unscramble("FHBV", "") + exception.Message, Array.Empty<object>()), 279);

                commonPrefix = word;
                return word;
            }
        }

        /// <summary>
        /// Compares characters one by one by exact value and stops at the first difference or at
        /// the end of the shorter string. "mouse" and "mice" give "m", and an empty string gives
        /// "".
        /// </summary>
        public static string CommonPrefix(string first, string second)
        {
            StringBuilder prefix = new StringBuilder();

            for(int index = 0; index < first.Length && index < second.Length; index++)
            {
                if (first[index] != second[index])
                    break;

                prefix.Append(first[index]);
            }

            return prefix.ToString();
        }

        /// <summary>
        /// A single shared Pluralizer instance serves every TogglePlural call.
        /// </summary>
        private static IPluralize WordPluralizer = new Pluralizer();
    }

    /// <summary>
    /// Event data wrapping one item. The item is set only by the constructor and cannot be replaced
    /// afterwards.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        public __x___xxxx_x_xxxx_xxx__ Item { get; }

        public ItemEventArgs(__x___xxxx_x_xxxx_xxx__ item)
        {
            Item = item;
        }
    }
}
