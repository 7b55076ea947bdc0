/*
 * An exception that carries an item name and a numeric value. The message joins decoded text
 * around both, and the two values are also kept as readonly fields, so handlers can read them
 * without parsing the message.
 */
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    using System;

    public class ItemException : Exception
    {
        public readonly string ItemName;
        public readonly long ItemValue;
        /// <summary>
        /// itemValue is joined into the message using its default long-to-string conversion.
        /// </summary>
        public ItemException(string itemName, long itemValue)
            : base(DecodeString("mEE\u0018Z(\"!<\nI\u0003\u0007\u001Fæé³û×ÉÆÚÜ¦§·ù\u0081\u0093ÔÕ", "\u0088gt¾!CÙè\u009DI,") + itemName + DecodeString("½º", "") + itemValue + DecodeString("", "å\u0081oØØ}æ7"))
        {
            ItemName = itemName;
            ItemValue = itemValue;
        }
        private static string DecodeString(string encoded, string key)
        {
            char xor_key = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringChars = encoded.ToCharArray();

            for (int i = 0; i < stringChars.Length; i++)
            {
                stringChars[i] = (char)(stringChars[i] ^ ((xor_key + (i * 7)) % 255));
            }

            return new string(stringChars);
        }
    }
}
