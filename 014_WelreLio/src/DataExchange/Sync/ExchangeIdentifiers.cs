/*
 * Exposes two identifier strings, each computed once at type initialization by XORing an encoded
 * literal with a key-derived mask in Decode.
 */
namespace WelreLio.DataExchange.Sync
{
	public static class ExchangeIdentifiers
	{
		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		public static readonly string Primary = ExchangeIdentifiers.Decode("", "ÂðbÄ\u001E¾");

		public static readonly string Secondary = ExchangeIdentifiers.Decode("\u00A0\u009D\u0087\u0091tySnKM}VN\t%=1\u0012F\u001B\u000E\t", "¸:\u001EØj¬\u009Dþ~");
	}
}
