/*
 * Loads translation tables from resources embedded in the assembly and serves text lookups and
 * date formatting from them. The one-time initializer lists the embedded languages and picks one.
 * It extracts that language and the fallback language to files through the file-system
 * abstraction. It then parses the override file if it exists, or else the chosen language file,
 * into the primary table, and parses the fallback file into the second table. Lookups try the
 * primary table first and the fallback table second, and the formatting overloads retry with
 * fallback text when formatting fails. Until the initializer runs, both tables are empty and every
 * lookup returns the missing-key text.
 */
#pragma warning disable CS1587

using System;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Reflection;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
   public static class _x_xx_xxxx_x_x_xx___x_x
   {
      public static void _xxx_xxxxx__x_xxxxx__xx_(
        _xxxxxxxxxx_x___x__xx__x settings,
        ______x_x__x_x_xx___xxx fileSystem,
        string language
      ) {
         // The flag is set before any work, so later calls return at once even if this call throws
         // partway through.
         if (_initialized) {
            return;
         }
         _initialized = true;
         // The list starts with one preset entry, so embedded languages are gathered only while
         // nothing else has been added.
         if (__x__x_xxx_xxx____x_x__.Count < 2) {
            CollectAvailableLanguages(settings._____xx_x_xx___xxx___xx_);
         }
         string selectedLanguage =
           _____x__x___x_xxxx__x__._xxxx____x_xxx___xx____(
             language,
             __x__x_xxx_xxx____x_x__,
             FallbackLanguage
           );
         ExtractLanguageFile(settings, fileSystem, selectedLanguage);
         // LoadTranslations always reads the fallback file below, so that file is extracted
         // separately when another language was chosen.
         if (selectedLanguage != FallbackLanguage) {
            ExtractLanguageFile(settings, fileSystem, FallbackLanguage);
         }
         string languageFileName =
           Decode("ÅÿôÿÉÅÉÛµ¡\u00A0¸\u0082", "") + selectedLanguage +
           Decode("?lgR", "Aoïp\u000F®Ã;\u0005");
         string languagePath =
           fileSystem.____xxxxx__xx_____xx_xxx(languageFileName);
         string fallbackFileName =
           Decode("", "V¸Ëp") + FallbackLanguage +
           Decode("¸éÜß", "");
         string fallbackPath =
           fileSystem.____xxxxx__xx_____xx_xxx(fallbackFileName);
         string overridePath =
           fileSystem.____xxxxx__xx_____xx_xxx(OverrideFileName);
         // If an override file exists it replaces the chosen language file as the primary source,
         // and the fallback table is still read from the fallback file.
         _usingOverrideFile = System.IO.File.Exists(overridePath);
         string translationsPath =
           _usingOverrideFile ? overridePath : languagePath;
         Logger._xxx__x__x____xxx__x__(
           __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
             Decode(
               "XtAH\\^D$8:5\u000FH\t\u001F\u0011á±²â\u0090Ú",
               "?»TÄ\u001A0ÖõÍ\u0084"
             ),
             translationsPath
           )
         );
         _translations = LoadTranslations(settings, translationsPath);
         _fallbackTranslations = LoadTranslations(settings, fallbackPath);
      }

      static void CollectAvailableLanguages(
        bool onlySupplemented
      ) {
         string [] resourceNames =
           Assembly.GetAssembly(typeof(_x_xx_xxxx_x_x_xx___x_x)).GetManifestResourceNames();
         List<string> languages =
           new List<string>();
         List<string> supplementedLanguages =
           new List<string>();
         // For "Root.Folder.Base.ext" the base name is "Base", the second-to-last dot segment;
         // names without a dot are skipped.
         foreach (var resourceName in resourceNames) {
            var nameParts =
              resourceName.Split('.');
            if (nameParts.Length >= 2) {
               var baseName =
                 nameParts[nameParts.Length - 2];
               if (baseName.StartsWith(ResourcePrefix)) {
                  // The language name is the text after the last separator. If there is no
                  // separator, LastIndexOf gives -1 and the whole base name is kept.
                  int separatorIndex = baseName.LastIndexOf(Decode("%", ""));
                  string languageName = baseName.Substring(separatorIndex + 1);
                  // A supplement resource is counted only when its base name also starts with the
                  // ordinary resource prefix checked above.
                  if (baseName.StartsWith(SupplementResourcePrefix)) {
                     supplementedLanguages.Add(languageName);
                  } else {
                     languages.Add(languageName);
                  }
               }
            }
         }

         // Languages without a matching supplement resource are dropped in this mode.
         if (onlySupplemented) {
            languages =
              languages.Where(
                 languageName => supplementedLanguages.Contains(
                   languageName
                 )
               ).ToList();
         }

         // The sorted languages are appended after the preset entry, which stays first.
         languages.Sort();
         __x__x_xxx_xxx____x_x__.AddRange(languages);
      }

      static void ExtractLanguageFile(
        _xxxxxxxxxx_x___x__xx__x settings,
        ______x_x__x_x_xx___xxx fileSystem,
        string language
      ) {
         string resourceName =
           ResourcePrefix + language +
           Decode("", "");
         var supplementName =
           SupplementResourcePrefix + language +
           Decode("", "[iu¡+;");
         var assembly =
           System.Reflection.Assembly.GetAssembly(typeof(_x_xx_xxxx_x_x_xx___x_x));
         string targetPath =
           fileSystem.____xxxxx__xx_____xx_xxx(
             resourceName
           );
         // File.Create truncates an existing file, so each extraction rewrites the target from
         // scratch.
         Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
         using (
           System.IO.Stream target =
             System.IO.File.Create(targetPath)
         ) {
            using (
              var source =
                assembly.GetManifestResourceStream(
                  Decode("cV \u000E!;\u0008\u0006A5\u0012öî¼ËÅÔÁÀÎ\u00A0¯¢ö", "")
                  + resourceName)
            ) {
               source.CopyTo(target);
            }
            // The supplement is copied into the same open stream, so the file holds the base text
            // followed by the supplement.
            if (settings._____xx_x_xx___xxx___xx_) {
               using (
                 System.IO.Stream supplement =
                   assembly.GetManifestResourceStream(
                     Decode("", "")
                     + supplementName
                     )
               ) {
                  supplement.CopyTo(target);
               }
            }
         }
      }

      static Dictionary<string, string []> LoadTranslations(
        _xxxxxxxxxx_x___x__xx__x settings,
        string path
      ) {
         var translations =
           new Dictionary<string, string []>();
         string [] lines =
           System.IO.File.ReadAllLines(path);
         // Lines are trimmed first so that indented section markers and blank lines are still
         // recognized.
         for (int n = 0; n < lines.Length; n++) {
            lines[n] = lines[n].Trim();
         }
         string section = "";
         foreach (var line in lines) {
            if (string.IsNullOrWhiteSpace(line)) {
               continue;
            }
            // A marker line sets the section for every following entry. Its first two characters
            // are dropped and the rest is trimmed.
            if (line.StartsWith(
                  Decode("¬µ", "ªÏW½")
                )) {
               section = line.Substring(2).Trim();
            } else {
               // Entries are split on '|' with empty fields discarded. The first field is the key
               // and the rest are the indexed values. A line made only of separators leaves no
               // fields, and parts[0] then throws.
               var parts =
                 line.Replace(
                   Decode("W|", ""),
                   Decode("ç", "")
                 ).Split(
                   new [] {
                     '|'
                   },
                   StringSplitOptions.RemoveEmptyEntries
                 );
               // Off Windows, values that contain '_' are reshaped. For example, "Open (_O)" has
               // '_' at 6 and a length of 9 = 6 + 3, with '(' at 5 and ')' at 8, so it is cut to
               // "Open ". A decoded character is then removed from every such value, whether or
               // not the bracket form matched.
               if (settings.___xxx__x_xxxx__xx_x___x !=
                   ______xx_____xx______xxx.___x_xx_xxx__x_xx__xx_x_.Windows) {
                  for (var partIndex =
                           1;
                       partIndex <
                       parts.Length;
                       partIndex++) {
                     if (_x_x___x_xxxx__x_xx_xx_.Contains(parts[partIndex], '_')) {
                        int index =
                          parts[partIndex].IndexOf('_');
                        if (parts[partIndex].Length ==
                            index + 3
                            && index > 1
                            && parts[partIndex][index - 1] ==
                            '('
                            && parts[partIndex][index + 2] ==
                            ')') {
                           parts[partIndex] =
                             parts[partIndex].Remove(index - 1);
                        }
                        parts[partIndex] =
                          parts[partIndex].Replace(
                            Decode("F", "gòäÙ\u008BÉö"),
                            ""
                          );
                     }
                  }
               }
               // Keys join the section and the first field, so a first field may repeat across
               // sections but not within one; a repeat throws with the key in the message.
               string key =
                 section + Decode("S", "=6>Ë") + parts[0];
               if (translations.ContainsKey(key)) {
                  throw new Exception(
                    Decode(
                      "Âøä÷ËÊÑÃÛå§¶£Á\u0081\u0081Ö\u0091jorvHRNBT+%hy",
                      "íægJÊJX»u+zwyH\u0087"
                    )
                    + key
                  );
               }
               translations.Add(
                 key,
                 parts.Skip(1).ToArray()
               );
            }
         }
         return translations;
      }

      public static readonly string _x_x___x__xx_x_x__x_x__x =
        _____x__x___x_xxxx__x__.__x_x__xxxxxxx_xx_x____x;
      /// <summary>
      /// Values missing from both tables produce the missing-key prefix, the key, a decoded
      /// separator and the index. The fallback table is used when useFallback is set or when only
      /// that table has the key.
      /// </summary>
      public static string ______x____xx_x_x__xx_xx(
        string key,
        int index = 0,
        bool useFallback = false
      ) {
         bool hasTranslation =
           _translations.ContainsKey(
             key
           );
         if (!hasTranslation &&
             !_fallbackTranslations.ContainsKey(
                key
              )) {
            return MissingKeyPrefix +
                   key +
                   Decode("9\u001A\u0007", "") +
                   index.ToString();
         }
         if (hasTranslation && !useFallback) {
            // An index past the end returns element 0, so with ["a","b"] index 5 gives "a"; an
            // empty value array makes even element 0 throw.
            if (index >=
                _translations[key].Length) {
               return _translations[key][0];
            }
            return _translations[key][index];
         }
         // Fallback text gets a decoded marker only while an override file is in use. If
         // useFallback is set and only the primary table has the key, the indexer below throws
         // KeyNotFoundException.
         string marker =
           _usingOverrideFile
           ? Decode("$", "ü4siLå\u008F\\")
           : "";
         if (index >=
             _fallbackTranslations[key].Length) {
            return marker +
                   _fallbackTranslations[key][0];
         }
         return marker +
                _fallbackTranslations[key][
                  index
                ];
      }

      /// <summary>
      /// Sums the key's first four characters into a char seed and XORs each character with (seed +
      /// 7·index) mod 255. Applying it twice with the same key restores the input.
      /// </summary>
      private static string Decode(
        string encoded,
        string key
      ) {
         var seed =
            (char)(
               key[0] +
               key[1] +
               key[2] +
               key[3]
             );
         var chars =
            encoded.ToCharArray();
         for (var index = 0; index < chars.Length; index++) {
            chars[index] = (char)(
              chars[index] ^
              ((seed + index * 7) % 255)
              );
         }
         return new string(chars);
      }

      /// <summary>
      /// These strings are decoded once, during type initialization, before any method runs.
      /// </summary>
      static readonly string SupplementResourcePrefix =
        Decode(
          "TpELXR8($>1\u000B3>\u0015ãáãóÂ",
          "Z\u007F\u008F®%S"
        );
      static readonly string MissingKeyPrefix =
        Decode(
          ">\u0016ãæâüæÂÞØ×Ñæòô",
          "ºþ·\u0001·Ã\u0002"
        );
      static readonly string OverrideFileName =
        Decode(
          "",
          "¾A\u008CL[\tG"
        );
      static readonly string ResourcePrefix =
        Decode(
          "",
          "~»ÓLZÞè<\u000C"
        );
      /// <summary>
      /// Uses index 0. The call binds to the overload that takes an int index, so it does not call
      /// itself.
      /// </summary>
      public static string ______x____xx_x_x__xx_xx(
        string key,
        params string [] args
      ) {
         return ______x____xx_x_x__xx_xx(
           key,
           0,
           args
         );
      }

      public static string ______x____xx_x_x__xx_xx(
        string key,
        int index,
        params string [] args
      ) {
         object [] formatArgs;
         // Any exception from the lookup or from string.Format, such as a placeholder beyond the
         // supplied args, is logged and the call is repeated with fallback text. A second failure
         // propagates to the caller.
         try {
            string format =
              ______x____xx_x_x__xx_xx(
                key,
                index,
                false
              );
            formatArgs = args;
            return string.Format(format, formatArgs).Trim();
         } catch (Exception exception) {
            Logger._x_______x_xx__x_xxx____(
              __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                Decode("\\XDKEH*%?x8\u0003\u0019\0\u0012ìî°", "")
                + key +
                Decode("", "¤±ã\u001DÓ:O")
                + string.Format("{0}", index) +
                Decode("ËØ", "]ÝEq@¹Å«ï")
                + string.Format("{0}", exception)
              )
            );
            string format =
              ______x____xx_x_x__xx_xx(
                key,
                index,
                true
              );
            formatArgs = args;
            return string.Format(format, formatArgs).Trim();
         }
      }

      /// <summary>
      /// Builds up to three date parts with decoded formats and joins them with a decoded
      /// separator, then adds an optional time in one of two decoded formats. Date and time are
      /// joined by the shared separator field, and a side that is empty is left out. With every
      /// flag off the result is empty. ToString uses the current culture.
      /// </summary>
      public static string _xx_x__xx___x_xxxx_x__xx(
        this DateTime date,
        bool includeFirstPart,
        bool includeSecondPart,
        bool includeThirdPart,
        bool includeTime,
        bool useAlternateTimeFormat
      ) {
         List<string> dateParts = new List<string>();
         if (includeFirstPart) {
            dateParts.Add(date.ToString(Decode("\u001Fæíô", ";'¯iô¬Cò.Ç\u0082zeIºnJ")));
         }
         if (includeSecondPart) {
            dateParts.Add(date.ToString(Decode("{", ")\u0088\u0096íhåÞ_")));
         }
         if (includeThirdPart) {
            dateParts.Add(date.ToString(Decode("QVOD", "¬äÏÆ)?")));
         }
         string datePart = string.Join(Decode("ñÄ", "ÁkCm"), dateParts.ToArray());
         string timePart = "";
         if (includeTime) {
            if (!useAlternateTimeFormat) {
               timePart = date.ToString(Decode("ä", "é&¾Á\u008B¥"));
            } else {
               timePart = date.ToString(Decode("%", ""));
            }
         }
         if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart)) {
            return string.Join(__x_______xxx__x_xxxx_, new [] { datePart, timePart });
         }
         if (!string.IsNullOrEmpty(datePart)) {
            return datePart;
         }
         return timePart;
      }

      /// <summary>
      /// Follows the same composition rules as the three-part variant, with two date parts.
      /// </summary>
      public static string _x_x_x_x__xx_____x___x__(
        this DateTime date,
        bool includeFirstPart,
        bool includeSecondPart,
        bool includeTime,
        bool useAlternateTimeFormat
      ) {
         List<string> dateParts = new List<string>();
         if (includeFirstPart) {
            dateParts.Add(date.ToString(Decode("¼µM'j", "ùi»ÒL")));
         }
         if (includeSecondPart) {
            dateParts.Add(date.ToString(Decode("", "\u0091=Z¸\u0097ÁÙdúÙ\t5|9")));
         }
         string datePart = string.Join(Decode("\u0086\u0091", "?Õî¦p\u0089"), dateParts.ToArray());
         string timePart = "";
         if (includeTime) {
            if (!useAlternateTimeFormat) {
               timePart = date.ToString(Decode("\u009B", "\u00965ÞE}B"));
            } else {
               timePart = date.ToString(Decode("ô", ""));
            }
         }
         if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart)) {
            return string.Join(__x_______xxx__x_xxxx_, new [] { datePart, timePart });
         }
         if (!string.IsNullOrEmpty(datePart)) {
            return datePart;
         }
         return timePart;
      }

      /// <summary>
      /// Has one optional date part and an optional time part, combined by the same empty-side
      /// rules.
      /// </summary>
      public static string __xxxxxx_xx____xxxx(
        this DateTime date,
        bool includeDate,
        bool includeTime,
        bool useAlternateTimeFormat
      ) {
         string datePart = "";
         string timePart = "";
         if (includeDate) {
            datePart = date.ToString(Decode("»", "VSlÉ"));
         }
         if (includeTime) {
            if (!useAlternateTimeFormat) {
               timePart = date.ToString(Decode("Æ", ""));
            } else {
               timePart = date.ToString(Decode("Ä", "\u001AÂ\u001F´ç"));
            }
         }
         if (!string.IsNullOrEmpty(datePart) && !string.IsNullOrEmpty(timePart)) {
            return string.Join(__x_______xxx__x_xxxx_, new [] { datePart, timePart });
         }
         if (!string.IsNullOrEmpty(datePart)) {
            return datePart;
         }
         return timePart;
      }

      public static DateTime ___xxxxx__xx_x_xx_(
        DateTime utcDate
      ) {
         // SpecifyKind relabels the value as UTC without shifting it, whatever its Kind, and
         // ToLocalTime then converts it. A Local-kind 12:00 is therefore treated as 12:00 UTC.
         return DateTime.SpecifyKind(utcDate, DateTimeKind.Utc).ToLocalTime();
      }

      static readonly string FallbackLanguage =
        Decode(
          "¹\u008DÇ¤«",
          "µ\u00ADå\u0093\u00115Y"
        );
      static bool _initialized = false;
      /// <summary>
      /// While this is true, fallback values carry the decoded marker.
      /// </summary>
      static bool _usingOverrideFile = false;
      public static readonly string __x_______xxx__x_xxxx_ =
        Decode(
           "mh",
           "6%Q\u0094\rW"
         );
      /// <summary>
      /// Keys have the form section, decoded separator, first field. Both tables stay empty until
      /// initialization.
      /// </summary>
      static Dictionary<string, string []> _translations =
        new Dictionary<string, string []>();
      static Dictionary<string, string []> _fallbackTranslations =
        new Dictionary<string, string []>();
      /// <summary>
      /// Static fields initialize in textual order, and the preset entry is declared earlier, so it
      /// is already set when this list is built.
      /// </summary>
      public static System.Collections.Generic.List<string> __x__x_xxx_xxx____x_x__
        =
        new System.Collections.Generic.List<string>() { _x_x___x__xx_x_x__x_x__x };
      /// <summary>
      /// Receives the initializer's path message and the messages about failed formatting.
      /// </summary>
      private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger =
        WelreLio._xxx______xxxxx_xx__xxx_.
          ___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.
          ___xx_xx_xx_x_x_xx_xxx__(
             Decode(
               "ùÜÞ\u0080»±¾°Ë¿\u008A\u0089,E\u007Ft\u007FIEI[5! 8",
               ".Yu°&\u0011Ê\u008E"
             )
           );
   }
}
