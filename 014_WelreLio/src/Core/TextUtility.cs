/*
 * Text helpers for flattening, shortening and title-casing strings. On first use, ToTitleCase
 * fills a shared word list from an embedded resource and keeps it for the rest of the process; the
 * other methods hold no state. Fixed strings come from the same XOR decoder the other classes use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio.Sys.Logs;

namespace WelreLio.Core
{
    public class TextUtility
    {
        /// <summary>
        /// Newlines and tabs become spaces while carriage returns inside the text are kept. The
        /// text is then trimmed and cut to 1024 characters with a warning, so 1500 characters after
        /// trimming leave the first 1024. Null input throws.
        /// </summary>
        public static string ToSingleLine(string text)
        {
            text = text.Replace('\n', ' ');
            text = text.Replace('\t', ' ');
            text = text.Trim();
            if (text.Length > 1024)
            {
                TextUtility._logger.Warning(LoggerMessage.Define(TextUtility.DecodeString("", "\u0081|1:\u0099Ò'ª"), Array.Empty<object>()), 26);
                text = text.Substring(0, 1024);
            }
            return text;
        }
        /// <summary>
        /// With keepExtension, the stem is cut so that stem plus extension is maxLength long:
        /// "report.final.docx" with 10 gives "repor.docx". Substring throws
        /// ArgumentOutOfRangeException when the length it asks for is negative or exceeds the name,
        /// for example any name shorter than maxLength without keepExtension.
        /// </summary>
        public static string TruncateName(string name, int maxLength, bool keepExtension)
        {
            string result;
            if (keepExtension)
            {
                string extension = Path.GetExtension(name);
                result = name.Substring(0, maxLength - extension.Length) + extension;
            }
            else
            {
                result = name.Substring(0, maxLength);
            }
            return result;
        }
        public static string ToTitleCase(string text)
        {
            // Only all-lowercase text is changed; text with any uppercase letter is returned as
            // given.
            if (!text.ToLower().Equals(text))
            {
                return text;
            }
            string[] words = text.Split(' ', StringSplitOptions.None);
            string result;
            // The list is loaded once. If no resource matches, it stays empty but non-null, so it
            // is never reloaded and every word is capitalised.
            if (TextUtility._lowercaseWords == null)
            {
                TextUtility._lowercaseWords = new List<string>();
                string content = "";
                Assembly assembly = Assembly.GetExecutingAssembly();
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    if (resourceName.EndsWith(TextUtility.DecodeString("\u0006(\u000C\u001A&\u0017\râþºïÚÝ", "9-\u0013ÛLù")))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            if (stream != null)
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    content = reader.ReadToEnd();
                                }
                            }
                        }
                        // Stops at the first matching resource that has content, skipping empty
                        // ones.
                        if (content != "")
                        {
                            break;
                        }
                    }
                }
                // Trimming each line removes a trailing carriage return. Blank lines and lines
                // starting with a decoded marker are ignored, and each remaining line may hold
                // several space-separated words.
                string[] lines = content.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = lines[i].Trim();
                }
                foreach (string line in lines)
                {
                    if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(TextUtility.DecodeString("£¤", "_\u009B,Yð")))
                    {
                        TextUtility._lowercaseWords.AddRange(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            result = "";
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                bool isLowercaseWord = false;
                // The first and last split elements are always capitalised. Text ending in a space
                // leaves an empty last element, so its real final word counts as a middle word.
                // Matching against the list is ordinal and case-sensitive.
                if (i != 0 && i < words.Length - 1)
                {
                    for (int j = 0; j < TextUtility._lowercaseWords.Count; j++)
                    {
                        if (TextUtility._lowercaseWords[j].Equals(word))
                        {
                            isLowercaseWord = true;
                            break;
                        }
                    }
                }
                // Empty elements from repeated spaces are dropped, and each kept word gets a
                // decoded separator. With "of" and "the" in the list, "the lord of the rings"
                // keeps "of" and the second "the" lowercase.
                if (word.Length > 0)
                {
                    if (!isLowercaseWord)
                    {
                        word = string.Concat(char.ToUpper(word[0]).ToString(), word.Substring(1));
                    }
                    result = result + word + TextUtility.DecodeString("ú", "T|+Þq");
                }
            }
            return result.Trim();
        }
        /// <summary>
        /// Uses the same XOR scheme as the other DecodeString copies; only the key's first four
        /// characters matter.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(TextUtility.DecodeString("", ",»\u008FGÂ\u008AUw¢Â\u001B"));
        private static List<string> _lowercaseWords = null;
    }
}
