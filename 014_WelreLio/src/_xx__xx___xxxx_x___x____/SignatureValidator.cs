/*
 * Checks signatures, each a SHA-256 digest of the secret, a payload string and a pepper,
 * concatenated in that order. The constructor builds the pepper once from a decoded salt and a
 * fixed sequence. Verify first tries the full payload, then a payload made only of the timestamp,
 * and accepts either one. Comparison runs on UTF-8 bytes through FixedTimeEquals.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____;

public sealed class SignatureValidator
{
	private static readonly string Salt = Decode("ñ¦¾¢\u0082\u009BÏÏ×¾H((|Z\u0013\u001F_i\u0019|}g", "UåU+\u0086");

	private readonly string _pepper;

	private readonly string _secret;

	public SignatureValidator(string secret)
	{
		_secret = secret;
		StringBuilder stringBuilder = new StringBuilder(Salt);
		int num = 0;
		string text = Decode(";%+" + '\u0011' + "\u0018\0" + '\u000e' + "vrzfjZXDL", "");
		// Runs five times, with num2 taking 5425, 5096, 4767, 4438 and 4109. Each number is
		// followed by the next character of text, so text needs at least five characters.
		for (int num2 = 5425; num2 > 4000; num2 -= 329)
		{
			stringBuilder.Append(num2.ToString());
			stringBuilder.Append(text[num]);
			num++;
		}
		_pepper = stringBuilder.ToString();
	}

	public bool Verify(DateTime timestamp, int count, WelreLio.Storage.Model.SourceOrigin type, string signature)
	{
		// The payload joins binary timestamp, count and numeric type with no separator, so 123, 4
		// and type 2 give "12342".
		if (SignaturesMatch(ComputeSignature(timestamp, count, type), signature))
		{
			return true;
		}
		if (SignaturesMatch(ComputeSignature(timestamp.ToBinary().ToString()), signature))
		{
			return true;
		}
		return false;
	}

	private static bool SignaturesMatch(string expected, string actual)
	{
		// A missing signature fails instead of reaching the byte conversion.
		if (actual == null)
		{
			return false;
		}
		// FixedTimeEquals returns false at once for byte arrays of different lengths.
		return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(expected), Encoding.UTF8.GetBytes(actual));
	}

	private static string Decode(string encoded, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	public string ComputeSignature(DateTime timestamp, int count, WelreLio.Storage.Model.SourceOrigin type)
	{
		return ComputeSignature($"{timestamp.ToBinary()}{count}{(int)type}");
	}

	private string ComputeSignature(string value)
	{
		return ComputeHash(_secret + value + _pepper);
	}

	private static string ComputeHash(string input)
	{
		SHA256Managed sHA256Managed = new SHA256Managed();
		StringBuilder stringBuilder = new StringBuilder();
		// Each byte of the digest is appended in order, formatted with the decoded format string.
		byte[] array = sHA256Managed.ComputeHash(Encoding.UTF8.GetBytes(input), 0, Encoding.UTF8.GetByteCount(input));
		foreach (byte b in array)
		{
			stringBuilder.Append(b.ToString(Decode("M\u000E", "ok\u008BÎ\u0019Êõ\u001B")));
		}
		return stringBuilder.ToString();
	}
}
