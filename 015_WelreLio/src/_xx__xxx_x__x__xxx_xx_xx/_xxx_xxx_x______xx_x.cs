/*
 * Represents one stored version of a graph template: a zip package whose file name is the template
 * name, a separator and a hash of its style content. Static factories build a version from the
 * current template name, from a given or dropped zip file, or list every version found in the
 * versions folder. ___xxx_____x_x_xx__x__xx hashes the current style settings and wallpaper and,
 * when that changes the file path, writes the JSON and packs the work folder into a new file.
 * ___xx_xx________x_xxxxx does the reverse: it unpacks into the work folder, reads the JSON back,
 * applies it to the main map and refreshes colors. Equality is by file path, and the static
 * strings Log, CurrentName and HashSeparator are built by Unscramble when the type initializes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ILogger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger;
using LogManager = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_;
using LogFormat = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_;
using ZipUtil = WelreLio.__xxxx_x__xx_x_xx_x_x___.__x_xx_________xxx_x__x_;
using FileUtil = WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_;
using Settings = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x;
using MapStyleInfo = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx_xxx_____xxx______x;
using MapStyleItem = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx__xxxxx_x_xxx___;
using MapStyleSettings = WelreLio.____x___xxxxx_x_xx_xxxx._x___x_x__x_xxxxxx_x_x__;
using MapModel = WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    /// <summary>
    /// Описывает свойства одной версии шаблона графа
    /// </summary>
    public class _xxx_xxx_x______xx_x {
        /// <summary>
        /// Имя шаблона графа
        /// </summary>
        private string _name;

        /// <summary>
        /// Хеш-код версии шаблона графа
        /// </summary>
        private string _hash;

        /// <summary>
        /// Полный путь к файлу версии шаблона графа
        /// </summary>
        private string _path;

        /// <summary>
        /// Версия шаблона по умолчанию?
        /// </summary>
        public bool _xx_x_x____x______xx__xx;

        /// <summary>
        /// Отображать версию?
        /// </summary>
        public bool ____x___x_x_x____xx_____;

        /// <summary>
        /// Получить полный путь к файлу версии шаблона графа
        /// </summary>
        public string _xxxxx_xx_xx_xxxx___x_xx {
            get {
                return _path;
            }
        }

        /// <summary>
        /// Получить имя шаблона графа
        /// </summary>
        public string ___xxx_x_x__x___xxxx__xx {
            get {
                return _name;
            }
        }

        /// <summary>
        /// Создать версию шаблона графа по имени и заданному полному пути к файлу версии
        /// </summary>
        private _xxx_xxx_x______xx_x(string name, string path) {
            _name = name;
            _path = path;
            // The hash is the text after the last HashSeparator in the file name without
            // extension. For "<name><separator>1a2b.ext" it is "1a2b". With no separator it is
            // left empty.
            var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            var separatorIndex = fileName.LastIndexOf(HashSeparator, StringComparison.Ordinal);
            _hash = separatorIndex == -1 ? "" : fileName.Substring(separatorIndex + HashSeparator.Length);
        }

        /// <summary>
        /// Создать версию шаблона из тукущего, в котором он открыт в приложении
        /// </summary>
        public static _xxx_xxx_x______xx_x __xxxxx_xxxxx_xxx_x___x_() {
            // CurrentName is read from Settings once, at type initialization, so this always uses
            // that stored value.
            return __xxxxxxx____x__x__(CurrentName);
        }

        /// <summary>
        /// Создать версию шаблона по заданному имени
        /// </summary>
        public static _xxx_xxx_x______xx_x __xxxxxxx____x__x__(string name) {
            // The path is first built from the bare name, and the resave right after may replace
            // it with a hashed path. The caller therefore gets the rehashed path, or the unhashed
            // one if resaving stops early.
            _xxx_xxx_x______xx_x version = new _xxx_xxx_x______xx_x(name, __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._x__x__x______xxx_x_x_x(name));
            version.___xxx_____x_x_xx__x__xx();
            return version;
        }

        /// <summary>
        /// Пересохранить версию шаблона графа под хешем текущих настроек
        /// </summary>
        public void ___xxx_____x_x_xx__x__xx() {
            
            //Если имя не задано, то нечего сохранять
            if (string.IsNullOrEmpty(_name)) {
                // With no name, neither the hash nor _path changes and nothing is written.
                return;
            }
            
            //Создаем объект информации об образе графа
            MapStyleInfo info = new MapStyleInfo();
            
            //Получаем персональные настройки для данного шаблона графа
            MapStyleSettings settings = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.__xx_xxxx_xx___x_x_x_xx._x____xx_x__x__xxx_x___;
            // These copied values feed both the hash and the JSON written below, so a field added
            // here changes every template's hash.
            info.FontName = settings._x_xx_xx_____x_x______xx;
            info.MarkdownNotesStyle = settings.__xxx____xxx____x_xxxxx_;
            info.ColorDict = settings.____x_xx_xx_______x_x__x.___x___xxx_x__x___xxx;
            info.WallpaperAlignment = settings._xxxx_xxxx_____xxxx__;
            
            //Пакуем json про образ графа и по возможному wallpaper
            var archiveContent = "";
            var wallpaperPath = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x._x__x__xx_xxxxxxx___x_xx(false);
            if (!string.IsNullOrEmpty(wallpaperPath)) {
                // A configured wallpaper that exists is copied to a per-template path. A copy
                // failure is only logged, and the hash is still computed from the source file.
                if (File.Exists(wallpaperPath)) {
                    var wallpaperTempPath = 
                        __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._x_xx__xxxxx_x___x_x_xx_(_name);
                    try {
                        File.Copy(wallpaperPath, wallpaperTempPath, true);
                    }
                    catch (Exception e) {
                        Log.____x____x__xx___xx_x_x_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "") + wallpaperTempPath + 
                            Unscramble("\u001Dik", "9Üë;Ã\\éQ[dë") + 
                            string.Format("{0}", e)));
                    }

                    // The wallpaper enters the hash as its byte length followed by
                    // ReadFileSignature's output. For example, length 5000 gives "5000" followed
                    // by 512 decimal integers. Only the first 2048 bytes are read, so two files
                    // with equal length and equal first 2048 bytes add the same text.
                    var fi = new FileInfo(wallpaperPath);
                    archiveContent = 
                        fi.Length.ToString() + 
                        ReadFileSignature(wallpaperPath, 512);
                }
                else {
                    // A configured but missing wallpaper is only warned about and adds nothing to
                    // the hashed text.
                    Log.Warn(
                        LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("ViczmE[WK`!'99C\u000C\u001E\n_¡", "\u0019Ëd·¸oVTj") + _name + Unscramble("", "\u0019¢upLÈÈ")));
                }
            }
            
            //Пакуем данные графа     
            var mapInfoJson = JsonConvert.SerializeObject(info);            
            // The JSON goes after the wallpaper part, so the order of the two parts is part of the
            // hash input.
            archiveContent += mapInfoJson;

            //Генерируем хеш содержимого пакета. Этот хеш будет иметь шаблон в имени 
            var hash = _x_x_x___x__x_xx__xx__x.__xx___x___x_x_x_xx_xxx(archiveContent).ToString(Unscramble("\u000C", "*;\u001BóM],{{¿"));           
            // The new path comes from the same path builder as in the factory, applied to name +
            // separator + hash. Equal settings therefore give an equal path.
            var newPath = 
                __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._x__x__x______xxx_x_x_x(_name + HashSeparator + hash);           
            // An unchanged path means the package already matches the current settings, so nothing
            // is rewritten.
            if (_path == newPath)
                return;
            
            // FileUtil is called with the old path, and repacking happens only when that call
            // returns true.
            if (FileUtil._x__x_x____x__x__xxx_x__(_path)) {
                // _path moves to the hashed path before packing, and the template's JSON file is
                // overwritten (append is false) with the single-line JSON.
                _path = newPath;
                using (StreamWriter sw = new StreamWriter(__x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx__x___xxxx_x_x__xxx(_name), false)) {
                    sw.Write(mapInfoJson);
                }
                
                var workFolder = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.___x_x_xxx__x__x_x_x_x_x(_name);
                // The whole work folder for the name is packed into the new hashed file.
                ZipUtil.__x__x__xxxxx___xx_x____(newPath, workFolder, null);
                Log._xx__x__x__xx_xx_xxxx_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "úcG$}") + _name + Unscramble("", "!ù\u0086Æ:9ÒR")));
                // The same FileUtil call with a folder and true follows every successful apply in
                // ___xx_xx________x_xxxxx as well.
                FileUtil.__x__xxx____xx__x__xx_xx(__x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._x__x_xx___xx_x_x_x_(), true);
                return;
            }

            // When the FileUtil call returns false, the failure is logged, _path keeps the old
            // value and no new package is made.
            Log.____x____x__xx___xx_x_x_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "") + _name + Unscramble("¿¿ÄÈ×Ú·ºµ÷ª\u008D\u0089Ó\u0095nm0qwII\u0013Y.=#2}\n\u0004\u0006Yââ®ñùÏÏÅÝÛè", "")));
        }
        
        /// <summary>
        /// Проверить ZIP-архив на целостность и корректность и если всё в порядке создать
        /// по нему информацию о шаблоне графа
        /// </summary>
        public static _xxx_xxx_x______xx_x _____xxx______x_x__x__xx(string filePath) {
            
            //Если файл не существует, то возвращаем null
            if (!File.Exists(filePath)) {
                return null;
            }
            
            try {
                // The package is accepted only if Ionic.Zip can read it and it holds an entry with
                // one fixed name. A read exception or a missing entry is logged and gives null.
                using (var zip = Ionic.Zip.ZipFile.Read(filePath)) {
                    if (!zip.Any(entry => entry.FileName == Unscramble("", "¼\u009C\u0016Û\tf"))) {
                        Log.____x____x__xx___xx_x_x_(
                            LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "") + filePath));
                        return null;
                    }
                }
            }
            catch (Exception exception) {
                Log.____x____x__xx___xx_x_x_(
                    LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "") + filePath + Unscramble("", "¿\u0085ï\u001EÔ") + 
                        string.Format("{0}", exception)));
                return null;
            }

            //Извлечение имени шаблона из имени пакета
            var name = ___xx___x_xx_x_x_xx__(filePath);
            // The package is copied into the versions folder under its own file name, overwriting
            // any file of the same name. The returned version points at the copy, not at the
            // source.
            var fileName = 
                Path.Combine(__x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.__xx___xx_x_xxx__x_x_x_x(), 
                    Path.GetFileName(filePath));
            File.Copy(filePath, fileName, true);
            
            Log._xx__x__x__xx_xx_xxxx_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "t;ßàÑê^óWl\u0090\u000Eõ") + name + Unscramble("ÒÜsja9ACJ\u0015Z1%<x:\u001E\u0019\u0011\tìèü·øÌÀÖ\u009Aµ§ï\u0082µ\u0081\u0086\u0097\u008A!n`zyAY\u001C", "®\u0019Âk\u0098'K")));
            return new _xxx_xxx_x______xx_x(name, fileName);
        }

        /// <summary>
        /// Распаковать шаблон графа в заданном объекте перетаскивания в списке
        /// </summary>
        public static void __xx_____xxx_xx_____x___(Xwt.ITransferData transferData) {
            // Only the first URI is used. Callers should validate with _____xx__x__xxx_xxxxxxx
            // first, because an empty URI list fails at this index.
            var version =
                _____xxx______x_x__x__xx(transferData.Uris[0].AbsolutePath);
            // An invalid package gives null, and then nothing is applied.
            version?.___xx_xx________x_xxxxx();
        }

        /// <summary>
        /// Проверить, что данные перетаскивания содержат один файл шаблона графа
        /// </summary>
        public static bool _____xx__x__xxx_xxxxxxx(Xwt.ITransferData transferData) {
            // Exactly one URI is required, and its extension must equal FileUtil's extension
            // string exactly (ordinal, case-sensitive).
            return transferData != null 
                && transferData.Uris != null 
                && transferData.Uris.Count() == 1 
                && Path.GetExtension(transferData.Uris[0].AbsolutePath) == FileUtil._x_x_x_x__x_x_x__x_xxx_;
        }
        
        /// <summary>
        /// Считать сигнатуру начала файла
        /// </summary>
        private static string ReadFileSignature(string filePath, int count) {
            try {
                using (var reader = new BinaryReader(new FileStream(filePath, FileMode.Open))) {
                    var result = new StringBuilder();
                    // Each of the count iterations reads a 4-byte Int32 and appends it as decimal
                    // text, so the file must hold at least 4*count bytes.
                    for (var i = 0; i < count; i++) {
                        result.Append(reader.ReadInt32().ToString());
                    }
                    return result.ToString();
                }
            }
            catch {
                // Any failure, including a file shorter than 4*count bytes, is logged and gives an
                // empty signature. The hash then depends only on the wallpaper length and the
                // JSON.
                Log._xx__x__x__xx_xx_xxxx_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("\u0092¹±Á\u0099Ô\u0089fku8}OCUI;i6>2\0L", "öT\u0018n0 ç") + filePath +
                                                                 Unscramble("D", "'ªc5CóªØªR,z\u0090XE")));
                return "";
            }
        }
        
        /// <summary>
        /// Получить имя шаблона из пути к файлу версии
        /// </summary>
        public static string ___xx___x_xx_x_x_xx__(string filePath) {
            
            //Выделяем имя файла
            string fn = Path.GetFileNameWithoutExtension(filePath);
            
            //Отбрасываем хэш
            int idx = fn.LastIndexOf(HashSeparator, StringComparison.Ordinal);
            // Only the last separator is cut, so a name that itself contains the separator keeps
            // its earlier part. For "A<sep>B<sep>ff.ext" the name is "A<sep>B".
            if (idx != -1) {
                fn = fn.Substring(0, idx);
            }
            
            return fn;
        }

        /// <summary>
        /// Unpacks this version into the template's work folder, then restores and applies its
        /// style. This is the counterpart of ___xxx_____x_x_xx__x__xx.
        /// </summary>
        public void ___xx_xx________x_xxxxx() {
            
            //Распаковываем версию в рабочую папку шаблона
            var workFolder = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.___x_x_xxx__x__x_x_x_x_x(_name);
            ZipUtil.__xx___x__xxx_x_x_x_xx(_path, workFolder, false);
            
            var fileName = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx__x___xxxx_x_x__xxx(_name);            
            // A package without the JSON file is rejected with an exception after it has already
            // been unpacked.
            if (!File.Exists(fileName)) {
                throw new Exception(Unscramble("\u0010#74\u0005I\"\u001A\u001DçÞùýòÃ\u0097\u0094Õ\u00ADéº¤±\u008BÌ\u0095\u0093nl0~pVEW_a<'3}\u001E\u0002\u0002\tåã®áôÆÇÔ\u0098Ù¯¡±õ", "¶|\u008C\u0084EÙ"));
            }
            
            string line = "";
            using (StreamReader reader = new StreamReader(fileName)) {
                // Only the first line is read. JsonConvert.SerializeObject writes unindented
                // single-line JSON by default, so the first line holds the whole object. An empty
                // file throws.
                if ((line = reader.ReadLine()) == null) {
                    throw new Exception(Unscramble("ÉÌÎßÜî\u008B¡´¸·\u0082\u0094\u0095e=.v}M\n_WKf?1:\u0006I\u0004\u001F\u001B¥æàõÏ\u0088ÉßÑ¡", ";ø_\n¨-È"));
                }
            }
           
            //Создаем объект информации об образе графа
            MapStyleInfo info = JsonConvert.DeserializeObject<MapStyleInfo>(line);
            MapModel map = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
            List<MapStyleItem> items = map._xxxx__x_xxxxx___x__x_x_().__xxxxx_x_x__x_xxx;
            var wallpaperPath = 
                __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._x_xx__xxxxx_x___x_x_xx_(_name);
            // The wallpaper stream is passed only if the per-template wallpaper file exists,
            // otherwise null. The stream is disposed right after the call, so the callee must
            // finish reading during it.
            if (File.Exists(wallpaperPath)) {
                using (var fs = File.OpenRead(wallpaperPath)) {
                    map.__x__x_xxx_x_xxx_x_x_x_(items, 
                        info, 
                        fs);    
                }
            }
            else {
                map.__x__x_xxx_x_xxx_x_x_x_(items, 
                    info, 
                    null);                
            }            
            
            //Применяем настройки к самому графу
            map.__xx_xxxx_xx___x_x_x_xx.___xx___xx_xx_x_xxxxx_x();

            //Обновляем цветовую схему
            __xx_____xxxxx_xxxx_xxxx(true, false);
            
            FileUtil.__x__xxx____xx__x__xx_xx(__x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._x__x_xx___xx_x_x_x_(), true);
            
            Log._xx__x__x__xx_xx_xxxx_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("u@J\u0016I,.?<@@", "") + _name + Unscramble("", "")));
        }

        /// <summary>
        /// Logs, then calls FileUtil on this version's file. The listing uses it for the
        /// current-name version when another file has the same hash.
        /// </summary>
        public void _xxx__xx_x__xxxx___x___x() {
            Log._xx__x__x__xx_xx_xxxx_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "") + _name + Unscramble("\u0094", "Æ\u00AD\u00106\u001Bén+\u009Aå\u000C")));
            FileUtil._x__x_x____x__x__xxx_x__(_path);
        }

        /// <summary>
        /// Обновляем цвета для всего графа
        /// </summary>
        public static void __xx_____xxxxx_xxxx_xxxx(bool recalculateTabs = false, bool refreshMainMap = false) {
            MapModel map = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
            
            //Пробегаем по всем вкладкам каждой карты
            foreach (MapModel tabMap in __x____x__x_xx_xxxx_xxx._xxxxx__xx__xx_xx__x_x_x.__xxxx___xx_xxx_x_x_x__x(map.__xx_xxxx_xx___x_x_x_xx._x_x__xx_xxxx__x_x__x___)) {
                //Пересчитываем позицию вкладок для корректного отображения
                if (recalculateTabs) {
                    // The recalculation runs only when requested, while the second tab call below
                    // runs for every tab map.
                    tabMap.___xxxx_xx_xxx__x__xx_x_.__x___x________xx__x_xx_(recalculateTabs);
                }
                tabMap.___xxxx_xx_xxx__x__xx_x_.__x__x___x__x_xx();
            }
            
            //Обновляем главный граф
            if (refreshMainMap) {
                // Only views whose map matches the main map on both compared members are forced to
                // redraw. Other windows and tabs are skipped.
                foreach (_x__x__x___x_x__xxxx_x window in _x__x__x___x_x__xxxx_x._____xxx_x__xx_x_xx_) {
                    foreach (__x_______x_xxx____xxx__ tab in window._xx__xx___x_xx_xx_x_x___.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx) {
                        Xwt.Widget widget = tab._____x___x_xxx___xx__;
                        if (widget is __x__xxx_____x__x__xx_xx) {
                            _x_xx_x_xx_x_x__x__xxxx view = (widget as __x__xxx_____x__x__xx_xx).__x_x_xxx_x__x____x_xxx;
                            if (view != null && view._xx__x___x__xx_xxx_xx__x != null && view.__xx_x___x__x__x____xx.__xxx____x_xx___x_xx_xx_ == map.__xxx____x_xx___x_xx_xx_) {
                                if (view.__xx_x___x__x__x____xx.__xx_xxxx_xx___x_x_x_xx._x_x__xx_xxxx__x_x__x___.__xx___xxx__xx_____xx_ == map.__xx_xxxx_xx___x_x_x_xx._x_x__xx_xxxx__x_x__x___.__xx___xxx__xx_____xx_) {
                                    //Запрос на принудительное обновление виджета
                                    view._xx__x___x__xx_xxx_xx__x.__xx______xx___x__x__(null, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Методы для доступа карт на диске и их содержимому

        /// <summary>
        /// Получить список массивы идентификаторов версий шаблонов графа
        /// </summary>
        public static _xxx_xxx_x______xx_x[] _x__x_x__xxxxx_xxxxxxx_x(_xxx_xxx_x______xx_x selected) {
            Log._xx__x__x__xx_xx_xxxx_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "wÈÒGml")));
            // Sets up the scan of the versions folder for files with FileUtil's extension.
            string folder = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.__xx___xx_x_xxx__x_x_x_x();
            List<string> files;
            
            //Ищем дубликаты версий
            {
                var noDuplicates = false;
                files = null;
                // After each duplicate is handled the folder is rescanned from scratch, and the
                // loop ends only when a full pass finds no equal adjacent names. Sorting is what
                // puts versions of the same name next to each other.
                while (!noDuplicates) {
                    files = Directory.GetFiles(folder,
                        Unscramble("Â", "") + FileUtil._x_x_x_x__x_x_x__x_xxx_).ToList();
                    files.Sort();
                    noDuplicates = true;
                    for (int i = 0; i < files.Count - 1; i++) {
                        var name = ___xx___x_xx_x_x_xx__(files[i]);
                        var nextName = ___xx___x_xx_x_x_xx__(files[i + 1]);
                        if (name == nextName) {
                            Log.Warn(
                                LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("", "\u00171<Ðõ2") + name));
                            noDuplicates = false;
                            FileInfo first = new FileInfo(files[i]);
                            FileInfo second = new FileInfo(files[i + 1]);
                            // FileUtil receives the second file when the first was written later,
                            // and the first file otherwise, including on equal times. A true
                            // result breaks out of the pass so the folder is rescanned.
                            if (FileUtil._x__x_x____x__x__xxx_x__(first.LastWriteTime > second.LastWriteTime
                                ? files[i + 1]
                                : files[i])) {
                                break;
                            }
                            Log.____x____x__xx___xx_x_x_(LogFormat.___xx_xx__xxxxx_x____x__(Unscramble("}$\"t.A\u000C\n\u001A\u0018ðî²ýÕ×ÂÜß¢¾´ø\u008B\u008E\u0088\u0099\u009E#", "(d\u0092\u001F") + name));
                            // If that call returns false, the listing gives up and returns an
                            // empty array.
                            return new _xxx_xxx_x______xx_x[0];
                        }
                    }
                }
            }

            { //Создаем описание версий шаблонов
                var versions = new List<_xxx_xxx_x______xx_x>();

                _xxx_xxx_x______xx_x current = null;
                for (var i = 0; i < files.Count; i++) {
                    var version = new _xxx_xxx_x______xx_x(___xx___x_xx_x_x_xx__(files[i]),
                        files[i]);
                    // With no selection, the first sorted file gets the _xx_x_x____x______xx__xx
                    // flag.
                    if (selected == null && i == 0) {
                        version._xx_x_x____x______xx__xx = true;
                    }
                    // == compares paths, so a version is flagged when its path equals the selected
                    // one's.
                    if (version == selected) {
                        version._xx_x_x____x______xx__xx = true;
                    }
                    // The version named CurrentName is held apart and flagged
                    // ____x___x_x_x____xx_____. After deduplication at most one file has that
                    // name.
                    if (version._name == CurrentName) {
                        current = version;
                        current.____x___x_x_x____xx_____ = true;
                    } else {
                        versions.Add(version);
                    }
                }
                if (current != null) {
                    foreach (_xxx_xxx_x______xx_x other in versions) {
                        // If the current-name version has the same hash as another version, the
                        // current file is passed to _xxx__xx_x__xxxx___x___x and left out of the
                        // list. If it was selected, the matching version takes over the flag.
                        if (other._hash == current._hash) {
                            if (selected == current) {
                                other._xx_x_x____x______xx__xx = true;
                            }
                            current._xxx__xx_x__xxxx___x___x();
                            current = null;
                            break;
                        }
                    }
                }
                if (current != null) {
                    // A current-name version with no hash match is put first in the list.
                    versions.Insert(0, current);
                }

                return versions.ToArray();
            }
        }

        #endregion

        #region Реализация методов для выбора версиий шаблонов графа в списке образов графа

        public override bool Equals(object obj) {
            _xxx_xxx_x______xx_x other = obj as _xxx_xxx_x______xx_x;
            if (other == null) {
                return false;
            }
            // Two versions are equal only if their _path strings are equal; name, hash and flags
            // are ignored.
            return _path == other._path;
        }

        public static bool operator ==(_xxx_xxx_x______xx_x left, _xxx_xxx_x______xx_x right) {
            // Null checks use "is null" rather than == so this operator does not call itself.
            if (left is null && right is null) { return true; }
            if (left is null || right is null) { return false; }
            return 
                left.Equals(right);
        }

        public static bool operator !=(_xxx_xxx_x______xx_x left, _xxx_xxx_x______xx_x right) {
            return !(left == right);
        }

        public override int GetHashCode() {
            // The hash text is parsed as a base-16 number, so it must be hex that fits in 32 bits.
            return Convert.ToInt32(_hash, 16);
        }

        #endregion

        private static string Unscramble(string text, string key) {
            // The seed is the char sum of the key's first four characters, wrapping at 16 bits.
            // Each character i is XORed with (seed + 7*i) % 255, since % binds tighter than ^. For
            // seed 100 and i = 2 the mask is 114.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The logger name, the Settings key and the separator are all unscrambled once, at type
        /// initialization.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(
                Unscramble("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=NIMBS", ""));
        private static readonly string CurrentName =
            Settings.GetText(
                Unscramble("\u0094¾¿\u0089\u0083\u0094Ô@{q~pqDVW$f\u000C#.\u0010\u0004\u001F*åóúüòÄÙ", "@¾;\u0096"), 0,
                false);
        /// <summary>
        /// HashSeparator marks where the name ends and the hash begins in every version file name.
        /// Both the constructor and ___xx___x_xx_x_x_xx__ split on its last occurrence.
        /// </summary>
        private static readonly string HashSeparator =
            Unscramble("%2+0", "Rkí\\\u008By¼Y\u0097");
    }
}
