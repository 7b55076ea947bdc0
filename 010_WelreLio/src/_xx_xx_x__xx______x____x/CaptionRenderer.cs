/*
 * Lays out and draws one line of caption text on the drawing surface held by the base class, with
 * an optional offset, semi-transparent shadow. The layout method must run before the draw method,
 * because it computes the font size and the text and shadow positions that drawing reads. The
 * shadow color alone decides whether a shadow exists, and the same test also selects which font
 * name is used.
 */
using CoreFx.System.Drawing;
using WelreLio._xx_xx_xx_xx_____xx___x_;
using WelreLio.__xxxxx___xx____x__xx__;

namespace WelreLio._xx_xx_x__xx______x____x
{
	public class CaptionRenderer : __x_xx__x__xxx_xx__x___x
	{
		private string _text;

		private string _fontName;

		private _____xx_x_x__xx__xx_x _textColor;

		private _____xx_x_x__xx__xx_x _shadowColor;

		private _x_xx__x__x_xx_____xxx_x _shadowPosition;

		private __x__x_x_x_xxx_xxxxx_ _iconSize;

		private float _fontSize = 12f;

		private _x_xx__x__x_xx_____xxx_x _textPosition = new _x_xx__x__x_xx_____xxx_x(0f, 0f);

		/// <summary>
		/// True when the shadow color's _xx__xxx_x___x_x_xx_xx_ member is zero. This disables the
		/// shadow pass and switches FontName away from the font given to the constructor.
		/// </summary>
		private bool IsShadowHidden
		{
			get
			{
				return this._shadowColor._xx__xxx_x___x_x_xx_xx_ == 0;
			}
		}

		private string FontName
		{
			get
			{
				if (!this.IsShadowHidden)
				{
					return this._fontName;
				}
				return CaptionRenderer.DecodeString("5áçäüÔÎÍÔ", "");
			}
		}

		public CaptionRenderer(string text, _____xx_x_x__xx__xx_x textColor, _____xx_x_x__xx__xx_x shadowColor, string fontName, _xxxx___xxx___xxx_xx_x context)
			: base(context)
		{
			this._textColor = textColor;
			this._shadowColor = shadowColor;
			this._text = text;
			this._fontName = fontName;
		}

		public override void _x_x__xx____x__xx_x__x()
		{
			this._xxxxxxxxxxxx__x__xx___._x__x__xx_xx__________ = _____xx_x_x__xx__xx_x._x__xx______xx_x_x__;
			this._xxxxxxxxxxxx__x__xx___._____x____xxxx___xxx_x_x = _____xx_x_x__xx__xx_x._x__xx______xx_x_x__;
			// Without a shadow, the text gets a fixed position and font size, and _shadowPosition
			// is left unassigned; drawing skips the shadow in that case, so the stale value is
			// never read.
			if (this.IsShadowHidden)
			{
				this._textPosition.___x____xxxx___x__xxx_x_ = 0f;
				this._textPosition.___xxx____xxx_x_x_____xx = 40f;
				this._iconSize._x__x__x_xx____x_xx_xxxx = 256f;
				this._iconSize.___xxx_xx_x___x___x_xx__ = 256f;
				this._fontSize = 240f;
				return;
			}
			// The font size is set before measuring so that the measured width matches the size
			// used when drawing.
			this._fontSize = 190f;
			__x__x_x_x_xxx_xxxxx_ textSize = this._xxxxxxxxxxxx__x__xx___.____xx___xx_x____xxx__x.__xx___xxx________x_xx_(this._text, this.FontName, this._fontSize);
			// Centers the text along this axis. With a surface extent of 1000 and a measured text
			// extent of 400, this gives 500 - 200 = 300.
			this._textPosition.___x____xxxx___x__xxx_x_ = this._xxxxxxxxxxxx__x__xx___._x___xxx_xx__xx_______xx * 0.5f - textSize._x__x__x_xx____x_xx_xxxx * 0.5f;
			this._textPosition.___xxx____xxx_x_x_____xx = 50f;
			this._iconSize._x__x__x_xx____x_xx_xxxx = 256f;
			this._iconSize.___xxx_xx_x___x___x_xx__ = 256f;
			// The shadow is offset by 3% of the surface along each axis, so in the example above
			// it starts at 300 + 30 = 330.
			this._shadowPosition.___x____xxxx___x__xxx_x_ = this._textPosition.___x____xxxx___x__xxx_x_ + this._xxxxxxxxxxxx__x__xx___._x___xxx_xx__xx_______xx * 0.03f;
			this._shadowPosition.___xxx____xxx_x_x_____xx = this._textPosition.___xxx____xxx_x_x_____xx + this._xxxxxxxxxxxx__x__xx___.__x____x__x__x__xx_x_xx * 0.03f;
		}

		public override void ______x_x___________x_x_()
		{
			this._xxxxxxxxxxxx__x__xx___.__xx_x__x__x__xx__xx___x();
			if (!this.IsShadowHidden)
			{
				// The shadow is drawn first, using the shadow color combined with 140 through
				// __x__x_xx__x_xxx_x__x, so that the text drawn next lands over it.
				this._xxxxxxxxxxxx__x__xx___._x____xxxxx___x_x____xxx = _____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(140, this._shadowColor);
				this._xxxxxxxxxxxx__x__xx___.__x__xxx_____x_x__x_x_x_(this._shadowPosition, this.FontName, this._fontSize, this._text, 0f)._xxx_xxxxxxx_x__x_xxx(0);
			}
			// The color has to be reassigned here because the shadow pass left the shadow color
			// set on the surface.
			this._xxxxxxxxxxxx__x__xx___._x____xxxxx___x_x____xxx = this._textColor;
			this._xxxxxxxxxxxx__x__xx___.__x__xxx_____x_x__x_x_x_(this._textPosition, this.FontName, this._fontSize, this._text, 0f)._xxx_xxxxxxx_x__x_xxx(1);
		}

		/// <summary>
		/// Sums the first four key characters into one value c, then XORs character i with (c + 7i)
		/// % 255. A key shorter than four characters throws IndexOutOfRangeException.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
