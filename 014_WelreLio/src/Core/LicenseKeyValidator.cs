/*
 * Validates license keys by recomputing a SHA-256 hex digest over the secret, a value built from
 * the license fields, and a salt, then comparing it with the supplied key. The salt is built once
 * in the constructor. IsValid accepts either of two key forms.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using WelreLio.Core.Model;

namespace WelreLio.Core;

public sealed class LicenseKeyValidator
{
	private static readonly string SaltPrefix = Decode("", "!Ly²æ\u0010m");

	private readonly string salt;

	private readonly string secret;

	public LicenseKeyValidator(string secret)
	{
		this.secret = secret;
		StringBuilder stringBuilder = new StringBuilder(SaltPrefix);
		int num = 0;
		string text = Decode("", "");
		// Counts down by 329 through 5425, 5096, 4767, 4438 and 4109, so five numbers are
		// appended, each followed by the next character of text; text therefore needs at least
		// five characters.
		for (int num2 = 5425; num2 > 4000; num2 -= 329)
		{
			stringBuilder.Append(num2.ToString());
			stringBuilder.Append(text[num]);
			num++;
		}
		salt = stringBuilder.ToString();
	}

	public bool IsValid(DateTime expiry, int count, LicenseType licenseType, string key)
	{
		if (ComputeKey(expiry, count, licenseType) == key)
		{
			return true;
		}
		// The second accepted form hashes only the binary expiry, with no count or license type,
		// so either key form passes.
		if (ComputeKey(expiry.ToBinary().ToString()) == key)
		{
			return true;
		}
		return false;
	}

	public string ComputeKey(DateTime expiry, int count, LicenseType licenseType)
	{
		return ComputeKey($"{expiry.ToBinary()}{count}{(int)licenseType}");
	}

	private string ComputeKey(string value)
	{
		return Sha256Hex(secret + value + salt);
	}

	private static string Sha256Hex(string input)
	{
		SHA256Managed sHA256Managed = new SHA256Managed();
		StringBuilder stringBuilder = new StringBuilder();
		byte[] array = sHA256Managed.ComputeHash(Encoding.UTF8.GetBytes(input), 0, Encoding.UTF8.GetByteCount(input));
		foreach (byte b in array)
		{
			stringBuilder.Append(b.ToString(Decode("\u0007´", "Lg\u00947\u009D'")));
		}
		return stringBuilder.ToString();
	}

	private static string Decode(string text, string key)
	{
		char value = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (value + i * 7) % 255);
		}
		return new string(array);
	}
}
