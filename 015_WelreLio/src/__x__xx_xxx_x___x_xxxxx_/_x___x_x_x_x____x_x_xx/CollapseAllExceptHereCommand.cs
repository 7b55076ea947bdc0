/*
 * Command tagged "Notes.CollapseAllExceptHere" that calls __xx_x_xx__xx_xxxxx___xx on the
 * context's ____x___xx_xx_x_xxxx__ with two values from that object's __x_xx_____x_x__x_x____: the
 * _xx___xxx__xxxxxxxx_x___ of __xxxx_xxxxx__xx_xx___x, then that of _x_x_x__xx__x_x_x___x__x.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.CollapseAllExceptHere")]
    public class CollapseAllExceptHereCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context.____x___xx_xx_x_xxxx__.__xx_x_xx__xx_xxxxx___xx(context.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___, context.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x._xx___xxx__xxxxxxxx_x___);
        }
    }
}
