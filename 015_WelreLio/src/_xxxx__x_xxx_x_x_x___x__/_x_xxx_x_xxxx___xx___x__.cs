/*
 * Turns a window into a borderless floating panel with no taskbar entry, whose whole content is
 * one drawn surface, and lets it be dragged by the widgets held in _x___x___x_xx____x_xx. The
 * constructor builds the window first and then wires events. On platforms other than Mac, a press
 * on a listed widget records a start point, moving past a small threshold shifts the window, and
 * releasing ends the gesture. On Mac the listed widgets are instead passed to Platform once the
 * window is shown. The draw routine outlines the window and rounds the corners only on Mac.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio._x__x_x__xxx___xxx_x.xxx._xxx_x___x_xxxxx_x___x;
using WelreLio._xx____xxxxx______xx.x_x__x_x_xx_xx_xxx_;
using WelreLio._x____x_xxx.___xxxxxx__xx;
using WelreLio._________x_x_x_xx_xx_x.xx;
using WelreLio._xx____xxxxx______xx.x_x__x_x_xx_xx_xxx_._x___xxxx_____xxx_xxxxx;
using WelreLio._x__x_x__xxx___xxx_x.xxx;
using WelreLio._xxx______xxx____x.xxx;
using WelreLio._________x_x_x_xx_xx_x.x_xx___xxxxxxx__xxx;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _x_xxx_x_xxxx___xx___x__ : _xx_xx_xx_x__x_x___x_xxx
    {
        protected _x____xxxx_____xxx_xxxxx __xxxxxxx___xxx_xxx_x__x;
        /// <summary>
        /// Holds the widget that received the last accepted press. Move and release events from any
        /// other sender are ignored.
        /// </summary>
        object dragSource;
        /// <summary>
        /// Set once the pointer has travelled more than 4 units from the press point.
        /// </summary>
        bool isDragging;
        Point dragStartPoint;
        /// <summary>
        /// Holds the window location at press time. Every move positions the window relative to
        /// this point, not to the previous move, so small errors do not build up.
        /// </summary>
        Point dragStartLocation;
        protected List<Widget> _x___x___x_xx____x_xx = new List<Widget>();

        public _x_xxx_x_xxxx___xx___x__()
        {
            InitializeWindow();
            AttachEvents();
        }

        /// <summary>
        /// Unsubscribes only on non-Mac platforms, which mirrors AttachEvents, the only place that
        /// subscribes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
            {
                foreach (Widget widget in _x___x___x_xx____x_xx)
                {
                    widget.ButtonPressed -= OnButtonPressed;
                    widget.ButtonReleased -= OnButtonReleased;
                    widget.MouseMoved -= OnMouseMoved;
                }
            }
        }

        void InitializeWindow()
        {
            _x_xx__xx__x_xxx___x_xx_.Platform._xxxxx_xx_xx___xx__x__x_(this);
            base.ShowInTaskbar = false;
            base.Decorated = false;
            __xxxxxxx___xxx_xxx_x__x = new _x____xxxx_____xxx_xxxxx(new _x____xxxx_____xxx_xxxxx.DrawRoutine(_x__xx_x__x____x___x___x));
            base.Content = __xxxxxxx___xxx_xxx_x__x;
        }

        void AttachEvents()
        {
            base.Shown += OnShown;
            if (!WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
            {
                // Subscribes whichever widgets the list holds at this moment. This loop does not
                // cover widgets added later.
                foreach (Widget widget in _x___x___x_xx____x_xx)
                {
                    widget.ButtonPressed += OnButtonPressed;
                    widget.ButtonReleased += OnButtonReleased;
                    widget.MouseMoved += OnMouseMoved;
                }
            }
        }

        void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            // Only presses that start on the widget itself begin a drag.
            if (!e.IsFromSource)
            {
                return;
            }

            e.Handled = true;
            dragSource = sender;
            dragStartPoint = TitleBarLayoutHelper._x_xxxx_x____x_xx_x____((Widget)sender, e.Position);
            dragStartLocation = base.Location;
            _x_xx__xx__x_xxx___x_xx_.Platform.__xx_x_____xx_x__xxx((Widget)sender);
        }

        void OnMouseMoved(object sender, MouseMovedEventArgs e)
        {
            if (dragSource != sender)
            {
                return;
            }

            Point value = TitleBarLayoutHelper._x_xxxx_x____x_xx_x____((Widget)sender, e.Position);
            // Offsets are the start point minus the current point. A press at (100, 50) followed
            // by a move to (110, 55) gives num = -10 and num2 = -5.
            double num = dragStartPoint.X - value.X;
            double num2 = dragStartPoint.Y - value.Y;
            // The drag begins only once the straight-line distance is greater than 4.0. A move of
            // (3, 3) is about 4.24 and starts it. A move of (2, 3) is about 3.61 and does not, so
            // small jitters during a click leave the window in place.
            if (!isDragging && Math.Sqrt(num * num + num2 * num2) > 4.0)
            {
                isDragging = true;
            }

            if (isDragging)
            {
                Point location = dragStartLocation;
                // Subtracting the negative offsets adds the pointer's travel, so the example above
                // moves the window 10 right and 5 down from dragStartLocation.
                location.X -= num;
                location.Y -= num2;
                base.Location = location;
            }
        }

        void OnButtonReleased(object sender, ButtonEventArgs e)
        {
            if (dragSource != sender)
            {
                return;
            }

            // Clearing dragSource makes later moves return early until the next press.
            dragSource = null;
            _x_xx__xx__x_xxx___x_xx_.Platform.__x___x_x_xxxx_xx_xxxx__((Widget)sender);
        }

        protected virtual void _x__xx_x__x____x___x___x(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // Shifting by half a unit and shrinking by one keeps a one-unit outline inside the
            // canvas, aligned to pixel centres.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1.0;
            bounds.Height -= 1.0;
            // Passes a corner radius of 5 on Mac and 0 elsewhere, along with Colors.Transparent
            // and a colour taken from TitleBarLayoutHelper.
            __xx__xx_xxx_xx__xx___xx.___x_x_xxxxx_xxxxxx__x__(context, bounds, WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 5.0f : 0.0f, Colors.Transparent, TitleBarLayoutHelper.___xx__x__x____xx_x__xxx.__x_xx_x__x_xx___xxxxx__);
        }

        void OnShown(object sender, EventArgs e)
        {
            // On Mac no drag handlers are attached. After the window is shown, it is passed to
            // Platform, then each listed widget is passed with true.
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
            {
                _x_xx__xx__x_xxx___x_xx_.Platform._x_xx_____xx____xxxxxxxx(this);
                foreach (Widget widget in _x___x___x_xx____x_xx)
                {
                    _x_xx__xx__x_xxx___x_xx_.Platform.____x_xxxxx_xxx_xxxxxx_x(widget, true);
                }
            }
        }

        /// <summary>
        /// Both overrides return false unconditionally for this class and any subclass that does
        /// not override them again.
        /// </summary>
        public override bool ___xxxx_xxxxx___xxx__x_x
        {
            get
            {
                return false;
            }
        }

        public override bool _____x____x___xx__xxxx
        {
            get
            {
                return false;
            }
        }
    }
}
