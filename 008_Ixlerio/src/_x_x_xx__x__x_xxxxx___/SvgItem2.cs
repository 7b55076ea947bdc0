/*
 * Holds string entries parsed from a text that must start and end with fixed two-character
 * delimiters, where each entry's value can itself be a list of name/value properties. Parse checks
 * and strips the delimiters and fills the entry dictionary from regex matches. GetProperty and
 * SetProperty re-parse an entry's value on every call, and SetProperty writes the whole value
 * back. ToString rebuilds delimited text from the entries. Every literal is produced at run time
 * by Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
      public class SvgItemAttributes
    {
                #region c_SvgItem2
        public static SvgItemAttributes Parse(string text)
        {
            // The comparison ignores case, so the delimiters match in either case.
            if (!text.StartsWith(Decode("\u009A\u008F", "oº\u009AÛè\u0018_>ÊQVí7RR"), System.StringComparison.OrdinalIgnoreCase) || !text.EndsWith(Decode("¶\u009C", "Rù\u0012A|3"), System.StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(Decode("", "ÍÜã=5"));
            }

            // Decode returns as many characters as it is given, so each delimiter is two
            // characters and this drops exactly two from each end.
            text = text.Substring(2, text.Length - 4);
            SvgItemAttributes result = new SvgItemAttributes();

            foreach (Match match in entryRegex.Matches(text))
            {
                string key = match.Groups[1].Value;
                string entryValue = match.Groups[2].Value;

                // If a key matches more than once, the last match wins.
                result.values[key] = entryValue;
            }

            return result;
        }

        /// <summary>
        /// Returns null for a missing key, and GetProperty and SetProperty rely on that to mean no
        /// entry.
        /// </summary>
        public string GetValue(string key)
        {


            if (values.ContainsKey(key))
            {
                return values[key];


            }
            return null;
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, wrapped to 16 bits. Each character
        /// is XORed with (seed + 7i) % 255, since % binds tighter than ^. For example, a seed of
        /// 400 gives 145 for i = 0 and 152 for i = 1.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);

            return new string(chars);
        }
        /// <summary>
        /// Builds a new dictionary on each call, so changes to the result do not reach the stored
        /// entry until SetProperty writes it back. If a name repeats, the last match wins.
        /// </summary>
        private static Dictionary<string, string> ParseProperties(string text)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();

            foreach (Match match in propertyRegex.Matches(text))
            {
                string name = match.Groups[1].Value;
                string propertyValue = match.Groups[2].Value;
                properties[name] = propertyValue;
            }

            return properties;
        }

        private Dictionary<string, string> values = new Dictionary<string, string>();

        public SvgItemAttributes() { }

        /// <summary>
        /// Both patterns are decoded and compiled once, when the type is first used. Group 1 of
        /// each match is the key or name and group 2 is the value.
        /// </summary>
        private static readonly string entryPattern = Decode("", "æÃú\u00ADtôÎ¨¡\u0094");
        private static readonly Regex entryRegex = new Regex(entryPattern, RegexOptions.Compiled);
        private static readonly string propertyPattern = Decode("å\u008F\u0085ÀÒÊªÕ/7<@|\u000B\u000Bj\u0015l", "7kn¼3\u000E\u001F£*");
        private static readonly Regex propertyRegex = new Regex(propertyPattern, RegexOptions.Compiled);

        /// <summary>
        /// Returns null when either the entry or the property is missing.
        /// </summary>
        public string GetProperty(string key, string name)
        {
            string text = GetValue(key);

            if (text == null)
                return null;

            Dictionary<string, string> properties = ParseProperties(text);
            if (properties.ContainsKey(name))
            {

                return properties[name];


            }
            return null;
        }
        /// <summary>
        /// Passing a null value removes the property. A missing entry is treated as empty text, so
        /// setting a property on it creates the entry.
        /// </summary>
        public void SetProperty(string key, string name, string value)
        {
            string text = GetValue(key);

            if (text == null)
                text = "";

            Dictionary<string, string> properties = ParseProperties(text);

            if (value != null)
                properties[name] = value;
            else if (properties.ContainsKey(name))
                properties.Remove(name);


            StringBuilder builder = new StringBuilder();
            int count = 0;
            foreach (string propertyName in properties.Keys)
            {
                // The separator goes only between properties, never before the first one.
                if (count > 0) builder.Append(Decode("\u0005", "4Þ\u000B \u000C\n\u0095¿·\u008B®\u0018oÎ"));
                builder.Append(propertyName + Decode(" ", "zÞ\u009D#\u001BÅ]ÁKçIì\tN\u0093\u0003") + properties[propertyName]);
                count++;
            }


            text = builder.ToString();

            // If no properties are left, the entry is removed rather than stored as empty text.
            if (text.Length > 0)
                values[key] = text;
            else if (values.ContainsKey(key))
                values.Remove(key);
        }

        public override string ToString()
        {
            // With no entries, returns empty text without delimiters, which Parse would reject.
            if (values.Count == 0)
                return "";
            StringBuilder builder = new StringBuilder();
            builder.Append(Decode("îó", "\u0095\u009Eí²Å*òÐÑøk"));

            int count = 0;
            foreach (string key in values.Keys)
            {
                if (count > 0) builder.Append(Decode("\u001B", "ýÆm\t"));
                builder.Append(key + Decode("G£", "") + values[key] + Decode("ù", "+ïtLÖqÄtÒ\u0015<}Ô\u001B¢d"));
                count++;
            }

            builder.Append(Decode("\u0005\t", "ËÙ&`¤w^ñ¬\u0096\u0083D}"));

            return builder.ToString();
        }


        #endregion

    }



    // MarkerCharacters is declared once, as the built Editing/MarkerCharacters.2.cs: the same static class member for member
    // (the marker range 62464-62719 and the reserved range 62720-62975, FindMarkers, TrimMarkers, RemoveMarkers,
    // IsMarker); nothing here calls it.


    public class PositionInfo
    {
        public float X;
        public float Y;
        /// <summary>
        /// Starts as true, so a new position counts as visible until it is cleared.
        /// </summary>
        public bool Visible = true;
    }

    // TextSelection is declared once, as the built Editing/TextSelection.cs: the same class member for member (read-only flag,
    // start, end and caret positions, a second start/end pair cleared on each move, a flag reset on each move, the
    // bounds, copy constructor, restore from a snapshot, equality over the five positions, extend and collapse to the
    // caret, ToString with hidden separators of the same lengths) under other names; nothing here calls it.
}
