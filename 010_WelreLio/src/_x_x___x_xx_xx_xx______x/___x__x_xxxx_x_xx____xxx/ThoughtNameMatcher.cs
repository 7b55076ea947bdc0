/*
 * Classifies text against the thoughts held by _brain and stores each computed answer in _cache,
 * keyed by the exact text. A full call turns the text into a base form and a key, then looks up
 * the thought by that key. It compares the thought's name with the text and, in one Mode, consults
 * _dictionary before settling on a result. A cacheOnly call computes nothing and only replays
 * stored answers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio.____x_x_xxxxxx___x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio._x_x___x_xx_xx_xx______x.___x__x_xxxx_x_xx____xxx
{
    public class ThoughtNameMatcher : _xxxx____x_x_____xx___xx
    {
        /// <summary>
        /// A thought whose Id equals this value is treated as not found.
        /// </summary>
        public Guid ExcludedId { get; set; }
        private __xxxxx_xxx__x_x_xxx_xxx _brain;
        private __xxx_x_xxxxxxx_x______ _dictionary;
        private __x___x_xx_x_x_xxxx_xxx_._______xx__xx__x_x_____x<string, System.Tuple<_xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object>> _cache = new __x___x_xx_x_x_xxxx_xxx_._______xx__xx__x_x_____x<string, System.Tuple<_xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object>>(5000, 4);
        public __xxx_x__x_xx_xxxxx_xxx_ Mode;
        private bool _useSuggestions;
        private const int MaxDepth = 2;
        public ThoughtNameMatcher(__xxxxx_xxx__x_x_xxx_xxx brain, __xxx_x_xxxxxxx_x______ dictionary, bool useSuggestions)
        {
            _brain = brain;
            _dictionary = dictionary;
            _useSuggestions = useSuggestions;
        }

        /// <summary>
        /// Returns __x_____xx_xxx_xxxx_x with a null id when Mode is unset, no thought is found,
        /// the thought is excluded, or a cacheOnly lookup misses. Returns __xx_x__xx__________ when
        /// the name matches. Otherwise it returns ___xx____x_x__xx_x___.
        /// </summary>
        public override Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____ __x____xxxx_x________(string text, out object thoughtId, bool cacheOnly)
        {
            if (Mode == default(__xxx_x__x_xx_xxxxx_xxx_))
            {
                thoughtId = null;
                return Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.__x_____xx_xxx_xxxx_x;
            }

            string baseForm, key;
            ___x______x_xx__x__x__ thought;
            string name;
            // Cache-only calls never write to the cache, so a miss stays a miss until a full call
            // runs for the same text.
            if (cacheOnly)
            {
                System.Tuple<Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object> cached;
                if (_cache._____xx__xxxxxxxxx_xx(text, out cached))
                {
                    thoughtId = cached.Item2;
                    return cached.Item1;
                }
                thoughtId = null;
                return Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.__x_____xx_xxx_xxxx_x;
            }
            // The key, not the raw text, selects the thought, and baseForm is kept for the name
            // comparison below.
            baseForm = __xx___x_x__xxxx__x_xxxx._x___x_xx_x_____xx_x_x_(text, out key);
            thought = _brain._x_x___xxx__xxx____xx_xx(key);
            if (thought == null || thought.Id == ExcludedId)
            {
                thoughtId = null;
                // Negative results are cached too, so later cacheOnly calls return them.
                _cache._x_x_____xxxx__xx__xxx(text, new System.Tuple<Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object>(Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.__x_____xx_xxx_xxxx_x, null));
                return Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.__x_____xx_xxx_xxxx_x;
            }
            thoughtId = thought.Id;
            name = thought.____xxxx____xx___x_xxx_x;
            // The name's trailing characters are trimmed only when it differs from the text
            // exactly, and this happens before the case-insensitive comparisons.
            if (text != name)
            {
                name = TrimTrailing(name);
            }
            if (name.Equals(text, StringComparison.InvariantCultureIgnoreCase) || name.Equals(baseForm, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode == __xxx_x__x_xx_xxxxx_xxx_.___x___xx_x___xxxxxx__x_ && _dictionary != null)
                {
                    // One-character text counts as matched. A key flagged by
                    // _______x_xx_x_xx__x___x skips the dictionary and falls through to
                    // __xx_x__xx__________. Otherwise the lowercased text must be a known word,
                    // and with suggestions on it must also appear among the suggestions for itself
                    // plus a decoded suffix.
                    bool matched = text.Length == 1;
                    bool isSpecial = WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._______x_xx_x_xx__x___x(key);
                    if (!matched && !isSpecial)
                    {
                        string lowerText = text.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                        bool unknownWord = !_dictionary._xxx_xx____x_xxxx__x__x_(lowerText);
                        if (_useSuggestions)
                        {
                            if (!unknownWord)
                            {
                                matched = _dictionary._xx_x_xx__x__xx___x_x__(lowerText + Decode("ƀ", "")).Contains(lowerText);
                            }
                        }
                        else
                        {
                            matched = !unknownWord;
                        }
                    }
                    if (matched)
                    {
                        // A dictionary match is cached with a null id.
                        _cache._x_x_____xxxx__xx__xxx(text, new System.Tuple<Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object>(Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.___xx____x_x__xx_x___, null));
                        return Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.___xx____x_x__xx_x___;
                    }
                }
                _cache._x_x_____xxxx__xx__xxx(text, new System.Tuple<Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object>(Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.__xx_x__xx__________, thoughtId));
                return Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.__xx_x__xx__________;
            }
            // A found thought whose name matches neither the text nor its base form still yields
            // its id.
            _cache._x_x_____xxxx__xx__xxx(text, new System.Tuple<Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____, object>(Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.___xx____x_x__xx_x___, thoughtId));
            return Ixlerio._xxxx____x_x_____xx___xx.___xx_xx_x______x__x____.___xx____x_x__xx_x___;
        }
        private string TrimTrailing(string value)
        {
            int length = value.Length;
            // Scans back from the last character to index 1 and cuts after the last character the
            // predicate rejects. With the predicate true only for '!', "ab!!" becomes "ab". Index
            // 0 is never tested, so "a!!" comes back whole.
            for (int index = value.Length - 1; index > 0; index--)
            {
                if (!__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x._xxx____xxxx_x_x_x_xx_xx(value[index]))
                {
                    length = index + 1;
                    break;
                }
            }
            if (length == value.Length)
            {
                return value;
            }
            return value.Remove(length);
        }
        private static string Decode(string text, string seed)
        {
            // Same transform as in ItemLink: each character is XORed with (sum of the first four
            // seed characters + i*7) % 255.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
