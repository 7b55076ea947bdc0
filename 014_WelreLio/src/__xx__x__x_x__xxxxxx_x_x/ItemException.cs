/*
 * An exception that carries the name and numeric id of the item it concerns.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
	public class ItemException : System.Exception {
		public readonly string ItemName;
		public readonly long ItemId;
		/// <summary>
		/// The message is three decoded fragments with the item name and the id between them. The
		/// fields keep the raw values so handlers need not parse the message.
		/// </summary>
		public ItemException(string itemName, long itemId) : base(Decrypt("Âüî\u0081ÍÁÙÈ££òª\u0090\u0086\u008D\u0090Üe}spLFLYYc+%b\u007F","") + itemName + Decrypt("w@","²Ü·\u0012\u0017") + $"{itemId}" + Decrypt("Î\u0097\u0085pna9NBKQY'd","É[\u001B®\u008E")) {
			this.ItemName = itemName;
			this.ItemId = itemId;
		}
		private static string Decrypt(string text, string key) { char seed = (char)(key[0]+key[1]+key[2]+key[3]);char[] chars = text.ToCharArray();for (int x = 0; x < chars.Length; x++) { chars[x] = (char)(chars[x] ^ (seed + x * 7) % 255); }return new string(chars);
		}
	}
}
