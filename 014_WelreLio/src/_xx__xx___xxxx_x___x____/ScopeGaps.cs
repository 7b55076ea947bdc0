// Gap: the scope and the owner type that _x_xx__xxxx_xx_x___x__xx keeps, declared nowhere; scopes as it names them.
namespace WelreLio._xx__xx___xxxx_x___x____
{
    public enum ___x__xxx_xxx___xx__xxxx
    {
        __x______x_x__x___xxxxxx,
        _x_____xx______x__xx___,
        _xx_x___x__x__x___x___x_,
        _xxx_x__x__xx__________,
        _xxxx___xx_x__xx_xx_xx,
    }

    public enum ___x__xxx__xx___x_x_x
    {
    }
}

