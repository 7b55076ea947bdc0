/*
 * Defines the desktop commands that act on attachments: delete, edit a URL location, encrypt, open
 * from the local file list, and permanently decrypt. Each command derives from WelreLioCommand and
 * reads the shared selection through Values, SelectedValues and flags such as IsApplicable,
 * IsInsideLocalFileList and IsPermanentDecryptEnabled. These decide menu placement and
 * availability before OnExecuteCustomCommand runs. Changes go to a brain session through
 * DeleteAttachment(s) or UpdateLocation, and feedback goes through UiServices.Notifier. Deleting
 * several attachments runs on a background task, while the other commands run on the calling
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataContracts;
using WelreLio.Core.DataExchange;
using WelreLio.Core.IO;
using WelreLio.Desktop.Controls;
using WelreLio.Skia;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Delete command used to delete attachments
    /// </summary>
    [IxlerioCommand("Attachment.DeleteAttachment")]
    public class DeleteAttachmentCommand : WelreLioCommand
    {
        /// <summary>
        /// The label and the shortcut label share the count-based key from GetCountedKey and differ
        /// only in the index passed to Messages.Get, 0 here and 1 below.
        /// </summary>
        public override string GetLabel(IExecutingContext context) => Messages.Get(GetCountedKey(Values.Count, null), 0, false);

        public override string GetShortcutLabel(IExecutingContext context) => Messages.Get(GetCountedKey(Values.Count, null), 1, false);

        public override bool IsAvailable(IExecutingContext context) => IsApplicable;

        protected override void OnExecuteCustomCommand(IExecutingContext executingContext)
        {
            // When a list item is selected and has selected values, only those are deleted, from
            // that item's brain. Otherwise every item in Values is deleted, from the current
            // brain. The ?. on the next line lets it run before the null check without throwing.
            var delAttachments = SelectedValues;
            BrainSession selection = SelectedAttachmentListItem?.Brain;
            if (SelectedAttachmentListItem == null || SelectedValues.Count == 0)
            {
                delAttachments = Values;
                selection = AppState.CurrentBrain;
            }
            DeleteAttachments(selection, delAttachments);
            // After deletion, the attachment list panel is hidden once its widget has no selected
            // items left.
            if (Workspace.AttachmentList != null && Workspace.AttachmentList.ListWidget.Selection.GetSelectedItems().Count == 0)
            {
                PanelHelper.Hide(Workspace.AttachmentList.Panel.Container);
            }
            if (AppState.MainView?.ActiveAttachment != null)
            {
                // The main view's active attachment is cleared when its Id matches the
                // AttachmentId of any deleted item, so the view does not keep showing a removed
                // attachment.
                if (delAttachments.Find(item => item.AttachmentId == AppState.MainView.ActiveAttachment.Id.Value) != null)
                {
                    AppState.MainView.ActiveAttachment = null;
                }
            }
        }

        /// <summary>
        /// An empty list returns at once. A single attachment is deleted synchronously and its
        /// links are put back on failure. Two or more are deleted on a thread-pool task, so this
        /// method returns before that deletion ends.
        /// </summary>
        private void DeleteAttachments(BrainSession selection, List<AttachmentItem> delAttachments)
        {
            if (delAttachments.Count == 0)
            {
                return;
            }
            
            if (delAttachments.Count == 1)
            {
                // Linked and path entries for the local path are collected before the delete, so
                // that a failed delete can restore and reattach them to the same path.
                List<LinkedEntry> linkedEntries = LinkedEntry.FindByPath(delAttachments[0].LocalPath);
                List<PathEntry> pathEntries = PathEntry.FindByPath(delAttachments[0].LocalPath);
                var error = selection.DeleteAttachment(delAttachments[0].AttachmentId, true);
                if (error.Failed())
                {
                    // The error detail is the first entry of error.Errors, or a fallback message
                    // when that list is null or empty.
                    UiServices.Notifier.RunError(Messages.Get(Unscramble("pU/<*8)2\u0002\u0017\u000E®Ãëùù×Ï", "\u0093IR\u0004òç%"), 1, false), (error.Errors == null || error.Errors.Count == 0) ? Messages.Get(Unscramble("", "\u001E-;`Þ½BÅg"), 1, false) : error.Errors[0]);
                    foreach (var value in linkedEntries)
                    {
                        value.Restore(delAttachments[0].LocalPath);
                    }
                    foreach (var value in pathEntries)
                    {
                        value.Reattach(delAttachments[0].LocalPath);
                    }
                }
                return;
            }

            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                Guid taskId = UiServices.BackgroundTasks.StartBackgroundTask(Messages.Get(Unscramble("", "£\u0090á\"Sël\u0098wî¬·"), 0, false));
                Notifier notifier = UiServices.Notifier;
                // One StatusMessage object is posted, then updated and posted again on each
                // progress report, and finally marked Finished. The notifier therefore sees a
                // single message change state rather than many separate ones.
                StatusMessage dataPoint = StatusMessage.Create(Messages.Get(Unscramble("äØÇÛ¢\u00A0¢³³\u0090Å¶\u009Cmm{\u007FsCjFM!$&89\r\u001E\u0002", "L\u0007(*1¢"), 0, false), selection.BrainId, selection.Account.AccountId, StatusMessage.MessageKind.Progress, MessagePriority.High);
                notifier.Post(dataPoint);

                // Collects the AttachmentId of each item to delete, in list order.
                List<Guid> brainIds = new List<Guid>();
                foreach (var att in delAttachments)
                {
                    brainIds.Add(att.AttachmentId);
                }
                // The callback copies each reported int into dataPoint.Progress and reposts the
                // same message.
                selection.DeleteAttachments(brainIds, true, new Action<int>((int pro) =>
                {
                    dataPoint.Progress = pro;
                    UiServices.Notifier.Post(dataPoint);
                }));

                dataPoint.Kind = StatusMessage.MessageKind.Finished;
                notifier.Post(dataPoint);

                // A separate Information message is posted after the progress message is finished.
                // The background task is completed only after both posts.
                string error = Messages.Get(Unscramble("", "8\u0089¦Û\u009F6ÜÏÔé"), 0, false);
                UiServices.Notifier.Post(StatusMessage.Create(error, selection.BrainId, selection.Account.AccountId, StatusMessage.MessageKind.Information, MessagePriority.Normal));
                UiServices.BackgroundTasks.CompleteBackgroundTask(taskId);
            }));
        }

        /// <summary>
        /// Builds a key by summing the first four characters of seed into a char. It then XORs the
        /// character at index i with (key + 7 * i) % 255, because % binds tighter than ^. For
        /// example, with key 100, index 2 uses 114 and index 30 uses 310 % 255 = 55. Applying it
        /// twice with the same seed returns the input.
        /// </summary>
        private static string Unscramble(string text, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>Edit location command for attachments.</summary>
    [IxlerioCommand("Attachment.EditLocationToolbar")]
    public class EditLocationToolbarAttachmentCommand : EditLocationAttachmentCommand
    {
        /// <summary>
        /// The toolbar variant always appears in the contextual menu and stays out of the local
        /// layout and external application menus. It is available only in the toolbar, with exactly
        /// one attachment whose actual location is a URL.
        /// </summary>
        public override bool IsInContextualMenu(IExecutingContext context) => true;

        public override bool IsAvailable(IExecutingContext context) => IsInToolbar_ && Values.Count == 1 && Values[0].ActualLocationType == AttachmentLocation.Kind.Url;

        public override bool IsInLocalLayoutMenu => false;

        public override bool IsInExternalApplicationMenu => false;
    }

    [IxlerioCommand("Attachment.EditLocation")]
    public class EditLocationAttachmentCommand : WelreLioCommand
    {
        /// <summary>
        /// The base command shows in the contextual menu only under the toolbar condition of
        /// exactly one URL attachment.
        /// </summary>
        public override bool IsInContextualMenu(IExecutingContext context) => IsInToolbar_ && Values.Count == 1 && Values[0].ActualLocationType == AttachmentLocation.Kind.Url;

        protected override void OnExecuteCustomCommand(IExecutingContext executingContext)
        {
            // Only the first value is edited. Placement falls back in order: an existing location
            // editor, then a point next to the attachment on the main view, then the main panel at
            // the mouse if not disposed, then the canvas at the mouse. Nothing is shown when
            // Workspace.Current or MainView is null.
            var attachment = Values[0];
            var editor = FindLocationEditor(attachment);
            if (editor != null)
            {
                LocationEditor.Show(editor, attachment, LocationEditor.EditMode.Location);
                return;
            }
            if (Workspace.Current != null && AppState.MainView != null)
            {
                Point? position = AppState.MainView.GetAttachmentPosition(attachment.AttachmentId);
                if (position.HasValue)
                {
                    // Offsets the editor 10 to the right and 12 up from the attachment, for
                    // example (200, 80) becomes (210, 68).
                    var location = new Point(position.Value.X + 10d, position.Value.Y - 12d);
                    LocationEditor.Show(AppState.MainView.Canvas, attachment, LocationEditor.EditMode.Location, location, false);
                    return;
                }
                if (!AppState.MainPanel.Container.IsDisposed)
                {
                    LocationEditor.Show(AppState.MainPanel, attachment, LocationEditor.EditMode.Location, Xwt.Desktop.MouseLocation, true);
                    return;
                }
                LocationEditor.Show(AppState.MainView.Canvas, attachment, LocationEditor.EditMode.Location, Xwt.Desktop.MouseLocation, true);
            }
        }
    }

    [IxlerioCommand("Attachment.Encrypt")]
    public class EncryptAttachmentCommand : WelreLioCommand
    {
        private readonly static ILogger _logger = LogManager.GetLogger(Unscramble("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>TqHART%;a\u00152\u0014\u00123\rôæíýñÆÄÅìÐ\u008F®»µ¡\u0086\u009D\u009A\u009Fhi", "íäô×Ò"));

        /// <summary>
        /// Hidden from the contextual menu when contextual placement is off or the command runs
        /// inside the local file list.
        /// </summary>
        public override bool IsInContextualMenu(IExecutingContext context)
        {
            if (!IsInContextualMenu_ || IsInsideLocalFileList)
            {
                return false;
            }
            return true;
        }

        public override bool IsAvailable(IExecutingContext context)
        {
            if (IsInsideLocalFileList || !IsApplicable)
            {
                return false;
            }

            // Every value must be Local or Virtual. An empty Values passes this loop but fails the
            // count check that follows, so only a single attachment qualifies.
            foreach (var att in Values)
            {
                if (att.Location.Type != AttachmentLocation.Kind.Local && att.Location.Type != AttachmentLocation.Kind.Virtual)
                {
                    return false;
                }
            }
            return Values.Count == 1;
        }

        protected override void OnExecuteCustomCommand(IExecutingContext executingContext)
        {
            foreach (var att in Values)
            {
                EncryptionSettings settings = new EncryptionSettings(att.LocalPath);
                // Encryption runs only when the mode read for the file's path from the preferences
                // equals a stored message string. Otherwise the attachment is left unchanged.
                if (settings.GetMode(AppState.Preferences) == Messages.Get(Unscramble("\u0081¥²¶\u008E\u008FÁ³\u0093f~jjU\u0006jX^62\"-", ""), 0, false))
                {
                    AppState.MainPanel.PauseProgressCounter();
                    // The encrypted output is written beside the original, with the encrypted
                    // extension appended. The original is deleted only if that output file exists
                    // afterwards.
                    string path = att.LocalPath + Files.WelreLioEncryptedFileExtention;
                    SharpFile.CreateBlankFile(path);
                    Files.Encrypt(att.LocalPath, path, settings.EncryptionKey, settings.Salt, 1048576);
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(att.LocalPath);
                    }

                    // The brain's location record for the parent is updated with the attachment's
                    // actual parameters after the files change.
                    AppState.CurrentBrain.UpdateLocation(att.ParentId, att.ActualParameters);
                }
            }
        }

        /// <summary>
        /// Same transform as Unscramble in DeleteAttachmentCommand.
        /// </summary>
        private static string Unscramble(string text, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [IxlerioCommand("Attachment.Decrypt")]
    public class DecryptAttachmentCommand : WelreLioCommand
    {
        public override bool IsInContextualMenu(IExecutingContext context)
        {
            return IsInsideLocalFileList;
        }

        public override bool IsAvailable(IExecutingContext context)
        {
            // Requires the local file list, permanent decryption turned off and exactly one value.
            // Running the command opens each value by id through the main panel.
            return IsInsideLocalFileList && !IsPermanentDecryptEnabled && Values.Count == 1;
        }

        protected override void OnExecuteCustomCommand(IExecutingContext executingContext)
        {
            foreach (var att in Values)
            {
                AppState.MainPanel.OpenFile(att.AttachmentId);
            }

        }
    }

    [IxlerioCommand("Attachment.DecryptPermanently")]
    public class DecryptPermanentlyAttachmentCommand : WelreLioCommand
    {
        /// <summary>
        /// Shown in the contextual menu whenever permanent decryption is enabled. Availability also
        /// requires IsApplicable.
        /// </summary>
        public override bool IsInContextualMenu(IExecutingContext context)
        {
            return IsPermanentDecryptEnabled;
        }

        public override bool IsAvailable(IExecutingContext context)
        {
            return IsPermanentDecryptEnabled && IsApplicable;
        }

        protected override void OnExecuteCustomCommand(IExecutingContext executingContext)
        {
            foreach (var att in Values)
            {
                // Acts only when an original file name is found and it differs from the
                // attachment's full path.
                string originalFileName = SharpFile.GetOriginalFileName(att.FullPath);
                if (originalFileName != null && originalFileName != att.FullPath)
                {
                    // Drops as many trailing characters as the encrypted extension has, and does
                    // not check that FullPath actually ends with it.
                    string newFileName = att.FullPath.Remove(att.FullPath.Length - Files.WelreLioEncryptedFileExtention.Length);
                    if (System.IO.File.Exists(newFileName))
                    {
                        // When the target name already exists, an error is shown, nothing is
                        // copied and the encrypted file is kept.
                        UiServices.Notifier.RunError(Messages.Get(Unscramble("\u007F\\34/29M.\u0014\u001B\rÿýàþÆïÙÛÛ\u0084\u00A0¡¿\u0080\u008C\u0096³\u0085l\u007Fgi", "L\u0008¥8-î!ÈëQ\u007Fr"), 0, false), Messages.Get(Unscramble("ö§º£¶¹\u0080Â·\u009Fa{igj@HuS--\u000E:/\u0001\n\u0016\0ÅÿçæèÐ", ""), 1, false));
                    }
                    else
                    {
                        // The copy runs before the delete, so the encrypted file is removed only
                        // after the copy returns.
                        System.IO.File.Copy(originalFileName, newFileName);
                        System.IO.File.Delete(att.FullPath);
                    }
                    // Runs in both branches, including after the error, so the location record is
                    // refreshed either way.
                    AppState.CurrentBrain.UpdateLocation(att.ParentId, att.ActualParameters);
                }
            }
        }

        /// <summary>
        /// Same transform as Unscramble in DeleteAttachmentCommand.
        /// </summary>
        private static string Unscramble(string text, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
