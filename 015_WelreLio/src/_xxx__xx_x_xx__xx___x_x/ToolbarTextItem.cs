/*
 * A toolbar command button that makes its inner widget sensitive, removes its side margins, and
 * overrides a string property to return a decoded constant.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class ToolbarTextItem : CommandToolbarButton
	{
		public ToolbarTextItem(__x_x___xxxxx__x__xx_x owner)
			: base(owner)
		{
			_x__x__xx_x____x_xxxx_x.Sensitive = true;
			_x__x__xx_x____x_xxxx_x.MarginLeft = 0.0;
			_x__x__xx_x____x_xxxx_x.MarginRight = 0.0;
		}

		protected override string _xx__xx__xx_xxxxxx__xxxx
		{
			get
			{
				return DecodeString("7ïóëæ", "~Ë\u00ad\u0081P¡kp]");
			}
		}

		/// <summary>
		/// Uses the same XOR scheme as NotesPopup, where only the key's first four characters
		/// affect the result.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
