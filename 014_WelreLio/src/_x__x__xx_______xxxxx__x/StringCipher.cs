/*
 * Encrypts and decrypts strings with a password using Rijndael in CBC mode. A 256-bit key is
 * derived from the password by PasswordDeriveBytes with no salt, and the initialisation vector is
 * fixed. Encrypt turns UTF-8 text into Base64 ciphertext. Decrypt reverses every step and returns
 * null on any failure.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using WelreLio._x__x__xx_______xxxxx__x;

namespace WelreLio._x__x__xx_______xxxxx__x {
    public static class StringCipher {
        /// <summary>
        /// Decode keeps the string's length, so this 16-character value gives the 16 bytes that CBC
        /// needs for Rijndael's default 128-bit block.
        /// </summary>
        private static readonly byte[] InitVector =
            ASCIIEncoding.ASCII.GetBytes(Decode("\u0094ÎÚ\u008D×\u00A0´á¼¦Þ¸¤ª0C", "³\u0012E\u0098\""));

        /// <summary>
        /// Measured in bits, so GetBytes(KeySize / 8) requests 32 key bytes.
        /// </summary>
        private const int KeySize = 256;

        private static string Decode(string value,
                                     string keyText) {
            char key = (char) (keyText[0] +
                               keyText[1] +
                               keyText[2] +
                               keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// FlushFinalBlock writes the final padded block before the stream is read; without it the
        /// last block would be missing. For example, a 5-byte plaintext pads to one 16-byte block,
        /// which becomes 24 Base64 characters.
        /// </summary>
        public static string Encrypt(string plainText, string password) {
            byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

            // A fresh PasswordDeriveBytes is created on each call, so GetBytes starts from the
            // beginning every time. This gives Encrypt and Decrypt the same key for the same
            // password.
            using (var derivedBytes = new PasswordDeriveBytes(password, null))
            {
                byte[] keyBytes = derivedBytes.GetBytes(KeySize / 8);

                using (Rijndael cipher = new RijndaelManaged()) {
                    cipher.Mode = CipherMode.CBC;

                    using (var encryptor = cipher.CreateEncryptor(keyBytes, InitVector))
                    {
                        using (var memory = new MemoryStream())
                        {
                            using (var crypto = new CryptoStream(memory, encryptor, CryptoStreamMode.Write))
                            {
                                crypto.Write(plainBytes, 0, plainBytes.Length);
                                crypto.FlushFinalBlock();

                                return Convert.ToBase64String(memory.ToArray());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any exception, such as malformed Base64 or a padding error from a wrong password,
        /// becomes a null result. Callers therefore cannot tell these failures apart.
        /// </summary>
        public static string Decrypt(string cipherText,
                                     string password) {
            try {
                byte[] cipherBytes = System.Convert.FromBase64String(cipherText);
                using (PasswordDeriveBytes derivedBytes = new PasswordDeriveBytes(password, null))
                {
                    byte[] keyBytes = derivedBytes.GetBytes(KeySize / 8);

                    using (Rijndael cipher = new RijndaelManaged()) {
                        cipher.Mode = CipherMode.CBC;

                        using (ICryptoTransform decryptor = cipher.CreateDecryptor(keyBytes, InitVector))
                        {
                            using (MemoryStream memory = new MemoryStream(cipherBytes))
                            {
                                using (CryptoStream crypto = new CryptoStream(memory, decryptor, CryptoStreamMode.Read))
                                {
                                    // Reads the plaintext back as UTF-8, matching the encoding
                                    // used in Encrypt.
                                    using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
                                    {
                                        return reader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception) {
                return null;
            }
        }
    }
}
