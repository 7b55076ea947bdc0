// Gaps of ClientOptions.cs (declared nowhere in the tree): the layout and the mode an options entry keeps, each a value
// the caller sets and reads back through an auto-property; no built file names a member of them.
namespace WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_
{
    public enum ClientOptionsLayout
    {
    }
}

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public enum ClientOptionsMode
    {
    }
}
