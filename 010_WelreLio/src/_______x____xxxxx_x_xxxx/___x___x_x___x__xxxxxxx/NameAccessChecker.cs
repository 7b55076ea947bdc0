/*
 * Resolves a name to a status and an id by looking up a record in a repository. It caches each
 * resolved answer under the raw name, so a later call with cachedOnly set can answer from memory.
 * A match is case-insensitive and compares the record's name with either the given or the
 * normalized name. In one mode, a directory can still deny a matching name. Leaving Mode at its
 * default turns every lookup into Unknown, with nothing cached.
 */
using Ixlerio;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using System;
using System.Collections.Generic;
using System.Globalization;
using WelreLio;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.______x__xxx_x__x__xx_x.__xx_x__x__xxx_x_x_______;
using WelreLio.______x__xxx_x__x__xx_x.__xx_x__x__xxx_x_x_______._x___x_x_x__x____xx_x_x;
using WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx;
using WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx.__x_x__x__x_xx__x____xx;
using static WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___;
using static WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx.__x_x__x__x_xx__x____xx.___x___x_x___x__x_x__x__x_xx__x____xx;

namespace WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx
{
    public class NameAccessChecker : Ixlerio.___xx_x_____xx_____x____
    {
        private _xxx_xxxxxxxx____xx___x _repository;
        private Ixlerio.__xxxxxxxxx_x_x__x_xxx_x _directory;
        public _x__x__xxxxxxxxx_x_x_ Mode;
        private bool _strictMatch;
        private const int DefaultLevel = 2;

        public Guid SelfId { get; set; }

        /// <summary>
        /// Holds the last answer per raw input name: the status and the id out value, which is null
        /// for Unknown and for directory denials.
        /// </summary>
        private __x___xx_xx__x__xx____x_<string, Tuple<_xxxxxx__x_xx__x_xxxx__x, object>> _cache = new __x___xx_xx__x__xx____x_<string, Tuple<_xxxxxx__x_xx__x_xxxx__x, object>>(5000, 4);

        public NameAccessChecker(_xxx_xxxxxxxx____xx___x repository, Ixlerio.__xxxxxxxxx_x_x__x_xxx_x directory, bool strictMatch)
        {
            _repository = repository;
            _directory = directory;
            _strictMatch = strictMatch;
        }

        /// <summary>
        /// Sets id and returns the status; every path except the Mode and cachedOnly early exits
        /// stores its answer in the cache before returning.
        /// </summary>
        public override _xxxxxx__x_xx__x_xxxx__x ___x___xxxx___xxx___xx__(string name, out object id, bool cachedOnly)
        {
            if (Mode == default(_x__x__xxxxxxxxx_x_x_))
            {
                id = null;
                return _xxxxxx__x_xx__x_xxxx__x.Unknown;
            }
            string normalizedName;
            string key;
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ record;
            string recordName;
            // A cache miss here returns Unknown without touching the repository, and that miss is
            // not cached.
            if (cachedOnly == true)
            {
                Tuple<_xxxxxx__x_xx__x_xxxx__x, object> cached;
                if (_cache._xxx__x_xx__x____xx_xxx_(name, out cached))
                {
                    id = cached.Item2;
                    return cached.Item1;
                }
                id = null;
                return _xxxxxx__x_xx__x_xxxx__x.Unknown;
            }
            // The key produced here drives both the repository lookup and the special-key test
            // further down.
            normalizedName = _____x_xx__x_xx_xxxxx___.___x_____xxx_x_x_xx_xx_x(name, out key);
            record = _repository._x_x_x__x__xxx_x____x(key);
            // A record whose Id equals SelfId is treated like a missing one, so a name never
            // resolves to this instance's own id.
            if (record == null || ((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)record).Id == SelfId)
            {
                id = null;
                _cache._x_xxx__xx___xxx__xx_x_(name, new Tuple<_xxxxxx__x_xx__x_xxxx__x, object>(_xxxxxx__x_xx__x_xxxx__x.Unknown, null));
                return _xxxxxx__x_xx__x_xxxx__x.Unknown;
            }
            id = ((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)record).Id;
            recordName = record.__xxxx_xx_xxxx__xx__x_;
            // Trailing characters are trimmed only when the exact comparison fails, leaving an
            // exact match untouched.
            if (name != recordName)
            {
                recordName = TrimTrailing(recordName);
            }
            // A record found by key whose name still differs falls through to NoPermission, and
            // the record's id is cached with it.
            if (recordName.Equals(name, StringComparison.InvariantCultureIgnoreCase) || recordName.Equals(normalizedName, StringComparison.InvariantCultureIgnoreCase))
            {
                if (Mode == _x__x__xxxxxxxxx_x_x_.___xxxx__xxx____xx_xx_x && _directory != null)
                {
                    // One-character names are denied outright, and special keys skip the directory
                    // entirely and pass.
                    bool denied = name.Length == 1;
                    bool isSpecial = WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x__xx_xx__x____x____x__(key);
                    if (denied == false && isSpecial == false)
                    {
                        string lowered = name.ToLower(CultureInfo.CurrentCulture);
                        bool notListed = !_directory._xx_x______x_xx_xx__xxx_(lowered);
                        // In strict mode a listed name is denied only if a second query, with a
                        // decoded suffix appended, returns the name itself. Otherwise any listed
                        // name is denied.
                        if (_strictMatch == true)
                        {
                            if (notListed == false)
                            {
                                denied = _directory.___xxxx__xxxxx_x____xx__(lowered + DecodeString("ǂ", "")).Contains(lowered);
                            }
                        }
                        else
                        {
                            denied = !notListed;
                        }
                    }
                    if (denied)
                    {
                        _cache._x_xxx__xx___xxx__xx_x_(name, new Tuple<_xxxxxx__x_xx__x_xxxx__x, object>(_xxxxxx__x_xx__x_xxxx__x.NoPermission, null));
                        return _xxxxxx__x_xx__x_xxxx__x.NoPermission;
                    }
                }
                _cache._x_xxx__xx___xxx__xx_x_(name, new Tuple<_xxxxxx__x_xx__x_xxxx__x, object>(_xxxxxx__x_xx__x_xxxx__x.OK, id));
                return _xxxxxx__x_xx__x_xxxx__x.OK;
            }
            _cache._x_xxx__xx___xxx__xx_x_(name, new Tuple<_xxxxxx__x_xx__x_xxxx__x, object>(_xxxxxx__x_xx__x_xxxx__x.NoPermission, id));
            return _xxxxxx__x_xx__x_xxxx__x.NoPermission;
        }

        /// <summary>
        /// Scans backwards for the last character the check rejects and cuts everything after it.
        /// For length 4 where the check holds only at indexes 3 and 2: i=1 fails, end=2, Remove(2)
        /// keeps two characters. Index 0 is never tested, so if the check holds from index 1
        /// onward, end stays at Length and the text comes back whole.
        /// </summary>
        private string TrimTrailing(string text)
        {
            int end = text.Length;
            for (int i = text.Length - 1; i > 0; i--)
            {
                if (WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__xx_xxx_xxxx_xxxxx___(text[i]) == false)
                {
                    end = i + 1;
                    break;
                }
            }
            if (end == text.Length)
            {
                return text;
            }
            return text.Remove(end);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, so the key needs at least four.
        /// Because % binds tighter than ^, each character is XORed with (seed + i*7) % 255; with
        /// seed 100 and i=2 that mask is 114.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] result = text.ToCharArray();
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (char)(result[i] ^ (seed + i * 7) % 255);
            }
            return new string(result);
        }
    }
}
