/*
 * Holds a large set of user preferences on top of PreferencesBase. Each one is a typed property
 * that reads with Get<T> and writes with Set under a fixed string key, and every key is built by
 * Decode when the type initializes. Load supplies a default for each key through LoadValue or
 * LoadObject. It then fills a few in-memory caches from the stored values and copies several
 * values into static fields of Ixlerio.StaticEditorOptions. The setters for those same properties
 * write both the store and the static field, so the two stay in step after Load. One flag also
 * measures how long it stays on and records the result in seconds under Key11.
 */
namespace WelreLio.___xxxx____x___x___xx_x_
{
    using System;
    using WelreLio._xxxxxx__x_xxxxx__xxx__;
    using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
    using WelreLio._xxxxxx__xxxxxxxxx_x__;
    using WelreLio._xxxxxx__xxxxxxxxx_x__.__xxxx_xx_____xxxxxxxxx__;
    using WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx;
    using WelreLio.___xxxx____x___x___xx_x_.___xxxxx__x___x__xxxx;
    using WelreLio.___xxxx____x___x___xx_x_.__xxx___x__x____x__xxx_;

    /// <summary>
    /// Storage, change handling and persistence all come from PreferencesBase through Get, Set,
    /// LoadValue and LoadObject; this class only pairs keys with types and defaults. Until Load has
    /// run, the cached properties return their backing field defaults: false, or the enum value
    /// zero. The static editor options also hold whatever they held before Load.
    /// </summary>
    public class _x_xxx___x_x_xxx_xx_xx__: PreferencesBase
    {
        /// <summary>
        /// UTC moment at which the Key4 flag was last switched on. It lives only in memory, so
        /// after a restart it is null even when the stored flag is still true. Switching that flag
        /// off then records 0 rather than an elapsed time.
        /// </summary>
        private DateTime? startedAtUtc;
        /// <summary>
        /// Copies of the stored values for Key47, Key49, Key50, Key52, Key53, Key51 and Key37. The
        /// matching getters return these fields instead of calling Get. Each field is filled at the
        /// end of Load and updated by its setter. A value changed in the store without going
        /// through the setter is not seen by the getter until Load reads it again.
        /// </summary>
        private bool cachedFlagA;
        private ___xxx_xxxx____xxxxxx___ cachedEnumA;
        private _xx_xxx___xx__xxxxx__x_ cachedEnumB;
        private _x_xxx_xx__xx_x_x____x_ cachedEnumC;
        private Ixlerio._x___xx___xxx_x__xxx_ cachedEnumD;
        private _xx_xxx___xx__xxxxx__x_ cachedEnumE;
        private bool cachedFlagB;

