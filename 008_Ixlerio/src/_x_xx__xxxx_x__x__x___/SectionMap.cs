/*
 * Parses a string into named sections whose contents hold key/value pairs, lets callers read and
 * rewrite single values, and writes the sections back out with ToString. Parse checks a fixed
 * prefix and suffix, strips them, and runs sectionRegex to fill the sections dictionary. GetValue
 * and SetValue run valueRegex over a section's content on every call instead of caching the pairs.
 * All literal text, including both patterns, is stored scrambled and restored by Unscramble at
 * use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Text.RegularExpressions;

namespace Ixlerio._x_xx__xxxx_x__x__x___
    {
    public class SectionMap
        {
        static readonly string sectionPattern = Unscramble("\u009Aå·ìçèþË±¯Ú]-'7", "ñm\u000FD\u0003_h\n");
        static readonly Regex sectionRegex = new Regex(sectionPattern, RegexOptions.Compiled);

        static readonly string valuePattern = Unscramble("\u0083éçâüô\u0088÷ÊÐÙ£^%5H7\n", "ª\u000Fî\u0003r");
        static readonly Regex valueRegex = new Regex(valuePattern, RegexOptions.Compiled);
    
        public static SectionMap Parse(string text)
            {
            if (!text.StartsWith(Unscramble("bw", ""), System.StringComparison.OrdinalIgnoreCase) ||
                !text.EndsWith(Unscramble("\u0080\u008A", "¹bé£¿å\u008C0C98Ñ9"), System.StringComparison.OrdinalIgnoreCase))
                throw new System.Exception(Unscramble("KgfvrLH\u0013[5<=??\u0011\u001F\u0017\n\u00A0ô÷ûèÂÒ", ""));

            // Drops two chars from each end, the length of the checked prefix and suffix, before
            // matching sections.
            text = text.Substring(2, text.Length - 4);

            SectionMap result = new SectionMap();

            foreach (Match match in sectionRegex.Matches(text))
                {
                string name = match.Groups[1].Value;
                string content = match.Groups[2].Value;
                // A name that appears more than once keeps the content of its last match.
                result.sections[name] = content;
                }
            return result;
            }

        /// <summary>
        /// Maps a section name to its raw content text; the pairs inside are parsed only on demand.
        /// </summary>
        Dictionary<string, string> sections = new Dictionary<string, string>();

        public string GetSection(string sectionName)
            {
            if (sections.ContainsKey(sectionName)) return (sections[sectionName]);
            return null;
            }
        /// <summary>
        /// Repeated keys follow the same last-wins rule that Parse uses for section names.
        /// </summary>
        static Dictionary<string, string> ParseValues(string content)
            {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (Match match in valueRegex.Matches(content))
                {
                string key = match.Groups[1].Value;
                string value = match.Groups[2].Value;
                values[key] = value;
                }
            return (values);
            }
        public string GetValue(string sectionName, string key)
            {
            string content = GetSection(sectionName);
            if (content == null) return null;
            Dictionary<string, string> values = ParseValues(content);
            if (values.ContainsKey(key)) return values[key];
            return null;
            }
        public void SetValue(string sectionName, string key, string value)
            {
            string content = GetSection(sectionName);
            if (content == null) content = "";
            Dictionary<string, string> values = ParseValues(content);
            // A null value deletes the key instead of storing it.
            if (value != null) values[key] = value;
            else
                if (values.ContainsKey(key)) values.Remove(key);
            StringBuilder builder = new StringBuilder();
            int count = 0;
            // Rejoins the pairs in dictionary enumeration order, with a separator between pairs
            // but not after the last one.
            foreach (string name in values.Keys)
                {
                if (count > 0) builder.Append(Unscramble("\u0084", "ã\u0008Ð\u0003?"));
                builder.Append(name + Unscramble("t", "v\u0015WkÇÌ") + values[name]);
                count++;
                }
            content = builder.ToString();
            // A section left with no pairs is removed rather than kept as an empty entry.
            if (content.Length > 0) sections[sectionName] = content;
            else
                if (sections.ContainsKey(sectionName)) sections.Remove(sectionName);
            }
        static string Unscramble(string text, string key)
            {
            // The seed is the char sum of the first four key chars, so later key chars have no
            // effect. Each char is XORed with (seed + 7i) mod 255. For example, seed 300 gives
            // masks 45, 52 and 59 for the first three chars, so applying the routine twice
            // restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
            }
        public override string ToString()
            {
            // With no sections the result is empty, without the wrapping prefix and suffix.
            if (this.sections.Count == 0) return "";
            StringBuilder builder = new StringBuilder();
            builder.Append(Unscramble("ïô", ""));
            int count = 0;
            foreach (string name in this.sections.Keys)
                {
                if (count > 0) builder.Append(Unscramble("±", "£« \"\t;éô\u0017?bÒ\u008AWsh"));
                builder.Append(name + Unscramble("D¢", "") + sections[name] + Unscramble("z", ""));
                count++;
                }
            builder.Append(Unscramble("ck", "aYØ¶s?\u0098e\u000F¸"));
            return builder.ToString();
            }
        }
    }
