// Gap: the registry and the six item kinds that SharedRegistries keeps one shared registry of; no file declares them, and
// no caller names a member of them.
namespace WelreLio._x___x___xxx_xxxxx
{
    public class __x_x_x_x____x_x__xx__x<T>
    {
    }

    public class _x_x_xxxxxxxx__x__x__ { }
    public class _x_x__xx__x__xxx_xx___xx { }
    public class __xx___x______xxxx_xxxx_ { }
    public class _xx__xxx_xx___x__x_x_x_x { }
    public class ____x__x________xx_x__x_ { }
    public class __x_x_xxxx_x_xx_xx__ { }
}
