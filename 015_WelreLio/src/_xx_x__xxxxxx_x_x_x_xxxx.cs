/*
 * Defines command classes, each tagged with an id attribute. The PDF actions drive a viewer
 * control field, and the view-mode and thumbnail actions also write the choice into the app
 * settings. The attachment actions rename or reveal the single selected attachment; the others
 * open the templates folder or add notes to the open brain. Renaming takes the longest path: Run
 * picks a screen point from the attachment's widget, its toolbar item or the mouse.
 * ShowRenameWindow then opens a window whose callback checks the input, passes it to a handler or
 * the brain editor, and refreshes views on error. Three classes carry an identical private
 * DecodeString that builds their text keys at run time.
 */
using System;
using Xwt;
using System.IO;
using System.Collections.Generic;

namespace WelreLio
{
    [id("Pdf.ActualSize")]
    public class PdfActualSizeAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            // The control switches first, then the mode and a zoom factor of 1 are saved so the
            // settings match what is on screen.
            _pdfControl.ActualSize = true;
            BrainApp.Settings.PdfViewerMode = PdfViewerMode.ActualSize;
            BrainApp.Settings.PdfZoom = 1f;
        }

        public override bool IsChecked(MethodWrapper method)
        {
            // Returns false rather than throwing when no viewer control is present, so the checked
            // state can be queried before a PDF is shown.
            return _pdfControl != null && _pdfControl.ActualSize;
        }
    }

    [id("Pdf.RotateClockwise")]
    public class PdfRotateClockwiseAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            // Rotation is applied to the control only; unlike the view modes, nothing is written
            // to the settings.
            _pdfControl.RotateClockwise();
        }
    }

    [id("Pdf.RotateCounterclockwise")]
    public class PdfRotateCounterclockwiseAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            _pdfControl.RotateCounterclockwise();
        }
    }

    [id("Pdf.Print")]
    public class PdfPrintAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            _pdfControl.Print();
        }
    }

    [id("Pdf.FitPage")]
    public class PdfFitPageAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            // Only the mode is saved here; the stored zoom value is left as it was, unlike in the
            // actual-size action.
            _pdfControl.FitPage = true;
            BrainApp.Settings.PdfViewerMode = PdfViewerMode.FitPage;
        }

        public override bool IsChecked(MethodWrapper method)
        {
            return _pdfControl != null && _pdfControl.FitPage;
        }

        /// <summary>
        /// Visible, HideEnabled and VerifyVisibilityWhenEnabled all return the same native-viewer
        /// flag, so without the native viewer this action is hidden and both flags are off.
        /// </summary>
        public override bool Visible(MethodWrapper method)
        {
            return Brain.Core.UsesNativePdfViewer;
        }
        public override bool HideEnabled
        {
            get
            {
                return Brain.Core.UsesNativePdfViewer;
            }
        }
        public override bool VerifyVisibilityWhenEnabled
        {
            get
            {
                return Brain.Core.UsesNativePdfViewer;
            }
        }
    }

    [id("Pdf.FitWidth")]
    public class PdfFitWidthAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            _pdfControl.FitWidth = true;
            BrainApp.Settings.PdfViewerMode = PdfViewerMode.FitWidth;
        }

        public override bool IsChecked(MethodWrapper method)
        {
            return _pdfControl != null && _pdfControl.FitWidth;
        }
    }

    [id("Pdf.Thumbnails")]
    public class PdfThumbnailsAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            // Toggles the current state, so each call flips thumbnails between shown and hidden.
            _pdfControl.AreThumbnailsVisible = !_pdfControl.AreThumbnailsVisible;
            // Reads the value back after the toggle, so the setting stores the new state and not
            // the old one.
            BrainApp.Settings.PdfViewerThumbnailsVisible = _pdfControl.AreThumbnailsVisible;
        }

        public override bool IsChecked(MethodWrapper method)
        {
            return _pdfControl != null && _pdfControl.AreThumbnailsVisible;
        }
    }

    [id("Pdf.Find")]
    public class PdfFindAction : PdfAction
    {
        protected override void Execute(MethodWrapper method)
        {
            // A plain toggle with no settings write, so search visibility is not kept in the
            // settings.
            _pdfSearchControl.IsSearchVisible = !_pdfSearchControl.IsSearchVisible;
        }

        public override bool IsChecked(MethodWrapper method)
        {
            return _pdfSearchControl != null && _pdfSearchControl.IsSearchVisible;
        }
    }

    [id("Attachment.RenameAttachmentToolbar")]
    public class RenameAttachmentToolbar : RenameAttachment
    {
        /// <summary>
        /// Inherits CanCall and Run from RenameAttachment and only forces the visibility answers,
        /// so this command always shows and both flags are off.
        /// </summary>
        public override bool Visible(MethodWrapper method)
        {
            return true;
        }

        public override bool HideEnabled => false;
        public override bool VerifyVisibilityWhenEnabled =>false;

    }

    [id("Attachment.RenameAttachment")]
    public class RenameAttachment : SetSelectedAttachment
    {
        public override bool CanCall(MethodWrapper method)
        {
            // Renaming works on exactly one attachment; with zero or several selected, the command
            // cannot run.
            return CanBeCalled && SelectedAttachments.Count == 1;
        }

        protected override void Run(MethodWrapper method)
        {
            Brain.BrainAttachment el = SelectedAttachments[0];
            // The first choice is an on-screen widget for the attachment; the three-argument
            // overload places the window next to it.
            AttachmentWidget attachmentWidget = FindAttachmentWidget(el);
            if (attachmentWidget != null)
            {
                ShowRenameWindow(attachmentWidget, el, TypeName.Component);
                return;
            }
			// If either the document window or the toolbar is missing, no rename window is shown
			// at all.
			if (MineNixWindow._s_documentWindow != null && DesktopAction.ToolBar != null)
			{
				// A null result means the attachment has no item on the toolbar, which leads to
				// the mouse-centred fallback below.
				Point? p = DesktopAction.ToolBar.GetItemLocation(el.Id);
				if (p != null)
				{
					// Offsets the toolbar item point by 10 right and 12 up; for an item at (300,
					// 40) the window goes to (310, 28), not centred.
					Point p1 = new Point(p.Value.X + 10d, p.Value.Y - 12);
					ShowRenameWindow(DesktopAction.ToolBar.Widget, el, TypeName.Component, p1, false);
					return;
				}
				ShowRenameWindow(DesktopAction.ElementsControl, el, TypeName.Component, Xwt.Desktop.MouseLocation, true);
			}
        }

        /// <summary>
        /// Component renames the attachment's Name; InToolBar edits its Label instead. Run always
        /// passes Component.
        /// </summary>
        public enum TypeName
        {
            Component,
            InToolBar

        }

        public static void ShowRenameWindow(AttachmentWidget attachmentWidget, Brain.BrainAttachment attachement, TypeName type)
        {
            Point p;
            if (attachmentWidget != null)
            {
                p = BrainApp.UI.GetScreenLocation(attachmentWidget);
                // The window sits 34 right and 10 above the widget, and InToolBar adds 20 back: a
                // widget at (200, 100) gives (234, 90), or (234, 110) for InToolBar.
                p.X += 34;
                p.Y -= 10;
                if (type == TypeName.InToolBar)
                {
                    p.Y += 20;
                }
            }
            else
            {
                p = Xwt.Desktop.MouseLocation;
            }
            // Centring is asked for only when there is no widget, so a mouse-based position
            // centres the window on the pointer.
            ShowRenameWindow(attachmentWidget, attachement, type, p, attachmentWidget == null);
        }

        public static void ShowRenameWindow(Widget parent, Brain.BrainAttachment attachement, TypeName type, Point dst, bool center)
        {
            List<AttachmentListView> listViews = null;
            List<AttachmentElementsControl> elementControls = null;
            RenameAttachmentWindow renameWindow;
            int start = -1;
            if (type == TypeName.Component)
            {
                renameWindow = new RenameAttachmentWindow(parent, new Action<string>(
                delegate (string newName)
                {
                    // An unchanged name does nothing, so pressing OK without editing makes no
                    // rename call.
                    if (newName != attachement.Name)
                    {
                        if (attachement.Kind != Brain.AttachmentTypes.AttachmentKind.URL)
                        {
                            // URL attachments skip the file-name check. Any other name that
                            // MakeValidFileName would change is rejected with a message, and no
                            // rename is attempted.
                            string validName = Sys.PathUtils.MakeValidFileName(newName, false, true);
                            if (newName != validName)
                            {
                                BrainApp.Dialogs.ShowMessageOk(Brain.Strings.GetMessageText(DecodeString("ÙÅßÓð®³«²®\u008A\u009E\u0088ÖUi}tzFiYYM'. >\u0010\u001A'\u0016\u000Cëåýý", "ÞÛxj4\u008An\u0016¥\u001BY"), 0, false), Brain.Strings.GetMessageText(DecodeString("_C]Q~P1)4(\u0008\u001C\u0016X(êøóÿÅäÆÔÎ¢©¥½\u00AD\u0095º\u0095\u0089mc\u007F\u007F", "U\u0088\u0013*b"), 1, false));
                                return;
                            }
                        }
                        // The views are collected by the current path before the rename call, so
                        // they can still be found if the rename fails.
                        listViews = AttachmentListView.GetViewsByFolder(attachement.Path);
                        elementControls = AttachmentElementsControl.GetControlsByFolder(attachement.Path);
                        Brain.Operations.Result result;
                        // A registered handler takes precedence; only without one does the current
                        // brain, cast to the editor interface, do the rename.
                        if (SetSelectedAttachment.Handler != null)
                        {
                            result = SetSelectedAttachment.Handler.SetName(attachement.Id, newName);
                        }
                        else
                        {
                            result = ((Editing.IBrainEditor)DesktopAction.CurrentBrain).RenameAttachment(newName, attachement.Id);
                        }
                        // On failure only the first error is shown, and every view for the folder
                        // is refreshed so it shows the stored name again.
                        if (result.HasErrors())
                        {
                            BrainApp.Dialogs.ShowMessageOk(Brain.Strings.GetMessageText(DecodeString("", ""), 0, false), result.Errors[0]);
                            foreach (var listView in listViews)
                            {
                                listView.Refresh(attachement.Path);
                            }
                            foreach (var control in elementControls)
                            {
                                control.Reload(attachement.Path);
                            }
                        }
                    }
                }), attachement.Name, null, 150);
                // For these four kinds the initial selection ends at the last match of a decoded
                // marker, so the part after it stays unselected.
                if (attachement.Kind == Brain.AttachmentTypes.AttachmentKind.Anchor || attachement.Kind == Brain.AttachmentTypes.AttachmentKind.Note || attachement.Kind == Brain.AttachmentTypes.AttachmentKind.Template || attachement.Kind == Brain.AttachmentTypes.AttachmentKind.File)
                {
                    start = attachement.Name.LastIndexOf(DecodeString("£", "§ô\rãly3"));
                }
                // With no match, or for other kinds, the whole name is selected: a 12-character
                // name gives start 12.
                if (start == -1)
                {
                    start = attachement.Name.Length;
                }
            }
            else
            {
                renameWindow = new RenameAttachmentWindow(parent, new Action<string>(
                delegate (string newLabel)
                {
                    if (newLabel != attachement.Label)
                    {
                        // With a handler, the label change goes only to the handler; the return
                        // skips the editor call.
                        if (SetSelectedAttachment.Handler != null)
                        {
                            SetSelectedAttachment.Handler.SetLabel(attachement.Id, attachement.Kind, newLabel);
                            return;
                        }
                        ((Editing.IBrainEditor)DesktopAction.CurrentBrain).SetAttachmentLabel(newLabel, attachement.Kind, attachement.Id);
                    }
                }), attachement.Label, null, 1024);
                // Label edits always start with the whole label selected.
                start = attachement.Label.Length;
            }            
            if (center)
            {
                // Centring moves the point back by half the window size: a 300 by 100 window at
                // mouse (500, 400) is placed at (350, 350).
                dst.X -= renameWindow.Width / 2;
                dst.Y -= renameWindow.Height / 2;
            }
            renameWindow.Location = dst;
            // The window is put on the main window's screen before Show, and Select runs after
            // Show, selecting characters 0 up to start.
            renameWindow.SetScreen(MineNixWindow._s_mainWindow.Screen);
            renameWindow.Show();
            renameWindow.Select( 0, start);
        }

        /// <summary>
        /// Sums the first four key characters into k, then XORs each character i with (k + 7i) %
        /// 255; % binds tighter than ^. For k = 300, character 0 uses 45 and character 1 uses 52.
        /// The key needs at least four characters, or the index throws.
        /// </summary>
        static string DecodeString(string s, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length;i++)
                chars[i] = (char)(chars[i] ^ (k + i * 7) % 255);
            return new string(chars);
        }
    }

    [id("Attachment.ShowInFolderToolbar")]
    public class ShowInFolderToolbar : ShowInFolder
    {
        /// <summary>
        /// Keeps CanCall and Run from ShowInFolder but is always visible, with both visibility
        /// flags off.
        /// </summary>
        public override bool Visible(MethodWrapper method)
        {
            return true;
        }

        public override bool HideEnabled => false;
        public override bool VerifyVisibilityWhenEnabled => false;
    }

    [id("Attachment.ShowInFolder")]
    public class ShowInFolder : SetSelectedAttachment
    {

        public override bool CanCall(MethodWrapper method)
        {
            // Needs a path and exactly one selected attachment; Visible depends on the path alone,
            // so the command can be shown yet disabled.
            return HasPath && SelectedAttachments.Count == 1;
        }
        public override bool Visible(MethodWrapper method)
        {
            return HasPath ;
        }

        public override string ToolBarCaption
        {
            get
            {
                // The caption is built from decoded text around FileManagerName, with a different
                // pair of parts when ReverseFolderOrder is set.
                if ( Brain.Core.ReverseFolderOrder )
                    return DecodeString("O|wLIAR\u0013", "") + FileManagerName + DecodeString("", "\u00A0\u0014ó/Òaä");
                return  DecodeString("QvMJO[Xm", "Ä\u000B@\u0002") + FileManagerName + DecodeString("ã\u0094£¿", "´¦!@\u008A`\nþï8LÌ");
            }
        }

        protected override void Run(MethodWrapper method)
        {
            Brain.BrainAttachment el = SelectedAttachments[0];
            // Both files and folders count as present; if neither exists, a message is shown and
            // nothing is opened.
            if (File.Exists(el.Path) || System.IO.Directory.Exists(el.Path))
            {
                BrainApp.UI.ExploreToFolder(el.Path);
                return;
            }
            BrainApp.Dialogs.ShowMessageOk(Brain.Strings.GetMessageText(DecodeString("Olcd\u007FBI\u001D{5<.55\t\u000E\u001C\r®ÁçùùíÅÅþÐ³£°", "\t³cáR\u0012yþõá×"), 0, false), Brain.Strings.GetMessageText(DecodeString("WD[\\WZ!e\u0013-\u0014\u0006\r\u001D\u0011æäå¶ÜÇÃÚÔ¶\u0086\u00A0²°¨\u0085\u0080\u0089kgwQwII", "ÓÇK3|F"), 1, false));
        }

        static string DecodeString(string s, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (k + i * 7) % 255);
            return new string(chars);
        }
    }

    [id("Attachment.TemplateInfo")]
    public class TemplateInfoAction : DesktopAction
    {
        public override bool CanCall(MethodWrapper method)
        {
            // Only whether templates can be managed is checked; no brain needs to be open.
            return BrainApp.CanManageTemplates;
        }

        protected override void Run(MethodWrapper method)
        {
            string title = Brain.Strings.GetMessageText(DecodeString("ù·½¤¸°Ëµ\u0096\u0089", "õ´:Ö¥X@\u001B\u001B"), 0, false);
            string sFr = Brain.Strings.GetMessageText(DecodeString("", "G=\u007F]mß\u0012"), 0, false);
            // Asks the user to choose between two buttons and goes on only when the returned text
            // equals the first button's text.
            if (BrainApp.Dialogs.ShowMessage(Brain.Strings.GetMessageText(DecodeString("", "tÌm\"¾"), 0, false), Brain.Strings.GetMessageText(DecodeString("õÒª¿··\u0094±\u0087\u0090\u008B*Jv}\u000EsKXL/+%=, \u0002\u0018\u001FçûÙùøÊ", ""), 0, false), new[] {
                title,
                sFr
            }) == title)
            {
                string path = BrainApp.Paths.GetTemplatesFolder();
                // The templates folder is created on demand, so opening it works on first use.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                ShellHelper.OpenFolder(path);
            }
        }

        static string DecodeString(string s, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (k + i * 7) % 255);
            return new string(chars);
        }
		/// <summary>
		/// Created once at type initialisation, with a name built by DecodeString.
		/// </summary>
		static readonly Sys.Logging.ILogger log = Sys.Logging.LogManager.GetCurrentClassLogger(DecodeString("¢\u0095`Na{HF\u0001rX7 &6\u0010I-\u001A\u0011îëÿüì\u0088ùÑÖ²¥±£»¬\u0082\u0095\u0095Af}z\u007FKH", "9ÐM\u009Fso\u0003rY\u009E3O©»"));
	}

    [id("Brain.AddNotesBOM")]
    public class AddNotesBom : BrainAction
    {
        protected override void Run(MethodWrapper method)
        {
            // The writer is made for the currently open brain and adds its output in the notes
            // folder.
            NotesBomWriter fp = new NotesBomWriter(DesktopAction.CurrentBrain);
            fp.AddBom(DesktopAction.NotesFolder);
        }

        public override bool CanCall(MethodWrapper method)
        {
            // Runs only with a brain open, combined with the inherited IsEnabled check.
            return DesktopAction.IsBrainOpen && IsEnabled;
        }
    }
}
