// Gap: __xx____x__xx___x______x (the context of this folder's commands) holds a __xxx_xxxx_x__xx_xx_xx_, where the
// command was started from; defined nowhere. Members as its callers name them (tested as context.X != 0).
namespace WelreLio.____x_xxx__xxx___x_x_
{
    public enum __xxx_xxxx_x__xx_xx_xx_
    {
        _x_x__x__xx_x_xxx_xx_x,
        ___xx___xxxx_xx_x____xx
    }
}
