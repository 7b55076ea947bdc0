/*
 * A Widget subclass that keeps a view object given at construction, returns it through a
 * getter-only property, and lets callers replace the widget it displays as Content.
 */
using Xwt;
using Core.Common.Sys.Extensions;
using CalsaVia._xx_____xx_xxxx_xx__xxx_._x__xxxx_xx_;
using WelreLio._x__x_xxxxxx____xxx_xx___;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class __xxx_x_xx_xxx_xxx__xx__ : Widget
    {
        private _x_xx__x____xxxxxx_____x view;
        public _x_xx__x____xxxxxx_____x __xx__xxxx_x_________xx_
        {
            get { return view; }
        }

        public __xxx_x_xx_xxx_xxx__xx__(_x_xx__x____xxxxxx_____x hostedView)
        {
            view = hostedView;
        }

        public void __xxx__x_x__x________xx_(Widget widget)
        {
            // Passing the widget that is already Content returns early, so Content is not
            // reassigned.
            if (Content == widget)
                return;
            Content = widget;
        }
    }
}
