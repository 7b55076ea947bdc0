/*
 * Hosts one widget in a borderless, transparent, non-resizable window that cannot become key, with
 * a canvas underneath that paints a rounded, outlined background. The requested content size is
 * kept apart from the real window size, which is floored at 200 by 200. The background, the child
 * bounds and ScreenBounds all use the content size. The size-update method changes both sizes
 * together and queues a redraw. Platform hooks run once at construction and again each time the
 * window is shown.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class ____x_xxx_xx____x_x___xx : Window
    {
        /// <summary>
        /// Widget set through Content; it is a child of _canvas, not the window's own content.
        /// </summary>
        private Widget _content;

        /// <summary>
        /// Requested content width, which may be below the window's 200 minimum; drawing and
        /// ScreenBounds use this, not base.Width.
        /// </summary>
        private double _contentWidth;

        private double _contentHeight;

        private DrawCallbackCanvas _canvas;

        public Color BackgroundColor;

        public Color _xxx__x_xxxx_xx__xxxxx_;

        public ____x_xxx_xx____x_x___xx(Widget owner, double width, double height)
        {
            _xxxxx_____x_xxxx___x.Platform.__xxxx_x_x_x__x_xx__xx__(this);
            _xxxxx_____x_xxxx___x.Platform.MakeWindowTransparent(this);
            if (owner != null)
            {
                _xxxxx_____x_xxxx___x.Platform._x___xxx_____xx__x____x_(this, owner);
            }
            base.Visible = false;
            base.ShowInTaskbar = false;
            base.Decorated = false;
            base.Resizable = false;
            base.CanBecomeKey = false;
            _contentWidth = width;
            _contentHeight = height;
            // A 120 by 40 request gives a 200 by 200 window, while the background and content
            // still use 120 by 40.
            base.Width = Math.Max(200, width);
            base.Height = Math.Max(200, height);
            base.Padding = 0.0;
            // The canvas is the real window content, so the Content setter can place widgets on
            // top of the drawn background.
            _canvas = new DrawCallbackCanvas(DrawBackground);
            base.Content = _canvas;
            base.Closed += OnClosed;
            base.Shown += OnShown;
            BackgroundColor = _x__xx__xx__xxxx_xx__x_.___x_xxx_x_x_xx__x_xx;
            _xxx__x_xxxx_xx__xxxxx_ = _x__xx__xx__xxxx_xx__x_._xx______x____x___x_x_;
        }

        /// <summary>
        /// Reports the window's position but the content size rather than the floored window size;
        /// the setter passes straight through.
        /// </summary>
        public new Rectangle ScreenBounds
        {
            get
            {
                Rectangle result = base.ScreenBounds;
                result.Width = _contentWidth;
                result.Height = _contentHeight;
                return result;
            }
            set
            {
                base.ScreenBounds = value;
            }
        }

        public void ___x__xx_x_xxxx__xx___x_(int width, int height)
        {
            _contentWidth = width;
            _contentHeight = height;
            if (_content != null)
            {
                // Child bounds follow the new content size even when the window itself stays at
                // its 200 floor.
                _canvas.SetChildBounds(_content, new Rectangle(0.0, 0.0, _contentWidth, _contentHeight));
            }
            if ((double)width != base.Width)
            {
                base.Width = Math.Max(200, width);
            }
            if ((double)height != base.Height)
            {
                base.Height = Math.Max(200, height);
            }
            // Redraw so the background outline matches the new content size.
            _canvas.QueueDraw();
        }

        public new Widget Content
        {
            get
            {
                return _content;
            }
            set
            {
                // The previous widget is removed first, so at most one hosted child sits on the
                // canvas.
                if (_content != null)
                {
                    _canvas.RemoveChild(_content);
                }
                _content = value;
                _canvas.AddChild(_content, new Rectangle(0.0, 0.0, _contentWidth, _contentHeight));
            }
        }

        /// <summary>
        /// Closing the window disposes it, so it is not meant to be shown again after closing.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            ((System.ComponentModel.Component)this).Dispose();
        }

        private void OnShown(object sender, EventArgs e)
        {
            _xxxxx_____x_xxxx___x.Platform.__xxx_x__x__x_x___xxx(this);
        }

        private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // Content size replaces the canvas bounds, so the outline hugs the content and not the
            // larger window.
            bounds.Width = _contentWidth;
            bounds.Height = _contentHeight;
            // Moving in half a unit and shrinking by one keeps a one-unit stroke inside the
            // content, e.g. 300 by 100 becomes a 299 by 99 rectangle.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1.0;
            bounds.Height -= 1.0;
            context.RoundRectangle(bounds, 5.0);
            context.SetColor(BackgroundColor);
            // FillPreserve keeps the path, so the same rounded rectangle is then stroked in the
            // border color.
            context.FillPreserve();
            context.SetColor(_xxx__x_xxxx_xx__xxxxx_);
            context.Stroke();
        }
    }
}
