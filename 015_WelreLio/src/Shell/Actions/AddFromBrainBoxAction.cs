/*
 * Opens the template picker for the active source, centred on the mouse pointer and kept on the
 * main window's screen. Its Execute matches AddFromTemplateAction's except for the final true
 * argument to the picker, and with no CanExecute override here, enablement is left to the base
 * class.
 */
using System;
using WelreLio.Core;
using WelreLio.Windows;
using WelreLio.Interface;
using Xwt;
using WelreLio.Dialogs;

namespace WelreLio.Shell.Actions
{
    [Action("Attachment.AddFromBrainBox")]
    public class AddFromBrainBoxAction : BrainAction
    {
        protected override void Execute(ActionContext context)
        {
            var picker = new TemplatePickerWindow(BrainAction.ActiveSource, BrainAction.Attachments, BrainAction.AttachmentPanel, true);
            var position = Desktop.MouseLocation;
            // Subtracting half the window's width and height puts the picker's centre under the
            // pointer; KeepOnScreen runs afterwards so it works from this final centred position.
            picker.X = position.X - picker.Width / 2.0;
            picker.Y = position.Y - picker.Height / 2.0;
            picker.KeepOnScreen(DesktopApp.MainWindow.Screen);
            picker.Show();
        }
    }
}
