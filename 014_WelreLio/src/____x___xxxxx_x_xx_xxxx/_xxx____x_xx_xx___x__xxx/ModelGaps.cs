// Gap: the colour type that ArrowDetails keeps (015 names it under this namespace), declared nowhere; no built
// file reads a member of it.
namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx
{
    public class __xx___xx__xxx_x_x_x_x_x
    {
    }
}

// Gap: the value type of the properties of the interaction state copy _x__xxxxx_____xxxx_x__ (_x_x__xx__x_x_x__xxxx_xx),
// named by its full name in this namespace; declared nowhere, and no caller reads a member of it.
namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx
{
    public enum _xxx_xxxxxxx___x____xxxx
    {
    }
}
