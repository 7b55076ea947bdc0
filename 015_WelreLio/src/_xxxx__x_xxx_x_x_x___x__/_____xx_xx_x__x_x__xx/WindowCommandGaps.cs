// Gap: the command flag that View.FullScreen (FullScreenCommand.cs of this folder) overrides and the keyboard-shortcuts
// list (KeyboardShortcutsPopup.cs: only commands with the flag set are listed) reads, declared nowhere. The toolbar's
// delete-attachment copy (DeleteAttachmentToolbarCommand.cs) turns it off with ShowInMenu; its readable twin
// (Actions/Attachments/DeleteAttachmentToolbarAction.cs) turns off its confirmation and context-menu flags there, and
// View.FullScreen's readable twin (Desktop/View/Commands.xx_x____xxx__x___x_x_x.cs) sets IsVisible where this sets the
// flag: a command the user can find and bind a key to, which the base's IsCustomizable says.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public virtual bool _____x_x_____x_x____xx__ => IsCustomizable;
    }
}
