/*
 * Builds a TipsPopup for the Current object's Content and shows it offset from that widget's
 * screen bounds. It does nothing when Current is null or a static TipsPopup flag is set.
 */
using Xwt;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.Tips")]
    public class TipsCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            => __x_xx__xxxx_x___xxxx__.Current != null;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            if (__x_xx__xxxx_x___xxxx__.Current == null || TipsPopup.____xx_xx__xxxx____x_xx) return;

            TipsPopup dialog = new TipsPopup(__x_xx__xxxx_x___xxxx__.Current.Content);
            dialog._x_x_xx_x_x____x_x___x();

            Rectangle buttonBounds = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(__x_xx__xxxx_x___xxxx__.Current.Content);

            const double margin = 20;
            dialog.X = buttonBounds.X + margin;
            // The offsets are 20 across and 100 down. Bounds at (300, 200) place the popup at
            // (320, 300), and the position is set before Show.
            dialog.Y = buttonBounds.Y + margin + 80;

            dialog.Show();
        }
    }
}
