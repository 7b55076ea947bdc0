// Gap: __x_xxx____xxx_xx_xx_xx_ (the context of this folder's commands) holds a __xxx_xxxx__xx_xxxx___xx, where the
// command was started from; the type was defined nowhere. Members as its callers name them.
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public enum __xxx_xxxx__xx_xxxx___xx
    {
        _____xx_xx__x________x__,
        _xxxx_xxx__x_xx____xx__
    }
}
