// Gap: the kind that EntryRecord keeps (global::WelreLio._x___xxxxxxx_x_xx___.________xx_xx___x______x), declared
// nowhere; no caller reads a member of it.
namespace WelreLio._x___xxxxxxx_x_xx___
{
    public enum ________xx_xx___x______x
    {
    }
}
