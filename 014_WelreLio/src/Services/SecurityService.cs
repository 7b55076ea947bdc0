using WelreLio.Core;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.Services
{
    // TinyIoCDependencyResolver is declared once, as the built Core/TinyIoCDependencyResolver.cs: the same class member for member
    // (a sealed IDependencyResolver over a TinyIoC container handed to its constructor, Resolve<T> and Resolve(Type) asking
    // the container); nothing here calls it.
    // EncryptedKeyContainer is not declared here: it is the built Core/ProtectedKey.cs, the same class member for member (the message,
    // the key encrypted with a password-derived key under the same JSON names Data1-Data4 and Version, the password hash,
    // salt and IV; GetKey after VerifyPassword, through CryptoHelper below); nothing here calls it.

    public class CryptoHelper
    {
        const int Iterations = 1000;

        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {
            if (data.Length == 0 || key.Length != 32 || iv.Length != 16)
                throw new Exception(Decode("ËçæöòÌÈ\u0093Ê\u00A0º®»¸\u0090\u008E\u0080", "PÂùuY3\u0002"));
            byte[] result = null;
            using (Aes aes = Aes.Create())
            {
                using (MemoryStream output = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(output, aes.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                        cryptoStream.FlushFinalBlock();
                        result = output.ToArray();
                    }
                }
            }
            return result;
        }
        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
        {
            if (data.Length == 0 || key.Length != 32 || iv.Length != 16)
                throw new Exception(Decode("\u0002</\u0001\u000B\u0007\u0011\\óëãùòÃÙÑÉ", "s3«øUÛÍW\u009BYË"));
            byte[] result = null;
            using (var aes = Aes.Create())
            {
                using (var input = new MemoryStream(data))
                {
                    using (var cryptoStream = new CryptoStream(input, aes.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                    {
                        using (var output = new MemoryStream())
                        {
                            byte[] buffer = new byte[1024];
                            int read;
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
        static byte[] GenerateRandomBytes(int bits)
        {

            byte[] bytes = new byte[bits / 8];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }
        public static byte[] DeriveKey(string password, byte[] salt)
        {

            return new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, Iterations).GetBytes(32);
        }
        public static byte[] ComputeHash(byte[] data)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(data);
            }
        }
        private static string Decode(string text, string key)
        {
            var pwdChars = key.ToCharArray();
            char secretKey = (char)(pwdChars[0] + pwdChars[1] + pwdChars[2] + pwdChars[3]);

            var pwdBytes = text.ToCharArray();
            for (int i = 0; i < pwdBytes.Length; i++)
            {
                pwdBytes[i] = ((char)(pwdBytes[i] ^ (secretKey + i * 7) % 255));
            }
            return new string(pwdBytes);
        }
    }
}
