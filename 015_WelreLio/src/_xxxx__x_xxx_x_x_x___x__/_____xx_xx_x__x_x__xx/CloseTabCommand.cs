/*
 * Closes either a tool window or the current tab of the target window. Open tool windows take
 * priority.
 */
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.CloseTab")]
    public class CloseTabCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.TargetWindow != null || ToolWindow.IsAnyOpen;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // When any tool window is open, only the last one is closed and no tab is touched.
            // This is why CanExecute also allows the case with no target window.
            if (ToolWindow.IsAnyOpen)
            {
                ToolWindow.CloseLast();
                return;
            }
            ____xx___x__x__xxxxxxx__.TargetWindow.CloseCurrentTab();
        }
    }
}
