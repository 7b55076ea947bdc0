/*
 * Tidies names: GetCleanSourceName capitalises all-lowercase names but keeps listed words
 * lowercase when they fall inside the name. Forwards flattens newlines and tabs, trims, and caps
 * the length at 1024. GetCleanFileNameWithOptionalExtension cuts a name to a maximum length,
 * optionally keeping its extension. The word list is read from an embedded resource the first time
 * GetCleanSourceName passes its lowercase check, then kept in a static field shared by all later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using WelreLio.SysV2.Diagnostics;

namespace WelreLio.Core
{
    public class SourceTypePathCleaner
    {
        private static readonly ILogger logger = WelreLio.SysV2.Diagnostics.Logger.GetLogger(
            Setup("^y}]TL]Ul\n?%;K\"\u0012\u0017èæèÞøÈÛ×Ë", "Ö-\u001AëYaýx\u0086¥cWS")
        );

        /// <summary>
        /// This stays null until the first load. After that it is never rebuilt, even if the
        /// resource gave no words.
        /// </summary>
        private static List<string> allowedLowerCaseRegs = null;

        /// <summary>
        /// Clean the name of the source type
        /// An all lower case name gets each word capitalised,
        /// except inner words found in the allowed lower case list.
        /// </summary>
        /// <param name="sourceTypeName">Source type name to clean.</param>
        public static string GetCleanSourceName(string sourceTypeName)
        {
            // Uses culture-sensitive ToLower: if lowercasing changes any character, the input is
            // returned unchanged, e.g. "Annual report".
            if (!sourceTypeName.ToLower().Equals(sourceTypeName))
            {
                //if the name already has upper case characters then leave as is
                return sourceTypeName;
            }

            // Splitting on single spaces keeps empty entries for runs of spaces. These are dropped
            // below, so "a  b" becomes "A B" before the final trim.
            var parts = sourceTypeName.Split(' ');
            string result = string.Empty;

            if (allowedLowerCaseRegs == null)
            {
                allowedLowerCaseRegs = new List<string>();
                string regContent = "";
                Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                string[] files = thisExe.GetManifestResourceNames();
                foreach (string file in files)
                {
                    // The first matching resource that yields non-empty text is used and the
                    // search stops; a match that yields empty text lets the search continue.
                    if (file.EndsWith(Setup("榬簵隈Ꚇʚϊ䆽тࠎƠࠓ΄胦", "LImX\u0015\"x£\"÷\u0095\u0011i¦")))
                    {
                        using Stream stream = thisExe.GetManifestResourceStream(file);
                        if (stream is not null)
                        {
                            using var reader = new StreamReader(stream);
                            regContent = reader.ReadToEnd();
                        }

                        if (regContent != "")
                        {
                            break;
                        }
                    }
                }

                // Splitting on '\n' and then trimming also strips the '\r' of CRLF line endings.
                string[] lines = regContent.Split(
                    new[] { '\n' },
                    StringSplitOptions.RemoveEmptyEntries
                );
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = lines[i].Trim();
                }

                foreach (string l in lines)
                {
                    // Lines beginning with a marker built by Setup are skipped. A kept line may
                    // hold several space-separated words, and each one is added.
                    if (!string.IsNullOrWhiteSpace(l) && !l.StartsWith(Setup("\u0099â", "×Û£c")))
                    {
                        allowedLowerCaseRegs.AddRange(l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }

            result = "";
            for (int i = 0; i < parts.Length; i++)
            {
                string s = parts[i];
                bool exception = false;
                // Only inner words may stay lowercase, and matching is exact and case-sensitive.
                // With "of" listed, "of mice of men" becomes "Of Mice of Men".
                if (i != 0 && i < parts.Length - 1)
                {
                    for (int x = 0; x < allowedLowerCaseRegs.Count; x++)
                    {
                        if (allowedLowerCaseRegs[x].Equals(s))
                        {
                            exception = true;
                            break;
                        }
                    }
                }

                if (s.Length > 0)
                {
                    if (!exception)
                    {
                        // Only the first character is upper-cased, using the current culture; the
                        // rest of the word stays as it was.
                        s = char.ToUpper(s[0]) + s.Substring(1);
                    }

                    // A Setup-built separator follows every word, and the final Trim removes
                    // leading and trailing whitespace from the joined text.
                    result += s + Setup("\u000C", "Áàc&");
                }
            }
            return result.Trim();
        }

        /// <summary>
        /// Sanity check a filename.
        /// </summary>
        /// <param name="exceptions">A full document/file name.</param>
        public static string Forwards(string exceptions)
        {
            // Only '\n' and '\t' become spaces, and '\r' is left in place. The Trim that follows
            // drops any that end up at either end.
            exceptions = exceptions.Replace('\n', ' '); //remove \n
            exceptions = exceptions.Replace('\t', ' '); //remove \t
            exceptions = exceptions.Trim();

            // Exactly 1024 characters pass unchanged. Longer input is logged and cut to its first
            // 1024 characters.
            if (exceptions.Length > 1024)
            {
                logger.AppendLine(LogText.Format(Setup("䋻⇼␱㈯ᑲ᩿⚴⊰⚦⚱⌟⚶ᑼ⌢⚫⌮⚟\u243f⊬⚢⚢ℽ᩹ᑿ⊶⚙¸ⅵⒸ΁Ӑᖖ⍋⚧⚳⇗⚪ℿᖓ\u2424⚧ᔀ⇗⇟⌮⇜ᖖ⚭", "5OvZs40"), Array.Empty<object>()), 26);
                exceptions = exceptions[..1024];
            }
            return exceptions;
        }

        /// <summary>
        /// The maximum includes the extension. "report.pdf" with max 8 gives ext ".pdf" and keep
        /// min(10,8)-4 = 4, so the result is "repo.pdf". With max 20 it is returned whole. A
        /// maximum smaller than the extension length makes keep negative, and the range throws
        /// ArgumentOutOfRangeException. Directory parts count toward the length because the whole
        /// string is cut.
        /// </summary>
        public static string GetCleanFileNameWithOptionalExtension(
            string fileNameOrPath,
            int fileNameWithExtensionMaxLength,
            bool returnExtension
        ) {
            string cleanName;
            if (returnExtension)
            {
                string ext = Path.GetExtension(fileNameOrPath);
                int keep = Math.Min(fileNameOrPath.Length, fileNameWithExtensionMaxLength) - ext.Length;
                cleanName = fileNameOrPath[..keep] + ext;
            }
            else
            {
                // Without the extension option it is a plain prefix cut: "report.pdf" with max 8
                // gives "report.p".
                cleanName = fileNameOrPath[..Math.Min(fileNameOrPath.Length, fileNameWithExtensionMaxLength)];
            }

            return cleanName;
        }

        /// <summary>
        /// Same XOR decoding as the other Setup methods: the seed is built from the key's first
        /// four characters, and the mask for index i is (seed + 7*i) % 255.
        /// </summary>
        private static string Setup(string value, string key)
        {
            int seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var buffer = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                int mask = (seed + i * 7) % 255;
                buffer.Append((char)(value[i] ^ mask));
            }
            return buffer.ToString();
        }
    }
}
