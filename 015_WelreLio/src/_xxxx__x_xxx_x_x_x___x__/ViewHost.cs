/*
 * Holds a tab as a widget, exposing it through View. SetContent replaces the shown widget only
 * when a different one is passed, so assigning the current content again does nothing.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xxxx__x_xxxx__x_xxxx__xxx;
using WelreLio.____xxxxx_x__xx__xx;
using WelreLio._____x__xx_x_x__x____x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class ViewHost : Widget
    {
        private TabItem view;

        public TabItem View => view;

        public ViewHost(TabItem view)
        {
            this.view = view;
        }

        public void SetContent(Widget content)
        {
            if (Content == content)
            {
                return;
            }
            Content = content;
        }
    }
}
