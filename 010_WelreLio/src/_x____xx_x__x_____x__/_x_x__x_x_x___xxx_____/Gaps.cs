// Gaps of ChangeEventArgs.cs (declared nowhere in the tree): the kind, item and detail values a change's event arguments
// carry. Each is a value the constructor stores as given and a get-only property hands back, as the built event
// arguments of the same form carry enums (EntityChangedEventArgs: ClientSyncJobStatus, NotificationProgressIndicator,
// SyncJobType); no built file names a member of them.
namespace WelreLio._x____xx_x__x_____x__._x_x__x_x_x___xxx_____
{
    public enum ___xxxxx____x_xxx_x_x__x
    {
    }
}

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public enum _xx_xxx____x_x______xx_x
    {
    }
}

namespace WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_
{
    public enum _x__x__x_x_x_xx_x__x__x
    {
    }
}
