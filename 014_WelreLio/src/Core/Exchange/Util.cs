using System;
using System.Text;

namespace WelreLio.Core.Exchange;

public static class ExchangeNames
{
	private static string Decode(string text, string key)
	{
		if (key.Length < 4) return text;
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)((array[i] ^ ((c + i * 7) % 255)));
		}
		return new string(array);
	}

	public static readonly string ArchiveName = Decode("\u0016\u000B\u001D\u001B\töÎåþúèÍÃî©§º±µ\u0090\u0098Ü\u008Dy|", "zF*t\u0085\u001B×\u0098¤+I");

	public static readonly string ArchivePattern = Decode("§\u0098\u008Ckyf^UNJx]3\u0006864\u0015C\0\u0003ö", "\u0089¡Ûç");
}
public static class ExchangeConstants
{
	public const int CurrentFormatVersion = 5;

	public const int MaxHistoryCount = 12;

	public const int BatchSize = 100;

	public static readonly bool IsDebugMode = false;

	public static readonly string ExchangeFolderName = Decode("S~qi\u000CMR", "Á¹ú\u008FOâ¿¨\u0088");

	public static readonly string StatusFileName = Decode("Sj~OC\u001A_ ", "");

	public static readonly string ManifestFileName = Decode("", "\u0099ºþ÷¨ôÕK5ù\u0017»{Ë\u0088©u\u0013");

	public static readonly string PackageExtension = Decode(";>2\u0011\u000C\u001A\ró©äæóÍ", "Y\u0086§Ç\u0007#");

	public static readonly string AttachmentsFolderName = Decode("n`~|m\u000BF@U/", "þ\u0088¸Á»b¡");

	public static readonly string LockFileName = Decode("", "yMô4Î");

	public static readonly string TempFolderName = Decode("", "");

	public static readonly string EntryDataFileName = Decode("ýøúÌÊÚÙ\u00A0¼¦¹³\u0088\u0084\u0095\u008A/b|ys", "ühr¸]\u0080(:Ö\u008D");

	public static readonly string LinkDataFileName = Decode("", "Ð\u000Bà\u009A[\\}\u0006á");

	public static readonly string BaseDataFileName = Decode("íôðÆÄÕÙÍ£»±µ\u0096\u009AÞ\u009D\u008Dic", "");

	public static readonly string HistoryFileName = Decode("", "");

	public static readonly string LogFileName = Decode("ÃÊÓÒÍ¶â¹©\u008E\u0086", "");

	public static readonly string ErrorFileName = Decode("", "");

	public static readonly string AttributeDataFileName = Decode("ÎÆÓÑ\u00A0¯·¿\u0089\u0089\u0087\u0081\u0095kea7JTA[", "ZÈ\u0017n");

	public static readonly string ExtraDataFileName = Decode("", "");

	public static readonly Guid DefaultBrainId = Guid.Parse(Decode("", ""));

	public static readonly Encoding LegacyEncoding = Encoding.GetEncoding(Decode("\u0081\u008F¤ÄÈ", "Ó%\u0012ÉZ"), new EncoderReplacementFallback(Decode("â", "r\u000EÞ~`²:uÉ\t\u008A")), new DecoderReplacementFallback(Decode("Õ", "z*~ÇÁÇ¤+")));

	private static string Decode(string text, string key)
	{
		if (key.Length < 4) return text;
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)((array[i] ^ ((c + i * 7) % 255)));
		}
		return new string(array);
	}
}
