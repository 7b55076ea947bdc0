using System;
using System.IO;
using WelreLio;
using System.Linq;

namespace WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x {
    public class PathsOnDisk {
        private readonly ______x_xx___x__xxxxx_xx _systemInfo;
        private readonly ____xxxx___xxx___x__xx__ _appFolders;
        public PathsOnDisk(______x_xx___x__xxxxx_xx systemInfo, ____xxxx___xxx___x__xx__ appFolders) {
            _systemInfo = systemInfo;
            _appFolders = appFolders;
        }
        /// <summary>
        /// Gets the full folder path that can store data for the specified PC.
        /// </summary>
        /// <param name="pcId">Unique PC identifier.</param>
        /// <returns>A path to the storage directory.</returns>
        public string GetPcStorageFolder(Guid pcId) {
            string folderName = Convert.ToBase64String(pcId.ToByteArray()).Substring(
                0, 22
            );
            if (_systemInfo._xxxx_xx__x_x_xx__xxx_ == ___x__xxxxxxx___xxx_x___.__x_xxx___x_xx_x_x.Windows
                && _systemInfo._xxx_xxxx____x_xx_xx_x == 0
            ) // should use non-extended paths. 261 characters paths seem to be ok
                folderName = folderName.Substring(0, 5);
            return Path.Combine(GetAppDataBaseFolder(), folderName);
        }

        /// <summary>
        /// Returns the path to a file to use to sync with another machine.
        /// </summary>
        /// <returns>The path.</returns>
        public string GetSyncFilePath() {
            return Path.Combine(GetSyncFolder(), Guid.NewGuid().ToString(Decode("Õ", "Ø~`ã)(\u0013\u0093*\\")));
        }

        /// <summary>
        /// Returns a random file path.
        /// </summary>
        /// <returns></returns>
        public string GetRandomFilePath() {
            return Path.Combine(GetSyncFolder(), _xxxx__x_x___xx_xx_x_x__.__xxx_x_x__xxx_xx_xx__xx);
        }

        /// <summary>
        /// Returns a folder path inside the sync folder.
        /// </summary>
        /// <returns></returns>
        public string GetSyncSubfolderPath() {
            return Path.Combine(GetSyncFolder(), Decode("", "\u00945P°:¶"));
        }

        /// <summary>
        /// Creates the sync folder inside the application data folder.
        /// </summary>
        /// <returns>The sync folder full path.</returns>
        public string GetSyncFolder() {
            string syncFolder = Path.Combine(_appFolders._x_x__xx_xx__x_x_x__xx_, Decode("9\u0011\u0016ò", "âÃìÙ¨b\u0008O{$ëÓ"));
            Directory.CreateDirectory(syncFolder);
            return syncFolder;
        }

        /// <summary>
        /// Returns the app data base folder path
        /// </summary>
        /// <returns></returns>
        public string GetAppDataBaseFolder() {
            string baseFolder = _appFolders.____x_xxxx_x_x_xx_xxxx__;
            Directory.CreateDirectory(baseFolder);
            return baseFolder;
        }

        /// <summary>
        /// Returns the path of a database file in the sync folder.
        /// </summary>
        /// <param name="databaseFileName">The database file name.</param>
        /// <returns>The database file path.</returns>
        public string GetDatabasePath(string databaseFileName)
        {
            return Path.Combine(GetSyncFolder(), databaseFileName);
        }

        /// <summary>
        /// Returns the path where a file will be moved in a zone when indexed.
        /// </summary>
        /// <param name="zoneName">Zone name.</param>
        /// <returns>Full path of the folder.</returns>
        public string GetZoneFolder(string zoneName)
        {
            return Path.Combine(_appFolders._x_x__xx_xx__x_x_x__xx_, Decode("îÎÀÔ§¤¼ª", "±\u0016nr»p_§Þ"), zoneName + Decode("Ã\u0093\u009DrbqvN\t^[[", "ß>\u009B5\u00A0\u0098\u009Aóh¡ZÎv\u001B"));
        }

        /// <summary>
        /// Returns a folder path from an existing zone.
        /// </summary>
        /// <param name="zoneName">The zone name.</param>
        /// <returns>A full folder path.</returns>
        public string GetZoneSubfolder(string zoneName)
        {
            return Path.Combine(_appFolders._x_x__xx_xx__x_x_x__xx_, Decode(":âüøûðÈÞ", ""), Decode("¡\u0099»dzzyNF", "\u0080¥çá¤¥äý"),
                                zoneName + Decode("", ""));
        }

        /// <summary>
        /// Returns the full path of a folder in the thought folder.
        /// </summary>
        /// <param name="folderName">Name of the folder in thoughts.</param>
        /// <returns>Full path.</returns>
        public string GetThoughtFolder(string folderName)
        {
            return Path.Combine(_appFolders._x_x__xx_xx__x_x_x__xx_, Decode("", "\u0080Èà%Â\u0086êò"), folderName);
        }

        /// <summary>
        /// Returns the cache path of a pc.
        /// CACHE_PATH/pcId
        /// </summary>
        /// <param name="pcId">Id of the pc.</param>
        /// <returns>The path of the cache.</returns>
        public string GetPcCachePath(Guid pcId)
        {
            return Path.Combine(GetCachePath(), pcId.ToString());
        }

        /// <summary>
        /// Returns the cache path (doesn't create if it doesn't exist).
        /// </summary>
        /// <returns>The cache path.</returns>
        public string GetCachePath() {
            return Path.Combine(_appFolders._x_x__xx_xx__x_x_x__xx_, Decode("í²¦½½", ""));
        }

        /// <summary>
        /// Returns the cache path from the item information
        /// </summary>
        /// <param name="itemInfo">Information to get the path from.</param>
        /// <param name="originId">Id of the origin of the cache file.</param>
        public string GetCacheFilePath(___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__ itemInfo, Guid originId)
        {
            string fileName;
            if (itemInfo.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.__xxx_xx__x__x_xx___xx__
                || itemInfo.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x._x_xxx____xx_x__xx___xx_)
                fileName = itemInfo.Name + Decode("º", "HA³¨\u009E") + originId.ToString(Decode("\u001A", ""));
            else
                fileName = Path.GetFileNameWithoutExtension(itemInfo.Location) + Decode("G", "h4B9½×\u001E") + originId.ToString(Decode("x", "\u001Da¡õ+3~hQ\"G\u0088\u000B¥Ç")) + Path.GetExtension(itemInfo.Location);
            return Path.Combine(GetPcCachePath(itemInfo.BrainId), fileName);
        }

        /// <summary>
        /// Returns the path of a cache file.
        /// </summary>
        /// <param name="pcId">Id of the pc.</param>
        /// <param name="originId">Id of the origin of the cache file.</param>
        /// <param name="fileName">Name of the cache file.</param>
        /// <returns>The cache file path.</returns>
        public string GetCacheFilePath(Guid pcId, Guid originId, string fileName) {
            string sFileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            string sExtension = Path.GetExtension(fileName);
            return Path.Combine(GetCachePath(), pcId.ToString(),
                                $"{sFileNameWithoutExtension}{Decode("\u0004", "")}{originId.ToString(Decode("\t", "J`òÉd9"))}{sExtension}");
        }

        /// <summary>
        /// Gets the synchronization folder name.
        /// </summary>
        public static readonly string SyncFolderName = Decode("", "+â]zªò[H»");
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
