/*
 * Holds shared state and helpers for drawable shapes: style-derived colors and width, highlight
 * and offset settings, static counters and a logger. Subclasses supply Bounds, Draw and Recycle.
 * Reset clears per-use state but leaves the colors, width and Style in place.
 */
using CoreFx.System.Drawing;
using System;
using System.Diagnostics;

namespace WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_
{
    public abstract class ShapeBase
    {
        /// <summary>
        /// When value is NaN, this only logs the name with the current stack trace; it does not
        /// throw, so the caller carries on with the value.
        /// </summary>
        protected void CheckNaN(string name, float value)
        {
            if (float.IsNaN(value))
            {
                StackTrace stackTrace = new StackTrace();
                Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(name + Decode("", "l'¾\u0001ù\n]Î") + stackTrace.ToString(), Array.Empty<object>()), 19);
            }
        }


        public ShapeBase()
        {
            ShapeBase.InstanceCount++;
        }

        public ___xxxxxx_x_x_x_ Segments { get; set; }
		public float StrokeWidth { get; set; }

        /// <summary>
        /// Returns zero when OffsetDirection is 0, otherwise its sign times the style value: -3
        /// gives minus that value, and 5 gives plus that value.
        /// </summary>
        public float GetOffset() => this.OffsetDirection == 0 ? 0f : Math.Sign(this.OffsetDirection) * this.Style.___x_xx________xx_xxx__();

        public __x_x__x_x_xx__xx_xxx_x_ StrokeColor { get; set; }
        public __x_x__x_x_xx__xx_xxx_x_ FillColor { get; set; }

        public __x_x__x_x_xx__xx_xxx_x_ AccentColor { get; set; }

        public int OffsetDirection { get; set; }
        public float Length { get; protected set; } = 0;


        public __xxx_xxx_xxx__xx___xxxx Style { get; set; }

        public void ApplyStyle(__xxx_xxx_xxx__xx___xxxx style)
        {
            this.FillColor = style._x_x_xx____x__x__xx____x;
            this.StrokeColor = style._____x__xx_xx__xxx;
            this.StrokeWidth = style._xx_xxx_x__x_xxxxx__x_;
        }

        public virtual void SetPoints(_xxxx____x_xxx___xx_xxxx[] points)
        {

        }

        public void Reset()
        {
            this.Length = 0;
            this.IsHighlighted = false;
            this.OffsetDirection = 0;
            this.Segments = null;
        }

        public abstract void Recycle();

        public abstract _xx__xxx__xx_xx____xx Bounds { get; }

        public abstract void Draw();

        public bool IsHighlighted { get; set; }

        private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("÷ÂÔúÍ§¤ºõ¥\u009B\u0091\u0087\u0096ong5r[YZW1%%?\u0012F?\u0004\u0014éâæðÖÂ", "òÞâîÀ\u000CÕI-"));

        public static int InstanceCount = 0;

        /// <summary>
        /// The key is the sum of the first four seed characters, so seed needs at least four
        /// characters or indexing throws. Each character i is XORed with (key + 7i) % 255, since %
        /// binds before ^. With key 100, index 2 uses 114.
        /// </summary>
        private static string Decode(string value, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

            var array = value.ToCharArray();

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (key + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
