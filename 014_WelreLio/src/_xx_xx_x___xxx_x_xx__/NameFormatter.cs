/*
 * Normalises and shortens names and applies title case to all-lowercase text. CleanName flattens
 * newlines and tabs and caps the length at 1024 chars. Truncate cuts a name to a fixed length and
 * can keep the extension. ToTitleCase capitalises words except middle words found in a list read
 * from an embedded resource. That list is loaded on the first call and kept in a static field for
 * later calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public class NameFormatter
    {
        private static readonly ILogger Logger =
            _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(
                Decode("",
                    ""));

        /// <summary>
        /// Stays null until ToTitleCase first runs. After that it holds the loaded words, which may
        /// be none if no resource matched.
        /// </summary>
        private static List<string> _lowercaseWords = null;

        /// <summary>
        /// Throws NullReferenceException on a null name. Carriage returns are not replaced, though
        /// Trim removes them at either end.
        /// </summary>
        public static string CleanName(string name)
        {
            name = name.Replace('\n', ' ');

            name = name.Replace('\t', ' ');

            name = name.Trim();

            // A longer name is logged and cut to its first 1024 chars.
            if (name.Length > 1024)
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        Decode("", ""), 
                        Array.Empty<object>()),  26);

                name =
                    name.Substring(0, 1024);
            }

            return
                name;
        }

        /// <summary>
        /// Example with keepExtension: "report.txt" and maxLength 8 gives "repo" + ".txt".
        /// Substring throws ArgumentOutOfRangeException unless the name is at least maxLength long
        /// and maxLength is at least the extension's length.
        /// </summary>
        public static string Truncate(
            string name, int maxLength, 
            bool keepExtension)
        {
            string truncated;

            if (keepExtension)
            {
                var extension = Path.GetExtension(name);

                truncated =
                    name.Substring(0, maxLength - extension.Length) 
                    + extension;
            }
            else
            {
                truncated =
                    name.Substring(0, maxLength);
            }

            return
                truncated;
        }

        public static string ToTitleCase(
            string text
        )
        {
            // Text with any character that ToLower changes is returned untouched, so only
            // all-lowercase input is recased.
            if (text.ToLower().Equals(text) == false)
                return
                    text;

            var words = 
                text.Split(' ');

            if (_lowercaseWords == null)
            {
                _lowercaseWords = new List<string>();

                var wordList = "";

                var assembly = Assembly.GetExecutingAssembly();

                // The first resource whose name ends with the decoded suffix and yields non-empty
                // content is used. A resource that yields empty content leads on to the next one.
                foreach (var resourceName in assembly.GetManifestResourceNames())
                    if (resourceName.EndsWith(Decode("", "")))
                    {
                        using var stream = assembly.GetManifestResourceStream(resourceName);

                        if (stream != null)
                        {
                            using var reader = new StreamReader(stream);

                            wordList = reader.ReadToEnd();
                        }

                        if (wordList != "")
                            break;
                    }

                var lines = wordList.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                for (var lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                    lines[lineIndex] = lines[lineIndex].Trim();

                // Blank lines and lines beginning with the decoded prefix are skipped. Any other
                // line may hold several space-separated words.
                foreach (var line in lines)
                    if (string.IsNullOrWhiteSpace(line) == false
                        && line.StartsWith(Decode("ÄÍ", "")) == false)
                        _lowercaseWords.AddRange(
                            line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }

            var result = "";

            // With "of" and "the" in the list, "the lord of the rings" yields the words The, Lord,
            // of, the, Rings.
            for (var wordIndex = 0; wordIndex < words.Length; wordIndex++)
            {
                var word = words[wordIndex];

                var keepLowercase = false;

                // The first and last words are always capitalised. Only the words in between are
                // checked, with an exact case-sensitive match.
                if (wordIndex != 0 
                    && wordIndex < words.Length - 1)
                {
                    for (var listIndex = 0; listIndex < _lowercaseWords.Count; listIndex++)
                        if (_lowercaseWords[listIndex].Equals(word))
                        {
                            keepLowercase = true;
                            break;
                        }
                }

                // Empty entries from repeated spaces are dropped, so runs of spaces do not reach
                // the result.
                if (word.Length <= 0) continue;
                
                if (keepLowercase == false)
                    word = char.ToUpper(word[0]) +
                                      word.Substring(1);

                // Words are joined with a decoded separator, and the result is trimmed before it
                // is returned.
                result +=
                    word + Decode("Â", "");
            }

            return
                result.Trim();
        }

        private static string Decode(
            string text,
            string key
        )
        {
            var seed = (char)(
                key[0] + key[1] +
                key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0;
                 index < chars.Length;
                 index++)
                chars[index] =
                    (char)(chars[index] ^ (seed + index * 7) % 255);

            return
                new string(chars);
        }
    }
}
