/*
 * Draws header text for a bug report view, with an optional drop shadow, on the host given to the
 * base class. The layout override sets the font size, the text and shadow positions and the size.
 * The render override then draws from those fields, so layout must run before render. Both
 * overrides, and the font choice, depend on IsShadowTransparent.
 */
namespace WelreLio.___x__xx_xxx__x__xx_xx_ {
	public class BugReportHeaderComponent : WelreLio.__xx_xxx_xx_x__xxxx_xxx.___xxx_xxx_x__xx_x_x_xx_ {

		private string _text;
		private string _fontName;
		private WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ _textColor;
		private WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ _shadowColor;

		public BugReportHeaderComponent(string text, WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ textColor,
			WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ shadowColor, string fontName,
			WelreLio._x_xxx_xx_x___xx_xx_x_xx._x_x_xxx_____x__x____xxx host) : base(host) {
			_textColor = textColor;
			_shadowColor = shadowColor;
			_text = text;
			_fontName = fontName;
		}

		/// <summary>
		/// True when one component of the shadow color equals zero. This picks the fixed layout,
		/// skips drawing the shadow and switches the font name.
		/// </summary>
		private bool IsShadowTransparent {
			get { return _shadowColor._xx__x__xxx_xx__xx_x_xx_ == 0; }
		}

		/// <summary>
		/// With a transparent shadow a decoded name is returned in place of _fontName.
		/// </summary>
		private string FontName {
			get {
				if (IsShadowTransparent) {
					return Decode("", "");
				} else {
					return _fontName;
				}
			}
		}

		private float _fontSize = 12;
		private CoreFx.System.Drawing.PointF _textPosition = new CoreFx.System.Drawing.PointF(0, 0);
		private CoreFx.System.Drawing.PointF _shadowPosition;
		private CoreFx.System.Drawing.SizeF _size;

		#region Component implementation

		public override void ____x_xxx_x_xx_xxxxxx__x() {
			__xx_xxx_x_xx__xx_x_x_._______xxx_xxxx_x_x__xxx = WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___.__xx__x__x__x____xx_x_xx;
			__xx_xxx_x_xx__xx_x_x_.__xxxx_xxxxx_xxxx_x_xx_ = WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___.__xx__x__x__x____xx_x_xx;

			// The transparent case uses a fixed position of (0, 40), a 256 by 256 size and a font
			// size of 240 (12 times 20), with no text measurement.
			if (IsShadowTransparent) {
				_textPosition.X = 0.0f;
				_textPosition.Y = 40.0f;
				_size.Width = 256.0f;
				_size.Height = 256.0f;
				_fontSize = 12.0f * 20;
			} else {
				_fontSize = 190.0f;
				CoreFx.System.Drawing.SizeF measuredSize = __xx_xxx_x_xx__xx_x_x_.__xxx__xx____x_x_xx__xx_._x_x_____x_xxx_xx_x(_text, FontName, _fontSize);
				// Centers the text horizontally: with a width of 800 and a measured text width of
				// 300, X is 400 - 150 = 250.
				_textPosition.X = __xx_xxx_x_xx__xx_x_x_._x_______xx_xxxxx_x__xxx * 0.5f - measuredSize.Width * 0.5f;
				_textPosition.Y = 50.0f;
				_size.Width = 256.0f;
				_size.Height = 256.0f;
				// The shadow sits 3% of the width to the right of the text and 3% of the height
				// below it, so a width of 800 shifts it by 24.
				_shadowPosition.X = _textPosition.X + __xx_xxx_x_xx__xx_x_x_._x_______xx_xxxxx_x__xxx * 0.03f;
				_shadowPosition.Y = _textPosition.Y + __xx_xxx_x_xx__xx_x_x_._x____xx_x__x_x__x__ * 0.03f;
			}
		}

		public override void _x_x_x___xx__x_xx_xxxx__() {
			__xx_xxx_x_xx__xx_x_x_.__xxxxx___xx_x_xx____x_x();
			// The shadow is drawn first so that the text drawn after it covers it; its color is
			// built from 140 and the shadow color.
			if (!IsShadowTransparent) {
				__xx_xxx_x_xx__xx_x_x_._x__x__x_x_x__xxxxx_x___ = WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___.____xx_x___xx_xx__x_xxxx(140, _shadowColor);
				__xx_xxx_x_xx__xx_x_x_._____x__xxxx___xx_xxx_x_(_shadowPosition, FontName, _fontSize, _text,
					0.0f)._xxxx__xx_x_x_xx__xx__x(0);
			}
			__xx_xxx_x_xx__xx_x_x_._x__x__x_x_x__xxxxx_x___ = _textColor;
			__xx_xxx_x_xx__xx_x_x_._____x__xxxx___xx_xxx_x_(_textPosition, FontName, _fontSize, _text,
				0.0f)._xxxx__xx_x_x_xx__xx__x(1);
		}

		#endregion

		/// <summary>
		/// XORs character i with (key + 7i) % 255, where key is the sum of the first four
		/// characters of keyText; since the mask stays below 255, only the low byte of each
		/// character changes.
		/// </summary>
		private static string Decode(string encoded, string keyText) {
var chars = keyText;
char key = (char)(chars[0] + chars[1] + chars[2] + chars[3]);

char[] text = encoded.ToCharArray();

for (int i = 0; i < text.Length; i++) {
	text[i] = (char)(text[i] ^ (key + i * 7) % 255);
}

return new string(text);
}

	}
}
