/*
 * Draws one text string onto a render surface, optionally with a translucent drop shadow.
 * UpdateLayout must run before Paint, because it sets the font size and the text and shadow
 * positions that Paint uses. The shadow colour's alpha drives both choices: alpha zero selects a
 * fixed alternative font and a fixed layout with no shadow, while any other alpha uses the
 * constructor's font, centres the text and offsets a shadow.
 */
using WelreLio.Graphics;
using WelreLio.Rendering;


namespace WelreLio.Client
{
    public class TextTile :
        RenderElement
    {
        #region Fields

        private string _text;
        private string _fontName;
        private RenderColor _textColor;
        private RenderColor _shadowColor;
        private CoreFx.System.Drawing.PointF _shadowPosition;
        private CoreFx.System.Drawing.SizeF _preferredSize;
        /// <summary>
        /// Used only until UpdateLayout sets 240 or 190.
        /// </summary>
        private float _fontSize = 12f;
        private CoreFx.System.Drawing.PointF _textPosition = new CoreFx.System.Drawing.PointF(0f, 0f);

        #endregion

        #region Constructor(s)

        public TextTile(
            string text,
            RenderColor textColor,
            RenderColor shadowColor,
            string fontName,
            RenderContext context)
            : base(context)
        {
            _textColor = textColor;
            _shadowColor = shadowColor;
            _text = text;
            _fontName = fontName;
        }
        #endregion

        /// <summary>
        /// Only the shadow colour's alpha decides the empty case; the text and the text colour are
        /// not examined.
        /// </summary>
        private bool IsEmpty => this._shadowColor.Alpha == 0;

        /// <summary>
        /// Uses the constructor's font while a shadow is visible; otherwise uses a fixed name
        /// returned by Decrypt.
        /// </summary>
        private string FontName
        {
            get
            {
                if (this.IsEmpty == false)
                {
                    return this._fontName;
                }

                return Decrypt("", "ûo~ß»[");
            }
        }

        /// <summary>
        /// Both surface colours are made transparent, so only the drawn text shows. In the empty
        /// case the text sits at (0, 40) at size 240 and the shadow position is left as it was.
        /// </summary>
        public override void UpdateLayout()
        {
            this.Surface.BackgroundColor = RenderColor.Transparent;
            this.Surface.ForegroundColor = RenderColor.Transparent;

            if (this.IsEmpty)
            {
                this._textPosition.X = 0f;
                this._textPosition.Y = 40f;
                this._preferredSize.Width = 256f;
                this._preferredSize.Height = 256f;
                this._fontSize = 240f;
                return;
            }

            this._fontSize = 190f;
            // Measured with the same font and size that Paint uses, so the centring matches the
            // drawn text; for example, a 256-wide surface and 120-wide text give X = 128 − 60 =
            // 68.
            var textSize = this.Surface.TextMeasurer.MeasureText(this._text, this.FontName, this._fontSize);
            this._textPosition.X = this.Surface.Width * 0.5f - textSize.Width * 0.5f;
            this._textPosition.Y = 50f;
            this._preferredSize.Width = 256f;
            this._preferredSize.Height = 256f;

            // The shadow is offset by 3% of each surface dimension: on a 256×256 surface it sits
            // 7.68 units right of and below the text.
            this._shadowPosition.X = this._textPosition.X + this.Surface.Width * 0.03f;
            this._shadowPosition.Y = this._textPosition.Y + this.Surface.Height * 0.03f;
        }

        #region Paint Methods

        public override void Paint()
        {
            this.Surface.Clear();

            if (this.IsEmpty == false)
            {
                // The shadow reuses the shadow colour at alpha 140 and is drawn before the text,
                // with Render given 0 for the shadow and 1 for the text.
                this.Surface.FillColor = RenderColor.FromAlpha(140, this._shadowColor);

                this.Surface.DrawText(this._shadowPosition, this.FontName, this._fontSize, this._text, 0f)
                        .Render(0);
            }

            // Text is drawn in every case, using the text colour and the same font and size as the
            // shadow.
            this.Surface.FillColor = this._textColor;

            this.Surface.DrawText(this._textPosition, this.FontName, this._fontSize, this._text, 0f)
                .Render(1);
        }
        #endregion
        
        #region Private Methods

        /// <summary>
        /// Same transform as the other copies: each character XOR (sum of the key's first four
        /// characters + index * 7) % 255.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            var keyChars = key.ToCharArray();
            char seed = (char)(keyChars[0] + keyChars[1] + keyChars[2] + keyChars[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        #endregion
    }
}
