/*
 * Shows a view in a small undecorated popup window and later moves it into a full window or back.
 * PopupWindow passes itself to two WindowManager calls before any setup and to one more after
 * Show. Between those calls it places the view and its companion widget on a BackgroundCanvas that
 * paints the popup area, then shows itself at the given position at 0.75 opacity. OpenInWindow or
 * ReturnToWindow then empty the canvas, hand the view on and dispose the popup. ViewHost is a
 * widget that keeps a view reference and swaps its own content.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class ViewHost : Widget
    {
        private ___x_x____x_x_xxxx_xxx _view;
        public ___x_x____x_x_xxxx_xxx View { get { return _view; } }

        public ViewHost(___x_x____x_x_xxxx_xxx view)
        {
            _view = view;
        }

        public void SetContent(Widget content)
        {
            // Passing the widget that is already the content returns early, so the current content
            // is left as it is.
            if (Content == content)
                return;

            this.Content = content;
        }
    }

    public class PopupWindow : Window
    {
        private ___x_x____x_x_xxxx_xxx _view;
        private BackgroundCanvas _canvas;

        public class BackgroundCanvas : Canvas
        {
            private Rectangle _fillRect;

            public BackgroundCanvas(Rectangle fillRect)
            {
                _fillRect = fillRect;
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                // Only the stored popup rectangle is filled, whatever the dirty area. The view
                // strip laid out at viewBounds gets no background from this canvas.
                ctx.Rectangle(_fillRect);
                ctx.SetColor(___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx);
                ctx.Fill();
            }
        }

        /// <summary>
        /// With the first flag set the offset is 0, otherwise 7 when the second flag is set, else
        /// 0.
        /// </summary>
        private static double OffsetX => WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.
            _xxxx__xx______x_xx_xxx_ ? 0 : ___x__x___xxx__xxxx_____.____x_xxx_x_x__x__x_ ? 7 : 0;

        /// <summary>
        /// Same choice as OffsetX. The first flag gives -13, the second gives -1, and neither gives
        /// -24.
        /// </summary>
        private static double OffsetY => WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.
            _xxxx__xx______x_xx_xxx_ ? -13 :
                ___x__x___xxx__xxxx_____.____x_xxx_x_x__x__x_ ? -1 : -24;

        /// <summary>
        /// Kept only for OpenInWindow, which sizes the new window with it. The popup itself is
        /// sized by the canvas.
        /// </summary>
        private Size _windowSize;

        public PopupWindow(___x_x____x_x_xxxx_xxx view, double x, double y, Size windowSize)
        {
            ___x__x___xxx__xxxx_____.WindowManager._x_____xx_x_____x_x_x_xx(this);
            ___x__x___xxx__xxxx_____.WindowManager._xxxx____xxx_x_xxx___x_x(this);

            ShowInTaskbar = false;
            Decorated = false;

            _view = view;

            _windowSize = windowSize;

            var viewBounds = view.__xxxx___xxxx_xx__xx____;
            var popupBounds = view._xx__xx_xxx___xxxxx_xx__;
            
            _canvas = new BackgroundCanvas(popupBounds);

            Content = _canvas;
            
            // Both the view and its companion go onto one canvas. The height request adds their
            // heights, so a 200-high popup area with a 30-high view asks for 230. The width
            // follows the popup area only.
            _canvas.AddChild(view, viewBounds);
            _canvas.AddChild(view.__xxxx_x___xxx_xx_xxxxxx, popupBounds);
            _canvas.WidthRequest = popupBounds.Width;
            _canvas.HeightRequest = popupBounds.Height + viewBounds.Height;

            X = x;
            Y = y;

            view.__xxxx_x___xxx_xx_xxxxxx.Show();

            Opacity = 0.75;
            Padding = 0.0;

            Show();

            ___x__x___xxx__xxxx_____.WindowManager._____xx___x_xx____xx_xxx(this);
        }
        public void OpenInWindow()
        {
            // Clearing removes the view and companion as children of this canvas before they are
            // given to another window.
            _canvas.Clear();
            var window = _xx__x_xx_x_____x_x_xxx._xxx__xxx_x______xxx_xx_(_view);
            window.Width = _windowSize.Width;
            window.Height = _windowSize.Height;
            // The new window opens at the popup position plus the offsets. For example, a popup at
            // (300, 200) with neither flag set places it at (300, 176).
            window.Location = new Xwt.Point(X + OffsetX, Y + OffsetY);
            window.Show();

            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.
                _xxxx__xx______x_xx_xxx_ == true)
            {
                window._xx__xxxx__x_x____xxxxx_();
            }

            // The popup is disposed only after the view has been handed over, so the view has a
            // window the whole time.
            Dispose();
        }
        public void ReturnToWindow(_xx__x_xx_x_____x_x_xxx window)
        {
            _canvas.Clear();
            // The view is handed back to the given window, and then this popup is disposed.
            window._xxxx___xxxxxxx_x__xxx(_view);
            Dispose();
        }
    }
}
