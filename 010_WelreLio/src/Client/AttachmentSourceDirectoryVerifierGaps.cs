// Gap: what the attachment-folder verifier (AttachmentSourceDirectoryVerifier.4.cs, registered by the start's client
// registration as IAttachmentSourceDirectoryVerifier and resolved by the file-system event processor) calls and no file
// declares under these names. Each is joined to the built class that does the job where one stands, else written from
// its callers:
// - a source's attachment folder: the source's folder itself (the resolver's GetSourceFolderPath, under its own
//   name), which the client's own factory (ClientBrainFilePathResolverFactory.CreateWithAccessContext, that the verifier
//   takes) lays out as brain data folder / account key / brain key / source id, and whose inbox folder "BrainBox" is the
//   inbox thought's attachments folder (InboxContext.cs, Migrator.cs); the notes folder "Notes" inside it and an
//   attachment's place under the one or the other, as the verifier builds and compares them;
// - the brain data connection of an access context: the registered brain data manager's context of that brain (011
//   SqliteBrainDataConnectionManager.CreateContext), reading the brain's attachments by source;
// - the brain logic calls on a transaction (the client's BrainLogic, whose written half, BrainLogic.cs, is not built and
//   holds none of them): an attachment added, removed, its file facts set, pointed at a file outside the brain; a thought
//   or link looked up. An addition, removal or file-facts change needs write access (the access context's Write or
//   Admin), else it is refused as unauthorized (error "Unauthorized", chosen), as the verifier expects; pointing a record
//   at the desktop copy of a refused file follows such a refusal and is not checked again;
// - the image cache's removal (IImageManager.Invalidate) and the notes editor's image reload (008 FileCacheHelper's
//   Invalidate, RequestResend of its listed-out copy ImageTracker: the image is sent again on the next page request);
// - the notification manager's broadcast and asked alert (the notifier shows them; it asks nothing, so no action is picked);
// - ClientLogic.SaveAttachmentToRevert, as ClientLogic.7.cs (not built) writes it.
// The image extensions whose cached images are dropped stand only as hidden text in the tree: left empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Response;

namespace WelreLio.Core.IO
{
    public sealed partial class BrainFilePathResolver
    {
        public const string NotesDirectoryName = "Notes";

        public string ResolveAttachmentsDirectory(Guid sourceId) => GetSourceFolderPath(sourceId);

        public string ResolveNotesDirectory(Guid sourceId) => Path.Combine(ResolveAttachmentsDirectory(sourceId), NotesDirectoryName);

        public string ResolveFullAttachmentLocation(Attachment attachment)
        {
            switch (attachment.Type)
            {
                case AttachmentType.File:
                case AttachmentType.Folder:
                case AttachmentType.NoteFile:
                case AttachmentType.NoteFolder:
                    return Path.Combine(ResolveAttachmentsDirectory(attachment.SourceId), attachment.Location.Replace('/', Path.DirectorySeparatorChar));
                case AttachmentType.NotesNote:
                    return Path.Combine(ResolveNotesDirectory(attachment.SourceId), attachment.Location);
                default:
                    return attachment.Location;
            }
        }
    }

}

namespace WelreLio.Core.Data
{
    public static class BrainDataConnectionAccess
    {
        public static WelreLio.Data.Sqlite.BrainDataContext GetConnection(this IBrainDataConnectionManager manager, AccessContext accessContext)
        {
            return manager.CreateContext(new WelreLio.Data.Sqlite.BrainDescriptor { Id = accessContext.BrainId });
        }
    }
}

namespace WelreLio.Data.Sqlite
{
    public sealed partial class BrainDataContext
    {
        public List<Attachment> GetAllAttachments(Guid sourceId)
        {
            return Set<Attachment>().Where(attachment => attachment.SourceId == sourceId).ToList();
        }

        public T Get<T>(Guid id) where T : class
        {
            return Set<T>().Find(id);
        }
    }
}

namespace WelreLio.Core.Model
{
    public static class AccessContextRights
    {
        extension(AccessContext accessContext)
        {
            public bool CanWrite => accessContext.AccessType == AccessType.Write || accessContext.AccessType == AccessType.Admin;
        }

        // The rich note format the verifier tags a found notes file with (NoteType.Rtf; NoteFormat names two rich formats).
        extension(NoteFormat)
        {
            public static NoteFormat Rtf => NoteFormat.RichNoteWithParagraphGaps;
        }
    }
}

namespace WelreLio.Core.Response
{
    public static class UnauthorizedResponses
    {
        public const string UnauthorizedError = "Unauthorized";

        public static bool HasUnauthorizedError<T>(this Response<T> response) where T : Response<T>, new()
        {
            return response.Errors != null && response.Errors.Contains(UnauthorizedError);
        }
    }
}

namespace WelreLio.Client
{
    using WelreLio.Core.Data;

    public partial class BrainLogic
    {
        public static readonly HashSet<string> IMAGE_FILE_EXTENSIONS = new HashSet<string>();

        public BasicResponse GetThought(AccessContext accessContext, Guid thoughtId)
        {
            using (var connection = connectionManager.GetConnection(accessContext))
            {
                var thought = connection.Get<WelreLio.Data.Sqlite.BrainDataThought>(thoughtId);
                return thought != null && thought.DeletedDateTime == null ? BasicResponse.CreateSuccess() : BasicResponse.CreateError("Thought not found");
            }
        }

