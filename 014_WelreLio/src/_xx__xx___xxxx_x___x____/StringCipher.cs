using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio._xx__xx___xxxx_x___x____;

public static class StringCipher
{
    private const int KeySize = 256;

    private static readonly byte[] InitVector = Encoding.ASCII.GetBytes(Decode("", "[kbºÞ\u008CæT}¸æÇ\tY"));

    public static string _x_x_x____x_xx_x__x_x__(string __x__xxx_x____xxx______, string ___x____xx_xxx_x__x_xx__)
    {
        var bytes = Encoding.UTF8.GetBytes(__x__xxx_x____xxx______);
        using var password = new PasswordDeriveBytes(___x____xx_xxx_x__x_xx__, null);
        var keyBytes = password.GetBytes(KeySize / 8);
        using var rijndaelManaged = new RijndaelManaged
        {
            Mode = CipherMode.CBC
        };
        using var transform = rijndaelManaged.CreateEncryptor(keyBytes, InitVector);
        using var memoryStream = new MemoryStream();
        using var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
        cryptoStream.Write(bytes, 0, bytes.Length);
        cryptoStream.FlushFinalBlock();

        return Convert.ToBase64String(memoryStream.ToArray());
    }

    public static string _xx_xxxxx_xxxx___x_x___x(string __xxx_____xxxxx__x_xxx__, string ___x_x_xxx____xxxxx__xx)
    {
        try
        {
            var bytes = Convert.FromBase64String(__xxx_____xxxxx__x_xxx__);
            using var password = new PasswordDeriveBytes(___x_x_xxx____xxxxx__xx, null);
            var keyBytes = password.GetBytes(KeySize / 8);
            using var rijndaelManaged = new RijndaelManaged
            {
                Mode = CipherMode.CBC
            };
            using var transform = rijndaelManaged.CreateDecryptor(keyBytes, InitVector);
            using var memoryStream = new MemoryStream(bytes);
            using var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
            using var streamReader = new StreamReader(cryptoStream, Encoding.UTF8);

            return streamReader.ReadToEnd();
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static string Decode(string value, string key)
    {
        var c = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
        }

        return new string(chars);
    }
}
