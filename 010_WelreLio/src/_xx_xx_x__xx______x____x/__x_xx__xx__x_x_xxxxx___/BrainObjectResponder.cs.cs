/*
 * Resolves a piece of text to a brain object's Id and classifies the match, keeping each outcome
 * in a cache keyed by the original text. A call first checks Mode and the cachedOnly flag, then
 * looks up the object through the object source using a lookup name derived from the text. It then
 * compares the object's name with the text or derived base name, and may check the text against
 * the spell checker. The spell checker, the name-list flag and the mode together decide whether a
 * matching name is reported as a short-cut instead. Mode and ExcludedId are public and are read on
 * every call, so changing them affects later lookups, while earlier cached results stay as they
 * were.
 */
using Ixlerio;
using Ixlerio._x___x_x____x___x____x__;
using System;
using System.Collections.Generic;
using System.Globalization;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.__xxxx_xxx_x_x_x___x_x;

namespace WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___
{
    public class BrainObjectResponder : __xx_____xx__xx_xx__xx_
    {
        private __x_xx____x_xxx__xx_x_xx _objectSource;
        private PlatformSpellChecker _terms;

        public __x_x__x_x_x_xxxxxxx___x Mode;
        private bool _checkNameList;

        private const int CacheFactor = 2;
        /// <summary>
        /// An object found with this Id is treated as not found, and that negative result is cached
        /// for the text.
        /// </summary>
        public Guid ExcludedId { get; set; }

        private _x_xx__xx__xx_x___xx_x<string, Tuple<_xxx_x__x__xx_xxxxx_x_x_, object>> _cache = new _x_xx__xx__xx_x___xx_x<string, Tuple<_xxx_x__x__xx_xxxxx_x_x_, object>>(5000, 4);

        public BrainObjectResponder(__x_xx____x_xxx__xx_x_xx objectSource, PlatformSpellChecker terms, bool checkNameList)
        {
            _objectSource = objectSource;
            _terms = terms;
            _checkNameList = checkNameList;
        }


