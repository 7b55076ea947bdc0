/*
 * Duplicates a tab of the target window. It captures the tab's state through
 * WindowSession.GetTabState, wraps that state in a new SearchTabState, sets its brain from the
 * tab's view, and passes the result to RestoreTab.
 */
using WelreLio._____x__x__x__xxx_______;
using WelreLio.__.xxx__x___xx_x__xxxx;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.DuplicateTab")]
    public class DuplicateTabCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.TargetWindow != null && ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.TabCount > 0;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            TabItem tab;
            WelreLio.BrainView view;
            // When the current window's selector flag is set, the tab and view come from the
            // selector's other tab property and that tab's TabContent. Otherwise the selected tab
            // and the window's own BrainView are used.
            if (DesktopMainWindow.Current.TabSelector.___xx__x_xxxxx_xxxx___xx)
            {
                tab = ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.________x__x_x_xx__xxx_;
                view = (____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.________x__x_x_xx__xxx_.Content as TabContent).BrainView;
            }
            else
            {
                tab = ____xx___x__x__xxxxxxx__.TargetWindow.TabSelector.SelectedTab;
                view = ____xx___x__x__xxxxxxx__.TargetWindow.BrainView;
            }
            WelreLio.SearchTabs.SearchTabState newTab = new WelreLio.SearchTabs.SearchTabState(WindowSession.GetTabState(tab));
            // A null view yields a null brain instead of dereferencing it.
            newTab.Brain = view == null ? null : view.Brain._xx_x_xx___xx____xxxxx;
            ____xx___x__x__xxxxxxx__.TargetWindow.RestoreTab(newTab);
        }
    }
}
