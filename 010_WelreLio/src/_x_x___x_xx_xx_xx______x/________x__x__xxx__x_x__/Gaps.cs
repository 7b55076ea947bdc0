// Gaps of EntryChangedEventArgs.cs (declared nowhere in the tree): the item, kind and mode values an entry change's
// event arguments carry, stored as given by the constructor and handed back by get-only properties, as the built event
// arguments of the same form carry enums; no built file names a member of them. The mode stands in
// WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___, where a copy of the file names it.
namespace WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__
{
    public enum _x_x_xxxx_x_x____xxx_x_
    {
    }
}

namespace WelreLio.____xx__x__x__x__x
{
    public enum _xxxx_____x_x_x_xxxx_xxx
    {
    }
}

namespace WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___
{
    public enum _xx__xxxx__x_____xx__x
    {
    }
}
