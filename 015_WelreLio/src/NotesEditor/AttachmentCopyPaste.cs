/*
 * Holds attachment items on an app-wide attachment clipboard and later imports them into a brain.
 * Copy and Cut share SetClipboardItems and differ only in the _isCut flag, which the paste methods
 * and ClearIfCut read afterwards. After a cut, a paste that imports at least one attachment
 * deletes the original item. A second class blocks activation while note generation is running or
 * awaiting confirmation.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.BrainHost;
using WelreLio.NodeModel;
using Xwt;

namespace WelreLio.NotesEditor
{
    public class AttachmentCopyPaste
    {
        /// <summary>
        /// Set by the latest Copy or Cut, and pasting leaves it unchanged, so each paste after one
        /// cut deletes its source item.
        /// </summary>
        private bool _isCut;

        private void SetClipboardItems(List<AttachmentItem> items)
        {
            // Only files, folders and web links reach the clipboard, and items of any other type
            // are dropped.
            AppSettings.AttachmentClipboard.SetItems(items.Where(item => item.Type == Attachments.AttachmentType.InternalFile || item.Type == Attachments.AttachmentType.ExternalFile || item.Type == Attachments.AttachmentType.InternalFolder || item.Type == Attachments.AttachmentType.WebLink || item.Type == Attachments.AttachmentType.ExternalFolder).ToList());
        }

        public void Copy(List<AttachmentItem> items)
        {
            _isCut = false;
            SetClipboardItems(items);
        }

        public void Cut(List<AttachmentItem> items)
        {
            _isCut = true;
            SetClipboardItems(items);
        }

        public void ClearIfCut()
        {
            // Clears the Xwt system clipboard, not the attachment clipboard.
            if (_isCut)
            {
                Clipboard.Clear();
            }
        }

        public void Paste(AttachmentItem item)
        {
            BrainService service = MainWindow.BrainService;
            // External folders, external files and web links import as External, and every other
            // type imports as Internal.
            Attachments.AttachmentLocation location = ((item.Type == Attachments.AttachmentType.ExternalFolder) || (item.Type == Attachments.AttachmentType.ExternalFile) || (item.Type == Attachments.AttachmentType.WebLink)) ? Attachments.AttachmentLocation.External : Attachments.AttachmentLocation.Internal;
            bool sameBrain = item.Owner.BrainId == MainWindow.CurrentBrain.Id;
            OperationResult.AttachmentsResult result = service.ImportAttachments(BrainService.CreateAttachmentSpec(location, new string[] { item.Location }), AttachmentImportMode.FromClipboard, false, sameBrain, new string[] { item.Location });
            // The original survives a failed or empty import, and its preview and index entries
            // are dropped before deletion.
            if (result.Succeeded() && result.Data.Attachments.Count > 0 && _isCut)
            {
                AttachmentPreviewCache.Invalidate(item.Location);
                AttachmentIndex.Remove(item.Location);
                service.DeleteAttachment(item.Id, true);
            }
        }

        public OperationResult.AttachmentsResult PasteFrom(Attachments.IAttachmentSource source, AttachmentItem item)
        {
            BrainService service = MainWindow.BrainService;
            Attachments.AttachmentLocation location = ((item.Type == Attachments.AttachmentType.ExternalFolder) || (item.Type == Attachments.AttachmentType.ExternalFile) || (item.Type == Attachments.AttachmentType.WebLink)) ? Attachments.AttachmentLocation.External : Attachments.AttachmentLocation.Internal;
            bool sameBrain = item.Owner.BrainId == source.BrainId;
            // Follows the same steps as Paste, but against the given source brain, and hands the
            // result back to the caller.
            OperationResult.AttachmentsResult result = service.ImportAttachmentsFrom(source, BrainService.CreateAttachmentSpec(location, new string[] { item.Location }), AttachmentImportMode.FromSource, sameBrain, new string[] { item.Location });
            if (result.Succeeded() && result.Data.Attachments.Count > 0 && _isCut)
            {
                service.DeleteAttachment(item.Id, true);
            }
            return result;
        }
    }

    public class NoteGenerationActivationPreventer : IActivationPreventer
    {
        public bool PreventActivation()
        {
            // Returning true blocks activation, and the null-conditional chain skips the nudge if
            // the window, pane or panel is absent.
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
            {
                MainWindow.Instance?.NotesPane?.NoteGenerationPanel?.BringToAttention();
                return true;
            }
            return false;
        }
    }
}
