/*
 * Holds the exchange format's constants and a set of strings that are stored masked and are
 * unmasked by DecodeString when the class is first used. The Version0FileName and Version4FileName
 * values name empty files that BrainExchangeManifest.CreateMissingLegacyFiles creates for
 * manifests whose ExchangeFormatVersion is below 1 or below 5. Any exception thrown in these
 * initializers surfaces as a TypeInitializationException on first use of the class.
 */
using System;
using System.Text;

namespace WelreLio.BrainExchange.BrainIO
{
	public static class BrainExchangeConstants
	{
		public const int CurrentExchangeFormatVersion = 5;
		public const int DefaultLimit = 12;
		public const int MaximumLimit = 100;

		/// <summary>
		/// Unmasks by XOR-ing each character with a mask derived from key2. Because XOR undoes
		/// itself, the same call with the same key2 also masks. Only the first four characters of
		/// key2 are read.
		/// </summary>
		private static string DecodeString( string encrypted, string key2 )
		{
		    // The four characters add up as ints and are cast back to char, which wraps modulo
		    // 65536; for 'a','b','c','d' the key is 97+98+99+100 = 394.
		    char key = (char)(key2[0] + key2[1] + key2[2] + key2[3]);
		    
		    char[] source = encrypted.ToCharArray();
		    // Since % binds tighter than ^, each mask is (key + 7 × index) mod 255, in the range 0
		    // to 254. With key 394, index 0 gets 139 and index 1 gets 146, and the output keeps
		    // the input's length.
		    for (int i = 0; i < source.Length; i++)
		        source[i] = (char)(source[i] ^ (key + i * 7) % 255);
		
		    return new string(source);
		}

		public static readonly bool IsDiagnosticModeEnabled = false;
		public static readonly string ExchangeText1 = DecodeString("T{jd3@I", "lúAX~");
		public static readonly string ExchangeText2 = DecodeString("ü·\u00ADº´Ï\u008C\u008D", "CáÝ»Èy¡\u008EÒc");
		public static readonly string ExchangeText3 = DecodeString("ÃÐÈ¢ä»«°\u0088", ".\u000F¸¸e§¿!");
		public static readonly string ExchangeText4 = DecodeString("", "òD\u009E\u000Eí¯÷GèVt");
		public static readonly string ExchangeText5 = DecodeString("yuMAB\u0016U5\":", "");
		public static readonly string ExchangeText6 = DecodeString("", "");
		public static readonly string ExchangeText7 = DecodeString("", "Â9\u0082@C\u0083\u000B\n¬m.");
		public static readonly string Version0FileName3 = DecodeString("", "{ÀÙË0Q\u008D>é");
		public static readonly string Version0FileName2 = DecodeString("", "\u008CE[·\u0084ò^Z²Ñ");
		public static readonly string Version0FileName1 = DecodeString("ùÀÄÊØÙ¥¹·¯\u0085\u0089\u009A\u0086Ònx}w", "Ñh\u0096É\u00A0þ\u0089è");
		public static readonly string ExchangeText8 = DecodeString("", "\u0011\u0091n¶Úç¬");
		public static readonly string ExchangeText9 = DecodeString("\u0098bkjen\nAAV.", "\u008DÆáÃ¡\u0017Ï::");
		public static readonly string ExchangeText10 = DecodeString("", "xuÛ{\u000F5¶\u00A0øóE");
		public static readonly string Version4FileName1 = DecodeString("ß©¢¢±¸\u0086\u008C\u0098\u0096isgzrP\u0004[KP(", "");
		public static readonly string Version4FileName2 = DecodeString("K]^.-99-\u0011\r\u001D\u0019äû¡üîËÅ", "ÛK\u001AëÕx\u000C½/");
		public static readonly Guid ExchangeId = Guid.Parse(DecodeString("", "\u0089\u0014î´"));
		/// <summary>
		/// The replacement fallbacks make this encoding substitute fixed strings for characters it
		/// cannot map, in both directions, instead of throwing.
		/// </summary>
		public static readonly Encoding LegacyTextEncoding = Encoding.GetEncoding(DecodeString("Èðí\u009F\u0081", "0¨A\u0083å©\u00951`°m\u001BÏA:"), new EncoderReplacementFallback(DecodeString("Â", "~Q\u001B\u0013ã\u000Cpak-]\u0090$[Ä\u007F")), new DecoderReplacementFallback(DecodeString("D", "\u0014[&åc\u0001Ã8")));
	}
}
