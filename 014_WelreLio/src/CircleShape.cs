/*
 * A pooled circle shape. Init validates the center and radius, derives the bounding square and
 * takes the canvas's line width and colors. Draw passes those stored values to the canvas
 * renderer, and ReturnToPool hands the instance back to ShapePool.Circles so a later Init can
 * reuse it.
 */
using System.Drawing;

namespace WelreLio
{
    namespace GFX
    {
        namespace Layer
        {
            public sealed class CircleShape : CanvasShape
            {
                /// <summary>
                /// Goes up by one for each construction and is never lowered in this class, so it
                /// counts circles created rather than circles still in use.
                /// </summary>
                public static int InstanceCount = 0;
                private CoreFx.System.Drawing.PointF _center;
                private float _radius;
                private CoreFx.System.Drawing.RectangleF _bounds;
                public override void ReturnToPool()
                {
                    ShapePool.Circles.Release(this);
                }
                public CircleShape()
                {
                    InstanceCount++;
                }
                public override CoreFx.System.Drawing.RectangleF Bounds
                {
                    get { return _bounds; }
                }
                public void Init(GraphicsCanvas canvas, CoreFx.System.Drawing.PointF center, float radius)
                {
                    Reset();
                    CheckValue("_x%_", center.X);
                    CheckValue("_x_\\", center.Y);
                    CheckValue("W@^M", radius);
                    _center = center;
                    _radius = radius;
                    // The square spans the diameter around the center; center (10, 20) with radius
                    // 5 gives x 5, y 15, width 10, height 10.
                    _bounds = new CoreFx.System.Drawing.RectangleF(center.X - radius, center.Y - radius, radius * 2f, radius * 2f);
                    Canvas = canvas;
                    LineWidth = canvas.LineWidth;
                    StrokeColor = canvas.StrokeColor;
                    FillColor = canvas.FillColor;
                }
                public sealed override void Draw()
                {
                    Canvas.Renderer.DrawCircle(FillColor, StrokeColor, LineWidth, _center, _radius);
                }
            }
        }
    }
}
