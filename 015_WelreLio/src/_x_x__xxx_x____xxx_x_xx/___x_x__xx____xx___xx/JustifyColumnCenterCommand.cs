/*
 * Registers the command "NotesTable.JustifyColumnCenter", which hands a position and the center
 * value of Ixlerio._x_xx___x_xxxxx__x_x_x_ to ___xxxxxx_xxxxxxx__x__x_ on the target's
 * _xx__xxx_x_x_x_xx_x__. When ____xx_xx_x_x___xxxx__xx is set, it decides the result of
 * _x__x_xx__xx_x__x_xxxxx_, enables the command and can supply the position. When it is null, the
 * base results are used. Both labels append text produced by DecodeString.
 */
namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx {
	[_x_x__xxx_x_x_x____x_xxx("NotesTable.JustifyColumnCenter")]
	public class JustifyColumnCenterCommand : ____x___x__xx_xxxxxx_xx {
		public override string __xxxxxxx__xx___x_x_xx {
			get {
				if (____xx_xx_x_x___xxxx__xx == null) {
					return base.__xxxxxxx__xx___x_x_xx;
				}
				// The suffix is added only on this non-null path. The null branch above returns
				// the base text unchanged.
				return base.__xxxxxxx__xx___x_x_xx + DecodeString ("v" + "R" + "," + "-" + "9" + "9" + "9", "2" + "\x8F" + "\x99" + "Ø" + "ã");
			}
		}
		public override string ___xxxx_____xxxxxx_xxx__ {
			get {
				return base.___xxxx_____xxxxxx_xxx__ + DecodeString ("" + "" + "" + "" + "" + "" + "" + "" + "5" + "" + "", "*" + "Ý" + "\x91" + "?" + "¥" + "Ô" + "H" + "\x7F" + "\x0B" + "k" + "À" + "-" + "l" + "\x9C" + "\"" + "¾");
			}
		}
		public override bool _x__x_xx__xx_x__x_xxxxx_ (_x_xx_x___x____x___x___ context) {
			if (____xx_xx_x_x___xxxx__xx != null) {
				return ____xx_xx_x_x___xxxx__xx.__xxx_x_x_xx_xx_x__xxxx;
			}
			return base._x__x_xx__xx_x__x_xxxxx_ (context);
		}
		public override bool _xx______xx____x___xxxxx (_x_xx_x___x____x___x___ context) {
			// && binds tighter than ||, so a non-null ____xx_xx_x_x___xxxx__xx enables the command
			// whatever the base says. Otherwise the base check and __xx_xxxx_xxxxxxxx_ must both
			// be true.
			return ____xx_xx_x_x___xxxx__xx != null || base._xx______xx____x___xxxxx (context) && __xx_xxxx_xxxxxxxx_;
		}
		public override void _xxxxxxx_xxxx_x___x_____ (__x__xxxxxxx__x_xxx_____ target, bool useContextItem) {
			Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition item = target._xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_;
			// The target's own position is replaced only when the caller asks for it and the
			// source object exists, so passing false always acts on the target's position.
			if (useContextItem && ____xx_xx_x_x___xxxx__xx != null) {
				item = ____xx_xx_x_x___xxxx__xx._x__x__x__xxx___x_x_xxx_;
			}
			target._xx__xxx_x_x_x_xx_x__.___xxxxxx_xxxxxxx__x__x_(item, Ixlerio._x_xx___x_xxxxx__x_x_x_.center);
		}
		static string DecodeString (string data, string key) {
			// Only the first four key characters form the seed, and later key characters have no
			// effect. The int sum is truncated to 16 bits by the cast to char.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray ();

			for (var i = 0; i < chars.Length; i++) {
				// % binds before ^, so each character is XORed with (seed + 7i) mod 255. For
				// example, seed 100 at i = 2 gives mask 114. The mask stays below 255, so only the
				// low eight bits change, and running the same key over the output restores the
				// input.
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}
}
