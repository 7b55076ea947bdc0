/*
 * Holds the relative catalog paths, each produced once by Decode when the class is first used.
 * CatalogSearch.LoadAsync appends the Set paths to ServerSettings.BaseUrl to form download
 * addresses.
 */
namespace Ixlerio.Catalogs
{
	public class CatalogPaths
	{
		private static string Decode(string data, string key)
		{
			// The mask base is the sum of the first four key characters, so the key must have at
			// least four characters.
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Each character is XORed with (base + 7*i) mod 255, so the mask changes with
				// position; a key "ABCD" gives base 266, mask 11 at position 0 and 18 at position
				// 1.
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		public CatalogPaths()
		{
		}

		public static readonly string MiscPath1 = CatalogPaths.Decode("\u0019\u0015 /?+:¨ùìï", " »¸ÀüÇÖíóÜ\u009Ah");

		public static readonly string MiscPath2 = CatalogPaths.Decode("", "ý×«\u0010¹_o*L÷äï");

		public static readonly string MiscPath3 = CatalogPaths.Decode("¨©§»FHDV0UN", "K]\u0012+®ý");

		public static readonly string Set2Path = CatalogPaths.Decode("", "YÏ\u0090\u009B\u000C\u0085È0¦Év(´");

		public static readonly string Set1Path = CatalogPaths.Decode("", "³¼qdèXà");

		public static readonly string Set3Path = CatalogPaths.Decode("\u00108<\t\u000E\u0001&ôõëûøÊÄÖ\u0096Ë¾¹", "\u009D²}\u0081~gÛ");

		public static readonly string Set4Path = CatalogPaths.Decode("ÐøüÉÎÁæ¤¦º°ò\u0097\u0092\u0085", "vA\u000EÉÛv\u0003&\u000BF~");

		public static readonly string Set5Path = CatalogPaths.Decode("", "t@¢n§>`XX\u0093Ã\u0097+");

		public static readonly string MiscPath4 = CatalogPaths.Decode("oBGATZh9 =", "ÈþJ\ná%ª\u0081úö\u0090`");
	}
}
