/*
 * Maps file paths under a base folder to owner, folder and brain-location values, and builds or
 * moves the brains those values point to. The path parser checks file names and splits the path;
 * it looks up the owner in the root list and the entry in the entry list. The other methods work
 * on the result. One returns an attachment matched by its resolved path, one keeps a size-checked
 * cache file, one creates a brain through database rows and the store, and one moves a brain to a
 * new root. Creating and moving a brain update the shared entry list, and both call the same
 * refresh method when they finish.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_x__xxxx___x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
using WelreLio._x_____x_xxxxxx__xx___x.___x__x____xxxxxxxxx___;
using WelreLio.Data.Sqlite;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class ___x_x_x_x__xxxx_x_x_x__
    {
        /// <summary>
        /// Returns false on any path it cannot place. When loadBrain is false, it returns true once
        /// the folder values are set and skips the entry lookup. When loadBrain is true, it returns
        /// false if the third segment is the entry's own id.
        /// </summary>
        private bool ___x_x___xx___x__xxx____(bool loadBrain, string filePath, out string rootFolderName, out string brainFolderName, out Guid folderId, out string relativePath, out ___xx_xxxxx__xx_x__xx_x_ brainLocation)
        {
            Guid ownerId;
            // Every out value is set first, so each early false return leaves them empty or
            // default.
            rootFolderName = "";
            brainFolderName = "";
            folderId = Guid.Empty;
            relativePath = "";
            brainLocation = default(___xx_xxxxx__xx_x__xx_x_);
            string fileName = Path.GetFileName(filePath);
            // File names that are empty or begin with '.', '~' or '$' are skipped, and so are
            // three other name patterns.
            if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$'
                || fileName == __xx__xxxxxx_x_xx_xxx__x._x_x_x____xxx______.__xxxx_xx_xxxx_xx_x____
                || fileName == __xx__xxxxxx_x_xx_xxx__x._x_x_x____xxx______.__xxxx_xx_xxxx_xx_x____ + ___x___xxxx_xx___xx_xx("", "\u0016ú\u0081¬·")
                || fileName.EndsWith(___x___xxxx_xx___xx_xx("", "Ç¦¿)¯\u0092Ú"), StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            string basePath = ___x___x__x_xx__x__x____._xxxxxx_x_x_x__xxx_xxx_x();
            string localPath;
            string warning = null;
            _xxxx__xxx____xx___xxx_x root;
            if (WelreLio.Common.ClientInfo.IsWindows)
            {
                // On Windows the prefix is not compared as text. Instead the loop skips one more
                // backslash-separated segment than basePath has separators. For example, basePath
                // "C:\A\B" has two backslashes, so three are skipped, and "D:\X\Y\r\b\g\f" gives
                // localPath "r\b\g\f".
                int separatorCount = basePath.Count(c => c == '\\');
                int start = 0;
                for (int i = 0; i < separatorCount + 1; i++)
                {
                    int index = filePath.IndexOf('\\', start);
                    if (index == -1)
                    {
                        // The path has fewer segments than the base folder, so it cannot lie under
                        // it.
                        return false;
                    }
                    start = index + 1;
                }
                localPath = filePath.Substring(start);
                // A differing prefix is reported only while the field is false. It becomes true
                // when the warning is raised at the end, so later calls stay silent.
                if (!_x_x_xxx_xxx__xxx_x_x_x && filePath.Substring(0, start - 1) != basePath)
                {
                    warning = ___x___xxxx_xx___xx_xx("", "{ÜÉ\u0085AßäuÈÌ³") + filePath + ___x___xxxx_xx___xx_xx("\u0098ÛÒÆÇÛÏã¸¾·«ÜÍ", "R\u009B\u009B\tB") + basePath;
                }
                // Rebuilding filePath on basePath makes the length-based cut of relativePath below
                // line up even when the prefix differed.
                filePath = Path.Combine(basePath, localPath);
            }
            else
            {
                // Outside Windows the prefix must match, ignoring case, and the +1 below drops the
                // separator that follows it.
                if (!filePath.StartsWith(basePath, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
                localPath = filePath.Substring(basePath.Length + 1);
            }

            string[] parts = localPath.Split(Path.DirectorySeparatorChar);
            // At least a root segment, a second segment and a third segment are needed.
            if (parts.Length < 3)
            {
                return false;
            }
            rootFolderName = parts[0];
            root = null;
            // The special root name uses a fixed owner id and leaves root null.
            if (rootFolderName == _xxxx__xxx____xx___xxx_x.__xxx__x__x_x___xx_x__xx)
            {
                ownerId = _xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx;
            }
            else
            {
                // SingleOrDefault throws if two roots share a name.
                root = _x_xx_xxxxx_x__x_x_x.SingleOrDefault(r => r.___x__x__xx_xx__x_xx___x == parts[0]);
                if (root == null)
                {
                    return false;
                }
                ownerId = root._x_x__x_xxxxxx_x__xxx_xx;
            }

            if (Guid.TryParse(parts[2], out folderId))
            {
                brainFolderName = parts[1];
                string brainPath = Path.Combine(basePath, rootFolderName, brainFolderName, folderId.ToString());
                // relativePath stays "" when the path ends at the folder itself.
                if (filePath.Length > brainPath.Length + 1)
                {
                    relativePath = filePath.Substring(brainPath.Length + 1);
                }
                if (!loadBrain)
                {
                    return true;
                }
                // The entry must match both the second segment and the owner.
                ___xxxxxxx_x_xxx_x__x_xx entry = ____xxx_xx_xx_x__x.SingleOrDefault(e => e._xx__x_x__x__xx_x_xxx__ == parts[1] && e.__x__x______x_xxx_______ == ownerId);
                if (entry == null)
                {
                    return false;
                }
                if (folderId == entry._xxx_x__xx__xxx____x_)
                {
                    return false;
                }
                brainLocation = ______x__x__x___xx_xx__x(ownerId, entry._xxx_x__xx__xxx____x_, false);
            }
            else
            {
                // A third segment that is not a GUID is accepted only under one fixed second
                // segment. In that case the ids come from the owner, and the method returns before
                // any warning is reported.
                if (parts[1] == __xxx_x_xxx___x_x___xx__.___x__x_xx____x__xx_x_xx)
                {
                    Guid brainId = _x_xxxx__x_x_x___xx_xx__.__x_xxx_x__________x__xx(ownerId);
                    folderId = _x_xxxx__x_x_x___xx_xx__.__x__xxx__x_x____xxxx_xx(ownerId);
                    brainLocation = new ___xx_xxxxx__xx_x__xx_x_(ownerId, root.___x__x__xx_xx__x_xx___x, brainId, "", _xxxxxxxx_x__x_xxx_xx_x.Local, true);
                    return true;
                }
                return false;
            }

            // The warning is shown once, with code 1915, and only on this success path.
            if (warning != null)
            {
                _x_x_xxx_xxx__xxx_x_x_x = true;
                __x_xxx_xxx_x___x__xx_x_._xxx__x__x____xxx__x__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(warning), 1915);
            }
            return true;
        }

        /// <summary>
        /// Loads the thought's data for the given kind, then cuts the attachment list down to the
        /// first non-Url attachment whose resolved path equals attachmentPath. The result holds
        /// zero or one attachment. A failed load is returned unchanged.
        /// </summary>
        public __xxx__x_xxxx__x_xxx_xx _xx__x__x_xxx_xx___xx__x(___xx_xxxxx__xx_x__xx_x_ brainLocation, Guid thoughtId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x attachmentKind, string attachmentPath)
        {
            __xxx__x_xxxx__x_xxx_xx result = __xx_xx__xx_x_____x_____(brainLocation._x____xx__xxx_xx__xxxx_)._x_xxxx_x____xxx__x_x___(brainLocation.__x___x_xx_xxxxxxx______, thoughtId, attachmentKind);
            if (!result._x_xx__x_x__x_xx____x())
            {
                return result;
            }
            _x_xx_x___xxxxx__x_____x resolver = _xxx_x_xxxxx_xx_xx_x__x_.____x__x___xx_____x_x_x(brainLocation);
            List<__x__x_xxxxxxx__xxx_xxx> matches = new List<__x__x_xxxxxxx__xxx_xxx>();
            foreach (__x__x_xxxxxxx__xxx_xxx attachment in result.Data.Attachments)
            {
                // Url attachments are skipped because their path is never compared. The loop stops
                // at the first match.
                if (attachment.Type != _____xxx_xx_xxx_x__x_x_x.Url && resolver.__xxx_xxx__xx__xxx____x(attachment) == attachmentPath)
                {
                    matches.Add(attachment);
                    break;
                }
            }
            result.Data.Attachments = matches;
            return result;
        }

        public async Task<string> _xxxx_xxxx__x__xx__x__x(__x_xx___x_x_xx_xx_____ brain)
        {
            // The cache file is keyed by the brain's id, and its folder is created first.
            string cachePath = ___x___x__x_xx__x__x____._x_xx__x__x___x_x__x_xx_(brain._x__xxx__x_x_xxxxx_x__xx);
            Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
            FileInfo fileInfo = new FileInfo(cachePath);
            // The file is rebuilt when it is missing, empty, older than the brain's timestamp, or
            // older than the maximum age.
            if (!fileInfo.Exists || fileInfo.Length == 0L || fileInfo.LastWriteTimeUtc < brain._xx___x__xxx_x___xxx__x_ || DateTime.UtcNow.Subtract(fileInfo.LastWriteTimeUtc) > ___xxxxxxx_x_xxx_x__x_xx.__xx_x_xx_____xx_x_xxx__)
            {
                // FileMode.Create truncates any old file before the new content is written.
                using (FileStream stream = File.Open(cachePath, FileMode.Create))
                {
                    // Brains that are not Server-located and lack the flag are written locally.
                    // All others are downloaded.
                    if (!brain.___x_x_x_xxx_x_x___x_x_ && brain._xx_x_xxx__x_x__x__x__.__xxx_xxxx_x___x__xx____ != _xxxxxxxx_x__x_xxx_xx_x.Server)
                    {
                        __xxx_x_x__xx_x_xx_x_x.Value._xx_____xxxxx_xxxx_x_xx(brain._xx_x_xxx__x_x__x__x__, stream);
                    }
                    else
                    {
                        _x___x_____xxx_xx__xx_x_ download = await brain._xx__xxx__x_x_x___xx_xx._x_xx__xxx_xxxxx___xxx_x(brain._x__xxx__x_x_xxxxx_x__xx);
                        if (download._x_xx__x_x__x_xx____x())
                        {
                            download.___x________xx___x_x_xx.CopyTo(stream);
                        }
                        else
                        {
                            // A failed download is reported with code 1970 and leaves the file
                            // empty.
                            __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("ãßÆÔ°é¢²ª\u0097\u0085\u0096\u008Ckgw7l@A\\N$h;>(\t\t\u001C\u0018éë®", "Nko}¸4ý\u0085\u0002") + string.Join(___x___xxxx_xx___xx_xx("¨", "1\u000C¿¥"), download.Errors)), 1970);
                        }
                    }
                }
            }
            // A new FileInfo is needed because the earlier one keeps the size from before the
            // rewrite.
            fileInfo = new FileInfo(cachePath);
            if (fileInfo.Length == 0L)
            {
                // An empty file is deleted, but its path is still returned, so callers must check
                // that it exists.
                File.Delete(cachePath);
            }
            return cachePath;
        }

        /// <summary>
        /// Returns null for a blank name, and also when the store fails to create the brain or load
        /// its settings.
        /// </summary>
        public __x_xx___x_x_xx_xx_____ _x_____x_xx_xxx___x_xxx(Guid ownerId, string brainName)
        {
            brainName = brainName.Trim();
            if (string.IsNullOrEmpty(brainName))
            {
                return null;
            }
            Guid brainId = Guid.NewGuid();
            _xxxx__x_xxxx__x__x_x_x store;
            using (_xxx__xxxx_x_xxx__x__xxx connection = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                ___xxxxxxx_x_xxx_x__x_xx entry = ___xxxxxxx_x_xxx_x__x_xx.__xxx_x___x___x_xxxx__x_(brainId, ownerId);
                // The counter starts at the entry count and is raised before each insert. With 4
                // entries the first try uses 5, then 6, and so on.
                entry._x_xxxx__x____x___x_xxx_ = _x___x_xxx__xx_x__x___xx.Count;
                while (true)
                {
                    entry._x_xxxx__x____x___x_xxx_++;
                    Exception error = connection.___x_xxx___x_xxxxxxxx__(entry);
                    if (error == null)
                    {
                        break;
                    }
                    SqliteException sqliteError = error.InnerException as SqliteException;
                    // Only SQLite error 19 with a matching message is retried with the next
                    // number. Any other failure is rethrown.
                    if (sqliteError == null || sqliteError.SqliteErrorCode != 19 || !sqliteError.Message.Contains(___x___xxxx_xx___xx_xx("", "")))
                    {
                        throw error;
                    }
                }
                // The entry joins the in-memory list only after the insert succeeds.
                _x___x_xxx__xx_x__x___xx.Add(entry);
                _x_xx__xxxxxx___x_xx link = new _x_xx__xxxxxx___x_xx(entry._xxx_x__xx__xxx____x_, ownerId, _xxxxxxxx_x__x_xxx_xx_x.Local);
                connection.__xxx___x_xxxxx__xxx__x_(link);
                _____x__x_x_x_x__xxx_xx settings = connection._x__x___xx____xx__xx_x__<_____x__x_x_x_x__xxx_xx>(brainId);
                // Settings rows are created only if none exist for the new id, and new ones start
                // as Enabled.
                if (settings == null)
                {
                    settings = new _____x__x_x_x_x__xxx_xx() { __xxx_xxx__x_x____x_x___ = brainId, _x___x_xxxx_xx__xx_x___x = _xx___xx_x_xx_xxxxxx___x.Enabled };
                    connection.__xxx___x_xxxxx__xxx__x_(settings);
                }
                connection._x____xx_xx_xx__xxx___x_();
            }
            // The store is asked to create the brain only after the database rows are written.
            store = __xx_xx__xx_x_____x_____(ownerId);
            if (store.__x_xxxxxxxxx_x________(brainId, brainName)._x_xx__x_x__x_xx____x())
            {
                _xx__x_xx_xx_xx_xx_xxx_();
                __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();
                ___xx_xxxxx__xx_x__xx_x_ brainLocation = ______x__x__x___xx_xx__x(ownerId, brainId, false);
                _x_xx_x___xxxxx__x_____x resolver = _xxx_x_xxxxx_xx_xx_x__x_.____x__x___xx_____x_x_x(brainLocation);
                string cachePath = ___x___x__x_xx__x__x____._x_xx__x__x___x_x__x_xx_(brainId);
                ___xx___xx_xxx_x__x_x_x_ brainInfo = _x_xxxxxx_x__x_x_xxxxxx_(ownerId, brainId);
                __xxxxxxxxxxxxx____x_x settingsResult = store._x__x_xxxxx__x__x__x_xx(brainId);
                if (settingsResult._x_xx__x_x__x_xx____x())
                {
                    // The brain object is built only if its settings also load.
                    return new __x_xx___x_x_xx_xx_____(_x_x___xxx______xx_xx._xx_x_xxx_xx_x_x___x__x._x_x__xx__xxx_________x(brainId, settingsResult.BrainSettings), ownerId, store, null, brainLocation, resolver, _x__x_xxxx_x_______xxxx_._x_xx_xxxxxxxxx_xxxxx_x_, true, cachePath, brainInfo);
                }
            }
            return null;
        }

        /// <summary>
        /// Moves a brain folder to newRoot and gives its entry and link records the new root's
        /// owner.
        /// </summary>
        public void _x__x__xx__x_x_x__xx_x_(___xx_xxxxx__xx_x__xx_x_ brainLocation, _xxxx__xxx____xx___xxx_x newRoot)
        {
            // The old path is taken before the owner changes, because the path is built from the
            // location's owner.
            string oldPath = _xxx_x_xxxxx_xx_xx_x__x_._xxx_x___x_xx___xx___x(brainLocation);
            ___xxxxxxx_x_xxx_x__x_xx entry = _x___x_xxx__xx_x__x___xx.Single(e => e._xxx_x__xx__xxx____x_ == brainLocation.__x___x_xx_xxxxxxx______ && e.__x__x______x_xxx_______ == brainLocation._x____xx__xxx_xx__xxxx_);
            entry.__x__x______x_xxx_______ = newRoot._x_x__x_xxxxxx_x__xxx_xx;
            using (_xxx__xxxx_x_xxx__x__xxx connection = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                connection.__xxx___xxxx_x___x_x_x(entry);
                // The link is found by the brain id and the old owner, then given the new owner.
                _x_xx__xxxxxx___x_xx link = connection._x_x_x________x__xx__x_(entry._xxx_x__xx__xxx____x_).Single(l => l.____xxxx_x_x_x_xxxxxxx_ == brainLocation.__x___x_xx_xxxxxxx______ && l.__x__xx_xx____xxx_x_xxx == brainLocation._x____xx__xxx_xx__xxxx_);
                link.__x__xx_xx____xxx_x_xxx = newRoot._x_x__x_xxxxxx_x__xxx_xx;
                connection.__xxx___xxxx_x___x_x_x(link);
                ___xx_xxxxx__xx_x__xx_x_ newLocation = ______x__x__x___xx_xx__x(newRoot._x_x__x_xxxxxx_x__xxx_xx, brainLocation.__x___x_xx_xxxxxxx______, false);
                string newPath = _xxx_x_xxxxx_xx_xx_x__x_._xxx_x___x_xx___xx___x(newLocation);
                // The parent folder is created first because Directory.Move needs it to exist.
                Directory.CreateDirectory(new DirectoryInfo(newPath).Parent.FullName);
                Directory.Move(oldPath, newPath);
                // This final connection call runs only after the folder move succeeds, since a
                // failed move throws before it.
                connection._x____xx_xx_xx__xxx___x_();
            }
            // The refresh runs after the connection is disposed.
            __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();
        }
    }
}
