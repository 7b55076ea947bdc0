/*
 * Holds one shared Channel instance for each of six notification types, created during static
 * initialization, so all code reading a given field reaches the same channel object.
 */
using WelreLio.Eventing;

namespace WelreLio.Notifications
{
    public static class NotificationChannels
    {
        /// <summary>
        /// These fields are not readonly, so assigning one replaces that channel for all later
        /// readers.
        /// </summary>
        public static Channel<Notifications.NotificationA> ChannelA = new Channel<Notifications.NotificationA>();
        public static Channel<Notifications.NotificationB> ChannelB = new Channel<Notifications.NotificationB>();
        public static Channel<Notifications.NotificationC> ChannelC = new Channel<Notifications.NotificationC>();
        public static Channel<Notifications.NotificationD> ChannelD = new Channel<Notifications.NotificationD>();
        public static Channel<Notifications.NotificationE> ChannelE = new Channel<Notifications.NotificationE>();
        public static Channel<Notifications.NotificationF> ChannelF = new Channel<Notifications.NotificationF>();
    }
}
