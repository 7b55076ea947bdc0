/*
 * Provides static text helpers: CleanText flattens and caps free text, Shorten cuts a file name to
 * a fixed length, and ToTitleCase capitalizes an all-lowercase title. ToTitleCase loads a word
 * list from an embedded assembly resource on first use and caches it in a static field, so later
 * calls skip the resource read. Short literals, such as log messages, resource suffixes and
 * separators, are stored encoded and turned back into text at runtime by the private DecodeString
 * XOR routine.
 */
namespace WelreLio.Core
{
    using System;

    using WelreLio.Sys.Logging;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;

    public class Helper 
    {
        private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("", ""));

        /// <summary>
        /// Stays null until the first ToTitleCase call that gets past the uppercase check; it is
        /// then filled once and reused for the rest of the process.
        /// </summary>
        private static List<string> _lowercaseWords = null;

        /// <summary>
        /// Replaces every newline and tab with a space and trims both ends, then keeps at most 1024
        /// characters and logs a warning when it cuts. Carriage returns are not replaced, so
        /// "a\r\nb" becomes "a\r b".
        /// </summary>
        public static string CleanText(String text)
        {
            text = text.Replace('\n', ' ');
            text = text.Replace('\t', ' ');
            text = text.Trim();

            if (text.Length > 1024)
            {
                _logger.Warn(LogFormatter.Format(DecodeString("1\u001A\0\u0006\u0012÷îö¹ÎÆÃÐ\u009C¦²²½º\u0082\u0088\u0090Ûnki8sCCSO*gp\u0011,\n\u0002\u0007\u001Fïì¯åõËÞÞÝà¯¯£¹Ã\u0089\u0090\u008Dgoz5hKCB\u0016", "tXà³p\u0008~")));
                text = text.Substring(0, 1024);
            }
            return text;
        }

        /// <summary>
        /// Returns exactly maxLength characters. With keepExtension the extension from
        /// Path.GetExtension counts toward that budget: "report.pdf" with 8 gives "repo" + ".pdf" =
        /// "repo.pdf". fileName must be at least maxLength long, and maxLength must be at least the
        /// extension length; otherwise Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string Shorten(string fileName, int maxLength, bool keepExtension)
        {
            string result = "";

            if (keepExtension)
            {
                string ext = Path.GetExtension(fileName);
                result = fileName.Substring(0, maxLength - ext.Length) + ext;
            }
            else
            {
                result = fileName.Substring(0, maxLength);
            }
            return result;
        }

        public static string ToTitleCase(string title)
        {
            // An uppercase letter anywhere means the title already has its own casing, so it is
            // returned unchanged.
            if (!title.ToLower().Equals(title))
            {
                return title;
            }
            String[] words = title.Split(new char[] { ' ' });

            if (_lowercaseWords == null)
            {
                _lowercaseWords = new List<String>();
                string text = "";

                Assembly assembly = Assembly.GetExecutingAssembly();

                // Reads the first resource whose name ends with the decoded suffix and has
                // non-empty content; later matching resources are ignored.
                foreach (String str1 in assembly.GetManifestResourceNames()) 
                {
                    if (str1.EndsWith(DecodeString("5\u0019\u001B\u000BÕæâóí\u008BØËÎ", "@ïïF\u000FÚ\"ø4Ü")))
                    {
                        using (System.IO.Stream stream1 = assembly.GetManifestResourceStream(str1)) {
                            if (stream1 != null)
                            {
                                using (System.IO.StreamReader reader1 = new System.IO.StreamReader(stream1))
                                {
                                    text = reader1.ReadToEnd();
                                }
                            }
                        }

                        if (text != "")
                        {
                            break;
                        }
                    }
                }
                
                // Empty lines are dropped and the rest are trimmed, which also removes a trailing
                // '\r'. Lines that start with the decoded prefix are skipped, and each
                // space-separated token on the remaining lines becomes a list entry.
                String[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = lines[i].Trim();

                }

                foreach (String line in lines)
                {
                    if (!String.IsNullOrWhiteSpace(line) && !line.StartsWith(DecodeString("\u0098á", "")))
                    {
                        _lowercaseWords.AddRange(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }

            }

            String neu2 = "";

            for (int i = 0; i < words.Length; i++)
            {
                String word = words[i];

                bool keepLowercase = false;

                // erstes und letztes Wort immer groß schreiben wenn nötig
                // aber auch schlau sein wenn einer groß geschrieben hat
                if (i != 0 && i < words.Length - 1)
                {
                    // Only middle words are looked up, with an exact, case-sensitive match. "war
                    // of the worlds" becomes "War of the Worlds" if "of" and "the" are in the
                    // list.
                    for (int ii = 0; ii < _lowercaseWords.Count; ii++)
                    {
                        if (_lowercaseWords[ii].Equals(word))
                        {
                            keepLowercase = true;
                            break;
                        }
                    }
                }


                // manchmal sind da auch mehrere Leerzeichen
                if (word.Length > 0)
                {
                    if (!keepLowercase)
                    {
                        // first letter caps 
                        word = Char.ToUpper(word[0]) + word.Substring(1);
                    }
                    neu2 = neu2 + word + DecodeString("æ", "");
                }
            }
            return neu2.Trim();
        }

        /// <summary>
        /// Adds up the first four key characters into a mask, then XORs each character with (mask +
        /// 7·i) % 255, where i is its index (% binds tighter than ^). Running it again with the
        /// same key restores the input.
        /// </summary>
        private static string DecodeString(string input, string key)
        {
            char mask = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = input.ToCharArray();

            for (Int32 i = 0; i < chars.Length; i++)
            { // dieser Code ist auch sein Decoder
                chars[i] = (char)(chars[i] ^ (mask + (i * 7)) % 255);
            }
            return new String(chars);
        }
    }
}
