using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixlerio;
using Ixlerio.__xxxxx__x______x____xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xx_x_x_x_xxx___xx_x___x;
using MatchResult = Ixlerio._xxx_____x__xx_x___xx_._x_xxxx_____xxx__x______;

namespace WelreLio._x__xx_____x____xx_xx_x_.LinkMatching
{
    public class LinkMatcher : _xxx_____x__xx_x___xx_
    {
        private ____x_____xx_x_x_xx___xx _lookup;
        private __xxx_x______x__x__x_x__ _dictionary;
        public _x_xxx_x_x__xxxx_x_x Mode;
        private bool _checkSuggestions;
        private const int MinimumWordLength = 2;

        /// <summary>
        /// Id of the item that is never offered as a link.
        /// </summary>
        public Guid ExcludedId { get; set; }

        private _xxxxx_xxx__xx___x_____x<string, Tuple<MatchResult, object>>
            _cache =
                new _xxxxx_xxx__xx___x_____x<string, Tuple<MatchResult, object>>(
                    5000, 4);

        public LinkMatcher(____x_____xx_x_x_xx___xx lookup, __xxx_x______x__x__x_x__ dictionary, bool checkSuggestions)
        {
            _lookup = lookup;
            _dictionary = dictionary;
            _checkSuggestions = checkSuggestions;
        }

        public override MatchResult ____xx__xxxx__x_____x_xx(string text, out object data, bool cachedOnly)
        {
            if (Mode == _x_xxx_x_x__xxxx_x_x.None)
            {
                data = null;
                return MatchResult.None;
            }

            if (cachedOnly)
            {
                if (_cache.__x_x_x___x__x_x_xx__x_(text, out Tuple<MatchResult, object> cached))
                {
                    data = cached.Item2;
                    return cached.Item1;
                }
                data = null;
                return MatchResult.None;
            }

            string key = _xxx__x_xx____x__x___xxx.__xx__xxx___x_x_xxxx__x_(text, out string lookupName);
            _x_x__xxxx_xxxx_____x thought = _lookup._x__xxx__xxx___x___x_xx(lookupName);
            if (thought == null || thought.Id == ExcludedId)
            {
                data = null;
                _cache.__xxxx_x__x__xx_xxx_(text, new Tuple<MatchResult, object>(MatchResult.None, null));
                return MatchResult.None;
            }

            data = thought.Id;
            string name = thought.__x_xx_x___xxxx_xx_x;
            if (text != name)
                name = TrimTrailing(name);

            if (name.Equals(text, StringComparison.InvariantCultureIgnoreCase) ||
                name.Equals(key, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode == _x_xxx_x_x__xxxx_x_x._x_x_x__xxx_x_xxxx_xx__ && _dictionary != null)
                {
                    bool commonWord = text.Length == 1;
                    bool exempt = __x_xx___xxxx__x___x_xxx._xxx___xx__xxx___xx_xxxx(lookupName);
                    if (!commonWord && !exempt)
                    {
                        string lower = text.ToLower(CultureInfo.CurrentCulture);
                        bool unknownWord = !_dictionary._xx_x_xx___x__x___x__x_(lower);
                        if (_checkSuggestions)
                        {
                            if (!unknownWord)
                                commonWord = _dictionary._xx_x_x_x_xxxxxx_xx_xx_(lower + Decode("ǂ", ")ù5d\u0017\u0096u\r")).Contains(lower);
                        }
                        else
                        {
                            commonWord = !unknownWord;
                        }
                    }

                    if (commonWord)
                    {
                        _cache.__xxxx_x__x__xx_xxx_(text, new Tuple<MatchResult, object>(MatchResult.Partial, null));
                        return MatchResult.Partial;
                    }
                }

                _cache.__xxxx_x__x__xx_xxx_(text, new Tuple<MatchResult, object>(MatchResult.Full, data));
                return MatchResult.Full;
            }

            _cache.__xxxx_x__x__xx_xxx_(text, new Tuple<MatchResult, object>(MatchResult.Partial, data));
            return MatchResult.Partial;
        }

        private string TrimTrailing(string name)
        {
            int end = name.Length;
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (!__x_xx___xxxx__x___x_xxx._x____x_xx__x____xxxx__x(name[i]))
                {
                    end = i + 1;
                    break;
                }
            }

            return end == name.Length ? name : name.Remove(end);
        }

        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
    }
}
