/*
 * Holds a rectangle, a line width and an inflate amount captured by Initialize, and reports a
 * bounds that may be grown. It later passes the ungrown rectangle to the context's
 * _x__x__xx_xx___xx_xxx_ in one or two calls. Initialize must run before the override at the
 * bottom, because that method reads the context-derived fields Initialize stores.
 */
namespace WelreLio._x___x___xxx_xxxxx._x__xx___xx_xx__xxxx__x
{
	using global::CoreFx.System.Drawing;
	using System;

	public sealed class RectangleElement : __xx_x_xxx__x__xxx__xxxx
	{
		/// <summary>
		/// Shared by all instances and raised once per constructor call; nothing here lowers it.
		/// </summary>
		public static int InstanceCount;

		public override void _x_x__x_xx__xx___x_xx__()
		{
			_xx_x_____x________x_x.___x_xxx_x__x_x_xxx_xx__._xxxxxx_____xx_x_xxx__(this);
		}

		public RectangleElement()
		{ InstanceCount++; }

		/// <summary>
		/// Equals the passed rectangle when inflate is exactly zero, otherwise the helper's grown
		/// result; area keeps the ungrown rectangle for the calls made when drawing.
		/// </summary>
		private RectangleF bounds;

		public override RectangleF __xxxxx___xx___x_____x__ { get { return bounds; } }

		RectangleF area;
		private float lineWidth;

		public void Initialize(_xxx_xx___xx__xx_xx_xx context, RectangleF rectangle, float width, float inflate = 0)
		{
			_x____xxxx__xx__x_xx();
			_______xx_xx__xx______x(Decode("\0\0\0\0\0\0\0", "ê\\XI\u008A½²®\u0094´"), rectangle.X);
			_______xx_xx__xx______x(Decode("[UTJ$\"46\u0004F6", "±Ø?_{s"), rectangle.Y);
			_______xx_xx__xx______x(Decode("WWWWW", "WWWWW"), rectangle.Width);
			_______xx_xx__xx______x(Decode("\u0018\u0014\u001B\u000Bçãó÷Ç\u0087øÒ×¢¤§", "¢¦§ÓãßúÁüäñ"), rectangle.Height);
			_______xx_xx__xx______x(Decode("\u000B\0\u0004\u0013áùÀøÄÎÛÆ", ":t~;dÞÉ\u0001Så"), width);
			_______xx_xx__xx______x(Decode("éé§§    ", "\u0085¢ðJBJI\u0096Ú"), inflate);

			area = rectangle;
			lineWidth = width;

			_xx_xx__xxx_________x = inflate;

			if (_xx_xx__xxx_________x == 0)
			{ bounds = rectangle; }
			else
			{
				bounds = _xxxxxxx_xxx_xx__xx___xx.__xx_xx___x_xxx_x__x_x_x(rectangle, _xx_xx__xxx_________x);
			}

			_____xx____xxx_x_xxx_ = context;
			// A null context throws here, after area, lineWidth and bounds are already assigned.
			_____xxx__xxx____x_xx_xx = context.__x_______x_xx_xxx_xxxx_;
			_x___xx__x_____xxx_xxxx = context._x_x_x_xxxxxx__x_x___xx_;
			____xx_xxxxx__xx__xxx_x_ = context._x_____xx__x_______;
		}

		public sealed override void __x_x_xxxx__xx_xxxxxxxx()
		{
			// Skips only when both values are zero; one non-zero value is enough to continue.
			if (_x___xx__x_____xxx_xxxx.___x___x________x_xx_xx_ == 0 &&
				_____xxx__xxx____x_xx_xx.___x___x________x_xx_xx_ == 0)
			{ return; }

			// A rectangle with width 10 and height 0 produces no call at all.
			if (area.Width <= 0 || area.Height <= 0)
			{ return; }

			// The flag path makes the normal call and then a second one, and its return stops the
			// normal call below from running again. In the second call, _xxx__x__xx___x__x_xx of 0
			// picks Outline and makes the last argument 0, while -3 picks Shadow and negates the
			// context value.
			if (__xx_xx_x_x__x_xxx_____x)
			{
				_____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_._x__x__xx_xx___xx_xxx_(
					_____xxx__xxx____x_xx_xx,
					_x___xx__x_____xxx_xxxx,
					____xx_xxxxx__xx__xxx_x_,
					area,
					_xx_xx__xxx_________x,
					lineWidth,
					__x_x_____xx_xx___xx__x.__x_x__xxxx_x____xx_____,
					0);

				// DRAW INVERTED SHADOW
				_____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_._x__x__xx_xx___xx_xxx_(
					_xxxx_xxx__x_xxx_x_x__x_.___x_xx_x_xx_x_xx_x_xxx,
					_x__x_xx_x_x_____xxx_x_,
					____xx_xxxxx__xx__xxx_x_,
					area,
					_xx_xx__xxx_________x,
					lineWidth,
					_xxx__x__xx___x__x_xx == 0 ? __x_x_____xx_xx___xx__x.Outline : __x_x_____xx_xx___xx__x.Shadow,
					Math.Sign(_xxx__x__xx___x__x_xx) * _____xx____xxx_x_xxx_.__xx___xx_xx_x_xxx___x());
				return;
			}

			// DRAW NORMAL
			_____xx____xxx_x_xxx_._x____xx__xx__x_x_xx_xx_._x__x__xx_xx___xx_xxx_(
					_____xxx__xxx____x_xx_xx,
					_x___xx__x_____xxx_xxxx,
					____xx_xxxxx__xx__xxx_x_,
					area,
					_xx_xx__xxx_________x,
					lineWidth,
					__x_x_____xx_xx___xx__x.__x_x__xxxx_x____xx_____,
					0);
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters cut to a char, so for i = 1 the mask is (seed + 7) % 255.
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
