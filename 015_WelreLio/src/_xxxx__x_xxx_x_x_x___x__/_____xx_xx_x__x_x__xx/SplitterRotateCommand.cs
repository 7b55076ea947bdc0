/*
 * Flips the main splitter between two orientation values. It is enabled only when the splitter is
 * in the collapse state that ResetWindow sets and that SplitterSwap also requires.
 */
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.SplitterRotate")]
    public class SplitterRotateCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____ && (____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.__xx____x_xxxxxxxx__x_x_);
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Any value other than the second becomes the second, and the second becomes the
            // first. Two runs starting from the first value therefore return to the first.
            _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x orientation = ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.___x__xxxx____x_x_x_x_ != _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_____xxxx__x_x_______
                                                             ? _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_____xxxx__x_x_______ : _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_xxxx_x__x_x__x__x__;
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.___x__xxxx____x_x_x_x_ = orientation;
        }
    }
}
