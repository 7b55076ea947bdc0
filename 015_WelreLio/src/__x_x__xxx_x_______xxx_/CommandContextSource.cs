// Gap: _x____x____xx_x_xx_x_x_ (the context of this folder's commands) holds a _x_x__x_x_x__xxx__xxxxx, where the
// command was started from; the type was defined nowhere. Members as its callers name them.
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public enum _x_x__x_x_x__xxx__xxxxx
    {
        _____x_x_x_x_xxx__x___x_,
        _xxxx______x___x_x_____x,
        _x__xxx_xxxx____xxx__x_,
        ____xx____xxx_x_xx_xx_x
    }
}
