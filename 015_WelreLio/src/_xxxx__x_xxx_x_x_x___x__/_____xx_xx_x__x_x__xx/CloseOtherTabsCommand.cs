/*
 * Delegates to the target window's CloseOtherTabs. It is enabled only when a target window exists
 * and its tab selector reports more than one tab, since with a single tab there are no others to
 * close.
 */
using WelreLio._____x__x__x__xxx_______;
using WelreLio.__.xxx__x___xx_x__xxxx;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.CloseOtherTabs")]
    public class CloseOtherTabsCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.TargetWindow != null && ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.TabCount > 1;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ____xx___x__x__xxxxxxx__.TargetWindow.CloseOtherTabs();
        }
    }
}
