// Gap: the type that _x_xxx____x_xx_x__xx__xx keeps (010's Contact request takes it under this namespace),
// declared nowhere; no built file reads a member of it.
namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    public class ____x_xx_______xxxx_x___
    {
    }
}
