// Gap: the colour type that ArrowDetails keeps (015 names it under this namespace), declared nowhere; no built
// file reads a member of it.
namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx
{
    public class __xx___xx__xxx_x_x_x_x_x
    {
    }
}
