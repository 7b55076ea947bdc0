/*
 * Maps a store id and a folder kind to paths under a per-store root supplied by the path provider,
 * then does file work there: text readers and writers, raw streams, a zip output stream, existence
 * and size checks, line counts, moves, copies, deletes and a free-space check. Per-file operations
 * resolve their paths through GetFilePath, which builds on GetFolderPath, so the
 * folder-to-subfolder mapping decides where all data lands. The text writer, write streams, moves
 * and copies create missing parent directories first, while readers and the zip stream do not. The
 * icon and attachment helpers build on the raw stream method, and the attachment helper joins
 * numbered chunk files into one target.
 */
using ICSharpCode.SharpZipLib.Zip;
using WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;

/// <summary>
///     How the SyncDataStore support Files access
/// </summary>
public class _x_xxxxxxxx__xx____x_x : ISyncDataStore
{
    /// <summary>
    /// The five subfolder names used by GetFolderPath, computed once when the type is initialized.
    /// </summary>
    public static readonly string ____xxx__xxx__x__x_x__x = Unscramble("\u009E", "\u0097ðÛn\u0083³\r\u0096EÙÐ¾_¡");
    public static readonly string _x__xxxxxxx_x_x__x__x__x = Unscramble("Ó", "þ\u0087\rí\u0083/2G@<,");
    public static readonly string __x___xx__x__xxx__x_x___ = Unscramble("À", "Å\u008AFöä{ÄPg");
    public static readonly string _xx___x______x_x___x__x = Unscramble("8", "\u0090c\u0088ô4WDHýéÚÄÒ!");
    public static readonly string _xx__x_x_xxx__xxxx___xxx = Unscramble("\u00A0", ">ÀÅ,ÕË\u0099vÖ");
    /// <summary>
    /// Supplies the root directory for each store id; every path in this class starts from it.
    /// </summary>
    private ___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_ _pathProvider;

    /// <summary>
    /// Used here only to measure free disk space.
    /// </summary>
    private INativeCoreUtilities _nativeUtilities;

    public _x_xxxxxxxx__xx____x_x(___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_ pathProvider, INativeCoreUtilities nativeUtilities)
    {
        _pathProvider = pathProvider;
        _nativeUtilities = nativeUtilities;
    }

    /// <summary>
    ///     Get a zip stream for write result
    /// </summary>
    public ZipOutputStream __xxxx_x_xx_xxx_xxxx__(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder)
    {
        // Start
        var path = GetFolderPath(storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.____xxx_____x_xxxx_xx__x);

        // execute
        switch (folder)
        {
            // Only these two folder kinds have a zip file name, and the file sits directly in the
            // store root rather than in that folder's subfolder.
            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx:
                path = System.IO.Path.Combine(path, ___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x_x_xx__xxx__xxx__x__x);
                break;

            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxxxx_____xxx__xxxx__:
                path = System.IO.Path.Combine(path, ___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._______xxx___xxxx____x);
                break;

            default:
                // Any other folder kind has no zip file name, so it is rejected.
                throw new ArgumentException($"{Unscramble("\u0097§µ¯®\u0080\u008F\u0087\u009Ff)tvjDxJJ$ro", "")}{folder}");
        }

        // Create zip stream
        var fileStream = System.IO.File.Create(path);
        // File.Create above truncates an existing archive, and it fails if the store root does not
        // exist, because no directory is created here.
        var zipStream = new ZipOutputStream(fileStream);
        // SharpZipLib levels run from 0 to 9, so 6 is a middle setting that trades some speed for
        // size. The caller owns the returned stream and must dispose it to finish the archive and
        // close the file.
        zipStream.SetLevel(6);

