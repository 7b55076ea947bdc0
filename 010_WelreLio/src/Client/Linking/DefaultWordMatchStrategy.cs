/*
 * Classifies a word as linking to a known thought, as quarantined, or as no match, and stores each
 * fully computed result in an LRU cache under the exact word. Match turns the word into a name key
 * and looks up a thought by it. It then compares the thought's name, with trailing punctuation
 * trimmed, against the raw and normalized word. In ExcludeDictionaryWords mode it asks the spell
 * dictionary whether to quarantine ordinary words. Calls with cachedOnly set never compute, so
 * they can only return results stored by earlier full calls.
 */
using System;
using System.Globalization;
using Ixlerio;
using Ixlerio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Text;

namespace WelreLio.Client.Linking
{
    public class DefaultWordMatchStrategy : WordMatchStrategy
    {
        private IThoughtLookup thoughtLookup;

        private SpellDictionary dictionary;

        public AutoLinkMode Mode;

        private bool useSuggestions;

        public Guid CurrentThoughtId { get; set; }

        /// <summary>
        /// Keyed by the exact word, so "Paris" and "paris" get separate entries; only full,
        /// non-cachedOnly calls write to it.
        /// </summary>
        private LruCache<string, Tuple<MatchResult, object>> cache = new LruCache<string, Tuple<MatchResult, object>>(5000, 4);

        public DefaultWordMatchStrategy(IThoughtLookup thoughtLookup, SpellDictionary dictionary, bool useSuggestions)
        {
            this.thoughtLookup = thoughtLookup;
            this.dictionary = dictionary;
            this.useSuggestions = useSuggestions;
        }

        public override MatchResult Match(string word, out object id, bool cachedOnly)
        {
            // Mode None returns before the cache is read or written, so nothing is stored in this
            // mode.
            if (Mode == AutoLinkMode.None)
            {
                id = null;
                return MatchResult.None;
            }
            string normalized;
            string key;
            // A cache miss here yields None without computing or storing anything.
            if (cachedOnly)
            {
                Tuple<MatchResult, object> cached;
                if (cache.TryGet(word, out cached))
                {
                    id = cached.Item2;
                    return cached.Item1;
                }
                id = null;
                return MatchResult.None;
            }
            normalized = NameKey.Create(word, out key);
            Thought thought = thoughtLookup.FindThoughtByKey(key);
            // Excluding CurrentThoughtId keeps a thought from linking to itself; that outcome is
            // cached as None like a lookup miss.
            if (thought == null || thought.Id == CurrentThoughtId)
            {
                id = null;
                cache.Set(word, new Tuple<MatchResult, object>(MatchResult.None, null));
                return MatchResult.None;
            }
            id = thought.Id;
            string text2 = thought.Name;
            // The name is trimmed only when it differs from the word.
            if (word != text2)
            {
                text2 = TrimTrailing(text2);
            }
            // If neither comparison matches, the key matched but the text did not, and the code
            // falls through to the quarantine at the end, which keeps the id.
            if (text2.Equals(word, StringComparison.InvariantCultureIgnoreCase) || text2.Equals(normalized, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode == AutoLinkMode.ExcludeDictionaryWords && dictionary != null)
                {
                    // A one-letter word starts with flag set and skips the dictionary check, so it
                    // is always quarantined; a numeric key leaves flag false, so numbers always
                    // become UserTopic.
                    bool flag = word.Length == 1;
                    bool flag2 = TextUtil.IsNumber(key);
                    if (!flag && !flag2)
                    {
                        string text = word.ToLower(CultureInfo.CurrentCulture);
                        bool flag3 = !dictionary.Contains(text);
                        // With suggestions on, a dictionary word is quarantined only if the
                        // dictionary's suggestions for it with a fixed suffix contain the word
                        // itself; with them off, any dictionary word is quarantined.
                        if (useSuggestions)
                        {
                            if (!flag3)
                            {
                                flag = dictionary.Suggest(text + Decode("Ɗ", "¦û[ö^¡À\u0004þâù\u0008")).Contains(text);
                            }
                        }
                        else
                        {
                            flag = !flag3;
                        }
                    }
                    if (flag)
                    {
                        cache.Set(word, new Tuple<MatchResult, object>(MatchResult.Quarantined, null));
                        return MatchResult.Quarantined;
                    }
                }
                cache.Set(word, new Tuple<MatchResult, object>(MatchResult.UserTopic, id));
                return MatchResult.UserTopic;
            }
            cache.Set(word, new Tuple<MatchResult, object>(MatchResult.Quarantined, id));
            return MatchResult.Quarantined;
        }

        /// <summary>
        /// Needs a key of at least four characters; the seed is their sum wrapped to a char, and
        /// character i is XORed with (seed + 7*i) % 255, so the output length equals the input
        /// length.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (((seed + i * 7) % 255)));
            }
            return new string(chars);
        }

        /// <summary>
        /// Scans back from the last character, stopping before index 0. If the last two characters
        /// count as trailing punctuation and the third-last does not, length becomes Length - 2. If
        /// no character after the first breaks the scan, the name is returned unchanged.
        /// </summary>
        private string TrimTrailing(string name)
        {
            int length = name.Length;
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (!TextUtil.IsTrailingPunctuation(name[i]))
                {
                    length = i + 1;
                    break;
                }
            }
            if (length == name.Length)
            {
                return name;
            }
            return name.Remove(length);
        }
    }
}
