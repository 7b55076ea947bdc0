/*
 * Command tagged "Notes.CollapseAll" that hands the context's own _x____xx__x_x____xx_x__x value
 * to _xx___xxxx__x__x___xx_x on the context's ____x___xx_xx_x_xxxx__.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.CollapseAll")]
    public class CollapseAllCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context.____x___xx_xx_x_xxxx__._xx___xxxx__x__x___xx_x(context._x____xx__x_x____xx_x__x);
        }
    }
}
