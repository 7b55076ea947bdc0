// Gap: the client's notification manager, which the data-integrity actions, the brain context and the sync managers
// take and call, and which no file declares. Written from its callers with the member they call when built (RaiseAlert):
// an alert is handed on to the front end's notifier.
namespace WelreLio.Client
{
    public partial class NotificationManager
    {
        private readonly IUserNotifier notifier;

        public NotificationManager(IUserNotifier notifier)
        {
            this.notifier = notifier;
        }

        public void RaiseAlert(string title, string message, params string[] buttons)
        {
            notifier.ShowMessage(title, message);
        }

        // RaiseAlert under the name the scrambled copy of the client calls (see __x__x_xx____x______x_x_/ScrambledClientNames.cs).
        public void _x__x_xxx__xx_x_x__xx_(string title, string message, params string[] buttons) => RaiseAlert(title, message, buttons);
    }
}
