/*
 * Defines menu and toolbar commands for a PDF viewer and for attachments, each a class registered
 * under a name through ActionName. The PDF commands act on the current viewer and, for zoom and
 * thumbnails, also store the choice in App.PdfPreferences. The attachment rename command opens an
 * inline edit window next to the attachment's widget, its list item or the mouse pointer. Its
 * callback frees the file from editors and watchers before renaming through the attachment updater
 * or the repository. Toolbar subclasses reuse a command's behaviour but stay out of the menus, and
 * localized texts are looked up with keys rebuilt at run time by private Decode helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Desktop.Actions {
    #region Actions

    [ActionName("Pdf.ActualSize")]
    public class ActualSizeAction : PdfAction {

        /// <summary>
        /// Switches the viewer to actual size and records both the mode and a zoom factor of 1 in
        /// the preferences.
        /// </summary>
        protected override void OnExecute(ActionContext context) {
            CurrentViewer.IsActualSize = true;
            App.PdfPreferences.ZoomMode = ZoomMode.ActualSize;
            App.PdfPreferences.Zoom = 1;
        }

        /// <summary>
        /// Returns false when no viewer is open, so the check mark stays off instead of failing on
        /// a null viewer.
        /// </summary>
        public override bool IsChecked(ActionContext context) {
            return CurrentViewer != null && CurrentViewer.IsActualSize;
        }
    }

    [ActionName("Pdf.RotateClockwise")]
    public class RotateClockwiseAction : PdfAction {
        protected override void OnExecute(ActionContext context) {
            CurrentViewer.RotateClockwise();
        }
    }

    [ActionName("Pdf.RotateCounterclockwise")]
    public class RotateCounterclockwiseAction : PdfAction {
        protected override void OnExecute(ActionContext context) {
            CurrentViewer.RotateCounterclockwise();
        }
    }

    [ActionName("Pdf.Print")]
    public class PrintPdfAction : PdfAction {
        protected override void OnExecute(ActionContext context) {
            CurrentViewer.Print();
        }
    }

    [ActionName("Pdf.FitPage")]
    public class FitPageAction : PdfAction {
        protected override void OnExecute(ActionContext context) {
            // Unlike actual size, only the zoom mode is stored here, and App.PdfPreferences.Zoom
            // keeps its previous value.
            CurrentViewer.IsFitPage = true;
            App.PdfPreferences.ZoomMode = ZoomMode.FitPage;
        }

        public override bool IsChecked(ActionContext context) {
            return CurrentViewer != null && CurrentViewer.IsFitPage;
        }

        /// <summary>
        /// Fit page is offered only on macOS. On other platforms it is unavailable and also left
        /// out of both the main and the context menu.
        /// </summary>
        public override bool IsAvailable(ActionContext context) {
            return WelreLio.Core.Platform.IsMacOS;
        }

        public override bool ShowInMainMenu {
            get {
                return WelreLio.Core.Platform.IsMacOS;
            }
        }

        public override bool ShowInContextMenu {
            get {
                return WelreLio.Core.Platform.IsMacOS;
            }
        }
    }

    [ActionName("Pdf.FitWidth")]
    public class FitWidthAction : PdfAction {

        protected override void OnExecute(ActionContext context) {
            CurrentViewer.IsFitWidth = true;
            App.PdfPreferences.ZoomMode = ZoomMode.FitWidth;
        }

        public override bool IsChecked(ActionContext context) {
            return CurrentViewer != null && CurrentViewer.IsFitWidth;
        }
    }

    [ActionName("Pdf.Thumbnails")]
    public class ThumbnailsAction : PdfAction {
        protected override void OnExecute(ActionContext context) {
            // Flips the thumbnail pane and then copies the viewer's new state into the
            // preferences, so the stored value matches the viewer after every run.
            CurrentViewer.ShowThumbnails = !CurrentViewer.ShowThumbnails;
            App.PdfPreferences.ShowThumbnails = CurrentViewer.ShowThumbnails;
        }

        public override bool IsChecked(ActionContext context) {
            return CurrentViewer != null && CurrentViewer.ShowThumbnails;
        }
    }

    [ActionName("Pdf.Find")]
    public class FindInPdfAction : PdfAction {
        protected override void OnExecute(ActionContext context) {
            // Only toggles the search bar's visibility; nothing is written to the preferences.
            PdfSearchBar.IsShown = !PdfSearchBar.IsShown;
        }

        public override bool IsChecked(ActionContext context) {
            return PdfSearchBar != null && PdfSearchBar.IsShown;
        }
    }

    [ActionName("Attachment.RenameAttachmentToolbar")]
    public class RenameAttachmentToolbarAction : RenameAttachmentAction {
        /// <summary>
        /// The toolbar variant is always available and never listed in menus. It inherits IsEnabled
        /// and the execution, so it still needs exactly one renamable attachment.
        /// </summary>
        public override bool IsAvailable(ActionContext context) {
            return true;
        }

        public override bool ShowInMainMenu {
            get {
                return false;
            }
        }

        public override bool ShowInContextMenu {
            get {
                return false;
            }
        }
    }

    [ActionName("Attachment.RenameAttachment")]
    public class RenameAttachmentAction : AttachmentAction {
        public override bool IsEnabled(ActionContext context) {
            // The command is enabled only when CanRename holds and exactly one attachment is
            // selected, which ExecuteForSelection relies on when it reads index 0.
            return CanRename && SelectedAttachments.Count == 1;
        }

        protected override void ExecuteForSelection(ActionContext context) {
            WelreLio.Core.Attachment attachment = SelectedAttachments[0];

            // Placement is tried in order: the attachment's own widget, then its item in the
            // attachment list, then the mouse pointer over the panel.
            AttachmentWidget attachmentWidget = FindAttachmentWidget(attachment);
            if (attachmentWidget != null) {
                ShowRenameWindow(attachmentWidget, attachment, RenameAttachmentAction.RenameField.Name);
                return;
            }

            // When there is no current view or no attachment list and no widget was found, no
            // window is shown.
            if (Workspace.CurrentView != null && AttachmentPanelAction.AttachmentList != null) {
                Xwt.Point? itemLocation = AttachmentPanelAction.AttachmentList.GetItemLocation(attachment.Id);

                if (itemLocation.HasValue) {
                    // The window is offset from the item and not centered; for example, an item at
                    // (120, 80) places the window at (130, 68).
                    Xwt.Point windowLocation = new Xwt.Point(itemLocation.Value.X + 10, itemLocation.Value.Y - 12);

                    ShowRenameWindow(
                     AttachmentPanelAction.AttachmentList.ListWidget,
                     attachment,
                     RenameAttachmentAction.RenameField.Name,
                     windowLocation, false);
                }
                else {
                    // With no item position known, the window is centered on the mouse pointer and
                    // owned by the panel widget.
                    ShowRenameWindow(
                     AttachmentPanelAction.PanelWidget,
                     attachment,
                     RenameAttachmentAction.RenameField.Name,
                     Xwt.Desktop.MouseLocation, true);
                }
            }
        }

        /// <summary>
        /// Derives the window position from the widget's screen position shifted by +34 in X and
        /// -10 in Y, plus another 20 down for the Location field. A widget at (200, 300) gives
        /// (234, 290) for Name and (234, 310) for Location. Without a widget the mouse pointer is
        /// used and the window is centered on it.
        /// </summary>
        public static void ShowRenameWindow(AttachmentWidget attachmentWidget,
            WelreLio.Core.Attachment attachment,
            RenameAttachmentAction.RenameField field) {
            Xwt.Point windowLocation;
            if (attachmentWidget != null) {
                windowLocation = App.Shell.GetScreenPosition(attachmentWidget);
                windowLocation.X += 34;
                windowLocation.Y -= 10;

                if (
                 field == RenameAttachmentAction.RenameField.Location) {
                    windowLocation.Y += 20;
                }
            }
            else {
                windowLocation = Xwt.Desktop.MouseLocation;
            }

            bool centerOnLocation = attachmentWidget == null;
            ShowRenameWindow(attachmentWidget, attachment, field, windowLocation, centerOnLocation);
        }

        /// <summary>
        /// Builds an edit window whose callback handles the chosen field, then positions it, shows
        /// it and preselects text. selectionLength starts at -1, meaning no selection end has been
        /// found yet.
        /// </summary>
        public static void ShowRenameWindow(Xwt.Widget owner,
            WelreLio.Core.Attachment attachment,
            RenameAttachmentAction.RenameField field, Xwt.Point windowLocation, bool centerOnLocation) {
            // These lists are captured by the Name callback and are filled only once a rename
            // actually goes ahead.
            List<AttachmentEditor> releasedEditors = null;
            List<AttachmentFileWatcher> pausedWatchers = null;
            InlineEditWindow editWindow;
            int selectionLength = -1;

            if (
             field == RenameAttachmentAction.RenameField.Name) {
                editWindow = new InlineEditWindow(owner, delegate (String newName) {
                    // An unchanged name leaves everything untouched.
                    if (newName != attachment.Name) {
                        WelreLio.Core.Operations.Result<WelreLio.Core.Operations.AttachmentRecord> result;
                        if (attachment.Type != WelreLio.Core.Enums.AttachmentType.ExternalUrl)
                        {
                            // For every type except ExternalUrl, the new name must pass
                            // SanitizeFileName unchanged. Otherwise an error dialog is shown and
                            // the callback returns before any editor or watcher is touched.
                            String validName = WelreLio.Common.FileNameUtils.SanitizeFileName(newName, false, true);

                            if (newName != validName) {
                                App.Dialogs.ShowError(
                                 global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("öØ´¦\u0087»¨\u0086\u008D\u0083\u0091t~ @rPKW]|.,&:\u0001\u001D\u0015\u0005\rÒíáôÈÆÈ", "g®ªñ\u0016ó+"), 0, false),
                                 global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00AD\u0091\u0083\u009FOc`~E[YCGk\u0019=)\0\u000E\n5\u0015åùóúÔÂÜÆë¢¸¿±±\u0081", "ñÂË¨ÍÏ"), 1, false));

                                return;
                            }
                        }

                        // Editors holding the file are released and watchers on its path are
                        // paused before the rename runs.
                        releasedEditors = AttachmentEditor.ReleaseAll(attachment.FilePath);
                        pausedWatchers = AttachmentFileWatcher.PauseAll(attachment.FilePath);

                        // The shared updater takes precedence. Without it, the repository's Rename
                        // is called with the name first and the id second.
                        if (AttachmentAction.AttachmentUpdater != null)
                        {
                            result = AttachmentAction.AttachmentUpdater.RenameAttachment(attachment.Id, newName);
                        }
                        else {
                            result = ((WelreLio.Storage.AttachmentRepository)AttachmentPanelAction.
                                AttachmentStore).Rename(
                                newName, attachment.Id);
                        }

                        // On failure the first error is shown, the released editors reload the
                        // original path and the paused watchers resume. On success this callback
                        // does neither.
                        if (result.HasErrors()) {
                            App.Dialogs.ShowError(
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u007F3: $s!\u0019\0\u0016òÓçáðÆ", "¾\u0016f[MJW"), 0, false),
                                result.Errors[0]);

                            foreach (AttachmentEditor editor in releasedEditors) {
                                editor.Reload(attachment.FilePath);
                            }

                            foreach (AttachmentFileWatcher watcher in pausedWatchers) {
                                watcher.Resume(attachment.FilePath);
                            }
                        }
                    }
                }
                 , attachment.Name, null, 150);
                // For the four file and directory types, the initial selection ends at the last
                // occurrence of a decoded marker in the name; LastIndexOf yields -1 when the
                // marker is absent.
                if (attachment.Type == WelreLio.Core.Enums.AttachmentType.ExternalFile
                    || attachment.Type == WelreLio.Core.Enums.AttachmentType.InternalFile
                    || attachment.Type == WelreLio.Core.Enums.AttachmentType.ExternalDirectory
                    || attachment.Type == WelreLio.Core.Enums.AttachmentType.InternalDirectory) {
                    selectionLength = attachment.Name.
                        LastIndexOf(Decode("¥", "ÌÜ\u0017ÊçÈmÞ\u0085"));
                }

                // When no end was found, either because the marker is missing or because the type
                // is another one, the whole name is selected. For example, a 12-character name is
                // selected from 0 to 12.
                if (selectionLength == -1) {
                    selectionLength = attachment.Name.Length;
                }
            }
            else {
                // The location callback ignores unchanged text. It uses the updater when present
                // and returns, so the repository is not also written.
                editWindow = new InlineEditWindow(owner, delegate (String newLocation) {
                    if (newLocation != attachment.Location) {
                        if (AttachmentAction.AttachmentUpdater != null) {
                            AttachmentAction.AttachmentUpdater.UpdateLocation(attachment.Id, attachment.Type, newLocation);
                            return;
                        }

                        ((WelreLio.Storage.AttachmentRepository)AttachmentPanelAction.
                            AttachmentStore).SetLocation(newLocation,
                            attachment.Type,
                            attachment.Id);
                    }
                }
             , attachment.Location, null, 1024);
                // Location edits always start with the entire text selected.
                selectionLength = attachment.Location.Length;
            }

            if (centerOnLocation) {
                // Centering moves the window up and left by half its size; for example, a 200×30
                // window aimed at (500, 400) ends at (400, 385).
                windowLocation.X -= editWindow.Size.Width / 2.0;
                windowLocation.Y -= editWindow.Size.Height / 2.0;
            }

            editWindow.Location = windowLocation;
            // FitToScreen runs after the location is set, so it adjusts the final position on the
            // main window's screen before the window is shown.
            editWindow.FitToScreen(Workspace.MainWindow.Screen);
            editWindow.Show();

            // The selection is applied only after Show.
            editWindow.SelectText(0, selectionLength);
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character at index i with (seed + 7·i) % 255, where
        /// seed is the sum of the key's first four characters. The key needs at least four
        /// characters, and any further ones are ignored. For example, with seed 300 and i = 1 the
        /// mask is 307 % 255 = 52. XOR with the same key applied twice returns the input.
        /// </summary>
        private static String Decode(String text, String key) {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);

            Char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (Char)
                                                            (chars[i] ^
                                                            (seed + i * 7) % 255);
            }

            return new String(chars);
        }

        #region Subs/Enums
        /// <summary>
        /// Selects which attachment property the inline editor changes and which callback and
        /// selection rules ShowRenameWindow uses.
        /// </summary>
        public enum RenameField {
            Name,
            Location,
        }
        #endregion
    }

    [ActionName("Attachment.ShowInFolderToolbar")]
    public class ShowInFolderToolbarAction : ShowInFolderAction {
        /// <summary>
        /// The toolbar variant is available whenever the toolbar shows it, is never listed in
        /// menus, and inherits the single-selection enabling and the execution.
        /// </summary>
        public override bool IsAvailable(ActionContext context) {
            return true;
        }

        public override bool ShowInMainMenu {
            get {
                return false;
            }
        }

        public override bool ShowInContextMenu {
            get {
                return false;
            }
        }
    }

    [ActionName("Attachment.ShowInFolder")]
    public class ShowInFolderAction : AttachmentAction {
        public override bool IsEnabled(ActionContext context) {
            // Enabling also requires exactly one selected attachment, while availability depends
            // only on CanShowInFolder.
            return CanShowInFolder && SelectedAttachments.Count == 1;
        }

        public override bool IsAvailable(ActionContext context) {
            return CanShowInFolder;
        }
        /// <summary>
        /// The title wraps AttachmentLabel in decoded pieces, choosing different pieces on Windows
        /// than on other platforms.
        /// </summary>
        public override string Title
        {
            get {
                return WelreLio.Core.Platform.
                           IsWindows
                    ? Decode("", "") + AttachmentLabel +
                      Decode("", "")
                    : Decode("Æãþ÷ÀÆË\u0098", "ÛÛ\rÀð") + AttachmentLabel +
                      Decode("", "");
            }
        }

        protected override void ExecuteForSelection(ActionContext context) {
            WelreLio.Core.Attachment attachment = SelectedAttachments[0];
            // The path is accepted as either a file or a directory; if neither exists, an error
            // dialog is shown instead of opening the file manager.
            if (File.Exists(attachment.FilePath) || Directory.Exists(attachment.FilePath)) {
                App.Shell.RevealInFileManager(attachment.FilePath);
            }
            else {
                App.Dialogs.ShowError(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                        "ò£¾§º\u0085\u008CÞ¶\u008ArlwsOL^C\u0010\u0003%??/\u0007\u001B0\u0012ñåö", ""), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                        "", ""), 1, false));
            }
        }

        /// <summary>
        /// Uses the same character mask as RenameAttachmentAction.Decode, so the same text and key
        /// give the same result.
        /// </summary>
        private static String Decode(String text, String key)
        {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);

            Char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)
                                                            (chars[i] ^
                                                            (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }

    [ActionName("Attachment.TemplateInfo")]
    public class TemplateInfoAction : AttachmentPanelAction {
        public override bool IsEnabled(ActionContext context) {
            // Enabled only while App.HasMissingTemplates reports missing templates.
            return App.HasMissingTemplates;
        }

        private static readonly WelreLio.Common.Logging.ILogger logger =
            WelreLio.Common.Logging.LogManager.GetLogger(
                Decode("",
                    "Ò2`lÌ0Åc£\u0016Ö"));

        protected override void ExecuteForSelection(ActionContext context) {
            // Both choice labels are localized once and used both as the dialog buttons and for
            // comparing Ask's answer. Only the restore choice leads to any work; the manual choice
            // or any other answer does nothing.
            String restoreChoice = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode("&\u001E\u0006\rïé\u00A0ÌùÐ", "'\u0004¢\u0096Ðëøó"), 0, false);
            String manualChoice =
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("C}{brJ\u0005|V", "Ó\u0097r#jXJ"), 0,
                    false);

            if (App.Dialogs.Ask(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("ÕòÊß××´\u0091§°«Í«\u0095\u009C.SkxlOKE]L\0\"8?\u0007\u001B9\u0019\u0018êØúîÍÍ", "ÜÞƵÒ×ÖÍѲ¤»\u0093õàçôìüÓŧٹäæü°¾»¼ò±ÌŶÆÁ´àŹ\u008Cºý\u001D-!Ç·üÏÓ«¡ù­•»\u008F\u0095®ª«ñÔú»"),
                        0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("Åªù­¥", "ß¥®²*"),
                        0, false),
                    new String[] { restoreChoice, manualChoice }) == restoreChoice)
            {
                String templatesFolder = App.Paths.GetTemplatesFolder();
                // CreateDirectory does nothing for an existing folder, so the installer always
                // receives a folder that exists.
                Directory.CreateDirectory(templatesFolder);

                TemplateInstaller.RestoreTemplates(templatesFolder);
            }
        }

        /// <summary>
        /// Uses the same character mask as the other Decode helpers.
        /// </summary>
        private static String Decode(String text, String key)
        {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);

            Char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)
                                                            (chars[i] ^
                                                            (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }
    #endregion
}
