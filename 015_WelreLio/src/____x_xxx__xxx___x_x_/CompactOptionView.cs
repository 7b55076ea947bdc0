/*
 * Subclass whose constructor passes the owner to its base and makes an inherited member sensitive
 * with zero left and right margins; its overridden string property is XOR-decoded from a literal
 * on each read.
 */
using Ixlerio.Language;
using WelreLio.__xxxxxxx_____xx_x___xxx;
using WelreLio.__xxxxxxxx_____x_x_x__x;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class CompactOptionView : __x__x____x___x_x__x_x__
	{
		public CompactOptionView(__x_xxx__x_x_x__x_x_x__x owner) : base(owner)
		{
			_xxxxxxx_xx____xxx_.Sensitive = true;
			_xxxxxxx_xx____xxx_.MarginLeft = 0.0;
			_xxxxxxx_xx____xxx_.MarginRight = 0.0;
		}

		protected override string _xxxx_xxx__xx_xx_x_xx_x_
		{
			get
			{
				return DecodeString("ÉááùÐ", "R^ßö\u0003z:\u008D");
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] +
			                   key[1] +
			                   key[2] +
			                   key[3]);
			char[] chars = encoded.ToCharArray();
			// % binds tighter than ^, so char i is XORed with (seed + 7i) mod 255; a seed of 300
			// gives masks 45, 52, 59.
			for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
