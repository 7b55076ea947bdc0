/*
 * Loads per-culture label tables from embedded assembly resources and from seed files it writes
 * into user storage, then answers keyed lookups and formats dates for display. The static
 * constructor fixes the prefixes, the culture-name maps and the initial culture list. Initialize
 * must run once before the lookups return real text, because until then the active and fallback
 * tables are empty and every key yields the missing-key placeholder. Both embedded streams and
 * storage files pass through ParseTranslationLines, so both sources share one line format and the
 * same first-key-wins rule. Lookup searches the chosen table, then the fallback table, then builds
 * a placeholder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Translation.Models;
using WelreLio.Translation.Storage;

namespace WelreLio.Translation
{
    /// <summary>
    /// All state is static, so every caller shares one set of loaded tables and one initialization
    /// flag for the life of the process.
    /// </summary>
    public static class LocalizedLabels
    {
        /// <summary>
        /// Comes from CultureHelper.Untranslated; it is seeded as the first culture-list entry and
        /// skipped when embedded tables are loaded, so _all_translations never gets an entry for
        /// it.
        /// </summary>
        public static readonly string UNTRANSLATED;

        /// <summary>
        /// Ordered culture names, with UNTRANSLATED first. Initialize treats a count below 2 as
        /// "not yet discovered", so entries a caller adds before Initialize make discovery be
        /// skipped.
        /// </summary>
        public static List<string> _cultures__;

        /// <summary>
        /// Storage-relative name of the file that, when present, replaces the current-culture file
        /// as the source of _current_words.
        /// </summary>
        private static readonly string OverrideFileName;
        private static readonly string DefaultCulture;
        private static readonly string MissingKeyPrefix;

        /// <summary>
        /// Set in the static constructor before BuildDisplayNameMap runs, because
        /// GetCultureDisplayName may log a warning while the maps are built.
        /// </summary>
        private static readonly ILogger Logger;

        /// <summary>
        /// Culture name to key-to-translations table, parsed from embedded resources during
        /// Initialize; only the CultureCode overload of Lookup reads it.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string[]>> _all_translations;

        /// <summary>
        /// Table read from the override file if it exists, otherwise from the selected culture's
        /// file in storage.
        /// </summary>
        private static Dictionary<string, string[]> _current_words;

        /// <summary>
        /// Table read from the DefaultCulture file in storage; used when a key is missing from the
        /// chosen table or when a lookup asks for the fallback.
        /// </summary>
        private static Dictionary<string, string[]> _fallback_words;

        /// <summary>
        /// Set at the start of Initialize, before any loading, so a second call returns at once
        /// even if the first call threw partway through.
        /// </summary>
        private static bool _is_initialized;

        /// <summary>
        /// Recorded when the active file is chosen; while true, every result served from
        /// _fallback_words gets a marker prefix.
        /// </summary>
        private static bool _using_override;

        /// <summary>
        /// Manifest resource names, read once on the first LoadEmbeddedTranslations call and reused
        /// for every later culture.
        /// </summary>
        private static string[] _resource_names;

        /// <summary>
        /// DiscoverCultures only considers a name segment that starts with ResourcePrefix;
        /// ExtendedPrefix and FedoraPrefix are then tested on that same segment to classify it.
        /// </summary>
        private static readonly string ResourcePrefix;
        private static readonly string ExtendedPrefix;
        private static readonly string FedoraPrefix;

        /// <summary>
        /// Placed between the date part and the time part by all three display-string methods when
        /// both parts are non-empty.
        /// </summary>
        public static readonly string DateTimeSeparator;

        /// <summary>
        /// Culture name to CultureCode; the reverse map CultureNamesByCode and GetCultureCode are
        /// both built on it.
        /// </summary>
        private static Dictionary<string, CultureCode> CultureCodesByName;
        /// <summary>
        /// Display name to culture name, filled by BuildDisplayNameMap; because it uses Add, two
        /// codes giving the same display name make the static constructor throw.
        /// </summary>
        public static Dictionary<string, string> CultureNamesByDisplayName;

        // For reverse lookup of the culture name from the enum code
        private static Dictionary<CultureCode, string> CultureNamesByCode;

        /// <summary>
        /// Runs discovery if needed, parses every culture's embedded resources into
        /// _all_translations, then writes seed files into storage and loads the active and fallback
        /// tables from them.
        /// </summary>
        public static void Initialize(
            TranslationOptions settings,
            UserStorage storage,
            string culture)
        {
            if (_is_initialized)
            {
                return;
            }

            _is_initialized = true;

            // A count below 2 means the list still holds only the UNTRANSLATED entry added by the
            // static constructor.
            if (_cultures__.Count < 2)
            {
                DiscoverCultures(settings);
            }

            // Load all translation files
            foreach (string cultureName in _cultures__)
            {
                if (cultureName == UNTRANSLATED)
                {
                    continue;
                }
                // Dictionary.Add throws if the same culture name appears twice in _cultures__.
                _all_translations.Add(cultureName, LoadEmbeddedTranslations(settings, cultureName));
            }

            // Runs after the embedded tables are loaded; it reads the storage files, not the
            // embedded resources, so the two sets of tables are independent.
            LoadActiveTranslations(settings, storage, culture);
        }

        //  Load translations from embedded resources
        private static Dictionary<string, string[]> LoadEmbeddedTranslations(TranslationOptions settings,
            string culture)
        {
            // Get the assembly where resources are embedded
            Assembly assembly = Assembly.GetAssembly(typeof(LocalizedLabels));
            // The cached array is used only for the Contains check below; the streams are opened
            // by full name.
            if (_resource_names == null)
            {
                _resource_names = assembly.GetManifestResourceNames();
            }

            // The per-culture resource name is tried first; if the manifest lacks it, a generic
            // name built from ResourcePrefix and two decoded parts is used, so a culture with no
            // base resource still gets some base table.
            string baseResource = ResourcePrefix + culture + Decode("f;.)", "clÒ¥\u00AD\u009DÅÈ-6");
            if (!_resource_names.Contains(baseResource))
            {
                baseResource = ResourcePrefix + Decode("\u0012\u0010¨ÙÀ", "8%8áh\u0090") + Decode("\u000BXKN", "ëÍ\u0017TÝJhÛ\u008DË");
            }

            // Both names are built on every call, but each is only opened in the branch for its
            // mode.
            string extendedResource = ExtendedPrefix + culture + Decode("\u0083ÀÃ¶", "C Qø\u0003");
            string fedoraResource = FedoraPrefix + culture + Decode("\u008CÝÈÃ", "gé\u0097¹å2G");

            Dictionary<string, string[]> translations = new Dictionary<string, string[]>();

            // In Fedora mode the Fedora resource is parsed first and the base one second; because
            // ParseTranslationLines keeps the first entry seen for a key, Fedora text wins over
            // base text for shared keys.
            if (settings.IsFedora)
            {
                // The full manifest name is a decoded leading string plus the resource name. If no
                // such resource exists, GetManifestResourceStream returns null and the
                // StreamReader in ReadTranslationStream throws.
                using (Stream stream = assembly.GetManifestResourceStream(Decode("u@JtO%\"<w#\u0008\u001C\u0010RÑïâ÷êÔÎÑÈì", "\u008EÔØä\u009D)") + fedoraResource))
                {
                    ReadTranslationStream(stream, translations, settings);
                }

                using (Stream stream = assembly.GetManifestResourceStream(Decode("WbtZmGDZ\u0015\u0001&\"2p7\t\0\u0015ôúìóî\u008A", "i¢i\u008DÍ\u0081ÉÕ#") + baseResource))
                {
                    ReadTranslationStream(stream, translations, settings);
                }
            }
            else
            {
                // Here the base resource is parsed first, so the extended resource can only add
                // keys, never replace base entries.
                using (Stream stream = assembly.GetManifestResourceStream(Decode("sFP~1+86q%\u0002\u0006\u001E¬ÛõäñÐÞÐß²æ", "ay") + baseResource))
                {
                    ReadTranslationStream(stream, translations, settings);
                }

                if (settings.IsExtended)
                {
                    using (Stream stream = assembly.GetManifestResourceStream(Decode("y\\^\0;1>0K/\u001C\u0008ä¦ÝóîËÞÀÚ¥´à", "mj") + extendedResource))
                    {
                        ReadTranslationStream(stream, translations, settings);
                    }
                }
            }

            return translations;
        }

        /// <summary>
        /// Buffers every line of the stream as UTF-8 and hands the array to the shared parser, so
        /// embedded resources follow the same rules as storage files.
        /// </summary>
        private static void ReadTranslationStream(Stream stream,
            Dictionary<string, string[]> translations,
            TranslationOptions settings)
        {
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }
            ParseTranslationLines(settings, lines.ToArray(), translations);
        }

        /// <summary>
        /// Chooses the culture through CultureHelper.SelectCulture, refreshes the seed files in
        /// storage, then parses the active and fallback files into their tables.
        /// </summary>
        private static void LoadActiveTranslations(
            TranslationOptions settings,
            UserStorage storage,
            string culture)
        {
            string locLocation = CultureHelper.SelectCulture(
                culture,
                _cultures__,
                DefaultCulture);

            // WriteSeedFile creates or truncates the target with File.Create, so any edits to
            // these seed files are overwritten on every Initialize; the override file is not
            // written here.
            WriteSeedFile(settings, storage, locLocation);

            // Skipping the second write when the selected culture is already DefaultCulture avoids
            // copying the same file twice.
            if (locLocation != DefaultCulture)
            {
                WriteSeedFile(settings, storage, DefaultCulture);
            }

            // Build file paths and load translations
            string currentName = Decode("bZ_\"&8\">\u0012\u0004\u001B\u0015Ý", "ý\u001D!ñS\u0088Ò") + locLocation + Decode("8i\\_", "ya");
            // If the resolved file does not exist, File.ReadAllLines in ReadTranslationFile
            // throws.
            string currentPath = storage.ResolvePath(currentName);
            string fallbackName = Decode("½\u0097cfb|fB^XWQ\u0019", "òñæù") + DefaultCulture + Decode("¶ëÞÙ", "ö\u001D\u0002\u0082·Þþ°O;1.(µ");
            string fallbackPath = storage.ResolvePath(fallbackName);
            string overridePath = storage.ResolvePath(OverrideFileName);
            // An override file takes the place of the culture file entirely; the culture file is
            // then not read at all.
            _using_override = File.Exists(overridePath);
            var activePath = _using_override ? overridePath : currentPath;
            Logger.Info(LogFormat.Format(Decode("", ""), activePath));

            _current_words = ReadTranslationFile(settings, activePath);
            // The fallback table always comes from the DefaultCulture file, even when it is also
            // the active culture; both tables then hold the same entries.
            _fallback_words = ReadTranslationFile(settings, fallbackPath);
        }

        /// <summary>
        /// Builds the culture list from resource names. For a name such as "A.B.C.ext", splitting
        /// on '.' gives four parts, and the second-to-last, "C", is the segment tested against the
        /// prefixes.
        /// </summary>
        private static void DiscoverCultures(TranslationOptions settings)
        {
            string[] resourceNames = Assembly.GetAssembly(typeof(LocalizedLabels)).GetManifestResourceNames();

            List<KeyValuePair<string, string>> cultures = new List<KeyValuePair<string, string>>();
            foreach (var resourceName in resourceNames)
            {
                string[] parts = resourceName.Split('.');
                if (parts.Length >= 2)
                {
                    string name = parts[parts.Length - 2];
                    if (name.StartsWith(ResourcePrefix))
                    {
                        // Extract culture name from the resource name
                        int start = name.LastIndexOf(Decode("Ð", ""));
                        // LastIndexOf returns -1 when the separator is absent, so Substring(0)
                        // then takes the whole segment as the culture name.
                        string cultureName = name.Substring(start + 1);
                        // CultureInfo's constructor throws CultureNotFoundException for a name it
                        // does not know, which stops discovery.
                        string cultureDisplayName = (new CultureInfo(cultureName)).DisplayName;
                        // Extended mode keeps only extended resources and Fedora mode only Fedora
                        // ones; with neither flag, only resources that are neither are kept. When
                        // both flags are set, the extended check runs first.
                        bool isExtended = name.StartsWith(ExtendedPrefix);
                        bool itIsFedora = name.StartsWith(FedoraPrefix);

                        // Skip the Loc Strings not for us
                        if (settings.IsExtended)
                        {
                            if (isExtended)
                            {
                                cultures.Add(new KeyValuePair<string, string>(cultureName, cultureDisplayName));
                            }
                        }
                        else if (settings.IsFedora)
                        {
                            if (itIsFedora)
                            {
                                cultures.Add(new KeyValuePair<string, string>(cultureName, cultureDisplayName));
                            }
                        }
                        else if (!isExtended && !itIsFedora)
                        {
                            cultures.Add(new KeyValuePair<string, string>(cultureName, cultureDisplayName));
                        }
                    }
                }
            }

            // Sort by display name and extract culture names
            cultures.Sort((first, second) => first.Value.CompareTo(second.Value));

            // After the Sort above, which compares display names with string.CompareTo
            // (culture-sensitive), cultures are appended after UNTRANSLATED in display-name order.
            var haveCultures = cultures.Select(kvp => kvp.Key).ToList();
            _cultures__.AddRange(haveCultures);
        }

        /// <summary>
        /// Copies the embedded seed data for one culture into a file in storage, in the same order
        /// LoadEmbeddedTranslations parses it, so the file gives the same first-key-wins result.
        /// </summary>
        private static void WriteSeedFile(TranslationOptions settings, UserStorage storage, string culture)
        {
            string seedName = ResourcePrefix + culture + Decode("±ÒÕÀ", "\u000F\u0011¸Ær");
            string extendedSeedName = ExtendedPrefix + culture + Decode("\u008BØËÎ", "itòÔ\u000EW¥à\"@\u008Eü|");
            string fedoraSeedName = FedoraPrefix + culture + Decode("K\u0018\u000B\u000E", "*YÇ\u001A\u00A0,dìÀ");

            System.Reflection.Assembly thisAssembly = Assembly.GetAssembly(typeof(LocalizedLabels));

            // seed data path
            string seedFile = storage.ResolvePath(seedName);
            // Creates the target folder first, because File.Create fails if the directory is
            // missing.
            Directory.CreateDirectory(Path.GetDirectoryName(seedFile));
            using (Stream destStream = File.Create(seedFile))
            {
                // In Fedora mode the Fedora resource is written first, then a newline byte (0xA),
                // then the base resource. The newline keeps the last line of the first resource
                // from merging with the first line of the next when the first lacks a trailing
                // line break.
                if (settings.IsFedora)
                {
                    using (Stream defaultSeedStream = thisAssembly.GetManifestResourceStream(Decode("ÅðúäßÕÒ¬ç\u0093¸¬\u0080Â¡\u009Fqfee}@_\u001D", "LÂ(ZÇô<Î\u007F\u0090eJ\t") + fedoraSeedName))
                    {
                        defaultSeedStream.CopyTo(destStream);
                    }

                    // and newline to be safe
                    destStream.Write(new byte[] { 0xA }, 0, 1);

                    // The early return ends the method only after the copy; the enclosing using
                    // blocks still dispose both streams.
                    using (Stream seedStream = thisAssembly.GetManifestResourceStream(Decode("}XR|7-:4O+\0\u0004\u0018ªÙ÷êÏÒÜÖÙ°ä", "Ä\u009DtR#\u0003úYF") + seedName))
                    {
                        seedStream.CopyTo(destStream);
                        return;
                    }
                }
                else
                {
                    // Copy the default seed file first
                    using (Stream defaultSeedStream = thisAssembly.GetManifestResourceStream(Decode("∞††¶®Æî¶ù·ëÖÄ§ù≤öˆ¥°ùù≤êÖÄºßú≤ß©æ¨π", "H\u0090\u001EÞÏ>è±") + seedName))
                    {
                        // Outside Fedora mode the base resource always goes first, so when the
                        // file is parsed, base entries win over extended ones for shared keys.
                        defaultSeedStream.CopyTo(destStream);
                    }
                    // The extended resource is appended only in extended mode, preceded by the
                    // same separating newline.
                    if (settings.IsExtended)
                    {
                        // newline to be safe
                        destStream.Write(new byte[] { 0xA }, 0, 1);

                        using (Stream seedStream = thisAssembly.GetManifestResourceStream(Decode("∞öæ°Æî¶ù·ëÖíùª≤öùÄ´¶ôÄπÆµíù£ö†±ÆØùô∞íø¥ï£ö£“ö∫§õ£ñÇπÆµíù£ö†±ÆØùô∞íø¥ï£ö£“ö∫§õ£ñΩ°¨°䶰Æî¶ù·ëÖöºΩ£ñÇπÆµíù£ö†±ÆØùô∞íø¥ï£ö£“ö∫§õ£ñÇπÆË°õ§†≤ö∫≤ö∫õöΩΩùÑ±õÖöΩ°ãù", "ßZäIÑÔ@") + extendedSeedName))
                        {
                            seedStream.CopyTo(destStream);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a localization file and parses it into a new dictionary
        /// </summary>
        private static Dictionary<string, string[]> ReadTranslationFile(TranslationOptions settings,
            string path)
        {
            // Parses a storage file into a fresh table. File.ReadAllLines throws for a missing
            // path, and this method lets that exception propagate to the caller.
            Dictionary<string, string[]> words = new Dictionary<string, string[]>();

            // Pass the loaded array to the parser
            string[] lines = File.ReadAllLines(path);
            ParseTranslationLines(settings, lines, words);

            return words;
        }

        /// <summary>
        /// Line format: blank lines are skipped, a line starting with the two-character section
        /// marker sets the current section, and any other line is split on '|' into a key followed
        /// by its translations in index order.
        /// </summary>
        private static void ParseTranslationLines(
            TranslationOptions settings,
            string[] lines,
            Dictionary<string, string[]> words)
        {
            // Trim each line first
            for (int j = 0; j < lines.Length; j++)
            {
                // Trims in place; the arrays passed here are created by the caller and are not
                // reused after parsing.
                lines[j] = lines[j].Trim();
            }

            // Entries that come before the first section line get an empty section in their key.
            string currentSection = "";

            foreach (string line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                // Everything after the two marker characters, trimmed, becomes the section name
                // used for every following line until the next marker line.
                if (line.StartsWith(Decode("gh", "+r1u\u0087\u0097xí¶K+")))
                {
                    currentSection = line.Substring(2).Trim();
                    continue;
                }

                // RemoveEmptyEntries drops empty fields, which shifts later indexes: if the
                // replaced sequence does not occur, "K|One||Three" gives parts
                // ["K","One","Three"], so "Three" is index 1, not 2.
                var parts = line.Replace(Decode("ÂË", "Éôäú?Ì\u0088_"), Decode("\0", ""))
                    .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                // Off Windows, parts from index 1 on, never the key, are cleaned of the '_'
                // marker; only the first '_' in each part is examined.
                if (settings.Platform != Platform.Windows)
                {
                    for (int iii = 1; iii < parts.Length; iii++)
                    {
                        if (parts[iii].Contains('_'))
                        {
                            // find the marker position
                            int marker_position = parts[iii].IndexOf('_');

                            // if it's of the form "...(_x)" drop the trailing group
                            if (parts[iii].Length == marker_position + 3)
                            {
                                // Example: "Open(_O)" has length 8 and '_' at 5; 8 equals 5+3, and
                                // chars 4 and 7 are '(' and ')', so Remove(4) yields "Open".
                                // "Save_As(_A)" finds '_' at 4, length 11 is not 7, so the group
                                // stays and only the character replacement applies.
                                if ((marker_position > 1) && (parts[iii][marker_position - 1] == '(') &&
                                    parts[iii][marker_position + 2] == ')')
                                {
                                    parts[iii] = parts[iii].Remove(marker_position - 1);
                                }
                            }

                            // whether or not, just remove the unwanted character
                            parts[iii] = parts[iii].Replace(Decode("ª", ""), "");
                        }
                    }
                }

                // The full key is the section name, a decoded separator, then the first field, so
                // the same field under two sections gives two distinct keys.
                string keyEn = currentSection + Decode("\u001D", "YSs\u0013ØÂ@FSKÛÉT7U") + parts[0];
                // When a key repeats, the first entry is kept and later ones are ignored; this is
                // what lets earlier-loaded resources take precedence.
                if (!words.ContainsKey(keyEn))
                {
                    string[] translations = parts.Skip(1).ToArray();
                    words.Add(keyEn, translations);
                }
            }
        }

        /// <summary>
        /// Looks up in a specific culture's embedded table. Codes with no culture name are forced
        /// to English. A missing key falls through to _fallback_words from storage, not to another
        /// embedded table.
        /// </summary>
        public static string Lookup(string key, int index, CultureCode culture)
        {
            if (!CultureNamesByCode.ContainsKey(culture))
            {
                culture = CultureCode.English; // Force to English
            }

            // Indexing _all_translations throws KeyNotFoundException when that culture was not
            // loaded, which includes any call made before Initialize.
            return Lookup(_all_translations[CultureNamesByCode[culture]], key, index, false);
        }

        /// <summary>
        /// Searches the table loaded from the active storage file (override or selected culture).
        /// </summary>
        public static string Lookup(string key, int index = 0, bool useFallback = false)
        {
            return Lookup(_current_words, key, index, useFallback);
        }

        /// <summary>
        /// Reversible XOR transform. The seed is the sum of the first four key characters, cast to
        /// char; character i is XORed with (seed + 7*i) % 255. For a seed of 300, index 0 uses 45
        /// and index 1 uses 52. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(String value, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed) + (i * 7)) % 255);
            }
            return new String(chars);
        }

        /// <summary>
        /// Result order: the chosen table at the requested index; otherwise the fallback table;
        /// otherwise a placeholder made of MissingKeyPrefix, the key, a decoded separator and the
        /// index.
        /// </summary>
        private static string Lookup(Dictionary<string, string[]> words, string key, int index, bool useFallback)
        {
            bool found = words.ContainsKey(key);
            if (!found && !_fallback_words.ContainsKey(key))
            {
                return MissingKeyPrefix + key + Decode("pm~", "‰ïòË¶ÇÂ™ó‰¥º") + index.ToString();
            }

            // An index past the end returns element 0: a key with two translations asked for index
            // 5 gives its first translation.
            if (found && !useFallback)
            {
                // Fall back to the first string if there aren't enough translations
                if (index >= words[key].Length)
                {
                    return words[key][0];
                }
                return words[key][index];
            }
            else
            {
                // While an override file is active, the marker prefix makes text served from the
                // default-culture table distinguishable from text in the override.
                string marker = _using_override ? Decode("ï", "¸RbX¸ö!+W\u0089\u0083\u008Aù") : "";

                // Otherwise, fall back to the first string if there aren't enough fallback translations
                if (index >= _fallback_words[key].Length)
                {
                    // Same out-of-range rule as above, applied to the fallback entry.
                    return marker + _fallback_words[key][0];
                }
                return marker + _fallback_words[key][index];
            }
        }

        /// <summary>
        /// Shortcut for index 0 that goes through the formatting and retry logic below.
        /// </summary>
        public static string Lookup(String key, params string[] args)
        {
            return Lookup(key, 0, args);
        }
        /// <summary>
        /// Formats the looked-up text with string.Format and trims the result. Any exception,
        /// including a FormatException when the text names more placeholders than args supplies, is
        /// logged; the lookup is then repeated against the fallback table and formatted again. An
        /// exception in that retry propagates to the caller.
        /// </summary>
        public static string Lookup(String key, int index, params string[] args)
        {
            try
            {
                string text = Lookup(key, index, false);
                return string.Format(text, args).Trim();
            }
            catch (Exception e)
            {
                Logger.Error(LogFormat.Format(Decode("", "") + key + Decode("î≤∂ö˚ö£∏í", "³WS\u0080X¤Däæl\u0088#\u0092") + index + Decode("\u0087ä", "÷¥ö°•§ó«¨≤öà¥ö∫ö£∏í2Æöï°ö≤öà™ö√üö£™ö®") + e));
                var retval = Lookup(key, index, true);
                return string.Format(retval, args).Trim();
            }
        }

        /// <summary>
        /// Formats a DateTime to a string from the requested date components and an optional time.
        /// </summary>
        /// <param name="value">The DateTime to format.</param>
        /// <param name="withDate">Whether to include the date component.</param>
        /// <param name="withWeekday">Whether to include the second date component.</param>
        /// <param name="withLongDate">Whether to include the long date component.</param>
        /// <param name="withTime">Whether to include the time component.</param>
        /// <param name="includeSeconds">Whether to use the time format with seconds.</param>
        /// <returns>The DateTime formatted to a string.</returns>
        public static string ToLongDisplayString(this DateTime value, bool withDate, bool withWeekday, bool withLongDate, bool withTime, bool includeSeconds)
        {
            // Collects the date pieces in a fixed order (date, weekday, long date), each formatted
            // with DateTime.ToString and the current culture. These are joined by a decoded
            // separator, then combined with an optional time part.
            List<string> parts = new List<string>();

            if (withDate)
            {
                parts.Add(value.ToString(Decode("=\u0004\u0003\n", "êúò ñØßöäßö®")));
            }

            if (withWeekday)
            {
                parts.Add(value.ToString(Decode("õ", "ñÄú ”àòìÑßöäßö®÷ö˚ö°µʄ∞öΩ")));
            }

            if (withLongDate)
            {
                // Get long date format
                parts.Add(value.ToString(Decode("ÉÎÇ¼", "ô¥Æ¢îø¶Åö°ö°å¶¥Æ†£éìí£–£ú¨")));
            }

            // With no date flags set, Join over an empty list gives "", which sends the method to
            // the time-only or empty result below.
            string datePart = string.Join(Decode("ËÎ", "!\u001DHa§`M(òÉØ/"), parts.ToArray());

            var timePart = "";
            // includeSeconds only chooses between two time formats; it has no effect unless
            // withTime is true.
            if (withTime)
            {
                if (!includeSeconds)
                {
                    timePart = value.ToString(Decode("\u0080", "\u001C08pn\u0085"));
                }
                else
                {
                    timePart = value.ToString(Decode("\r", "ØöòΩ∞ö°ö°£±Ä¢öº≥ö≤öë∞öº®Æö˙∞"));
                }
            }

            // Logic to combine:
            if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart))
            {
                // Date and time are joined only when both are non-empty; with every flag false the
                // method returns an empty string.
                return string.Join(DateTimeSeparator, new[] { datePart, timePart });
            }
            else if (!string.IsNullOrEmpty(datePart))
            {
                return datePart;
            }

            return timePart;
        }

        /// <summary>
        /// Formats a DateTime to a string from the requested date components and an optional time.
        /// </summary>
        /// <param name="value">The DateTime to format.</param>
        /// <param name="withDate">Whether to include the date component.</param>
        /// <param name="withYear">Whether to include the second date component.</param>
        /// <param name="withTime">Whether to include the time component.</param>
        /// <param name="includeSeconds">Whether to use the time format with seconds.</param>
        /// <returns>The DateTime formatted to a string.</returns>
        public static string ToShortDisplayString(this DateTime value, bool withDate, bool withYear, bool withTime, bool includeSeconds)
        {
            // Same combining rules as ToLongDisplayString, with only a date piece and a year
            // piece.
            List<string> parts = new List<string>();

            if (withDate)
            {
                parts.Add(value.ToString(Decode("êãø\u009C§", "O?ªnÛP\u0001")));
            }

            if (withYear)
            {
                parts.Add(value.ToString(Decode("Åº³¨", "h\u008E«\u001A:")));
            }

            // The date and year pieces are joined by their own decoded separator, not
            // DateTimeSeparator.
            string datePart = string.Join(Decode("Õ!", "ÏOÛþX\u009CCz"), parts.ToArray());

            var timePart = "";
            if (withTime)
            {
                if (!includeSeconds)
                {
                    timePart = value.ToString(Decode("w", "\u0095nó\u000B¾E\u0080¿Û"));
                }
                else
                {
                    timePart = value.ToString(Decode("´", "Íj«ü/¼\u0084E~DTÞëÍ©¥"));
                }
            }

            //  Logic to combine:
            if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart))
            {
                return string.Join(DateTimeSeparator, new[] { datePart, timePart });
            }
            else if (!string.IsNullOrEmpty(datePart))
            {
                return datePart;
            }

            return timePart;
        }

        /// <summary>
        /// Formats a DateTime to a string with an optional date and time component.
        /// </summary>
        /// <param name="value">The DateTime to format.</param>
        /// <param name="withDate">Whether to include the date component.</param>
        /// <param name="includeTime">Whether to include the time component.</param>
        /// <param name="includeSeconds">Whether to include seconds in the time format.</param>
        /// <returns>The DateTime formatted to a string.</returns>
        public static string ToDisplayString(this DateTime value, bool withDate, bool includeTime, bool includeSeconds)
        {
            // Get the date component
            string dateStr = "";
            // Unlike the two methods above, the date here is a single formatted string, so no
            // joining step is needed before combining.
            string timeStr = "";

            // Add date component if requested
            if (withDate)
            {
                dateStr = value.ToString(Decode(" ", "ù®†ö°ö°£±Ä¢öº∫≤ö´"));
            }

            if (includeTime)
            {
                if (!includeSeconds)
                {
                    timeStr = value.ToString(Decode("?", "Ð|ÉT"));
                }
                else
                {
                    timeStr = value.ToString(Decode("x", "π∞ö˚ö∫≤öæ™®öø®¶ö∂óöá°≤öº¥ö´ö∫≤ö"));
                }
            }

            // Combine date and time parts if both are requested, otherwise return requested part
            if (!string.IsNullOrEmpty(dateStr) && !string.IsNullOrEmpty(timeStr))
            {
                // Returns date and time joined, the date alone, or the time alone, which is an
                // empty string when includeTime is false.
                return string.Join(DateTimeSeparator, new[] { dateStr, timeStr });
            }
            else if (!string.IsNullOrEmpty(dateStr))
            {
                return dateStr;
            }

            return timeStr;
        }

        /// <summary>
        /// SpecifyKind relabels the value as UTC without changing its ticks, whatever its current
        /// Kind. ToLocalTime then shifts it by the local time zone, so a Local-kind 12:00 value is
        /// treated as 12:00 UTC and moved again.
        /// </summary>
        public static DateTime UtcToLocal(DateTime value)
        {
            return DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Runs from the static constructor after CultureNamesByCode is filled. One decoded entry
        /// is added first, then one entry per enum value that has a culture name.
        /// </summary>
        private static void BuildDisplayNameMap()
        {
            CultureNamesByDisplayName.Add(Decode("", "\u009CÛJvOv»\tx½"), Decode("\r&.\u000EE+\u0013\táèæ",
                "§à±öº†°öº§±ö º™öùú±öù™°ö±ö°£±Ä¢"));
            // Enum.GetValues returns every defined value; values without an entry in
            // CultureNamesByCode are skipped by the null check below.
            var theCodes = (CultureCode[])Enum.GetValues(typeof(CultureCode));
            foreach (var theCode in theCodes)
            {
                if (GetCultureName(theCode) != null)
                {
                    CultureNamesByDisplayName.Add(GetCultureDisplayName(theCode), GetCultureName(theCode));
                }
            }
        }

        /// <summary>
        /// Order matters: the string fields and Logger come before the maps, CultureNamesByCode is
        /// built from CultureCodesByName, and BuildDisplayNameMap runs last because it reads that
        /// reverse map and may log.
        /// </summary>
        static LocalizedLabels()
        {
            UNTRANSLATED = CultureHelper.Untranslated;

            // Starting the list with UNTRANSLATED alone is what lets Initialize's count check
            // detect that discovery has not run.
            _cultures__ = new List<string>() { UNTRANSLATED };

            OverrideFileName = Decode("ÚòÇÊÞÐº¦º¼³\u008DÄ\u0085\u0080t", "Éü\u001D²\u00A0#õ0í\u0002");
            DefaultCulture = Decode("L^\u001Ak\u0016", "");
            MissingKeyPrefix = Decode("", "\u009FV}j\u008DE");
            Logger = LogManager.GetLogger(Decode("{^X\u0006930\u000EI=\u000C\u000F\u00ADÆþûþÊÄÎÚ¶\u00A0¿¹", ""));

            _all_translations = new Dictionary<string, Dictionary<string, string[]>>();

            _current_words = new Dictionary<string, string[]>();
            _fallback_words = new Dictionary<string, string[]>();
            _is_initialized = false;
            _using_override = false;

            ResourcePrefix = Decode("LhmtpJPPLV)#\u000B", "∞ö°£±Ä¢öº¨öû°Øö´ßöî¢Æö£´");
            ExtendedPrefix = Decode("üëÜ≤æ∂öùéüôàö‡ö°ö£±Ä¢öº¨öû°Øö´ßöî¢Æö£´", "\u0098d8\u00892+oQÖ?[-\r");
            FedoraPrefix = Decode("", "Æööö∂öôù≤¨Ääùö∂öùù≤öö°£±Ä¢öº¨öû°Øö´ßöî¢Æö£´");
            DateTimeSeparator = Decode("fq", "");

            // The collection initializer uses Add, so a repeated culture name would throw while
            // the type initializes.
            CultureCodesByName = new Dictionary<string, CultureCode>()
            {
                { Decode("['e\u0015\u0017", "á:SÊoN\\)(éc¸ù"), CultureCode.Afrikaans },
                { Decode("«®Ë¬¸", "`~é\u0010A"), CultureCode.Albanian },
                { Decode("\u0004\u001E^)À", "j!^{!"), CultureCode.Arabic },
                { Decode("\u0095|!RW", "\u00A0êm\u0005I\u0088Éè]"), CultureCode.Armenian },
                { Decode("Q@_", "Èu\u008Ec\u0085¾öó"), CultureCode.Awadhi },
                { Decode("?\u001FA2 ", ""), CultureCode.Azerbaijani },
                { Decode("\u009Bs QH", "g;\u001F=ã"), CultureCode.Basque },
                { Decode("[%j\u000C\u000C", ""), CultureCode.Belarusian },
                { Decode("µ°È®·", ""), CultureCode.Bengali },
                { Decode("ÍÞÒ", "å\u0014óÁO:»¡"), CultureCode.Bhojpuri },
                { Decode("bt#W]", "eïáÈ\u0080ùRîLù"), CultureCode.Bosnian },
                { Decode("S_\u0012\u0004\n", "B\u0088à\u0085p"), CultureCode.Bulgarian },
                { Decode("\u0003èªÍÛ", "ûßa<D4©\tyª"), CultureCode.Mandarin },
                { Decode("w|6jb", "môáÈ\\\u0016-"), CultureCode.Cantonese },
                { Decode("", "(/\u0091ÃÔk"), CultureCode.Catalan },
                { Decode("êû½ßÌ", "\u0003Ot»\u008El\u0081\u000C]âØ\u000C±±*\u0087h"), CultureCode.Croatian },
                { Decode("\u0013\u0004SÆÖ", "\u009D5òª.Éa19ÛÏ("), CultureCode.Czech },
                { Decode("\u000E\u0010U;Í", ""), CultureCode.Danish },
                { Decode("=6L&#", "}~.)X÷-d"), CultureCode.Dutch },
                { Decode("\u00A0¢þ\u008F²", ""), CultureCode.English },
                { Decode("ig7dm", "\u0091éç¨ËO\u0010"), CultureCode.Estonian },
                { Decode("ÀÄ\u0099ý\u008B", "ó¶7Äú\u0010"), CultureCode.Finnish },
                { Decode("OB\u001Ax\u0017", ""), CultureCode.French },
                { Decode("'+c\u0010\u000F", "ÃA\u00029Ö¦o\u000B§zµ¿"), CultureCode.Galician },
                { Decode("s~\u000Bjq", "9pÉ¤3\u000B]\u0089"), CultureCode.Georgian },
                { Decode("´²ó¡©", "óaN-\u008F¦ÚØ"), CultureCode.German },
                { Decode("ææ¼ßÍ", ""), CultureCode.Greek },
                { Decode("\u0017\u0002SÌÂ", "\u000BÊEUìÙ\u0089"), CultureCode.Gujarati },
                { Decode("rD\u0005fz", ""), CultureCode.Hebrew },
                { Decode("ÈÎ\u0083üò", "Yýæb°osx@'Ù"), CultureCode.Hindi },
                { Decode("\u009E\u0088(DF", "¸¡¡úDöJ\u001B"), CultureCode.Hungarian },
                { Decode("¨»â\u009F\u008E", ""), CultureCode.Icelandic },
                { Decode("ÜØî\u0083\u0095", "\u001D¢ûùÌ¥Éù\nÌ"), CultureCode.Indonesian },
                { Decode("", "'µðÞ"), CultureCode.Irish },
                { Decode("¾ªÈ¥§", "7\u0084ÏLÇ-\u009E"), CultureCode.Italian },
                { Decode("W%f\u0018\t", "\u008F»4½Ó\u0005á¾ª¬½7Y"), CultureCode.Japanese },
                { Decode("ri\u000Bdp", "ßbñã<"), CultureCode.Javanese },
                { Decode("wM\u0007xv", "ç²#^¸Þ"), CultureCode.Kannada },
                { Decode("\u001E\u0017®ÁË", "ärÁ\\Y\u0013ë°"), CultureCode.Kazakh },
                { Decode("b\u007F|", ",ýÉ\u0015w+)\u0003w\u0016Ìþïî"), CultureCode.Konkani },
                { Decode("§¼÷ªº", "¸Z¯\n\u0096#kº\u00AD9"), CultureCode.Korean },
                { Decode("\u0007\nWÊÏ", ""), CultureCode.Kyrgyz },
                { Decode("\u001E\u000F\u00ADËØ", "\u0011ô(DÈ¶"), CultureCode.Latvian },
                { Decode(".=}\u001B\n", ""), CultureCode.Lithuanian },
                { Decode("ÍÌ\u0083ø÷", "÷6ô}\u0017ú"), CultureCode.Macedonian },
                { Decode("êïü", "Q¼b\u0017\u0082"), CultureCode.Maithili },
                { Decode("úí\u0088áê", ""), CultureCode.Malay },
                { Decode("?-M*:", "v¥\u009E\u0097"), CultureCode.Maltese },
                { Decode("\u0001\u0001WÈÆ", "÷~ì\t\u0092"), CultureCode.Marathi },
                { Decode("\u0011í§ÜÖ", "ìå@iX¼O'"), CultureCode.Mongolian },
                { Decode("tD\u0005af", ""), CultureCode.Nepali },
                { Decode("pJ\u0001}u", "à%5âmá~ì"), CultureCode.Norwegian },
                { Decode("\u0080\u0084ÐLB", ""), CultureCode.Oriya },
                { Decode("¹£ú\u009F£", ""), CultureCode.Pashto },
                { Decode("S]n\u0003\u0003", ""), CultureCode.Farsi },
                { Decode("ýø¶òå", "\u0014gv\u009B§µ¸"), CultureCode.Polish },
                { Decode("1<b\u0014\u000F", "×\u000FÇ\u0092¥"), CultureCode.Portuguese },
                { Decode("L\"g\u0018\u0016", "Ì\u009B¶\u001D"), CultureCode.Punjabi },
                { Decode("\u0096\u0084ß«N", "$ø¹\u000Eo2\u009F"), CultureCode.Romanian },
                { Decode("\u0002\u0002S×Ù", "Vïø1<ëo\u008FÂÒ~"), CultureCode.Russian },
                { Decode("Äßè\u0085\u009D", "\u0091\u0013ÂPV+Ëz"), CultureCode.Sanskrit },
                { Decode("\u001F\u0001WÓÛ", "\u0083mQ*ËvL"), CultureCode.Serbian },
                { Decode("Í¡á\u009A\u0094", "FòÀÄÝ¸èïâI\n"), CultureCode.Sindhi },
                { Decode("\u009C\u009FÐIG", "\\\u0099=¼ÆÆYÈ"), CultureCode.Sinhala },
                { Decode("Ê«ê\u009D\u009E", ""), CultureCode.Slovak },
                { Decode("\u009B\u0083Û®L", "C\u0097°]ºWÝ"), CultureCode.Slovenian },
                { Decode("æù¼ÝÌ", "ig\u0095\u001D\u001B"), CultureCode.Spanish },
                { Decode("õû¹Èç", "Ev(¢´Î"), CultureCode.Swedish },
                { Decode("\u001F\u0013TÉÉ", ""), CultureCode.Tamil },
                { Decode("îÉ\u0085ûþ", "2£ ¤íÜÌHK5$äæ"), CultureCode.Thai },
                { Decode(":'q78", "¤ÁðöÎðe"), CultureCode.Turkish },
                { Decode("\u0018\u001FV×È", "O\u001AIºË©8\u0011Ó"), CultureCode.Ukrainian },
                { Decode("GKm\u0017\u0005", ""), CultureCode.Urdu },
                { Decode("5=c\0\u0006", "\u001F\u00A0>B£]ÛÓaã"), CultureCode.Uzbek },
                { Decode("ûý¶ôç", "N\u001D6ë¬\u0010="), CultureCode.Vietnamese },
                { Decode("VEn\r\u0013", "\u0084^©¨³\u001Fü\u0097bóÀgÊ'Ï0"), CultureCode.Welsh },
                { Decode("G*a\u001D\u001D", ""), CultureCode.Yoruba },
                { Decode("£\u0095Ê´´", ""), CultureCode.Zulu },
            };
            CultureNamesByDisplayName = new Dictionary<string, string>();
            CultureNamesByCode = new Dictionary<CultureCode, string>();

            // Builds the reverse map; Add throws if two names map to the same CultureCode.
            foreach (var key in CultureCodesByName.Keys)
            {
                CultureNamesByCode.Add(CultureCodesByName[key], key);
            }

            BuildDisplayNameMap();
        }

        /// <summary>
        /// Returns null for codes without a culture name; BuildDisplayNameMap relies on that null
        /// to skip such codes.
        /// </summary>
        public static string GetCultureName(CultureCode code)
        {
            if (!CultureNamesByCode.ContainsKey(code))
            {
                return null;
            }

            return CultureNamesByCode[code];
        }

        /// <summary>
        /// Exact match first. Failing that, it returns the first five-character key whose first two
        /// characters match those of cultureName. For example, "xy-AB" with only "xy-CD" present
        /// yields the code for "xy-CD". Anything unmatched, or any name shorter than two
        /// characters, yields English.
        /// </summary>
        public static CultureCode GetCultureCode(string cultureName) // Reverse lookup
        {
            // First, try exact match
            if (CultureCodesByName.TryGetValue(cultureName, out var foundCode))
                return foundCode;

            // Second, try prefix match on the language part
            foreach (var code in CultureCodesByName.Keys)
            {
                // Dictionary enumeration order decides which key wins when several share the same
                // two-letter start.
                if (code.Length == 5 && cultureName.Length >= 2 && code.StartsWith(cultureName.Substring(0, 2)))
                {
                    // Keys with this decoded start are all redirected to a single fixed entry
                    // instead of the key that matched.
                    if (code.StartsWith(Decode("_D", "\u0015â\r \u0095ÂÁ")))
                        return CultureCodesByName[Decode("lu\th|", "½á\\\u001A\u0008¾¸ÛC")];
                    else
                        return CultureCodesByName[code];
                }
            }

            return CultureCode.English;
        }

        /// <summary>
        /// Prefers the .NET display name for the code's culture name. If that culture is unknown,
        /// it keeps a decoded default, and a display name with the decoded leading marker is
        /// replaced by the enum member's name.
        /// </summary>
        public static string GetCultureDisplayName(CultureCode code)
        {
            string cultureName = GetCultureName(code);
            string displayName = Decode("ö∫ö£±Ä¢öº≥π‰îöº©°≤öº®Æö˙∞ö∫≤ö‡ö£±Ä¢öº≥öîõöû£≤öûøö°øö∫≤ö°∫ß°©°öùö£±Ä¢öº©ö£±Ä¢öº≥≤öûø°öö§ö§ö§ö§ö£±Ä¢öº°≤öûø°ööö§ö§ö§ö£±Ä¢öº©ö¶ö≤ö∫≤ö˚ö£±Ä¢öº≥ö≤öûø°öö•ö∫úöï≤ö˝öö ", "ö∫ö∫ö∫ö∫ö∫ö∫≤öùö£±Ä¢öº°öûø°öö∫ö∫≤ö°Æö∞¸ö∞öö°™≤öù™ö“™ö£±Ä¢öº°øö±≤ö∫≤öû∞üö¨°öπ¢öù©ö,≤öö¢öù°ö“õöúØöô©öπ¥ö±ö†¬öö∞Æîö∞Æö˙°Æö∂°ö†öù∞öùöö©ö§¶ö£ö„öö");
            try
            {
                // The only caller in this file, BuildDisplayNameMap, passes codes that have a
                // culture name, so cultureName is not null here.
                displayName = CultureInfo.GetCultureInfo(cultureName).DisplayName;
            }
            catch (CultureNotFoundException)
            {
                Logger.Warning(LogFormat.Format(Decode("\u008A¥»ª\u0090\u009E\u0096Úlfd7xJY]^{h", "î6I[\u009Fç") + cultureName));
            }

            // $"{code}" formats the enum value by its member name, which gives a readable label
            // for cultures whose display name starts with this marker.
            if (displayName.StartsWith(Decode("!\u0015éçÿàð", "µËÛ\u0017ÎNí¨")))
            {
                displayName = $"{code}";
            }

            return displayName;
        }
    }
}