        /// <summary>
        /// Writes the object's Id to value whenever an object is found, including in the short-cut
        /// branches; otherwise it writes null.
        /// </summary>
        public override _xxx_x__x__xx_xxxxx_x_x_ __xx_xxxxxx_x_xxxx___(string text, out object value, bool cachedOnly)
        {
            // With Mode None nothing is looked up or cached, so switching Mode later is not
            // affected by earlier calls.
            if (Mode == __x_x__x_x_x_xxxxxxx___x.None) {
                value = null;
                return _xxx_x__x__xx_xxxxx_x_x_._xx_x__x___xxx;
            }
            // A cache-only call never touches the object source; a miss reports the same status as
            // a failed lookup but stores nothing.
            if (cachedOnly)
            {
                Tuple<_xxx_x__x__xx_xxxxx_x_x_, object> cached;
                if (_cache._x______xxxx____x_xxx___(text, out cached))
                {
                    value = cached.Item2;
                    return cached.Item1;
                }
                value = null;
                return _xxx_x__x__xx_xxxxx_x_x_._xx_x__x___xxx;
            }
            string lookupName;
            // The helper produces two forms from the text: lookupName is used for the object
            // search and the character-reference check, and baseName is a second accepted spelling
            // in the name comparison.
            string baseName = _x_xxx___xxx___x_x_xx_x_._xxx_x_xxx_xx_____x___xx(text, out lookupName);

            // Try to find the object from the string.
            __xx_xxxxxxxxx_xxxx_xxxx brainObject = _objectSource._x_x___xx_x_x__x_xxxx___(lookupName);
            // The negative result is cached so repeated lookups of the same text skip the object
            // source.
            if (brainObject == null || ((__xxx__xx_xxxxxxxxx_____)brainObject).Id == ExcludedId)
            {
                value = null;
                _cache.__xxx___x__x___x__xx____(text, new Tuple<_xxx_x__x__xx_xxxxx_x_x_, object>(_xxx_x__x__xx_xxxxx_x_x_._xx_x__x___xxx, null));
                return _xxx_x__x__xx_xxxxx_x_x_._xx_x__x___xxx;
            }
            value = ((__xxx__xx_xxxxxxxxx_____)brainObject).Id;

            // Check that the thing we have found has the same name.
            string foundName = brainObject._xx___x_xx_xxx__xxx_xx__;
            // Trimming happens only when the case-sensitive comparison fails, so an exact name
            // keeps any trailing characters.
            if (text != foundName) foundName = TrimTrailing(foundName); // Trim trailing characters if not an exact match.
            // Either comparison is case-insensitive; a found object whose name matches neither
            // form falls through to the short-cut result below.
            if (foundName.Equals(text, StringComparison.InvariantCultureIgnoreCase) || foundName.Equals(baseName, StringComparison.InvariantCultureIgnoreCase))
            {
                // Check to see if verified is required.
                if (Mode == __x_x__x_x_x_xxxxxxx___x.__xx_x___xxx__xx___xx__ && _terms != null)
                {
                    // Get whether verified or not.
                     bool verified = (text.Length == 1);
                     bool isCharacterReference = ___x_xxxx__x_x____x__x_x._xx___x_xx_____xx_x_xx__(lookupName);
                    // Character references skip the term check, so they stay unverified unless the
                    // text is one character long.
                    if (!verified && !isCharacterReference)
                    {
                        string lowered = text.ToLower(CultureInfo.CurrentCulture);
                        bool notTerm = !_terms.IsCorrect(lowered);

                         // With the name list on, text is verified only if the spell checker
                         // accepts it and its lowered form also appears in the guesses for the
                         // lowered text plus a decoded suffix. Without the list, acceptance by the
                         // spell checker alone is enough.
                         if (_checkNameList)
                        {
                            if (!notTerm)
                            {
                                // Check to see if the comparison term is in the list of names for the object.
                                verified = _terms.GetGuesses(lowered + DecodeString("Ŏ", "£*\nX\u0017ì")).Contains(lowered);
                            }
                        }
                        else verified = !notTerm;
                    }

                     if (verified)
                    {
                        // This cache entry stores a null value, unlike the short-cut entry at the
                        // end, which stores the Id.
                        _cache.__xxx___x__x___x__xx____(text, new Tuple<_xxx_x__x__xx_xxxxx_x_x_, object>(_xxx_x__x__xx_xxxxx_x_x_.ShortCut, null));
                        return _xxx_x__x__xx_xxxxx_x_x_.ShortCut;
                    }
                }

                // Cache the result that we found an object with the given string name.
                _cache.__xxx___x__x___x__xx____(text, new Tuple<_xxx_x__x__xx_xxxxx_x_x_, object>(_xxx_x__x__xx_xxxxx_x_x_._x_xx____x_xx____xx_xxx__x, value));
                return _xxx_x__x__xx_xxxxx_x_x_._x_xx____x_xx____xx_xxx__x;
            }
            // We found the object but it didn't match the name given. It means that the name is just common usage of something else. So it is a short-cut name.
            _cache.__xxx___x__x___x__xx____(text, new Tuple<_xxx_x__x__xx_xxxxx_x_x_, object>(_xxx_x__x__xx_xxxxx_x_x_.ShortCut, value));
            return _xxx_x__x__xx_xxxxx_x_x_.ShortCut;
        }
        /// <summary>
        /// Finds the last character that fails the predicate and cuts everything after it. For
        /// example, a six-character name whose last two characters satisfy the predicate breaks at
        /// i = 3, giving length 4. The loop never tests index 0, so if every character after the
        /// first satisfies the predicate, the name comes back unchanged.
        /// </summary>
        private string TrimTrailing(string name)
        {
            int length = name.Length;
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (!___x_xxxx__x_x____x__x_x._xx__xx__xx______x__xx(name[i]))
                {
                    length = i + 1;
                    break;
                }
            }
            if (length == name.Length) return name;
            return name.Remove(length);
        }

        private static string DecodeString(string text, string key)
        {
            // The key needs at least four characters; their sum, wrapped to a char, is the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % applies before ^, so each character is XORed with (seed + 7i) mod 255, and
                // running the result through again with the same key gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
