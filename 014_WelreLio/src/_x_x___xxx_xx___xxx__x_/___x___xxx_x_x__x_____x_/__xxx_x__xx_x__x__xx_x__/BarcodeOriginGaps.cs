// Gap: the origin type that TagBarcodeData keeps, declared nowhere; no built file reads a member of it.
namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{
    public class BarcodeOrigin
    {
    }
}
