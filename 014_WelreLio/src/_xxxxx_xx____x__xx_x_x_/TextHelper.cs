/*
 * Text utilities: ToSingleLine flattens and caps text, Truncate cuts a file name to a length, and
 * ToTitleCase capitalizes words while leaving listed exclusion words unchanged in the middle of a
 * phrase. The exclusion list is read once from an embedded manifest resource the first time
 * ToTitleCase gets past its early return. It is then cached in a static field for all later calls.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public class TextHelper
    {
        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("®jlRe\u007FLB\u001Dy.:*x\u0013\u0005\u0006\u001B\u0017çÏëùìÆØ", "ú³\u009F¬ÝP"));

        /// <summary>
        /// Newlines and tabs become spaces before trimming. Text still longer than 1024 characters
        /// after trimming is logged and cut to its first 1024 characters. A null argument throws
        /// NullReferenceException at the first Replace.
        /// </summary>
        public static string ToSingleLine(string text)
        {
            text = text.Replace('\n', ' ');
            text = text.Replace('\t', ' ');
            text = text.Trim();
            if (text.Length > 1024)
            {
                Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode(".÷ããõÒÍË\u0096Ó¥¦·ù\u0085\u009F\u008D\u0090\u0099`nv9MFV\u0015P&$6,7HM2\tíçäòðÁ\u008CÀÒ®½£²ý\u008C\u008A\u0084\u009C!knczL_\u0012M(.={", "WÔÐ\u0081Ý/\n\u0082x°"), Array.Empty<object>()), 26);
                text = text.Substring(0, 1024);
            }

            return text;
        }

        /// <summary>
        /// With keepExtension, the extension is kept whole and the part before it is shortened to
        /// fit. For example, "report.docx" with maxLength 8 keeps ".docx" (5 characters) plus the
        /// first 3 characters, giving "rep.docx". Without keepExtension, a maxLength larger than
        /// the name makes Substring throw ArgumentOutOfRangeException; with it, a maxLength below
        /// the extension's length does.
        /// </summary>
        public static string Truncate(string fileName, int maxLength, bool keepExtension)
        {
            string finalTruncated;
            if (keepExtension)
            {
                string extension = Path.GetExtension(fileName);
                finalTruncated = fileName.Substring(0, maxLength - extension.Length) + extension;
            }
            else
            {
                finalTruncated = fileName.Substring(0, maxLength);
            }
            return finalTruncated;
        }

        public static string ToTitleCase(string text)
        {
            // Text that already contains an uppercase letter, so that its ToLower form differs, is
            // returned unchanged; only all-lowercase input is title-cased.
            if (!text.ToLower().Equals(text)) return text;
            var words = text.Split(' ');

            // The list is loaded lazily, only once. If no resource matches, it stays empty but
            // non-null, so loading is not retried and no word is excluded.
            if (_excludedWords == null)
            {
                _excludedWords = new List<string>();

                string txtData = "";
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();

                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    // Only resources whose names end with the decoded suffix are read. The loop
                    // stops at the first such resource with non-empty content and moves on past
                    // empty ones.
                    if (resourceName.EndsWith(Decode("", "ÛmÍ¿ÝÞ")))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            if (stream != null)
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    txtData = reader.ReadToEnd();
                                }
                            }
                        }

                        if (txtData != "")
                        {
                            break;
                        }
                    }
                }

                string[] txtLines = txtData.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < txtLines.Length; i++)
                {
                    // Trimming removes the carriage return that remains when Windows line endings
                    // are split on '\n' alone.
                    txtLines[i] = txtLines[i].Trim();
                }

                foreach (string line in txtLines)
                {
                    // Lines that start with the decoded prefix are skipped; every other line can
                    // add several space-separated words to the list.
                    if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(Decode("ª³", "")))
                    {
                        _excludedWords.AddRange(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }


            var completeWord = "";
            for (int i = 0; i < words.Length; i++)
            {
                var word = words[i];

                var excluded = false;
                // Only words that are neither first nor last can be excluded, and the comparison
                // is exact and case-sensitive. With "of" and "the" in the list, "the lord of the
                // rings" becomes "The Lord of the Rings".
                if (i != 0 && i < words.Length - 1)
                {
                    for (var idx = 0; idx < _excludedWords.Count; idx++)
                    {
                        if (_excludedWords[idx].Equals(word))
                        {
                            excluded = true;
                            break;
                        }
                    }
                }

                // Empty pieces produced by runs of spaces are dropped rather than appended.
                if (word.Length > 0)
                {
                    if (!excluded)
                    {
                        word = char.ToUpper(word[0]) + word.Substring(1);
                    }

                    completeWord += word + Decode("\u001E", "");
                }
            }

            return completeWord.Trim();
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = value.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
                charArray[i] = (char)(charArray[i] ^ ((seed + i * 7) % 255));
            return new string(charArray);
        }


        /// <summary>
        /// Shared by all calls; null means the list has not been loaded yet.
        /// </summary>
        private static List<string> _excludedWords = null;
    }
}
