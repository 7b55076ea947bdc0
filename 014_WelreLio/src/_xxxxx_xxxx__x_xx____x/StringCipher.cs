/*
 * Encrypts text to Base64 and back with a pass phrase. The 256-bit key is derived by
 * PasswordDeriveBytes with no salt, the cipher is Rijndael in CBC mode, and both methods share a
 * fixed initialization vector. Encrypt lets exceptions propagate, while Decrypt turns any failure
 * into null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
       public static class StringCipher
    {
        /// <summary>
        /// Key length in bits; KeySize / 8 gives 32 bytes taken from the derived key stream.
        /// </summary>
        private const int KeySize = 256;

        /// <summary>
        /// Must stay identical for Encrypt and Decrypt, and its length has to equal the block size,
        /// which is 16 bytes for RijndaelManaged's default 128-bit block.
        /// </summary>
        private static readonly byte[] InitVector =
            Encoding.ASCII.GetBytes(DecodeString("¸òö\u0091ÃÔÀõ\u00A0\u008Aâ\u0094°¾Ç¶", ""));

        public static string Encrypt(string plainText,
        string passPhrase)
        {
            var plainBytes = Encoding.UTF8.GetBytes(plainText);
            using (var password = new PasswordDeriveBytes(passPhrase, null))
            {
                // A fresh PasswordDeriveBytes is created on every call, so the same pass phrase
                // yields the same first 32 bytes each time, which lets Decrypt rebuild the key.
                var keyBytes = password.GetBytes(KeySize / 8);
                using (var symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (var encryptor =
                           symmetricKey.CreateEncryptor(keyBytes, InitVector))
                    {
                        using (var memoryStream =
                               new MemoryStream())
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream,
                                       encryptor,
                                       CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                                // Writes the final padded block; without this call ToArray would
                                // miss that block. The output is the input rounded up to the next
                                // 16 bytes, so 20 bytes become 32 and exactly 16 bytes also become
                                // 32.
                                cryptoStream.FlushFinalBlock();
                                return Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }

        public static string Decrypt(string cipherText,
        string passPhrase)
        {
            try
            {
                // Invalid Base64 throws here and is caught below.
                var cipherBytes = Convert.FromBase64String(cipherText);
                using (var password = new PasswordDeriveBytes(passPhrase, null))
                {
                    var keyBytes = password.GetBytes(KeySize / 8);
                    using (var symmetricKey = new RijndaelManaged())
                    {
                        symmetricKey.Mode = CipherMode.CBC;
                        using (var decryptor =
                               symmetricKey.CreateDecryptor(keyBytes, InitVector))
                        {
                            using (var memoryStream = new MemoryStream(cipherBytes))
                            {
                                using (var cryptoStream = new CryptoStream(memoryStream,
                                           decryptor,
                                           CryptoStreamMode.Read))
                                {
                                    using (var reader =
                                           new StreamReader(cryptoStream, Encoding.UTF8))
                                    {
                                        // Reading through the CryptoStream decrypts the data and
                                        // strips the padding; a padding mismatch throws and ends
                                        // in the catch.
                                        return reader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every exception type is swallowed, so a null result is the caller's only sign of
                // failure.
                return null;
            }
        }

        /// <summary>
        /// Same XOR helper, used here only to produce the IV text.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
