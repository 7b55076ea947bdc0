/*
 * Loads localized UI strings and offers culture, language and date helpers. Embedded text
 * resources are parsed into tables that map a section-qualified key to an array of values. On its
 * single run, Initialize finds the supported cultures and loads an in-memory table for each
 * non-default one. It then writes the merged resources for the chosen and default cultures to
 * disk. Next it reads back the active table (a user's custom file if one exists) and a fallback
 * table. GetString resolves keys against these tables, and the static constructor builds the
 * Language/code maps before any member is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;
using System.IO;
using System.Globalization;
using WelreLio.Localizations.Storage;
using WelreLio.Localizations.Types;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Localizations
{
    public static class Localizer
    {
        public static readonly string DefaultCulture = CultureUtil.DefaultCulture;

        /// <summary>
        /// Starts with only the default culture, and discovered codes are appended after it;
        /// Initialize treats a count below two as "not yet discovered".
        /// </summary>
        public static List<string> SupportedCultures = new List<string>() { DefaultCulture }; // Only supported culture so far

        /// <summary>
        /// Resolved through the file locator in LoadActiveStrings; if a file exists there, it
        /// replaces the bundled table as the active one.
        /// </summary>
        private static readonly string customStringsFile = Localizer.Decode("0ìéðôöÜÌÀÒ\u00AD§þ£¦\u0091", "Çv\u0003;§x~Eä\u0095d");

        /// <summary>
        /// Culture used when SelectCulture finds no match, and the source of the fallback table
        /// that decides whether a key counts as missing.
        /// </summary>
        private static readonly string defaultLanguageCode = Localizer.Decode("\u0096\u0094/\\C", "©qE\u0093\u008EÐÆ");

        /// <summary>
        /// Prepended, with the key and index, to the text returned for a key found in neither
        /// table.
        /// </summary>
        private static readonly string missingKeyPrefix = Localizer.Decode("4\u0010åìøòØÈÄÞÑ«ììú", "Åf+!\u00A0");

        private static readonly ILogger Logger = LogManager.GetLogger(Localizer.Decode("", "èu³E{¸V"));

        /// <summary>
        /// Culture code to key to values, filled only for non-default cultures during Initialize;
        /// read by the Language overload of GetString.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string[]>> stringsByCulture = new Dictionary<string, Dictionary<string, string[]>>();
        /// <summary>
        /// Active table read from disk by LoadActiveStrings; the default overloads of GetString
        /// read it.
        /// </summary>
        private static Dictionary<string, string[]> currentStrings = new Dictionary<string, string[]>();
        /// <summary>
        /// Default-language table: it serves values when forced or when the active table lacks a
        /// key, and a key absent here and in the queried table is reported as missing.
        /// </summary>
        private static Dictionary<string, string[]> fallbackStrings = new Dictionary<string, string[]>();
        /// <summary>
        /// Set at the start of Initialize, so the whole load runs once per process.
        /// </summary>
        private static bool initialized = false;
        /// <summary>
        /// True when the custom strings file was found; values served from the fallback table then
        /// get a marker prepended.
        /// </summary>
        private static bool usingCustomStrings = false;
        /// <summary>
        /// Manifest resource names, fetched once and reused for every culture LoadEmbeddedStrings
        /// handles.
        /// </summary>
        private static string[] resourceNames;

        /// <summary>
        /// Used to build base resource names, and in DiscoverCultures as the filter every culture
        /// resource name must start with, including supplement and override names.
        /// </summary>
        private static readonly string baseResourcePrefix = Localizer.Decode("F~{~JDNZ6 ?9\u0001", "1P¥âHÔë¬&3w¯«·");
        private static readonly string supplementResourcePrefix = Localizer.Decode("", "ãzÎ\u0082^®TðlÔÜE");
        private static readonly string overrideResourcePrefix = Localizer.Decode("Bz\u007FBFXB^2$;5=?\u0005\u001B\u001DäâÌ", "tð¢\u0006·¹\u008Fy\u00AD!ì(í¾o#");
        /// <summary>
        /// Joins the date part and time part in the three display-string methods.
        /// </summary>
        public static readonly string DateTimeSeparator = Localizer.Decode("ep", "\u000FáW\u0001ÅÂÖch");

        /// <summary>
        /// Code-to-Language map; the dictionary initializer throws on a repeated code, and the
        /// static constructor throws on a repeated Language. The same line declares
        /// LanguageDisplayNames (display name to code) and codesByLanguage (the reverse of this
        /// map).
        /// </summary>
        private static Dictionary<string, Language> languagesByCode = new Dictionary<string, Language>{

            {Localizer.Decode("DJ\u001E`\0", "\u001E}ü\u008Cãð°DiTÜ"), Language.Afrikaans },
            {Localizer.Decode("ELi\n\u001E", "&ç´sD)\u001BD\u0012pÑû\u008Bq"), Language.Albanian },
            {Localizer.Decode("±¥ó¶\u00AD", "Íô×6{bâ}^"), Language.Arabic},
            {Localizer.Decode("qY\nox", "!Ù(õFOW5\u0001\u0001ç"), Language.Armenian},
            {Localizer.Decode("ûÖÉ", "ã,ÀÉ$Wbs\u0015Ï\u0086"), Language.Awadhi},
            {Localizer.Decode("\u0004\u0016^;Û", "É\u001D´É¹ýC"), Language.Azerbaijani},
            {Localizer.Decode("\u008B\u0080ÑAX", ""), Language.Basque},
            {Localizer.Decode("\u008C\u0090ÑFR", "hï@V\u0001\u0001¦"), Language.Belarusian},
            {Localizer.Decode("\u0006\u0005_;Ä", ""), Language.Bengali},
            {Localizer.Decode("\u00AD¾²", "nì&NCe\u0019"), Language.Bhojpuri},
            {Localizer.Decode("§¿þ\u0098\u00A0", "Ç9³\u0011\u008F¯r@d3"), Language.Bosnian},
            {Localizer.Decode("p~\rei", ""), Language.Bulgarian},
            {Localizer.Decode("", ""), Language.Mandarin},
            {Localizer.Decode("\u0017\u001CVÊÂ", ""), Language.Cantonese},
            {Localizer.Decode("4?H) ", "\u0001?d²â\u0010*YÌÐÄDr³"), Language.Catalan},
            {Localizer.Decode("ÐÍë\u0085\u0086", "\u008D'\u009DfóW"), Language.Croatian},
            {Localizer.Decode(":\u0013J-/", "\"W¦9\u0084jk\n\nóì\u0011Ç"), Language.Czech},
            {Localizer.Decode("ÌÎ\u009Bù\u008F", ""), Language.Danish},
            {Localizer.Decode("AZ\u0010\n\u0007", "ÉÖ)e\u001B"), Language.Dutch},
            {Localizer.Decode("yM\u0007dk", "ÅæürÔ"), Language.English},
            {Localizer.Decode("áÿ¿Üå", "kÃdððv"), Language.Estonian},
            {Localizer.Decode("[-f\u0014\u0010", ""), Language.Finnish},
            {Localizer.Decode("ex<^M", ""), Language.French},
            {Localizer.Decode("~L\nkf", "2°Jë"), Language.Galician},
            {Localizer.Decode("ïê¿Þå", ""), Language.Georgian},
            {Localizer.Decode("0>O-5", "U\u0014ª@®"), Language.German},
            {Localizer.Decode("ùÏ\u0087öê", "Å²>å("), Language.Greek},
            {Localizer.Decode("'2c\u001C\u0012", "J\u008BU\u0015ô¶ôI"), Language.Gujarati},
            {Localizer.Decode("FP\u0011\n\u0006", ""), Language.Hebrew},
            {Localizer.Decode("üò\u008Fàþ", ""), Language.Hindi},
            {Localizer.Decode("ÞÈé\u0083\u0087", ""), Language.Hungarian},
            {Localizer.Decode("\u0007\u0006QÊÙ", "²Jn\u0003k#Òs½¸\u008A"), Language.Icelandic},
            {Localizer.Decode("?9I\"6", "\u0097î>\u0091H["), Language.Indonesian},
            {Localizer.Decode("X'`\u001D\u001E", ""), Language.Irish},
            {Localizer.Decode("T0f\u001B\r", "\u0012pÒçÏ\u0008·è7"), Language.Italian},
            {Localizer.Decode("\u008B\u0089Â¼\u00AD", ""), Language.Japanese},
            {Localizer.Decode("ÏÚ\u009Eó\u0085", "Ó!'\u0089eÒ"), Language.Javanese},
            {Localizer.Decode("", "b¹Y;áÉ9z"), Language.Kannada},
            {Localizer.Decode("®§þ\u0091»", "\u0099ÔþXçc]X\u0094\u000CG³³\u0084v"), Language.Kazakh},
            {Localizer.Decode("", "7ëÀü\u00A0\u0094À¬zÁ"), Language.Konkani},
            {Localizer.Decode("\u000C\u0001X7Ñ", ""), Language.Korean},
            {Localizer.Decode("\u0084\u008FÐNK", ""), Language.Kyrgyz},
            {Localizer.Decode("4)K!\"", "\u0014Á\u009Cå{Ø§Jß\u000C"), Language.Latvian},
            {Localizer.Decode("\u0082\u0081ÑH_", "õ|%WGs"), Language.Lithuanian},
            {Localizer.Decode("\u0094j%B]", ""), Language.Macedonian},
            {Localizer.Decode("MFG", "\u0088,¼®ùQ"), Language.Maithili},
            {Localizer.Decode("K^\u0019v\u001B", "\u0088Äçð\u0006Ûp/"), Language.Malay},
            {Localizer.Decode("¦¦ô\u00AD³", "Ý}\u00A0ÏXf\u0081uö[M á"), Language.Maltese},
            {Localizer.Decode("êü¸Õí", "G`¬3Ó5Ê××\u0088rÝ\u0085\u001Dg"), Language.Marathi},
            {Localizer.Decode("W/e\u0002\u0018", "\u0010UX|âë\u00A0T\u0012tÊ"), Language.Mongolian},
            {Localizer.Decode("5\u0007D>'", ""), Language.Nepali},
            {Localizer.Decode("", ""), Language.Norwegian},
            {Localizer.Decode("\u009E\u008A-N@", ""), Language.Oriya},
            {Localizer.Decode("bj\rfh", "E,c=\u0080"), Language.Pashto},
            {Localizer.Decode("íó´éõ", "¾\u000BÈøNÅ\u009AaÞ 0"), Language.Farsi},
            {Localizer.Decode("³¦ü\u0088\u0093", ""), Language.Polish},
            {Localizer.Decode("çê\u0088îá", ""), Language.Portuguese},
            {Localizer.Decode("ýõ¶ëç", "O°Y4±Ré"), Language.Punjabi},
            {Localizer.Decode("\u008Ek&@V", ""), Language.Romanian},
            {Localizer.Decode("äè\u0089ùç", "\u009Bl¼Ñs¨=\u0097Û|\u0006Ó3à"), Language.Russian},
            {Localizer.Decode("õì¹Òì", "vØÄrD¯ß5!"), Language.Sanskrit},
            {Localizer.Decode("äì\u0088þà", "]P?ªÁ ~Ì³ì\u0019G"), Language.Serbian},
            {Localizer.Decode("pn<QQ", ""), Language.Sindhi},
            {Localizer.Decode("\néªÂÞ", "\u0012~½+õ \rz\u009E´"), Language.Sinhala},
            {Localizer.Decode("\u0091\u0082Ý¤µ", ""), Language.Slovak},
            {Localizer.Decode("\u001F\u001FWÒÁ", "sª×v\u0007`\\\u0090"), Language.Slovenian},
            {Localizer.Decode("('v':", ""), Language.Spanish},
            {Localizer.Decode("\u000B\t«ÞÑ", "\"\u0087àí\n"), Language.Swedish},
            {Localizer.Decode("ª\u0084Áº´", "ÒÞ°|\u0015G"), Language.Tamil},
            {Localizer.Decode("\u0082\u0095(X[", ""), Language.Thai},
            {Localizer.Decode("\u0080\u0089.^C", ""), Language.Turkish},
            {Localizer.Decode("fq\u000C}n", "\u008AÉmQ"), Language.Ukrainian},
            {Localizer.Decode("\u0095\u0095Ã¥·", "Þ\u008C\"S/ú¤\u0013LK\t_@\u001CÀß\u007F"), Language.Urdu},
            {Localizer.Decode("iY\u0007db", ""), Language.Uzbek},
            {Localizer.Decode("lH\u0005yx", "v\u0016d)-!Ô0Jgiz"), Language.Vietnamese},
            {Localizer.Decode("et9\\`", ""), Language.Welsh},
            {Localizer.Decode("u|7oo", "8\u0091\u0085¼"), Language.Yoruba},
            {Localizer.Decode("6&w;)", "K)ûÛ\u009A\tq"), Language.Zulu}
        }; public static Dictionary<string, string> LanguageDisplayNames = new Dictionary<string, string>(); private static Dictionary<Language, string> codesByLanguage = new Dictionary<Language, string>();

        /// <summary>
        /// Field initializers run first in declaration order, so languagesByCode already exists.
        /// The reverse map must be filled before BuildLanguageDisplayNames, which reads it through
        /// GetLanguageCode.
        /// </summary>
        static Localizer()
        {
            foreach (var code in languagesByCode.Keys)
            {
                // Dictionary.Add throws ArgumentException if two codes map to the same Language.
                codesByLanguage.Add(languagesByCode[code], code);
            }

            BuildLanguageDisplayNames();
        }

        /// <summary>
        /// Display name is the key and the code the value, so the map turns a chosen display name
        /// back into a code; any repeated display name makes Add throw.
        /// </summary>
        private static void BuildLanguageDisplayNames()
        {
            // Added before the enum loop, so this entry comes first in insertion order.
            Localizer.LanguageDisplayNames.Add(Localizer.Decode("", "3\u001D+£f\u008FÙ"), Localizer.Decode("*\u0007\rïªÊðèÆÉÅ", ""));

            foreach (var language in (Language[])Enum.GetValues(typeof(Language)))
            {
                // Languages without a code are left out; GetLanguageCode returns null for them.
                if (GetLanguageCode(language) != null)
                {
                    Localizer.LanguageDisplayNames.Add(GetLanguageDisplayName(language), GetLanguageCode(language));
                }
            }
        }

        /// <summary>
        /// Takes effect on the first call only; later calls return at once, even with other
        /// settings, locator or culture.
        /// </summary>
        public static void Initialize(LocalizationSettings settings, IFileLocator fileLocator, string requestedCulture)
        {
            if (initialized)
            {
                return;
            }
            // Set before any loading, so if a later step throws, further calls still return early
            // and do not retry.
            Localizer.initialized = true;

            if (Localizer.SupportedCultures.Count < 2)
            {
                Localizer.DiscoverCultures(settings);
            }

            foreach (var culture in Localizer.SupportedCultures)
            {
                // The default culture gets no entry here, so the Language overload of GetString
                // cannot find a table under the default culture's code.
                if (culture != Localizer.DefaultCulture)
                {
                    Localizer.stringsByCulture.Add(culture, Localizer.LoadEmbeddedStrings(settings, culture));
                }
            }

            // Needs SupportedCultures complete, because SelectCulture picks from it.
            Localizer.LoadActiveStrings(settings, fileLocator, requestedCulture);
        }

        /// <summary>
        /// Builds the parsed table for one culture from embedded resources. ParseLines keeps the
        /// first value seen for a key, so read order sets priority. In override mode the override
        /// file is read before the base, so its keys win, and the supplement is not read. Otherwise
        /// the base is read first, so the supplement only adds keys the base lacks.
        /// </summary>
        private static Dictionary<string, string[]> LoadEmbeddedStrings(LocalizationSettings settings, string culture)
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Localizer));

            if (Localizer.resourceNames == null)
            {
                Localizer.resourceNames = assembly.GetManifestResourceNames();
            }

            string baseFile = Localizer.baseResourcePrefix + culture + Localizer.Decode("|-\u0018\u0013", "");
            // If this culture has no base resource, a fixed base name is used instead; supplement
            // and override names are still built from the culture.
            if (!Localizer.resourceNames.Contains(baseFile))
            {
                baseFile = Localizer.baseResourcePrefix + Localizer.Decode("áå¿Ìó", "") + Localizer.Decode("", "¯/C>\u0012");
            }

            string supplementFile = Localizer.supplementResourcePrefix + culture + Localizer.Decode("µÖÑÄ", "\u0092p>ZP.K\u0093ô÷");
            string overrideFile = Localizer.overrideResourcePrefix + culture + Localizer.Decode("\u001303&", "{e©²%âê\u0081");

            Dictionary<string, string[]> strings = new Dictionary<string, string[]>();
            if (settings.UseOverrideStrings)
            {
                // GetManifestResourceStream returns null for an unknown name, and ReadStream then
                // fails when it builds its StreamReader.
                using (Stream overrideStream = assembly.GetManifestResourceStream(Localizer.Decode("", "bÚU;\u001DãåäfÂÀ÷Æ") + overrideFile))
                {
                    Localizer.ReadStream(overrideStream, strings, settings);
                }

                using (Stream baseStream = assembly.GetManifestResourceStream(Localizer.Decode("çÒ¤\u008A½·´\u008AÅ±\u0096sm!DxWDGK#\"={", "Ë/\u0010¨)<Q") + baseFile))
                {
                    Localizer.ReadStream(baseStream, strings, settings);
                }
            }
            else
            {
                using (Stream baseStream = assembly.GetManifestResourceStream(Localizer.Decode("ÚýùáØÐÑÑè\u008E»©\u0087Ç¢\u0092\u008DixfxGZ\u001E", "") + baseFile))
                {
                    Localizer.ReadStream(baseStream, strings, settings);
                }

                if (settings.UseSupplementStrings)
                {
                    using (Stream supplementStream = assembly.GetManifestResourceStream(Localizer.Decode("", "") + supplementFile))
                    {
                        Localizer.ReadStream(supplementStream, strings, settings);
                    }
                }
            }

            return strings;
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255, because % binds tighter than ^. The
        /// seed is the sum of the key's first four characters, truncated to a char. Example: seed
        /// 300 gives 300 % 255 = 45 for i = 0 and 307 % 255 = 52 for i = 1. The output is always as
        /// long as the input, and XOR undoes itself, so the same key reverses the transform.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Reads the whole stream as UTF-8 lines; disposing the reader also closes the stream, and
        /// parsed entries are merged into the caller's dictionary.
        /// </summary>
        private static void ReadStream(Stream stream, Dictionary<string, string[]> strings, LocalizationSettings settings)
        {
            List<string> lines = new List<string>();
            string line;

            using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }

            Localizer.ParseLines(settings, lines.ToArray(), strings);
        }

        /// <summary>
        /// Resolves the culture, writes that culture's merged file to disk, and also writes the
        /// default culture's file. Then it reads the active table (custom file if present, else the
        /// bundled file) and the fallback table. The files are rewritten on each run, and
        /// File.Create truncates any earlier copy.
        /// </summary>
        private static void LoadActiveStrings(LocalizationSettings settings, IFileLocator fileLocator, string requestedCulture)
        {
            string culture =
                    CultureUtil.SelectCulture(requestedCulture, Localizer.SupportedCultures, Localizer.defaultLanguageCode);

            Localizer.WriteStringsFile(settings, fileLocator, culture);

            // Also load default lang define file, so that missing keys reference default
            if (culture != Localizer.defaultLanguageCode)
            {
                Localizer.WriteStringsFile(settings, fileLocator, Localizer.defaultLanguageCode);
            }

            string bundledPath = fileLocator.GetFullPath(Localizer.Decode("", "i!\u0088\"`>") + culture + Localizer.Decode("¬ýèã", ""));
            string fallbackPath = fileLocator.GetFullPath(Localizer.Decode("", "Oo\u0099é\u001A\u00AD") + Localizer.defaultLanguageCode + Localizer.Decode("éº\u00AD¨", "Sb¨iC\u0085ÕugôÊ\u0007"));
            string customPath = fileLocator.GetFullPath(Localizer.customStringsFile);

            // Only the custom file's presence is checked; a custom file that exists but can't be
            // read makes ReadStringsFile throw.
            Localizer.usingCustomStrings = File.Exists(customPath);
            // If the user has provided their own strings file, use it, else, default to ours.
            string activePath = Localizer.usingCustomStrings ? customPath : bundledPath;

            Logger.Info(LogMessage.Format(Localizer.Decode("UODOYU9+%10\u0008M\u0012\u0012îìª·å\u0095Ñ", "M\\¼²kóç\u000C\n"), activePath));
            Localizer.currentStrings = ReadStringsFile(settings, activePath);
            Localizer.fallbackStrings = ReadStringsFile(settings, fallbackPath);
        }

        /// <summary>
        /// Finds culture codes in the embedded resource names. Each name is split on '.', and the
        /// second-to-last segment is taken: "A.B.C" gives "B". That segment must start with the
        /// base prefix, and the code is the text after its last separator. In supplement mode only
        /// supplement names count, and in override mode only override names; otherwise only names
        /// that are neither. Results are sorted by display name.
        /// </summary>
        private static void DiscoverCultures(LocalizationSettings settings)
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Localizer));
            string[] names = assembly.GetManifestResourceNames();
            List<KeyValuePair<string, string>> cultures = new List<KeyValuePair<string, string>>();
            foreach (string name in names)
            {
                string[] parts = name.Split(new char[] { '.' });
                if (parts.Length >= 2)
                {
                    string fileName = parts[parts.Length - 2];
                    if (fileName.StartsWith(Localizer.baseResourcePrefix))
                    {
                        int separatorIndex = fileName.LastIndexOf(Localizer.Decode("ñ", ""));
                        string code = fileName.Substring(separatorIndex + 1);
                        // The CultureInfo constructor throws CultureNotFoundException for a code
                        // it doesn't know, and that aborts Initialize.
                        string displayName = new System.Globalization.CultureInfo(code).DisplayName;
                        bool isSupplement = fileName.StartsWith(Localizer.supplementResourcePrefix);
                        bool isOverride = fileName.StartsWith(Localizer.overrideResourcePrefix);
                        if (settings.UseSupplementStrings)
                        {
                            if (isSupplement)
                            {
                                cultures.Add(new KeyValuePair<string, string>(code, displayName));
                            }
                        }
                        else if (settings.UseOverrideStrings)
                        {
                            if (isOverride)
                            {
                                cultures.Add(new KeyValuePair<string, string>(code, displayName));
                            }
                        }
                        else if (!isSupplement && !isOverride)
                        {
                            cultures.Add(new KeyValuePair<string, string>(code, displayName));
                        }
                    }
                }
            }

            // string.CompareTo compares with the current culture's rules; the sorted codes are
            // appended after the default culture already in the list.
            cultures.Sort(delegate (KeyValuePair<string, string> first, KeyValuePair<string, string> second)
            {
                return first.Value.CompareTo(second.Value);
            }
            );
            System.Collections.Generic.List<string> codes = cultures.Select(culture => culture.Key).ToList();
            Localizer.SupportedCultures.AddRange(codes);
        }

        /// <summary>
        /// Writes one on-disk file from the embedded pieces, in the same order LoadEmbeddedStrings
        /// reads them. In override mode that is override then base, and otherwise base then an
        /// optional supplement. The first-occurrence rule then gives the same priority when the
        /// file is parsed.
        /// </summary>
        private static void WriteStringsFile(LocalizationSettings settings, IFileLocator fileLocator, string culture)
        {
            string baseFile = Localizer.baseResourcePrefix + culture + Localizer.Decode("¯ü÷â", "¿2\u0096ø8\u00910Cü\næL6\u0085");
            string supplementFile = Localizer.supplementResourcePrefix + culture + Localizer.Decode("v+\u001E\u0019", "=µÏ\u0095þ0ß");
            string overrideFile = Localizer.overrideResourcePrefix + culture + Localizer.Decode("þ£¦\u0091", ")×çç^7n");

            Assembly assembly = Assembly.GetAssembly(typeof(Localizer));

            string targetPath = fileLocator.GetFullPath(baseFile);
            // Creates any missing parent folders so File.Create doesn't fail on a fresh install.
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            using (Stream target = File.Create(targetPath))
            {
                if (settings.UseOverrideStrings)
                {
                    using (Stream overrideStream = assembly.GetManifestResourceStream(Localizer.Decode("", "¶V\u0095Å¥S03iÛcRÀ\u0007") + overrideFile))
                    {
                        overrideStream.CopyTo(target);
                    }

                    // Write a newline to break apart the 2 files, in case they were missing theirs.
                    target.Write(new byte[] { 10 }, 0, 1);

                    using (Stream baseStream = assembly.GetManifestResourceStream(Localizer.Decode("", "æw\u0084\u008DËÍe") + baseFile))
                    {
                        baseStream.CopyTo(target);
                    }
                }
                else
                {
                    using (Stream baseStream = assembly.GetManifestResourceStream(Localizer.Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕ@ec}1tHGT7;32-K", "") + baseFile))
                    {
                        baseStream.CopyTo(target);
                    }

                    if (settings.UseSupplementStrings)
                    {
                        // Write a newline to break apart the 2 files, in case they were missing theirs.
                        target.Write(new byte[] { 10 }, 0, 1);

                        using (Stream supplementStream = assembly.GetManifestResourceStream(Localizer.Decode("", "") + supplementFile))
                        {
                            supplementStream.CopyTo(target);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// File.ReadAllLines throws FileNotFoundException if the path is absent, so both paths must
        /// exist when LoadActiveStrings calls this.
        /// </summary>
        private static Dictionary<string, string[]> ReadStringsFile(LocalizationSettings settings, string path)
        {
            Dictionary<string, string[]> strings = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(path);
            Localizer.ParseLines(settings, lines, strings);
            return strings;
        }

        /// <summary>
        /// Parses trimmed lines into section-qualified entries. A header line sets the section for
        /// every later line until the next header, and lines before any header use an empty
        /// section. Other lines are split on '|' after one substring replacement. Empty fields are
        /// dropped, so "k||a|b" gives key "k" and values ["a","b"], and later indexes shift down.
        /// Blank lines are skipped, and a repeated key keeps its first values.
        /// </summary>
        private static void ParseLines(LocalizationSettings settings, string[] lines, Dictionary<string, string[]> strings)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                // Trims in place, so the caller's array is changed; both callers pass arrays they
                // built for this call.
                lines[i] = lines[i].Trim();
            }
            string section = "";
            foreach (string line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue; // no blank lines!
                }

                if (line.StartsWith(Localizer.Decode("MV", "LGkoaj4ô¬çº0")))
                {
                    // Section name...
                    section = line.Substring(2).Trim(); // just remove the two-character marker, keep this section's name
                    continue;
                }
                string[] parts = line.Replace(Localizer.Decode("u^", "åT\u0017×¬ò\u001Eg,\u000B"), Localizer.Decode("ú", "")).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                // Strip mnemonic markers on platforms other than Windows.
                if (settings.Platform != Platform.Windows)
                {
                    // Starts at 1 so the key field is never altered.
                    for (int i = 1; i < parts.Length; i++)
                    {
                        if (parts[i].Contains('_'))
                        {
                            int underscoreIndex = parts[i].IndexOf('_');
                            // Handles a trailing "(_X)" form. For "Open (_O)", the underscore is
                            // at index 6, the length is 9 = 6 + 3, '(' is at 5 and ')' at 8.
                            // Remove(5) then leaves "Open " with its trailing space. Only the
                            // first underscore is checked.
                            if (parts[i].Length == underscoreIndex + 3 && underscoreIndex > 1 && parts[i][underscoreIndex - 1] == '(' && parts[i][underscoreIndex + 2] == ')')
                            {
                                parts[i] = parts[i].Remove(underscoreIndex - 1);
                            }

                            // Runs for every part that contained an underscore, including one
                            // already cut by the step above.
                            parts[i] = parts[i].Replace(Localizer.Decode("è", "¢g\u00A0\rùq\u009F"), "");
                        }
                    }
                }

                string key = section + Localizer.Decode(":", "KGU,º") + parts[0];
                // A key already present keeps its value, which gives files read earlier priority.
                if (!strings.ContainsKey(key))
                {
                    // A line with only a key stores an empty array, and reading index 0 of it
                    // later throws IndexOutOfRangeException.
                    strings.Add(key, parts.Skip(1).ToArray());
                }
            }
        }

        /// <summary>
        /// A language with no code falls back to English. The table comes from stringsByCulture, so
        /// a code without a loaded table makes the indexer throw KeyNotFoundException. The fallback
        /// checks still use the shared default-language table.
        /// </summary>
        public static string GetString(string key, int index, Language language)
        {
            if (!Localizer.codesByLanguage.ContainsKey(language))
            {
                language = Language.English;
            }
            return GetString(Localizer.stringsByCulture[Localizer.codesByLanguage[language]], key, index, false);
        }

        public static string GetString(string key, int index = 0, bool useFallback = false)
        {
            return GetString(Localizer.currentStrings, key, index, useFallback);
        }

        /// <summary>
        /// A key in neither table returns prefix, key, separator and index. If the table has the
        /// key and fallback isn't forced, its value is returned. An index past the end returns
        /// element 0: values ["A","B"] with index 5 give "A". Otherwise the fallback value is
        /// returned, marked when custom strings are active. A negative index throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string GetString(Dictionary<string, string[]> strings, string key, int index, bool useFallback)
        {
            bool found = strings.ContainsKey(key);
            if (!found && !Localizer.fallbackStrings.ContainsKey(key))
            {
                return Localizer.missingKeyPrefix + key + Localizer.Decode("evs", "") + index.ToString();
            }
            else if (found && !useFallback)
            {
                if (index >= strings[key].Length)
                {
                    return strings[key][0];
                }
                return strings[key][index];
            }
            // Marks text that came from the default language while a user's custom file is active,
            // so such gaps stand out.
            string marker = Localizer.usingCustomStrings ? Localizer.Decode("\u0093", "ÏfºÈ¸ÙÅ") : "";
            if (index >= Localizer.fallbackStrings[key].Length)
            {
                return marker + Localizer.fallbackStrings[key][0];
            }
            return marker + Localizer.fallbackStrings[key][index];
        }

        public static string GetString(string key, params string[] args)
        {
            return GetString(key, 0, args);
        }

        /// <summary>
        /// A FormatException is raised when, for example, the template refers to more arguments
        /// than were passed. Any exception is logged, and the lookup is retried once from the
        /// fallback table; an exception in the retry is not caught.
        /// </summary>
        public static string GetString(string key, int index, params string[] args)
        {
            try
            {
                string format = Localizer.GetString(key, index, false);
                return string.Format(format, args).Trim();
            }
            catch (Exception ex)
            {
                Localizer.Logger.Error(LogMessage.Format(Localizer.Decode("", "") + key + Localizer.Decode("\u001E,\"7?\u0019H", "") + $"{index}" + Localizer.Decode("9*", "") + $"{ex}"));
                string format = Localizer.GetString(key, index, true);
                return string.Format(format, args).Trim();
            }
        }

        /// <summary>
        /// Adds weekday, date and year parts in that fixed order, joins them, and then adds an
        /// optional time with or without seconds. The separator appears only when both a date part
        /// and a time part exist, and all flags false give "". DateTime.ToString(format) uses the
        /// current culture.
        /// </summary>
        public static string ToDisplayString(this DateTime dateTime, bool showWeekday, bool showDate, bool showYear, bool showTime, bool showSeconds)
        {
            List<string> dateParts = new List<string>();

            if (showWeekday)
            {
                dateParts.Add(dateTime.ToString(Localizer.Decode("TSZ!", "")));
            }
            if (showDate)
            {
                dateParts.Add(dateTime.ToString(Localizer.Decode("%", "\u000F\rúQ\u0006\u0091Oå~ä¡]q")));
            }
            if (showYear)
            {
                dateParts.Add(dateTime.ToString(Localizer.Decode("6/$\u001D", "²jáPej\u0099³TN\u0018")));
            }

            string datePart = String.Join(Localizer.Decode("2\u0005", "ûF4§"), dateParts.ToArray());
            string timePart = "";
            if (showTime)
            {
                if (!showSeconds)
                {
                    // Decode keeps length, so this format is one character, and .NET reads a
                    // one-character format as a standard format specifier.
                    timePart = dateTime.ToString(Localizer.Decode("\u001A", ""));
                }
                else
                {
                    timePart = dateTime.ToString(Localizer.Decode("\u000B", "\u0083^R+]òwU8H\u0008Ü"));
                }
            }

            if (!String.IsNullOrEmpty(datePart) && !String.IsNullOrEmpty(timePart))
            {
                return String.Join(Localizer.DateTimeSeparator, datePart, timePart);
            }
            else if (!String.IsNullOrEmpty(datePart))
            {
                return datePart;
            }
            return timePart;
        }

        /// <summary>
        /// Same assembly as ToDisplayString, without the year part and with its own formats.
        /// </summary>
        public static string ToShortDisplayString(this DateTime dateTime, bool showWeekday, bool showDate, bool showTime, bool showSeconds)
        {
            List<string> dateParts = new List<string>();

            if (showWeekday)
            {
                dateParts.Add(dateTime.ToString(Localizer.Decode("ÁÞ×\u0081Ì", "\u001B»\u0096\u001FÅ»")));
            }
            if (showDate)
            {
                dateParts.Add(dateTime.ToString(Localizer.Decode("", "\u000B\u0005ýÒ°ýÁ\u0081uf+è\u009E!")));
            }

            string datePart = String.Join(Localizer.Decode("ìç", "õ\u0008\u0098*J\u001B"), dateParts.ToArray());
            string timePart = "";
            if (showTime)
            {
                if (!showSeconds)
                {
                    timePart = dateTime.ToString(Localizer.Decode("\"", "/\u008A°ë\u001Bl\u008AÙ_"));
                }
                else
                {
                    timePart = dateTime.ToString(Localizer.Decode("|", "\u0080\\xÒ£¿\u009C"));
                }
            }

            if (!String.IsNullOrEmpty(datePart) && !String.IsNullOrEmpty(timePart))
            {
                return String.Join(Localizer.DateTimeSeparator, datePart, timePart);
            }
            else if (!String.IsNullOrEmpty(datePart))
            {
                return datePart;
            }
            return timePart;
        }

        /// <summary>
        /// Uses a single format for the whole date instead of joined parts; the separator applies
        /// only when both date and time are shown.
        /// </summary>
        public static string ToCompactDisplayString(this DateTime dateTime, bool showDate, bool showTime, bool showSeconds)
        {
            string datePart = "";
            string timePart = "";

            if (showDate)
            {
                datePart = dateTime.ToString(Localizer.Decode("{", "lì\u0082Cé4Dß\u0018"));
            }
            if (showTime)
            {
                if (!showSeconds)
                {
                    timePart = dateTime.ToString(Localizer.Decode("K", "©åLCøMJ\u0008Ü"));
                }
                else
                {
                    timePart = dateTime.ToString(Localizer.Decode("Î", "åv\u000EP\u0019vÓ"));
                }
            }

            if (!String.IsNullOrEmpty(datePart) && !String.IsNullOrEmpty(timePart))
            {
                return String.Join(Localizer.DateTimeSeparator, datePart, timePart);
            }
            else if (!String.IsNullOrEmpty(datePart))
            {
                return datePart;
            }
            return timePart;
        }

        /// <summary>
        /// SpecifyKind only relabels the value as UTC without shifting it, so Local or Unspecified
        /// inputs are taken as UTC before ToLocalTime converts them with the machine's zone.
        /// </summary>
        public static DateTime UtcToLocal(DateTime utcTime)
        {
            return DateTime.SpecifyKind(utcTime, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Returns null for a Language with no entry; BuildLanguageDisplayNames uses that to skip
        /// such languages.
        /// </summary>
        public static string GetLanguageCode(Language language)
        {
            if (!Localizer.codesByLanguage.ContainsKey(language))
            {
                return null;
            }
            return Localizer.codesByLanguage[language];
        }

        /// <summary>
        /// Exact match first. Otherwise it takes the first five-character code, in dictionary
        /// enumeration order, whose first two characters equal the input's: "xy" matches "xy-ZZ".
        /// One prefix is sent to a fixed entry, and no match gives English. A null code throws
        /// ArgumentNullException, and a code shorter than two characters makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Language GetLanguage(string code)
        {
            Language language;
            if (Localizer.languagesByCode.TryGetValue(code, out language))
            {
                return language;
            }
            foreach (string knownCode in Localizer.languagesByCode.Keys)
            {
                if (knownCode.Length == 5 && knownCode.StartsWith(code.Substring(0, 2)))
                {
                    if (knownCode.StartsWith(Localizer.Decode("\u009E\u0083", "")))
                    {
                        return Localizer.languagesByCode[Localizer.Decode("G,f\u0011\u0017", "°6uà5)\u00032ãv")];
                    }
                    return Localizer.languagesByCode[knownCode];
                }
            }
            return Language.English;
        }

        /// <summary>
        /// Only CultureNotFoundException is caught. Then the preset text is kept and a warning
        /// logged, and a null code's ArgumentNullException is not caught. A display name starting
        /// with a fixed prefix is replaced by the enum member's name.
        /// </summary>
        public static string GetLanguageDisplayName(Language language)
        {
            string code = GetLanguageCode(language);
            string displayName = Localizer.Decode("TfdxrSE", "«~R\u0084eÄ");
            try
            {
                displayName = CultureInfo.GetCultureInfo(code).DisplayName;
            }
            catch (CultureNotFoundException)
            {
                Localizer.Logger.Warn(LogMessage.Format(Localizer.Decode("\u00AD\u0080\u0090p~`|\0IAA\u001C%%$6;\\M", "") + code));
            }
            if (displayName.StartsWith(Localizer.Decode("ùÝÑ¯§¸¸", "6~>¹\u0090\u008Fö")))
            {
                displayName = $"{language}";
            }
            return displayName;
        }
    }
}
