/*
 * Wraps one string made of a head, a marker and a list of key=value pairs. The constructor stores
 * the string and parses the pairs into Attributes once. After that, the getters read only the
 * dictionary. Each setter edits the dictionary and calls Rebuild, which writes the stored string
 * again from the head and the current pairs, so the two stay in step. Literals are decoded with
 * the same XOR scheme as DecodeText.
 */
using System; using System.Collections.Generic; using System.Text; namespace Ixlerio._x__xx__x_xxxxx_xx______ { public class _x__x_______x_xxxxx_x {
		/// <summary>
		/// Returns the text before the first match of the decoded marker, or the whole text when
		/// there is no match. Rebuild reads it before replacing the text.
		/// </summary>
		public string ___x_x_x_xxxxxx_xxxx__ { get { var index = _x_x___xxxx___xx_xx__x__.IndexOf(DecodeText("ÊÔ", "àD2\u0092\u0091")); if(index == -1) return _x_x___xxxx___xx_xx__x__; return _x_x___xxxx___xx_xx__x__.Remove(index); } }
		private Dictionary<string, string> Attributes { get; set; }
		/// <summary>
		/// Returns an empty map when the marker is missing. Otherwise it takes the text two
		/// characters after the marker and drops one trailing terminator if present. It then splits
		/// on ';' and '=', skipping any pair that does not split into exactly two parts:
		/// "a=1;b;c=2=3" yields only a. A repeated key makes Add throw.
		/// </summary>
		private Dictionary<string, string> ParseAttributes() { var result = new Dictionary<string, string>(); var start = _x_x___xxxx___xx_xx__x__.IndexOf(DecodeText(" .", "0\n\u0080H\rÜ\u0013û")); if(start == -1) return result; var body = _x_x___xxxx___xx_xx__x__.Substring(start + 2); if(body.EndsWith(DecodeText("¤", "ÑB0+õ+ö"))) body = body.Remove(body.Length - 1); foreach(var pair in body.Split(';')) { var parts = pair.Split('='); if(parts.Length == 2) result.Add(parts[0], parts[1]); } return result; }
		/// <summary>
		/// Missing keys read as null. Setting null removes the key, and any other value adds or
		/// overwrites it. Rebuild runs on every set path.
		/// </summary>
		public string ___x_xxxx____xx_xx_____ { get { if(Attributes.ContainsKey(DecodeText("õ×ÍÝÚÜ½", ""))) return Attributes[DecodeText("", "")]; return null; } set { if(value == null) { if(Attributes.ContainsKey(DecodeText("Õ·\u00AD½º¼\u009D", ""))) Attributes.Remove(DecodeText("", "¢Ys\u0002uu2Èi"));} else if(!Attributes.ContainsKey(DecodeText("ruqw{", "Gþ8Q"))) Attributes.Add(DecodeText("þîúÔÁÕÂ", "þ¹ûÜÕ"), value ?? ""); else Attributes[DecodeText("", ";\u0019\u0089ëD&")] = value ?? "";
		Rebuild(); } }
		/// <summary>
		/// The getter strips one trailing suffix character before int.TryParse, so a stored "12"
		/// plus suffix reads as 12. A value that does not parse reads as null.
		/// </summary>
		public int? _____xxx__xxxx___xxx__xx { get { if(Attributes.ContainsKey(DecodeText("×ÎÊÁÔ", "\u009F\u0014K¡ü»"))) { var text = Attributes[DecodeText("6!+\"5", "ÇÞø¡N\u0017P\u0084Ã½ ´&")]; 
			if(text.EndsWith(DecodeText("\u0099", ""))) text = text.Remove(text.Length - 1); if(int.TryParse(text, out int number)) return number; } return null; }
			// Stores the number followed by a decoded suffix, so the getter can strip it again.
			set { if(value == null) { if(Attributes.ContainsKey(DecodeText("AT ?:", "U\u0084Õ\u0086Küå"))) Attributes.Remove(DecodeText("\u008Cjnep", "`÷i:"));} else if(!Attributes.ContainsKey(DecodeText("VAKBU", "y¯e\u0092\u008C\u000C¹ëÊ"))) Attributes.Add(DecodeText("\u0004\u0013åüç", "°&æµ³¨\u000B\u0018¸Y"), string.Format("{0}", value) + DecodeText("\u009B", "Ò5Ö\r\n")); 
			else Attributes[DecodeText("TCULW", "")] = string.Format("{0}", value) + DecodeText("\u0092", "Ô7´\"\u009D·àÇq.S=\u0014ú"); Rebuild(); } }
		/// <summary>
		/// Same read and write pattern as the previous number property, under its own key.
		/// </summary>
		public int? __xxxx_x__x__x_xx_xx_x_ { get { if(Attributes.ContainsKey(DecodeText("\u0083\u009B~y9sG@W_J", "Á\u000FÖP}\u000BÎ¯R\u00A0"))) { var text = Attributes[DecodeText("\u0013\u000B\r\u0008®âôñøÎÙ", "ò¢Á¯")]; if(text.EndsWith(DecodeText("(", "JÔ\u0092¦U_â"))) text = text.Remove(text.Length - 1); if(int.TryParse(text, out int number)) return number; } return null; }
			set { if(value == null) { if(Attributes.ContainsKey(DecodeText("umwb0LN[^(3", "q·\u0005Ò\u0087¼þð"))) Attributes.Remove(DecodeText("gÄÁÚÝõý¾ÓüÜ~{", "·PÒü3òsÓ9"));} else if(!Attributes.ContainsKey(DecodeText("c{]X\u001ER$!(>)", "Þ]\\~\u0010²ßô|×\u0095\"\u0086'Ö"))) Attributes.Add(DecodeText("ÑÉËÎì\u00A0ª¿º\u008C\u009F", "\u0006Ç£4BÚì"), string.Format("{0}", value) + DecodeText("Ê", "°\u009BB,\u0097è")); 
			else Attributes[DecodeText("WOIL\u0012.(=<\n\u001D", "#Ón½")] = string.Format("{0}", value) + DecodeText("\u0083", "¿1<Æ)\u0004w"); Rebuild(); } }
		/// <summary>
		/// Writes the head, a decoded separator, then each pair as key, a decoded character and
		/// value, separated by a decoded delimiter, and a closing string. Pairs follow the
		/// dictionary's enumeration order.
		/// </summary>
		private void Rebuild() {
			var builder = new StringBuilder();
			builder.Append(___x_x_x_xxxxxx_xxxx__ + DecodeText("\u0016\u0018", "")); var isFirst = true;
			foreach(var attribute in Attributes) { if(!isFirst) builder.Append(DecodeText("¶", "<Ã\u0088\u0005Ê5ø¼^")); builder.Append(attribute.Key + DecodeText("i", "9ÉÑ\u007F") + attribute.Value);
			isFirst = false;} builder.Append(DecodeText("=", "m>®¾åò\u0008nø")); _x_x___xxxx___xx_xx__x__ = builder.ToString(); }
		/// <summary>
		/// Set only by the constructor and Rebuild.
		/// </summary>
		public string _x_x___xxxx___xx_xx__x__ { get; private set; }
		#region 实例化
        /// <summary>
        /// The input string is kept as given and parsed once; a null input fails at the first
        /// IndexOf.
        /// </summary>
        public _x__x_______x_xxxxx_x(string _xxx___xx_xxxxx_xx__x_x) {
			_x_x___xxxx___xx_xx__x__ = _xxx___xx_xxxxx_xx__x_x;
			Attributes = ParseAttributes();
		}
		#endregion
		/// <summary>
		/// Same XOR scheme: the seed is the sum of the key's first four characters, and each
		/// character is XORed with (seed + index * 7) % 255.
		/// </summary>
		private static string DecodeText(string text, string key) {
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++){chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));}
				return new string(chars);}
	}
}
