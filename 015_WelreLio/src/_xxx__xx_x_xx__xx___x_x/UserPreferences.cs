/*
 * Exposes the user's settings as typed properties, each reading and writing one named slot through
 * the base class's generic getter and setter. The slot names are static strings computed once at
 * type initialization by the XOR routine Unscramble. The protected override registers a default
 * for each key, then moves a legacy bool setting into Choice1 and may copy a static value into
 * Text9. Most properties are plain pass-throughs. CheckedDate validates and caches its date, IdSet
 * stores JSON text, GatedFlag and Flag14 combine the stored value with outside conditions, and
 * SetListed and IsListed share a lazily loaded string list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// Keeps no setting values in its own fields except the listed-items cache and the last
    /// validated date. Every other value lives in the base class's keyed storage, reached by a
    /// getter that is generic in the value type and a setter that takes a key and a value.
    /// </summary>
    public class UserPreferences : WelreLio._x_____x_xxxxxx__xx___x._xxx_xxxxx_x___x_x_xx
    {
        /// <summary>
        /// Plain pass-through: the getter reads the string slot named by Text1Key and the setter
        /// writes the value unchanged. Its registered default is an empty string. Most properties
        /// below follow this same shape and differ only in key and type.
        /// </summary>
        public string Text1
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text1Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text1Key, value);
            }
        }

        /// <summary>
        /// Same pass-through shape as Text1, with an empty-string default registered in the
        /// override method.
        /// </summary>
        public string Text2
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text2Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text2Key, value);
            }
        }

        /// <summary>
        /// Same pass-through shape as Text1, with an empty-string default registered in the
        /// override method.
        /// </summary>
        public string Text3
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text3Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text3Key, value);
            }
        }

        /// <summary>
        /// XORs each character of value with a rolling mask built from the first four characters of
        /// key. The seed is the sum of those four code units. Position i uses (seed + 7*i) mod 255,
        /// because % binds tighter than ^. Example: key "ABCD" gives seed 65+66+67+68 = 266, so
        /// index 0 is XORed with 266 % 255 = 11 and index 1 with 273 % 255 = 18. Running the result
        /// through again with the same key restores the input. The output always has the same
        /// length as value.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            // Casting the sum to char keeps only its low 16 bits in the default unchecked context.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each mask lies in 0..254, so only the low byte of each character can change and
                // higher bits pass through untouched.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Same pass-through shape as Text1, with an empty-string default.
        /// </summary>
        public string Text4
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text4Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text4Key, value);
            }
        }

        /// <summary>
        /// Registered with RectangleF.Empty as its default.
        /// </summary>
        public CoreFx.System.Drawing.RectangleF Bounds
        {
            get
            {
                return base._xxx___xx_x__x_x_x<CoreFx.System.Drawing.RectangleF>(BoundsKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(BoundsKey, value);
            }
        }

        /// <summary>
        /// Registered with DateTime.MinValue as its default.
        /// </summary>
        public DateTime Date1
        {
            get
            {
                return base._xxx___xx_x__x_x_x<DateTime>(Date1Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Date1Key, value);
            }
        }

        /// <summary>
        /// Defaults to 0. The CheckedDate getter passes it to the validation call whenever the
        /// stored date differs from the cached one, so changing it affects the next such check.
        /// </summary>
        public int CheckNumber
        {
            get
            {
                return base._xxx___xx_x__x_x_x<int>(CheckNumberKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(CheckNumberKey, value);
            }
        }

        /// <summary>
        /// Defaults to an empty string. It is also passed to the validation call made by the
        /// CheckedDate getter.
        /// </summary>
        public string CheckText
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(CheckTextKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(CheckTextKey, value);
            }
        }

        /// <summary>
        /// Returns the stored date only after it has passed the validation call on
        /// ___xx__xx__xx___xxx_x_x; otherwise it returns DateTime.MinValue. A date that passes is
        /// remembered in lastCheckedDate, so later reads of the same stored value skip the call.
        /// Because lastCheckedDate starts at MinValue, a stored MinValue matches on the first read
        /// and is returned without any validation.
        /// </summary>
        public DateTime CheckedDate
        {
            get
            {
                DateTime x = base._xxx___xx_x__x_x_x<DateTime>(CheckedDateKey);
                // Exact equality with the cached date is the only shortcut, so any change to the
                // stored date forces a new check.
                bool flag = x == this.lastCheckedDate;
                DateTime result;
                if (flag)
                {
                    result = x;
                }
                else
                {
                    // The date is checked together with CheckNumber, CheckKind and CheckText. All
                    // four values are read fresh from storage on this path.
                    bool flag2 = ___xx__xx__xx___xxx_x_x._x_x_xxx___x____x_xxx_x._x_xx___xxxxx___x__xx_(x, this.CheckNumber, this.CheckKind, this.CheckText);
                    if (flag2)
                    {
                        // Only a successful check updates the cache. A failed check leaves the
                        // earlier cached date in place, so going back to that date later skips the
                        // call again.
                        this.lastCheckedDate = x;
                        result = x;
                    }
                    else
                    {
                        // MinValue here means the stored date was rejected. The stored value
                        // itself is left unchanged.
                        result = DateTime.MinValue;
                    }
                }
                return result;
            }
            set
            {
                // Stores the date without validating it and does not touch lastCheckedDate. The
                // check happens on the next read.
                base.__xxx__x__x__xx___xxx___(CheckedDateKey, value);
            }
        }

        /// <summary>
        /// Registered with DateTime.MinValue as its default.
        /// </summary>
        public DateTime Date2
        {
            get
            {
                return base._xxx___xx_x__x_x_x<DateTime>(Date2Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Date2Key, value);
            }
        }

        /// <summary>
        /// Its default member is registered in the override method. The CheckedDate getter passes
        /// this value into its validation call.
        /// </summary>
        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x CheckKind
        {
            get
            {
                return base._xxx___xx_x__x_x_x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x>(CheckKindKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(CheckKindKey, value);
            }
        }

        public string Text5
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text5Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text5Key, value);
            }
        }

        /// <summary>
        /// Registered with a null default, as are Version2 through Version4.
        /// </summary>
        public Version Version1
        {
            get
            {
                return base._xxx___xx_x__x_x_x<Version>(Version1Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Version1Key, value);
            }
        }

        public Version Version2
        {
            get
            {
                return base._xxx___xx_x__x_x_x<Version>(Version2Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Version2Key, value);
            }
        }

        public Version Version3
        {
            get
            {
                return base._xxx___xx_x__x_x_x<Version>(Version3Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Version3Key, value);
            }
        }

        public Version Version4
        {
            get
            {
                return base._xxx___xx_x__x_x_x<Version>(Version4Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Version4Key, value);
            }
        }

        /// <summary>
        /// The stored value is text. Its default is the name string of an enum member rather than
        /// the enum value itself.
        /// </summary>
        public string OptionName
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(OptionNameKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(OptionNameKey, value);
            }
        }

        /// <summary>
        /// Keeps the set as a JSON string under IdSetKey rather than as a HashSet. Each get
        /// deserializes a new set, so adding to or removing from the returned set changes nothing
        /// in storage until the set is assigned back through the setter.
        /// </summary>
        public HashSet<Guid> IdSet
        {
            get
            {
                HashSet<Guid> ids = JsonConvert.DeserializeObject<HashSet<Guid>>(base._xxx___xx_x__x_x_x<string>(IdSetKey));
                // A null result from deserialization is replaced by an empty set, so this getter
                // does not hand null to callers.
                if (ids != null)
                {
                    return ids;
                }
                return new HashSet<Guid>();
            }
            set
            {
                // A null value is stored as an empty string. Any other value is written as compact
                // JSON (Formatting.None), which Json.NET emits as an array of GUID strings.
                string json = (value == null) ? "" : JsonConvert.SerializeObject(value, Formatting.None);
                base.__xxx__x__x__xx___xxx___(IdSetKey, json);
            }
        }

        /// <summary>
        /// Registered with a null default, as are Text7, Text8 and Text9.
        /// </summary>
        public string Text6
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text6Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text6Key, value);
            }
        }

        public string Text7
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text7Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text7Key, value);
            }
        }

        public string Text8
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text8Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text8Key, value);
            }
        }

        /// <summary>
        /// Besides its null default, the override method overwrites this slot from a static field
        /// whenever that field is non-null.
        /// </summary>
        public string Text9
        {
            get
            {
                return base._xxx___xx_x__x_x_x<string>(Text9Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Text9Key, value);
            }
        }

        /// <summary>
        /// Registered with a null list as its default.
        /// </summary>
        public List<_x___xxx_xxxxx_xx_xx_> Items
        {
            get
            {
                return base._xxx___xx_x__x_x_x<List<_x___xxx_xxxxx_xx_xx_>>(ItemsKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(ItemsKey, value);
            }
        }

        /// <summary>
        /// Registered with 0 as its default.
        /// </summary>
        public int Number1
        {
            get
            {
                return base._xxx___xx_x__x_x_x<int>(Number1Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Number1Key, value);
            }
        }

        /// <summary>
        /// Its default is taken from a static member of the element type.
        /// </summary>
        public List<WelreLio._x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__> Entries
        {
            get
            {
                return base._xxx___xx_x__x_x_x<List<WelreLio._x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__>>(EntriesKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(EntriesKey, value);
            }
        }

        /// <summary>
        /// Registered with -1.0 as its default.
        /// </summary>
        public double Amount
        {
            get
            {
                return base._xxx___xx_x__x_x_x<double>(AmountKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(AmountKey, value);
            }
        }

        /// <summary>
        /// Its default comes from a static member on another type, registered in the override
        /// method.
        /// </summary>
        public Guid SelectedId
        {
            get
            {
                return base._xxx___xx_x__x_x_x<Guid>(SelectedIdKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(SelectedIdKey, value);
            }
        }

        public __x_x__x____x____x__xxx Mode
        {
            get
            {
                return base._xxx___xx_x__x_x_x<__x_x__x____x____x__xxx>(ModeKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(ModeKey, value);
            }
        }

        /// <summary>
        /// Registered with 1f as its default.
        /// </summary>
        public float Factor
        {
            get
            {
                return base._xxx___xx_x__x_x_x<float>(FactorKey);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(FactorKey, value);
            }
        }

        /// <summary>
        /// The flags Flag1 to Flag24 are plain bool slots, except that Flag14's getter, Flag20's
        /// setter and the setters of Flag22 to Flag24 add logic. Flag6, Flag10, Flag13, Flag14,
        /// Flag17, Flag19, Flag20 and Flag23 default to true, and every other numbered flag
        /// defaults to false.
        /// </summary>
        public bool Flag1
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag1Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag1Key, value);
            }
        }

        public bool Flag2
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag2Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag2Key, value);
            }
        }

        public bool Flag3
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag3Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag3Key, value);
            }
        }

        public bool Flag4
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag4Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag4Key, value);
            }
        }

        public bool Flag5
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag5Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag5Key, value);
            }
        }

        public bool Flag6
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag6Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag6Key, value);
            }
        }

        public bool Flag7
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag7Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag7Key, value);
            }
        }

        public bool Flag8
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag8Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag8Key, value);
            }
        }

        /// <summary>
        /// Registered with 0 as its default.
        /// </summary>
        public int Number2
        {
            get
            {
                return base._xxx___xx_x__x_x_x<int>(Number2Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Number2Key, value);
            }
        }

        public bool Flag9
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag9Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag9Key, value);
            }
        }

        public bool Flag10
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag10Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag10Key, value);
            }
        }

        public bool Flag11
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag11Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag11Key, value);
            }
        }

        public bool Flag12
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag12Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag12Key, value);
            }
        }

        public bool Flag13
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag13Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag13Key, value);
            }
        }

        /// <summary>
        /// While ClientInfo.IsWindows is true, the getter reports false whatever is stored. The
        /// setter still writes, so the stored value is kept but hidden while that check holds. The
        /// registered default is true.
        /// </summary>
        public bool Flag14
        {
            get
            {
                bool unavailable = WelreLio.Common.ClientInfo.IsWindows;
                bool result;
                if (unavailable)
                {
                    result = false;
                }
                else
                {
                    result = base._xxx___xx_x__x_x_x<bool>(Flag14Key);
                }
                return result;
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag14Key, value);
            }
        }

        public bool Flag15
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag15Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag15Key, value);
            }
        }

        /// <summary>
        /// Besides normal assignment, the migration step in the override method writes this
        /// property when the legacy bool key yields a value.
        /// </summary>
        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_ Choice1
        {
            get
            {
                return base._xxx___xx_x__x_x_x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_>(Choice1Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Choice1Key, value);
            }
        }

        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ Choice2
        {
            get
            {
                return base._xxx___xx_x__x_x_x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_>(Choice2Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Choice2Key, value);
            }
        }

        /// <summary>
        /// Uses a key constant declared on the base type rather than one from this file. The getter
        /// reports true only when the stored bool and the static condition on
        /// ___xx__xx__xx___xxx_x_x are both true.
        /// </summary>
        public bool GatedFlag
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(WelreLio._x_____x_xxxxxx__xx___x._xxx_xxxxx_x___x_x_xx._xx_xxxx_xx__x___x____x) && ___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x;
            }
            set
            {
                // The setter compares against the combined getter, not the raw stored value.
                // Example: with stored true and the condition false, GatedFlag reads false, so
                // assigning false counts as no change and the stored true remains.
                bool flag = value == this.GatedFlag;
                if (!flag)
                {
                    // Turning the flag on while the condition is false stores nothing. Instead,
                    // two texts from Localization.GetText are passed to the static method on
                    // ____xxxx__x__x_x__x_x_, and the stored value stays as it was.
                    bool flag2 = !___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x && value;
                    if (flag2)
                    {
                        ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Ext}ZBD@R-'~\u0002.\u0002\u001E\u0012\u001EäÜàÆïË", "TK\u009FÃ"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÍàüÅâÊÜÈª¥¿ö\u008C\u0096\u0088\u0098\u0097`bt{tOCSr,\u0019\"8", ""), 0, false));
                    }
                    else
                    {
                        // This path runs when turning the flag off, or when turning it on while
                        // the condition holds.
                        base.__xxx__x__x__xx___xxx___(WelreLio._x_____x_xxxxxx__xx___x._xxx_xxxxx_x___x_x_xx._xx_xxxx_xx__x___x____x, value);
                    }
                }
            }
        }

        /// <summary>
        /// Its default member is registered in the override method alongside the other enum
        /// defaults.
        /// </summary>
        public WelreLio._x_____x_xxxxxx__xx___x.____x__xxx_x___x__x__x_x Choice3
        {
            get
            {
                return base._xxx___xx_x__x_x_x<WelreLio._x_____x_xxxxxx__xx___x.____x__xxx_x___x__x__x_x>(Choice3Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Choice3Key, value);
            }
        }

        public bool Flag16
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag16Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag16Key, value);
            }
        }

        public bool Flag17
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag17Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag17Key, value);
            }
        }

        public bool Flag18
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag18Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag18Key, value);
            }
        }

        public bool Flag19
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag19Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag19Key, value);
            }
        }

        /// <summary>
        /// Registered with true as its default.
        /// </summary>
        public bool Flag20
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag20Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag20Key, value);
                // The value is also copied into a static field on another type, so that field
                // follows assignments made through this property. Registration and getter reads do
                // not update it.
                ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_______x_x_xxx___xxx_ = value;
            }
        }

        public bool Flag21
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag21Key);
            }
            set
            {
                base.__xxx__x__x__xx___xxx___(Flag21Key, value);
            }
        }

        /// <summary>
        /// Writes only when the new value differs from the current reading, so assigning an equal
        /// value makes no base setter call. Flag23 and Flag24 use the same rule, and each
        /// assignment first performs a read.
        /// </summary>
        public bool Flag22
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag22Key);
            }
            set
            {
                bool flag = this.Flag22 == value;
                if (!flag)
                {
                    base.__xxx__x__x__xx___xxx___(Flag22Key, value);
                }
            }
        }

        public bool Flag23
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag23Key);
            }
            set
            {
                bool flag = this.Flag23 == value;
                if (!flag)
                {
                    base.__xxx__x__x__xx___xxx___(Flag23Key, value);
                }
            }
        }

        public bool Flag24
        {
            get
            {
                return base._xxx___xx_x__x_x_x<bool>(Flag24Key);
            }
            set
            {
                bool flag = this.Flag24 == value;
                if (!flag)
                {
                    base.__xxx__x__x__xx___xxx___(Flag24Key, value);
                }
            }
        }

        /// <summary>
        /// Adds or removes item in the cached list and then writes the whole list back under
        /// ListedItemsKey. Adding an item that is already present, or removing one that is absent,
        /// does nothing, so this method never adds duplicates. IsListed runs before listedItems is
        /// touched in both branches, which makes sure the cache is loaded before Add or Remove uses
        /// it.
        /// </summary>
        public void SetListed(string item, bool listed)
        {
            // When listed is false, && stops before calling IsListed, and the else branch makes
            // that call instead.
            bool flag = listed && !this.IsListed(item);
            if (flag)
            {
                this.listedItems.Add(item);
                // The complete list is written after each change, not just the changed item.
                base.__xxx__x__x__xx___xxx___(ListedItemsKey, this.listedItems);
            }
            else
            {
                bool flag2 = !listed && this.IsListed(item);
                if (flag2)
                {
                    this.listedItems.Remove(item);
                    base.__xxx__x__x__xx___xxx___(ListedItemsKey, this.listedItems);
                }
            }
        }

        /// <summary>
        /// Loads listedItems from storage on first use and keeps that list from then on. Within
        /// this class the field is only assigned while it is null, so the cache is not reloaded
        /// after the first load. Contains uses default string equality, which is ordinal and
        /// case-sensitive.
        /// </summary>
        public bool IsListed(string item)
        {
            bool flag = this.listedItems == null;
            if (flag)
            {
                this.listedItems = base._xxx___xx_x__x_x_x<List<string>>(ListedItemsKey);
                // A null from storage becomes an empty list, so Contains below is never called on
                // null.
                bool flag2 = this.listedItems == null;
                if (flag2)
                {
                    this.listedItems = new List<string>();
                }
            }
            return this.listedItems.Contains(item);
        }

        /// <summary>
        /// Only forwards the connection manager to the base. Defaults are registered in the
        /// override below, not here.
        /// </summary>
        public UserPreferences(WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_.IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Runs the base version first and then registers a default for each key. Reference-typed
        /// defaults go through _x________x_xx____x___xx and value-typed ones through
        /// _xx_xx_x_xx__x__x_x_xx__. After registration it moves the legacy bool key into Choice1
        /// and may seed Text9.
        /// </summary>
        protected override void __xx_x_xxx___xx_xxx_xx()
        {
            base.__xx_x_xxx___xx_xxx_xx();
            base._x________x_xx____x___xx<string>(Text1Key, "");
            base._x________x_xx____x___xx<string>(Text2Key, "");
            base._x________x_xx____x___xx<string>(Text3Key, "");
            base._x________x_xx____x___xx<string>(Text4Key, "");
            base._xx_xx_x_xx__x__x_x_xx__<CoreFx.System.Drawing.RectangleF>(BoundsKey, CoreFx.System.Drawing.RectangleF.Empty);
            base._xx_xx_x_xx__x__x_x_xx__<DateTime>(Date1Key, DateTime.MinValue);
            base._xx_xx_x_xx__x__x_x_xx__<int>(CheckNumberKey, 0);
            base._xx_xx_x_xx__x__x_x_xx__<DateTime>(CheckedDateKey, DateTime.MinValue);
            base._xx_xx_x_xx__x__x_x_xx__<DateTime>(Date2Key, DateTime.MinValue);
            base._x________x_xx____x___xx<string>(CheckTextKey, "");
            base._x________x_xx____x___xx<Version>(Version1Key, null);
            base._x________x_xx____x___xx<Version>(Version2Key, null);
            base._x________x_xx____x___xx<Version>(Version3Key, null);
            base._x________x_xx____x___xx<Version>(Version4Key, null);
            // The default is stored as the enum member's name, which matches OptionName being a
            // string property.
            base._x________x_xx____x___xx<string>(OptionNameKey, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxxxx_x_xx___.Undefined_Proportional.ToString());
            // IdSet's slot holds JSON text, so its default is registered as a string rather than
            // as a set.
            base._x________x_xx____x___xx<string>(IdSetKey, "");
            base._x________x_xx____x___xx<string>(Text6Key, null);
            base._x________x_xx____x___xx<string>(Text7Key, null);
            base._x________x_xx____x___xx<string>(Text9Key, null);
            base._x________x_xx____x___xx<List<_x___xxx_xxxxx_xx_xx_>>(ItemsKey, null);
            base._x________x_xx____x___xx<string>(Text8Key, null);
            base._xx_xx_x_xx__x__x_x_xx__<int>(Number1Key, 0);
            base._x________x_xx____x___xx<List<WelreLio._x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__>>(EntriesKey, WelreLio._x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__.___xxxx__xxxxxxxx_xx____);
            base._xx_xx_x_xx__x__x_x_xx__<double>(AmountKey, -1.0);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag8Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<Guid>(SelectedIdKey, WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx);
            base._xx_xx_x_xx__x__x_x_xx__<__x_x__x____x____x__xxx>(ModeKey, __x_x__x____x____x__xxx._xxxx___xxx___xx__xxxx_);
            base._xx_xx_x_xx__x__x_x_xx__<float>(FactorKey, 1f);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag6Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag7Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<int>(Number2Key, 0);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag9Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag10Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag11Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag1Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag2Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag4Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag5Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag13Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag15Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag14Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag12Key, false);
            // Registers true for the base-declared key that GatedFlag reads. GatedFlag still
            // reports false while the static condition is false.
            base._xx_xx_x_xx__x__x_x_xx__<bool>(WelreLio._x_____x_xxxxxx__xx___x._xxx_xxxxx_x___x_x_xx._xx_xxxx_xx__x___x____x, true);
            base._xx_xx_x_xx__x__x_x_xx__<WelreLio._x_____x_xxxxxx__xx___x.____x__xxx_x___x__x__x_x>(Choice3Key, WelreLio._x_____x_xxxxxx__xx___x.____x__xxx_x___x__x__x_x._xxxxxx_xxxxxxxxx_x_x__xx__xx_x__);
            base._xx_xx_x_xx__x__x_x_xx__<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x>(CheckKindKey, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.__xxxxxxxxxxx___xx_x_x__xx__xx_x__);
            base._x________x_xx____x___xx<string>(Text5Key, "");
            base._xx_xx_x_xx__x__x_x_xx__<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_>(Choice1Key, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.______x__xxxx_x__xxx__x_x_);
            base._xx_xx_x_xx__x__x_x_xx__<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_>(Choice2Key, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_._____xx__x_xx_x__x_x__x_);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag16Key, false);
            // Registers a new empty list as the default for the slot that IsListed loads.
            base._x________x_xx____x___xx<List<string>>(ListedItemsKey, new List<string>());
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag17Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag18Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag3Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag19Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag20Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag21Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag22Key, false);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag23Key, true);
            base._xx_xx_x_xx__x__x_x_xx__<bool>(Flag24Key, false);
            bool flag;
            // Tries to read a bool under the legacy key. flag2 reports whether the call succeeded
            // and flag receives the value.
            bool flag2 = base._xxx_x__xxxxxx__xxxxxx_x<bool>(LegacyChoice1Key, out flag);
            if (flag2)
            {
                // true maps to one Choice1 member and false to another. The legacy key is removed
                // before Choice1 is written through its property setter.
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_ x = (flag ? WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_._xxxxx_x___x_x_____x : WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.______xxxx___xx_x_x__xxx__xxx_x);
                base._x___xx_____xx_x_x_x(LegacyChoice1Key);
                this.Choice1 = x;
            }
            // Whenever the static field is non-null, Text9 is overwritten on each run of this
            // method, replacing any value stored earlier.
            bool flag3 = _xx_xx__xxxxx_xx__x___x_.__x__x_xx_xxx__xx___xx_x != null;
            if (flag3)
            {
                this.Text9 = _xx_xx__xxxxx_xx__x___x_.__x__x_xx_xxx__xx___xx_x;
            }
        }

        /// <summary>
        /// Cache for the ListedItemsKey slot. It stays null until the first IsListed call, after
        /// which SetListed changes this same list and writes it back.
        /// </summary>
        private List<string> listedItems;

        /// <summary>
        /// Holds the last stored date that passed validation in CheckedDate. It is per instance and
        /// starts at MinValue.
        /// </summary>
        private DateTime lastCheckedDate = DateTime.MinValue;

        /// <summary>
        /// Each key below is computed once, at type initialization, by running Unscramble over two
        /// literals, and the result names a slot in the base storage. Changing either literal
        /// changes the slot name, so values saved under the old name are no longer read by that
        /// property.
        /// </summary>
        private static readonly string BoundsKey = UserPreferences.Unscramble("", "\u0011\nò[çÂæ[");

        private static readonly string Text1Key = UserPreferences.Unscramble("", "\u001FyDÆ«\u0008,L");

        private static readonly string Text2Key = UserPreferences.Unscramble("", "");

        private static readonly string Text3Key = UserPreferences.Unscramble(" 380K\u001F\u0016\u001BóëçâøÜß", "");

        private static readonly string Text4Key = UserPreferences.Unscramble("\u0002\u0011\u0016î©üðÿÆÄÅÈÞ²¥§", "");

        private static readonly string Date1Key = UserPreferences.Unscramble("", ">Ç3|\u0097±\u0087==ú\u0095bL");

        private static readonly string Version1Key = UserPreferences.Unscramble("akFHDR\u00105)=>\u0008\u0006\u0008\u0003\ràêæüÖÂÜÆÕ¬¤", "r\u0002ÐÎA");

        private static readonly string Version2Key = UserPreferences.Unscramble("", "\u00ADÝ\u008B\u00A0i.ãb\u0087Ñ");

        private static readonly string Version3Key = UserPreferences.Unscramble("", "pU\u0088,:¥\u0014Út©ç");

        private static readonly string Version4Key = UserPreferences.Unscramble("", "");

        private static readonly string OptionNameKey = UserPreferences.Unscramble("I3.0,:H\u000E\u001C\u001Aìçõû", "öÏ\u0090ä\"ød.\u001E");

        private static readonly string IdSetKey = UserPreferences.Unscramble("", "«\u0094Âf¸û");

        private static readonly string ItemsKey = UserPreferences.Unscramble("", "");

        private static readonly string Text6Key = UserPreferences.Unscramble("\u0014\u000CóæøûþÒÄÛÕì¬¨§±\u0097\u0098\u0083\u009Bva", "");

        private static readonly string Text7Key = UserPreferences.Unscramble("", "");

        private static readonly string Text9Key = UserPreferences.Unscramble("\u0099pwb|\u007FB^XWQh>?2\u000C", "");

        private static readonly string Text8Key = UserPreferences.Unscramble("", "");

        private static readonly string EntriesKey = UserPreferences.Unscramble("½´º¬\u0083\u008C\u0086\u0098k$b}~TN\\^,.99;\u0017\t\u0010\u0015óìü", "\t<\u000Bz\u0090á®[ÜxÆé");

        private static readonly string Number1Key = UserPreferences.Unscramble("ýôúìÃÌÆØªç£²¿\u0097\u008F\u009B\u009Flnyy{LBW_9", "÷Ùª\u000E\u0086ï¯Á÷");

        private static readonly string AmountKey = UserPreferences.Unscramble("hjkvUS\0VS->46+\u0015\u001D\u0018\u0012öýõå", " Ä1íÍ\\\u009AÅÂx");

        private static readonly string SelectedIdKey = UserPreferences.Unscramble("", "");

        private static readonly string ModeKey = UserPreferences.Unscramble("", "G\u009F¡KÆ&#2\u0090cÖ");

        private static readonly string FactorKey = UserPreferences.Unscramble("", "\\5û¾5vËT");

        private static readonly string Flag9Key = UserPreferences.Unscramble("\u0084\u0089fltjzHNQHl< 3?\u0011\t\u0010\u0015ïüêøéËÅÚÖ¶¢¼", "t¬ne\u007F`ø·³\u000B");

        private static readonly string Flag10Key = UserPreferences.Unscramble("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7CH@AY->!*:\u0010\u0004\u0011\u000CñïÿåíÀÍÁÙ©", "");

        private static readonly string Flag11Key = UserPreferences.Unscramble("", "P\u009B\u0094éß¤ºFPù");

        private static readonly string Flag1Key = UserPreferences.Unscramble("", "\u0017:8Ïh©");

        private static readonly string Flag4Key = UserPreferences.Unscramble("gl@JVH$&,3.J\u0002\u0001\u001Aòâïáù×ÂÞÍØ®¹°²\u0083\u0085\u009F\u0090\u009B~}uuFLT", "6>\u009B\u0007ùëÃÊÜ");

        private static readonly string Flag5Key = UserPreferences.Unscramble("5>6<\u0004\u001A\n\u0018\u001Eáø¼ðÓÓÆÚÉ¤¢¥¨\u00AD\u0089\u009D\u0091\u0089wctk{OLXT%,('?\u000B\u0008\u0016\u001E", "");

        private static readonly string Flag12Key = UserPreferences.Unscramble("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$plkGN\\V''$3;\u0011\r\u001A\u0016òÿçóóËÛ××©©©", "\u001B/\u00A0Ñ\u009BÑ!\u0017");

        private static readonly string Flag8Key = UserPreferences.Unscramble("üáÿÇÍÝÓÓ§®¡÷\u0081\u0093\u009A\u0094\u009FlfwwTN@SS&2!91\u0002\u0008\u0010", "\u000BÑ~1K¾´{\u009BÌ·ÍèÛ");

        private static readonly string Flag13Key = UserPreferences.Unscramble("", "±Ô9z\u000E®ß_£¨");

        private static readonly string Flag19Key = UserPreferences.Unscramble("¬\u0091\u008F\u0097\u009Drb`vyP\u0004BPP1,78\r\u001C\u001E\u0003\rêâñèÀÁÁÅÑ\u00AD¸¦", "\\kk©\u0081X");

        private static readonly string Flag15Key = UserPreferences.Unscramble("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/`frxfYSP.\t/89*\u0004%\u0019\u001D", "özSî1#:\u0089\u0017Þ5\u008B<");

        private static readonly string Flag14Key = UserPreferences.Unscramble("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õfgs}{BHPZ6=146\u0008\t\u001D\u000EñúêàôÁÜ", "ìták@\r&<Ü");

        private static readonly string Choice1Key = UserPreferences.Unscramble("×ÜÐÚ¦¸´¶¼\u0083\u009EÚ\u009FqkvyqBIFT2($#?\u0006\u0004\u001E\u001FïüëÿîÔÄÁÐ´®¡»", "DE·f9");

        private static readonly string Flag6Key = UserPreferences.Unscramble("\u0083\u0088goue{KOVIo;'9*\u0010\u0002\u0002\u0018ôôúôî×ßÁ", "HÁ¼-\u0093U1 _\u0080´Rî");

        private static readonly string Flag7Key = UserPreferences.Unscramble("", "xC¨^þ±\u001C");

        private static readonly string Number2Key = UserPreferences.Unscramble("õþöüÄÚÊØÞ¡¸ü\u00AD\u0089\u0097\u0080\u0080\u0091fn`", "89\u0084\u008F");

        private static readonly string Flag2Key = UserPreferences.Unscramble("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ôqa\u007F`\u007FQXRY)%*8)\u0013\u0003\u0017\u0017îèúðïÊÙÔÕÏ²´", "P»ºæOåÞâ*\u008B\u009Ec\u0083s");

        private static readonly string Choice3Key = UserPreferences.Unscramble("", "\u0083~Ò\u0086GÚ¹¸*t\\[\u000C(¾");

        private static readonly string Flag16Key = UserPreferences.Unscramble("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&zexG^AM/*#02\u0016\u0019", "=jJÈEa!");

        /// <summary>
        /// Shared by IsListed, SetListed and the empty-list default registered in the override
        /// method.
        /// </summary>
        private static readonly string ListedItemsKey = UserPreferences.Unscramble("òûõñû×ÉÝÙ¤»á¾´\u0080\u008F\u0097\u0097bgb{|JOA", "");

        private static readonly string Flag17Key = UserPreferences.Unscramble("V_Q]';59=\0\u001F]\u001BôüàãíÀÊÆÜ£¯«¶·", "ÊÙÝËÚ©ÎÙÙÓâ");

        private static readonly string Flag18Key = UserPreferences.Unscramble("", "#ø÷¶¤=~\u0001ð£`u");

        private static readonly string Flag3Key = UserPreferences.Unscramble("", "¶?Û\u0011³Oµ²");

        private static readonly string Flag20Key = UserPreferences.Unscramble("ÿäøÂÎÀÜ®¤«¦ò\u0080\u0085\u009F\u008BeuxpyMOC_F", "»¼[»þ×¬,");

        private static readonly string Choice2Key = UserPreferences.Unscramble("üáÿÇÍÝÓÓ§®¡÷\u0081\u0093\u009A\u0094\u009FlfwwTN@SS&2!91\u0002\u0008\u0010", "");

        private static readonly string Flag21Key = UserPreferences.Unscramble("¤©\u0087\u008F\u0095\u0085\u009Bhnqh\u000CMYD_' 62\0\u001A\u000B\u0001\u001CöîàüÎÃËÇÕ\u00AD\u00AD", "");

        private static readonly string Flag22Key = UserPreferences.Unscramble("", "\u0090V³K¯Î\u009Eù");

        private static readonly string Flag23Key = UserPreferences.Unscramble("", ":Â±¤ü\u007Fjo");

        private static readonly string Flag24Key = UserPreferences.Unscramble("\u0083\u0088goue{KOVIo!(82\u0016\u000E\u0015\u000Bá÷æüÿÐÞÔËË", "");

        /// <summary>
        /// Read and then removed only by the migration in the override method. No property maps to
        /// this key.
        /// </summary>
        private static readonly string LegacyChoice1Key = UserPreferences.Unscramble("ÎÏífnjOHL \u008B\u008A\u008F?\" ", "\u0001¾ÇEÞ7");

        private static readonly string CheckNumberKey = UserPreferences.Unscramble("", "Ç\u009C\u001B¨X£\u0013");

        /// <summary>
        /// The slot behind CheckedDate, whose setter writes here directly and whose getter
        /// validates what it reads.
        /// </summary>
        private static readonly string CheckedDateKey = UserPreferences.Unscramble("áêúÀÈÆÞ¬ªµ¤ð\u0080\u0094\u0087\u0088cz", "");

        private static readonly string CheckTextKey = UserPreferences.Unscramble("èíÃËÑÉ§§³²\u00ADË\u0099\u0083\u009Ec}u", "");

        private static readonly string CheckKindKey = UserPreferences.Unscramble("qzjpxVN\\Z%4`!%\u0013\u000F", "\u009Cök\u0002ÃR");

        private static readonly string Text5Key = UserPreferences.Unscramble("chDNJDX*(7*N\n\u000B\u0006\u000Fâíô", "");

        private static readonly string Date2Key = UserPreferences.Unscramble("", "Á¬ô¹õ¤ó⨠¾");
    }
}
