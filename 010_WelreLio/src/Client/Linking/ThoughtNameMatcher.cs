/*
 * Matches text against thought names and reports a full match, a partial match or no match, with
 * the thought's Id as the target. Each answer is stored per raw text in an LRU cache, and a
 * cachedOnly call reads only that cache. In SkipCommonWords mode the spell checker turns full
 * matches on common words into partial ones. A link to CurrentThoughtId is never offered.
 */
using Ixlerio;
using Ixlerio.Common;
using Ixlerio.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using WelreLio.Text;
using WelreLio.Core;
using WelreLio.Core.Data;

namespace WelreLio.Client.Linking
{
    public class ThoughtNameMatcher : TextLinkMatcher
    {
        ThoughtIndex _thoughtIndex;
        SpellChecker _spellChecker;
        public AutoLinkMode Mode;
        public Guid CurrentThoughtId { get; set; }
        bool _checkSuggestions;

        /// <summary>
        /// Maps raw text to the last result and target computed for it; a cachedOnly call only
        /// reads it.
        /// </summary>
        readonly LruCache<string, Tuple<TextLinkMatcher.MatchResult, object>> _cache =
            new(5000, 4);

        const int MinimumLength = 2;

        public ThoughtNameMatcher(ThoughtIndex thoughtIndex,
            SpellChecker spellChecker,
            bool checkSuggestions)
        {
            _thoughtIndex = thoughtIndex;
            _spellChecker = spellChecker;
            _checkSuggestions = checkSuggestions;
        }

        public override TextLinkMatcher.MatchResult Match(
            string text,
            out object target,
            bool cachedOnly)
        {
            // Off mode returns at once and neither reads nor writes the cache.
            if (Mode == AutoLinkMode.Off)
            {
                target = null;
                return TextLinkMatcher.MatchResult.NoMatch;
            }

            if (cachedOnly)
            {
                if (_cache.TryGet(text, out var cached))
                {
                    target = cached.Item2;
                    return cached.Item1;
                }
                // A cache miss is not recorded, so a later full call still does the lookup.
                target = null;
                return TextLinkMatcher.MatchResult.NoMatch;
            }

            // The index is searched by lookupKey, while simplified is kept for the
            // case-insensitive compare below.
            var simplified = NameHelper.Simplify(text, out string lookupKey);

            var thought = _thoughtIndex.FindByName(lookupKey);
            // A thought that names itself is cached as NoMatch, so it never links to itself.
            if (thought is null || ((Entity)thought).Id == CurrentThoughtId)
            {
                target = null;
                _cache.Set(text, new(TextLinkMatcher.MatchResult.NoMatch, null));
                return TextLinkMatcher.MatchResult.NoMatch;
            }

            target = ((Entity)thought).Id;
            string name = thought.Name;
            // Trailing punctuation is stripped only when the text differs from the stored name.
            if (text != name)
                name = TrimTrailing(name);

            if (name.Equals(text, StringComparison.InvariantCultureIgnoreCase) ||
                name.Equals(simplified, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode == AutoLinkMode.SkipCommonWords && _spellChecker is not null)
                {
                    // Single-character text counts as partial at once, and numbers skip the spell
                    // check.
                    bool isPartial = text.Length == 1,
                        isNumber = TextUtil.IsNumber(lookupKey);
                    if (!isPartial && !isNumber)
                    {
                        var lowerText = text.ToLower(CultureInfo.CurrentCulture);
                        var isUnknownWord = !_spellChecker.IsKnownWord(lowerText);
                        // With suggestion checking, a known word is partial only when the
                        // suggestions for its suffixed form include the word itself. Without it,
                        // any known word is partial.
                        if (_checkSuggestions)
                        {
                            if (!isUnknownWord)
                            {
                                isPartial = _spellChecker.GetSuggestions(lowerText + Unscramble("Ď", "")).Contains(lowerText);
                            }
                        }
                        else
                            isPartial = !isUnknownWord;
                    }

                    if (isPartial)
                    {
                        // Unlike the partial result at the end, this one caches and returns no
                        // target.
                        _cache.Set(text, new(TextLinkMatcher.MatchResult.PartialMatch,
                            null));
                        return TextLinkMatcher.MatchResult.PartialMatch;
                    }
                }

                _cache.Set(text, new(TextLinkMatcher.MatchResult.FullMatch,
                     target));
                return TextLinkMatcher.MatchResult.FullMatch;
            }

            // Reached when the found name equals neither the text nor its simplified form.
            _cache.Set(text, new(TextLinkMatcher.MatchResult.PartialMatch,
                target));
            return TextLinkMatcher.MatchResult.PartialMatch;
        }

        /// <summary>
        /// Scans from the end down to index 1 for the last character that is not trailing
        /// punctuation. With '!' counted as such, "Idea!!" stops at 'a', index 3, so end is 4 and
        /// "Idea" is returned.
        /// </summary>
        string TrimTrailing(string name)
        {
            int end = name.Length;

            for (int i = name.Length - 1;
                i > 0;
                i--)
            {
                if (!TextUtil.IsTrailingPunctuation(name[i]))
                {
                    end = i + 1;
                    break;
                }
            }

            if (end == name.Length)
                return name;
            return name.Remove(end);
        }

        /// <summary>
        /// Same XOR scheme as in ItemLink: the key's first four chars seed it, and the text's
        /// length is kept.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);

            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^
                    ((seed + i * 7) % 255));

            return new string(chars);
        }
    }
}
