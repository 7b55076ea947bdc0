// Gap: the result types and the cache-path resolver that CoreBlobStore (this folder) names and no file declares.
// The blob read it returns (FromStream with the file's time, or nothing found) is the built StreamResult, its length
// result (Ok with the written length) the built NumberResult, its plain outcome (Ok) the built OperationResult of
// WelreLio.Core.Results; Failure<T> makes the failure of each of these from the messages it is given.
global using CoreBlobData = WelreLio._x_xxx__xx_xxx___.ServiceResults.StreamResult;
global using LengthResult = WelreLio._x_xxx__xx_xxx___.ServiceResults.NumberResult;
global using ResultItem = WelreLio.Core.Results.OperationResult;

namespace WelreLio.Core.Results
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._x_xxx__xx_xxx___.ServiceResults;

    public static class Failure<T>
    {
        public static T Create(IEnumerable<string> errors)
        {
            var messages = errors == null ? new List<string>() : errors.Where(e => e != null).ToList();
            if (typeof(T) == typeof(OperationResult))
                return (T)(object)OperationResult.FromErrors(messages);
            if (typeof(T) == typeof(StreamResult))
                return (T)(object)StreamResult.Failure(messages);
            if (typeof(T) == typeof(NumberResult))
                return (T)(object)NumberResult.Failure(messages);
            if (typeof(T) == typeof(Result<WelreLio.Core.Model.Attachment>))
                return (T)(object)Result<WelreLio.Core.Model.Attachment>.Failure(messages);
            throw new NotSupportedException(typeof(T).FullName);
        }
    }
}

namespace WelreLio.Core.Paths
{
    // Where CoreBlobStore keeps its cached images and files by key, and an attachment's backup by backup id.
    public interface IBrainPathResolver
    {
        string GetImageCachePath(string key);

        string GetFileCachePath(string key);

        string GetBackupPath(WelreLio.Core.Model.Attachment attachment, System.Guid backupId);
    }
}

namespace WelreLio.Core.Storage.Local
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using WelreLio._x_xxx__xx_xxx___.ServiceResults;
    using WelreLio.Core.Model;
    using WelreLio.Core.Results;
    using FileUtilities = WelreLio.Core.Files.BrainFileUtility;

    // The built blob store contract (Core/Services/ICoreBlobStore, which the client registration binds to this class) is
    // this class's contract under other names, member for member in the same order and shape (the three other versions
    // of the contract line up the same way): each member hands on to CoreBlobStore's own with the brain the context runs
    // on. The plain path helpers (SaveStream, DeleteFile, FileExists, CreateDirectory), whose counterparts here work on
    // cache keys, do what their names say on the path given; DownloadAttachment, with none, reports whether the file is there.
    public sealed partial class CoreBlobStore
    {
        OperationResult ICoreBlobStore.CheckAttachment(CoreContext context, Attachment attachment)
        {
            return AttachmentExists(context.Brain, attachment) ? ResultItem.Ok(null) : ResultItem.FromErrors(null);
        }

        StreamResult ICoreBlobStore.UploadAttachment(CoreContext context, Attachment attachment, Stream content, bool overwrite)
        {
            return WriteAttachment(context.Brain, attachment, content, overwrite).ConvertTo<StreamResult>();
        }

        OperationResult ICoreBlobStore.DeleteAttachments(CoreContext context, HashSet<Attachment> attachments)
        {
            return DeleteAttachments(context.Brain, attachments);
        }

        Result<long> ICoreBlobStore.GetAttachmentSize(CoreContext context, Attachment attachment)
        {
            return GetAttachmentLength(context.Brain, attachment);
        }

        // A local store holds the file already: there is nothing to fetch, only whether it is there.
        OperationResult ICoreBlobStore.DownloadAttachment(CoreContext context, Attachment attachment)
        {
            return ((ICoreBlobStore)this).CheckAttachment(context, attachment);
        }

        OperationResult ICoreBlobStore.SyncAttachments(CoreContext context)
        {
            return TouchBrain(context.Brain);
        }

        StreamResult ICoreBlobStore.SaveStream(Stream stream, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Open(path, FileMode.Create))
            {
                stream.CopyTo(file);
            }

            return StreamResult.Empty();
        }

        OperationResult ICoreBlobStore.DeleteFile(string path)
        {
            File.Delete(path);
            return ResultItem.Ok(null);
        }

        OperationResult ICoreBlobStore.FileExists(string path)
        {
            return File.Exists(path) ? ResultItem.Ok(null) : ResultItem.FromErrors(null);
        }

        OperationResult ICoreBlobStore.CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
            return ResultItem.Ok(null);
        }

        OperationResult ICoreBlobStore.CopyAttachment(CoreContext context, Attachment attachment, Guid targetId)
        {
            var targetFolder = _filePathResolverFactory.Create(context.Brain).GetSourceFolderPath(targetId);
            return CopyAttachmentTo(context.Brain, attachment, Path.Combine(targetFolder, FileUtilities.DataFolderName, attachment.Location));
        }

        OperationResult ICoreBlobStore.AddAttachment(CoreContext context, Attachment attachment, Guid ownerId)
        {
            return RestoreAttachment(context.Brain, attachment, ownerId);
        }

        Result<Attachment> ICoreBlobStore.AddAttachment(CoreContext context, Guid ownerId, AttachmentType type, Guid attachmentId, AttachmentOrigin origin, string location)
        {
            return RestoreAttachment(context.Brain, ownerId, Attachment.SourceKind.Thought, attachmentId, type, location);
        }

        OperationResult ICoreBlobStore.ImportFile(CoreContext context, Attachment attachment, string path)
        {
            return ImportAttachment(context.Brain, attachment, path);
        }

        OperationResult ICoreBlobStore.ExportFile(CoreContext context, Attachment attachment, string path)
        {
            return CopyAttachmentTo(context.Brain, attachment, path);
        }

        OperationResult ICoreBlobStore.RenameAttachment(CoreContext context, Attachment attachment, string newName)
        {
            if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.ExternalDirectory)
            {
                RenameAttachmentFolder(context.Brain, attachment, newName);
            }
            else
            {
                RenameAttachmentFile(context.Brain, attachment, newName);
            }

            return ResultItem.Ok(null);
        }

        bool ICoreBlobStore.IsDownloaded(CoreContext context, Attachment attachment)
        {
            return AttachmentExists(context.Brain, attachment);
        }

        void ICoreBlobStore.RemoveAttachment(CoreContext context, Guid attachmentId)
        {
            TouchSourceFolder(context.Brain, attachmentId);
        }

        void ICoreBlobStore.SetHash(CoreContext context, Attachment attachment, string hash)
        {
            RenameAttachmentFile(context.Brain, attachment, hash);
        }

        void ICoreBlobStore.SetLocation(CoreContext context, Attachment attachment, string location)
        {
            RenameAttachmentFolder(context.Brain, attachment, location);
        }

        void ICoreBlobStore.OpenAttachment(CoreContext context, Attachment attachment)
        {
            MigrateLegacyFolder(context.Brain, attachment);
        }
    }
}
