/*
 * Command tagged "Notes.ExpandCollapseToggle" whose boolean override and execute method both act
 * on one value: ___x__xxx__x__x_x_x____._xx___xxx__xxxxxxxx_x___ from the ____x___xx_xx_x_xxxx__
 * object's __x_xx_____x_x__x_x____.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.ExpandCollapseToggle")]
    public class ExpandCollapseToggleCommand : ___xx_xxxxx___x___x___x_ {
        public override bool _x_xxxx__xx_x__x_x_x_x(__x_xxx____xxx_xx_xx_xx_ target) {
            // The answer comes from _x__xx__x_xx____x_____ on that object's
            // _xxxxx_x__x__xxx__x___x_, applied to the same value that execution later passes on.
            return _xx__xxx___x__x____x___x.____x___xx_xx_x_xxxx__._xxxxx_x__x__xxx__x___x_._x__xx__x_xx____x_____(_xx__xxx___x__x____x___x.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.___x__xxx__x__x_x_x____._xx___xxx__xxxxxxxx_x___);
        }

        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            // The second argument is fixed at true on every call.
            context.____x___xx_xx_x_xxxx__.__xx_xxxxxxx____xxx____x(context.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.___x__xxx__x__x_x_x____._xx___xxx__xxxxxxxx_x___, true);
        }
    }
}
