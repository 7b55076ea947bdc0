/*
 * Stores a message together with a random key protected by a password. The constructor derives a
 * key from the password and a fresh salt, keeps a hash of that derived key, and encrypts the
 * random key with it under a fresh IV. GetKey checks the password through VerifyPassword, then
 * decrypts. Message is kept as given.
 */
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace WelreLio.Core;

public class EncryptedMessage
{
	[JsonProperty("Message")]
	public string Message;

	/// <summary>
	/// The byte fields are serialized under the names Data1 to Data4, so stored messages can only
	/// be read back while these names stay unchanged.
	/// </summary>
	[JsonProperty("Data1")]
	public byte[] EncryptedKey;

	[JsonProperty("Data2")]
	public byte[] PasswordHash;

	[JsonProperty("Data3")]
	public byte[] Salt;

	[JsonProperty("Data4")]
	public byte[] IV;

	[JsonProperty("Version")]
	public int Version = 1;

	/// <summary>
	/// Json.NET uses this constructor to fill the fields from JSON; until then only Version is set.
	/// </summary>
	public EncryptedMessage()
	{
	}

	public EncryptedMessage(string message, string password)
	{
		Message = message;
		byte[] array = CryptoUtility.GenerateKey();
		Salt = CryptoUtility.GenerateSalt();
		IV = CryptoUtility.GenerateIV();
		byte[] data = CryptoUtility.DeriveKey(password, Salt);
		PasswordHash = CryptoUtility.ComputeHash(data);
		EncryptedKey = CryptoUtility.Encrypt(array, data, IV);
	}

	public byte[] GetKey(string password)
	{
		if (!VerifyPassword(password))
		{
			throw new Exception(Decode("", "\"¸¨,fËÝy"));
		}
		// Decrypts with a newly derived key and the stored IV, so Salt and IV must be the values
		// the constructor wrote.
		return CryptoUtility.Decrypt(EncryptedKey, DeriveKey(password), IV);
	}

	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	private byte[] DeriveKey(string password)
	{
		return CryptoUtility.DeriveKey(password, Salt);
	}

	/// <summary>
	/// Compares hashes of the derived keys, not the password itself. A wrong password returns
	/// false, and GetKey then throws.
	/// </summary>
	public bool VerifyPassword(string password)
	{
		byte[] data = CryptoUtility.DeriveKey(password, Salt);
		return PasswordHash.SequenceEqual(CryptoUtility.ComputeHash(data));
	}
}
