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
// ExchangeConstants is not declared here: it is the same data-exchange constants member for member as the built
// Synchronization/DataExchange/DataExchangeConstants.cs (format version 5, the sizes 12 and 100, a false flag, fifteen
// hidden file and folder names, a root brain id and a text encoding with a replacement fallback, all hidden text); nothing
// here calls it.
