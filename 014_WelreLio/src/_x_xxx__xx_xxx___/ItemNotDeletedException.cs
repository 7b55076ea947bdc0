/*
 * Exception that records the Guid of an item that was not deleted; its message is the Obscure
 * output followed by the id.
 */
using System;
namespace WelreLio._x_xxx__xx_xxx___;

public class ItemNotDeletedException : Exception
{
    public System.Guid ItemId { get; private set; }
    public ItemNotDeletedException(System.Guid itemId) : base(Obscure("ÜÐß×Ô°³«±ü\u0097\u0085Ñ\u0099csgc}WO\u0011Y\u001F*$:0B\u001D\u0018\u0016\n¥èüÿÒ\u0088ÁÙÉä®ª°\u0093\u0093ÔÕ", "") + itemId)
    {
        ItemId = itemId;
    }

    /// <summary>
    /// Reads seed[0] through seed[3] for the key, so shorter seeds throw; each character is then
    /// XORed with a rolling value that grows by 7 per position, modulo 255.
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
