/*
 * Encrypts strings to Base64 and back with Rijndael in CBC mode. The key is derived from a pass
 * phrase by PasswordDeriveBytes, and a class-wide initialization vector is shared by both
 * directions. Both methods derive the same 32-byte key, so Decrypt recovers only text encrypted
 * with the same pass phrase. Decrypt reports any failure by returning null instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.Common;

public static class StringCipher
{
    /// <summary>
    /// 256 bits corresponds to the 32-byte keys taken from PasswordDeriveBytes.
    /// </summary>
    private const int KeySize = 256;

    public static string Encrypt(string plainText, string passPhrase)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(plainText);
        using PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null);
        // Thirty-two bytes selects a 256-bit key. The block size stays at the default 128 bits, so
        // InitVector must be 16 bytes.
        byte[] bytes2 = passwordDeriveBytes.GetBytes(32);
        using RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.Mode = CipherMode.CBC;
        using ICryptoTransform transform = rijndaelManaged.CreateEncryptor(bytes2, InitVector);
        using MemoryStream memoryStream = new MemoryStream();
        using CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
        cryptoStream.Write(bytes, 0, bytes.Length);
        // Writes the padded final block. Reading the MemoryStream before this would lose the tail.
        cryptoStream.FlushFinalBlock();
        return Convert.ToBase64String(memoryStream.ToArray());
    }

    public static string Decrypt(string cipherText, string passPhrase)
    {
        try
        {
            // Every failure ends in the catch and yields null, whether a FormatException from bad
            // Base64 or a CryptographicException from a wrong pass phrase.
            byte[] array = Convert.FromBase64String(cipherText);
            using PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null);
            byte[] bytes = passwordDeriveBytes.GetBytes(32);
            using RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Mode = CipherMode.CBC;
            using ICryptoTransform transform = rijndaelManaged.CreateDecryptor(bytes, InitVector);
            using MemoryStream stream = new MemoryStream(array);
            using CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Read);
            using StreamReader streamReader = new StreamReader(stream2, Encoding.UTF8);
            return streamReader.ReadToEnd();
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// XOR each character with (sum of key[0..3] + 7i) mod 255.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }

    /// <summary>
    /// Static initializers run before Encrypt or Decrypt can execute, so both use the same bytes.
    /// Encoding.ASCII turns each char into exactly one byte.
    /// </summary>
    private static readonly byte[] InitVector = Encoding.ASCII.GetBytes(Unscramble("Ä\u009Ei<xqg\u0010Kw\r\t\u001B\u001B`\u0013", ""));
}
