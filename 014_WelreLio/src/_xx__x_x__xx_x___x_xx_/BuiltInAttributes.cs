/*
 * Builds attribute definitions for a brain from a fixed lookup table. GetId checks that the table
 * row for an attribute matches it, then passes the brain id and a string ending in the row's name
 * to ___xxxx_xx_x__xxxx____._x_x_xx_x_xxxx_xxx___x_. CreateDefinition reuses that id and adds the
 * row's name and data type to a new _x_xx_x__x_x_x___x__x___.
 */
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    public static class BuiltInAttributes
    {
        /// <summary>
        /// XORs each character with (e + i * 7) % 255, where e is the sum of the first four key
        /// characters, so a key shorter than four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string text, string key)
        {
	        var e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = text.ToCharArray();
            for (int i = 0; i < s.Length; i++)
                s[i] = (char)(s[i] ^ ((e + i * 7) % 255));
            return new string(s);
        }

        /// <summary>
        /// CreateDefinition uses this for both creation and modification time, so every definition
        /// it builds carries the same timestamps.
        /// </summary>
        static readonly System.DateTime FixedTimestamp = new System.DateTime(2018, 10, 29, 0, 0, 0, System.DateTimeKind.Utc);

        /// <summary>
        /// Flat rows of three per attribute: enum value, name, data type. Attribute n starts at
        /// index n * 3, so Primary uses indices 0, 1 and 2.
        /// </summary>
        static readonly object[] Definitions = new object[] {
            BuiltInAttributes.BuiltInAttribute.Primary, Decode("5  #:\u000C\u001F_\rù÷ë¸õÐ\u0087ÙÑÛ¢¨º", "½\u001A\u0018Q*â!C"), _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx__xx____xx__xxxxxx.Integer,
        };

        public enum BuiltInAttribute
        {
            Primary = 0,
        }

        public static _x_xx_x__x_x_x___x__x___ CreateDefinition(System.Guid brainId, BuiltInAttributes.BuiltInAttribute attribute)
        {
            int e = (int)attribute;
            System.Guid s = GetId(brainId, attribute);
            string t = Decode("", "úyÕ[ô\u0017") + (string)Definitions[e * 3 + 1];
            _xxx__xx____xx__xxxxxx dt = (_xxx__xx____xx__xxxxxx)Definitions[e * 3 + 2];
            return new _x_xx_x__x_x_x___x__x___() { Id = s, BrainId = brainId, CreationDateTime = FixedTimestamp, ModificationDateTime = FixedTimestamp, DataType = dt, Name = t };
        }

        public static System.Guid GetId(System.Guid brainId, BuiltInAttributes.BuiltInAttribute attribute)
        {
            int e = (int)attribute;
            // Checks that table order matches the enum numbering; a value past the table's end
            // throws IndexOutOfRangeException before reaching this check.
            if ((BuiltInAttributes.BuiltInAttribute)Definitions[e * 3] != attribute)
            {
                throw new System.Exception(Decode("", "Ã~\u00829ëT{\u0006"));
            }
            string s = Decode("ìßÞÀÞ¯\u008F¹²²\u0081Â", "m¦d'fx²R\u0086±\u008A¤") + (string)Definitions[e * 3 + 1];
            return WelreLio._x_______xxx_xxx__x_x_.___xxxx_xx_x__xxxx____._x_x_xx_x_xxxx_xxx___x_(brainId, s);
        }
    }
}
