/*
 * Produces and checks SHA-256 signatures for a date, a count and a kind, wrapping each input
 * between a caller-given prefix and a suffix built once in the constructor. The generator builds
 * the input string and ComputeSignature salts and hashes it; the checker accepts a value that
 * matches either that signature or one over the date alone.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public sealed class _____xx___x_xx_xx__x_x_
{
    private readonly string _suffix;

    private readonly string _prefix;

    private static readonly string SuffixBase = DecodeString("v'=#\r\u001ALNP?È¨¨üÚ\u0093\u009Fßé\u0099üýç", "");

    public _____xx___x_xx_xx__x_x_(string prefix)
    {
        _prefix = prefix;
        StringBuilder builder = new StringBuilder(SuffixBase);
        int index = 0;
        string chars = DecodeString("òþâîÑÛÇÁË2>\"\"\u0010\u001C\u0004", "\u008CMÓ\u0019Gé");
        // Runs five times, for 5425, 5096, 4767, 4438 and 4109, appending each number and then the
        // next character of chars, so chars needs at least five characters.
        for (int number = 5425; number > 4000; number -= 329)
        {
            builder.Append(number.ToString());
            builder.Append(chars[index]);
            index++;
        }
        _suffix = builder.ToString();
    }

    public bool _x_xxx___x____x__xx___(DateTime date, int count, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx____xxx__xxxxx_ kind, string expected)
    {
        if (_xx_xx_x_x_x_xx_xx______(date, count, kind) ==
            expected)
        {
            return true;
        }

        // Fallback: a signature computed over the date's binary form alone, without count or kind,
        // is also accepted.
        if (ComputeSignature(date.ToBinary().ToString()) == expected)
        {
            return true;
        }

        return false;
    }

    public string _xx_xx_x_x_x_xx_xx______(DateTime date, int count,
        WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx____xxx__xxxxx_ kind)
    {
        return ComputeSignature(
            $"{date.ToBinary()}{count}{(int)kind}");
    }

    private string ComputeSignature(string value)
    {
        return Sha256Hex(_prefix + value + _suffix);
    }

    private static string Sha256Hex(string text)
    {
        SHA256Managed sHA256Managed = new SHA256Managed();
        StringBuilder stringBuilder = new StringBuilder();
        byte[] byteArray = Encoding.UTF8.GetBytes(text);
        int byteCount = Encoding.UTF8.GetByteCount(text);
        byte[] array = sHA256Managed.ComputeHash(byteArray, 0, byteCount);
        // Appends one formatted piece per byte of the 32-byte digest, in digest order.
        foreach (byte b in array)
        {
            stringBuilder.Append(b.ToString(DecodeString("\u007f<", "")));
        }

        return stringBuilder.ToString();
    }

    private static string DecodeString(string encoded, string key)
    {
        // Reads key[0] to key[3], so key must hold at least four characters; their code units are
        // summed into one char.
        char c = (char)(key[0] + key[1] + key[2] +
                        key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // % binds before ^, so each char is XORed with (c + 7i) mod 255; with key "ABCD" c is
            // 266, giving masks 11, 18, 25 and so on, and applying the same call twice restores
            // the input.
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }
}
