/*
 * Exposes a large set of typed settings, each bound to a string key. Most getters read through the
 * generic base accessor ____xxx__x_xx__xxx_xx_x<T>, and most setters write through
 * _xx__xx__xx__xxx_xxxxxx. The keys are static strings built at type initialization by Decode,
 * which XORs each character with a mask taken from a short seed and the character's position. The
 * overridden hook _x____x__x____x_x__x__xx registers a default for every key, reloads seven
 * in-memory caches from their keys, and copies selected values into members of
 * _x_x_xx_xxx_x___xx_; several setters keep those same members updated on each write. One boolean
 * setter also measures how long it stayed true and stores that duration in whole seconds.
 */
using System;
using Ixlerio;
using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;
using WelreLio._x_x___xxx_xx___xxx__x_;

#nullable disable warnings

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    /// <summary>
    /// Each setting is built from three parts: a static key field, a property that reads and writes
    /// under that key, and a default registered in the override. A new setting follows the same
    /// shape. Apart from the timer start and seven cached fields, the class keeps no state of its
    /// own.
    /// </summary>
    public class _____xx__xxx___x__xx_xx_ : _x_____x__x_x________x__
    {
        /// <summary>
        /// Start of the current true period of the Key04 property, kept only in memory. It is null
        /// before the first true write in this instance and after each false write. Registering the
        /// Key04 default in the override does not touch it, because that call bypasses the property
        /// setter.
        /// </summary>
        private DateTime? _enabledAt;
        /// <summary>
        /// Backing value for the Key46 property. It starts false even though Key46's registered
        /// default is true, and only takes the stored value once the override runs its reload step,
        /// so reads before that return false.
        /// </summary>
        private bool _cachedToggle = false;
        /// <summary>
        /// Cached copy of Key48, returned by its getter without a store read and reloaded in the
        /// override after the defaults are registered.
        /// </summary>
        private _xxx_xxxxxx__xx___x_x _cachedOption;
        /// <summary>
        /// Cached copy of Key49. Key50 uses the same type in a separate field, and the two are
        /// given different named defaults.
        /// </summary>
        private __x___xx_x__xx_xxx_x _cachedPrimaryValue;
        /// <summary>
        /// Cached copy of Key51, whose default is a named member of its type.
        /// </summary>
        private __x_xx__x_xxx_x_x__xxxx_ _cachedSelection;
        /// <summary>
        /// Cached copy of Key52. Its setter also forwards each write to _x_x_xx_xxx_x___xx_, and
        /// the override does the same after reloading it.
        /// </summary>
        private _xxxx__xx_xx_x__xx_x _cachedSharedMode;
        /// <summary>
        /// Cached copy of Key50, paired with the Key49 field of the same type.
        /// </summary>
        private __x___xx_x__xx_xxx_x _cachedSecondaryValue;
        /// <summary>
        /// Cached copy of Key36, whose registered default is false.
        /// </summary>
        private bool _cachedFlag;
        /// <summary>
        /// Boolean stored under Key04 that also works as a timer. The setter notes when the value
        /// turns true; when it turns false, it writes the elapsed whole seconds to Key11, which the
        /// read-only int property below exposes.
        /// </summary>
        public bool ___xxx__xxxxxx__xx____x
        {
            // Reads the stored state, not _enabledAt. A true value stored before this instance
            // existed therefore reads true even though no start time is recorded, and the next
            // false write then stores 0 seconds.
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key04);
            // On a false write, Key11 is updated before Key04. A true write leaves Key11 at its
            // previous value and only records the start time.
            set
            {
                // Each true write restarts the clock, so two true writes in a row measure from the
                // second one.
                if (value)
                _enabledAt = DateTime.UtcNow;
                else if (_enabledAt != null)
                {
                    // Elapsed time since the last true write in this instance. It is measured on
                    // UtcNow, so local daylight-saving shifts do not change the difference.
                    var seconds = DateTime.UtcNow - _enabledAt.Value;
                    // The cast truncates toward zero. True at 10:00:00.0 and false at 10:01:30.9
                    // gives TotalSeconds 90.9, stored as 90; any period shorter than one second
                    // stores 0.
                    _xx__xx__xx__xxx_xxxxxx(Key11, (int)seconds.TotalSeconds);
                    // Clearing the start makes a second false in a row take the branch that stores
                    // 0.
                    _enabledAt = null;
                }
                else
                    _xx__xx__xx__xxx_xxxxxx(Key11, 0);
                
                // Stores the new state after the duration bookkeeping.
                _xx__xx__xx__xxx_xxxxxx(Key04, value);
            }
        }
        /// <summary>
        /// Plain setting under Key06; its registered default is true.
        /// </summary>
        public bool __xx_x____xx_x_x__xx_xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key06);
            set => _xx__xx__xx__xxx_xxxxxx(Key06, value);
        }
        /// <summary>
        /// Plain setting under Key05; its registered default is true.
        /// </summary>
        public bool _x__x___x____xxx___xxx__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key05);
            set => _xx__xx__xx__xxx_xxxxxx(Key05, value);
        }
        /// <summary>
        /// Plain setting under Key07; its registered default is true.
        /// </summary>
        public bool _xxx____x__xxx_x__xxx__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key07);
            set => _xx__xx__xx__xxx_xxxxxx(Key07, value);
        }
        /// <summary>
        /// Turns an encoded key string into text by XOR-ing each character with a mask built from
        /// the seed and the character's position. XOR with the same mask is its own inverse, so
        /// running the result through again with the same seed gives back the input.
        /// </summary>
        private static string Decode(string encoded, string seed)
        {
            // Only the first four seed characters count; any others are ignored. Their codes are
            // added as int and the sum is cast to char, which wraps at 65536. For a seed "ABCD"
            // the sum is 65+66+67+68 = 266.
            char xorKey = (char)(seed[0] + seed[1]
                + seed[2] + seed[3]);

            // Works on a character copy because strings are immutable, and the output has the same
            // length as the input.
            char[] chars = encoded.ToCharArray();
            // The mask for position i is (xorKey + 7·i) mod 255, which is always 0 to 254, so only
            // the low eight bits of a character can change. With xorKey 266, positions 0, 1 and 2
            // use masks 11, 18 and 25.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((xorKey + i * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Plain setting under Key08. Its default is the public static flag at the end of the
        /// class, read at the moment the defaults are registered.
        /// </summary>
        public bool _x__xx__x___x_x___x__x__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key08);
            set => _xx__xx__xx__xxx_xxxxxx(Key08, value);
        }
        /// <summary>
        /// Plain setting under Key09; its registered default is true.
        /// </summary>
        public bool _xxx_xx_______xx__x___x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key09);
            set => _xx__xx__xx__xxx_xxxxxx(Key09, value);
        }
        /// <summary>
        /// Plain setting under Key10; its registered default is true.
        /// </summary>
        public bool _x__xxx________xx_x___x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key10);
            set => _xx__xx__xx__xxx_xxxxxx(Key10, value);
        }
        /// <summary>
        /// Read-only view of the duration in Key11, in whole seconds, with a registered default of
        /// 0. This class writes Key11 only from the Key04 setter and from the default registration.
        /// </summary>
        public int _x_x___x_xxx___xx_x____x => this.____xxx__x_xx__xxx_xx_x<int>(Key11);

        /// <summary>
        /// String setting under Key14.
        /// </summary>
        public string ___x__x_xx__x_xxxx____x_
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key14);
            set => _xx__xx__xx__xxx_xxxxxx(Key14, value);
        }

        /// <summary>
        /// String setting under Key13. Its default is produced by Decode from two literals each
        /// time the override runs, not held in a field.
        /// </summary>
        public string ___xxx__x_x_xx___xxx__
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key13);
            set => _xx__xx__xx__xxx_xxxxxx(Key13, value);
        }
        /// <summary>
        /// Plain setting under Key111; its registered default is false.
        /// </summary>
        public bool _xxx_x_____x_____x___xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key111);
            set => _xx__xx__xx__xxx_xxxxxx(Key111, value);
        }
        /// <summary>
        /// Plain setting under Key110; its registered default is true.
        /// </summary>
        public bool _xx__x_x__xxx_xxx_______
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key110);
            set => _xx__xx__xx__xxx_xxxxxx(Key110, value);
        }
        /// <summary>
        /// Plain setting under Key109; its registered default is true.
        /// </summary>
        public bool _xx__x_____xx_x___x__x_x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key109);
            set => _xx__xx__xx__xxx_xxxxxx(Key109, value);
        }
        /// <summary>
        /// Float setting under Key103, with a registered default of 1.2f.
        /// </summary>
        public float _xxxx_x_x____xx__xxx_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<float>(Key103);
            set => _xx__xx__xx__xxx_xxxxxx(Key103, value);
        }
        /// <summary>
        /// Enum setting under Key108. Its default is the enum's zero value, written as a cast
        /// because zero need not have a named member.
        /// </summary>
        public _xxx___x_____x__xx__x__x __x_x_x_x_xx__x__xx_
        {
            get => ____xxx__x_xx__xxx_xx_x<_xxx___x_____x__xx__x__x>(Key108);
            set => _xx__xx__xx__xxx_xxxxxx(Key108, value);
        }
        /// <summary>
        /// Mirrored setting: the setter writes the store first and then copies the same value into
        /// a member of _x_x_xx_xxx_x___xx_. If the store write throws, the copy does not happen and
        /// the member keeps its old value. The registered default is false.
        /// </summary>
        public bool ___x__xxx__xx_xxx___x_x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key104);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key104, value);
                // The override's last phase copies this property into the same member, so the
                // mirror is also set after the defaults are loaded, not only after a write.
                _x_x_xx_xxx_x___xx_.__x_x__xxxxx__x_x_x_x = value;
            }
        }
        /// <summary>
        /// Mirrored setting under Key105, in store-then-mirror order; its registered default is
        /// true.
        /// </summary>
        public bool ___xxxx_xxx_xxxxx_____xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key105);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key105, value);
                _x_x_xx_xxx_x___xx_._xx__xx____xxx__xx_____ = value;
            }
        }
        /// <summary>
        /// Plain setting under Key106 with no mirror; its registered default is true.
        /// </summary>
        public bool _x_xx____xx____xxx_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key106);
            set => _xx__xx__xx__xxx_xxxxxx(Key106, value);
        }
        /// <summary>
        /// Mirrored setting under Key107; its registered default is true.
        /// </summary>
        public bool _xxxx_xxx_xx____x_xxxx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key107);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key107, value);
                _x_x_xx_xxx_x___xx_._x__xx___xxxxxxx__xxxxx = value;
            }
        }
        /// <summary>
        /// Mirrored setting under Key99; its registered default is true.
        /// </summary>
        public bool ___xx_x_xx__x_xx__xx_xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key99);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key99, value);
                _x_x_xx_xxx_x___xx_._x_x__xx___x_x___x__xx__ = value;
            }
        }
        /// <summary>
        /// Mirrored setting under Key112; its registered default is true.
        /// </summary>
        public bool ____xx_xx___xx___xx_x___
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key112);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key112, value);
                _x_x_xx_xxx_x___xx_._x_x_x_x____x__xx___xx_ = value;
            }
        }
        /// <summary>
        /// Plain setting under Key113; its registered default is false.
        /// </summary>
        public bool __x_xxx_xx_xx_x___x_xxxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key113);
            set => _xx__xx__xx__xxx_xxxxxx(Key113, value);
        }
        /// <summary>
        /// Plain setting under Key114; its registered default is true.
        /// </summary>
        public bool ___xx_x_xxx_________xx__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key114);
            set => _xx__xx__xx__xxx_xxxxxx(Key114, value);
        }
        /// <summary>
        /// String setting under Key115, with a null default.
        /// </summary>
        public string _____x__x_xxxxx_xx__x__
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key115);
            set => _xx__xx__xx__xxx_xxxxxx(Key115, value);
        }
        /// <summary>
        /// Enum setting under Key116. The type is spelled fully qualified here and in its default,
        /// which is the value cast from 1.
        /// </summary>
        public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_ __x_x_xx_x_x______xx
        {
            get => ____xxx__x_xx__xxx_xx_x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_>(Key116);
            set => _xx__xx__xx__xxx_xxxxxx(Key116, value);
        }
        /// <summary>
        /// Plain setting under Key100; its registered default is true.
        /// </summary>
        public bool __x__xxx_x_xxxxxx____x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key100);
            set => _xx__xx__xx__xxx_xxxxxx(Key100, value);
        }
        /// <summary>
        /// Setting under Key89 whose default is a named member of its type.
        /// </summary>
        public __xxxxxxx_xxxxx_x___x_ ___xxxx____x_xx_x_x__x__
        {
            get => ____xxx__x_xx__xxx_xx_x<__xxxxxxx_xxxxx_x___x_>(Key89);
            set => _xx__xx__xx__xxx_xxxxxx(Key89, value);
        }
        /// <summary>
        /// Plain setting under Key101; its registered default is true.
        /// </summary>
        public bool _xx_xx_x__x____xxx_x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key101);
            set => _xx__xx__xx__xxx_xxxxxx(Key101, value);
        }
        /// <summary>
        /// Plain setting under Key102; its registered default is true.
        /// </summary>
        public bool _xxx_x____x___xxx_x_xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key102);
            set => _xx__xx__xx__xxx_xxxxxx(Key102, value);
        }
        /// <summary>
        /// Plain setting under Key86; its registered default is true.
        /// </summary>
        public bool _x_xxx_xxx____xx__xx___x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key86);
            set => _xx__xx__xx__xxx_xxxxxx(Key86, value);
        }
        /// <summary>
        /// Plain setting under Key87; its registered default is false.
        /// </summary>
        public bool ____xxx__xx__xx__xxxx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key87);
            set => _xx__xx__xx__xxx_xxxxxx(Key87, value);
        }
        /// <summary>
        /// Plain setting under Key88; its registered default is true.
        /// </summary>
        public bool ________xxx__x_x_x_xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key88);
            set => _xx__xx__xx__xxx_xxxxxx(Key88, value);
        }
        public bool _x__x_x__xx_xx___x__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key90);
            set => _xx__xx__xx__xxx_xxxxxx(Key90, value);
        }
        public bool _xx_xx_x____x_x_x_xxx_xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key91);
            set => _xx__xx__xx__xxx_xxxxxx(Key91, value);
        }
        public bool _xxx__x_x_xx_xxxxx_____x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key92);
            set => _xx__xx__xx__xxx_xxxxxx(Key92, value);
        }
        public bool _xx_xx__xx__xx_x_x___xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key93);
            set => _xx__xx__xx__xxx_xxxxxx(Key93, value);
        }
        /// <summary>
        /// Plain setting under Key94; its registered default is false, unlike the true defaults of
        /// Key90 to Key93 just above.
        /// </summary>
        public bool ____xxxx_xxx_xxxx___x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key94);
            set => _xx__xx__xx__xxx_xxxxxx(Key94, value);
        }
        /// <summary>
        /// Mirrored setting under Key95; its registered default is false.
        /// </summary>
        public bool __x_xx__xxxx__x_xx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key95);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key95, value);
                _x_x_xx_xxx_x___xx_.____x_x_xx_x__xx__xxx__x = value;
            }
        }
        /// <summary>
        /// Mirrored setting under Key96; its registered default is true.
        /// </summary>
        public bool _xx__x________xx_____x__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key96);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key96, value);
                _x_x_xx_xxx_x___xx_._xxxxx_x____x__x__x____ = value;
            }
        }
        /// <summary>
        /// Plain settings under Key82 to Key85 follow. Key82 and Key83 default to true, Key84 and
        /// Key85 to false.
        /// </summary>
        public bool __xx__x____xxx___xxxxx__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key82);
            set => _xx__xx__xx__xxx_xxxxxx(Key82, value);
        }
        public bool ___xx_x_xx_x__x_x__xx__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key83);
            set => _xx__xx__xx__xxx_xxxxxx(Key83, value);
        }
        public bool ____xx_xxx_x_x__xx__x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key84);
            set => _xx__xx__xx__xxx_xxxxxx(Key84, value);
        }
        public bool _______xx_x_xxx___xx__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key85);
            set => _xx__xx__xx__xxx_xxxxxx(Key85, value);
        }
        /// <summary>
        /// Mirrored setting under Key97; its registered default is true.
        /// </summary>
        public bool _x__xxx_x____xxx__x_x_xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key97);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key97, value);
                _x_x_xx_xxx_x___xx_.___xx_xx__x___xx__xxxx__ = value;
            }
        }
        /// <summary>
        /// Mirrored setting under Key98; its registered default is true.
        /// </summary>
        public bool _x___x_xxxx____xx_xxxx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key98);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key98, value);
                _x_x_xx_xxx_x___xx_.___xxx___x_xx___xxx_xxx = value;
            }
        }
        /// <summary>
        /// Mirrored float under Key63, with a default of 1.6f. It is one of only three mirrored
        /// settings that are not boolean; the other two are the Key26 string and the cached Key52
        /// value.
        /// </summary>
        public float _xx_xx__x____xx___x_x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<float>(Key63);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key63, value);
                _x_x_xx_xxx_x___xx_._xx_____xx___x___x___xx = value;
            }
        }
        /// <summary>
        /// Int setting under Key64, with a registered default of 80.
        /// </summary>
        public int __xx_x_xxxxxxx_xxx_____x
        {
            get => ____xxx__x_xx__xxx_xx_x<int>(Key64);
            set => _xx__xx__xx__xxx_xxxxxx(Key64, value);
        }
        /// <summary>
        /// Double setting under Key65, with a registered default of 5d.
        /// </summary>
        public double _x_x__xx_x__xxx______x__
        {
            get => ____xxx__x_xx__xxx_xx_x<double>(Key65);
            set => _xx__xx__xx__xxx_xxxxxx(Key65, value);
        }
        public bool _xxxxx___xx_xxx_xxxxx_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key66);
            set => _xx__xx__xx__xxx_xxxxxx(Key66, value);
        }
        public bool _xx_xx_____xxxxxx_x_x_xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key67);
            set => _xx__xx__xx__xxx_xxxxxx(Key67, value);
        }
        public bool __x___xxxxxxx_xx_xxx___
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key68);
            set => _xx__xx__xx__xxx_xxxxxx(Key68, value);
        }
        public bool _x___xx_x_x_xx_xxx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key69);
            set => _xx__xx__xx__xxx_xxxxxx(Key69, value);
        }
        public bool __x__xx__xx____xxx_xx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key70);
            set => _xx__xx__xx__xxx_xxxxxx(Key70, value);
        }
        /// <summary>
        /// The getter reads an int and casts it to the enum. C# enum casts do not check for a
        /// matching member, so any stored int comes back as an enum value. The setter passes the
        /// enum itself, and the default is the enum cast from 1.
        /// </summary>
        public _x____xxxxx____x_x_x_x_ _x__x_xxx_xx_x_xx____x__
        {
            get => (_x____xxxxx____x_x_x_x_)____xxx__x_xx__xxx_xx_x<int>(Key71);
            set => _xx__xx__xx__xxx_xxxxxx(Key71, value);
        }
        /// <summary>
        /// Int setting under Key72, with a registered default of 75.
        /// </summary>
        public int ___x__xxxxx___xx_x__x
        {
            get => ____xxx__x_xx__xxx_xx_x<int>(Key72);
            set => _xx__xx__xx__xxx_xxxxxx(Key72, value);
        }
        public bool _x_________x__xxx_x__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key73);
            set => _xx__xx__xx__xxx_xxxxxx(Key73, value);
        }
        public bool __xxx___x_xxxxx__x_x__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key74);
            set => _xx__xx__xx__xxx_xxxxxx(Key74, value);
        }
        public bool ___xxx_xxx____x_x____xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key75);
            set => _xx__xx__xx__xxx_xxxxxx(Key75, value);
        }
        public bool ____xx__xx__xx___xx_x__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key76);
            set => _xx__xx__xx__xxx_xxxxxx(Key76, value);
        }
        public bool _____xxxx_x_xxxxx___xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key77);
            set => _xx__xx__xx__xxx_xxxxxx(Key77, value);
        }
        /// <summary>
        /// String setting under Key78. Its default is a member of the first element of a collection
        /// in the Ixlerio namespace, read when the override runs.
        /// </summary>
        public string _xxx_x_xx_x__xx___xx____
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key78);
            set => _xx__xx__xx__xxx_xxxxxx(Key78, value);
        }
        public bool _x_xxx_xx______xxxxx____
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key79);
            set => _xx__xx__xx__xxx_xxxxxx(Key79, value);
        }
        /// <summary>
        /// A single write updates two mirror members with the same value, and the override's last
        /// phase sets both from this property as well. The registered default is true.
        /// </summary>
        public bool _x_xx__xx_____xx_xxx_x_x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key80);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key80, value);
                _x_x_xx_xxx_x___xx_._x_x____xxxx______xxx_xx = value;
                _x_x_xx_xxx_x___xx_._xx_x_xx__x____xx__xx_x = value;
            }
        }
        /// <summary>
        /// Mirrored setting under Key81; its registered default is true.
        /// </summary>
        public bool ____xx_xx______xx_x_xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key81);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key81, value);
                _x_x_xx_xxx_x___xx_._____x_x_xx_x_x_xx___x__ = value;
            }
        }
        public bool _xxx_xx_x_______x_x___x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key30);
            set => _xx__xx__xx__xxx_xxxxxx(Key30, value);
        }
        /// <summary>
        /// String setting under Key62, with a null default.
        /// </summary>
        public string __x__xxx_xxxxx__x_x____x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key62);
            set => _xx__xx__xx__xxx_xxxxxx(Key62, value);
        }
        public bool __x_xxx_xx_____x___x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key61);
            set => _xx__xx__xx__xxx_xxxxxx(Key61, value);
        }
        /// <summary>
        /// Uses the same int-then-cast read as the Key71 property. Its default is registered as the
        /// plain int 2, which matches the int read.
        /// </summary>
        public ___x_x_____xxx_________ _xxxx____x_x__x_xxx_x__x
        {
            get => (___x_x_____xxx_________)____xxx__x_xx__xxx_xx_x<int>(Key58);
            set => _xx__xx__xx__xxx_xxxxxx(Key58, value);
        }
        public bool _x__xx_xx___x__x___x__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key56);
            set => _xx__xx__xx__xxx_xxxxxx(Key56, value);
        }
        public bool ___x_xxxx____x_xx_x_x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key57);
            set => _xx__xx__xx__xxx_xxxxxx(Key57, value);
        }
        public bool ___xxxxxx_x____xxx____
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key59);
            set => _xx__xx__xx__xxx_xxxxxx(Key59, value);
        }
        /// <summary>
        /// String setting under Key60.
        /// </summary>
        public string _xx_xxxxx___xx_x_x_xx__x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key60);
            set => _xx__xx__xx__xxx_xxxxxx(Key60, value);
        }
        /// <summary>
        /// Mirrored setting under Key55; its registered default is true.
        /// </summary>
        public bool __xxx__xx__xxx_____xxxx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key55);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key55, value);
                _x_x_xx_xxx_x___xx_.__xx__xxxx_xxx_____xx__x = value;
            }
        }
        public bool _x___xxx_xxx_____xx__
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key33);
            set => _xx__xx__xx__xxx_xxxxxx(Key33, value);
        }
        public bool __xxxxxx_x_xxx_xxx_x_xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key34);
            set => _xx__xx__xx__xxx_xxxxxx(Key34, value);
        }
        public bool _x_xx_x_x_x___xx___x__x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key35);
            set => _xx__xx__xx__xxx_xxxxxx(Key35, value);
        }
        /// <summary>
        /// Plain setting under Key31, the first key given a default (true) in the override.
        /// </summary>
        public bool __xx_xxx_x_x_xx_x_x_xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key31);
            set => _xx__xx__xx__xxx_xxxxxx(Key31, value);
        }
        /// <summary>
        /// Plain setting under Key03; its registered default is false.
        /// </summary>
        public bool _xxxx__x__x__xxxx_x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key03);
            set => _xx__xx__xx__xxx_xxxxxx(Key03, value);
        }
        public bool _x_x__xx__x______x_xxxxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key25);
            set => _xx__xx__xx__xxx_xxxxxx(Key25, value);
        }
        /// <summary>
        /// Float setting under Key32, with a registered default of 0.5f.
        /// </summary>
        public float ___x___x_x_xxxx____x___x
        {
            get => ____xxx__x_xx__xxx_xx_x<float>(Key32);
            set => _xx__xx__xx__xxx_xxxxxx(Key32, value);
        }
        /// <summary>
        /// Float setting under Key39, with a registered default of 0f.
        /// </summary>
        public float _xx_xx_xx_x_x_xxx_xx__x
        {
            get => ____xxx__x_xx__xxx_xx_x<float>(Key39);
            set => _xx__xx__xx__xxx_xxxxxx(Key39, value);
        }
        /// <summary>
        /// Float setting under Key01, with a registered default of 16f.
        /// </summary>
        public float ____xxxx_x__xxxx___xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<float>(Key01);
            set => _xx__xx__xx__xxx_xxxxxx(Key01, value);
        }
        /// <summary>
        /// Double setting under Key02, with a registered default of 0.78.
        /// </summary>
        public double __x_x___x___x_xx__xxxx_
        {
            get => ____xxx__x_xx__xxx_xx_x<double>(Key02);
            set => _xx__xx__xx__xxx_xxxxxx(Key02, value);
        }
        /// <summary>
        /// Int setting under Key12, with a registered default of 0.
        /// </summary>
        public int _xx__xxxx_xx_xx__x_xx___
        {
            get => ____xxx__x_xx__xxx_xx_x<int>(Key12);
            set => _xx__xx__xx__xxx_xxxxxx(Key12, value);
        }
        public bool __x__x____x_x_xx__xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key37);
            set => _xx__xx__xx__xxx_xxxxxx(Key37, value);
        }
        public bool _xxx_xx_xx___xxx___xx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key38);
            set => _xx__xx__xx__xxx_xxxxxx(Key38, value);
        }
        public bool _xx__x_xxxx__x__xxx_xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key40);
            set => _xx__xx__xx__xxx_xxxxxx(Key40, value);
        }
        public bool __x__x__x_xxxxxxx___x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key41);
            set => _xx__xx__xx__xxx_xxxxxx(Key41, value);
        }
        public bool _xx__xxxxx__x_x_xx_xxx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key42);
            set => _xx__xx__xx__xxx_xxxxxx(Key42, value);
        }
        public bool _x__x__x_____x_x__x__xx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key43);
            set => _xx__xx__xx__xxx_xxxxxx(Key43, value);
        }
        public bool _x_xx___x__xx__xxxx___
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key45);
            set => _xx__xx__xx__xxx_xxxxxx(Key45, value);
        }
        /// <summary>
        /// Served from _cachedToggle instead of the store. The setter updates the field before
        /// Key46, so if the store write throws, reads still return the new value.
        /// </summary>
        public bool _x_xx__xxxxxx_x__xx__xx_
        {
            get => _cachedToggle;
            set
            {
                _cachedToggle = value;
                _xx__xx__xx__xxx_xxxxxx(Key46, value);
            }
        }
        public bool __xxx_x_____x_xx_x_x__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key47);
            set => _xx__xx__xx__xxx_xxxxxx(Key47, value);
        }
        /// <summary>
        /// Same cached pattern for Key48. The getter never reads the store, so it returns whatever
        /// the last setter call or the override's reload left in the field.
        /// </summary>
        public _xxx_xxxxxx__xx___x_x ____x____xxx_x_______xx_
        {
            get => _cachedOption;
            set
            {
                _cachedOption = value;
                _xx__xx__xx__xxx_xxxxxx(Key48, value);
            }
        }
        /// <summary>
        /// Cached pattern for Key49; the field is updated before the store.
        /// </summary>
        public __x___xx_x__xx_xxx_x _xx___xxxxxx___xxxxxx_
        {
            get => _cachedPrimaryValue;
            set
            {
                _cachedPrimaryValue = value;
                _xx__xx__xx__xxx_xxxxxx(Key49, value);
            }
        }
        /// <summary>
        /// Cached pattern for Key51; the field is updated before the store.
        /// </summary>
        public __x_xx__x_xxx_x_x__xxxx_ __x__xxxxxxx___xx__x___
        {
            get => _cachedSelection;
            set
            {
                _cachedSelection = value;
                _xx__xx__xx__xxx_xxxxxx(Key51, value);
            }
        }
        /// <summary>
        /// Cached, stored and mirrored: one write updates _cachedSharedMode, then Key52, then the
        /// _x_x_xx_xxx_x___xx_ member, in that order.
        /// </summary>
        public _xxxx__xx_xx_x__xx_x __x__xx___xxx_x__x_x_x_
        {
            get => _cachedSharedMode;
            set
            {
                _cachedSharedMode = value;
                _xx__xx__xx__xxx_xxxxxx(Key52, value);
                _x_x_xx_xxx_x___xx_._xxxxxxxxxx_____xx_x_xx_ = value;
            }
        }
        /// <summary>
        /// Cached pattern for Key50, sharing its type with the Key49 property.
        /// </summary>
        public __x___xx_x__xx_xxx_x _x__xx_xx_xx____x_xx_
        {
            get => _cachedSecondaryValue;
            set
            {
                _cachedSecondaryValue = value;
                _xx__xx__xx__xxx_xxxxxx(Key50, value);
            }
        }
        public bool ___x__x__xxx___x___x_x_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key53);
            set => _xx__xx__xx__xxx_xxxxxx(Key53, value);
        }
        /// <summary>
        /// Int setting under Key54, with a registered default of 0.
        /// </summary>
        public int _xxx__x__x_xx____xxxxxxx
        {
            get => ____xxx__x_xx__xxx_xx_x<int>(Key54);
            set => _xx__xx__xx__xxx_xxxxxx(Key54, value);
        }
        /// <summary>
        /// Plain setting under Key29; its registered default is true.
        /// </summary>
        public bool _xx_x_x_x_____xx______xx
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key29);
            set => _xx__xx__xx__xxx_xxxxxx(Key29, value);
        }
        /// <summary>
        /// Cached pattern for Key36, whose registered default is false.
        /// </summary>
        public bool __xx_x______x_x_x_xxxx_x
        {
            get => _cachedFlag;
            set
            {
                _cachedFlag = value;
                _xx__xx__xx__xxx_xxxxxx(Key36, value);
            }
        }
        /// <summary>
        /// Mirrored string under Key26. Its default is a static member from the WelreLio namespace.
        /// </summary>
        public string __x_x_x____xxxxxx_xx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key26);
            set
            {
                _xx__xx__xx__xxx_xxxxxx(Key26, value);
                _x_x_xx_xxx_x___xx_._x_xx_xx____xxx_xxx__x__ = value;
            }
        }
        public string _xx_x__x______xxx_x_xx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key27);
            set => _xx__xx__xx__xxx_xxxxxx(Key27, value);
        }
        /// <summary>
        /// Enum setting under Key28, whose default is a named member of that type.
        /// </summary>
        public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_xxx___xxx_x_xxxx_x_ __xx____x_x_xxxx_xx__x_x
        {
            get => ____xxx__x_xx__xxx_xx_x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_xxx___xxx_x_xxxx_x_>(Key28);
            set => _xx__xx__xx__xxx_xxxxxx(Key28, value);
        }
        /// <summary>
        /// Key15 to Key24 back ten settings: seven strings with null defaults and three booleans
        /// (Key17, Key20, Key23) with false defaults.
        /// </summary>
        public string _xxxxx_xx______xx__xxx_
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key15);
            set => _xx__xx__xx__xxx_xxxxxx(Key15, value);
        }
        public string __x____x__x_xx_x___xxx
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key16);
            set => _xx__xx__xx__xxx_xxxxxx(Key16, value);
        }
        public bool _xxx___x_x___x__xx__x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key17);
            set => _xx__xx__xx__xxx_xxxxxx(Key17, value);
        }
        public string __xxx____xxxxx____x__x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key18);
            set => _xx__xx__xx__xxx_xxxxxx(Key18, value);
        }
        public string ___x______xx_x_x__xx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key19);
            set => _xx__xx__xx__xxx_xxxxxx(Key19, value);
        }
        public bool _____x_xx_x_xxx_xx_
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key20);
            set => _xx__xx__xx__xxx_xxxxxx(Key20, value);
        }
        public string _xx____x___xxxx_x_x___x_
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key21);
            set => _xx__xx__xx__xxx_xxxxxx(Key21, value);
        }
        public string _xxx__x_xxx_x__xxxxxxx_x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key22);
            set => _xx__xx__xx__xxx_xxxxxx(Key22, value);
        }
        public bool __x__xxxx__x_x____x
        {
            get => ____xxx__x_xx__xxx_xx_x<bool>(Key23);
            set => _xx__xx__xx__xxx_xxxxxx(Key23, value);
        }
        public string ___xxxxxxxx_x___x_x____x
        {
            get => ____xxx__x_xx__xxx_xx_x<string>(Key24);
            set => _xx__xx__xx__xxx_xxxxxx(Key24, value);
        }

        /// <summary>
        /// Hands the connection manager to the base constructor and does nothing else. Defaults,
        /// caches and mirrors are set only in the override below, so until it runs the cached
        /// fields keep their initial values.
        /// </summary>
        public _____xx__xxx___x__xx_xx_(IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Runs three phases in a fixed order: register a default for each key from Key01 to
        /// Key116, reload the seven cached fields, then copy property values into
        /// _x_x_xx_xxx_x___xx_. The reload reads keys whose defaults the first phase put in place.
        /// One mirror line reads a cached property, so the mirror phase needs the reload to come
        /// first.
        /// </summary>
        protected override void _x____x__x____x_x__x__xx()
        {
            // String keys are registered through _xx____x___xxx_x_x____xx and every other key
            // through this method; this split holds for every registration call below.
            _xx__x_x___xxxxx______x(Key31, true);
            _xx__x_x___xxxxx______x(Key03, false);

            _xx__x_x___xxxxx______x(Key54, 0);

            _xx__x_x___xxxxx______x(Key32, 0.5f);
            _xx__x_x___xxxxx______x(Key01, 16f);
            _xx__x_x___xxxxx______x(Key02, 0.78);

            _xx__x_x___xxxxx______x(Key33, false);
            _xx__x_x___xxxxx______x(Key34, true);
            _xx__x_x___xxxxx______x(Key35, true);
            _xx__x_x___xxxxx______x(Key25, true);
            _xx__x_x___xxxxx______x(Key07, true);
            // The Key08 default is the value of the public static flag at this moment. As a bool
            // it is passed by value, so changing the flag later does not alter this registration.
            _xx__x_x___xxxxx______x(Key08, __xx_xx_xxx_x_xx_xx_x_x_);

            _xx__x_x___xxxxx______x(Key09, true);
            _xx__x_x___xxxxx______x(Key10, true);
            _xx__x_x___xxxxx______x(Key37, true);
            _xx__x_x___xxxxx______x(Key38, true);

            _xx__x_x___xxxxx______x(Key39, 0f);

            _xx__x_x___xxxxx______x(Key40, false);
            _xx__x_x___xxxxx______x(Key41, true);
            _xx__x_x___xxxxx______x(Key42, false);
            _xx__x_x___xxxxx______x(Key43, true);
            _xx__x_x___xxxxx______x(Key44, true);
            _xx__x_x___xxxxx______x(Key45, true);
            _xx__x_x___xxxxx______x(Key46, true);
            _xx__x_x___xxxxx______x(Key47, false);

            // Key51 gets a named member of its type as its default.
            _xx__x_x___xxxxx______x(Key51, __x_xx__x_xxx_x_x__xxxx_._x_x___x___xxxxxx___x_x);

            // Key52 gets the zero value of its enum, cast because no named member is referenced.
            _xx__x_x___xxxxx______x(Key52, (_xxxx__xx_xx_x__xx_x)0);

            _xx__x_x___xxxxx______x(Key48, _xxx_xxxxxx__xx___x_x.__xx_xxx_x__xxx___xxx__);
            _xx__x_x___xxxxx______x(Key49, __x___xx_x__xx_xxx_x.__xx_____xx__x__x_x____);
            _xx__x_x___xxxxx______x(Key50, __x___xx_x__xx_xxx_x._xxxxxxx__xx__xxxxxx_x_x);

            _xx__x_x___xxxxx______x(Key53, true);

            _xx__x_x___xxxxx______x(Key29, true);

            _xx__x_x___xxxxx______x(Key36, false);

            // First string registration. Key26's default comes from a static member in the
            // WelreLio namespace.
            _xx____x___xxx_x_x____xx(Key26, WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.____xxx_xx_xxxx_x_xx_xx);
            // Key27's default is element zero of an array in the Ixlerio namespace.
            _xx____x___xxx_x_x____xx(Key27, Ixlerio.____x___x_____xxxx_____.___xxx___xxxxx__xx_xx___[0]);

            _xx__x_x___xxxxx______x(Key28, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_xxx___xxx_x_xxxx_x_.__xx_xxx__xxxxx___xx__);

            _xx__x_x___xxxxx______x(Key55, true);
            _xx__x_x___xxxxx______x(Key56, false);
            _xx__x_x___xxxxx______x(Key57, true);

            // Key58 is stored as the int 2, which matches the property's int read before its enum
            // cast.
            _xx__x_x___xxxxx______x(Key58, 2);

            _xx__x_x___xxxxx______x(Key59, false);

            _xx____x___xxx_x_x____xx(Key60, Decode("", ""));
            _xx__x_x___xxxxx______x(Key61, true);

            // The explicit <string> is needed because a bare null gives the generic method nothing
            // to infer T from. The same applies to each null string default below.
            _xx____x___xxx_x_x____xx<string>(Key62, null);
            _xx__x_x___xxxxx______x(Key30, true);

            // Key89 gets a named member of its type.
            _xx__x_x___xxxxx______x(Key89, __xxxxxxx_xxxxx_x___x_._xx_x___x_xx_x_x__xx);

            // These numeric defaults are typed by their literal suffixes: f for float, d for
            // double, none for int. Each suffix matches the type its property reads.
            _xx__x_x___xxxxx______x(Key103, 1.2f);
            _xx__x_x___xxxxx______x(Key63, 1.6f);
            _xx__x_x___xxxxx______x(Key64, 80);
            _xx__x_x___xxxxx______x(Key65, 5d);
            _xx__x_x___xxxxx______x(Key66, true);
            _xx__x_x___xxxxx______x(Key67, true);
            _xx__x_x___xxxxx______x(Key68, false);
            _xx__x_x___xxxxx______x(Key69, false);
            _xx__x_x___xxxxx______x(Key70, false);

            _xx__x_x___xxxxx______x(Key71, (_x____xxxxx____x_x_x_x_)1);
            _xx__x_x___xxxxx______x(Key72, 75);
            _xx__x_x___xxxxx______x(Key73, false);
            _xx__x_x___xxxxx______x(Key74, false);
            _xx__x_x___xxxxx______x(Key75, true);
            _xx__x_x___xxxxx______x(Key76, false);
            _xx__x_x___xxxxx______x(Key77, false);

            // Key78's default is a member of element zero of a collection reached through Ixlerio.
            _xx____x___xxx_x_x____xx(Key78, Ixlerio.__xxxx__xx__x_xxxxxx___._xx__x_xx_xx_x___xx__x_x._xx_x___xx_xxxxx___xxx_[0]._x_x__xx_xx_xxx__x__x__);
            _xx__x_x___xxxxx______x(Key79, false);

            // Key108 gets its enum's zero value.
            _xx__x_x___xxxxx______x(Key108, (_xxx___x_____x__xx__x__x)0);

            _xx__x_x___xxxxx______x(Key80, true);
            _xx__x_x___xxxxx______x(Key104, false);
            _xx__x_x___xxxxx______x(Key105, true);
            _xx__x_x___xxxxx______x(Key106, true);

            _xx__x_x___xxxxx______x(Key81, true);

            _xx__x_x___xxxxx______x(Key107, true);
            _xx__x_x___xxxxx______x(Key101, true);
            _xx__x_x___xxxxx______x(Key102, true);
            _xx__x_x___xxxxx______x(Key86, true);
            _xx__x_x___xxxxx______x(Key87, false);
            _xx__x_x___xxxxx______x(Key88, true);
            _xx__x_x___xxxxx______x(Key90, true);
            _xx__x_x___xxxxx______x(Key91, true);
            _xx__x_x___xxxxx______x(Key92, true);
            _xx__x_x___xxxxx______x(Key93, true);
            _xx__x_x___xxxxx______x(Key94, false);
            _xx__x_x___xxxxx______x(Key95, false);
            _xx__x_x___xxxxx______x(Key96, true);

            _xx__x_x___xxxxx______x(Key82, true);
            _xx__x_x___xxxxx______x(Key83, true);

            _xx__x_x___xxxxx______x(Key84, false);
            _xx__x_x___xxxxx______x(Key85, false);
            _xx__x_x___xxxxx______x(Key97, true);
            _xx__x_x___xxxxx______x(Key98, true);
            _xx__x_x___xxxxx______x(Key99, true);
            _xx__x_x___xxxxx______x(Key100, true);
            _xx__x_x___xxxxx______x(Key109, true);

            _xx__x_x___xxxxx______x(Key110, true);

            _xx__x_x___xxxxx______x(Key111, false);
            _xx__x_x___xxxxx______x(Key112, true);
            _xx__x_x___xxxxx______x(Key113, false);
            _xx__x_x___xxxxx______x(Key114, true);

            _xx____x___xxx_x_x____xx<string>(Key115, null);
            // Key116 gets its enum cast from 1, the same fully qualified type its property uses.
            _xx__x_x___xxxxx______x(Key116, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_)1);

            _xx____x___xxx_x_x____xx(Key14, Decode("", ""));
            _xx__x_x___xxxxx______x(Key12, 0);
            // Key11 starts at 0, the same value the Key04 setter writes on a false with no
            // recorded start.
            _xx__x_x___xxxxx______x(Key11, 0);
            // Key13's default is decoded from the two literals on every run of this method.
            _xx____x___xxx_x_x____xx(Key13, Decode("\noxafsT", "àIÄKáfÂqWu¯êÝú"));

            // Key04's default is false. It is registered directly rather than through the
            // property, so _enabledAt stays untouched.
            _xx__x_x___xxxxx______x(Key04, false);
            _xx__x_x___xxxxx______x(Key05, true);
            _xx__x_x___xxxxx______x(Key06, true);

            _xx____x___xxx_x_x____xx<string>(Key15, null);
            _xx____x___xxx_x_x____xx<string>(Key16, null);

            _xx__x_x___xxxxx______x(Key17, false);

            _xx____x___xxx_x_x____xx<string>(Key18, null);
            _xx____x___xxx_x_x____xx<string>(Key19, null);

            _xx__x_x___xxxxx______x(Key20, false);

            _xx____x___xxx_x_x____xx<string>(Key21, null);
            _xx____x___xxx_x_x____xx<string>(Key22, null);

            _xx__x_x___xxxxx______x(Key23, false);

            _xx____x___xxx_x_x____xx<string>(Key24, null);

            // Reload phase: each cached field takes the value read under its key. Before these
            // assignments, the cached getters return the field initializers: false for the toggle
            // and the type's default for the others.
            _cachedToggle = this.____xxx__x_xx__xxx_xx_x<bool>(Key46);
            _cachedOption = this.____xxx__x_xx__xxx_xx_x<_xxx_xxxxxx__xx___x_x>(Key48);
            _cachedPrimaryValue = this.____xxx__x_xx__xxx_xx_x<__x___xx_x__xx_xxx_x>(Key49);
            _cachedSecondaryValue = this.____xxx__x_xx__xxx_xx_x<__x___xx_x__xx_xxx_x>(Key50);
            _cachedSelection = this.____xxx__x_xx__xxx_xx_x<__x_xx__x_xxx_x_x__xxxx_>(Key51);
            _cachedSharedMode = this.____xxx__x_xx__xxx_xx_x<_xxxx__xx_xx_x__xx_x>(Key52);

            // The last cached field, loaded from Key36.
            _cachedFlag = this.____xxx__x_xx__xxx_xx_x<bool>(Key36);

            // Mirror phase: copies current property values into the members of _x_x_xx_xxx_x___xx_
            // that the mirrored setters also update. The target is filled even when no setter has
            // run in this instance.
            _x_x_xx_xxx_x___xx_._xx_____xx___x___x___xx = _xx_xx__x____xx___x_x_x_;
            // Both Key80 mirror members receive the same property value, as they do in its setter.
            _x_x_xx_xxx_x___xx_._xx_x_xx__x____xx__xx_x = _x_xx__xx_____xx_xxx_x_x;
            _x_x_xx_xxx_x___xx_._x_x____xxxx______xxx_xx = _x_xx__xx_____xx_xxx_x_x;
            _x_x_xx_xxx_x___xx_._____x_x_xx_x_x_xx___x__ = ____xx_xx______xx_x_xx;
            _x_x_xx_xxx_x___xx_._x__xx___xxxxxxx__xxxxx = _xxxx_xxx_xx____x_xxxx_x;
            _x_x_xx_xxx_x___xx_.___xx_xx__x___xx__xxxx__ = _x__xxx_x____xxx__x_x_xx;
            _x_x_xx_xxx_x___xx_.___xxx___x_xx___xxx_xxx = _x___x_xxxx____xx_xxxx_x;
            _x_x_xx_xxx_x___xx_.__xx__xxxx_xxx_____xx__x = __xxx__xx__xxx_____xxxx_;
            // Set to a constant true rather than from a setting; no property in this class writes
            // this member.
            _x_x_xx_xxx_x___xx_.__x__xx_xxx_xx__xxxxx_x_ = true;
            _x_x_xx_xxx_x___xx_._x_x_x_x____x__xx___xx_ = ____xx_xx___xx___xx_x___;
            // Set to a constant false with no backing setting in this class.
            _x_x_xx_xxx_x___xx_._x_xxxxx___x_xx_xx_x___ = false;
            _x_x_xx_xxx_x___xx_._x_x__xx___x_x___x__xx__ = ___xx_x_xx__x_xx__xx_xxx;
            _x_x_xx_xxx_x___xx_.____x_x_xx_x__xx__xxx__x = __x_xx__xxxx__x_xx_;
            _x_x_xx_xxx_x___xx_._xxxxx_x____x__x__x____ = _xx__x________xx_____x__;
            _x_x_xx_xxx_x___xx_.__x_x__xxxxx__x_x_x_x = ___x__xxx__xx_xxx___x_x;
            _x_x_xx_xxx_x___xx_._x_xx_xx____xxx_xxx__x__ = __x_x_x____xxxxxx_xx_x;
            // Reads the cached Key52 property, so its value depends on the reload phase above
            // having already run.
            _x_x_xx_xxx_x___xx_._xxxxxxxxxx_____xx_x_xx_ = __x__xx___xxx_x__x_x_x_;
        }

        /// <summary>
        /// Each key is decoded once, in declaration order, during type initialization and before
        /// any key is first read. Properties and the override refer to keys only through these
        /// fields.
        /// </summary>
        private static readonly string Key01 = Decode("\u008Bqow}mCCW^1g680\u0011\u001F\u001A\0ä", "");
        private static readonly string Key02 = Decode("", "æE;|ÝúY\n");
        private static readonly string Key03 = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u009Ba}ya\u007FQI_[2<,$8\u0005\u001F\u0017\u001DôïáàûËÞ", "±o0U\u0004j");
        private static readonly string Key04 = Decode("\u0097\u008Du`zy@\\FYSj\"!+\u0015\t\0\u001C\u0012ä", "s&Z\u0003 ½Ë");
        private static readonly string Key05 = Decode("*\")\u000C\u000E\r\u0014\u0008êåÿ¶ìÓßÂÒ´¬´º·\u008B\u0085\u009E\u009Bn}yz{", "uÔ\u0086z³ùí-|ç");
        private static readonly string Key06 = Decode("õëÒÅÙÔß±¥¼´Ï\u0084\u008E\u0085\u0089`tznVI\\XR6&35", "");
        private static readonly string Key07 = Decode("íãêÍÁÌ×É\u00AD¤¼÷\u0084\u0088\u0088\u009C\u0090axwxRDFPO", "Ø»Ü\u001B\u009EGÞ\u001Em");
        private static readonly string Key08 = Decode("", "õE2eÜz(\u008DUÃ\u0097\"æ");
        private static readonly string Key09 = Decode("", "");
        private static readonly string Key10 = Decode("ðèïÊÄ×Ú¶\u00A0¿¹ð\u0086\u0083\u009E\u008Acjd`wKH\\M5!;:8", "\u0008úU90RJñÒÙ\u00081");
        private static readonly string Key11 = Decode("", "\u0010²6:ÞÉ");
        private static readonly string Key12 = Decode("h`grLORN('!x.\u0007\u0003\u0017\u0014áñëçïÊÅß", "=\u008A\u0017*¿ô");
        private static readonly string Key13 = Decode("", ")=æ\u009A\u0019");
        private static readonly string Key14 = Decode("!*:\0\u0008\u0006\u001Eìêõä°ÇÙÝÞ\u00AD\u00AD«´´\u008A\u008A\u0080\u0090d{ysoWB]W", "ìüë{÷D¾");
        private static readonly string Key15 = Decode("]F^$,\"20\u0006\t\0TôûêäÿÖÊÛ×¤¦º´¸\u008A\u0098\u0094\u009Bth|l", "");
        private static readonly string Key16 = Decode("", "¨Ä\u000BF\u001F¨¦Á^");
        private static readonly string Key17 = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0086\u0089gybxf\\", "\u008Brô¬±");
        private static readonly string Key18 = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§àåñÝÕÒÞ¥ºª¥®", "(ªY\u0010");
        private static readonly string Key19 = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§àåñÝÕÃÕ³¼", "Ý\u009E¤\u001BO»Íåo_");
        private static readonly string Key20 = Decode("kPLVRL \"0?\u0012F\u001F\u0004\u0012üòóìÔÏËÛÈª©°¬¶\u0089\u0083\u0086\u009Er\u007FxjzB", "á|Nn\u00856gB«±");
        private static readonly string Key21 = Decode("", "µ\u0084¤i");
        private static readonly string Key22 = Decode("SXT^Z4(:8\u0007\u001A^\u0007\u000CêôêêÀÛÜÁÒ¶¯", "²\u008F*¶\u0001");
        private static readonly string Key23 = Decode("\u0004\tçïõåûËÏÖÉï½¼³¾\u0091\u0098\u0086\u0096lg\u007FssEBSI),+,", "`G\u0091;\u0003ùyº");
        private static readonly string Key24 = Decode("²»µ±»\u0097\u0089\u009D\u0099gz>tkVX\\W.8*8<\r\n\u0002\u0010ëâ÷", "aV¢h\u0017óòÚ£:iÙ");
        private static readonly string Key25 = Decode("bkEAKGY-)4+q\u0005\u000C\u0017\u0013çýõïêÄßÑÓµ¥®¦®", "+Ûs\u0097¯ïc\u0094ªö");
        private static readonly string Key26 = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u009B\u0097umiw~AGSW'2/29", "");
        private static readonly string Key27 = Decode("", "ü\u009F³ùe");
        protected static readonly string __xxx__xx__xxx_x__x__ = Decode("", "4\u008EÆÇk\u0013");
        private static readonly string Key28 = Decode("jSMISO!%1<\u0013I\u001A\u001A\u0018ìùþêëÉßÐÞ°", "oq³\u0085H{é");
        private static readonly string Key29 = Decode("\nóíéóïÁÅÑÜ³é\u00ADº²\u0097\u008F\u0089\u008Csb`fuWCG]", "réç6\u009Bjì");
        private static readonly string Key30 = Decode("\u0090iyqhGMYCQ7b 2\u000E\u001F\u0018\u0019\u000FàèýìÎÓ", "¾h\"µ\u0005\u0085v§¨\u0002fvo");
        private static readonly string Key31 = Decode("×ÜÐÚ¦¸´¶¼\u0083\u009EÚ\u009Av~~{~VD@Z. *2", "");
        private static readonly string Key32 = Decode("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%swIJOAU,$\"(:\u0003\t", "\u007F²¯Ûç+Úpø¡!\u009B");
        private static readonly string Key33 = Decode("", "áX\u000EúÛK«");
        private static readonly string Key34 = Decode("", "EªX\u009AG\\\u000Bl");
        private static readonly string Key35 = Decode("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u0082\u0090opczxJLX[^2$;5\u0006\u0008\u0004\u0012\nìáöóÏÄÆÅÉ", "§¹wÄBÆ7¢b·");
        private static readonly string Key36 = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø®\u008C\u0084\u0085\u0095`jjz{KYSZ4.80(\u000B\u0005\u0004\u001F\u0017ò", "");
        private static readonly string Key37 = Decode("", "");
        private static readonly string Key38 = Decode("", "z\u0087Øü\u00811");
        private static readonly string Key39 = Decode("ÒÛÕÑÛ·©½¹\u0084\u009BÁ\u0082\u0095jytrU[_W^-%5", "3\r\u0003_p");
        private static readonly string Key40 = Decode("", "&r\r´qrÜÊ®Ò\u0014\u00813É±ó4");
        private static readonly string Key41 = Decode("YBRX >64\u0002\r\u001CX\u001CðÿóúÈÊËÛÈ\u00A0¥¤¶«\u008F\u0083\u0090\u0092`kewm", "î\u001Cþ\u001F»Ñ");
        private static readonly string Key42 = Decode("", "");
        private static readonly string Key43 = Decode("", "");
        private static readonly string Key44 = Decode("", "s\u0096®(\u008Ddþ¯¾¹W]");
        private static readonly string Key45 = Decode("ãèÄÎÊÄØª¨·ªÎ\u0094\u0086\u009A\u008BwbpuIIIF", "É°¯i\u00120ÒÓ#¶\u0010");
        private static readonly string Key46 = Decode("", "");
        private static readonly string Key47 = Decode("", "Ç\u0010¬Z(£\u009BªËö");
        private static readonly string Key48 = Decode("", "Ôn\u001B\u008Eü¤÷");
        private static readonly string Key49 = Decode("_DX\". <\u000E\u0004\u000B\u0006R÷ëöèíÃÞÑÕ¶¨¤¾±\u008B", "");
        private static readonly string Key50 = Decode("ìÑÏ×ÝÍ££·¾\u0091Ç\u0084\u0096\u0099on{uR[UD[+82.\u0008\u0007\u0001", "");
        private static readonly string Key51 = Decode("", "");
        private static readonly string Key52 = Decode("", "È:~ÑÌ\u001B9");
        private static readonly string Key53 = Decode("]F^$,\"20\u0006\t\0TåçøøñËÊÖÞ²¦¸¼¨\u0082\u0098\u0082", "yU)5/ÞO");
        private static readonly string Key54 = Decode("\u000Cñï÷ýíÃÃ×Þ±ç§¶°\u0081\u0089\u0081\u009Egeqn", "¶õåé!=¦\u008D»Qy");
        private static readonly string Key55 = Decode("", "\u0095¤Còî");
        private static readonly string Key56 = Decode("YBRX >64\u0002\r\u001CX\råøæü×ÎÚÝÓ¶¾··\u00AD\u008B\u008C\u0080\u008Fjdv", "8\"±\u001DóÏ");
        private static readonly string Key57 = Decode("R[UQ[7)=9\u0004\u001BA\u0006\u001C÷ÿ÷îÉÓÆÚÉ·©¾´°\u0094\u009E", "Ä§=x");
        private static readonly string Key58 = Decode("',\0\n\u0016\u0008äæìóî\u008AÅÝÍ¥´\u00ADº¬\u009A\u008B\u0082\u009Eoucth", "");
        private static readonly string Key59 = Decode("", "¦Õ4\u0012|¸");
        private static readonly string Key60 = Decode("", "");
        private static readonly string Key61 = Decode("\u008Ethr~PL^T[6b 2\u000E\u001F\u001F\u0012\u001BðãçôÂÉÏÜÐ°", "\u00ADÀ1_íÃ");
        private static readonly string Key62 = Decode("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008EÃËÓÝ¶¦¥µ°\u0090\u0088\u0092\u0092oowwsBHFO#;72*", "");
        private static readonly string Key63 = Decode("àåûÃÉÁß¯«ª¥ó\u008A\u0084\u0086\u009CrmbywMX[C%", "7Ù¦Ø\u009FWºò¹3");
        private static readonly string Key64 = Decode("\u0085\u008EamwkEIMPOm$>,:\u0015\u000C\0\u000FãêøúûËØÕÕ¯¼¼¿§\u0081", "");
        private static readonly string Key65 = Decode("\u000FôèòþÐÌÞÔÛ¶â§²\u008E\u009D\u0088\u009E\u0089fc\u007FoLFX_Y0#", "Ï\u0082ØT¡V");
        private static readonly string Key66 = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø³\u008B\u009F\u0097\u008Adp\u007FyoP_ZV5 &!(\n\u001E\u001D\u001D\u000C", "ÀtP\u0004å:ð¨íXÎµo");
        private static readonly string Key67 = Decode("", "S\u001Cg\u0082");
        private static readonly string Key68 = Decode("{`|FB\\PR /\"v1\t\u0019\u0011\u0008çñàøìÑÀÚÔª»®¸¹\u0089\u008E\u009C\u008Dhgae", "Ì\u0084\u0012§ÀÚ·V");
        private static readonly string Key69 = Decode("/\u0014\u0008\u0012\u001EðìþôûÖ\u0082ÝÕµ\u00AD¼³¥\u0094\u0084\u0080\u008DvmmbuK^UQ42<9/", "");
        private static readonly string Key70 = Decode("zc}yC_QU!,#y0\n\u0018\u0016\täðÿùïÐÍÝË£¢¹½µ\u0097\u008F\u0081\u0099gb", "åßã`E\u00ADÑ§");
        private static readonly string Key71 = Decode("", "#^\u000F¶YT{\u00AD\u0003»×");
        private static readonly string Key72 = Decode("tyw\u007FEUK[_&9\u007F60\u0012\u0008\u0007\u001EúùÿåêÃÃÝÎ²¡µ³", "\u0080À\"\u00A0¸¬\u001E");
        private static readonly string Key73 = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§þøêÀßÖÂ±§½¢\u00AD\u0085\u008C\u0097\u0097temsoBD]M%5", "ßÏ2Z¸\u0012\u008D");
        private static readonly string Key74 = Decode("", "k\u0082I\u009Cc>ì3`NáÈ3");
        private static readonly string Key75 = Decode("\u001F\u0004\u0018âîàüÎÄËÆ\u0092\u00AD¥¥½¬\u0083\u0095\u0084\u0094q~ywmOW[U6(<%+\t\t\0", "´}Ãy«úä!â");
        private static readonly string Key76 = Decode("¡ªº\u0080\u0088\u0086\u009Emitk1HB@^1,('1\u0017\u0018\u001E\u000FíüæâõËÞÕÑ´³¯·°\u0086\u0085\u0097\u009BoizprWY", "\u000B^Ú\u008D\u001B@O");
        private static readonly string Key77 = Decode("", "ýÀQí\u0088Ñ");
        private static readonly string Key78 = Decode("", "¼æa4\u00AD\u007F9s");
        private static readonly string Key79 = Decode("", "\u0099óýU-");
        private static readonly string Key80 = Decode("", "(Hý\u0080vB½");
        private static readonly string Key81 = Decode("", "QÆØÛry)\u001BI<%ù");
        private static readonly string Key82 = Decode("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-d~lzUDZX.<42*\u000C\u0018\u001F\u001FîæêîíËÙÆ", "î´ÀQ9À^E");
        private static readonly string Key83 = Decode("", "RÞ[Áîè{¾");
        private static readonly string Key84 = Decode("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$\u007FwkC^]U!%%3;\u0004\u0018\u0007\u001BâàâóóÐØÝ×¥¿¾º®\u0097", "ºÝ\u0090\u0093");
        private static readonly string Key85 = Decode("", "xæ\u0018´ÔK");
        private static readonly string Key86 = Decode("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.iaayPC_[S3)1/\u000B\u001D\u001C\u0012", "\u009Féë=\u00084#");
        private static readonly string Key87 = Decode("BK%!+'9\r\t\u0014\u000BQèâàþÑÀÞÔÒ°¨¶\u0096\u0080\u008A\u008A\u009A", "Ó·åÀÇ\u007FÜç`ÓÎE");
        private static readonly string Key88 = Decode("@E[#)!?\u000F\u000B\n\u0005SêäæüÓËÇÛ×°¯½½¼\u0092\u008C\u0090\u0091bitvkRHLO", "");
        private static readonly string Key89 = Decode("", "§\u009E[,?ê");
        private static readonly string Key90 = Decode("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%|vTB]\\R &$<:\u0007\u0019\0\u001AááýòðÑß", "");
        private static readonly string Key91 = Decode("R[UQ[7)=9\u0004\u001BA\u0018\u0012ðîáðÎÄÂÀØ¦§°¨¯\u0083\u0089\u0098\u0092mab", "K2©ú\u009CÙ");
        private static readonly string Key92 = Decode("", "´ h\u001CØõ\u009BÝ4");
        private static readonly string Key93 = Decode("", "\u001FGÒÀMÆ]Ù");
        private static readonly string Key94 = Decode("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0096oskfsSO_YK2,73\u000F\u000C\u001E\u0003\rêâðöÈËÄ", "\n\u001A\u009Dâ");
        private static readonly string Key95 = Decode("", "·\u00010\u0008Z");
        private static readonly string Key96 = Decode("", "ò«xIÑ2µ");
        private static readonly string Key97 = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒtywoEIZBU'%&91\u0002\u0002\u0006\u000Bêèþ", "");
        private static readonly string Key98 = Decode("", "l\u009Fx6¸*");
        private static readonly string Key99 = Decode("497?\u0005\u0015\u000B\u001B\u001Fæù¿ëòÇßÀÊ·¦¤²\u00AD", "ø\u0090Ùà1°");
        private static readonly string Key100 = Decode("", "f©²\u001E\u0012¯dIå");
        private static readonly string Key101 = Decode("\u0081\u008AeakgyMITK\u0011.$0>\u000C\u0006\u0004\u0012\röõàîÄÅÛ×Ú·", "Î±P!");
        private static readonly string Key102 = Decode("", "äS®óVH3È©\u001B3Â\u0089v3");
        private static readonly string Key103 = Decode("", "ö<Y]k\u009CäyT×L");
        private static readonly string Key104 = Decode("", "(DF5AËQíN!\u009B_wc«ÈG");
        private static readonly string Key105 = Decode("u~v|DZJX^!8|*\u0008\u0008\u0019\u0019\u0015íáåùíÁÈÀË\u00AD¹¥§©\u008C\u0082\u0097\u0095u", "");
        private static readonly string Key106 = Decode("^GY%/#=1\u0005\u0008\u0007Uðìããñ×ÉÝÕµ\u00AD¼µ¨\u0096\u0098\u009D\u008B`fke~VD^U", "1\u009E\u0004Zñ");
        private static readonly string Key107 = Decode("x}s{AYWW#\"={4\n\r\u0019\u0014\u0016áåà÷ËÇÕÄÑ«¤¼¬\u0084\u009A", ";1¼ÞÐ¤t±÷");
        private static readonly string Key108 = Decode("", "\u009C\u001FÃä^¥hxK");
        private static readonly string Key109 = Decode("ñúêðøÖÎÜÚ¥´àº¬\u0086\u0084\u0081\u008AowkghJOBWQ'. 2\u0014\u000C\u0004\u001F\u0011ðëûîÂÄÆÕÖ", "R»¬Æ");
        private static readonly string Key110 = Decode("\\A_'-=33\u0007\u000E\u0001WáòúúìÏËÈÕÚ¢¤µ", "Qã\nì\u0095*\u00038M/");
        private static readonly string Key111 = Decode("§¬\u0080\u008A\u0096\u0088ggsrm\u000BH\\O#$*51\r\u0008\u0019\u0014áÿçøõÙÏÂÈÓ£µ", "àöÈ79;\u001AÊ¶");
        private static readonly string Key112 = Decode("", "\u007F½ÄÙU\t\r`\u001Bö\u0012");
        private static readonly string Key113 = Decode("kPLVRL \"0?\u0012F\u0006\u0018\u000EáùæõÉÉÅÀÌ¬¤´\u00A0«\u0094\u008C\u0097\u008F`bxt{RE[N%!$", "Ù\u001F:çç-¯\u009Eê");
        private static readonly string Key114 = Decode("\u0083\u0088goue{KOVIo &28\u0014\u0019\u001B\u000Fáóë÷ýÀÁÝÑÑ\u00AD¾", "");
        private static readonly string Key115 = Decode("", "x³ö\u001B#71");
        private static readonly string Key116 = Decode("\u00A0¥»\u0083\u0089\u0081\u009Fljud0DE^U%-#", ")\u0092\u001FõÙò³wÅù");
        /// <summary>
        /// Public mutable static flag. Within this class it is read only when the override
        /// registers the Key08 default.
        /// </summary>
        public static bool __xx_xx_xxx_x_xx_xx_x_x_ = false;
    }
}
