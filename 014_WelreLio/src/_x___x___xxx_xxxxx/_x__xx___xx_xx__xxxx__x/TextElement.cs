/*
 * Records a text, font, size and position, and sizes its bounds by measuring the text through the
 * context. It later hands the text, font, size, position and stored inflate value to the context's
 * _xxx___x_xxx_x__xx. Initialize must run first, since the override that makes that call reads the
 * context-derived fields Initialize stores.
 */
namespace WelreLio._x___x___xxx_xxxxx._x__xx___xx_xx__xxxx__x
{
	using global::CoreFx.System.Drawing;

	public sealed class TextElement : __xx_x_xxx__x__xxx__xxxx
	{
		public static int InstanceCount;

		public override void _x_x__x_xx__xx___x_xx__()
		{
			_xx_x_____x________x_x._xx_x___xx__xx__x___x__x._xxxxxx_____xx_x_xxx__(this);
		}

		public TextElement()
		{ InstanceCount++; }

		private RectangleF bounds;

		public sealed override RectangleF __xxxxx___xx___x_____x__ { get { return bounds; } }
		PointF location;
		string fontName;
		float fontSize;
		private string text;

		public void Initialize(_xxx_xx___xx__xx_xx_xx context, PointF position, string font, float size, string value, float inflate)
		{
			_x____xxxx__xx__x_xx();
			_______xx_xx__xx______x(Decode("\u0013éîõïËÆÞ\u0099æ", "åî\u000B\u009FE«ü\u0092\u00A0EF"), position.X);
			_______xx_xx__xx______x(Decode("éãðûÕÁÀØ\u0093\u009D", "b¾W\rµß\u0001\u001DænI"), position.Y);
			_______xx_xx__xx______x(Decode("\u001CîæûÅôÞÎ", "\0"), size);
			_______xx_xx__xx______x(Decode("gcswG", "2Ïp\u0093)ìÄ¥t"), inflate);

			location = position;
			fontName = font;
			fontSize = size;
			text = value;

			// Measures even a null or empty value; the bounds start at position with the measured
			// size and grow only for a non-zero inflate.
			SizeF textSize = context._x____xx__xx__x_x_xx_xx_._x____xxxxx_x____xx_xx__(value, font, size);

			bounds = new RectangleF(position, textSize);
			if (inflate != 0)
			{
				bounds =
					_xxxxxxx_xxx_xx__xx___xx.__xx_xx___x_xxx_x__x_x_x(bounds, inflate);
			}

			_xx_xx__xxx_________x = inflate;

			_____xx____xxx_x_xxx_ = context;
			_____xxx__xxx____x_xx_xx = context.__x_______x_xx_xxx_xxxx_;
			_x___xx__x_____xxx_xxxx = context._x_x_x_xxxxxx__x_x___xx_;
			____xx_xxxxx__xx__xxx_x_ = context._x_____xx__x_______;
		}

		public override void __x_x_xxxx__xx_xxxxxxxx()
		{
			// Returns early for a non-positive size or for null or empty text; otherwise it passes
			// location, not the grown bounds.
			if (fontSize <= 0 ||
				text == null || text == "")
			{ return; }

			_____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_._xxx___x_xxx_x__xx(
				_____xxx__xxx____x_xx_xx,
				text,
				fontName,
				fontSize,
				location,
				_xx_xx__xxx_________x);
		}

		/// <summary>
		/// Same XOR as RectangleElement.Decode, reading the first four key characters.
		/// </summary>
		static string Decode(string encoded, string key)
		{
			char seed =
				(char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);

			char[] cc = encoded.ToCharArray();
			for (int i = 0; i < cc.Length; i++)
			{
				cc[i] =
					(char)(cc[i] ^ ((seed + i * 7) % 255));
			}
			return new string(cc);
		}
	}
}
