/*
 * Defines a command whose visibility comes from one flag on a member, and which is enabled only
 * when it is visible and two further flags allow it. Its two text properties are rebuilt at each
 * read by XOR-decoding embedded literals, with a flag choosing between two texts. Running it
 * either acts on a ready target or falls back to a window-manager call.
 */
namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Edit.PasteAlternate")]
	public class _xx__xx___xx_x______x_x : _xx__x____xx____xxxxxx
	{
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			// A null member makes the command hidden rather than throwing.
			if (_x__x_xx__x_____x_x_xxx == null)
			{
				return false;
			}
			return _x__x_xx__x_____x_x_xxx.__xxx____x_x___x_x___x_;
		}
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			// Enablement implies visibility, because the visibility check runs first and
			// short-circuits.
			return _x__xx__x_x__xxx__xxxxxx(context) && _x____x____x_x_x__xx_x__ && !_x_xxx_____xx___xx__xx._x_x__x_xxxx__xx_xx___x;
		}
		public override string _x_xxxx_x___x_x____x_xx
		{
			get
			{
				return DecodeString("\u0083\u00a8\u00a3\u00b8\u00bd\u008d\u008eß½dnz;LBYE]~*91)\f\b\u0004\u0012", "|À`#\\^Ã");
			}
		}
		public override string _x___x_xx___x___xx_xxxx
		{
			get
			{
				if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx___x__x_xx_x_x_xxxx_x)
				{
					return DecodeString("=êáþûÏÌ\u0081óÙ\u00ad¿ü\u0089\u0081\u0094\u009a\u0090«m\u007fz_OUCTH7#??", "");
				}
				return DecodeString("»ojctrG\u0004t\\V2c\u0004:\u0011\u001d\u0015 \u0017ñäüïÕîÀÄÐ¥¿¦°\u008e\u0080", "iIUðvû\u0080");
			}
		}
		protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
		{
			_x____xxxxx__xxx____xxx target = _x_x_xx_____xxxx_xxx__x;
			// A null target or a false flag falls through to the window manager, and the return
			// keeps both calls from running.
			if (target != null && target._x_xxxx_x_xxxxxx_xx_xxxx)
			{
				target.__x_x__x____x_x_xxxxxx_();
				return;
			}
			___x__x___xxx__xxxx_____.WindowManager._xx_x_x__xxx__x_xx__();
		}
		private static string DecodeString(string encoded, string key)
		{
			// The seed is the char sum of the key's first four characters, so the key needs at
			// least four; the cast wraps the sum modulo 65536.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255; for
				// example, seed 100 at i = 2 gives mask 114.
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
