/*
 * Exception that keeps an item's name and numeric value as public readonly fields and builds its
 * message from decoded text placed around them.
 */
using System;

namespace WelreLio.Common
{
    public class ItemException : Exception
    {
        public readonly string ItemName;
        public readonly long ItemValue;

        /// <summary>
        /// The message is the decoded prefix, the item name, a decoded separator, the value in
        /// default formatting and a decoded suffix, joined in that order.
        /// </summary>
        public ItemException(string itemName, long itemValue)

            : base(Decode("^xj\u0005I]U4/'v.\u0014\n\u0011\u001C\u00A0æøôõÏËÓÔÚæ¬\u00A0áÂ", "\u009A\u00033?·fb") + itemName +
                   Decode("ñÆ", "ÍÀ@\u0011i£Ç\u008C2@C>") + $"{itemValue}" + Decode("", "²:ðHtzl}\u0010\aN"))
        {
            this.ItemName = itemName;
            this.ItemValue = itemValue;
        }

        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
