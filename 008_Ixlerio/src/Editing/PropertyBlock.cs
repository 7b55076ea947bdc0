/*
 * Holds a flat set of named string properties that are parsed from a delimited text form and
 * written back to it, and each property value can itself hold named sub-values. Parse checks and
 * cuts off the outer delimiters, then fills _properties from PropertyRegex matches. GetValue,
 * GetSubValue and SetSubValue then read or rewrite entries, and ToString rebuilds the delimited
 * text. Sub-values are not stored separately: each access reparses the property's text with
 * ValueRegex, and SetSubValue reserializes the whole property. Literal delimiters, separators,
 * patterns and messages are kept encoded and recovered at run time through Decode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.Editing
{
    public class PropertyBlock
    {
        public static PropertyBlock Parse(string source)
        {
            // The prefix and suffix checks ignore case; both encoded delimiters are two characters
            // long, which the fixed Substring cut below relies on.
            if (!source.StartsWith(Decode("\0i", "·Û\u007F'\u009D0C¹"), StringComparison.OrdinalIgnoreCase) || !source.EndsWith(Decode("ck", "n\"Ëí°\u0086Ì_ìD"), StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(Decode("´kzrvHL\u000FWI09;;\u0015\u0013\u000B\u0006\\ðóÿìþÞ", ""));
            }
            // Keeps only the text between the two-character prefix and the two-character suffix.
            source = source.Substring(2, source.Length - 4);
            PropertyBlock block = new PropertyBlock();
            // Group 1 of each match becomes the key and group 2 the value; a key that matches
            // again later overwrites the earlier value.
            foreach (Match match in PropertyRegex.Matches(source))
            {
                string key = match.Groups[1].Value;
                string value = match.Groups[2].Value;
                block._properties[key] = value;
            }
            return block;
        }

        /// <summary>
        /// Returns null rather than an empty string when the name is absent, which GetSubValue and
        /// SetSubValue use to detect a missing property.
        /// </summary>
        public string GetValue(string name)
        {
            if (_properties.ContainsKey(name))
            {
                return _properties[name];
            }
            return null;
        }

        /// <summary>
        /// Splits one property's text into sub-key and sub-value pairs using ValueRegex, with later
        /// duplicates winning as in Parse.
        /// </summary>
        private static Dictionary<string, string> ParseValues(string source)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (Match match in ValueRegex.Matches(source))
            {
                string key = match.Groups[1].Value;
                string value = match.Groups[2].Value;
                dictionary[key] = value;
            }
            return dictionary;
        }

        /// <summary>
        /// Reparses the named property on every call and returns null when either the property or
        /// the sub-key is missing.
        /// </summary>
        public string GetSubValue(string name, string subName)
        {
            string text = GetValue(name);
            if (text == null)
            {
                return null;
            }

            Dictionary<string, string> dictionary = ParseValues(text);
            if (dictionary.ContainsKey(subName))
            {
                return dictionary[subName];
            }

            return null;
        }

        /// <summary>
        /// Read-modify-write: an absent property starts as empty text and a null value deletes the
        /// sub-key. The remaining pairs are then written back in the dictionary's enumeration
        /// order, joined by a decoded separator, each written as key, decoded joiner and value.
        /// Clearing the only sub-key with null leaves empty text, so the property name itself is
        /// dropped from _properties.
        /// </summary>
        public void SetSubValue(string name, string subName, string value)
        {
            string text = GetValue(name);
            if (text == null)
            {
                text = "";
            }

            Dictionary<string, string> dictionary = ParseValues(text);
            if (value != null)
            {
                dictionary[subName] = value;
            }
            else if (dictionary.ContainsKey(subName))
            {
                dictionary.Remove(subName);
            }

            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            foreach (string item in dictionary.Keys)
            {
                if (num > 0)
                {
                    stringBuilder.Append(Decode("ý", "_é¥×å>9\u0005"));
                }

                stringBuilder.Append(item + Decode("N", "") + dictionary[item]);
                num++;
            }

            text = stringBuilder.ToString();
            if (text.Length > 0)
            {
                _properties[name] = text;
            }
            else if (_properties.ContainsKey(name))
            {
                _properties.Remove(name);
            }
        }

        /// <summary>
        /// Returns an empty string without delimiters when there are no properties. Otherwise it
        /// wraps the entries in decoded opening and closing delimiters, separates them with a
        /// decoded separator, and writes each one as name, decoded text, value and decoded text.
        /// </summary>
        public override string ToString()
        {
            if (_properties.Count == 0)
            {
                return "";
            }

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(Decode("&\u000B", "Ñlyd£ÚeKÈb4^X\u0015"));
            int num = 0;
            foreach (string item in _properties.Keys)
            {
                if (num > 0)
                {
                    stringBuilder.Append(Decode("*", "g~ô/"));
                }

                stringBuilder.Append(item + Decode("cG", "9ú(\u0002\"ÍI\u001B") + _properties[item] + Decode("\u0085", ""));
                num++;
            }

            stringBuilder.Append(Decode("5\u0019", "\n¬¦¾.qè"));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// XORs each character with (c + 7·i) % 255, where c is the sum of the key's first four
        /// characters cast to char. The output has the same length as value, and running it again
        /// with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }

            return new string(array);
        }

        /// <summary>
        /// Maps each property name to its raw property text; filled by Parse and SetSubValue and
        /// read by every accessor.
        /// </summary>
        private Dictionary<string, string> _properties = new Dictionary<string, string>();

        private static readonly string PropertyPattern = Decode("\u001Ae7lgh~K1/Z\"¬¤¶", "DrI2\u001D");

        private static readonly Regex PropertyRegex = new Regex(PropertyPattern, RegexOptions.Compiled);

        private static readonly string ValuePattern = Decode("", "");

        private static readonly Regex ValueRegex = new Regex(ValuePattern, RegexOptions.Compiled);
    }
}
