/*
 * Models a link as a kind plus string values, built from a kind and objects or parsed from text
 * that starts with a fixed prefix. ToString writes the prefix, the kind name, a separator and the
 * joined values. The parsing constructor splits on '/'. The Attachment and CalendarEvent checks
 * gate the Guid getters, which read the first value.
 */
using _x__x__x_x___x__x_xxx_x = WelreLio.Client.Linking.ItemLinkType; // the link kind under this copy's name
using System;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x {
	public class ____x_x_xxx_xx_x_xx__x__ {
		public static readonly string __x_xx_x_x__x__xx__x_xx = Decode(@"", "\u0086iÜÑ÷\u0010p");
		public readonly _x__x__x_x___x__x_xxx_x _x___xx_xxxx_xxxx__x_x_;
		public readonly string[] _xx_x_x__x__x___xxx_x__x;

		/// <summary>
		/// Keeps each value's ToString text; a null value throws, and any text containing the
		/// decoded marker aborts construction.
		/// </summary>
		public ____x_x_xxx_xx_x_xx__x__(_x__x__x_x___x__x_xxx_x kind, params object[] values) {
			this._x___xx_xxxx_xxxx__x_x_ = kind;
			this._xx_x_x__x__x___xxx_x__x = new String[values.Length];
			for (var i = 0; i < values.Length; i++) {
				this._xx_x_x__x__x___xxx_x__x[i] = values[i].ToString();
				if (this._xx_x_x__x__x___xxx_x__x[i].Contains(Decode("ð", "¢¶µÐ4Ù\u008A3¡5"))) {
					throw new Exception(Decode("\u009D*l3sO\u0008N\u0016M%934\u0005\u0013\u000B\u0007\\êù±öðÒ\u008DÇÎ²¹¿¥ª\u0080\u0088Ó\u0098{)^xj@_fS\r!!=", "éÒ\u00A0\u00A0æ!\u0080u\u008D"));
				}
			}
		}

		public ____x_x_xxx_xx_x_xx__x__(String text) {
			if (!text.StartsWith(__x_xx_x_x__x__xx__x_xx)) {
				throw new Exception(Decode("HfywqMO\u0012I2(::?\u000C\u0006", @""));
			}
			// Drops five characters; of the remaining '/'-separated pieces the first is the kind
			// and the rest are the values, so "Attachment/a/b" gives Attachment with a and b.
			text = text.Substring(5);
			var parts = text.Split(new Char[] { '/' });
			// An unparsable name leaves the kind at the enum default rather than throwing.
			Enum.TryParse( parts[0],out this._x___xx_xxxx_xxxx__x_x_);
			this._xx_x_x__x__x___xxx_x__x = new String[parts.Length - 1];
			for (var i = 0; i < this._xx_x_x__x__x___xxx_x__x.Length; i++) {
				this._xx_x_x__x__x___xxx_x__x[i] = parts[i + 1];
			}
		}

		public bool _x__x____xxx_xxx__xxxx {
			get { return this._x___xx_xxxx_xxxx__x_x_ == _x__x__x_x___x__x_xxx_x.Attachment; }
		}

		public Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition _x_x_xx____xx_xxxx {
			get;
			set;
		}

		public bool ___x__xxx______xx___x {
			get { return this._x___xx_xxxx_xxxx__x_x_ == _x__x__x_x___x__x_xxx_x.CalendarEvent; }
		}

		/// <summary>
		/// Null unless the kind is Attachment; otherwise throws when there are no values or the
		/// first is not GUID text.
		/// </summary>
		public Guid? __x_x_x__x____xxxx_x_xx {
			get {
				if (!this._x__x____xxx_xxx__xxxx) {
					return null;
				}
				return new Guid(this._xx_x_x__x__x___xxx_x__x[0]);
			}
		}

		public Guid? _x_x_x___x___xx_xxx_ {
			get {
				if (!this.___x__xxx______xx___x) {
					return null;
				}
				return new Guid(this._xx_x_x__x__x___xxx_x__x[0]);
			}
		}

		public override String ToString() {
			return __x_xx_x_x__x__xx__x_xx + this._x___xx_xxxx_xxxx__x_x_.ToString() + Decode("\u000B", "ÄCOÌBíjP") +
			       String.Join(Decode("\u0012", "ª¹hpQ\u008FÅ\u008C"), this._xx_x_x__x__x___xxx_x__x);
		}

		/// <summary>
		/// XORs character i with (seed + 7i) mod 255, seed being the sum of the key's first four
		/// characters; seed 400 gives mask 159 at index 2.
		/// </summary>
		static String Decode(String input, String key) {
			var seed =
				(Char) (key[0] + key[1] + key[2] +
				        key[3]);
			var chars = input.ToCharArray();
			for (var i = 0;
				i < chars.Length;
				i++) {
				chars[i] = (Char) (chars[i] ^
				                                                       (seed + i * 7) %
				                                                       255);
			}

			return new String(chars);
		}
	}
}