        /// <summary>
        /// Passes the connection manager straight to PreferencesBase without touching any key.
        /// Defaults, caches and static editor options are set up only in Load.
        /// </summary>
        public _x_xxx___x_x_xxx_xx_xx__(IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Every key string is static readonly and is computed once by Decode while the type
        /// initializes, before any instance exists. So Load and every accessor see the final value,
        /// even for keys declared further down the class. Each property getter reads exactly one of
        /// these keys.
        /// </summary>
        private static readonly string Key1 = Decode("", "");

        private static readonly string Key2 = Decode("=&>\u0004\u000C\u0002\u0012\u0010æéà´ÏÇÛÓÎ·¢¨¼", "£ÁH\u009Fx\u0012êF;m");

        private static readonly string Key3 = Decode("hmCKQI''32-K\r\u0010\u000EèþîâøÈÊÁÍ£µ«´¨\u0086\u008E\u0085\u0090ori}h", "ÜÑa\u0008\u0088ù");

        private static readonly string Key4 = Decode("ïåìÏÃÒÙË¯¢ºõ\u008B\u009A\u0082\u0082\u0090hdz|", "ÒU+;»è\u0085Æ¹\u0012Ì¤#\n8");

        private static readonly string Key5 = Decode("", ",í/\u007FÝËË");

        private static readonly string Key6 = Decode("", "9waËÀ\n\u008BÚ§Euã");

        private static readonly string Key7 = Decode("íãêÍÁÌ×É\u00AD¤¼÷\u0084\u0088\u0088\u009C\u0090axwxRDFPO", "");

        /// <summary>
        /// Flag stored under Key4 whose setter also measures how long the flag was on. The setter
        /// branches three ways on the new value and on whether a start time is held in this
        /// instance.
        /// </summary>
        public bool _x_x___xx___xxx_xxx___x_
        {
            get
            {
                return Get<bool>(Key4);
            }
            set
            {
                // Switching on stamps the current UTC time. Setting true again while already on
                // replaces the stamp, so only the most recent on-period is measured.
                if (value)
                {
                    startedAtUtc = DateTime.UtcNow;
                }
                else if (startedAtUtc.HasValue)
                {
                    // Switching off after an on recorded by this instance. The elapsed time is
                    // truncated to whole seconds by the int cast: on at 10:00:00.0 and off at
                    // 10:01:30.7 gives 90.7 s, stored as 90 under Key11. Clearing the stamp
                    // afterwards makes a second false fall into the branch that stores 0.
                    TimeSpan elapsed = DateTime.UtcNow - startedAtUtc.Value;
                    Set(Key11, (int)elapsed.TotalSeconds);
                    startedAtUtc = null;
                }
                else
                {
                    // Switching off with no recorded start, such as false set twice or a flag
                    // already true when loaded from storage. The stored duration is reset to 0
                    // instead of being left at an older value.
                    Set(Key11, 0);
                }
                // In all three branches the flag itself is written last, after any change to
                // Key11.
                Set(Key4, value);
            }
        }

        /// <summary>
        /// Plain pass-through preference: the getter returns Get&lt;bool&gt;(Key6) and the setter
        /// stores the value under the same key with no side effect. Most properties below follow
        /// this shape, and only the key and value type change.
        /// </summary>
        public bool _xx_x___xx_xx___x_xx_x__ {
            get
            {
                return Get<bool>(Key6);
            }
            set
            {
                this.Set(Key6, value);
            }
        }

        public bool __x_x_xxxxx_x_x__x___ {
            get
            {
                return Get<bool>(Key5);
            }
            set
            {
                this.Set(Key5, value);
            }
        }

        public bool __x_x_x__xxxxx_xx____ {
            get
            {
                return Get<bool>(Key7);
            }
            set
            {
                this.Set(Key7, value);
            }
        }

        /// <summary>
        /// Its default in Load is not a constant but the public static flag declared at the end of
        /// the class, as it stands when Load runs.
        /// </summary>
        public bool __xxxxx_xxxxxxx_x___x_x_ {
            get
            {
                return Get<bool>(Key8);
            }
            set
            {
                this.Set(Key8, value);
            }
        }

        public bool ___x__xxx_x_x___xxx_xx {
            get
            {
                return Get<bool>(Key9);
            }
            set
            {
                this.Set(Key9, value);
            }
        }

        public bool _xxx_xxxx__xxxx__xxxxx_ {
            get
            {
                return Get<bool>(Key10);
            }
            set
            {
                this.Set(Key10, value);
            }
        }

        /// <summary>
        /// Read-only view of the duration in seconds written by the Key4 flag's setter. Load
        /// registers it with a default of 0. No public setter exists, so the seconds value changes
        /// only through that flag or through the store itself.
        /// </summary>
        public int __x_x____xxx__x__xxxx_x_ {
            get
            {
                return Get<int>(Key11);
            }
        }

        /// <summary>
        /// String preference read through Get&lt;string&gt;. Load registers string keys with
        /// LoadObject rather than LoadValue, and several of them with a null default.
        /// </summary>
        public string __xx____x__xx_xxx__x_x_ {
            get
            {
                return Get<string>(Key14);
            }
            set
            {
                this.Set(Key14, value);
            }
        }

        public string __xxx__x_x_x___xx__x___ {
            get
            {
                return Get<string>(Key13);
            }
            set
            {
                this.Set(Key13, value);
            }
        }

        public bool __x___xxxx___xxx___x__x {
            get
            {
                return Get<bool>(Key112);
            }
            set
            {
                this.Set(Key112, value);
            }
        }

        public bool _xx_xx____xx_xxx_x__x_x {
            get
            {
                return Get<bool>(Key111);
            }
            set
            {
                this.Set(Key111, value);
            }
        }

        public bool _x___xxxx_x__x_x_x____x {
            get
            {
                return Get<bool>(Key110);
            }
            set
            {
                this.Set(Key110, value);
            }
        }

        /// <summary>
        /// Float preference under Key104; Load gives it a default of 1.2f.
        /// </summary>
        public float __x___x_xx____x_xxx_xxx {
            get
            {
                return Get<float>(Key104);
            }
            set
            {
                this.Set(Key104, value);
            }
        }

        /// <summary>
        /// Ixlerio enum stored as the enum type itself under Key109, unlike the properties over
        /// Key72 and Key59, which read an int and cast it. Its default in Load is the literal 0,
        /// which C# converts implicitly to any enum type.
        /// </summary>
        public global::Ixlerio.__xxxxx__x___xxxx___x__x __x____x___xx__xxxx_x_x {
            get
            {
                return
Get<global::Ixlerio.__xxxxx__x___xxxx___x__x>(Key109);
            }
            set
            {
                this.Set(Key109, value);
            }
        }

        public bool _xx____x__xxx_________xx {
            get
            {
                return Get<bool>(Key105);
            }
            set
            {
                this.Set(Key105, value);
                // The value goes to the store first and then to a static field on
                // Ixlerio.StaticEditorOptions. Code that reads the static options therefore sees
                // the change without holding this instance. Load copies the stored Key105 value
                // into the same field, so the pair match from startup on.
                Ixlerio.StaticEditorOptions.__x__x__xxx__x___x_x__x = value;
            }
        }

        /// <summary>
        /// Undoes a character-wise XOR. With a key of at least four characters, the seed is the sum
        /// of its first four char codes, cast to char so it wraps modulo 65536. Each character at
        /// index i is XORed with (seed + 7*i) % 255. Because % binds tighter than ^, the mask is
        /// always between 0 and 254 and changes only the low eight bits. Key characters past the
        /// fourth have no effect. XOR is its own inverse, so the same call turns text into this
        /// form and back.
        /// </summary>
        private static string Decode(string encoded,
string key)
        {
            // A key shorter than four characters skips the transform, and the input string is
            // returned as given.
            if (key.Length < 4) return encoded;
            // Worked example with the key "abcd": 97+98+99+100 = 394. Character 0 is then XORed
            // with 394 % 255 = 139, character 1 with 401 % 255 = 146, and character 2 with 408 %
            // 255 = 153. The mask keeps stepping by 7 and drops back each time the sum passes a
            // multiple of 255.
            char seed = (char)(key[0] + key[1] +
key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The arithmetic runs in int and is cast back to char. Because the mask is below
                // 255, bits above the low byte are kept: a char 0x0141 XOR 139 still lies in the
                // 0x01xx range.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool ____x_x_____x__xx_xxxxx_ {
            get
            {
                return Get<bool>(Key106);
            }
            set
            {
                this.Set(Key106, value);
                // Mirrored into StaticEditorOptions like the Key105 property. Load does not copy
                // Key106 into this field, so until the setter is called the static value is not
                // taken from the store.
                Ixlerio.StaticEditorOptions._x_____xxx_x__xxx_x__x_ = value;
            }
        }

        public bool _x_xx__x_xxxx____xxx___ {
            get
            {
                return Get<bool>(Key107);
            }
            set
            {
                // Key107 is plain storage with no static mirror; Load defaults it to true.
                this.Set(Key107, value);
            }
        }

        public bool __x__x_____x____xx_xxx_x {
            get
            {
                return Get<bool>(Key108);
            }
            set
            {
                this.Set(Key108, value);
                // Store first, then the static option. Load later copies Key108 into the same
                // field.
                Ixlerio.StaticEditorOptions.__xx__xx__xx_____x_xx_ = value;
            }
        }

        public bool ___xxx__xxx__x_x____xx {
            get
            {
                return Get<bool>(Key100);
            }
            set
            {
                this.Set(Key100, value);
                // Kept in step with StaticEditorOptions both here and in Load, which assigns this
                // field from the Key100 property.
                Ixlerio.StaticEditorOptions._xx__xx_xxxxx_x_x_xx_ = value;
            }
        }

        public bool _x__xxx_x_xx_x___xxxx__x {
            get
            {
                return Get<bool>(Key113);
            }
            set
            {
                this.Set(Key113, value);
                // Mirrored setter for Key113; Load assigns the same static field from the stored
                // value.
                Ixlerio.StaticEditorOptions._x_xx_xxxxx_x____xxx_x = value;
            }
        }

        public bool __x_xxxx___x_x_x______x_ {
            get
            {
                return Get<bool>(Key114);
            }
            set
            {
                this.Set(Key114, value);
            }
        }

        public bool _xx_x_xxxx_x_x_x___xx___ {
            get
            {
                return Get<bool>(Key115);
            }
            set
            {
                this.Set(Key115, value);
            }
        }

        public string _____xx___x_xxx_x_x__x_ {
            get
            {
                return Get<string>(Key116);
            }
            set
            {
                this.Set(Key116, value);
            }
        }

        /// <summary>
        /// Value of a type from the imported namespace, stored as is under Key117. Load's default
        /// is a named static member of that same type.
        /// </summary>
        public global::WelreLio._xxxxxx__x_xxxxx__xxx__.
____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx _xxx____xxx___x__xx__xx {
            get
            {
                return
Get<global::WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx>(Key117);
            }
            set
            {
                this.Set(Key117, value);
            }
        }

        public bool __x_xx__x___x__xx_xxxxx {
            get
            {
                return Get<bool>(Key101);
            }
            set
            {
                this.Set(Key101, value);
            }
        }

        /// <summary>
        /// Stored under Key90 with the value's own type; Load's default is a named member of that
        /// type.
        /// </summary>
        public __xxx_xx_xxxxxx____xx__x __xx____x__xxx__xx______ {
            get
            {
                return
Get<__xxx_xx_xxxxxx____xx__x>(Key90);
            }
            set
            {
                this.Set(Key90, value);
            }
        }

        public bool _x_x_xxxx_xx__xx_xxx {
            get
            {
                return Get<bool>(Key102);
            }
            set
            {
                this.Set(Key102, value);
            }
        }

        public bool _xx___xxx_x______x_xx__x {
            get
            {
                return Get<bool>(Key103);
            }
            set
            {
                this.Set(Key103, value);
            }
        }

        public bool ___x_x_xx_x____xxxxxx_x_ {
            get
            {
                return Get<bool>(Key87);
            }
            set
            {
                this.Set(Key87, value);
            }
        }

        public bool __xxxxxxx__xx_xxx_____x {
            get
            {
                return Get<bool>(Key88);
            }
            set
            {
                this.Set(Key88, value);
            }
        }

        public bool _xxx_x__x_xx_xxxx___xx__ {
            get
            {
                return Get<bool>(Key89);
            }
            set
            {
                this.Set(Key89, value);
            }
        }

        public bool __x_____x_x______x_x_ {
            get
            {
                return Get<bool>(Key91);
            }
            set
            {
                this.Set(Key91, value);
            }
        }

        public bool _x_xx_xxxxx__xx_xx__x_x {
            get
            {
                return Get<bool>(Key92);
            }
            set
            {
                this.Set(Key92, value);
            }
        }

        public bool __xx_xx___xx____x__x_xxx {
            get
            {
                return Get<bool>(Key93);
            }
            set
            {
                this.Set(Key93, value);
            }
        }

        public bool _x__xxx_____xx_x__x {
            get
            {
                return Get<bool>(Key94);
            }
            set
            {
                this.Set(Key94, value);
            }
        }

        public bool ___x__xxx_xx_x_xx__x_ {
            get
            {
                return Get<bool>(Key95);
            }
            set
            {
                this.Set(Key95, value);
            }
        }

        public bool _x_xxxx_x__xxxxx_x_x_x__ {
            get
            {
                return Get<bool>(Key96);
            }
            set
            {
                this.Set(Key96, value);
                // Store and static option are written together; Load copies Key96, which defaults
                // to false, into the same field.
                Ixlerio.StaticEditorOptions._xx_xx_x___xxxx___x_x_x = value;
            }
        }

        public bool ______xx_xx___x_x__x__ {
            get
            {
                return Get<bool>(Key97);
            }
            set
            {
                this.Set(Key97, value);
                // Mirrored like the other editor options; Load sets the field from Key97, default
                // true.
                Ixlerio.StaticEditorOptions.__x____xxxxx__x__x_xx_x_ = value;
            }
        }

        public bool ___xxxx____x__x_xxxx_x {
            get
            {
                return Get<bool>(Key83);
            }
            set
            {
                this.Set(Key83, value);
            }
        }

        public bool __xx___xxxx__x__x___x_x {
            get
            {
                return Get<bool>(Key84);
            }
            set
            {
                this.Set(Key84, value);
            }
        }

        public bool _xxxx___xx_xx__x_x {
            get
            {
                return Get<bool>(Key85);
            }
            set
            {
                this.Set(Key85, value);
            }
        }

        public bool __xx__xx_xx__x_x___x__xx {
            get
            {
                return Get<bool>(Key86);
            }
            set
            {
                this.Set(Key86, value);
            }
        }

        public bool __xx_xxxxxx_xx_xx__x__x_ {
            get
            {
                return Get<bool>(Key98);
            }
            set
            {
                this.Set(Key98, value);
                // Key98 drives this static option both on every set and once in Load.
                Ixlerio.StaticEditorOptions.____xx__xx_x_xx_x_x___x_ = value;
            }
        }

        public bool __x_xxxx_xxx____x_xx__x_ {
            get
            {
                return Get<bool>(Key99);
            }
            set
            {
                this.Set(Key99, value);
                // Key99 is mirrored to StaticEditorOptions here and copied there again at the end
                // of Load.
                Ixlerio.StaticEditorOptions.__x_xxxxxx_xx__xx_xx_x_x = value;
            }
        }

        public float ___x_x_x___x___xxxxx____ {
            get
            {
                return Get<float>(Key64);
            }
            set
            {
                this.Set(Key64, value);
                // Float preference that is also a static editor option. Load defaults it to 1.6f
                // and pushes the stored value into the static field before any setter call.
                Ixlerio.StaticEditorOptions._xxxxxxxx__x_x___x_x_xxx = value;
            }
        }

        /// <summary>
        /// Integer preference under Key65 with a default of 80 in Load; no range is checked here,
        /// so any int is stored as given.
        /// </summary>
        public int _xxxx___xx_x_x___x___x_x {
            get
            {
                return Get<int>(Key65);
            }
            set
            {
                this.Set(Key65, value);
            }
        }

        /// <summary>
        /// Double preference under Key66. Load's default is the int literal 5, widened implicitly
        /// to 5.0.
        /// </summary>
        public double _xx_x__x_x__xx_xxxx___x {
            get
            {
                return Get<double>(Key66);
            }
            set
            {
                this.Set(Key66, value);
            }
        }

        public bool _x___xx___x__xx____xx__ {
            get
            {
                return Get<bool>(Key67);
            }
            set
            {
                this.Set(Key67, value);
            }
        }

        public bool __x_x_xx__xx___xx_x_xx {
            get
            {
                return Get<bool>(Key68);
            }
            set
            {
                this.Set(Key68, value);
            }
        }

        public bool _xxxxx_x_x_x___xxx_xxxx {
            get
            {
                return Get<bool>(Key69);
            }
            set
            {
                this.Set(Key69, value);
            }
        }

        public bool _x__x_xxxxxx_x___x_xxx_x {
            get
            {
                return Get<bool>(Key70);
            }
            set
            {
                this.Set(Key70, value);
            }
        }

        public bool ___xxx__x_xx____x_x____x {
            get
            {
                return Get<bool>(Key71);
            }
            set
            {
                this.Set(Key71, value);
            }
        }

        /// <summary>
        /// The getter reads the stored value as int and casts it to the enum, so a number matching
        /// no declared member still comes back, typed as the enum. The setter passes the enum value
        /// itself to Set. Load registers the default as the enum cast from 1.
        /// </summary>
        public global::Ixlerio._____x_xx___x_x_xx___xxx ___x_xx___x____xx_xxxx__ {
            get
            {
                return (global::Ixlerio._____x_xx___x_x_xx___xxx)
Get<int>(Key72);
            }
            set
            {
                this.Set(Key72, value);
            }
        }

        /// <summary>
        /// Integer preference under Key73, defaulting to 75 in Load; values are stored unchecked.
        /// </summary>
        public int _x_xx___x_xx____x_x___x_ {
            get
            {
                return Get<int>(Key73);
            }
            set
            {
                this.Set(Key73, value);
            }
        }

        public bool _xxxxxxxxx_____xx_____xx {
            get
            {
                return Get<bool>(Key74);
            }
            set
            {
                this.Set(Key74, value);
            }
        }

        public bool _xxxxxx_xx__xx_x___xxx {
            get
            {
                return Get<bool>(Key75);
            }
            set
            {
                this.Set(Key75, value);
            }
        }

        public bool _x_xxx_xxxxxxx__x_xx____ {
            get
            {
                return Get<bool>(Key76);
            }
            set
            {
                this.Set(Key76, value);
            }
        }

        public bool _xx_x___x_x_xxx______x_ {
            get
            {
                return Get<bool>(Key77);
            }
            set
            {
                this.Set(Key77, value);
            }
        }

        public bool _x_x_xxxx__xxxx__x_xxx {
            get
            {
                return Get<bool>(Key78);
            }
            set
            {
                this.Set(Key78, value);
            }
        }

        public string _x____xxx_x_xx_x__x_x__ {
            get
            {
                return Get<string>(Key79);
            }
            set
            {
                this.Set(Key79, value);
            }
        }

        public bool __xx_x___x_xx_xxx_xx___ {
            get
            {
                return Get<bool>(Key80);
            }
            set
            {
                this.Set(Key80, value);
            }
        }

        public bool _xx_x___xx___x______xxx {
            get
            {
                return Get<bool>(Key81);
            }
            set
            {
                this.Set(Key81, value);
                // One preference drives two separate static editor options. Both fields get the
                // same value, here and again in Load.
                Ixlerio.StaticEditorOptions.___x_xxx_xx__xxxx__x____ = value;
                Ixlerio.StaticEditorOptions._x__x_x__x_x_xx____x__x = value;
            }
        }

        public bool ____xx_xx__xx__x_x_x_xx {
            get
            {
                return Get<bool>(Key82);
            }
            set
            {
                this.Set(Key82, value);
                // Key82 mirrored into one static option; Load assigns the same field from the
                // stored value.
                Ixlerio.StaticEditorOptions.____x_xx__xxxxxxx_x___x_ = value;
            }
        }

        public bool _x____xx____xx_xxx___xx {
            get
            {
                return Get<bool>(Key31);
            }
            set
            {
                this.Set(Key31, value);
            }
        }

        public string ___x_xxx___xx_xxx___ {
            get
            {
                return Get<string>(Key63);
            }
            set
            {
                this.Set(Key63, value);
            }
        }

        public bool _x____xxx_x_____x__x_x_ {
            get
            {
                return Get<bool>(Key62);
            }
            set
            {
                this.Set(Key62, value);
            }
        }

        /// <summary>
        /// Another int-backed enum: the getter casts Get&lt;int&gt;(Key59), and Load registers the
        /// default as the plain int 2, so the type the store holds matches the getter's read.
        /// </summary>
        public __xxxx____xxxx_xx___x__x ______x_xxxx_xx_x_xx_xx_ {
            get
            {
                return (__xxxx____xxxx_xx___x__x)
Get<int>(Key59);
            }
            set
            {
                this.Set(Key59, value);
            }
        }

        public bool _x___xx_xxxx__xxx_x_x___ {
            get
            {
                return Get<bool>(Key57);
            }
            set
            {
                this.Set(Key57, value);
            }
        }

        public bool _xxxxxx___xxxx_x_x_x_xx_ {
            get
            {
                return Get<bool>(Key58);
            }
            set
            {
                this.Set(Key58, value);
            }
        }

        public bool _x_xxxx_x___xx_xx_xxxx {
            get
            {
                return Get<bool>(Key60);
            }
            set
            {
                this.Set(Key60, value);
            }
        }

        public string __x__xxx_xx____x_xx_xx_x {
            get
            {
                return Get<string>(Key61);
            }
            set
            {
                this.Set(Key61, value);
            }
        }

        public bool __x__xxxxx___xx__xxx_ {
            get
            {
                return Get<bool>(Key56);
            }
            set
            {
                this.Set(Key56, value);
                // Mirror of Key56 into StaticEditorOptions; Load copies it as well, with a default
                // of true.
                Ixlerio.StaticEditorOptions._xxxxx__xxxx_xx__xx__x_x = value;
            }
        }

        public bool __xxx_______xx_x__xx_x__ {
            get
            {
                return Get<bool>(Key34);
            }
            set
            {
                this.Set(Key34, value);
            }
        }

        public bool _x__xx__xxxx___x_x___ {
            get
            {
                return Get<bool>(Key35);
            }
            set
            {
                this.Set(Key35, value);
            }
        }

        public bool _x_x__xx__x___x__xxx___ {
            get
            {
                return Get<bool>(Key36);
            }
            set
            {
                this.Set(Key36, value);
            }
        }

        public bool __x__x_x_xxxx___xx_ {
            get
            {
                return Get<bool>(Key32);
            }
            set
            {
                this.Set(Key32, value);
            }
        }

        public bool ___xx_xxxxx___x_xx_x_x__ {
            get
            {
                return Get<bool>(Key3);
            }
            set
            {
                this.Set(Key3, value);
            }
        }

        public bool __x__x_xxxxxx___x_xx_x_ {
            get
            {
                return Get<bool>(Key25);
            }
            set
            {
                this.Set(Key25, value);
            }
        }

        /// <summary>
        /// Float under Key33, default 0.5f in Load.
        /// </summary>
        public float __xx_x__xx_x_xxx__x____ {
            get
            {
                return Get<float>(Key33);
            }
            set
            {
                this.Set(Key33, value);
            }
        }

        public float __xxx_xxxx_xx___xx_xxx__ {
            get
            {
                return Get<float>(Key40);
            }
            set
            {
                this.Set(Key40, value);
            }
        }

        /// <summary>
        /// Float under Key1. Load's default is the int literal 16, widened to 16f.
        /// </summary>
        public float _xx___x____x_____x_x__xx {
            get
            {
                return Get<float>(Key1);
            }
            set
            {
                this.Set(Key1, value);
            }
        }

        /// <summary>
        /// Double under Key2 with a default of 0.78 in Load.
        /// </summary>
        public double _x____xxxx__x_xxx____x_x {
            get
            {
                return Get<double>(Key2);
            }
            set
            {
                this.Set(Key2, value);
            }
        }

        /// <summary>
        /// Int under Key12, defaulted to 0 in Load next to the Key11 duration.
        /// </summary>
        public int ___xxx_xxx__x__xx_x_x_x {
            get
            {
                return Get<int>(Key12);
            }
            set
            {
                this.Set(Key12, value);
            }
        }

        public bool ____xx__x___xxxx__x__x {
            get
            {
                return Get<bool>(Key38);
            }
            set
            {
                this.Set(Key38, value);
            }
        }

        public bool _xx_____xx__xx_x___ {
            get
            {
                return Get<bool>(Key39);
            }
            set
            {
                this.Set(Key39, value);
            }
        }

        public bool _____x_x__x____x__x_x_x {
            get
            {
                return Get<bool>(Key41);
            }
            set
            {
                this.Set(Key41, value);
            }
        }

        public bool _xxx_xxx__x___x_x__x____ {
            get
            {
                return Get<bool>(Key42);
            }
            set
            {
                this.Set(Key42, value);
            }
        }

        public bool ____x_x_xxx__x__xx_xxx_ {
            get
            {
                return Get<bool>(Key43);
            }
            set
            {
                this.Set(Key43, value);
            }
        }

        public bool __x_x_x____xxx___x___x_ {
            get
            {
                return Get<bool>(Key44);
            }
            set
            {
                this.Set(Key44, value);
            }
        }

        public bool _xx_xx___x_xx__x_xx_xx_ {
            get
            {
                return Get<bool>(Key46);
            }
            set
            {
                this.Set(Key46, value);
            }
        }

        public bool _xxx_xx_xx_____x_x_ {
            // Returns cachedFlagA instead of calling Get. The value is current only after Load's
            // cache step or after a set through this property.
            get => cachedFlagA; 
            set
            {
                // Field and store are both written on every set. Because the field is assigned
                // before Set, the getter already returns the new value while Set runs.
                cachedFlagA = value;
                this.Set(Key47, value);
            }
        }

        public bool _xxxx__x_x_x_x__x_x_xx_ {
            get
            {
                return Get<bool>(Key48);
            }
            set
            {
                this.Set(Key48, value);
            }
        }

        public ___xxx_xxxx____xxxxxx___ _x_x_xxx_x__xxx_____xx {
            // Reads cachedEnumA, which Load fills from Key49 after that key's default is
            // registered.
            get => cachedEnumA;
            set
            {
                cachedEnumA = value;
                this.Set(Key49, value);
            }
        }

        public _xx_xxx___xx__xxxxx__x_ _xxx__xxx_x__x_xxxx_xxx {
            // Cache for Key50. It shares its enum type with the Key51 property below, but keys and
            // caches are separate, so the two values are independent.
            get => cachedEnumB;
            set
            {
                cachedEnumB = value;
                this.Set(Key50, value);
            }
        }

        public _x_xxx_xx__xx_x_x____x_ __x__x___xxxxxxx__xx____ {
            // Cached enum over Key52; Load's default is a named member of the enum, and the cache
            // is filled from the store right after.
            get => cachedEnumC;
            set
            {
                cachedEnumC = value;
                this.Set(Key52, value);
            }
        }

        public Ixlerio._x___xx___xxx_x__xxx_ __xx_x_x_x____xx_____x {
            // Cached Ixlerio enum over Key53 that also feeds a static editor option. Load's
            // default is 0, which converts implicitly to the enum.
            get => cachedEnumD;
            set
            {
                cachedEnumD = value;
                this.Set(Key53, value);
                // Cache, store and static option all receive the value. Load sets the same static
                // field from this property's getter, so it reads cachedEnumD, which is filled a
                // few lines earlier.
                Ixlerio.StaticEditorOptions._xxx__xx_x___xx_xx_xx_x_ = value;
            }
        }

        public _xx_xxx___xx__xxxxx__x_ ____xx____x__x_x_x___x_x
        {
            // Cached getter over Key51; it returns the field default until Load has filled
            // cachedEnumE.
            get => cachedEnumE;
            set
            {
                cachedEnumE = value;
                this.Set(Key51, value);
            }
        }

        public bool _xxx_x_x_xxx_xxx__xxx___ {
            get
            {
                return Get<bool>(Key54);
            }
            set
            {
                this.Set(Key54, value);
            }
        }

        /// <summary>
        /// Int under Key55, defaulting to 0.
        /// </summary>
        public int _xx__xxx_xxxxxx_xx__x_xx {
            get
            {
                return Get<int>(Key55);
            }
            set
            {
                this.Set(Key55, value);
            }
        }

        public bool ___xxxxx__xxx_xx__xxxxx_ {
            get
            {
                return Get<bool>(Key30);
            }
            set
            {
                this.Set(Key30, value);
            }
        }

        public bool __xx_x_x_xxx_xxx_xx {
            // Cached getter for Key37, which Load defaults to false before filling cachedFlagB.
            get => cachedFlagB;
            set
            {
                cachedFlagB = value;
                this.Set(Key37, value);
            }
        }

        public string ___x__xxx_x_xxxx________ {
            get
            {
                return Get<string>(Key26);
            }
            set
            {
                this.Set(Key26, value);
                // String option mirrored into StaticEditorOptions. Load's default comes from
                // DefaultLanguage on a class in the imported namespaces, and Load copies the
                // stored value into the same field.
                Ixlerio.StaticEditorOptions.__xxxxxx_xx__x___xxx_ = value;
            }
        }

        /// <summary>
        /// Load's default for this string is the first entry of Ixlerio.SpellChecker.Dictionaries.
        /// </summary>
        public string _x__xx__xxxxx_xxxxx_x_xx {
            get
            {
                return Get<string>(Key27);
            }
            set
            {
                this.Set(Key27, value);
            }
        }

        public string _x__x_x_x___x_xxx__x__x {
            get
            {
                return Get<string>(Key15);
            }
            set
            {
                this.Set(Key15, value);
            }
        }

        public string _x__xxxx___x_x__x_x_xxxx {
            get
            {
                return Get<string>(Key16);
            }
            set
            {
                this.Set(Key16, value);
            }
        }

        public bool _xxxx_x____x__x__xx_x_x_ {
            get
            {
                return Get<bool>(Key17);
            }
            set
            {
                this.Set(Key17, value);
            }
        }

        public string __x__x_x___x__xxxxxxxx__ {
            get
            {
                return Get<string>(Key18);
            }
            set
            {
                this.Set(Key18, value);
            }
        }

        public string _xx____xx_xxx_x_x______ {
            get
            {
                return Get<string>(Key19);
            }
            set
            {
                this.Set(Key19, value);
            }
        }

        public bool _x____x___xxx__x___x__xx {
            get
            {
                return Get<bool>(Key20);
            }
            set
            {
                this.Set(Key20, value);
            }
        }

        public string __xx_x_x__xx____xx_x__x_ {
            get
            {
                return Get<string>(Key21);
            }
            set
            {
                this.Set(Key21, value);
            }
        }

        public string _xxx__xxx____xxxx_x_xx_ {
            get
            {
                return Get<string>(Key22);
            }
            set
            {
                this.Set(Key22, value);
            }
        }

        public bool ________xx____xx____x_ {
            get
            {
                return Get<bool>(Key23);
            }
            set
            {
                this.Set(Key23, value);
            }
        }

        public string _x______xx_xx___x____x_x {
            get
            {
                return Get<string>(Key24);
            }
            set
            {
                this.Set(Key24, value);
            }
        }

        /// <summary>
        /// Registers a default for every key, then derives the in-memory state from the results.
        /// The LoadValue and LoadObject calls do not depend on one another, so their order among
        /// themselves is free. The two trailing blocks read keys through Get and property getters,
        /// and they must stay after every key they read has been registered.
        /// </summary>
        protected override void Load()
        {
            // LoadValue is used for value types (bool, int, float, double and enums) and
            // LoadObject for strings. The second argument is the default this class supplies for
            // the key.
            LoadValue<bool>(Key32, true);
            LoadValue<bool>(Key3, false);
            LoadValue<int>(Key55, 0);
            LoadValue<float>(Key33, 0.5f);
            LoadValue<float>(Key1, 16);
            LoadValue<double>(Key2, 0.78);
            LoadValue<bool>(Key34, false);
            LoadValue<bool>(Key35, true);
            LoadValue<bool>(Key36, true);
            LoadValue<bool>(Key25, true);
            LoadValue<bool>(Key7, true);
            // Default taken from the public static flag at the end of the class, read at the
            // moment Load runs. Setting that flag before Load changes this default; later changes
            // do not reach a default that has already been loaded, unless Load runs again.
            LoadValue<bool>(Key8, __xxx__xx_x__xxxxx_x_xxx);
            LoadValue<bool>(Key9, true);
            LoadValue<bool>(Key10, true);
            LoadValue<bool>(Key38, true);
            LoadValue<bool>(Key39, true);
            LoadValue<float>(Key40, 0);
            LoadValue<bool>(Key41, false);
            LoadValue<bool>(Key42, true);
            LoadValue<bool>(Key43, false);
            LoadValue<bool>(Key44, true);
            LoadValue<bool>(Key45, true);
            LoadValue<bool>(Key46, true);
            LoadValue<bool>(Key47, true);
            LoadValue<bool>(Key48, false);
            LoadValue<_x_xxx_xx__xx_x_x____x_>(Key52,
_x_xxx_xx__xx_x_x____x_._xx____xxxx_x_xxx___xx_);
            // Literal 0 is the only int constant C# converts implicitly to an enum type, so this
            // default is the enum's zero value.
            LoadValue<Ixlerio._x___xx___xxx_x__xxx_>(Key53, 0);
            LoadValue<___xxx_xxxx____xxxxxx___>(Key49,
___xxx_xxxx____xxxxxx___._x_xxx______x__xxxxx_xx);
            LoadValue<_xx_xxx___xx__xxxxx__x_>(Key50,
_xx_xxx___xx__xxxxx__x_.__xxx___xxxx_xx___x_);
            LoadValue<_xx_xxx___xx__xxxxx__x_>(Key51,
_xx_xxx___xx__xxxxx__x_._xxx_xxx__xxxxx______x);
            LoadValue<bool>(Key54, true);
            LoadValue<bool>(Key30, true);
            LoadValue<bool>(Key37, false);
            // String default supplied by a class from the imported namespaces rather than a
            // literal.
            LoadObject<string>(Key26,
_x___x_xx____xxx_x_xxx__.DefaultLanguage);
            // Indexing [0] requires the dictionary collection to hold at least one entry when Load
            // runs.
            LoadObject<string>(Key27,
Ixlerio.SpellChecker.Dictionaries[0]);
            LoadValue<ThoughtOrder>(Key29,
ThoughtOrder.__xxx___x__xx_x_xx__xxx_);
            LoadValue<bool>(Key56, true);
            LoadValue<bool>(Key57, false);
            LoadValue<bool>(Key58, true);
            LoadValue<int>(Key59, 2);
            LoadValue<bool>(Key60, false);
            // Defaults can themselves be Decode results. This one has a key of at least four
            // characters, so it passes through the XOR transform.
            LoadObject<string>(Key61,
Decode("GPµ¢£´\u0091", "õÇ@\u008B\u0093&/É\u000BB¼ã"));
            LoadValue<bool>(Key62, true);
            // Null is an allowed default for string keys registered through LoadObject; several
            // keys below use it too.
            LoadObject<string>(Key63, null);
            LoadValue<bool>(Key31, true);
            LoadValue<__xxx_xx_xxxxxx____xx__x>(Key90,
__xxx_xx_xxxxxx____xx__x._x___x_x___xx_xx___xxxx_);
            LoadValue<float>(Key104, 1.2f);
            LoadValue<float>(Key64, 1.6f);
            LoadValue<int>(Key65, 80);
            LoadValue<double>(Key66, 5);
            LoadValue<bool>(Key67, true);
            LoadValue<bool>(Key68, true);
            LoadValue<bool>(Key69, false);
            LoadValue<bool>(Key70, false);
            LoadValue<bool>(Key71, false);
            // Registered through the enum type with the value 1 cast to it, while the property
            // getter reads the key back as int and casts.
            LoadValue<Ixlerio._____x_xx___x_x_xx___xxx>(Key72,
(Ixlerio._____x_xx___x_x_xx___xxx)1);
            LoadValue<int>(Key73, 75);
            LoadValue<bool>(Key74, false);
            LoadValue<bool>(Key75, false);
            LoadValue<bool>(Key76, true);
            LoadValue<bool>(Key77, false);
            LoadValue<bool>(Key78, false);
            // Default is the name of the first page size in Ixlerio.Styling.PageSizes.All, so that
            // collection needs at least one entry when Load runs.
            LoadObject<string>(Key79,
Ixlerio.Styling.PageSizes.All[0].Name);
            LoadValue<bool>(Key80, false);
            // Enum default given as the literal 0, converted implicitly like Key53 above.
            LoadValue<Ixlerio.__xxxxx__x___xxxx___x__x>(Key109,
0);
            LoadValue<bool>(Key81, true);
            LoadValue<bool>(Key105, false);
            LoadValue<bool>(Key106, true);
            LoadValue<bool>(Key107, true);
            LoadValue<bool>(Key82, true);
            LoadValue<bool>(Key108, true);
            LoadValue<bool>(Key102, true);
            LoadValue<bool>(Key103, true);
            LoadValue<bool>(Key87, true);
            LoadValue<bool>(Key88, false);
            LoadValue<bool>(Key89, true);
            LoadValue<bool>(Key91, true);
            LoadValue<bool>(Key92, true);
            LoadValue<bool>(Key93, true);
            LoadValue<bool>(Key94, true);
            LoadValue<bool>(Key95, false);
            LoadValue<bool>(Key96, false);
            LoadValue<bool>(Key97, true);
            LoadValue<bool>(Key83, true);
            LoadValue<bool>(Key84, true);
            LoadValue<bool>(Key85, false);
            LoadValue<bool>(Key86, false);
            LoadValue<bool>(Key98, true);
            LoadValue<bool>(Key99, true);
            LoadValue<bool>(Key100, true);
            LoadValue<bool>(Key101, true);
            LoadValue<bool>(Key110, true);
            LoadValue<bool>(Key111, true); 
            LoadValue<bool>(Key112, false);
            LoadValue<bool>(Key113, true);
            LoadValue<bool>(Key114, false);
            LoadValue<bool>(Key115, true);
            LoadObject<string>(Key116, null);
            // Default is a named static member of the same type the Key117 property reads and
            // writes.
            LoadValue<
                global::WelreLio._xxxxxx__x_xxxxx__xxx__.
            ____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx>(Key117,
global::WelreLio._xxxxxx__x_xxxxx__xxx__.
            ____xx_xxxxx__x__xx_.____xx_xxx_x_xx__xx_xx
                .____xx_xxxxx_____x____xxxx__xx_x____xx_xxxxx___xx
            );
            LoadObject<string>(Key14,
Decode("GPµ¢£´\u0091", "")
);
            LoadValue<int>(Key12, 0);
            // Starting value of the on-duration in seconds that the Key4 setter overwrites.
            LoadValue<int>(Key11, 0);
            LoadObject<string>(Key13,
Decode("sdavoH]", ""));
            // Default for the timed flag. Load never touches startedAtUtc, so a flag stored as
            // true comes back without a start time.
            LoadValue<bool>(Key4, false);
            LoadValue<bool>(Key5, true);
            LoadValue<bool>(Key6, true);
            // Run of string keys with null defaults, interleaved with bool flags that default to
            // false.
            LoadObject<string>(Key15, null);
            LoadObject<string>(Key16, null);
            LoadValue<bool>(Key17, false);
            LoadObject<string>(Key18, null);
            LoadObject<string>(Key19, null);
            LoadValue<bool>(Key20, false);
            LoadObject<string>(Key21, null);
            LoadObject<string>(Key22, null);
            LoadValue<bool>(Key23, false);
            LoadObject<string>(Key24, null);

            // Caches are filled only after every LoadValue above has registered its key, so each
            // Get here returns the stored value or the default just supplied. Moving a line above
            // its LoadValue would cache a value from before registration.
            cachedFlagA = Get<bool>(Key47);
            cachedEnumA = Get<___xxx_xxxx____xxxxxx___>(Key49);
            cachedEnumB = Get<_xx_xxx___xx__xxxxx__x_>(Key50);
            cachedEnumE = Get<_xx_xxx___xx__xxxxx__x_>(Key51);
            cachedFlagB = Get<bool>(Key37);
            cachedEnumC = Get<_x_xxx_xx__xx_x_x____x_>(Key52);
            cachedEnumD = Get<global::Ixlerio._x___xx___xxx_x__xxx_>(Key53);

            // Pushes the loaded values into the static editor options once, matching what each
            // mirrored setter does on later changes. The right-hand getters go through Get, except
            // the last, which reads cachedEnumD filled just above.
            Ixlerio.StaticEditorOptions._xxxxxxxx__x_x___x_x_xxx = ___x_x_x___x___xxxxx____;
            Ixlerio.StaticEditorOptions.___x_xxx_xx__xxxx__x____ = _xx_x___xx___x______xxx;
            // The same Key81 value goes to both static fields that its setter updates.
            Ixlerio.StaticEditorOptions._x__x_x__x_x_xx____x__x = _xx_x___xx___x______xxx;
            Ixlerio.StaticEditorOptions.____x_xx__xxxxxxx_x___x_ = ____xx_xx__xx__x_x_x_xx;
            Ixlerio.StaticEditorOptions.__xx__xx__xx_____x_xx_ = __x__x_____x____xx_xxx_x;
            Ixlerio.StaticEditorOptions.____xx__xx_x_xx_x_x___x_ = __xx_xxxxxx_xx_xx__x__x_;
            Ixlerio.StaticEditorOptions.__x_xxxxxx_xx__xx_xx_x_x = __x_xxxx_xxx____x_xx__x_;
            Ixlerio.StaticEditorOptions._xxxxx__xxxx_xx__xx__x_x = __x__xxxxx___xx__xxx_;
            // Fixed to true here and not tied to any preference in this class.
            Ixlerio.StaticEditorOptions.___x___x___x_xxx_xx_x_x_ = true;
            Ixlerio.StaticEditorOptions._x_xx_xxxxx_x____xxx_x = _x__xxx_x_xx_x___xxxx__x;
            // Fixed to false, likewise independent of the stored preferences.
            Ixlerio.StaticEditorOptions._x_x__x_x_xxxxx__xx__x_x = false;
            Ixlerio.StaticEditorOptions._xx__xx_xxxxx_x_x_xx_ = ___xxx__xxx__x_x____xx;
            Ixlerio.StaticEditorOptions._xx_xx_x___xxxx___x_x_x = _x_xxxx_x__xxxxx_x_x_x__;
            Ixlerio.StaticEditorOptions.__x____xxxxx__x__x_xx_x_ = ______xx_xx___x_x__x__;
            Ixlerio.StaticEditorOptions.__x__x__xxx__x___x_x__x = _xx____x__xxx_________xx;
            Ixlerio.StaticEditorOptions.__xxxxxx_xx__x___xxx_ = ___x__xxx_x_xxxx________;
            Ixlerio.StaticEditorOptions._xxx__xx_x___xx_xx_xx_x_ = __xx_x_x_x____xx_____x;
        }

        /// <summary>
        /// Keys declared below Load are set in the same static initialization pass as those above
        /// it. Textual order matters only between static initializers that read one another, and
        /// these only call Decode.
        /// </summary>
        private static readonly string Key8 =
Decode("ÔÌ³¦¸»¾\u0092\u0084\u009B\u0095-npjtKBP^", "\u000BÓûÚß&{\u008F\u001AÉ×\u0018|Øðö\u0006");

        private static readonly string Key9 =
Decode("", "1#£ùÈ");

        private static readonly string Key10 =
Decode("", "B\u0006j´²»Ô«zlG");

        /// <summary>
        /// Key11 is written by the Key4 flag's setter as well as given a default of 0 in Load.
        /// </summary>
        private static readonly string Key11 =
Decode("ÏÅÌ¯£²¹«\u008F\u0082\u009AÕokblmSC@R/,#2=\n\u0002\u0017\t", "'Âßä\u008E\"Û\u001D");

        private static readonly string Key12 =
Decode("\\4;>0\u0003\u0006\u001A\u001C\u0013í¤âû÷ÃÀÕÍ§»£¾±\u008B", "f\\\u001B_÷\u0019XÔ²a\u009B\u009E'8");

        private static readonly string Key13 =
Decode("ÙÏ¶¡½¸\u0083\u009D\u0099\u0098\u0090(`}uCY@A[7?:5\u000F", "Ý6QSâ9x");

        private static readonly string Key14 =
Decode("\u0082\u008BdnjdxJHWJn%;;8\u000F\u000F\u0015\u001A\u0016èìæòÇÚÆÒÌ¶¥¼´", "ýàæ-*Px");

        private static readonly string Key15 =
Decode("\u009B\u0080\u009Cgm}ssGNA\u001754+'>\u0011\u000B\u0018\u0016\u001BçùõÿËÛÕÔÊª¾ª", "/\\\u0006Z%Íí\u0087");

        private static readonly string Key16 =
Decode("", "÷fÍ4+");

        private static readonly string Key17 =
Decode("¿¤¸\u0082\u008E\u0080\u009Cokje3QXWI2(6,", "NÆ\u00891|\u000FÀÈ");

        private static readonly string Key18 =
Decode("ôù÷ÿÅÕËÛß¦¹ÿ¨\u00AD\u0089\u0095\u008D\u009Agnc}lU", "¿)í\u00ADV/Ö´ü\u008B±Ùr?");

        private static readonly string Key19 =
Decode("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008E×ÜÚÄºº¾ª«", "¨u¹{¹\u0087´^");

        private static readonly string Key20 =
Decode("N7)5?\u0013\r\u0001\u0015\u0018÷¥âëÏß×ÔÉ·¢´¶«\u008F\u008E\u0095\u008Fje\u007FjzWX]I'-", "#US[&¤¡\u0094»\u0092Êñ");

        private static readonly string Key21 =
Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u008EtblbWZUEP$!6", "Ú°×Gå\u0010ìEµ");

        private static readonly string Key22 =
Decode("W\\PZ&846<\u0003\u001EZ\u000BðæèîîÄßÀÍ®º«", "¤1È\u0088Z]C{«\u0099ÂùÔ.ú´");

        private static readonly string Key23 =
Decode("", "ýÓö\u009C\u0089Íã\nß");

        private static readonly string Key24 =
Decode("", "\u0010Ñ\u0098È@");

        private static readonly string Key25 =
Decode("SXT^Z4(:8\u0007\u001A^\u0014\u001FæäöîÄÐÛ×Î¦¢¦´\u0081\u0097\u009D", "");

        private static readonly string Key26 =
Decode("kPLVRL \"0?\u0012F\u0006\u0018\táíóúÅËÏÛÛ¶«¶½", "Õ^\u0015Ñ³");

        private static readonly string Key27 =
Decode("", "rôÅ£h");

        /// <summary>
        /// Value of type ThoughtOrder stored as is under Key29. Load's default is a named member of
        /// that type, and the getter spells out the full namespace path.
        /// </summary>
        public _xxxxxx__x_xxxxx__xxx__.
____xx_xxxxx__x__xx_.ThoughtOrder
            _x_x___xxx_x_x_x____xx__
        {
            get
            {
                return Get
                    <_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
                    .ThoughtOrder>(Key29);
            }
            set
            {
                this.Set(Key29, value);
            }
        }

        /// <summary>
        /// Protected, unlike the other keys, so derived classes can reach it. It is built with
        /// Decode in the same way.
        /// </summary>
        protected static readonly string _xxxx_xxxx_x_____xx_xx =
Decode("\u0094m}ud{AEGU3f,>8\u0007\0\u0001\tåëâüòÄ", "ø\u0014ñûÖ´Çt\u009FZÐxJ¾\u009C");

        private static readonly string Key29 =
Decode("", "\u0001(¯ß³ºz\u009D<*¬?");

        private static readonly string Key30 =
Decode("", "");

        private static readonly string Key31 =
Decode("¬¦¤²\u00AD\u0080\u0088\u009A\u008Em{>dvJ[DU3,,9(\n\u001F", "Õ\u0012r×y¿EÐð4.Ê&*ÙÁ");

        private static readonly string Key32 =
Decode("", "çKH\\ô\r\u00903ðx=À");

        private static readonly string Key33 =
Decode("\u0085\u008EamwkEIMPOm+?12\u0007\u0019\u001D\u0014ìúàòûÁ", "Tæ\u008C.\u0088Þ");

        private static readonly string Key34 =
Decode("AJZ (&>\u000C\n\u0015\u0004PöäüíÀÜÛ×Þ¬¦··\u0094\u0094\u008F\u0086\u0090mxf", "Äécâ¥(3I¯.«ß");

        private static readonly string Key35 =
Decode("w|pzFXTV\\#>z+\u0010\u000C\u0006\u001E\u001BòãýûÕÜÎÕÕ", "\u0090\u0014êw\u000B@¡");

        private static readonly string Key36 =
Decode("âëÅÁËÇÙ\u00AD©´«ñ\u0095\u0085\u009B\u008CneuqyONUO+&>3?\u0011\t\u0007\u0013ìíæøñÍØÆ", "Ô7\u0090õx+`");

        private static readonly string Key37 =
Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0089jfg{\u007FGI_\\.:.5)\r\u001D\u0017\rèèûòô×", "´ýA²\u0089¾ßeL¿\u0088");

        private static readonly string Key38 =
Decode("\\A_'-=33\u0007\u000E\u0001WãòüãùÇÆØÖÔµ", "");

        private static readonly string Key39 =
Decode("", "`Lå/q¦\u0015ì>");

        private static readonly string Key40 =
Decode("", "Ö+êi»ì\u0004]u\u0083Ø");

        private static readonly string Key41 =
Decode("ÙÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ\u0093jxviHFK_^%?=+", "vá^òÅù8");

        private static readonly string Key42 =
Decode("¡ªº\u0080\u0088\u0086\u009Emitk1GY@Z!!=20\u0011\u000F\u001C\u000FïüæøùÍÈÓÍ¯µ", "áeÞ«Ä\u0016ïY÷[!÷\u0089ûk");

        private static readonly string Key43 =
Decode("õþöüÄÚÊØÞ¡¸ü¼\u0096\u0082\u0080\u0081\u008FmevpCFZZN", "");

        private static readonly string Key44 =
Decode("", "");

        private static readonly string Key45 =
Decode("", "}8OHÝ\u0014");

        private static readonly string Key46 =
Decode("enFLTJZ(.1(L\u001A\u0018\u0018\töåñöÈÆÈÅ", "p\u001Dy\u000ErÜ");

        private static readonly string Key47 =
Decode("\u000Cñï÷ýíÃÃ×Þ±ç£¿±\u0092\u0098\u0096\u0082vzxvzJ[@", "3pwaY\u001F8´.%");

        private static readonly string Key48 =
Decode("", "");

        private static readonly string Key49 =
Decode("", "");

        private static readonly string Key50 =
Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×uihfoAXWW4&:<3\r", "½F(\u0080¨");

        private static readonly string Key51 =
Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õwkvq|ICDI':59*\u0004\u0018\u001A\u0015ï", "ÒK&jd*S}");

        private static readonly string Key52 =
Decode("w|pzFXTV\\#>z5\r\u001D\u0015\u0004\u0013àâçóÎÆÊÒÉ¬¤§¾\u0088\u0093\u0080\u0094\u0091ax", "Ç%vëí¾9Õí");

        private static readonly string Key53 =
Decode("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u0092\u0094ide|rDFXVT5$:5\r\u001D\u0015\u0004", "b°Ê¿L\u0088ÍË\u0098t");

        private static readonly string Key54 =
Decode("", "px>¦\u0010");

        private static readonly string Key55 =
Decode("", "\u0082.0íÍL\u001FÁ");

        private static readonly string Key56 =
Decode("QZJPX6.<:\u0005\u0014@\u0007\u0019óæðûúÓßØ", "³\u0084\nÞ\rE\u001Aq\rf+o");

        private static readonly string Key57 =
Decode("QZJPX6.<:\u0005\u0014@\u0005\u001DðþôïöÒÅÛÎ¶¯¿¥³\u0084\u0098\u0087\u0093ln", "GÎØ2p");

        private static readonly string Key58 =
Decode("", "¥¹Ñ\u0099Ä\u009CËè");

        private static readonly string Key59 =
Decode("", "ñÌä\u00ADs_¸ÅêÔ¾");

        private static readonly string Key60 =
Decode("\0\u0005\u001BãéáÿÏËÊÅ\u0093±¸·º\u0095\u0094\u009A\u009A\u0091`jf|FH\\X]7", "Ø K\u008AÈx(# :\u00ADÂB.&");

        private static readonly string Key61 =
Decode("tyw\u007FEUK[_&9\u007F;*\u0015\u0019\u001B\u0016æèäòøÊÞÞÛµ", "²àÆ©m2\u0011¸\u0019k");

        private static readonly string Key62 =
Decode("\\A_'-=33\u0007\u000E\u0001WóïáâìÇÌÅÐÊ«¯ºº\u008B\u0085\u0083", "ækßùP.~ü\u0091");

        private static readonly string Key63 =
Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×emiwhH__V6\"(<0\u0006\u000C\u001E\u0014\u001BãÿàúÐÎÕÃ", "©ä¤yü?");

        private static readonly string Key64 =
Decode("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0096oskfyNE[QL/71", "¡ºæa3¤ò");

        private static readonly string Key65 =
Decode("\u0084\u0089fltjzHNQHl'?#;\u0016\r\u0007\u000EàëçûøÊßÔÖ®³½¼¦\u0086", "ñ¦Z\u0002\u0002d\\à");

        private static readonly string Key66 =
Decode("", "M\u008A6?÷hã!î");

        private static readonly string Key67 =
Decode("V_Q]';59=\0\u001F]\u0014îüêåøÜÛÝË´³¦º©\u0084\u0082\u0085\u008Cisbpo", "=öq\u0080j");

        private static readonly string Key68 =
Decode("ûàüÆÂÜÐÒ\u00A0¯¢ö±\u0089\u0099\u0091\u0088frawmRY\\T7.8#2\u0004\u000E\u0016\u0016ò", "");

        private static readonly string Key69 =
Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùôàïÉßÀ×«§»¤¿\u008B\u0088\u009E\u009Fl}yxpV", "kÏÛ\u0003>");

        private static readonly string Key70 =
Decode("diGOUE[+/6)O\u0006\0\u0002\u0018÷îêéÏÕÚÂÙ¡¾¹·ª\u0081\u0085\u0080\u008Eqfb", "");

        private static readonly string Key71 =
Decode("bkEAKGY-)4+q\u0008\u0002\0\u001Eñìèçñ×ØÕÕ³«ª¡µ\u008D\u009F\u0097\u0089`oj", "¹¹«òu\u0095E>");

        private static readonly string Key72 =
Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u009D\u0095vlcrfUCAN''=;<\u0010", "\u0001.vù\u0094K");

        private static readonly string Key73 =
Decode("", "\u00ADécÜKÉ\u009BDµoÌ~6 ");

        private static readonly string Key74 =
Decode("\nóíéóïÁÅÑÜ³é\u00A0º¨\u0086\u0099\u0094\u0080ph|alBMTVJ+/1)\u0004\u0006\u001F\u0003\u001B÷", "");

        private static readonly string Key75 =
Decode("[@\\&\"<02\0\u000F\u0002V\u0011éùñèÇÑÀØÌ±¯¼´\u0097\u008D\u009D\u0082\u0089jo|wLGA[\\6 ", "\u008A|HÛ\n\\Ö\u001EmúvU");

        private static readonly string Key76 =
Decode("", "");

        private static readonly string Key77 =
Decode("M6.4<\u0012\u0002\0\u0016\u0019ð¤ÿ÷ëÃÞÑÃ²¦¢£³\u0090\u0080\u0087\u0093va\u007FbyMXG[#$*9;\u0007\u0004\u001C\råéúæ", "þÔà\u0088îHú]j");

        private static readonly string Key78 =
Decode("", "Q\tR\u001C\u0081íÆ«OnòÁ]\u0013");

        private static readonly string Key79 =
Decode("", "sßªb$@Q\u0096%w");

        private static readonly string Key80 =
Decode("", "");

        private static readonly string Key81 =
Decode("\u0082\u008BdnjdxJHWJn& <1\u0002\u001E\u0014\u001B\nôþûé", "ÆÕñdÙô°Ù\u001F\u0080Õ·");

        private static readonly string Key82 =
Decode("ÿäøÂÎÀÜ®¤«¦ò\u0081\u0086\u0098\u0096kd{goLX", "ðÁÌ\u008Cã\u0082²(");

        private static readonly string Key83 =
Decode("·¼°º\u0086\u0098\u0094\u0096cb};rL^TKV(.8.\u0006\u000C\u0004\u001E\nééüôÄÐßÙÏ°", "´\t\u008C}\\yo");

        private static readonly string Key84 =
Decode("I2\"(0.\u0006\u0004\u0012\u001D\u000C¨ãûïÇÚÙÙÝ©¹·¿\u008D\u0089\u008D\u0093\u0091jbvbQG]B", "Ò64û$\u0090#");

        private static readonly string Key85 =
Decode("ÛÀÜ¦¢¼°²\u0080\u008F\u0082ÖnhzpoJDRTJ\"(5/\u0016\u0008\u0013\u001F\u0013àâçéÎÆÊÎÍ«¹¦", "r\u0087xáñ\u0085\u0006&êõ");

        private static readonly string Key86 =
Decode("U^V\\$:*8>\u0001\u0018\\\u0017ïóëæõÍÉÝÍÛ£¡½µ\u0089\u009A\u0091\u0099\u009AkhzoKF^DQ+)+*\u000E\u001A\u001B", "½Aq´qJ");

        private static readonly string Key87 =
Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u009A\u0094wobqqEAA_'=9#2\0", "ÑJ?E\u0081Ê)ð²");

        private static readonly string Key88 =
Decode("µ±¥¶¼¬¨¤¢³¸\u0081S-", "Óóá\u0094¶¯N¦Þ");

        private static readonly string Key89 =
Decode("\\A_'-=33\u0007\u000E\u0001WîèúðïÏÃßÓÌ£¡±¸\u0096\u0088\u0094\u009D\u009FehzoVLHC", "\u000F/ã3&zØÐ1");

        private static readonly string Key90 =
Decode("", "^ä©Gô:Å¿ËÊðÙå§å\u00988ÚµsÎú\u0004¤êhÉ");

        private static readonly string Key91 =
Decode("\u000Cñï÷ýíÃÃ×Þ±ç¾¸ª\u0080\u009F\u009A\u0094aees{DXG[\" \"33\u0010\u0018", "e°¦¿");

        private static readonly string Key92 =
Decode("\u0008\rãëñéÇÇÓÒÍë¢¼®\u0084\u009B\u0086\u0098\u009Eiyw\u007FLI_FX ';7\u000B\u0014", "_ü©r.g\u009By¹ó\u0012");

        private static readonly string Key93 =
Decode("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.iaayPC_[S3)19\u0003\n\u001B\u001B\u0017ëçà", "\u0093©-Hà");

        private static readonly string Key94 =
Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2MEE]L/#77\u0017\r\u0015\u0002\u0010éåýñÄÌÂÓÓ°¢½·\u0093", "G0sã&ò\u008C");

