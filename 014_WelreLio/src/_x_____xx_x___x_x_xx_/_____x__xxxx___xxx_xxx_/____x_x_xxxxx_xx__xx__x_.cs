/*
 * Holds a rectangle, a kind value and a flag, and hands them to the context's drawer when asked to
 * draw. The init method has to run before drawing, because it sets the context and copies the
 * context members that the draw call reads. Each construction increments a shared static counter.
 */
using System;
using Rc = CoreFx.System.Drawing;

namespace WelreLio._x_____xx_x___x_x_xx_._____x__xxxx___xxx_xxx_
{
	public class ____x_x_xxxxx_xx__xx__x_ : ___x__xxx__x_x_xxx___
	{
		private WelreLio._x_____xx_x___x_x_xx_.__x_x_x_xx__xx__xxxx___x._xx_x__x__xx_xxxxxx_x___ kind;

		private bool drawFlag;

		public static int __x_x_xxx__xx_x__x____x;

		public Rc.RectangleF __x__xxx___x_______xxxx_ { get; set; }

		public override Rc.RectangleF _x__xx_xxx__x____xx__x
		{
			get
			{
				return this.__x__xxx___x_______xxxx_;
			}
		}

		public override void __x_x_xxxxxxx_xxx__xx_x_()
		{
			______xx__x____x_xxxx_x_.__xxxx_x___x__xx___xx__._xxx__xxxxxx_x____x_x___(this);
		}

		public ____x_x_xxxxx_xx__xx__x_()
		{
			____x_x_xxxxx_xx__xx__x_.__x_x_xxx__xx_x__x____x++;
		}

		public override void _xx_xx__xxx_xx_xxxxxx__x()
		{
			// The context-derived value is divided by 255f before it is passed on with the kind,
			// rectangle and flag, so 255 becomes 1.0 and 51 becomes 0.2.
			this._xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_.__xxxx_x_x__xx__xx_xx_xx(this.kind, this.__x__xxx___x_______xxxx_, this._x_____x_xxxxxxxx__x_x_x.__x___xx__xxxx______xx_x / 255f, this.drawFlag);
		}

		public void _xx__xxxx__x___xxxxx_x(____xx__x___x___xxxxxxxx context, WelreLio._x_____xx_x___x_x_xx_.__x_x_x_xx__xx__xxxx___x._xx_x__x__xx_xxxxxx_x___ shapeKind, Rc.RectangleF rectangle, bool flag)
		{
			// One kind value is refused with an ArgumentException, and every other kind goes on to
			// the coordinate checks.
			if (shapeKind.Equals(WelreLio._x_____xx_x___x_x_xx_.__x_x_x_xx__xx__xxxx___x._xx_x__x__xx_xxxxxx_x___.__x___x_____x_x_____))
			{
				throw new ArgumentException(Decode("WHMT_\n-6v>\u0005\u0005\u001C\u0016ô§ìð¼ÆÇÁÌÆè", ""));
			}
			// Each rectangle component goes through the same helper with its own decoded name
			// before any field is assigned.
			this._x_x__x_x______x___(Decode("", "eèZ\u0010\u0013U"), rectangle.X);
			this._x_x__x_x______x___(Decode("ÆÞ¡½±¹¹\u0089\u0089Ý£", " \u0019N-öuF1§üy"), rectangle.Y);
			this._x_x__x_x______x___(Decode("\u000BåäúôòÄÆÔ\u0096è¯©\u00A0³", ""), rectangle.Width);
			this._x_x__x_x______x___(Decode("", "0v]Í7sÆePº\u0014X½Ú\u0084"), rectangle.Height);
			this._xxxx_xxxx__x___x_____x_ = context;
			this.__x__xxx___x_______xxxx_ = rectangle;
			this.__xxx_x_x_x_x_____xx_x_x = context.___x___xxx__x_x__xx_xx_;
			this._x_____x_xxxxxxxx__x_x_x = context._xx____xx_xxxxx____x_x__;
			this._______xx_xx_x_x_xx_x = context._x___xx____xx_xx_x___xx;
			this.kind = shapeKind;
			this.drawFlag = flag;
		}

		private static string Decode(string text, string key)
		{
			// The seed is the sum of the key's first four characters, cut to a char. Each
			// character is then XORed with (seed + 7·i) mod 255, because % binds tighter than ^.
			// With a seed of 100, the masks run 100, 107, 114. Running the transform twice with
			// the same key gives back the original text.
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
