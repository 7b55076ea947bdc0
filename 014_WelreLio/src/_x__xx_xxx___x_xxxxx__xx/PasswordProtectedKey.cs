/*
 * Keeps a generated key encrypted under a password so it can be stored as JSON and recovered
 * later. The password constructor derives a key from the password and a fresh salt, stores a hash
 * of that derived key for checking, and stores the generated key only in encrypted form. After
 * deserialization through the empty constructor, DecryptKey re-derives the key, checks it with
 * VerifyPassword, and then decrypts.
 */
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

    /// <summary>
    /// Used by JSON deserialization; fields stay null until the serializer fills them, and
    /// VerifyPassword and DecryptKey need Salt, KeyHash, EncryptedKey and Iv present.
    /// </summary>
    public PasswordProtectedKey()
    {
    }

    public PasswordProtectedKey(string message,
        string password)
    {
        Message = message;
        // This local key is never kept in a field, so DecryptKey with the right password is the
        // only way back to it.
        byte[] key = WelreLio.Services.CryptoHelper.GenerateKey();
        Salt = WelreLio.Services.CryptoHelper.GenerateSalt();
        Iv = WelreLio.Services.CryptoHelper.GenerateIV();
        byte[] derivedKey = WelreLio.Services.CryptoHelper.DeriveKey(password, Salt);
        KeyHash = WelreLio.Services.CryptoHelper.ComputeHash(derivedKey);
        EncryptedKey = WelreLio.Services.CryptoHelper.Encrypt(key, derivedKey, Iv);
    }

    public byte[] DecryptKey(string password)
    {
        // A wrong password stops here with a plain Exception, so Decrypt never runs on a wrong
        // derived key.
        if (!VerifyPassword(password))
        {
            throw new Exception(Unscramble("IWC]]a8.%.\u0013\u0004\0\u001D",
                "´è4L\u0092,Ç4$mØR}ën+E\u0006"));
        }

        return WelreLio.Services.CryptoHelper.Decrypt(EncryptedKey, DeriveKey(password),
            Iv);
    }

    private byte[] DeriveKey(string password)
    {
        return WelreLio.Services.CryptoHelper.DeriveKey(password, Salt);
    }

    public bool VerifyPassword(string password)
    {
        byte[] derivedKey = WelreLio.Services.CryptoHelper.DeriveKey(password, Salt);
        // Compares byte by byte. Only the hash of the derived key is stored, so the check needs
        // the same Salt that was used at construction.
        return KeyHash.SequenceEqual(WelreLio.Services.CryptoHelper.ComputeHash(derivedKey));
    }

    /// <summary>
    /// Sums the first four characters of keyText into a char, so keyText needs at least four
    /// characters. Each character at index i is then XORed with (key + 7i) % 255. For example, a
    /// sum of 300 gives masks 45, 52 and 59 for indexes 0 to 2. XOR undoes itself, so running it
    /// twice with the same key returns the input.
    /// </summary>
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
