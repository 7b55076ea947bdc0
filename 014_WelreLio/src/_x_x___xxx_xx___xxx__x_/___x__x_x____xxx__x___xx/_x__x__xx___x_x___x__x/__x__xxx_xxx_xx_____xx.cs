/*
 * Stores and retrieves blobs as files on the local disk. Most entry operations ask
 * _resolverFactory for a resolver for the given brain and map an entry or thought id to a path,
 * while cache, named and backup files get their paths from _paths. Stream reads go through
 * OpenFile or OpenFileInfo, which return an open stream with the file's UTC write time, a distinct
 * result when the file is absent, or a failure result. Writes copy the caller's stream into place
 * and report the byte count. Moves retry through MoveWithRetry, and backup, restore and copy calls
 * shuttle files or whole folders between resolved and backup paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx._x__x__xx___x_x___x__x;

/// <summary>
/// Keeps no state beyond the two collaborators set in the constructor, so each call works directly
/// against the file system and sees any change made between calls.
/// </summary>
public sealed class __x__xxx_xxx_xx_____xx : ICoreBlobStore
{
    /// <summary>
    /// Maps cache ids, names and backup ids to paths that do not depend on a brain.
    /// </summary>
    private readonly __xx_xxx__xx_x_xxx_x_x_x _paths;
    /// <summary>
    /// Asked on every entry call for a resolver for the given brain; no resolver is cached.
    /// </summary>
    private readonly IBrainFilePathResolverFactory _resolverFactory;

    public __x__xxx_xxx_xx_____xx(__xx_xxx__xx_x_xxx_x_x_x paths, IBrainFilePathResolverFactory resolverFactory)
    {
        _paths = paths;
        _resolverFactory = resolverFactory;
    }

    /// <summary>
    /// Fixed to true for this disk-backed store.
    /// </summary>
    public bool ______x_xxxx_xxxxxx__x__ => true;

    /// <summary>
    /// Yields one of three outcomes: an opened read stream with the file's UTC write time, the
    /// "absent" result when the file does not exist, or a failure result when opening throws.
    /// </summary>
    private _xxxx_xx__x_xx__x_x_x_ OpenFile(string filePath)
    {
        try
        {
            // Building FileInfo and reading Exists can throw on a malformed path; the outer catch
            // logs that case and rethrows rather than turning it into a result.
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                try
                {
                    // The share flags let other writers and deleters keep working on the file
                    // while this stream is open, so its content may change under the reader.
                    return _xxxx_xx__x_xx__x_x_x_._x_xx__xxx_x___x_____xxx(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), fileInfo.LastWriteTimeUtc);
                }
                catch (Exception arg)
                {
                    // An open error such as a lock or denied access becomes a failure result
                    // carrying the path and exception text instead of propagating.
                    return __xx_x_xxx_xx__x__xxxx<_xxxx_xx__x_xx__x_x_x_>.__xx_x____xx___xx_x__xx_(new string[] { Unscramble("ÍóðÌÂÊ\u0095È¬ê¾¨º\u0088Í\u0092\u0092oo1", "") + filePath + Unscramble("§°ÒæÆÉÃÎ¨§¡ìý", "ÓN®¸ìá_Á") + $"{arg}" });
                }
            }
            // A missing file gives its own result, not a failure, so callers can tell "not there"
            // apart from "could not read".
            return _xxxx_xx__x_xx__x_x_x_._xxxx_xx_xx_x_xx_x___();
        }
        catch (Exception ex)
        {
            Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", "") + filePath + Unscramble("é\u0081â", "Ih!áãðúW") + $"{ex}"), 46);
            // The error is logged first and then rethrown unchanged with its original stack.
            throw;
        }
    }

    /// <summary>
    /// FileMode.Create truncates any existing file, so an earlier, longer file leaves no trailing
    /// bytes behind.
    /// </summary>
    private ____x_xx__x__xx_xxx_xx_x WriteStreamToFile(Stream source, string filePath)
    {
        long num = -1L;
        // Creating the parent folder first lets the open succeed for paths whose folders do not
        // exist yet; CreateDirectory does nothing when they already exist.
        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
        using (Stream stream = File.Open(filePath, FileMode.Create))
        {
            // CopyTo reads from the source's current position, so a stream that was already read
            // partway writes only its remainder.
            source.CopyTo(stream);
            // Position of the freshly created file after the copy equals the number of bytes
            // written; for example, a 2048-byte source gives 2048.
            num = stream.Position;
        }
        return ____x_xx__x__xx_xxx_xx_x.__x__x______x__xx______x(num);
    }

    /// <summary>
    /// Resolves the entry to its path for this brain and opens it through OpenFile.
    /// </summary>
    public _xxxx_xx__x_xx__x_x_x_ _____x_xx____xx__xxxx___(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry)
    {
        string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        return OpenFile(path);
    }

    public _xxxx_xx__x_xx__x_x_x_ _____x_xx____xx__xxxx___(_xx_x__x_xxx______xxx__x brain, Guid thoughtId, _xx__x_x_xx__x_x__xxx___ kind, string relativePath)
    {
        // The relative path is combined under the thought's folder; Path.Combine returns
        // relativePath alone when it is rooted.
        string path = Path.Combine(_resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain)._x__xx_x_xxxx___x__xx__x(thoughtId), relativePath);
        return OpenFile(path);
    }

    /// <summary>
    /// Reports the on-disk length of the entry's file, and a missing file reports success with 0
    /// rather than a failure.
    /// </summary>
    public ____x_____x_x_x__xx___xx<long> _xx__x______xx_xxx__xxx_(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry)
    {
        string text = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        if (!File.Exists(text))
        {
            return ____x_____x_x_x__xx___xx<long>._x____x_xx_xxx_x__xx__xx(0L);
        }
        return ____x_____x_x_x__xx___xx<long>._x____x_xx_xxx_x__xx__xx(new FileInfo(text).Length);
    }

    /// <summary>
    /// Writes through a temporary sibling file and only then replaces the target, so a failed copy
    /// leaves the existing file in place.
    /// </summary>
    public ____x_xx__x__xx_xxx_xx_x _x__xx_xxx_xx___x__xx_xx(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, Stream data, bool overwrite)
    {
        long num = -1L;
        string text = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        // Without overwrite, an existing target stops the call with a failure result before
        // anything is written.
        if (!overwrite && File.Exists(text))
        {
            return __xx_x_xxx_xx__x__xxxx<____x_xx__x__xx_xxx_xx_x>.__xx_x____xx___xx_x__xx_(new string[] { __xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", ""), new string[] { text }) });
        }
        string directoryName = Path.GetDirectoryName(text);
        Directory.CreateDirectory(directoryName);
        // The temporary file sits in the same folder as the target, so the later File.Move is a
        // rename within one volume.
        string text2 = Path.Combine(directoryName, Path.GetFileName(text) + Unscramble("¶ÖÁÃÛÉ§", "\tc\\Ï"));
        using (Stream stream = File.Open(text2, FileMode.Create))
        {
            data.CopyTo(stream);
            num = stream.Position;
        }
        DateTime? modified = entry.FileModificationDateTime;
        if (modified.HasValue)
        {
            // The write time is set on the temporary file before the move, and File.Move keeps it
            // on the final file.
            File.SetLastWriteTimeUtc(text2, entry.FileModificationDateTime.Value);
        }
        // Stays null when the target does not exist or its attributes could not be read; only a
        // true value triggers the read-only handling.
        bool? flag2 = null;
        if (File.Exists(text))
        {
            try
            {
                FileInfo fileInfo = new FileInfo(text);
                flag2 = fileInfo.IsReadOnly;
            }
            catch (Exception arg)
            {
                Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("³\u0085ficnHGA\u0016Z!?&0\u000E\0N\u0007\u0019âî¼÷ñÊÔ\u0094È¶¨¤²þ\u008A\u008AÓ", "") + text + Unscramble("QR", "") + $"{arg}"), 118);
            }
        }
        if (flag2 == true)
        {
            try
            {
                FileInfo fileInfo2 = new FileInfo(text);
                // The read-only flag is cleared first because File.Delete fails on a read-only
                // file.
                fileInfo2.IsReadOnly = false;
            }
            catch (Exception arg2)
            {
                Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("~:*5'*\u000C\u0003\u001DZåáü÷ÿÈÂÜÞàµ«´¸Î\u0085\u009F\u0094y'}a}WO\u0011WYf", "") + text + Unscramble("\u008C\u009D", "") + $"{arg2}"), 127);
            }
        }
        // File.Delete does nothing when the file is missing, so a brand new target goes straight
        // to the move.
        File.Delete(text);
        File.Move(text2, text);
        if (flag2 == true)
        {
            try
            {
                FileInfo fileInfo3 = new FileInfo(text);
                // The read-only flag is put back on the new content so the replacement keeps the
                // attribute the old file had; a failure here is only logged.
                fileInfo3.IsReadOnly = true;
            }
            catch (Exception arg3)
            {
                Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", "\u0019Ë\u000CrY") + text + Unscramble("o|", "") + $"{arg3}"), 139);
            }
        }
        // Returns the byte count from the copy into the temporary file, or -1 if nothing set it.
        return ____x_xx__x__xx_xxx_xx_x.__x__x______x__xx______x(num);
    }

    /// <summary>
    /// Turns each char back by XORing it with a value that starts at the sum of the key's first
    /// four chars and grows by 7 per position, taken modulo 255.
    /// </summary>
    private static string Unscramble(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // For example, if the first four key chars add up to 300, position 0 is XORed with 300
            // % 255 = 45 and position 1 with 307 % 255 = 52.
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    /// <summary>
    /// Deletes each entry's file that exists and skips missing ones; the first delete that throws
    /// ends the loop with earlier files already gone.
    /// </summary>
    public _xx___xxx_______x_x_x_xx _xxxx__x_x______x___xx_(_xx_x__x_xxx______xxx__x brain, HashSet<_xxx__x_x_xxx__x__xxx_x> entries)
    {
        foreach (_xxx__x_x_xxx__x__xxx_x item in entries)
        {
            string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(item);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    public _xx___xxx_______x_x_x_xx ___xx__xx_xxxx__x___x___(_xx_x__x_xxx______xxx__x brain)
    {
        // Removes the brain's whole root folder through the helper, with the flag set to true.
        _xxx__xxx_xx__xxx___xx_.___x_x__xxx__x_x__x__(_resolverFactory._x______xx__x_xxxx__xxx_(brain), true);
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Builds the cache file name from the id and picks one of two suffixes by the variant flag, so
    /// the two variants of one id live in separate files.
    /// </summary>
    private string CacheFileName(Guid id, bool variant)
    {
        return Unscramble("ª½·´\u008AÆ\u0086\u0091teme2", "") + $"{id}" + Unscramble("~", "") + (variant ? Unscramble("", "èS÷\u00AD´\u009DÐ^â¨\u00067ÓßhÇ\u0011") : Unscramble("äõÅ", ""));
    }

    /// <summary>
    /// Opens the cache file for this id and variant through OpenFile, with the same three outcomes.
    /// </summary>
    public _xxxx_xx__x_xx__x_x_x_ __x_xxx_xx_x_x_x_xx____(Guid id, bool variant)
    {
        string text2 = _paths._xxx__x_xx___x___x_x_xx(CacheFileName(id, variant));
        return OpenFile(text2);
    }

    /// <summary>
    /// Overwrites any earlier cache file for this id and variant.
    /// </summary>
    public ____x_xx__x__xx_xxx_xx_x _____x__x_x_x___x_xx_(Guid id, Stream data, bool variant)
    {
        string text = _paths._xxx__x_xx___x___x_x_xx(CacheFileName(id, variant));
        return WriteStreamToFile(data, text);
    }

    /// <summary>
    /// Deleting a missing cache file is a no-op.
    /// </summary>
    public void _x_xxx_x___x____x__xxx(Guid id, bool variant)
    {
        string text = _paths._xxx__x_xx___x___x_x_xx(CacheFileName(id, variant));
        if (File.Exists(text))
        {
            File.Delete(text);
        }
    }

    /// <summary>
    /// Unlike OpenFile, a missing cache file here gives a failure result instead of the absent
    /// result.
    /// </summary>
    public ____x_____x_x_x__xx___xx<DateTime> _xx_xxx_x_x___x_x_x____x(Guid id, bool variant)
    {
        string text = _paths._xxx__x_xx___x___x_x_xx(CacheFileName(id, variant));
        if (!File.Exists(text))
        {
            return __xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<DateTime>>.__xx_x____xx___xx_x__xx_(new string[] { Unscramble("", "e¬+&|[W8|\u0095,Q\u009Dö<") });
        }
        FileInfo fileInfo = new FileInfo(text);
        return ____x_____x_x_x__xx___xx<DateTime>._x____x_xx_xxx_x__xx__xx(fileInfo.LastWriteTimeUtc);
    }

    /// <summary>
    /// Writes a named file and keeps it only when more than 100 bytes were written.
    /// </summary>
    public ____x_xx__x__xx_xxx_xx_x ___xx_xx_xxx___xxx_x__xx(Stream data, string name)
    {
        string text = _paths.____xx_x______xxxxx_xx(name);
        Directory.CreateDirectory(Path.GetDirectoryName(text));
        long num = -1L;
        try
        {
            using (Stream stream = File.Open(text, FileMode.Create))
            {
                data.CopyTo(stream);
                num = stream.Position;
            }
            // A write of 100 bytes or fewer, for example 80, falls through, and the file is
            // deleted and a failure is returned.
            if (num > 100)
            {
                return ____x_xx__x__xx_xxx_xx_x.__x__x______x__xx______x(num);
            }
        }
        catch (Exception)
        {
        }
        if (File.Exists(text))
        {
            File.Delete(text);
        }
        // The failure result carries a null message list.
        return __xx_x_xxx_xx__x__xxxx<____x_xx__x__xx_xxx_xx_x>.__xx_x____xx___xx_x__xx_((List<string>)null);
    }

    public _xx___xxx_______x_x_x_xx ____x_xx_xx_x__x_____(string name)
    {
        string text = _paths.__x_xx___xx_x_xx_xx__x__(name);
        Directory.CreateDirectory(Path.GetDirectoryName(text));
        // Creates an empty file, or truncates an existing one to zero bytes, and closes the handle
        // at once.
        File.Create(text).Close();
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Both named-file readers share OpenFileInfo but ask _paths for different locations.
    /// </summary>
    public _xxxx_xx__x_xx__x_x_x_ _xx____x___x__x__xxx_xx_(string name)
    {
        string path = _paths.____xx_x______xxxxx_xx(name);
        return OpenFileInfo(new FileInfo(path));
    }

    public _xxxx_xx__x_xx__x_x_x_ ___x_xx____x____xx__x_x_(string name)
    {
        string path = _paths.__x_xx___xx_x_xx_xx__x__(name);
        return OpenFileInfo(new FileInfo(path));
    }

    /// <summary>
    /// Acts like OpenFile without its error handling: an open failure throws to the caller instead
    /// of becoming a failure result.
    /// </summary>
    private _xxxx_xx__x_xx__x_x_x_ OpenFileInfo(FileInfo fileInfo)
    {
        if (fileInfo.Exists)
        {
            return _xxxx_xx__x_xx__x_x_x_._x_xx__xxx_x___x_____xxx(File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), fileInfo.LastWriteTimeUtc);
        }
        return _xxxx_xx__x_xx__x_x_x_._xxxx_xx_xx_x_xx_x___();
    }

    /// <summary>
    /// Copies a file or a whole folder, whichever exists at the source; when neither exists it does
    /// nothing.
    /// </summary>
    public void __xx____xx___x__xx_xxx_x(string sourcePath, string destinationPath)
    {
        if (File.Exists(sourcePath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            // File.Copy without overwrite throws when the destination already exists.
            File.Copy(sourcePath, destinationPath);
        }
        else if (Directory.Exists(sourcePath))
        {
            _xxx__xxx_xx__xxx___xx_.___x__x_xx___xxxxxx__xxx(sourcePath, destinationPath, false, false, false);
        }
    }

    /// <summary>
    /// Moves a file or, when the source is not a file, a folder, retrying on IOException, which
    /// covers a briefly locked path.
    /// </summary>
    private static void MoveWithRetry(string sourcePath, string destinationPath)
    {
        bool flag = false;
        if (File.Exists(sourcePath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            flag = true;
        }
        // An existing destination file is deleted first because File.Move does not overwrite.
        if (flag && File.Exists(destinationPath))
        {
            File.Delete(destinationPath);
        }
        int num = 8;
        bool flag2 = false;
        int num2 = 0;
        // Up to 8 tries with a 500 ms pause after each IOException, about 4 seconds of waiting in
        // all; any other exception leaves the method at once.
        while (!flag2 && num2 < num)
        {
            num2++;
            try
            {
                if (flag)
                {
                    File.Move(sourcePath, destinationPath);
                }
                else
                {
                    Directory.Move(sourcePath, destinationPath);
                }
                flag2 = true;
            }
            catch (IOException)
            {
                System.Threading.Thread.Sleep(500);
            }
        }
        // After 8 failed tries one last try runs outside the catch, so its IOException reaches the
        // caller.
        if (!flag2)
        {
            if (flag)
            {
                File.Move(sourcePath, destinationPath);
            }
            else
            {
                Directory.Move(sourcePath, destinationPath);
            }
        }
    }

    /// <summary>
    /// Moves a file entry, or copies a folder entry, into the backup path for backupId; a missing
    /// source is logged and still returns success.
    /// </summary>
    public _xx___xxx_______x_x_x_xx _x____xx_xx_xx__xxx_x_x_(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, Guid backupId)
    {
        string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        string text = _paths._x_x__xxxxxx_x____x_xx_(entry, backupId);
        // These two types are handled as folders and are copied, so the original folder stays in
        // place.
        if (entry.Type == _xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____ || entry.Type == _xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)
        {
            if (Directory.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(text));
                _xxx__xxx_xx__xxx___xx_.___x__x_xx___xxxxxx__xxx(path, text, true, false, false);
            }
            else
            {
                Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("íÙÅÛ¦¸¼¨\u0098È\u009B\u0099Ýgi3nSI\\^X k60\u0004G\0\u001A\u0008£ïéñìÒ\u0083\u0094ë£½¸íþ\u009EÜ\u008E", "U6WÆ¢s|zå\u009F©"), path), 333);
            }
        }
        else if (File.Exists(path))
        {
            // Plain files are moved, not copied, so the original is gone after a backup.
            MoveWithRetry(path, text);
            if (entry.__x_x___x_x__x_x_x__xxx)
            {
                DirectoryInfo directoryInfo = Directory.GetParent(path);
                // Once the file has left it, a parent folder with that fixed name and no files is
                // removed; subfolders are not counted by GetFiles.
                if (directoryInfo.Name == _xxx__xxx_xx__xxx___xx_._xxxxxxx________x____x_x && directoryInfo.GetFiles().Length == 0)
                {
                    Directory.Delete(directoryInfo.FullName);
                }
            }
        }
        else
        {
            Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", "\u0010k¶U9Úoq6Ëq"), path), 348);
        }
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Builds a new entry for the backup's file and copies the backup into the entry's resolved
    /// path, leaving the backup file in place.
    /// </summary>
    public ____x_____x_x_x__xx___xx<_xxx__x_x_xxx__x__xxx_x> _xxx____xx__xxxxxx_x__(_xx_x__x_xxx______xxx__x brain, Guid thoughtId, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ sourceKind, Guid backupId, _xx__x_x_xx__x_x__xxx___ kind, string originalPath)
    {
        // Only two kinds are accepted; any other kind throws before any file work is done.
        if (kind != _xx__x_x_xx__x_x__xxx___._x_xxx_x_xxx___x__x__ && kind != _xx__x_x_xx__x_x__xxx___._x___x_xx_xx_xx_xxx___)
        {
            throw new Exception(Unscramble("sVP+#'z\u0013\r\u001C\u0002\u0012öî²øÔÓÏÖÔ®¯¿¬ÿ\u0092\u0094\u0084\u009E#lcwr\u0006YFZ1!jw", "\u0001ýæJÝe*_\u0097") + $"{kind}");
        }
        __xxx_xx__xx_xxxx_xx_x resolver = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain);
        string fileName = Path.GetFileName(originalPath);
        double length = 0.0;
        // The entry starts with length 0 and no modification time; both are filled from the copied
        // file below.
        _xxx__x_x_xxx__x__xxx_x entry = new _xxx__x_x_xxx__x__xxx_x(brain.__x_xxx__x_x_x_____x___, thoughtId, sourceKind, fileName, fileName, 0L, null, kind, length);
        // The id is set to backupId before the paths are resolved, so both the target path and the
        // backup path use it.
        entry.Id = backupId;
        string text = resolver.__xx_x__xx_____xxxx____(entry);
        string text2 = _paths._x_x__xxxxxx_x____x_xx_(entry, backupId);
        if (!File.Exists(text2))
        {
            Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", ""), text2), 373);
            return __xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<_xxx__x_x_xxx__x__xxx_x>>.__xx_x____xx___xx_x__xx_(new string[] { __xx_xx_x_x_xx__x___xx__.GetText(Unscramble("ÿ³º\u00A0¤ó¥\u009F\u0086\u0098b`bssPbAt)4=<2\u0004,\u0003\u0017\u0012ÒÿõèÊ", "È½\u0007-Ùb5\u0012"), 0, false) });
        }
        Directory.CreateDirectory(Path.GetDirectoryName(text));
        // File.Copy does not overwrite, so an existing file at the target path throws here.
        File.Copy(text2, text);
        FileInfo fileInfo = new FileInfo(text);
        entry.DataLength = fileInfo.Length;
        entry.FileModificationDateTime = fileInfo.LastWriteTimeUtc;
        return ____x_____x_x_x__xx___xx<_xxx__x_x_xxx__x__xxx_x>._x____x_xx_xxx_x__xx__xx(entry);
    }

    /// <summary>
    /// Puts a backup back at the entry's path: folder types are copied back, plain files are moved
    /// and so use up the backup.
    /// </summary>
    public _xx___xxx_______x_x_x_xx _xxx____xx__xxxxxx_x__(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, Guid backupId)
    {
        string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        string text = _paths._x_x__xxxxxx_x____x_xx_(entry, backupId);
        // The parent of the target is created first, so a restore works after the original folder
        // is gone.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if (entry.Type == _xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____ || entry.Type == _xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)
        {
            if (!Directory.Exists(text))
            {
                Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("ú¡©\u00A0º¨Ã\u0098\u0094\u008Bth|p<NCBKV(*t:\u0016\u001D\u0011\u0014\u0016èéýî\u0081ÎÝÙÐä¿\u00A0¸\u0093\u008FÔÕ\u00874v", "\u001A$\u008DíUík"), text), 403);
                return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new string[] { __xx_xx_x_x_xx__x___xx__.GetText(Unscramble("½ruag2b^EY\\. 15\u0016 \u0003:\u0017öÿúôÆîÝÙÐ\u0090¹³ª\u0088", "é\u009C£Î¨¦Îb®Ð;"), 0, false) });
            }
            _xxx__xxx_xx__xxx___xx_.___x__x_xx___xxxxxx__xxx(text, path, true, false, false);
        }
        else
        {
            if (!File.Exists(text))
            {
                Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("£\u0086\u0080\u009B\u0093p+`|SSAGYc'8+,\u000F\u0003\u0013[ãýäöýÍÁÖÔµè©¤²\u0089Ë\u0086\u008B`{g,=_\u001BO", "3\u00032x"), text), 412);
                return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new string[] { __xx_xx_x_x_xx__x___xx__.GetText(Unscramble("¢\u009C\u0087\u0093v%SmTFM]Q&$%\u0011,+\u0004\u0007\u0008ëç÷ÑìÊÁçÈ\u00A0»§", ",î-\u009FvB\u0018"), 0, false) });
            }
            // File.Move throws if a file already sits at the target path.
            File.Move(text, path);
        }
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Copies the entry's file or folder to the destination through __xx____xx___x__xx_xxx_x and
    /// returns success even when the source did not exist.
    /// </summary>
    public _xx___xxx_______x_x_x_xx _x___xx_xxxx______x_x_(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, string destinationPath)
    {
        string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        __xx____xx___x__xx_xxx_x(path, destinationPath);
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Moves the entry's file or folder out to the destination with the retry rules of
    /// MoveWithRetry.
    /// </summary>
    public _xx___xxx_______x_x_x_xx _x_xx__x_x_x___x_x__xxxx(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, string destinationPath)
    {
        MoveWithRetry(_resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry), destinationPath);
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Moves an outside file or folder into the entry's resolved path; an existing file there is
    /// replaced.
    /// </summary>
    public _xx___xxx_______x_x_x_xx __xxxxx___xxx_x_x_x__x(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, string sourcePath)
    {
        string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        MoveWithRetry(sourcePath, path);
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    public bool _xx_x___x__xxxxxx__xx(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry)
    {
        // Checks for a file only, so a folder at this path gives false.
        return File.Exists(_resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry));
    }

    public void ______x_xx_x_x__xx_xxx_(_xx_x__x_xxx______xxx__x brain, Guid thoughtId)
    {
        // Removes the thought's folder through the helper, with the flag set to true.
        _xxx__xxx_xx__xxx___xx_.___x_x__xxx__x_x__x__(_resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain)._x__xx_x_xxxx___x__xx__x(thoughtId), true);
    }

    public void _x___x____x_x_x__xx_x_x(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, string newName)
    {
        string path = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        string directoryName = Path.GetDirectoryName(path);
        // Renames within the same folder, and File.Move throws if a file named newName already
        // exists there.
        File.Move(path, Path.Combine(directoryName, newName));
    }

    public void _x__xxxxxxxxx__xx__x_(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry, string newName)
    {
        string a = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry);
        string directoryName = Path.GetDirectoryName(a);
        string text = Path.Combine(directoryName, newName);
        // Directory.Move throws when source and destination are the same, so an unchanged name is
        // skipped.
        if (a != text)
        {
            Directory.Move(a, Path.Combine(directoryName, newName));
        }
    }

    public _xx___xxx_______x_x_x_xx _x___xx_xxxxxx_x_xx__x_x(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry)
    {
        // Creates the folder for a folder-type entry, along with any missing parents.
        Directory.CreateDirectory(_resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain).__xx_x__xx_____xxxx____(entry));
        return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
    }

    /// <summary>
    /// Moves a nested folder under the thought's folder up one level, only when the nested one
    /// exists and the target one does not.
    /// </summary>
    public void __x_x__x__x__xx__x_xx(_xx_x__x_xxx______xxx__x brain, _xxx__x_x_xxx__x__xxx_x entry)
    {
        string text = _resolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain)._x__xx_x_xxxx___x__xx__x(entry.SourceId);
        string text2 = Path.Combine(text, Unscramble("", "Ù¿\u008E9`«!j"), _xxx__xxx_xx__xxx___xx_._xxxxxxx________x____x_x);
        string text3 = Path.Combine(text, _xxx__xxx_xx__xxx___xx_._xxxxxxx________x____x_x);
        // An existing target stops the move, so a folder that was already moved up is never
        // overwritten.
        if (!Directory.Exists(text2) || Directory.Exists(text3))
        {
            return;
        }
        try
        {
            Directory.Move(text2, text3);
        }
        catch (Exception ex)
        {
            // A failed move is logged with both paths and the error message and is not thrown.
            Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("", "7\u0080h#ÉO·.p\"Ï"), text2, text3, ex.Message), 509);
        }
    }

    /// <summary>
    /// This static initializer calls Unscramble, which needs no other static state, so Logger is
    /// ready before any instance method logs.
    /// </summary>
    private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Unscramble("<\u0007\u0013?öêû÷\u008EäÁÇÙí\u008E°¬¾È¤\u0099\u008Boo|}qRL@R-'~\u00117\t\t \u0003òüêûÞËÙ×û¬¨¬\u0086¨\u008C\u0098\u0094", "öM£\u0080\u0083ùc.Î"));
}
