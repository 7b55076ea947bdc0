/*
 * Exception that records the Guid of a failed item; its message comes from Obscure and does not
 * include the id.
 */
using System;
namespace WelreLio._x_xxx__xx_xxx___;

public class ItemFailedException : Exception
{
    public System.Guid ItemId { get; private set; }

    public ItemFailedException(System.Guid itemId) : base(Obscure("\u0087µ¯¥´Ã\u0098\u0094\u0089ub}ayG\nWWMf,t+\u0010\0\u0006\u0016\nà¬çòÎÝÈÞÉä¼º°\u008C\u0082Î\u0093\u0095h\u007FwkIII\u0015L1#'9+\u0003M\0\u0013íü÷ÿêÖ\u0082", "\u0008\u009Bô(tÆñ¥ µ"))
    {
        ItemId = itemId;
    }

    /// <summary>
    /// XORs each character with (key + i * 7) % 255, where key is the sum of the seed's first four
    /// characters cut to 16 bits; running it again with the same seed restores the input, and the
    /// seed must have at least four characters.
    /// </summary>
    private static string Obscure(string text, string seed)
    {
        var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
        return new string(chars);
    }
}
