/*
 * Maps a brain id and a storage area to folders and files on the local disk, and exposes file
 * operations on them: reading, appending, ranged streams, zip output, moves, copies, deletion,
 * free-space checks and chunked writes. Every path is built the same way: GetFolder takes the
 * brain's folder from _brainFolders and appends the subfolder name tied to the area, and
 * GetFilePath appends the caller's relative path. Chunked uploads need two steps in order:
 * WriteChunkAsync writes each numbered chunk file, then CombineChunksAsync joins chunks 0 to
 * chunkCount-1 into the target file. A property attribute with two flags is declared beside the
 * store.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___
{
    public class LocalSyncDataStore : ISyncDataStore
    {
        /// <summary>
        /// Supplies the per-brain base folder; GetFolder and EnsureFreeSpace start every path from
        /// it.
        /// </summary>
        private WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ _brainFolders;

        /// <summary>
        /// Used only by EnsureFreeSpace to ask for the free bytes on the volume holding a brain
        /// folder.
        /// </summary>
        private INativeCoreUtilities _nativeUtilities;

        public LocalSyncDataStore(WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ brainFolders, INativeCoreUtilities nativeUtilities)
        {
            _brainFolders = brainFolders;
            _nativeUtilities = nativeUtilities;
        }

        /// <summary>
        /// The zip file sits directly in the brain folder, not in an area subfolder, and its file
        /// name depends on the area; only the two areas matched below are accepted. File.Create
        /// overwrites any existing file but makes no directories, so the brain folder must already
        /// exist. The caller owns the returned stream and must dispose it to finish the archive.
        /// SetLevel(6) picks a middle compression level on SharpZipLib's 0–9 scale.
        /// </summary>
        public ICSharpCode.SharpZipLib.Zip.ZipOutputStream CreateZipOutputStream(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area)
        {
            string path = GetFolder(brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____xxxx___xxxxxx_x____);
            switch (area)
            {
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.______xx______xx_xxxxxx:
                    path = Path.Combine(path, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx.__xx_____xx__x__xx___x__);
                    break;
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.__xx_xx_xxx_xxxx_xx_x_:
                    path = Path.Combine(path, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx.___xx_xx_xx____x___x_xxx);
                    break;
                // Any other area is rejected before a file is created.
                default:
                    throw new ArgumentException(DecodeString("¬omwfxG_W]`#/!=7\u0013\u0001\u001DE¦", ",ììóGE¢»ég") + $"{area}");
            }
            ZipOutputStream zipStream = new ZipOutputStream(File.Create(path));
            zipStream.SetLevel(6);
            return zipStream;
        }

        private string GetFolder(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area)
        {
            // Each area except one gets a subfolder under this folder; that one area resolves to
            // the brain folder itself.
            string brainFolder = _brainFolders.___x__x_x__x_xx_xxx__x(brainId);
            string subFolder;
            switch (area)
            {
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____x_x_x__x__xx____x:
                    subFolder = TempFolderName;
                    break;
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.______xx______xx_xxxxxx:
                    subFolder = DownloadFolderName;
                    break;
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.__xx_xx_xxx_xxxx_xx_x_:
                    subFolder = UploadFolderName;
                    break;
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.__x_x___x__xx_x__x_xxxx_:
                    subFolder = StagingFolderName;
                    break;
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_._xx____x_xx_x____xxx_xxx:
                    subFolder = ArchiveFolderName;
                    break;
                case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____xxxx___xxxxxx_x____:
                    // Null makes the method return the brain folder unchanged, so deleting this
                    // area removes the whole brain folder.
                    subFolder = null;
                    break;
                default:
                    // Unlisted area values throw a plain Exception, unlike the ArgumentException
                    // in CreateZipOutputStream.
                    throw new Exception(DecodeString("ÌÎÂÖÅÙ\u00A0¾´¼ÿ\u0082\u0084\u0086\u009E`~~jf\u0006YMK'i", "oô×]") + $"{area}");
            }
            if (subFolder != null)
            {
                return Path.Combine(brainFolder, subFolder);
            }
            return brainFolder;
        }

        /// <summary>
        /// Both the area folder and relativePath go through Path.Combine, so a rooted relativePath
        /// replaces the folder part.
        /// </summary>
        private string GetFilePath(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            return Path.Combine(GetFolder(brainId, area), relativePath);
        }

        /// <summary>
        /// Opens an existing file with the encoding taken from the shared setting; no directory is
        /// created, so a missing file throws on open.
        /// </summary>
        public StreamReader OpenReader(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            return new StreamReader(GetFilePath(brainId, area, relativePath), WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_.__x_x_x_x_xxxxxx_x__x_);
        }

        private static string DecodeString(string text, string key)
        {
            // Adds the first four key characters and casts the sum to char, so the seed wraps at
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with a mask that grows by 7 per position, modulo 255;
                // with seed 300 the masks are 45 for index 0 and 52 for index 1. XOR is its own
                // inverse, so the same routine maps either way.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Creates missing parent folders first; append: true adds to the end of an existing file
        /// or creates a new one.
        /// </summary>
        public StreamWriter OpenAppendWriter(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            string path = GetFilePath(brainId, area, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new StreamWriter(path, append: true, WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_.__x_x_x_x_xxxxxx_x__x_);
        }

        public Stream OpenStream(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath, FileAccess access, long offset, long length)
        {
            string path = GetFilePath(brainId, area, relativePath);
            if (access == FileAccess.Read)
            {
                // FileMode.Open requires the file to exist.
                FileStream stream = new FileStream(path, FileMode.Open, access);
                // Only a positive offset moves the position; zero or a negative value reads from
                // the start.
                if (offset > 0L)
                {
                    stream.Position = offset;
                }
                return stream;
            }
            // Write streams always start at position 0, so any positive offset is refused before
            // the file is touched.
            if (access == FileAccess.Write)
            {
                if (offset > 0L)
                {
                    throw new ArgumentException(DecodeString("áÇÙÙ\u0082©²½¬\u0095Ã£\u0089j~t8~HI\u0014T$/#2*6\u0018\u0012\u0008õ¨îäø\u0084ÅÝÍà¤¡¸¬\u0082\u009E\u0098\u009Alb ", "¨\u0097ã\u0083e"));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                return new FileStream(path, FileMode.OpenOrCreate, access);
            }
            // Any access mode other than plain Read or Write, including ReadWrite, ends here.
            throw new ArgumentException(DecodeString("", ""));
        }

        public bool FileExists(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            return File.Exists(GetFilePath(brainId, area, relativePath));
        }

        public long GetFileLength(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            // FileInfo.Length throws FileNotFoundException when the file is absent.
            FileInfo fileInfo = new FileInfo(GetFilePath(brainId, area, relativePath));
            return fileInfo.Length;
        }

        /// <summary>
        /// The count is the number of '\n' characters, so a last line without a newline isn't
        /// counted: "a\nb" gives 1, and an empty file gives 0.
        /// </summary>
        public int CountLines(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            using (StreamReader reader = OpenReader(brainId, area, relativePath))
            {
                return CountCharacter('\n', reader);
            }
        }

        /// <summary>
        /// Reads one character at a time until Read returns -1 at end of stream; a "\r\n" pair
        /// counts once because only '\n' matches.
        /// </summary>
        private int CountCharacter(char character, StreamReader reader)
        {
            int count = 0;
            int value;
            while ((value = reader.Read()) != -1)
            {
                if (value == character)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Removes the brain folder and every area beneath it; a folder that isn't there is left as
        /// a no-op.
        /// </summary>
        public void DeleteBrainFolder(Guid brainId)
        {
            string folder = GetFolder(brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____xxxx___xxxxxx_x____);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, recursive: true);
            }
        }

        /// <summary>
        /// Uses Guid.Empty so the result needs no real brain; it is the character length of the
        /// folder path for the area mapped to UploadFolderName.
        /// </summary>
        public int GetBaseFolderPathLength()
        {
            return GetFolder(Guid.Empty, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.__xx_xx_xxx_xxxx_xx_x_).Length;
        }

        public void CreateFolder(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath)
        {
            // Directory.CreateDirectory also builds missing parent folders and does nothing if the
            // folder exists.
            Directory.CreateDirectory(Path.Combine(GetFolder(brainId, area), relativePath));
        }

        public void EnsureFreeSpace(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, long requiredBytes)
        {
            string brainFolder = _brainFolders.___x__x_x__x_xx_xxx__x(brainId);
            // The check is made on the brain folder's volume; exactly requiredBytes of free space
            // passes.
            if (_nativeUtilities.GetFreeSpace(brainFolder) < requiredBytes)
            {
                throw new __xx_x__xx__xx______(brainFolder, requiredBytes);
            }
        }

        public void DeleteTempFolder(Guid brainId)
        {
            DeleteAreaFolder(brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____x_x_x__x__xx____x);
        }

        /// <summary>
        /// Recursive delete of the area's folder; a missing folder is skipped rather than reported.
        /// </summary>
        public void DeleteAreaFolder(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area)
        {
            string folder = GetFolder(brainId, area);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, recursive: true);
            }
        }

        public void MoveFile(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ sourceArea, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ targetArea, string relativePath)
        {
            string sourcePath = GetFilePath(brainId, sourceArea, relativePath);
            string targetPath = GetFilePath(brainId, targetArea, relativePath);
            // The target's parent folders are created before either move or copy.
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // File.Move is tried only when the status check on the source path returns Ready;
            // otherwise the file is copied and the source stays in place.
            if (_x_xx_x_xx_x_x_xx_xxx_x_._xxxx_x__x_x__x_x_xx_x__(sourcePath) == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Ready)
            {
                try
                {
                    File.Move(sourcePath, targetPath);
                }
                catch (Exception)
                {
                    // If the move fails for any reason, a copy is tried instead, which leaves the
                    // source file where it was.
                    File.Copy(sourcePath, targetPath);
                }
            }
            else
            {
                File.Copy(sourcePath, targetPath);
            }
        }

        public void CopyFile(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ sourceArea, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ targetArea, string relativePath)
        {
            string sourcePath = GetFilePath(brainId, sourceArea, relativePath);
            string targetPath = GetFilePath(brainId, targetArea, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // File.Copy without overwrite throws if the target file already exists.
            File.Copy(sourcePath, targetPath);
        }

        /// <summary>
        /// destinationPath is used as given and is not resolved against any brain folder or area.
        /// </summary>
        public void MoveFileTo(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath, string destinationPath)
        {
            string sourcePath = GetFilePath(brainId, area, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            File.Move(sourcePath, destinationPath);
        }

        public void CopyFileTo(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath, string destinationPath)
        {
            string sourcePath = GetFilePath(brainId, area, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            File.Copy(sourcePath, destinationPath);
        }

        public void MoveSubfolders(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ sourceArea, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ targetArea)
        {
            string sourceFolder = GetFolder(brainId, sourceArea);
            string targetFolder = GetFolder(brainId, targetArea);
            // Only direct subfolders move; files lying directly in the source folder stay behind.
            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                // Strips the source folder and one separator to leave the folder name: with a
                // source folder 10 characters long, an entry 14 characters long yields its last 3
                // characters.
                string folderName = folder.Substring(sourceFolder.Length + 1);
                string targetPath = Path.Combine(targetFolder, folderName);
                // Directory.Move throws if a folder of that name already exists in the target
                // area.
                Directory.Move(folder, targetPath);
            }
        }

        public string GetStagingFolder(Guid brainId)
        {
            return GetFolder(brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.__x_x___x__xx_x__x_xxxx_);
        }

        public string GetArchiveFolder(Guid brainId)
        {
            return GetFolder(brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_._xx____x_xx_x____xxx_xxx);
        }

        public async Task WriteChunkAsync(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath, Stream source, int chunkIndex)
        {
            using Stream target = OpenStream(brainId, area, relativePath + DecodeString("<zHR@^c", "") + $"{chunkIndex}", FileAccess.Write, 0L, 0L);
            await source.CopyToAsync(target);
        }

        public async Task<long> CombineChunksAsync(Guid brainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_ area, string relativePath, int chunkCount)
        {
            using Stream target = OpenStream(brainId, area, relativePath, FileAccess.Write, 0L, 0L);
            int chunkIndex = 0;
            while (chunkIndex < chunkCount)
            {
                using Stream chunk = OpenStream(brainId, area, relativePath + DecodeString("", ")O)°\u009C<Ôç÷*`") + $"{chunkIndex}", FileAccess.Read, 0L, 0L);
                // Each chunk is appended at the target's current position, and its stream is
                // disposed at the end of each pass through the loop.
                await chunk.CopyToAsync(target);
                chunkIndex++;
            }
            // The length is read while the target is still open, after all chunks are copied.
            return target.Length;
        }

        /// <summary>
        /// Area subfolder names are produced once, when the type is initialized, and GetFolder
        /// appends them under the brain folder.
        /// </summary>
        public static readonly string DownloadFolderName = DecodeString("Å", "7\u0093Vhcû");

        public static readonly string UploadFolderName = DecodeString("\u0082", "Õbn*ª");

        public static readonly string StagingFolderName = DecodeString("M", "");

        public static readonly string ArchiveFolderName = DecodeString("\u0008", "");

        public static readonly string TempFolderName = DecodeString("F", "");
    }

    /// <summary>
    /// AttributeUsage limits this attribute to properties, and by default it can be applied only
    /// once per property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SyncPropertyAttribute : Attribute
    {
        public bool IsRequired
        {
            get;
            set;
        }

        public bool IsIgnored
        {
            get;
            set;
        }
    }
}
