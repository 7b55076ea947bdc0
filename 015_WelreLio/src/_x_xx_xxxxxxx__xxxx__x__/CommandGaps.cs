// Gap: the windows of this folder run the commands of _xxx_xxxx_xxxxx_x__x___/ with a context that says where the call came
// from (new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x.X), tested as 0u != context.X); the source type is defined nowhere.
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public enum _x___x_x__xxx______x___x : uint
    {
        _x_x__x___x_x_____xx__x,
        ____xxx_x___xx_x______x_
    }
}
