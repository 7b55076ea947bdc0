/*
 * Encrypts a string to Base64 text and decrypts it back with Rijndael in CBC mode. Both directions
 * derive a 32-byte key from the passphrase with PasswordDeriveBytes and a null salt, and both use
 * the same static InitVector. As a result, the same plaintext and passphrase always give the same
 * ciphertext. Decrypt turns any exception into null, while Encrypt lets exceptions propagate.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public static class StringCipher
    {
        public static string Encrypt(string plainText, string passPhrase)
        {
            // UTF-8 here matches the StreamReader in Decrypt, so non-ASCII text round-trips.
            byte[] bytes = Encoding.UTF8.GetBytes(plainText);
            string result;
            using (PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null))
            {
                // 32 bytes gives a 256-bit key. Decrypt derives the identical bytes from the same
                // passphrase.
                byte[] bytes2 = passwordDeriveBytes.GetBytes(32);
                using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
                {
                    rijndaelManaged.Mode = CipherMode.CBC;
                    // The IV length must equal the default 128-bit block size, which is 16 bytes.
                    // Otherwise CreateEncryptor throws.
                    using (ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(bytes2, StringCipher.InitVector))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(bytes, 0, bytes.Length);
                                // Writes the final padded block before the buffer is read; without
                                // it the last block would be missing. For example, 5 plaintext
                                // bytes become 16 cipher bytes, which become 24 Base64 characters.
                                cryptoStream.FlushFinalBlock();
                                result = Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
            return result;
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            string result;
            try
            {
                // A null or malformed string throws here, and the catch below turns that into
                // null.
                byte[] buffer = Convert.FromBase64String(cipherText);
                using (PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null))
                {
                    byte[] bytes = passwordDeriveBytes.GetBytes(32);
                    using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
                    {
                        rijndaelManaged.Mode = CipherMode.CBC;
                        using (ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(bytes, StringCipher.InitVector))
                        {
                            using (MemoryStream memoryStream = new MemoryStream(buffer))
                            {
                                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read))
                                {
                                    using (StreamReader streamReader = new StreamReader(cryptoStream, Encoding.UTF8))
                                    {
                                        // Padding is checked as the stream ends, so a wrong
                                        // passphrase usually fails here and lands in the catch.
                                        result = streamReader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Callers must treat null as failure. Encrypt itself never returns null.
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Built once with Encoding.ASCII, so each character becomes one IV byte.
        /// </summary>
        private static readonly byte[] InitVector = Encoding.ASCII.GetBytes(StringCipher.Unscramble("", "é/\u001A\u0092ç¶±s(%"));

        private const int KeySize = 256;

        /// <summary>
        /// The seed is the sum of key[0..3]. Each character is XORed with (seed + 7·i) % 255, so
        /// applying it twice with the same key restores the text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
