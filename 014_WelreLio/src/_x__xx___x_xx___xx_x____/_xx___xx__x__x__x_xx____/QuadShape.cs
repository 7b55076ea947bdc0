/*
 * Holds a four-corner polygon for a given owner, along with an axis-aligned rectangle computed
 * from the corners. Set checks the corner count and each coordinate, works out the bounds, and
 * stores the owner and three of its values. _x____x__x_xxx__xxx___x then passes the corners to the
 * same owner call once, and a second time with different arguments when _xx__xxx__xx_x__x______ is
 * set.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx___x_xx___xx_x____._xx___xx__x__x__x_xx____
{
	public sealed class QuadShape : ______x__xx_x_xxxx_
	{
		public static int InstanceCount;

		/// <summary>
		/// The caller's array is stored without copying, so later edits to it change the corners
		/// used when rendering. Bounds keep the values computed in Set.
		/// </summary>
		private PointF[] points;

		private RectangleF bounds;

		public override void _xx_xxxxx____xx___x_x()
		{
			________x_x___xx___xx_x._xx___xx___xxxx__x__x_x_.__x_x_x_xx_____xxxxx____(this);
		}

		public QuadShape()
		{
			InstanceCount++;
		}

		public sealed override RectangleF _x___x_x__x______xxx__x_ => bounds;

		public void Set(_x_xx_x_xx_xxxx___xx_ owner, PointF[] corners)
		{
			_x_x____xxx_xxxx__x__xxx();
			points = corners;
			// Exactly four corners are required, because the bounds step below indexes 0 through 3
			// directly.
			if (corners.Length != 4)
			{
				throw new ArgumentException(Decode("", "\u0096Étû"));
			}
			for (int i = 0; i < corners.Length; i++)
			{
				___xxx_x_x_x__x_xxxx___x(Decode("td{wT\tv", "ïú³eÝ|f·Ç×\u0081"), corners[i].X);
				___xxx_x_x_x__x_xxxx___x(Decode("HP/# u;", "/Ú\u001F\u000FU"), corners[i].Y);
			}
			// The left and top edges come from one four-argument helper over the X and Y values,
			// and the right and bottom edges from another. RectangleF.FromLTRB then turns those
			// four edges into a rectangle.
			float left = _x_xxxx_x___x__xx___xx._xx_____xxx_x_x_xx___xxx(corners[0].X, corners[1].X, corners[2].X, corners[3].X);
			float top = _x_xxxx_x___x__xx___xx._xx_____xxx_x_x_xx___xxx(corners[0].Y, corners[1].Y, corners[2].Y, corners[3].Y);
			float right = _x_xxxx_x___x__xx___xx._____x_____xx__xxxxx_xx(corners[0].X, corners[1].X, corners[2].X, corners[3].X);
			float bottom = _x_xxxx_x___x__xx___xx._____x_____xx__xxxxx_xx(corners[0].Y, corners[1].Y, corners[2].Y, corners[3].Y);
			bounds = RectangleF.FromLTRB(left, top, right, bottom);
			___x__xxx_xx__x__x__x_x = owner;
			_xxx____x__xx_xx__xxx_ = owner._x___x__x_xxx____x_x_x_;
			_xxxx_xxx___xxxxxx_xx_ = owner._x___xxxx___xx____x___xx;
			_x_x__x_xxxxxx_x_x_x_x_ = owner.__xx__xx_______xxxx__x__;
		}

		public override void _x____x__x_xxx__xxx___x()
		{
			___x__xxx_xx__x__x__x_x._xx_xx__x_xxxxx_____x_xx._xx__xxx_xx_xxx_x__xx_x(_xxxx_xxx___xxxxxx_xx_, _x_x__x_xxxxxx_x_x_x_x_, points, false, 0f);
			// The second call passes true and reuses the corners with a scaled width that never
			// drops below 1.25. A stored value of 2 gives 2.6, while 0.5 gives 0.65, which is
			// raised to 1.25.
			if (_xx__xxx__xx_x__x______)
			{
				___x__xxx_xx__x__x__x_x._xx_xx__x_xxxxx_____x_xx._xx__xxx_xx_xxx_x__xx_x(__xxxx__x_xxxxx_____xxxx, Math.Max(_x_x__x_xxxxxx_x_x_x_x_ * 1.3f, 1.25f), points, true, __x__xx__x__xxx__xxxx__());
			}
		}

		private static string Decode(string text, string seed)
		{
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
