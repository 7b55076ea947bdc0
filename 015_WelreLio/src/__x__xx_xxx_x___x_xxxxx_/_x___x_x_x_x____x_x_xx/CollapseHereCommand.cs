/*
 * Command tagged "Notes.CollapseHere" that passes
 * ___x__xxx__x__x_x_x____._xx___xxx__xxxxxxxx_x___, read from the ____x___xx_xx_x_xxxx__ object's
 * __x_xx_____x_x__x_x____, back to that object's ___x___x___x_xxx_xxx_x.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.CollapseHere")]
    public class CollapseHereCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context.____x___xx_xx_x_xxxx__.___x___x___x_xxx_xxx_x(context.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.___x__xxx__x__x_x_x____._xx___xxx__xxxxxxxx_x___);
        }
    }
}
