using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.UI
{
    /// <summary>
    /// This is a generic non-decorated child window control which behaves like a popup menu.
    /// 
    /// Its size is at least (200, 200), and its position is an offset from the top left corner of the parent window:
    /// The position indicates the top left corner of the popup, not its center!
    /// 
    /// It is shown only while the widget it follows is visible.
    /// </summary>
    public class PopupWindow : ChildWindow
    {
        /// <summary>
        /// The widget shown as the content of the popup.
        /// </summary>
        private Widget _content;

        private double _offsetX;
        private double _offsetY;
        private double _width;
        private double _height;
        private double _requestedWidth;
        private double _requestedHeight;

        private bool _clicked;
        private readonly BufferedCanvas _canvas;

        private Window _ownerWindow;
        public Window OwnerWindow
        {
            get
            {
                return _ownerWindow;
            }
            private set
            {
                if (_ownerWindow == value)
                {
                    return;
                }
                if (_ownerWindow != null)
                {
                    _ownerWindow.BoundsChanged -= OnOwnerBoundsChanged;
                    _ownerWindow.Hidden -= OnOwnerHidden;
                    _ownerWindow.Shown -= OnOwnerShown;
                    _ownerWindow.Closed -= OnOwnerClosed;
                }
                _ownerWindow = value;
                if (_ownerWindow != null)
                {
                    _ownerWindow.BoundsChanged += OnOwnerBoundsChanged;
                    _ownerWindow.Hidden += OnOwnerHidden;
                    _ownerWindow.Shown += OnOwnerShown;
                    _ownerWindow.Closed += OnOwnerClosed;
                }
            }
        }

        /// <summary>
        /// Offset of the popup from the top left corner of the parent window; setting it repositions the popup.
        /// </summary>
        public Point Offset
        {
            get
            {
                return new Point(_offsetX, _offsetY);
            }
            set
            {
                _offsetX = value.X;
                _offsetY = value.Y;

                UpdatePosition();
            }
        }

        public PopupWindow(
            // the widget this popup follows: the popup is only shown while that widget is visible.
            Widget followedWidget,
            double width, double height) : base(followedWidget)
        {
            PlatformServices.Instance.RegisterPopup(this);

            Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;
            
            BackgroundColor = Colors.Transparent;
 
            CanBecomeKey = false;

            SetSize(width, height);

            Padding = 0;

            _canvas = new BufferedCanvas(DrawCanvas);
            base.Content = _canvas;
            Closed += OnClosed;

            OwnerWindow = (Window) followedWidget.ParentWindow;

            UpdatePosition();

            Show();

            // poll, since the popup shall only be visible while the owner window isn't minimized, the popup hasn't been
            // clicked and the followed widget is visible.
            Application.TimeoutInvoke( 100, () =>
            {
                if ( IsDisposed )
                {
                    return false;
                }
                if ( OwnerWindow is not null )
                {
                    bool shouldShow =
                        ( ( !_clicked ) && 
                            ( OwnerWindow.WindowState != WindowState.Minimized ) &&
                        WidgetHelpers.IsVisibleOnScreen( followedWidget ) );
                    if ( shouldShow && !Visible )
                    {
                        Show();
                    }
                    else if ( !shouldShow && Visible )
                    {
                        Hide();
                    }
                }
                return true;
            });

            PopupEvents.PopupClicked += OnPopupClicked;
            PopupEvents.PopupReleased += OnPopupReleased;
        }

        /// <summary>
        /// Upon event, mark this popup as clicked so that we won't automatically consider it loses focus.
        /// </summary>
        private void OnPopupClicked(
            object sender, System.EventArgs e )
        {
            _clicked = true;
        }
        private void OnPopupReleased(
            object sender, System.EventArgs e )
        {
            _clicked = false;
        }

        /// <summary>
        /// Normally false, override to return true for popups that actually had the focus but got the news too late.
        /// </summary>
        public override bool HadFocusLate => false;

        /// <summary>
        /// True if window loses focus (event), to automatically close when clicking somewhere outside the window.
        /// </summary>
        protected override bool CloseOnFocusLost => true;

        /// <summary>
        /// No, since this kind of window is supposed to look like a popup menu.
        /// </summary>
        public override bool BehavesAsDialog => false;

        private void OnOwnerBoundsChanged(
            object sender, System.EventArgs e )
        {
            UpdatePosition();
        }

        private void OnOwnerHidden(
            object sender, System.EventArgs e )
        {
            Hide();
        }

        private void OnOwnerShown(
            object sender, System.EventArgs e )
        {
            Show();
        }

        private void OnOwnerClosed(
            object sender, System.EventArgs e )
        {
            Close();
        }

        private void UpdatePosition()
        {
            Rectangle ownerBounds = PlatformServices.Instance.GetWindowBounds(
                _ownerWindow, false );

            PlatformServices.Instance.SetWindowBounds(
                this, new Rectangle( ownerBounds.X + _offsetX,
                    ownerBounds.Y + _offsetY, _width,
                    _height ) );
        }

        /// <summary>
        /// Reports the requested size of the popup instead of its actual size.
        /// </summary>
        public new Rectangle ScreenBounds
        {
            get
            {
                Rectangle bounds = base.ScreenBounds;
                bounds.Width = _requestedWidth;
                bounds.Height = _requestedHeight;
                return bounds;
            }
            set
            {
                base.ScreenBounds = value;
            }
        }

        /// <summary>
        /// Sets the requested size of the popup and lays out the content accordingly. The window itself is never
        /// smaller than 200 by 200.
        /// </summary>
        public void SetSize(double width, double height)
        {
            _requestedWidth = width;
            _requestedHeight = height;

            if ( _content is not null &&
                _canvas is {} canvas )
            {
                WidgetHelpers.SetChildBounds(
                    canvas, _content,
                    new Rectangle(
                        0, 0, _requestedWidth,
                        _requestedHeight ) );
            }
            if ( width != _width )
            {
                _width = System.Math.Max(
                    200, width );

                Width = _width;
            }
            if ( height != _height )
            {
                _height = System.Math.Max(
                    200, height );

                Height = _height;
            }
            _canvas?.QueueDraw();
        }

        public Widget Content
        {
            get
            {
                return _content;
            }
            set
            {
                if ( _content is not null &&
                    System.Linq.Enumerable.Contains( _canvas.Children,
                        _content ) )
                {
                    _canvas.RemoveChild( _content );
                }
                _content = value;
                if ( _content is not null )
                {
                    _canvas.AddChild(
                        _content, new Rectangle(
                            0, 0, _requestedWidth,
                            _requestedHeight ) );
                }
            }
        }

        private void OnClosed(
            object sender, System.EventArgs e )
        {
            OwnerWindow = null;
            Dispose();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );

            PopupEvents.PopupClicked -= OnPopupClicked;
            PopupEvents.PopupReleased -= OnPopupReleased;
        }

        private void DrawCanvas(
            Context ctx, Rectangle dirtyRect,
            Rectangle bounds )
        {
            // move by half a pixel in order to prevent any blurring
            bounds.Width = _requestedWidth;
            bounds.Height = _requestedHeight;
            bounds.X += .5;
            bounds.Y += .5;

            // remove half a pixel from the right and bottom as well… don' t really know if needed, but helps to prevent
            // any blurring for some reasons.
            //
            // Implicitly makes the window being always something like 1 by 1 pixel smaller in both dimensions… (because for
            // most widgets the difference is hardly visible).
            bounds.Width -= 1;
            bounds.Height -= 1;

            DrawBackground(ctx, bounds);
        }

        /// <summary>
        /// Useful for drawing behind the widget.
        /// </summary>
        protected virtual void DrawBackground( Context ctx, Rectangle bounds )
        {
        }
    }
}
