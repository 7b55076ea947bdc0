/*
 * Keeps named themes as archive files whose name joins the theme name and a content hash, and
 * applies them to the active brain's preferences. Save snapshots the active preferences and
 * wallpaper, hashes them, and rewrites the archive only when the hash changes. Import checks and
 * copies an external archive into the themes folder, and Apply unpacks one and pushes its settings
 * into the active controller. GetAll rebuilds the list from disk, removing older same-name
 * duplicates and dropping the current-settings theme when another theme has the same hash. Every
 * instance reads and writes folders that Common.ThemePaths derives from the theme name, so the
 * name decides where settings and wallpaper live.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Newtonsoft.Json;
using WelreLio.Model;
using WelreLio.Model.IO;
using WelreLio.Model.Themes;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;
using WelreLio.Views;
using Xwt;

namespace WelreLio.Themes
{
    /// <summary>
    /// A theme is identified by its archive path: Equals and both operators compare filePath only.
    /// Name is fixed at construction, while filePath moves whenever Save writes a new hashed
    /// archive.
    /// </summary>
    public class Theme
    {
        /// <summary>
        /// All log messages and several fixed strings in this class are stored encoded and run
        /// through Decode when the class is initialised or the message is built.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÐã÷ôÅ", " \néø\u008Bsw¼§"));
        private static readonly string CurrentThemeName = Localization.GetString(Decode("", "Rh0ñ"), 0, false);
        private static readonly string NameSeparator = Decode("[@¹¦", "");
        /// <summary>
        /// Both the constructor and GetNameFromPath split the archive file name at the last
        /// NameSeparator: name before it, hash after it.
        /// </summary>
        private string name;
        /// <summary>
        /// Text after the last separator in the file name, or empty when the name has no separator;
        /// GetAll compares it to spot themes with identical content.
        /// </summary>
        private string hash;
        private string filePath;
        /// <summary>
        /// Set only by GetAll, which marks at most one listed theme as selected from its selected
        /// argument.
        /// </summary>
        public bool IsSelected;
        /// <summary>
        /// Set only by GetAll on the theme whose name equals CurrentThemeName.
        /// </summary>
        public bool IsCurrent;
        public string FilePath => this.filePath;

        /// <summary>
        /// XORs each character with a mask built from the key, so applying it twice with the same
        /// key gives back the input. The seed is the sum of the first four key characters,
        /// truncated to 16 bits by the char cast, so the key needs at least four characters. For
        /// key "ABCD" the seed is 65+66+67+68 = 266, and the masks are 266 % 255 = 11 for index 0
        /// and 273 % 255 = 18 for index 1. Every mask is between 0 and 254, so only the low byte of
        /// each character changes.
        /// </summary>
        private static string Decode(
          string text,
          string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] ^= (char) (((int) seed + index * 7) % (int) byte.MaxValue);
            return new string(charArray);
        }

        public string Name => this.name;

        /// <summary>
        /// Takes the name as given and derives only the hash from the path, so a path without a
        /// separator yields an empty hash.
        /// </summary>
        private Theme(string themeName, string themeFilePath)
        {
            this.name = themeName;
            this.filePath = themeFilePath;
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(themeFilePath);
            int length = fileNameWithoutExtension.LastIndexOf(Theme.NameSeparator, StringComparison.Ordinal);
            // For a file named name + separator + hash + extension, the extension is removed first
            // and the hash is the text after the last separator.
            this.hash = length == -1 ? "" : fileNameWithoutExtension.Substring(length + Theme.NameSeparator.Length);
        }

        /// <summary>
        /// Snapshots the active preferences under CurrentThemeName, the entry GetAll later keeps at
        /// the head of the list or removes as a duplicate.
        /// </summary>
        public static Theme FromCurrentSettings()
        {
            return Theme.CreateFromSettings(Theme.CurrentThemeName);
        }

        /// <summary>
        /// Starts from the unhashed archive path for the name and relies on Save to move it to the
        /// name-plus-hash path.
        /// </summary>
        public static Theme CreateFromSettings(string themeName)
        {
            Theme theme = new Theme(themeName, Common.ThemePaths.GetThemeFilePath(themeName));
            theme.Save();
            return theme;
        }

        /// <summary>
        /// Does nothing for an empty name. The hash covers the wallpaper signature plus the
        /// settings JSON, so changing either one gives a new archive path. When the path is
        /// unchanged, Save returns early and nothing on disk is rewritten.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(this.name))
                return;
            ThemeSettings settings = new ThemeSettings();
            BrainPreferences preferences = MainWindow.ActiveController.Brain.Preferences;
            settings.FontName = preferences.FontName;
            settings.MarkdownNotesStyle = preferences.MarkdownNotesStyle;
            settings.ColorDict = preferences.Colors.ColorDict;
            settings.WallpaperAlignment = preferences.WallpaperAlignment;
            string signature = "";
            // The wallpaper is optional: with no path the signature stays empty and no warning is
            // logged, and with a path to a missing file only a warning is logged.
            string wallpaperFileName = MainWindow.ActiveController.GetWallpaperPath(false);
            if (!string.IsNullOrEmpty(wallpaperFileName))
            {
                if (File.Exists(wallpaperFileName))
                {
                    string fileName = Common.ThemePaths.GetWallpaperPath(this.name);
                    try
                    {
                        // A failed copy is logged and saving goes on, so the archive can be
                        // written without the wallpaper while its hash still reflects the source
                        // file.
                        File.Copy(wallpaperFileName, fileName, true);
                    }
                    catch (Exception ex)
                    {
                        Theme.Log.Error(
                            LogFormatter.Format(
                                Theme.Decode(
                                    "-'w:w,b_R_bTX^d [fl{haeek+.ol&j.~../=1,.3d=eh8j;s?xw}<ov.&-)01?85\"q?",
                                    "\u0093.OH_ûþ4z¾") + fileName + Theme.Decode(
                                    "Ù,(",
                                    "\u0012h1NûIlä\u0001öy") + ex, Array.Empty<object>()), 105);
                    }
                    // The signature joins the file length and the first 512 Int32 values of the
                    // wallpaper. A file of 2048 bytes or less makes ReadFileSignature return
                    // empty, which leaves only the length.
                    signature = new FileInfo(wallpaperFileName).Length.ToString() + Theme.ReadFileSignature(wallpaperFileName, 512);
                }
                else
                    Theme.Log.Warning(
                        LogFormatter.Format(
                            Theme.Decode(
                                "$);;:':475>~\"\"\u007Fz\u007Fsb",
                                "\t\u000B{[d\u007Fi\u007Fe}ILg\u007F") + this.name + Theme.Decode(
                                "^RkLm^qT`>Cte}T||cz",
                                "5!.52#S%V^^zw’S\"\u0015wc,S#\"{b\u0013*#^,+.P\u001dˆ­†"), Array.Empty<object>()), 110);
            }
            string settingsJson = JsonConvert.SerializeObject((object)settings);
            // The signature comes first so that the same settings with a different wallpaper give
            // a different hash.
            string content = signature + settingsJson;
            string hashText = HashHelper.ComputeHash(content).ToString(Theme.Decode(
                "Þ",
                "\u00ADeØº2I9É\u0004Êyý\u009C\u008C"));
            string newFilePath = Common.ThemePaths.GetThemeFilePath(this.name + Theme.NameSeparator + hashText);
            // Equal paths mean identical content for this name, so the existing archive is kept.
            if (this.filePath == newFilePath)
                return;
            // The old archive must be deleted before anything is written. If deletion fails,
            // filePath keeps the old path and no settings file or new archive is created.
            if (FileHelper.TryDeleteFile(this.filePath))
            {
                // filePath is updated before the zip is built, so it already points at the new
                // path if CreateZip throws.
                this.filePath = newFilePath;
                // The JSON is written with Write and no line break; Apply reads back only the
                // first line, which works because the serializer's default output has no line
                // breaks.
                using (StreamWriter streamWriter = new StreamWriter(Common.ThemePaths.GetSettingsPath(this.name), false))
                    streamWriter.Write(settingsJson);
                string sourceDirName = Common.ThemePaths.GetThemeFolder(this.name);
                // Packs the whole theme folder, including the wallpaper copied above, into the new
                // hashed archive.
                ZipHelper.CreateZip(newFilePath, sourceDirName, (EventHandler<AddProgressEventArgs>)null);
                Theme.Log.Info(
                    LogFormatter.Format(
                        Theme.Decode(
                            "Öáõ·êÍÉÞßáï",
                            "×©î\u0012¬ò>r") + this.name + Theme.Decode(
                            "''yto\u0003YPNZ\"c",
                            "®Ï³ÍÐÉÏ"), Array.Empty<object>()), 137);
                FileHelper.TryDeleteDirectory(Common.ThemePaths.GetTempFolder(), true);
            }
            else
            {
                Theme.Log.Error(
                    LogFormatter.Format(
                        Theme.Decode(
                            "t_+k'z\u000E\u001E\n\u0004\nöâæü\u0080ÓÆÐÑ¦êö",
                            "Fw\u0094äX\u007F¶ÌZ¿Å\u0012¬¥â") + this.name + Theme.Decode(
                            "UYââíôéÐÏ\u0091Ì×£í»·\u0086É\u0096\u009E\u0092c-wtWET\u0017P*8s8\u0004H\u000B\u0013\u0011áÿ÷ý\u008E",
                            "\u00d7{\u0004\u0019ü§ɬáøæöڜå˕ܪ²ͪЊ–º¯Ý‘³¾ԍ…¬” ‘›\u0084–©²·¬‹x·x&4@F\",+U<9t!W\u001c&Z\\_V"), Array.Empty<object>()), 142);
            }
        }

        /// <summary>
        /// Returns null when the file is missing, cannot be read as a zip, or lacks the required
        /// entry. Only the checks run inside the try block; an exception from File.Copy reaches the
        /// caller.
        /// </summary>
        public static Theme Import(
          string path)
        {
            if (!File.Exists(path))
                return (Theme)null;
            try
            {
                // Passes only if some entry's FileName exactly matches the expected name, with
                // case and any folder prefix counting.
                if (!((IEnumerable<ZipEntry>)ZipFile.Read(path))
                        .Any<ZipEntry>((Func<ZipEntry, bool>)(entry =>
                             entry.FileName ==
                             Theme.Decode("\u0016\u0018ôæ\u00A0ÿïÌÄ", "¸\u0007×ÚX"))))
                {
                    Theme.Log.Error(
                        LogFormatter.Format(
                            Theme.Decode(
                                "åÝÌ\u00A0¤¦²ý¦\u0099\u0093\u0090o\\gspA\u0005\u0012w/g*4(\u0002D\u001B\u000B\u0010è\u00ADòòÎÌ\u0090ÑÑ°¢·ú\u0088\u0086Ï",
                                "U(©\u0085ãC\u0083") + path,
                            Array.Empty<object>()), 156);
                    return (Theme)null;
                }
            }
            catch (Exception ex)
            {
                Theme.Log.Error(
                    LogFormatter.Format(
                        Theme.Decode(
                            "čÕź¼¸ŌĻϣц9œѦŰȌȦƬνŤ7A0$7/?.NJD&.$r(/ûð»(ֆ؈Ψ͞ʤȈǄƕ",
                            "%EVªgð²$°\u0012æ£p\u0001¾") + path + Theme.Decode(
                            "2\u0003oI[Z69=4\u000CSP",
                            "AÊÓáôâßÀ¢èÕ½£ì¿µê¨|LCFBAJB@+'|") + ex, Array.Empty<object>()), 160);
                return (Theme)null;
            }

            // The name comes from the dropped file name, cut at its last separator, so an archive
            // keeps its hash suffix and its own path identity once copied.
            string themeName = Theme.GetNameFromPath(path);
            string destFileName = Path.Combine(Common.ThemePaths.GetThemesFolder(), Path.GetFileName(path));
            // Overwrites any theme archive with the same file name already in the themes folder.
            File.Copy(path, destFileName, true);
            Theme.Log.Info(
                LogFormatter.Format(
                    Theme.Decode(
                        "ƉƘ˻łĬ̌̂єĠÖèᝰ⩓⪇⪋⪳",
                        ">o`]a××") + themeName +
                    Theme.Decode("佣云借集娳姴婚婼婷婯婶婻婾婿媘媙媜媟媐媡媒媔嫁嫏婧婏婍媃婱婹婓婕\uE7C4㛴嚃呦咿哛", ";T¢;¦¡\u0089¢0ó\u0008"), Array.Empty<object>()), 168);
            return new Theme(themeName, destFileName);
        }

        /// <summary>
        /// Expects data that passes CanAccept: the first URI must name a theme archive that Import
        /// accepts, because Apply is called on whatever Import returns.
        /// </summary>
        public static void ApplyDropped(ITransferData data)
        {
            Theme.Import(data.Uris[0].AbsolutePath).Apply();
        }

        /// <summary>
        /// Accepts exactly one URI whose extension matches FileHelper.ThemeExtension by ordinal,
        /// case-sensitive comparison.
        /// </summary>
        public static bool CanAccept(ITransferData data) => data != null && data.Uris != null && data.Uris.Count<Uri>() == 1 && Path.GetExtension(data.Uris[0].AbsolutePath) == FileHelper.ThemeExtension;

        /// <summary>
        /// Reads count four-byte integers and joins their decimal text, so 512 means 2048 bytes.
        /// Any failure, including a file too short for the full count, is logged at info level and
        /// gives an empty signature, not a partial one.
        /// </summary>
        private static string ReadFileSignature(string path, int count)
        {
            try
            {
                BinaryReader input = new BinaryReader((Stream)new FileStream(path, FileMode.Open));
                StringBuilder stringBuilder = new StringBuilder();
                for (int index = 0; index < count; ++index)
                    stringBuilder.Append(input.ReadInt32().ToString());
                input.Close();
                return stringBuilder.ToString();
            }
            catch
            {
                Theme.Log.Info(
                    LogFormatter.Format(
                        Theme.Decode(
                            "QxN\0Z\u0015N&+5x=\u000F\u0003\u0015\tû©öþòÀ\u008C",
                            "3\u00A0qÌhÃ\u0081\u009D") + path +
                        Theme.Decode(
                            "&",
                            "4²®rå\u0082\u000F"), Array.Empty<object>()), 196);
                return "";
            }
        }

        /// <summary>
        /// Uses the same last-separator split as the constructor, so the name may itself contain
        /// the separator; only the last one counts.
        /// </summary>
        public static string GetNameFromPath(string path)
        {
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
            int length = fileNameWithoutExtension.LastIndexOf(Theme.NameSeparator, StringComparison.Ordinal);
            if (length != -1)
                fileNameWithoutExtension = fileNameWithoutExtension.Substring(0, length);
            return fileNameWithoutExtension;
        }

        /// <summary>
        /// Extracts the archive over the theme folder, then needs the settings file to exist and to
        /// have a non-null first line, throwing otherwise. It then applies settings and wallpaper
        /// to the active controller, saves preferences and redraws views.
        /// </summary>
        public void Apply()
        {
            string sourceDirName = Common.ThemePaths.GetThemeFolder(this.name);
            ZipHelper.ExtractZip(this.filePath, sourceDirName, false);
            string fileName = Common.ThemePaths.GetSettingsPath(this.name);
            if (!File.Exists(fileName))
                throw new Exception(Theme.Decode(
                    "\u0011$67\u0004F#\u0019\u001CàßúüÍÂ\u0094\u0095Ò¬ê»«°\u0088Í\u0092\u0092oo1qqUDP^b=82~\u001F\u0005\u0003\näì¯âõÁÆ×\u0099¦®¢°ò",
                    "=\u007FF!K³\u0081\u009F\u009E\u0099£Âñð×Í̻̼Ţţɢ͡գϦҧΨT4OWJTh&+"));
            string json = "";
            using (StreamReader streamReader = new StreamReader(fileName))
            {
                if ((json = streamReader.ReadLine()) == null)
                    throw new Exception(Theme.Decode("`\001\vJS]IP\\OEKMB\0NO\\QZ\\]HL¶½Ǭ˷¼ö",
                        "\t=hoi}5=929w7q0z|aĈĸ̴ƻɶíĿ"));
            }

            // Only the first line read above is parsed, matching the single-line JSON that Save
            // writes.
            ThemeSettings settings = JsonConvert.DeserializeObject<ThemeSettings>(json);
            BrainController controller = MainWindow.ActiveController;
            List<ThemeEntry> entries = controller.GetPreferences().ThemeEntries;
            string wallpaperFileName = Common.ThemePaths.GetWallpaperPath(this.name);
            // The wallpaper stream stays open only while ApplyTheme runs; without a wallpaper
            // file, null is passed.
            if (File.Exists(wallpaperFileName))
            {
                using (FileStream fileStream = File.OpenRead(wallpaperFileName))
                    controller.ApplyTheme(entries, settings, fileStream);
            }
            else
                controller.ApplyTheme(entries, settings, (FileStream)null);

            controller.Brain.SavePreferences();
            // Invalidates and redraws every controller of the active brain but leaves tabs alone,
            // since refreshTabs is false.
            Theme.RefreshViews(true, false);
            FileHelper.TryDeleteDirectory(Common.ThemePaths.GetTempFolder(), true);
            Theme.Log.Info(
                LogFormatter.Format(
                    Theme.Decode(
                        "D\u007F{\u0005X[_,-oq",
                        "\u000C·5\u0017¶") + this.name + Theme.Decode(
                        "ÉÕ\u008Bex2xPWB\\Y'd",
                        "°h!´÷\u0004"), Array.Empty<object>()), 243);
        }

        /// <summary>
        /// Removes only the archive file; the extracted theme folder is left in place.
        /// </summary>
        public void Delete()
        {
            Theme.Log.Info(
                LogFormatter.Format(
                    Theme.Decode("tRR 8:4\u0006H\u001B\u001E\u0018éî²",
                                 "\u0090߱\u0082샮\u0001곺\u0001*5Ƹȇʳȷ") + this.name +
                    Theme.Decode("Ì", "⪭⢢⤤⢫⪨⢠⪺⦬⤬⢷⢿⠴⤬⠣⢥⦪⪱⦚⣣⤕"), Array.Empty<object>()), 248);
            FileHelper.TryDeleteFile(this.filePath);
        }

        /// <summary>
        /// Redraws every controller attached to the same brain info as the active controller,
        /// invalidating first if asked. With refreshTabs, it also notifies each open page in every
        /// window whose tab shows a brain on the same connection with the same brain id.
        /// </summary>
        public static void RefreshViews(
          bool invalidate = false,
          bool refreshTabs = false)
        {
            BrainController activeController = MainWindow.ActiveController;
            foreach (BrainController controller in Common.BrainUnits.GetControllers(activeController.Brain.Info))
            {
                if (invalidate)
                    controller.Plex.Invalidate(true);
                controller.Plex.Redraw();
            }

            if (!refreshTabs)
                return;
            foreach (MainWindow window in MainWindow.AllWindows)
            {
                foreach (TabItem tabItem in window.MainView.Notebook.Tabs)
                {
                    Widget header = tabItem.Header;
                    // Headers that are not TabLabel have no BrainTab and are skipped.
                    if (header is TabLabel)
                    {
                        BrainTab brainTab = ((TabLabel)header).BrainTab;
                        if (brainTab != null && brainTab.Page != null &&
                            brainTab.Controller.Connection == activeController.Connection &&
                            brainTab.Controller.Brain.Info.Id == activeController.Brain.Info.Id)
                        {
                            brainTab.Page.OnThemeChanged((object)null, (EventArgs)null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists theme archives sorted by path, then removes duplicates before building the result.
        /// The theme whose path equals selected is marked selected; with null selected, the first
        /// file is marked instead.
        /// </summary>
        public static Theme[] GetAll(
          Theme selected)
        {
            Theme.Log.Info(
                LogFormatter.Format(
                    Theme.Decode(
                        "\u0084¯¥¬¶\u0088\u008AÔ\u008Fko|}l\u0006A]H6g~y",
                        "Þjy\u0001$n¥bnÛ:Ís"), Array.Empty<object>()), 283);
            string themesFolder = Common.ThemePaths.GetThemesFolder();
            List<string> stringList = (List<string>)null;
            bool done = false;
            // Each pass deletes at most one file of an adjacent same-name pair and rescans the
            // folder. The loop ends when a full pass finds no such pair, or returns an empty array
            // if a deletion fails.
            while (!done)
            {
                stringList = Directory
                    .GetFiles(themesFolder,
                        Theme.Decode("M", "ÐT/\u0013j#î") +
                        FileHelper.ThemeExtension).ToList<string>();
                stringList.Sort();
                done = true;
                for (int index = 0; index < stringList.Count - 1; ++index)
                {
                    string themeName = Theme.GetNameFromPath(stringList[index]);
                    string nextThemeName = Theme.GetNameFromPath(stringList[index + 1]);
                    if (themeName == nextThemeName)
                    {
                        Theme.Log.Warning(
                            LogFormatter.Format(
                                Theme.Decode("<-\u00891\u0089>k3dmp4c<>-ń¿",
                                    "@n\u00e0sSÍØwSؽÔÓÔ¸Õ˩ܞ̀Ɔ˛Ćݙ̮ҢϣԡΣҢٞͻՄ...Ή͕ܣӹڷԍϷۨݐڎì\u007F") +
                                themeName, Array.Empty<object>()), 298);
                        done = false;
                        FileInfo fileInfo1 = new FileInfo(stringList[index]);
                        FileInfo fileInfo2 = new FileInfo(stringList[index + 1]);
                        // Deletes the older file by LastWriteTime: if the first is newer the
                        // second goes, otherwise the first goes, which includes equal times.
                        if (FileHelper.TryDeleteFile(fileInfo1.LastWriteTime > fileInfo2.LastWriteTime ? stringList[index + 1] : stringList[index]))
                            break;
                        Theme.Log.Error(
                            LogFormatter.Format(
                                Theme.Decode("4l&!\"PVXUYKOH?;‘¤ꭙ뭗륀꒱ꂱ\u1CEC",
                                    ")'IHGZlidSK؞ْԬԪ؇؁؟ԝܻԯԱԧŵźž") +
                                themeName, Array.Empty<object>()), 304);
                        return new Theme[0];
                    }
                }
            }

            List<Theme> themes = new List<Theme>();
            Theme currentTheme = (Theme)null;
            for (int index = 0; index < stringList.Count; ++index)
            {
                Theme theme = new
                    Theme(Theme.GetNameFromPath(stringList[index]),
                        stringList[index]);
                // With no selection given, the file at index 0 is selected even if it turns out to
                // be the current-settings theme kept aside below.
                if (selected == (Theme)null && index == 0)
                    theme.IsSelected = true;
                if (theme == selected)
                    theme.IsSelected = true;
                // The current-settings theme is kept out of the list at first so it can be dropped
                // or moved to the front.
                if (theme.name == Theme.CurrentThemeName)
                {
                    currentTheme = theme;
                    currentTheme.IsCurrent = true;
                }
                else
                    themes.Add(theme);
            }

            // If some saved theme has the same hash, the current-settings theme holds the same
            // content. Its selection passes to that theme, and its archive is deleted from disk.
            if (currentTheme != (Theme)null)
            {
                foreach (Theme theme in themes)
                {
                    if (theme.hash == currentTheme.hash)
                    {
                        if (selected == currentTheme)
                            theme.IsSelected = true;
                        currentTheme.Delete();
                        currentTheme = (Theme)null;
                        break;
                    }
                }
            }

            // A current-settings theme with no matching hash is always listed first.
            if (currentTheme != (Theme)null)
                themes.Insert(0, currentTheme);
            return themes.ToArray();
        }

        public override bool Equals(object obj)
        {
            Theme other = obj as Theme;
            // Path equality alone decides identity; name and hash are not compared.
            return !(other == (Theme)null) && this.filePath == other.filePath;
        }

        public static bool operator ==(
          Theme left,
          Theme right)
        {
            // The object casts avoid calling this operator again; two nulls are equal and null
            // never equals an instance.
            if ((object)left == null &&
                (object)right == null)
                return true;
            return (object)left != null &&
                left.Equals((object)right);
        }

        public static bool operator !=(
          Theme left,
          Theme right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // Reads the hash text as a base-16 number. Themes that are equal share a path, and so
            // a hash; themes with the same content but different paths get the same code without
            // being equal.
            return Convert.ToInt32(hash, 16);
        }
    }
}
