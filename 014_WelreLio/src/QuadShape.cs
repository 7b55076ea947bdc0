/*
 * A pooled four-point polygon shape. Init requires exactly four points, runs each coordinate
 * through CheckValue, derives an axis-aligned bounding rectangle and takes the canvas's colors and
 * line width. Draw outlines the polygon in the stroke color and adds a second pass when the shape
 * is highlighted. ReturnToPool returns the instance to ShapePool.Quads.
 */
using System;
using System.Drawing;

namespace WelreLio
{
    namespace GFX
    {
        namespace Layer
        {
            public sealed class QuadShape : CanvasShape
            {
                public static int InstanceCount = 0;
                private CoreFx.System.Drawing.PointF[] _points;
                private CoreFx.System.Drawing.RectangleF _bounds;
                public override void ReturnToPool()
                {
                    ShapePool.Quads.Release(this);
                }
                public QuadShape()
                {
                    InstanceCount++;
                }
                public sealed override CoreFx.System.Drawing.RectangleF Bounds
                {
                    get { return _bounds; }
                }
                public void Init(GraphicsCanvas canvas, CoreFx.System.Drawing.PointF[] points)
                {
                    Reset();
                    // The caller's array is kept by reference, so later edits to it change what
                    // Draw outlines but not the bounds computed below; a null array throws at the
                    // Length check.
                    _points = points;
                    if (points.Length != 4)
                    {
                        throw new ArgumentException(Unscramble("9ôêæõÍÖÂßÐ´®¸°ü\u0086\u0092\u0081\u009Dcs}5y[KRLS?m`{\u0012\u0006\u0019\u0019\nö", "QÞ\u008B¾w"));
                    }
                    float angle1, angle2, angle3, angle4;
                    for (int i = 0; i < points.Length; i++)
                    {
                        CheckValue(Unscramble("3%86+H5", "ctûo"), points[i].X);
                        CheckValue("m\u007F~S", points[i].Y);
                    }
                    // angle1 to angle4 hold the smallest X, smallest Y, largest X and largest Y,
                    // which FromLTRB takes as left, top, right and bottom. Points (0,0), (4,1),
                    // (3,5), (-1,2) give left -1, top 0, right 4, bottom 5.
                    angle1 = WelreLio.Utils.MathHelper.Min(points[0].X, points[1].X, points[2].X, points[3].X);
                    angle2 = WelreLio.Utils.MathHelper.Min(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
                    angle3 = WelreLio.Utils.MathHelper.Max(points[0].X, points[1].X, points[2].X, points[3].X);
                    angle4 = WelreLio.Utils.MathHelper.Max(points[0].Y, points[1].Y, points[2].Y, points[3].Y);
                    _bounds = CoreFx.System.Drawing.RectangleF.FromLTRB(angle1, angle2, angle3, angle4);
                    Canvas = canvas;
                    FillColor = canvas.FillColor;
                    StrokeColor = canvas.StrokeColor;
                    LineWidth = canvas.LineWidth;
                }
                public override void Draw()
                {
                    Canvas.Renderer.DrawPolygon(StrokeColor, LineWidth, _points, false, 0f);
                    if (IsHighlighted)
                    {
                        // The highlight pass runs after the outline, so it lands on top. Its width
                        // is 1.3 times LineWidth with a floor of 1.25: width 2 gives 2.6, and
                        // width 0.5 gives 1.25.
                        Canvas.Renderer.DrawPolygon(HighlightColor, Math.Max(LineWidth * 1.3f, 1.25f), _points, true, HighlightOffset());
                    }
                }
                private static string Unscramble(string text, string key)
                {
                    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                    char[] chars = text.ToCharArray();
                    for (int i = 0; i < chars.Length; i++)
                    {
                        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                    }
                    return new string(chars);
                }
            }
        }
    }
}
