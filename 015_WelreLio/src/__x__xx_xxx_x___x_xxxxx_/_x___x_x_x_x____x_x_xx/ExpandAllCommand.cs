/*
 * Command tagged "Notes.ExpandAll" that hands the context's own _x____xx__x_x____xx_x__x value to
 * _xx__xxx_x_x__x_xxxxxxx_ on the context's ____x___xx_xx_x_xxxx__.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.ExpandAll")]
    public class ExpandAllCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context.____x___xx_xx_x_xxxx__._xx__xxx_x_x__x_xxxxxxx_(context._x____xx__x_x____xx_x__x);
        }
    }
}
