/*
 * Dialog whose base receives a Function text, a body text, null, 140 and the caller's string
 * callback, and which adds one action labelled with the continue text.
 */
using WelreLio.__x__x___xxxx__xxx___xx.__xx__xxx__xxx_xxxx__x_x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;
using WelreLio.__x_xxxx____xx_xxx_xx;
using Xwt;
using Xwt.Drawing;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx.__xx_x_x_x_xx;


namespace WelreLio.__x_xxxx____xx_xxx_xx {
    public class _x_xxxx__x___x_x_xx__xx:_xx__xx_____xx__xxxxx_xx {
        
        public _x_xxxx__x___x_x_xx__xx(System.Action<string> _xx___xx_____x___xxx___) : base(GetText(Function.__x_xxxxx_xx_xx___xx_), GetText(Text.__xx__x___xx__x_x__), null, 140, _xx___xx_____x___xxx___) {
            __xx__x___x___x____x___x(GetText(Text.__x_x________continue_x_x_), () => {
                // Close runs before the service is resolved and called, so this dialog is already
                // closed when that call starts.
                Close();
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<___x__xxxxxx__xx_____._xx_x____x___xx___xxxx_x>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
            });
        }
    }
}
