/*
 * Attachment commands open, preview or paste attachments, and two PDF commands zoom the active
 * viewer. Each command decides with CanExecute or IsVisible from the current selection or window
 * state, and does its work in ExecuteCore. For pasting, GetPasteAction checks the clipboard in a
 * fixed order: the app's own attachments, then an image, then a URI or file list, then text that
 * validates as a URL. It returns a title and, when something can be pasted, a handler that does
 * the work later. PasteAttachmentCommand calls it once to enable the command, once for its display
 * name and once to run.
 */
using System;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Desktop;
using WelreLio.Desktop.Pdf;
using WelreLio.Imaging;
using WelreLio.Sys;
using WelreLio.Web;

namespace WelreLio.Desktop.Commands {
    [Command("Attachment.OpenAttachment")]
    public class OpenAttachmentCommand : SelectionCommand {
        public override bool CanExecute(CommandContext context) {
            // Applies unless the target is a thought and not an attachment.
            if (!IsThoughtTarget || IsAttachmentTarget) {
                if (HasSelectedAttachments) {
                    // With a selection, only exactly one selected attachment enables the command.
                    return SelectedAttachments.Count == 1;
                }
                // With no selection, the command is enabled if the active thought has at least one
                // attachment, which ExecuteCore then shows through ShowAttachmentsCommand.
                return BrainCommand.HasActiveThought && ((WelreLio.Data.Brain)BrainCommand.Brain).GetAttachments(BrainCommand.ActiveThought.Id, BrainCommand.ActiveThought.BrainId).Count > 0;
            }
            return false;
        }
        protected override void ExecuteCore(CommandContext context) {
            // Selected attachments are opened directly only when the command has a trigger. With
            // CommandTrigger.None, or with nothing selected, the attachment list is shown instead.
            if (HasSelectedAttachments && context.Trigger != CommandTrigger.None) {
                foreach (WelreLio.Core.Attachment attachment in SelectedAttachments) {
                    // Web links go to the URL opener with their Location; every other type is
                    // opened as a file by FilePath.
                    if (attachment.Type == WelreLio.Core.Attachments.AttachmentType.WebLink) {
                        SystemShell.OpenUrl(attachment.Location, true);
                    } else {
                        SystemShell.OpenFile(attachment.FilePath);
                    }
                }
            } else {
                CommandManager.GetCommand<ShowAttachmentsCommand>().Execute(context);
            }
        }
    }
    [Command("Attachment.PreviewAttachment")]
    public class PreviewAttachmentCommand : SelectionCommand {
        public override bool CanExecute(CommandContext context) {
            // Preview handles one attachment, so the loop in ExecuteCore runs once when the
            // command is enabled.
            return HasSelectedAttachments && SelectedAttachments.Count == 1;
        }
        public override bool IsVisible(CommandContext context) {
            return !IsThoughtTarget || IsAttachmentTarget;
        }
        protected override void ExecuteCore(CommandContext context) {
            foreach (WelreLio.Core.Attachment attachment in SelectedAttachments) {
                BrainCommand.ActiveWindow.PreviewAttachment(attachment.PreviewSource);
            }
        }
    }
    [Command("Attachment.OpenWaybackAttachment")]
    public class OpenWaybackAttachmentCommand : SelectionCommand {
        public override bool IsVisible(CommandContext context) {
            // Visible as soon as any selected attachment is a web link; an empty selection hides
            // it.
            foreach (WelreLio.Core.Attachment attachment in SelectedAttachments) {
                if (attachment.Type == WelreLio.Core.Attachments.AttachmentType.WebLink) {
                    return true;
                }
            }
            return false;
        }
        public override bool CanExecute(CommandContext context) {
            return HasSelectedAttachments && SelectedAttachments.Count == 1;
        }
        protected override void ExecuteCore(CommandContext context) {
            foreach (WelreLio.Core.Attachment attachment in SelectedAttachments) {
                // The link's Location is appended to WaybackUrlPrefix and opened as a URL.
                SystemShell.OpenUrl(WaybackUrlPrefix + attachment.Location, true);
            }
        }
        /// <summary>
        /// Computed once, when the type is initialised.
        /// </summary>
        private static readonly string WaybackUrlPrefix = DecodeString("", "");
        private static string DecodeString(string encoded, string key) {
            // The seed is the sum of the key's first four characters, truncated to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Because % binds tighter than ^, each character is XORed with (seed + i * 7) %
                // 255. For example, with a seed of 100 the character at index 2 is XORed with 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    [Command("Attachment.PasteAttachment")]
    public class PasteAttachmentCommand : BrainCommand {
        public override bool CanExecute(CommandContext context) {
            if (!BrainCommand.CanModify || !BrainCommand.HasActiveThought || !BrainCommand.CanAddAttachments) {
                return false;
            }
            string title;
            System.EventHandler pasteHandler;
            // No beforePaste callback is needed here, because the handler is only tested for null
            // and never invoked.
            GetPasteAction(BrainCommand.ActiveWindow, BrainCommand.ActiveThought, null, out title, out pasteHandler);
            return pasteHandler != null;
        }
        public override string GetDisplayName(CommandContext context) {
            string title;
            System.EventHandler pasteHandler;
            GetPasteAction(BrainCommand.ActiveWindow, BrainCommand.ActiveThought, null, out title, out pasteHandler);
            return title;
        }
        protected override void ExecuteCore(CommandContext context) {
            string title;
            System.EventHandler pasteHandler;
            GetPasteAction(BrainCommand.ActiveWindow, BrainCommand.ActiveThought, null, out title, out pasteHandler);
            // Expects CanExecute to have returned true, so the same clipboard state yields a
            // non-null handler.
            pasteHandler.Invoke(this, System.EventArgs.Empty);
        }
        /// <summary>
        /// Sets a default title before any check, so GetDisplayName always gets text. pasteHandler
        /// stays null unless a branch finds something to paste. The handler captures window, brain,
        /// source and beforePaste, and each handler runs beforePaste before importing anything.
        /// </summary>
        public static void GetPasteAction(BrainWindow window, WelreLio.Core.Model.IAttachmentSource source, System.Action beforePaste, out string title, out System.EventHandler pasteHandler) {
            title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "m\u0080Ç%êX"), 0, false);
            pasteHandler = null;
            WelreLio.Data.Brain brain = window.Brain;
            // Filled by the URI or text branches and handled once after them, so both cases share
            // one URL handler.
            string url = null;
            // Nothing is offered when the target thought is not editable, leaving pasteHandler
            // null and the default title.
            if (brain.IsEditable(source.BrainId, source.Id)) {
                // The app's own clipboard wins over the system clipboard formats checked below.
                if (App.BrainClipboard.ContainsAttachments) {
                    title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(";\u0010èùñõÖÿÙÒÉë\u008D·¾Ï¸\u008E\u0085\u0089`Mgn@KG[X*?", ""), 0, false);
                    pasteHandler = new System.EventHandler((object sender, System.EventArgs e) => {
                        if (beforePaste != null) {
                            beforePaste.Invoke();
                        }
                        foreach (WelreLio.Core.Attachment attachment in App.BrainClipboard.GetContent().Attachments) {
                            // Each copied attachment is pasted onto the source in turn. When
                            // ActivateAfterPaste is set, the thought returned for it is selected.
                            WelreLio.Core.Thoughts.Thought thought = App.AttachmentTransfer.Paste(source, attachment);
                            if (App.Settings.ActivateAfterPaste) {
                                window.SelectThought(thought);
                            }
                        }
                        // Called once, after every attachment has been pasted.
                        App.AttachmentTransfer.Complete();
                        return;
                    } );
                } else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image)) {
                    title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("çÄÜÍ¥©º\u0083µ\u0086\u009Dß¹dc E}P^TqR'*1", "\u008BaÁõË"), 0, false);
                    pasteHandler = new System.EventHandler((object sender, System.EventArgs e) => {
                        if (beforePaste != null) {
                            beforePaste.Invoke();
                        }
                        // The clipboard image is saved to a temporary file first. MoveFile mode
                        // then imports that file into the brain under its own path.
                        string imagePath = ImageFiles.SaveToTempFile(Xwt.Clipboard.GetImage(), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Ãúîÿó\u008AûÓÊ´¢ª\u009C±\u0082\u008D\u0094¶ajk", ""), 0, false), -1);
                        WelreLio.Core.Thoughts.Thought thought = brain.AddAttachments(source, WelreLio.Data.Brain.DescribeAttachments(WelreLio.Core.Attachments.AttachmentSourceType.Image, new string[]{imagePath}), WelreLio.Data.AttachmentImportMode.MoveFile, false, new string[]{imagePath});
                        if (App.Settings.ActivateAfterPaste) {
                            window.SelectThought(thought);
                        }
                        return;
                    } );
                } else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri)) {
                    // URI data can carry a file list, so file paths are tried before a single
                    // link.
                    string[] filePaths = App.BrainClipboard.GetFilePaths();
                    if (filePaths != null && filePaths.Length != 0) {
                        // The second GetText argument is 0 for one file and 1 for several.
                        if (filePaths.Length == 1) {
                            title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                        } else {
                            title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 1, false);
                        }
                        pasteHandler = new System.EventHandler((object sender, System.EventArgs e) => {
                            if (beforePaste != null) {
                                beforePaste.Invoke();
                            }
                            // The handler imports the captured filePaths array, read when
                            // GetPasteAction ran, with the default import mode.
                            WelreLio.Core.Thoughts.Thought thought = brain.AddAttachments(source, WelreLio.Data.Brain.DescribeAttachments(WelreLio.Core.Attachments.AttachmentSourceType.Files, filePaths), WelreLio.Data.AttachmentImportMode.Default, false, filePaths);
                            if (App.Settings.ActivateAfterPaste) {
                                window.SelectThought(thought);
                            }
                            return;
                        } );
                    } else {
                        // With no file paths, the URI is used only if it is absolute and its
                        // AbsoluteUri passes the validator. Otherwise clipboard text that
                        // validates as a URL is tried.
                        System.Uri uri = (System.Uri)SystemShell.GetClipboardData(Xwt.TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri && WelreLio.Web.UrlValidator.IsValidUrl(uri.AbsoluteUri, false)) {
                            url = uri.AbsoluteUri;
                        } else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Text) && WelreLio.Web.UrlValidator.IsValidUrl(Xwt.Clipboard.GetText(), false)) {
                            url = Xwt.Clipboard.GetText();
                        }
                    }
                } else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Text) && WelreLio.Web.UrlValidator.IsValidUrl(Xwt.Clipboard.GetText(), false)) {
                    // Plain text is accepted only when it validates as a URL.
                    url = Xwt.Clipboard.GetText();
                }
            }
            if (url != null) {
                // Replaces any title set by the URI branch, so a found URL always shows the URL
                // title.
                title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÖóÍÞÔÖË\u0090¤±¬Ì¨\u0094\u0093ÐVlgoG|b{", "õ\tV@ú\u001D(7\u008FÞ"), 0, false);
                pasteHandler = new System.EventHandler((object sender, System.EventArgs e) => {
                    if (beforePaste != null) {
                        beforePaste.Invoke();
                    }
                    // The URL is passed both as the described attachment and as the item to add,
                    // with the default import mode.
                    WelreLio.Core.Thoughts.Thought thought = brain.AddAttachments(source, WelreLio.Data.Brain.DescribeAttachments(WelreLio.Core.Attachments.AttachmentSourceType.Url, new string[]{url}), WelreLio.Data.AttachmentImportMode.Default, false, new string[]{url});
                    if (App.Settings.ActivateAfterPaste) {
                        window.SelectThought(thought);
                    }
                    return;
                } );
            }
        }
        private static string DecodeString(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Base class for PDF actions. It is enabled only while the active window's attachment viewer
    /// has a PDF viewer. After the action runs, it refreshes the viewer's commands so their states
    /// match the new zoom.
    /// </summary>
    public abstract class PdfCommand : SelectionCommand {
        protected abstract void ExecutePdfAction(CommandContext context);
        protected IPdfViewer PdfViewer {
            get {
                // Null when there is no active window, no attachment viewer, or no PDF loaded in
                // it.
                return BrainCommand.ActiveWindow?.AttachmentViewer?.PdfViewer;
            }
        }
        protected AttachmentViewerPanel AttachmentViewer {
            get {
                return BrainCommand.ActiveWindow?.AttachmentViewer;
            }
        }
        public override bool CanExecute(CommandContext context) {
            return PdfViewer != null;
        }
        protected override void ExecuteCore(CommandContext context) {
            ExecutePdfAction(context);
            BrainCommand.ActiveWindow.AttachmentViewer.UpdateCommands();
        }
    }
    [Command("Pdf.ZoomIn")]
    public class ZoomInPdfCommand : PdfCommand {
        protected override void ExecutePdfAction(CommandContext context) {
            PdfViewer.ZoomIn();
            // Manual zooming switches the saved mode to Custom. The factor is read after ZoomIn,
            // so the stored value is the one now shown.
            App.Settings.PdfZoomMode = PdfZoomMode.Custom;
            App.Settings.PdfZoomFactor = PdfViewer.ZoomFactor;
        }
    }
    [Command("Pdf.ZoomOut")]
    public class ZoomOutPdfCommand : PdfCommand {
        protected override void ExecutePdfAction(CommandContext context) {
            // Stored the same way as zooming in: Custom mode with the factor read after ZoomOut.
            PdfViewer.ZoomOut();
            App.Settings.PdfZoomMode = PdfZoomMode.Custom;
            App.Settings.PdfZoomFactor = PdfViewer.ZoomFactor;
        }
    }
}
