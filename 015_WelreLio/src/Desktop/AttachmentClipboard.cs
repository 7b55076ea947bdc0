/*
 * Moves note attachments between the shared clipboard and the current database, with cut and copy
 * differing only in the isCut flag. Copy and Cut keep only the Text, File, Note, Image and
 * Attachment types and put that list on the clipboard. Paste and PasteInto then add the
 * attachment's file path as new note content. After a cut, a successful add that yields at least
 * one attachment deletes the original, and OnPasted clears the system clipboard.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Data;
using WelreLio.Model;
using WelreLio.Model.Notes;
using Xwt;

namespace WelreLio.Desktop;

public class AttachmentClipboard
{
    /// <summary>
    /// Set by the latest Copy or Cut and read later by OnPasted, Paste and PasteInto, so it must be
    /// set before pasting.
    /// </summary>
    private bool isCut;

    private void PutOnClipboard(List<ClipboardAttachment> attachments)
    {
		DesktopServices.SharedClipboard.SetItems(attachments.Where(attachment =>
        {
            return attachment.Type == NoteType.Text ||
                   attachment.Type == NoteType.File ||
                   attachment.Type == NoteType.Note ||
                   attachment.Type == NoteType.Image ||
                   attachment.Type == NoteType.Attachment;
        }).ToList());
    }

    public void Copy(List<ClipboardAttachment> attachments)
    {
        isCut = false;
        PutOnClipboard(attachments);
    }

    public void Cut(List<ClipboardAttachment> attachments)
    {
        isCut = true;
        PutOnClipboard(attachments);
    }

    public void OnPasted()
    {
        if (isCut)
        {
            Clipboard.Clear();
        }
    }

    public void Paste(ClipboardAttachment attachment)
    {
        WelreLioDB database = App.CurrentDatabase;
        EditorMode editorMode;
        // Attachment, File and Image get content that can hold images; any other type, such as
        // Text or Note, is pasted as text only.
        if (attachment.Type == NoteType.Attachment ||
            attachment.Type == NoteType.File ||
            attachment.Type == NoteType.Image)
        {
            editorMode = EditorMode.ImageAndText;
        }
        else
        {
            editorMode = EditorMode.TextOnly;
        }

		// The cast throws if Owner is not a BrainItem; the result says whether the attachment
		// comes from the current brain.
		var sameBrain = ((BrainItem)attachment.Owner).BrainId == App.CurrentBrain.Id;
		var result = database.AddAttachments(WelreLioDB.CreateNoteContent(editorMode, new string[] { attachment.FilePath }), EditNoteBehavior.Insert, false, sameBrain, new string[] { attachment.FilePath });
		// Only a cut whose add produced at least one attachment removes the original, first
		// releasing its cached file and preview.
		if (result.Succeeded() && result.Data.Attachments.Count > 0 && isCut)
        {
			AttachmentFileCache.Release(attachment.FilePath);
			AttachmentPreviews.Remove(attachment.FilePath);
            database.DeleteAttachment(attachment.AttachmentId, true);
        }
    }

    public NoteEdit.Result PasteInto(IAttachmentSource source, ClipboardAttachment attachment)
    {
        WelreLioDB database = App.CurrentDatabase;
        EditorMode editorMode;
        if (attachment.Type == NoteType.Attachment ||
            attachment.Type == NoteType.File ||
            attachment.Type == NoteType.Image)
        {
            editorMode = EditorMode.ImageAndText;
        }
        else
        {
            editorMode = EditorMode.TextOnly;
        }

		// Compares with the target source's brain rather than the current one, and the new content
		// is appended, not inserted.
		var sameBrain = ((BrainItem)attachment.Owner).BrainId == source.BrainId;
		var result = database.AddAttachmentsTo(source, WelreLioDB.CreateNoteContent(editorMode, new string[] { attachment.FilePath }), EditNoteBehavior.Append, sameBrain, new string[] { attachment.FilePath });
		if (result.Succeeded() && result.Data.Attachments.Count > 0 && isCut)
        {
            database.DeleteAttachment(attachment.AttachmentId, true);
        }

		return result;
    }
}
