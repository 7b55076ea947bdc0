/*
 * Closes the target window and is enabled only when one exists.
 */
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.CloseWindow")]
    public class CloseWindowCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Undo recording is off on Windows and on for every other platform.
        /// </summary>
        public override bool RecordsUndo
        {
            get { return !____x__xxxxxxx__xxxx_.IsWindows; }
        }
 
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.TargetWindow != null;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ____xx___x__x__xxxxxxx__.TargetWindow.Close();
        }
    }
}
