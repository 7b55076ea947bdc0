/*
 * Holds shared strings and numeric limits. Every string is produced while the type initializes,
 * using a private Decode that XORs each character with a mask derived from the key. BrainConstants
 * also exposes a Guid parsed from a Decode result and a text Encoding looked up by name with
 * replacement fallbacks. If any initializer throws, the first use of that class fails with
 * TypeInitializationException.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx {
	using System;
	using System.Linq;
	using System.Text;

	public static class StaticStrings {
		private static String Decode(String value, String key) {
			// The sum of the four key characters wraps when it is cast to Char. The mask (seed +
			// index × 7) % 255 keeps each XOR value within 0..254.
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			return new String(value.ToCharArray().Select((character, index) => (Char)(character ^ ((seed + (index * 7)) % 255))).ToArray());
		}

		public static readonly String PrimaryValue = Decode(String.Empty, "®ØK\u0001þ");
		public static readonly String SecondaryValue = Decode("{T0(<!\u001B\u0016\u0003\u00155\u001EöÁýõÉÚ\u009EÃÆ±", "ñ; ä\u000B \u0091¬Øø");
	}

	public static class BrainConstants {
		public const Int32 SmallLimit = 5;
		public const Int32 MediumLimit = 12;
		public const Int32 LargeLimit = 100;

		private static String Decode(String value, String key) {
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			return new String(value.ToCharArray().Select((character, index) => (Char)(character ^ ((seed + (index * 7)) % 255))).ToArray());
		}

		public static readonly Boolean DefaultFlag = false;
		public static readonly String EmptyText = String.Empty;
		public static readonly String TextA = Decode("mD\\-%|=\u0002", "js×y}\nN");
		public static readonly String TextB = Decode("INFXn-=:2", "ð.\u001DçùH\rXêG");
		public static readonly String TextC = Decode("Í¨¨»²´\u0097\u0099ß\u0092sh`", "9dKÐè½W\u009A]Aµ");
		public static readonly String TextD = Decode(String.Empty, "äõDÊÏ\u00124¦");
		public static readonly String TextE = Decode("üÐßÓÚ¨ª«»¨\u0090Ä\u009B\u008Boi", "H¤6z\"ì");
		public static readonly String TextF = Decode(String.Empty, "¤\u009B\u0010x®(G;`Äo");
		public static readonly String LegacyFileC = Decode("g~|v@DWZ6 ?92\n\u000B\0Tëûàø", "@]ï|{¢Ø\u0093w.¬{Ó");
		public static readonly String LegacyFileB = Decode(String.Empty, "\u000B\u009AGîò\n·");
		public static readonly String LegacyFileA = Decode("X#%59:\u0004\u001E\u0016\u000Cäæûå³ÎØÝ×", "`´ô1ð");
		public static readonly String TextG = Decode(String.Empty, String.Empty);
		public static readonly String TextH = Decode(String.Empty, "mÎV9û");
		public static readonly String TextI = Decode("\"!1\u0005\u001D\u001B\u0012ìýã¹ôÖÃÝ", "UÄvÀhH.\u001E");
		public static readonly String Version5FileA = Decode(String.Empty, "Vr\u001E\u0090þÝ");
		public static readonly String Version5FileB = Decode("40\u0005\u000B\n\u001C\u0012ðþðöüÃÞ\u009AÑ±¦¾", String.Empty);

		public static readonly Guid DefaultId = Guid.Parse(Decode(String.Empty, String.Empty));
		/// <summary>
		/// GetEncoding throws if the named encoding is not available. On .NET Core, code-page
		/// encodings beyond the built-in ones need a registered provider. With these fallbacks,
		/// encoding turns any character it cannot represent into "ℵ", and decoding turns invalid
		/// bytes into a Decode result instead of throwing.
		/// </summary>
		public static readonly Encoding TextEncoding = Encoding.GetEncoding(
			Decode("è\u0090\u008Dÿá", "\n\u009FÞ5À]o"),
			new EncoderReplacementFallback("ℵ"),
			new DecoderReplacementFallback(Decode(")", "}]rÈ\u0017-3b»\u007F"))
		);
	}
}
