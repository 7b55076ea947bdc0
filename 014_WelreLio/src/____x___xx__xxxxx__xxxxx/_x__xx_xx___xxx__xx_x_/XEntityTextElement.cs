/*
 * A sealed text element that stores position, font and text, takes its bounds from the owner's
 * measured text size, and draws the text through the owner. Initialize must run before drawing. It
 * sets the owner and the three base members that the draw method reads. Each construction
 * increments a static counter.
 */
using CoreFx.System.Drawing;

namespace WelreLio.____x___xx__xxxxx__xxxxx._x__xx_xx___xxx__xx_x_
{
	public sealed class XEntityTextElement : __xxxxxx___x__xxxx_x___
	{
		/// <summary>
		/// Static and shared by every instance; it is only incremented here and never decremented.
		/// </summary>
		public static int InstanceCount;

		private _xx___xxxxx__x________x_ _bounds;
		private _x_xxx____x_xx____x__x _position;
		private string _fontName;
		private float _fontSize;
		private string _text;

		public override void _xx_____x_x__xx__x_x__()
		{
			_x__x__x_x_x__x_xxx__.__xx_xxxxx_xx____xx_xxxx.__x_xx__xx__xxxxx_xxx__(this);
		}

		public XEntityTextElement()
		{
			InstanceCount++;
		}

		public sealed override _xx___xxxxx__x________x_ _xx_xx__xx__xx___xx___x_
		{
			get { return _bounds; }
		}

		public void Initialize(____xxxx_x_x_______xxx owner, _x_xxx____x_xx____x__x position, string fontName, float fontSize, string text, float rotation)
		{
			_x__xx___xx__x____xx__x();

			// Each of these calls passes a name built by DecodeName with one input value, before
			// any field is assigned.
			__x_x__xx____x_xx___xxx(DecodeName("\u0017íêñã÷ÊÂ\u009Dâ", "¢nO\u001B·¬Ù9\u0013ÀGJ"), position._x__x_xxxx_xx_____xx_x_);
			__x_x__xx____x_xx___xxx(DecodeName("ÏÅÒÙË¯¢ºõ»", "ìoÑuÇ®"), position._x____x__x__xxxx___x___);
			__x_x__xx____x_xx___xxx(DecodeName("ggabNMQW", "?\u0015;qcÁ<"), fontSize);
			__x_x__xx____x_xx___xxx(DecodeName("ÊÜÞ¬¢", "\u000Bà½\u0002»\u000EÅ\r§~\u001BåÙ"), rotation);

			this._position = position;
			this._fontName = fontName;
			this._fontSize = fontSize;
			this._text = text;

			// Bounds start as a rectangle at position with the measured text size. A non-zero
			// rotation replaces them with the result of the rotation helper applied to that
			// rectangle.
			_x_x__xxxxxxxxxx_xxxx textSize = owner._x____xxxx__x__xxxx___xx._xxxxxx_x_x_____xxx____x(text, fontName, fontSize);
			this._bounds = new _xx___xxxxx__x________x_(position, textSize);
			if (rotation != 0f)
			{
				this._bounds = _x_x_xxx___x_____xx._xx______xxxx_x_x_x_xx__(this._bounds, rotation);
			}

			___x_x_____xx__x_x__x_x_ = rotation;
			// The owner and three of its members are copied into base members, which the draw
			// method uses later.
			__xxxxxxx_x_xxx______x = owner;
			_xx__xxx__x__x_xxx__x_x_ = owner._xxxxx_x___x__xxxxx____;
			__xxxx__x_xxxx___x___x = owner.___x_x_xxxxx_x___xxx__x;
			__xx__xx_x_xxxxx______x_ = owner._xxxx__x___xx_xxxx_xx_x;
		}

		public override void _xxx_xx_x_xx__x___x_x___()
		{
			// An element that was never initialized has a zero font size and null text, so it
			// returns here before the owner is touched.
			if (this._fontSize <= 0f || this._text == null || this._text == "")
			{
				return;
			}

			__xxxxxxx_x_xxx______x._x____xxxx__x__xxxx___xx.__x_x___xx_xx_x_x___x__(_xx__xxx__x__x_xxx__x_x_, this._text, this._fontName, this._fontSize, this._position, ___x_x_____xx__x_x__x_x_);
		}

		private static string DecodeName(string value, string key)
		{
			// Sums the first four key characters into a seed, so the key must have at least four
			// characters. Each character of value is then XORed with (seed + 7 × index) mod 255;
			// for example, seed 10 at index 2 gives mask 24.
			char e = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] s = value.ToCharArray();
			for (int t = 0; t < s.Length; t++)
				s[t] = (char)(s[t] ^ (e + t * 7) % 255);
			return new string(s);
		}
	}
}
