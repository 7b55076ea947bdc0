/*
 * Reads and writes a delimited list of key/value parameters, where each value may hold its own
 * list of sub-key/value pairs. Parse checks and strips the outer two-character delimiters, then
 * fills a dictionary from regex matches. GetSubValue and SetSubValue parse a value's sub-list
 * again on every call, and SetSubValue writes the rebuilt list back. ToString builds the outer
 * text again from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.Editing
{
    public class LabelParams
    {
        private static readonly string ParamPattern = Decode("\u009Bæ¶ãæëÿÌ°¬Û\\\"&4", "ïi: X°\u0007Ø\u001AÃ");
        /// <summary>
        /// Built once in the static initializer and shared by all instances; group 1 gives the key
        /// and group 2 the value.
        /// </summary>
        private static readonly Regex ParamRegex = new Regex(ParamPattern, RegexOptions.Compiled);
        private static readonly string SubParamPattern = Decode("¸ÌÀ\u0087\u0097\u0089çêáõþ\u0086ºÉÉ¤*!", "");
        private static readonly Regex SubParamRegex = new Regex(SubParamPattern, RegexOptions.Compiled);
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public static LabelParams Parse(string text)
        {
            // Prefix and suffix are both compared without regard to case, and text that fails
            // either check throws instead of producing an empty result.
            if (!text.StartsWith(Decode("¹¢", ""), StringComparison.OrdinalIgnoreCase) || !text.EndsWith(Decode("}a", ""), StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(Decode("s/>.:4\0K\u0013\rôõç÷é×ÏÂ\u0098Ì¿£\u00A0º\u009A", "L\u0017H\u008Eê"));
            }
            // Drops the two-character prefix and suffix; for example, a 10-character input leaves
            // the 6 characters starting at index 2.
            text = text.Substring(2, text.Length - 4);
            LabelParams labelParams = new LabelParams();
            foreach (Match item in ParamRegex.Matches(text))
            {
                string value = item.Groups[1].Value;
                string value2 = item.Groups[2].Value;
                // Assigning through the indexer means a repeated key keeps its last value instead
                // of throwing.
                labelParams.values[value] = value2;
            }

            return labelParams;
        }

        public string GetValue(string key)
        {
            if (this.values.ContainsKey(key))
            {
                return this.values[key];
            }

            return null;
        }

        /// <summary>
        /// Builds a new dictionary on every call with nothing cached, so the next read sees edits
        /// made through SetSubValue.
        /// </summary>
        private static Dictionary<string, string> ParseSubValues(string text)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (Match item in SubParamRegex.Matches(text))
            {
                string value = item.Groups[1].Value;
                string value2 = item.Groups[2].Value;
                dictionary[value] = value2;
            }

            return dictionary;
        }

        public string GetSubValue(string key, string subKey)
        {
            string text = this.GetValue(key);
            // A missing key and a missing sub-key both return null, so callers cannot tell them
            // apart.
            if (text == null)
            {
                return null;
            }

            Dictionary<string, string> dictionary = ParseSubValues(text);
            if (dictionary.ContainsKey(subKey))
            {
                return dictionary[subKey];
            }

            return null;
        }

        public void SetSubValue(string key, string subKey, string value)
        {
            string text = this.GetValue(key);
            if (text == null)
            {
                text = "";
            }

            Dictionary<string, string> dictionary = ParseSubValues(text);
            // A null value removes the sub-key; any other value, including an empty string, adds
            // or replaces it.
            if (value != null)
            {
                dictionary[subKey] = value;
            }
            else if (dictionary.ContainsKey(subKey))
            {
                dictionary.Remove(subKey);
            }

            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            // Rebuilds the sub-list in the dictionary's enumeration order, putting a separator
            // only between entries.
            foreach (string dictionaryKey in dictionary.Keys)
            {
                if (num > 0)
                {
                    stringBuilder.Append(Decode("ò", "Vô¥Ø`Ù'`K?[ü\u007F=ø"));
                }

                stringBuilder.Append(dictionaryKey + Decode("\u001B", "êÍ\u0014T\"\u00ADLÍ\u0086÷") + dictionary[dictionaryKey]);
                num++;
            }

            text = stringBuilder.ToString();
            // An emptied sub-list removes the whole key instead of storing an empty value.
            if (text.Length > 0)
            {
                this.values[key] = text;
            }
            else if (this.values.ContainsKey(key))
            {
                this.values.Remove(key);
            }
        }

        public override string ToString()
        {
            // With no parameters the result is an empty string, without the outer delimiters.
            if (this.values.Count == 0)
            {
                return "";
            }

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(Decode("ÞÃ", "4UY\u0002EÕ¤ÛU\u0084õ"));
            int num = 0;
            foreach (string key in this.values.Keys)
            {
                if (num > 0)
                {
                    stringBuilder.Append(Decode("&", "µWÀ8ß\u009CzÊ\u000E\\nÁ\u0003\u0002é+yd"));
                }

                stringBuilder.Append(key + Decode("\u001E\u0008", "Î}scJúã") + this.values[key] + Decode("L", "\u008Fv'A$\u0083o"));
                num++;
            }

            stringBuilder.Append(Decode("×<", ""));
            return stringBuilder.ToString();
        }

        private static string Decode(string data, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = data.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }

            return new string(array);
        }
    }
}
