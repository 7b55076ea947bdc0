/*
 * Provides an undecorated, transparent overlay window that follows the window of a parent widget.
 * The overlay sits at the ChildLocation offset from that window's screen position and copies its
 * hide, show and close events. A 100 ms poll hides the overlay while the mega-menu flag is set,
 * while the parent window is minimized, or while the parent widget lacks keyboard focus. Hosted
 * content goes on a WindowContentCanvas at the child size, while the window itself is kept at
 * least 200 by 200. The canvas draws through DrawPlug, which hands an inset child rectangle to the
 * overridable BackgroundRenderer.
 */
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class TransparentCanvas : Canvas
    {
        public TransparentCanvas(double widthHeight)
        {
            // Both sides take the single constructor value, so the requested size is square.
            WidthRequest = HeightRequest = widthHeight;
        }
    }

    public class TransparentWindow : OverlayWindowBase
    {
        #region Variables

        private Widget _content;
        /// <summary>
        /// Offset of this window from the parent window's screen origin.
        /// </summary>
        private double childx, childy;
        /// <summary>
        /// The real window size is at least 200 per side; childWidth and childHeight hold the
        /// requested content size, which may be smaller.
        /// </summary>
        private double windowWidth;
        private double windowHeight;
        private double childWidth;
        private double childHeight;
        /// <summary>
        /// Set by any MegaMenuOpenedClosed event and cleared only by ChildTextChanged; while it is
        /// true, the poll hides the window.
        /// </summary>
        private bool _megaMenusOpen;
        private readonly WindowContentCanvas _canvas;
        private Window _window;
        #endregion

        #region Properties

        public Window ParentWindow
        {
            get { return _window; }
            private set
            {
                // Assigning the same window does nothing; a change unhooks all four handlers from
                // the old window before hooking them on the new one, and null only unhooks.
                if (_window == value)
                {
                    return;
                }

                if (_window != null)
                {
                    _window.BoundsChanged -= OnParentWindowBoundsChanged;
                    _window.Hidden -= OnParentWindowHidden;
                    _window.Shown -= OnParentWindowShown;
                    _window.Closed -= OnParentWindowClosed;
                }

                _window = value;

                if (_window != null)
                {
                    _window.BoundsChanged += OnParentWindowBoundsChanged;
                    _window.Hidden += OnParentWindowHidden;
                    _window.Shown += OnParentWindowShown;
                    _window.Closed += OnParentWindowClosed;
                }
            }
        }

        public Point ChildLocation
        {
            get { return new Point(childx, childy); }
            set
            {
                childx = value.X;
                childy = value.Y;
                // Repositions at once rather than waiting for the parent window to move.
                UpdateParentedSize();
            }
        }

        #endregion Properties
        #region Constructor and Event Handler

        public TransparentWindow(Widget parent, double childWidth, double childHeight) : base(parent)
        {
            DesktopPlatform.Instance.RegisterOverlayWindow(this);
            this.Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;
            BackgroundColor = Colors.Transparent;
            CanBecomeKey = false;
            // _canvas is still null here, so this only records the child size and sets Width and
            // Height; the canvas branches and QueueDraw are skipped.
            SetMinSize(childWidth, childHeight);
            Padding = 0;
            _canvas = new WindowContentCanvas(DrawPlug);
            base.Content = _canvas;

            Closed += OnClosed;

            // The parent's frame is cast to Window, so a frame of another type throws here.
            ParentWindow = (Window)parent.ParentWindow;

            UpdateParentedSize();

            Show();

            // Returning true keeps the timer running, and returning false once the window is
            // disposed stops it. Show and Hide are called only when the state changes, and nothing
            // changes while ParentWindow is null.
            Application.TimeoutInvoke(100, () =>
            {

                if (IsDisposed) return false;

                if (ParentWindow != null)
                {
                    bool shouldShow = !_megaMenusOpen && ParentWindow.WindowState != WindowState.Minimized && WidgetExtensions.HasKeyboardFocus(parent);

                    if (shouldShow && !Visible)
                    {
                        Show();
                    }
                    else if (!shouldShow && Visible)
                    {
                        Hide();
                    }
                }
                return true;
            }
            );

            // These static subscriptions keep a reference to this window until Dispose removes
            // them.
            GlobalSettings.MegaMenuOpenedClosed += GlobalSettings_MegaMenuOpenedClosed;
            GlobalSettings.ChildTextChanged += OnChildTextChange;
        }

        private void GlobalSettings_MegaMenuOpenedClosed(object sender, System.EventArgs e)
        {
            _megaMenusOpen = true;

        }
        private void OnChildTextChange(object sender, System.EventArgs e)
        {
            _megaMenusOpen = false;

        }


        public override bool BlursActiveWindow => false;

        protected override bool BypassesWindowManagerHints => true;

        public override bool HasDecorations => false;

        private void OnParentWindowBoundsChanged(object sender, System.EventArgs e)
        {
            UpdateParentedSize();
        }

        private void OnParentWindowHidden(object sender, System.EventArgs e)
        {
            Hide();
        }

        private void OnParentWindowShown(object sender, System.EventArgs e)
        {
            Show();
        }

        private void OnParentWindowClosed(object sender, System.EventArgs e)
        {
            Close();
        }

        private void UpdateParentedSize()
        {
            // Uses the window size, not the child size: a parent at (100, 50) with offset (10, 20)
            // and a 150 by 80 child gives bounds (110, 70, 200, 200).
            var wrect = DesktopPlatform.Instance.GetWindowRect(_window, false);

            DesktopPlatform.Instance.SetScreenBounds(this, new Xwt.Rectangle(wrect.X + childx, wrect.Y + childy,
                                             windowWidth, windowHeight));

        }

        public new Rectangle ScreenBounds
        {
            get
            {
                // Reports the window position with the child size, so the example above reads as
                // 150 by 80, not 200 by 200; the setter passes values through unchanged.
                var bounds = base.ScreenBounds;

                bounds.Width = childWidth;
                bounds.Height = childHeight;

                return bounds;
            }
            set
            {
                base.ScreenBounds = value;
            }
        }

        public void SetMinSize(double newChildWidth, double newChildHeight)
        {
            childWidth = newChildWidth;
            childHeight = newChildHeight;

            if (_content != null)
            {
                var canvas = _canvas;
                if (canvas != null)
                {
                    // Resizes content that is already hosted to the new child size.
                    WidgetExtensions.SetChildBounds(canvas, _content, new Rectangle(0, 0, childWidth, childHeight));
                }
            }


            // The request is compared with the clamped window size, so a request below 200 always
            // differs and sets the size to 200 again.
            if (newChildWidth != windowWidth)
            {
                windowWidth = System.Math.Max(200, newChildWidth);
                Width = windowWidth;
            }

            if (newChildHeight != windowHeight)
            {
                windowHeight = System.Math.Max(200, newChildHeight);
                Height = windowHeight;
            }

            _canvas?.QueueDraw();

        }

        /// <summary>
        /// All drawing operations are done inside the Canvas object...
        /// </summary>
        public Widget Content
        {
            get
            {
                return _content;
            }
            set
            {
                // The old content is removed only if the canvas still holds it; new content is
                // placed at the origin at the child size, and null leaves the canvas without
                // content.
                if (_content != null && _canvas.Children.Contains(_content))
                {
                    _canvas.RemoveChild(_content);
                }

                _content = value;
                if (_content != null)
                {
                    _canvas.AddChild(_content, new Rectangle(0, 0, childWidth, childHeight));
                }
            }
        }

        void OnClosed(object sender, System.EventArgs e)
        {
            // Clearing ParentWindow unhooks the parent's events before disposing.
            ParentWindow = null;
            Dispose();
        }

        #endregion Constructor and Event Handler
        #region Background Rendering

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Detaches from the static GlobalSettings events so they stop calling into the
            // disposed window.
            GlobalSettings.MegaMenuOpenedClosed -= GlobalSettings_MegaMenuOpenedClosed;
            GlobalSettings.ChildTextChanged -= OnChildTextChange;
        }

        void DrawPlug(Context context, Rectangle _, Rectangle inner)
        {
            // Replaces the canvas size with the child size, then insets by half a unit per side so
            // a one-unit edge stroke stays inside; a 150 by 80 child at (0, 0) becomes (0.5, 0.5,
            // 149, 79).
            inner.Width = childWidth;
            inner.Height = childHeight;

            inner.X += 0.5;
            inner.Y += 0.5;
            inner.Width -= 1;
            inner.Height -= 1;

            BackgroundRenderer(context, inner);
        }


        /// <summary>
        /// Empty by default; subclasses draw their background here within the inset child
        /// rectangle.
        /// </summary>
        protected virtual void BackgroundRenderer(Context ctx, Rectangle bounds)
        {
        }
        #endregion Background Rendering
    }
}
