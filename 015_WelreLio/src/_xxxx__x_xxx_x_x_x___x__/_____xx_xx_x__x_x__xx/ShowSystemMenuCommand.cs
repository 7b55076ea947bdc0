/*
 * Passes the target window to the platform's ShowSystemMenu. The item is visible only on Windows
 * and enabled only when a target window exists.
 */
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x_xx_xx_x__xx;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.ShowSystemMenu")]
    public class ShowSystemMenuCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool IsVisible(___________x_xxxxx_xx_x context)
        {
            return ____x__xxxxxxx__xxxx_.IsWindows;
        }
 
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.TargetWindow != null;
        }
 
        /// <summary>
        /// Undo recording is always off here, whereas CloseWindow turns it off only on Windows.
        /// </summary>
        public override bool RecordsUndo
        {
            get { return false; }
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            _x_xx__xx__x_xxx___x_xx_.Platform.ShowSystemMenu(____xx___x__x__xxxxxxx__.TargetWindow);
        }
    }
}
