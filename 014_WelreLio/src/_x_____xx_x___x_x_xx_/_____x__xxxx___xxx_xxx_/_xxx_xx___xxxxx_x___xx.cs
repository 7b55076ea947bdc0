/*
 * Describes a four-cornered outline. The init method takes exactly four points, runs each
 * coordinate through a helper, and keeps an axis-aligned rectangle built from the corners, which
 * the bounds property returns. Drawing sends the points to the context's drawer once, then a
 * second time with a larger width value when an inherited flag is set. Each construction
 * increments a shared static counter, and the visit method passes this instance to a static
 * handler.
 */
using System;
using CoreFx.System.Drawing;
using Rc = CoreFx.System.Drawing;

namespace WelreLio._x_____xx_x___x_x_xx_._____x__xxxx___xxx_xxx_
{
	public sealed class _xxx_xx___xxxxx_x___xx : ___x__xxx__x_x_xxx___
	{
		public static int _x__xx_x_xxxxxxx_x____x;

		private PointF[] points;

		private RectangleF bounds;

		public override Rc.RectangleF _x__xx_xxx__x____xx__x
		{
			get
			{
				return this.bounds;
			}
		}

		public override void __x_x_xxxxxxx_xxx__xx_x_()
		{
			______xx__x____x_xxxx_x_.__x__xxxxx_xx_xx_xxxx___._xxx__xxxxxx_x____x_x___(this);
		}

		public _xxx_xx___xxxxx_x___xx()
		{
			_x__xx_x_xxxxxxx_x____x++;
		}

		public void _xx___x_xxx_x_x___xx____(____xx__x___x___xxxxxxxx context, PointF[] corners)
		{
			// The inherited helper runs first, before the corners are checked or any context
			// member is copied.
			this._x__x_xx___xxxxxxx___xx();
			this.points = corners;
			// Any corner count other than four is rejected with an ArgumentException.
			if (corners.Length != 4)
			{
				throw new ArgumentException(Decode("", "B¡Þ\u00A0\u0007\"îª«"));
			}
			for (int index = 0; index < corners.Length; index++)
			{
				this._x_x__x_x______x___(Decode("_YT*?|\u0001", "'L÷Ã\u000C\u0086"), corners[index].X);
				this._x_x__x_x______x___(Decode("awvHY\u001Ab", "»«dEr\u008F:\u00A0"), corners[index].Y);
			}
			float left = WelreLio._x_x_xxx__x____x_xx_xx.___x_x_____x__x_xx_xxxx_._x___xxx___xx_xx__xxxxxx(corners[0].X, corners[1].X, corners[2].X, corners[3].X);
			float top = WelreLio._x_x_xxx__x____x_xx_xx.___x_x_____x__x_xx_xxxx_._x___xxx___xx_xx__xxxxxx(corners[0].Y, corners[1].Y, corners[2].Y, corners[3].Y);
			float right = WelreLio._x_x_xxx__x____x_xx_xx.___x_x_____x__x_xx_xxxx_._xxxxxx________xxxx_xx__(corners[0].X, corners[1].X, corners[2].X, corners[3].X);
			float bottom = WelreLio._x_x_xxx__x____x_xx_xx.___x_x_____x__x_xx_xxxx_._xxxxxx________xxxx_xx__(corners[0].Y, corners[1].Y, corners[2].Y, corners[3].Y);
			// FromLTRB sets the width to right minus left and the height to bottom minus top, so
			// left 1 and right 5 give a width of 4.
			this.bounds = RectangleF.FromLTRB(left, top, right, bottom);
			this._xxxx_xxxx__x___x_____x_ = context;
			this._x_____x_xxxxxxxx__x_x_x = context._xx____xx_xxxxx____x_x__;
			this.__xxx_x_x_x_x_____xx_x_x = context.___x___xxx__x_x__xx_xx_;
			this._______xx_xx_x_x_xx_x = context._x___xx____xx_xx_x___xx;
		}

		public override void _xx_xx__xxx_xx_xxxxxx__x()
		{
			// The first call always runs, passing the float copied from the context, false and 0f.
			this._xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_._____xx_x_x__xxxxx__x_x(this.__xxx_x_x_x_x_____xx_x_x, this._______xx_xx_x_x_xx_x, this.points, false, 0f);
			if (this._xxx_x__x___xx__x_xx_)
			{
				// The second call scales that float by 1.3 but never lets it drop below 1.25. A
				// value of 0.5 gives 0.65, which is raised to 1.25, and a value of 2 gives 2.6.
				this._xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_._____xx_x_x__xxxxx__x_x(this.__x__xx_xx_____xx___x_x, Math.Max(this._______xx_xx_x_x_xx_x * 1.3f, 1.25f), this.points, true, this.__x_xxx__xxx__xx__xx__x());
			}
		}

		private static string Decode(string text, string key)
		{
			// This applies the same transform as the other Decode. The seed comes from the first
			// four key characters, and each character is XORed with (seed + 7·i) mod 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
