/*
 * Provides two commands that act on exactly one selected attachment: renaming it through a pop-up
 * name box, and revealing it in the system file manager. Renaming places the box in one of three
 * ways: next to the attachment's widget, at its spot in the studio panel, or at the mouse on the
 * canvas. The box's callback checks the new name and may offer to keep the file extension. It then
 * passes the rename to `AlternateHost` when one is set, otherwise to the brain controller, and on
 * failure calls `Restore` on the file watchers and open-file trackers found for the old path. The
 * toolbar variants inherit all behaviour and differ only in visibility and menu placement.
 */
using System.Collections.Generic;
using Xwt;
using WelreLio.Controllers;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Utilities;

namespace WelreLio.Commands
{
    /// <summary>
    /// Inherits `CanExecute` and execution unchanged; it only makes the command always visible and
    /// keeps it out of the main and context menus.
    /// </summary>
    [InterComponent("Attachment.RenameAttachmentToolbar")]
    public class RenameAttachmentToolbarCommand : RenameAttachmentCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            return true;
        }

        public override bool ShowInMainMenu { get { return false; } }

        public override bool ShowInContextMenu { get { return false; } }
    }

    [InterComponent("Attachment.RenameAttachment")]
    public class RenameAttachmentCommand : AttachmentCommandBase
    {
        /// <summary>
        /// Requiring exactly one selected attachment is what lets `ExecuteOnSelection` read
        /// `SelectedAttachments[0]` without a bounds check.
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            return CanRename && SelectedAttachments.Count == 1;
        }

        protected override void ExecuteOnSelection(CommandContext context)
        {
            var item = SelectedAttachments[0];

            // A visible widget takes priority; the studio position and the canvas mouse location
            // are used only when no widget is found.
            AttachmentWidget attachmentWidget = FindAttachmentWidget(item);

            if (attachmentWidget is not null)
            {
                ShowRenameInput(attachmentWidget, item, RenameAttachmentCommand.DragPlace.FileName);
                return;
            }

            // When there is no current brain or no studio, no rename box opens at all.
            if (Workspace.CurrentBrain is not null && BrainView.Studio is not null)
            {
                Point? studioPosition = BrainView.Studio.GetAttachmentPosition(item.Id);
                if (studioPosition.HasValue)
                {
                    // The box is offset from the studio point, e.g. (100, 50) becomes (110, 38),
                    // and is not centred, so its top-left corner sits there.
                    Point position = new Point(studioPosition.Value.X + 10, studioPosition.Value.Y - 12);
                    ShowRenameInput(BrainView.Studio.AttachmentsPanel, item, RenameAttachmentCommand.DragPlace.FileName, position, false);
                    return;
                }

                // As a last resort the box is centred on the mouse pointer over the canvas.
                ShowRenameInput(BrainView.Canvas, item, RenameAttachmentCommand.DragPlace.FileName, Xwt.Desktop.MouseLocation, true);
            }
        }

        /// <summary>
        /// Opens the rename box next to the attachment widget, or at the mouse position when there is none.
        /// </summary>
        public static void ShowRenameInput(AttachmentWidget attachmentWidget, Attachment attachment, RenameAttachmentCommand.DragPlace place)
        {
            // A widget at screen point (200, 300) gives (234, 290) for a file name, or (234, 310)
            // for a caption; without a widget the mouse location is used and the box is centred on
            // it.
            Point position;
            if (attachmentWidget is not null)
            {
                position = App.Shell.GetScreenPosition(attachmentWidget);
                position.X += 34;
                position.Y -= 10;

                if (place == RenameAttachmentCommand.DragPlace.Caption)
                {
                    position.Y += 20;
                }
            }
            else
            {
                position = Xwt.Desktop.MouseLocation;
            }

            bool centered = attachmentWidget is null;
            ShowRenameInput(attachmentWidget, attachment, place, position, centered);
        }
        
        public static void ShowRenameInput(Widget owner, Attachment attachment, RenameAttachmentCommand.DragPlace place, Point position, bool centered)
        {
            // Declared outside the callback so the closure can fill them just before the rename;
            // they stay null when the callback returns early.
            List<FileWatcher> watchers = null;
            List<OpenFileTracker> openFiles = null;

            NameInputTextBox inputBox;

            // Holds how many leading characters are preselected once the box is shown.
            int SelectionLength = -1;
            if (place == RenameAttachmentCommand.DragPlace.FileName)
            {
                inputBox = new NameInputTextBox(owner, (newName) => {
                    // Submitting the unchanged name does nothing.
                    if (newName != attachment.FileName)
                    {
                        AttachmentRenameResult result;
                        // URL attachments skip the file-name character check.
                        if (attachment.Type != AttachmentInfo.AttachmentType.Url)
                        {
                            string legalName = FileNameRules.IllegalCharsToLegalChars(newName, false, true);
                            // If converting illegal characters would change the name, a message is
                            // shown and the rename is abandoned rather than silently altered.
                            if (newName != legalName)
                            {
                                App.Dialogs.ShowMessage(Localizer.GetText(Unscramble("¶\u0098uiFxiAL@P4>`\02\u0010\u000B\u0017\u001D<îìæúÁÝÕÅÍ\u0092\u00AD¡´\u0088\u0086\u0088", ""), 0, false), Localizer.GetText(Unscramble(">àüîßóÐÎÕË©³·û\u0089\u008D\u0099\u0090\u009EeDftnBIE]M5\u001A5)\u000C\0\u001E\u0010", "\"gòýØ¦$ß"), 1, false));
                                return;
                            }
                        }

                        // The extension check runs only for internal and external files, and only
                        // when the old name has an extension and the new one has none.
                        if (attachment.Type == AttachmentInfo.AttachmentType.InternalFile || attachment.Type == AttachmentInfo.AttachmentType.ExternalFile)
                        {
                            string extension = System.IO.Path.GetExtension(attachment.FileName);
                            if (!string.IsNullOrEmpty(extension) && string.IsNullOrEmpty(System.IO.Path.GetExtension(newName)))
                            {
                                string keepExtension = Localizer.GetText(Unscramble("ÊòôÐêÆÍ¡¤¦¸¹\u008D\u009Eµ\u0091akar2hOTHz>915\u0011\0\u001F\u0019", ""), 0, false);
                                // The answer counts as "keep" only when the returned button text
                                // equals `keepExtension`, e.g. renaming "report.pdf" to "summary"
                                // then becomes "summary.pdf".
                                if (App.Dialogs.AskQuestion(Localizer.GetText(Unscramble("\u0081¯»\u00AD¡\u0093\u009A\u0094\u009FlfwwTcGTP,-\u007F\n:\u0008\u000C\u0019\u001EÃýäöýÍÁÖÔµ", "m^\u007Fy!ç;0,Å"), 0, false), string.Format(Localizer.GetText(Unscramble(":âäàÚÖÝÑÔÖ¨©½®¥\u0081\u008E\u009A\u0092b\"X\u007FDXjNI!%!0\u000F\t>\u0007\u0013îúå", ""), 0, false), extension), new string[] { keepExtension, Localizer.GetText(Unscramble("", "Æ\rL\u0018Aç"), 0, false) }) == keepExtension)
                                {
                                    newName += extension;
                                }

                                // Typing the old name without its extension and choosing to keep
                                // it gives back the original name, so there is nothing to rename.
                                if (newName == attachment.FileName)
                                {
                                    return;
                                }
                            }
                        }

                        // Collected from the old path before the rename so they can be restored
                        // with that path if the rename fails.
                        watchers = FileWatcher.FindByPath(attachment.FullPath);
                        openFiles = OpenFileTracker.FindByPath(attachment.FullPath);

                        // `AlternateHost` is static and, when set, takes precedence over the brain
                        // controller.
                        if (AttachmentCommandBase.AlternateHost is not null)
                        {
                            result = AttachmentCommandBase.AlternateHost.RenameFile(attachment.Id, newName);
                        }
                        else
                        {
                            result = ((BrainController)BrainView.Controller).RenameAttachmentFile(newName, attachment.Id);
                        }

                        if (((Result<AttachmentRenameResult>)result).HasErrors())
                        {
                            // Only the first error is shown.
                            App.Dialogs.ShowMessage(Localizer.GetText(Unscramble("¯\u0083\u008Aou PnQEClV2!1", "aÙ©\u0006b\nÒ-ê"), 0, false), ((Result<AttachmentRenameResult>)result).Errors[0]);
                            foreach (var watcher in watchers)
                            {
                                watcher.Restore(attachment.FullPath);
                            }
                            foreach (var openFile in openFiles)
                            {
                                openFile.Restore(attachment.FullPath);
                            }
                        }
                    }
                }, attachment.FileName, null, 150);

                // For file-like types the selection ends at the last occurrence of the unscrambled
                // separator, so only the part before it is preselected.
                if (attachment.Type == AttachmentInfo.AttachmentType.ExternalFile || attachment.Type == AttachmentInfo.AttachmentType.InternalFile || attachment.Type == AttachmentInfo.AttachmentType.ImageFile || attachment.Type == AttachmentInfo.AttachmentType.NoteFile)
                {
                    SelectionLength = attachment.FileName.LastIndexOf(Unscramble("ù", ""));
                }
                // Other types, or names without the separator, get the whole name selected.
                if (SelectionLength == -1)
                {
                    SelectionLength = attachment.FileName.Length;
                }
            }
            else
            {
                inputBox = new NameInputTextBox(owner, (newName) => {
                    if (newName != attachment.Name)
                    {
                        // The `return` keeps the label from also being renamed through the
                        // controller.
                        if (AttachmentCommandBase.AlternateHost is not null)
                        {
                            AttachmentCommandBase.AlternateHost.RenameLabel(attachment.Id, attachment.Type, newName);
                            return;
                        }

                        ((BrainController)BrainView.Controller).RenameAttachmentLabel(newName, attachment.Type, attachment.Id);
                    }
                }, attachment.Name, null, 1024);

                SelectionLength = attachment.Name.Length;
            }

            if (centered)
            {
                // Centring moves the box by half its size, e.g. a 200×30 box at (500, 400) moves
                // to (400, 385).
                position.X -= inputBox.Width / 2;
                position.Y -= inputBox.Height / 2;
            }
            inputBox.Location = position;
            inputBox.PlaceOnScreen(Workspace.MainWindow.Screen);
            inputBox.Show();

            // Selecting after `Show` applies the preselection to the box now on screen.
            inputBox.SelectPartialText(0, SelectionLength);
        }

        /// <summary>
        /// Derives a salt from the sum of `key[0]`..`key[3]`, wrapped to a char, so `key` needs at
        /// least four characters; each character is XORed with (salt + 7·i) % 255, e.g. salt 10 at
        /// index 2 gives mask 24. Applying it twice with the same key returns the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char salt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] passWord = text.ToCharArray();
            for (int i = 0; i < passWord.Length; i++)
            {
                passWord[i] = (char)(passWord[i] ^ ((salt + (i * 7)) % 255));
            }
            return new string(passWord);
        }

        /// <summary>
        /// `FileName` edits the attachment's file name; `Caption` edits its label and moves the box
        /// 20 pixels lower.
        /// </summary>
        public enum DragPlace
        {
            FileName = 0,
            Caption = 1
        }
    }

    /// <summary>
    /// Same behaviour as `ShowAttachmentInFolderCommand`, but always visible and kept out of the
    /// main and context menus.
    /// </summary>
    [InterComponent("Attachment.ShowInFolderToolbar")]
    public class ShowAttachmentInFolderToolbarCommand : ShowAttachmentInFolderCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            return true;
        }

        public override bool ShowInMainMenu { get { return false; } }

        public override bool ShowInContextMenu { get { return false; } }
    }

    [InterComponent("Attachment.ShowInFolder")]
    public class ShowAttachmentInFolderCommand : AttachmentCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanShowInFolder && SelectedAttachments.Count == 1;
        }

        /// <summary>
        /// Visibility ignores the selection count, so with several attachments selected the command
        /// shows but stays disabled.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return CanShowInFolder;
        }

        public override string Label
        {
            get
            {
                if (WelreLio.Core.Platform.IsMac)
                {
                    // The label is built from a platform-specific prefix and suffix around
                    // `FolderLabelPart`.
                    return Unscramble("9îåâ÷óÀ\u0085", "\u0082ý\u0008ñÇÙÔÕ÷") + FolderLabelPart + Unscramble("v}V]", "ë¥èç©¥§ç");
                }
                else
                {
                    return Unscramble("ÜÉÀÙÚ¬\u00ADþ", "l/¨[QZåA]þÇh") + FolderLabelPart + Unscramble("|}XV", "");
                }
            }
        }
    
        protected override void ExecuteOnSelection(CommandContext context)
        {
            var item = SelectedAttachments[0];
            // Both a file and a directory may be revealed; if neither exists at the path, a
            // message is shown instead.
            if (System.IO.File.Exists(item.FullPath) || System.IO.Directory.Exists(item.FullPath))
            {
                App.Shell.RevealInFileManager(item.FullPath);
            }
            else
            {
                App.Dialogs.ShowMessage(Localizer.GetText(Unscramble("Ûø×ØÓÞ¥é\u008F¡¨\u0082\u0089\u0099\u0095eiz;ZJFTvP2\u000B;.\u000C\r", "\u00A0ZSHn\u0089)iÜ"), 0, false), Localizer.GetText(Unscramble("", "?\u001D{?\u009Eôq"), 1, false));
            }
        }

        /// <summary>
        /// A private copy of the same XOR helper, with the same four-character key requirement.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char salt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] passWord = text.ToCharArray();
            for (int i = 0; i < passWord.Length; i++)
            {
                passWord[i] = (char)(passWord[i] ^ ((salt + (i * 7)) % 255));
            }
            return new string(passWord);
        }
    }

}
