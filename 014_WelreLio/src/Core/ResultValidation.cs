using WelreLio.Core;

namespace WelreLio.Core;

public sealed class ResultValidation
{
    private readonly string _salt;
    private readonly string _key;

    public ResultValidation(string key)
    {
        _key = key;
        System.Text.StringBuilder builder = new(SaltPrefix);

        var index = 0;
        string? chars = Decode("", "");
        for (int? number = 5425; number > 4000; number -= 329)
        {
            builder.Append(number.ToString());
            builder.Append(chars[index]);
            index++;
        }

        _salt = builder.ToString();
    }

    public bool Validate(DateTime date, int count,
        Models.TransactionType type, string hash)
    {
        if (ComputeHash(date, count, type) ==
            hash)
            return true;
        if (ComputeHash(date.ToBinary().ToString()) == hash)
            return true;

        return false;
    }

    public string ComputeHash(DateTime date, int count,
        Models.TransactionType type)
    {
        return ComputeHash(
            $"{date.ToBinary()}{count}{(int)type}");
    }


    private string ComputeHash(string value)
    {
        return Sha256Hex(_key + value + _salt);
    }

    static private string Sha256Hex(string text)
    {
        System.Security.Cryptography.SHA256Managed sha = new();
        System.Text.StringBuilder builder = new();

        byte[]? bytes = System.Text.Encoding.UTF8.GetBytes(text);
        bytes = sha.ComputeHash(bytes, 0, System.Text.Encoding.UTF8.GetByteCount(text));
        foreach (var b in bytes) builder.Append(b.ToString(Decode("°ý", "¢\u0090ã±\r_gZ\u008DÔl\u0010ðû")));

        return builder.ToString();
    }

    static private string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] +
                        key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    #region Private Variables

    static private readonly string SaltPrefix =
        Decode("", "He\u0008\u0016ð£B62ÕÜ=©");

    #endregion
}
