/*
 * Presents every desktop main window whose flag is false. It then presents again the window that
 * was current before the loop.
 */
using __.__xxxx_xxxxx____x;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.BringAllToFront")]
    public class BringAllToFrontCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            // Enables the command as soon as one window has the flag false. With no windows, or
            // with all of them flagged, the loop finishes and false is returned.
            foreach (DesktopMainWindow current in DesktopMainWindow.Windows)
            {
                if (!current.___x__xxx___xxx_x__xx___)
                {
                    return true;
                }
            }
            return false;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Captured before the loop and presented last, so this window is raised after all the
            // others.
            DesktopMainWindow mainWindow = DesktopMainWindow.Current;
            foreach (DesktopMainWindow current in DesktopMainWindow.Windows)
            {
                if (!current.___x__xxx___xxx_x__xx___)
                {
                    current.Present();
                }
            }
            if (mainWindow != null)
            {
                mainWindow.Present();
            }
        }
    }
}
