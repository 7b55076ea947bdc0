/*
 * Moves a brain to a newly generated Guid and keeps a counter and a timestamp for each brain in a
 * client store. The main method opens a session on the old id and checks that the brain folder can
 * be renamed. It then backs up and rewrites the database file and walks each Guid-named subfolder,
 * rewriting id references through one old-to-new map and renaming files and folders. Last, it
 * updates the client store and reopens the session on the new id. Progress is reported from 1 to
 * 100, and each failure path returns a failed result carrying one error value.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.garvabex;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx;

namespace WelreLio.___xx__xxx____xx_xxx___;

/// <summary>
/// Contains the client specific logic
/// </summary>
public partial class _xx___x_x_xx_x_xxxx__ : IClientLogic
{
    /// <summary>
    /// Every literal string in this class goes through this helper, which passes the text and its
    /// key to EncodedStringTable.Decode and returns that result.
    /// </summary>
    private static string _______x_x_xx_x___xxxxx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    #region Public Methods

    /// <summary>
    /// True when at least one entry in __x_xxxxx_xxx_xxx matches brainInfo on both
    /// __x_xxxxx_____x_xxxx_xxx and ___xx_x___xx__xxx_____; an empty collection gives false.
    /// </summary>
    public bool ____x_______x__xx_xxxx(__xx_xx___xx__x_xxx____x brainInfo)
    {
        return __x_xxxxx_xxx_xxx.Any(item =>
        {
            return item.__x_xxxxx_____x_xxxx_xxx == brainInfo.__x_xxxxx_____x_xxxx_xxx &&
                   item.___xx_x___xx__xxx_____  == brainInfo.___xx_x___xx__xxx_____;
        });
    }

    /// <summary>
    /// The steps run in a fixed order, each relying on the one before: session open, folder rename
    /// check, database backup and rewrite, folder walk, client store update, then reopening under
    /// the new id. Only the database rewrite failure path puts the backup copy back in place.
    /// </summary>
    public _xxx_xx____xx_x__xxxx___ ___xx___xx__x_xxxxxx_x__(__xx_xx___xx__x_xxx____x brainInfo, Action<int> reportProgress)
    {
        // Only brains whose ___xxx_x__x___x__xx__x_ equals __x_x_x___x__xx__x_ are processed; any
        // other value returns a failure carrying _x_x_____xxx_x_xx_xxx_x_ before any session is
        // opened.
        if (brainInfo.___xxx_x__x___x__xx__x_ != _x____x___x__x__xx_xx__.__xxxx_xxx______x__x_.__x_x_x___x__xx__x_)
        {
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { _x_x_____xxx_x_xx_xxx_x_ });
        }
        // The session is chosen by ___xx_x___xx__xxx_____ and opened on the current brain id; the
        // same session object is used again at the end for the new id.
        var session                            = ___xx_xxxx___xxx_xx____(brainInfo.___xx_x___xx__xxx_____);
        _xx__x____x_x_x_x_xxx_ openResult      = session.___x_x__x_x_x__x_x__x__x(brainInfo.__x_xxxxx_____x_xxxx_xxx);
        INativeCoreUtilities   nativeUtilities = _x_x__xx__x_xx_xxxxx___.__xxx_xxx__x_x___x_xx_x<INativeCoreUtilities>();
        // A failed open returns before any progress is reported or any file is touched.
        if (!openResult._xx_x_xxxx__x_x_xxx_x__())
        {
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { __x__x_x_xx_x____x_x_x_ });
        }
        reportProgress(1);
        // Sets the brain to the ______xx__xx__xx_xx_x_xx state and publishes an event. The
        // rename-check failure, the database failure and the success path switch it to
        // ___x___xx____xx__x_xxx_xx and publish again.
        __x__xxx__x_____xx_xxxxx(brainInfo, _x____x___x__x__xx_xx__._x_x__x_x_x____x__x_xx_.______xx__xx__xx_xx_x_xx);
        __x__xxx_xxx_xxxxxxxx.____x___xxxx__x____xxxx_(new __xx_x_xx_xxx_x_xxx_x__x(brainInfo.___xx_x___xx__xxx_____, brainInfo.__x_xxxxx_____x_xxxx_xxx, false));
        var oldBrainId                                 = brainInfo.__x_xxxxx_____x_xxxx_xxx;
        // The new id is generated once and used for the database, the folder map, the client store
        // and the final reopen.
        var newBrainId                                 = Guid.NewGuid();
        ___x_x______xx__xxx____x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_______x_x_xx_x___xxxxx("n\\Z,.999E.\u0001\u001Bèæ¯ÑÈíï\u0092ß²¨£õ§Ó\u0097Ñ\u008Co'u$a", "ÚêxînmdËÂ"), new object[] { oldBrainId, newBrainId }), 1250);
        // True means the brain folder could not be renamed, so the migration stops here.
        if (_xx_____xx_x_x____xx____(brainInfo))
        {
            __x__xxx__x_____xx_xxxxx(brainInfo, _x____x___x__x__xx_xx__._x_x__x_x_x____x__x_xx_.___x___xx____xx__x_xxx_xx);
            __x__xxx_xxx_xxxxxxxx.____x___xxxx__x____xxxx_(new __xx_x_xx_xxx_x_xxx_x__x(brainInfo.___xx_x___xx__xxx_____, brainInfo.__x_xxxxx_____x_xxxx_xxx, false));
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { _x_xx_xx__xxx_x_xx_xx_ });
        }
        var brainFolder = _x_xxx____x_xxxxx___x_x_._x_x_x_xx_x_xx__xx_xxxx_(brainInfo);
        reportProgress(5);
        var databasePath = Path.Combine(brainFolder, __xxxxxx__x_x___xx__x_xx.__x_x___xxx___xx_xx);
        // The backup sits beside the database under a suffixed name. Any older backup at that path
        // is deleted first, because File.Copy without overwrite throws when the target exists.
        var backupPath = databasePath + _______x_x_xx_x___xxxxx("g265", "q3ñ²ª/y\u008DÚú+\u0086»\u0088");
        if (File.Exists(backupPath))
        {
            File.Delete(backupPath);
        }
        File.Copy(databasePath, backupPath);
        reportProgress(15);
        try
        {
            // Both connection calls are inside the try, so an exception in either one takes the
            // restore path below.
            using (var connection = _x_xxx_x__xx__x_xxx_.__x____xxx____xx__x___xx(brainInfo))
            {
                connection.___x_x_x_xx_x_xx_x_x___x(newBrainId);
                connection.___x___xx______x__x____x();
            }
        }
        catch (Exception ex)
        {
            // On failure the exception is logged with code 1284. The database file is then moved
            // aside under a suffixed name, after removing a file checked at a suffixed path, and
            // the backup is moved back to the original path.
            ___x_x______xx__xxx____x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_______x_x_xx_x___xxxxx("\u008C°±³\u0083\u0089Ô\u008Fl*rp~HJQ\u001B ;1>0E\u000B\u0006\u0013å¨¢¶òÈÏ\u0092Ý¡³¯·½\u0090\u008FÑ\u008Fikb5~F\nC]L2\"&>\u0006GP2\u0006æéãîÈÇÁ\u008C\u009D¿û¯", "Dñ\u008A\né¥Z<¸îÜ"), new object[] { ex }), 1284);
            if (File.Exists(databasePath + _______x_x_xx_x___xxxxx("n!/<0\u0006\u000E", "")))
            {
                File.Delete(databasePath + _______x_x_xx_x___xxxxx("Û\u009Aeb~|D", ""));
            }
            File.Move(databasePath, databasePath + _______x_x_xx_x___xxxxx("0CMZV$,", "\\Q79µö\u000F"));
            File.Move(backupPath, databasePath);
            __x__xxx__x_____xx_xxxxx(brainInfo, _x____x___x__x__xx_xx__._x_x__x_x_x____x__x_xx_.___x___xx____xx__x_xxx_xx);
            __x__xxx_xxx_xxxxxxxx.____x___xxxx__x____xxxx_(new __xx_x_xx_xxx_x_xxx_x__x(brainInfo.___xx_x___xx__xxx_____, brainInfo.__x_xxxxx_____x_xxxx_xxx, false));
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { __x__x_x_xx_x____x_x_x_ });
        }
        reportProgress(25);
        try
        {
            // One idMap, built from the old and new brain ids, is passed to every rewrite and
            // rename below.
            var idMap = new _xx___x__xx___x_x_(oldBrainId, newBrainId);
            var directories = Directory.GetDirectories(brainFolder);
            // directoryCount includes folders that are skipped, so progress still reaches 95 after
            // the last directory.
            var directoryCount = directories.Count();
            var processed = 0;
            foreach (var directory in directories)
            {
                var folderId = Guid.Empty;
                // Only directories whose name parses, in the exact format given, as a non-empty
                // Guid are migrated; the others are only counted.
                if (Guid.TryParseExact(Path.GetFileName(directory), _______x_x_xx_x___xxxxx("\u0001", "Ýqc\u0092¡á;?ã"), out folderId) && folderId != Guid.Empty)
                {
                    // Two fixed files under _x_x_xx__xx_x_xx_xx_xx_ are rewritten first, each with
                    // the file type its name was built from.
                    ____x__x__xxxx_x_x_____x.____xx_x_x___xxx__xxxx(oldBrainId,
                                                                   newBrainId,
                                                                   idMap,
                                                                   Path.Combine(directory,
                                                                                _x_x_xx__xx_x_xx_xx_xx_,
                                                                                _xx__x_____x____xxx_x.
                                                                                    _x_xx____x___xxxxxx_____(_x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.__x_x___xxx___xx_xx)),
                                                                   _x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.__x_x___xxx___xx_xx);
                    ____x__x__xxxx_x_x_____x.____xx_x_x___xxx__xxxx(oldBrainId,
                                                                   newBrainId,
                                                                   idMap,
                                                                   Path.Combine(directory,
                                                                                _x_x_xx__xx_x_xx_xx_xx_,
                                                                                _xx__x_____x____xxx_x.
                                                                                    _x_xx____x___xxxxxx_____(_x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.__xx_x_x___xxxxx_x__x)),
                                                                   _x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.__xx_x_x___xxxxx_x__x);
                    // Every file in the directory that matches the decoded pattern is then
                    // rewritten as the __xx_x_x___xxxxx_x__x type.
                    foreach (var file in Directory.GetFiles(directory, _______x_x_xx_x___xxxxx("\u0016m'5", "\u008E°\u008ArF")))
                    {
                        ____x__x__xxxx_x_x_____x.____xx_x_x___xxx__xxxx(oldBrainId, newBrainId, idMap, file, _x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.__xx_x_x___xxxxx_x__x);
                    }
                    // Files in this optional subfolder are named by Guid. Each one whose name
                    // parses is renamed to its mapped id and keeps its extension, so old.ext
                    // becomes new.ext.
                    var subFolder = Path.Combine(directory,
                                                 _xx__x_____x____xxx_x.
                                                     _xxx___xx___xxxxx______,
                                                 _xx__x_____x____xxx_x.
                                                     ____x_x_x___x_x____x_xxx);
                    if (Directory.Exists(subFolder))
                    {
                        foreach (var entry in Directory.GetFiles(subFolder))
                        {
                            // Entries whose name does not parse as a Guid are left as they are.
                            if (File.Exists(entry) && Guid.TryParse(Path.GetFileNameWithoutExtension(entry), out var oldId))
                            {
                                var newId = idMap._xxx_xxx__xxxx_xx_x_xx_x(oldId);
                                var newPath = Path.Combine(Path.GetDirectoryName(entry),
                                                           newId
                                                               .
                                                                ToString()  + Path.GetExtension(entry));
                                File.Move(entry, newPath);
                            }
                        }
                    }
                    // Called on the directory with false before the directory is moved.
                    nativeUtilities.___xx_x_x____xxx___x_xx(directory, false);
                    // The directory itself is renamed last, to the mapped id of its folder name,
                    // so the paths used above stay valid while its contents are rewritten.
                    Directory.Move(directory, Path.Combine(brainFolder, idMap._xxx_xxx__xxxx_xx_x_xx_x(folderId).ToString()));
                }
                processed++;
                // Progress spans 25 to 95 over the directories. With 4 directories, after the
                // third one 0.75 times 70 is 52.5, cast to 52, giving 77. An empty brain folder
                // skips the loop, so the division never runs.
                reportProgress(25 + ((int)(((float)processed / directoryCount) * 70)));
            }
        }
        catch (Exception ex)
        {
            // Any exception during the folder walk is logged with code 1341 and ends the migration
            // with a failure result.
            ___x_x______xx__xxx____x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_______x_x_xx_x___xxxxx("\u0091¿\u008C\u0080\u0096\u009E\"}\u007F7sDGV\u001A h,><\n\u000C\u0017Yéé®áôÆ\u008AÅÐÐ³ª¼¯Â\u008F\u009F\u009B\u009Ac\u007F:;gQSRN1%<4[H\u0014F\0", ""), new object[] { ex }), 1341);
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { __x__x_x_xx_x____x_x_x_ });
        }
        reportProgress(95);
        try
        {
            // The client store moves from the old id to the new one only after all files have been
            // migrated.
            using (var clientConnection = _x_x__xx__x_xxxxxxxxx__x._xx__x_____xxxx_x__xx())
            {
                clientConnection._x___x___xx______x__x_x_(oldBrainId, newBrainId);
                clientConnection.___xx_x___xxxxx_xxx_____();
            }
        }
        catch (Exception ex)
        {
            // Logged with code 1355 before a failure result is returned.
            ___x_x______xx__xxx____x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_______x_x_xx_x___xxxxx("u[($*2}\u0010\u0004R\u001Aèæàòù\u0083ÈÃÙÖ¨í³®\u008B\u008DÐ\u009E\u0090&`qoC\tTVJ$.2)\u0004FO3\u0005çîâíÉÈÀ\u008F\u009C¸ú¬", ""), new object[] { ex }), 1355);
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { __x__x_x_xx_x____x_x_x_ });
        }
        _xx___x_xxx__xxx________();
        // The session is given the new id and then reopened on it. A failed open returns failure
        // even though the files and the store already carry the new id.
        session.___x_xx_xxx_xx___xxx__(newBrainId);
        reportProgress(100);
        if (!session.___x_x__x_x_x__x_x__x__x(newBrainId)._xx_x_xxxx__x_x_xxx_x__())
        {
            return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new[] { __x__x_x_xx_x____x_x_x_ });
        }
        // This overload takes the new id and ___xx_x___xx__xxx_____ separately, while the event
        // that follows still carries the values from brainInfo.
        __x__xxx__x_____xx_xxxxx(newBrainId, brainInfo.___xx_x___xx__xxx_____, _x____x___x__x__xx_xx__._x_x__x_x_x____x__x_xx_.___x___xx____xx__x_xxx_xx);
        __x__xxx_xxx_xxxxxxxx.____x___xxxx__x____xxxx_(new __xx_x_xx_xxx_x_xxx_x__x(brainInfo.___xx_x___xx__xxx_____, brainInfo.__x_xxxxx_____x_xxxx_xxx, false));
        // Success carries a null Hashtable.
        return _xxx_xx____xx_x__xxxx___._x_xx___xxx__xx___x_x___((Hashtable)null);
    }

    #endregion

    #region Private Methods

    private string __xx_____xx____xx_xx_x_(Guid brainId)
    {
        // The key is a decoded prefix followed by the brain id as formatted by
        // _xxxxxx_x_x_xx_x__x__.
        return _______x_x_xx_x___xxxxx("hFKSE\u0012. *\t\u0008\0X", "¥k\u001EñÁdk\\®[Ý_÷")  + __xx__x__x_xx__x_xxx._xxxxxx_x_x_xx_x__x__(brainId);
    }

    /// <summary>
    /// Reads the stored counter. A missing, empty or non-numeric value reads as 0, so "12" gives 12
    /// and "abc" gives 0.
    /// </summary>
    public int _xx__x___xx__x__x_x_(Guid brainId)
    {
        using (var connection = _x_x__xx__x_xxxxxxxxx__x._xx__x_____xxxx_x__xx())
        {
            var value = connection._xx_x_x_x____xx__x__(__xx_____xx____xx_xx_x_(brainId));
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            if (int.TryParse(value, out var result))
            {
                return result;
            }
            return 0;
        }
    }

    public void __x___xxxxx_xx_xxxx_xx_(Guid brainId, int count)
    {
        using (var connection = _x_x__xx__x_xxxxxxxxx__x._xx__x_____xxxx_x__xx())
        {
            // count is written with int.ToString under the current culture, then
            // ___xx_x___xxxxx_xxx_____ is called, as in the other writer.
            connection._xx__xx____xxx_xx__x_x(__xx_____xx____xx_xx_x_(brainId), count.ToString());
            connection.___xx_x___xxxxx_xxx_____();
        }
    }

    private string _xxxx___xxxx______xxxx__(Guid brainId)
    {
        // Built like the counter key but with its own decoded prefix.
        return _______x_x_xx_x___xxxxx("±nckmUM^T_M/9-\u0018\n\u000C\u0013\u001CS", "") + __xx__x__x_xx__x_xxx._xxxxxx_x_x_xx_x__x__(brainId);
    }

    /// <summary>
    /// A missing, empty or unparsable value gives DateTime.MinValue; DateTime.TryParse here uses
    /// the current culture.
    /// </summary>
    public DateTime ___xxx____x_xxx_x___xx(Guid brainId)
    {
        using (var connection = _x_x__xx__x_xxxxxxxxx__x._xx__x_____xxxx_x__xx())
        {
            var value = connection._xx_x_x_x____xx__x__(_xxxx___xxxx______xxxx__(brainId));
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.MinValue;
            }
            return DateTime.TryParse(value, out var result)
                       ? result
                       : DateTime.MinValue;
        }
    }

    public void _x_____xxxx_xxxxxxxxx___(Guid brainId, DateTime timestamp)
    {
        using (var connection = _x_x__xx__x_xxxxxxxxx__x._xx__x_____xxxx_x__xx())
        {
            // The timestamp is stored as text formatted with the invariant culture.
            connection._xx__xx____xxx_xx__x_x(_xxxx___xxxx______xxxx__(brainId), timestamp.ToString(CultureInfo.InvariantCulture));
            connection.___xx_x___xxxxx_xxx_____();
        }
    }

    public void __x_xxxxx_x__xx__xx()
    {
        // The clear runs under the _xx_x___xx_xx_______x_xx lock, so it cannot overlap other code
        // holding that lock.
        lock (_xx_x___xx_xx_______x_xx)
        {
            _x___x_xxx_x_xxx_xx_____.Clear();
        }
    }

    /// <summary>
    /// Tests whether the brain folder can be renamed by moving it to a suffixed temporary name and
    /// straight back. True means the first move threw, which also covers a missing folder; false
    /// means both moves succeeded.
    /// </summary>
    private bool _xx_____xx_x_x____xx____(__xx_xx___xx__x_xxx____x brainInfo)
    {
        var folder     = _x_xxx____x_xxxxx___x_x_._x_x_x_xx_x_xx__xx_xxxx_(brainInfo);
        var tempFolder = folder + _______x_x_xx_x___xxxxx("O\u0004", "");
        try
        {
            Directory.Move(folder, tempFolder);
        }
        catch (Exception)
        {
            return true;
        }
        try
        {
            Directory.Move(tempFolder, folder);
        }
        catch (Exception)
        {
            // If the move back fails, the folder stays under the temporary name. The path is
            // logged with code 1452 and an exception carrying __x__x_x_xx_x____x_x_x_ goes to the
            // caller instead of a return value.
            ___x_x______xx__xxx____x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_______x_x_xx_x___xxxxx("\u00AD\u0093\u0090mmk6iK\u000B@\\.&#0|\u0001\u0018\u0010\u0011\u0011¦ëû÷ÆÌÂ\u0097Åõ±ó¸\u0080\u008B\u0084Ö\u0089j,|hHOFX\\(k46\u000C\u0003\u000B\u0007\\íëüý", "\u001Añ´+ûÞ64ÃDû"), new object[] { tempFolder }), 1452);
            throw new Exception(__x__x_x_xx_x____x_x_x_);
        }
        return false;
    }
    #endregion
}
