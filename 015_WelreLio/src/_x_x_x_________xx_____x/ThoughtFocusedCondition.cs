namespace WelreLio._x_x_x_________xx_____x;

[__xxxxxx_x_xxxxx___x_x_("ThoughtFocused")]
public class ThoughtFocusedCondition : _x___x_xx__xx_x____x__
{
    public override bool _xx__x_____x_xx___x_xx_ => true;

    public override bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ context)
    {
        if (context != null && context.Brain != null)
        {
            return ((WelreLio.WelreLioContext.UserContext)context.Brain.ActiveUser).ActiveHt.ActiveThought != null;
        }
        return false;
    }
}
