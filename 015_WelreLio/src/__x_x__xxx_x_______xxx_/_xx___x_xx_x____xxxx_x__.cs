/*
 * Holds strings under freshly generated `Guid` keys. Adding returns the key, which is later used
 * to remove that entry. The other members report whether anything is held, whether a given string
 * is held, or all values joined together.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class _xx___x_xx_x____xxxx_x__
    {
        public bool _xx___xx_x_xx_xx____x_()
        {
            return entries.Count > 0;
        }

        /// <summary>
        /// Each value is preceded by the same decoded separator, in dictionary enumeration order.
        /// An empty store returns "".
        /// </summary>
        public string __xxxxxxxxx_x_xx_x_xx_x()
        {
            string result = "";
            foreach (string value in entries.Values)
                result += Decode("9\u0017a", "") + value;
            return result;
        }

        /// <summary>
        /// Duplicate strings are allowed, and each one gets its own key.
        /// </summary>
        public Guid _x_x_xxxx_xxxx__xxxx__x(string value)
        {
            var id = Guid.NewGuid();
            entries[id] = value;
            return id;
        }

        /// <summary>
        /// An unknown key is ignored.
        /// </summary>
        public void __x__x_x__x_x_xx__xx____(Guid id)
        {
            if (entries.ContainsKey(id))
                entries.Remove(id);
        }

        public bool _xx_x_xxx___xxxxx__x_xxx(string value)
        {
            return entries.ContainsValue(value);
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private Dictionary<Guid, string> entries = new Dictionary<Guid, string>();
    }
}
