/*
 * Holds exchange format constants: a format version, numeric defaults, and strings, a Guid and an
 * Encoding. The strings, Guid and Encoding are each computed once from encoded literals by the
 * private Decode while the type initializes. Static readonly fields initialize in declaration
 * order, before any member of the class is first read.
 */
using System;
using System.Text;

namespace WelreLio.DataExchange.Sync
{
	public static class DataExchangeConstants
	{
		public const int CurrentFormatVersion = 5;

		public const int DefaultHistoryLength = 12;

		public const int DefaultBatchSize = 100;

		public static readonly string Name01 = DataExchangeConstants.Decode("ÙàÿÓ\u0086ËÔ", "");

		public static readonly string Name02 = DataExchangeConstants.Decode("\r$<\r\u0005\\\u001Dâ", "ú!¹y\u0001\u001A¿");

		public static readonly string Name03 = DataExchangeConstants.Decode("", "è\u0081\u0003äÔ÷#");

		public static readonly string Name04 = DataExchangeConstants.Decode("", "oó\u0099ãd");

		public static readonly string Name05 = DataExchangeConstants.Decode("", "*îA\u0085");

		public static readonly string Name06 = DataExchangeConstants.Decode("\u0097\u0089qmprLMABNj!!6\u000E", "5/¥ì");

		public static readonly string Name07 = DataExchangeConstants.Decode("\u0080\u0094nhblpHHG\u0015(:?9", "Ë¬\u0018d£\u0081");

		public static readonly string Version1FileName3 = DataExchangeConstants.Decode("ytF@V^]$8:5\u000F\u0004\0\u0011\u000EªááöÎ", "\u0094Õ*\u007FÉ");

		public static readonly string Version1FileName2 = DataExchangeConstants.Decode("ÿÖÊÛ×µ´«§¯Í\u0080\u0082\u0097n", "");

		public static readonly string Version1FileName1 = DataExchangeConstants.Decode("^%'77\u0004\u0006\u001C\u0010\næäåë±ÌÞÛÕ", "0¾D\n5");

		public static readonly string Name08 = DataExchangeConstants.Decode("\u0003\u0012\nñåýýÒ\u0086ÅÅÒª", "");

		public static readonly string Name09 = DataExchangeConstants.Decode("=\0\t\u0014\u000B\u000C¨ççôÌ", "IS´\u000B\u008D\u0018æþ9\u001DI¨MØöGöC");

		public static readonly string Name10 = DataExchangeConstants.Decode("", "");

		public static readonly string Version5FileName1 = DataExchangeConstants.Decode("óõÆÆÕÜÚ\u00A0¤º²\u0096\u0080\u009F\u0099\u008D(ggtL", "");

		public static readonly string Version5FileName2 = DataExchangeConstants.Decode("\r\u001B\u001Cìãçûï×ËßÛÚµã¾¨\u008D\u0087", "y\u0002\u001EÑwØõ0âN");

		/// <summary>
		/// Guid.Parse throws FormatException if the decoded text is not a valid Guid. That would
		/// surface as a TypeInitializationException on first use of the class.
		/// </summary>
		public static readonly Guid DefaultId = Guid.Parse(DataExchangeConstants.Decode("»¢©\u0090\u0097\u009E\u0085\u008CîúáèïËÝÄË3'!(/\u0016\0\u0004\u000Bry`gnU\\CJ²", ""));

		public static readonly bool DefaultFlag = false;

		/// <summary>
		/// The replacement fallbacks make encoding and decoding substitute the given decoded
		/// strings for characters the code page cannot map, instead of throwing.
		/// </summary>
		public static readonly Encoding FileEncoding = Encoding.GetEncoding(DataExchangeConstants.Decode("·½¶ÚÆ", "U\u001FÆ§\u0002\"3"), new EncoderReplacementFallback(DataExchangeConstants.Decode("ê", "ó\u0018\u0011¸u6«Ô\n¸Ù\u0019¶")), new DecoderReplacementFallback(DataExchangeConstants.Decode("÷", "Q§xW×\u000C§v")));

		private static string Decode(string value, string key)
		{
			// XORs each character with (sum of the first four key characters + 7 × index) mod 255.
			// The key therefore needs at least four characters, and only the low eight bits of
			// each character change.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
