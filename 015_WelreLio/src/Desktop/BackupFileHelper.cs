/*
 * Maps a backup file path to the path of the database file it belongs to, and checks for or
 * deletes that database file. GetDatabasePath builds a relative key from the parent folder name
 * and the file name with the backup extension cut off, then has the IBackupLocator from the
 * DesktopApp service host resolve it.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Backup;

namespace WelreLio.Desktop
{
    public static class BackupFileHelper
    {
        public static bool IsBackupFile(string path)
            => path.EndsWith(Constants.BackupExtension);

        public static bool DatabaseFileExists(string backupPath)
        {
            return (System.IO.File.Exists(GetDatabasePath(backupPath)));
        }

        public static string GetDatabasePath(string path)
        {
            if (!(IsBackupFile(path))) return path;
            string o = Path.GetFileName(path);
            string nounce = Directory.GetParent(path).Name;
            // Only the first eight characters of the folder name are kept, e.g. "abcdefghij"
            // becomes "abcdefgh".
            if (nounce.Length > 8)
                nounce = nounce.Remove(8);
            int openRoundBracket = o.IndexOf(Constants.BackupExtension);
            if (openRoundBracket == -1)
            {
                return null;
            }
            // Everything from the first occurrence of the extension onward is dropped before the
            // name is joined under the folder key.
            o = Path.Combine(nounce, o.Remove(openRoundBracket));
            var backups = DesktopApp.ServiceHost.GetService<IBackupLocator>();
            return backups.GetDatabasePath(o);

        }

        public static bool DeleteDatabaseFile(string backupPath)
        {
            // Non-backup paths and missing database files give false without deleting; true means
            // the file is gone after the delete.
            if (!(IsBackupFile(backupPath)) || !File.Exists(GetDatabasePath(backupPath)))
                return false;
            File.Delete(GetDatabasePath(backupPath));
            return !(File.Exists(GetDatabasePath(backupPath)));
        }
    }
}