        return zipStream;
    }

    /// <summary>
    /// Combines the store root with the subfolder for the kind; the root kind has no subfolder and
    /// returns the root itself. For example, root "R" with a kind mapped to name N gives "R/N".
    /// </summary>
    private string GetFolderPath(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder)
    {
        var rootPath = _pathProvider._____x_x__xxxxxx____(storeId);

        string? subFolder;

        switch (folder)
        {
            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx___x_x_xxx_x__xxx__:
                subFolder = _xx__x_x_xxx__xxxx___xxx;
                break;

            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx:
                subFolder = ____xxx__xxx__x__x_x__x;
                break;

            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxxxx_____xxx__xxxx__:
                subFolder = _x__xxxxxxx_x_x__x__x__x;
                break;

            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx._xxxx_xx_x_xxx_x_x_x_:
                subFolder = __x___xx__x__xxx__x_x___;
                break;

            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx._xx____x_x_xxxx__x_x:
                subFolder = _xx___x______x_x___x__x;
                break;

            case __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.____xxx_____x_xxxx_xx__x:
                subFolder = null;
                break;

            default:
                // Folder kinds without a mapping throw instead of falling back to the root.
                throw new Exception($"{Unscramble("", "ÃtàÁÂ8ñ")}{folder}");
        }

        if (subFolder != null)
        {
            var folderPath = System.IO.Path.Combine(rootPath, subFolder);
            return folderPath;
        }

        return rootPath;
    }

    /// <summary>
    /// The file name is combined as given, so it may contain its own subdirectories.
    /// </summary>
    private string GetFilePath(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName)
    {
        return System.IO.Path.Combine(GetFolderPath(storeId, folder), fileName);
    }

    /// <summary>
    ///     Get a text reader
    /// </summary>
    public StreamReader __x_xx_xxx___x_x_x_____x(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName)
    {
        // Opens an existing file only; a missing file throws. The shared encoding must match the
        // one the text writer uses.
        return new StreamReader(GetFilePath(storeId, folder, fileName), _xxx_x_xx___xxx__x______.__xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__);
    }

    /// <summary>
    ///     Get a text writer
    /// </summary>
    public StreamWriter _xxxx___x_xx___x_xxx_(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName)
    {
        var path = GetFilePath(storeId, folder, fileName);
        // Creates any missing directories, including subdirectories carried in the file name.
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path)!);
        // Append mode keeps existing text and adds new text after it.
        return new StreamWriter(path, true, _xxx_x_xx___xxx__x______.__xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__);
    }

    /// <summary>
    ///     Open a data stream
    /// </summary>
    public System.IO.Stream _x_xx____x_x_xxxxxx__(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName, System.IO.FileAccess access, long offset, long length)
    {
        var path = GetFilePath(storeId, folder, fileName);
        // Only Read and Write are accepted; ReadWrite falls through to the final throw.
        if (access == System.IO.FileAccess.Read)
        {
            System.IO.Stream readStream = new System.IO.FileStream(path, System.IO.FileMode.Open, access);
            // A positive offset seeks before the stream is returned, and zero or negative leaves
            // it at the start.
            if (offset > 0)
                readStream.Position = offset;

            return readStream;
        }

        if (access == System.IO.FileAccess.Write)
        {
            // Writes always start at position 0, so a positive offset is refused.
            if (offset > 0)
                throw new ArgumentException(Unscramble("Fnbp]@ITKLh\u001A&2\u0016\u000CP\u0016\u0010á¬üüÇÛÊÂî°ª\u00A0\u00ADÀ\u0086\u009C\u0090Üjdf9CHCE]7#34:H", "XÜ\u001D\u00ADÂdíÛ"));

            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path)!);
            // OpenOrCreate does not truncate, so the written bytes overwrite an existing file in
            // place from the start.
            System.IO.Stream writeStream = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, access);
            return writeStream;
        }

        throw new ArgumentException(Unscramble("\u000B\u001D\u0017çÈóôûÖß\u0093×´»»ö¿\u0081Ë\u00A0\u009C`l/yo\u0004|@P4\"", "ÆWæhÅZÓÌ<"));
    }

    /// <summary>
    ///     Check file presence
    /// </summary>
    public bool _xx_xxxxxxx____xxx__x__(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName)
    {
        // Returns false rather than throwing when the file or its folder is absent.
        return System.IO.File.Exists(GetFilePath(storeId, folder, fileName));
    }

    /// <summary>
    ///     Get the size of a file
    /// </summary>
    public long _______x__xx___x_xx___(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName)
    {
        // Reading Length throws if the file does not exist.
        var fileInfo = new System.IO.FileInfo(GetFilePath(storeId, folder, fileName));
        return fileInfo.Length;
    }

    /// <summary>
    ///     Return the number of lines in the text file
    /// </summary>
    public int __xxxx__xxxx_x__x_xx_xxx(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName)
    {
        // Counts '\n' characters, so a last line without a trailing newline is not counted. For
        // example, "a\nb" gives 1, "a\nb\n" gives 2, and an empty file gives 0.
        using var reader= __x_xx_xxx___x_x_x_____x(storeId, folder, fileName);
        var lineCount = CountOccurrences('\n', reader);
        return lineCount;
    }

    /// <summary>
    ///     Internal count occurences method
    /// </summary>
    private int CountOccurrences(char searched, StreamReader reader)
    {
        // Number of lines
        var count = 0;
        // Holds the decoded character as an int so that the -1 end-of-stream value can be told
        // apart from real characters.
        int current;

        // Parse
        while ((current = reader.Read()) != -1)
        {
            // Count char
            if (current == searched)
                count++;
        }

        return count;
    }

    /// <summary>
    ///     Clear all the content
    /// </summary>
    public void _x_____xxx__xxxxx____xxx(Guid storeId)
    {
        // Deletes the whole store root recursively, including every subfolder, and does nothing if
        // it is absent.
        var rootPath = GetFolderPath(storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.____xxx_____x_xxxx_xx__x);
        if (System.IO.Directory.Exists(rootPath))
            System.IO.Directory.Delete(rootPath, true);
    }

    /// <summary>
    ///     Get the length of the snapshots path
    /// </summary>
    public int _xxx_____xxx_x_xxx__x_()
    {
        // Uses Guid.Empty as the store id, so the result matches other stores only if the
        // provider's root length does not vary with the id.
        var length = GetFolderPath(Guid.Empty, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxxxx_____xxx__xxxx__).Length;
        return length;
    }

    /// <summary>
    ///     Create a directory
    /// </summary>
    public void _x__x_xx_x_x_x__xxx_(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string directoryName)
    {
        // CreateDirectory also creates missing parents and does nothing if the directory already
        // exists.
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(GetFolderPath(storeId, folder), directoryName));
    }

    /// <summary>
    ///     Check that the store has enough space for the given size
    /// </summary>
    public void _xxxx_____xxxxxx_xx_xx(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, long requiredSize)
    {
        var rootPath = _pathProvider._____x_x__xxxxxx____(storeId);
        // Free space is measured for the store root path.
        var availableSize = _nativeUtilities.GetFreeSpace(rootPath);

        // A shortfall throws with the root path and the required size; enough space returns
        // without effect.
        if (availableSize < requiredSize)
            throw new __x____xxxx_x_xxxxxx__xx(rootPath, requiredSize);
    }

    /// <summary>
    ///     Clear the content of a snapshot
    /// </summary>
    public void _xxx_xxxx____xxxx_x_x_(Guid storeId)
    {
        // Clears the folder kind that GetFolderPath maps to its first subfolder name.
        ____x__x_x_xxxx____xx(storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx.__xxx___x_x_xxx_x__xxx__);
    }

    /// <summary>
    ///     Clear the content of any folder
    /// </summary>
    public void ____x__x_x_xxxx____xx(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder)
    {
        var folderPath = GetFolderPath(storeId, folder);
        // Removes only this folder's subtree, recursively, and does nothing if it is absent.
        if (System.IO.Directory.Exists(folderPath)) System.IO.Directory.Delete(folderPath, true);
    }

    /// <summary>
    ///     Move a file
    /// </summary>
    public void ____x_x_x__xx_x_x__x___(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx sourceFolder, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx destinationFolder, string fileName)
    {
        var sourcePath = GetFilePath(storeId, sourceFolder, fileName);
        var destinationPath = GetFilePath(storeId, destinationFolder, fileName);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationPath)!);

        // A move is tried only when the source's state is Ready; in any other state the file is
        // copied and the source stays in place.
        if (_xxx__x_xx____x__x___xxx._xx__x__xx_xxx_xxx_x__(sourcePath) == __x__xx__x_xxxxxx_xx__x.____x__x____xx_x_xxx_x__.Ready)
        {
            try
            {
                System.IO.File.Move(sourcePath, destinationPath);
            }
            catch (Exception)
            {
                // If the move fails for any reason, a copy is made instead and the source is kept.
                System.IO.File.Copy(sourcePath, destinationPath);
            }
        }
        else
        {
            System.IO.File.Copy(sourcePath, destinationPath);
        }
    }

    /// <summary>
    ///     Copy a file
    /// </summary>
    public void __x___xxx_________x_x_x_(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx sourceFolder, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx destinationFolder, string fileName)
    {
        var sourcePath = GetFilePath(storeId, sourceFolder, fileName);
        var destinationPath = GetFilePath(storeId, destinationFolder, fileName);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationPath)!);
        // File.Copy without overwrite throws if the destination already exists.
        System.IO.File.Copy(sourcePath, destinationPath);
    }

    /// <summary>
    ///     Rename a file
    /// </summary>
    public void _xxxxx_xx_x___x_____x_x(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName, string destinationPath)
    {
        // The destination is used as given, not resolved against the store root.
        var sourcePath = GetFilePath(storeId, folder, fileName);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationPath)!);
        System.IO.File.Move(sourcePath, destinationPath);
    }

    /// <summary>
    ///     Copy a file
    /// </summary>
    public void __x_x____x___x__x_____(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName, string destinationPath)
    {
        var sourcePath = GetFilePath(storeId, folder, fileName);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationPath)!);
        System.IO.File.Copy(sourcePath, destinationPath);
    }

    /// <summary>
    /// XORs each character with (seed + 7 * i) mod 255, where the seed is the sum of the key's
    /// first four characters. Applying it again with the same key restores the input.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    /// <summary>
    ///     Move all the folders of a snapshot to an other snapshot
    /// </summary>
    public void _xxxx_xxx_xx__x__x_x_x_x(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx sourceFolder, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx destinationFolder)
    {
        var sourceRoot = GetFolderPath(storeId, sourceFolder);
        var destinationRoot = GetFolderPath(storeId, destinationFolder);

        // Moves only the immediate subdirectories; files lying directly in the source folder stay
        // behind.
        foreach (var sourceDirectory in System.IO.Directory.GetDirectories(sourceRoot))
        {
            // Get infos
            var directoryName = sourceDirectory.Substring(sourceRoot.Length + 1);
            // The name is found by cutting the root and one separator off the full path, so
            // "R/a/x" under root "R/a" gives "x". Directory.Move throws if the target already
            // exists.
            var destinationDirectory = System.IO.Path.Combine(destinationRoot, directoryName);

            // Move source folder in destination folder
            System.IO.Directory.Move(sourceDirectory, destinationDirectory);
        }
    }
    
    /// <summary>
    ///     Return the snapshot main path
    /// </summary>
    public string _____xxx_x____xxxx_x__x(Guid storeId)
    {
        // Returns the folder path without checking that it exists.
        return GetFolderPath(storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx._xxxx_xx_x_xxx_x_x_x_);
    }

    /// <summary>
    ///     Return the models main path
    /// </summary>
    public string ____x___x_xxx_x__x__x(Guid storeId)
    {
        return GetFolderPath(storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx._xx____x_x_xxxx__x_x);
    }

    /// <summary>
    ///     Write icon in the file system
    /// </summary>
    public async Task ___x______x_x_x____xx___(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName, System.IO.Stream source, int size)
    {
        using System.IO.Stream target = _x_xx____x_x_xxxxxx__(storeId, folder, fileName + ChangeLog.ICONS_EXTENSION + ChangeLog.SIZE_SEP + size, System.IO.FileAccess.Write, 0, 0);
        // The target name is the file name plus the icon extension, a separator and the size.
        // Writing goes through the write stream at offset 0.
        await source.CopyToAsync(target);
    }

    /// <summary>
    ///     Write attachment in the file system
    /// </summary>
    public async Task<long> _x_xxxx_x_x___xx___xx_(Guid storeId, __x__xx__x_xxxxxx_xx__x.___xx_xxx_xx_xxx__x___xx folder, string fileName, int chunkCount)
    {
        using System.IO.Stream target = _x_xx____x_x_xxxxxx__(storeId, folder, fileName, System.IO.FileAccess.Write, 0, 0);

        // Chunks are named from the file name, a fixed suffix and an index from 0 to chunkCount -
        // 1, and are appended in index order. They are left on disk afterwards.
        for (var index = 0; index < chunkCount; index++)
        {
            // Open tempo
            using (System.IO.Stream chunk = _x_xx____x_x_xxxxxx__(storeId, folder, fileName + Unscramble("(n|nLBo", "v¼\u000FÃE") + index, System.IO.FileAccess.Read, 0, 0))
            {
                // Each chunk is read from its start and appended where the previous chunk ended.
                await chunk.CopyToAsync(target);
            }
        }

        // Done
        return target.Length;
    }
}
