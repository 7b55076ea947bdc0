using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    /// <summary>
    /// A static class for managing localization of text in the application.
    /// </summary>
    public static class Localize
    {
        // The default culture.
        public static readonly string DefaultCulture;

        // The list of cultures we cache to.
        public static List<string> Cultures;

        // The name of the text override file on disk.
        private static readonly string OverrideFileName;
        private static readonly string FallbackCulture;

        private static readonly string MissingTextPrefix;

        private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log;

        // The cache of all localizations.
        private static Dictionary<string, Dictionary<string, string[]>> CultureCache;

        // The cache of the chosen language.
        private static Dictionary<string, string[]> CurrentText;

        // The cache of the fall back language.
        private static Dictionary<string, string[]> FallbackText;

        // True if the cache has been initialized.
        private static bool Initialized;

        // True if the cache was from disk, false if from embedded.
        private static bool FromDisk;

        // All the resource lists in the executing assembly.
        private static string[] ResourceNames;

        private static readonly string TextFilePrefix;
        private static readonly string DebugFilePrefix;
        private static readonly string HelperFilePrefix;

        // The separator between dates and times.
        public static readonly string DateTimeSeparator;

        // Map of all available cultureNames.
        private static Dictionary<string, WelreLio.Core.Enums.Language> CultureMap;

        // Map of all available language names.
        public static Dictionary<string, string> LanguageNames;

        // Map of all available cultures in reverse.
        private static Dictionary<WelreLio.Core.Enums.Language, string> ReverseCultureMap;

        /// <summary>
        /// Sets up the static data of the <see cref="Localize"/> class.
        /// </summary>
        static Localize()
        {
            // The default culture and the list of cultures.
            DefaultCulture = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._________x__xx___xxxxx__;
            Cultures = new List<string>() { DefaultCulture };

            // File names and prefixes.
            OverrideFileName = Decipher("1ëèóõÉÝÏÁÕ¬¤ÿ¬§\u0092", "Ø×P|AýIi\u0093s\u009F");
            FallbackCulture = Decipher("59s0?", "\u0088ìùàI%\u0089");
            MissingTextPrefix = Decipher("§\u009D\u009A`dfl|PB]W`xn", "jWÏZìÝúÁ\u008BÍ");

            // The logger.
            Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decipher("", "\u0012óÒ\u0006|Þ"));

            // The caches.
            CultureCache = new Dictionary<string, Dictionary<string, string[]>>();
            CurrentText = new Dictionary<string, string[]>();
            FallbackText = new Dictionary<string, string[]>();
            Initialized = false;
            FromDisk = false;

            // Resource prefixes.
            TextFilePrefix = Decipher("", "Q>\u0096\u0083â");
            DebugFilePrefix = Decipher("", "d°87");
            HelperFilePrefix = Decipher("", "");
            DateTimeSeparator = Decipher("¥°", "ÔÈ³8þ¿");

            // The supported cultures.
            CultureMap = new Dictionary<string, WelreLio.Core.Enums.Language>()
            {
                { Decipher("OS\u0011\u0019\u000B", "gß\u0087_:&;^×Òi"), WelreLio.Core.Enums.Language.Afrikaans },
                { Decipher("ÅÌé\u008A\u009E", "ó*÷\u00A0½³r"), WelreLio.Core.Enums.Language.Albanian },
                { Decipher("\u0092\u0088/ZQ", "\u0093þ\u008DÓ·«"), WelreLio.Core.Enums.Language.Arabic },
                { Decipher("", "\u001EÞ»ó¸¢"), WelreLio.Core.Enums.Language.Armenian },
                { Decipher("ËÆÙ", ""), WelreLio.Core.Enums.Language.Awadhi },
                { Decipher("YEk\u000C\u000E", "fÌä ºÂ\u0095\u009EZ"), WelreLio.Core.Enums.Language.Azerbaijani },
                { Decipher("if7d{", ""), WelreLio.Core.Enums.Language.Basque },
                { Decipher("\u0001\u000F\\:&", ""), WelreLio.Core.Enums.Language.Belarusian },
                { Decipher("\u0089\u009CÔCL", "Ù\u0014R« [Æ"), WelreLio.Core.Enums.Language.Bengali },
                { Decipher("", ""), WelreLio.Core.Enums.Language.Bhojpuri },
                { Decipher("\u0005\u001DX>Â", "\u0098´ã6ïÃ\"ÃË\u0016èÙ`"), WelreLio.Core.Enums.Language.Bosnian },
                { Decipher("\u001BçªÌÒ", "Û!É²Û°¦\u00AD¯÷"), WelreLio.Core.Enums.Language.Bulgarian },
                { Decipher("\u009F\u0084Þ¹L", "n±xM.\u008BÇP\u0013¤"), WelreLio.Core.Enums.Language.Mandarin },
                { Decipher("·¼öª¢", "·\u008BS7B¸äÄ\"~^\u000CåC"), WelreLio.Core.Enums.Language.Cantonese },
                { Decipher("\u008D\u0094ÑAX", "v@Öam¯"), WelreLio.Core.Enums.Language.Catalan },
                { Decipher("\u009C\u0089.BC", ""), WelreLio.Core.Enums.Language.Croatian },
                { Decipher("ôí\u0088ïé", "D-9ìÈ\u0095\u0018,?"), WelreLio.Core.Enums.Language.Czech },
                { Decipher("CO\u0018x\u0008", "l]D\u0019\u0011,U{\t"), WelreLio.Core.Enums.Language.Danish },
                { Decipher("\u009B\u0090)E^", "¤\u0094dX÷2"), WelreLio.Core.Enums.Language.Dutch },
                { Decipher("Z(`\u0001\u0008", "\u0016ç0\u0011-\u00AD"), WelreLio.Core.Enums.Language.English },
                { Decipher("\u0012\n¨ÉÖ", ""), WelreLio.Core.Enums.Language.Estonian },
                { Decipher("\u0084\u0080Ý±·", "/AÃ®\u000BÞ<ëª\u009E\u000C kEQü"), WelreLio.Core.Enums.Language.Finnish },
                { Decipher("Ý°ä\u0096\u0085", ""), WelreLio.Core.Enums.Language.French },
                { Decipher("\u008A\u0098ÖFY", ""), WelreLio.Core.Enums.Language.Galician },
                { Decipher("ñÀ\u0085èó", "·Ç(ò\u0008\u009DÏ%PãÜ"), WelreLio.Core.Enums.Language.Georgian },
                { Decipher("äâ£ÑÙ", ">|µ\u0010ñW"), WelreLio.Core.Enums.Language.German },
                { Decipher("¬¼ú\u0099·", "3\u001D\u0008q="), WelreLio.Core.Enums.Language.Greek },
                { Decipher("\u0015\u000C\u00ADÎÀ", "=.J¼Ý2» «"), WelreLio.Core.Enums.Language.Gujarati },
                { Decipher("R$e\u0006\u001A", "®sÙ>r\u0014W¢ÙÂ*\u0017ý"), WelreLio.Core.Enums.Language.Hebrew },
                { Decipher("\u0098\u009EÓOC", "Í°vû"), WelreLio.Core.Enums.Language.Hindi },
                { Decipher("\u0015ñ¦ÚÌ", "^Áûa\u0086Î\u001D"), WelreLio.Core.Enums.Language.Hungarian },
                { Decipher("ª¹ü\u0091\u008C", "#aÐnøÁ³"), WelreLio.Core.Enums.Language.Icelandic },
                { Decipher("Ó¥å\u0086\u0092", ""), WelreLio.Core.Enums.Language.Indonesian },
                { Decipher("q|\tbw", "U&ò§\u00AD\u0084"), WelreLio.Core.Enums.Language.Irish },
                { Decipher("\u009A\u008E/@D", ""), WelreLio.Core.Enums.Language.Italian },
                { Decipher("\u009B\u0099-M^", ""), WelreLio.Core.Enums.Language.Japanese },
                { Decipher("\u008D\u0098Øµ@", ""), WelreLio.Core.Enums.Language.Javanese },
                { Decipher("\0\u001CTÉÉ", "H\u009B\t~\u0095[Ñ)"), WelreLio.Core.Enums.Language.Kannada },
                { Decipher("\0\u0019TËÝ", ""), WelreLio.Core.Enums.Language.Kazakh },
                { Decipher("ùöË", "/ri\u0087üµ"), WelreLio.Core.Enums.Language.Konkani },
                { Decipher("ÉÆ\u009Düì", ""), WelreLio.Core.Enums.Language.Korean },
                { Decipher("(3|\u0013\u0018", "\u0012§¼Ìø"), WelreLio.Core.Enums.Language.Kyrgyz },
                { Decipher("¿¬Ì¤¹", ""), WelreLio.Core.Enums.Language.Latvian },
                { Decipher("\u008A\u0099Ù·W", ""), WelreLio.Core.Enums.Language.Lithuanian },
                { Decipher("87N':", "+Yke)T\u009FV"), WelreLio.Core.Enums.Language.Macedonian },
                { Decipher("£´µ", "ÔÈ8øÔ,»#´"), WelreLio.Core.Enums.Language.Maithili },
                { Decipher("éø¿Ôù", "ñ-ýg\u008B\u0002R"), WelreLio.Core.Enums.Language.Malay },
                { Decipher("\u0015\u000B«ÀÀ", ""), WelreLio.Core.Enums.Language.Maltese },
                { Decipher("¯»ý\u009E\u0090", ""), WelreLio.Core.Enums.Language.Marathi },
                { Decipher("\u0094o%BX", "ª\r¦\u009Bç_\u0081Ü"), WelreLio.Core.Enums.Language.Mongolian },
                { Decipher("\u0008\u0008Y5Ò", ""), WelreLio.Core.Enums.Language.Nepali },
                { Decipher("Ó«æ\u009C\u0096", "DXø(ÚÏ"), WelreLio.Core.Enums.Language.Norwegian },
                { Decipher("FB\u001Aw\u000B", "*$´&%\u0019\u0085"), WelreLio.Core.Enums.Language.Oriya },
                { Decipher("÷ý¸Ýå", "ÅhX\u0001\u0094t"), WelreLio.Core.Enums.Language.Pashto },
                { Decipher("ÕÛì\u0081\u009D", "\u001DD\u00AD¤I¡~"), WelreLio.Core.Enums.Language.Farsi },
                { Decipher("PK\u0003ep", ""), WelreLio.Core.Enums.Language.Polish },
                { Decipher("Î±á\u0091\u0088", ""), WelreLio.Core.Enums.Language.Portuguese },
                { Decipher("÷ï¸Õí", ""), WelreLio.Core.Enums.Language.Punjabi },
                { Decipher("\u0087\u0093)Y]", "Ðï½wÊ7"), WelreLio.Core.Enums.Language.Romanian },
                { Decipher("79~\u00084", "\u0017l\"\u009F\u00A0"), WelreLio.Core.Enums.Language.Russian },
                { Decipher("¦½Î£¿", "¦\rá@`ú\u0094¹"), WelreLio.Core.Enums.Language.Sanskrit },
                { Decipher("¿¡÷³»", "\u0006³*è+_\u008Efy"), WelreLio.Core.Enums.Language.Serbian },
                { Decipher("\u000Fç§ØÖ", "\u009A\u0096nÜ´Ü\u0015o!³Édm"), WelreLio.Core.Enums.Language.Sindhi },
                { Decipher("\u0096\u0085Þ¶I", "1\n\u0018\u0092õ"), WelreLio.Core.Enums.Language.Sinhala },
                { Decipher("\u000Eï¦ÁÒ", "\u0087×:ã,\\\n¼"), WelreLio.Core.Enums.Language.Slovak },
                { Decipher("pf<KV", ""), WelreLio.Core.Enums.Language.Slovenian },
                { Decipher("¥´ã\u0090\u008F", ""), WelreLio.Core.Enums.Language.Spanish },
                { Decipher("\u0082\u008E-TK", "osEÉ\u008F\tP\"l"), WelreLio.Core.Enums.Language.Swedish },
                { Decipher("º´ñª¤", "\u000Bmhíí\u008F~"), WelreLio.Core.Enums.Language.Tamil },
                { Decipher("\u0007\u0012¬ÜÇ", "ý6aÝò\u008FXÉ"), WelreLio.Core.Enums.Language.Thai },
                { Decipher("]B\u001Aj\u0017", "_èpp\u0015i½\u0087"), WelreLio.Core.Enums.Language.Turkish },
                { Decipher(";>q6+", ""), WelreLio.Core.Enums.Language.Ukrainian },
                { Decipher("w{=GU", ""), WelreLio.Core.Enums.Language.Urdu },
                { Decipher("", "\u007FûèÌçu r\r3"), WelreLio.Core.Enums.Language.Uzbek },
                { Decipher("7!b\0\u0013", ""), WelreLio.Core.Enums.Language.Vietnamese },
                { Decipher("æõ¾Ýã", "\u0096\u0084\u001BOðªï@"), WelreLio.Core.Enums.Language.Welsh },
                { Decipher("IX\u0013\u000B\u000B", "°\u0003¾½\u000B\u000Bå&"), WelreLio.Core.Enums.Language.Yoruba },
                { Decipher("¾¾ÿ\u0083¡", "\u00A0Ocqí\u0013"), WelreLio.Core.Enums.Language.Zulu }
            };

            // The name maps.
            LanguageNames = new Dictionary<string, string>();
            ReverseCultureMap = new Dictionary<WelreLio.Core.Enums.Language, string>();

            // Build the reverse map of cultures.
            foreach (string cultureName in CultureMap.Keys)
            {
                ReverseCultureMap.Add(CultureMap[cultureName], cultureName);
            }

            // Build the language names.
            BuildLanguageNames();
        }

        /// <summary>
        /// Initializes a <see cref="Localize"/> class.
        /// </summary>
        /// <param name="context">The app context.</param>
        /// <param name="paths">Resolves the file paths of the localization files.</param>
        /// <param name="culture">The culture to use for text.</param>
        public static void Initialize(AppDescription context, WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ paths, string culture)
        {
            // If we're already initialized.
            if (Initialized)
            {
                // Dump out.
                return;
            }

            // We're initializing.
            Initialized = true;

            // If no cultures have been cached.
            if (Cultures.Count < 2)
            {
                // Scan assemblies for culture caches.
                ScanCultures(context);
            }

            // For every culture.
            foreach (string s in Cultures)
            {
                // If this is not the default.
                if (s != DefaultCulture)
                {
                    // Add a cache.
                    CultureCache.Add(s, LoadEmbeddedCulture(context, s));
                }
            }

            // Load the preferred culture.
            LoadPreferredCulture(context, paths, culture);
        }

        /// <summary>
        /// Loads the text of a culture from the resources embedded in the assembly.
        /// </summary>
        /// <param name="context">The app context.</param>
        /// <param name="culture">The culture to load.</param>
        /// <returns>Localized text.</returns>
        private static Dictionary<string, string[]> LoadEmbeddedCulture(AppDescription context, string culture)
        {
            // Get the assembly.
            Assembly assembly = Assembly.GetAssembly(typeof(Localize));

            // Cache the resource names.
            if (ResourceNames == null)
            {
                ResourceNames = assembly.GetManifestResourceNames();
            }

            // The text file of this culture, or the default one if it isn't embedded.
            string textFile = TextFilePrefix + culture + Decipher("ï¼·¢", "");
            if (!ResourceNames.Contains(textFile))
            {
                textFile = TextFilePrefix + Decipher("Y-g\u0004\u000B", "") + Decipher("\u009FÌÇ²", "\u001E\u009B\u007Fx³?Ç;âv½ÑN");
            }

            // The debug and translation helper files of this culture.
            string debugFile = DebugFilePrefix + culture + Decipher("\u0099Ê½¸", "");
            string helperFile = HelperFilePrefix + culture + Decipher("¹êÝØ", "¶f&TÁ\u0087lª(\u0003ò");

            // Create the return value.
            Dictionary<string, string[]> text = new();

            // If the translation helper is on.
            if (context.____xx___x__x_x_xx_x_xx)
            {
                // First, read the translation helper text.
                using (Stream helperStream = assembly.GetManifestResourceStream(Decipher("aT&\u0008#96\u0008C7\u0014ðì¾ÅûÖÃÆÈ¢\u00AD¼ø", "¬\u0097é\u0007ÞJ") + helperFile))
                {
                    ReadStream(helperStream, text, context);
                }

                // Second, read the text.
                using (Stream textStream = assembly.GetManifestResourceStream(Decipher("", "") + textFile))
                {
                    ReadStream(textStream, text, context);
                }
            }
            else
            {
                // Read the text.
                using (Stream textStream = assembly.GetManifestResourceStream(Decipher("", "\u0088i±8P6M´Í") + textFile))
                {
                    ReadStream(textStream, text, context);
                }

                // If we're in debug mode.
                if (context.__xxxx______x_xx____x_x_)
                {
                    // Add the debug text.
                    using (Stream debugStream = assembly.GetManifestResourceStream(Decipher("", "") + debugFile))
                    {
                        ReadStream(debugStream, text, context);
                    }
                }
            }

            // Return the localized text.
            return text;
        }

        /// <summary>
        /// Reads all lines of a stream into a map of localized text.
        /// </summary>
        /// <param name="stream">The stream to read.</param>
        /// <param name="text">The map to fill.</param>
        /// <param name="context">The app context.</param>
        private static void ReadStream(Stream stream, Dictionary<string, string[]> text, AppDescription context)
        {
            // The lines read.
            List<string> lines = new();
            string line;

            // Read every line.
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }

            // Build the map.
            ParseLines(context, lines.ToArray(), text);
        }

        /// <summary>
        /// Writes the text files of the preferred culture to disk and loads them.
        /// </summary>
        /// <param name="context">The app context.</param>
        /// <param name="paths">Resolves the file paths of the localization files.</param>
        /// <param name="culture">The preferred culture.</param>
        private static void LoadPreferredCulture(AppDescription context, WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ paths, string culture)
        {
            // If the Culture doesn't exist in the assembly, fall back to default.
            string matchedCulture = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._xxx__xxxxx_xx_xxx_xx_x_(culture, Cultures, FallbackCulture);

            // Write the text of the culture and of the fall back culture.
            WriteCultureFile(context, paths, matchedCulture);
            if (matchedCulture != FallbackCulture)
            {
                WriteCultureFile(context, paths, FallbackCulture);
            }

            // Get the file of the culture.
            string cultureFile = Decipher("ÁûøÃÅÙÍß±¥¼´¾", "") + matchedCulture + Decipher("n36!", "5°«®u\u008E#ös");
            string culturePath = paths._xxxx_x_x__xx___xxxx__(cultureFile);

            // Get the file of the fall back culture.
            string fallbackFile = Decipher("", "!Ý]O\u001E-\u00AD") + FallbackCulture + Decipher("&{ni", "ËÁ´Åªå");
            string fallbackPath = paths._xxxx_x_x__xx___xxxx__(fallbackFile);

            // If there's an override file on disk, use it.
            string overridePath = paths._xxxx_x_x__xx___xxxx__(OverrideFileName);
            FromDisk = File.Exists(overridePath);
            string textPath = FromDisk ? overridePath : culturePath;

            // Log the file used.
            Log._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decipher("9\u0013àëýñåÇÙÝÔ¬é¶¾²\u0080ÖÓ\u00812t", "°ðÇ\u000Cyá\u0018"), textPath));

            // Get all the text in the localization.
            CurrentText = LoadFile(context, textPath);
            FallbackText = LoadFile(context, fallbackPath);
        }

        /// <summary>
        /// Scans the embedded resources of the assembly for text files and adds
        /// their cultures to the list of cultures.
        /// </summary>
        /// <param name="context">The app context.</param>
        private static void ScanCultures(AppDescription context)
        {
            // Get all resource lists.
            string[] resourceNames = Assembly.GetAssembly(typeof(Localize)).GetManifestResourceNames();

            // The list of cultures found.
            List<KeyValuePair<string, string>> foundCultures = new();

            // For each resource name.
            foreach (string resourceName in resourceNames)
            {
                // Split into terms.
                string[] terms = resourceName.Split('.');

                // If we have enough terms.
                if (terms.Length >= 2)
                {
                    // Get second last term.
                    string fileName = terms[terms.Length - 2];

                    // If the file is representative localization.
                    if (fileName.StartsWith(TextFilePrefix))
                    {
                        // Index of the culture string.
                        int index = fileName.LastIndexOf(Decipher("Ô", ""));

                        // The culture name.
                        string cultureName = fileName.Substring(index + 1);

                        // Get the display name from the name of the culture.
                        string displayName = new CultureInfo(cultureName).DisplayName;

                        // If this is a debug text file.
                        bool isDebugFile = fileName.StartsWith(DebugFilePrefix);

                        // The same for a translation helper file.
                        bool isHelperFile = fileName.StartsWith(HelperFilePrefix);

                        // If we're in debug mode.
                        if (context.__xxxx______x_xx____x_x_)
                        {
                            // Only accept debug localization files.
                            if (isDebugFile)
                            {
                                // Add this file with the proper display name.
                                foundCultures.Add(new KeyValuePair<string, string>(cultureName, displayName));
                            }
                        }
                        // Else if the translation helper is on.
                        else if (context.____xx___x__x_x_xx_x_xx)
                        {
                            // Only accept translation helper localization files.
                            if (isHelperFile)
                            {
                                // Add this file with the proper display name.
                                foundCultures.Add(new KeyValuePair<string, string>(cultureName, displayName));
                            }
                        }
                        // Else we're in user mode.
                        else
                        {
                            // Make sure it's not a special debug file.
                            if (!(isDebugFile || isHelperFile))
                            {
                                // Add this file with the proper display name.
                                foundCultures.Add(new KeyValuePair<string, string>(cultureName, displayName));
                            }
                        }
                    }
                }
            }

            // Sort the list of cultures by display name.
            foundCultures.Sort((left, right) => left.Value.CompareTo(right.Value));

            // Add the cultures.
            Cultures.AddRange(foundCultures.Select(pair => pair.Key).ToList());
        }

        /// <summary>
        /// Writes an embedded text replacement to disk.
        /// </summary>
        /// <param name="context">The app context.</param>
        /// <param name="paths">Resolves the file paths.</param>
        /// <param name="culture">The culture to use.</param>
        private static void WriteCultureFile(AppDescription context, WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ paths, string culture)
        {
            // Build the resource names of the culture.
            string textFile = TextFilePrefix + culture + Decipher("\u009FÌÇ²", "");
            string debugFile = DebugFilePrefix + culture + Decipher("", "î\u0015£±");
            string helperFile = HelperFilePrefix + culture + Decipher("Ø\u0089}x", "D@â\u008F¸~YA");

            // Get the assembly.
            Assembly assembly = Assembly.GetAssembly(typeof(Localize));

            string path = paths._xxxx_x_x__xx___xxxx__(textFile);

            // Make sure there's a directory to hold the text file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            // Open the file for writing.
            using (Stream output = File.Create(path))
            {
                // If the translation helper is on.
                if (context.____xx___x__x_x_xx_x_xx)
                {
                    // First, write the translation helper text.
                    using (Stream helperStream = assembly.GetManifestResourceStream(
                        Decipher("", "") + helperFile))
                    {
                        helperStream.CopyTo(output);
                    }

                    // Write a line feed next.
                    output.Write(new byte[] { 10 }, 0, 1);

                    // Second, write the embedded text.
                    using (Stream textStream = assembly.GetManifestResourceStream(
                        Decipher("þÙÝý´¬½µÌª\u009F\u0085\u009B(_qhM\\BT[6b", "") + textFile))
                    {
                        textStream.CopyTo(output);
                    }
                }
                else
                {
                    // First, write the embedded text.
                    using (Stream textStream = assembly.GetManifestResourceStream(
                        Decipher("", "Öy\u008EsÑ\u0001") + textFile))
                    {
                        textStream.CopyTo(output);
                    }

                    // If we're in debug mode.
                    if (context.__xxxx______x_xx____x_x_)
                    {
                        // Write a line feed next.
                        output.Write(new byte[] { 10 }, 0, 1);

                        // Second, write the embedded debug text.
                        using (Stream debugStream = assembly.GetManifestResourceStream(
                            Decipher("z]Y\u00018011H.\u001B\tç§ÂòíÊÙÁÙ¤»á", "Õ\u0085\u008AH)s") + debugFile))
                        {
                            debugStream.CopyTo(output);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load dictionary of text from disk.
        /// </summary>
        /// <param name="context">The app context.</param>
        /// <param name="path">The path to the file to load.</param>
        /// <returns>Localized text.</returns>
        private static Dictionary<string, string[]> LoadFile(AppDescription context, string path)
        {
            // Create stub return value.
            Dictionary<string, string[]> text = new();

            // Read the file.
            string[] lines = File.ReadAllLines(path);

            // Build the map.
            ParseLines(context, lines, text);

            // Return the dictionary of localized values.
            return text;
        }

        /// <summary>
        /// Builds a map of all dual columned lines in the raw text.
        /// </summary>
        /// <param name="context">The app context.</param>
        /// <param name="lines">The lines of raw text.</param>
        /// <param name="text">The map to fill.</param>
        private static void ParseLines(AppDescription context, string[] lines, Dictionary<string, string[]> text)
        {
            // Trim the lines.
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = lines[i].Trim();
            }

            // Keep the current key.
            string section = "";

            // For each text replacement.
            foreach (string line in lines)
            {
                // If there something usable on the line.
                if (!string.IsNullOrWhiteSpace(line))
                {
                    // If this is a section declaration.
                    if (line.StartsWith(Decipher("\u001B\u001C", "")))
                    {
                        // Strip out section declaration.
                        section = line.Substring(2).Trim();
                    }
                    // Otherwise this is a replacement.
                    else
                    {
                        // Get the various terms of the replacement.
                        string[] terms = line.Replace(Decipher("ôÁ", "ð\u008A¸tw©.\u0091-&"), Decipher("\n", "æ^\u0006´U¿")).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                        // Build the key.
                        string key = section + Decipher("¹", "\u001Eì\u0097ôæ*ôøVÑ") + terms[0];

                        // If we're not running on Windows, strip out the
                        // disambiguation decorators.
                        if (context.OsFamily != WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Windows)
                        {
                            // For each term except the actual key.
                            for (int i = 1; i < terms.Length; i++)
                            {
                                // If we have potential disambiguation.
                                if (terms[i].Contains('_'))
                                {
                                    // Get the first underscore
                                    int underscore = terms[i].IndexOf('_');

                                    // If the term ends in a single character in parenthesis after the underscore.
                                    if (terms[i].Length == underscore + 3 && underscore > 1 && terms[i][underscore - 1] == '(' && terms[i][underscore + 2] == ')')
                                    {
                                        // Drop the parenthesis and what follows.
                                        terms[i] = terms[i].Remove(underscore - 1);
                                    }

                                    // Strip out the decorator.
                                    terms[i] = terms[i].Replace(Decipher(">", "z*ÜßñÐ#v\u00A0Z\u0095£=ó×"), "");
                                }
                            }
                        }

                        // If this is a new entry.
                        if (!text.ContainsKey(key))
                        {
                            // Add the replacement.
                            text.Add(key, terms.Skip(1).ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the text for the provided name, using the provided culture.
        /// </summary>
        /// <param name="name">The name to get text for.</param>
        /// <param name="index">The index into the word; used for pluralization.</param>
        /// <param name="culture">The culture to get.</param>
        /// <returns>The localized word for the supplied culture.</returns>
        public static string GetText(string name, int index, WelreLio.Core.Enums.Language culture)
        {
            // If the culture is missing, fall back to the default language.
            if (!ReverseCultureMap.ContainsKey(culture))
            {
                // Use the default language.
                culture = WelreLio.Core.Enums.Language.English;
            }

            // Pass in the cached culture.
            return GetText(
                CultureCache[ReverseCultureMap[culture]],
                name,
                index,
                false);
        }

        /// <summary>
        /// Gets the text for the provided name, using the culture determined at init.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="index">The index into the word; used for pluralization.</param>
        /// <param name="useFallback">Use the fall back language.</param>
        /// <returns>The localized word.</returns>
        public static string GetText(string name, int index = 0, bool useFallback = false)
        {
            // Get the value using the preferred culture.
            return GetText(CurrentText, name, index, useFallback);
        }

        /// <summary>
        /// Gets the text for the provided name, using the provided culture.
        /// </summary>
        /// <param name="cultureText">The culture text.</param>
        /// <param name="name">The name to get text for.</param>
        /// <param name="index">The index into the word; used for pluralization.</param>
        /// <param name="useFallback">Use the fall back language.</param>
        /// <returns>The localized word.</returns>
        private static string GetText(Dictionary<string, string[]> cultureText, string name, int index, bool useFallback)
        {
            // If the text doesn't exist, exit
            bool exists = cultureText.ContainsKey(name);
            if (!exists && !FallbackText.ContainsKey(name))
            {
                // Return an error.
                return MissingTextPrefix + name + Decipher("\u000C\t\u001A", "[muíb\u008B") + index;
            }
            // Else if the text exists in this language, return it.
            else if (exists && !useFallback)
            {
                // If the index is out of range, return the singular.
                if (index >= cultureText[name].Length)
                {
                    return cultureText[name][0];
                }

                // Return the requested index.
                return cultureText[name][index];
            }

            // The decorator
            string decorator = FromDisk ? Decipher("\u008D", "çÝìô\u008Bß7HÑ") : "";

            // If the index is out of range, return the singular.
            if (index >= FallbackText[name].Length)
            {
                // Return the singular.
                return decorator + FallbackText[name][0];
            }

            // Return the requested index.
            return decorator + FallbackText[name][index];
        }

        /// <summary>
        /// Gets the text based on a singular term and added terms.
        /// </summary>
        /// <param name="name">The singular term.</param>
        /// <param name="args">Added terms.</param>
        /// <returns>A formatted bit of text.</returns>
        public static string GetText(string name, params string[] args)
        {
            // Build term.
            return GetText(name, 0, args);
        }

        /// <summary>
        /// Gets the text based on a supplied index, a singular term,
        /// and added terms.
        /// </summary>
        /// <param name="name">The term to build.</param>
        /// <param name="index">The index into the term.</param>
        /// <param name="args">Added terms.</param>
        /// <returns>A formatted bit of text.</returns>
        public static string GetText(string name, int index, params string[] args)
        {
            // Try - catch the whole thing.
            try
            {
                // Build the string in addition terms.
                return string.Format(
                    GetText(name, index, false),
                    args
                // Trim whitespace added by terms set to null.
                ).Trim();
            }
            catch (Exception exception)
            {
                // Forward the error.
                Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                    Decipher("#\u0015\u0017\u001Eòýùøð\u0085ËÖÎµ¡¡±ý", "\u000Ceâ\u0012\u0095Ä")
                    + name
                    + Decipher("", "")
                    + $"{index}"
                    + Decipher("ÍÞ", "Ò¢í\u0094")
                    + $"{exception}"));

                // Retry with the fall back language.
                return string.Format(
                    GetText(name, index, true),
                    args
                // Trim whitespace added by terms set to null.
                ).Trim();
            }
        }

        /// <summary>
        /// Extension method that gives the localized value of a date and time.
        /// </summary>
        /// <param name="dateTime">Local time.</param>
        /// <param name="showDates">True - Include Dates in output.</param>
        /// <param name="showAbbreviatedDates">True - Include Abbreviated Dates in output.</param>
        /// <param name="showLongDates">True - Include Long Dates in output.</param>
        /// <param name="showTimes">True - Include Times in output.</param>
        /// <param name="showSeconds">True - Include Seconds in output.</param>
        /// <returns>Localized value.</returns>
        public static string ToLocalizedDateTime(this DateTime dateTime, bool showDates, bool showAbbreviatedDates, bool showLongDates, bool showTimes, bool showSeconds)
        {
            // Build a list of date parts.
            List<string> dateParts = new();

            // If we're to show dates in output.
            if (showDates)
            {
                // Add to the list of date parts.
                dateParts.Add(dateTime.ToString(Decipher("ÑØ§®", "")));
            }

            // If we're to show abbreviated dates in output.
            if (showAbbreviatedDates)
            {
                // Add to the list of date parts.
                dateParts.Add(dateTime.ToString(Decipher("\u0017", "")));
            }

            // If we're to show long dates in output.
            if (showLongDates)
            {
                // Add to the list of date parts.
                dateParts.Add(dateTime.ToString(Decipher("]RK@", "rÀ\u008BeAÅ/hO\u0015¤4")));
            }

            // Create a delimited string of all the pieces we need for the date.
            string date = string.Join(Decipher("\u008A\u008D", "à\u0081Hûº§'Ó`&"), dateParts.ToArray());

            // Holds the time.
            string time = "";

            // If we're to show times in output.
            if (showTimes)
            {
                // If we're not to include seconds in output.
                if (!showSeconds)
                {
                    // Just add the short times.
                    time = dateTime.ToString(Decipher("·", ""));
                }
                else
                {
                    // Add the long times.
                    time = dateTime.ToString(Decipher("\r", ""));
                }
            }

            // If there are both dates and times.
            if (!string.IsNullOrEmpty(date) && !string.IsNullOrEmpty(time))
            {
                // Seperate them.
                return string.Join(DateTimeSeparator, date, time);
            }
            // If there are only dates.
            else if (!string.IsNullOrEmpty(date))
            {
                // Return just the dates.
                return date;
            }
            // Else there are only times.
            else
            {
                // Return just the times.
                return time;
            }
        }

        /// <summary>
        /// String deciphering utility.
        /// </summary>
        /// <param name="cipherText">Hashed string to expand.</param>
        /// <param name="key">Stepdown key.</param>
        /// <returns>Expanded string.</returns>
        private static string Decipher(string cipherText, string key)
        {
            // Create initial key.
            char initialKey = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]
            );
            // Convert string into char array of which we can edit the values.
            char[] chars = cipherText.ToCharArray();

            // Apply the stepped key.
            for (int i = 0; i < chars.Length; i++)
            {
                // Lowerkey.
                chars[i] = (char)(chars[i] ^ ((initialKey + (i * 7)) % 255));
            }

            // Return translated text.
            return new string(chars);
        }

        /// <summary>
        /// Extension method that localizes a date and time as according to the
        /// following parameters.
        /// </summary>
        /// <param name="dateTime">Local time.</param>
        /// <param name="showDates">Include Dates</param>
        /// <param name="showAbbreviatedDates">Include Abbreviated Dates</param>
        /// <param name="showTimes">Include Times</param>
        /// <param name="showSeconds">Include Seconds in the time stamp.</param>
        /// <returns>Localized value.</returns>
        public static string ToLocalizedShortDateTime(this DateTime dateTime, bool showDates, bool showAbbreviatedDates, bool showTimes, bool showSeconds)
        {
            // Build a list of date parts.
            List<string> dateParts = new();

            // If we're to show dates in output.
            if (showDates)
            {
                // Add to the list of date parts.
                dateParts.Add(dateTime.ToString(Decipher("\0\u0019\u0016B\r", "")));
            }

            // If we're to show abbreviated dates in output.
            if (showAbbreviatedDates)
            {
                // Add to the list of date parts.
                dateParts.Add(dateTime.ToString(Decipher("±¶¯¤", "R\nF&\u0096Â")));
            }

            // Create a delimited string of all the pieces we need for the date.
            string date = string.Join(Decipher("öÁ", "à¡íjQË¶\\"), dateParts.ToArray());

            // Holds the time.
            string time = "";

            // If we're to show times in output.
            if (showTimes)
            {
                // If we're not to include seconds in output.
                if (!showSeconds)
                {
                    // Just add the short times.
                    time = dateTime.ToString(Decipher("ý", "§q©Æs\u0091©wä!"));
                }
                else
                {
                    // Add the long times.
                    time = dateTime.ToString(Decipher("\u0087", "o¼#\u0084æÍÝö¦4Z"));
                }
            }

            // If there are both dates and times.
            if (!string.IsNullOrEmpty(date) && !string.IsNullOrEmpty(time))
            {
                // Seperate them.
                return string.Join(DateTimeSeparator, date, time);
            }
            // If there are only dates.
            else if (!string.IsNullOrEmpty(date))
            {
                // Return just the dates.
                return date;
            }
            // Else there are only times.
            else
            {
                // Return just the times.
                return time;
            }
        }

        /// <summary>
        /// Gets the localized time string of a given time.
        /// </summary>
        /// <param name="dateTime">Local time.</param>
        /// <param name="showDate">Include localized Date.</param>
        /// <param name="showTime">Include localized Time.</param>
        /// <param name="showSeconds">Include precise Seconds in output.</param>
        /// <returns>Localized time string.</returns>
        public static string ToLocalizedTime(this DateTime dateTime, bool showDate, bool showTime, bool showSeconds)
        {
            // Holds the date.
            string date = "";

            // Holds the time.
            string time = "";

            // If we're to show the date.
            if (showDate)
            {
                // Get the full date.
                date = dateTime.ToString(Decipher("\u009E", "ï¸Ð\u0081\u0010â"));
            }

            // If we're to show time.
            if (showTime)
            {
                // If we're not to show seconds.
                if (!showSeconds)
                {
                    // Get the short time.
                    time = dateTime.ToString(Decipher("#", "¼\u0002ù¾a{ÚåP\u009B¶\u0099Eª"));
                }
                else
                {
                    // Get the long time.
                    time = dateTime.ToString(Decipher("´", "G\u008B\u000BâÊà\u009Ei"));
                }
            }

            // If there is both date and time.
            if (!string.IsNullOrEmpty(date) && !string.IsNullOrEmpty(time))
            {
                // Seperate them.
                return string.Join(DateTimeSeparator, date, time);
            }
            // Else if there is only the date.
            else if (!string.IsNullOrEmpty(date))
            {
                // Return the date.
                return date;
            }
            // Else there is only time.
            else
            {
                // Return the time.
                return time;
            }
        }

        /// <summary>
        /// Renders the given date to the local timezone.
        /// </summary>
        /// <param name="utcTime">The date time value.</param>
        /// <returns>The local time.</returns>
        public static DateTime UtcToLocal(DateTime utcTime)
        {
            // Specify that the time read is UTC.
            // Get the local time.
            return DateTime.SpecifyKind(utcTime, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Builds the list of language names.
        /// </summary>
        private static void BuildLanguageNames()
        {
            // Add the default entry.
            LanguageNames.Add(Decipher("", ""), Decipher("", "\u008A÷\n\"Ò^"));

            // For each culture.
            foreach (WelreLio.Core.Enums.Language language in (WelreLio.Core.Enums.Language[])Enum.GetValues(typeof(WelreLio.Core.Enums.Language)))
            {
                // Only add supported cultures.
                if (GetCultureName(language) != null)
                {
                    // Add to appropriate dictionary.
                    LanguageNames.Add(GetNativeLanguageName(language), GetCultureName(language));
                }
            }
        }

        /// <summary>
        /// Gets a language to culture mapping.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <returns>The name of the culture.</returns>
        public static string GetCultureName(WelreLio.Core.Enums.Language language)
        {
            // Culture doesn't exist.
            if (!ReverseCultureMap.ContainsKey(language))
            {
                // Fall back to default.
                return null;
            }

            // Return the culture name.
            return ReverseCultureMap[language];
        }

        /// <summary>
        /// Gets the language for a given culture name.
        /// </summary>
        /// <param name="cultureName">The culture to get.</param>
        /// <returns>The language.</returns>
        public static WelreLio.Core.Enums.Language GetLanguage(string cultureName)
        {
            // Build the culture.
            WelreLio.Core.Enums.Language language;

            // If the culture is supported.
            if (CultureMap.TryGetValue(cultureName, out language))
            {
                // Return it.
                return language;
            }

            // Attempt to use the base culture.
            foreach (string key in CultureMap.Keys)
            {
                // If this is a culture,
                if (key.Length == 5 && cultureName.Length >= 2)
                {
                    // If the language is the same.
                    if (key.StartsWith(cultureName.Substring(0, 2)))
                    {
                        // Special case.
                        if (key.StartsWith(Decipher("IR", "¤nx§eÀ_\u007Få")))
                        {
                            // Return the culture that handles this case.
                            return CultureMap[Decipher("09u\u001C(", "")];
                        }
                        // Return a base culture.
                        return CultureMap[key];
                    }
                }
            }

            // All failsafes have tripped.
            return WelreLio.Core.Enums.Language.English;
        }

        /// <summary>
        /// Gets the display name of a language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>Localized language name.</returns>
        public static string GetNativeLanguageName(WelreLio.Core.Enums.Language language)
        {
            // Get the culture name.
            string cultureName = GetCultureName(language);

            // Default value.
            string displayName = Decipher("", "°õÖ_§¾\"@£*rëÅH");

            // Try and get language.
            try
            {
                // Get display name.
                displayName = CultureInfo.GetCultureInfo(cultureName).DisplayName;
            }
            // If we can't look it up.
            catch (CultureNotFoundException)
            {
                // Log the error.
                Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decipher("", "Ø\u008190»8") + cultureName));
            }

            // If the output is a special case.
            if (displayName.StartsWith(Decipher("BpNB\\M/", "=¦çK\u0016C*")))
            {
                // Just use the name of the language.
                displayName = $"{language}";
            }

            // Return the localized language name.
            return displayName;
        }
    }
}
