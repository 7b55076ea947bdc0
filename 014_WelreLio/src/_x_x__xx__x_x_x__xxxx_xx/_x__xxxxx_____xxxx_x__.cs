/*
 * Holds a record of two points, two timestamps, three untyped objects and two flags, plus two
 * auto-properties. Two computed properties derive the offset between the points and the
 * milliseconds between the timestamps, and ToString joins labelled text with these values. Copying
 * is split between two paths: the copy constructor copies six fields, and the static copy method
 * fills the other five through an object initializer. Together they copy every field but neither
 * auto-property, so a copy starts with false and null there.
 */
using System;
using System.Collections.Generic;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using CoreFx.System.Drawing;

namespace WelreLio._x_x__xx__x_x_x__xxxx_xx
{
	public class _x__xxxxx_____xxxx_x__
	{
		public __x_xx___xxx_xx__ _x_x____x___x_____xxx__x;

		public __xx__x_____________xxxx _x___x_____x___x___x__;

		public __xx____x_____xxx____xx _x_x_xx__xx_xxxx____x_xx;

		public __xx____x_____xxx____xx __x_xxx_xx__xx__xxxxx_x_;

		public DateTime _xx_____x______xxx_xxx__;

		public DateTime __xxxxx_x_xxx_x___xxxxx;

		public object _x_x__x___xx__xxxx_xx__x;

		public object __xx______x_x_x_xxx___;

		public object _x_x__x_xxxx__xxxxx_x___;

		public bool ____xx__xxx__x____xxx__;

		public bool _x___________x_____x_x__;

		public _x__xxxxx_____xxxx_x__()
		{
		}

		public override string ToString()
		{
			// Each object field appears as its runtime type name, with fixed text in its place
			// when it is null. The second point's coordinates are written before the first
			// point's.
			return DecodeString("îï\u008A\u008Fëø", "xë0!ÖG¡já") + this._x___x_____x___x___x__.ToString() + DecodeString("x", "ï\u009D\u0019±A") + ((this._x_x__x___xx__xxxx_xx__x != null) ? this._x_x__x___xx__xxxx_xx__x.GetType().ToString() : DecodeString("", ":y~;\u000EÏÝ\"åp\u0094\u009Dæ")) + DecodeString("·", "öÐ\u0095;\u001B²A\"ç°e\u0092½") + ((this.__xx______x_x_x_xxx___ != null) ? this.__xx______x_x_x_xxx___.GetType().ToString() : DecodeString("ãá÷Î", "z¯Q\u0012mf\u0016")) + DecodeString("\u001Difr", "¿?Zã$~") + this._xxx_xx_x_xxx__xx_x_xx.ToString() + DecodeString("ëø", "") + this.____xx__xxx__x____xxx__.ToString() + DecodeString("øòËÍ", "") + this.__x_xxx_xx__xx__xxxxx_x_.___x_x__xx__xxxx__xxx_xx.ToString() + DecodeString("à", "N:·\u008Ct") + this.__x_xxx_xx__xx__xxxxx_x_._x_xx__xxx____xxx_xxx_.ToString() + DecodeString("Ø/(.", "¢Zâ\u0019[\u000B\u0081h") + this._x_x_xx__xx_xxxx____x_xx.___x_x__xx__xxxx__xxx_xx.ToString() + DecodeString("Å", "\u00ADªt\u001D×«") + this._x_x_xx__xx_xxxx____x_xx._x_xx__xxx____xxx_xxx_.ToString() + DecodeString("0", "û+8\u000E£\u0087á¤åþ");
		}

		public __xx____x_____xxx____xx ___x_x_____x___x_x_xx___
		{
			get
			{
				return this.__x_xxx_xx__xx__xxxxx_x_;
			}
		}

		public __xx____x_____xxx____xx ___x_x__x_x_x__x_xxx_x_x
		{
			get
			{
				// Subtracts the first point from the second, coordinate by coordinate: (5, 7)
				// minus (2, 3) gives (3, 4).
				return new __xx____x_____xxx____xx(this.__x_xxx_xx__xx__xxxxx_x_.___x_x__xx__xxxx__xxx_xx - this._x_x_xx__xx_xxxx____x_xx.___x_x__xx__xxxx__xxx_xx, this.__x_xxx_xx__xx__xxxxx_x_._x_xx__xxx____xxx_xxx_ - this._x_x_xx__xx_xxxx____x_xx._x_xx__xxx____xxx_xxx_);
			}
		}

		public double _xxx_xx_x_xxx__xx_x_xx
		{
			get
			{
				// Takes the second timestamp minus the first. Timestamps 1.25 seconds apart give
				// 1250, and a second timestamp that is earlier gives a negative value.
				return this.__xxxxx_x_xxx_x___xxxxx.Subtract(this._xx_____x______xxx_xxx__).TotalMilliseconds;
			}
		}

		public _x__xxxxx_____xxxx_x__(_x__xxxxx_____xxxx_x__ source)
		{
			// A null source yields an instance with every field left at its default.
			if (source == null)
			{
				return;
			}
			this._x_x_xx__xx_xxxx____x_xx = source._x_x_xx__xx_xxxx____x_xx;
			this._x_x__x___xx__xxxx_xx__x = source._x_x__x___xx__xxxx_xx__x;
			this._xx_____x______xxx_xxx__ = source._xx_____x______xxx_xxx__;
			this._x___x_____x___x___x__ = source._x___x_____x___x___x__;
			this._x___________x_____x_x__ = source._x___________x_____x_x__;
			this._x_x____x___x_____xxx__x = source._x_x____x___x_____xxx__x;
		}

		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % '\u00ff');
			}
			return new string(chars);
		}

		public static _x__xxxxx_____xxxx_x__ __x____xx_xx__xxxx_x___x(_x__xxxxx_____xxxx_x__ source)
		{
			// The initializer reads the source's fields directly after the constructor call. This
			// method therefore needs a non-null source, even though the constructor accepts null.
			return new _x__xxxxx_____xxxx_x__(source)
			{
				__xx______x_x_x_xxx___ = source.__xx______x_x_x_xxx___,
				__xxxxx_x_xxx_x___xxxxx = source.__xxxxx_x_xxx_x___xxxxx,
				____xx__xxx__x____xxx__ = source.____xx__xxx__x____xxx__,
				__x_xxx_xx__xx__xxxxx_x_ = source.__x_xxx_xx__xx__xxxxx_x_,
				_x_x__x_xxxx__xxxxx_x___ = source._x_x__x_xxxx__xxxxx_x___
			};
		}

		public bool _x_x_x_xx_x__x_x__x____ { get; set; }

		public Dictionary<string, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx> ___xx__xx_____xxx_xx___ { get; set; }
	}
}
