/*
 * Shows a fixed list of items: the constructor stores the items and the application object and
 * then runs LoadItems at once. LoadItems asks the application to resolve the items, with a null
 * first argument, turns the result into list entries and hands them to the base class.
 */
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class ItemListPanel : _xxx___x_xxx_xxxx___x {
        protected _x_x___xxxxx_x_x___x_xxx application;
        private List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> SourceItems { get; set; }
        public ItemListPanel(
            Widget parent,
            Rectangle bounds,
            WindowFrame frame,
            _x_x___xxxxx_x_x___x_xxx app,
            List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> items) :
            base(
                parent,
                bounds,
                frame,
                app,
                null,
                true) {
            SourceItems = items;
            // application must be assigned before LoadItems runs, since LoadItems calls through
            // it.
            application = app;
            LoadItems();
        }
        private void LoadItems() {
            var resolvedItems = application.___x_x_x_x_x__x__x_x_x_((string)null, SourceItems);
            var entries = new List<_xxxx______x__xx___xxxxx>();
            entries.AddRange(____x______x_xxxx__xx__x(resolvedItems, application));

            __xx__x_____x__x_xxx_x(entries);
        }
    }
}
