/*
 * Pooled four-corner polygon. Initialize stores the corner array, requires exactly four entries,
 * validates every coordinate, and derives a bounding rectangle from the extreme X and Y values. It
 * then copies stroke and fill settings from the context. Draw outlines the polygon, and while the
 * shape is selected it adds a second, wider outline in the selection color, with a dash offset
 * from GetDashOffset.
 */
using System;
using System.Linq;
using WelreLio.CanvasModel;
using WelreLio.Platform.Graphics;
using CoreFx.System.Drawing;
using WelreLio.Model;
using WelreLio.Utilities;

namespace WelreLio.CanvasModel.Shapes {
    public sealed class QuadShape : Shape {
        public static int InstanceCount = 0;
        private PointF[] _corners;
        private RectangleF _bounds;
        public override void ReturnToPool() => ShapePool.Quads.
            Release(this);

        public QuadShape() { InstanceCount++; }

        public sealed override RectangleF Bounds => _bounds;

        public void Initialize(RenderContext context,
        PointF[] corners)
        {
            ResetState();
            // Assigned before the length check, so an array of the wrong length still replaces the
            // previous corners before the exception; a null array throws on corners.Length.
            _corners = corners;
            if(corners.Length != 4)
                throw new ArgumentException(DecodeString(
                    "FyqsBx]_P-?;/\u0005G\u000B\r\u000Cæéåë¿ÃÕÕØ¶¥©÷êÅ\u009C\u009C\u0093l}c", "ù1ýÛüK¸"));
            for(int t = 0; t < corners.Length; t++)
            {
                ValidateValue(DecodeString("x#Y\n1!\x008/\x0001!\x006/5\n>#\x001a\x0004i0!\x00\x00m%;\n{òõKIÆáÄl9>/<&@:n*\r*84R2:*$B>c\n2-2.:\x0014)973", "kÃ»n4}áÁÅ\u0099"), corners[t].X);
                ValidateValue(DecodeString("\u008Eidzo\u000Cp", "\u001EC«ñð\u00A0"), corners[t].Y);
            }
            // Minimum and maximum over the four corners; corners (0,0), (4,1), (3,5), (-1,2) give
            // left -1, top 0, right 4, bottom 5.
            float a = MathUtil.Min(corners[0].X, corners[1].X, corners[2].X, corners[3].X);
            float c = MathUtil.Min(corners[0].Y, corners[1].Y, corners[2].Y, corners[3].Y);
            float o = MathUtil.Max(corners[0].X, corners[1].X, corners[2].X, corners[3].X);
            float s = MathUtil.Max(corners[0].Y, corners[1].Y, corners[2].Y, corners[3].Y);
            // FromLTRB derives width as right minus left and height as bottom minus top, 5 by 5 in
            // the example above.
            _bounds = RectangleF.FromLTRB(a, c, o, s);
            Context = context;
            FillColor = context.FillColor;
            StrokeColor = context.StrokeColor;
            LineWidth = context.LineWidth;
        }
        /// <summary>
        /// Same XOR scheme as the other shapes use; the key needs at least four characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char a = (char)(key[0] + key[1] +
                key[2] + key[3]);
            char[] c = text.ToCharArray();
            for(int o = 0; o < c.Length; o++)
                c[o] =
                    (char)(c[o] ^ ((a + (o * 7)) % 255));
            return new String(c);
        }
        public override void Draw()
        {
            Context.Graphics.DrawPolygon(StrokeColor, LineWidth, 
                _corners, false, 0f);
            // The selection outline is 1.3 times the line width but never thinner than 1.25; width
            // 2 gives 2.6, width 0.5 gives 1.25.
            if(IsSelected)
                Context.Graphics.DrawPolygon(SelectionColor, Math.Max(LineWidth * 1.3f, 1.25f),
                    _corners, true, GetDashOffset());
        }
    }
}
