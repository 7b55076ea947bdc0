/*
 * Provides typed properties over values kept by key through the base class: each getter reads with
 * __xx__x_x___xxx_____x_xx<T>(key) and each setter writes with ______xxxxxx_xx___xxx___(key,
 * value). Every key name is a static string built once at type initialization by the XOR routine
 * Decode. The override _____x_x__xxx____x_xxxxx runs three steps in order: it pairs each key with
 * an initial value, then loads the few in-memory cached fields from the stored values, then copies
 * selected values into static members of Ixlerio.___x_xxx__x__x_xx_x___x. The setters of those
 * mirrored properties write to the same static members on each change, so both stay aligned. One
 * flag property also times how long it stayed true and stores the whole seconds under Key11.
 */
using System;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    /// <summary>
    /// Keys Key01 to Key117 and the cached fields below are private, so all access from outside
    /// goes through these properties; a new setting needs a key field, a property, and an initial
    /// value in the override.
    /// </summary>
    public class ___x___x_x__xxxxx_xxxx : _xx_x___x_x____x_x_xx_xx
    {
        /// <summary>
        /// Holds the UTC moment the Key04 flag was last set true; null when no timing is running.
        /// It lives only in this instance, so it is never restored from the stored values.
        /// </summary>
        private DateTime? _activeSinceUtc;
        private bool _cachedToggle;
        private ____x__xxxxx_x_xxx_x__ _cachedSelection;
        private _x_x_x__xx_xx_x___x _cachedPrimaryStyle;
        private __xxx_x__x_xx_xxxxx_xxx_ _cachedChoice;
        /// <summary>
        /// In-memory copy of the Key53 value; its setter also pushes the value into a static member
        /// of Ixlerio.___x_xxx__x__x_xx_x___x.
        /// </summary>
        private Ixlerio.___xxxx_x_________x__ _cachedGlobalOption;
        private _x_x_x__xx_xx_x___x _cachedSecondaryStyle;
        private bool _cachedSwitch;

        public bool ___xxx_x_xx_xx_xx__x____
        {
            // Reads the stored flag, not _activeSinceUtc, so a new instance can report true while
            // no start time is held in memory.
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key04); }
            set
            {
                // Setting true always restarts timing, so two true sets in a row measure only from
                // the second one.
                if (value)
                {
                    // Records the start moment in UTC, so local clock shifts do not change the
                    // measured span.
                    _activeSinceUtc = DateTime.UtcNow;
                }
                else
                {
                    // A false set only produces a real duration when a true set on this same
                    // instance came before it.
                    if (_activeSinceUtc != null)
                    {
                        // Elapsed time from the recorded start to now; for example, a false set
                        // 90.7 seconds after the true set gives a TotalSeconds of 90.7.
                        TimeSpan timeSpan = DateTime.UtcNow - _activeSinceUtc.Value;
                        // The int cast truncates toward zero, so 90.7 seconds is stored as 90 and
                        // anything under one second as 0.
                        ______xxxxxx_xx___xxx___(Key11, (int)timeSpan.TotalSeconds);
                        // Clearing the start makes a second false set in a row fall into the
                        // branch below and overwrite the stored duration with 0.
                        _activeSinceUtc = null;
                    }
                    else
                    {
                        // With no recorded start, the duration is reset to 0 rather than left at
                        // its previous value.
                        ______xxxxxx_xx___xxx___(Key11, 0);
                    }
                }
                // The flag itself is written after the duration, so Key11 already matches by the
                // time Key04 changes.
                ______xxxxxx_xx___xxx___(Key04, value);
            }
        }

        
        /// <summary>
        /// Pass-through flag under Key06; the override gives it the initial value true.
        /// </summary>
        public bool __x___xxxxx_xxxxx_x__xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key06); }
            set { ______xxxxxx_xx___xxx___(Key06, value); }
        }

        
        /// <summary>
        /// Pass-through flag under Key05; the override gives it the initial value true.
        /// </summary>
        public bool _xxx_xx____x_x__xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key05); }
            set { ______xxxxxx_xx___xxx___(Key05, value); }
        }

        /// <summary>
        /// Builds a string by XOR-ing each character of text with a mask taken from seed. The base
        /// value is the sum of the first four seed characters, cast to char so it wraps modulo
        /// 65536, and the seed must have at least four characters or the indexing throws
        /// IndexOutOfRangeException. Each character i is XOR-ed with (base + 7·i) % 255, because %
        /// binds tighter than ^, so masks range from 0 to 254. Example: seed characters summing to
        /// 300 give masks 45, 52, 59 for i = 0, 1, 2. Running it twice with the same seed returns
        /// the input.
        /// </summary>
        static string Decode(string text, string seed)
        {
            // Only the first four seed characters count; any further seed characters are ignored.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask depends only on the base value and the position, not on earlier
                // characters, so each character can be changed on its own.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Pass-through flag under Key07; initial value true.
        /// </summary>
        public bool _x_xxxx_x_xx__x_x___xxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key07); }
            set { ______xxxxxx_xx___xxx___(Key07, value); }
        }

        
        /// <summary>
        /// Flag under Key08 whose initial value is taken from the static field
        /// _x_xxx_xx___xx_x__xx_x at the moment the override runs.
        /// </summary>
        public bool _xxxxx_x_____xx__x___xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key08); }
            set { ______xxxxxx_xx___xxx___(Key08, value); }
        }

        
        /// <summary>
        /// Pass-through flag under Key09; initial value true.
        /// </summary>
        public bool __x_xx__x___x_x___x_xx__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key09); }
            set { ______xxxxxx_xx___xxx___(Key09, value); }
        }

        
        /// <summary>
        /// Pass-through flag under Key10; initial value true.
        /// </summary>
        public bool _xxxxx______xx_x_xxx_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key10); }
            set { ______xxxxxx_xx___xxx___(Key10, value); }
        }

        
        /// <summary>
        /// Read-only view of the Key11 duration written by the Key04 setter; it starts at 0 and has
        /// no setter, so only that flag can change it.
        /// </summary>
        public int ____x_xxx_x_xx__xx_x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<int>(Key11); }
        }

        
        /// <summary>
        /// String stored under Key14; its initial value is produced by Decode in the override.
        /// </summary>
        public string _____xx_xxxx____xxxx_x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key14); }
            set { ______xxxxxx_xx___xxx___(Key14, value); }
        }

        
        /// <summary>
        /// String stored under Key13; its initial value is produced by Decode in the override.
        /// </summary>
        public string _xx_x___x_xxx__x__xxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key13); }
            set { ______xxxxxx_xx___xxx___(Key13, value); }
        }

        
        /// <summary>
        /// Pass-through flag under Key112; initial value false.
        /// </summary>
        public bool _xx_xx_xxxxxx_x_x_x_____
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key112); }
            set { ______xxxxxx_xx___xxx___(Key112, value); }
        }

        
        public bool _xx__x_xxx_x_x___x_x_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key111); }
            set { ______xxxxxx_xx___xxx___(Key111, value); }
        }

        
        public bool ____xxx_x_x_x__x_x__x___
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key110); }
            set { ______xxxxxx_xx___xxx___(Key110, value); }
        }

        
        /// <summary>
        /// Float under Key104; initial value 1.2.
        /// </summary>
        public float _x___xxxxx_x__x_x_x_____
        {
            get { return this.__xx__x_x___xxx_____x_xx<float>(Key104); }
            set { ______xxxxxx_xx___xxx___(Key104, value); }
        }

        
        /// <summary>
        /// Value of type Ixlerio.___x_x__xxxx_xx_____xx_ under Key109; it starts as the default of
        /// that type.
        /// </summary>
        public Ixlerio.___x_x__xxxx_xx_____xx_ _____x_x_x_xx___x_xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<Ixlerio.___x_x__xxxx_xx_____xx_>(Key109); }
            set { ______xxxxxx_xx___xxx___(Key109, value); }
        }

        /// <summary>
        /// Flag under Key105 (initial false) whose setter also copies the value to a static member,
        /// so code reading that member sees changes at once without reading the store.
        /// </summary>
        public bool _xx_x_____x_xx_x_x__x___
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key105); }
            set
            {
                // The store is written before the static member, so the two differ only between
                // these two lines.
                ______xxxxxx_xx___xxx___(Key105, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._xx____x____xx_x____x_ = value;
            }
        }

        
        /// <summary>
        /// Flag under Key106, initial value true; its setter mirrors changes to
        /// _x_x_x_x_xxx_x_x_x_xxx_x.
        /// </summary>
        public bool ______x_xxx_xxx__xx_x_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key106); }
            set
            {
                ______xxxxxx_xx___xxx___(Key106, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._x_x_x_x_xxx_x_x_x_xxx_x = value;
            }
        }

        
        public bool _____x__xxx_x__xxx___xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key107); }
            set { ______xxxxxx_xx___xxx___(Key107, value); }
        }
        /// <summary>
        /// Flag under Key108, initial true, mirrored to _x_xxxx_xx____xx__xxx_xx both here and at
        /// the end of the override.
        /// </summary>
        public bool _xxxx_xxx_xxxx_xxx_____x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key108); }
            set
            {
                ______xxxxxx_xx___xxx___(Key108, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._x_xxxx_xx____xx__xxx_xx = value;
            }
        }

        
        /// <summary>
        /// Flag under Key100, initial true, mirrored to ____xx_x___x_x___x__xxx_ here and at the
        /// end of the override.
        /// </summary>
        public bool _xx_x__x_xx_x_xx_____xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key100); }
            set
            {
                ______xxxxxx_xx___xxx___(Key100, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x.____xx_x___x_x___x__xxx_ = value;
            }
        }

        
        /// <summary>
        /// Flag under Key113, initial true, mirrored to _xxxx_x__x_x_x__xx_x here and at the end of
        /// the override.
        /// </summary>
        public bool __x____xx_x_xxx__xxxxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key113); }
            set
            {
                ______xxxxxx_xx___xxx___(Key113, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._xxxx_x__x_x_x__xx_x = value;
            }
        }
        public bool _x___x____xxxx__x_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key114); }
            set { ______xxxxxx_xx___xxx___(Key114, value); }
        }

        
        public bool _xx____x___x_x_xxxx_xxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key115); }
            set { ______xxxxxx_xx___xxx___(Key115, value); }
        }

        
        /// <summary>
        /// String under Key116; it starts as null, so callers must handle a null result until it is
        /// set.
        /// </summary>
        public string _x___x_xx__x_x_xx___x_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key116); }
            set { ______xxxxxx_xx___xxx___(Key116, value); }
        }

        
        /// <summary>
        /// Value under Key117 whose initial value is the Large member of its enum type.
        /// </summary>
        public WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__ ___x___x_x_xxx_x_xxxxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__>(Key117); }
            set { ______xxxxxx_xx___xxx___(Key117, value); }
        }

        
        public bool ____x__xxxxxx___x__x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key101); }
            set { ______xxxxxx_xx___xxx___(Key101, value); }
        }

        
        /// <summary>
        /// Value of type ____xxx_x___x___x_x_x_x_ under Key90, starting at its
        /// _xx__xxxx_x_______xxxxxx member.
        /// </summary>
        public ____xxx_x___x___x_x_x_x_ _xxx_x_xxxxx_xxx__x_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<____xxx_x___x___x_x_x_x_>(Key90); }
            set { ______xxxxxx_xx___xxx___(Key90, value); }
        }

        
        public bool __x_xxxxxxxx_x__x__xxx__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key102); }
            set { ______xxxxxx_xx___xxx___(Key102, value); }
        }

        
        public bool __x_xx____x__x_xxx__xxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key103); }
            set { ______xxxxxx_xx___xxx___(Key103, value); }
        }

        
        public bool __x_xx_x__x__________xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key87); }
            set { ______xxxxxx_xx___xxx___(Key87, value); }
        }
        public bool __xx_xxxxxxx_x__x_xx_x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key88); }
            set { ______xxxxxx_xx___xxx___(Key88, value); }
        }

        
        public bool _x__x__x_xx_xxx_xxxx__xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key89); }
            set { ______xxxxxx_xx___xxx___(Key89, value); }
        }

        
        public bool _x____x___xx__xx__xx____
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key91); }
            set { ______xxxxxx_xx___xxx___(Key91, value); }
        }

        
        public bool __x_xx_xx__x____x__x__x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key92); }
            set { ______xxxxxx_xx___xxx___(Key92, value); }
        }

        
        public bool ______x_x_x__xxx_xx_xxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key93); }
            set { ______xxxxxx_xx___xxx___(Key93, value); }
        }

        
        public bool __xxxx_xx_x_xx__x___x_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key94); }
            set { ______xxxxxx_xx___xxx___(Key94, value); }
        }

        
        public bool _x_xxx__x_xxx_xxx__x___x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key95); }
            set { ______xxxxxx_xx___xxx___(Key95, value); }
        }

        
        /// <summary>
        /// Flag under Key96, initial false, mirrored to _xxxx_x_x__x_xx_xx_x_xx_ here and at the
        /// end of the override.
        /// </summary>
        public bool __xx____x_xxxx__xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key96); }
            set
            {
                ______xxxxxx_xx___xxx___(Key96, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._xxxx_x_x__x_xx_xx_x_xx_ = value;
            }
        }

        
        /// <summary>
        /// Flag under Key97, initial true, mirrored to __x___xx_xx_xx_xx_x___x here and at the end
        /// of the override.
        /// </summary>
        public bool __xxx_x____xxx___x_xxx_x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key97); }
            set
            {
                ______xxxxxx_xx___xxx___(Key97, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x.__x___xx_xx_xx_xx_x___x = value;
            }
        }

        
        public bool __xxx__xx_x_xx_x_x__xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key83); }
            set { ______xxxxxx_xx___xxx___(Key83, value); }
        }

        
        public bool _xxxx_x____xxx_x____x__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key84); }
            set { ______xxxxxx_xx___xxx___(Key84, value); }
        }

        
        public bool ___x______x_x_x____x_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key85); }
            set { ______xxxxxx_xx___xxx___(Key85, value); }
        }

        
        public bool _x__xxx_xxxx____xxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key86); }
            set { ______xxxxxx_xx___xxx___(Key86, value); }
        }

        
        /// <summary>
        /// Flag under Key98, initial true, mirrored to __xx___xx_x__xxx_xx___.
        /// </summary>
        public bool ___xxx___x_xx_____xx___
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key98); }
            set
            {
                ______xxxxxx_xx___xxx___(Key98, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x.__xx___xx_x__xxx_xx___ = value;
            }
        }

        
        /// <summary>
        /// Flag under Key99, initial true, mirrored to _x_xx________xx__xx___xx.
        /// </summary>
        public bool _x______x_x_x_xx___x_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key99); }
            set
            {
                ______xxxxxx_xx___xxx___(Key99, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._x_xx________xx__xx___xx = value;
            }
        }

        
        /// <summary>
        /// Float under Key64, initial 1.6, and the only non-bool value besides the Key26 string
        /// that is mirrored into a static member by its setter.
        /// </summary>
        public float _xx______xx__xxx_x_x
        {
            get { return this.__xx__x_x___xxx_____x_xx<float>(Key64); }
            set
            {
                ______xxxxxx_xx___xxx___(Key64, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x.___x__xx_x_____xxx___xx_ = value;
            }
        }

        
        /// <summary>
        /// Int under Key65; initial value 80.
        /// </summary>
        public int _x__x_xx__x__xxxx_x_x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<int>(Key65); }
            set { ______xxxxxx_xx___xxx___(Key65, value); }
        }

        
        /// <summary>
        /// Double under Key66; initial value 5.
        /// </summary>
        public double _x_x____x____x_xxx_x___x
        {
            get { return this.__xx__x_x___xxx_____x_xx<double>(Key66); }
            set { ______xxxxxx_xx___xxx___(Key66, value); }
        }

        
        public bool _xxx_xx____xx__xxx___x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key67); }
            set
            {
                ______xxxxxx_xx___xxx___(Key67, value);
            }
        }

        
        public bool _x__xx__xxxx_x___x_xx_xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key68); }
            set
            {
                ______xxxxxx_xx___xxx___(Key68, value);
            }
        }

        
        public bool _x___xx__xxxxxxx_x__x__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key69); }
            set { ______xxxxxx_xx___xxx___(Key69, value); }
        }

        
        public bool _x___x_x_x__x____x___xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key70); }
            set { ______xxxxxx_xx___xxx___(Key70, value); }
        }

        
        public bool ______x_xxx__xxxx_x__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key71); }
            set { ______xxxxxx_xx___xxx___(Key71, value); }
        }

        
        /// <summary>
        /// The initial value is written as the enum itself, while the getter reads the stored value
        /// as int and casts it back, so the store must return the enum's underlying number for this
        /// key.
        /// </summary>
        public Ixlerio._x______xx__x____x_xx_ _x____xxx____xx__x___x_ { 
            get { return (Ixlerio._x______xx__x____x_xx_)this.__xx__x_x___xxx_____x_xx<int>(Key72); }
            set { ______xxxxxx_xx___xxx___(Key72, value); }
        }

        
        /// <summary>
        /// Int under Key73; initial value 75.
        /// </summary>
        public int _x_xx__xxxxxx_x_x_x__x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<int>(Key73); }
            set { ______xxxxxx_xx___xxx___(Key73, value); }
        }

        
        public bool _x_x_x_x_xx_xxx_x_xxxx_x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key74); }
            set { ______xxxxxx_xx___xxx___(Key74, value); }
        }

        
        public bool ______x___x_x_xxxx_xxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key75); }
            set { ______xxxxxx_xx___xxx___(Key75, value); }
        }

        
        public bool __xx__________xxx__x_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key76); }
            set { ______xxxxxx_xx___xxx___(Key76, value); }
        }

        
        public bool __xx_xxxx_xxxxxxxxxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key77); }
            set { ______xxxxxx_xx___xxx___(Key77, value); }
        }

        
        public bool __xxxxxxxx_xxxx_x__xx_xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key78); }
            set { ______xxxxxx_xx___xxx___(Key78, value); }
        }

        
        /// <summary>
        /// String under Key79, whose initial value is read from the first element of a collection
        /// on Ixlerio.____x_x_xxxxxx___x_x._xx_x_xxxxxx_x_x_____xxx, so that collection must
        /// already hold an element when the override runs.
        /// </summary>
        public string _x__xx___x_____xx_xx___x
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key79); }
            set { ______xxxxxx_xx___xxx___(Key79, value); }
        }

        
        public bool __x_xxxxxx_x_xxxx_xx__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key80); }
            set { ______xxxxxx_xx___xxx___(Key80, value); }
        }

        
        /// <summary>
        /// Flag under Key81, initial true, whose setter copies the value to two static members;
        /// both receive the same value here and again at the end of the override.
        /// </summary>
        public bool _xxxxxx___xx__x__xx___
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key81); }
            set
            {
                ______xxxxxx_xx___xxx___(Key81, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._____xxxx_xx____x_xx___x = value;
                Ixlerio.___x_xxx__x__x_xx_x___x.__x___x__x__xx_x__xx___ = value;
            }
        }

        
        /// <summary>
        /// Flag under Key82, initial true, mirrored to _xxx_x_xx__xx____x_x___.
        /// </summary>
        public bool ____xx__x___xxxxxxxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key82); }
            set
            {
                ______xxxxxx_xx___xxx___(Key82, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._xxx_x_xx__xx____x_x___ = value;
            }
        }

        
        public bool _xx___x__xxxxx___x__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key31); }
            set { ______xxxxxx_xx___xxx___(Key31, value); }
        }

        
        /// <summary>
        /// String under Key63; starts as null.
        /// </summary>
        public string __xxxxxx_xx___x__xx___xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key63); }
            set { ______xxxxxx_xx___xxx___(Key63, value); }
        }

        
        public bool ___xx_xxx_x_xxx________x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key62); }
            set { ______xxxxxx_xx___xxx___(Key62, value); }
        }

        
        /// <summary>
        /// Enum property stored as an int: the getter reads an int and casts it, and the override
        /// writes the plain number 2 as the initial value, so that number maps to whichever member
        /// of _x___xx___x__xxxx_xx___x has value 2.
        /// </summary>
        public _x___xx___x__xxxx_xx___x ________xxxx____xx___x
        {
            get { return (_x___xx___x__xxxx_xx___x)this.__xx__x_x___xxx_____x_xx<int>(Key59); }
            set { ______xxxxxx_xx___xxx___(Key59, value); }
        }

        
        public bool _x_xx____xxx_xxx_xxxxxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key57); }
            set { ______xxxxxx_xx___xxx___(Key57, value); }
        }

        
        public bool ___x__xxx_x_____xxxxxx__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key58); }
            set { ______xxxxxx_xx___xxx___(Key58, value); }
        }

        
        public bool _x_xx_xx_xxxx_x_x_xx_x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key60); }
            set { ______xxxxxx_xx___xxx___(Key60, value); }
        }

        
        /// <summary>
        /// String under Key61; its initial value is produced by Decode in the override.
        /// </summary>
        public string __x____xxx_____xx_xx_x_x
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key61); }
            set { ______xxxxxx_xx___xxx___(Key61, value); }
        }

        
        /// <summary>
        /// Flag under Key56, initial true, mirrored to _xx____xxxxxx__xxxx_x_x.
        /// </summary>
        public bool __xx__xxx_xx_______xx_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key56); }
            set
            {
                ______xxxxxx_xx___xxx___(Key56, value);
                //update Global
                Ixlerio.___x_xxx__x__x_xx_x___x._xx____xxxxxx__xxxx_x_x = value;
            }
        }

        
        public bool _xx______x_x__x__x_x__xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key34); }
            set { ______xxxxxx_xx___xxx___(Key34, value); }
        }

        
        public bool _x___x_xxx_x_xx__xxxx_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key35); }
            set { ______xxxxxx_xx___xxx___(Key35, value); }
        }

        
        public bool _xxxxxx_x___x_xxx_xx__xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key36); }
            set { ______xxxxxx_xx___xxx___(Key36, value); }
        }

        
        public bool _x__x___xxx___x___x_xx__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key32); }
            set { ______xxxxxx_xx___xxx___(Key32, value); }
        }

        
        public bool ___xxx_xx__x_xxxx_x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key03); }
            set { ______xxxxxx_xx___xxx___(Key03, value); }
        }

        
        public bool __xx__x_____xxxxx_xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key25); }
            set { ______xxxxxx_xx___xxx___(Key25, value); }
        }

        
        /// <summary>
        /// Float under Key33; initial value 0.5.
        /// </summary>
        public float ___xxxxxx____x___xx_x__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<float>(Key33); }
            set { ______xxxxxx_xx___xxx___(Key33, value); }
        }

        
        /// <summary>
        /// Float under Key40; initial value 0.
        /// </summary>
        public float _xx_x_x_x___x_x__xxx_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<float>(Key40); }
            set { ______xxxxxx_xx___xxx___(Key40, value); }
        }

        
        /// <summary>
        /// Float under Key01; initial value 16.
        /// </summary>
        public float __xxx_xx_x_x___x_xxxx___
        {
            get { return this.__xx__x_x___xxx_____x_xx<float>(Key01); }
            set { ______xxxxxx_xx___xxx___(Key01, value); }
        }

        
        /// <summary>
        /// Double under Key02; initial value 0.78.
        /// </summary>
        public double ___xxx_x_x___xx_x_x_xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<double>(Key02); }
            set { ______xxxxxx_xx___xxx___(Key02, value); }
        }

        
        /// <summary>
        /// Int under Key12; initial value 0.
        /// </summary>
        public int __xxxxx_xx_xx_xx_xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<int>(Key12); }
            set { ______xxxxxx_xx___xxx___(Key12, value); }
        }

        
        public bool _xx____xxx_xxxxxx_xxxx__
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key38); }
            set { ______xxxxxx_xx___xxx___(Key38, value); }
        }

        
        public bool ____x____xx___xxx___x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key39); }
            set { ______xxxxxx_xx___xxx___(Key39, value); }
        }

        
        public bool _x__x__x_x_x__x_xx____x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key41); }
            set { ______xxxxxx_xx___xxx___(Key41, value); }
        }

        
        public bool ___x____xxx_xx_xx___x__x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key42); }
            set { ______xxxxxx_xx___xxx___(Key42, value); }
        }

        
        public bool __x_x_xx__x_xx_xxx___x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key43); }
            set { ______xxxxxx_xx___xxx___(Key43, value); }
        }

        
        public bool __x__x_xx_xx__xx__x__xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key44); }
            set { ______xxxxxx_xx___xxx___(Key44, value); }
        }

        
        public bool _x_xx_x__x__xxx__xx__xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key46); }
            set { ______xxxxxx_xx___xxx___(Key46, value); }
        }
        
        /// <summary>
        /// Cached flag: the getter returns _cachedToggle without touching the store, and the setter
        /// updates the field before writing Key47, so reads stay cheap and match the last set. A
        /// value written under Key47 by any other route would not reach this field until the
        /// override reloads it.
        /// </summary>
        public bool _x_____xxxxxxxxxxxx_xxx_
        {
            get
            {
                return _cachedToggle;
            }
            set
            {
                _cachedToggle = value;
                ______xxxxxx_xx___xxx___(Key47, value);
            }
        }

        
        public bool _xxxx__x_x___xx
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key48); }
            set { ______xxxxxx_xx___xxx___(Key48, value); }
        }

        
        /// <summary>
        /// Cached selection for Key49; it starts at the __x_xx__x_xxxxx_x____xx member and is read
        /// from the store once, at the end of the override.
        /// </summary>
        public ____x__xxxxx_x_xxx_x__ _xx__x_xx__x___x__xx_xxx
        {
            get
            {
                return _cachedSelection;
            }
            set
            {
                _cachedSelection = value;
                ______xxxxxx_xx___xxx___(Key49, value);
            }
        }

        
        /// <summary>
        /// Cached style for Key50; it starts at the __xx__x_xxx___xxxx_xx member.
        /// </summary>
        public _x_x_x__xx_xx_x___x _x_x_x_xxx__xxx__x____
        {
            get
            {
                return _cachedPrimaryStyle;
            }
            set
            {
                _cachedPrimaryStyle = value;
                ______xxxxxx_xx___xxx___(Key50, value);
            }
        }

        
        /// <summary>
        /// Cached choice for Key52; it starts at the ___x___xx_x___xxxxxx__x_ member.
        /// </summary>
        public __xxx_x__x_xx_xxxxx_xxx_ ____x__xx___x__xxxx_xxx_
        {
            get
            {
                return _cachedChoice;
            }
            set
            {
                _cachedChoice = value;
                ______xxxxxx_xx___xxx___(Key52, value);
            }
        }

        
        /// <summary>
        /// Cached option for Key53 that updates three places on each set, in this order: the field,
        /// the store, and the static member _xxx__x_xxx_xx__xx_x. It starts as the default of its
        /// type.
        /// </summary>
        public Ixlerio.___xxxx_x_________x__ __x__x_x_xxx_xxxxxx___
        {
            get
            {
                return _cachedGlobalOption;
            }
            set
            {
                _cachedGlobalOption = value;
                ______xxxxxx_xx___xxx___(Key53, value);
                Ixlerio.___x_xxx__x__x_xx_x___x._xxx__x_xxx_xx__xx_x = value;
            }
        }

        
        /// <summary>
        /// Cached style for Key51; it starts at the _x__xx___xxx____xxx___x_ member, unlike the
        /// Key50 property of the same type.
        /// </summary>
        public _x_x_x__xx_xx_x___x _x____x__xx_x___xxx___x_
        {
            get
            {
                return _cachedSecondaryStyle;
            }
            set
            {
                _cachedSecondaryStyle = value;
                ______xxxxxx_xx___xxx___(Key51, value);
            }
        }

        
        public bool _x__x_x_x___x__xx_xxxx_x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key54); }
            set { ______xxxxxx_xx___xxx___(Key54, value); }
        }

        
        /// <summary>
        /// Int under Key55; initial value 0.
        /// </summary>
        public int ___xx_x_x__x__xxx____x
        {
            get { return this.__xx__x_x___xxx_____x_xx<int>(Key55); }
            set { ______xxxxxx_xx___xxx___(Key55, value); }
        }

        
        public bool _x_xx_xxxxx______xx__x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key30); }
            set { ______xxxxxx_xx___xxx___(Key30, value); }
        }

        
        /// <summary>
        /// Cached flag for Key37; it starts false and is served from _cachedSwitch after loading.
        /// </summary>
        public bool _xx_x_xx__x_xxxx_xx__x__
        {
            get
            {
                return _cachedSwitch;
            }
            set
            {
                _cachedSwitch = value;
                ______xxxxxx_xx___xxx___(Key37, value);
            }
        }

        
        /// <summary>
        /// String under Key26 whose setter also mirrors it to the static member
        /// __xxx____x_____x__xx_; its initial value comes from a static member of
        /// WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.
        /// </summary>
        public string ___x____x_xxxx_x_xxxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key26); }
            set
            {
                ______xxxxxx_xx___xxx___(Key26, value);
                Ixlerio.___x_xxx__x__x_xx_x___x.__xxx____x_____x__xx_ = value;
            }
        }
        
        /// <summary>
        /// String under Key27 whose initial value is the first element of the collection
        /// _xx__x__xx_xx__x____x__, which must therefore hold an element when the override runs.
        /// </summary>
        public string ___x_xx___x__x_x______
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key27); }
            set { ______xxxxxx_xx___xxx___(Key27, value); }
        }

        
        /// <summary>
        /// Enum value under Key29 whose initial value is the plain number 2 cast to the enum.
        /// </summary>
        public WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x _x_xx_xx_xx__xx____xxxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x>(Key29); }
            set { ______xxxxxx_xx___xxx___(Key29, value); }
        }

        
        /// <summary>
        /// String under Key15; like the other string keys from Key15 to Key24 it starts as null.
        /// </summary>
        public string __x___x__xx_x__x_x____x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key15); }
            set { ______xxxxxx_xx___xxx___(Key15, value); }
        }

        
        public string _xx_x_x_x_xxx_x_xx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key16); }
            set { ______xxxxxx_xx___xxx___(Key16, value); }
        }

        
        /// <summary>
        /// Flag under Key17; initial value false.
        /// </summary>
        public bool _x___x___x_x___x_xx__x_x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key17); }
            set { ______xxxxxx_xx___xxx___(Key17, value); }
        }

        
        public string _x_xx_xxx_xx___x_x__xxxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key18); }
            set { ______xxxxxx_xx___xxx___(Key18, value); }
        }

        
        public string ___xx_x_x______xxx___x__
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key19); }
            set { ______xxxxxx_xx___xxx___(Key19, value); }
        }

        
        public bool __xxx_xxx_x___xxx_____x
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key20); }
            set { ______xxxxxx_xx___xxx___(Key20, value); }
        }

        
        public string _x___x__xxx___xx_x__x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key21); }
            set { ______xxxxxx_xx___xxx___(Key21, value); }
        }

        
        public string _xxxxx_xxxxxxx__xx___x_
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key22); }
            set { ______xxxxxx_xx___xxx___(Key22, value); }
        }

        
        public bool ____xx__xx_x____x__xxx_
        {
            get { return this.__xx__x_x___xxx_____x_xx<bool>(Key23); }
            set { ______xxxxxx_xx___xxx___(Key23, value); }
        }

        
        public string _xx___x_____x__xxxx_xxx
        {
            get { return this.__xx__x_x___xxx_____x_xx<string>(Key24); }
            set { ______xxxxxx_xx___xxx___(Key24, value); }
        }

        /// <summary>
        /// Hands the connection manager to the base constructor and does nothing else, so the
        /// cached fields and static mirrors keep their previous values until the override below
        /// runs.
        /// </summary>
        public ___x___x_x__xxxxx_xxxx(WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_.IClientDataConnectionManager connectionManager) : base(connectionManager) { }
        /// <summary>
        /// Runs in three phases whose order matters: first each key is paired with an initial
        /// value, then the cached fields are read from the store, and last the static members of
        /// Ixlerio.___x_xxx__x__x_xx_x___x are filled from the properties. Reading the caches or
        /// mirrors before the first phase could pick up values for keys that have not been set up
        /// yet.
        /// </summary>
        protected override void _____x_x__xxx____x_xxxxx()
        {
            // Non-string keys use the generic _xxxxx__x___x_xx_xxxx_x_<T> call, and the type
            // argument has to match the type the property getter later asks for.
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key32, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key03, false);
            this._xxxxx__x___x_xx_xxxx_x_<int>(Key55, 0);
            this._xxxxx__x___x_xx_xxxx_x_<float>(Key33, 0.5f);
            this._xxxxx__x___x_xx_xxxx_x_<float>(Key01, 16f);
            this._xxxxx__x___x_xx_xxxx_x_<double>(Key02, 0.78);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key34, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key35, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key36, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key25, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key07, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key08, _x_xxx_xx___xx_x__xx_x);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key09, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key10, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key38, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key39, true);
            this._xxxxx__x___x_xx_xxxx_x_<float>(Key40, 0.0f);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key41, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key42, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key43, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key44, true);
            // Key45 is given an initial value here, although no property in this class reads or
            // writes it.
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key45, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key46, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key47, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key48, false);
            this._xxxxx__x___x_xx_xxxx_x_<__xxx_x__x_xx_xxxxx_xxx_>(Key52, __xxx_x__x_xx_xxxxx_xxx_.___x___xx_x___xxxxxx__x_);
            this._xxxxx__x___x_xx_xxxx_x_<Ixlerio.___xxxx_x_________x__>(Key53, default(Ixlerio.___xxxx_x_________x__));
            this._xxxxx__x___x_xx_xxxx_x_<____x__xxxxx_x_xxx_x__>(Key49, ____x__xxxxx_x_xxx_x__.__x_xx__x_xxxxx_x____xx);
            this._xxxxx__x___x_xx_xxxx_x_<_x_x_x__xx_xx_x___x>(Key50, _x_x_x__xx_xx_x___x.__xx__x_xxx___xxxx_xx);
            this._xxxxx__x___x_xx_xxxx_x_<_x_x_x__xx_xx_x___x>(Key51, _x_x_x__xx_xx_x___x._x__xx___xxx____xxx___x_);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key54, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key30, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key37, false);
            // String keys go through the separate _xx__x_xx__xx_x____xxxx<string> call instead of
            // the generic one.
            this._xx__x_xx__xx_x____xxxx<string>(Key26, WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.___x_xx_x___xxx_xxxx__xx);
            this._xx__x_xx__xx_x____xxxx<string>(Key27, Ixlerio.__xxx_x_xxxxxxx_x______._xx__x__xx_xx__x____x__[0]);
            // The literal 2 is cast to the enum type, so its meaning depends on which member of
            // that enum has value 2.
            this._xxxxx__x___x_xx_xxxx_x_<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x>(Key29, (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x)2);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key56, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key57, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key58, true);
            this._xxxxx__x___x_xx_xxxx_x_<int>(Key59, 2);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key60, false);
            this._xx__x_xx__xx_x____xxxx<string>(Key61, Decode("", "\u008BV=]"));
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key62, true);
            this._xx__x_xx__xx_x____xxxx<string>(Key63, null);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key31, true);
            this._xxxxx__x___x_xx_xxxx_x_<____xxx_x___x___x_x_x_x_>(Key90, ____xxx_x___x___x_x_x_x_._xx__xxxx_x_______xxxxxx);
            this._xxxxx__x___x_xx_xxxx_x_<float>(Key104, 1.2f);
            this._xxxxx__x___x_xx_xxxx_x_<float>(Key64, 1.6f);
            this._xxxxx__x___x_xx_xxxx_x_<int>(Key65, 80);
            this._xxxxx__x___x_xx_xxxx_x_<double>(Key66, 5d);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key67, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key68, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key69, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key70, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key71, false);
            this._xxxxx__x___x_xx_xxxx_x_<Ixlerio._x______xx__x____x_xx_>(Key72, Ixlerio._x______xx__x____x_xx_.___x__xx_x___x_xxxx);
            this._xxxxx__x___x_xx_xxxx_x_<int>(Key73, 75);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key74, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key75, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key76, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key77, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key78, false);
            // Indexes element 0 of a collection on another type; this throws if that collection is
            // empty when the override runs.
            this._xx__x_xx__xx_x____xxxx<string>(Key79, Ixlerio.____x_x_xxxxxx___x_x._xx_x_xxxxxx_x_x_____xxx._xxxxxxxxxx__x__x_x___xx[0]._x_xxxx_xxxxxx_xx_xxxx_);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key80, false);
            this._xxxxx__x___x_xx_xxxx_x_<Ixlerio.___x_x__xxxx_xx_____xx_>(Key109, default(Ixlerio.___x_x__xxxx_xx_____xx_));
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key81, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key105, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key106, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key107, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key82, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key108, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key102, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key103, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key87, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key88, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key89, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key91, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key92, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key93, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key94, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key95, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key96, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key97, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key83, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key84, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key85, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key86, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key98, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key99, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key100, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key101, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key110, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key111, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key112, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key113, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key114, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key115, true);
            this._xx__x_xx__xx_x____xxxx<string>(Key116, null);
            this._xxxxx__x___x_xx_xxxx_x_<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__>(Key117, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xx_xxx__x___x_x__.Large);
            this._xx__x_xx__xx_x____xxxx<string>(Key14, Decode("0)>;,\r\u001A", ""));
            this._xxxxx__x___x_xx_xxxx_x_<int>(Key12, 0);
            this._xxxxx__x___x_xx_xxxx_x_<int>(Key11, 0);
            this._xx__x_xx__xx_x____xxxx<string>(Key13, Decode("fsTEBW°", "\u0080tÝ\u0083RÓ;"));
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key04, false);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key05, true);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key06, true);
            this._xx__x_xx__xx_x____xxxx<string>(Key15, null);
            this._xx__x_xx__xx_x____xxxx<string>(Key16, null);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key17, false);
            this._xx__x_xx__xx_x____xxxx<string>(Key18, null);
            this._xx__x_xx__xx_x____xxxx<string>(Key19, null);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key20, false);
            this._xx__x_xx__xx_x____xxxx<string>(Key21, null);
            this._xx__x_xx__xx_x____xxxx<string>(Key22, null);
            this._xxxxx__x___x_xx_xxxx_x_<bool>(Key23, false);
            this._xx__x_xx__xx_x____xxxx<string>(Key24, null);
            // Loads each cached field from the store after every key has its initial value, so the
            // field holds either the stored value or the initial value just given.
            _cachedToggle = this.__xx__x_x___xxx_____x_xx<bool>(Key47);
            _cachedSelection = this.__xx__x_x___xxx_____x_xx<____x__xxxxx_x_xxx_x__>(Key49);
            _cachedPrimaryStyle = this.__xx__x_x___xxx_____x_xx<_x_x_x__xx_xx_x___x>(Key50);
            _cachedSecondaryStyle = this.__xx__x_x___xxx_____x_xx<_x_x_x__xx_xx_x___x>(Key51);
            _cachedSwitch = this.__xx__x_x___xxx_____x_xx<bool>(Key37);
            _cachedChoice = this.__xx__x_x___xxx_____x_xx<__xxx_x__x_xx_xxxxx_xxx_>(Key52);
            _cachedGlobalOption = this.__xx__x_x___xxx_____x_xx<Ixlerio.___xxxx_x_________x__>(Key53);
            // Pushes the current values into the static mirrors, reading through the properties
            // and therefore through the store, so the mirrors match the values the setters will
            // keep updating.
            Ixlerio.___x_xxx__x__x_xx_x___x.___x__xx_x_____xxx___xx_ = _xx______xx__xxx_x_x;
            Ixlerio.___x_xxx__x__x_xx_x___x._____xxxx_xx____x_xx___x = _xxxxxx___xx__x__xx___;
            // Both static members take the Key81 value, just as the Key81 setter writes the same
            // value to both.
            Ixlerio.___x_xxx__x__x_xx_x___x.__x___x__x__xx_x__xx___ = _xxxxxx___xx__x__xx___;
            Ixlerio.___x_xxx__x__x_xx_x___x._xxx_x_xx__xx____x_x___ = ____xx__x___xxxxxxxxx;
            Ixlerio.___x_xxx__x__x_xx_x___x._x_xxxx_xx____xx__xxx_xx = _xxxx_xxx_xxxx_xxx_____x;
            Ixlerio.___x_xxx__x__x_xx_x___x.__xx___xx_x__xxx_xx___ = ___xxx___x_xx_____xx___;
            Ixlerio.___x_xxx__x__x_xx_x___x._x_xx________xx__xx___xx = _x______x_x_x_xx___x_xx_;
            Ixlerio.___x_xxx__x__x_xx_x___x._xx____xxxxxx__xxxx_x_x = __xx__xxx_xx_______xx_x_;
            // Unlike the neighbouring lines, this static member is given the constant true rather
            // than a stored value, so no property here changes it later.
            Ixlerio.___x_xxx__x__x_xx_x___x.__x_xx_x__x___x__xx__xx_ = true;
            Ixlerio.___x_xxx__x__x_xx_x___x._xxxx_x__x_x_x__xx_x = __x____xx_x_xxx__xxxxx_;
            // Set to the constant false here, with no property in this class changing it
            // afterwards.
            Ixlerio.___x_xxx__x__x_xx_x___x._xx___xx_xxx___x___xxx = false;
            Ixlerio.___x_xxx__x__x_xx_x___x.____xx_x___x_x___x__xxx_ = _xx_x__x_xx_x_xx_____xx_;
            Ixlerio.___x_xxx__x__x_xx_x___x._xxxx_x_x__x_xx_xx_x_xx_ = __xx____x_xxxx__xx_;
            Ixlerio.___x_xxx__x__x_xx_x___x.__x___xx_xx_xx_xx_x___x = __xxx_x____xxx___x_xxx_x;
            Ixlerio.___x_xxx__x__x_xx_x___x._xx____x____xx_x____x_ = _xx_x_____x_xx_x_x__x___;
            Ixlerio.___x_xxx__x__x_xx_x___x.__xxx____x_____x__xx_ = ___x____x_xxxx_x_xxxxx;
            Ixlerio.___x_xxx__x__x_xx_x___x._xxx__x_xxx_xx__xx_x = __x__x_x_xxx_xxxxxx___;
        }

        /// <summary>
        /// Public mutable static read once by the override to give Key08 its initial value;
        /// changing it afterwards does not affect Key08.
        /// </summary>
        public static bool _x_xxx_xx___xx_x__xx_x = false;
        /// <summary>
        /// Key names are computed by Decode during static initialization in textual order, and each
        /// stays fixed for the lifetime of the program; the properties rely on every name being
        /// distinct.
        /// </summary>
        private static readonly string Key01 = Decode("", "\u001A~\u0017±ï");
        private static readonly string Key02 = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u009C\u0096um|et^N", "Sgµ.\u0095\u00848dí®X|");
        private static readonly string Key03 = Decode("", "ÍÐ\u00AD\u001BN");
        private static readonly string Key04 = Decode("àøÿúôÇÊÆÐ¯©à¼¯\u0091\u009F\u009F\u0096iii", "");
        private static readonly string Key05 = Decode("LDK. 36*\u000C\u0003\u001DTòýýàôÒÎÖÔ©©§¸½\u008F\u009E\u0098\u0095e", "\u007FìZf\u0088\r¬á");
        private static readonly string Key06 = Decode("", "SÃ\u0004F\u00ADt$¹");
        private static readonly string Key07 = Decode("RJ1$&5<\u0010\u0002\u001D\u0017®ãáóõÏÏÂÝÞ´®¼¾\u0091", "");
        private static readonly string Key08 = Decode("", "¡o\u0005\u008B?");
        private static readonly string Key09 = Decode("", "");
        private static readonly string Key10 = Decode("H@GR,/2.\u0008\u0007\u0001X\u001EëæâøÃÓÙÜÒ§¥¦¬¶\u0092\u0081\u0091", "3rP3nª©ë");
        private static readonly string Key11 = Decode("I_FQ-(3-\t\u0008\0[\u0010âùåêêÈÙÝÖ§ºµ´±\u008B\u0088\u0080", "");
        private static readonly string Key12 = Decode("øÐ×ÂÜß¢¾¸·±È\u009E\u0097\u0093fgpnzT^]T,", "?¡ÞÙ");
        private static readonly string Key13 = Decode("", "2Ó°»");
        private static readonly string Key14 = Decode("\röîôüÒÂÀÖÙ°ä³\u00AD±\u0082\u0081\u0091\u009Fac\u007FymOHGM';#>1\u000B", "\u008C+\u009B*Gµ¸");
        private static readonly string Key15 = Decode("", "ôemx·Ñã¯\u0008\u0097");
        private static readonly string Key16 = Decode("", "\u0014¬ÛÀhöm\u0007ã");
        private static readonly string Key17 = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø¨\u0097\u008E\u0082\u008Bnpv", "");
        private static readonly string Key18 = Decode("", "");
        private static readonly string Key19 = Decode("<!?\u0007\r\u001D\u0013\u0013çîá·ÐÕÁÍÅ³¥£¬", "ï!,\u000F\u0006Väþ");
        private static readonly string Key20 = Decode("GL *6(\u0004\u0006\u000C\u0013\u000EªûàöØÞÏÀÈ«¯¿¬¶\u0085\u008C\u0080\u0092ldc}nSDF^&", "");
        private static readonly string Key21 = Decode("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$ajp^TAH';>63\0", "#ÕnU\u0083ÉÑ³\u0095dÜMI");
        private static readonly string Key22 = Decode("PUKSY1/?;:\u0015C\u0004\tíñéçÿÖßÄÕ³¬", "");
        private static readonly string Key23 = Decode("", "");
        private static readonly string Key24 = Decode("åîÆÌÔÊÚ¨®±¨Ì\u008A\u0085\u0084\u008Ai`{kGGQ^_5%8?\u0018", "");
        private static readonly string Key25 = Decode("òûõñû×ÉÝÙ¤»áµ¼\u0087\u0083\u0097\u008Ddp{wnFBFT!7=", "ÝëÙÞë");
        private static readonly string Key26 = Decode("", "z9w²>ãm°");
        private static readonly string Key27 = Decode("²»µ±»\u0097\u0089\u009D\u0099gz>dn@@_Y)-,=1\u0005\u0005\u0015\u000Cáàë", "\u0007ö#¡³<ô");
        /// <summary>
        /// Built by Decode like the Key fields, but protected rather than private, so derived
        /// classes can use it.
        /// </summary>
        protected static readonly string ____xx___xx__xxx____x_x_ = Decode("OG[SN!/;-\u000F\u0015@\u0016\u0014æéúëïÃÁØÒ¬®", ":ïk\u008B\u001EEû");
        private static readonly string Key29 = Decode("V_Q]';59=\0\u001F]\u000EîìàåòÖßÝË¤¢¼", "");
        private static readonly string Key30 = Decode("", "\u0015òOt");
        private static readonly string Key31 = Decode("ËÃÇß²\u00AD«¿©\u008B\u0099Ü\u008AigxarVOQV5):", "");
        private static readonly string Key32 = Decode("", "EÈ\u0085À\u009D");
        private static readonly string Key33 = Decode("", "");
        private static readonly string Key34 = Decode("tyw\u007FEUK[_&9\u007F+7\t\u001A\u0015\u000FöèóÿóÀÂÇÉ\u00A0»£¿®\u0090", "\u000E1|H\u0085;â");
        private static readonly string Key35 = Decode("hmCKQI''32-K\u001C\u0001\u001F÷áêáòÊÊÆÍ¡¤¦", "");
        private static readonly string Key36 = Decode("\u0010\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083ÇÓ\u00AD¾½¸º\u008C\u008A\u009A\u0099c}yxpAMG_5!\"34\n\u0007\u001B\nô", "");
        private static readonly string Key37 = Decode("\u009A\u0083\u009Dfb|pr@OB\u0016L.\"#7\u0003\u000B\u0015\u001B\u0018êþòùÕÁÙÓÉ¬¤§¾\u0088\u0093", "\u0005ë\u001FÚí<\"&)");
        private static readonly string Key38 = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u009Ds\u007Fb~FEYYU6", "");
        private static readonly string Key39 = Decode("enFLTJZ(.1(L\u0008\u001C\0\u001FüÿàòÎßÛÞÒ±¬º\u00AD\u008F\u0095\u0082\u009C\u0092oestEH@PJ&$%", "ÜÜàz\u00016`Ì¦åØ\u009C\u001D");
        private static readonly string Key40 = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u0086\u0091n}h~iW[SZ)))", "f\u00ADË¾");
        private static readonly string Key41 = Decode("", "2¼\u0006ùBø/î\u008BÒ");
        private static readonly string Key42 = Decode("¸½³»\u0081\u0099\u0097\u0097bm|8|P_SZ(*+;(\0\u0005\u0004\u0016\u000BïãðòÁÈÄØÌ", "");
        private static readonly string Key43 = Decode("", "$î-w\u008A");
        private static readonly string Key44 = Decode("ybrx@^VT\"-<x(\u0017\u000E\u0011\u0016í÷ïöè×ÅÞÔÝ§¿§½\u008D\u009B\u009E\u0098\u008Ac~", "fþå½\r!5");
        private static readonly string Key45 = Decode("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u0090\u0096ijoaySEAMO5", "°<¤\u000C«¼");
        private static readonly string Key46 = Decode("øýóûÁÙ××£¢½û¯\u008B\u0085\u0086\u008Bieb|rDY", "Îk¶\u00976ò<");
        private static readonly string Key47 = Decode("", "îÇMJ¾&Ó©V\u009E\u009C");
        private static readonly string Key48 = Decode("", "Ô\u0019&+âh");
        private static readonly string Key49 = Decode("CH$.*$8\n\u0008\u0017\n®ãëóýÖÆÅÈÓ£µ¸º\u009B\u0086\u0085\u0083", "\u0089G\u000CVßÂÒ¦");
        private static readonly string Key50 = Decode("", "3»M4\u0092eÖ²Å#w\u0019%86\u009E§ì");
        private static readonly string Key51 = Decode("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u0088el{zOI^GY0/?,>\u0012\u0004\u001B\u0015", "*Î3|\u001EN\u0080");
        private static readonly string Key52 = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø³\u008B\u009F\u0097\u008AlmabtKEW]4/! ;\u000B\u001E\u001F\u0019\u0012ãþ", "»µi®\u00169-");
        private static readonly string Key53 = Decode("", "\u0018úQØñÌ");
        private static readonly string Key54 = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0091\u0093se~vACIG]5#%9-\u0015", "\u0003-1@\u009AR\u00ADW³p\u009BDé");
        private static readonly string Key55 = Decode("}f~DLBRP&) t\u0016\t\u0001\u0012\u0018öï÷õÁÞ", "Î\u0010Éd¢lse(\n(MUÕ\u001BÒ\rÎ");
        private static readonly string Key56 = Decode("÷üðúÆØÔÖÜ£¾ú©\u0087\u0099\u009C\u0096\u009Dcxfw", "¬\u0087\u00A0²¸\u0011¸¦");
        private static readonly string Key57 = Decode("x}s{AYWW#\"={,\u0002\u0019\u0005\u001D\u0008ïùüô×ÝÖØÌ¨\u00AD§®\u0088\u0086\u0088", "ù£Ï\u009A\u001B¨.");
        private static readonly string Key58 = Decode("oTHR^0,>4;\u0016B\u0003\u001BòüêáôÐÃÝÌ´¤¡¹³\u0091\u0099", "²ü877âi");
        private static readonly string Key59 = Decode("", "");
        private static readonly string Key60 = Decode("úãýùÃßÑÕ¡¬£ù«\u0096\u0089\u0090\u008Fq}\u007FzzDXV\\.:\"7)", "B¿8P(ª");
        private static readonly string Key61 = Decode("U^V\\$:*8>\u0001\u0018\\\u001AõôúúñÇËÅÝÙ©¿¹º\u0096", "");
        private static readonly string Key62 = Decode("nWIU_3-!58\u0017E\u0001\u0011ïðþñú×ÂÄÕÝ¨¬½·\u0091", "%(\u000CÄF\u0080N{(|\u00AD#Ú\u0003");
        private static readonly string Key63 = Decode(":#=9\u0003\u001F\u0011\u0015áìã¹úÀÊÒÏ\u00AD¼¢¹«\u0081\u008D\u009B\u0095dn`zyAYFX2 +!", "");
        private static readonly string Key64 = Decode("nWIU_3-!58\u0017E\u001C\u0016ôâýðñÌÀØËÖ¼¨", "");
        private static readonly string Key65 = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òjdf|SFZA] \"<=1\u0012\u000B\u001B\u0015öúùíû", "Ü4©ô\u0098");
        private static readonly string Key66 = Decode("", "\u00A0Ï\u001EUéJ\u0017");
        private static readonly string Key67 = Decode("", "");
        private static readonly string Key68 = Decode("éÒÂÈÐÎ¦¤²½¬È\u0083\u009B\u008Ffyt`oI_@O*&%06\u0011\0\u0012\u0018ääü", "\u0088xÓÄ vú?\u008B");
        private static readonly string Key69 = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0094m}ud{]\\\\H5$&86\u0017\n\u001C\u001DíâàáõÌÄÂ", "\u000C\n\u000E\u0082ÆT:¹Ý«");
        private static readonly string Key70 = Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùôàïÉßÀÌ§«¤¿±\u0090\u008B\u009B\u008Ew{|d", "µï\u0007mæ");
        private static readonly string Key71 = Decode("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u009F\u0097tb}pdSECLY)?7>\u0015\u0001\u0019\u0003\u001Bõíôÿ", "");
        private static readonly string Key72 = Decode("\u0004\tçïõåûËÏÖÉï¦\u00A0¢¸\u0097\u008E\u008A\u0089nz{prVFSM", "<7\u0095k");
        private static readonly string Key73 = Decode("", "jm0Øü®\u008C");
        private static readonly string Key74 = Decode("[@\\&\"<02\0\u000F\u0002V\u0011éùñèÇÑÀØÌ±¼²½\u0084\u0086\u009A\u009B\u009F`~uuN\\JD", "¶=\u0093£zPÕ@õ\u0007L\u0010¨");
        private static readonly string Key75 = Decode("", "");
        private static readonly string Key76 = Decode("", "");
        private static readonly string Key77 = Decode("ôù÷ÿÅÕËÛß¦¹ÿ¶°\u0092\u0088\u0087\u009E{z~jkKXXO+=88+\u0002\u0004\u0007\u000EàêãóòÂÈÝ×´¢\u00A0¡¯", "\u008DM\u0086#ë´");
        private static readonly string Key78 = Decode("", "%Í¥%÷ç\u0087");
        private static readonly string Key79 = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u008F\u0087\u009B\u0093\u008E`tcuS\\_WZ!8;#\u0005", "ùý\u0015\u0080<¸");
        private static readonly string Key80 = Decode("", "LÀ1¯\u001CÚ\u001C");
        private static readonly string Key81 = Decode("\u000FôèòþÐÌÞÔÛ¶â²´\u0088\u0085\u008E\u0082\u0098fyaiNZ", "");
        private static readonly string Key82 = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u0083\u0084\u0086\u0098\u0096fyaiNZ", "Y·ý~-µìg\u0084\u00086ó");
        private static readonly string Key83 = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø³\u008B\u009F\u0097\u008Ahflzh@NFP4++:2\u0006\u0012\u0001\u0017\rò", "");
        private static readonly string Key84 = Decode("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008EÉÁÁÙ°£¿»³\u0093\u0089\u0091\u0097bhttpHHLK-;$", "");
        private static readonly string Key85 = Decode("SXT^Z4(:8\u0007\u001A^\u0019\u0011ñéàóÏËÃÃÙ¡ª¦\u00AD\u0081\u0084\u0086\u0098\u0099j\u007FavNBVES1>", "");
        private static readonly string Key86 = Decode("", "Q#Ç³¤\u000E¥;");
        private static readonly string Key87 = Decode("(-\u0003\u000B\u0011\tççóòí\u008BÂÜÎ¤»¦¸¾\u0088\u009E\u0096\u009Cua{zx", "û4gÀycf\u009EîQ\u009C@i\u0098");
        private static readonly string Key88 = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u0090iyqhKGS[K!)\u001F;\u0003\r\u0003", "Y{il¨õ");
        private static readonly string Key89 = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u0090iyqhN@^\\M  69\u0015\t\u000B\u001C\u001CçîüíÔÂÖÁ", "\u00178nìÎo");
        private static readonly string Key90 = Decode("ìÑÏ×ÝÍ££·¾\u0091Ç\u009E\u0098\u008Ac~gsM^YTQ+", "<:«z>\u009ECu#Ü)R\u009C");
        private static readonly string Key91 = Decode("¨\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008C[O':99=\t\u0019\u0017\u001Fàüû÷þÌÆ××´´", "Ù.\u0087IeG Þî;");
        private static readonly string Key92 = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òjdf|SN@VP6.45>\u0016\u001D\u0011\u001Fîàþüí", "Î\tË\u000C\\\u0006m\r");
        private static readonly string Key93 = Decode("¡ªº\u0080\u0088\u0086\u009Emitk1HB@^1 >42\u0010\u0008\u0016\u0018àëäúôÊÀÁ", "\u0007¶PÃ\u0083ÏÅ¥");
        private static readonly string Key94 = Decode("", "¦c\"\u00159ÛÍ\u0085:");
        private static readonly string Key95 = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u008F\u0087\u009B\u0093\u008Ej|vt@\\[W^,&77\u0014\u0014\u0001\u001B\u001Fïãòó", "ú \u001CV¶ûÕ\u0087Ç}");
        private static readonly string Key96 = Decode("", "");
        private static readonly string Key97 = Decode("éÒÂÈÐÎ¦¤²½¬È\u0083\u009B\u008Ffydv{C_XR,,>80\u0007\u001E\u0012\u0013ïäæøö×", "«in\u0016\u008F¬!é³Bt(");
        private static readonly string Key98 = Decode("]F^$,\"20\u0006\t\0TñúêàøÊßÅÐ¤¨¹´²\u0087\u0085\u0083\u0088hf`", "\u008BSùTî?");
        private static readonly string Key99 = Decode("!*:\0\u0008\u0006\u001Eìêõä°ÕÞÖÌ¤¦»¹¯\u0094\u0083\u0093\u0097imnrxV", "");
        private static readonly string Key100 = Decode("\röîôüÒÂÀÖÙ°ä¢µ¾\u0094\u0099\u0085\u008El~tk", "Zâ\u009A¥/\u0002ÝÄ2-söM");
        private static readonly string Key101 = Decode("", "");
        private static readonly string Key102 = Decode("", "");
        private static readonly string Key103 = Decode("\"+\u0005\u0001\u000B\u0007\u0019íéôë±ÎÄÐÞ¬¦¤²\u00AD\u0096\u0095\u0080\u008EgddvyV[[_/<6&4\n\u000C", "");
        private static readonly string Key104 = Decode("", "");
        private static readonly string Key105 = Decode("DI'/5%;\u000B\u000F\u0016\t¯ýüóèÊÏ×Ë³¤¡§¹\u0085\u0085\u0083\u0091tfb|\u007FP^P_", "8ãÅR¼\u0019íÊ");
        private static readonly string Key106 = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0089jfg{wKGG[3/*\"-\u000B\u001B\u0007\t÷îàñóÔ", "JÝY%E§u´%²Ã");
        private static readonly string Key107 = Decode("", "ù\u0091´½\u0002`d(_aï§4");
        private static readonly string Key108 = Decode("", ")Ä1§TÙ:\u0010ä");
        private static readonly string Key109 = Decode("5>6<\u0004\u001A\n\u0018\u001Eáø¼÷ÏÓËÆÐ¢³¾\u00AD«", "\u0084»0ÔAì¾2g>");
        private static readonly string Key110 = Decode("puksyQO_[Z5c;+\u0007\u0007\0\u0005\u0011õéáîÈÍÜÙÓ¥¨¦°\u0096\u0082\u009A\u009D\u0093qlzmCKGVW", "|Ë}:Rçý\u0092\u00A0®\u0016®\u0005»");
        private static readonly string Key111 = Decode("\u008Bqow}mCCW^1g1\"*\n\u001C\u001F\u001BøåêòôÅ", "");
        private static readonly string Key112 = Decode("N7)5?\u0013\r\u0001\u0015\u0018÷¥ööÕÅÂÐß¯£²³²\u0087\u0095\u009D\u0096jptkoJHL", "");
        private static readonly string Key113 = Decode("lQOW]M##7>\u0011G\u0015\u001A\u001FìàòôÅØÇÙÓ¡¥§´\u0082\u0082\u009C\u0087\u0099gduwISGZR", "½Í¨ç?Ll");
        private static readonly string Key114 = Decode("§¬\u0080\u008A\u0096\u0088ggsrm\u000BE]I$:;:4\n\0\u0007\tïéëíèÑËÒÌÜ®¤¸¿\u0096\u0081\u009F\u0082\u0099ny", "Ú×å?<\u0015");
        private static readonly string Key115 = Decode("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u0099\u0091db~guUKE]]'.?7\u000B\u0007\u001B\u0004", ",^³_^Ù\u001Dt?");
        private static readonly string Key116 = Decode("enFLTJZ(.1(L\u0008\u0019\u0010\u001BëéáûÕÁÀØÑ¥¥µ¬\u0081\u0080\u008B", "");
        private static readonly string Key117 = Decode("[@\\&\"<02\0\u000F\u0002V\u001EïàûÿÇÅ", "\"\u0002K»¤Î\u0086");
    }
}
