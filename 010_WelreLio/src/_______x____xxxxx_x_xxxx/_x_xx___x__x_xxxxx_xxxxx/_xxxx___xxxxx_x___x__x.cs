/*
 * Declares one abstract operation that subclasses carry out on a supplied context instance.
 */
namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx;

internal abstract class _xxxx___xxxxx_x___x__x
{
    public abstract void _x_xxxxxx_x_xx__x__xx_xx(_xxxxxxxxxx_x_x_xxxxx_x __xxx__xx_x___x__xxx_x_);
}
