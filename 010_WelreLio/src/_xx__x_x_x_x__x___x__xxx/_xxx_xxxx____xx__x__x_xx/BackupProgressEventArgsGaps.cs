// Gaps of BackupProgressEventArgs.cs (declared nowhere in the tree): the kind of item and the phase that a progress
// report carries (the sync job of this folder carries the same two). No caller names a value.
namespace WelreLio._xx__x_x_x_x__x___x__xxx._xxx_xxxx____xx__x__x_xx
{
    public enum BackupItemKind
    {
    }
}

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___
{
    public enum _x_x______xx_xxxxxx_x_x_
    {
    }
}
