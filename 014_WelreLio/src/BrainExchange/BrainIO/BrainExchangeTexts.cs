/*
 * Holds two display strings, PrimaryText and SecondaryText, which are stored masked. A private
 * DecodeString unmasks them on first use by XOR-ing each character with (sum of key2's first four
 * characters + 7 × index) mod 255.
 */
namespace WelreLio.BrainExchange.BrainIO
{
	public static class BrainExchangeTexts
	{
		private static string DecodeString( string encrypted, string key2 )
		{
		    char key = (char)(key2[0] + key2[1] + key2[2] + key2[3]);
		    
		    char[] source = encrypted.ToCharArray();
		    for (int i = 0; i < source.Length; i++)
		        source[i] = (char)(source[i] ^ (key + i * 7) % 255);
		
		    return new string(source);
		}

		public static readonly string PrimaryText = DecodeString("b_I/5:\u0012)\n\u000E<\u0019\u000FÒåûîÅÁÄÄ\u0090±´§", "/Ì\u0083«ÓÒÊ$\u001Bøí×|\u0005h");
		public static readonly string SecondaryText = DecodeString("YznJ^G}4!+\u001B<\u0014'\u001B\u0017ëô\u00A0áä×", "gÑ\u0016ÀÛu");
	}
}
