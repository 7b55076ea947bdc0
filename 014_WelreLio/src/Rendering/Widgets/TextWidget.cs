/*
 * Draws one line of text at a point. Initialize records the position, font size and inflation as
 * named values, measures the text with the renderer's canvas and builds the extents from that
 * measurement, then copies the colours and opacity from the renderer. Submit adds the widget to
 * the registry's text list, and Draw renders the stored text with PrimaryColor.
 */
using CoreFx.System.Drawing;

namespace WelreLio.Rendering.Widgets
{
    /// <summary>
    /// A widget which draws a line of text
    /// </summary>
    public sealed class                  TextWidget
                                            :
                                            Widget
    {
        public static int                InstanceCount
        ;

        private RectangleF               _extents;

        private PointF                   _position;

        private string                   _fontName;

        private float                    _fontSize;

        private string                   _text;

        /// <summary>
        /// Adds this widget to the shared Texts list each time it is called.
        /// </summary>
        public override void            Submit()
        {
            // Make sure that we were submitted to the widget registry
            WidgetRegistry.Texts.
                    Add(this);
        }
    
        public                           TextWidget()
        {
            InstanceCount++;
        }

        /// <summary>
        /// The complete extents of the widget itself, including the
        /// inflation around the measured text
        /// </summary>
        public  sealed override RectangleF     Extents
        {
            get
            {
                return _extents;
            }
        }

        /// <summary>
        /// Must run before Draw. It measures with the renderer parameter, because the Renderer
        /// property is only assigned at the end of the method.
        /// </summary>
        public void                     Initialize(
                                            WidgetRenderer
                                            renderer,

                                            PointF                  position,
                                            string                  fontName,
                                            float                   fontSize,
                                            string                  text,
                                            float                   inflate)
        {
            Measure();

            Set(Decode(
		"ñËÈÓÍ©¨\u00A0û\u0084", 
		"ÉÀÎDò¼\u0008÷5\\"),
				position.X);

            Set(Decode(
		"ħŷĥĳĝĠ§ɄǛƜ", 
		"\x8D\xD8\x8A\xBF\xCC\xDD\xE6\x8C"),
				position.Y);

            Set(Decode(
		"¡ğĦŸ¡ģĞŤ¨ɈùūǠòĥ", 
		"º¹C~es\u009Cë\u0082Æºë"),
				fontSize);

            Set(Decode("IAQQ!", "\u0088sõ6ùµ"), inflate);

            _position = position;

            _fontName = fontName;

            _fontSize = fontSize;

            _text = text;

            // Extents start at the position with the measured size. For example, a 40x12
            // measurement at (5,5) gives the rectangle (5,5,40,12) before any inflation.
            SizeF aMeasure =
                    renderer.    Canvas.  MeasureText(
                            text,
                            fontName,
                            fontSize
                        );

            _extents =
                    new RectangleF(position, aMeasure);

            // Only a non-zero inflate changes the extents, and negative values shrink them.
            if(inflate != 0f)
            {
                _extents =
                    RectangleHelper.Inflate(
                        _extents,
                        inflate);
            }

            InflateAmount = inflate;

            Renderer = renderer;
            PrimaryColor = renderer.  PrimaryColor;
            SecondaryColor = renderer.SecondaryColor;
            Opacity = renderer.Opacity;
        }

        public override void     Draw()
        {
            // Skips drawing when the font size is non-positive or there is no text, so the canvas
            // never receives an empty or null string.
            if(_fontSize <= 0f ||
                    _text == null ||
                        _text == "")
                return;

          
            Renderer.

                Canvas.       DrawText(

                PrimaryColor,
                _text,
                _fontName,
                _fontSize,
                _position,
                InflateAmount);
        }

        /// <summary>
        /// Same XOR routine. The mask base is the sum of the first four key characters, and each
        /// character is XORed with (base + 7*i) % 255.
        /// </summary>
        private static string                       Decode(string value, string key)
        {
            char a = (char)(key[0] +
                                key[1] +
                                    key[2] +
                                        key[3]);

            char[] b = value.ToCharArray();

            for(int i = 0; i < b.Length; i++) b[i] = (char)(b[i] ^ (a + i * 7) % 255);

            return new string(b);
        }
    }
}
