/*
 * Pooled circle shape. Initialize resets inherited state, checks the center coordinates and radius
 * through ValidateValue, stores them, precomputes the bounding square and copies line width and
 * colors from the render context. Draw hands the stored values to the context's graphics, and
 * ReturnToPool releases the instance to ShapePool.Circles. InstanceCount counts constructor calls,
 * so re-initializing a pooled instance does not change it.
 */
using System;
using WelreLio.CanvasModel;
using WelreLio.Platform.Graphics;
using CoreFx.System.Drawing;
using WelreLio.Model;
using WelreLio.Utilities;

namespace WelreLio.CanvasModel.Shapes {
    public sealed class CircleShape : Shape {
        public static int InstanceCount = 0;
        private PointF _center;
        private float _radius;
        private RectangleF _bounds;
        public override void ReturnToPool() => ShapePool.Circles.
            Release(this);

        public CircleShape() { InstanceCount++; }

        public override RectangleF Bounds => _bounds;

        public void Initialize(RenderContext context,
        PointF center, float radius)
        {
            ResetState();
            ValidateValue(DecodeString("p", "¦n¡\u009BÊ"), center.X);
            ValidateValue(DecodeString("s", "³}»ß´\u0094\u0097"), center.Y);
            ValidateValue(DecodeString("\u008FdhzoR", "ÏÙA\u0013KZ2¤\u00880"), radius);
            _center = center;
            _radius = radius;
            // Square around the center: center (10,5) with radius 3 gives left 7, top 2, width and
            // height 6.
            _bounds = new RectangleF(
                center.X -
                radius,
                center.Y -
                radius,
                radius * 2f,
                radius * 2f);
            Context = context;
            LineWidth = context.LineWidth;
            StrokeColor = context.StrokeColor;
            FillColor = context.FillColor;
        }
        /// <summary>
        /// Same XOR scheme as the drag record uses; the key needs at least four characters.
        /// </summary>
        private static string DecodeString( string text, string key ) {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray( );
            for(int o = 0; o < c.Length; o++) c[o] = (char)(c[o] ^ ( ( a + ( o*7 ) )%255 ));
            return new String(c);
        }
        public sealed override void Draw() => Context.Graphics.
            DrawCircle(FillColor, StrokeColor, 
            LineWidth, _center, _radius);
    }
}
