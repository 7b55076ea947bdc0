/*
 * Builds file and folder paths for the client's local storage. Most sit under
 * FilePaths.AppWorkingFolder; the temp and media folders sit under the storage-paths working
 * folder instead. Names come from the same XOR Decrypt the license monitor uses. The export, temp,
 * media and account getters create their directory before returning. The other getters only join
 * strings and never touch the disk.
 */
using System;
using System.IO;
using WelreLio.Common;
using WelreLio.Common.IO;
using AppPaths = WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths;

namespace WelreLio.Client {
    /// <summary>
    /// My app base path finder class.
    /// </summary>
    public class PathHelper {
        /// <summary>
        /// Computed once when the type is initialized; GetDefaultFilePath joins it to the working
        /// folder.
        /// </summary>
        public static readonly string DefaultFileName = Decrypt(")\t\u000C\u001A\u0004", "û)Àz&øÑ®¼");

        private readonly FilePaths _filePaths;
        private readonly AppPaths _appPaths;
        private readonly ApplicationVariables _applicationVariables;

        public PathHelper(FilePaths fileProvider, AppPaths appPaths, ApplicationVariables applicationVariables) {
            _filePaths = fileProvider;
            _appPaths = appPaths;
            _applicationVariables = applicationVariables;
        }

        /// <summary>
        /// Gets the currently logged in secret key.
        /// </summary>
        public string GetCurrentLoggedInAccountKeyPath() {
            // Falls back to CurrentSecretKeyFile only when LoggedInSecretKey is null; an empty
            // value is returned as it is.
            return _applicationVariables.LoggedInSecretKey ?? _filePaths.CurrentSecretKeyFile;
        }

        /// <summary>
        /// Only the first four key chars affect the mask; the same mask formula is used in
        /// LicenseMonitor.
        /// </summary>
        private static string Decrypt(string value, string key) {
            var decryptionKey = (char) (key[0] + key[1] + key[2] + key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++) {
                array[i] = (char) (array[i] ^ (decryptionKey + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Returns the path of the saved data of the specified account.
        /// </summary>
        /// <param name="secretKey">Secret key.</param>
        public string GetSavedAccountsFolder(Guid secretKey) {
            // Gives working folder / a fixed subfolder / the key's default Guid text (36 lowercase
            // hex chars with hyphens) plus a fixed suffix. The folder is not created here.
            return Path.Combine(
                _filePaths.AppWorkingFolder,
                Decrypt("=ôìýõöÁÅÚÜ«\u00ADº¶\u0092", "ÒÉ\u000CÖÌW*Wì"),
                secretKey.ToString() + Decrypt("v/\u0008\n", "´\u0008 {t")
            );
        }

        public string GetDefaultFilePath() => Path.Combine(_filePaths.AppWorkingFolder, DefaultFileName);

        /// <summary>
        /// Not created here, so GetCacheFilePath only combines strings and callers must ensure the
        /// folder exists.
        /// </summary>
        private string GetCacheFolder() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("kNUU!", "óEÐ\u001E"));

        public string GetDataFilePath(string fileName) => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("", "À)\u0080Vsí"), fileName);

        public string GetSettingsFilePath() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("", "«$±0\u0085\u0017%=wîÁL"));

        public string GetCacheFilePath(string fileName) => Path.Combine(GetCacheFolder(), fileName);

        /// <summary>
        /// The folder name is the AppPaths.DataFolderName constant rather than a decrypted string;
        /// GetDataIndexPath builds on it.
        /// </summary>
        public string GetDataFolder() => Path.Combine(_filePaths.AppWorkingFolder, AppPaths.DataFolderName);

        public string GetDataIndexPath() => Path.Combine(GetDataFolder(), Decrypt("", "b'l°Ñ]ê&"));

        public string GetInfoFilePath() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("¡\u0098io|wDj]WT*", "B¨L¿!`ÄÌÆ"));

        public string GetConfigFilePath() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("", "\u008Dè¥½©ú"));

        public string GetStatusFilePath() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("fH@AO", "`(\r\u008AYMÛÞ3"));

        public string GetPreferencesFilePath() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("", "K6N^¢\u001AKö(d\u0083E"));

        public string GetHistoryFilePath() => Path.Combine(_filePaths.AppWorkingFolder, Decrypt("®\u0081\u0088we|QqVX@y+'4>0\u0002\u001F]\u000Eùü", ""));

        /// <summary>
        /// Gives a two-level path under the working folder; neither level is created here.
        /// </summary>
        public string GetUpdateFilePath() {
            return Path.Combine(
                _filePaths.AppWorkingFolder,
                Decrypt("ùÑÖ²¥±£»\u0096", ""),
                Decrypt("Ô÷æèÆÇ", "·×Ó$ü")
            );
        }

        public string GetBackupFilePath() {
            return Path.Combine(
                _filePaths.AppWorkingFolder,
                Decrypt("{SP4'3-\u0005\u0014", "<x\u008BîZ·Vò®\u0083Ø¦&"),
                Decrypt("", "P¦F\u001C÷ü'¸!ðA:")
            );
        }

        public string GetExportFolder() {
            var path = Path.Combine(_filePaths.AppWorkingFolder, Decrypt("", "Ky½Ö«U"));
            // CreateDirectory does nothing when the folder already exists, so repeated calls are
            // harmless but still reach the file system each time.
            Directory.CreateDirectory(path);
            return path;
        }

        public string GetTempRootFolder() {
            // Uses _appPaths.GetWorkingFolder rather than _filePaths.AppWorkingFolder, so temp
            // data can live somewhere else.
            var path = Path.Combine(_appPaths.GetWorkingFolder(), Decrypt("õÀÊÛØ·\u009F·´\u0090", "\u0017)êvôè\u001E{ÁîD"));
            Directory.CreateDirectory(path);
            return path;
        }

        public string GetMediaFolder() {
            var path = Path.Combine(_appPaths.GetWorkingFolder(), Decrypt("QIYQH\u0016,='", ""));
            Directory.CreateDirectory(path);
            return path;
        }

        public string GetTempFolder(string name) {
            // A rooted name replaces the temp root entirely, because Path.Combine drops the parts
            // before a rooted argument.
            var path = Path.Combine(GetTempRootFolder(), name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Each call creates the named temp folder through GetTempFolder, as GetTempDatabasePath
        /// does.
        /// </summary>
        public string GetTempIndexPath(string name) => Path.Combine(GetTempFolder(name), BrainFileNames.IndexFile);

        public string GetTempDatabasePath(string name) => Path.Combine(GetTempFolder(name), BrainFileNames.DatabaseFile);

        /// <summary>
        /// Also creates the export folder; the export extension is appended straight to the name.
        /// </summary>
        public string GetExportFilePath(string name) => Path.Combine(GetExportFolder(), name + BrainFileNames.ExportExtension);

        /// <summary>
        /// Creates the accounts folder. The file name is the id's Guid text plus a fixed suffix.
        /// </summary>
        public string GetAccountFilePath(Guid accountId) {
            var folder = Path.Combine(_filePaths.AppWorkingFolder, Decrypt(">\u0019\u0019ûÙåùëÃÞ", ""));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, accountId.ToString() + Decrypt("\u0002YI.&", ""));
        }
    }
}
