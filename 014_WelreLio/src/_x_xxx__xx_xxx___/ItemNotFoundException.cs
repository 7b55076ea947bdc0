/*
 * Exception that records the Guid of an item that was not found; its message is the Obscure output
 * followed by the id.
 */
using System;
namespace WelreLio._x_xxx__xx_xxx___;

public class ItemNotFoundException : Exception
{
    public System.Guid ItemId { get; private set; }

    public ItemNotFoundException(System.Guid itemId) : base(Obscure("ùË²¨¹«\u0096\u008C\u0094×\u008Ai-uxV@FVJ l2z\u0015\0\0\u0003\u001Aìÿ²íÈÆÚ\u0095Ø¬¯¢ø±\u0089\u0099Ô\u009E{cbl%\u0006", "KÔå²Êíl{L") + itemId)
    {
        ItemId = itemId;
    }

    /// <summary>
    /// Same self-inverse XOR as the other exceptions: the key is the first four seed characters
    /// summed, and character i is XORed with (key + 7i) % 255.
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
