/*
 * Stores each brain's sync data on disk under the folder the path provider returns for that brain,
 * with fixed subfolders for temporary, incoming, outgoing, backup and staging content. Every file
 * operation resolves its location through GetFolderPath and GetFilePath, so the folder kind
 * decides the subfolder, and Root means the brain folder itself. Most writing and moving methods
 * create the target directory first, while readers expect the file to exist. Chunked transfers
 * write each chunk to its own file named from the file name, a decoded suffix and the chunk index,
 * and CombineChunksAsync then joins chunks 0 to count-1 in that order into one file.
 */
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Core.Storage;
using WelreLio.Core.Common.Native;
using WelreLio.Core.Common.Attributes;
using WelreLio.Core.FileHandling;
using WelreLio.Core.FileSystem.Locking;

namespace WelreLio.Core.FileHandling;

public class FileSyncDataStore : ISyncDataStore
{
    private WelreLio.Core.Storage.BrainPathProvider _pathProvider;

    private INativeCoreUtilities _nativeUtilities;

    public FileSyncDataStore(WelreLio.Core.Storage.BrainPathProvider pathProvider, INativeCoreUtilities nativeUtilities)
    {
        _pathProvider = pathProvider;
        _nativeUtilities = nativeUtilities;
    }

    /// <summary>
    /// Creates the incoming or outgoing zip package directly in the brain root folder, not in a
    /// subfolder; any other kind throws ArgumentException. File.Create overwrites an existing
    /// package, and the root folder is not created here, so it must already exist. The caller owns
    /// the returned stream and must finish or dispose it so the zip's central directory is written.
    /// </summary>
    public ZipOutputStream CreatePackageStream(Guid brainId, WelreLio.Core.Sync.FolderKind folderKind)
    {
        string zipPath = GetFolderPath(brainId, Sync.FolderKind.Root);
        switch (folderKind)
        {
            case Sync.FolderKind.Incoming:
                zipPath = Path.Combine(zipPath, Storage.StorageFileNames.IncomingPackage);
                break;
            case Sync.FolderKind.Outgoing:
                zipPath = Path.Combine(zipPath, Storage.StorageFileNames.OutgoingPackage);
                break;
            default:
                throw new ArgumentException(DecodeString("4\u0006\n\u000E\ráèæüÄ\u0087ÊÔÈ¢\u009E¨¨ºÜÍ", "¤qÇ\u0083\u0004") + $"{folderKind}");
        }

        ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(zipPath));
        // Level 6 on SharpZipLib's 0 to 9 scale, where 9 gives the strongest compression.
        zipOutputStream.SetLevel(6);
        return zipOutputStream;
    }

    /// <summary>
    /// Adds the first four key characters into one 16-bit value c, wrapping if the sum exceeds a
    /// char, then XORs each character at index i with (c + 7i) mod 255. For example, if the key
    /// characters add up to 100, the characters at index 0, 1 and 2 are XORed with 100, 107 and
    /// 114. The key needs at least four characters.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] +
                        key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }

    /// <summary>
    /// Root returns the brain folder unchanged; every other known kind appends its fixed subfolder
    /// name, and an unknown kind throws a plain Exception.
    /// </summary>
    private string GetFolderPath(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind)
    {
        string text = _pathProvider.GetBrainFolder(brainId);
        string text2;
        switch (folderKind)
        {
            case Sync.FolderKind.Temporary:
                text2 = TemporaryFolderName;
                break;
            case Sync.FolderKind.Incoming:
                text2 = IncomingFolderName;
                break;
            case Sync.FolderKind.Outgoing:
                text2 = OutgoingFolderName;
                break;
            case Sync.FolderKind.Backup:
                text2 = BackupFolderName;
                break;
            case Sync.FolderKind.Staging:
                text2 = StagingFolderName;
                break;
            case Sync.FolderKind.Root:
                text2 = null;
                break;
            default:
                throw new Exception(DecodeString("®moihzEYQ_b-9%;\u0006\u0018\u001C\u0008ø¨ûïíÁ\u008B", "") +
                    $"{folderKind}");
        }

        if (text2 != null)
        {
            return Path.Combine(text, text2);
        }

        return text;
    }

    private string GetFilePath(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName)
    {
        return Path.Combine(GetFolderPath(brainId, folderKind), fileName);
    }

    /// <summary>
    /// Opens an existing file for reading with the application's default encoding; a missing file
    /// throws FileNotFoundException.
    /// </summary>
    public StreamReader OpenTextReader(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName)
    {
        return new StreamReader(GetFilePath(brainId, folderKind,
            fileName),
            Encodings.AppEncodings.Default);
    }

    /// <summary>
    /// Opens in append mode, so existing content is kept and new text goes at the end; the folder
    /// is created first, so a new brain or kind works on first use.
    /// </summary>
    public StreamWriter OpenTextWriter(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName)
    {
        string text = GetFilePath(brainId, folderKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(text));
        return new StreamWriter(text, append: true,
            Encodings.AppEncodings.Default);
    }

    /// <summary>
    /// Read opens an existing file and seeks to offset when it is positive. Write creates the
    /// folder and opens the file without truncating it, starting at position 0, and rejects a
    /// positive offset. Any other access value, including ReadWrite, throws.
    /// </summary>
    public Stream OpenStream(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName, FileAccess access,
        long offset, long length)
    {
        string path = GetFilePath(brainId, folderKind, fileName);
        if (access == FileAccess.Read)
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, access);
            if (offset > 0)
            {
                fileStream.Position = offset;
            }

            return fileStream;
        }

        if (access == FileAccess.Write)
        {
            if (offset > 0)
            {
                throw new ArgumentException(DecodeString("", ""));
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new FileStream(path, FileMode.OpenOrCreate, access);
        }

        throw new ArgumentException(DecodeString("", ""));
    }

    public bool FileExists(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName)
    {
        return File.Exists(GetFilePath(brainId, folderKind,
            fileName));
    }

    public long GetFileLength(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName)
    {
        FileInfo fileInfo = new FileInfo(GetFilePath(brainId, folderKind,
            fileName));
        return fileInfo.Length;
    }

    /// <summary>
    /// Counts '\n' characters, so a last line without a trailing newline is not counted: "a\nb"
    /// gives 1, and an empty file gives 0.
    /// </summary>
    public int CountLines(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName)
    {
        using StreamReader streamReader = OpenTextReader(brainId, folderKind,
            fileName);
        return CountCharacter('\n', streamReader);
    }

    private int CountCharacter(char character, StreamReader reader)
    {
        int num = 0;
        int num2;
        while ((num2 = reader.Read()) != -1)
        {
            if (num2 == character)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Deletes the whole brain folder with all its subfolders; does nothing when it is absent.
    /// </summary>
    public void DeleteBrainData(Guid brainId)
    {
        string path = GetFolderPath(brainId,
            Sync.FolderKind.Root);
        if (Directory.Exists(path))
        {
            Directory.Delete(path, recursive: true);
        }
    }

    /// <summary>
    /// Measured for Guid.Empty, so the result is the length of the path the provider returns for
    /// that id with the outgoing subfolder added.
    /// </summary>
    public int GetBasePathLength()
    {
        string path = GetFolderPath(Guid.Empty,
            Sync.FolderKind.Outgoing);
        return path.Length;
    }

    public void CreateSubfolder(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string subfolderName)
    {
        Directory.CreateDirectory(Path.Combine(GetFolderPath(brainId, folderKind),
            subfolderName));
    }

    public void EnsureFreeSpace(Guid brainId, WelreLio.Core.Sync.FolderKind folderKind, long requiredBytes)
    {
        // Free space is checked at the brain folder, whatever kind is passed; a value equal to
        // requiredBytes passes.
        string filePath = _pathProvider.GetBrainFolder(brainId);
        if (_nativeUtilities.GetAvailableFreeSpace(filePath) < requiredBytes)
        {
            throw new InsufficientDiskSpaceException(filePath, requiredBytes);
        }
    }

    /// <summary>
    /// Removes the temporary folder itself, not only its contents; methods that create directories
    /// rebuild it on the next write.
    /// </summary>
    public void ClearTemporary(Guid brainId)
    {
        DeleteFolder(brainId,
            Sync.FolderKind.Temporary);
    }

    public void DeleteFolder(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind)
    {
        string path = GetFolderPath(brainId, folderKind);
        if (Directory.Exists(path))
        {
            Directory.Delete(path, recursive: true);
        }
    }

    public void MoveFile(Guid brainId,
        WelreLio.Core.Sync.FolderKind sourceKind, WelreLio.Core.Sync.FolderKind targetKind,
        string fileName)
    {
        string path = GetFilePath(brainId, sourceKind, fileName);
        string text = GetFilePath(brainId, targetKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(text));
        // Moves only when the lock checker reports the source as Ready. Otherwise, or when the
        // move throws, the file is copied and the source stays in place. File.Copy does not
        // overwrite, so an existing target throws.
        if (FileLockChecker.GetFileState(path) == WelreLio.Core.Sync.FileLockState.Ready)
        {
            try
            {
                File.Move(path, text);
            }
            catch (Exception)
            {
                File.Copy(path, text);
            }
        }
        else
        {
            File.Copy(path, text);
        }
    }

    public void CopyFile(Guid brainId,
        WelreLio.Core.Sync.FolderKind sourceKind, WelreLio.Core.Sync.FolderKind targetKind,
        string fileName)
    {
        string path = GetFilePath(brainId, sourceKind, fileName);
        string text = GetFilePath(brainId, targetKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(text));
        // No overwrite: copying onto an existing target file throws.
        File.Copy(path, text);
    }

    /// <summary>
    /// destinationPath is a full path outside the brain's folder scheme; its directory is created,
    /// and an existing destination file makes File.Move throw.
    /// </summary>
    public void MoveFileTo(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName, string destinationPath)
    {
        string path = GetFilePath(brainId, folderKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
        File.Move(path, destinationPath);
    }

    public void CopyFileTo(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName, string destinationPath)
    {
        string path = GetFilePath(brainId, folderKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
        File.Copy(path, destinationPath);
    }

    /// <summary>
    /// Moves only the top-level subfolders; files lying directly in the source folder stay. The
    /// target folder is not created here and must exist, and a subfolder that already exists in the
    /// target makes Directory.Move throw.
    /// </summary>
    public void MoveSubfolders(Guid brainId,
        WelreLio.Core.Sync.FolderKind sourceKind, WelreLio.Core.Sync.FolderKind targetKind)
    {
        string text = GetFolderPath(brainId, sourceKind);
        string path = GetFolderPath(brainId, targetKind);
        string[] directories = Directory.GetDirectories(text);
        foreach (string text2 in directories)
        {
            // Strips the source path and one separator to get the child's name: source "/b/in"
            // with child "/b/in/x" gives "x".
            string path2 = text2.Substring(text.Length + 1);
            string text3 = Path.Combine(path, path2);
            Directory.Move(text2, text3);
        }
    }

    public string GetBackupFolderPath(Guid brainId)
    {
        return GetFolderPath(brainId,
            Sync.FolderKind.Backup);
    }

    public string GetStagingFolderPath(Guid brainId)
    {
        return GetFolderPath(brainId,
            Sync.FolderKind.Staging);
    }

    /// <summary>
    /// Writes one chunk to its own file, named from fileName, a decoded suffix and chunkIndex,
    /// copying all of source. The stream is disposed even when the copy fails.
    /// </summary>
    public async Task WriteChunkAsync(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName, Stream source,
        int chunkIndex)
    {
        Stream stream =
            OpenStream(brainId, folderKind, fileName + DecodeString("h.<.\u000C\u0002/", "") + chunkIndex,
                FileAccess.Write, 0L, 0L);
        try
        {
            await source.CopyToAsync(stream);
        }
        finally
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }

    /// <summary>
    /// Opens the target for writing, then appends chunk files 0 to chunkCount-1 in index order and
    /// returns the target length. A chunkCount of 0 only opens the target. Chunk files are left on
    /// disk afterwards.
    /// </summary>
    public async Task<long> CombineChunksAsync(Guid brainId,
        WelreLio.Core.Sync.FolderKind folderKind, string fileName, int chunkCount)
    {
        Stream targetStream =
            OpenStream(brainId, folderKind, fileName,
                FileAccess.Write, 0L, 0L);
        try
        {
            int chunkIndex = 0;
            while (chunkIndex < chunkCount)
            {
                // Each chunk stream is disposed before the next opens, so one chunk file is open
                // at a time.
                using (Stream chunkStream = OpenStream(brainId,
                    folderKind,
                    fileName + DecodeString("", "") + chunkIndex, FileAccess.Read, 0L, 0L))
                {
                    await chunkStream.CopyToAsync(targetStream);
                }

                chunkIndex++;
            }

            return targetStream.Length;
        }
        finally
        {
            if (targetStream != null)
            {
                targetStream.Dispose();
            }
        }
    }

    /// <summary>
    /// Folder names are decoded once, when the type is initialized, and shared by every instance.
    /// </summary>
    private static readonly string IncomingFolderName = DecodeString("^", "");

    private static readonly string OutgoingFolderName = DecodeString("Ä", "ï(\u001DaYê¦");

    private static readonly string BackupFolderName = DecodeString("ª", "");

    private static readonly string StagingFolderName = DecodeString("\u008D", "\u0088¤÷\u009Fí^Ær¤");

    private static readonly string TemporaryFolderName = DecodeString("u", "¹òX ¦\u00A0H");
}
