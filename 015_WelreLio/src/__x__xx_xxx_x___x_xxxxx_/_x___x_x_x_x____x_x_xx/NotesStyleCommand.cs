/*
 * Command tagged "Notes.NotesStyle" whose execution ignores its context and only makes the static
 * call ____x_x__xx_xxxx_xx__.__xx_x_x_x___x_x__x_xxx_().
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.NotesStyle")]
    public class NotesStyleCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            ____x_x__xx_xxxx_xx__.__xx_x_x_x___x_x__x_xxx_();
        }
    }
}
