/*
 * Serves localized strings and date formatting. Initialize runs once: it lists languages from
 * embedded resource names, resolves the requested language, writes that language's resources and
 * the fallback language's resources to disk through the path resolver, then parses two files into
 * static dictionaries keyed by section and name: the chosen file (or an override file when one
 * exists) and the fallback file. GetText reads those dictionaries and prefers the chosen language
 * for each key, so before Initialize it returns only missing-key markers. The DateTime extension
 * methods join optional date and time pieces with DateTimeSeparator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public static class Localization
    {
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Decode("è«¯\u0093ª¾\u008F\u0083Ú¨zy?TpELXR8($>1\u000B", "\u009B\u0008ç1þ^(>(\"\u0008îØvÎ"));
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static void LoadAvailableLanguages(bool onlyWithExtras)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string[] resourceNames = Assembly.GetAssembly(typeof(Localization)).GetManifestResourceNames();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            List<string> languages = new List<string>();
            // Extras are kept in their own list so that, when onlyWithExtras is set, a language
            // survives only if a matching extra resource was also found.
            List<string> extraLanguages = new List<string>();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            foreach (string resourceName in resourceNames)
            {
                // Only the second-to-last dot-separated segment is examined; for a name such as
                // "A.B.C" the candidate is "B", and names without any dot are skipped.
                string[] parts = resourceName.Split(new char[] { '.' });
                if (parts.Length < 2) continue;
                string part = parts[parts.Length - 2];
                if (part.StartsWith(ResourcePrefix) == false) continue;
                // The language code is whatever follows the last occurrence of the marker
                // character; if the marker is absent, LastIndexOf returns -1 and Substring(0)
                // keeps the whole segment.
                int position = part.LastIndexOf(Decode("m", ""));
                string language = part.Substring(position + 1);
                // A name reaches this check only if it already starts with ResourcePrefix, so only
                // names starting with both prefixes are counted as extras.
                if (part.StartsWith(ExtraResourcePrefix))
                {
                    extraLanguages.Add(language);
                    continue;
                }
                languages.Add(language);
            }
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (onlyWithExtras) languages = languages.Where(language => extraLanguages.Contains(language)).ToList();
            // Sorted with the default string comparer and appended after the entries already in
            // Languages, which begins with DefaultLanguage; nothing removes duplicates.
            languages.Sort();
            Languages.AddRange(languages);
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static string Decode(string text, string key)
        {
            // Keys shorter than four characters disable decoding, and the text comes back
            // unchanged.
            if (key.Length < 4) return text;
            // The seed is the 16-bit sum of the first four key characters, and character i is
            // XORed with (seed + 7*i) mod 255; % binds tighter than ^, so the modulo is applied
            // first. For a seed of 400, index 0 uses mask 145 and index 1 uses 152. The mask
            // depends only on seed and index, so applying Decode twice with the same key restores
            // the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);

            return new string(characters);
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static void ExtractLanguageFiles(_xxx_x__xxx________xxx_x settings, IFilePathResolver resolver, string language)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string resourceName = ResourcePrefix + language + Decode("", "");
            string extraResourceName = ExtraResourcePrefix + language + Decode("H\u0019\u000C\u000F", "");
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            Assembly assembly = Assembly.GetAssembly(typeof(Localization));
            // The resource is written to the path the resolver gives for resourceName;
            // CreateDirectory does nothing when the folder already exists.
            string path = resolver.GetFullPath(resourceName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            using (Stream output = File.Create(path))
            {
                // File.Create truncates any existing file, so each call rewrites it from scratch;
                // if the named manifest resource is absent, GetManifestResourceStream returns null
                // and the copy throws.
                using (Stream input = assembly.GetManifestResourceStream(Decode("6ò\u0010,¶¾¿àh1º\u00144.1", "}ôE\u008E JM\u001DÀI\u000F~=N") + resourceName))
                {
                    input.CopyTo(output);
                }
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                if (settings.UseSupplementStrings == false) return;
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                using (Stream extraInput = assembly.GetManifestResourceStream(Decode("QdvXSIFX\u0013\u0007$ <N5\u000B\u0006\u0013öøòýì\u0088", "|(\nV;d\u008E6É)\u0004") + extraResourceName))
                {
                    // The extra resource goes into the same output stream, so with
                    // UseSupplementStrings the file on disk is the main resource followed directly
                    // by the extra one, with nothing inserted between them.
                    extraInput.CopyTo(output); return;
                }
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            }
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static Dictionary<string, string[]> LoadTranslations(_xxx_x__xxx________xxx_x settings, string path)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            Dictionary<string, string[]> translations = new Dictionary<string, string[]>();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string[] lines = File.ReadAllLines(path);
            // Lines are trimmed first, so section markers and keys match regardless of surrounding
            // whitespace.
            for (int index = 0; index < lines.Length; index++) lines[index] = lines[index].Trim();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string section = "";
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            foreach (string line in lines)
            {
                // Blank lines are skipped without ending a section; the current section carries
                // over until the next marker line.
                if (string.IsNullOrWhiteSpace(line)) continue;
                // A marker line sets the section for every entry after it; the first two
                // characters are the marker, and the rest, trimmed, becomes the section name.
                if (line.StartsWith(Decode("\u00AD¶", "6Ú\u0081û!"))) section = line.Substring(2).Trim();
                else
                {
                    //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                    string[] fields = line.Replace(Decode("g,", "d!\u0019\u009C\u00AD[,"), Decode("-", "")).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                    if (settings.Platform != _xx_xxxx___xx_x____xxx_.OsType.Windows)
                    {
                        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                        for (int index = 1; index < fields.Length; index++)
                        {
                            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                            if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(fields[index], '_') == false) continue;
                            // Field 0 is the key and is left untouched; only value fields
                            // containing an underscore are rewritten, and only on non-Windows
                            // platforms.
                            int position = fields[index].IndexOf('_');
                            // Only the first underscore counts. For "Open (_O)" the '_' is at 6,
                            // the length is 9 = 6 + 3, '(' is at 5 and ')' is at 8, so Remove(5)
                            // leaves "Open ". The position > 1 test requires at least one
                            // character before the '('.
                            if (fields[index].Length == (position + 3) && position > 1 && fields[index][position - 1] == '(' && fields[index][position + 2] == ')') fields[index] = fields[index].Remove(position - 1);
                            // After any bracket group is dropped, every remaining occurrence of
                            // the decoded character is stripped from the value.
                            fields[index] = fields[index].Replace(Decode("Ã", ""), "");
                        }
                        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                    }
                    //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                    string key = section + Decode(@"\", "") + fields[0];
                    // A key is the section, a separator, then the first field. A repeated key in
                    // one file throws instead of overwriting, so a single duplicate aborts loading
                    // that file. A line made only of '|' separators leaves no fields, and
                    // fields[0] throws.
                    if (translations.ContainsKey(key)) throw new Exception(Decode("", "ý¼\u0098\u0091èÆØ") + key);
                    // The stored array holds the remaining fields in order; GetText indexes it
                    // from zero and uses element 0 when an index is past the end.
                    translations.Add(key, fields.Skip(1).ToArray());
                    //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                }
            }
            // The dictionary uses the default string comparer, so keys are matched ordinally and
            // case-sensitively.
            return translations;
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static Dictionary<string, string[]> _translations = new Dictionary<string, string[]>();
        /// <summary>
        /// Both tables start empty and are replaced, not merged, by Initialize.
        /// </summary>
        static Dictionary<string, string[]> _fallbackTranslations = new Dictionary<string, string[]>();
        /// <summary>
        /// Set at the start of Initialize, before any file work, so a call that throws part-way
        /// still leaves it true and later calls return at once without retrying.
        /// </summary>
        static bool _initialized = false;
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        readonly static string ResourcePrefix = Decode("[qFM_S;);?2\n4", "ûVÂ\u0002RY\u0096\u0006½Þ\"jü");
        readonly static string ExtraResourcePrefix = Decode("", "½\u0080\u000Cý\u0007®");
        readonly static string FallbackLanguage = Decode("&$|\r\u000C", "«·áý\u0087");
        readonly static string MissingPrefix = Decode("ÑËÈÓÕ©½¯¡µ\u008C\u0084ÑÇ ", "ÂÓ¿GJøV´&°!÷Ç\u0007Å");
        readonly static string OverrideFileName = Decode("MglwqMQSM)( {(\u001B\u001E", "%=> .=%#5)=\fjq\n");
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static readonly string DefaultLanguage = _xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.DefaultLanguage;
        /// <summary>
        /// This initializer reads DefaultLanguage, and static initializers run in textual order, so
        /// DefaultLanguage must stay declared above it. While the list holds only this one entry,
        /// Initialize scans the resources; a caller who fills it beforehand skips the scan.
        /// </summary>
        public static List<string> Languages = new List<string>() { DefaultLanguage };
        public static readonly string DateTimeSeparator = Decode("\u0018\u001B", "¬¿ §hOïÞ\u0017\u0007Y¹");
        /// <summary>
        /// True when the override file existed at Initialize; GetText then adds a marker in front
        /// of every string taken from the fallback table.
        /// </summary>
        static bool _usingOverride = false;
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static void Initialize(_xxx_x__xxx________xxx_x settings, IFilePathResolver resolver, string language)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (_initialized) return;
            _initialized = true;
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (Languages.Count < 2) LoadAvailableLanguages(settings.UseSupplementStrings);
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string selectedLanguage = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.ResolveLanguage(language, Languages, FallbackLanguage);
            // The resolved language is chosen from Languages with FallbackLanguage passed as the
            // last resort. Files are extracted before parsing because LoadTranslations reads from
            // disk.
            ExtractLanguageFiles(settings, resolver, selectedLanguage);
            // When the resolved language equals FallbackLanguage, the second extraction is skipped
            // because the file would be identical.
            if (selectedLanguage != FallbackLanguage) ExtractLanguageFiles(settings, resolver, FallbackLanguage);
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string languageFileName = Decode("", "\u00128}\u008DÙMe") + selectedLanguage + Decode("\tZMH", "\u000F\u0093©ÚÛù@H");
            string languageFile = resolver.GetFullPath(languageFileName);
            string fallbackFileName = Decode("", "r\u000E%¸ò\u0005\t¬0") + FallbackLanguage + Decode("R÷òå", "");
            string fallbackFile = resolver.GetFullPath(fallbackFileName);
            string overrideFile = resolver.GetFullPath(OverrideFileName);
            // An existing override file fully replaces the chosen language's file as the primary
            // table; the fallback file is still loaded, so keys missing from the override resolve
            // through the fallback.
            _usingOverride = File.Exists(overrideFile);
            string translationFile = _usingOverride ? overrideFile : languageFile;
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            Log._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "xùÞo"), new object[] { translationFile }), 68);
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            _translations = LoadTranslations(settings, translationFile);
            // The fallback is parsed with the same settings, so the same non-Windows value
            // rewriting applies to it; if either file is missing, File.ReadAllLines throws
            // FileNotFoundException.
            _fallbackTranslations = LoadTranslations(settings, fallbackFile);
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static string GetText(string key, int index = 0, bool useFallback = false)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            bool hasTranslation = _translations.ContainsKey(key);
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (hasTranslation == false && _fallbackTranslations.ContainsKey(key) == false) return MissingPrefix + key + Decode("", "wW¿\u0015Es\u000C\u008A") + index.ToString();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (hasTranslation && useFallback == false)
            {
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                if (index >= _translations[key].Length) return _translations[key][0];
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=
                return _translations[key][index];
            }
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string prefix = _usingOverride ? Decode(":", "") : "";
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (index >= _fallbackTranslations[key].Length) return prefix + _fallbackTranslations[key][0];
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            return prefix + _fallbackTranslations[key][index];
        }

        /// <summary>
        /// Forwards with index 0, so the first value of the entry is formatted with args.
        /// </summary>
        public static string GetText(string key, params string[] args) => GetText(key, 0, args);
        public static string GetText(string key, int index, params string[] args)
        {
            // The lookup prefers the primary table unless useFallback is set. A key found in
            // neither table yields MissingPrefix, the key, a separator and the index, and an index
            // past the end of an entry returns its first value. The text is then used as a
            // composite format string for args, and the result is trimmed.
            try
            {
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                return string.Format(GetText(key, index, false), args).Trim();
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            }
            catch (Exception exception)
            {
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
                Log._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("¨\u008C\u0098fzeqpH\rS^6=999E", "") + key + Decode("¼ÊÄÕÝÇæ", "") + $"{index}" + Decode("iz", "/ñ{¶d\u00027\u001EÁ8àø\"hú") + $"{exception}", Array.Empty<object>()), 230);
                // string.Format throws FormatException on malformed braces or a placeholder beyond
                // args; the failure is logged and the fallback text is tried. With useFallback the
                // key must exist in the fallback table, and a failure here is not caught and
                // reaches the caller.
                return string.Format(GetText(key, index, true), args).Trim();
                //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            }
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static string FormatDate(this DateTime date, bool showDay, bool showDayName, bool showYear, bool showTime, bool showSeconds)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            List<string> parts = new List<string>();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (showDay) parts.Add(date.ToString(Decode("", "gÂ°\u000C¯ì")));
            // Pieces are added in a fixed order (day, day name, year), each rendered by
            // DateTime.ToString with the current culture, then joined by one fixed separator.
            if (showDayName) parts.Add(date.ToString(Decode("\u0001", "$\u00A0>IOm%¶*ßã-\u0006")));
            if (showYear) parts.Add(date.ToString(Decode("MB;0", "à¢?q\u008BIÖ")));
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string datePart = string.Join(Decode("=8", ""), parts.ToArray());
            // timePart stays empty unless showTime is set, so showSeconds alone has no effect.
            string timePart = "";
            if (showTime)
            {
                if (showSeconds) timePart = date.ToString(Decode("Ñ", "ÄÐG¨\u0003\u0085§¶ÛU"));
                else timePart = date.ToString(Decode("\u0082", "hÞeJ~V\"çÀ\u008E¿o"));
            }
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (string.IsNullOrEmpty(datePart) == false && string.IsNullOrEmpty(timePart) == false) return string.Join(DateTimeSeparator, new string[] { datePart, timePart });
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (string.IsNullOrEmpty(datePart)) return timePart;
            // Reached when timePart is empty. With every flag false both parts are empty and the
            // result is an empty string; when both parts exist, the join above puts
            // DateTimeSeparator between them.
            return datePart;
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static string FormatShortDate(this DateTime date, bool showDate, bool showShortTime, bool showTime, bool showSeconds)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            List<string> parts = new List<string>();
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (showDate) parts.Add(date.ToString(Decode("", "\u0086²x\u001B\u008B¯Þ°j?")));
            // The date and short-time pieces share one list and one inner separator, while the
            // showTime piece is attached separately with DateTimeSeparator, so setting
            // showShortTime and showTime together produces two renderings of the time.
            if (showShortTime) parts.Add(date.ToString(Decode("¬¥\u009A\u0093", "")));
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string datePart = string.Join(Decode("7\u0002", ""), parts.ToArray());
            string timePart = "";
            if (showTime)
            {
                // showSeconds only chooses between the two formats for the showTime piece.
                if (showSeconds) timePart = date.ToString(Decode("P", "¾¨ÆÕsé\u00ADA"));
                else timePart = date.ToString(Decode("9", "Egì³ðV"));
            }
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (string.IsNullOrEmpty(datePart) == false && string.IsNullOrEmpty(timePart) == false) return string.Join(DateTimeSeparator, new string[] { datePart, timePart });
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (string.IsNullOrEmpty(datePart)) return timePart;
            // Same combining rule as FormatDate: DateTimeSeparator between two non-empty parts,
            // otherwise whichever part is non-empty, or an empty string.
            return datePart;
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static string FormatIsoDate(this DateTime date, bool showDate, bool showTime, bool precise)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            string datePart = "";
            // Here the date piece is a single format, so unlike the other two methods there is no
            // inner join.
            string timePart = "";
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (showDate) datePart = date.ToString(Decode("j", "çn=z\u0083¾=üâ¯\u009DXü¦©ãX"));
            if (showTime)
            {
                // precise chooses between two fixed time formats; neither is used unless showTime
                // is set.
                if (precise) timePart = date.ToString(Decode("7", "\n\u0016ë7+]ãR¥ª\u008A"));
                else timePart = date.ToString(Decode("w", "\u0097;Wøúè"));
            }
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (string.IsNullOrEmpty(datePart) == false && string.IsNullOrEmpty(timePart) == false) return string.Join(DateTimeSeparator, new string[] { datePart, timePart });
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            if (string.IsNullOrEmpty(datePart)) return timePart;
            // Same combining rule as the other two formatters.
            return datePart;
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public static DateTime UtcToLocal(DateTime value) => DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
    }
}
