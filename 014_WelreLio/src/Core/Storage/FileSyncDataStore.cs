/*
 * Resolves per-brain sync file paths and performs file operations on them: readers, append
 * writers, positioned streams, zip archives, existence and size checks, moves, copies, deletes and
 * chunked writes. Every path is built by GetFolderPath, which starts from the brain directory
 * supplied by the injected BrainStorage and appends a subfolder name chosen by the SyncFolder
 * kind, or nothing for Root. Folder names and error messages are produced at runtime by
 * DecodeString. Write-side methods create missing parent directories before opening, while
 * read-side methods expect the file to already exist. Chunks are written to separate indexed files
 * by WriteChunkAsync, and JoinChunksAsync appends indexed chunk files to one target in index
 * order.
 */
using WelreLio.Core;
using WelreLio.Core.Synchronization;
using WelreLio.Core.Interfaces;
using WelreLio.Core.Exceptions;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.FileSystem.Helpers;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace WelreLio.Core.Storage
{
    public partial class FileSyncDataStore : ISyncDataStore
    {
        /// <summary>
        /// Source of each brain's base directory; every path this class produces starts from it.
        /// </summary>
        private WelreLio.Core.Brains.BrainStorage brainStorage;

        /// <summary>
        /// Consulted only for the free-space check in EnsureFreeSpace.
        /// </summary>
        private INativeCoreUtilities nativeUtilities;

        public FileSyncDataStore(WelreLio.Core.Brains.BrainStorage storage, INativeCoreUtilities utilities)
        {
            this.brainStorage = storage;
            this.nativeUtilities = utilities;
        }

        /// <summary>
        /// The archive is placed at the brain root, not inside the Outgoing or Incoming subfolder,
        /// under a fixed file name per direction. File.Create replaces any existing file of that
        /// name. The caller owns the returned stream and must dispose or finish it to complete the
        /// zip.
        /// </summary>
        public ZipOutputStream CreateArchive(Guid brainId, Synchronization.SyncFolder folder)
        {
            string text = this.GetFolderPath(brainId, Synchronization.SyncFolder.Root);
            switch (folder)
            {
            case Synchronization.SyncFolder.Outgoing:
                text = Path.Combine(text, Brains.SyncFileNames.OutgoingArchive);
                break;
            case Synchronization.SyncFolder.Incoming:
                text = Path.Combine(text, Brains.SyncFileNames.IncomingArchive);
                break;
            default:
                // Only Outgoing and Incoming have archive names; any other kind is rejected.
                throw new ArgumentException(DecodeString("ûÛÙ»º´»«\u0083\u0089Ô\u009Fb~pLfVH\u000E\u001B", "å«ñ+\u008F\u0017ú") + $"{folder}");
            }
            ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(text));
            // Level 6 on SharpZipLib's 0–9 scale, a middle setting between speed and size.
            zipOutputStream.SetLevel(6);
            return zipOutputStream;
        }

        /// <summary>
        /// Root maps to the brain directory itself, each other listed kind appends one subfolder
        /// name, and an unlisted value throws. The directory is not created here.
        /// </summary>
        private string GetFolderPath(Guid brainId, Synchronization.SyncFolder folder)
        {
            string text = this.brainStorage.GetBrainDirectory(brainId);
            string path = ((folder == Synchronization.SyncFolder.Root) ? null : ((folder == Synchronization.SyncFolder.Temporary) ? TemporaryFolderName : ((folder == Synchronization.SyncFolder.Outgoing) ? OutgoingFolderName : ((folder == Synchronization.SyncFolder.Incoming) ? IncomingFolderName : ((folder == Synchronization.SyncFolder.Staging) ? StagingFolderName : ((folder == Synchronization.SyncFolder.Archive) ? ArchiveFolderName : throw new Exception(DecodeString("ÓãñãÒÌÓÃÛ¡ì·³\u0093\u008D\u008C\u0082\u0092wu3nXXJ\u0016", "\u0007âÙÂµ¦") + $"{folder}")))))));
            if (path != null)
            {
                return Path.Combine(text, path);
            }
            return text;
        }

        /// <summary>
        /// Each char is XORed with (s + 7·i) mod 255, where s is the sum of the first four key
        /// chars, so the key needs at least four chars. For example, with s = 300 and index 2, the
        /// mask is (300 + 14) % 255 = 59. Because XOR undoes itself, applying the same key twice
        /// returns the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        private string GetFilePath(Guid brainId, Synchronization.SyncFolder folder, string fileName)
        {
            return Path.Combine(this.GetFolderPath(brainId, folder), fileName);
        }

        /// <summary>
        /// Uses the shared sync encoding; the constructor throws if the file does not exist.
        /// </summary>
        public StreamReader OpenReader(Guid brainId, Synchronization.SyncFolder folder, string fileName)
        {
            return new StreamReader(this.GetFilePath(brainId, folder, fileName), Utilities.TextEncodings.SyncFileEncoding);
        }

        /// <summary>
        /// Creates the folder first, so the first append also creates the file.
        /// </summary>
        public StreamWriter OpenAppendWriter(Guid brainId, Synchronization.SyncFolder folder, string fileName)
        {
            string text = this.GetFilePath(brainId, folder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(text)!);
            return new StreamWriter(text, append: true, Utilities.TextEncodings.SyncFileEncoding);
        }

        /// <summary>
        /// Read mode opens an existing file and seeks to offset when offset is positive. Write mode
        /// accepts only offset 0. Any other access value throws.
        /// </summary>
        public Stream OpenStream(Guid brainId, Synchronization.SyncFolder folder, string fileName, FileAccess access, long offset, long length)
        {
            string text = this.GetFilePath(brainId, folder, fileName);
            if (access == FileAccess.Read)
            {
                FileStream fileStream = new FileStream(text, FileMode.Open, access);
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
                    throw new ArgumentException(DecodeString("èÜÐ¦\u008B²»º\u0095\u009EÚ¬qce}?GCP\u001B-/6$;\u0011?\u0007\u001Bóü¯÷ïÁ\u008BÜÖ´ç\u00ADº±\u0093\u008B\u0085\u0091bkk;", "<\r\u009DÇÖ6¿×\n±"));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(text));
                // OpenOrCreate does not truncate: new bytes overwrite from the start, and any
                // longer tail of an existing file remains.
                return new FileStream(text, FileMode.OpenOrCreate, access);
            }
            throw new ArgumentException(DecodeString("", ""));
        }

        public bool FileExists(Guid brainId, Synchronization.SyncFolder folder, string fileName)
        {
            return File.Exists(this.GetFilePath(brainId, folder, fileName));
        }

        public long GetFileSize(Guid brainId, Synchronization.SyncFolder folder, string fileName)
        {
            FileInfo fileInfo = new FileInfo(this.GetFilePath(brainId, folder, fileName));
            return fileInfo.Length;
        }

        /// <summary>
        /// Only '\n' is counted, so a final line without a trailing newline adds nothing. For
        /// example, "a\nb" gives 1 and an empty file gives 0.
        /// </summary>
        public int CountLines(Guid brainId, Synchronization.SyncFolder folder, string fileName)
        {
            using StreamReader streamReader = this.OpenReader(brainId, folder, fileName);
            return this.CountCharacter('\n', streamReader);
        }

        /// <summary>
        /// Reads one char at a time until Read returns -1 at end of stream.
        /// </summary>
        private int CountCharacter(char character, StreamReader reader)
        {
            int num = 0;
            int num2;
            while ((num2 = reader.Read()) != -1)
            {
                if ((char)num2 == character)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Removes the whole brain directory, including every sync subfolder and archive; does
        /// nothing if it is absent.
        /// </summary>
        public void DeleteBrainData(Guid brainId)
        {
            string text = this.GetFolderPath(brainId, Synchronization.SyncFolder.Root);
            if (Directory.Exists(text))
            {
                Directory.Delete(text, recursive: true);
            }
        }

        /// <summary>
        /// Measured with Guid.Empty as a sample id, so it matches a real brain's Incoming path
        /// length only if BrainStorage yields directories of equal length for every id.
        /// </summary>
        public int GetBasePathLength()
        {
            return this.GetFolderPath(Guid.Empty, Synchronization.SyncFolder.Incoming).Length;
        }

        public void CreateSubfolder(Guid brainId, Synchronization.SyncFolder folder, string subfolderName)
        {
            Directory.CreateDirectory(Path.Combine(this.GetFolderPath(brainId, folder), subfolderName));
        }

        /// <summary>
        /// Free space is checked on the brain directory's volume regardless of the folder argument.
        /// Free bytes equal to requiredBytes pass; fewer throw InsufficientDiskSpaceException.
        /// </summary>
        public void EnsureFreeSpace(Guid brainId, Synchronization.SyncFolder folder, long requiredBytes)
        {
            string path = this.brainStorage.GetBrainDirectory(brainId);
            if (this.nativeUtilities.GetFreeSpace(path) < requiredBytes)
            {
                throw new InsufficientDiskSpaceException(path, requiredBytes);
            }
        }

        public void DeleteTemporaryFolder(Guid brainId)
        {
            this.DeleteFolder(brainId, Synchronization.SyncFolder.Temporary);
        }

        public void DeleteFolder(Guid brainId, Synchronization.SyncFolder folder)
        {
            string text = this.GetFolderPath(brainId, folder);
            if (Directory.Exists(text))
            {
                Directory.Delete(text, recursive: true);
            }
        }

        /// <summary>
        /// Creates the target directory first. If FileLockHelper reports the source as Ready, it
        /// tries a move and falls back to a copy on any exception. Otherwise it copies, leaving the
        /// source in place. Either path throws if the target file already exists.
        /// </summary>
        public void MoveFile(Guid brainId, Synchronization.SyncFolder sourceFolder, Synchronization.SyncFolder targetFolder, string fileName)
        {
            string text = this.GetFilePath(brainId, sourceFolder, fileName);
            string text2 = this.GetFilePath(brainId, targetFolder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(text2)!);
            if (FileLockHelper.GetFileStatus(text) == Synchronization.FileStatus.Ready)
            {
                try
                {
                    File.Move(text, text2);
                    return;
                }
                catch (Exception)
                {
                    File.Copy(text, text2);
                    return;
                }
            }
            File.Copy(text, text2);
        }

        /// <summary>
        /// The copy does not overwrite, so an existing target file makes it throw.
        /// </summary>
        public void CopyFile(Guid brainId, Synchronization.SyncFolder sourceFolder, Synchronization.SyncFolder targetFolder, string fileName)
        {
            string text = this.GetFilePath(brainId, sourceFolder, fileName);
            string text2 = this.GetFilePath(brainId, targetFolder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(text2)!);
            File.Copy(text, text2);
        }

        /// <summary>
        /// Moves a sync file out of the brain's tree to an arbitrary path, creating that path's
        /// directory first.
        /// </summary>
        public void MoveFileTo(Guid brainId, Synchronization.SyncFolder folder, string fileName, string destinationPath)
        {
            string text = this.GetFilePath(brainId, folder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath)!);
            File.Move(text, destinationPath);
        }

        public void CopyFileTo(Guid brainId, Synchronization.SyncFolder folder, string fileName, string destinationPath)
        {
            string text = this.GetFilePath(brainId, folder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath)!);
            File.Copy(text, destinationPath);
        }

        /// <summary>
        /// Moves each immediate subdirectory of the source under the target with the same name;
        /// files lying directly in the source stay put. The target folder itself is not created
        /// here.
        /// </summary>
        public void MoveSubfolders(Guid brainId, Synchronization.SyncFolder sourceFolder, Synchronization.SyncFolder targetFolder)
        {
            string text = this.GetFolderPath(brainId, sourceFolder);
            string text2 = this.GetFolderPath(brainId, targetFolder);
            string[] directories = Directory.GetDirectories(text);
            foreach (string text3 in directories)
            {
                // Strips the source path and one separator to get the child's name, e.g.
                // ".../In/a" with source ".../In" gives "a".
                string path = text3.Substring(text.Length + 1);
                string destDirName = Path.Combine(text2, path);
                Directory.Move(text3, destDirName);
            }
        }

        public string GetStagingFolderPath(Guid brainId)
        {
            return this.GetFolderPath(brainId, Synchronization.SyncFolder.Staging);
        }

        public string GetArchiveFolderPath(Guid brainId)
        {
            return this.GetFolderPath(brainId, Synchronization.SyncFolder.Archive);
        }

        /// <summary>
        /// Each chunk gets its own file named from fileName plus a suffix and the index. The source
        /// is copied from its current position to its end.
        /// </summary>
        public async Task WriteChunkAsync(Guid brainId, Synchronization.SyncFolder folder, string fileName, Stream source, int chunkIndex)
        {
            using Stream target = this.OpenStream(brainId, folder, fileName + DecodeString("", "") + $"{chunkIndex}", FileAccess.Write, 0L, 0L);
            await source.CopyToAsync(target);
        }

        /// <summary>
        /// Appends chunk files 0 to chunkCount-1 in order; a missing chunk throws. Chunk files are
        /// not deleted. With chunkCount 0 nothing is written, so the returned length is that of any
        /// existing file.
        /// </summary>
        public async Task<long> JoinChunksAsync(Guid brainId, Synchronization.SyncFolder folder, string fileName, int chunkCount)
        {
            using Stream target = this.OpenStream(brainId, folder, fileName, FileAccess.Write, 0L, 0L);
            for (int i = 0; i < chunkCount; i++)
            {
                using Stream stream = this.OpenStream(brainId, folder, fileName + DecodeString("¡õõÑÅÙæ", "Û\u0095ÐM·Të&G") + $"{i}", FileAccess.Read, 0L, 0L);
                await stream.CopyToAsync(target);
            }
            return target.Length;
        }

        /// <summary>
        /// Subfolder names for each SyncFolder kind, computed once when the type initializes and
        /// used by GetFolderPath.
        /// </summary>
        public static readonly string OutgoingFolderName = DecodeString("\u008A", " äêÖRÄ¥õJÛoUÆ?");

        public static readonly string IncomingFolderName = DecodeString("æ", "\u0090_×ì:TÄÞbÁ\tOE");

        public static readonly string StagingFolderName = DecodeString("h", "'VÈÞÅÖñ&");

        public static readonly string ArchiveFolderName = DecodeString("é", "\u000FP\u000C5");

        public static readonly string TemporaryFolderName = DecodeString(".", "\u0086¡\u0017?ü");
    }
}
