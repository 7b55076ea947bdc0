/*
 * Makes and checks SHA-256 based hash strings for a date, a number and a kind. The constructor
 * fixes a suffix once, and every hash covers prefix + payload + suffix. ComputeHash and Verify
 * therefore agree only when built with the same prefix.
 */
using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_;
public sealed class DateStampHasher
{
    private readonly string _suffix;
    private readonly string _prefix;

    public DateStampHasher(string prefix)
    {
        _prefix = prefix;
        System.Text.StringBuilder builder = new(SuffixSeed);
        int index = 0;
        string characters = Decode("=#!+\u0016\u001E\u0004\u000Ct||`dV^F", ")n\u007FñX\u0007");
        // Runs five times (5425, 5096, 4767, 4438, 4109, then 3780 ends the loop), appending each
        // number and the next decoded character.
        for (int number = 5425; number > 4000; number -= 329)
        {
            _ = builder.Append(number.ToString());
            _ = builder.Append(characters[index]);
            index++;
        }

        _suffix = builder.ToString();
    }


    public bool Verify(DateTime date, int number, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__ kind,
        string hash)
    {
        if (ComputeHash(date, number, kind) == hash)
            return true;
        // A hash over only the date's binary form is also accepted, so number and kind go
        // unchecked on this path.
        if (ComputeHash(date.ToBinary().ToString()) == hash)
            return true;
        return false;
    }


    /// <summary>
    /// The parts are joined with no separators, so number 12 and kind 3 end the payload with "123".
    /// </summary>
    public string ComputeHash(DateTime date, int number, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__ kind)
        => ComputeHash($"{date.ToBinary()}{number}{(int)kind}");


    private string ComputeHash(string value)
        => Sha256Hex(_prefix + value + _suffix);

    
    private static string Sha256Hex(string text)
    {
        System.Security.Cryptography.SHA256Managed sha = new();
        System.Text.StringBuilder builder = new();
        // Each digest byte is formatted with a decoded format string and appended in digest order.
        foreach (byte value in sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text), 0, System.Text.Encoding.UTF8.GetByteCount(text)))
            _ = builder.Append(value.ToString(Decode("¾ÿ", "\u0019þ¯þß\u0095ÚÜí@/%ä")));
        return builder.ToString();
    }


    private static string Decode(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] characters = value.ToCharArray();

        for (int index = 0; index < characters.Length; index++)
            characters[index] = (char)(characters[index] ^ (seed + (index * 7)) % 255);

        return new string(characters);
    }

    #region Private Members

    private static readonly string SuffixSeed = Decode("",
        "/³â\u001FþÙ\u00A0<k2ñ\u0005");

    #endregion
}
