/*
 * Provides text helpers for messages, file names and titles. NormalizeMessage flattens a message
 * to one line and caps it at 1024 characters, logging when it cuts text. TruncateFileName shortens
 * a name, optionally keeping its extension. ToTitleCase capitalises an all-lowercase phrase. It
 * leaves some inner words lowercase, using a word list read once from an embedded resource and
 * cached in a static field. Literal strings come from DecodeText, which works the same way as in
 * LinkRewriter.
 */
using System;
using System.Collections.Generic;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class TextHelper
    {
        private static readonly ILogger logger = __x__x____x_x__x__x_xx_x.GetLogger(DecodeText("º\u009D\u0099FyspN\tmZN&d\u001F92\u000F\u0003\u00133çåàòì", "\néØ\"0í¥±"));
        public static string NormalizeMessage(string message)
        {
            // Only '\n' and '\t' become spaces. Carriage returns and other whitespace stay in the
            // message.
            message = message.Replace('\n', ' ');
            message = message.Replace('\t', ' ');
            message = message.Trim();
            if (message.Length > 1024)
            {
                logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeText("eN,:>+:\u0002M\u001A\u001Aïì°òæÆÉÖÞ¤¬ï»¼\u009CË\u009E\u009Coo{~3\u0004m@V.3+;8C\u0019\u0019\u0017\nêé´óÃßÕ\u0097Ý¤¹´²\u0095È\u009B\u009E\u0094v\"", "R`r\u0010d\u0090"), Array.Empty<object>()));
                // Trimming happens before the cut, so the 1024-character result can still end in
                // whitespace.
                message = message.Substring(0, 1024);
            }
            return message;
        }
        /// <summary>
        /// fileName must be at least maxLength characters long, or Substring throws. For example,
        /// "report.pdf" with a maxLength of 8 and keepExtension set takes the 4-character extension
        /// ".pdf" and gives "repo" + ".pdf" = "repo.pdf".
        /// </summary>
        public static string TruncateFileName(string fileName, int maxLength, bool keepExtension)
        {
            if (keepExtension)
            {
                string extension = System.IO.Path.GetExtension(fileName);
                return fileName.Substring(0, maxLength - extension.Length) + extension;
            }
            else
            {
                return fileName.Substring(0, maxLength);
            }
        }
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        private static List<string> lowercaseWords = null;
        public static string ToTitleCase(string text)
        {
            // Text that contains any uppercase letter is returned untouched, so existing
            // capitalisation is never overwritten.
            if (!text.ToLower().Equals(text))
            {
                return text;
            }
            string[] words = text.Split(' ');
            // The list is filled only on the first call. When no resource matches, it stays empty
            // but non-null, so the lookup is never retried.
            if (lowercaseWords == null)
            {
                lowercaseWords = new List<string>();
                string fileContent = "";
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    if (resourceName.EndsWith(DecodeText("/÷åáÏðÔÉÇ\u0095¶±¤", "3°n*Ñ\u00976Ì\u0083")))
                    {
                        using (System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            if (stream != null)
                            {
                                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                                {
                                    fileContent = reader.ReadToEnd();
                                }
                            }
                        }
                        // The first matching resource with any content wins, and later matches are
                        // not read.
                        if (fileContent != "")
                        {
                            break;
                        }
                    }
                }
                string[] lines = fileContent.Split(new[] { '\n' },
                                   System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = lines[i].Trim();
                }
                foreach (string line in lines)
                {
                    // Blank lines and lines that start with a decoded marker are skipped. Every
                    // other line may hold several space-separated words.
                    if (!System.String.IsNullOrWhiteSpace(line) && !line.StartsWith(DecodeText("ÊÓ", "")))
                    {
                        lowercaseWords.AddRange(line.Split(new[] { ' ' },
                                          System.StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            string result = "";
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                bool keepLowercase = false;
                // The first and last words are always capitalised, and only inner words are
                // checked against the list. For example, if the list held "of" and "the", "the
                // lord of the rings" would give The, Lord, of, the, Rings.
                if (i != 0 && i < words.Length - 1)
                {
                    for (int j = 0; j < lowercaseWords.Count; j++)
                    {
                        if (lowercaseWords[j].Equals(word))
                        {
                            keepLowercase = true;
                            break;
                        }
                    }
                }
                // Empty entries from repeated spaces are dropped, so runs of spaces collapse.
                if (word.Length > 0)
                {
                    if (!keepLowercase)
                    {
                        word = System.Char.ToUpper(word[0])
                            + word.Substring(1);
                    }
                    // Each word is followed by a decoded separator, and the final Trim removes
                    // whitespace left at either end.
                    result += word + DecodeText("µ", "y2õóÓ\u0006Ä'ûÝÈW\u0082");
                }
            }
            return result.Trim();
        }
        public TextHelper()
        {
        }
    }
}
