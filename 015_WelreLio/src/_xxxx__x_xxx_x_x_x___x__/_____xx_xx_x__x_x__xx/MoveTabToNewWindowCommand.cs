/*
 * Takes one tab out of the target window and opens it in a new window of the same size, offset
 * from the original.
 */
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.MoveTabToNewWindow")]
    public class MoveTabToNewWindowCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            // Requiring more than one tab leaves the source window with at least one tab after
            // removal.
            return ____xx___x__x__xxxxxxx__.TargetWindow != null && ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.TabCount > 1;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            TabItem tab = DesktopMainWindow.Current.TabSelector.___xx__x_xxxxx_xxxx___xx
                    ? ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.________x__x_x_xx__xxx_
                    : ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.SelectedTab;
 
            // The copy is made before RemoveTab, while the tab is still in place, and the new
            // window is built from that copy.
            TabItem tabCopy = tab.Clone();
 
            // close the front Tab in this window
            ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.RemoveTab(tab, true);
 
            DesktopMainWindow window = DesktopMainWindow.CreateForTab(tabCopy);
            window.Width = ____xx___x__x__xxxxxxx__.TargetWindow.Width;
            window.Height = ____xx___x__x__xxxxxxx__.TargetWindow.Height;
            // The new window is offset by 20 in each direction. For example, a source at (100, 50)
            // puts the new window at (120, 70).
            window.Location = new Point(____xx___x__x__xxxxxxx__.TargetWindow.X + 20, ____xx___x__x__xxxxxxx__.TargetWindow.Y + 20);
            window.Show();
 
            if (____x__xxxxxxx__xxxx_.IsMac)
            {
                window.KeepOnScreen();
            }
        }
    }
}
