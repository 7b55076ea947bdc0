using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Localizations
{
   /// <summary>
   ///    Контроллер локализации.
   /// </summary>
   public static class Localizer
   {
      #region Fields

      /// <summary>
      ///    Код языка, который используется по умолчанию и всегда присутствует.
      /// </summary>
      public static readonly string DefaultLanguage = Languages.DefaultCode;
      /// <summary>
      ///    Возможные варианты языков, которые могут использоваться.
      /// </summary>
      public static List<string> AvailableLanguages = new List<string> { DefaultLanguage };
      /// <summary>
      ///    Пользовательский файл перевода.
      /// </summary>
      private static readonly string UserLanguageFile = Decode("ËáöýÏÃËÙË¯¢ºõ\u0096\u0091\u0084", "");
      /// <summary>
      ///    Код резервного языка.
      /// </summary>
      private static readonly string FallbackLanguage = Decode("*8p18", "\u0014î±\u009A=ÒþÂïàb");
      /// <summary>
      ///    Префикс текста, возвращаемого для ненайденной строки.
      /// </summary>
      private static readonly string MissingPrefix = Decode("iCP[-!57)\r\u0004\u001CY¿§", "7¼:ö1ÞN<;\u0097:");
      /// <summary>
      ///    Журнал исключений для этого класса.
      /// </summary>
      private static readonly ILogger Log = LogManager.GetLogger(Decode("", "¯\u0018×Åù"));
      /// <summary>
      ///    Загруженные пакеты локализации на разных языках.
      /// </summary>
      private static Dictionary<string, Dictionary<string, string[]>> LanguagePacks = new Dictionary<string, Dictionary<string, string[]>>();
      /// <summary>
      ///    Локализованные строки текущего языка.
      /// </summary>
      private static Dictionary<string, string[]> CurrentStrings = new Dictionary<string, string[]>();
      /// <summary>
      ///    Локализованные строки резервного языка.
      /// </summary>
      private static Dictionary<string, string[]> FallbackStrings = new Dictionary<string, string[]>();
      /// <summary>
      ///    Была ли проведена загрузка локализованных строк. Требуется для однократной их загрузки.
      /// </summary>
      private static bool initialized = false;
      /// <summary>
      ///    Найден ли пользовательский файл перевода.
      /// </summary>
      private static bool userFileLoaded = false;
      /// <summary>
      ///    Имена файлов, которые включены в состав приложения (исполняемого файла).
      /// </summary>
      private static string[] resourceNames;
      /// <summary>
      ///    Префикс имени файла перевода в ресурсах и в папке локализации.
      /// </summary>
      private static readonly string ResourcePrefix = Decode("ßõÂÉÃßÇ¥¿»¶\u008E¸", "²t;1?ÐU");
      /// <summary>
      ///    Префикс имени файла, с которым в исполняемом файле объявлен файл перевода как дополнение.
      /// </summary>
      private static readonly string DesktopPrefix = Decode("ßõÂÉÃßÇ¥¿»¶\u008E¸£\u009A\u009EmgwF", "\u0086Î`ÝcÐ\u001DZî");
      /// <summary>
      ///    Префикс имени файла, с которым в исполняемом файле объявлен файл перевода на устройствах iOS.
      /// </summary>
      private static readonly string ApplePrefix = Decode("", "Þ,ïÊä5Ü;³é");
      /// <summary>
      ///    Разделитель частей текста.
      /// </summary>
      public static readonly string Separator = Decode("çò", "\u0004¼-Ý$");
      private static Dictionary<string, Locale.Language> CodeToLanguage = new Dictionary<string, Locale.Language>
      {
         { Decode("qq3\u007Fm", ""), Locale.Language.Afrikaans },
         { Decode("ûþ»Üè", "-í!LJ(\u009EO"), Locale.Language.Albanian },
         { Decode("?\u0017A ;", ""), Locale.Language.Arabic },
         { Decode("ï÷¸Ýî", "ð\u0016©Öä\u0083üV\u009AíAïpÌ©"), Locale.Language.Armenian },
         { Decode("¯¢½", "Õ\u0002¤RKl"), Locale.Language.Awadhi },
         { Decode("BP\u001Cye", "h74O!@\u0015Ýu½AwIæ»\u008Cü"), Locale.Language.Azerbaijani },
         { Decode("A^\u001F|\u0013", "r5\u0094ç\u0090o"), Locale.Language.Basque },
         { Decode("V^o\u000B\t", "»ÜØÂ²\rL"), Locale.Language.Belarusian },
         { Decode("WRn\u0008\u0015", ""), Locale.Language.Bengali },
         { Decode("\n\u0007\u0019", "§(ÎÉ\u001D\u0013ó?"), Locale.Language.Bhojpuri },
         { Decode(":,K/5", "[\n\u0082pÝ"), Locale.Language.Bosnian },
         { Decode("§«þ\u0098¦", "\u0003¸?ÊÙþ\u008DW"), Locale.Language.Bulgarian },
         { Decode(".3O*>", "ÑqÈH\u0002¡?Þ"), Locale.Language.Mandarin },
         { Decode("êÿ³íç", ""), Locale.Language.Cantonese },
         { Decode("4?H) ", "þò&?}«Ó·þË"), Locale.Language.Catalan },
         { Decode("GD\u0010\u000C\u0019", "àÐ³ÉÐãBZ¢/½\u0006"), Locale.Language.Croatian },
         { Decode("þ×\u0086ñã", "8Lâ6µnô[æþ\u001FV\u00A0¥"), Locale.Language.Czech },
         { Decode("~@\u0005k}", ""), Locale.Language.Danish },
         { Decode("/$b\u0018\u0011", "\r¤e*@&ÞÍb\u0082x·\u000C²["), Locale.Language.Dutch },
         { Decode("ÓÓé\u009E\u0081", "Ê/ÕæoØ_â\u0083È"), Locale.Language.English },
         { Decode("ÒÊè\u0089\u0096", "£\u007F t\u0094Æã"), Locale.Language.Estonian },
         { Decode(")?p\"\"", "ãâ\u00A0ç"), Locale.Language.Finnish },
         { Decode("³®Î¬£", ""), Locale.Language.French },
         { Decode("M]\u0015z\u0015", "æÅ\u0091ëwÒ"), Locale.Language.Galician },
         { Decode("¿ºÏ®µ", ""), Locale.Language.Georgian },
         { Decode("\u009Dd%KS", "\u0088JË[\u0018"), Locale.Language.German },
         { Decode("", ""), Locale.Language.Greek },
         { Decode("QHi\u0002\u001C", "\u0004\u0089eC´Ð"), Locale.Language.Gujarati },
         { Decode(" *{\u0014(", "\u0097\n-y\t¬áD8"), Locale.Language.Hebrew },
         { Decode("8>s,\"", "3aéÑÇùºñ\u0011\u0005"), Locale.Language.Hindi },
         { Decode("ëÿ¼ÐÊ", "@\u0086ÊñÔ|Áèµ"), Locale.Language.Hungarian },
         { Decode("íø¿Ðó", ""), Locale.Language.Icelandic },
         { Decode("\t\u0003C<8", "è#Ùz\u009C\u0016Â`Ñ]TkÉl\u001EY"), Locale.Language.Indonesian },
         { Decode("~A\ngp", "1è\u0012ìÙ"), Locale.Language.Irish },
         { Decode("H\\\u0002\u007Fi", ""), Locale.Language.Italian },
         { Decode("µ\u0087À¾«", "U\u008BÉ5\u0087óè#"), Locale.Language.Japanese },
         { Decode("CF\u001Aw\u0001", ""), Locale.Language.Javanese },
         { Decode("mc9Rl", "\\ÖJ\u0088\u009DT#W'îFpÔy"), Locale.Language.Kannada },
         { Decode("ÁÚ\u0095ô\u009C", "ïõâá\\\u00976Ú\u0091"), Locale.Language.Kazakh },
         { Decode("V+ ", ""), Locale.Language.Konkani },
         { Decode("\t\u0006]<,", "\u001B^*¾Á Ë\u0007º]"), Locale.Language.Korean },
         { Decode("\\Gh\u0007\u0014", "ü|¤\u0019\u000B"), Locale.Language.Kyrgyz },
         { Decode("\u0084\u0099Û±S", ""), Locale.Language.Latvian },
         { Decode("vU\u0005cb", "ÁãÌ§muI"), Locale.Language.Lithuanian },
         { Decode("«¦ù\u0096©", "ìÔÖ.Ö)gÚ%#h\u00A0Ú«¢"), Locale.Language.Macedonian },
         { Decode("ÏÈÙ", "Á\u007F¡¿\u001Bá"), Locale.Language.Maithili },
         { Decode("k~9V{", "w}ÃM0ðsÌ"), Locale.Language.Malay },
         { Decode("\u001C\u000CRËÙ", ""), Locale.Language.Maltese },
         { Decode("ÕÍë\u0084\u009A", ""), Locale.Language.Marathi },
         { Decode("ie?Tn", ""), Locale.Language.Mongolian },
         { Decode("z~\u000Fg`", "aoéYOÚ¦ä"), Locale.Language.Nepali },
         { Decode("\u0089\u0081Ø²K", "Å\u000F)éÞmÛ7\u008E"), Locale.Language.Norwegian },
         { Decode("V2j\u0007\u001B", "f^H,\u0080.\u0095i"), Locale.Language.Oriya },
         { Decode("\u0083\u0089/HV", "tr(ä\u0082ýÉ¯!"), Locale.Language.Pashto },
         { Decode("iw0my", ""), Locale.Language.Farsi },
         { Decode("}x6re", "ý\u001EA¯í\u008Dä$Je#"), Locale.Language.Polish },
         { Decode("¸»û\u009F¶", "\u0018j3\u0013äûhíÔP¶RÑ"), Locale.Language.Portuguese },
         { Decode("É¡ê\u0087\u009B", "}\u009D¤ùiÌ«\u000C\u000F¹"), Locale.Language.Punjabi },
         { Decode("Ûß\u009Aì\u008A", "T³ÏÑ\u0017ðª¯"), Locale.Language.Romanian },
         { Decode("¨\u0094Å½£", ""), Locale.Language.Russian },
         { Decode("±¨ý\u009E\u0090", ""), Locale.Language.Sanskrit },
         { Decode("\"*r4>", ""), Locale.Language.Serbian },
         { Decode("\u000Fç§ØÖ", "Æggæ\u0088"), Locale.Language.Sindhi },
         { Decode("*\tJ\">", ""), Locale.Language.Sinhala },
         { Decode("µ¦ù\u0088©", "^hÅ:ÒÐ"), Locale.Language.Slovak },
         { Decode("Z\\\u001Am\u000C", "î\ràLö\"b"), Locale.Language.Slovenian },
         { Decode("»\u0096Á¶©", "#¤ªl\u0086\u009EÊCÅn®q|"), Locale.Language.Spanish },
         { Decode("ïÕ\u0087âý", ""), Locale.Language.Swedish },
         { Decode("ôæ£ÜÒ", ""), Locale.Language.Tamil },
         { Decode("pc?Mh", "ã\u000B\t\u000C_\u001A\u0092F"), Locale.Language.Thai },
         { Decode("\u0080\u0089.^C", ""), Locale.Language.Turkish },
         { Decode("\u000Fê¥Ú×", "ùT¹r#Ñ#\t\u00994N"), Locale.Language.Ukrainian },
         { Decode("vx<HT", "X\u0018æ«º°qg"), Locale.Language.Urdu },
         { Decode("\u0019\tWÔÒ", "X?V~\u0097m`°"), Locale.Language.Uzbek },
         { Decode("\u0017\u0001B 3", "Éæw9¶\u008E¾"), Locale.Language.Vietnamese },
         { Decode("\u008E\u008DÖDH", "ªV\u0090\\Z \u009Däô"), Locale.Language.Welsh },
         { Decode("WZ\u0011\r\r", "Â\u0092þÙüZ;Y±\u0080«"), Locale.Language.Yoruba },
         { Decode("\u009F\u0099Þ\u00A0C", ""), Locale.Language.Zulu }
      };
      public static Dictionary<string, string> LanguageNames = new Dictionary<string, string>();
      private static Dictionary<Locale.Language, string> LanguageToCode = new Dictionary<Locale.Language, string>();

      #endregion Fields

      static Localizer()
      {
         foreach (string code in CodeToLanguage.Keys)
         {
            LanguageToCode.Add(CodeToLanguage[code], code);
         }

         FillLanguageNames();
      }

      /// <summary>
      ///    Вызывается единожды, при этом неважно, сколько раз будет запрошена локализация.
      /// </summary>
      /// <param name="settings">
      ///    Контроллер настроек программы.
      /// </param>
      /// <param name="storage">
      ///    Хранилище файлов приложения.
      /// </param>
      /// <param name="language">
      ///    Код языка, выбранный пользователем.
      /// </param>
      public static void Initialize(SettingsController settings, Storage.AppFolder storage, string language)
      {
         if (initialized)
         {
            return;
         }

         initialized = true;

         // собрать список доступных языков
         if (AvailableLanguages.Count < 2)
         {
            CollectAvailableLanguages(settings);
         }

         // загрузить пакеты перевода
         foreach (string s in AvailableLanguages)
         {
            if (s != DefaultLanguage)
            {
               LanguagePacks.Add(s, LoadLanguagePack(settings, s));
            }
         }

         // загрузить пользовательские настройки
         LoadUserStrings(settings, storage, language);
      }

      /// <summary>
      /// Загрузить определённый пакет локализации.
      /// </summary>
      /// <param name="settings">Контроллер настроек программы.</param>
      /// <param name="code">Код языка, который необходимо загрузить.</param>
      /// <returns>Словарь строк перевода.</returns>
      private static Dictionary<string, string[]> LoadLanguagePack(SettingsController settings, string code)
      {
         Assembly assembly = Assembly.GetAssembly(typeof(Localizer));

         // получить список имён файлов
         if (resourceNames == null)
         {
            resourceNames = assembly.GetManifestResourceNames();
         }

         // основной файл перевода на этом языке, если его нет, то используется другой
         string mainName = ResourcePrefix + code + Decode("Pñôç", "T¤±Óq\u008C\t4Õ¼K\u0090\u001Bi\u0092");

         if (!resourceNames.Contains(mainName))
         {
            mainName = ResourcePrefix + Decode("ei#@O", "V\u0007ÆÛY¾µwí") + Decode("M\u001E\t\u000C", "±\u009BÀU»s®!\u0094Ö8");
         }

         string desktopName = DesktopPrefix + code + Decode("B\u0007\u0002õ", "íFTã\u0001añjg\u00A0");
         string appleName = ApplePrefix + code + Decode("\u0094µ°»", "=cè1\u0097");

         // загрузить файлы локализации
         Dictionary<string, string[]> strings = new Dictionary<string, string[]>();

         if (settings.IsApple)
         {
            // загрузить компонент локализации для iOS
            using (Stream appleStream = assembly.GetManifestResourceStream(Decode("", "\u008EqÀ!\r\\Ã\u008Dvü\u0004æ¸") + appleName))
            {
               ReadStream(appleStream, strings, settings);
            }

            // загрузить основной компонент локализации
            using (Stream mainStream = assembly.GetManifestResourceStream(Decode("", "") + mainName))
            {
               ReadStream(mainStream, strings, settings);
            }
         }
         else
         {
            // загрузить основной компонент локализации
            using (Stream mainStream = assembly.GetManifestResourceStream(Decode("", "") + mainName))
            {
               ReadStream(mainStream, strings, settings);
            }

            // дополнение для настольной версии
            if (settings.IsDesktop)
            {
               using (Stream desktopStream = assembly.GetManifestResourceStream(Decode("Ôïë×îÂÃß\u0096ü©¿±õ°\u008C\u0083\u0098\u008Btnqh\u000C", "°à\u001AÔ.>¨8\u001DÊ") + desktopName))
               {
                  ReadStream(desktopStream, strings, settings);
               }
            }
         }

         return strings;
      }

      /// <summary>
      /// Загрузить строки локализации определённого пакета.
      /// </summary>
      /// <param name="stream">Поток с содержимым пакета.</param>
      /// <param name="target">Куда добавить строки перевода.</param>
      /// <param name="settings">Параметры контроллера.</param>
      private static void ReadStream(Stream stream, Dictionary<string, string[]> target, SettingsController settings)
      {
         // отделить строки
         List<string> lines = new List<string>();

         using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
         {
            while (reader.ReadLine() is { } line)
            {
               lines.Add(line);
            }
         }

         // разобрать строки
         ParseLines(settings, lines.ToArray(), target);
      }

      /// <summary>
      /// Загрузить файлы, которые содержат локализованные строки приложения.
      /// </summary>
      /// <param name="settings">Контроллер настроек программы.</param>
      /// <param name="storage">Хранилище файлов приложения.</param>
      /// <param name="language">Идентификатор языка для загрузки.</param>
      private static void LoadUserStrings(SettingsController settings, Storage.AppFolder storage, string language)
      {
         // определить текущий язык
         string current = Languages.Resolve(language, AvailableLanguages, FallbackLanguage);

         ExtractLanguageFile(settings, storage, current);

         if (current != FallbackLanguage)
         {
            ExtractLanguageFile(settings, storage, FallbackLanguage);
         }

         // файлы перевода текущего и резервного языков
         string currentName = Decode("ÀüùÀÄÆÌÜ°¢½·¿", "F?1Õ£YÓ½ôW½*") + current + Decode("ã\u00A0£\u0096", "ÅÈ");
         string currentPath = storage.GetPath(currentName);
         string fallbackName = Decode("ÂúÿÂÆØÂÞ²¤»µ½", "*Í!u") + FallbackLanguage + Decode("è¹¬¯", "");
         string fallbackPath = storage.GetPath(fallbackName);
         string userPath = storage.GetPath(UserLanguageFile);

         // проверить наличие на диске
         userFileLoaded = File.Exists(userPath);

         // оставить ссылку на тот файл, параметры языка из которого будут загружены
         string path = userFileLoaded ? userPath : currentPath;

         Log.Info(LogMessage.Format(Decode("oERYS/75/\u000B\u0006\u001EW\u0018ìàö\u00A0\u0081Ó\u009FË", "Ô\u0011à\\@"), new object[]
                                                                                                         {
                                                                                                            path
                                                                                                         }), 144);

         CurrentStrings = LoadFile(settings, path);

         FallbackStrings = LoadFile(settings, fallbackPath);
      }

      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();

         for (int i = 0; i < chars.Length; i++)
         {
            chars[i] = (char)((chars[i] ^ ((seed + (i * 7)) % 255)));
         }

         return new(chars);
      }

      private static void CollectAvailableLanguages(SettingsController settings)
      {
         // загрузить список всех файлов
         string[] names = Assembly.GetAssembly(typeof(Localizer)).GetManifestResourceNames();
         List<KeyValuePair<string, string>> languages = new List<KeyValuePair<string, string>>();

         // загрузить файлы с переводами
         foreach (string name in names)
         {
            // получить части названия компонентов локализации
            string[] parts = name.Split('.');

            if (parts.Length < 2)
            {
               continue;
            }

            string fileName = parts[^2];

            // убедиться, что это файл локализации
            if (!fileName.StartsWith(ResourcePrefix))
            {
               continue;
            }

            int index = fileName.LastIndexOf(Decode("Þ", ""));
            string code = fileName.Substring(index + 1);

            // получить описательный текст с названием языка
            string displayName = new CultureInfo(code).DisplayName;

            // определить тип файла перевода
            bool isDesktop = fileName.StartsWith(DesktopPrefix);
            bool isApple = fileName.StartsWith(ApplePrefix);

            // оставить только файлы перевода для текущей платформы
            if (settings.IsDesktop)
            {
               if (isDesktop)
               {
                  languages.Add(new(code, displayName));
               }
            }
            else if (settings.IsApple)
            {
               if (isApple)
               {
                  languages.Add(new(code, displayName));
               }
            }
            else if (!isDesktop && !isApple)
            {
               languages.Add(new(code, displayName));
            }
         }

         // языки сортируются по отображаемому названию
         languages.Sort((left, right) => left.Value.CompareTo(right.Value));

         // получить список кодов для работы в дальнейшем
         List<string> codes = languages.Select((pair) => pair.Key).ToList();

         // добавить коды в список
         AvailableLanguages.AddRange(codes);
      }

      private static void ExtractLanguageFile(SettingsController settings, Storage.AppFolder storage, string code)
      {
         string mainName = ResourcePrefix + code + Decode("Sðóæ", "Í\u0007ýª-¿ò\t\u008A");
         string desktopName = DesktopPrefix + code + Decode("Ø\u0089}x", "");
         string appleName = ApplePrefix + code + Decode("$e`k", "b!L:3w¾");

         Assembly assembly = Assembly.GetAssembly(typeof(Localizer));

         // полный путь к файлу перевода
         string path = storage.GetPath(mainName);

         // поместить файл в папку при этом заменив, если он уже есть
         Directory.CreateDirectory(Path.GetDirectoryName(path));

         using (Stream output = File.Create(path))
         {
            // для Apple перевод для iOS дополняется основным переводом
            if (settings.IsApple)
            {
               using (Stream appleStream = assembly.GetManifestResourceStream(Decode("¨lnPkAN@\u001B\u007F,84v\r\u0003\u001E\u001B\u000Eðêõä°", "\u008C\n«º(är?Çì") + appleName))
               {
                  appleStream.CopyTo(output);
               }

               output.Write(
                  new byte[]
                  {
                     0x0A // \n
                  }, 0, 1
               );

               using (Stream mainStream = assembly.GetManifestResourceStream(Decode("´»æú·¼¯¬\u009Fñâ¹©¢®ï¨¬Ã©\u008C\u008E", "Z©¶\u001F\u008A\u0085§ÊOõê%5") + mainName))
               {
                  mainStream.CopyTo(output);
               }

               return;
            }

            using (Stream mainStream = assembly.GetManifestResourceStream(Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕ@ec}1tHGT7;32-K", "\u009BH\u009BD\u001B9û]") + mainName))
            {
               mainStream.CopyTo(output);
            }

            if (settings.IsDesktop)
            {
               output.Write(
                  new byte[]
                  {
                     0x0A // \n
                  }, 0, 1
               );

               using (Stream desktopStream = assembly.GetManifestResourceStream(Decode("ö¦îûÝÈÏÒ¤¶ºÄÌÌÊ", "|cf\u0012GT\t.Dd") + desktopName))
               {
                  desktopStream.CopyTo(output);
               }
            }
         }
      }

      /// <summary>
      /// Загрузить словарь языковых строк из указанного файла.
      /// </summary>
      /// <param name="settings">Контроллер настроек программы.</param>
      /// <param name="path">Имя файла локализации для загрузки.</param>
      /// <returns>Словарь с загруженными данными.</returns>
      private static Dictionary<string, string[]> LoadFile(SettingsController settings, string path)
      {
         Dictionary<string, string[]> strings = new Dictionary<string, string[]>();
         string[] lines = File.ReadAllLines(path);

         // разобрать строки файла
         ParseLines(settings, lines, strings);

         return strings;
      }

      private static void ParseLines(SettingsController settings, string[] lines, Dictionary<string, string[]> target)
      {
         // обработать каждую строку и удалить пробелы в начале и конце
         for (int i = 0; i < lines.Length; i++)
         {
            lines[i] = lines[i].Trim();
         }

         // задать имя категории по умолчанию
         string category = "";

         // перебрать строки
         foreach (string line in lines)
         {
            // проверить строку на пустоту
            if (string.IsNullOrWhiteSpace(line))
            {
               continue;
            }

            // является ли строка заголовком
            if (line.StartsWith(Decode("xA", "ä")))
            {
               category = line.Substring(2).Trim();
            }

            // в противном случае деление по значениям столбцов
            else
            {
               string[] parts = line.Replace(Decode("\u0097¼", "\tB©Ö"), Decode("¸", "Ö\u0091æc\u001E9@ª")).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

               // если платформа не Windows, то обрезать в строках подсказки
               if (settings.CurrentPlatform != Locale.Platform.Windows)
               {
                  for (int i = 1; i < parts.Length; i++)
                  {
                     if (parts[i].Contains('_'))
                     {
                        int index = parts[i].IndexOf('_');

                        // подсказка вида '(_)' в конце строки, не в начале
                        if (parts[i].Length == index + 3 && index > 1 && parts[i][index - 1] == '(' && parts[i][index + 2] == ')')
                        {
                           // строка 'rus: Ошибка(_)' должно стать 'rus: Ошибка'
                           parts[i] = parts[i].Remove(index - 1);
                        }

                        parts[i] = parts[i].Replace(Decode("Î", "\u000FÄYdÔM0"), "");
                     }
                  }
               }

               // идентификатор составляется из категории и идентификатора строки
               string id = category + Decode("\u001E", "Ã\u0006´±À¡") + parts[0];

               if (!target.ContainsKey(id))
               {
                  target.Add(id, parts.Skip(1).ToArray());
               }
            }
         }
      }

      #region основной компонент

      /// <summary>
      /// Получить языковую строку на указанном языке.
      /// </summary>
      /// <param name="id">Идентификатор языковой строки, составленный из категории и идентификатора.</param>
      /// <param name="index">Необходимый индекс строки: 0 - без множества, 1 - первое и больше множество и другое.</param>
      /// <param name="language">Обязательный язык перевода, в том случае, если это не текущий язык интерфейса программы.</param>
      /// <returns>Текстовая строка или текст с префиксом отсутствия, если строка не найдена.</returns>
      public static string Get(string id, int index, Locale.Language language)
      {
         // если такого языка нет в списке, то используется английский
         if (!LanguageToCode.ContainsKey(language))
         {
            language = Locale.Language.English;
         }

         return Get(LanguagePacks[LanguageToCode[language]], id, index, false);
      }

      /// <summary>
      /// Получить языковую строку для определённого идентификатора.
      /// </summary>
      /// <param name="id">Идентификатор языковой строки, составленный из категории и идентификатора.</param>
      /// <param name="index">Необходимый индекс строки: 0 - без множества, 1 - первое и больше множество и другое.</param>
      /// <param name="fallback">Запрашивается не текущий язык программы, а резервный.</param>
      /// <returns>Текстовая строка или текст с префиксом отсутствия, если строка не найдена.</returns>
      public static string Get(string id, int index = 0, bool fallback = false)
      {
         return Get(CurrentStrings, id, index, fallback);
      }

      /// <summary>
      /// Получить языковую строку для определённого идентификатора.
      /// </summary>
      /// <param name="strings">Пакет для получения языковых строк.</param>
      /// <param name="id">Идентификатор языковой строки, составленный из категории и идентификатора.</param>
      /// <param name="index">Необходимый индекс строки: 0 - без множества, 1 - первое и больше множество и другое.</param>
      /// <param name="fallback">Запрашивается не текущий язык программы, а резервный.</param>
      /// <returns>Текстовая строка или текст с префиксом отсутствия, если строка не найдена.</returns>
      private static string Get(Dictionary<string, string[]> strings, string id, int index, bool fallback)
      {
         bool found = strings.ContainsKey(id);

         // если идентификатор не найден ни в пакете, ни в резервном языке
         if (!found && !FallbackStrings.ContainsKey(id))
         {
            return MissingPrefix + id + Decode("®¯¼", "/\r±\u00A0VH×_§") + index;
         }

         // строка найдена и резервный язык не требуется
         if (found && !fallback)
         {
            if (index >= strings[id].Length)
            {
               return strings[id][0];
            }

            return strings[id][index];
         }

         // строка резервного языка, при пользовательском файле перевода она отмечается
         string mark = userFileLoaded ? Decode("\u001B", "úUÉ\u0017XZs¾") : "";

         if (index >= FallbackStrings[id].Length)
         {
            return mark + FallbackStrings[id][0];
         }

         return mark + FallbackStrings[id][index];
      }


      /// <summary>
      /// Получить языковую строку для определённого идентификатора при этом заменённую аргументами.
      /// </summary>
      /// <param name="id">
      /// Идентификатор языковой строки, составленный из категории и идентификатора.
      /// </param>
      /// <param name="args">
      /// Параметры, подставляемые на место в строке.
      /// Первый параметр имеет индекс 0, и так далее.
      /// Например, параметр {0} в строке, будет заменён значением args[0].
      /// </param>
      /// <returns>Текстовая строка на нужном языке.</returns>
      public static string Get(string id, params string[] args)
      {
         return Get(id, 0, args);
      }

      /// <summary>
      /// Получить языковую строку для определённого идентификатора при этом заменённую аргументами.
      /// </summary>
      /// <param name="id">
      /// Идентификатор языковой строки, составленный из категории и идентификатора.
      /// </param>
      /// <param name="index">
      /// Необходимый индекс строки: 0 - без множества, 1 - первое и больше множество и другое.
      /// </param>
      /// <param name="args">
      /// Параметры, подставляемые на место в строке.
      /// Первый параметр имеет индекс 0, и так далее.
      /// Например, параметр {0} в строке, будет заменён значением args[0].
      /// </param>
      /// <returns>Текстовая строка на нужном языке.</returns>
      public static string Get(string id, int index, params string[] args)
      {
         try
         {
            return string.Format(Get(id, index, false), args).Trim();
         }
         catch (Exception exception)
         {
            Log.Error(
                  LogMessage.Format(Decode("(\u000C\u0018çùäþñË\u008CÔßµ¼¦¸ºÄ", "ü:áTÅ#äÑ")
                                          + id
                                          + Decode("P\u001E\u0010áéëº", "üw\u0003ø") + $"{index}" + Decode("JW", "6ÔëyZx") + $"{exception}", Array.Empty<object>()), 352
               );

            // при ошибке взять строку резервного языка
            string fallbackText = Get(id, index, true);

            return string.Format(fallbackText, args).Trim();
         }
      }

      #endregion

      #region расширения

      /// <summary>
      /// Получить время в привычном формате для чтения пользователем.
      /// </summary>
      /// <param name="dateTime">Дата.</param>
      /// <param name="hours">Часы.</param>
      /// <param name="minutes">Минуты.</param>
      /// <param name="seconds">Секунды.</param>
      /// <param name="twelveHour">12-часовой формат для часов.</param>
      /// <param name="brackets">Скобки.</param>
      public static string ToTimeString(this DateTime dateTime, bool hours, bool minutes, bool seconds, bool twelveHour, bool brackets)
      {
         // часы, минуты и секунды
         List<string> parts = new List<string>();

         if (hours)
         {
            parts.Add(dateTime.ToString(Decode("¯¶½\u0084", "×n\u0011tµÛ@·XIB\nx")));
         }

         if (minutes)
         {
            parts.Add(dateTime.ToString(Decode("M", "\\È¥5È\u00A0")));
         }

         if (seconds)
         {
            parts.Add(dateTime.ToString(Decode("F?4-", "sÄ\u001Dé ötÌ0×X")));
         }

         string time = string.Join(Decode("?:", "\u001AÔù*I¶4"), parts.ToArray());

         // 12-часовой формат
         string period = "";

         if (twelveHour)
         {
            if (!brackets)
            {
               period = dateTime.ToString(Decode("\r", "kÔWáú)\u001Aµ"));
            }

            else
            {
               period = dateTime.ToString(Decode("E", ""));
            }
         }

         if (!string.IsNullOrEmpty(time) && !string.IsNullOrEmpty(period))
         {
            return string.Join(Separator, new[] { time, period });
         }

         if (!string.IsNullOrEmpty(time))
         {
            return time;
         }

         return period;
      }

      /// <summary>
      /// Получить время в привычном формате для чтения пользователем.
      /// </summary>
      /// <param name="dateTime">Дата.</param>
      /// <param name="hours">Часы.</param>
      /// <param name="minutes">Минуты.</param>
      /// <param name="twelveHour">12-часовой формат для часов.</param>
      /// <param name="brackets">Скобки.</param>
      public static string ToShortTimeString(this DateTime dateTime, bool hours, bool minutes, bool twelveHour, bool brackets)
      {
         // часы и минуты
         List<string> parts = new List<string>();

         if (hours)
         {
            parts.Add(dateTime.ToString(Decode("", "4sTÈÙe\u0007¼")));
         }

         if (minutes)
         {
            parts.Add(dateTime.ToString(Decode("*#\u0018\u0011", "-Õ\u0090¿ýê¶G")));
         }

         string time = string.Join(Decode("\u0097â", "\u001BHàw¶\u0080\u0096C"), parts.ToArray());

         // 12 часовой формат
         string period = "";

         if (twelveHour)
         {
            if (!brackets)
            {
               period = dateTime.ToString(Decode("\u0008", "áÉ±\u001F¦_"));
            }

            else
            {
               period = dateTime.ToString(Decode("7", "u&~I\u0008\u000B\u0094"));
            }
         }

         if (!string.IsNullOrEmpty(time) && !string.IsNullOrEmpty(period))
         {
            return string.Join(Separator, new[] { time, period });
         }

         if (!string.IsNullOrEmpty(time))
         {
            return time;
         }

         return period;
      }

      /// <summary>
      /// Получить дату в привычном формате для чтения пользователем.
      /// </summary>
      /// <param name="date">Дата.</param>
      /// <param name="day">Число.</param>
      /// <param name="month">Номер месяца.</param>
      /// <param name="year">Вариант формата месяца.</param>
      public static string ToDateString(this DateTime date, bool day, bool month, bool year)
      {
         string dayText = "";
         string monthText = "";

         if (day)
         {
            dayText = date.ToString(Decode("\u0084", "¿¥á\u0099j\u0099é"));
         }

         if (month)
         {
            if (!year)
            {
               monthText = date.ToString(Decode("\u0084", "ÊBÌö\u007FÆ\u0092õ]nØ"));
            }

            else
            {
               monthText = date.ToString(Decode("f", "\u0081µùàMImô"));
            }
         }

         if (!string.IsNullOrEmpty(dayText) && !string.IsNullOrEmpty(monthText))
         {
            return string.Join(Separator, new[] { dayText, monthText });
         }

         if (!string.IsNullOrEmpty(dayText))
         {
            return dayText;
         }

         return monthText;
      }

      /// <summary>
      /// Получить время, заданное в UTC, в часовом поясе пользователя.
      /// </summary>
      public static DateTime ToLocalFromUtc(DateTime dateTime)
      {
         // работает только относительно UTC
         return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
      }

      #endregion

      /// <summary>
      /// Заполнить список названий языков.
      /// </summary>
      private static void FillLanguageNames()
      {
         LanguageNames.Add(Decode("", "{4ú\u0005Ð0lUÌ\u00ADÑKß"), Decode("¶\u008Brb9_G]UTJ", "D"));

         foreach (Locale.Language language in (Locale.Language[])Enum.GetValues(typeof(Locale.Language)))
         {
            if (GetCode(language) is not null)
            {
               LanguageNames.Add(GetDisplayName(language), GetCode(language));
            }
         }
      }

      /// <summary>
      /// Определить код для указанного языка.
      /// </summary>
      /// <param name="language">Язык.</param>
      /// <returns>Код языка или null, если язык неизвестен.</returns>
      public static string GetCode(Locale.Language language)
      {
         if (!LanguageToCode.ContainsKey(language))
         {
            return null;
         }

         return LanguageToCode[language];
      }

      /// <summary>
      /// Определить язык по коду из строки.
      /// </summary>
      /// <param name="code">Код языка из строки.</param>
      /// <returns>Язык из доступных.</returns>
      public static Locale.Language GetLanguage(string code)
      {
         if (CodeToLanguage.TryGetValue(code, out Locale.Language language))
         {
            return language;
         }

         foreach (string key in CodeToLanguage.Keys)
         {
            if ((key.Length == 5) && (code.Length >= 2) && (key.StartsWith(code.Substring(0, 2))))
            {
               if (key.StartsWith(Decode("¨±", "âO¸ç\u009A")))
               {
                  return CodeToLanguage[Decode("ZO\u0003vr", "ùÉû`Á")];
               }

               return CodeToLanguage[key];
            }
         }

         return Locale.Language.English;
      }

      /// <summary>
      /// Определить полное имя языка для построения списка для изменения.
      /// </summary>
      /// <param name="language">Язык.</param>
      /// <returns>Отображаемое имя языка.</returns>
      public static string GetDisplayName(Locale.Language language)
      {
         string code = GetCode(language);
         string name = Decode("ç×«©¡¢²", "");

         try
         {
            name = CultureInfo.GetCultureInfo(code).DisplayName;
         }
         catch (CultureNotFoundException)
         {
            Log.Warning(LogMessage.Format(Decode("", "") + code, Array.Empty<object>()), 580);
         }

         if (name.StartsWith(Decode("ÌÎÌÀÚË\u00AD", "Ëô±'ð×")))
         {
            name = $"{language}";
         }

         return name;
      }
   }
}
