/*
 * Declares the storage contract for attachments and raw files. Attachment operations take a
 * CoreContext plus an Attachment and report through OperationResult, Result<T> or StreamResult.
 * The path-only members SaveStream, DeleteFile, FileExists and CreateDirectory work on plain paths
 * with no context. The setters, RemoveAttachment and OpenAttachment return nothing, so callers get
 * no status from them.
 */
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
	public interface ICoreBlobStore {
		WelreLio.Core.Results.OperationResult CheckAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment);
		WelreLio._x_xxx__xx_xxx___.ServiceResults.StreamResult UploadAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, System.IO.Stream content, bool overwrite);
		/// <summary>
		/// Takes a HashSet, so attachments that are equal under the Attachment type's equality are
		/// passed only once.
		/// </summary>
		WelreLio.Core.Results.OperationResult DeleteAttachments(CoreContext context, System.Collections.Generic.HashSet<WelreLio.Core.Model.Attachment> attachments);
		WelreLio.Core.Results.Result<long> GetAttachmentSize(CoreContext context, WelreLio.Core.Model.Attachment attachment);
		WelreLio.Core.Results.OperationResult DownloadAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment);
		WelreLio.Core.Results.OperationResult SyncAttachments(CoreContext context);
		WelreLio._x_xxx__xx_xxx___.ServiceResults.StreamResult SaveStream(System.IO.Stream stream, string path);
		WelreLio.Core.Results.OperationResult DeleteFile(string path);
        /// <summary>
        /// Existence is reported through the OperationResult rather than a bool, unlike
        /// IsDownloaded.
        /// </summary>
        WelreLio.Core.Results.OperationResult FileExists(string path);
		WelreLio.Core.Results.OperationResult CreateDirectory(string path);
		WelreLio.Core.Results.OperationResult CopyAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, System.Guid targetId);
		/// <summary>
		/// This AddAttachment overload attaches an existing Attachment object to ownerId and
		/// returns only a status.
		/// </summary>
		WelreLio.Core.Results.OperationResult AddAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, System.Guid ownerId);
		/// <summary>
		/// This overload builds the attachment from its parts and returns it in a Result, so the
		/// caller receives the Attachment instance.
		/// </summary>
		WelreLio.Core.Results.Result<WelreLio.Core.Model.Attachment> AddAttachment(CoreContext context, System.Guid ownerId, WelreLio.Core.Model.AttachmentType type, System.Guid attachmentId, WelreLio.Core.Model.AttachmentOrigin origin, string location);
		WelreLio.Core.Results.OperationResult ImportFile(CoreContext context, WelreLio.Core.Model.Attachment attachment, string path);
		WelreLio.Core.Results.OperationResult ExportFile(CoreContext context, WelreLio.Core.Model.Attachment attachment, string path);
		WelreLio.Core.Results.OperationResult RenameAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment, string newName);
		bool IsDownloaded(CoreContext context, WelreLio.Core.Model.Attachment attachment);
        /// <summary>
        /// Takes only the id, unlike the neighbouring members that take an Attachment object.
        /// </summary>
        void RemoveAttachment(CoreContext context, System.Guid attachmentId);
		void SetHash(CoreContext context, WelreLio.Core.Model.Attachment attachment, string hash);
		void SetLocation(CoreContext context, WelreLio.Core.Model.Attachment attachment, string location);
		void OpenAttachment(CoreContext context, WelreLio.Core.Model.Attachment attachment);
	}
}
