/*
 * Keeps named configuration files on disk and lets the app save, list, import, open and delete
 * them. Save writes the session's settings as one line of JSON, copies any wallpaper beside it,
 * and names the stored file after the configuration name, a separator and a hash of the saved
 * content. Because the hash is in the file name, comparing paths shows whether anything changed,
 * and the constructor, GetDatabases and GetHashCode can all read the hash back. Open loads the
 * JSON back into the shared session state and then calls RefreshViews. GetDatabases scans the
 * folder, keeps the newer of two same-name files, and folds a special memory configuration into
 * the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    /// <summary>
    /// Manage the configurations list.
    /// </summary>
    public class SKDatabase
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger _logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å¦\u0091dej", ""));

        /// <summary>
        /// Name of the configuration.
        /// </summary>
        private string _name;

        /// <summary>
        /// Hash of the config, file name part after the database version separator.
        /// </summary>
        private string _hash;

        /// <summary>
        /// Full path of the configuration file.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Is it the database used by default for new content.
        /// </summary>
        public bool IsDefault;

        /// <summary>
        /// Is it the memory database.
        /// </summary>
        public bool IsMemory;

        /// <summary>The path of the database file.</summary>
        public string FilePath => _filePath;

        /// <summary>
        /// Files whose name matches this value are treated by GetDatabases as the memory database
        /// rather than a regular entry.
        /// </summary>
        private static readonly string MemoryDatabaseName = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "NÂ|É½øZ°¡Û\u0089ÎÓ"), 0, false);
        /// <summary>
        /// Splits a stored file name into the configuration name (the part before the last
        /// occurrence) and the content hash (the part after it).
        /// </summary>
        private static readonly string VersionSeparator = DecodeString("\0\t\u0006o", "7\u008Bµ´\u0096´þ!1");

        /// <summary>
        /// Turns an encoded string back into text by XOR-ing each character with a key stream.
        /// Applying it twice with the same key returns the input, because XOR with the same value
        /// undoes itself.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The key needs at least four characters. Their sum is cast to char, so it wraps at
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask changes by 7 per position and is reduced mod 255. For example, with
                // seed 300 at index 2 the mask is (300 + 14) % 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public string Name => _name;

        /// <summary>
        /// Name and path are stored as given. Only the hash is derived from the path.
        /// </summary>
        private SKDatabase(string name, string filePath)
        {
            _name = name;
            _filePath = filePath;

            string fileNameWithoutDatabaseExtention = System.IO.Path.GetFileNameWithoutExtension(filePath);
            int databaseVersionIndex = fileNameWithoutDatabaseExtention.LastIndexOf(VersionSeparator, StringComparison.Ordinal);
            // For a file named Work<sep>1a2b.ext the hash is "1a2b". With no separator in the
            // name, the hash is empty.
            _hash = databaseVersionIndex == -1 ? "" : fileNameWithoutDatabaseExtention.Substring(databaseVersionIndex + VersionSeparator.Length);
        }

        /// <summary>
        /// Create the memory database.
        /// </summary>
        /// <returns>Database instance</returns>
        public static SKDatabase CreateMemoryDatabase()
        {
            // The memory database goes through the same Create and Save path as any named
            // configuration. Only its fixed name sets it apart.
            return Create(MemoryDatabaseName);
        }

        /// <summary>
        /// Create an database configuration.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static SKDatabase Create(string name)
        {
            // The first path is built from the name alone, so the new instance has an empty hash
            // until Save renames it to a hashed path.
            SKDatabase database = new SKDatabase(name, _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__.__xx__x_x___x__x_xxx_x(name));
            // Saving right away captures the current session settings, so a new configuration
            // starts as a copy of what is in use.
            database.Save();
            return database;
        }

        /// <summary>
        /// Save the current settings in the database.
        /// </summary>
        public void Save()
        {
            // Without a name no path can be built, so nothing is written.
            if (string.IsNullOrEmpty(_name))
            {
                return;
            }

            var databaseContainer = new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_xxxxxxxx_x_xx________();
            var dm = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x.Session.ClientState;
            databaseContainer.FontName = dm.____xxx_xx_xx____xx__xxx;
            databaseContainer.MarkdownNotesStyle = dm._x____xxx_xx_x__xxxx_x_x;
            databaseContainer.ColorDict = dm.__xx_x_xx_x__x__x__x_x__._xxxx_x__x__x_xxxxx____x;
            databaseContainer.WallpaperAlignment = dm.___xxxx_xx____xx_x___;

            string jsonData = "";
            // When the wallpaper exists, its size and leading bytes are put in front of the hashed
            // data. A changed wallpaper therefore changes the hash even when the JSON is the same.
            string imagePath = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x._x_x_xx_x__x__xxx(false);
            if (!string.IsNullOrEmpty(imagePath))
            {
                if (File.Exists(imagePath))
                {
                    string wallpaperDestination = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__.__x___xxx_x_xxx_x___xx(_name);
                    try
                    {
                        // The copy overwrites an earlier wallpaper for this name. If it fails, the
                        // error is logged and saving goes on.
                        File.Copy(imagePath, wallpaperDestination, true);
                    }
                    catch (Exception ex)
                    {
                        _logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("¬uÀ\u008CÒ", "æGú\u0095®") + wallpaperDestination + DecodeString("0:>", ".r6ÁÃ") + $"{ex}"));
                    }

                    FileInfo wallpaperFile = new FileInfo(imagePath);
                    // The length is joined as decimal text directly before the signature string.
                    jsonData += wallpaperFile.Length + ReadFileSignature(imagePath, 512);
                }
                else
                {
                    _logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("rM_V1)?3/D\r\u001B\u0015å§èúî\u0083\u008D", "v!:S\u001F0\u0089") + _name + DecodeString("", "þå\u0081Ãµ²ÄZ")));
                }
            }

            // Only this JSON is written to the file. The wallpaper prefix is used for hashing
            // alone.
            string jsonContent = Newtonsoft.Json.JsonConvert.SerializeObject(databaseContainer);
            jsonData += jsonContent;

            // Both the hash input and its text format come from the code above, so the same
            // settings and wallpaper always give the same file name.
            string contentHash = _x_xx_xx__x__x_x_xx____._xxx_xx_x_xx____xx_x__xx(jsonData).ToString(DecodeString("\u0004", "üÓr9\u0002Õ"));
            string databaseFilePath = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__.__xx__x_x___x__x_xxx_x(_name + VersionSeparator + contentHash);
            // Matching paths mean the content hash did not change, so the file on disk is already
            // current.
            if (_filePath == databaseFilePath)
            {
                return; // No change in file
            }

            // The old hashed file is removed before anything new is written. If it cannot be
            // deleted, _filePath keeps its old value and nothing is written.
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteFile(_filePath))
            {
                // Updating _filePath here means a second Save with unchanged settings will stop at
                // the path comparison.
                _filePath = databaseFilePath; // Change the hash
                // The JSON goes to a per-name path that Open later reads. The stream is created
                // with append set to false, so it replaces any earlier content.
                var writerStream = new StreamWriter(_x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._xx_x__xxx_x______x__xxx(_name), false);
                writerStream.Write(jsonContent);
                writerStream.Dispose();

                string backupPath = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._x_xxxxxxx__x______xxxxx(_name);
                // The hashed path and the backup path for this name are handed on together once
                // the JSON is written.
                _____x_x_x__x_xxx_xxx__x._xx_x__xxx_xx_x_xx__xxxx(databaseFilePath, backupPath);
                _logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "") + _name + DecodeString("", "\u008B¢¼Ê4Þ'þáÐ\u00995")));
                // The directory is deleted recursively after each successful save, and Open does
                // the same.
                WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteDirectory(_x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._x_x_x___xxx_xx_xx___x_x(), true);
            }
            else
            {
                // When deletion fails, the previous file stays the stored version and the new
                // settings are not saved.
                _logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "¥j\u000FOÅ=\u008AA\n&þ\u0019}Î") + _name + DecodeString("£«ðüÃÆÛÆÙã¾¹½ÿ\u0089\u0081\u0090Ûec}}?EBAW&i>8*E\u000E\u0016ZåíãóéÁÏ\u009C", "")));
            }
        }

        /// <summary>
        /// Create a new SKDatabase based on a file that can be opened with SharpZipLib
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>SKDatabase or null</returns>
        public static SKDatabase Import(string filePath)
        {
            // A missing file gives null rather than an exception, and so does any failure in the
            // zip check below.
            if (!File.Exists(filePath))
            {
                return null;
            }

            // Check the file is a zip
            try
            {
                // The file counts as a configuration only if it opens as a zip and has an entry
                // with the expected name. The loop stops at the first match.
                bool isValid = false;
                using (FileStream stream = File.OpenRead(filePath))
                using (ICSharpCode.SharpZipLib.Zip.ZipFile compressedFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(stream))
                {
                    foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in compressedFile)
                    {
                        if (entry.Name == DecodeString("", ""))
                        {
                            isValid = true;
                            break;
                        }
                    }
                    if (!isValid)
                    {
                        _logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("úÔ·©£¿¹Ä©\u0080\u0098hf[~xIN\u001C\u0019\u000E(n1=\u0017\u000B_\u0012\u000Céã´ýËÅÕ\u0097Øª¹½¾Á\u0081\u0081Ö", "óPè\u0086âÇ³Û") + filePath));
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the archive, such as a non-zip file, is
                // logged and gives null.
                _logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("ÎàãýÏÃÕ\u0098ý´¬½µ¶\u0081\u0095\u009A\u009B&l`;", "½\u0082Qõµ¿ðï¤êÝÎüñ") + filePath + DecodeString("5\u0002lHT[58:5\u000FRO", "\u0011Þ¹qéµ") + $"{ex}"));
                return null;
            }

            // The name drops the hash part, so importing Work<sep>1a2b.ext produces a
            // configuration named Work.
            string targetFileName = GetDatabaseName(filePath);
            // The copy keeps the original file name, hash suffix included, so the constructor can
            // read the hash from it.
            string databaseDestinationFilePath = System.IO.Path.Combine(_x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._xxx_x_xx_xxx_x_xxxxx_xx(), System.IO.Path.GetFileName(filePath));
            // An existing file with the same name in the folder is overwritten.
            File.Copy(filePath, databaseDestinationFilePath, true);

            _logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "³U=\u0088þM/w") + targetFileName + DecodeString("", ":\u0088Äo\u000F]")));

            return new SKDatabase(targetFileName, databaseDestinationFilePath);
        }

        /// <summary>
        /// Called when a TransferData is droped on the WidgetKnowledge or when the Drop button is used
        /// </summary>
        /// <param name="data"></param>
        public static void OnDrop(ITransferData data)
        {
            // Only the first URI is used. IsValidTransferData is the check that requires exactly
            // one.
            string filePath = data.Uris[0].AbsolutePath;
            Import(filePath).Open();
        }

        /// <summary>
        /// Valid the ITransferData as a database.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsValidTransferData(ITransferData data)
        {
            // Accepts only non-null data with exactly one URI whose extension equals the
            // configuration file extension. The comparison is case-sensitive.
            return data != null && data.Uris != null && data.Uris.Count() == 1 && System.IO.Path.GetExtension(data.Uris[0].AbsolutePath) == WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._xxx__x__x_xxxxx___x__x;
        }

        /// <summary>
        /// Create a signature from the start of a file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static string ReadFileSignature(string filePath, int count)
        {
            try
            {
                // Reads count 32-bit integers from the start of the file. With 512 that needs 2048
                // bytes.
                BinaryReader br = new BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read));
                StringBuilder s = new StringBuilder();
                for (int i = 0; i < count; ++i)
                {
                    // Each integer is added as signed decimal text, so the result is those numbers
                    // joined with no delimiter.
                    s.Append(br.ReadInt32().ToString());
                }
                br.Close();
                return s.ToString();
            }
            catch
            {
                // A file shorter than count × 4 bytes, or one that cannot be opened, ends here and
                // gives an empty signature.
                _logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "U±÷ì¾\u001B-Ð") + filePath + DecodeString("@", "æ\u0017Ô\u009BÄ'öÑ")));
                return "";
            }
        }

        /// <summary>Get the name of a Database from it's file path.</summary>
        public static string GetDatabaseName(string filePath)
        {
            // Extension is removed first, then everything from the last separator on.
            // Work<sep>1a2b.ext gives Work, and Plain.ext gives Plain.
            var dbName = System.IO.Path.GetFileNameWithoutExtension(filePath);
            var databaseVersionIndex = dbName.LastIndexOf(VersionSeparator, StringComparison.Ordinal);
            if (databaseVersionIndex != -1)
            {
                dbName = dbName.Substring(0, databaseVersionIndex);
            }
            return dbName;
        }

        /// <summary>
        /// Open this database and apply its settings.
        /// </summary>
        public void Open()
        {
            string databaseBackupPath = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._x_xxxxxxx__x______xxxxx(_name);
            // The stored file and the per-name backup path are passed on first. The check below
            // then requires a file at the per-name path that Save writes.
            _____x_x_x__x_xxx_xxx__x._____x_xxxxxxx_xxx_xx__(_filePath, databaseBackupPath, false);

            string databaseFilePath = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._xx_x__xxx_x______x__xxx(_name);
            if (!File.Exists(databaseFilePath))
            {
                // Throws when no settings file exists for this name after the call above.
                throw new Exception(DecodeString("\u0018;?\u000C\rA:\u0012åïÆñÅÊË\u008F\u009C\u00AD¥ñ²¬\u0089\u0083Ô\u009Djft8vH^]_'i$?;E\u0016\u001A\nñíë¶éÌÎßÜà¡§¹¹Í", "\u0089vî]Ù÷)"));
            }

            string jsonData = "";
            using (StreamReader stream = new StreamReader(databaseFilePath))
                jsonData = stream.ReadLine();

            if (jsonData == null)
            {
                // An empty file has no first line, so ReadLine returns null.
                throw new Exception(DecodeString("(ëïüý±êÂÕß\u0096¡µº»ßÌ\u0090\u009Bl)~xj\u0005^V[%h;>8D\u0001\u0001\u0016î§èüðÆ", "\u000FyD¯0Ï:~"));
            }

            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_xxxxxxxx_x_xx________ databaseContainer = Newtonsoft.Json.JsonConvert.DeserializeObject<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_xxxxxxxx_x_xx________>(jsonData);
            var dm = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
            string wallpaperPath = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__.__x___xxx_x_xxx_x___xx(_name);
            if (System.IO.File.Exists(wallpaperPath))
            {
                using (var stream = System.IO.File.OpenRead(wallpaperPath))
                {
                    // The wallpaper stream is open only for the duration of this call. When no
                    // wallpaper file exists, null is passed instead.
                    dm.___x_x__xxxxxxxx_x___xx_(databaseContainer, stream);
                }
            }
            else
            {
                dm.___x_x__xxxxxxxx_x___xx_(databaseContainer, null);
            }
            // Runs after the settings are applied and before the views are refreshed.
            dm.Session._xx_xx__x_x_x_xxx____xx();

            // Update UI
            RefreshViews(true);

            // Clears the same directory that Save removes after writing.
            WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteDirectory(_x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._x_x_x___xxx_xx_xx___x_x(), true);

            _logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "±ÉY\u009Eð£yïr{üç\u0004") + _name + DecodeString("®°àÿÖ\u008CÒÊ±¤¦³¹Ê", "x\u000FÊ7\u0089¸h")));
        }

        /// <summary>
        /// Delete the database file.
        /// </summary>
        public void Delete()
        {
            _logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "P¥úñóÚØ1ÞÃ") + _name + DecodeString("\u0081", "¨\u008Dº¾¡©/\u008B0")));
            // The result of the delete is ignored, so a failed delete leaves the file in place and
            // is noted only by the log line above.
            WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteFile(_filePath);
        }

        /// <summary>
        /// Refresh the views of the current brain, and optionally the widgets showing it.
        /// </summary>
        public static void RefreshViews(bool invalidate = false, bool refreshWidgets = false)
        {
            var brain = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
            // Every view returned for the session object is refreshed. With invalidate set,
            // RefreshNote(true) runs on each view first.
            foreach (var view in _x_xxx____x___x__x_____x._x__xxx__x__xx_xx____x__._xxxx___x__x______xxx(brain.Session.___xx___x_x_xxxx___xxxxx))
            {
                if (invalidate)
                {
                    view.View.RefreshNote(true);
                }
                view.View._xxxxxx__xxx_x_____x_x();
            }

            if (refreshWidgets)
            {
                // Widget refresh covers every window and tab. It only affects knowledge widgets
                // whose item has a non-null target, belongs to this brain's id, and matches the
                // session value compared below.
                foreach (_xx_x___xxx__x_x_x_xx_x_ window in _xx_x___xxx__x_x_x_xx_x_._xx___xx___x__xx__x___)
                {
                    foreach (_xxx__xx_x____xxx___x___ tab in window._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx)
                    {
                        Widget widget = tab._xxxx_xxxx________xxxxx;
                        if (widget is _x__xx_x___x__x__x____xx knowledgeWidget)
                        {
                            __x__xx__x__xxx____xxx item = knowledgeWidget._____xx_xx_____x_____x__;
                            if (item != null && item.__xx_xx_xxxxxxx__xx___xx != null && item._x_xx__x__x___xxxx_x___x.BrainId == brain.BrainId)
                            {
                                if (item._x_xx__x__x___xxxx_x___x.Session.___xx___x_x_xxxx___xxxxx._x_x__x__x_______x__x__x == brain.Session.___xx___x_x_xxxx___xxxxx._x_x__x__x_______x__x__x)
                                {
                                    item.__xx_xx_xxxxxxx__xx___xx.__xx_xxxxxxxx_xx___x_xx_(null, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the list of databases, duplicates being removed.
        /// </summary>
        /// <param name="current">The database in use, or null.</param>
        /// <returns></returns>
        public static SKDatabase[] GetDatabases(SKDatabase current)
        {
            _logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("NucjLBT\u001A5 *;8\u0017K\u001E\u0010óó\u00A0»²", "\u0093¿!\u0094¨")));
            string folder = _x_xxx____x___x__x_____x._____xx___x_x__xxx_xxx__._xxx_x_xx_xxx_x_xxxxx_xx();
            List<string> files = null;
            bool done = false;
            // The scan repeats until one full pass finds no duplicate names. After each deletion
            // it rereads the folder, because the list it was walking is out of date.
            while (!done)
            {
                files = Directory.GetFiles(folder, DecodeString("\u0099", "") + WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._xxx__x__x_xxxxx___x__x).ToList();
                // Sorting puts files that share a prefix next to each other. Only adjacent entries
                // in this order are compared.
                files.Sort();
                done = true;
                for (int i = 0; i < files.Count - 1; i++)
                {
                    string name = GetDatabaseName(files[i]);
                    string nextName = GetDatabaseName(files[i + 1]);
                    if (name == nextName)
                    {
                        _logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("×ÿÍÍÛßÓ£ë³ù\u0084\u0092\u009E\u0099\u0095gjf|\0SFPQ&pq", "") + name));
                        done = false;
                        FileInfo file = new FileInfo(files[i]);
                        FileInfo nextFile = new FileInfo(files[i + 1]);
                        // Keeps the newer of the two files by last write time. When the times are
                        // equal, files[i] is deleted.
                        if (WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteFile(file.LastWriteTime > nextFile.LastWriteTime ? files[i + 1] : files[i]))
                        {
                            break;
                        }
                        _logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "") + name));
                        // If a duplicate cannot be removed, the method gives up and returns an
                        // empty list instead of a list with duplicates.
                        return new SKDatabase[0];
                    }
                }
            }

            List<SKDatabase> databases = new List<SKDatabase>();
            SKDatabase memoryDatabase = null;
            for (int i = 0; i < files.Count; i++)
            {
                SKDatabase database = new SKDatabase(GetDatabaseName(files[i]), files[i]);
                // With no current database, the first sorted file is the default. This can be the
                // memory database.
                if (current == null && i == 0)
                {
                    database.IsDefault = true;
                }
                // Equality compares file paths, so this marks the entry stored in the same file as
                // current.
                if (database == current)
                {
                    database.IsDefault = true;
                }
                // The memory database is held apart and is not added to the regular list.
                if (database._name == MemoryDatabaseName)
                {
                    memoryDatabase = database;
                    memoryDatabase.IsMemory = true;
                }
                else
                {
                    databases.Add(database);
                }
            }

            if (memoryDatabase != null)
            {
                foreach (SKDatabase database in databases)
                {
                    // A regular configuration with the same content hash holds the same settings,
                    // so the memory file is redundant and is deleted. If the memory database was
                    // current, the matching configuration takes over as default.
                    if (database._hash == memoryDatabase._hash)
                    {
                        if (current == memoryDatabase)
                        {
                            database.IsDefault = true;
                        }
                        memoryDatabase.Delete();
                        memoryDatabase = null;
                        break;
                    }
                }
            }

            if (memoryDatabase != null)
            {
                // A remaining memory database goes at index 0, ahead of the sorted regular
                // configurations.
                databases.Insert(0, memoryDatabase);
            }
            return databases.ToArray();
        }

        /// <summary>Compare the database file paths.</summary>
        public override bool Equals(object obj)
        {
            SKDatabase db = obj as SKDatabase;
            if (db == null)
            {
                return false;
            }

            // Two instances are equal when they point to the same file, even if their names or
            // flags differ.
            return _filePath == db._filePath;
        }

        /// <summary>Compare the database file paths.</summary>
        public static bool operator ==(SKDatabase left, SKDatabase right)
        {
            // Handles null on either side, so == works without calling Equals on a null instance.
            if (left is null && right is null)
            {
                return true;
            }
            else if (left is null)
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>Compare the database file paths.</summary>
        public static bool operator !=(SKDatabase left, SKDatabase right)
        {
            return !(left == right);
        }

        /// <summary>Hash code from the database hash.</summary>
        public override int GetHashCode()
        {
            // Parses the hash as hexadecimal. For example, "1a2b" gives 6699.
            return Convert.ToInt32(_hash, 16);
        }
    }
}
