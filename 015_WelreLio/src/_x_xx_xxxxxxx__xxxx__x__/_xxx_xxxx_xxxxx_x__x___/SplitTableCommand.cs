/*
 * Passes the context's Selection.Start to ____x_xxx__xxx_x__xxx__ on its _xx_x_x_xx____xxx_x____.
 * The second predicate adds __x__x__xx_______x_x to the base check, and useContextCell is ignored.
 */
using WelreLio._xxxx____xxx___x_x__x_;
using WelreLio._x_xx____xxx___xx_x_x___;
using WelreLio.__x_xx_xxx____x_x__x_;
using Ixlerio;
using WelreLio.__x___x_xxx____xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTable.SplitTable")]
    public class SplitTableCommand : __x__xxx_x_x_xx_x_xx____
    {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx target) { return base.__xxxx_xxx__x__xxx____x_(target) && __x__x__xx_______x_x; }

        public override void __xxxxx_xxxxx_xxx__x_x(__xx_xxx_____xx___xxxxxx context, bool useContextCell)
        {
            context._xx_x_x_xx____xxx_x____.____x_xxx__xxx_x__xxx__(context._xx_x_x_xx____xxx_x____.Selection.Start);
        }
    }
}
