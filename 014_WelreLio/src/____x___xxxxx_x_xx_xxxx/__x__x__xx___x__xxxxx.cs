/*
 * Encrypts and decrypts strings with a password. Encryption turns UTF-8 text into Base64 of
 * Rijndael CBC ciphertext, and decryption reverses each step. Both methods derive a 32-byte key
 * from the password with PasswordDeriveBytes and no salt, and both use the same static
 * initialization vector, so text encrypted here only decrypts here with the same password.
 * Decryption returns null on any failure instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public static class __x__x__xx___x__xxxxx
	{
        /// <summary>
        /// The encryptor and decryptor share this vector; RijndaelManaged expects its length to
        /// match the block size, which is 16 bytes by default.
        /// </summary>
        private static readonly byte[] InitVector = Encoding.ASCII.GetBytes(Decode("", ""));

        /// <summary>
        /// Key size in bits: 0x100 is 256, so the methods request 256 / 8 = 32 key bytes.
        /// </summary>
        private const int KeySize = 0x100;

        public static string __x__xxxxx_x__xxx___x(string plainText, string password)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);

            using(PasswordDeriveBytes derivedPassword = new PasswordDeriveBytes(password, null))
            {
                // With a null salt, the same password always yields the same 32 bytes, which lets
                // the decrypt method rebuild the key.
                byte[] keyBytes = derivedPassword.GetBytes(KeySize / 8);

                using(RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    // CBC with the default PKCS7 padding: 5 UTF-8 bytes pad to one 16-byte block,
                    // and exactly 16 bytes pad to 32.
                    symmetricKey.Mode = CipherMode.CBC;

                    using(ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, InitVector))
                    {
                        using(MemoryStream memoryStream = new MemoryStream())
                        {
                            using(CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                                // Writes the padded last block; without it the stream would hold
                                // an incomplete ciphertext.
                                cryptoStream.FlushFinalBlock();
                                // Every 3 bytes become 4 characters, so 16 ciphertext bytes give
                                // 24 Base64 characters.
                                return Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }
 

        public static string _x____xx__x_x__x_x_xx(string cipherText, string password)
        {
            try
            {
                // Malformed Base64 throws a FormatException here, which the catch turns into null.
                byte[] cipherBytes = Convert.FromBase64String(cipherText);

                using(PasswordDeriveBytes derivedPassword = new PasswordDeriveBytes(password, null))
                {
                    byte[] keyBytes = derivedPassword.GetBytes(KeySize / 8);

                    using(RijndaelManaged symmetricKey = new RijndaelManaged())
                    {
                        symmetricKey.Mode = CipherMode.CBC;

                        using(ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, InitVector))
                        {
                            using(MemoryStream memoryStream = new MemoryStream(cipherBytes))
                            {
                                using(CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                                {
                                    // Decrypted text is never longer than the ciphertext, so this
                                    // buffer is always large enough.
                                    byte[] plainBytes = new byte[cipherBytes.Length];
                                    // Reads until the buffer is full or the stream ends, without
                                    // throwing at the end; padding is stripped, so 16 cipher bytes
                                    // holding 5 plaintext bytes give a byteCount of 5.
                                    var byteCount = cryptoStream.ReadAtLeast(plainBytes, plainBytes.Length, false);
                                    return Encoding.UTF8.GetString(plainBytes, 0, byteCount);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
                // A wrong password or altered text usually fails the padding check and throws, so
                // callers must test for null.
                return null;
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) % 255, where seed is the sum of the key's first
        /// four characters; with seed 10, index 2 uses mask 24. Applying it twice restores the
        /// text, and the key needs at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));

            return new string(chars);
        }
    }
}
