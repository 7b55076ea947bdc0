/*
 * Loads the program's translated text tables from resources embedded in the assembly and from
 * files on disk, then answers string lookups and formats dates and times. LoadLanguages is the
 * entry point: it finds language codes from manifest resource names, parses each non-default
 * language into its own in-memory table, then writes the chosen and fallback languages to disk and
 * loads the active table (or a local override file, if one exists) along with the fallback table.
 * All state is static and built by the static constructor. The GetString overloads read
 * CurrentStrings, FallbackStrings or TranslationsByLanguage, so they return translated text only
 * after LoadLanguages has run. Each text literal is passed through Unscramble where it is used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio.Core.Storage;
using WelreLio.Shared;
using WelreLio.Shared.Logging;

namespace WelreLio.Core;

/// <summary>
/// All members are static, so the process has one shared set of tables, and nothing here locks
/// them.
/// </summary>
public static class LocalizationManager
{
    /// <summary>
    /// C# runs the LanguageCodes field initializer before this body, so the loop below can already
    /// read it. FillLanguageNames must come last because GetLanguageCode reads CodesByLanguage, and
    /// GetLanguageDisplayName may write to Logger, which is assigned near the top.
    /// </summary>
    static LocalizationManager()
    {
        DefaultLanguage = CultureHelper.DefaultLanguage;
        // The list starts with only the default language, and LoadLanguages takes a count below
        // two to mean discovery has not run yet.
        AvailableLanguages = new List<string> { DefaultLanguage };
        LocalOverrideFileName = Unscramble("²inuwKSQCW*\"}.\u0019\u001C", "Ã\u0085Qd¿Ï¨Ö\u0089");
        FallbackLanguage = Unscramble("EI\u0003`o", "");
        MissingPrefix = Unscramble("", "");
        Logger = LogManager.GetLogger(Unscramble("ãÖ\u00A0\u008E¡»\u0088\u0086Á¥\u0084v\"_uBIC_G%?;6\u000E", "WöÅ£Í-"));
        TranslationsByLanguage = new Dictionary<string, Dictionary<string, string[]>>();
        CurrentStrings = new Dictionary<string, string[]>();
        FallbackStrings = new Dictionary<string, string[]>();
        IsLoadingLanguage = false;
        UsingLocalOverride = false;
        StringsPrefix = Unscramble("LhmtpJPPLV)#\u000B", "");
        SupplementalPrefix = Unscramble("", "");
        OverridePrefix = Unscramble("", "p\u0011~õ3Ð»è");
        DateTimeSeparator = Unscramble(" 3", "LðÅ\tÁ,4");

        LanguageNames = new Dictionary<string, string>();

        CodesByLanguage = new Dictionary<WelreLio.Core.Enums.Language, string>();

        // Builds the reverse map from enum value to code, so each enum value may appear under only
        // one code because Dictionary.Add rejects a duplicate key.
        foreach (var key in LanguageCodes.Keys)
            CodesByLanguage.Add(LanguageCodes[key], key);

        FillLanguageNames();
    }

    public static void LoadLanguages(AppConfiguration config,
        IPathResolver paths, string requestedLanguage)
    {
        // Nothing in this class sets the flag back to false, so only the first call does any work
        // and later calls return at once.
        if (IsLoadingLanguage)
            return;

        IsLoadingLanguage = true;

        // Make sure that no languages have been pre-loaded.
        if (AvailableLanguages.Count < 2)
            DiscoverLanguages(config);

        // The default language gets no entry in TranslationsByLanguage, so the enum-based
        // GetString cannot look it up there.
        foreach (var lang in AvailableLanguages)
            if (lang != DefaultLanguage)
                TranslationsByLanguage.Add(lang,
                    LoadEmbeddedLanguage(config, lang));

        LoadActiveLanguage(config, paths,
            requestedLanguage);
    }

    /// <summary>
    /// Builds a key-to-variants table from embedded resources for one language. ParseLines keeps
    /// the first value it sees for a key, so the read order sets precedence: in override mode the
    /// override resource is read before the main one and its entries win; otherwise the main
    /// resource comes first and the supplemental one only adds keys the main one lacks.
    /// </summary>
    private static Dictionary<string, string[]> LoadEmbeddedLanguage(AppConfiguration config, string language)
    {
        var assembly = Assembly.GetAssembly(typeof(LocalizationManager));

        // The resource name list is read from the assembly once and then reused on later calls.
        if (ResourceNames == null)
            ResourceNames = assembly.GetManifestResourceNames();

        var mainName = StringsPrefix + language + Unscramble("+xkn", "");

        // If no main resource exists for this language, a fixed resource name is used instead, so
        // each language still gets a table.
        if (!ResourceNames.Contains(mainName))
            mainName = StringsPrefix + Unscramble("MA\u001Bh\u0017", "\u0085%¼À¶Áë\u000F°") + Unscramble("ú¯\u009A\u009D", "\u0094ä\u0093ÇB)&-YÐ");

        var supplementalName = SupplementalPrefix + language + Unscramble("Öt\u007Fz", "");
        var overrideName = OverridePrefix + language + Unscramble("Å\u0086\u0081u", "");

        var strings = new Dictionary<string, string[]>();

        if (config.UseOverrideStrings)
        {
            using (var stream = assembly.GetManifestResourceStream(Unscramble("D\u007F{g^RS/f\u000C9/\u0001E \u001CóèûçÿÆÙ\u009F", "Å%WÍY") + overrideName))
                ReadStrings(stream, strings, config);

            using (var stream = assembly.GetManifestResourceStream(Unscramble("äßÛ\u0087¾²³\u008FÆ¬\u0099\u008F`\"A\u007FRGZD^!8|", "Lj÷\u0002a\u009B6") + mainName))
                ReadStrings(stream, strings, config);
        }
        else
        {
            using (var stream = assembly.GetManifestResourceStream(Unscramble("", "áÐ¯jò|j\u008BRn\u00020") + mainName))
                ReadStrings(stream, strings, config);

            if (config.UseSupplementalStrings)
                using (var stream = assembly.GetManifestResourceStream(Unscramble("ÚýùáØÐÑÑè\u008E»©\u0087Ç¢\u0092\u008DixfxGZ\u001E", "÷DA\u0011Ï\u00AD\u00021½") + supplementalName))
                    ReadStrings(stream, strings, config);
        }

        return strings;
    }

    /// <summary>
    /// Reads the whole stream as UTF-8 lines and passes them to the shared parser. Disposing the
    /// reader also closes the stream that the caller's using block holds.
    /// </summary>
    private static void ReadStrings(Stream stream, Dictionary<string, string[]> strings, AppConfiguration config)
    {
        var lines = new List<string>();
        string line;

        using (var reader = new StreamReader(stream, Encoding.UTF8))
            while ((line = reader.ReadLine()) != null)
                lines.Add(line);

        ParseLines(config, lines.ToArray(), strings);
    }

    /// <summary>
    /// The resolved language and the fallback language are both written to disk on every call, and
    /// the file written earlier is overwritten. The active table then comes from the local override
    /// file if it exists, or else from the file just written. The fallback table always comes from
    /// its written file.
    /// </summary>
    private static void LoadActiveLanguage(AppConfiguration config, IPathResolver paths, string requestedLanguage)
    {
        var language = CultureHelper.ResolveLanguage(requestedLanguage, AvailableLanguages, FallbackLanguage);

        ExtractLanguageFile(config, paths, language);

        // Skips writing the same file a second time when the resolved language is already the
        // fallback.
        if (language != FallbackLanguage)
            ExtractLanguageFile(config, paths, FallbackLanguage);

        var languageFile = paths.GetFullPath(Unscramble("º\u0092fm\u007Fs[I[_R*\u0014", "") + language + Unscramble(",}hc", "eÔáåÙþ¶\u009Bn0ñ\u000F"));
        var fallbackFile = paths.GetFullPath(Unscramble("·liptv\\L@R-'\u000F", "") + FallbackLanguage + Unscramble("1RU@", ""));
        var overrideFile = paths.GetFullPath(LocalOverrideFileName);

        // This flag also changes GetString, which puts a marker in front of any text taken from
        // the fallback table while the override file is in use.
        UsingLocalOverride = File.Exists(overrideFile);

        var activeFile = UsingLocalOverride ? overrideFile : languageFile;

        Logger.Info(LogText.Format(Unscramble("!\u001B\u0018ãåùíÿÑÅÜÔá®¦º¸ÞË\u0089É|", ""), activeFile));

        CurrentStrings = LoadFile(config, activeFile);
        FallbackStrings = LoadFile(config, fallbackFile);
    }

    /// <summary>
    /// Collects language codes from resource names and adds them to AvailableLanguages after the
    /// default entry. A name counts only if its second-to-last dot-separated segment starts with
    /// StringsPrefix. For "p.q.r.s" that segment is "r". The code is the text after the last
    /// separator in that segment. The active mode chooses which names count: only supplemental
    /// ones, only override ones, or only those that are neither.
    /// </summary>
    private static void DiscoverLanguages(AppConfiguration config)
    {
        var resources = Assembly.GetAssembly(typeof(LocalizationManager)).GetManifestResourceNames();
        var languages = new List<KeyValuePair<string, string>>();

        foreach (var resource in resources)
        {
            var parts = resource.Split('.');

            if (parts.Length < 2)
                continue;

            var baseName = parts[parts.Length - 2];

            if (!baseName.StartsWith(StringsPrefix))
                continue;

            // If the separator is absent, LastIndexOf returns -1 and Substring(0) makes the whole
            // segment the code.
            var separator = baseName.LastIndexOf(Unscramble("\u001A", "¯b£\u008F\u008A"));
            var code = baseName.Substring(separator + 1);
            // new CultureInfo throws CultureNotFoundException for a code the runtime does not
            // know, and nothing here catches it.
            var displayName = new CultureInfo(code).DisplayName;
            var isSupplemental = baseName.StartsWith(SupplementalPrefix);
            var isOverride = baseName.StartsWith(OverridePrefix);

            if (config.UseSupplementalStrings)
            {
                if (isSupplemental)
                    languages.Add(new KeyValuePair<string, string>(code, displayName));
            }
            else if (config.UseOverrideStrings)
            {
                if (isOverride)
                    languages.Add(new KeyValuePair<string, string>(code, displayName));
            }
            else if (!isSupplemental && !isOverride)
            {
                languages.Add(new KeyValuePair<string, string>(code, displayName));
            }
        }

        // Sorts by display name rather than by code, so the list is in alphabetical order of the
        // names users see.
        languages.Sort((first, second) => first.Value.CompareTo(second.Value));

        AvailableLanguages.AddRange(languages.Select(pair => pair.Key).ToList());
    }

    /// <summary>
    /// Writes one language file to disk, creating its folder first. The file joins several embedded
    /// resources in the same order LoadEmbeddedLanguage uses, so first-wins parsing of the file
    /// gives the same precedence. File.Create empties any file already there.
    /// </summary>
    private static void ExtractLanguageFile(AppConfiguration config, IPathResolver paths, string language)
    {
        var mainName = StringsPrefix + language + Unscramble("6k^Y", "");
        var supplementalName = SupplementalPrefix + language + Unscramble("ö«\u009E\u0099", "Þýk\u0090Å\tQ´\u009D}");
        var overrideName = OverridePrefix + language + Unscramble("C\0\u0003ö", "äá,z Á\u0086\u000Eõ©ä\u0016)");

        var assembly = Assembly.GetAssembly(typeof(LocalizationManager));
        var target = paths.GetFullPath(mainName);

        Directory.CreateDirectory(Path.GetDirectoryName(target));

        using (var output = File.Create(target))
        {
            if (config.UseOverrideStrings)
            {
                using (var stream = assembly.GetManifestResourceStream(Unscramble("", "EAc\u009AKK\n\u0016ç") + overrideName))
                    stream.CopyTo(output);

                // A single newline byte (10) goes between the two resources so the last line of
                // the first does not join the first line of the second.
                output.Write(new byte[] { 10 }, 0, 1);

                using (var stream = assembly.GetManifestResourceStream(Unscramble("", "*©Ò%\u000F*Ê'g(DÏ\u0090i") + mainName))
                    stream.CopyTo(output);

                return;
            }

            using (var stream = assembly.GetManifestResourceStream(Unscramble("", "\"y\u001E\u008Eï»§Áárx") + mainName))
                stream.CopyTo(output);

            if (config.UseSupplementalStrings)
            {
                output.Write(new byte[] { 10 }, 0, 1);

                using (var stream = assembly.GetManifestResourceStream(Unscramble("", "") + supplementalName))
                    stream.CopyTo(output);
            }
        }
    }

    /// <summary>
    /// Changes each character by XOR with (seed + i * 7) % 255, because % binds tighter than ^. The
    /// seed is the sum of the first four characters of key, cut to a 16-bit char, and the rest of
    /// key has no effect. For a seed of 300, character 0 is XORed with 45 and character 1 with 52.
    /// Since XOR undoes itself, running it twice with the same key gives back the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    /// <summary>
    /// File.ReadAllLines throws if the file does not exist, so both paths must exist by the time
    /// this runs.
    /// </summary>
    private static Dictionary<string, string[]> LoadFile(AppConfiguration config, string path)
    {
        var strings = new Dictionary<string, string[]>();
        var lines = File.ReadAllLines(path);

        ParseLines(config, lines, strings);

        return strings;
    }

    /// <summary>
    /// Parses the line format shared by embedded resources and disk files. A line starting with a
    /// two-character marker sets the current section. Every other non-blank line is split on '|'
    /// into a name followed by its numbered variants, which are stored under section + separator +
    /// name.
    /// </summary>
    private static void ParseLines(AppConfiguration config, string[] lines, Dictionary<string, string[]> strings)
    {
        // Trims the caller's array in place. Both callers pass a new array made just for this
        // call.
        for (var i = 0; i < lines.Length; i++)
            lines[i] = lines[i].Trim();

        var section = "";

        foreach (var line in lines)
        {
            if (string.IsNullOrWhiteSpace(line))
                continue;

            if (line.StartsWith(Unscramble("\u0083\u0084", "")))
            {
                // The rest of the header after the two-character marker becomes the section for
                // every entry until the next header.
                section = line.Substring(2).Trim();
                continue;
            }

            // One two-character sequence is replaced before splitting. RemoveEmptyEntries drops
            // empty fields, so "a||b" gives two parts, and an empty variant can never be stored
            // because it would shift the indexes after it.
            var parts = line.Replace(Unscramble("}F", ""), Unscramble("'", ""))
                .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            // Off Windows, this loop changes only the variants, never the name in parts[0]. A
            // variant ending in "(_X)" loses that tail: for "Open (_O)" the underscore is at 6,
            // the length is 9 = 6 + 3, and positions 5 and 8 are '(' and ')', so Remove(5) leaves
            // "Open ". The trailing space stays because trimming ran before the split.
            if (config.Platform != WelreLio.Core.Enums.PlatformType.Windows)
                for (var i = 1; i < parts.Length; i++)
                {
                    if (!parts[i].Contains('_'))
                        continue;

                    var underscore = parts[i].IndexOf('_');

                    if (parts[i].Length == underscore + 3 && underscore > 1 && parts[i][underscore - 1] == '(' &&
                        parts[i][underscore + 2] == ')')
                        parts[i] = parts[i].Remove(underscore - 1);

                    // Every variant that had an underscore then loses each occurrence of a fixed
                    // string, whether or not the tail was removed.
                    parts[i] = parts[i].Replace(Unscramble("E", ""), "");
                }

            var key = section + Unscramble("\u0081", "") + parts[0];

            // The first definition of a key wins and later duplicates are ignored silently, which
            // is what gives override and main entries their precedence.
            if (!strings.ContainsKey(key))
                strings.Add(key, parts.Skip(1).ToArray());
        }
    }


    public static readonly string DefaultLanguage;

    /// <summary>
    /// A public, mutable list: the default language first, then the codes found, sorted by display
    /// name.
    /// </summary>
    public static List<string> AvailableLanguages;

    private static readonly string LocalOverrideFileName;

    private static readonly string FallbackLanguage;

    private static readonly string MissingPrefix;

    private static readonly ILogger Logger;

    /// <summary>
    /// Maps each non-default language code to its parsed embedded table. Only the enum-based
    /// GetString reads it.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string[]>> TranslationsByLanguage;
    /// <summary>
    /// The table for the active language, or for the local override file when one exists.
    /// </summary>
    private static Dictionary<string, string[]> CurrentStrings;
    /// <summary>
    /// The table used when the active table has no entry for a key, or when a caller asks for the
    /// fallback text.
    /// </summary>
    private static Dictionary<string, string[]> FallbackStrings;

    private static bool IsLoadingLanguage;
    private static bool UsingLocalOverride;
    /// <summary>
    /// Null until LoadEmbeddedLanguage first reads the assembly's resource names.
    /// </summary>
    private static string[] ResourceNames;

    private static readonly string StringsPrefix;

    private static readonly string SupplementalPrefix;

    private static readonly string OverridePrefix;

    /// <summary>
    /// Joins the date part and the time part in all three format methods.
    /// </summary>
    public static readonly string DateTimeSeparator;

    /// <summary>
    /// Maps language codes to enum values. The static constructor reads it to build
    /// CodesByLanguage, and GetLanguage reads it directly.
    /// </summary>
    private static Dictionary<string, WelreLio.Core.Enums.Language>
        LanguageCodes =
            new Dictionary<string, WelreLio.Core.Enums.Language>
            {
                { Unscramble("", ""), WelreLio.Core.Enums.Language.Afrikaans },
                { Unscramble("ÅÌé\u008A\u009E", ""), WelreLio.Core.Enums.Language.Albanian },
                { Unscramble("ÁÕ\u0083æý", "Äîb\u008AíÌSËá"), WelreLio.Core.Enums.Language.Arabic },
                { Unscramble("\u001B\u0003¬ÉÂ", ""), WelreLio.Core.Enums.Language.Armenian },
                { Unscramble("Q@_", "\u0085ßÙð£æ\u00A0\u0084Oà"), WelreLio.Core.Enums.Language.Awadhi },
                { Unscramble("ýÙ\u0087ðâ", "K\u009FêÆn\n"), WelreLio.Core.Enums.Language.Azerbaijani },
                { Unscramble("¥²ã\u0090\u008F", "|9%åÇ\u0016\"ú*"), WelreLio.Core.Enums.Language.Basque },
                { Unscramble("yG\u0004rn", "qË9¤¬\u0084H´Û"), WelreLio.Core.Enums.Language.Belarusian },
                { Unscramble("æå¿Ûä", "\u0018L¶iNvH"), WelreLio.Core.Enums.Language.Bengali },
                { Unscramble("", "ÊøµjªÎ5B"), WelreLio.Core.Enums.Language.Bhojpuri },
                { Unscramble("\u000C\u0006QÁË", "ÕûÛÀte²\u00853¼¨"), WelreLio.Core.Enums.Language.Bosnian },
                { Unscramble("§«þ\u0098¦", "UZ3â\rd"), WelreLio.Core.Enums.Language.Bulgarian },
                { Unscramble("Â×ë\u008E\u009A", "y(LÊ%"), WelreLio.Core.Enums.Language.Mandarin },
                { Unscramble("7<v*\"", "\u0096¤\u009Cu®Áç"), WelreLio.Core.Enums.Language.Cantonese },
                { Unscramble("ûþ\u008Bèç", "êßðÜ+"), WelreLio.Core.Enums.Language.Catalan },
                { Unscramble("fg1kx", "Un\u0004F\u001FZ$"), WelreLio.Core.Enums.Language.Croatian },
                { Unscramble("", "avR\u0082\u000E\u001B"), WelreLio.Core.Enums.Language.Czech },
                { Unscramble("\u0093\u009F+I_", "hgÌ[¼ª^ÁEmË"), WelreLio.Core.Enums.Language.Danish },
                { Unscramble("d}5Qj", ""), WelreLio.Core.Enums.Language.Dutch },
                { Unscramble("äæ¢ÃÎ", ""), WelreLio.Core.Enums.Language.English },
                { Unscramble("H@\u0016\u0007\u000C", "\u007F5½º0sñ\u0006Î®é|Ï"), WelreLio.Core.Enums.Language.Estonian },
                { Unscramble(">6K+=", ""), WelreLio.Core.Enums.Language.Finnish },
                { Unscramble("by?_r", ""), WelreLio.Core.Enums.Language.French },
                { Unscramble("\\.d\u0015\u0004", ""), WelreLio.Core.Enums.Language.Galician },
                { Unscramble(")(}\u0010\u001B", "¡òx5½ðìéî($Æ"), WelreLio.Core.Enums.Language.Georgian },
                { Unscramble(":\0A7?", "î\u0087l{¨Ö"), WelreLio.Core.Enums.Language.German },
                { Unscramble("bb8[q", "Ú\u008Cû£"), WelreLio.Core.Enums.Language.Greek },
                { Unscramble("", ""), WelreLio.Core.Enums.Language.Gujarati },
                { Unscramble("\u0085\u0091ÖJF", ":\u009E¨lÜ\u0013"), WelreLio.Core.Enums.Language.Hebrew },
                { Unscramble("\u0081\u0099Ú·H", "Zóåµ§«±»"), WelreLio.Core.Enums.Language.Hindi },
                { Unscramble("\u0096s \\N", "J¥GÇ°t8"), WelreLio.Core.Enums.Language.Hungarian },
                { Unscramble("sR\u0005fe", ""), WelreLio.Core.Enums.Language.Icelandic },
                { Unscramble("¡«û\u0094\u00A0", "UKò5[ó"), WelreLio.Core.Enums.Language.Indonesian },
                { Unscramble("zE\u0006{|", "®\u0095\u0012ÆFY×"), WelreLio.Core.Enums.Language.Irish },
                { Unscramble("", "\u008FÞWèlÈ»µ²Û"), WelreLio.Core.Enums.Language.Italian },
                { Unscramble("¶\u0082Ç»¨", ""), WelreLio.Core.Enums.Language.Japanese },
                { Unscramble("ùì\u008Cáë", "ÕÍøöÖüºe¼\u0008"), WelreLio.Core.Enums.Language.Javanese },
                { Unscramble("²\u008EÊ§»", ";\u0099Ç=/\n-"), WelreLio.Core.Enums.Language.Kannada },
                { Unscramble("\u008B\u008CÃ¾¦", "\u009Cº5Tã-vöÈH\u009CÊ"), WelreLio.Core.Enums.Language.Kazakh },
                { Unscramble("g|q", "ñÞ\u000B0ÄÐÒS@"), WelreLio.Core.Enums.Language.Konkani },
                { Unscramble("c`;Vv", "Aï!µÑ\u0010}M\u001A"), WelreLio.Core.Enums.Language.Korean },
                { Unscramble("\u001F\u0002¯Â×", "=J´8C5\nòH\u0086:6\u0084hx\u0019\u000FÊ"), WelreLio.Core.Enums.Language.Kyrgyz },
                { Unscramble("\u0084\u0099Û±S", "\u009EÑX Þ¦)Çç\u0096"), WelreLio.Core.Enums.Language.Latvian },
                { Unscramble("\u0013ò\u00A0ØÏ", "å\u008C;Ñ\u001DÐ"), WelreLio.Core.Enums.Language.Lithuanian },
                { Unscramble("ÄÛ\u009Aó\u008E", ""), WelreLio.Core.Enums.Language.Macedonian },
                { Unscramble("IJ[", "\u0019\r¯Nmê81\u00021°ýâ"), WelreLio.Core.Enums.Language.Maithili },
                { Unscramble("òÕ\u0080ùâ", "È\u000E&¢çÅÏ"), WelreLio.Core.Enums.Language.Malay },
                { Unscramble("öÖ\u0084ýã", ""), WelreLio.Core.Enums.Language.Maltese },
                { Unscramble("\u008A\u009CØµJ", "]â\u008D\u001Ax9"), WelreLio.Core.Enums.Language.Marathi },
                { Unscramble("<6r+#", "µ£\u008Blò×\u009Eí"), WelreLio.Core.Enums.Language.Mongolian },
                { Unscramble("\u0004\u0014U1Ö", ""), WelreLio.Core.Enums.Language.Nepali },
                { Unscramble("\u008A\u0084ß·N", "ävp\u0019\n\\I^\u008FÌ"), WelreLio.Core.Enums.Language.Norwegian },
                { Unscramble("/5c\u001C\u0012", "½/\u0085Íü\u008E"), WelreLio.Core.Enums.Language.Oriya },
                { Unscramble("¿¥ð¥\u00AD", "\u0093ÊÓ\u009DÉVs"), WelreLio.Core.Enums.Language.Pashto },
                { Unscramble("\t\u0017PÍÙ", "a\u001A=¶÷"), WelreLio.Core.Enums.Language.Farsi },
                { Unscramble("ÐË\u0083åð", ""), WelreLio.Core.Enums.Language.Polish },
                { Unscramble("°³ã\u0097\u008E", "nÛÎ§ï¢"), WelreLio.Core.Enums.Language.Portuguese },
                { Unscramble("³«ü\u0091\u0091", "¯H\u009836$Ã"), WelreLio.Core.Enums.Language.Punjabi },
                { Unscramble("\u0080\u0096,Z@", "Yìv6»ø\u0094'È"), WelreLio.Core.Enums.Language.Romanian },
                { Unscramble("U[\u0018n\u0016", "£$¡½ådà<\u009AÜ\u0083\u0097Q&"), WelreLio.Core.Enums.Language.Russian },
                { Unscramble("M$a\u001A\u0014", ")Ë³\u0095\u0012KðmJ\n"), WelreLio.Core.Enums.Language.Sanskrit },
                { Unscramble("\u0082\u008A-U]", "GÄa\u0084\u0085Ð\u00AD"), WelreLio.Core.Enums.Language.Serbian },
                { Unscramble("\u001C\u0012PÍÅ", "Ý70*ßm\u0004V¸m\u000F"), WelreLio.Core.Enums.Language.Sindhi },
                { Unscramble("ãþ³éç", "3\u0094¯\u0019Ù7°\"%Í"), WelreLio.Core.Enums.Language.Sinhala },
                { Unscramble("\u009D\u009EÑW@", "\u0018Ã]µÁ'\u0083h"), WelreLio.Core.Enums.Language.Slovak },
                { Unscramble("¦°Î¹¸", "j\u008CrlÚåüý\u000E"), WelreLio.Core.Enums.Language.Slovenian },
                { Unscramble("OB\u0015z\u0015", "\r\u0004^º-)¢÷"), WelreLio.Core.Enums.Language.Spanish },
                { Unscramble("ÆÊî\u0099\u0094", ""), WelreLio.Core.Enums.Language.Swedish },
                { Unscramble("«\u0087À½µ", ""), WelreLio.Core.Enums.Language.Tamil },
                { Unscramble("\u000C\u0017«ÙÜ", "ow§éE OÅêV\u0082"), WelreLio.Core.Enums.Language.Thai },
                { Unscramble("ñþ¾Îó", ""), WelreLio.Core.Enums.Language.Turkish },
                { Unscramble("K.a\u0006\u001B", ""), WelreLio.Core.Enums.Language.Ukrainian },
                { Unscramble("\u0006\u0008¬ØÄ", ""), WelreLio.Core.Enums.Language.Urdu },
                { Unscramble("h^\u0006gc", ""), WelreLio.Core.Enums.Language.Uzbek },
                { Unscramble("H,a\u0005\u0014", "8EûÄ\u0018±1"), WelreLio.Core.Enums.Language.Vietnamese },
                { Unscramble("OJ\u0017\u0006\n", ""), WelreLio.Core.Enums.Language.Welsh },
                { Unscramble("³¾õ\u0091¡", "°©6:h®î·\u009C"), WelreLio.Core.Enums.Language.Yoruba },
                { Unscramble("ÚÒ\u0083ïý", "G<¢z\u009C9¼\u0010ÁK"), WelreLio.Core.Enums.Language.Zulu }
            };

    private static Dictionary<WelreLio.Core.Enums.Language, string>
        CodesByLanguage;

    /// <summary>
    /// Maps display names to codes: one fixed entry first, then one entry for each enum value that
    /// has a code.
    /// </summary>
    public static Dictionary<string, string> LanguageNames;

    /// <summary>
    /// An enum value with no code is replaced by English. The code found must be a key in
    /// TranslationsByLanguage, which LoadLanguages fills for every available language except the
    /// default. This overload never forces the fallback table.
    /// </summary>
    public static string GetString(string key,
        int index, WelreLio.Core.Enums.Language language)
    {
        if (!CodesByLanguage.ContainsKey(language))
            language = WelreLio.Core.Enums.Language.English;

        return GetString(TranslationsByLanguage[CodesByLanguage[language]], key,
            index, false);
    }

    public static string GetString(string key,
        int index = 0, bool forceFallback = false)
    {
        return GetString(CurrentStrings, key,
            index, forceFallback);
    }

    /// <summary>
    /// Returns a variant from strings, or from FallbackStrings if strings lacks the key or
    /// forceFallback is set. If neither table has the key, it returns a text built from
    /// MissingPrefix, the key and the index, so missing entries are visible in the output. An index
    /// past the end gives variant 0: a key with two variants asked for index 5 returns its first
    /// variant.
    /// </summary>
    private static string GetString(
        Dictionary<string, string[]> strings, string key,
        int index, bool forceFallback)
    {
        var additional_english = strings.ContainsKey(key);

        if (!additional_english &&
            !FallbackStrings.ContainsKey(key))
            return MissingPrefix + key + Unscramble("­®»", "Þ8\u008Bê½ØÁm,b8J\u008Dn") +
                   index;

        if (additional_english && !forceFallback)
            return index >= strings[key].Length
                ? strings[key][0]
                : strings[key][index];

        // With a local override active, fallback text gets a fixed marker in front, so text not
        // supplied by the override file can be spotted.
        var debug = UsingLocalOverride ? Unscramble("\"", "áNL\u008B\u0001\t") : "";

        return index >= FallbackStrings[key].Length
            ? debug + FallbackStrings[key][0]
            : debug + FallbackStrings[key][index];
    }

    /// <summary>
    /// Same as the indexed overload with index 0.
    /// </summary>
    public static string GetString(string key, params string[] args)
    {
        return GetString(key, 0, args);
    }

    /// <summary>
    /// Puts args into the looked-up text with string.Format and trims the result. If anything
    /// throws, such as a translation with bad placeholders, the error is logged and the fallback
    /// table's text is formatted instead. That retry is outside the try block, so an exception
    /// there reaches the caller.
    /// </summary>
    public static string GetString(string key,
        int index, params string[] args)
    {
        try
        {
            return
                string.Format(GetString(key, index, false), args)
                    .Trim();
        }
        catch (Exception ex)
        {
            Logger.Error(LogText.Format(Unscramble("©\u008B\u0099gyd~qK\u000CT_5<&8:D", "") + key +
                                        Unscramble("Ýlbw\u007FY\u0008", "") + $"{index}" + Unscramble("=.", "Z4É®=JQl¾AûCý") + $"{ex}"));

            var debug = GetString(key, index, true);

            return string.Format(debug, args).Trim();
        }
    }

    /// <summary>
    /// An extension method that builds up to three date parts with fixed format strings, joins them
    /// with a fixed separator, and chooses between two time formats. DateTime.ToString(string) uses
    /// the current culture. If both date and time are present, they are joined with
    /// DateTimeSeparator. Otherwise whichever part exists is returned, or an empty string if
    /// neither does.
    /// </summary>
    public static string FormatDateTime(this DateTime value, bool includeWeekday,
        bool includeDate, bool includeYear, bool includeTime,
        bool alternateTimeFormat)
    {
        var strings = new List<string>();

        if (includeWeekday)
            strings.Add(value.ToString(Unscramble("\u0092\u0099ah", "^8Ç\u0098-aà¦")));

        if (includeDate)
            strings.Add(value.ToString(Unscramble("÷", "")));

        if (includeYear)
            strings.Add(value.ToString(Unscramble("", "c%\u0002]¥*²Ã")));

        var datestring = string.Join(Unscramble("ðÃ", "\u009BcczJ9;"), strings.ToArray());

        var timestring = "";

        if (includeTime)
            if (!alternateTimeFormat)
                timestring = value.ToString(Unscramble("ã", "Ó\u0016ãÉ¢i¦YKl\u0008s"));
            else
                timestring = value.ToString(Unscramble("\u008D", "c¶àÞÖ°à"));

        if (!string.IsNullOrEmpty(datestring) && !string.IsNullOrEmpty(timestring))
            return string.Join(DateTimeSeparator, datestring, timestring);
        if (!string.IsNullOrEmpty(datestring))
            return datestring;

        return timestring;
    }

    /// <summary>
    /// Follows the same steps as FormatDateTime without the weekday part and with its own format
    /// strings.
    /// </summary>
    public static string FormatShortDateTime(this DateTime value, bool includeDate,
        bool includeYear, bool includeTime, bool alternateTimeFormat)
    {
        var strings = new List<string>();

        if (includeDate)
            strings.Add(value.ToString(Unscramble("A^W\u0001L", "$bÊºý\u0086G8")));

        if (includeYear)
            strings.Add(value.ToString(Unscramble("=2+ ", "\u0017Æ\"Dú=")));

        var datestring = string.Join(Unscramble("æñ", "\u0010\u009F¾\\'3Vå¯Õ*õ\u001C"), strings.ToArray());

        var timestring = "";

        if (includeTime)
            if (!alternateTimeFormat)
                timestring = value.ToString(Unscramble("¡", "9\u0006QEiG3m\u0004æm\u00A0"));
            else
                timestring = value.ToString(Unscramble("\t", "ì\u009Bqc\u0014g¼`"));

        if (!string.IsNullOrEmpty(datestring) && !string.IsNullOrEmpty(timestring))
            return string.Join(DateTimeSeparator, datestring, timestring);
        if (!string.IsNullOrEmpty(datestring))
            return datestring;

        return timestring;
    }

    /// <summary>
    /// Formats at most one date part and one time part, each with a single format string, and
    /// combines them as the other two format methods do.
    /// </summary>
    public static string FormatCompactDateTime(this DateTime value,
        bool includeDate, bool includeTime, bool alternateTimeFormat)
    {
        var date = "";
        var time = "";

        if (includeDate)
            date = value.ToString(Unscramble(";", "ŦxZm\u0005XAA^"));

        if (includeTime)
            if (!alternateTimeFormat)
                time = value.ToString(Unscramble(".", "\u0015¯êÊå\u0089"));
            else
                time = value.ToString(Unscramble("\u001C", "=h\u0084>\u008Dë"));

        if (!string.IsNullOrEmpty(date) && !string.IsNullOrEmpty(time))
            return string.Join(DateTimeSeparator, date, time);
        if (!string.IsNullOrEmpty(date))
            return date;

        return time;
    }

    /// <summary>
    /// SpecifyKind relabels the value as UTC without shifting its ticks, so the value is always
    /// taken as UTC whatever its Kind was. A Local value of 12:00 is treated as 12:00 UTC before
    /// being converted.
    /// </summary>
    public static DateTime UtcToLocal(DateTime value)
    {
        return DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
    }

    /// <summary>
    /// Dictionary.Add throws if two languages give the same display name. Only languages that have
    /// a code are added, so GetLanguageDisplayName never gets a null code from here.
    /// </summary>
    private static void FillLanguageNames()
    {
        LanguageNames.Add(Unscramble("Çøàô\u008FíÕÃÛ¦¸", "\u00A0îÒ$\u008A\u0088\u0086OÍn´P¸"),
            Unscramble("", "æ\u0019^èÓ>ÇÍ¾"));

        foreach (var language in (WelreLio.Core.Enums.Language[])Enum.GetValues(
            typeof(WelreLio.Core.Enums.Language)))
            if (GetLanguageCode(language) is not null)
                LanguageNames.Add(GetLanguageDisplayName(language), GetLanguageCode(language));
    }

    /// <summary>
    /// Returns null, not an exception, for an enum value that has no code.
    /// </summary>
    public static string GetLanguageCode(WelreLio.Core.Enums.Language language)
    {
        if (!CodesByLanguage.ContainsKey(language))
            return null;

        return CodesByLanguage[language];
    }

    /// <summary>
    /// An exact code match wins. Otherwise it takes the first five-character code in the
    /// dictionary's order that begins with the first two characters of the input: with "ab-CD"
    /// missing and "ab-EF" present, it returns the language for "ab-EF". Codes with one fixed
    /// prefix are sent to one fixed entry instead. The input must have at least two characters for
    /// Substring(0, 2).
    /// </summary>
    public static WelreLio.Core.Enums.Language GetLanguage(string code)
    {
        if (LanguageCodes.TryGetValue(code, out var language))
            return language;

        // Special languages
        foreach (var lang in LanguageCodes.Keys)
            if (lang.Length == 5 && lang.StartsWith(code.Substring(0, 2)))
            {
                if (lang.StartsWith(Unscramble("åÎ", "©\u0080Î¦w\u00AD6|É¾")))
                    return LanguageCodes[Unscramble("\u0002\u0017«ÎÚ", ";û°\u0090\u000Eä")];
                return LanguageCodes[lang];
            }

        // Return English "en" by default.
        return WelreLio.Core.Enums.Language.English;
    }

    /// <summary>
    /// Starts from a fixed default text and replaces it with the runtime's DisplayName for the
    /// language's code. If the code is unknown, CultureNotFoundException is caught and logged, and
    /// the default text is kept.
    /// </summary>
    public static string GetLanguageDisplayName(WelreLio.Core.Enums.Language language)
    {
        var language_code = GetLanguageCode(language);

        var native_lang = Unscramble("QeywOP@", "É@f\u0093]%");

        try
        {
            native_lang = CultureInfo.GetCultureInfo(language_code).DisplayName;
        }
        catch (CultureNotFoundException)
        {
            Logger.Warning(LogText.Format(Unscramble("ÒíóÒØÆÞâ§¿£þ\u0083\u0083\u0086\u0094f30", "Y>\u001DÜä¸k}OD") + language_code));
        }

        // A name that begins with a fixed prefix is replaced by the enum value's own name.
        if (native_lang.StartsWith(Unscramble("JHFZT5'", "N\u001E[W¸aSR\u0018cº>^x'\u009A8")))
            native_lang = $"{language}";

        return native_lang;
    }
}
