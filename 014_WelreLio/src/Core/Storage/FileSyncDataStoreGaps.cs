// Gap: what the sync data store (FileSyncDataStore.cs beside this file) names and no file declares, and the built contract
// it implements under another shape. The client's own registration (010 ___xxxx____x___x___xx_x_/BrainClientRegistration.cs)
// binds WelreLio.Core.DataStore.ISyncDataStore to a store declared nowhere; its line-for-line copy
// (_______x____xxxxx_x_xxxx/__xxxx_xx_x_xxxx_x__xx.cs) names 014 __xx__x__x_x__xxxxxx_x_x/________x_x_xx__x__xxxx/_x___x_x__________xxxxx_.
// That class and its nine other versions in 014 (this one, Core/FileHandling/FileSyncDataStore.cs, LocalSyncDataStore and
// six under scrambled names) are one store in ten versions: the same 22 members in the same order, a brain's sync files
// kept in folders by kind under the brain's folder; none implements a member of the built contract, which is an
// eleventh version of the same 22 (its store type is their folder kind). This one is the version whose types stand
// (the brain folders of the built BrainStorage, which the core registration gives the start's brains folder); only
// its folder kinds were declared nowhere (the six its folder lookup names). The contract's members are joined to it in
// order where they do the same job; where the contract's job differs (CountFiles, GetOpenBrainCount, DeleteFile,
// DeleteOlderThan, UnloadBrain, RenameFile, DuplicateFile, CopyAllFiles, WriteAsync, ArchiveAsync) it is written here on the
// store's own folder and file paths, as the contract's comments and names describe it.
namespace WelreLio.Core.Synchronization
{
    public enum SyncFolder
    {
        Root,
        Temporary,
        Outgoing,
        Incoming,
        Staging,
        Archive,
    }

    // whether a file can be moved now (MoveFile copies a file another process holds open)
    public enum FileStatus
    {
        Ready,
        Locked,
    }
}

namespace WelreLio.Core.FileSystem.Helpers
{
    using System.IO;

    public static class FileLockHelper
    {
        public static Synchronization.FileStatus GetFileStatus(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return Synchronization.FileStatus.Ready;
                }
            }
            catch (IOException)
            {
                return Synchronization.FileStatus.Locked;
            }
        }
    }
}

namespace WelreLio.Core.Exceptions
{
    // EnsureFreeSpace's refusal: the folder's drive has less free space than the bytes required
    public class InsufficientDiskSpaceException : System.IO.IOException
    {
        public InsufficientDiskSpaceException(string path, long requiredBytes)
            : base($"Not enough free disk space at {path}: {requiredBytes} bytes required.")
        {
            Path = path;
            RequiredBytes = requiredBytes;
        }

        public string Path { get; }

        public long RequiredBytes { get; }
    }
}

namespace WelreLio.Core.Brains
{
    // the archives CreateArchive makes in the brain's folder for the outgoing and the incoming sync data
    public static class SyncFileNames
    {
        public static readonly string OutgoingArchive = "outgoing.zip";

        public static readonly string IncomingArchive = "incoming.zip";
    }
}

namespace WelreLio.Core.Utilities
{
    // the text encoding of the sync files the store reads and appends to
    public static class TextEncodings
    {
        public static readonly System.Text.Encoding SyncFileEncoding = new System.Text.UTF8Encoding(false);
    }
}

namespace WelreLio.Core
{
    // Join: the free space of a path's drive, which the store asks as GetAvailableDiskSpace, is the native utilities'
    // GetFreeSpace (005 MacNativeUtilities, built, declares it)
    public partial interface INativeCoreUtilities
    {
        long GetFreeSpace(string path);
    }
}

