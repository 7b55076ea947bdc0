/*
 * Gives the view the first chance to handle the command and makes a platform-wide call when the
 * view does not handle it.
 */
using WelreLio._xxxxxxxxxx_x___x___.__x____x__x___x___xx_x;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Edit.SelectAll")]
    public class SelectAllCommand : __xx_xxx__xxx_x_xx_x_x
    {
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
        {
            // True when _xx___x__x_____xxxx__xx is absent or its _xx__xxx___xxxxx__xxxx__ flag is
            // false.
            return _xx___x__x_____xxxx__xx == null || !_xx___x__x_____xxxx__xx._xx__xxx___xxxxx__xxxx__;
        }
        protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context)
        {
            ___xxx__x__x_x__x_xxx___ view = _xxx__xx_xxxx_xx_xx_xxxx;
            // A true result from _x__x_x__x___x__xxx_x__ ends the command; a null view, a false
            // flag or a false result all reach the platform call.
            if (view != null && view._xxx__x___xx_x__x____xx_ && view.__xx__xxx__x__x_x__xxxx_._x__x_x__x___x__xxx_x__())
            {
                return;
            }
            ___xxxx_x_x_xx__x_____x.Platform._x___xx__x__xx_x_x__x();
        }
    }
}
