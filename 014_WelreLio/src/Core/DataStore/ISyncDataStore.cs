/*
 * File storage scoped per brain. Every file call takes a brain id and a BrainDataStoreTypes value
 * that selects the store, and most also take a relative path. Members open readers, writers,
 * ranged streams and SharpZipLib zip streams. Others count, test, size, delete, copy, move, rename
 * and duplicate files, including copies and moves between two store types. The async members write
 * a stream in with a chosen buffer size and archive a path, returning a long.
 */
using System.IO;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Core.Brains;
using shortGuid = System.Guid;

namespace WelreLio.Core.DataStore
{
    public interface ISyncDataStore
    {
        StreamReader OpenReader(shortGuid brainId, BrainDataStoreTypes storeType, string path);
        StreamWriter OpenWriter(shortGuid brainId, BrainDataStoreTypes storeType, string path);
        /// <summary>
        /// Opens only the byte range from offset for length bytes, with the requested FileAccess
        /// mode.
        /// </summary>
        Stream OpenStream(shortGuid brainId, BrainDataStoreTypes storeType, string path, FileAccess access, long offset, long length);

        int  CountFiles(shortGuid brainId, BrainDataStoreTypes storeType, string path);
        bool FileExists(shortGuid brainId, BrainDataStoreTypes storeType, string path);
        long GetFileSize(shortGuid brainId, BrainDataStoreTypes storeType, string path);

        ZipOutputStream CreateZipStream(shortGuid brainId, BrainDataStoreTypes storeType);

        void DeleteBrain(shortGuid brainId);

        int GetOpenBrainCount();

        void DeleteFile(shortGuid brainId, BrainDataStoreTypes storeType, string path);
        /// <summary>
        /// The cutoff is a tick count, not a DateTime.
        /// </summary>
        void DeleteOlderThan(shortGuid brainId, BrainDataStoreTypes storeType, long ticks);

        void UnloadBrain(shortGuid brainId);
        void DeleteFolder(shortGuid brainId, BrainDataStoreTypes storeType);
        /// <summary>
        /// Copy, Move and CopyAll take separate source and destination store types within one
        /// brain. Rename and Duplicate stay inside a single store.
        /// </summary>
        void CopyFile(shortGuid brainId, BrainDataStoreTypes sourceStoreType, BrainDataStoreTypes destinationStoreType, string path);
        void MoveFile(shortGuid brainId, BrainDataStoreTypes sourceStoreType, BrainDataStoreTypes destinationStoreType, string path);
        void RenameFile(shortGuid brainId, BrainDataStoreTypes storeType, string oldPath, string newPath);
        void DuplicateFile(shortGuid brainId, BrainDataStoreTypes storeType, string sourcePath, string destinationPath);
        void CopyAllFiles(shortGuid brainId, BrainDataStoreTypes sourceStoreType, BrainDataStoreTypes destinationStoreType);

        /// <summary>
        /// Path lookups that need only the brain id, with no store type or relative path.
        /// </summary>
        string GetBrainFolderPath(shortGuid brainId);
        string GetBrainArchivePath(shortGuid brainId);

        Task       WriteAsync(shortGuid brainId, BrainDataStoreTypes storeType, string path, Stream content, int bufferSize);
        /// <summary>
        /// Reads with the given buffer size. Its Task&lt;long&gt; carries a number back to the
        /// caller.
        /// </summary>
        Task<long> ArchiveAsync(shortGuid brainId, BrainDataStoreTypes storeType, string path, int bufferSize);
    }
}
