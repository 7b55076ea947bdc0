/*
 * Describes a drawing command for a shape of a given kind inside a rectangle. Setup rejects one
 * kind value before storing anything, hands the rectangle's four members to an inherited method,
 * stores the context, area, kind and option, and copies three context values into inherited
 * fields. Draw then passes the kind, the area, the option and one context-derived value scaled by
 * 1/255 to a member of the context.
 */
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____;
using CoreFx.System.Drawing;

namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands
{
	public class _x__xxx__xxxxxx____x_ : _xx__________xx_______x_
	{
		private _______x__x__x_xxxxxxx_ shapeKind;

		private bool drawOption;

		public static int __xxx__xx_x____x_xxx;

		/// <summary>
		/// Backs the bounds override and is publicly settable, so callers can change the reported
		/// bounds after setup.
		/// </summary>
		public _x_xx_x_xx_xxx___x___xx_ _xxx_x_x_xx_x__xx__xxx
		{
			get;
			set;
		}

		public override _x_xx_x_xx_xxx___x___xx_ _x_xxx_xxx___xxxx___x_xx
		{
			get
			{
				return this._xxx_x_x_xx_x__xx__xxx;
			}
		}

		public override void ______xx_x___xx__x_____x()
		{
			_x_______x_xx________._xx_xx_xxxx_xxx_________.__xxxxxx_______x____x__(this);
		}

		public _x__xxx__xxxxxx____x_()
		{
			_x__xxx__xxxxxx____x_.__xxx__xx_x____x_xxx++;
		}

		public void __x____xx_x_x__x_x_xxx_(__x__x_x__x_x____xxx_x context, _______x__x__x_xxxxxxx_ kind, _x_xx_x_xx_xxx___x___xx_ area, bool option)
		{
			// This check runs before any field is assigned, so a rejected kind leaves the command
			// unchanged.
			if (kind.Equals(_______x__x__x_xxxxxxx_.__xxxx__x_x_x_______x__x))
			{
				throw new ArgumentException(DecodeString("", ""));
			}
			this._x__x_x__x___xx_xx__x(DecodeString("a\u007FB\\NXZ(.|\u0001", "h4~÷\u0007]"), area._xx______xx___xxxxx_xx_);
			this._x__x_x__x___xx_xx__x(DecodeString("", "Ä|Z¯\u00847\u0005°½Â"), area._x_x_xx___x_x____x_____);
			this._x__x_x__x___xx_xx__x(DecodeString("", "F'C=Xß/ËQnZaæ;"), area.__x_x_x__xx________);
			this._x__x_x__x___xx_xx__x(DecodeString("YWZ4& 20\u0006D9\u001D\u0016áåà", "NpÐ\u009BÕa\u007FLôÐ3"), area.___x_x_x_xx_xx_x__x___x);
			this._xx_x_x_______x____x_x_ = context;
			this._xxx_x_x_xx_x__xx__xxx = area;
			this._____x__xxxxxxx_x_xxx_ = context._xxx_x__xx_x__x_xx_xx___;
			this.____xx__x_x_xx__x_x__x__ = context.___x___x_x_x__xx__xxxx_;
			this._xxx___xx_x__xxxxxxx___x = context._x_____x_xx__x_xxxxxxx_x;
			this.shapeKind = kind;
			this.drawOption = option;
		}

		public override void _x___xxx__x___x_xxx__x_x()
		{
			// Dividing by 255f maps a 0 to 255 value onto 0 to 1; for example, 51 becomes 0.2 and
			// 255 becomes 1.
			this._xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x._xx_xx_x_xx_xx_xxxx__(this.shapeKind, this._xxx_x_x_xx_x__xx__xxx, this.____xx__x_x_xx__x_x__x__._xxxxxxx_xx_x_xxxxx__ / 255f, this.drawOption);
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
	}
}
