/*
 * Creates and shows a new window through CreateForUser(null). There is no CanExecute override.
 */
using System;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.NewWindow")]
    public class NewWindowCommand : ____xx___x__x__xxxxxxx__
    {
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            DesktopMainWindow.CreateForUser(null).Show();
        }
    }
}
