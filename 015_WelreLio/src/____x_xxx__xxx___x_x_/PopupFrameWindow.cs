/*
 * Shows an undecorated, non-resizable pop-up window that cannot become key and paints a rounded,
 * bordered frame behind one hosted widget. The window itself is never smaller than 200 by 200. A
 * separate content size sets where the frame is drawn, where the hosted widget sits on the canvas
 * and what ScreenBounds reports. SetContentSize and the Content setter both place the widget at
 * the origin with that content size, and closing the window disposes it.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Xwt;
using Xwt.Drawing;
using WelreLio.___x_xx_x_xxxxx_xx_____;
using WelreLio.__xxx___x_x_x______;
using WelreLio._xx_x__x__x_x__x_x_xx._x____x_xx_x_x_x____;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._x__x____xx_xxxxx__xx__x.____x_xx__x_;
using WelreLio.__x___x__xxxxx___x__x_.__xxxx___xxx_x;
using WelreLio;
using _xx_xx_xx_x_x_x_x__xx_;
using _xx_xx_xx_x_xxx_xx_x__;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class PopupFrameWindow : Window
    {
        private Widget _content;

        private double _contentWidth;

        private double _contentHeight;

        /// <summary>
        /// The window's only child; the hosted widget is added to it rather than to the window, and
        /// it receives DrawFrame to paint the frame.
        /// </summary>
        private ______xx_x_x_xx_x__xx _canvas;

        /// <summary>
        /// Read by DrawFrame on every draw, so a change appears at the next redraw.
        /// </summary>
        public Color BackgroundColor;

        public Color BorderColor;

        public PopupFrameWindow(Widget owner, double width, double height)
        {
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._____x_x__xxx_xx____x_x_(this);
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x__xxxx__x___xx_xxx__x(this);
            if (owner != null)
            {
                ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.___xx_____x__xxxx_xx(this, owner);
            }
            base.Visible = false;
            base.ShowInTaskbar = false;
            base.Decorated = false;
            base.Resizable = false;
            base.CanBecomeKey = false;
            _contentWidth = width;
            _contentHeight = height;
            // Example: a 150 by 300 request gives a 200 by 300 window, while the frame and content
            // stay 150 by 300.
            base.Width = Math.Max(200.0, width);
            base.Height = Math.Max(200.0, height);
            base.Padding = 0.0;
            _canvas = new ______xx_x_x_xx_x__xx(DrawFrame);
            base.Content = _canvas;
            base.Closed += HandleClosed;
            base.Shown += HandleShown;
            BackgroundColor = ___xx_xx_____x_x__x_x._x_x_xx_xxxxx_xxxx_x__x;
            BorderColor = ___xx_xx_____x_x__x_x.__x_____xxxx__________x;
        }

        /// <summary>
        /// Reports the real window position with the content size instead of the possibly larger
        /// window size; the setter passes the value through unchanged.
        /// </summary>
        public new Rectangle ScreenBounds
        {
            get
            {
                Rectangle screenBounds = base.ScreenBounds;
                screenBounds.Width = _contentWidth;
                screenBounds.Height = _contentHeight;
                return screenBounds;
            }
            set
            {
                base.ScreenBounds = value;
            }
        }

        /// <summary>
        /// Moves the hosted widget to the new content size first, then resizes the window with the
        /// same 200 minimum, and queues a redraw so the frame follows.
        /// </summary>
        public void SetContentSize(int width, int height)
        {
            _contentWidth = width;
            _contentHeight = height;
            if (_content != null)
            {
                __x_x_x_xx__xxx___xx_x._x___x__xxxx__xxx_xxx__x(_canvas, _content, new Rectangle(0.0, 0.0, _contentWidth, _contentHeight));
            }
            if (width != base.Width)
            {
                base.Width = Math.Max(200, width);
            }
            if (height != base.Height)
            {
                base.Height = Math.Max(200, height);
            }
            _canvas.QueueDraw();
        }

        /// <summary>
        /// Replaces the hosted widget, removing the old one from the canvas and placing the new one
        /// at the origin with the current content size.
        /// </summary>
        public new Widget Content
        {
            get
            {
                return _content;
            }
            set
            {
                if (_content != null)
                {
                    _canvas.RemoveChild(_content);
                }
                _content = value;
                _canvas.AddChild(_content, new Rectangle(0.0, 0.0, _contentWidth, _contentHeight));
            }
        }

        private void HandleClosed(object sender, EventArgs e)
        {
            // Closing always disposes the window.
            Dispose();
        }

        private void HandleShown(object sender, EventArgs e)
        {
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._xxx______x_xx_________(this);
        }

        /// <summary>
        /// Uses the content size, not the canvas size. The half-pixel offset and one-unit shrink
        /// keep the outline on pixel boundaries inside that area. FillPreserve keeps the rounded
        /// path after filling it with BackgroundColor, so it can then be stroked with BorderColor.
        /// </summary>
        private void DrawFrame(Context ctx, Rectangle dirtyRect, Rectangle bounds)
        {
            bounds.Width = _contentWidth;
            bounds.Height = _contentHeight;
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1.0;
            bounds.Height -= 1.0;
            ctx.RoundRectangle(bounds, 5.0);
            ctx.SetColor(BackgroundColor);
            ctx.FillPreserve();
            ctx.SetColor(BorderColor);
            ctx.Stroke();
        }
    }
}
