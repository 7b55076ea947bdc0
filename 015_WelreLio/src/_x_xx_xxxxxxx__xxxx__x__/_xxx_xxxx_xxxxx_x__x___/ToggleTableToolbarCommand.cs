/*
 * Flips the boolean _x_xxx__x__x__xxxx__x__x on the context's _x_x___x__x_xx___xxxx___ each time
 * it runs. No predicate is overridden, and useContextCell is unused.
 */
using WelreLio._xxxx____xxx___x_x__x_;
using WelreLio._x_xx____xxx___xx_x_x___;
using WelreLio.__x_xx_xxx____x_x__x_;
using Ixlerio;
using WelreLio.__x___x_xxx____xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTable.ToggleTableToolbar")]
    public class ToggleTableToolbarCommand : __x__xxx_x_x_xx_x_xx____
    {
        public override void __xxxxx_xxxxx_xxx__x_x(__xx_xxx_____xx___xxxxxx context, bool useContextCell)
        {
            context._x_x___x__x_xx___xxxx___._x_xxx__x__x__xxxx__x__x = !context._x_x___x__x_xx___xxxx___._x_xxx__x__x__xxxx__x__x;
        }
    }
}
