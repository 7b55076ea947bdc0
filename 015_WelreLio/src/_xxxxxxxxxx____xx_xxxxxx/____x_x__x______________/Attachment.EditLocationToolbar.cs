/*
 * Subclass of the location command that is always visible and is enabled under the same test the
 * base class uses for visibility. It reports false for two inherited flags and inherits execution
 * unchanged.
 */
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using WelreLio.____xx__x__x__x__x;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.EditLocationToolbar")]
    public class EditLocationToolbarCommand : EditLocationCommand
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx args)
        {
            return true;
        }
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx args)
        {
            return _xx_x__xxxx_xxx_x_x_x_ && _xx_x_xxxx___xxxx__xx__x.Count == 1 && _xx_x_xxxx___xxxx__xx__x[0].___xx_x__xxxx__x_x_____x == (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_)3;
        }
        public override bool _xxx__x____x_____xx_____ => false;
        public override bool _x___x_xxxx_x_xxx_xxx_x_ => false;
    }
}
