/*
 * Maps file system paths onto the root folder, brain folder and item folders kept under a database
 * root, and builds access tokens for them. The same partial class also narrows an item's
 * attachments to one resolved file, keeps a local cache file of an item fresh, creates a brain
 * with retries on SQLite constraint errors, and moves a brain to another owner. Path parsing
 * expects databasePath, then a root folder, a brain folder and an item folder (a GUID, or one
 * fixed name), then an optional relative path. Brain creation and the owner move change the
 * in-memory brain list, the connection and, for the move, the folders on disk, then raise bus
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____;
using WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx;

namespace WelreLio._xxxx__xxx_x___x__xx_xx;

public partial class __x_xxxxx_______x_____x : IClientLogic
{
    /// <summary>
    /// Splits path into its parts and returns true only when it lies in a known layout. It returns
    /// false for hidden-looking or temporary names, paths outside or too shallow under the root,
    /// and unknown owners. When checkRegistered is set it also returns false when no brain matches
    /// or the GUID folder is the brain's own id.
    /// </summary>
    private bool _xxx__xxxxx___xx_x_xx___(bool checkRegistered, string path, out string rootFolder, out string brainFolder, out Guid itemId, out string relativePath, out __x_x___x_xx__xxx__x_ token)
    {
        // Out parameters must be set on every return path, so each false result leaves these empty
        // or default.
        rootFolder = "";
        brainFolder = "";
        itemId = Guid.Empty;
        relativePath = "";
        token = default!;

        string fileName = Path.GetFileName(path);
        // An empty file name (a path ending in a separator) and names starting with '.', '~' or
        // '$' are rejected, as are one fixed name, that name with a suffix, and any name with a
        // given ending, compared case-insensitively.
        if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' || fileName == __xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.__x_xx_xxx_xxx____x_xx__ || fileName == __xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.__x_xx_xxx_xxx____x_xx__ + __x___x__xx__x____xx_xxx("$zxkWBRV", "¦cî\u0010þ") || fileName.EndsWith(__x___x__xx__x____xx_xxx("", "4(Ô\u0097 ôb¬òÆ"), StringComparison.InvariantCultureIgnoreCase))
        {
            return false;
        }

        string databasePath = ___xxxxxxx_x_x_xx_x____x._x_______x__xx__x__xx_xx();

        string fileNameWithExt;
        string? mismatchMessage = null;
        // In this mode the root is matched by position, not text: the path skips one more
        // backslash than databasePath contains. Example: databasePath "C:\a\b" has 2, so 3 are
        // skipped in "D:\x\y\R\B\id", leaving "R\B\id", and path becomes "C:\a\b\R\B\id".
        if (___x___xx_xx___x______x.__x_xxxx_x_xxx_xx__x___)
        {
            int slashCount = databasePath.ToCharArray().Count(c => c == '\\');
            int position = 0;
            for (int i = 0; i < slashCount + 1; i++)
            {
                int index = path.IndexOf('\\', position);
                if (index == -1)
                {
                    // Fewer backslashes than needed means the path is no deeper than the root, so
                    // it cannot be inside it.
                    return false;
                }

                position = index + 1;
            }

            fileNameWithExt = path[position..];
            // The skipped prefix is compared exactly with databasePath. A difference is only
            // recorded, not rejected, and it is reported at the end only if parsing succeeds.
            if (!_xxxxx_________xxx___x__ && path[..(position - 1)] != databasePath)
            {
                mismatchMessage = __x___x__xx__x____xx_xxx("øÁÊÓÔÝ%.78\u0001\n\u0013\u0014\u001DfopyBKLU^§¨±º\u0083\u0084\u008D\u0096\u009FàéòûüÅÎ×Ø )1ZmGDZHb;?8*E\r\u0003\näéýå½ÐÄ\u0092Ñ¡±«õ¾\u0086\u008F\u009FØtuo{oOKE][hmwxAJST]¦¯°¹\u0082\u008B\u008C\u0095\u009EçèñúÃÄÍÖß'(1:\u0003\u0004\r\u0016\u001F`ir{|ENWX¡©\u009AÑ÷ÉÉ\u0093Ê\u00A0¼§ìý", "MhÄaãc") + path + __x___x__xx__x____xx_xxx("e4\u000Fåâüê\u0080ÕÁÚÈùê", "ûj'áÎU\u0007,§[é") + databasePath;
            }

            // Rebasing path onto databasePath keeps the length-based slicing against itemPath
            // below aligned.
            path = Path.Combine(databasePath, fileNameWithExt);
        }
        else
        {
            // Otherwise databasePath must be a case-insensitive prefix, and the remainder starts
            // one separator character after it.
            if (!path.StartsWith(databasePath, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            fileNameWithExt = path[(databasePath.Length + 1)..];
        }

        string[] segments = fileNameWithExt.Split(Path.DirectorySeparatorChar);
        // Root folder, brain folder and item folder are all required.
        if (segments.Length < 3)
        {
            return false;
        }

        rootFolder = segments[0];
        __xx_xxxxx_x______x__? owner = null;
        Guid guid;
        // The special root folder takes a fixed guid instead of an owner lookup. Any other first
        // segment must match one owner exactly, and SingleOrDefault throws if several do.
        if (rootFolder == __xx_xxxxx_x______x__._xx_xxx_x___x___x__x_x_)
        {
            guid = __xx_xxxxx_x______x__._x__xxx_xxxx___x_x__xxxx;
        }
        else
        {
            owner = _x___x_x_x__x_x__x__x_x.SingleOrDefault(o => o._x______x__x_x__x_x_ == segments[0]);
            if (owner is null)
            {
                return false;
            }

            guid = owner.__x__x___x_x_x__x_xxx_x_;
        }

        // A GUID third segment names an item. Otherwise only the fixed second-segment name is
        // accepted.
        if (Guid.TryParse(segments[2], out itemId))
        {
            brainFolder = segments[1];
            string itemPath = Path.Combine(databasePath, rootFolder, brainFolder, itemId.ToString());

            // relativePath stays empty when the path ends at the item folder. Example: itemPath
            // "C:\a\b\R\B\<id>" with path "C:\a\b\R\B\<id>\doc\x.txt" gives "doc\x.txt".
            if (path.Length > itemPath.Length + 1)
            {
                relativePath = path[(itemPath.Length + 1)..];
            }

            // This early return leaves token at its default and skips the mismatch report below.
            if (!checkRegistered)
            {
                return true;
            }

            // A brain matches only when both its folder name and its owner guid agree.
            __xx_x_xx_xx__x__x__x__x? brain = ___xx__xx___x__x__xx__x_.SingleOrDefault(b => b._xx_xxxxx_xxx_x_xx_x_xx_ == segments[1] && b.__x__xxxxxxx__x__x___x__ == guid);

            if (brain is null)
            {
                return false;
            }

            // The brain's own id as the GUID folder is refused; only other item ids pass.
            if (itemId == brain._x_xxx___xxxxx_xx__x_xx)
            {
                return false;
            }

            token = _xxxxx__x___x____x____xx(guid, brain._x_xxx___xxxxx_xx__x_xx, false);
        }
        else
        {
            if (segments[1] == _x__x_xxxx_x__x_xxx_x_._x_x__xx____x_x___x_x_x)
            {
                // Both ids come from lookups keyed by the owner guid. The token is built directly
                // as Local instead of through the token helper.
                Guid specialId = ___x_x__x___xx__xxxxx___._xxx_x_xx_xxxxx_x_x__xxx(guid);

                itemId = ___x_x__x___xx__xxxxx___.__x___xxx_xxxx____x_____(guid);

                token = new __x_x___x_xx__xxx__x_(guid, owner!._x______x__x_x__x_x_, specialId, "", _x_xxx__xxx_xxx__xxxxxx_.Local, true);

                return true;
            }

            return false;
        }

        // Setting the flag makes the report appear once, because the check at the prefix
        // comparison is skipped from then on.
        if (mismatchMessage is not null)
        {
            _xxxxx_________xxx___x__ = true;
            ____x__x______x_xxx_xxxx.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(mismatchMessage), 2078);
        }

        return true;
    }

    /// <summary>
    /// Fetches attachments of the given kind for id from the owner's service and returns a failed
    /// result unchanged. Otherwise it keeps only the first non-Url attachment whose resolved path
    /// equals filePath by exact string comparison, or an empty list when none does.
    /// </summary>
    public _xx_xx_______xx___xx_x__ __xxx______x_x_xx(__x_x___x_xx__xxx__x_ token, Guid id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ kind, string filePath)
    {
        _xx_xx_______xx___xx_x__ result = __xx____xxx_x__xxxx_xx_x(token._x_x_x____xxx___xx__x__x).__xx___xxxxxxx___x_x__x_(token._x__x__xxxxxxxxxx_x, id, kind);
        if (!result.Succeeded())
        {
            return result;
        }

        __x__xxx_xxxxxxxx_xxx_xx resolver = ____x___xx____xxx__xx__._x_x__xx__x___x_xxx__xxx(token);
        var matches = new List<_x___x___x_xxxx__xxxx__>();
        foreach (_x___x___x_xxxx__xxxx__ attachment in result.Data.Attachments)
        {
            if (attachment.Type != __x_xx_xxxx___x_x_____x_.Url && resolver._xx____x____x____xx_xx_x(attachment) == filePath)
            {
                matches.Add(attachment);
                break;
            }
        }

        result.Data.Attachments = matches;
        return result;
    }

    /// <summary>
    /// Returns the cache file path for the context's item and rewrites the file when it is missing,
    /// empty, older than the context's timestamp, or past the maximum age. Local items are written
    /// from the local source. Flagged or Remote items are downloaded.
    /// </summary>
    public async Task<string> _xx_x_x_xxxx_x_xxxxxx__x(__xxx_x___x___xxx______ context)
    {
        string cachePath = ___xxxxxxx_x_x_xx_x____x._xxx_____xxxx___xxxxxx(context._x__x___x___x____xxxx___, false);
        Directory.CreateDirectory(Path.GetDirectoryName(cachePath)!);

        var fileInfo = new FileInfo(cachePath);
        if (!fileInfo.Exists || fileInfo.Length == 0L || fileInfo.LastWriteTimeUtc < context._xxxxx__xxxxx___x_xx_x_x || DateTime.UtcNow.Subtract(fileInfo.LastWriteTimeUtc) > __xx_x_xx_xx__x__x__x__x._xxx__x___xx_xxx___x__)
        {
            // FileMode.Create truncates the file first, so a failed download leaves it empty and
            // it is deleted below.
            using (FileStream stream = File.Open(cachePath, FileMode.Create))
            {
                if (!context.___xx__x__x_x_x_xx___xx_ && context._x___x__x_xx_xxx_xxxxxx._xxx__xx___x__xxxx_x != _x_xxx__xxx_xxx__xxxxxx_.Remote)
                {
                    __x______xx__x__xx____xx.Value.__x_xxx__x__x__xxxx__x__(context._x___x__x_xx_xxx_xxxxxx, stream, false);
                }
                else
                {
                    ___x__xxx_x__xxx_xx__xx result = await context.____xxx__x_x__xxx_x_xx_._x_xxx_x_x___x_x_______(context._x__x___x___x____xxxx___);
                    if (result.Succeeded())
                    {
                        result._xx_x_xxx__xx____xxxxxx_.CopyTo(stream);
                    }
                    else
                    {
                        // A failed download is only reported; no exception leaves this method.
                        ____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("/\u0003\n\u0010ô\u00ADæþÖÛÙÒÈ¬¢´ú\u0093\u008D\u0082\u0099\u0089`,grTEMX\\-'r", "*$\u009C\u007F©´") + string.Join(__x___x__xx__x____xx_xxx("¤", "Ýíjx`ruw&"), result.Errors)), 2133);
                    }
                }
            }
        }

        // A new FileInfo is needed because FileInfo caches the size it read earlier.
        fileInfo = new FileInfo(cachePath);
        if (fileInfo.Length == 0L)
        {
            // The path is still returned after deletion, so callers must check that the file
            // exists.
            File.Delete(cachePath);
        }

        return cachePath;
    }

    /// <summary>
    /// Creates a brain for ownerId and returns a context for it, or null for a blank name or a
    /// failed naming or settings call. The database rows and list entry stay even when null is
    /// returned after them.
    /// </summary>
    public __xxx_x___x___xxx______? _x_x____xx___xx_x__xxx__(Guid ownerId, string name)
    {
        name = name.Trim();

        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        Guid brainId = Guid.NewGuid();

        using (_x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
        {
            __xx_x_xx_xx__x__x__x__x brain = __xx_x_xx_xx__x__x__x__x._______x___xx___x_x_(brainId, ownerId);
            // The counter starts at the current list count and rises before each insert. Example:
            // with 4 brains the first try uses 5, then 6 after a matching conflict.
            brain._____xx_xxxx___xxxx = _xxxx_xx_x_xxxxxxx___xx.Count;

            Exception? error;
            SqliteException? sqliteError;
            do
            {
                brain._____xx_xxxx___xxxx++;

                error = connection.___xx__________x__xx__(brain);

                if (error is null)
                {
                    break;
                }

                // Only a SqliteException inner exception can cause a retry. Any other error leaves
                // the loop and is thrown below.
                sqliteError = error.InnerException as SqliteException;
                if (sqliteError is null)
                {
                    break;
                }
            }
            while (sqliteError.SqliteErrorCode == 19 && sqliteError.Message.Contains(__x___x__xx__x____xx_xxx("<êäñõÖëÂÖ×«¿ý\u0098\u0093\u0089\u0086\u0098¶`u", "Þ\\Kø")));

            if (error is not null)
            {
                throw error;
            }

            // The brain joins the in-memory list only after its insert succeeded.
            _xxxx_xx_x_xxxxxxx___xx.Add(brain);

            var access = new _x_x__xxxx__x_____xxxxx(brain._x_xxx___xxxxx_xx__x_xx, ownerId, _x_xxx__xxx_xxx__xxxxxx_.Local);
            connection.__x_x_x_xxx_x__xxx____xx(access);

            // Default Active settings are inserted only when none exist yet for brainId.
            _xx_x_xx_____xx__x__x_x? settings = _x_xx_x_xx_xx__xx_x_x_x_(connection, brainId, null, false);

            if (settings is null)
            {
                settings = new _xx_x_xx_____xx__x__x_x
                {
                    _x_xxx_xxx_xxx__x_x_xxx = brainId,
                    _xx_x___xx_x_x_x_x__x_xx = _x_xxxx__xxx___x_xxx_x_.Active
                };

                connection.__x_x_x_xxx_x__xxx____xx(settings);
            }

            connection.__xxxx_xx_____xx__x__x();
        }

        ___x_x_xxx__x_xxx___xx__ service = __xx____xxx_x__xxxx_xx_x(ownerId);

        // Naming happens through the service after the connection is disposed; the token, bus
        // message and context are built only if it succeeds.
        if (service.__x_x__xx_xxxxxxx_x__xx_(brainId, name).Succeeded())
        {
            __xxx_x_xxx_xxx__x_x____();

            __x_x___x_xx__xxx__x_ token = _xxxxx__x___x____x____xx(ownerId, brainId, false);

            __xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new BusMessageEventArgs(token._x_x_x____xxx___xx__x__x, token._x__x__xxxxxxxxxx_x, false));

            __x__xxx_xxxxxxxx_xxx_xx resolver = ____x___xx____xxx__xx__._x_x__xx__x___x_xxx__xxx(token);

            string cachePath = ___xxxxxxx_x_x_xx_x____x._xxx_____xxxx___xxxxxx(brainId, false);

            ___x_____x__x___x_xx_x brainInfo = ____xx__xxxxxxxx__x_x___(ownerId, brainId);

            _x_x_xxx___xxxxxxxxxxx settingsResult = service.__x_xx_x_x__x__x__x___(brainId);

            if (settingsResult.Succeeded())
            {
                return new __xxx_x___x___xxx______(__x__x_xxxxx_x__x__x_xx._xxx__xx____xxx_xxx_xxx_._xxx___xx_xx__xx_____x__(brainId, settingsResult.BrainSettings), ownerId, service, null, token, resolver, ___x__xxx_x__x_xxx___._x___xx__x_x____x__x_x, true, cachePath, brainInfo, true);
            }
        }

        return null;
    }

    /// <summary>
    /// Moves a brain to the target owner. It updates the in-memory brain, its stored row and its
    /// access row, moves its folder to the path built from the new token, then announces the target
    /// owner.
    /// </summary>
    public void __x__xxxxx___xxxxx_x_xx_(__x_x___x_xx__xxx__x_ token, __xx_xxxxx_x______x__ target)
    {
        string oldPath = ____x___xx____xxx__xx__._xx__x___xx_x_xx_xxx_x__(token);

        // Single throws when no brain or more than one matches the token. The owner is changed in
        // memory before any database call, so a later failure leaves the new owner in the list.
        __xx_x_xx_xx__x__x__x__x brain = _xxxx_xx_x_xxxxxxx___xx
            .Single(b => b._x_xxx___xxxxx_xx__x_xx == token._x__x__xxxxxxxxxx_x && b.__x__xxxxxxx__x__x___x__ == token._x_x_x____xxx___xx__x__x);
        brain.__x__xxxxxxx__x__x___x__ = target.__x__x___x_x_x__x_xxx_x_;

        using (_x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
        {
            connection.__xxxxxx___x__xx_xx__x_(brain);

            // The access row is found by the token's brain and old owner, and exactly one must
            // exist.
            _x_x__xxxx__x_____xxxxx access = ___x_xxxxx____xx_x___xx_._x__x_x_x_xx__xxxxx_xx(brain._x_xxx___xxxxx_xx__x_xx).Single(a => a.__x__x_x_____xx_____xx_ == token._x__x__xxxxxxxxxx_x && a.__x____x__xx___x_x___xx_ == token._x_x_x____xxx___xx__x__x);
            access.__x____x__xx___x_x___xx_ = target.__x__x___x_x_x__x_xxx_x_;
            connection.__xxxxxx___x__xx_xx__x_(access);

            __x_x___x_xx__xxx__x_ newToken = _xxxxx__x___x____x____xx(target.__x__x___x_x_x__x_xxx_x_, token._x__x__xxxxxxxxxx_x, false);

            string newPath = ____x___xx____xxx__xx__._xx__x___xx_x_xx_xxx_x__(newToken);
            // The new parent folder is created first; Directory.Move throws if newPath already
            // exists.
            Directory.CreateDirectory(new DirectoryInfo(newPath).Parent!.FullName);
            Directory.Move(oldPath, newPath);

            connection.__xxxx_xx_____xx__x__x();
        }

        __xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new BusMessageEventArgs(target.__x__x___x_x_x__x_xxx_x_, Guid.Empty, false));
    }
}