        private static readonly string Key95 =
Decode("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&ayiAX]I%)/!(\u0002\t\u0019\u0015\u001AèùçôÌÊÜÞÝ®", "Tü²¦QâZÿ3úÇè");

        private static readonly string Key96 =
Decode("\u001F\u0004\u0018âîàüÎÄËÆ\u0092\u00AD¥¥½¬\u0089\u0098\u0080\u0097jdtzmGDZW+';$", "O3Â*¾\u0016Ã");

        private static readonly string Key97 =
Decode("6?1=\u0007\u001B\u0015\u0019\u001Dàÿ½ôÎÜÊÅÈª¯·«\u008C\u008E\u0080\u0090\u0092kepkAN@YU-!\"", "t¿PÁ^æ^");

        private static readonly string Key98 =
Decode("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u008Cvnd|NSY\\X,=06;\t\u001F\u0004\u0013ãç", "S\u0089bi\u009C÷");

        private static readonly string Key99 =
Decode("w|pzFXTV\\#>z+\u0010\u000C\u0006\u0012\u0010ñãáêÉÉÁÞØ¥¯·«", "zk¹g\u0080\u000FñKü\u00A0¦~o²\u0080b");

        private static readonly string Key100 =
Decode("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&|{|V_CL/3+&", "óÀø\r\u0006ÞÛ");

