using String = System.String;
using UInt64 = System.UInt64;
using Boolean = System.Boolean;
using IO = System.IO;
using Generic = System.Collections.Generic;
using Net = System.Net;
using Collections = System.Collections;
using Text = System.Text;
using System.Collections.Generic;

using System;

using WelreLio;

namespace WelreLio.Core.Services {
	/// <summary>
	/// Contract for attachment storage: upload, download, sync and file-system helpers. Attachment
	/// calls take the CoreContext, while the plain path helpers do not.
	/// </summary>
	public interface ICoreBlobStore {
		WelreLio.Core.Common.StatusResult CheckAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment);
		/// <summary>
		/// The overwrite flag decides whether existing content for this attachment may be replaced.
		/// The returned StreamResult carries the outcome of the write.
		/// </summary>
		WelreLio.Core.Common.StreamResult UploadAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, System.IO.Stream content, bool overwrite);
		/// <summary>
		/// Takes a HashSet, so each attachment in one call appears at most once.
		/// </summary>
		WelreLio.Core.Common.Result DeleteAttachments(CoreContext context, System.Collections.Generic.HashSet<WelreLio.Core.Model.Attachment> attachments);
		WelreLio.Core.Common.Result<long> GetAttachmentSize(CoreContext context, WelreLio.Core.Model.Attachment attachment);
		WelreLio.Core.Common.Result DownloadAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment);
		WelreLio.Core.Common.Result SyncAttachments(CoreContext context);
		/// <summary>
		/// Works on a raw path with no attachment record or context involved.
		/// </summary>
		WelreLio.Core.Common.StreamResult SaveStream(System.IO.Stream stream, string path);
		WelreLio.Core.Common.Result DeleteFile(string path);
        WelreLio.Core.Common.StatusResult FileExists(string path);
		WelreLio.Core.Common.StatusResult CreateDirectory(string path);
		/// <summary>
		/// targetId names the owner the copy is attached to. The source attachment is passed
		/// separately.
		/// </summary>
		WelreLio.Core.Common.Result CopyAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, System.Guid targetId);
		WelreLio.Core.Common.Result AddAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, System.Guid ownerId);
		/// <summary>
		/// This overload builds the attachment from its parts and returns it in the Result. The
		/// other overload attaches an existing instance.
		/// </summary>
		WelreLio.Core.Common.Result<WelreLio.Core.Model.Attachment> AddAttachment(CoreContext context, System.Guid ownerId, WelreLio.Core.Model.Attachment.AttachmentType type, System.Guid attachmentId, WelreLio.Core.Model.AttachmentOrigin origin, string location);
		WelreLio.Core.Common.Result ImportFile(CoreContext context, WelreLio.Core.Model.Attachment attachment, string path);
		WelreLio.Core.Common.Result ExportFile(CoreContext context, WelreLio.Core.Model.Attachment attachment, string path);
		WelreLio.Core.Common.Result RenameAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, string newName);
		/// <summary>
		/// Returns a plain bool, not a Result, so callers get no failure detail here.
		/// </summary>
		bool IsDownloaded(CoreContext context, WelreLio.Core.Model.Attachment attachment);
        /// <summary>
        /// Identifies the attachment by id alone, with no instance needed. It returns nothing, so
        /// failures are not reported to the caller.
        /// </summary>
        void RemoveAttachment(CoreContext context, System.Guid attachmentId);
		/// <summary>
		/// SetHash and SetLocation return void and report no outcome.
		/// </summary>
		void SetHash(CoreContext context, WelreLio.Core.Model.Attachment attachment, string hash);
		void SetLocation(CoreContext context, WelreLio.Core.Model.Attachment attachment, string location);
		void OpenAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment);
	}
}
