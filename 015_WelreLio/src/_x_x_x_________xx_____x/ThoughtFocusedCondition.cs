/*
 * Reports true only when context and its inner member exist and, after a cast, a nested member is
 * not null. Otherwise it reports false.
 */
namespace WelreLio._x_x_x_________xx_____x;

[__xxxxxx_x_xxxxx___x_x_("ThoughtFocused")]
public class ThoughtFocusedCondition : _x___x_xx__xx_x____x__
{
    public override bool _xx__x_____x_xx___x_xx_ => true;

    public override bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ context)
    {
        if (context != null && context._x_xx__xx__x__x_x_xx_ != null)
        {
            return ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)context._x_xx__xx__x__x_x_xx_._xx_x_xxxxxx_xxx__x_x_xx)._xx_xx__xx___xxxxxx_xx_x.___xx_x_x___xx___xx__x_x != null;
        }
        return false;
    }
}
