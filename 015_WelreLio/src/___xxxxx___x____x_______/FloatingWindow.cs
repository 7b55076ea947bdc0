/*
 * A borderless window, kept out of the taskbar, whose whole content is a canvas painted by
 * DrawBackground and which the user moves by dragging the widgets listed in _dragHandles. Its
 * behavior depends on one static flag. When the flag is false, pointer handlers on the handles
 * carry out the drag through press, move and release, and Dispose removes them again. When it is
 * true, the handles are passed to a helper once the window is shown. A drag keeps its state in
 * _dragSource, the start point and the start location, which are set on press and cleared on
 * release.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio.___x_xx____xx___________x.__x___xx__x__;
using WelreLio.__x_xx___x_x_x_x_xx.__x_xx__x_x__x_x_x_xx;


namespace WelreLio.___xxxxx___x____x_______
{
    public class FloatingWindow : ___x____x_____x_xxxxxx_
    {
        protected _x__xx_x__x_xx_xx_x_x_xx _drawingCanvas;
        /// <summary>
        /// Holds the handle that received the press. Null means no drag is under way, and the move
        /// and release handlers ignore events from any other sender.
        /// </summary>
        object _dragSource;

        bool _isDragging;
        Xwt.Point _dragStartPoint;
        Xwt.Point _dragStartLocation;

        /// <summary>
        /// AttachEvents, run in the constructor, attaches handlers to the entries present at that
        /// moment, and Dispose detaches from the entries present when it runs.
        /// </summary>
        protected List<Xwt.Widget> _dragHandles = new List<Xwt.Widget>();

        public FloatingWindow()

        {
            InitializeWindow();
            AttachEvents();
        }

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first. The same three handlers that AttachEvents adds are then
            // removed under the same flag, so adding and removing stay paired.
            base.Dispose(disposing);

            if (!__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___)
            {
                foreach (var handle in _dragHandles)
                {
                    handle.ButtonPressed -= OnHandlePressed;
                    handle.ButtonReleased -= OnHandleReleased;
                    handle.MouseMoved -= OnHandleMouseMoved;
                }
            }
        }


        private void InitializeWindow()

        {
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xx__xx_xx___xx_xx_x_x_(this);

            ShowInTaskbar = false;
            Decorated = false;


            _drawingCanvas = new _x__xx_x__x_xx_xx_x_x_xx(DrawBackground);
            Content = _drawingCanvas;
        }

        private void AttachEvents()

        {
            Shown += OnShown;

            if (!__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___)
            {
                foreach (var handle in _dragHandles)
                {
                    handle.ButtonPressed += OnHandlePressed;
                    handle.ButtonReleased += OnHandleReleased;
                    handle.MouseMoved += OnHandleMouseMoved;
                }
            }
        }

        private void OnHandlePressed(object handle, Xwt.ButtonEventArgs e)
        {
            // Presses that the event does not mark as coming from the handle itself are ignored
            // and left unhandled.
            if (!e.IsFromSource)
            {
                return;
            }

            e.Handled = true;

            _dragSource = handle;
            // The press position is converted by a helper, and the current Location is saved, so
            // each move is applied from this fixed origin instead of adding up small steps.
            _dragStartPoint = __xx____x___xxx____x_xx._xxxxx__x_xxx____xx__((Xwt.Widget)handle, e.Position);
            _dragStartLocation = Location;

            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxx____xx____xx_xx_x__((Xwt.Widget)handle);
        }

        private void OnHandleMouseMoved(object sender, Xwt.MouseMovedEventArgs e)
        {
            if (_dragSource != sender)
            {
                return;
            }

            var currentPoint = __xx____x___xxx____x_xx._xxxxx__x_xxx____xx__((Xwt.Widget)sender, e.Position);
            double deltaX = _dragStartPoint.X - currentPoint.X;
            double deltaY = _dragStartPoint.Y - currentPoint.Y;

            // A drag begins only once the pointer is more than 4 units from the press point, and
            // _isDragging then stays true until release even if the pointer comes back. For
            // example, a start of (100, 50) and a current point of (110, 47) give deltas of -10
            // and 3 and a distance of about 10.4, so dragging starts.
            if (!_isDragging && Math.Sqrt(deltaX * deltaX + deltaY * deltaY) > 4)
            {
                _isDragging = true;
            }

            if (_isDragging)
            {
                // The new location is the saved start minus the delta, which equals the start plus
                // the pointer's movement. In the example, X rises by 10 and Y falls by 3.
                var newLocation = _dragStartLocation;
                newLocation.X -= deltaX;
                newLocation.Y -= deltaY;
                Location = newLocation;
            }
        }

        private void OnHandleReleased(object sender, Xwt.ButtonEventArgs e)
        {
            if (_dragSource != sender)
            {
                return;
            }

            // Clearing both fields makes the next press start a fresh drag, with the 4-unit
            // threshold applied again.
            _dragSource = null;
            _isDragging = false;
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_x_x_xxx__xxx_xx_x__x_((Xwt.Widget)sender);
        }

        protected virtual void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            // Moving in by half a unit and shrinking by one turns bounds of 0, 0, 200, 100 into
            // 0.5, 0.5, 199, 99, the usual alignment of one-unit lines to pixel centers.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            // The third argument is 5 when the static flag is set and 0 otherwise, and the fill is
            // transparent.
            __xx__x__x_x__xx_____xxx._____x_xxxxxxxxx_x__xx_(context, bounds, __xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 5 : 0, Xwt.Drawing.Colors.Transparent, __xx____x___xxx____x_xx.________xxxxxxx_x__xxx_._x__xx_xx_____x_xxxx__);
        }

        private void OnShown(object sender, EventArgs e)
        {
            // With the flag set, drag support comes from the helpers called here after showing,
            // not from the pointer handlers.
            if (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___)
            {
                _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.___xxx_xx__xxx_x_xx_xx_(this);

                foreach (var handle in _dragHandles)
                {
                    _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_x_x_______xx____xxx(handle, true);
                }
            }
        }

        /// <summary>
        /// Both overrides return false for every instance of this window.
        /// </summary>
        public override bool _x_____x__x__xxx_x___x__ => false;

        public override bool _xxx_xx__x___xxx_xxx_xxx => false;
    }

}
