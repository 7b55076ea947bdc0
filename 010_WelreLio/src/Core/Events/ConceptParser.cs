/*
 * Decides whether a word names a known concept and caches the outcome by the exact word. Validate
 * normalizes the word into a lookup key, finds the concept in the ConceptIndex, skips the ignored
 * id, and compares the concept name with either the raw or the normalized word. In
 * ExcludeDictionaryWords mode, a match that is also a common dictionary word is downgraded to
 * Invalid. Outcomes are stored in the cache so that later calls with cacheOnly set can answer
 * without normalizing or looking anything up.
 */
using Ixlerio;
using Ixlerio.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Text;
using WelreLio.Model;
using WelreLio.Model.Entities;
using static WelreLio.Text.TextUtils;

namespace WelreLio.Core.Events
{
    public class ConceptParser : WordValidator
    {
        private ConceptIndex _conceptIndex;
        private WordDictionary _dictionary;
        public ConceptMatchMode Mode;
        private bool _verifyWordForms;

        private const int MatchLevel = 2;

        public Guid IgnoredConceptId { get; set; }

        // Word (not lowercased) -> NotFound, Invalid or Valid, with the concept id
        private ConcurrentCache<string, Tuple<ValidationResult, object>> _cache = new ConcurrentCache<string, Tuple<ValidationResult, object>>(5000, 4);

        public ConceptParser(ConceptIndex conceptIndex, WordDictionary dictionary, bool verifyWordForms)
        {
            _conceptIndex = conceptIndex;
            _dictionary = dictionary;
            _verifyWordForms = verifyWordForms;
        }

        /// <summary>
        /// With cacheOnly set, a word that was never validated reads as NotFound, so a full call
        /// must come first for the cache to help. Mode None returns before the cache is read or
        /// written.
        /// </summary>
        public override ValidationResult Validate(string word, out object conceptId, bool cacheOnly)
        {
            if (Mode == ConceptMatchMode.None)
            {
                conceptId = null;
                return ValidationResult.NotFound;
            }

            string normalized, key;
            if (cacheOnly)
            {
                if (_cache.TryGetValue(word, out var cached))
                {
                    conceptId = cached.Item2;
                    return cached.Item1;
                }

                conceptId = null;
                return ValidationResult.NotFound;
            }

            normalized = NameNormalizer.Normalize(word, out key);

            var concept = _conceptIndex.FindByKey(key);

            // A concept whose id equals IgnoredConceptId is treated and cached exactly like a
            // missing one.
            if (concept == null || ((Entity)concept).Id == IgnoredConceptId)
            {
                conceptId = null;
                _cache.Set(word, new Tuple<ValidationResult, object>(ValidationResult.NotFound, null));
                return ValidationResult.NotFound;
            }

            // Set before the name checks, so the out value carries the id even when the result is
            // Invalid.
            conceptId = ((Entity)concept).Id;

            string conceptName = concept.Name;

            // Trailing characters are trimmed only when the word differs from the stored name, so
            // an exact match is compared untouched.
            if (word != conceptName)
                conceptName = TrimTrailing(conceptName);

            if (conceptName.Equals(word, StringComparison.InvariantCultureIgnoreCase) || conceptName.Equals(normalized, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode == ConceptMatchMode.ExcludeDictionaryWords && _dictionary != null)
                {
                    // A one-character word is always treated as common, and a numeric key is never
                    // looked up, so numbers stay Valid.
                    var isCommonWord = word.Length == 1;
                    var isNumeric = TextUtils.IsNumeric(key);
                    if (!isCommonWord && !isNumeric)
                    {
                        var lowerWord = word.ToLower(System.Globalization.CultureInfo.CurrentCulture);

                        bool notInDictionary = !_dictionary.ContainsWord(lowerWord);
                        // With word-form checking, being in the dictionary is not enough: the word
                        // counts as common only if looking it up with a fixed suffix returns the
                        // word itself. Without it, plain dictionary membership decides.
                        if (_verifyWordForms)
                        {
                            if(!notInDictionary)
                                isCommonWord = _dictionary.Lookup(lowerWord + Decode("Ł", "«H)\"T\\%¼5*")).Contains(lowerWord);
                        }
                        else
                            isCommonWord = !notInDictionary;
                    }

                    if (isCommonWord)
                    {
                        // The cache stores a null id here although the out parameter already holds
                        // the concept id, so a later cache-only call reports Invalid with no id.
                        _cache.Set(word, new Tuple<ValidationResult, object>(ValidationResult.Invalid, null));
                        return ValidationResult.Invalid;
                    }
                }

                _cache.Set(word, new Tuple<ValidationResult, object>(ValidationResult.Valid, conceptId));
                return ValidationResult.Valid;
            }

            // The key matched a concept but the name did not match, so the result is Invalid while
            // the id is still returned and cached.
            _cache.Set(word, new Tuple<ValidationResult, object>(ValidationResult.Invalid, conceptId));
            return ValidationResult.Invalid;
        }

        /// <summary>
        /// Scans back from the last character for one that is not trimmable and cuts everything
        /// after it. For example, if '.' is trimmable, "Acme.." stops at 'e' (index 3), so end is 4
        /// and the result is "Acme". Index 0 is never tested, so a name whose characters from index
        /// 1 on are all trimmable comes back unchanged.
        /// </summary>
        private string TrimTrailing(string name)
        {
            var end = name.Length;
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (!TextUtils.IsTrimmable(name[i]))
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
        /// XORs each character with (seed + 7·i) % 255, where the seed is the 16-bit sum of the
        /// first four key characters. The output has the same length as the input, and applying the
        /// method again with the same key restores the text. The key needs at least four
        /// characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
