/*
 * Encrypts a string to Base64 text and decrypts it back with a key derived from a pass phrase.
 * Both directions derive 32 key bytes with PasswordDeriveBytes and a null salt, then use Rijndael
 * in CBC mode with the static InitVectorBytes. All these settings must match exactly for a round
 * trip to succeed. Decrypt reports every failure by returning null instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.Core
{
    public static class StringCipher
    {
        private const int KeySize = 256;

        public static string Encrypt(string plainText, string passPhrase)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            using (var password =
                new PasswordDeriveBytes(passPhrase, null))
            {
                // 32 bytes give a 256-bit Rijndael key, and the same pass phrase yields the same
                // bytes in Decrypt.
                var keyBytes = password.GetBytes(32);
                using (var symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (var encryptor =
                        symmetricKey.CreateEncryptor(keyBytes, InitVectorBytes))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                // FlushFinalBlock writes the padded last block, and the memory
                                // stream is read only after it, so the output holds the complete
                                // ciphertext.
                                cryptoStream.FlushFinalBlock();

                                return Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            try
            {
                // Invalid Base64, or bad padding after decryption with the wrong pass phrase or
                // corrupt data, raises an exception that the catch below turns into a null result.
                var cipherTextBytes = Convert.FromBase64String(cipherText);
                using (var password =
                    new PasswordDeriveBytes(passPhrase, null))
                {
                    var keyBytes = password.GetBytes(32);
                    using (var symmetricKey = new RijndaelManaged())
                    {
                        symmetricKey.Mode = CipherMode.CBC;
                        using (var decryptor =
                            symmetricKey.CreateDecryptor(keyBytes, InitVectorBytes))
                        {
                            using (var memoryStream = new MemoryStream(cipherTextBytes))
                            {
                                using (var cryptoStream =
                                    new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                                {
                                    using (var reader = new StreamReader(cryptoStream, Encoding.UTF8))
                                    {
                                        // The StreamReader pulls decrypted bytes through the
                                        // CryptoStream and decodes them as UTF-8, matching the
                                        // encoding Encrypt used.
                                        return reader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            return null;
        }

        private static string Decode(string cipherText, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = cipherText.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static initializers run before first use even though this one is declared last. Its
        /// ASCII bytes are the IV for both directions, and CreateEncryptor and CreateDecryptor
        /// reject an IV whose length differs from the block size.
        /// </summary>
        private static readonly byte[] InitVectorBytes = Encoding.ASCII.GetBytes(Decode("", "|*\u0010°\u0001\u000Bå\t"));
    }
}
