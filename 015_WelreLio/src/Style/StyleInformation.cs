/*
 * Saves a window's look as a style archive on disk, names it by a content hash, and brings
 * archives back into a window. Save reads the current brain's style and optional wallpaper, hashes
 * them into a new archive name, writes the JSON data file and zips the style folder, after
 * deleting the previous archive. Import copies an outside archive into the styles folder once it
 * finds an expected entry. Load extracts an archive, deserializes its JSON and applies it to the
 * current window, then refreshes notes and reloads the style cache. GetAll lists the archives,
 * prunes older duplicates of a name, and merges the default style into a named style with the same
 * hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Desktop;
using Xwt;

namespace WelreLio.Style;

public class StyleInformation
{
    private readonly string _name;
    /// <summary>
    /// The text after the last separator in the file name, or empty when there is none. GetAll
    /// compares it to find styles with the same content, and GetHashCode parses it as hexadecimal.
    /// </summary>
    private readonly string _hash;
    /// <summary>
    /// Not readonly because Save moves the instance onto the newly hashed archive path.
    /// </summary>
    private string _filePath;

    /// <summary>
    /// Set by GetAll on the entry matching the calling style, or on the first sorted entry when no
    /// calling style is given.
    /// </summary>
    public bool IsSelected;
    public bool IsDefault;

    /// <summary>
    /// The name is taken as given, not derived from the path, so callers pass GetStyleName for
    /// archives on disk. For a file name Blue{separator}ab12 the hash becomes ab12; with no
    /// separator it stays empty.
    /// </summary>
    private StyleInformation(string name, string filePath)
    {
        _name = name;
        _filePath = filePath;
        var filename = Path.GetFileNameWithoutExtension(filePath);
        var index = filename.LastIndexOf(HashSeparator, StringComparison.Ordinal);
        _hash = index == -1 ? "" : filename.Substring(index + HashSeparator.Length);
    }

    public string FilePath => _filePath;

    public string Name => _name;

    /// <summary>
    /// Creates a style from the current window under the configured default name, which also saves
    /// it.
    /// </summary>
    public static StyleInformation GetDefault()
    {
        return Create(DefaultStyleName);
    }

    /// <summary>
    /// Starts from the path for the bare style name, so the Save that follows computes a different,
    /// hashed path. Save writes the archive only when the file manager reports that deleting this
    /// initial path succeeded.
    /// </summary>
    public static StyleInformation Create(string styleName)
    {
        var style = new StyleInformation(styleName, DesktopServices.StylePaths.GetStyleFilePath(styleName));
        style.Save();
        return style;
    }

    public void Save()
    {
        // A style with an empty or null name is never written.
        if (string.IsNullOrEmpty(_name)) return;
        var styleInformationExport = new WelreLio.Core.Styles.StyleInformation();
        // The current window must be a MineNix; the cast throws otherwise.
        var brainStyle = ((MineNix) BrainWindow.Current).Brain.Style;
        styleInformationExport.FontName = brainStyle.FontName;
        styleInformationExport.MarkdownNotesStyle = brainStyle.MarkdownNotesStyle;
        styleInformationExport.ColorDict = brainStyle.Colors.ColorDict;
        styleInformationExport.WallpaperAlignment = brainStyle.WallpaperAlignment;

        // Stays empty when there is no usable wallpaper, so the hash then depends on the JSON
        // alone.
        var imageData = "";
        var wallpaperInMemo = ((MineNix) BrainWindow.Current).GetWallpaperPath(false);
        if (!string.IsNullOrEmpty(wallpaperInMemo))
        {
            //determine whether exist
            if (File.Exists(wallpaperInMemo))
            {
                //copy the file to the style dir with the same name of the theme
                var fileCopyPath = DesktopServices.StylePaths.GetWallpaperPath(_name);

                try
                {
                    // Overwrites any earlier wallpaper copy of this style. A failure is only
                    // logged, and the hash is still computed from the source image.
                    File.Copy(wallpaperInMemo, fileCopyPath, true);
                }
                catch (Exception exception)
                {
                    Logger.Error(LogMessage.Format(
                        string.Concat(Unscramble("ì®¦¬¹¹Ã\u009E\u009EØch~l<TK]TO'=1)B\u001D\u001FW", "\u008Fy\u000F¡¢Ç[ú"), fileCopyPath,
                            Unscramble("k\u007Fy", "ú\u0015îLð7¶:ÛÎ"), $"{exception}"), Array.Empty<object>()), 96);
                }

                //check existing file size and content
                var existingPicFile = new FileInfo(wallpaperInMemo);
                // The length of the image file followed by the decimal text of its first 512
                // four-byte integers; a 3000-byte image gives 3000 followed by those numbers. If
                // reading fails, the signature is empty and only the length counts.
                imageData = existingPicFile.Length + ReadFileSignature(wallpaperInMemo, 512);
            }
            else
            {
                Logger.Warn(LogMessage.Format(
                    Unscramble("¦\u0099lk~tlFX\u0011^V*(t=\r\u001BPP", "*\u0003öÍD") + _name + Unscramble("`n!4\u0006\u0007\u0014X\u0016õ\u00ADùòÑÚÙÙÙä", "ÇÇ\u001BÎ®¦"), Array.Empty<object>()), 101);
            }
        }

        //Export information to the style file 
        var theJson = JsonConvert.SerializeObject(styleInformationExport);

        // The wallpaper fingerprint joined with the JSON, so a change in either gives a different
        // hash and a different archive name.
        var tempCompressContent = imageData + theJson;

        //Hash the content to name the style file
        var tempCompressFileName = ContentHash.Compute(tempCompressContent).ToString(Unscramble("\u0017", "w.¶\u0013íò"));
        var fileNameWithoutExtension = _name + HashSeparator + tempCompressFileName;

        var zCompressContentPath = DesktopServices.StylePaths.GetStyleFilePath(fileNameWithoutExtension);

        // Unchanged content maps to the current path, so nothing is rewritten.
        if (_filePath == zCompressContentPath) return;

        // The old archive must be removed first. If the manager refuses, the error below is
        // logged, no data file or archive is written, and _filePath keeps its old value.
        if (StyleFileManager.Instance.TryDeleteFile(_filePath))
        {
            _filePath = zCompressContentPath;
            var f = DesktopServices.StylePaths.GetStyleDataPath(_name);
            // Overwrites the style's data file with the JSON before the folder is zipped, so the
            // archive contains it. Load later reads this file back as a single line.
            using (TextWriter writer = new StreamWriter(f, false)) writer.Write(theJson);
            var zFileName = DesktopServices.StylePaths.GetStyleFolder(_name);
            // The target archive path comes first, then the source folder.
            ZipHelper.CreateFromFolder(zCompressContentPath, zFileName);
            Logger.Info(LogMessage.Format(
                Unscramble("X{\u007F\u0001\\GSP!ku", "") + _name + Unscramble("ÓÛtkb8lG[Q_l", "Ýñ\u0019\u000C3qÊÑõWg\u009Bk"), Array.Empty<object>()), 128);
            // Rescans the cache so style lists pick up the new archive.
            StyleFileManager.Instance.ReloadStyles(DesktopServices.StylePaths.GetStyleCacheFolder(), true);
            return;
        }

        Logger.Error(LogMessage.Format(
            Unscramble("\u0006T[YQ?9BtSk`FNÕ¦Ø¹ùª®ñ¶­\u009E\u009C\u0086¦¥£ç±óÏÖÛ¿\b\u0016,,*²È¥ÇÂý\\m", "ÑP¿¹\u007F»CÉ") + _name + Unscramble("", "LD\u009D+ÜbÉøÇ\u0092¤O¥\u0085"), Array.Empty<object>()), 133);
    }

    /// <summary>
    /// Returns null when the file is missing, cannot be opened as a zip, or lacks the expected
    /// entry. Otherwise it copies the archive into the styles folder under its own file name and
    /// returns a style for the copy without loading it.
    /// </summary>
    public static StyleInformation Import(string zipFilePath)
    {
        if (!File.Exists(zipFilePath)) return null;

        string styleName;
        string copiedFileName;
        try
        {
            var existingFile = false;
            using (var fileStream = File.OpenRead(zipFilePath))
            using (var zipFile = new ZipFile(fileStream))
                foreach (var zipEntry in zipFile)
                    if (((ZipEntry) zipEntry).Name == Unscramble("coa}\r@BWQ", "?к¼Ô·\u009E“Ƭç"))
                    {
                        // Only the entry name is checked; nothing is extracted here.
                        existingFile = true;
                        break;
                    }

            if (!existingFile)
            {
                Logger.Error(LogMessage.Format(
                    Unscramble("4êýóõÉÃ\u008E÷Î¢£¿\u008C·\u0083\u0080\u0091Õ#D~8{GYU\u0015(:?9~\u0003\u0005\u001F\u001F¡îàãóÀ\u008BÛ×à", "¦\u0086Öyó=è") + zipFilePath, Array.Empty<object>()), 156);
                return null;
            }
        }
        catch (Exception exception)
        {
            Logger.Error(LogMessage.Format(
                string.Concat(Unscramble("WKZRV(,o\u0014/\u0005\u0002\u001C-èâãð¼ÂÞ\u0091", "EU*YRo\nIK4!\u0096¡"), zipFilePath,
                    Unscramble("3\u0004nJZ%7:<3\rPQ", "ÈuyeED×ØX\u008D-A2ã"), $"{exception}"), Array.Empty<object>()), 160);
            return null;
        }

        //Copy the archive to the style folder
        styleName = GetStyleName(zipFilePath);
        // The style name is the archive's file name without its hash suffix. The copy overwrites a
        // file of the same name and runs outside the try, so a copy failure reaches the caller.
        copiedFileName = Path.Combine(DesktopServices.StylePaths.GetStylesFolder(), Path.GetFileName(zipFilePath));
        File.Copy(zipFilePath, copiedFileName, true);
        Logger.Info(LogMessage.Format(
            Unscramble(@" 0¢¦¦ \u00ADÁøª#þç\u008DÄ±¹Ü´Òí¸áýÌ×\u00A0æñø\u008AÑáÿúÏÅ\u0096\u00A0É´Í©\u008Dæó@x+á¨", "\u0013æ\nIªäØï¿0\u0094<x") + styleName +
            Unscramble("\u0007\u0007YTOc+5<\u007F\0\u001F\u001B\u0016¢ìèãû×ÂÒÖá®¦º¸Ä\u009F\u009DÙU`j{xW\u000BTV,#+'r", "7&\u00AD\u0015["), Array.Empty<object>()), 168);
        return new StyleInformation(styleName, copiedFileName);
    }

    /// <summary>
    /// Imports the first dropped URI and loads it, or does nothing when Import returns null.
    /// CanImport is the check that exactly one URI is present.
    /// </summary>
    public static void ImportDropped(ITransferData data)
    {
        Import(data.Uris[0].AbsolutePath)?.Load();
    }

    public static bool CanImport(ITransferData data)
    {
        // Accepts only a single URI whose extension equals the manager's style extension, compared
        // as a plain string.
        return data != null && data.Uris is {Length: 1} && Path.GetExtension(data.Uris[0].AbsolutePath) ==
            StyleFileManager.Instance.StyleFileExtension;
    }

    /// <summary>
    /// Reads switchCount 32-bit integers from the start of the file and joins their decimal text.
    /// Any failure, including a file shorter than switchCount times four bytes, is logged and gives
    /// an empty string.
    /// </summary>
    private static string ReadFileSignature(string filePath, int switchCount)
    {
        try
        {
            using var picReader = new BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read));
            var result = new StringBuilder();
            for (var i = 0; i < switchCount; i++) result.Append(picReader.ReadInt32());
            return result.ToString();
        }
        catch
        {
            Logger.Info(LogMessage.Format(
                Unscramble(@"Ýïûù÷½¿WS§x÷\u008Fý\u008C¾Þ§¯¨ªî\u009CûùïÚê\u00A0\u00A0\u008Câçüàí\u0097¶¢äËû\u008F«²ç×ÙÖì»\u0084¹¸üùþ¨]", ")¿,QK¦\u0082s\u009B\u000C") + filePath +
                Unscramble("°", "UÑ$S\u0019~KéD4"), Array.Empty<object>()), 196);
            return "";
        }

    }

    /// <summary>
    /// Cuts at the last separator, so a separator inside the style name itself is kept.
    /// Blue{separator}ab12 gives Blue, and a name without the separator is returned whole.
    /// </summary>
    public static string GetStyleName(string filePath)
    {
        var fileName = Path.GetFileNameWithoutExtension(filePath);
        var index = fileName.LastIndexOf(HashSeparator, StringComparison.Ordinal);
        if (index != -1) return fileName.Substring(0, index);
        return fileName;
    }

    /// <summary>
    /// The order matters: extract the archive into the style folder, read its data file, apply the
    /// style and wallpaper to the current window, commit, then refresh the notes and the cache.
    /// </summary>
    public void Load() //Load It To UI
    {
        //Get the folder path
        var dataPath = DesktopServices.StylePaths.GetStyleFolder(_name);

        //Extract the style archive
        ZipHelper.ExtractToFolder(_filePath, dataPath, false);


        //Get the file path of the style data
        var imageFilePath = DesktopServices.StylePaths.GetStyleDataPath(_name);

        //Check existing
        if (!File.Exists(imageFilePath))
        {
            // A data file missing after extraction means the archive cannot be applied, so this
            // throws.
            throw new Exception(Unscramble("bU!&7w,\u0008\u000F\u0011(ëïüý¥\u0086ÃÛ\u009B¨º¿¹þ\u0083\u0085\u009F\u009F\"`~dwAI\u0013N)-o,4\u0014\u001B\u0017\u001D\u00A0óæðñÆ\u008A×ÑÓ£ã", "Þa\tìÆ]\u001ES5"));
        }

        //Load and check 
        var contentLine = "";
        WelreLio.Core.Styles.StyleInformation
            theMemoStyleInformationFromJson;
        using (var reader = new StreamReader(imageFilePath))
        {
            // Only the first line is deserialized. This matches Save, whose default JsonConvert
            // output has no line breaks. An empty file throws.
            if ((contentLine = reader.ReadLine()) == null)
                throw new Exception(Unscramble("ò\u0087Ä(é5ÑÀ±·«\u008Có³ù\u00A1·ªÒ×ïøïá´¶¶æ¦ºÇ¿Ù½\u008Eéº´×Ö´¸Â°·¬æÊ", "\u0085Á&è+²"));
        }

        theMemoStyleInformationFromJson =
            JsonConvert.DeserializeObject<WelreLio.Core.Styles.StyleInformation>(contentLine);
        var evalviDex = (MineNix) BrainWindow.Current;
        var styleImageFilePath = DesktopServices.StylePaths.GetWallpaperPath(_name);
        //Loading the desktop image and style
        if (File.Exists(styleImageFilePath))
            using (var readerWriteStream = File.OpenRead(styleImageFilePath))
            {
                // The wallpaper stream stays open only for this call; without a wallpaper file,
                // null is passed instead.
                evalviDex.ApplyStyle(theMemoStyleInformationFromJson, readerWriteStream);
            }
        else
            evalviDex.ApplyStyle(theMemoStyleInformationFromJson, null);

        // Commits the applied style to the brain before the note views are refreshed with their
        // text styles reset.
        evalviDex.Brain.CommitStyle();
        RefreshNoteStyles(true);
        StyleFileManager.Instance.ReloadStyles(DesktopServices.StylePaths.GetStyleCacheFolder(), true);

        Logger.Info(LogMessage.Format(
            Unscramble("9é»¤    ë²4\t»³ÏÍÎølh}\u007F\u007FænoxWüøñ×êÆÈýºÿí§Ñù\u008Bµ¡÷£Ýý¡ôé©", "[ØPáE0«¹\u00A0@") + _name +
            Unscramble("ëÈ¨²Ë§º²Äò½­æ\u008Cª«Ù¼²\u00A6¾ñ¡Ç\u0091ÌÏø©°\u00AC\u0089¦óÌ¶Ì¶¨èÅ®§ö¯§Î", "Û\u0080|û¬å\n]é"), Array.Empty<object>()), 242);
    }

    /// <summary>
    /// Builds a seed char from the sum of the first four chars of charText. It then XORs the char
    /// at index i with (seed + 7i) mod 255; with seed 100 and i = 2, the mask is 114. An empty
    /// zipText gives an empty string.
    /// </summary>
    private static string Unscramble(string zipText, string charText)
    {
        var seed = (char) (charText[0] + charText[1] + charText[2] + charText[3]);
        var data = zipText.ToCharArray();
        for (var i = 0; i < data.Length; i++) data[i] = (char) (data[i] ^ (seed + i * 7) % 0xff);
        return new string(data);
    }

    /// <summary>
    /// Removes only the archive, through the manager. The extracted folder and the wallpaper copy
    /// stay, and the result of the deletion is ignored.
    /// </summary>
    public void Delete()
    {
        Logger.Info(LogMessage.Format(
            Unscramble("ÆìüòêÌÂÔ\u009Aµ\u00A0ª»¸Ä", "äù3p²") + _name + Unscramble("\u000B", "Å¼`Bß\u007F"), Array.Empty<object>()), 248);
        StyleFileManager.Instance.TryDeleteFile(_filePath);
    }

    /// <summary>
    /// Reapplies the current style on every desktop of the current brain, first resetting text
    /// styles when asked. With refreshExistingNoteInformation it also walks each open window's
    /// active tab and notifies the editors whose desktop has the same theme id and brain id.
    /// </summary>
    public static void RefreshNoteStyles(bool onlyTextContent = false, bool refreshExistingNoteInformation = false)
    {
        var mineNix = (MineNix) BrainWindow.Current;
        foreach (MineNix desktop in DesktopServices.Desktops.GetDesktopsForBrain(mineNix.Brain.Info))
        {
            if (onlyTextContent) desktop.NoteView.ResetTextStyle(true);
            desktop.NoteView.ApplyCurrentStyle();
        }

        if (refreshExistingNoteInformation)
            foreach (BrainWindow brainWindow in BrainWindow.OpenWindows)
            foreach (NoteGroup noteGroup in brainWindow.TabView.ActiveTab.NoteGroups)
            {
                Widget widget = noteGroup.Widget;

                // Groups without a display view, canvas or editor are skipped.
                if (widget is not NoteDisplayView noteDisplayView) continue;
                var brainNoteDisplayCanvas = noteDisplayView.Canvas;
                if (brainNoteDisplayCanvas is null || brainNoteDisplayCanvas.Editor is null)
                    continue;
                if (((MineNix) brainNoteDisplayCanvas.Desktop).ThemeId != mineNix.ThemeId) continue;
                if (((MineNix) brainNoteDisplayCanvas.Desktop).Brain.Info.Id == mineNix.Brain.Info.Id)
                    brainNoteDisplayCanvas.Editor.OnStyleChanged(null, null);
            }
    }

    /// <summary>
    /// Returns the styles in sorted file order, with duplicate names pruned and the default style
    /// placed first when it survives.
    /// </summary>
    public static StyleInformation[] GetAll(StyleInformation memoCallingStyle)
    {
        Logger.Info(LogMessage.Format(Unscramble("", ""), Array.Empty<object>()), 283);
        var themeStyleFolderPath = DesktopServices.StylePaths.GetStylesFolder();

        //Iterating the theme style folder

        List<string> fileList = null;
        var existed = false;
        // The scan repeats after each deletion until a full pass finds no two adjacent files with
        // the same style name. Only neighbours in the sorted list are compared.
        while (!existed)
        {
            fileList = Directory.GetFiles(themeStyleFolderPath, Unscramble("\u008C", "") + StyleFileManager.Instance.StyleFileExtension).ToList();

            fileList.Sort();
            existed = true;

            for (var i = 0; i < fileList.Count - 1; i++)
            {
                var theFileName = GetStyleName(fileList[i]);
                var theFileName2 = GetStyleName(fileList[i + 1]);
                if (theFileName != theFileName2) continue;

                Logger.Warn(LogMessage.Format(
                    Unscramble("y!'7-\t\t\tU\u001D£îäèóÏÎÕÏ§é¤¿»\u0088\u0089ÉÚ", "\u008F¡Ã\u008D\u008Cùì") + theFileName, Array.Empty<object>()), 298);
                // Forces another pass once the older of the two files, by last write time, has
                // been deleted.
                existed = false;
                var fileInfoOne = new FileInfo(fileList[i]);
                var fileInfoTwo = new FileInfo(fileList[i + 1]);

                //Delete the older file
                if (StyleFileManager.Instance.TryDeleteFile(fileInfoOne.LastWriteTime > fileInfoTwo.LastWriteTime ? fileList[i + 1] : fileList[i])) break;
                // Reached only when that deletion fails; the whole listing is abandoned and an
                // empty array is returned.
                Logger.Error(LogMessage.Format(
                    Unscramble("\u008C·³Ã\u009FÒ\u009Dddjbx\u0004OGI,.-4(\u0006J%\u0010\u001Aëè´", "ä×ÝåÖÇÈÁ") + theFileName, Array.Empty<object>()), 304);
                return new StyleInformation[0];
            }
        }

        var originalFiles = new List<StyleInformation>();
        StyleInformation theCallingStyle = null;
        for (var i = 0; i < fileList.Count; i++)
        {
            var styleInformation = new StyleInformation(GetStyleName(fileList[i]), fileList[i]);
            // Without a calling style, the first sorted file is selected. Otherwise the match uses
            // the overloaded equality, which compares file paths.
            if (memoCallingStyle == null && i == 0) styleInformation.IsSelected = true;
            if (styleInformation == memoCallingStyle) styleInformation.IsSelected = true;

            if (styleInformation.Name ==
                DefaultStyleName) //predefined welrelio style file
            {
                // The default style is held apart so it can be dropped or placed first below.
                theCallingStyle = styleInformation;
                theCallingStyle.IsDefault = true;
            }
            else
            {
                originalFiles.Add(styleInformation);
            }
        }

        if (theCallingStyle != null)
            foreach (var styleFile in originalFiles)
                if (styleFile._hash == theCallingStyle._hash) //the same content hash
                {
                    // When the default has the same content hash as a named style, the default's
                    // archive is deleted and the named style inherits its selection.
                    if (memoCallingStyle == theCallingStyle) styleFile.IsSelected = true;

                    theCallingStyle.Delete();
                    theCallingStyle = null;
                    break;
                }

        // A surviving default goes to the front, ahead of the sorted named styles.
        if (theCallingStyle != null) originalFiles.Insert(0, theCallingStyle);

        return originalFiles.ToArray();
    }

    /// <summary>
    /// Equality is by file path only, so two instances for the same archive are equal whatever
    /// their flags.
    /// </summary>
    public override bool Equals(object obj)
    {
        var sInfo = obj as StyleInformation;
        if (sInfo is null) return false;
        return _filePath == sInfo._filePath;
    }

    public static bool operator ==(StyleInformation si1, StyleInformation si2)
    {
        // Handles null on either side without calling Equals on a null reference.
        if (si1 is null && si2 is null) return true;

        if (si1 is null) return false;

        return si1.Equals(si2);
    }

    public static bool operator !=(StyleInformation si1, StyleInformation si2)
    {
        return !(si1 == si2);
    }

    public override int GetHashCode()
    {
        // Parses the hash suffix as a hexadecimal number.
        return Convert.ToInt32(_hash, 16);
    }

    private static readonly ILogger Logger = LogManager.GetLogger(
        Unscramble("¸\u009B\u009F@{q~p\u000BhVI*< &s0\u0003\u0017\u0014å", ""));
    /// <summary>
    /// Read from system settings under a key produced by Unscramble. GetDefault uses it, and GetAll
    /// matches names against it.
    /// </summary>
    private static readonly string DefaultStyleName = SystemSettings.GetString(
        Unscramble("J|}OEV\u0016}4,=56\u0001\u0015\u001A\u001B«ÏæéÕÇÂåØ°¿»·\u0087\u0094", "D\u0085l×7¿ûÓoÝ"), 0, false);

    /// <summary>
    /// Separates the style name from the content hash in archive names; the constructor, Save and
    /// GetStyleName all rely on it.
    /// </summary>
    private static readonly string
        HashSeparator = Unscramble("\u0091þ÷ü", "ÖO1eÜ");
}
