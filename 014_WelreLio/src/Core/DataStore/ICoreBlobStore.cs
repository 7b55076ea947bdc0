/*
 * Blob storage for brain content and attachments. Most calls take a brain file description plus a
 * BlobLocation. A smaller group works on raw paths (WriteFile, DeleteFile, ReadFile, ReadFolder),
 * and another works on a whole brain by id (ReadBrain, WriteBrain, GetLastChanged, ClearCache).
 * Results come back as ReadResult, WriteResult or OperationResult values rather than plain
 * returns, except for Copy, Import, Export, Clear, RemoveFromCache and ClearCache, which return
 * void.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core.Brains;
using WelreLio.Core.Operations;
using shortGuid = System.Guid;

namespace WelreLio.Core.DataStore
{
    public interface ICoreBlobStore
    {
        bool IsAvailable { get; }

        /// <summary>
        /// Two ways to address a blob: directly by location, or by item id, blob kind and file
        /// name.
        /// </summary>
        ReadResult Read(IBrainFileDescription fileDescription, BlobLocation location);

        ReadResult Read(IBrainFileDescription fileDescription, shortGuid itemId, BlobKind kind, string fileName);

        /// <summary>
        /// The overwrite flag is passed on to the implementation, which decides what happens when a
        /// blob already exists at the location.
        /// </summary>
        WriteResult Write(IBrainFileDescription fileDescription, BlobLocation location, Stream content, bool overwrite);

        void Copy(IBrainFileDescription fileDescription, BlobLocation source, BlobLocation destination);

        /// <summary>
        /// Takes a HashSet, so each location appears at most once per call.
        /// </summary>
        OperationResult CopyAll(IBrainFileDescription fileDescription, HashSet<BlobLocation> locations);

        /// <summary>
        /// The size comes back inside an OperationResult&lt;long&gt;, so a failed lookup can be
        /// reported without a sentinel value.
        /// </summary>
        OperationResult<long> GetSize(IBrainFileDescription fileDescription, BlobLocation location);

        OperationResult Delete(IBrainFileDescription fileDescription, BlobLocation location);

        OperationResult DeleteAll(IBrainFileDescription fileDescription);

        /// <summary>
        /// Raw-path members: they take no file description and address storage only by the path
        /// string.
        /// </summary>
        WriteResult WriteFile(Stream content, string path);

        OperationResult DeleteFile(string path);

        ReadResult ReadFile(string path);

        ReadResult ReadFolder(string path);

        OperationResult DeleteAttachment(IBrainFileDescription fileDescription, BlobLocation location, shortGuid attachmentId);

        OperationResult LocateItem(IBrainFileDescription fileDescription, BlobLocation location, shortGuid itemId);

        /// <summary>
        /// Resolves a BlobLocation from the item id, scope, owner id, kind and file name, and
        /// returns it in the result. The other overload instead checks a location it is already
        /// given.
        /// </summary>
        OperationResult<BlobLocation> LocateItem(IBrainFileDescription fileDescription,
                                                 shortGuid             itemId,
                                                 BlobLocation.Scope    scope,
                                                 shortGuid             ownerId,
                                                 BlobKind              kind,
                                                 string                fileName);

        OperationResult RenameAttachment(IBrainFileDescription fileDescription, BlobLocation location, string newName);

        OperationResult MoveAttachment(IBrainFileDescription fileDescription, BlobLocation location, string destinationPath);

        OperationResult CopyAttachment(IBrainFileDescription fileDescription, BlobLocation location, string destinationPath);

        bool Exists(IBrainFileDescription fileDescription, BlobLocation location);

        /// <summary>
        /// Works by item id only, with no location, so it acts per item rather than per blob.
        /// </summary>
        void RemoveFromCache(IBrainFileDescription fileDescription, shortGuid itemId);

        void Import(IBrainFileDescription fileDescription, BlobLocation location, string sourcePath);

        void Export(IBrainFileDescription fileDescription, BlobLocation location, string destinationPath);

        void Clear(IBrainFileDescription fileDescription, BlobLocation location);

        /// <summary>
        /// With ignoreCache set, the read goes past any cached copy of welrelio.
        /// </summary>
        ReadResult ReadBrain(shortGuid brainId, bool ignoreCache);

        WriteResult WriteBrain(shortGuid brainId, Stream content, bool overwrite);

        /// <summary>
        /// Takes the same ignoreCache choice as ReadBrain, but for the brain's last-changed time.
        /// </summary>
        OperationResult<DateTime> GetLastChanged(shortGuid brainId, bool ignoreCache);

        /// <summary>
        /// includeFiles widens the clear beyond the cached brain data itself.
        /// </summary>
        void ClearCache(shortGuid brainId, bool includeFiles);
    }
}
