/*
 * Pooled shape that draws one icon kind inside a rectangle. Initialize rejects IconKind.None,
 * validates each bounds component, then stores the context, bounds, colors, line width, icon and
 * active flag. Initialize does not call ResetState, so any inherited state left from an earlier
 * use is kept. Draw passes the icon, its bounds, the fill alpha scaled to the range 0 to 1, and
 * the active flag to the context's graphics.
 */
using System;
using WelreLio.CanvasModel;
using WelreLio.Platform.Graphics;
using CoreFx.System.Drawing;
using WelreLio.Model;

namespace WelreLio.CanvasModel.Shapes {
    public class IconShape : Shape {
        private Icons.IconKind _icon;
        private bool _isActive = false;
        public static int InstanceCount = 0;
        /// <summary>
        /// Publicly settable, so Bounds can be changed after Initialize without going through
        /// ValidateValue.
        /// </summary>
        public RectangleF IconBounds { get; set; }
        public override RectangleF Bounds => IconBounds;
        public override void ReturnToPool() => ShapePool.IconShapes.
            Release(this);

        public IconShape() { InstanceCount++; }

        public void Initialize(RenderContext context,
        Icons.IconKind icon,
        RectangleF bounds, bool isActive)
        {
            // Thrown before any field is assigned, so a rejected call leaves the previous icon and
            // bounds in place.
            if(icon.Equals(
            Icons.IconKind.None))
                throw new ArgumentException(DecodeString("", "Û{Í<Î¹ \u009AW4ãc"));
            ValidateValue(DecodeString("\u000CàïçûÏÏÃÓ\u0093\u009C", ""),bounds.X);
            ValidateValue(DecodeString("UKVH\"$64:H4", "5.ðÒ"),bounds.Y);
            ValidateValue(DecodeString("h*/(§ªñëüÖÙ¥¢", "O&L\u0093\u00A0*<'¸"),bounds.Width);
            ValidateValue(DecodeString("\u0018\u0014\u001B\u000Bçãó÷Ç\u0087øÒ×¢¤§", "»ÞùÕ\u000E$"),bounds.Height);
            Context = context;
            IconBounds = bounds;
            StrokeColor = context.StrokeColor;
            FillColor = context.FillColor;
            LineWidth = context.LineWidth;
            _icon = icon;
            _isActive = isActive;
        }

        /// <summary>
        /// Same XOR scheme as the other shapes use; the key needs at least four characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for(int o = 0; o < c.Length; o++)
                c[o] =
                    (char)(c[o] ^ ((a + (o * 7)) % 255));
            return new String(c);
        }
        /// <summary>
        /// A fill alpha of 255 gives opacity 1, and an alpha of 128 gives about 0.502.
        /// </summary>
        public override void Draw() => Context.
            Graphics.DrawIcon(_icon, IconBounds, 
            FillColor.A / 255f, _isActive);
    }
}
