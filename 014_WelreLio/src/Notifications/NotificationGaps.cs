// Gap: the notification kinds that NotificationChannels keeps one shared channel of, and the channel; no file declares
// them, and no caller names a member of them.
namespace WelreLio.Notifications
{
    public class NotificationA { }
    public class NotificationB { }
    public class NotificationC { }
    public class NotificationD { }
    public class NotificationE { }
    public class NotificationF { }
}

namespace WelreLio.Eventing
{
    public class Channel<T>
    {
    }
}
