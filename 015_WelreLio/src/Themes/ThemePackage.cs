/*
 * Packages the current appearance settings (font, notes style, colours, wallpaper alignment and
 * wallpaper file) as a zip file whose name carries a hash of those settings. It also lists,
 * imports and installs such packages. Update serializes the settings to JSON and hashes them
 * together with a wallpaper fingerprint. It rewrites the package file only when that hash, and so
 * the versioned file name, changes. Install does the reverse: it extracts the archive, reads the
 * JSON, applies it through the current context, saves and calls ApplySettings.
 * GetAvailablePackages scans the packages directory, removes duplicate names and can delete the
 * current-settings package when another file has the same version.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Themes {
    /// <summary xml:lang="ru">
    /// Представляет пакет расширения с настройками оформления.
    /// </summary>
    public class ThemePackage {
        /// <summary>
        /// Имя пакета расширения.
        /// </summary>
        private string name;

        /// <summary>
        /// Версия пакета расширения (часть имени файла после разделителя).
        /// </summary>
        private string version;

        /// <summary>
        /// Путь к файлу пакета.
        /// </summary>
        private string filePath;

        /// <summary xml:lang="ru">
        /// Устанавливается в <see langword="true" />, если указанный пакет расширения является последним (включается при сканировании).
        /// </summary>
        public bool IsLast;

        /// <summary xml:lang="ru">
        /// Устанавливается в <see langword="true" />, если пакет создан из текущих настроек оформления.
        /// </summary>
        public bool IsCurrent;

        /// <summary>
        /// Путь к файлу пакета.
        /// </summary>
        public string FilePath => filePath;

        /// <summary>
        /// Расшифровывает строку.
        /// </summary>
        /// <param name="text">Зашифрованный текст.</param>
        /// <param name="key">Ключ.</param>
        /// <returns>Расшифрованный текст.</returns>
        private static string Decode(string text, string key) {
            // The seed is the sum of the first four key characters, narrowed to char. For example,
            // key codes 1, 2, 3 and 4 give seed 10.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Because % binds tighter than ^, the mask is (seed + 7*i) % 255, which stays
                // within 0..254. With seed 10, character 0 is XORed with 10 and character 1 with
                // 17.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Имя пакета.
        /// </summary>
        public string Name => name;

        /// <summary>
        /// Создается экземпляр класса.
        /// </summary>
        /// <param name="packageName">Имя пакета.</param>
        /// <param name="packageFilePath">Путь к файлу пакета.</param>
        private ThemePackage(string packageName, string packageFilePath) {
            name = packageName;
            filePath = packageFilePath;
            // The version is the text after the last separator in the file name without its
            // extension. It is the empty string when the name has no separator, for example a path
            // built from the bare package name.
            string fileName = System.IO.Path.GetFileNameWithoutExtension(packageFilePath);
            int separatorIndex = fileName.LastIndexOf(VersionSeparator, System.StringComparison.Ordinal);
            version = separatorIndex == -1 ? "" : fileName.Substring(separatorIndex + VersionSeparator.Length);
        }

        /// <summary>
        /// Создается экземпляр класса для текущего пакета и обновляется по текущим настройкам оформления.
        /// </summary>
        /// <returns>Экземпляр класса.</returns>
        public static ThemePackage FromCurrentSettings() {
            // CurrentPackageName is static readonly, so this uses the preference value read once
            // when the type was initialized.
            string packageName = CurrentPackageName;
            return FromName(packageName);
        }

        /// <summary>
        /// Создается экземпляр класса для указанного имени и обновляется по текущим настройкам оформления.
        /// </summary>
        /// <returns>Экземпляр класса.</returns>
        public static ThemePackage FromName(string packageName) {
            // The starting path is built from the bare name. Update then moves the package to a
            // name that carries the hash and deletes the file at this starting path.
            ThemePackage settings = new ThemePackage(packageName, Global.Paths.GetPackageFilePath(packageName));
            settings.Update();
            return settings;
        }

        /// <summary>
        /// Recomputes the content hash of the current appearance and rebuilds the package file only
        /// when the hashed file name differs from filePath. With an empty name nothing is written.
        /// </summary>
        public void Update() {
            if (string.IsNullOrEmpty(name)) {
                return;
            }
            // Only these four appearance values go into the JSON, so only they affect the hash and
            // the stored config.
            global::WelreLio.Core.Appearance.AppearanceConfig configuration = new global::WelreLio.Core.Appearance.AppearanceConfig();
            global::WelreLio.Core.AppearanceSettings appearance = MainWindow.CurrentContext.Settings.Appearance;
            configuration.FontName = appearance.FontName;
            configuration.MarkdownNotesStyle = appearance.MarkdownNotesStyle;
            configuration.ColorDict = appearance.Colors.ColorDict;
            configuration.WallpaperAlignment = appearance.WallpaperAlignment;
            // Holds the wallpaper fingerprint that is prefixed to the JSON before hashing. It
            // stays empty when there is no wallpaper, so the hash then depends on the settings
            // alone.
            string filesPart = "";
            string wallpaperPath = MainWindow.CurrentContext.GetWallpaperPath(false);
            if (!string.IsNullOrEmpty(wallpaperPath)) {
                if (global::System.IO.File.Exists(wallpaperPath)) {
                    string destinationWallpaperPath = Global.Paths.GetWallpaperFilePath(name);
                    try {
                        // The wallpaper is copied into the package area even if hashing later
                        // finds nothing changed. A failed copy is only logged, and hashing still
                        // goes on.
                        global::System.IO.File.Copy(wallpaperPath, destinationWallpaperPath, true);
                    } catch (global::System.Exception e) {
                        Logger.Error(global::WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Decode("Ñìú÷ÒÈÀÐ¾ÀÔÚªàØÕÎÀÄÄÄÒÍ¤¶ËÄÆÄÄ¬Æª¸Êª²°¶¦¼²¼Àºª¾¶²²c~yz.  Ìª¤\u0081~ìÒÐÄÖÌÚÞìêò¢ìêòâèîép", "J^ºbJ\u0006\r4QGÈ\u0013£ü"), destinationWallpaperPath, Decode("ó÷Á", ")ÓùÜP\u0090"), $"{e}"), global::System.Array.Empty<object>()), 97);
                    }

                    global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo(wallpaperPath);
                    // The fingerprint is the byte length followed by 512 Int32 values, which is
                    // 2048 bytes. For a 2048-byte file it is "2048" plus those numbers. For a
                    // shorter file ReadFileSignature returns "", so only the length counts.
                    filesPart = fileInfo.Length.ToString() + ReadFileSignature(wallpaperPath, 512);
                } else {
                    Logger.Warning(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("Ñìø÷ÒÈÀÒÌåªº¶\u0084È\u0089\u0099\u008F%+", "Ñ") + name + Decode("", "¹zzÔ\u0092ÐÄâî\u009A\u0092.Ýl"), global::System.Array.Empty<object>()), 102);
                }
            }

            string configString = Newtonsoft.Json.JsonConvert.SerializeObject(configuration);
            filesPart += configString;
            // The hash is formatted into the version string, which the constructor and GetHashCode
            // later read back from the file name.
            string zipPart = HashHelper.Compute(filesPart).ToString(Decode("\u0002", "Ó\u001E:N28\u000c"));

            string newCodedPath = Global.Paths.GetPackageFilePath(name + VersionSeparator + zipPart);
            // An unchanged hash means the package on disk already matches the settings, so nothing
            // is rewritten.
            if (filePath == newCodedPath) {
                return;
            }
            // The old file must be removed before the new one is created. If TryDeleteFile reports
            // failure, filePath keeps its old value and only an error is logged.
            if (global::WelreLio.Core.IO.FileUtils.TryDeleteFile(filePath)) {
                filePath = newCodedPath;
                // The config file is overwritten (append is false) with the same JSON that was
                // hashed. Install later reads its first line back.
                using (global::System.IO.StreamWriter strWrite = new global::System.IO.StreamWriter(Global.Paths.GetConfigFilePath(name), false)) {
                    strWrite.Write(configString);
                }

                string innerPath = Global.Paths.GetPackageContentDirectory(name);
                // Zips the whole content directory, which holds the config and the copied
                // wallpaper, into the new hashed path.
                global::WelreLio.Sys.ZipUtils.Create(newCodedPath, innerPath);
                Logger.Info(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("_z|\0SFPQ&jv", ".¥2Ó>ÛYz") + name + Decode("", ".¥2Ó>ÛYz"), global::System.Array.Empty<object>()), 129);
                // The temp directory is removed after packaging and again after installing.
                global::WelreLio.Core.IO.FileUtils.DeleteDirectory(Global.Paths.GetTempDirectory(), true);
            } else {
                Logger.Error(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("ÖÏÍÍäÖò¤Ä¦Ê¼²ºÈº¤®ÒÊê²Â´ÊÐ¤¼Ä¨Ô¨®öÎÐìÒÎðÀ¸öü°ò", "f\u0082\u0015a7Å") + name + Decode("", "f\u0082\u0015a7Å"), global::System.Array.Empty<object>()), 134);
            }
        }

        /// <summary>
        /// Returns null when the file is missing, cannot be read as a zip, lacks the required
        /// config entry, or throws while being checked. Otherwise it copies the file into the
        /// packages directory under the same file name and returns a package for that copy. It does
        /// not install it.
        /// </summary>
        public static ThemePackage Import(string sourceFilePath) {
            if (!global::System.IO.File.Exists(sourceFilePath)) {
                return null;
            }
            try {
                // The scan stops at the first entry whose name matches the expected config entry
                // name, so only that one entry's presence is checked.
                bool hasXXExtConfig = false;
                using (global::System.IO.FileStream fileStream = global::System.IO.File.OpenRead(sourceFilePath)) {
                    using (global::ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = new global::ICSharpCode.SharpZipLib.Zip.ZipFile(fileStream)) {
                        foreach (global::ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zipFile) {
                            // Здесь обрабатывайте каждый файл в архиве
                            if (entry.Name == Decode("ÖÏÍÍêÔØÐÎÒÔÕÚþôÏÙÌÚÐ:G¼¼°·v", "Q\u0095pm£ðÉjg;\u00A0 @")) {
                                hasXXExtConfig = true;
                                break;
                            }
                        }
                        if (!hasXXExtConfig) {
                            Logger.Error(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("ÖÏÍÍäÖò¤\vÈÄÔ¨¬\f<72>¸¨\nÊÎÔ²\\´ïÓÍÉÔ\rÞÙ<CED99>ë¢±\fÐì¸Ò¢Ê¶\fæØê¼ò¼ú", "\u000B\u007F26°e") + sourceFilePath, global::System.Array.Empty<object>()), 157);
                            return null;
                        }
                    }
                }
            } catch (global::System.Exception e) {
                Logger.Error(global::WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Decode("ÖÏÍÍªÞô\u008AðÀÞÖØÆ²ÈÆèÊªâÈ\nòÄÌììÄÂ¸øô¾æ¤¬Ì\n¾´²ÌÜ¢²Ö¢öÒÔæöÄú÷ô¤¤êú¤ø¸ò¢ô¼¸ôÔÔø°ð °¦è²âÚÔôÎ", "GÉû\u001E"), sourceFilePath, Decode("|y%\u001F\r\u0010\u000C÷ãþö¥\u0086", "÷÷RqSrRr55Xx"), $"{e}"), global::System.Array.Empty<object>()), 161);
                return null;
            }
            string configName = GetNameFromFilePath(sourceFilePath);
            string newFilePath = global::System.IO.Path.Combine(Global.Paths.GetPackagesDirectory(), global::System.IO.Path.GetFileName(sourceFilePath));
            // An existing package with the same file name is overwritten. The copy sits outside
            // the try block, so its failures reach the caller.
            global::System.IO.File.Copy(sourceFilePath, newFilePath, true);
            Logger.Info(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("Ü! đ\u008Côüâ×ÜÜ¤¾¶²ÈÒâò¤nì¼´ÈÌàÐÞÌâôÔÄäì²òÈúÎîòÄøæãîôòúðÒÂÆÐ¸ú¸®Æª²Ò¾¸ä¸ÚÔê¤ä^ <23>º<13>ÈÚ\u0010<3C>\nè²î<($", "Ùç=%\u001F") + configName + Decode("\u0003\u000BEX3g/18C\u000C\u0003\u0017\u0012¦èìïÇÛÞÖÒåªº¶\u0084È\u009B\u0099ÝQdvwD[\u000FPR(/7+N", "Ùç=%\u001F"), global::System.Array.Empty<object>()), 169);
            // The name comes from the part of the file name before the separator, so a versioned
            // file keeps its version in the new instance.
            return new ThemePackage(configName, newFilePath);
        }

        public static void InstallFromTransferData(global::Xwt.ITransferData transferData) {
            // Only the first URI is used. CanInstallFromTransferData is the check that guarantees
            // there is exactly one, with the package extension. Import returns null for a rejected
            // file.
            ThemePackage installedSettingsFromTransferData = Import(transferData.Uris[0].AbsolutePath);
            installedSettingsFromTransferData.Install();
        }

        public static bool CanInstallFromTransferData(global::Xwt.ITransferData transferData) {
            // Requires exactly one URI whose path ends in the package extension. The extension
            // comparison is case-sensitive.
            return transferData != null && transferData.Uris != null && transferData.Uris.Count() == 1 && global::System.IO.Path.GetExtension(transferData.Uris[0].AbsolutePath) == global::WelreLio.Core.IO.FileUtils.ThemePackageExtension;
        }

        /// <summary>
        /// Reads count 4-byte integers and joins their decimal text without separators. Any
        /// failure, including a file shorter than 4*count bytes, is logged and yields "".
        /// </summary>
        private static string ReadFileSignature(string sourceFilePath, int count) {
            try {
                using (global::System.IO.BinaryReader strm = new global::System.IO.BinaryReader(new global::System.IO.FileStream(sourceFilePath, global::System.IO.FileMode.Open, global::System.IO.FileAccess.Read))) {
                    global::System.Text.StringBuilder Result = new global::System.Text.StringBuilder();
                    for (int i = 0; i < count; i++) {
                        Result.Append(strm.ReadInt32().ToString());
                    }
                    strm.Close();
                    return Result.ToString();
                }
            } catch {
                Logger.Info(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("çÊÜ\u009E´ç¼°½\u0087Ê\u0093\u0091nf|l<EC]]\u001F", "Áh°É\\H\u00959,|") + sourceFilePath + Decode("{", "Ù\u0017ã\u0080~'Í"), global::System.Array.Empty<object>()), 197);
                return "";
            }

        }

        /// <summary>
        /// Strips the extension and everything from the last separator on, so a name without a
        /// separator is returned whole. This is the grouping key used for duplicate detection and
        /// for matching CurrentPackageName.
        /// </summary>
        public static string GetNameFromFilePath(string sourceFilePath) {
            string str = global::System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
            int num = str.LastIndexOf(VersionSeparator, StringComparison.Ordinal);
            if (num != -1)
                str = str.Substring(0, num);
            return str;
        }

        /// <summary>
        /// Установка запакованного пакета расширения (не проверяется на ошибку файла).
        /// </summary>
        public void Install()
        {
            string destDir = Global.Paths.GetPackageContentDirectory(name);
            // Extracts the package into the named content directory. The config and wallpaper
            // paths below point into that area.
            global::WelreLio.Sys.ZipUtils.Extract(filePath, destDir, false);
            var cfgPath = Global.Paths.GetConfigFilePath(name);
            if (!global::System.IO.File.Exists(cfgPath))
            {
                // A package without the config file cannot be applied, so it throws before any
                // setting is changed.
                throw new global::System.Exception(Decode("°¤ÜÚÙÂÝÜê¸è¨Òô<D2B4>", "Ò6\u0094Èdñ&"));
            }

            string s = "";
            using (global::System.IO.StreamReader strRead = new global::System.IO.StreamReader(cfgPath))
            {
                // Only the first line is read. This works because Update writes the JSON as a
                // single line, and an empty file throws.
                if ((s = strRead.ReadLine()) == null)
                {
                    throw new global::System.Exception(Decode("þÙÝÒ£ã\u0098´\u0083\u008D¤\u009F\u009Bkh.;AH^\u0017P*8s(\u0004\t\u000BV\tìî²óÓÈÀ\u0095Úª¦´", ""));
                }

            }
            global::WelreLio.Core.Appearance.AppearanceConfig cfg = Newtonsoft.Json.JsonConvert.DeserializeObject<global::WelreLio.Core.Appearance.AppearanceConfig>(s);

            var context = MainWindow.CurrentContext;
            var wallpaperFn = Global.Paths.GetWallpaperFilePath(name);
            // The wallpaper is optional. Without it, null is passed, and the stream is disposed
            // right after ApplyAppearance returns.
            if (global::System.IO.File.Exists(wallpaperFn))
            {
                using (global::System.IO.FileStream fileStream = global::System.IO.File.OpenRead(wallpaperFn))
                    context.ApplyAppearance(cfg, fileStream);
            }
            else
            {
                context.ApplyAppearance(cfg, null);
            }

            // Settings are saved before the renderers refresh, so the saved settings already hold
            // the applied appearance.
            context.Settings.Save();
            // Clears renderer caches so old colours and fonts are not reused, but open canvases
            // are not sent OnAppearanceChanged.
            ApplySettings(true, false);
            global::WelreLio.Core.IO.FileUtils.DeleteDirectory(Global.Paths.GetTempDirectory(), true);
            Logger.Info(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("åÐÚæ¹¼¾\u008F\u008CÐÐ", "æ\u001D¿íi\u0014Ï×5") + name + Decode("ck%8\u0013G\u000F\u0005\u000Cïãôü±", "öÓ?:}ë"), global::System.Array.Empty<object>()), 243);
        }

        /// <summary>
        /// Удаляется файл пакета расширения.
        /// </summary>
        public void Delete() {
            Logger.Info(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("ñÙ¯¯¥±±\u0081Í\u0080\u0093fgt8", "ÒûS\u0093u\u0096\u00AD Ó") + name + Decode("X", ""), global::System.Array.Empty<object>()), 248);
            // Only the package file is removed. The content directory and the wallpaper copy stay.
            global::WelreLio.Core.IO.FileUtils.TryDeleteFile(filePath);
        }

        /// <summary>
        /// Применяются текущие настройки оформления ко всем связанным представлениям.
        /// </summary>
        public static void ApplySettings(bool resetCache = false, bool refreshViews = false) {
            global::WelreLio.Client.BrainContext context = MainWindow.CurrentContext;
            // Every context with the same storage as the current one is refreshed, not just the
            // current context.
            foreach (global::WelreLio.Client.BrainContext brainContext in Global.Contexts.GetByStorage(context.Settings.Storage)) {
                if (resetCache) {
                    brainContext.Renderer.ClearCache(true);
                }
                brainContext.Renderer.Invalidate();
            }

            if (refreshViews) {
                foreach (MainWindow window in MainWindow.OpenWindows) {
                    foreach (BrainTab tab in window.Workspace.Tabs.Items) {
                        Xwt.Widget? widget = tab.Content;
                        if (widget is BrainPanel panel) {
                            BrainView view = panel.View;
                            // Only views showing the current brain from the same storage receive
                            // the change event.
                            if (view != null && view.Canvas != null && view.Context.BrainId == context.BrainId) {
                                if (view.Context.Settings.Storage.Id == context.Settings.Storage.Id) {
                                    view.Canvas.OnAppearanceChanged(null, null);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Проверка имеющихся пакетов расширений с удалением повторяющихся (в начале списка может стоять пакет, созданный из текущих настроек).
        /// </summary>
        /// <returns>Доступные пакеты.</returns>
        /// <param name="selected">Выбранный пакет.</param>
        public static ThemePackage[] GetAvailablePackages(ThemePackage selected)
        {
            Logger.Info(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("\t0(\u0017\u0003\u001F\u001F_òåñöÇÚ\u0090Û×¶¸ýôÏ", "<ËÊ{¶kA}"), global::System.Array.Empty<object>()), 283);
            var extConfigsDir = Global.Paths.GetPackagesDirectory();
            List<string> xpiFiles=null;
            bool cicleBreak = false;
            // Each successful duplicate deletion restarts the scan, so the list is re-read after
            // every removal until no two adjacent names match.
            while (!cicleBreak)
            {
                // Получаем список файлов в папке
                xpiFiles = System.Linq.Enumerable.ToList<string>(global::System.IO.Directory.GetFiles(extConfigsDir, Decode("\u0085", "") + global::WelreLio.Core.IO.FileUtils.ThemePackageExtension));

                // Сортируем файлы по имени
                xpiFiles.Sort();
                // Проверка на наличие двух и более файлов с одним именем.
                cicleBreak = true;
                // After sorting, files with the same name are adjacent, so comparing neighbours
                // finds every duplicate group.
                for (int i = 0; i < xpiFiles.Count - 1; i++)
                {
                    string xpi1 = GetNameFromFilePath(xpiFiles[i]);
                    string xpi2 = GetNameFromFilePath(xpiFiles[i+1]);
                    if (xpi1 == xpi2)
                    {
                        Logger.Warning(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("ÔòòÀØÚÔ¦è®ö¹\u0091\u009B\u009E\u0090bi{s=PCWT%}n", "") + xpi1, global::System.Array.Empty<object>()), 298);
                        cicleBreak = false;
                        var fileInfoi=new global::System.IO.FileInfo(xpiFiles[i]);
                        var fileInfoi1=new global::System.IO.FileInfo(xpiFiles[i+1]);
                        // Deletes the older of the pair. When the write times are equal, the >
                        // test is false and xpiFiles[i] is deleted.
                        if (global::WelreLio.Core.IO.FileUtils.TryDeleteFile(fileInfoi.LastWriteTime > fileInfoi1.LastWriteTime ? xpiFiles[i + 1] : xpiFiles[i]))
                        {
                            break; //Иначе продолжается вывод в лог
                        }
                        Logger.Error(global::WelreLio.Sys.Logging.LogMessage.Format(Decode("Çêü¾Ô\u0087ÊÐÐ¦¾´ø»\u0093\u009D\u0098\u0092`ke}?rEQV'i", "{\u0083ÄÀÈ×k\u0001\u00A0é\\") + xpi1, global::System.Array.Empty<object>()), 304);
                        // If a duplicate cannot be deleted, the method returns an empty array
                        // instead of looping forever on the same pair.
                        return new ThemePackage[0];
                    }
                }
            }

            List<ThemePackage> notupdatableListFromFiles = new List<ThemePackage>();
            ThemePackage? updatableFromSccc = null;
            // Присваиваем каждому файлу метку IsLast, если он последний
            for (int i = 0; i < xpiFiles.Count; i++)
            {
                var package = new ThemePackage(GetNameFromFilePath(xpiFiles[i]), xpiFiles[i]);

                // With no selection, the first sorted file gets IsLast. That file may be the
                // current package, which is then moved out of this list.
                if (selected == (ThemePackage)null && i==0)
                {
                    package.IsLast=true;
                }
                // Uses the overloaded ==, so this matches the selected package by file path, not
                // by reference.
                if (package==selected)
                {
                    package.IsLast=true;
                }
                // The package named after the current settings is held apart so it can be
                // deduplicated by version and then placed first.
                if (package.name== CurrentPackageName)
                {
                    updatableFromSccc=package;
                    updatableFromSccc.IsCurrent = true;
            }
                else
                {
                    notupdatableListFromFiles.Add(package);
                }
            }

            if(updatableFromSccc!=(ThemePackage)null)
            {
                foreach (var downloadedVerInFiles in notupdatableListFromFiles)
                {
                    // Equal versions mean equal content hashes. The current-settings package then
                    // duplicates another file and is deleted.
                    if(downloadedVerInFiles.version==updatableFromSccc.version)
                    {
                        // If the deleted package was the selected one, the IsLast mark moves to
                        // the package with the same content.
                        if (selected == updatableFromSccc)
                        {
                            downloadedVerInFiles.IsLast = true;
                        }
                        updatableFromSccc.Delete();
                        updatableFromSccc = null;
                        break;
                    }
                }
            }

            if(updatableFromSccc!=(ThemePackage)null)
            notupdatableListFromFiles.Insert(0, updatableFromSccc);
            return notupdatableListFromFiles.ToArray();
        }

        /// <summary>
        /// Проверка на равенство пакетов по пути к файлу пакета.
        /// </summary>
        /// <param name="other">Проверяемый объект.</param>
        /// <returns><see langword="true"/>, если объект равен текущему объекту, в остальных случаях - <see langword="false"/>.</returns>
        public override bool Equals(object? other) {
            if (!(other is ThemePackage settings)) {
                return false;
            }

            // Packages are equal when their file paths are equal, so a name with a different
            // version is a different package.
            return filePath == settings.filePath;
        }

        /// <summary>
        /// Проверка на равенство пакетов по пути к файлу пакета.
        /// </summary>
        /// <param name="left">Первый объект.</param>
        /// <param name="right">Второй объект.</param>
        /// <returns><see langword="true"/>, если объекты равны, в остальных случаях - <see langword="false"/>.</returns>
        public static bool operator ==(ThemePackage? left, ThemePackage? right) {
            // Two nulls are equal and a null left side is unequal to any instance. A null right
            // side reaches Equals, which returns false.
            if (left is null && right is null) {
                return true;
            }
            else
            if (left is null) {
                return false;
            }
            else {
                return left.Equals(right);
            }
        }

        /// <summary>
        /// Проверка на неравенство пакетов по пути к файлу пакета.
        /// </summary>
        /// <param name="left">Первый объект.</param>
        /// <param name="right">Второй объект.</param>
        /// <returns><see langword="true"/>, если объекты не равны, в остальных случаях - <see langword="false"/>.</returns>
        public static bool operator !=(ThemePackage? left, ThemePackage? right) {
            return !(left == right);
        }

        /// <summary>
        /// Возвращает версию пакета как шестнадцатеричное число.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode() {
            // Parses the version text as a hexadecimal number, so for example "ff" gives 255.
            return Convert.ToInt32(version, 16);
        }

        private static readonly global::WelreLio.Sys.Logging.ILogger Logger = global::WelreLio.Sys.Logging.LogManager.GetLogger(Decode("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÔïëøù", "Ó¨Ù²L\u0080»¼Ú6"));

        /// <summary>
        /// Read once at type initialization, so a preference changed later is not seen by
        /// FromCurrentSettings or GetAvailablePackages.
        /// </summary>
        private static readonly string CurrentPackageName = global::WelreLio.Core.Preferences.GetString(Decode("ÒôÅÇÝÞî\u0085¼´µ\u008D¾\u0099\u009Dmb ViP^^Ul#9 2\u000C\u000E\u0003", "¾®Ì\\\u0084q\u0013MÜ"), 0, false);

        /// <summary>
        /// This separator splits a file name into package name and version in the constructor,
        /// Update and GetNameFromFilePath.
        /// </summary>
        private static readonly string VersionSeparator = Decode("bk`I", "");
    }
}
