/*
 * Calls CollapseSecond on the main splitter. It is enabled by the base class flag only while the
 * splitter is not already SecondCollapsed, so the command disables itself once that state is
 * reached.
 */
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.SplitterLess")]
    public class SplitterLessCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____ && (____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.Collapsed != _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed);
        }
        
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.MainSplitter.CollapseSecond();
        }
    }
}
