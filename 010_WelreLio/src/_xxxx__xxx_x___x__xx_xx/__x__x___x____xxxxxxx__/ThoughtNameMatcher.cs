/*
 * Looks up a name in a thought index and classifies it, returning a result value and the matched
 * thought's id through an out parameter. The raw name is normalized into a lookup key. A found
 * thought's name is compared case-insensitively with the raw and the normalized name. An exact
 * match can be demoted when Mode is ___xxx____x__x__x__x__ and a word dictionary is present. Each
 * computed outcome is stored in matchCache under the raw name, and calls with cachedOnly set only
 * read that cache.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Exception = System.Exception;
using Guid = System.Guid;
using String = System.String;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__
{
    public class ThoughtNameMatcher : Ixlerio._xx___xxx__xx____xxxxxx_
    {
        private _x_x___xxxxx_x_x___x_xxx thoughtIndex;

        private Ixlerio._x__xxxxxx__xx_x_x__x wordDictionary;

        /// <summary>
        /// While Mode has its default value, every call returns the default result with a null id
        /// and touches nothing else.
        /// </summary>
        public ______xx______xx_x_x__xx Mode;

        private bool checkSuggestions;

        private const Int32 Threshold = 2;

        public Guid ExcludedThoughtId { get; set; }

        /// <summary>
        /// Keyed by the raw name as passed in, holding the result and the id to hand back; filled
        /// only by non-cached-only calls.
        /// </summary>
        private Ixlerio.__xxxxxx_x_xx_x___x_xxx._xxx__xxxxxxxxxx_xx___x_<String, Tuple<__xxxxx_xxx______xx___xx, Object>>
            matchCache =
                new Ixlerio.__xxxxxx_x_xx_x___x_xxx._xxx__xxxxxxxxxx_xx___x_<String, Tuple<__xxxxx_xxx______xx___xx, Object>>(
                    5000, 4);

        public ThoughtNameMatcher(_x_x___xxxxx_x_x___x_xxx thoughtIndex,
            Ixlerio._x__xxxxxx__xx_x_x__x wordDictionary, Boolean checkSuggestions)
        {
            this.thoughtIndex = thoughtIndex;
            this.wordDictionary = wordDictionary;
            this.checkSuggestions = checkSuggestions;
        }

        public override
            __xxxxx_xxx______xx___xx _xx__xxxxx_xxxx____x_x__(string name,
            out object thoughtId,
            bool cachedOnly)
        {
            if (Mode == default)
            {
                thoughtId = null;
                return default;
            }

            String normalizedName, lookupKey;
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought;
            String thoughtName;
            // A name not in the cache gives the default result with no lookup, so cached-only
            // callers never query the index.
            if (cachedOnly)
            {
                Tuple<__xxxxx_xxx______xx___xx, Object> cached;
                if (matchCache.____x_xx_x_x_x_x_x_x____(name, out cached))
                {
                    thoughtId = cached.Item2;
                    return cached.Item1;
                }

                thoughtId = null;
                return default;
            }

            normalizedName = WelreLio._x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx._xxx___xxx__xx_____xxxx_(name, out lookupKey);

            thought = thoughtIndex._x____xxxxx_x__xxx_x_xx(lookupKey);

            // A missing thought and the excluded id are treated the same: the default result is
            // cached so the next call for this name is answered from the cache.
            if (thought == null ||
                thought.Id == ExcludedThoughtId)
            {
                thoughtId = null;
                matchCache._xx____xxx_x_xx_xx_x_x(name,
                    new Tuple<__xxxxx_xxx______xx___xx, Object>(
                        default,
                        null));
                return default;
            }

            thoughtId = thought.Id;

            thoughtName = thought._xxx___x_x___x__x_xxxx_x;

            // Trailing characters are only trimmed when the names differ exactly, so an identical
            // name skips the trim.
            if (name != thoughtName)
            {
                thoughtName = TrimTrailing(thoughtName);
            }

            if (thoughtName.Equals(name, StringComparison.InvariantCultureIgnoreCase) ||
                thoughtName.Equals(normalizedName, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode ==
                    ______xx______xx_x_x__xx.___xxx____x__x__x__x__ &&
                    wordDictionary !=
                    null)
                {
                    // One-character names start out as weak, and names whose lookup key passes the
                    // special check skip the dictionary tests.
                    var isWeakMatch = name.Length == 1;
                    var isSpecial = WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_._xx___x____x_xxx_xxxxx_x(
                        lookupKey);

                    if (!isWeakMatch && !isSpecial)
                    {
                        var lowerName = name.ToLower(CultureInfo.CurrentCulture);
                        var notInDictionary = !wordDictionary.____x__x___x___x_xxxx__(lowerName);
                        // With suggestions enabled, a dictionary word is weak only if the
                        // suggestions for it plus a decoded suffix include the word itself;
                        // otherwise being in the dictionary is enough.
                        if (checkSuggestions)
                        {
                            if (!notInDictionary)
                            {
                                isWeakMatch =
                                    wordDictionary._x_x__xxxx__x_xxxx_x____(
                                            lowerName + Decode("Ŀ", ""))
                                        .Contains(lowerName);
                            }
                        }
                        else
                        {
                            isWeakMatch = !notInDictionary;
                        }
                    }

                    if (isWeakMatch)
                    {
                        // The weak result is cached with a null id, though the out parameter of
                        // this call still holds the thought's id.
                        matchCache._xx____xxx_x_xx_xx_x_x(name,
                            new Tuple<__xxxxx_xxx______xx___xx, Object>(
                                __xxxxx_xxx______xx___xx.________xxxxxx___x_,
                                null));
                        return __xxxxx_xxx______xx___xx.________xxxxxx___x_;
                    }
                }

                matchCache._xx____xxx_x_xx_xx_x_x(name,
                    new Tuple<__xxxxx_xxx______xx___xx, Object>(
                        __xxxxx_xxx______xx___xx._______xxx_x_x___x__xx,
                        thoughtId));
                return __xxxxx_xxx______xx___xx._______xxx_x_x___x__xx;
            }

            // A thought was found but its name did not match; the same result as a weak match is
            // returned, here with the thought's id cached.
            matchCache._xx____xxx_x_xx_xx_x_x(name,
                new Tuple<__xxxxx_xxx______xx___xx, Object>(
                    __xxxxx_xxx______xx___xx.________xxxxxx___x_,
                    thoughtId));
            return __xxxxx_xxx______xx___xx.________xxxxxx___x_;
        }

        /// <summary>
        /// Walks back from the last character to index 1 and cuts after the first character that
        /// fails the check. For a five-character text whose last two characters pass and whose
        /// third character fails, the cut index is 3. Index 0 is never examined, so a text whose
        /// later characters all pass is returned unchanged.
        /// </summary>
        private String TrimTrailing(String text)
        {
            var cutIndex = text.Length;
            for (int i = text.Length - 1; i > 0; --i)
            {
                if (!WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_._x__x____x____xx_xx__x_x(text[i]))
                {
                    cutIndex = i + 1;
                    break;
                }
            }

            if (cutIndex == text.Length)
                return text;

            return text.Remove(cutIndex);
        }

        /// <summary>
        /// Same XOR routine as in ItemLink: the mask for index i is (sum of the first four key
        /// characters + 7·i) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; ++i)
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);

            return new String(chars);
        }
    }
}
