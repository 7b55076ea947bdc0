/*
 * Moves the tabs of every window other than the current one into the target window. Each tab is
 * cloned, the original is removed from its window, and the clone is added to the target.
 */
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.MergeAll")]
    public class MergeAllWindowsCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            // Requires a target window whose flag is false and a window count above one. With a
            // single window there would be nothing to merge.
            return ____xx___x__x__xxxxxxx__.TargetWindow != null && !____xx___x__x__xxxxxxx__.TargetWindow.___x__xxx___xxx_x__xx___ && DesktopMainWindow._xxx____xx_x___x_xxxxx_x > 1;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Both loops walk List copies, so removing tabs does not modify the collection being
            // enumerated.
            foreach (DesktopMainWindow current in new List<DesktopMainWindow>(DesktopMainWindow.Windows))
            {
                if (current != DesktopMainWindow.Current)
                {
                    foreach (TabItem tab in new List<TabItem>(current.TabSelector.TabBar.Tabs))
                    {
                        TabItem id = tab.Clone();
                        current.TabSelector.RemoveTab(tab, true);
                        ____xx___x__x__xxxxxxx__.TargetWindow.AddTab(id);
                    }
                }
            }
        }
    }
}
