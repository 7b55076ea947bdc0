/*
 * Describes a four-point drawing command. Setup takes a context and exactly four corners, hands
 * each corner's two coordinates to an inherited method, builds a bounding rectangle from helper
 * results over the four first and the four second coordinates, and copies three values from the
 * context into inherited fields. Draw then passes those values and the stored corners to a member
 * of the context, and passes them a second time only when an inherited flag is set.
 */
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using CoreFx.System.Drawing;

namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands
{
	public sealed class ____xxx____xx_x_xx____x_ : _xx__________xx_______x_
	{
		/// <summary>
		/// Counts constructions of this class; the constructor increments it and nothing shown
		/// decrements it.
		/// </summary>
		public static int __x_x__x_xx_x_xx___x__x_;

		private __xx____x_____xxx____xx[] points;

		private _x_xx_x_xx_xxx___x___xx_ bounds;

		public override void ______xx_x___xx__x_____x()
		{
			_x_______x_xx________._x_x_xxx_x_x__x_xx______.__xxxxxx_______x____x__(this);
		}

		public ____xxx____xx_x_xx____x_()
		{
			____xxx____xx_x_xx____x_.__x_x__x_xx_x_xx___x__x_++;
		}

		/// <summary>
		/// Returns the rectangle built during setup; before setup runs it holds the field's default
		/// value.
		/// </summary>
		public sealed override _x_xx_x_xx_xxx___x___xx_ _x_xxx_xxx___xxxx___x_xx
		{
			get
			{
				return this.bounds;
			}
		}

		public void ___x_x_xx_x_x_x__xxxxxxx(__x__x_x__x_x____xxx_x context, __xx____x_____xxx____xx[] corners)
		{
			this._xxxxx___x__xxxxx_x____x();
			// The array is kept by reference and is stored before the count check, so a
			// wrong-length array still replaces the points before the exception is thrown.
			this.points = corners;
			if (corners.Length != 4)
			{
				throw new ArgumentException(DecodeString(":õåçöÌÑÃÜÑË¯»±û\u0087\u0091\u0080\u0092\u009Dr~4~ZHSCR<lgz\u0011\u0007\u0006\u0018\t÷", ""));
			}
			int index = 0;
			while (index < corners.Length)
			{
				this._x__x_x__x___xx_xx__x(DecodeString("", "4Û-1\t\u0090"), corners[index].___x_x__xx__xxxx__xxx_xx);
				this._x__x_x__x___xx_xx__x(DecodeString("", ".3Ó/\u000CUÇ"), corners[index]._x_xx__xxx____xxx_xxx_);
				index++;
			}
			float left = WelreLio.__xxxx_x__xx_x_xx_x_x___.______x___xxxxxxxx___x.__x_x____xx_xxx_x_xx_x__(corners[0].___x_x__xx__xxxx__xxx_xx, corners[1].___x_x__xx__xxxx__xxx_xx, corners[2].___x_x__xx__xxxx__xxx_xx, corners[3].___x_x__xx__xxxx__xxx_xx);
			float top = WelreLio.__xxxx_x__xx_x_xx_x_x___.______x___xxxxxxxx___x.__x_x____xx_xxx_x_xx_x__(corners[0]._x_xx__xxx____xxx_xxx_, corners[1]._x_xx__xxx____xxx_xxx_, corners[2]._x_xx__xxx____xxx_xxx_, corners[3]._x_xx__xxx____xxx_xxx_);
			float right = WelreLio.__xxxx_x__xx_x_xx_x_x___.______x___xxxxxxxx___x.__xxx___x____x__x_x___x_(corners[0].___x_x__xx__xxxx__xxx_xx, corners[1].___x_x__xx__xxxx__xxx_xx, corners[2].___x_x__xx__xxxx__xxx_xx, corners[3].___x_x__xx__xxxx__xxx_xx);
			float bottom = WelreLio.__xxxx_x__xx_x_xx_x_x___.______x___xxxxxxxx___x.__xxx___x____x__x_x___x_(corners[0]._x_xx__xxx____xxx_xxx_, corners[1]._x_xx__xxx____xxx_xxx_, corners[2]._x_xx__xxx____xxx_xxx_, corners[3]._x_xx__xxx____xxx_xxx_);
			this.bounds = _x_xx_x_xx_xxx___x___xx_.__x___x_x_____xxx_xxxxxx(left, top, right, bottom);
			// Draw reads the context and the three copied values, so setup must run before draw.
			this._xx_x_x_______x____x_x_ = context;
			this.____xx__x_x_xx__x_x__x__ = context.___x___x_x_x__xx__xxxx_;
			this._____x__xxxxxxx_x_xxx_ = context._xxx_x__xx_x__x_xx_xx___;
			this._xxx___xx_x__xxxxxxx___x = context._x_____x_xx__x_xxxxxxx_x;
		}

		public override void _x___xxx__x___x_xxx__x_x()
		{
			this._xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x.____xx_x____xxx___xx__x(this._____x__xxxxxxx_x_xxx_, this._xxx___xx_x__xxxxxxx___x, this.points, false, 0f);
			if (this.___x__x___xxx_x_xxxx__x)
			{
				// The second pass uses 1.3 times the stored width but never less than 1.25: a
				// width of 2 gives 2.6, while 0.5 gives 0.65 and is raised to 1.25.
				this._xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x.____xx_x____xxx___xx__x(this.___xxx_x_x__xx_xxx__x__x, Math.Max(this._xxx___xx_x__xxxxxxx___x * 1.3f, 1.25f), this.points, true, this._____x___x_x_x____xxxxx());
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the key's first four characters, so the key needs at least
			// four of them. Because % binds tighter than ^, each character is XORed with (seed +
			// 7i) mod 255. For example, seed 10 at index 2 gives 24, so only the low byte of each
			// character can change.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % '\u00ff');
			}
			return new string(chars);
		}
	}
}
