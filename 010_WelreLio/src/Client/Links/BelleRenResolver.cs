/*
 * Resolves wiki-link text to a thought id and classifies it as Ok, OutOfRange or NotFound. Resolve
 * normalizes the text, looks the key up in the ThoughtIndex and compares the found thought's name,
 * sometimes with its trailing word cut off, against the text. In NoRange mode it can also ask a
 * spell checker and downgrade dictionary words to OutOfRange. Each full resolution is stored in an
 * LRU cache keyed by the raw text, so calls with cacheOnly can answer from that cache without
 * touching the index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixlerio;
using Ixlerio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys;

namespace WelreLio.Client.Links
{
    public class BelleRenResolver : global::Ixlerio.WikiLinkResolver
    {
        ThoughtIndex thoughts;
        /// <summary>
        /// May be null; Resolve then skips the dictionary check, and matched names resolve to Ok.
        /// </summary>
        global::Ixlerio.SpellChecker spellChecker;

        /// <summary>
        /// Disabled makes Resolve return NotFound without reading or writing the cache; NoRange
        /// turns on the dictionary check for names that match.
        /// </summary>
        public LinkMatchMode MatchMode;
        /// <summary>
        /// When true, a known word counts as common only if the checker's suggestions for the word
        /// plus a decoded suffix contain the word itself; when false, any known word counts as
        /// common.
        /// </summary>
        bool useSuggestions;
        const int MinimumLength = 2;
        public Guid ExcludedThoughtId { get; set; }

        /// <summary>
        /// Keyed by the raw link text, not the normalized key, so a cached result reflects the
        /// MatchMode and ExcludedThoughtId in effect when it was stored.
        /// </summary>
        private LruCache<string, Tuple<LinkStatus, object>> cache = new LruCache<string, Tuple<LinkStatus, object>>(5000,4);


        public BelleRenResolver(ThoughtIndex thoughtIndex,global::Ixlerio.SpellChecker checker, bool suggest)
        {
            thoughts = thoughtIndex;
            spellChecker = checker;
            useSuggestions = suggest;
        }

        /// <summary>
        /// Sets target to the thought's id or to null; with cacheOnly only the cache is consulted,
        /// and a miss returns NotFound without storing anything.
        /// </summary>
        public override LinkStatus Resolve(string text, out object target, bool cacheOnly)
        {
            if (MatchMode == LinkMatchMode.Disabled)
            {
                target = null;
                return LinkStatus.NotFound;
            }

            string normalized, key;
            Thought thought;
            string name;
            if (cacheOnly)
            {
                Tuple<LinkStatus, object> cached;
                if (cache.TryGetValue(text, out cached))
                {
                    target = cached.Item2;
                    return cached.Item1;
                }

                target = null;
                return LinkStatus.NotFound;
            }

            // The normalized form is used in the name comparison below, while key is what the
            // index is searched by and what the digit test inspects.
            normalized = NameNormalizer.Normalize(text, out key);

            thought = thoughts.FindByName(key);

            // A missing thought and the excluded thought are both cached as NotFound.
            if (thought == null || thought.Id == ExcludedThoughtId)
            {
                target = null;
                cache.Set(text, new Tuple<LinkStatus, object>(LinkStatus.NotFound, null));
                return LinkStatus.NotFound;
            }

            target = thought.Id;

            {
                name = thought.Name;
                // When the text is not exactly the thought's name, the name's trailing word is
                // removed first; e.g. "Big cat" becomes "Big ", which matches only text equal to
                // that, ignoring case.
                if (text != name)
                {
                    name = StripLastWord(name);
                }

                if (name.Equals(text, StringComparison.InvariantCultureIgnoreCase) ||
                    name.Equals(normalized, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Text of one character is always treated as common; longer text whose key
                    // contains a digit is never common.
                    if (MatchMode == LinkMatchMode.NoRange && spellChecker != null)
                    {
                        bool isCommon = text.Length == 1;
                        bool hasDigits = WelreLio.Sys.CharHelpers.ContainsDigit(key);
                        if (!isCommon && !hasDigits)
                        {
                            string lower = text.ToLower(CultureInfo.CurrentCulture);
                            bool unknown = !spellChecker.IsKnownWord(lower);
                            if (useSuggestions)
                            {
                                if (!unknown)
                                {
                                    isCommon = spellChecker.GetSuggestions(lower + Decode("Ǭ", "´¯\u0082«\u0008ö")).Contains(lower);
                                }
                            }
                            else
                            {
                                isCommon = !unknown;
                            }
                        }
                        // Common words are downgraded to OutOfRange and cached with a null target.
                        if (isCommon)
                        {
                            cache.Set(text, new Tuple<LinkStatus, object>(LinkStatus.OutOfRange, null));
                            return LinkStatus.OutOfRange;
                        }
                    }

                    cache.Set(text, new Tuple<LinkStatus, object>(LinkStatus.Ok, target));
                    return LinkStatus.Ok;
                }
                else
                {
                    // The index found a thought but its name does not match the text, so the id is
                    // kept with OutOfRange.
                    cache.Set(text, new Tuple<LinkStatus, object>(LinkStatus.OutOfRange, target));
                    return LinkStatus.OutOfRange;
                }
            }
        }
        /// <summary>
        /// Scans back from the last character to index 1 for a non-word character and cuts
        /// everything after it; "Big cat" gives "Big ", while "cat" and "cat!" come back unchanged.
        /// </summary>
        string StripLastWord(string value)
        {
            int end = value.Length;
            for (int i = value.Length - 1; i > 0; i--)
            {
                if (!WelreLio.Sys.CharHelpers.IsWordCharacter(value[i]))
                {
                    end = i + 1;
                    break;
                }
            }
            if (end == value.Length)
                return value;
            return value.Remove(end);
        }
        /// <summary>
        /// The seed is the sum of the key's first four characters; each character i is XORed with
        /// (seed + 7·i) mod 255, so the output has the same length as text.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }
    }
}
