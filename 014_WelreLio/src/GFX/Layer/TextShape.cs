/*
 * A pooled text shape that names its text by TextId rather than holding a string. Init rejects
 * TextId.None, runs the bounds through CheckValue and takes the canvas's colors and line width.
 * Draw hands the id, bounds, fill opacity and centering flag to the canvas renderer, and
 * ReturnToPool returns the instance to ShapePool.Texts.
 */
using System;
using System.Drawing;

namespace WelreLio.GFX.Layer
{
    public class TextShape : CanvasShape
    {
        private WelreLio.GFX.Texts.TextId _textId;
        private bool _centered;
        public static int InstanceCount = 0;
        public CoreFx.System.Drawing.RectangleF TextBounds
        {
            get;
            set;
        }
        /// <summary>
        /// Bounds just returns TextBounds, so setting TextBounds directly changes the reported
        /// bounds without going through CheckValue.
        /// </summary>
        public override CoreFx.System.Drawing.RectangleF Bounds
        {
            get
            {
                return TextBounds;
            }
        }
        public override void ReturnToPool()
        {
            ShapePool.Texts.Release(this);
        }

        public TextShape()
        {
            InstanceCount++;
        }
        public void Init(
        GraphicsCanvas canvas,
        WelreLio.GFX.Texts.TextId textId,
        CoreFx.System.Drawing.RectangleF bounds,
        bool centered)
        {
            if (textId.Equals(WelreLio.GFX.Texts.TextId.None))
                throw new ArgumentException("_x_``\u007FVdg5675;=! Layer_x__x_^\\v\u0081rt~~FDHL\\OTQP?Oaqm>G03'/353!");

            CheckValue("P_l", bounds.X);
            CheckValue("PV^", bounds.Y);
            CheckValue(Unscramble("ÐÌÓÃß««¿¿Ï¿\u0086\u0092\u0089m", "ÖÂ6ÒbMî"), bounds.Width);
            CheckValue(Unscramble("ÞÖÙµ©¡±±\u0081Åº\u009Chogb", "\u0084»\u000C`ûúz"), bounds.Height);
            Canvas = canvas;
            TextBounds = bounds;
            StrokeColor = canvas.StrokeColor;
            FillColor = canvas.FillColor;
            LineWidth = canvas.LineWidth;
            _textId = textId;
            _centered = centered;
        }
        /// <summary>
        /// Sums the first four characters of key into a char seed, then XORs character i with (seed
        /// + 7i) mod 255. Because % binds tighter than ^, the modulo is applied before the XOR, and
        /// since XOR undoes itself the same call reverses its own output.
        /// </summary>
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
        public override void Draw()
        {
            // The fill color's A component is divided by 255, so 255 yields 1 and 51 yields 0.2.
            Canvas.Renderer.DrawText(_textId, TextBounds, FillColor.A / 255f, _centered);
        }
    }
}
