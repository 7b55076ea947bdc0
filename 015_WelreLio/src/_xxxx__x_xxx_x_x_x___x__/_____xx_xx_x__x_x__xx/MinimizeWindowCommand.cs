/*
 * Calls a method on the target window. It is enabled only when a target window exists and its flag
 * is false, the same gate Zoom uses.
 */
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.Minimize")]
    public class MinimizeWindowCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.TargetWindow != null && !____xx___x__x__xxxxxxx__.TargetWindow.___x__xxx___xxx_x__xx___;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ____xx___x__x__xxxxxxx__.TargetWindow._x__xx__________x_x_xx_x();
        }
    }
}
