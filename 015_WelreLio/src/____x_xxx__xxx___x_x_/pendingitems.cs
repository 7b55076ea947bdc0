/*
 * Keeps text entries under fresh Guid keys so that callers can remove exactly the entry they
 * added, and joins all texts into one description string.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class pendingitems
    {
        private Dictionary<Guid, string> items = new Dictionary<Guid, string>();

        public bool hasitems()
        {
            return items.Count > 0;
        }

        public string describe()
        {
            var result = "";
            // Dictionary enumeration order is unspecified; an empty collection yields an empty
            // string.
            foreach (var vx in items.Values)
            {
                result += decode("yW¡", "³\u0087ëL=\u008C|Â0") + vx;
            }

            return result;
        }

        public Guid add(string text)
        {
            // Every call creates a new key, so adding the same text twice stores two separate
            // entries.
            var id = Guid.NewGuid();
            items[id] = text;
            return id;
        }

        public void remove(Guid id)
        {
            // Ids that are not present are ignored.
            if (items.ContainsKey(id))
            {
                items.Remove(id);
            }
        }

        public bool contains(string text)
        {
            // A linear scan over all stored values.
            var found = items.ContainsValue(text);
            if (found)
            {
                return true;
            }

            return false;
        }

        private static string decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }
    }
}
