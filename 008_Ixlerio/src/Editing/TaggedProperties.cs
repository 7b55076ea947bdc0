/*
 * Holds a flat set of string key/value entries read from and written to a wrapped text form. Parse
 * checks the prefix and suffix, strips two characters at each end and fills the dictionary from
 * the matches of EntryRegex. A value can itself hold sub-entries, which GetSubValue and
 * SetSubValue re-parse with SubEntryRegex on every call instead of caching. SetSubValue writes the
 * rebuilt value back into the same dictionary, and ToString later serialises it. All literal
 * delimiters, patterns and messages come from Unscramble at run time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace Ixlerio.Editing {
    public class TaggedProperties {
        /// <summary>
        /// Static initialisers run in text order, so each pattern field must stay above the Regex
        /// built from it; Compiled builds each regex once, shared by all instances.
        /// </summary>
        private static readonly string EntryPattern = Unscramble("6\0ra\u000FÅÜ²\u008Bëþ·ä\"*8", "úÍJ@l×«\u008EV®\u0090à\u001A£,");
        private static readonly Regex EntryRegex = new Regex(EntryPattern, RegexOptions.Compiled);
        private static readonly string SubEntryPattern = Unscramble("s97RLDØ§º\u00A0\u0089óñ\u0094\u0086\u0099àû"
                        , "bv\u0014n4ØìiÆ$");
        private static readonly Regex SubEntryRegex = new Regex(SubEntryPattern,RegexOptions.Compiled);
        
        public static TaggedProperties Parse(string text) {
            // The prefix and suffix checks throw the same message, so the caller cannot tell which
            // end failed.
            if (!text.StartsWith(Unscramble("eN", "ú{\"Æd$"), StringComparison.OrdinalIgnoreCase)) {
                throw new Exception(Unscramble("ÊäçùóÏÉ\u0094Ú¶½¢¾¼\u0090\u0098\u0096\u0089\"ziyjDT", "[5\u009BW¯¡C7í\u000B"));
            }
            if (!text.EndsWith(Unscramble("\u001E\u0004", ""), StringComparison.OrdinalIgnoreCase)) {
                throw new Exception(Unscramble("ÊäçùóÏÉ\u0094Ú¶½¢¾¼\u0090\u0098\u0096\u0089\"ziyjDT", "[5\u009BW¯¡C7í\u000B"));
            }
            // Drops two characters at each end, matching the length Unscramble gives for the
            // two-character prefix literal.
            text = text.Substring(2, text.Length - 4);
            TaggedProperties result = new TaggedProperties();
            MatchCollection matches = EntryRegex.Matches(text);
            // When a key occurs more than once, the later match overwrites the earlier one,
            // because the indexer assigns rather than adds.
            foreach (Match match in matches) {
                String key = match.Groups[1].Value;
                String value = match.Groups[2].Value;
                result._entries[key] = value;
            }
            return result;
        }
        
        private Dictionary<string,string> _entries = new Dictionary<string, string>();

        /// <summary>
        /// Returns null for an absent key instead of throwing; a null key still throws from the
        /// Dictionary lookup.
        /// </summary>
        public string GetValue(string key) {
            if (_entries.ContainsKey(key)) {
                return _entries[key];
            }
            return null;
        }
        
        private static Dictionary<string,string> ParseSubValues(string text) {
            Dictionary<string,string> subValues = new Dictionary<string, string>();
            MatchCollection matches = SubEntryRegex.Matches(text);
            foreach (Match match in matches) {
                String subKey = match.Groups[1].Value;
                String subValue = match.Groups[2].Value;
                subValues[subKey] = subValue;
            }
            return subValues;
        }
        
        /// <summary>
        /// A missing entry and a missing sub-key both yield null, so callers cannot distinguish the
        /// two.
        /// </summary>
        public string GetSubValue(string key, string subKey) {
            string entry = GetValue(key);
            if (entry == null) {
                return null;
            }
            Dictionary<string,string> subValues = ParseSubValues(entry);
            if (subValues.ContainsKey(subKey)) {
                return subValues[subKey];
            }
            return null;
        }
        
        /// <summary>
        /// A null value deletes subKey; any other value adds or replaces it. The remaining
        /// sub-entries are then re-joined in Dictionary enumeration order, which may differ from
        /// their order in the original text.
        /// </summary>
        public void SetSubValue(string key, string subKey, string value) {
            string entry = GetValue(key);
            if (entry == null) {
                entry = "";
            }
            Dictionary<string,string> subValues = ParseSubValues(entry);
            if (value != null) {
                subValues[subKey] = value;
            }
            else if (subValues.ContainsKey(subKey)) {
                subValues.Remove(subKey);
            }
            StringBuilder builder = new StringBuilder();
            int count = 0;
            foreach (String name in subValues.Keys) {
                if (count > 0) {
                    builder.Append(Unscramble("ª", ""));
                }
                builder.Append(name + Unscramble("K", "\u000C³\u000E£E\u0004L£¨ú") + subValues[name]);
                count++;
            }
            entry= builder.ToString();
            // If no sub-entries remain, the whole key is removed instead of being stored with an
            // empty value.
            if (entry.Length > 0) {
                _entries[key] = entry;
            }
            else {
                if (_entries.ContainsKey(key)) {
                    _entries.Remove(key);
                }
            }
        }
        
        public override string ToString() {
            // With no entries this returns an empty string rather than a wrapped one, and Parse
            // rejects such a string because it lacks the prefix.
            if (_entries.Count == 0) {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(Unscramble("ot", " 2¬V\u000EÆiLã¤¥ý"));
            int count = 0;
            foreach (String key in _entries.Keys) {
                if (count > 0) {
                    builder.Append(Unscramble("¼", "Ñ¥ÙKÌ)t"));
                }
                builder.Append(key + Unscramble("þè", "") + _entries[key] + Unscramble("°", " U9ã0½(¥"));
                count++;
            }
            builder.Append(Unscramble("óÛ", "÷.²\u0002º["));
            return builder.ToString();
        }
        
        /// <summary>
        /// Reads key[0] to key[3], so the key needs at least four characters. The seed is their
        /// sum, truncated to a char. Character i is XORed with (seed + 7*i) % 255; for example,
        /// with a seed of 10 the masks are 10, 17, 24 and so on. The mask stays below 255, so only
        /// the low byte changes, and applying the function twice with the same key restores the
        /// input.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            string result = new string(chars);
            return result;
        }
    }
}
