/*
 * Refreshes tiles with false and brings the tool window forward, in that order. It then moves
 * focus to a control on the same component. It is gated by the same base class flag as FocusNotes.
 */
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.FocusSearch")]
    public class FocusSearchCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_._xxx__xxxxx_xxx___x_x__x.RefreshTiles(false);
            ToolWindow.BringToFront();
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.__xx_xxx____x_xx_x_x__x_.SetFocus();
        }
    }
}
