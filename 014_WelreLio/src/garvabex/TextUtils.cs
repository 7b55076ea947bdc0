/*
 * Text helpers for display names: NormalizeSingleLine flattens and caps a string, Truncate
 * shortens a name to a fixed length, optionally keeping its extension, and ToTitleCase capitalizes
 * all-lowercase text. ToTitleCase loads its list of words to keep lowercase from an embedded
 * resource on first use and caches it in a static field. DecodeString yields the logger name,
 * resource name and separators.
 */
using _xx_xxxx_x_x__xxxxx_;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
namespace WelreLio.garvabex
{
    public class TextUtils
    {
        private static readonly ILogger Logger = ___x__xx_x_____x__x_x.GetLogger(DecodeString("", "\u0016Zjt~\u001Eýìç"));
        public static string NormalizeSingleLine(string text)
        {
            // Only '\n' and '\t' are replaced, so '\r' and other control characters stay in the
            // text.
            text = text.Replace('\n', ' ');
            text = text.Replace('\t', ' ');
            text = text.Trim();
            // Text over 1024 characters after trimming is logged and cut to exactly 1024
            // characters.
            if (text.Length > 1024)
            {
                Logger._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("eN,:>+:\u0002M\u001A\u001Aïì°òæÆÉÖÞ¤¬ï»¼\u009CË\u009E\u009Coo{~3\u0004m@V.3+;8C\u0019\u0019\u0017\nêé´óÃßÕ\u0097Ý¤¹´²\u0095È\u009B\u009E\u0094v\"", "\u000FôÄl0h¥"), Array.Empty<object>()), 26);
                text = text.Substring(0, 1024);
            }
            return text;
        }
        /// <summary>
        /// Substring throws ArgumentOutOfRangeException if maxLength exceeds the name's length or,
        /// with keepExtension, is smaller than the extension's length.
        /// </summary>
        public static string Truncate(string name, int maxLength, bool keepExtension)
        {
            if (keepExtension)
            {
                string s = Path.GetExtension(name);
                // The extension includes its dot. For example, "report.txt" with a maxLength of 6
                // keeps ".txt" and two leading characters, giving "re.txt".
                return name.Substring(0, maxLength - s.Length) + s;
            }
            return name.Substring(0, maxLength);
        }
        /// <summary>
        /// Null means not loaded yet. After one load it stays non-null even when no resource was
        /// found, so the resource is never searched again.
        /// </summary>
        private static List<string> lowercaseWords = null;
        public static string ToTitleCase(string text)
        {
            // Text with any uppercase letter is returned as it is, on the assumption that it is
            // already cased.
            if (!text.ToLower().Equals(text))
            {
                return text;
            }
            string[] words = text.Split(' ');
            if (lowercaseWords == null)
            {
                lowercaseWords = new List<string>();
                string resourceText = "";
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                string[] manifestResourceNames = executingAssembly.GetManifestResourceNames();
                foreach (string resourceName in manifestResourceNames)
                {
                    if (resourceName.EndsWith(DecodeString("", "\u00A0\u00A0`\u0011ì,¹ã")))
                    {
                        using Stream stream = executingAssembly.GetManifestResourceStream(resourceName);
                        if (stream != null)
                        {
                            using StreamReader streamReader = new StreamReader(stream);
                            resourceText = streamReader.ReadToEnd();
                        }
                        // The search stops at the first matching resource with non-empty text; an
                        // empty match lets the search go on to later resources.
                        if (!(resourceText == ""))
                        {
                            break;
                        }
                    }
                }
                string[] lines = resourceText.Split(new char[1] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < lines.Length; j++)
                {
                    lines[j] = lines[j].Trim();
                }
                foreach (string line in lines)
                {
                    // Blank lines, and lines that start with the decoded prefix, are skipped.
                    // Every other line may hold several space-separated words.
                    if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(DecodeString("\u008E\u0097", "")))
                    {
                        lowercaseWords.AddRange(line.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            string result = "";
            for (int j = 0; j < words.Length; j++)
            {
                string word = words[j];
                bool keepLowercase = false;
                // The first and last words are always capitalized. If the list holds "of", then
                // the middle word of "war of worlds" stays lowercase, while the other two become
                // "War" and "Worlds".
                if (j != 0 && j < words.Length - 1)
                {
                    for (int k = 0; k < lowercaseWords.Count; k++)
                    {
                        if (lowercaseWords[k].Equals(word))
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
                        word = char.ToUpper(word[0]) + word.Substring(1);
                    }
                    // Each word is followed by a decoded separator, and the final Trim removes the
                    // trailing one when it is whitespace.
                    result = result + word + DecodeString("L", "Ð|\u00ADq³çg/ÉÞ");
                }
            }
            return result.Trim();
        }
        private static string DecodeString(string value, string key)
        {
            // Same decoding as in LinkRewriter: the mask for index i is (sum of the first four key
            // characters, truncated to char, plus i * 7) % 255.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
