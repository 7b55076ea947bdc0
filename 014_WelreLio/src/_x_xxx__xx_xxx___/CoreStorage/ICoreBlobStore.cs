/*
 * Declares blob storage addressed by brain and blob id. It also has separate groups for temporary
 * blobs addressed by name, external files addressed by path, and backups addressed by brain Guid
 * plus a local flag. Most mutating calls return a result object. CopyBlob, DeleteOwnerBlobs,
 * UpdateBlobName, UpdateBlobLocation, TouchBlob and DeleteBackup return nothing. IsAvailable lets
 * callers check the store before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;


namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    public interface ICoreBlobStore
    {
        bool IsAvailable { get; }
        ___x__xxx_x__xxx_xx__xx OpenBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId);
        /// <summary>
        /// A second lookup route: it finds a blob by owner id, kind and name instead of by blob id.
        /// </summary>
        ___x__xxx_x__xxx_xx__xx OpenBlob(__x_x___x_xx__xxx__x_ brain, Guid ownerId, __x_xx_xxxx___x_x_____x_ kind, string name);
        /// <summary>
        /// The content is read from the caller's stream, and overwrite is passed to the
        /// implementation with it.
        /// </summary>
        __x_x___x_____xx__xx___ WriteBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, Stream content, bool overwrite);
        void CopyBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ sourceId, _x___x___x_xxxx__xxxx__ targetId);
        /// <summary>
        /// The ids arrive as a HashSet, so one call never names the same blob twice.
        /// </summary>
        __xx____x__xxxx_xx_xxxx DeleteBlobs(__x_x___x_xx__xxx__x_ brain, HashSet<_x___x___x_xxxx__xxxx__> blobIds);
        _x_xxx_x_x__xxx_x_xx____<long> GetBlobSize(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId);
        __xx____x__xxxx_xx_xxxx VerifyBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId);
        __xx____x__xxxx_xx_xxxx VerifyStore(__x_x___x_xx__xxx__x_ brain);
        __x_x___x_____xx__xx___ WriteTemporary(Stream content, string name);
        __xx____x__xxxx_xx_xxxx DeleteTemporary(string name);
        ___x__xxx_x__xxx_xx__xx OpenTemporary(string name);
        ___x__xxx_x__xxx_xx__xx OpenExternal(string path);
        __xx____x__xxxx_xx_xxxx AttachBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, Guid ownerId);
        __xx____x__xxxx_xx_xxxx AssignBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, Guid targetId);
        /// <summary>
        /// Unlike the AssignBlob overload above, this one returns the resulting blob id wrapped in
        /// a generic result, not a plain status.
        /// </summary>
        _x_xxx_x_x__xxx_x_xx____<_x___x___x_xxxx__xxxx__> AssignBlob(__x_x___x_xx__xxx__x_ brain, Guid ownerId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ blobType, Guid sourceId, __x_xx_xxxx___x_x_____x_ kind, string name);
        __xx____x__xxxx_xx_xxxx RenameBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, string name);
        __xx____x__xxxx_xx_xxxx SetBlobLocation(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, string location);
        __xx____x__xxxx_xx_xxxx SetBlobContentType(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, string contentType);
        bool BlobExists(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId);
        void DeleteOwnerBlobs(__x_x___x_xx__xxx__x_ brain, Guid ownerId);
        void UpdateBlobName(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, string name);
        void UpdateBlobLocation(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId, string location);
        void TouchBlob(__x_x___x_xx__xxx__x_ brain, _x___x___x_xxxx__xxxx__ blobId);
        /// <summary>
        /// Every backup call takes the local flag along with the brain id, so open, write, date
        /// lookup and delete must pass the same flag to reach the same backup.
        /// </summary>
        ___x__xxx_x__xxx_xx__xx OpenBackup(Guid brainId, bool local);
        __x_x___x_____xx__xx___ WriteBackup(Guid brainId, Stream content, bool local);
        _x_xxx_x_x__xxx_x_xx____<DateTime> GetBackupDate(Guid brainId, bool local);
        void DeleteBackup(Guid brainId, bool local);
    }
}
