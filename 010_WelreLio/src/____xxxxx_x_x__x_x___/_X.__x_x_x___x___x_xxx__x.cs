/*
 * Holds a fixed table of alternating entries, each a text followed by a hex colour string, all
 * decoded once when the class initialises. Callers read pair n as the text at element 2n and the
 * colour at element 2n+1, and the count property gives the number of pairs.
 */
namespace WelreLio.____xxxxx_x_x__x_x___;

using WelreLio._x__xx___x_xx___xx_x____;

public static class _x_x__xx_xx___x_x_x___
{
    /// <summary>
    /// Twenty elements make ten pairs; the final null is the colour of pair nine.
    /// </summary>
    private static string[] _entries =
    [
        Decode("_q\u007F", "&é¥W*àS&²"),
        Decode("I\u0017\u001EO¶½¤", ""),
        Decode("õ³©¡±¸", "\u0014Í\u0097Ax;½f\u000C"),
        Decode("", "!(Iú\u000C\u0085>\u000Eæ$vbÌ\u000C"),
        Decode("", ""),
        Decode("c#z4lR]", "6\tM³ÝE\u009CÚ°d\u009A\u0006ñ\u000B|\u000C\u00AD"),
        Decode("7\u0013ïûñ", "C\r¤\u0083úÆ\u0088\u0089YKúj<"),
        Decode("", "\u0081)\u000Bk\u0008qOù¸\u000CÜ"),
        Decode("", ""),
        Decode("\u000E\u0004\u000Bzy`g", "äL\u00ADNi#>\u0087\u0001â¡z\u0084"),
        Decode("ÁùÂÆ", ""),
        Decode("", ""),
        Decode("òÛË\u00A0", "/ky\u009CZ\u000C7"),
        Decode("QI°·¾óú", "\u001DMEÂ"),
        Decode("C\u007F|vAB", ""),
        Decode("\t\u0007Y\u000Fv/g", ""),
        Decode("%\u0013îäêâ", "à`\u0012 o"),
        Decode("sngV_\u0010\u0019", ""),
        Decode("âÜÔ¤", "\u0014\u0015ÀÂß"),
        null
    ];

    public static string __x_xxx_____xx_xx_x_xx_(int index)
    {
        return _entries[index * 2];
    }

    public static WelreLio.Graphics.ArgbColor ____xx__xx__x_____xx_x_(int index)
    {
        var value = _entries[index * 2 + 1];
        // A null colour, as in the last pair, maps to Transparent instead of being parsed.
        if (value == null)
        {
            return WelreLio.Graphics.ArgbColor.Transparent;
        }

        return WelreLio.Graphics.ArgbColor.ParseHex(value, WelreLio.Graphics.ArgbColor.Black);
    }

    public static int __xx__xx_x_x_xx_xx_x__x_ => _entries.Length / 2;

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // The mask is (seed + 7i) mod 255, since % binds tighter than ^; with seed 100, the
            // character at i = 2 is XORed with 114, and applying the same mask again restores it.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
