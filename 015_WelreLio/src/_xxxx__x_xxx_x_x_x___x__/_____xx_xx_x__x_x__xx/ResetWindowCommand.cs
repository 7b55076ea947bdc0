/*
 * Resets the layout of a component reached through the base class. The main splitter is centered
 * at 0.5 and given a collapse state, its orientation is chosen from the bounds, and the right and
 * timeline panels are closed.
 */
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.ResetWindow")]
    public class ResetWindowCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.Position = 0.5;
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.Collapsed = _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.__xx____x_xxxxxxxx__x_x_;
            // The first orientation value is chosen when width times 0.8 exceeds height. Bounds of
            // 1000 by 700 give 800 > 700, so the first value is used; 800 by 700 give 640, so the
            // second is used.
            _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x orientation = ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.Bounds.Width * 0.8 > ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.Bounds.Height ? _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_xxxx_x__x_x__x__x__ : _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_____xxxx__x_x_______;
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.___x__xxxx____x_x_x_x_ = orientation;
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.RightPanelIsOpen = false;
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.TimelinePanelIsOpen = false;
        }
    }
}
