/*
 * Loads translated UI texts from language files embedded as assembly resources, and formats dates
 * for display. Initialize runs once. It builds the list of available languages from resource names
 * and writes the selected and default language files to disk through the path resolver. It can
 * swap in an override file, then parses both files into section-qualified key tables held in
 * static state. GetText reads those tables, falling back from the selected texts to the default
 * ones and then to a missing-text string. Its formatting overload retries with the default text
 * when string.Format fails. The date helpers are independent extension methods that join optional
 * date parts with a time part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x__x__xx_______xxxxx__x;
using ClientInfo = WelreLio.Core.ClientInfo; // join: the client info as the kept WelreLio.Core.ClientInfo

namespace WelreLio._x__x__xx_______xxxxx__x
{
    public static class Translator
    {
        public static readonly string ___xxx_xx_xx___xxxxx__x_ =
            WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.DefaultLanguage;

        /// <summary>
        /// Starts with only the default language; FindLanguages appends the codes it finds in the
        /// resources, and Initialize uses the count of 2 to tell whether that has already happened.
        /// </summary>
        public static List<string> Languages = new() { ___xxx_xx_xx___xxxxx__x_ };

        private static readonly string LanguageFilePrefix =
            Unscramble("D`u|HBHX4.!;\u0003", "\u0005Î\r'=sã\u0001QÌ");

        private static readonly string ExtraFilePrefix =
            Unscramble("", "");

        private static readonly string OverrideFileName =
            Unscramble("RJORV(2.\"4\u000B\u0005\\\røó", "Î\u0018YÝyk\u0013èkl");

        private static readonly string DefaultLanguage =
            Unscramble("+;q69", "ï&Tã\u0003\u009DÊ÷ûl");

        public static readonly string DateTimeSeparator = Unscramble("\u0017b", "\u001B!\u000Fï£");
        private static readonly string MissingTextPrefix = Unscramble("LhmtpJPPLV)#tdB", "§8ô+\u0019\\");
        private static readonly ILogger Logger = _x___xxxx_x_____xxx.GetLogger(Unscramble("k.(\u0016)\u0003\0\u001EY-üÿ½ÖÎËÎÚÔ¾ª¦°\u008F\u0089", "BÇÞV"));
        /// <summary>
        /// Both tables map a section-qualified key to its text variants, where variant 0 is the
        /// fallback for any index that is too large; Initialize replaces both, and until then
        /// GetText finds nothing.
        /// </summary>
        private static Dictionary<string, string[]> _texts = new();
        private static Dictionary<string, string[]> _defaultTexts = new();
        private static bool _loaded = false;
        /// <summary>
        /// Set by Initialize when the override file exists; it makes GetText put a marker in front
        /// of every text that comes from the default table.
        /// </summary>
        private static bool _usingOverride = false;

        /// <summary>
        /// Load language files for translation
        /// </summary>
        public static void Initialize(ClientInfo settings,
            WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver paths,
            string language)
        {
            // The flag is set before any loading, so a second call returns at once even if the
            // first call threw partway through.
            if (_loaded)
                return;
            _loaded = true;

            if (Languages.Count < 2)
                FindLanguages(
                    settings.IsMobile);

            var selectedLanguage =
                WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.ResolveLanguage(language,
                    Languages,
                    DefaultLanguage);

            // When the selected language is the default one, the second extraction is skipped, so
            // the default language is written once whichever language is chosen.
            ExtractLanguageFile(settings, paths, selectedLanguage);

            if (selectedLanguage != DefaultLanguage)
                ExtractLanguageFile(settings, paths, DefaultLanguage);

            var languageFileName =
                Unscramble("ÈäñøÌÎÔÔÈª¥¿\u0087", "¾\u0007Iuìw\u0004ß") + selectedLanguage +
                Unscramble("·ÔßÚ", "");
            var languageFilePath = paths.GetFullPath(languageFileName);

            var defaultFileName =
                Unscramble("", "") + DefaultLanguage +
                Unscramble("£àãÖ", "");
            var defaultFilePath = paths.GetFullPath(defaultFileName);

            var overrideFilePath = paths.GetFullPath(OverrideFileName);
            // An existing override file is read instead of the selected language file, while the
            // default file is still read for fallbacks.
            _usingOverride = File.Exists(overrideFilePath);
            var textFilePath = _usingOverride ? overrideFilePath : languageFilePath;

            Logger.__x_x_____xx_xx__x__xxx_(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                Unscramble("", "Ü\u008FÃz¤m¢\u0084"), textFilePath));

            _texts = ReadTexts(settings, textFilePath);
            _defaultTexts = ReadTexts(settings, defaultFilePath);
        }

        /// <summary>
        /// Resource names are split on '.', and the second-to-last segment is treated as the file
        /// name without its extension. Names carrying the language prefix give a code taken from
        /// after the last separator, and each code goes to either the extra list or the main list.
        /// With onlyWithExtraFiles, only main languages that also have an extra file are kept. The
        /// result is sorted and appended after the default entry.
        /// </summary>
        private static void FindLanguages(bool onlyWithExtraFiles)
        {
            var resourceNames =
                System.Reflection.Assembly.GetAssembly(
                    typeof(Translator)).GetManifestResourceNames();

            var languages = new List<string>();
            var extraLanguages = new List<string>();
            foreach (string resourceName in resourceNames)
            {
                string[] parts = resourceName.Split('.');
                if (parts.Length >= 2)
                {
                    string fileName = parts[parts.Length - 2];
                    if (fileName.StartsWith(LanguageFilePrefix))
                    {
                        int separatorIndex =
                            fileName.LastIndexOf(Unscramble("Q", ""));
                        string languageCode = fileName.Substring(separatorIndex + 1);
                        if (fileName.StartsWith(ExtraFilePrefix))
                            extraLanguages.Add(languageCode);
                        else
                            languages.Add(languageCode);
                    }
                }
            }

            languages = onlyWithExtraFiles
                ? languages.Where(languageCode => extraLanguages.Contains(languageCode)).ToList()
                : languages;

            languages.Sort();
            Languages.AddRange(languages);
        }

        /// <summary>
        /// Writes the embedded language file to the resolved path, creating the folder and
        /// overwriting any existing file. On mobile it appends the extra resource to the same
        /// stream, so one file holds both. Each named resource must exist in the assembly, because
        /// a missing one gives a null stream and CopyTo then throws.
        /// </summary>
        private static void ExtractLanguageFile(ClientInfo settings,
            WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver paths, string language)
        {
            string languageFileName =
                LanguageFilePrefix + language +
                Unscramble("\u0088ÙÌÏ", "");
            string extraFileName =
                ExtraFilePrefix + language +
                Unscramble("B\u0007\u0002õ", "B\u0012OÈ&\u001C");

            var assembly = System.Reflection.Assembly.GetAssembly(
                typeof(Translator));
            string targetPath =
                paths.GetFullPath(languageFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            using (Stream target = new FileStream(targetPath, FileMode.Create))
            {
                using (Stream languageResource = assembly.GetManifestResourceStream(
                           Unscramble("úÝÙ\u0081¸°±±È®\u009B\u0089f$C}lIXFX':~", "") +
                           languageFileName))
                {
                    languageResource.CopyTo(target);
                }

                if (settings.IsMobile)
                    using (Stream extraResource = assembly.GetManifestResourceStream(
                               Unscramble("sFP~1+86q%\u0002\u0006\u001E¬ÛõäñÐÞÐß²æ", "") +
                               extraFileName))
                    {
                        extraResource.CopyTo(target);
                    }
            }
        }

        /// <summary>
        /// Parses a text file line by line after trimming. Blank lines are skipped, and a line with
        /// the two-character marker starts a new section whose name is the rest of the line. Any
        /// other line is split on '|' with empty pieces dropped. Field 0 is the key, which is
        /// joined to the section to form the table key, and the remaining fields are the variants.
        /// A repeated table key throws, so the same key cannot appear twice within one section of a
        /// file.
        /// </summary>
        private static Dictionary<string, string[]> ReadTexts(
            ClientInfo settings, string filePath)
        {
            var texts = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(filePath);
            for (var i = 0; i < lines.Length; i++)
                lines[i] = lines[i].Trim();
            var section = "";
            foreach (string line in lines)
                if (!string.IsNullOrWhiteSpace(line))
                {
                    if (line.StartsWith(Unscramble("BK", "'à\u007FÙ2$³Yã")))
                    {
                        section = line.Substring(2).Trim();
                    }
                    else
                    {
                        string[] fields = line.Replace(
                                Unscramble("+\u0010", "Â\u00160n\u0011"), Unscramble("©", ""))
                            .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                        // À l'exclusion de Windows, qui utilise _ en standard, remplacer dans tous les autres OS
                        // les _ utilisés pour déterminer les résultats de pluriels par des remplacants adequats pour chaque OS
                        if (settings.Platform != WelreLio.Core.Model.ClientPlatform.Windows)
                            for (var fieldIndex = 1;
                                 fieldIndex < fields.Length;
                                 fieldIndex++)
                                if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(fields[fieldIndex], '_'))
                                {
                                    int underscoreIndex = fields[fieldIndex].IndexOf('_');
                                    // Workaround -- special case for (_) format, just remove it
                                    if (fields[fieldIndex].Length == underscoreIndex + 3 &&
                                        underscoreIndex > 1 &&
                                        fields[fieldIndex][underscoreIndex - 1] == '(' &&
                                        fields[fieldIndex][underscoreIndex + 2] == ')')
                                        fields[fieldIndex] =
                                            fields[
                                                fieldIndex]
                                                .Remove(underscoreIndex - 1);
                                    fields[fieldIndex] =
                                        fields[fieldIndex].Replace(Unscramble("Ô",
                                            ""), "");
                                }

                        string key = section + Unscramble(",", "") + fields[0];
                        if (texts.ContainsKey(key))
                            throw new Exception(Unscramble("", "") + key);
                        texts.Add(key, fields.Skip(1).ToArray());
                    }
                }

            return texts;
        }

        /// <summary>
        /// When the key has four or more characters, each character is XORed with (seed + i*7) %
        /// 255, where the seed is the sum of the first four key characters. For example, a seed of
        /// 100 gives 100, 107 and 114 for positions 0 to 2. Applying the same key twice restores
        /// the input, and a shorter key returns the text unchanged.
        /// </summary>
        private static string
            Unscramble(string text, string key)
        {
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i = i + 1)
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// Returns the text for the given key, as loaded from the language files.
        /// </summary>
        public static string GetText(string key, int index = 0,
            bool useDefault = false)
        {
            // Lookup order is the selected table unless useDefault is set, then the default table.
            // A key found in neither table gives a readable placeholder built from the key and
            // index instead of an exception.
            bool hasText = _texts.ContainsKey(key);
            if (!hasText && !_defaultTexts.ContainsKey(key))
                return MissingTextPrefix + key + Unscramble("ijw", "å\u0092Vz\"ØÀ") +
                       index;

            if (hasText && !useDefault)
            {
                if (index >= _texts[key].Length)
                    return _texts[key][0];
                return _texts[key][index];
            }

            string marker = _usingOverride ? Unscramble("Â", "\u000Ci S_\"§jÊ") : "";
            if (index >= _defaultTexts[key].Length)
                return marker + _defaultTexts[key][0];
            return marker + _defaultTexts[key][index];
        }

        public static string GetText(string key, params string[] args) =>
            GetText(key, 0, args);

        /// <summary>
        /// If formatting the selected text throws, for example because the text names more
        /// placeholders than args supplies, the failure is logged and the default text is formatted
        /// instead. An exception from that second attempt is not caught.
        /// </summary>
        public static string GetText(string key, int index, params string[] args)
        {
            try
            {
                return string.Format(GetText(key, index, false), args).Trim();
            } 
            catch (Exception exception)
            {
                Logger._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    Unscramble("Oi{zVY]T,i72*\u0011\u0005\u001D\u001D¡", "u\u000Cñ\u0096") + key +
                    Unscramble("", "ÛS4ò\u001A\u0010´æ") +
                    string.Format("{0}", index) +
                    Unscramble("74", "'w\u001BS\u0096§ýÓøúòen") +
                    string.Format("{0}", exception)));
                return string.Format(GetText(key, index, true), args).Trim();
            }
        }

        /// <summary>
        /// The three optional date parts are formatted with the current culture in a fixed order
        /// and joined. The time part uses one of two formats. When both parts are present they are
        /// joined with DateTimeSeparator; otherwise whichever part exists is returned, and the
        /// result is an empty string when every flag is false.
        /// </summary>
        public static string
            FormatDate(this DateTime date, bool datePart1,
                bool datePart2, bool datePart3, bool showTime,
                bool alternativeTime)
        {
            var dateParts = new List<string>();
            if (datePart1)
                dateParts.Add(date.ToString(Unscramble("\u0012\u0019àï",
                    "_\u0019Â;ë3VÇw")));
            if (datePart2)
                dateParts.Add(date.ToString(Unscramble("°", "*ï>¥Yuþ")));
            if (datePart3)
                dateParts.Add(date.ToString(Unscramble("/$\u001D\u0012",
                    "\u0015>{\u0087+Ö")));

            string datePart = string.Join(Unscramble("!4", "ëã\u000F.¢"), dateParts.ToArray());

            string timePart = "";

            if (showTime)
            {
                if (!alternativeTime) timePart = date.ToString(Unscramble("I", ""));
                else timePart = date.ToString(Unscramble("ú", "\u0094\u00A0]\u001Cg"));
            }

            if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart))
                return string.Join(DateTimeSeparator, datePart, timePart);
            if (!string.IsNullOrEmpty(datePart))
                return datePart;
            return timePart;
        }

        /// <summary>
        /// Works like FormatDate, but with only two optional date parts and its own formats and
        /// join string.
        /// </summary>
        public static string FormatShortDate(this DateTime date,
            bool datePart1, bool datePart2, bool showTime,
            bool alternativeTime)
        {
            var dateParts = new List<string>();
            if (datePart1)
                dateParts.Add(date.ToString(Unscramble("ÂÛÐ\u0084Ï", "")));
            if (datePart2)
                dateParts.Add(date.ToString(Unscramble("\n\u0003øñ", "")));

            var datePart = string.Join(Unscramble("\u0090ã", ""), dateParts.ToArray());

            var timePart = "";
            if (showTime)
            {
                if (!alternativeTime) timePart = date.ToString(Unscramble("Ä", ""));
                else timePart = date.ToString(Unscramble("¢", "\u0019Ìh¨\u000Bfº{´\u0016É5ð"));
            }

            if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart))
                return string.Join(DateTimeSeparator, datePart, timePart);
            if (!string.IsNullOrEmpty(datePart))
                return datePart;
            return timePart;
        }

        /// <summary>
        /// Uses a single date format instead of separate parts, and combines the date and time
        /// parts with the same rules as FormatDate.
        /// </summary>
        public static string FormatIsoDate(this DateTime date,
            bool showDate, bool showTime,
            bool alternativeTime)
        {
            var datePart = "";
            var timePart = "";

            if (showDate)
                datePart = date.ToString(Unscramble("\u0098", ""));

            if (showTime)
            {
                if (!alternativeTime) timePart = date.ToString(Unscramble("\u0084", "\u00115e%\u008B(ó0PïØß"));
                else timePart = date.ToString(Unscramble("Á", "Ä\u0096Ö\u0083"));
            }

            if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart))
                return string.Join(DateTimeSeparator, datePart, timePart);
            if (!string.IsNullOrEmpty(datePart))
                return datePart;
            return timePart;
        }


        /// <summary>
        /// SpecifyKind relabels the value as UTC whatever its Kind was, without shifting it, so a
        /// Local or Unspecified value is treated as UTC before conversion.
        /// </summary>
        public static DateTime UtcToLocal(DateTime utcDate) =>
            DateTime.SpecifyKind(utcDate, DateTimeKind.Utc).ToLocalTime();
    }
}
