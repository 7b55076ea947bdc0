/*
 * Encrypts and decrypts whole byte arrays with AES, generates random bytes, derives keys from
 * passwords and hashes data with SHA-256, all as static helpers. Encrypt and Decrypt reject empty
 * data, a key other than 32 bytes and an IV other than 16 bytes. GenerateKey, GenerateIV and
 * DeriveKey produce exactly those sizes, so their results can go straight into Encrypt and
 * Decrypt.
 */
using System.IO;
using System.Security.Cryptography;
using System;

namespace WelreLio.Core
{
  public class
  BepCrypto
  {
    private const int Iterations = 1000;

    public static byte[] Encrypt
    (byte[] data, byte[] key, byte[] iv)
    {
      // All three checks throw the same message, so the text does not say which argument was
      // rejected; a null argument fails earlier, with a NullReferenceException on Length.
      if (data.Length == 0)
      {
        throw new Exception(Decode("PmItVfhIaYIS9OXMEWMtHAzHU0YHMNqu70gxSIKqIV8=", "¾ù2ïTÇ"));
      }
      if (key.Length != 32)
      {
        throw new Exception(Decode("PmItVfhIaYIS9OXMEWMtHAzHU0YHMNqu70gxSIKqIV8=", "¾ù2ïTÇ"));
      }
      if (iv.Length != 16)
      {
        throw new Exception(Decode("PmItVfhIaYIS9OXMEWMtHAzHU0YHMNqu70gxSIKqIV8=", "¾ù2ïTÇ"));
      }
      byte[] result = null;
      // Aes.Create defaults to CBC with PKCS7 padding, so output rounds up to a whole 16-byte
      // block: 20 input bytes give 32, and exactly 16 also give 32 because a full padding block is
      // added.
      using (Aes aes = Aes.Create())
      {
        using (MemoryStream output = new MemoryStream())
        {
          using (CryptoStream cryptoStream = new CryptoStream(output, aes.CreateEncryptor(key, iv), CryptoStreamMode.Write))
          {
            cryptoStream.Write(data, 0, data.Length);
            // Writes the last padded block before the array is read, so the result holds the
            // complete ciphertext.
            cryptoStream.FlushFinalBlock();
            result = output.ToArray();
          }
        }
      }
      return result;
    }

    public static byte[] Decrypt
    (byte[] data, byte[] key, byte[] iv)
    {
      if (data.Length == 0)
      {
        throw new Exception(Decode(";\u0017öæâüø\u0083ÚÐÊÞ«¨\u00A0¾\u0090", "\u0015¢\"\u0098i$·2"));
      }
      if (key.Length != 32)
      {
        throw new Exception(Decode(";\u0017öæâüø\u0083ÚÐÊÞ«¨\u00A0¾\u0090", "\u0015¢\"\u0098i$·2"));
      }
      if (iv.Length != 16)
      {
        throw new Exception(Decode(";\u0017öæâüø\u0083ÚÐÊÞ«¨\u00A0¾\u0090", "\u0015¢\"\u0098i$·2"));
      }
      int bufferSize = 1024;
      byte[] result = null;
      using (Aes aes = Aes.Create())
      {
        using (MemoryStream input = new MemoryStream(data))
        {
          using (CryptoStream cryptoStream = new CryptoStream(input, aes.CreateDecryptor(key, iv), CryptoStreamMode.Read))
          {
            using (MemoryStream output = new MemoryStream())
            {
              byte[] buffer = new byte[bufferSize];
              int read = 0;
              // Reads the plaintext in 1024-byte chunks until Read returns 0; the padding is
              // stripped, so 32 ciphertext bytes can come back as 20.
              while ((read = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
              {
                output.Write(buffer, 0, read);
              }
              result = output.ToArray();
            }
          }
        }
      }
      return result;
    }

    public static byte[] GenerateKey()
    {
      return GenerateRandomBytes(256);
    }

    public static byte[] GenerateSalt()
    {
      return GenerateRandomBytes(128);
    }

    public static byte[] GenerateIV()
    {
      return GenerateRandomBytes(128);
    }

    /// <summary>
    /// Integer division turns bits into bytes: 256 gives 32 and 128 gives 16.
    /// </summary>
    private static byte[] GenerateRandomBytes(int bits)
    {
      byte[] bytes = new byte[bits / 8];
      using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
      {
        rng.GetBytes(bytes);
      }
      return bytes;
    }

    /// <summary>
    /// PBKDF2 over the password's UTF-8 bytes with 1000 iterations; taking 32 bytes matches the key
    /// size Encrypt requires, and the same password and salt give the same key.
    /// </summary>
    public static byte[] DeriveKey
    (string password, byte[] salt)
    {
      var deriveBytes = new Rfc2898DeriveBytes(
          System.Text.Encoding.UTF8.GetBytes(password),
          salt,
          Iterations);
      return deriveBytes.GetBytes(32);
    }
    public static byte[] ComputeHash(byte[] data)
    {
      SHA256 sha = SHA256.Create();
      return sha.ComputeHash(data);
    }
    /// <summary>
    /// XORs each character with a mask: the first four key characters are summed into seed, and
    /// index i uses (seed + 7i) mod 255. With a seed of 300, index 2 uses (300 + 14) % 255 = 59.
    /// Applying it twice restores the input.
    /// </summary>
    private static string Decode
    (string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();

      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
      }

      return new string(chars);
    }
  }
}
