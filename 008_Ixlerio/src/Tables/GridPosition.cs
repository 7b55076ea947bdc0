/*
 * Holds three integer coordinates; == and != go through ValueType.Equals, which compares X, Y and
 * Z field by field, and ToString builds text from X and Y joined by strings rebuilt at run time by
 * Decrypt.
 */
namespace Ixlerio.Tables;

public struct GridPosition
{
    public int X { get; private set; }

    public int Y { get; private set; }

    public int Z { get; private set; }

    public GridPosition(int x, int y, int z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public static bool operator ==(GridPosition left, GridPosition right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(GridPosition left, GridPosition right)
    {
        return !left.Equals(right);
    }

    public override string ToString()
    {
        return Decrypt("\u009A", "ÎUX6\\\u008B÷,{\u009Ep") + $"{X}" + Decrypt("ìç", "¬,²5¢¹§(Ã") + $"{Y}" + Decrypt("M", "¦\u0008\u0094!Á`Vã3\n");
    }

    private static string Decrypt(string text, string key)
    {
        // The key needs at least four characters; their sum, wrapped to 16 bits by the char cast,
        // seeds a per-position XOR mask of (seed + 7i) mod 255.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }
}
