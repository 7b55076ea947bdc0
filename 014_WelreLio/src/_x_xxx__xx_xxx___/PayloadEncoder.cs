namespace WelreLio._x_xxx__xx_xxx___;

using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

public sealed class PayloadEncoder
{
    private static readonly Regex _payloadPattern =
        new(Obscure("Ú£\u00AD£ûæ\u0083ïÝî°áõæÍÂ©\u00807w827\u0019\u0017ozo\u00131z$UAJQ®Õô¤à\u0099\u0096Îâ\u0081ê\u0094´ñ\u0099ÚÜÁ+(Sn/^\u0017\u0018\u0007\u001B", "Ã\u0085Ðj©<\u008EÜ"));

    private static readonly byte[] _salt =
        Encoding.UTF8.GetBytes("");

    /// <summary>
    /// Serialises <paramref name="value"/> to JSON and encodes it as base64 (padding is
    /// stripped from the base64 segment, giving the output the appearance of a plain base64
    /// token with no trailing = signs). The result is wrapped with the two halves of an MD5
    /// hash of the payload.
    /// </summary>
    public static string Encode(object value)
    {
        string json = JsonConvert.SerializeObject(value);

        byte[] bytes = Encoding.UTF8.GetBytes(json);

        //hash used to verify the payload when decoding
        string hash = ComputeHash(bytes);

        string body = Convert.ToBase64String(bytes).TrimEnd('=');

        string prefix = hash[..16];
        string suffix = hash[16..];

        return prefix + body + suffix;
    }

    /// <summary>
    /// XOR-obscures <paramref name="text"/> with a key derived from
    /// <paramref name="seed"/>.  Because XOR is self-inverting, calling
    /// this method a second time with the same key produces the original string — it is
    /// therefore used for both encoding and decoding.
    /// </summary>
    /// <param name="text">The string to obscure / de-obscure.</param>
    /// <param name="seed">
    /// Four-character seed.  Different seeds produce different keys.
    /// </param>
    private static string Obscure(string text, string seed)
    {
        // Derive a 1-byte XOR key from the seed
        var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
        // XOR each character against a rolling key so every character
        // in the string is obscured differently
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
        return new string(chars);
    }

    /// <summary>
    /// Attempts to extract and deserialise a <typeparamref name="T"/> that was previously
    /// encoded by <see cref="Encode"/>.
    /// </summary>
    /// <returns><see langword="true"/> when the embedded hashes match and deserialisation succeeds.</returns>
    public static bool TryDecode<T>(string encoded, out T? value)
    {
        value = default;

        if (encoded.Length <= 32)
        {
            return false;
        }

        string prefix = encoded[..16];
        string suffix = encoded[^16..];
        string expectedHash = prefix + suffix;

        // Strip the hash halves from both ends of the payload
        string body = encoded[16..^16];

        // Restore stripped padding up to the nearest multiple of 4
        while (body.Length % 4 != 0)
        {
            body += Obscure("*", "");
        }

        if (!_payloadPattern.IsMatch(body))
        {
            return false;
        }

        byte[] bytes = Convert.FromBase64String(body);

        if (ComputeHash(bytes) != expectedHash)
        {
            return false;
        }

        string json = Encoding.UTF8.GetString(bytes);

        value = JsonConvert.DeserializeObject<T?>(json);

        return true;
    }

    private static string ComputeHash(byte[] data)
    {
        using var md5 = MD5.Create();

        md5.TransformBlock(_salt, 0, _salt.Length, null, 0);

        md5.TransformFinalBlock(data, 0, data.Length);

        string hex = BitConverter.ToString(md5.Hash!).Replace(Obscure("+", "\u009F\\¾K"), "");

        //alternate the letter case
        string result = "";
        for (int i = 0; i < hex.Length; i++)
        {
            if (i % 2 == 0)
            {
                result += hex[i];
            }
            else
            {
                result += hex[i].ToString().ToLower();
            }
        }

        return result;
    }
}
