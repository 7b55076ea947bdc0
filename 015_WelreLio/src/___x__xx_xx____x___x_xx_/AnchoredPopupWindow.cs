/*
 * A borderless, fixed-size, transparent popup window that stays at an offset from its anchor's
 * parent window and follows that window's moves, hiding, showing and closing. The constructor
 * subscribes to the parent's events through the ParentWindow setter, places and shows the window,
 * then starts a 100 ms timer that shows or hides it. The timer shows it only when suppression is
 * off, the parent is not maximized and a static check on the anchor passes. Content sits on a
 * canvas that paints its background through the overridable OnDrawBackground, at the content size,
 * while the window itself is at least 200 by 200. Closing detaches from the parent and disposes,
 * which also unsubscribes from the static suppression events.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class AnchoredPopupWindow : __x__xxx_______x_xx_xxx_
{
    private Xwt.Widget _content;
    public Xwt.Widget Content
    {
        get
        {
            return _content;
        }
        set
        {
            // The old content is removed only if the canvas still holds it, and new content is
            // placed at the origin with the content size, not the window size.
            if (_content != null && _canvas.Children.Contains(_content))
            {
                _canvas.RemoveChild(_content);
            }
            _content = value;
            if (_content != null)
            {
                _canvas.AddChild(_content, new Rectangle(0, 0, _contentWidth, _contentHeight));
            }
        }
    }

    private double _offsetX;
    private double _offsetY;

    public Point Offset
    {
        get
        {
            return new Point(_offsetX, _offsetY);
        }
        set
        {
            _offsetX = value.X;
            _offsetY= value.Y;
            // Moving takes effect immediately rather than waiting for the parent to move.
            UpdatePosition();
        }
    }

    public Xwt.Window ParentWindow
    {
        get
        {
            return _parentWindow;
        }
        private set
        {
            // The equality guard prevents subscribing twice to the same parent; the old parent is
            // unsubscribed before the new one is stored so its events stop reaching this popup.
            if (ParentWindow == value)
            {
                return;
            }

            if (ParentWindow != null)
            {
                ParentWindow.BoundsChanged -= OnParentBoundsChanged;
                ParentWindow.Hidden -= OnParentHidden;
                ParentWindow.Shown -= OnParentShown;
                ParentWindow.Closed -= OnParentClosed;
            }
            _parentWindow = value;
            if (ParentWindow != null)
            {
                ParentWindow.BoundsChanged += OnParentBoundsChanged;
                ParentWindow.Hidden += OnParentHidden;
                ParentWindow.Shown += OnParentShown;
                ParentWindow.Closed += OnParentClosed;
            }
        }
    }
    private Xwt.Window _parentWindow;

    public AnchoredPopupWindow(Xwt.Widget anchor, double width, double height) : base(anchor)
    {
        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_xxx__xxxx_x_xx__xx_x(this);
        base.Decorated = false;
        base.Resizable = false;
        base.ShowInTaskbar = false;
        base.Padding = 0;
        base.BackgroundColor = Colors.Transparent;
        base.CanBecomeKey = false;
        // This runs before _canvas exists and while _content is null, so only the window size is
        // set here; SetSize's null checks make this order work.
        SetSize(width, height);
        base.Padding = 0;
        _canvas = new ___x_xxx_xx__xxx__xx__(DrawBackground);
        base.Content = _canvas;
        base.Closed += OnClosed;
        ParentWindow = (Xwt.Window)anchor.ParentWindow;
        UpdatePosition();
        base.Show();
        // The timer repeats every 100 ms as long as the callback returns true, and stops for good
        // once the window is disposed; Show and Hide are called only when the visibility actually
        // has to change.
        Application.TimeoutInvoke(100, () =>
        {
            if (IsDisposed)
            {
                return false;
            }
            if (ParentWindow != null)
            {
                bool shouldShow = !_isSuppressed && ParentWindow.WindowState != WindowState.Maximized && _x___x__xx_xx_xxx_x_xx__.____x___x____xxx___xx___(anchor);
                if (shouldShow && !Visible)
                {
                    base.Show();
                }
                else if (!shouldShow && Visible)
                {
                    base.Hide();
                }
            }
            return true;
        });
        // These are static events, so they keep this instance reachable until Dispose removes the
        // handlers.
        _xx__xxxxxxxx_____xx_x_._x_____xxxx___x___x_x_xx += OnSuppressStarted;
        _xx__xxxxxxxx_____xx_x_._xxxx_x______xxxxx_xx_xx += OnSuppressEnded;
    }

    #region Root Window
    public override bool ___xx___x_____x_xx_xx { get { return false; } }
    protected override bool _x_x_xxx_x_xxxxx_x_x____ { get { return true; } }
    public override bool _x_x_x______x__x___xxx_x { get { return false; } }


    /// <summary>
    /// Recomputing on every parent move keeps the popup at the same offset from the parent.
    /// </summary>
    private void OnParentBoundsChanged(object sender, EventArgs e)
    {
        UpdatePosition();
    }

    private void OnParentHidden(object sender, EventArgs e)
    {
        base.Hide();
    }

    private void OnParentShown(object sender, EventArgs e)
    {
        base.Show();
    }

    private void OnParentClosed(object sender, EventArgs e)
    {
        base.Close();
    }

    private void UpdatePosition()
    {
        // Example: parent at (100, 50) with offset (10, 20) places the popup at (110, 70), sized
        // to the window size rather than the content size.
        Rectangle parentBounds = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x___x_x____x__x___x__(_parentWindow, false);
        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x__xxx_x__xxxxx_____x_x(this, new Rectangle (parentBounds.X + _offsetX, parentBounds.Y + _offsetY, _windowWidth, _windowHeight));
    }

    /// <summary>
    /// The position comes from the base window but the size is the content size, so callers see the
    /// painted area instead of the window, which is at least 200 by 200.
    /// </summary>
    public new Rectangle ScreenBounds
    {
        get
        {
            Rectangle value = base.ScreenBounds;
            value.Width = _contentWidth;
            value.Height = _contentHeight;
            return value;
        }
        set
        {
            base.ScreenBounds = value;
        }
    }

    public void SetSize (double width, double height)
    {
        _contentWidth = width;
        _contentHeight = height;
        if (_content != null)
        {
            
            ___x_xxx_xx__xxx__xx__ canvas = _canvas;
            if (canvas != null)
            {
                _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(canvas, _content, new Rectangle(0, 0, _contentWidth, _contentHeight));
            }
        }

        // Example: SetSize(150, 300) on a new window gives a 200 by 300 window holding 150 by 300
        // content; the comparison uses the requested value, so repeating the call recomputes the
        // same 200.
        if (width != _windowWidth)
        {
            _windowWidth = Math.Max(200, width);
            base.Width=_windowWidth;
        }

        if (height != _windowHeight)
        {
            _windowHeight = Math.Max(200, height);
            base.Height = _windowHeight;
        }

        _canvas?.QueueDraw();
    }

    private double _windowWidth;
    private double _windowHeight;
    private double _contentWidth;
    private double _contentHeight;
     
    private void OnClosed(object sender, EventArgs e)
    {
        // Clearing the parent first unsubscribes from its events, so a closed popup no longer
        // reacts to them.
        ParentWindow = null;
        Dispose();
    }
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        _xx__xxxxxxxx_____xx_x_._x_____xxxx___x___x_x_xx -= OnSuppressStarted;
        _xx__xxxxxxxx_____xx_x_._xxxx_x______xxxxx_xx_xx -= OnSuppressEnded;
    }

    private void OnSuppressStarted(object sender, EventArgs e)
    {
        _isSuppressed = true;
    }

    private void OnSuppressEnded(object sender, EventArgs e)
    {
        _isSuppressed = false;
    }

    /// <summary>
    /// Read only by the constructor's timer, so a change in suppression shows up within about 100
    /// ms.
    /// </summary>
    private bool _isSuppressed;

    private readonly ___x_xxx_xx__xxx__xx__ _canvas;
    #endregion

    #region Background widget
    private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
    {
        // The background follows the content size, not the canvas bounds.
        bounds.Width = _contentWidth;
        bounds.Height = _contentHeight;

        // The half-pixel inset aligns one-pixel strokes with the pixel grid; example: 150 by 100
        // content becomes (0.5, 0.5, 149, 99).
        bounds.X += 0.5;
        bounds.Y += 0.5;
        bounds.Width -= 1;
        bounds.Height -= 1;

        OnDrawBackground(context, bounds);
    }

    /// <summary>
    /// The default draws nothing, which leaves the popup transparent unless a subclass paints here.
    /// </summary>
    protected virtual void OnDrawBackground (Context context, Rectangle bounds)
    {
    }
    #endregion
}
