/*
 * Toggles a settings flag that IsChecked reports. It then calls Attach on the TabContent of every
 * tab in every desktop main window, so existing tabs run Attach after the value changes.
 */
using WelreLio.__._x_xx___x__xx_xxxxxxx__x;
using WelreLio._____x__x__x_xxxxxxxxx;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.HideBrainNameInTab")]
    public class HideBrainNameInTabCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool IsChecked(___________x_xxxxx_xx_x context)
        {
            return _x_xx__xx__x_xxx___x_xx_.Settings._xxxxxx_____xx___xxxx__;
        }

        /// <summary>
        /// There is no CanExecute override here, so enabling is left to the base class.
        /// </summary>
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            _x_xx__xx__x_xxx___x_xx_.Settings._xxxxxx_____xx___xxxx__ = !_x_xx__xx__x_xxx___x_xx_.Settings._xxxxxx_____xx___xxxx__;
            foreach (DesktopMainWindow current in DesktopMainWindow.Windows)
            {
                foreach (TabItem tab in current.TabSelector.TabBar.Tabs)
                {
                    (tab.Content as TabContent).Attach();
                }
            }
        }
    }
}
