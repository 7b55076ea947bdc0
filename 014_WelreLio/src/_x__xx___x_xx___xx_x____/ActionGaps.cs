// Gap: the value type of InteractionState.Properties (010 aliases it as AttachmentAction under this namespace),
// declared nowhere.
namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_
{
    public enum _x___x_xx_x___xxxx__x__x
    {
    }
}
