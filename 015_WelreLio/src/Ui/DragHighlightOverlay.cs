/*
 * Base canvas for the drag-highlight overlays shown over a thought. It tracks whether the pointer
 * is over it and paints either a strong hover fill with a border or a faint fill. Subclasses call
 * this OnDraw first and draw their icon on top of it. Pointer enter, move and exit events feed
 * is_mouse_over, whose setter queues a redraw only when the value actually changes. The
 * ThoughtViewModel is kept in _tvm for subclasses and for the scheme check that decides how the
 * faint fill is inset.
 */
using System;
using WelreLio.Core.ViewModel;
using WelreLio.Core.Interfaces;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Utils;
using Color = Xwt.Drawing.Color;

namespace WelreLio.UI
{
        class DragHighlightOverlay : Canvas
        {
            protected ThoughtViewModel _tvm;
            protected bool _is_mouse_over = false;

            /// <summary>
            /// Used as the corner radius of every rounded rectangle drawn here.
            /// </summary>
            private const int BORDER_SIZE = 4;
            private const double _frame_light_level = 0.1;
            private const double _frame_alpha = 0.8;

            public bool is_mouse_over
            {
                get
                {
                    return _is_mouse_over;
                }
                set
                {
                    // Returning on an unchanged value means a stream of MouseMoved events queues
                    // no redraw after the first.
                    if (_is_mouse_over == value)
                        return;

                    _is_mouse_over = value;
                    QueueDraw();
                    return;
                }
            }

            private void mouse_exit_handler(object sender, EventArgs e)
            {
                is_mouse_over = false;
                return;
            }

            private void mouse_enter_handler(object sender, EventArgs e)
            {
                is_mouse_over = true;
                return;
            }

            private void mouse_move_handler(object sender, MouseMovedEventArgs e)
            {
                // Moving also marks hover, so the state becomes true on any motion even if no
                // enter event came first.
                is_mouse_over = true;
                return;
            }

            public DragHighlightOverlay(ThoughtViewModel tvm)
                : base()
            {
                _tvm = tvm;

                MouseEntered += mouse_enter_handler;
                MouseExited += mouse_exit_handler;
                MouseMoved += mouse_move_handler;

                this.Cursor = CursorType.Arrow;
            }

            protected override void OnDraw(Xwt.Drawing.Context context, Rectangle dirtyRect)
            {
                if (is_mouse_over)
                {
                    var bounds = this.Bounds;

                    context.RoundRectangle(bounds, BORDER_SIZE);

                    context.SetColor(Util.gdk_color.WithAlpha(_frame_alpha));
                    context.Fill();

                    // Shrinks the rectangle by 0.5 on each side, so a 50-wide fill gets a 49-wide
                    // border stroked inside it.
                    bounds = bounds.Inflate(-0.5, -0.5);

                    context.RoundRectangle(bounds, BORDER_SIZE);
                    context.SetColor(Util.ThoughtNormalBG);
                    context.Stroke();

                    return;
                }

                var overlayRect = this.Bounds;
                
                // Away from hover, the faint fill is pulled in by one unit on both ends of one
                // axis. With LeftRight, a 50-wide overlay at X 0 becomes 48 wide at X 1. Otherwise
                // Height and Y shrink the same way.
                if (_tvm.drag_highlight_scheme == DiagramConstants.DragHighlightTypes.LeftRight)
                {
                    overlayRect.Width -= 2;
                    overlayRect.X += 1;
                }
                else
                {
                    overlayRect.Height -= 2;
                    overlayRect.Y += 1;
                }

                context.RoundRectangle(overlayRect, BORDER_SIZE);

                context.SetColor(Util.gdk_color.WithAlpha(_frame_light_level));
                context.Fill();

                return;
            }
        }
}
