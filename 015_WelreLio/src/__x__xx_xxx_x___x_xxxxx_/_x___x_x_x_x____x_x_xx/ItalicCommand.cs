/*
 * Command tagged "Notes.Italic" that passes Ixlerio.__x_x__x__x___xxx__xxx_x.Italic to the
 * context's ____x___xx_xx_x_xxxx__ and then makes a follow-up call on the context's
 * _xxxx__x___xx_x_x___.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.Italic")]
    public class ItalicCommand : ____x_x___x____x__x___xx {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context.____x___xx_xx_x_xxxx__._xxxxxx___xx__x__x__xx__(Ixlerio.__x_x__x__x___xxx__xxx_x.Italic);
            context._xxxx__x___xx_x_x___._x_xx__x___xx_x__x___x_();
        }
        public override bool ___x_xx__xxxxxx__xx____(__x_xxx____xxx_xx_xx_xx_ target) {
            // A null _xx__xxx___x__x____x___x short-circuits to false; otherwise the result is the
            // Italic query on its _xxxx__x___xx_x_x___.
            return _xx__xxx___x__x____x___x is not null && _xx__xxx___x__x____x___x._xxxx__x___xx_x_x___._______x____x____x_xx(Ixlerio.__x_x__x__x___xxx__xxx_x.Italic);
        }
    }
}