        private static readonly string Key101 =
Decode("tyw\u007FEUK[_&9\u007F*:\u0008\u000C\u0019\u0012ìîüþðÎß", "EEQ%N\u0081\u0016\u009D£É¹\u0017Þ");

        private static readonly string Key102 =
Decode("\u0007\u000CàêöèÄÆÌÓÎê£»½\u0085\u0089\u0081\u0081\u0099wxkjTBCA]$9", "");

        private static readonly string Key103 =
Decode("N7)5?\u0013\r\u0001\u0015\u0018÷¥úðÄÂÀÚÈ¦¹¢¡¬\u0092\u0088\u0099\u008FbmbowCC@B2 >0", "S]Ö¶êKÒäð");

        private static readonly string Key104 =
Decode("", "Wû\u009FÝ#Eh");

        private static readonly string Key105 =
Decode("\u0018\u001D\u0013\u001Báù÷÷ÃÂÝ\u009BÉ°¯¤¶»\u0083\u009F\u0087\u0098lxt~pTD@Z. 3$*\u0004\u000B", "×ù§î\u0019¹La¦:0©");

        private static readonly string Key106 =
Decode("\u0084\u0089fltjzHNQHl:88)\t\u0005\u001D\u0011õéýñøÐÛÝÉµ·¹¼²\u0087\u0085\u0086", "\u0005\u00E5ÌíÙÍ½ÁÂØ±");

