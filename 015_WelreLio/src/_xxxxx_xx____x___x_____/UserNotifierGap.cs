// Gap: the client's user notifier (WelreLio.Client.IUserNotifier, itself a gap interface: "tells the user about sync and
// import results"), which the client's notification manager takes (010 Client/NotificationManager.cs RaiseAlert, handed
// to the attachment-folder verifier and the server connector factory the registration DesktopServiceRegistrar.cs binds),
// and the brain sync and attachment import take too; no file implements it under any name. It shows the notice as the
// toolkit's message dialog, as the desktop's message service shows its errors (Desktop/Options/Gaps.cs MessageService).
namespace WelreLio.Client
{
    public sealed class UserNotifier : IUserNotifier
    {
        public void ShowMessage(string title, string message) => global::Xwt.MessageDialog.ShowMessage(title, message);
    }
}
