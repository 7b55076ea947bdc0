using System;
using System.Linq;
using Newtonsoft.Json;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public class PasswordProtectedKey
{
    [JsonProperty("Message")] public string Message;

    [JsonProperty("Data1")] public byte[] EncryptedKey;

    [JsonProperty("Data2")] public byte[] KeyHash;

    [JsonProperty("Data3")] public byte[] Salt;

    [JsonProperty("Data4")] public byte[] Iv;

    [JsonProperty("Version")] public int Version = 1;

    public PasswordProtectedKey()
    {
    }

    public PasswordProtectedKey(string message,
        string password)
    {
        Message = message;
        byte[] key = _x_x_x_x___xx_x__xxxx___.____xxx_x____x__xxxx__xx();
        Salt = _x_x_x_x___xx_x__xxxx___.___xxx_x__x__x___x_x_x_();
        Iv = _x_x_x_x___xx_x__xxxx___.___xxxxx_xxxx_xxxxx_x_x_();
        byte[] derivedKey = _x_x_x_x___xx_x__xxxx___.__x__xxx___x__xx_x_xxxxx(password, Salt);
        KeyHash = _x_x_x_x___xx_x__xxxx___._xx__xx_xxx_x_x_x_x_(derivedKey);
        EncryptedKey = _x_x_x_x___xx_x__xxxx___._x________xx__x__x_x_x_x(key, derivedKey, Iv);
    }

    public byte[] DecryptKey(string password)
    {
        if (!VerifyPassword(password))
        {
            throw new Exception(Unscramble("IWC]]a8.%.\u0013\u0004\0\u001D",
                "´è4L\u0092,Ç4$mØR}ën+E\u0006"));
        }

        return _x_x_x_x___xx_x__xxxx___._xx_x_x_x__x__xxx_x____x(EncryptedKey, DeriveKey(password),
            Iv);
    }

    private byte[] DeriveKey(string password)
    {
        return _x_x_x_x___xx_x__xxxx___.__x__xxx___x__xx_x_xxxxx(password, Salt);
    }

    public bool VerifyPassword(string password)
    {
        byte[] derivedKey = _x_x_x_x___xx_x__xxxx___.__x__xxx___x__xx_x_xxxxx(password, Salt);
        return KeyHash.SequenceEqual(_x_x_x_x___xx_x__xxxx___._xx__xx_xxx_x_x_x_x_(derivedKey));
    }

    private static string Unscramble(string text, string keyText)
    {
        var key = (char)(keyText[0] + keyText[1] + keyText[2] +
                         keyText[3]);

        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }
}