        private static readonly string Key107 =
Decode("", "òÐl6ì\u0015.Ö[u");

        private static readonly string Key108 =
Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087ÕkcvpsOJ\\O. >2-\n\u0002\u001B\u0015÷íý", "~(Ú-ã\u0098>\u0004^7");

        private static readonly string Key109 =
Decode("êÓÍÉÓÏ¡¥±¼\u0093É\u0080\u009A\u0088ax~xYH[A", "¤gæ§Jù\u0001\u009FU$\r¼M\u0082");

        private static readonly string Key110 =
Decode("\u008Cvnt|RB@VY0d>(:\u0008\u001D\u0006\u0014òìâã÷ÀßÜÔ\u00A0«»¿«\u0081\u009F\u009A\u0096togb~HBQR", "íÇ\u008A¼1ò");

        private static readonly string Key111 =
Decode("chDNJDX*(7*N\u0006\u001B\u0001\u0013óæðáòÃÉÝÚ", "¶5#\u0004^\u0012£7");

        private static readonly string Key112 =
Decode("\u0096\u009F\u0091\u009Dfxtv|C^\u001A_-<2;;\u0006\0\u001A\u0019êåîîôÉÂÈÜ³·¢°¤", "ÛøÀ-¡û%\u0097Ùä");

        private static readonly string Key113 =
Decode("\u000E÷éõÿÓÍÁÕØ·å·´\u0081\u008E\u0082\u0094\u0092`{zvNB@@Q!/#*:\u0005\u0002\u0013\u0015ëýùøð", "Qg¯\u0016Ø÷6w\u009C");

        private static readonly string Key114 =
Decode("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&fxnAYFU))% ,\u000C\u0004\u0014\0\u000Bôì÷ïÁÁÙÛÚ±¤¼¯\u0086\u0080\u009B", "Ïi\u0087ùR");

        private static readonly string Key115 =
Decode("`e{CIA_/+*%s\u000C\u0002\u0016\u001Cðõçãý×ÏÓÙÜ\u00AD¡½µ\u0089\u009A", "\u001F¶Öc¦®)¡7i1ñÓ\u0081");

        private static readonly string Key116 =
Decode("", "");

        private static readonly string Key117 =
Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§ñþóÊÈÖÖ", "±|\u009AswßNQþ\u0016«¡öüü");

        /// <summary>
        /// Public mutable static that Load reads as the default for Key8. Being static, it is
        /// shared by every instance, and it must be set before Load runs to affect that default.
        /// </summary>
        public static bool __xxx__xx_x__xxxxx_x_xxx = false;
    }
}
