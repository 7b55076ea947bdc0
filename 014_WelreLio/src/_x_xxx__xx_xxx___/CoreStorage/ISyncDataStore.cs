/*
 * Declares the file storage the program works through: text readers and writers, raw streams,
 * checks for existence, size and entry count, deletes, copies, moves and renames between owner
 * types, zip output, and brain and backup folder paths. The two async members return tasks the
 * caller must await.
 */
using System;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    /// <summary>
    /// Contract for file storage keyed by owner id and owner type; every call except welrelio-folder
    /// and version ones addresses files through that pair.
    /// </summary>
    public interface ISyncDataStore
    {
        /// <summary>
        /// The caller owns the returned reader, and the writer below, and should dispose each one.
        /// </summary>
        System.IO.StreamReader OpenTextReader( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName );


        System.IO.StreamWriter OpenTextWriter( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName );

        /// <summary>
        /// Besides a FileAccess mode, this takes an offset and a length, so a caller can address
        /// one section of a file.
        /// </summary>
        System.IO.Stream OpenStream( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName, System.IO.FileAccess access, long offset, long length );

        /// <summary>
        /// Takes a path rather than a file name, so it can count the entries under a folder.
        /// </summary>
        int CountEntries( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string path );

        bool FileExists( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName );

        long GetFileSize( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName );

        /// <summary>
        /// Takes no file name, only the owner pair. With SharpZipLib, the archive is complete only
        /// once the stream is finished or disposed, because that is when the central directory is
        /// written.
        /// </summary>
        ZipOutputStream CreateZipStream( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType );

        void EnsureBrainFolder( Guid brainId );

        int GetVersion();

        void DeleteFile( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName );

        /// <summary>
        /// Addresses a numeric revision instead of a file name.
        /// </summary>
        void DeleteRevision( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, long revision );

        void DeleteBrainFolder( Guid brainId );

        void DeleteOwnerFolder( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType );

        /// <summary>
        /// Here and in MoveFile, the owner and the file name stay the same and only the owner type
        /// changes.
        /// </summary>
        void CopyFile( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes sourceType, WelreLio.Core.DataStore.BrainDataStoreTypes targetType, string fileName );

        void MoveFile( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes sourceType, WelreLio.Core.DataStore.BrainDataStoreTypes targetType, string fileName );

        void RenameFile( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string oldName, string newName );

        /// <summary>
        /// Stays within one owner type and changes only the name, like RenameFile.
        /// </summary>
        void CopyFileAs( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string sourceName, string targetName );

        /// <summary>
        /// Moves the whole owner folder from one owner type to another.
        /// </summary>
        void MoveFolder( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes sourceType, WelreLio.Core.DataStore.BrainDataStoreTypes targetType );

        string GetBrainFolderPath( Guid brainId );

        string GetBackupFolderPath( Guid brainId );

        /// <summary>
        /// Copies the source stream into the file, reading it in chunks of bufferSize.
        /// </summary>
        Task WriteFileAsync( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName, System.IO.Stream source, int bufferSize );

        Task<long> ReadFileLengthAsync( Guid ownerId, WelreLio.Core.DataStore.BrainDataStoreTypes ownerType, string fileName, int bufferSize );
    }
}
