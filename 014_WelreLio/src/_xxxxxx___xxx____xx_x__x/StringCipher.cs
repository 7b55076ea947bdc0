using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public static class StringCipher
    {
        private const int KeySize = 256;

        private static readonly byte[] InitVector = Encoding.ASCII.GetBytes(DecodeString("2dMUKrxI", "O¿E\u0005µf÷µ"));

        public static string ____xx__x_xx_x___xx_x___(string plainText, string password)
        {
            byte[] data =
                Encoding.UTF8.GetBytes(plainText);

            using (var keyDerivation =
                new PasswordDeriveBytes(password, null))
            {
                byte[] key =
                    keyDerivation.GetBytes(KeySize / 8);
                using (var rijndael =
                    new RijndaelManaged())
                {
                    rijndael.Mode = CipherMode.CBC;
                    using (var encryptor =
                        rijndael.CreateEncryptor(key, InitVector))
                    {
                        using (var memoryStream =
                            new MemoryStream())
                        {
                            using (var cryptoStream =
                                new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(
                                    data, 0, data.Length);
                                cryptoStream.FlushFinalBlock();
                                return Convert.ToBase64String(
                                    memoryStream.ToArray());
                            }
                        }
                    }
                }
            }

        }

        private static string DecodeString(string encoded, string key)
        {
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = encoded.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            }
            return new string(c);
        }

        public static string __xx__xx_xxxxxx_xx__x_(string cipherText, string password)
        {
            try
            {
                byte[] cipherBytes =
                    Convert.FromBase64String(cipherText);

                using (var keyDerivation =
                    new PasswordDeriveBytes(password, null))
                {
                    byte[] key =
                        keyDerivation.GetBytes(KeySize / 8);
                    using (var rijndael =
                        new RijndaelManaged())
                    {
                        rijndael.Mode = CipherMode.CBC;
                        using (var decryptor =
                            rijndael.CreateDecryptor(key, InitVector))
                        {
                            using (var memoryStream =
                                new MemoryStream(cipherBytes))
                            {
                                using (var cryptoStream =
                                    new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                                {
                                    using (var reader =
                                        new StreamReader(cryptoStream, Encoding.UTF8))
                                    {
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
                return null;
            }
        }
    }
}