        public BasicResponse GetLink(AccessContext accessContext, Guid linkId)
        {
            using (var connection = connectionManager.GetConnection(accessContext))
            {
                return connection.Get<Link>(linkId) != null ? BasicResponse.CreateSuccess() : BasicResponse.CreateError("Link not found");
            }
        }

        public BasicResponse AttachInternalFile(BrainTransaction transaction, Attachment attachment, bool isUserAction, Stream fileStream, bool isMove, string source)
        {
            if (!transaction.AccessContext.CanWrite)
                return BasicResponse.CreateError(UnauthorizedResponses.UnauthorizedError);
            transaction.Connection.Add(attachment);
            return BasicResponse.CreateSuccess();
        }

        public BasicResponse RemoveAttachment(BrainTransaction transaction, Guid attachmentId, bool isUserAction)
        {
            if (!transaction.AccessContext.CanWrite)
                return BasicResponse.CreateError(UnauthorizedResponses.UnauthorizedError);
            var attachment = transaction.Connection.Get<Attachment>(attachmentId);
            if (attachment == null)
                return BasicResponse.CreateError("Attachment not found");
            transaction.Connection.Remove(attachment);
            return BasicResponse.CreateSuccess();
        }

        public BasicResponse SetAttachmentFileInfo(BrainTransaction transaction, Guid attachmentId, DateTime fileModificationDateTime, long dataLength)
        {
            if (!transaction.AccessContext.CanWrite)
                return BasicResponse.CreateError(UnauthorizedResponses.UnauthorizedError);
            var attachment = transaction.Connection.Get<Attachment>(attachmentId);
            if (attachment == null)
                return BasicResponse.CreateError("Attachment not found");
            attachment.FileModificationDateTime = fileModificationDateTime;
            attachment.DataLength = dataLength;
            attachment.ModificationDateTime = DateTime.UtcNow;
            return BasicResponse.CreateSuccess();
        }

        public BasicResponse SetReadOnlyAttachmentExternal(BrainTransaction transaction, Guid attachmentId, string path)
        {
            var attachment = transaction.Connection.Get<Attachment>(attachmentId);
            if (attachment == null)
                return BasicResponse.CreateError("Attachment not found");
            attachment.Type = attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.NoteFolder ? AttachmentType.ExternalFolder : AttachmentType.ExternalFile;
            attachment.Location = path;
            attachment.ModificationDateTime = DateTime.UtcNow;
            return BasicResponse.CreateSuccess();
        }

        private readonly IBrainDataConnectionManager connectionManager;

        public BrainLogic(IBrainDataConnectionManager connectionManager)
        {
            this.connectionManager = connectionManager;
        }
    }

    public partial class ClientLogic
    {
        public void SaveAttachmentToRevert(Guid userId, Guid brainId, Guid attachmentId)
        {
            using (var conn = _clientDataConnectionManager.GetConnection())
            {
                var attachmentToRevert = WelreLio.Client.Model.AttachmentToRevert.Create(userId, brainId, attachmentId);

                if (conn.Get<WelreLio.Client.Model.AttachmentToRevert>(attachmentToRevert.Id) == null)
                {
                    conn.Insert(attachmentToRevert);
                    conn.SaveChanges();
                }
            }
        }
    }

    public partial class NotificationManager
    {
        public void BroadcastNotification(Notification notification)
        {
            notifier.ShowMessage(string.Empty, notification.Message);
        }

        public string RaiseAlertForResult(string title, string message, string[] actions)
        {
            notifier.ShowMessage(title, message);
            return null;
        }
    }

    public sealed partial class Notification
    {
        public enum DurationType
        {
            SoftError,
            Short,
            Normal,
            Never,
        }

        public string Message { get; set; }

        public DurationType Duration { get; set; }

        public static Notification CreateSystemNotification(string message, DurationType duration)
        {
            return new Notification { Message = message, Duration = duration };
        }
    }

    public static class AttachmentFolderAccess
    {
        public static void ForceImageReload(this Ixlerio._xx_xxx__x_x____x__xx_xx.FileCacheHelper tracker, string path, string pageUrl) => tracker.Invalidate(path, pageUrl);
    }

    public static class FileManager
    {
        public static string GetNotesFileName(NoteFormat format) => WelreLio.Core.Notes.NoteFileNames.GetFileName(format);

        public static string GetNewPathIfDuplicateNameExists(string path) => WelreLio.Core.Files.BrainFileUtility.GetUniquePath(path);
    }
}

namespace WelreLio.Graphics
{
    public static class ImageManagerRemoval
    {
        public static void RemoveImage(this WelreLio.Graphics.Imaging.IImageManager imageManager, string path) => imageManager.Invalidate(path);
    }
}

namespace Ixlerio.Model
{
    public static class IxlerioImageManager
    {
        public static Ixlerio._xx_xxx__x_x____x__xx_xx.FileCacheHelper Instance => Ixlerio._xx_xxx__x_x____x__xx_xx.FileCacheHelper.Instance;
    }
}
