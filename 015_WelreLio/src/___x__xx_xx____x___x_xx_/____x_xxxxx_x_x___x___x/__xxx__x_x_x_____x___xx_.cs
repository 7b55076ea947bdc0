/*
 * Opens the current thought's content in a new window placed near the existing view. It starts
 * from the rectangle of one on-screen element; if that is too small, it uses a wider frame inset
 * on all sides. It then grows the rectangle upward to make room for a title bar, shifts it, and
 * asks the window factory to create and show the window.
 */
using System;

using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    [___x_x_x__x_xxx__xxxxxx_("Thought.OpenContentInNewWindow")]
    public class __xxx__x_x_x_____x___xx_ : __x_xx__xx_x_xx_x_x__xx
    {
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ modifiers)
        {
            return _xxx_x_xxxxx_____xx_xxx_;
        }

        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ modifiers)
        {
            Guid th = __xx___xx____xxx___xx_xx.Id;
            // The first rectangle is used only if it is at least 100 wide and 100 high; otherwise
            // the fallback below replaces it entirely.
            Rectangle pos = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_._xx_x__x_____xx_x_xxx_x_);
            if (pos.Width < 100 ||  pos.Height < 100)
            {
                pos = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_);
                // The inset is 30 on each side, so a 1000 x 800 frame at (0,0) becomes 940 x 740
                // at (30,30).
                pos.X += 30;
                pos.Y += 30;
                pos.Width -= 60;
                pos.Height -= 60;
            }
            // The title bar allowance differs by platform. Adding it to Height and subtracting it
            // from Y keeps the bottom edge fixed: with Y=200, H=400 on macOS this gives Y=125,
            // H=475. The 30 offset then moves the window to Y=155 and shifts X by 30.
            int noTitle = WelreLio.Core.ClientInfo.IsMacOs ? 75 : 86;
            pos.Height += noTitle;
            pos.Y -= noTitle;
            pos.X += 30;
            pos.Y += 30;
            __x__xxx______x_x_x_____._____x___xxxxxx__xxx__(((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_xxx__xx____x_______x_)._x__x_x__x___x_______x_x, th, pos)._x_x_x_x__x__x_x__x__xx_.__x__x__xxxxx__x__xx();
        }
    }
}
