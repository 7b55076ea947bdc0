/*
 * State shared by MouseGesture: the pan start, momentum deadline, the world-space selection
 * rectangle with its cancel flag, and the divider drag start and ratio. It also draws the
 * selection rectangle while one exists.
 */
using CoreFx.System.Drawing;
using WelreLio.Core;

namespace WelreLio.Client.Plex.Input
{
    /// <summary>
    ///   Keeps the state of mouse panning, rectangle selection and divider dragging
    /// </summary>
    public class MouseHandler : InputHandler
    {
        public System.Nullable<PointF> PanStart;
        public System.Nullable<RectangleF> SelectionRectangle;
        public System.Nullable<System.DateTime> MomentumEnd;
        public bool SelectionCancelled;
        /// <summary>
        /// -1 means no divider drag is in progress; MouseGesture resets it to this when an update
        /// gesture ends.
        /// </summary>
        public float DividerStart = -1f;
        public float DividerRatio = 0.5f;

        public MouseHandler(PlexView view) : base(view)
        {
        }

        /// <summary>
        /// Creates the gesture bound to this handler
        /// </summary>
        /// <returns>the gesture</returns>
        public MouseGesture CreateGesture()
        {
            return new MouseGesture(this);
        }

        public void CancelSelection()
        {
            // The flag is read and cleared by MouseGesture's drag handling, not here.
            this.SelectionCancelled = true;
        }

        public void DrawSelection(Painter painter, RectangleF bounds)
        {
            if (!this.SelectionRectangle.HasValue) {
                return;
            }

            painter.FillColor = Colors.WithAlpha(38, Colors.Selection);
            painter.StrokeColor = Colors.WithAlpha(255, Colors.SelectionBorder);
            painter.StrokeWidth = 1.5f;
            painter.AddRectangle(this.SelectionRectangle.Value, 0f, 0f).WithBorder(1, Colors.SelectionBorder, Colors.Selection).WithShadow(12);
            // Invalidating after drawing requests another frame for as long as the rectangle is
            // shown.
            this.View.Invalidate();
        }
    }
}
