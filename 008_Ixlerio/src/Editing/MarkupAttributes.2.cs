/*
 * Parses and rebuilds a delimited text of named sections, each holding its own list of key/value
 * properties. Parse checks the outer delimiters, strips two chars from each end and fills
 * _sections from SectionPattern matches. GetProperty and SetProperty reparse one section's text
 * with PropertyPattern on every call, and SetProperty writes the rebuilt text back. ToString joins
 * the sections again with delimiters and separators. Every literal string, both regex patterns
 * included, is produced at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
namespace Ixlerio.Editing
{
    public class MarkupAttributes
    {
        private static readonly string SectionPatternText = Decode("\u001Cg5byj|M7-XÜ¢¦´", "jµÈK÷úOù(c)c");
        private static readonly Regex SectionPattern = new Regex(SectionPatternText, RegexOptions.Compiled);
        /// <summary>
        /// Maps each section name to its raw property text. SetProperty removes a section whose
        /// rebuilt text would be empty.
        /// </summary>
        private Dictionary<string, string> _sections = new Dictionary<string, string>();
        private static readonly string PropertyPatternText = Decode("", "øõp_«¥V¢ð4");
        private static readonly Regex PropertyPattern = new Regex(PropertyPatternText, RegexOptions.Compiled);
        public static MarkupAttributes Parse(string text)
        {
            // Both delimiter checks ignore case. Text without them is rejected with a plain
            // Exception before any parsing.
            if (!text.StartsWith(Decode("eN", "£Q\u0007cO\u0019Ø|0á"), StringComparison.OrdinalIgnoreCase) || !text.EndsWith(Decode("°\u009A", "s´\u0099×sæk;â"), StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(Decode("øÖÉ§¡½¿Â\u0088\u0084\u0083\u008CooaoGZ\u0010DG+82\"", ""));
            }
            // Drops the two-char opening and closing delimiters, leaving only the section list for
            // SectionPattern.
            text = text.Substring(2, text.Length - 4);
            MarkupAttributes result = new MarkupAttributes();
            Match match = SectionPattern.Match(text);
            while (match.Success)
            {
                string key = match.Groups[1].Value;
                string value = match.Groups[2].Value;
                // A repeated section name keeps the value of its last match.
                result._sections[key] = value;
                match = match.NextMatch();
            }
            return result;
        }

        public string GetSection(string name)
        {
            if (_sections.ContainsKey(name))
            {
                return _sections[name];
            }
            return null;
        }

        /// <summary>
        /// Parses afresh on each call, so properties exist only inside the section text and are
        /// never cached.
        /// </summary>
        private static Dictionary<string, string> ParseProperties(string text)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            Match match = PropertyPattern.Match(text);
            while (match.Success)
            {
                string key = match.Groups[1].Value;
                string value = match.Groups[2].Value;
                properties[key] = value;
                match = match.NextMatch();
            }
            return properties;
        }

        public string GetProperty(string section, string key)
        {
            string sectionText = GetSection(section);
            if (sectionText == null)
            {
                return null;
            }
            // Returns null both when the section is absent and when the section lacks the key.
            Dictionary<string, string> properties = ParseProperties(sectionText);
            if (properties.ContainsKey(key))
            {
                return properties[key];
            }
            return null;
        }

        public void SetProperty(string section, string key, string value)
        {
            string sectionText = GetSection(section);
            if (sectionText == null)
            {
                sectionText = "";
            }
            Dictionary<string, string> properties = ParseProperties(sectionText);
            // A null value deletes the key, while any other value adds or replaces it, so this
            // method also serves as remove.
            if (value != null)
            {
                properties[key] = value;
            }
            else
            {
                if (properties.ContainsKey(key))
                {
                    properties.Remove(key);
                }
            }
            StringBuilder builder = new StringBuilder();
            int count = 0;
            // Rebuilds the section as key, separator, value entries joined by another separator,
            // in the dictionary's enumeration order. Any text that PropertyPattern did not capture
            // is not carried over.
            foreach (string propertyKey in properties.Keys)
            {
                if (count > 0)
                {
                    builder.Append(Decode("\u008C", "Ïv,E¥LkGÑ\u008A"));
                }
                builder.Append(propertyKey + Decode("\u009F", "") + properties[propertyKey]);
                count++;
            }
            sectionText = builder.ToString();
            // Removing the last property removes the whole section, so ToString never writes an
            // empty one for it.
            if (sectionText.Length > 0)
            {
                _sections[section] = sectionText;
            }
            else
            {
                if (_sections.ContainsKey(section))
                {
                    _sections.Remove(section);
                }
            }
        }

        public override String ToString()
        {
            // With no sections the result has no delimiters at all, and Parse requires them.
            if (_sections.Count == 0)
            {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(Decode("NS", ""));
            int count = 0;
            foreach (string sectionName in _sections.Keys)
            {
                if (count > 0)
                {
                    builder.Append(Decode("º", "\u00A0E\u0006®a¦n÷?mé7"));
                }
                // Writes each section as its name, a separator, its text and a closing mark, with
                // a further separator between sections.
                builder.Append(sectionName + Decode("-5", "\u0081,¿¢~°n·z\u001DXØ") + _sections[sectionName] + Decode("ç", "M¸9\u0086´#}¯5:\u0006"));
                count++;
            }
            builder.Append(Decode("$.", ""));
            return builder.ToString();
        }

        /// <summary>
        /// Derives one key char as the sum of the first four chars of keyText, then XORs char i
        /// with (key + i * 7) % 255. The % binds before ^, and because XOR undoes itself, the same
        /// call both encodes and decodes.
        /// </summary>
        private static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] value = text.ToCharArray();
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = (char)(value[i] ^ (key + i * 7) % 255);
            }
            return new string(value);
        }
    }
}
