using Xwt;
using Xwt.Drawing;
using Core.Common.Sys;
using WelreLio.Data;
using WelreLio.Services_and_Providers;
using WelreLio.Data.Helpers;
using WelreLio.Processes.PluginAndThirdPartyIntegration;
using WelreLio.Data.Extensions;
using WelreLioCore.Data.Users;
using Core.Common;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.MyIxlerio.Sys;
using Core.Common.Data;
using Core.Common.Search;
using Xwt.GtkBackend;
using WelreLio.Search;
using WelreLio.Client.Data.Enums;
using WelreLio.Views;
using WelreLio.___xx__x_xx__x_x_x__xxxxx_;
using CalsaVia._xx_x_x_______x_xxx_xxxx;
using WelreLio.Client.Data.Extensions;

namespace WelreLio.Controls
{
    public class DragPreviewWindow : Window
    {
        public class _x_xxxxxxx_x_____x_x_x__ : Canvas
        {
            private Rectangle fillRect;

            public _x_xxxxxxx_x_____x_x_x__(Rectangle rect)
            {
                this.fillRect = rect;
            }
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                ctx.Rectangle(fillRect);
                ctx.SetColor(_x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx);
                ctx.Fill();
            }
        }

        private _x_xx__x____xxxxxx_____x view;
        private DragPreviewWindow._x_xxxxxxx_x_____x_x_x__ contentCanvas;
        private Size dockSize;

        public DragPreviewWindow(_x_xx__x____xxxxxx_____x hostedView, double left, double top, Size size)
        {
            _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xxxxxx__xxx_xx_xx_(this);

            _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.MakeWindowTransparent(this);

            this.ShowInTaskbar = false;
            this.Decorated = false;

            view = hostedView;
            dockSize = size;

            Rectangle rect = hostedView.__xxxxx_xxx__xx_xxxx_x_;
            var filler = hostedView.___xxx__x___xx_______;

            contentCanvas = new DragPreviewWindow._x_xxxxxxx_x_____x_x_x__(filler);

            this.Content = contentCanvas;
            contentCanvas.AddChild(hostedView, rect);
            contentCanvas.AddChild(hostedView.___xx___xx__x__xx___xxxx, filler);
            contentCanvas.WidthRequest = filler.Width;
            contentCanvas.HeightRequest = filler.Height + rect.Height;

            this.X = left;
            this.Y = top;

            hostedView.___xx___xx__x__xx___xxxx.Show();

            this.Opacity = 0.75;

            Padding = Xwt.WidgetSpacing.Zero;
            this.Show();
            _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.___x___x__xxxx_xxxx____(this);
        }

        public void __xx_xxxxxx_xx__x__x_xxx()
        {
            contentCanvas.Clear();
            _x_xxx____x_x_x_xxxx_xxx _intendedDock = _x_xxx____x_x_x_xxxx_xxx.__x__x_xx__xxxxxxx__xxxx(view);
            _intendedDock.Width = dockSize.Width;
            _intendedDock.Height = dockSize.Height;
            _intendedDock.Location = new Point(X + DockOffsetX, Y + DockOffsetY);
            _intendedDock.Show();
            if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
                _intendedDock.__x_x_xx__xx_x____x__xx_();
            ((System.ComponentModel.Component)this).Dispose();
        }

        static double DockOffsetX
        {
            get
            {
                if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
                    return 0;

                if (WelreLio._xx_____xx_xxxx_xx__xxx_.__xx_x____x_xx__x_x____)
                    return 7;
                return 0;
            }
        }

        static double DockOffsetY
        {
            get
            {
                if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
                    return -13;

                if (WelreLio._xx_____xx_xxxx_xx__xxx_.__xx_x____x_xx__x_x____)
                    return -1;

                return -24;
            }
        }

        public void _xx__xx_xxx_xx_x___x_(_x_xxx____x_x_x_xxxx_xxx dock)
        {
            contentCanvas.Clear();

            dock._______xx_x_x_xxxxx_x_x_(view);
            ((System.ComponentModel.Component)this).Dispose();
        }
    }
}
