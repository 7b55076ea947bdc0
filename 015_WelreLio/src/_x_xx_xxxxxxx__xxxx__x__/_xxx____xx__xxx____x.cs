/*
 * Holds one object's settings, each kept under a private static key string and read or written
 * through two base-class methods: a generic read that takes the key and the expected type, and a
 * write that takes the key and the new value. Most properties only pass through to those two
 * calls. A few add logic: a cached check on the expiry date, a JSON-encoded Guid set, a platform
 * override, a setter that refuses a change unless a static condition holds, and setters that skip
 * writes when the value is unchanged. A lazily loaded name list backs a pair of enable and query
 * methods. The base initialization override supplies an initial value per key, moves an old
 * boolean setting into a view-mode value, and may copy in a static text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    /// <summary>
    /// Every property in this class uses the inherited read and write calls, so each property's
    /// stored value lives wherever the base class keeps it, not in fields here. The only instance
    /// fields are the lazily loaded name list and the cached expiry date.
    /// </summary>
    public class _xxx____xx__xxx____x : WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_xx_x____
    {
        /// <summary>
        /// Plain pass-through: the getter reads the value stored under the key as a string and the
        /// setter writes the value unchanged, with no null or range check. Most properties below
        /// follow this same pattern with their own key and type.
        /// </summary>
        public string _x_xx__xxxx_x_xxx__xx__x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text1Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text1Key, value);
            }
        }

        public string __x___x_x_xxxxxxxx_x_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text2Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text2Key, value);
            }
        }
        public string ____xx____x__xx__x_x_x__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text3Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text3Key, value);
            }
        }
        public string __x_x_xxxx_xxxx__x_x_xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text4Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text4Key, value);
            }
        }
        #region secured props
        /// <summary>
        /// Among the properties grouped in this region, only the expiry getter adds behaviour
        /// beyond the pass-through pattern. The others read and write like the rest, and three of
        /// them feed the expiry check.
        /// </summary>
        public CoreFx.System.Drawing._x_x_x____xx_xx__x___x_ ___x__x_x_x_xx_x__x__xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<CoreFx.System.Drawing._x_x_x____xx_xx__x___x_>(ColorKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(ColorKey, value);
            }
        }
        public DateTime __xxxxxx_x_x_xx__xx___x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<DateTime>(Date1Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Date1Key, value);
            }
        }
        public int _x_x__xxxxxx_x_xxxx_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<int>(LicenceNumberKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(LicenceNumberKey, value);
            }
        }
        public string __x__xxxxx_xxx_x_xxxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(LicenceTextKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(LicenceTextKey, value);
            }
        }

        /// <summary>
        /// The getter returns the stored expiry only when it matches the cached value or when the
        /// static check accepts it. Otherwise it returns DateTime.MinValue, so callers never see an
        /// unaccepted date. The setter writes any value without checking it, and the next get
        /// decides whether the value is shown.
        /// </summary>
        public DateTime __x_x_x____x_xxxxx_xxx
        {
            get
            {
                var dt = ___xxx_x__x_xx__xx_xxxx<DateTime>(ExpiryKey);

                // Skips the check when the stored date equals the last date accepted by this
                // instance. Because the cache starts at DateTime.MinValue, a stored MinValue also
                // returns here, which gives the same result a failed check would give.
                if (dt == verifiedExpiry)
                {
                    return dt;
                }
                // The check receives the stored date together with the values of three other
                // properties of this instance: the number, the type and the text. Changing any of
                // those three after a date has been cached has no effect until the stored date
                // changes.
                if (_x__x_x__x_xxxx________x.___xx__x___x_x__xx_xx___._xx__x_x__x_____xxx_x___(dt, _x_x__xxxxxx_x_xxxx_x, ___x__x_x_xxx__xxx_x, __x__xxxxx_xxx_x_xxxx))
                {
                    // Caches the accepted date so later reads of the same date skip the check.
                    verifiedExpiry = dt;

                    return dt;
                }

                // Every rejected date is reported as DateTime.MinValue.
                return DateTime.MinValue;
            }
            set
            {
                ___x_______x__xxx_x_x__(ExpiryKey, value);
            }
        }

        #endregion secured props
        public DateTime _x_x_xx__x_x__x_xxxxxx__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<DateTime>(Date2Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Date2Key, value);
            }
        }
        public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x ___x__x_x_xxx__xxx_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x>(LicenceTypeKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(LicenceTypeKey, value);
            }
        }
        public string _xxxx_xxxx___x_x_xx____
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text9Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text9Key, value);
            }
        }
        public System.Version _xxx_x____x___x__xxxxx__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<System.Version>(Version1Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Version1Key, value);
            }
        }
        public Version _xxx__xx__xxxxx_x__xxx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<System.Version>(Version2Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Version2Key, value);
            }
        }
        public Version ___xx_____xxx__xx_xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<System.Version>(Version3Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Version3Key, value);
            }
        }
        public Version __xx_xxxxxxxxxx___x_xxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<System.Version>(Version4Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Version4Key, value);
            }
        }
        public string __xxxxxx___x__xx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(ModeNameKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(ModeNameKey, value);
            }
        }
        /// <summary>
        /// The set is stored as a JSON string, not as a set. Each get deserializes a new HashSet,
        /// so changes made to a returned set are lost unless the whole set is assigned back through
        /// the setter.
        /// </summary>
        public HashSet<Guid> _xxxx_xx_x_x_xxxx_x__x__
        {
            get
            {
                // When deserialization yields null, the getter returns a new empty set instead, so
                // callers never receive null.
                var ids = JsonConvert.DeserializeObject<HashSet<Guid>>(___xxx_x__x_xx__xx_xxxx<string>(GuidSetKey));
                if (ids != null)
                {
                    return ids;
                }
                return new HashSet<Guid>();
            }
            set
            {
                // Null is stored as an empty string, which is the same initial text the
                // initialization override supplies for this key. Non-null sets are written as
                // compact JSON.
                string json = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);
                ___x_______x__xxx_x_x__(GuidSetKey, json);
            }
        }
        public string __x_x__x__xxxx____xxx__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text5Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text5Key, value);
            }
        }
        public string __x__x___xxxxxx_x_xxx__x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text6Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text6Key, value);
            }
        }
        public string __x__x___x____xx__x_xxxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text8Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text8Key, value);
            }
        }
        public string _xxx__xx_xxx__xx_xxx__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<string>(Text7Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Text7Key, value);
            }
        }
        /// <summary>
        /// The getter returns whatever list the base read produces, and this class does not guard
        /// against null. The setter stores the list instance it is given.
        /// </summary>
        public List<__x__xx_xx_x__xxx_x_x__x> _xxxx___x_xxx_xxx__xxxxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<List<__x__xx_xx_x__xxx_x_x__x>>(ItemListKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(ItemListKey, value);
            }
        }
        /// <summary>
        /// Reverses a character-wise XOR. Because XOR is its own inverse, the same routine also
        /// produces the encoded form. The key must have at least four characters, because the first
        /// four are read directly.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cast to char, so the sum wraps
            // at 65536. For example, a key starting "ABCD" gives 65+66+67+68 = 266.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask for position i is (seed + 7i) mod 255, so it stays between 0 and 254
                // and changes only the low eight bits of each character. With seed 266, position 0
                // uses mask 11 and position 1 uses mask 18 (273 mod 255).
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 0xFF));
            }
            return new string(chars);
        }
        public int _xx_xx_xx_x____x_xxx_xx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<int>(NumberKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(NumberKey, value);
            }
        }

        public List<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x> _x_xx_____x_x__x_x__xxxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<List<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x>>(EntryListKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(EntryListKey, value);
            }
        }
        /// <summary>
        /// The initialization override supplies -1 for this value, while the scale value below
        /// starts at 1.
        /// </summary>
        public double __x_____x_x_______xx_x__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<double>(RatioKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(RatioKey, value);
            }
        }

        public Guid __x_xxxx_____xxxxxx_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<Guid>(IdKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(IdKey, value);
            }
        }
        public ____x__x__x__xxx_x_x_x _xx_xxxx_x_xx_xx__x__x_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<____x__x__x__xxx_x_x_x>(KindKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(KindKey, value);
            }
        }
        public float __xx___xx_xx___xxx_xx__x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<float>(ScaleKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(ScaleKey, value);
            }
        }
        public bool _x___xxx_x_x__xxx______
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag4Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag4Key, value);
            }
        }
        public bool ___xxx___x_xx__xxxxx__xx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag15Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag15Key, value);
            }
        }
        public bool ___xx__xx___x_x_____x_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag19Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag19Key, value);
            }
        }
        public bool __xx_____xx_xxxx_____xxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag5Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag5Key, value);
            }
        }
        public bool ___x_x_xxxxxx__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag6Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag6Key, value);
            }
        }
        public bool _x___x__xx_x_x_xx__x_x_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag13Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag13Key, value);
            }
        }
        public bool _x__xxx__x__xxxx_x___x_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag14Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag14Key, value);
            }
        }
        public bool __x_xx_xxxxxx_xx_x__x_xx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag8Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag8Key, value);
            }
        }
        public int _xx_xx__x____x_x_xxx_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<int>(CountKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(CountKey, value);
            }
        }
        public bool ___xxxx__x_xxx_xx_xxxxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag1Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag1Key, value);
            }
        }
        public bool _x_xxx__xx___x________
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag2Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag2Key, value);
            }
        }
        public bool __x_xxx__x____xx_x___x_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag3Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag3Key, value);
            }
        }
        public bool __x_____xxx_x____xxx_x__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag7Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag7Key, value);
            }
        }
        public bool _xx___xx___xx__x____xx__
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag9Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag9Key, value);
            }
        }
        /// <summary>
        /// The getter forces false on platforms that support accessible text, whatever is stored.
        /// The setter still writes the value, so that value reappears on platforms where the
        /// override does not apply.
        /// </summary>
        public bool __xx__x_xx___xxxxxx_____
        {
            get
            {
                if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
                {
                    return false;
                }
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag12Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag12Key, value);
            }
        }
        public bool _x_x________x_____xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag11Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag11Key, value);
            }
        }
        public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x __xxx___x_xxxxx_xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x>(ViewModeKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(ViewModeKey, value);
            }
        }
        public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxx____xx___xx__xx_ __x___x_xx___xxx__xx_x_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxx____xx___xx__xx_>(LayoutKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(LayoutKey, value);
            }
        }
        /// <summary>
        /// The getter reports true only when both the stored flag and a static condition are true.
        /// The stored flag starts as true (see the initialization override), so the static
        /// condition usually decides the result.
        /// </summary>
        public bool _xxxx__xx_xxxx__x_xx_xxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_xx_x____.___xxx__xxx_x_xxxxx_x___) && _x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx;
            }
            set
            {
                // The comparison uses the combined getter, not the stored value. So while the
                // static condition is false, setting false returns here without writing, and any
                // stored true is kept.
                if (value == _xxxx__xx_xxxx__x_xx_xxx)
                {
                    return;
                }

                // Non-short-circuit & on two bools gives the same result as &&. The branch runs
                // only when the static condition is false and true is requested.
                if (!_x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx & value)
                {
                    // Passes two localized texts, each looked up by a decoded key, to a static
                    // method, then returns without storing. The stored flag therefore cannot be
                    // switched on while the condition is false.
                    _x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("áÜÐÙ\u0086®¸¬¶\u0089\u0083Ú®smcy{Cy[k0&", "¿P<[Â\u0091\u0004"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("9ôèñÞÆÀÄÞÑ«â\u0080ª\u0084\u0084\u0083\u0095\u0095`oxsOOfXm6$", "Ô7õ}\u0099]\u0015i`Ä$â%ó%\r\u0084\u001B"), 0, false));
                    return;
                }

                // Reached only when the requested value differs from the combined result and the
                // static condition holds or false is requested.
                ___x_______x__xxx_x_x__(WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_xx_x____.___xxx__xxx_x_xxxxx_x___, value);
            }
        }

        public WelreLio.__xxx_x_xxxx_____x_xxx_.__xx_x__xxxx_x___xx__ _____x__x_x_x_x_x__xxxx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<WelreLio.__xxx_x_xxxx_____x_xxx_.__xx_x__xxxx_x___xx__>(StyleKey);
            }
            set
            {
                ___x_______x__xxx_x_x__(StyleKey, value);
            }
        }

        public bool ___x__xx_xxxx_____xx_x
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag16Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag16Key, value);
            }
        }
        public bool __x___________xx__xxx_xx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag17Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag17Key, value);
            }
        }
        public bool ___x__x_x_xx_x_xxx_xx___
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag18Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag18Key, value);
            }
        }
        public bool _x_xxx_____x_x___x_xxx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag10Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag10Key, value);
            }
        }
        /// <summary>
        /// Besides storing the flag, the setter copies the same value into a static member, so
        /// every assignment, including an unchanged one, updates that static member.
        /// </summary>
        public bool ___xxx____xx__xx____xxx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag20Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag20Key, value);
                _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xx_xx_x_xxxx__xxx_xx__ = value;
            }
        }
        public bool _x___x__xx_xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag21Key);
            }
            set
            {
                ___x_______x__xxx_x_x__(Flag21Key, value);
            }
        }
        /// <summary>
        /// This setter and the next two read the current value first and skip the write when the
        /// new value equals it, so repeated assignments of the same value cause no write.
        /// </summary>
        public bool _x_x__xx_x_____xx_x_____
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag22Key);
            }
            set
            {
                if (_x_x__xx_x_____xx_x_____ == value)
                {
                    return;
                }
                ___x_______x__xxx_x_x__(Flag22Key, value);
            }
        }
        public bool _xx_xxxxx_____xx_xx_xx_
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag23Key);
            }
            set
            {
                if (_xx_xxxxx_____xx_xx_xx_ == value)
                {
                    return;
                }
                ___x_______x__xxx_x_x__(Flag23Key, value);
            }
        }
        public bool ___x_xxx_x__xxxx____x_xx
        {
            get
            {
                return ___xxx_x__x_xx__xx_xxxx<bool>(Flag24Key);
            }
            set
            {
                if (___x_xxx_x__xxxx____x_xx == value)
                {
                    return;
                }
                ___x_______x__xxx_x_x__(Flag24Key, value);
            }
        }

        /// <summary>
        /// Null until the query method first loads it. The enable method relies on that load having
        /// happened before it calls Add or Remove.
        /// </summary>
        private List<string> enabledNames;

        /// <summary>
        /// Adds or removes a name and writes the whole list back under its key. Each branch calls
        /// the query method first, which loads the list, so the list is non-null by the time it is
        /// changed. Requests that would change nothing cause no write.
        /// </summary>
        public void _____xx_x___x_xxx_x_(string name, bool enabled)
        {
            // When enabled is false, && skips the query here, and the else-if branch performs the
            // query and load instead.
            if (enabled && !_xx_x_xxx___x__xx_xxx_x(name))
            {
                // The Contains check above keeps duplicates out, so each name appears at most
                // once.
                enabledNames.Add(name);
                // The same list instance that is cached in the field is written back after each
                // change.
                ___x_______x__xxx_x_x__(EnabledNamesKey, enabledNames);
            }
            else if (!enabled && _xx_x_xxx___x__xx_xxx_x(name))
            {
                enabledNames.Remove(name);
                ___x_______x__xxx_x_x__(EnabledNamesKey, enabledNames);
            }
        }

        /// <summary>
        /// Loads the list from storage on first use and caches it for the lifetime of this
        /// instance. Later reads use the cached list and do not see changes made to the store by
        /// other code.
        /// </summary>
        public bool _xx_x_xxx___x__xx_xxx_x(string name)
        {
            if (enabledNames == null)
            {
                enabledNames = ___xxx_x__x_xx__xx_xxxx<List<string>>(EnabledNamesKey);

                // Falls back to a new empty list when nothing usable is stored. The list is not
                // written back until a name is enabled.
                if (enabledNames == null)
                {
                    enabledNames = new List<string>();
                }
            }

            // List.Contains uses ordinal string equality, so names that differ only in letter case
            // are treated as different names.
            return enabledNames.Contains(name);
        }

        /// <summary>
        /// Last expiry date accepted by the check. It is kept per instance and is never reset here.
        /// </summary>
        private DateTime verifiedExpiry = DateTime.MinValue;

        /// <summary>
        /// Passes the connection manager to the base class and does no other work.
        /// </summary>
        public _xxx____xx__xxx____x(WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_x_x_x__xxxxx___x_.IClientDataConnectionManager connectionManager)
            : base(connectionManager) {
        }
        /// <summary>
        /// Supplies an initial value for every key through one of two base calls, then migrates an
        /// old setting. The base implementation runs first, before any key here is given a value.
        /// </summary>
        protected override void __xx_xxx_xxx___xxxxx_xx_() {
            base.__xx_xxx_xxx___xxxxx_xx_();

            // The four text keys start as empty strings, while the later text keys start as null.
            base._x_______x_xxxxxxx__(Text1Key, "");
            base._x_______x_xxxxxxx__(Text2Key, "");
            base._x_______x_xxxxxxx__(Text3Key, "");
            base._x_______x_xxxxxxx__(Text4Key, "");

            // From this line on, some keys go through the second base method and others through
            // the first. Which method a key uses is fixed here, and a new key should follow the
            // pattern of similar keys.
            base._x_x_x___x__xxx_x__x__xx(ColorKey, CoreFx.System.Drawing._x_x_x____xx_xx__x___x_._x_xx_x_x_______x___xx_x);
            base._x_x_x___x__xxx_x__x__xx(Date1Key, DateTime.MinValue);
            base._x_x_x___x__xxx_x__x__xx(LicenceNumberKey, 0);
            // DateTime.MinValue matches the initial value of the expiry cache, so the expiry
            // getter returns early until a different date is stored.
            base._x_x_x___x__xxx_x__x__xx(ExpiryKey, DateTime.MinValue);
            base._x_x_x___x__xxx_x__x__xx(Date2Key, DateTime.MinValue);
            base._x_______x_xxxxxxx__(LicenceTextKey, "");

            // default(Version) is null, so the four version properties can return null until they
            // are set.
            base._x_______x_xxxxxxx__(Version1Key, default(Version));
            base._x_______x_xxxxxxx__(Version2Key, default(Version));
            base._x_______x_xxxxxxx__(Version3Key, default(Version));
            base._x_______x_xxxxxxx__(Version4Key, default(Version));
            // This value is stored as the ToString() text of a value, not as the value itself,
            // which matches the string type of its property.
            base._x_______x_xxxxxxx__(ModeNameKey, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__xxx____x____x_x__.___x_x_xxx__xx___xxx_x_x.ToString());
            // An empty string is also what the Guid set setter stores for null.
            base._x_______x_xxxxxxx__(GuidSetKey, "");
            base._x_______x_xxxxxxx__(Text5Key, default(string));
            base._x_______x_xxxxxxx__(Text6Key, default(string));
            base._x_______x_xxxxxxx__(Text7Key, default(string));
            base._x_______x_xxxxxxx__(ItemListKey, default(List<__x__xx_xx_x__xxx_x_x__x>));
            base._x_______x_xxxxxxx__(Text8Key, default(string));

            base._x_x_x___x__xxx_x__x__xx(NumberKey, 0);
            // Supplies a static member of another type as the initial list, with the element type
            // given explicitly.
            base._x_______x_xxxxxxx__<List<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x>>(EntryListKey, WelreLio.__xxx_x_xxxx_____x_xxx_.__xxxxx_x_x___xxx_x.___xx_x_x_x__x_x__x__xx);
            base._x_x_x___x__xxx_x__x__xx(RatioKey, -1d);
            base._x_x_x___x__xxx_x__x__xx(Flag8Key, false);

            base._x_x_x___x__xxx_x__x__xx(IdKey, WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx._x_xx__x______x_xxx_xx_x);

            base._x_x_x___x__xxx_x__x__xx(KindKey, ____x__x__x__xxx_x_x_x.___xx__x__xx_x_xxxxxxx);


            base._x_x_x___x__xxx_x__x__xx(ScaleKey, 1f);
            base._x_x_x___x__xxx_x__x__xx(Flag13Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag14Key, false);
            base._x_x_x___x__xxx_x__x__xx(CountKey, 0);
            base._x_x_x___x__xxx_x__x__xx(Flag1Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag2Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag3Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag4Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag15Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag5Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag6Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag9Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag11Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag12Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag7Key, false);
            // The stored half of the combined flag starts as true, so its getter follows the
            // static condition.
            base._x_x_x___x__xxx_x__x__xx(WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_xx_x____.___xxx__xxx_x_xxxxx_x___, true);
            base._x_x_x___x__xxx_x__x__xx(StyleKey, WelreLio.__xxx_x_xxxx_____x_xxx_.__xx_x__xxxx_x___xx__.___xxx__x_x__xx_x__xxxx_);

            base._x_x_x___x__xxx_x__x__xx(LicenceTypeKey, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x.___xx_xxx_x_xx__xx_xx___x);

            base._x_______x_xxxxxxx__(Text9Key, "");
            base._x_x_x___x__xxx_x__x__xx(ViewModeKey, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.___xx_xxx_x_xx__xx_xx___x);
            base._x_x_x___x__xxx_x__x__xx(LayoutKey, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxx____xx___xx__xx_.___xx_x_xx_xx_xxx_____xx__xx_xx_x__xx_x___x);
            base._x_x_x___x__xxx_x__x__xx(Flag16Key, false);
            // Gives the name list an initial empty list. The lazy loader in the query method still
            // guards against null on its own.
            base._x_______x_xxxxxxx__(EnabledNamesKey, new List<string>());
            base._x_x_x___x__xxx_x__x__xx(Flag17Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag18Key, default(bool));
            base._x_x_x___x__xxx_x__x__xx(Flag19Key, default(bool));
            base._x_x_x___x__xxx_x__x__xx(Flag10Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag20Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag21Key, default(bool));
            base._x_x_x___x__xxx_x__x__xx(Flag22Key, false);
            base._x_x_x___x__xxx_x__x__xx(Flag23Key, true);
            base._x_x_x___x__xxx_x__x__xx(Flag24Key, default(bool));
            bool legacyFlag;
            // The migration runs only when the base try-read finds a bool under the old key.
            if (base._x_xx___xxx_______x_x<bool>(LegacyFlagKey, out legacyFlag)) {
                // True maps to one view-mode member. False maps to the enum's default value, which
                // may or may not equal the initial view mode supplied above.
                var mode = legacyFlag ? WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.___xx__x__xx_x_xxxxxxx : default(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x);
                // Removes the old key before the new value is written, so a later initialization
                // does not repeat the migration.
                base._xxxx_xxxxx_x__x______x(LegacyFlagKey);
                // Writes the mapped mode through the property, which stores it under the view-mode
                // key and replaces the initial value supplied earlier in this method.
                __xxx___x_xxxxx_xx_ = mode;
            }
            // When the static text is non-null, it replaces the null initial value for this key on
            // every initialization, not only on the first.
            if (___x_x_____xx__x__x__xxx.___x_x_____xxxxx_xx_x__x != null)
                _xxx__xx_xxx__xx_xxx__ = ___x_x_____xx__x__x__xxx.___x_x_____xxxxx_xx_x__x;
        }

        /// <summary>
        /// Each key is computed once by Decode when the class is first used, in textual order.
        /// Decode reads four characters of its second argument, so any key supplied to it must meet
        /// that length requirement.
        /// </summary>
        private static readonly string ColorKey = Decode("õþÏÃÃÒ¬\u00AD¿\u00A0ð\u0087\u0083\u0086\u0094fz", "à\u001Bö¥\u0097î³We`");
        private static readonly string Text1Key = Decode("!,93J\u0008\u0013\råàáçå", "");
        private static readonly string Text2Key = Decode("", "\u0082@k\u0087,DÎ");
        private static readonly string Text3Key = Decode("", "ßu'fE\u0084ä\u0083ä¨");
        private static readonly string Text4Key = Decode("", "±ä^¶k4!\\)ÄWâ\u0016\u0085\u000C");
        private static readonly string Date1Key = Decode("", "");
        private static readonly string Version1Key = Decode("", "A6~K8\u007F");
        private static readonly string Version2Key = Decode("", "");
        private static readonly string Version3Key = Decode("", "Êî²\u001Av©\u008A");
        private static readonly string Version4Key = Decode("", "");
        private static readonly string ModeNameKey = Decode("\u000Fñìîâø\u008AÈÚØ®©«¹", "é]íE");
        private static readonly string GuidSetKey = Decode("", "=Öý\u0001JK¸7");
        private static readonly string ItemListKey = Decode("æþåðÊÉÐÌÖ©£ú¨\u0096\u0088\u0084\u0092", "");
        private static readonly string Text5Key = Decode("G]DW+*1#7\n\u0002]\u001FùøàäéÔÊÆÑ", "");
        private static readonly string Text6Key = Decode("_5<?3\u0002\t\u001B\u001F\u0012ê¥æñÅÊËÐÄ³¥£¬¯\u0087\u0099\u009C", "ôµW<Û\u008D¹?");
        private static readonly string Text7Key = Decode("", "");
        private static readonly string Text8Key = Decode("", "K\\\u00AD¨\u0089");

        private static readonly string EntryListKey = Decode("", "¿´!ÓddVñMê{Úà");
        private static readonly string NumberKey = Decode("", "");
        private static readonly string RatioKey = Decode(",&7:)\u0017D\u0012\u0017\u0011òèúïÑÙÜÞÊ±©¡", "");
        private static readonly string IdKey = Decode("\u009Dt{~pCFZ\\S-d=9,\u0012\u0018\u0007\u001Eðàô", "Ø]!¥\u009Cä±");
        private static readonly string KindKey = Decode("TOTO)\"90.M\u0019\u0012\u0019\u0013ãàûÿÇ", "È\u000CrÜ5V3\u000C1±xæ");

        private static readonly string ScaleKey = Decode("ÖÉÒÍ«¬§²¬Ë\u0096\u009C\u0095o", "8|@±!");
        private static readonly string Flag1Key = Decode("", "\u0089Ì_*\u0016L");
        private static readonly string Flag2Key = Decode("", "[\u0093ó]]mÉ");
        private static readonly string Flag3Key = Decode("", "\tH¡Nüo¡Ð«\t#");
        private static readonly string Flag4Key = Decode("`e{CIA_/+*%s\u0017\0\u001B\táòúýùÍÞØÛÞ²¤»µ\u0091\u008A\u0082\u0092\u009Bh", "");
        private static readonly string Flag5Key = Decode("bkEAKGY-)4+q\u000F\u001E\u0017\tçèäòêÍÃÆÝ©¼«¿¼\u0088\u0084\u0095\u009CyxnxyAO", "ªYü\u0011ÀUi");
        private static readonly string Flag6Key = Decode("", "");
        private static readonly string Flag7Key = Decode("zc}yC_QU!,#y?\u0011\u0018\u0012\u0019éåêøéÀÎÆØ©«½¢´\u0086\u0084\u009E\u0088eig{{", "ßN¡:\u0014\u0092\u009DK_o-e÷`");
        private static readonly string Flag8Key = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,hdc\u007FFD^_/<&8;\u000B\u000E\n\táéêðø", "");
        private static readonly string Flag9Key = Decode("âëÅÁËÇÙ\u00AD©´«ñ\u0083\u0080\u0096\u009Egnt|}TBCH';", "}Ð+\u0019-¨");
        private static readonly string Flag10Key = Decode("", "");
        private static readonly string Flag11Key = Decode("`e{CIA_/+*%s\u000C\u0002\u0016\u001CÂõïüòíËÜÝö¨\u0099µ¹", "");
        private static readonly string Flag12Key = Decode("diGOUE[+/6)O\r\u0002\u0014\u0018àï÷ýÁÓÚÔß«§´¶«\u0096\u009F\u0091\u008Djof", "");

        private static readonly string ViewModeKey = Decode("}f~DLBRP&) t\u0005\u001A\u000E\u0011\u001CêïöëÏ×ÏÁÈ¢©¹µº\u0088\u0099\u0090\u0092pz~kvRD[U", "ÍãòhàÎ¥");
        private static readonly string Flag13Key = Decode("}f~DLBRP&) t\u0012\0\0\u0001\tíûóíÓÓÏÇÈ¶º", "kÄÞýz3E4kÌÕ");
        private static readonly string Flag14Key = Decode("", "ô\u0081.\u001C`é(S");
        private static readonly string CountKey = Decode("±ºª°¸\u0096\u008E\u009C\u009Ad{!btTEGT\"\"<", "ÏJ \u0087äZ\u0087üÀ¼Ó'\u0091");
        private static readonly string Flag15Key = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø®\u008C\u0084\u0085\u0098u|nuuIN\\M7/+;2\u000C\u001E\u0014\u000B\u0016õèùëÖÐ", "®Í#éuJ(ÓûZ");
        private static readonly string StyleKey = Decode("", "Ñ§Á\u0088\u009Fh¸0u°ª");
        private static readonly string Flag16Key = Decode("gl@JVH$&,3.J\u001E\u0001\u001CãòýáóÎÇÔÖÊµ", "êUþ×¡ö");

        private static readonly string EnabledNamesKey = Decode("lQOW]M##7>\u0011G\u0018\u001E\u001AáéýùÎÅÂ×Ó\u00A0¸", "§\u0080¾5\u00A0sR");
        private static readonly string Flag17Key = Decode("", "MG}ÛÐ<&");
        private static readonly string Flag18Key = Decode("", "W£Ôûú\u001E\u0097");
        private static readonly string Flag19Key = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø©\u008B\u009E\u0091\u0091d{nepK^A\\%1+;(\u0010", "\u008F¦_ó\u001BSK\u008C");
        private static readonly string Flag20Key = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0097\u0094mytjiCHZ^0.)", "\u001E÷P:Õ5iì»¶^ª{%ml");
        private static readonly string LayoutKey = Decode("ñúêðøÖÎÜÚ¥´à§¹\u0093\u0085\u0083\u008Csh|asQNTJ", "ÉôÛæÐè");
        private static readonly string Flag21Key = Decode("", "\u0094Õ\"Ù\u007F/[)");
        private static readonly string Flag22Key = Decode("", "");
        private static readonly string Flag23Key = Decode("", "h\u009D`Mª");
        private static readonly string Flag24Key = Decode("", "¼¿IÜî\u0006á");

        /// <summary>
        /// Read only by the migration step in the initialization override, which removes it after
        /// mapping its value.
        /// </summary>
        private static readonly string LegacyFlagKey = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òidd|FNBPO,$56;", "òã\u0099?£\nðÕø");
        private static readonly string LicenceNumberKey = Decode("", "\u0016è÷hñ\u008Eúr\u001B");
        /// <summary>
        /// This key holds the date that the expiry getter checks, together with the number, text
        /// and type keys below.
        /// </summary>
        private static readonly string ExpiryKey = Decode("x}s{AYWW#\"={9\u001B\u001E\u0003\u0019\u000C", "Ô®P4´");
        private static readonly string LicenceTextKey = Decode("", "UÔêi");
        private static readonly string LicenceTypeKey = Decode("TYW_%5+;?\u0006\u0019_\u000C\u0006öè", "");
        private static readonly string Text9Key = Decode("iRBHPN&$2=,H\0\u0011\u0008ñè÷ò", "ÝãZüËñ");
        private static readonly string Date2Key = Decode("", "\u0016\u0007j*?R?");
    }
}