namespace WelreLio.Core.Storage
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using ICSharpCode.SharpZipLib.Zip;
    using BrainDataStoreTypes = WelreLio.Core.DataStore.BrainDataStoreTypes;

    public partial class FileSyncDataStore
    {
        // the contract's store type is the store's folder kind
        private static Synchronization.SyncFolder ToFolder(BrainDataStoreTypes storeType) => (Synchronization.SyncFolder)storeType;

        StreamReader ISyncDataStore.OpenReader(Guid brainId, BrainDataStoreTypes storeType, string path) => OpenReader(brainId, ToFolder(storeType), path);

        StreamWriter ISyncDataStore.OpenWriter(Guid brainId, BrainDataStoreTypes storeType, string path) => OpenAppendWriter(brainId, ToFolder(storeType), path);

        Stream ISyncDataStore.OpenStream(Guid brainId, BrainDataStoreTypes storeType, string path, FileAccess access, long offset, long length) => OpenStream(brainId, ToFolder(storeType), path, access, offset, length);

        int ISyncDataStore.CountFiles(Guid brainId, BrainDataStoreTypes storeType, string path)
        {
            string folder = GetFilePath(brainId, ToFolder(storeType), path);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
        }

        bool ISyncDataStore.FileExists(Guid brainId, BrainDataStoreTypes storeType, string path) => FileExists(brainId, ToFolder(storeType), path);

        long ISyncDataStore.GetFileSize(Guid brainId, BrainDataStoreTypes storeType, string path) => GetFileSize(brainId, ToFolder(storeType), path);

        ZipOutputStream ISyncDataStore.CreateZipStream(Guid brainId, BrainDataStoreTypes storeType) => CreateArchive(brainId, ToFolder(storeType));

        void ISyncDataStore.DeleteBrain(Guid brainId) => DeleteBrainData(brainId);

        // the store keeps no brain open: each call opens and closes its own files
        int ISyncDataStore.GetOpenBrainCount() => 0;

        void ISyncDataStore.DeleteFile(Guid brainId, BrainDataStoreTypes storeType, string path) => File.Delete(GetFilePath(brainId, ToFolder(storeType), path));

        void ISyncDataStore.DeleteOlderThan(Guid brainId, BrainDataStoreTypes storeType, long ticks)
        {
            string folder = GetFolderPath(brainId, ToFolder(storeType));
            if (!Directory.Exists(folder))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(folder))
            {
                if (DateTime.UtcNow - File.GetLastWriteTimeUtc(file) > TimeSpan.FromTicks(ticks))
                {
                    File.Delete(file);
                }
            }
        }

        // nothing is held open for a brain (see GetOpenBrainCount)
        void ISyncDataStore.UnloadBrain(Guid brainId)
        {
        }

        void ISyncDataStore.DeleteFolder(Guid brainId, BrainDataStoreTypes storeType) => DeleteFolder(brainId, ToFolder(storeType));

        void ISyncDataStore.CopyFile(Guid brainId, BrainDataStoreTypes sourceStoreType, BrainDataStoreTypes destinationStoreType, string path) => CopyFile(brainId, ToFolder(sourceStoreType), ToFolder(destinationStoreType), path);

        void ISyncDataStore.MoveFile(Guid brainId, BrainDataStoreTypes sourceStoreType, BrainDataStoreTypes destinationStoreType, string path) => MoveFile(brainId, ToFolder(sourceStoreType), ToFolder(destinationStoreType), path);

        void ISyncDataStore.RenameFile(Guid brainId, BrainDataStoreTypes storeType, string oldPath, string newPath) => MoveFileTo(brainId, ToFolder(storeType), oldPath, GetFilePath(brainId, ToFolder(storeType), newPath));

        void ISyncDataStore.DuplicateFile(Guid brainId, BrainDataStoreTypes storeType, string sourcePath, string destinationPath) => CopyFileTo(brainId, ToFolder(storeType), sourcePath, GetFilePath(brainId, ToFolder(storeType), destinationPath));

        void ISyncDataStore.CopyAllFiles(Guid brainId, BrainDataStoreTypes sourceStoreType, BrainDataStoreTypes destinationStoreType)
        {
            foreach (string file in Directory.GetFiles(GetFolderPath(brainId, ToFolder(sourceStoreType))))
            {
                CopyFile(brainId, ToFolder(sourceStoreType), ToFolder(destinationStoreType), Path.GetFileName(file));
            }
        }

        string ISyncDataStore.GetBrainFolderPath(Guid brainId) => GetFolderPath(brainId, Synchronization.SyncFolder.Root);

        string ISyncDataStore.GetBrainArchivePath(Guid brainId) => GetArchiveFolderPath(brainId);

        async Task ISyncDataStore.WriteAsync(Guid brainId, BrainDataStoreTypes storeType, string path, Stream content, int bufferSize)
        {
            using Stream target = OpenStream(brainId, ToFolder(storeType), path, FileAccess.Write, 0L, 0L);
            await content.CopyToAsync(target, bufferSize);
        }

        // the file copied into the brain's archive folder; its size
        async Task<long> ISyncDataStore.ArchiveAsync(Guid brainId, BrainDataStoreTypes storeType, string path, int bufferSize)
        {
            using Stream source = OpenStream(brainId, ToFolder(storeType), path, FileAccess.Read, 0L, 0L);
            using Stream target = OpenStream(brainId, Synchronization.SyncFolder.Archive, path, FileAccess.Write, 0L, 0L);
            await source.CopyToAsync(target, bufferSize);
            return target.Length;
        }
    }
}
