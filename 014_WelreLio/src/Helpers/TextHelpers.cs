/*
 * Normalizes user-entered text and file names, and title-cases text that is entirely lowercase.
 * Caps loads a word list from an embedded resource once into the static _engDict. It keeps listed
 * words lowercase when they are neither the first nor the last word. The resource suffix, comment
 * prefix, separator and log messages come from S, which works like the one in LinkTransformer.
 */
using WelreLio.Sys.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace WelreLio.Helpers {
    public class TextHelpers {
        private static readonly ILogger logger = LogProvider.CreateLogger(S("¿\u009A\u009CCzn\u007Fs\nh]K%i\041\n\u0004\u00160\u001Aêýñé", ""));
        public static string CleanUpUserInput(string text) {
            // Newlines and tabs become spaces before trimming. The 1024-character cut happens
            // after the trim, so the result can end in whitespace. text must not be null.
            text = text.Replace('\n', ' ');
            text = text.Replace('\t', ' ');
            text = text.Trim();
            if (text.Length > 1024) {
                logger.Warn(TextFormatter.Format(S("ÏÔÂÄÔ±¬´÷°\u0084\u0081\u0096Úgqsr{AIW\u001A,)7v1\u0001\u0005\u0015\rè©®ÓîÌÄÅÝÑ¢í§³\u008D\u009C\u009C\u0093Þnlb~\u0002JQBY-8s.\t\u0001\u001CX", ""), Array.Empty<object>()), 26);
                text = text.Substring(0, 1024);
            }
            return text;
        }

        public static string FilterFileName(string origName, int newLength, bool keepExtension) {
            string filteredName;
            if (keepExtension) {
                // The name is cut so the extension still fits: "report.pdf" with newLength 6 gives
                // "re" + ".pdf". newLength must lie between the extension length and
                // origName.Length, or Substring throws.
                string extension = Path.GetExtension(origName);
                filteredName = origName.Substring(0, newLength - extension.Length) + extension;
            } else {
                filteredName = origName.Substring(0, newLength);
            }
            return filteredName;
        }
        
        private static string S(string value, string key) {
            
            char check = (char) (key[0] + key[1] + key[2] + key[3]);

            char[] data = value.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char) (data[i] ^ ((check + i * 7) % 255));
            return new string(data);
        }
        
        /// <summary>
        /// Stays null until Caps first receives all-lowercase text. After that it is reused even if
        /// no resource was found; in that case it stays empty and every word gets capitalized.
        /// </summary>
        private static List<string> _engDict = null;
        
        public static string Caps(string text) {
            // Text containing any uppercase letter is returned unchanged.
            if (text.ToLower().Equals(text)) {
                var words = text.Split(' ');
                if (_engDict == null) {
                    _engDict = new List<string>();
                    var content = "";
                    var assembly = Assembly.GetExecutingAssembly();
                    foreach (string resourceName in assembly.GetManifestResourceNames()) {
                        if (resourceName.EndsWith(S("·\u009F\u009D\u0089Vg}rn\n_JM", "")))
                        {
                            using (var stream = assembly.GetManifestResourceStream(resourceName))
                            {
                                if (stream != null)
                                {
                                    using (var reader = new StreamReader(stream))
                                    {
                                        content = reader.ReadToEnd();
                                    }
                                }
                            }

                            // The first resource that has the suffix and non-empty content is the
                            // one used.
                            if (content != "") break;
                        }
                    }
                    // Trimming each line also strips a trailing carriage return. Lines that start
                    // with the prefix from S are skipped, and the others add their space-separated
                    // words.
                    string[] lines = content.Split(new [] { "\n" }, StringSplitOptions.RemoveEmptyEntries); 
                    for(int lineIndex = 0; lineIndex < lines.Length; lineIndex++) 
                    { lines[lineIndex] = lines[lineIndex].Trim(); }
                    foreach (string line in lines) {
                        if (!string.IsNullOrWhiteSpace(line)) {
                            if (!line.StartsWith(S("\u0092\u009B", ""))) {
                                _engDict.AddRange(line.Split(new [] {" "}, StringSplitOptions.RemoveEmptyEntries));
                            }
                        }
                    }
                }

                string result = "";
                for (var i = 0; i < words.Length; i++) {
                    string word = words[i];
                    bool embedded = false;
                    // The first and last words are always capitalized. Only words in between are
                    // looked up, by exact, case-sensitive match.
                    if (i != 0 && i < words.Length - 1) {
                        for (int dictIndex = 0; dictIndex < _engDict.Count; dictIndex++)
                        {
                            if (_engDict[dictIndex].Equals(word))
                            {
                                embedded = true;
                                break;
                            }
                        }
                    }
                    // Empty words from repeated spaces are dropped, so a run of spaces becomes a
                    // single separator.
                    if (word.Length > 0)
                    {
                        if (!embedded) word = char.ToUpper(word[0]) + word.Substring(1);
                        result += word + S("ë", ""); 
                    }
                }
                return result.Trim();
            }
            return text;

        }
    }
}
