/*
 * With a target window, opens a tab there for the active user id with a false flag. With no target
 * window, it creates and shows a new window through CreateForUser(null).
 */
using System;
using WelreLioCore;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.NewTab")]
    public class NewTabCommand : ____xx___x__x__xxxxxxx__
    {
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            if (____xx___x__x__xxxxxxx__.TargetWindow == null)
            {
                DesktopMainWindow.CreateForUser(null).Show();
            }
            else
            {
                ____xx___x__x__xxxxxxx__.TargetWindow.OpenTab(_x_xx__xx__x_xxx___x_xx_.ActiveUserId, false);
            }
        }
    }
}
