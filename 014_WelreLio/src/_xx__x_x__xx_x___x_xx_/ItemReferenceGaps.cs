// Gap: the item and the kind that ItemReference keeps, declared nowhere.
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    public class _x_xxxx_x__x___x_x_x__x_
    {
    }

    public enum _xxx_x_xxxxx__x__xx_
    {
    }
}

