/*
 * Registers "NotesTable.MoveCellDown". The availability check reads the current position from the
 * static __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx, looks up a table there and asks
 * _x____xxxxx__x_x_xx__xx_ for four indexes. Execution repeats that lookup and picks one of two
 * methods on target._xx__xxx_x_x_x_xx_x__, depending on the indexes and the table's
 * __xx____x_x__xx___xx_x. The check and the execution therefore read different holders, so both
 * must refer to the same editor.
 */
namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx {
	[_x_x__xxx_x_x_x____x_xxx("NotesTable.MoveCellDown")]
	public class MoveCellDownCommand : ____x___x__xx_xxxxxx_xx {
		public override bool _xx______xx____x___xxxxx (_x_xx_x___x____x___x___ context) {
			// When the base check fails, the method returns before any table or index lookup.
			if (!base._xx______xx____x___xxxxx (context)) {
				return false;
			}
			Ixlerio.belretec._xxx_xxxx_xxx_xx__x_xxxx table = __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx__xx__x_xx__xx_______ (__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx);
			int index1, index2, index3, index4;
			// The current position and a second value from _xx_xxx_x__xx_x__x_x___x go in, and
			// four indexes come out. Only index4 is used here.
			__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._x____xxxxx__x_x_xx__xx_ (__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out index1, out index2, out index3, out index4);
			// index4 + 1 must stay below _x_xxxx_xxxxxx___xxx_x_. With a count of 5, index4 3
			// passes and 4 fails. The -1 test is needed because -1 + 1 = 0 would otherwise pass.
			bool canMove = table != null && (index4 + 1 < table._x_xxxx_xxxxxx___xxx_x_ && index4 != -1);
			int position = __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx;
			// isLast holds when __xx____xx__xxxx__x___x is true for the position but false for the
			// next one.
			bool isLast = __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x (position) && !__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x (position + 1);
			// Either route enables the command: the __xx_xxxx_xxxxxxxx_ flag outside that last
			// case, or a valid index move.
			return (__xx_xxxx_xxxxxxxx_ && !isLast) || canMove;
		}
		public override string ___xxxx_____xxxxxx_xxx__ {
			get {
				return base.___xxxx_____xxxxxx_xxx__ + DecodeString ("³" + "\x91" + "n" + "c" + "g" + "{" + "{", "Ý" + "\x9B" + "`" + "\x18" + "\x8A" + "÷" + "~" + "\x0B" + "u" + "," + "C" + "á" + "Ý");
			}
		}
		public override void _xxxxxxx_xxxx_x___x_____ (__x__xxxxxxx__x_xxx_____ target, bool useContextItem) {
			Ixlerio.belretec._xxx_xxxx_xxx_xx__x_xxxx table = __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx__xx__x_xx__xx_______ (__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx);
			int index1, index2, index3, index4;
			__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._x____xxxxx__x_x_xx__xx_ (__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out index1, out index2, out index3, out index4);
			// The first call is taken only when index2 equals index4 and index3 is two less than
			// __xx____x_x__xx___xx_x. For example, with a count of 6, index3 must be 4.
			if (index2 == index4 && index3 == table.__xx____x_x__xx___xx_x - 2) {
				target._xx__xxx_x_x_x_xx_x__.__x_x___xxxx_x___xx_x__x (target._xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
			} else {
				target._xx__xxx_x_x_x_xx_x__._xx__x_x__xxxxxxx___xx__ (target._xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
			}
		}
		static string DecodeString (string data, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray ();

			for (var i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}
}
