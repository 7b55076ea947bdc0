/*
 * Encrypts and decrypts byte arrays with AES using a 32-byte key and a 16-byte IV, generates
 * random keys, salts and IVs, derives a 32-byte key from a password and salt with PBKDF2, and
 * hashes bytes with SHA-256. A password-based round trip needs the same salt and IV on both sides:
 * derive the key from password and salt, encrypt with that key and an IV, and later derive it
 * again from the stored salt to decrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using WelreLio.Sync;

namespace WelreLio.Sync
{
    /// <summary>
    /// Security sa Password
    /// </summary>
    public class PasswordSecurity
    {
        /// <summary>
        /// PBKDF2 iteration count; changing it changes every derived key, so data encrypted under
        /// the old count can no longer be decrypted.
        /// </summary>
        private const int Iterations = 1000;

        public static byte[] Encrypt(byte[] data, byte[] key, byte[] initializationVector)
        {
            // The key must be 32 bytes (AES-256) and the IV 16 bytes (one AES block); empty data
            // or any other size throws, and a null argument fails on its Length.
            if (data.Length <= 0 || key.Length != 32 || initializationVector.Length != 16)
                throw new Exception(Unscramble("-\u0005\u0004\u0018ìîêµìÂØÐÕÚ²¨¦", "ã°'¨;\u0099ÄÕ+"));

            byte[] result = null;

            using (Aes aes = Aes.Create())
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(key, initializationVector), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                        // Writes the padded final block; without it the last partial block never
                        // reaches the memory stream, so the ciphertext is truncated.
                        cryptoStream.FlushFinalBlock();
                        // Read after the flush so the padding is included, e.g. 20 bytes of input
                        // come out as 32 bytes under the default PKCS7 padding.
                        result = memoryStream.ToArray();
                    }
                }

                return result;
            }
        }

        public static byte[] Decrypt(byte[] data, byte[] key, byte[] initializationVector)
        {
            if (data.Length <= 0 || key.Length != 32 || initializationVector.Length != 16)
                throw new Exception(Unscramble("ÉéøôðÊÎ\u0091ÈÞ´¬¹¾\u0096\u008C\u0082", "ºCI9hCü&"));

            byte[] result = null;
            using (Aes aes = Aes.Create())
            {
                using (var inputStream = new MemoryStream(data))
                {
                    using (var cryptoStream = new CryptoStream(inputStream, aes.CreateDecryptor(key, initializationVector), System.Security.Cryptography.CryptoStreamMode.Read))
                    {
                        using (var outputStream = new MemoryStream())
                        {
                            byte[] buffer = new byte[1024];
                            int bytesRead = 0;
                            // Copies the plaintext out in 1024-byte chunks until Read returns 0;
                            // the padding is stripped at the end of the stream.
                            while ((bytesRead = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                outputStream.Write(buffer, 0, bytesRead);
                            }
                            result = outputStream.ToArray();
                        }
                    }
                }
                return result;
            }
        }

        public static byte[] GenerateKey()
        {
            // 256 bits gives 32 bytes, the key length Encrypt and Decrypt require.
            return GenerateRandomBytes(256);
        }

        public static byte[] GenerateSalt()
        {
            return GenerateRandomBytes(128);
        }

        public static byte[] GenerateInitializationVector()
        {
            // 128 bits gives 16 bytes, the IV length Encrypt and Decrypt require.
            return GenerateRandomBytes(128);
        }

        private static byte[] GenerateRandomBytes(int bits)
        {
            // Integer division, so 256 gives 32 bytes and a count that is not a multiple of 8 is
            // rounded down.
            byte[] bytes = new byte[bits / 8];
            using (RNGCryptoServiceProvider generator = new RNGCryptoServiceProvider())
            {
                generator.GetBytes(bytes);
            }

            return bytes;
        }

        public static byte[] DeriveKey(string password, byte[] salt)
        {
            // The same password and salt always yield the same 32 bytes, which is what lets a
            // later decrypt rebuild the key.
            Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, Iterations);
            return deriveBytes.GetBytes(32);
        }

        public static byte[] ComputeHash(byte[] data)
        {
            SHA256 sha256 = SHA256.Create();
            return sha256.ComputeHash(data);
        }

        /// <summary>
        /// Needs a key of at least four characters; their sum seeds a per-position XOR mask of
        /// (seed + index * 7) % 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            return new string(chars);
        }
    }
}
