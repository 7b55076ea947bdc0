/*
 * Renames one selected PDF attachment through a small RenameWindow placed near the attachment.
 * DoExecuteCommand picks an anchor and a position: an open PDF tab, the attachment's place in the
 * attachments page, or the mouse. The public overloads then build the window in one of two modes.
 * MouseLocation edits the short title, rejects names that carry a file extension, and calls
 * RenameAttachment; Toolbar edits the full filename and calls RenameAttachmentFile. Either mode
 * goes through BrainDataProvider when it is set and the current brain otherwise.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Dialogs;
using WelreLio.Data;
using WelreLio.Data.Actions;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Attachment.RenameAttachment")]
public class PdfRenameAttachmentCommand : AttachmentCommand
{
    /// <summary>
    /// Picks the rename mode and placement: MouseLocation renames the title, while Toolbar renames
    /// the file and sits lower under the tab.
    /// </summary>
    public enum Location
    {
        MouseLocation,
        Toolbar
    }

    public override bool DoExecute(CommandArgs args)
    {
        // Enabled only when PDF attachments are selected and there is exactly one of them.
        return ArePdfAttachmentSelected && PdfAttachments.Count == 1;
    }

    protected override void DoExecuteCommand(CommandArgs args)
    {
        var pdfAttachment = PdfAttachments[0];
        var pdf = GetPdfIfOpen(pdfAttachment);

        if (pdf != null)
        {
            // An open PDF tab becomes the anchor, so the window is placed next to that tab.
            ShowPdfRenameAttachmentWindow(pdf, pdfAttachment, PdfRenameAttachmentCommand.Location.MouseLocation);
        }
        else if (App.AppFrame != null && BrainCommand._AttachmentsPage != null)
        {
            // Without an open tab, the attachment's position in the attachments page is used; if
            // AppFrame or that page is null, no window is shown.
            var position = BrainCommand._AttachmentsPage.GetUnscaledLocation(pdfAttachment.Attachment);
            if (position.HasValue)
            {
                // Offsets from the item's position, for example (200, 300) becomes (210, 288);
                // here the window is not centred.
                var point = new Point(
                    position.Value.X + 10,
                    position.Value.Y - 12);

                ShowPdfRenameAttachmentWindow(BrainCommand._AttachmentsPage.View, pdfAttachment, PdfRenameAttachmentCommand.Location.MouseLocation, point, false);
            }
            else
            {
                // If the attachment has no position in the page, the window is centred on the
                // mouse location.
                ShowPdfRenameAttachmentWindow(BrainCommand._AttachmentsPanel, pdfAttachment, PdfRenameAttachmentCommand.Location.MouseLocation, Desktop.MouseLocation, true);
            }
        }
    }

    public static void ShowPdfRenameAttachmentWindow(AttachableTab? attachableTab, WelreLio.Core.SortedAttachment attachment, PdfRenameAttachmentCommand.Location location)
    {
        Point point;
        if (attachableTab != null)
        {
            // Tab anchor: for a tab at (100, 50) the point is (134, 40), or (134, 60) in Toolbar
            // mode because of the extra 20.
            point = TheWorld.Platform.GetUnscaledLocation(attachableTab);
            point.X += 34.0;
            point.Y -= 10.0;
            if (location == PdfRenameAttachmentCommand.Location.Toolbar)
            {
                point.Y += 20.0;
            }
        }
        else
        {
            point = Desktop.MouseLocation;
        }

        // With no tab, the mouse point is used as the window's centre rather than its corner.
        bool showInCenter = attachableTab == null;
        ShowPdfRenameAttachmentWindow((Xwt.Widget?) attachableTab, attachment, location, point, showInCenter);
    }

    public static void ShowPdfRenameAttachmentWindow(Xwt.Widget? attachableTab, WelreLio.Core.SortedAttachment attachment, PdfRenameAttachmentCommand.Location location, Point point, bool showInCenter)
    {
        List<ConnectedTab>? connectedTabs = null;
        List<ConnectedWebTab>? connectedWebTabs = null;

        RenameWindow renameWindow;
        // End index of the initial text selection; -1 means not yet set.
        int selectStop = -1;
        if (location == PdfRenameAttachmentCommand.Location.MouseLocation)
        {
            renameWindow = new RenameWindow(attachableTab, delegate(string newTitle)
                {
                    // An unchanged title does nothing, so no rename is attempted and no tabs are
                    // reset.
                    if (newTitle != attachment.ShortFilename)
                    {
                        if (attachment.Mode != WelreLio.Core.Attachment.AttachmentMode.Url)
                        {
                            var currentTitle = WelreLio.Utilities.Utility.RemoveFileExtension(newTitle, false, true)!;
                            // For attachments that are not URLs, the title is rejected with a
                            // message when stripping an extension changes it, so a title may not
                            // carry a file extension.
                            if (newTitle != currentTitle)
                            {
                                TheWorld.MessageBox.Show(WelreLio.Core.Locale.Text(DecodeString("", "¤:§kõÓ±\u0011Õþ"), 0, false), WelreLio.Core.Locale.Text(DecodeString("\u00AD\u0091\u0083\u009FOc`~E[YCGk\u0019=)\0\u000E\n5\u0015åùóúÔÂÜÆë¢¸¿±±\u0081", "!Í\u0086tg\u0012ÆàM¸D"), 1, false));
                                return;
                            }
                        }
                
                        // Tabs tied to the current full path are collected before the rename, so
                        // they can still be found if it fails.
                        connectedTabs = ConnectedTab.GetFromAttachment(attachment.FullPath);
                        connectedWebTabs = ConnectedWebTab.GetFromAttachment(attachment.FullPath);

                        WelreLio.Core.Results.RenameAttachmentResult renameResult;
                        if (AttachmentCommand.BrainDataProvider != null)
                        {
                            renameResult = AttachmentCommand.BrainDataProvider.RenameAttachment(attachment.Attachment, newTitle);
                        }
                        else
                        {
                            renameResult = ((WelreLio.Data.Brain) BrainCommand.CurrentBrain).RenameAttachment(newTitle, attachment.Attachment);
                        }

                        // On failure only the first error is shown, and every connected tab and
                        // web tab has its title reset for the attachment's path.
                        if (renameResult.HasErrors())
                        {
                            TheWorld.MessageBox.Show(WelreLio.Core.Locale.Text(DecodeString("", "ëW£Âþ"), 0, false), renameResult.Errors[0]);
                            foreach (var connectedTab in connectedTabs)
                            {
                                connectedTab.ResetTitle(attachment.FullPath);
                            }

                            foreach (var connectedWebTab in connectedWebTabs)
                            {
                                connectedWebTab.ResetWindowTitle(attachment.FullPath);
                            }
                        }
                    }
                }, attachment.ShortFilename, null, 150);
            if (attachment.Mode == WelreLio.Core.Attachment.AttachmentMode.Web || attachment.Mode == WelreLio.Core.Attachment.AttachmentMode.Pdf || attachment.Mode == WelreLio.Core.Attachment.AttachmentMode.Pattern || attachment.Mode == WelreLio.Core.Attachment.AttachmentMode.Word)
            {
                // For web, PDF, pattern and Word attachments, the selection stops at the last
                // occurrence of a decoded marker in the short name.
                selectStop = attachment.ShortFilename.LastIndexOf(DecodeString("¬", ""));
            }

            // If that marker is missing, or for any other mode, the whole short name is selected.
            if (selectStop == -1)
            {
                selectStop = attachment.ShortFilename.Length;
            }
        }
        else
        {
            renameWindow = new RenameWindow(attachableTab, delegate(string newFilename)
                {
                    // Toolbar mode compares against and renames the full Filename, not the short
                    // title.
                    if (newFilename != attachment.Filename)
                    {
                        if (AttachmentCommand.BrainDataProvider != null)
                        {
                            AttachmentCommand.BrainDataProvider.RenameAttachmentFile(attachment.Attachment, attachment.Mode, newFilename);
                        }
                        else
                        {
                            ((WelreLio.Data.Brain) BrainCommand.CurrentBrain).RenameAttachmentFile(newFilename, attachment.Mode, attachment.Attachment);
                        }
                    }
                }, attachment.Filename, null, 1024);
            selectStop = attachment.Filename.Length;
        }

        if (showInCenter)
        {
            // Shifts the point by half the window size so that it becomes the centre: a 300×100
            // window at (500, 400) moves to (350, 350).
            point.X -= renameWindow.Width / 2;
            point.Y -= renameWindow.Height / 2;
        }

        renameWindow.Location = point;
        // The window is kept on the main window's screen after being placed.
        renameWindow.BrowseToScreen(App.MainWindow.Screen);
        renameWindow.Show();
        // The selection is applied after Show.
        renameWindow.Select(0, selectStop);
    }

    private static string DecodeString(string value, string key)
    {
        // Adds the first four key characters into one char value; each character of value is then
        // XORed with (sum + 7·index) mod 255, for example a sum of 300 gives 45 at index 0 and 52
        // at index 1.
        char xor = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (var j = 0; j < chars.Length; j++)
        {
            chars[j] = (char) (chars[j] ^ (int) ((xor + j * 7) % 255));
        }

        return new string(chars);
    }
}
