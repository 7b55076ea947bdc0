// Gaps of ItemEventArgs.cs (declared nowhere in the tree): the kind, item and detail values an item's event arguments
// carry, stored as given by the constructor and handed back by get-only properties, as the built event arguments of the
// same form carry enums (the item value is the visibility state its folder's status code sets to Visible, in the
// namespace of the same name that this file imports); and the static class whose members the file imports (it uses
// none). No built file names a member of them.
namespace WelreLio.___x___________xx_x_xx.__xx__xxx_x_____x___xxx_
{
    public enum _____x____xxx_xx_____xxx
    {
    }
}

namespace WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x
{
    public enum __xx_x_x_x_xxxxxx_x_x_x
    {
    }
}

namespace WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______
{
    public enum _xxxxxxxxx_x_xxx_x_xxxx_
    {
    }
}

namespace WelreLio._xx__x_x__xxx___xxxxx__xxx__
{
    public static class __x_______xx_xxx_xxx
    {
    }
}
