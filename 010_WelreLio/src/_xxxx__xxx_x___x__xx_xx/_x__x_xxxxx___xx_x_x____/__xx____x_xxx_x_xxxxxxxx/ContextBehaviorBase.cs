/*
 * Base class that gives its subclasses a context object, passed to the constructor and kept in the
 * public Context field.
 */
using WelreLio.__x_x______x_x_xxxxx._xxx.__xx_x___.___xxx___x__________x_____x_x__xx__;
using WelreLio._x__x_xxxxx__xxx_xx;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx;

public abstract class ContextBehaviorBase
{
    public _xxx_xx_x__xxxx_xxx_xx Context;

    public ContextBehaviorBase(_xxx_xx_x__xxxx_xxx_xx context)
    {
        Context = context;
    }
}
