/*
 * Gives typed, named access to a large set of stored preferences, each read and written through
 * GetValue and SetValue of PreferencesBase under its own string key. Every key is a static string
 * built by Decode, which XORs each character of a text with a value derived from a seed and the
 * character's position. InitializeDefaults registers a default for each key, then fills the few
 * cached fields and copies a chosen subset of values into Ixlerio.SharedOptions. Many setters also
 * write their new value to the matching SharedOptions member, so that copy keeps following later
 * changes. SessionActive keeps a start time in memory and, when switched off, stores the elapsed
 * whole seconds that LastSessionSeconds reads back.
 */
using System;
using System.Collections.Concurrent;
namespace WelreLio.Character
{
    public class Preferences
    : PreferencesBase
    {
        /// <summary>
        /// Moment SessionActive was last set to true; null when no session is being timed. It lives
        /// only in memory and is not written to the store, so it is null again in a new instance
        /// even if the stored SessionActive value is true.
        /// </summary>
        private DateTime? _sessionStartUtc;
        /// <summary>
        /// Cached copies of Flag69 and Mode06 to Mode10, then Flag73. InitializeDefaults loads them
        /// from the store and each setter updates them, so their getters return these fields
        /// without calling GetValue.
        /// </summary>
        private bool _flag69;
        private ModeF _mode06;
        private ModeG _mode07;
        private ModeH _mode08;
        private Ixlerio.ModeI _mode09;
        private ModeG _mode10;
        private bool _flag73;
        /// <summary>
        /// The getter reads only the stored flag; the setter also times the session using
        /// _sessionStartUtc before storing the new flag.
        /// </summary>
        public bool SessionActive
        {
            get => GetValue<bool>(SessionActiveKey);
            set
            {
                // Setting true again while a session is already timed replaces the start time, so
                // the earlier interval is discarded rather than added.
                if (value)
                {
                    _sessionStartUtc = DateTime.UtcNow;
                }
                else if (_sessionStartUtc != null)
                {
                    // Wall-clock UTC difference; the int cast truncates, so 90.7 seconds is stored
                    // as 90.
                    TimeSpan elapsed = DateTime.UtcNow - _sessionStartUtc.Value;
                    SetValue(SessionSecondsKey, (int)elapsed.TotalSeconds);
                    // Clearing the start means a second false in a row takes the branch below and
                    // overwrites the stored duration with 0.
                    _sessionStartUtc = null;
                }
                else
                {
                    // Reached when false is set with no start time in this instance, for example
                    // on a fresh instance; the stored duration becomes 0.
                    SetValue(SessionSecondsKey, 0);
                }
                // The flag is stored after the duration, so a throw from the duration write leaves
                // the stored flag unchanged.
                SetValue(SessionActiveKey, value);
            }
        }
        /// <summary>
        /// Like most properties here, a plain pass-through: the getter reads the stored value under
        /// the key each time and the setter writes it, with no caching or mirroring.
        /// </summary>
        public bool Flag01
        {
            get => GetValue<bool>(Flag01Key);
            set
            {
                SetValue(Flag01Key, value);
            }
        }
        /// <summary>
        /// Key fields are static readonly initializers that call Decode once, when the type is
        /// first used; an exception thrown in any of them surfaces as a TypeInitializationException
        /// on that first use.
        /// </summary>
        private static readonly string Number08Key = Decode("", "");
        /// <summary>
        /// Derives the key value mask from the sum of the first four characters of seed, taken
        /// modulo 65536 by the char cast. Each character at position i is XORed with (mask + 7·i) %
        /// 255, so every key value lies in 0 to 254. Because XOR undoes itself and the key depends
        /// only on seed and position, passing the result back in with the same seed returns the
        /// original text. The output has the same length as the input, so an empty text gives an
        /// empty string.
        /// </summary>
        private static string Decode(string text, string seed)
        {
            // Only these four characters of seed are read; any further characters have no effect
            // on the result.
            char mask = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Precedence is (mask + i * 7) % 255, then the XOR. For example, a mask of 300
                // gives 300 % 255 = 45 at position 0 and 307 % 255 = 52 at position 1.
                chars[i] = (char)(chars[i] ^ (mask + i * 7) % 255);
            }
            return new string(chars);
        }
        public bool Flag02
        {
            get => GetValue<bool>(Flag02Key);
            set
            {
                SetValue(Flag02Key, value);
            }
        }
        public bool Flag03
        {
            get => GetValue<bool>(Flag03Key);
            set
            {
                SetValue(Flag03Key, value);
            }
        }
        public bool Flag04
        {
            get => GetValue<bool>(Flag04Key);
            set
            {
                SetValue(Flag04Key, value);
            }
        }
        public bool Flag05
        {
            get => GetValue<bool>(Flag05Key);
            set
            {
                SetValue(Flag05Key, value);
            }
        }
        public bool Flag06
        {
            get => GetValue<bool>(Flag06Key);
            set
            {
                SetValue(Flag06Key, value);
            }
        }
        /// <summary>
        /// Read-only view of the duration that the SessionActive setter stores when a session ends;
        /// it is 0 after the registered default or after an untimed stop.
        /// </summary>
        public int LastSessionSeconds => GetValue<int>(SessionSecondsKey);
        public string Text01
        {
            get => GetValue<string>(Text01Key);
            set
            {
                SetValue(Text01Key, value);
            }
        }
        private static readonly string Number09Key = Decode("", "");
        public string Text02
        {
            get => GetValue<string>(Text02Key);
            set
            {
                SetValue(Text02Key, value);
            }
        }
        private static readonly string Flag60Key = Decode("", "ÅR%³+õ*");
        public bool Flag07
        {
            get => GetValue<bool>(Flag07Key);
            set
            {
                SetValue(Flag07Key, value);
            }
        }
        public bool Flag08
        {
            get => GetValue<bool>(Flag08Key);
            set
            {
                SetValue(Flag08Key, value);
            }
        }
        public bool Flag09
        {
            get => GetValue<bool>(Flag09Key);
            set
            {
                SetValue(Flag09Key, value);
            }
        }
        /// <summary>
        /// Float setting with a registered default of 1.2.
        /// </summary>
        public float Number01
        {
            get => GetValue<float>(Number01Key);
            set
            {
                SetValue(Number01Key, value);
            }
        }
        /// <summary>
        /// Stored directly as the enum type; its registered default is the enum's zero value.
        /// </summary>
        public Ixlerio.ModeA Mode01
        {
            get => GetValue<Ixlerio.ModeA>(Mode01Key);
            set
            {
                SetValue(Mode01Key, value);
            }
        }
        /// <summary>
        /// The store is written first and then Ixlerio.SharedOptions.Flag10, so if SetValue throws,
        /// the shared copy keeps its old value.
        /// </summary>
        public bool Flag10
        {
            get => GetValue<bool>(Flag10Key);
            set
            {
                SetValue(Flag10Key, value);
                Ixlerio.SharedOptions.Flag10 = value;
            }
        }
        /// <summary>
        /// Mirrors to Ixlerio.SharedOptions.Flag11 after storing, in the same order as Flag10.
        /// </summary>
        public bool Flag11
        {
            get => GetValue<bool>(Flag11Key);
            set
            {
                SetValue(Flag11Key, value);
                Ixlerio.SharedOptions.Flag11 = value;
            }
        }
        public bool Flag12
        {
            get => GetValue<bool>(Flag12Key);
            set
            {
                SetValue(Flag12Key, value);
            }
        }
        public bool Flag13
        {
            get => GetValue<bool>(Flag13Key);
            set
            {
                SetValue(Flag13Key, value);
                // Mirror copy; InitializeDefaults also pushes this flag's current value into
                // SharedOptions at startup.
                Ixlerio.SharedOptions.Flag13 = value;
            }
        }
        public bool Flag14
        {
            get => GetValue<bool>(Flag14Key);
            set
            {
                SetValue(Flag14Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults.
                Ixlerio.SharedOptions.Flag14 = value;
            }
        }
        public bool Flag15
        {
            get => GetValue<bool>(Flag15Key);
            set
            {
                SetValue(Flag15Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults.
                Ixlerio.SharedOptions.Flag15 = value;
            }
        }
        public bool Flag16
        {
            get => GetValue<bool>(Flag16Key);
            set
            {
                SetValue(Flag16Key, value);
            }
        }
        public bool Flag17
        {
            get => GetValue<bool>(Flag17Key);
            set
            {
                SetValue(Flag17Key, value);
            }
        }
        public string Text03
        {
            get => GetValue<string>(Text03Key);
            set
            {
                SetValue(Text03Key, value);
            }
        }
        /// <summary>
        /// Default registered in InitializeDefaults is ModeB.Alternate.
        /// </summary>
        public WelreLio.Common.Options.ModeB Mode02
        {
            get => GetValue<WelreLio.Common.Options.ModeB>(Mode02Key);
            set
            {
                SetValue(Mode02Key, value);
            }
        }
        public bool Flag18
        {
            get => GetValue<bool>(Flag18Key);
            set
            {
                SetValue(Flag18Key, value);
            }
        }
        /// <summary>
        /// Default registered in InitializeDefaults is ModeC.Normal.
        /// </summary>
        public ModeC Mode03
        {
            get => GetValue<ModeC>(Mode03Key);
            set
            {
                SetValue(Mode03Key, value);
            }
        }
        public bool Flag19
        {
            get => GetValue<bool>(Flag19Key);
            set
            {
                SetValue(Flag19Key, value);
            }
        }
        public bool Flag20
        {
            get => GetValue<bool>(Flag20Key);
            set
            {
                SetValue(Flag20Key, value);
            }
        }
        public bool Flag21
        {
            get => GetValue<bool>(Flag21Key);
            set
            {
                SetValue(Flag21Key, value);
            }
        }
        public bool Flag22
        {
            get => GetValue<bool>(Flag22Key);
            set
            {
                SetValue(Flag22Key, value);
            }
        }
        public bool Flag23
        {
            get => GetValue<bool>(Flag23Key);
            set
            {
                SetValue(Flag23Key, value);
            }
        }
        public bool Flag24
        {
            get => GetValue<bool>(Flag24Key);
            set
            {
                SetValue(Flag24Key, value);
            }
        }
        public bool Flag25
        {
            get => GetValue<bool>(Flag25Key);
            set
            {
                SetValue(Flag25Key, value);
            }
        }
        public bool Flag26
        {
            get => GetValue<bool>(Flag26Key);
            set
            {
                SetValue(Flag26Key, value);
            }
        }
        public bool Flag27
        {
            get => GetValue<bool>(Flag27Key);
            set
            {
                SetValue(Flag27Key, value);
            }
        }
        public bool Flag28
        {
            get => GetValue<bool>(Flag28Key);
            set
            {
                SetValue(Flag28Key, value);
            }
        }
        public bool Flag29
        {
            get => GetValue<bool>(Flag29Key);
            set
            {
                SetValue(Flag29Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults; its default is
                // false.
                Ixlerio.SharedOptions.Flag29 = value;
            }
        }
        public bool Flag30
        {
            get => GetValue<bool>(Flag30Key);
            set
            {
                SetValue(Flag30Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults; its default is
                // true.
                Ixlerio.SharedOptions.Flag30 = value;
            }
        }
        public bool Flag31
        {
            get => GetValue<bool>(Flag31Key);
            set
            {
                SetValue(Flag31Key, value);
            }
        }
        public bool Flag32
        {
            get => GetValue<bool>(Flag32Key);
            set
            {
                SetValue(Flag32Key, value);
            }
        }
        public bool Flag33
        {
            get => GetValue<bool>(Flag33Key);
            set
            {
                SetValue(Flag33Key, value);
            }
        }
        public bool Flag34
        {
            get => GetValue<bool>(Flag34Key);
            set
            {
                SetValue(Flag34Key, value);
            }
        }
        public bool Flag35
        {
            get => GetValue<bool>(Flag35Key);
            set
            {
                SetValue(Flag35Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults.
                Ixlerio.SharedOptions.Flag35 = value;
            }
        }
        public bool Flag36
        {
            get => GetValue<bool>(Flag36Key);
            set
            {
                SetValue(Flag36Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults.
                Ixlerio.SharedOptions.Flag36 = value;
            }
        }
        /// <summary>
        /// Float with a default of 1.6; the setter also copies the value to
        /// Ixlerio.SharedOptions.Number02.
        /// </summary>
        public float Number02
        {
            get => GetValue<float>(Number02Key);
            set
            {
                SetValue(Number02Key, value);
                Ixlerio.SharedOptions.Number02 = value;
            }
        }
        /// <summary>
        /// Integer setting with a registered default of 80.
        /// </summary>
        public int Number03
        {
            get => GetValue<int>(Number03Key);
            set
            {
                SetValue(Number03Key, value);
            }
        }
        /// <summary>
        /// Double setting; the default is written as the integer literal 5, which becomes 5.0.
        /// </summary>
        public double Number04
        {
            get => GetValue<double>(Number04Key);
            set
            {
                SetValue(Number04Key, value);
            }
        }
        public bool Flag37
        {
            get => GetValue<bool>(Flag37Key);
            set
            {
                SetValue(Flag37Key, value);
            }
        }
        public bool Flag38
        {
            get => GetValue<bool>(Flag38Key);
            set
            {
                SetValue(Flag38Key, value);
            }
        }
        public bool Flag39
        {
            get => GetValue<bool>(Flag39Key);
            set
            {
                SetValue(Flag39Key, value);
            }
        }
        public bool Flag40
        {
            get => GetValue<bool>(Flag40Key);
            set
            {
                SetValue(Flag40Key, value);
            }
        }
        public bool Flag41
        {
            get => GetValue<bool>(Flag41Key);
            set
            {
                SetValue(Flag41Key, value);
            }
        }
        /// <summary>
        /// The getter reads an int and casts it to ModeD, while the setter passes the enum value
        /// itself to SetValue.
        /// </summary>
        public Ixlerio.ModeD Mode04
        {
            get => (Ixlerio.ModeD)GetValue<int>(Mode04Key);
            set
            {
                SetValue(Mode04Key, value);
            }
        }
        /// <summary>
        /// Integer setting with a registered default of 75.
        /// </summary>
        public int Number05
        {
            get => GetValue<int>(Number05Key);
            set
            {
                SetValue(Number05Key, value);
            }
        }
        public bool Flag42
        {
            get => GetValue<bool>(Flag42Key);
            set
            {
                SetValue(Flag42Key, value);
            }
        }
        public bool Flag43
        {
            get => GetValue<bool>(Flag43Key);
            set
            {
                SetValue(Flag43Key, value);
            }
        }
        public bool Flag44
        {
            get => GetValue<bool>(Flag44Key);
            set
            {
                SetValue(Flag44Key, value);
            }
        }
        public bool Flag45
        {
            get => GetValue<bool>(Flag45Key);
            set
            {
                SetValue(Flag45Key, value);
            }
        }
        public bool Flag46
        {
            get => GetValue<bool>(Flag46Key);
            set
            {
                SetValue(Flag46Key, value);
            }
        }
        /// <summary>
        /// The default is the Name of the first entry in Ixlerio.Registry.Current at the time
        /// InitializeDefaults runs.
        /// </summary>
        public string Text04
        {
            get => GetValue<string>(Text04Key);
            set
            {
                SetValue(Text04Key, value);
            }
        }
        public bool Flag47
        {
            get => GetValue<bool>(Flag47Key);
            set
            {
                SetValue(Flag47Key, value);
            }
        }
        /// <summary>
        /// One stored value feeds two SharedOptions members, Flag48 and Flag48Mirror, in both this
        /// setter and InitializeDefaults.
        /// </summary>
        public bool Flag48
        {
            get => GetValue<bool>(Flag48Key);
            set
            {
                SetValue(Flag48Key, value);
                Ixlerio.SharedOptions.Flag48 = value;
                Ixlerio.SharedOptions.Flag48Mirror = value;
            }
        }
        public bool Flag49
        {
            get => GetValue<bool>(Flag49Key);
            set
            {
                SetValue(Flag49Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults.
                Ixlerio.SharedOptions.Flag49 = value;
            }
        }
        public bool Flag50
        {
            get => GetValue<bool>(Flag50Key);
            set
            {
                SetValue(Flag50Key, value);
            }
        }
        /// <summary>
        /// Registered with a null default, so readers must allow for null until a value is set.
        /// </summary>
        public string Text05
        {
            get => GetValue<string>(Text05Key);
            set
            {
                SetValue(Text05Key, value);
            }
        }
        public bool Flag51
        {
            get => GetValue<bool>(Flag51Key);
            set
            {
                SetValue(Flag51Key, value);
            }
        }
        /// <summary>
        /// Read as an int and cast to ModeE; the registered default is the int 2, so an unset value
        /// reads as the ModeE member whose underlying value is 2.
        /// </summary>
        public ModeE Mode05
        {
            get => (ModeE)GetValue<int>(Mode05Key);
            set
            {
                SetValue(Mode05Key, value);
            }
        }
        public bool Flag52
        {
            get => GetValue<bool>(Flag52Key);
            set
            {
                SetValue(Flag52Key, value);
            }
        }
        public bool Flag53
        {
            get => GetValue<bool>(Flag53Key);
            set
            {
                SetValue(Flag53Key, value);
            }
        }
        public bool Flag54
        {
            get => GetValue<bool>(Flag54Key);
            set
            {
                SetValue(Flag54Key, value);
            }
        }
        /// <summary>
        /// The default is a string produced by Decode in InitializeDefaults rather than a plain
        /// literal.
        /// </summary>
        public string Text06
        {
            get => GetValue<string>(Text06Key);
            set
            {
                SetValue(Text06Key, value);
            }
        }
        public bool Flag55
        {
            get => GetValue<bool>(Flag55Key);
            set
            {
                SetValue(Flag55Key, value);
                // Mirrored on every set and pushed once by InitializeDefaults.
                Ixlerio.SharedOptions.Flag55 = value;
            }
        }
        public bool Flag56
        {
            get => GetValue<bool>(Flag56Key);
            set
            {
                SetValue(Flag56Key, value);
            }
        }
        public bool Flag57
        {
            get => GetValue<bool>(Flag57Key);
            set
            {
                SetValue(Flag57Key, value);
            }
        }
        public bool Flag58
        {
            get => GetValue<bool>(Flag58Key);
            set
            {
                SetValue(Flag58Key, value);
            }
        }
        public bool Flag59
        {
            get => GetValue<bool>(Flag59Key);
            set
            {
                SetValue(Flag59Key, value);
            }
        }
        public bool Flag60
        {
            get => GetValue<bool>(Flag60Key);
            set
            {
                SetValue(Flag60Key, value);
            }
        }
        public bool Flag61
        {
            get => GetValue<bool>(Flag61Key);
            set
            {
                SetValue(Flag61Key, value);
            }
        }
        /// <summary>
        /// Float with a registered default of 0.5.
        /// </summary>
        public float Number06
        {
            get => GetValue<float>(Number06Key);
            set
            {
                SetValue(Number06Key, value);
            }
        }
        /// <summary>
        /// Float with a registered default of 0.
        /// </summary>
        public float Number07
        {
            get => GetValue<float>(Number07Key);
            set
            {
                SetValue(Number07Key, value);
            }
        }
        /// <summary>
        /// Float whose default is given as the integer 16, which becomes 16.0f.
        /// </summary>
        public float Number08
        {
            get => GetValue<float>(Number08Key);
            set
            {
                SetValue(Number08Key, value);
            }
        }
        /// <summary>
        /// Double with a registered default of 0.78.
        /// </summary>
        public double Number09
        {
            get => GetValue<double>(Number09Key);
            set
            {
                SetValue(Number09Key, value);
            }
        }
        private static readonly string Number10Key = Decode("-#*\r\u0001\u000C\u0017\tíäü·ÓÄÆÐÑ¢¼´ª¬\u008F\u0082\u009A", "$A*¼÷P\u0087");
        /// <summary>
        /// Integer with a registered default of 0.
        /// </summary>
        public int Number10
        {
            get => GetValue<int>(Number10Key);
            set
            {
                SetValue(Number10Key, value);
            }
        }
        public bool Flag62
        {
            get => GetValue<bool>(Flag62Key);
            set
            {
                SetValue(Flag62Key, value);
            }
        }
        public bool Flag63
        {
            get => GetValue<bool>(Flag63Key);
            set
            {
                SetValue(Flag63Key, value);
            }
        }
        public bool Flag64
        {
            get => GetValue<bool>(Flag64Key);
            set
            {
                SetValue(Flag64Key, value);
            }
        }
        public bool Flag65
        {
            get => GetValue<bool>(Flag65Key);
            set
            {
                SetValue(Flag65Key, value);
            }
        }
        public bool Flag66
        {
            get => GetValue<bool>(Flag66Key);
            set
            {
                SetValue(Flag66Key, value);
            }
        }
        public bool Flag67
        {
            get => GetValue<bool>(Flag67Key);
            set
            {
                SetValue(Flag67Key, value);
            }
        }
        public bool Flag68
        {
            get => GetValue<bool>(Flag68Key);
            set
            {
                SetValue(Flag68Key, value);
            }
        }
        /// <summary>
        /// Cached: the getter returns _flag69, so it shows only what this setter or
        /// InitializeDefaults last put there, not a fresh read of the store.
        /// </summary>
        public bool Flag69
        {
            get
            {
                return _flag69;
            }
            set
            {
                // The field is updated before the store write, so if SetValue throws, the getter
                // already returns the new value.
                _flag69 = value;
                SetValue(Flag69Key, value);
            }
        }
        public bool Flag70
        {
            get => GetValue<bool>(Flag70Key);
            set
            {
                SetValue(Flag70Key, value);
            }
        }
        /// <summary>
        /// Cached like Flag69; the default is ModeF.Normal.
        /// </summary>
        public ModeF Mode06
        {
            get
            {
                return _mode06;
            }
            set
            {
                _mode06 = value;
                SetValue(Mode06Key, value);
            }
        }
        /// <summary>
        /// Cached; shares the ModeG type with Mode10 but uses its own key and the default
        /// ModeG.Primary.
        /// </summary>
        public ModeG Mode07
        {
            get
            {
                return _mode07;
            }
            set
            {
                _mode07 = value;
                SetValue(Mode07Key, value);
            }
        }
        /// <summary>
        /// Cached; the default is ModeH.Normal.
        /// </summary>
        public ModeH Mode08
        {
            get
            {
                return _mode08;
            }
            set
            {
                _mode08 = value;
                SetValue(Mode08Key, value);
            }
        }
        /// <summary>
        /// Cached, and also mirrored to Ixlerio.SharedOptions.Mode09 after the store write; its
        /// default is the enum's zero value.
        /// </summary>
        public Ixlerio.ModeI Mode09
        {
            get
            {
                return _mode09;
            }
            set
            {
                _mode09 = value;
                SetValue(Mode09Key, value);
                Ixlerio.SharedOptions.Mode09 = value;
            }
        }
        /// <summary>
        /// Cached; the default is ModeG.Secondary, unlike Mode07.
        /// </summary>
        public ModeG Mode10
        {
            get
            {
                return _mode10;
            }
            set
            {
                _mode10 = value;
                SetValue(Mode10Key, value);
            }
        }
        public bool Flag71
        {
            get => GetValue<bool>(Flag71Key);
            set
            {
                SetValue(Flag71Key, value);
            }
        }
        /// <summary>
        /// Integer with a registered default of 0.
        /// </summary>
        public int Number11
        {
            get => GetValue<int>(Number11Key);
            set
            {
                SetValue(Number11Key, value);
            }
        }
        public bool Flag72
        {
            get => GetValue<bool>(Flag72Key);
            set
            {
                SetValue(Flag72Key, value);
            }
        }
        /// <summary>
        /// Cached; the default is false.
        /// </summary>
        public bool Flag73
        {
            get
            {
                return _flag73;
            }
            set
            {
                _flag73 = value;
                SetValue(Flag73Key, value);
            }
        }
        /// <summary>
        /// Mirrored to Ixlerio.SharedOptions.Text07; the default comes from
        /// WelreLio.Common.AppDefaults.SharedText.
        /// </summary>
        public string Text07
        {
            get => GetValue<string>(Text07Key);
            set
            {
                SetValue(Text07Key, value);
                Ixlerio.SharedOptions.Text07 = value;
            }
        }
        /// <summary>
        /// The default is the first element of Ixlerio.Catalog.Names, read when InitializeDefaults
        /// runs.
        /// </summary>
        public string Text08
        {
            get => GetValue<string>(Text08Key);
            set
            {
                SetValue(Text08Key, value);
            }
        }
        /// <summary>
        /// Default registered in InitializeDefaults is ModeJ.Automatic.
        /// </summary>
        public WelreLio.Common.Options.ModeJ Mode11
        {
            get => GetValue<WelreLio.Common.Options.ModeJ>(Mode11Key);
            set
            {
                SetValue(Mode11Key, value);
            }
        }
        /// <summary>
        /// Text09 to Text15 each have a null default, so getters return null until a value is set.
        /// </summary>
        public string Text09
        {
            get => GetValue<string>(Text09Key);
            set
            {
                SetValue(Text09Key, value);
            }
        }
        public string Text10
        {
            get => GetValue<string>(Text10Key);
            set
            {
                SetValue(Text10Key, value);
            }
        }
        public bool Flag74
        {
            get => GetValue<bool>(Flag74Key);
            set
            {
                SetValue(Flag74Key, value);
            }
        }
        public string Text11
        {
            get => GetValue<string>(Text11Key);
            set
            {
                SetValue(Text11Key, value);
            }
        }
        public string Text12
        {
            get => GetValue<string>(Text12Key);
            set
            {
                SetValue(Text12Key, value);
            }
        }
        public bool Flag75
        {
            get => GetValue<bool>(Flag75Key);
            set
            {
                SetValue(Flag75Key, value);
            }
        }
        public string Text13
        {
            get => GetValue<string>(Text13Key);
            set
            {
                SetValue(Text13Key, value);
            }
        }
        public string Text14
        {
            get => GetValue<string>(Text14Key);
            set
            {
                SetValue(Text14Key, value);
            }
        }
        public bool Flag76
        {
            get => GetValue<bool>(Flag76Key);
            set
            {
                SetValue(Flag76Key, value);
            }
        }
        public string Text15
        {
            get => GetValue<string>(Text15Key);
            set
            {
                SetValue(Text15Key, value);
            }
        }
        /// <summary>
        /// Protected, so types derived from Preferences can use this key as well.
        /// </summary>
        protected static readonly string CommonKey = Decode("~xj@_V^(< $s\u0007\u0003\u0017\u001AëôþððÏÃßß", "å\u0087e=aäãî³\u008E");
        private static readonly string Mode11Key = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§äøúÊßÜÈµ§½²¸\u0096", "¦lÚN\u009Aê");
        /// <summary>
        /// Hands the connection manager to PreferencesBase; this class adds no state of its own
        /// beyond its fields.
        /// </summary>
        public Preferences(WelreLio.Character.Data.IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }
        /// <summary>
        /// Registers a default for each key, then loads the cached fields, then copies values into
        /// Ixlerio.SharedOptions. The caches and the mirror are read only after all the SetDefault
        /// calls, so each key already has a default when it is read.
        /// </summary>
        protected override void InitializeDefaults()
        {
            SetDefault<bool>(Flag59Key, true);
            SetDefault<bool>(Flag60Key, false);
            SetDefault<int>(Number11Key, 0);
            SetDefault<float>(Number06Key, 0.5f);
            SetDefault<float>(Number08Key, 16);
            SetDefault<double>(Number09Key, 0.78);
            SetDefault<bool>(Flag56Key, false);
            SetDefault<bool>(Flag57Key, true);
            SetDefault<bool>(Flag58Key, true);
            SetDefault<bool>(Flag61Key, true);
            SetDefault<bool>(Flag03Key, true);
            // Uses the static DefaultFlag04 as it stands at this call, so changes made to it later
            // do not alter the registered default.
            SetDefault<bool>(Flag04Key, DefaultFlag04);
            SetDefault<bool>(Flag05Key, true);
            SetDefault<bool>(Flag06Key, true);
            SetDefault<bool>(Flag62Key, true);
            SetDefault<bool>(Flag63Key, true);
            SetDefault<float>(Number07Key, 0f);
            SetDefault<bool>(Flag64Key, false);
            SetDefault<bool>(Flag65Key, true);
            SetDefault<bool>(Flag66Key, false);
            SetDefault<bool>(Flag67Key, true);
            SetDefault<bool>(Flag77Key, true);
            SetDefault<bool>(Flag68Key, true);
            SetDefault<bool>(Flag69Key, true);
            SetDefault<bool>(Flag70Key, false);
            SetDefault<ModeH>(Mode08Key, ModeH.Normal);
            // default here is the zero value of Ixlerio.ModeI.
            SetDefault<Ixlerio.ModeI>(Mode09Key, default);
            SetDefault<ModeF>(Mode06Key, ModeF.Normal);
            SetDefault<ModeG>(Mode07Key, ModeG.Primary);
            SetDefault<ModeG>(Mode10Key, ModeG.Secondary);
            SetDefault<bool>(Flag71Key, true);
            SetDefault<bool>(Flag72Key, true);
            SetDefault<bool>(Flag73Key, false);
            // String keys use SetReferenceDefault, while value-type keys use SetDefault.
            SetReferenceDefault<string>(Text07Key, WelreLio.Common.AppDefaults.SharedText);
            // Indexing at 0 needs Ixlerio.Catalog.Names to hold at least one element at this
            // point.
            SetReferenceDefault<string>(Text08Key, Ixlerio.Catalog.Names[0]);
            SetDefault<WelreLio.Common.Options.ModeJ>(Mode11Key, WelreLio.Common.Options.ModeJ.Automatic);
            SetDefault<bool>(Flag55Key, true);
            SetDefault<bool>(Flag52Key, false);
            SetDefault<bool>(Flag53Key, true);
            // Registered as an int to match the Mode05 getter, which reads an int and casts it.
            SetDefault<int>(Mode05Key, 2);
            SetDefault<bool>(Flag54Key, false);
            SetReferenceDefault<string>(Text06Key, Decode("¼µª£Î¥¢Ù\u0099a,[R\u001BEB", "ìv»¦ÅÃ9Ú½"));
            SetDefault<bool>(Flag51Key, true);
            SetReferenceDefault<string>(Text05Key, null);
            SetDefault<bool>(Flag50Key, true);
            SetDefault<ModeC>(Mode03Key, ModeC.Normal);
            SetDefault<float>(Number01Key, 1.2f);
            SetDefault<float>(Number02Key, 1.6f);
            SetDefault<int>(Number03Key, 80);
            SetDefault<double>(Number04Key, 5);
            SetDefault<bool>(Flag37Key, true);
            SetDefault<bool>(Flag38Key, true);
            SetDefault<bool>(Flag39Key, false);
            SetDefault<bool>(Flag40Key, false);
            SetDefault<bool>(Flag41Key, false);
            SetDefault<Ixlerio.ModeD>(Mode04Key, Ixlerio.ModeD.Normal);
            SetDefault<int>(Number05Key, 75);
            SetDefault<bool>(Flag42Key, false);
            SetDefault<bool>(Flag43Key, false);
            SetDefault<bool>(Flag44Key, true);
            SetDefault<bool>(Flag45Key, false);
            SetDefault<bool>(Flag46Key, false);
            // Needs Ixlerio.Registry.Current to exist and have at least one entry when defaults
            // are set.
            SetReferenceDefault<string>(Text04Key, Ixlerio.Registry.Current.Entries[0].Name);
            SetDefault<bool>(Flag47Key, false);
            SetDefault<Ixlerio.ModeA>(Mode01Key, default);
            SetDefault<bool>(Flag48Key, true);
            SetDefault<bool>(Flag10Key, false);
            SetDefault<bool>(Flag11Key, true);
            SetDefault<bool>(Flag12Key, true);
            SetDefault<bool>(Flag49Key, true);
            SetDefault<bool>(Flag13Key, true);
            SetDefault<bool>(Flag19Key, true);
            SetDefault<bool>(Flag20Key, true);
            SetDefault<bool>(Flag21Key, true);
            SetDefault<bool>(Flag22Key, false);
            SetDefault<bool>(Flag23Key, true);
            SetDefault<bool>(Flag24Key, true);
            SetDefault<bool>(Flag25Key, true);
            SetDefault<bool>(Flag26Key, true);
            SetDefault<bool>(Flag27Key, true);
            SetDefault<bool>(Flag28Key, false);
            SetDefault<bool>(Flag29Key, false);
            SetDefault<bool>(Flag30Key, true);
            SetDefault<bool>(Flag31Key, true);
            SetDefault<bool>(Flag32Key, true);
            SetDefault<bool>(Flag33Key, false);
            SetDefault<bool>(Flag34Key, false);
            SetDefault<bool>(Flag35Key, true);
            SetDefault<bool>(Flag36Key, true);
            SetDefault<bool>(Flag14Key, true);
            SetDefault<bool>(Flag18Key, true);
            SetDefault<bool>(Flag09Key, true);
            SetDefault<bool>(Flag08Key, true);
            SetDefault<bool>(Flag07Key, false);
            SetDefault<bool>(Flag15Key, true);
            SetDefault<bool>(Flag16Key, false);
            SetDefault<bool>(Flag17Key, true);
            SetReferenceDefault<string>(Text03Key, null);
            SetDefault<WelreLio.Common.Options.ModeB>(Mode02Key, WelreLio.Common.Options.ModeB.Alternate);
            SetReferenceDefault<string>(Text01Key, Decode("\u008FèýúëÌÙ", "yãÓ\u008E-¤4\u009D?\u0002¡ö1Æ"));
            SetDefault<int>(Number10Key, 0);
            // Session duration and state start at 0 and false, the same as an untimed stop.
            SetDefault<int>(SessionSecondsKey, 0);
            SetReferenceDefault<string>(Text02Key, Decode("\u0082\u0097ðéþûì", ""));
            SetDefault<bool>(SessionActiveKey, false);
            SetDefault<bool>(Flag02Key, true);
            SetDefault<bool>(Flag01Key, true);
            SetReferenceDefault<string>(Text09Key, null);
            SetReferenceDefault<string>(Text10Key, null);
            SetDefault<bool>(Flag74Key, false);
            SetReferenceDefault<string>(Text11Key, null);
            SetReferenceDefault<string>(Text12Key, null);
            SetDefault<bool>(Flag75Key, false);
            SetReferenceDefault<string>(Text13Key, null);
            SetReferenceDefault<string>(Text14Key, null);
            SetDefault<bool>(Flag76Key, false);
            SetReferenceDefault<string>(Text15Key, null);
            // Cache loads read from the store, or fall back on the defaults registered above, so
            // the cached getters agree with the store from this point on.
            _flag69 = GetValue<bool>(Flag69Key);
            _mode06 = GetValue<ModeF>(Mode06Key);
            _mode07 = GetValue<ModeG>(Mode07Key);
            _mode10 = GetValue<ModeG>(Mode10Key);
            _flag73 = GetValue<bool>(Flag73Key);
            _mode08 = GetValue<ModeH>(Mode08Key);
            _mode09 = GetValue<Ixlerio.ModeI>(Mode09Key);
            // Pushes current values through the property getters so SharedOptions matches the
            // stored preferences before any setter runs.
            Ixlerio.SharedOptions.Number02 = Number02;
            Ixlerio.SharedOptions.Flag48 = Flag48;
            Ixlerio.SharedOptions.Flag48Mirror = Flag48;
            Ixlerio.SharedOptions.Flag49 = Flag49;
            Ixlerio.SharedOptions.Flag13 = Flag13;
            Ixlerio.SharedOptions.Flag35 = Flag35;
            Ixlerio.SharedOptions.Flag36 = Flag36;
            Ixlerio.SharedOptions.Flag55 = Flag55;
            // Constants rather than stored preferences: FixedFlagA is always set to true and
            // FixedFlagB to false here.
            Ixlerio.SharedOptions.FixedFlagA = true;
            Ixlerio.SharedOptions.Flag15 = Flag15;
            Ixlerio.SharedOptions.FixedFlagB = false;
            Ixlerio.SharedOptions.Flag14 = Flag14;
            Ixlerio.SharedOptions.Flag29 = Flag29;
            Ixlerio.SharedOptions.Flag30 = Flag30;
            Ixlerio.SharedOptions.Flag10 = Flag10;
            Ixlerio.SharedOptions.Text07 = Text07;
            Ixlerio.SharedOptions.Mode09 = Mode09;
        }
        /// <summary>
        /// Remaining keys, each built once by Decode in the type's static initialization and used
        /// by the property and default of the same name.
        /// </summary>
        private static readonly string SessionActiveKey = Decode("", "@ÌP\u000Bî¤åû¹\u0081\u001D");
        private static readonly string Flag02Key = Decode("Ý³º½±¼\u0087\u0099\u009D\u0094m$bmmPDB^&$997\u0008\r\u001F\u000Eèåê", "+°4¬Ê\u0003¡\u0089%");
        private static readonly string Flag01Key = Decode("àøÿúôÇÊÆÐ¯©à¹½\u0090\u009E\u0094\u0080isytoMECU^*", "");
        private static readonly string Flag03Key = Decode("", "CéÝÄ.y±[Ä£¿\u009B~");
        private static readonly string Flag04Key = Decode("úÒÙÜÞÝ¤¸ºµ\u008FÆ\u008B\u0097\u008Fna|~D", "");
        private static readonly string Flag05Key = Decode("cy`{wFMGS.&a7(\u0010\u0004\u0016\u0018òìãúøÆ", "");
        private static readonly string Flag06Key = Decode("õëÒÅÙÔß±¥¼´Ï\u008B\u0080\u009B\u008DdogmHFKYJ0\"&5\u0005", "");
        /// <summary>
        /// Holds the whole-second duration written by the SessionActive setter and read by
        /// LastSessionSeconds.
        /// </summary>
        private static readonly string SessionSecondsKey = Decode("úÒÙÜÞÝ¤¸ºµ\u008FÆ\u0083\u0097\u008Eq~ftUABSN!(=7\u0004\u0014", "/\u0017_õ\u0010áà\\ÕEê");
        private static readonly string Text02Key = Decode("", "Þ%Ì\u0093%XÙ\u0083");
        private static readonly string Text01Key = Decode("\tòâèðîÆÄÒÝÌè¯¡µ\u0086\u0085\u0095\u0093\u009CocuiKLCA[7?:5\u000F", "");
        private static readonly string Text09Key = Decode("¥®\u0086\u008C\u0094\u008Aeimpo\r_B]M$?52\u000C\r\u0011\u0003\u001FáåáÿÂÜÀÄÄ", "8çñÃÑ`Õ0ôè\u008C8[");
        private static readonly string Text10Key = Decode("\u007FdxBN@\\.$+&r\u0016\u0019\u0014\n\u0008éÿÿòÌÎÔÞÌ\u00A0¯§µ\u0093\u0091", "");
        private static readonly string Flag74Key = Decode("", "+t\u0019('NÙ\u0006£ê¤\u0085*");
        private static readonly string Text11Key = Decode("", "ÕE=\u00AD 5[");
        private static readonly string Text12Key = Decode("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'`eq]UCU3<", "ÛÊFÎ\t");
        private static readonly string Flag75Key = Decode("", "þÁ\u001B\u0088ïÆ³\u0011êlÊ");
        private static readonly string Text13Key = Decode("úãýùÃßÑÕ¡¬£ù®\u0097\u0083\u008B\u0083wzuepDAV", "+ë÷{J");
        private static readonly string Text14Key = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0085\u008EkskiAT]BS1.", "");
        private static readonly string Flag76Key = Decode("", "\u0004\u0085°xiàÇ");
        private static readonly string Text15Key = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u009Ds~`tOF@RP$%2*\u0008\u0003\n\u000F", "");
        private static readonly string Flag61Key = Decode("", "");
        private static readonly string Text07Key = Decode("ãèÄÎÊÄØª¨·ªÎ\u008E\u0080\u0081\u0099bjq|LF@RI\"-4", "ã|}µQ");
        private static readonly string Text08Key = Decode("bkEAKGY-)4+q\u0015\u001D\u0011\u0017îêøòýÎÀÒÔ¦½®±¸", "iDòqÃsZÕæ");
        private static readonly string Flag72Key = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0096\u0093j\u007FwaTTK[O*>8.:", "^CS¬sÃ¯ÖóÒ");
        private static readonly string Flag50Key = Decode("", "rîn\u0086|\u0005");
        private static readonly string Flag59Key = Decode("qzjpxVN\\Z%4`4)\u0017\u0005\u0012\u0019\u000Fïùõ÷ËÓÕ", "`xh¿\u009A&");
        private static readonly string Number06Key = Decode("áêúÀÈÆÞ¬ªµ¤ð\u0084\u0082\u009A\u0097c}yxpV\\V_%", "");
        private static readonly string Flag56Key = Decode("", "");
        private static readonly string Flag57Key = Decode("\u008Cvnt|RB@VY0d!*:\u0010\u0004\u0011\u000CíçñãêÄÏÛ", "$aJ-Í\u0093RÁn&");
        private static readonly string Flag58Key = Decode("\u0005\u000EæìôêúÈÎÑÈìº¸¸©\u0088\u0083\u0097\u0093d`svjLC]^ <*\"4\t\u000E\u001B\u0017ìîýá", "ÖÕäãàC\u0090ÈSðÊãè");
        private static readonly string Flag73Key = Decode("\u008Cvnt|RB@VY0d\"00\u0011\u0001\u0015\u0019çåöøìÄÏÇÓ·\u00AD»¾²\u0091\u008C\u009A\u008D", "\u001Dê=·ÜÂ\u009E");
        private static readonly string Flag62Key = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?{jT[Q_. ><-", "ÙG^Dâx7UQ°th");
        private static readonly string Flag63Key = Decode("\u009D\u0086\u009Eeoc}qEHG\u0015#%'6'\u0016\u001F\u001B\u0015öüçùèÃÃÆÖ²«§»·\u008D\u008B\u009C\u009DoikcyM^", "");
        private static readonly string Number07Key = Decode("N7)5?\u0013\r\u0001\u0015\u0018÷¥æñÏÒÉÝÈ°º°»¶\u0088\u008A", "K\u0093iõ\u0010");
        private static readonly string Flag64Key = Decode("", "Ô©põ0WÛ\u009Dv");
        private static readonly string Flag65Key = Decode("[@\\&\"<02\0\u000F\u0002V\u001EòùõøÊÄÕÙÊ¦£¦´\u0095\u0081\u0081\u0092\u0094fmguS", "¹Mù*+;;1\u0012\u009E");
        private static readonly string Flag66Key = Decode("", "³zÃz\u001D\u0091´{");
        private static readonly string Flag67Key = Decode("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$dkzEBYK#*$#1\n\0\u0011\u001BóûéùïÊÄÆÜ³", "\u0085f,¤r1e¾cds");
        private static readonly string Flag77Key = Decode("r{uq{WI]Y$;a73\r\u0006\u0013\rå÷áåéÓÙ", "´m$»\\¶ª");
        private static readonly string Flag68Key = Decode("ÈÍ£«±©\u0087\u0087\u0093\u0092\u008D(~|tUZYUR,\"4)", "");
        private static readonly string Flag69Key = Decode("\u0003\u0008äîêäøÊÈ×Êî´¦º«\u0097\u008F\u0089\u008CsooqsTY", "rzÖ¯Ï|E\u000E");
        private static readonly string Flag70Key = Decode("", "oi\u0010ÑxM{¤");
        private static readonly string Mode06Key = Decode("çìÀÊÖÈ¤¦¬³®Ê\u008F\u0097\u009F`}cbmHNJU!>! (", "£ÁBïÝ\u0001u\u009A]3");
        private static readonly string Mode07Key = Decode("AJZ (&>\u000C\n\u0015\u0004PñíôêÓÍÜÓÓ°ª¦°\u008F\u0089", "¶÷P2x\u0008\u0088");
        private static readonly string Mode10Key = Decode("", "");
        private static readonly string Mode08Key = Decode("", "");
        private static readonly string Mode09Key = Decode("',\0\n\u0016\u0008äæìóî\u008AÈÞÐ£¬§»»\u008F\u0083\u009F\u0093sn`{sWOB", "\" %ïþPI");
        private static readonly string Flag71Key = Decode("", "ÏU\u001Aú\u000B\u0099\u00AD,ÉK");
        private static readonly string Number11Key = Decode("", "/Ñ½5þ\u007F,L");
        private static readonly string Flag55Key = Decode("\u008Aplvrl@BP_2f=3-\u0008\n\u0011\u001Cõõâ", "ju\u0015\u0006");
        private static readonly string Flag52Key = Decode("N7)5?\u0013\r\u0001\u0015\u0018÷¥âøÓÓËÂÕ·¢¾\u00AD«\u0080\u0082\u0086\u0096b~eqqA", "");
        private static readonly string Flag53Key = Decode("ûàüÆÂÜÐÒ\u00A0¯¢ö¯\u0087\u009E\u0080\u009EtceppSYWT.&\"$", "É2\u0099õ\u0018ªE©ñ");
        private static readonly string Mode05Key = Decode("", "");
        private static readonly string Flag54Key = Decode("qzjpxVN\\Z%4` /\u0006\t\u0004\u000B\u000BéàðúÖÌÖØÌ¨\u00AD§", ".\u00AD+ù#Ù}%\u001B{\u009D]");
        private static readonly string Text06Key = Decode("", " ¼i\u0002Æ\u0090«");
        private static readonly string Flag51Key = Decode(" %;\u0003\t\u0001\u001Fïëêå³×ÃÝÎ°£¨¡´\u0096\u0087\u0093\u0096anbf", "");
        private static readonly string Text05Key = Decode("enFLTJZ(.1(L\r\u0015\u0011\u001Fðàç÷ÎÞÊÐÔ¨®´¶\u008C\u0083\u008B\u0087\u0088eyu|T", "");
        private static readonly string Number02Key = Decode("", "\u009AÏ\u0087W");
        private static readonly string Number03Key = Decode("bkEAKGY-)4+q\u0008\u0002\0\u001EñèäãÿÆÄÞß¯¼©¹³\u0090\u0098\u009B\u0083d", "å\u00A0\u0006\u0085ïO\u001BKgö®°");
        private static readonly string Number04Key = Decode("ZC]Y#?15\u0001\u000C\u0003Y\níãæýÉÜÌÙÑ±¦¼®\u0089\u0083\u009A\u009D", "");
        private static readonly string Flag37Key = Decode("", "ñSÁß\u0008Ú®ö");
        private static readonly string Flag38Key = Decode("þçùÅÏÃÝÑ¥¨§õ\u008C\u0086\u0084\u0092\u008DcudtP]D_Q0+;.\r\t\r\u0013\u0011÷", "õ£ªJ\u0007'l");
        private static readonly string Flag39Key = Decode("", "ÍWèÞÎK¦1\u0095\n\u0087B");
        private static readonly string Flag40Key = Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùôàïÉßÀÌ§«¤¿±\u0090\u008B\u009B\u008Ew{|d", "");
        private static readonly string Flag41Key = Decode("½¦¾\u0084\u008C\u0082\u0092\u0090ehg5LFDRM 4#5\u0013\u001C\t\u0019\u000FçîåñÉÓËÅÝ¤¯", "");
        private static readonly string Mode04Key = Decode("\u000FôèòþÐÌÞÔÛ¶â½µ\u0095\u008D\u009C\u0093\u0085ucanGG][\\0", "");
        private static readonly string Number05Key = Decode("æïÁÍ×Ë¥©\u00AD°¯Í\u0084\u009E\u008CetkmlLXE^P(9'2\u0018\u000C", "");
        private static readonly string Flag42Key = Decode("", "ê>úbå\u0016I\u0089");
        private static readonly string Flag43Key = Decode("ÈÍ£«±©\u0087\u0087\u0093\u0092\u008D(c{oGZUON*>'9\u000E\u0006\u0019\u0013\u000FðÿýúÏÊÃÚÒ®«£³", "");
        private static readonly string Flag44Key = Decode("", "\u008E\u0018à)[");
        private static readonly string Flag45Key = Decode("", "M©Î\u008F/\u0012i'væÁµ");
        private static readonly string Flag46Key = Decode("mVNT\\2\" 69\u0010D\u001F\u0017\u000BãþñãÒÆÂÃÐ\u00A0»£»\u0086\u008D\u0089\u0099\u008F`mprU@@CZ,?", "");
        private static readonly string Text04Key = Decode("", "\u0013Å$k¥¸è\u0088.");
        private static readonly string Flag47Key = Decode("gl@JVH$&,3.J\u0005\u001D\råôëíìÌØÅÈÞ¡¨»©\u008B\u008C\u009E\u0083\u009Frd{uNH^SM&-#?", "");
        private static readonly string Flag48Key = Decode("", "8¦ê\u0012há\\\u0008H9ó");
        private static readonly string Flag49Key = Decode("", "§\u0005\u00AD\u0006");
        private static readonly string Flag31Key = Decode("É²¢¨°®\u0086\u0084\u0092\u009Ds)`zhFYXV\\*80>\u0016\0\u0004\u001B\u001BêâöâÑÇÝÂ", "");
        private static readonly string Flag32Key = Decode("\u008Ethr~PL^T[6b=5\u0015\r\u001C\u001F\u0013çççýÅËÏ×Ù¯¥¿½§\u0096\u0082\u0086\u008F", "Â2ï\u001AlFf\u0087[Q5]");
        private static readonly string Flag33Key = Decode("", "k?/\u001F\u001F");
        private static readonly string Flag34Key = Decode("DI'/5%;\u000B\u000F\u0016\t¯æàâø×ÂÜÚ¬²ª°°\u008A\u0084\u009A\u008BaijxyM^XWQ5\":>\u001A\u0019\u001F\u0005\n", "{\u000C¨\u0004>");
        private static readonly string Flag21Key = Decode("{`|FB\\PR /\"v1\t\u0019\u0011\u0008ëçóûëÁÉÇÓµ¤ª", "");
        private static readonly string Flag22Key = Decode("åîÆÌÔÊÚ¨®±¨Ì\u0087\u009F\u0083\u009BudzxN\\TRr$.66", "9\u009FzBÃ");
        private static readonly string Flag23Key = Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×og{snHB\\R3\"\"0?\u0017\u000B\u0015\u0012\u001EåèúïÖÌÈÃ", "ð\u0085\u00051");
        private static readonly string Mode03Key = Decode("r{uq{WI]Y$;a82\u0010\u000E\u0001\nèèùüÿÌÄ", "");
        private static readonly string Flag24Key = Decode("ÿäøÂÎÀÜ®¤«¦ò\u008D\u0085\u0085\u009Dsn`vpVNTYK2,73\u000F\u000C\u001E\u0003\r", "Þí\n¸\u001EèÇQ\u0011¿");
        private static readonly string Flag25Key = Decode("\u0006\u000Fáí÷ëÅÉÍÐÏí¤¾¬º\u0095\u0084\u009A\u0098o\u007Fu}rG]D^&%995\u0016", "Y\u009C\u008Có");
        private static readonly string Flag26Key = Decode("çìÀÊÖÈ¤¦¬³®Ê\u0085\u009D\u008Dd{fx~H^V\\\"&->0\n\u0004\u001A\u000B", "G\u001BCñ\u0091ã \u0096$");
        private static readonly string Flag27Key = Decode("sxt~zTHZX':~91\u0011\t\0\u0013ïëããùÁÞÜÕ©©¥°¸\u008E\u008F\u009F\u008Cih`f", "");
        private static readonly string Flag28Key = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?vpRHGT2,>6*\u0011\r\u0010\u0012ìíáâîËÅÑÕ©¤¥", "ÕóÄ5\u0092ò \u0091");
        private static readonly string Flag29Key = Decode("®\u0097\u0089\u0095\u009Fpl~t{V\u0002]U5-<9(\u0010\u0007\u001B\u0017ååüôõÍÆØÖÔµ", "¦->ÌJ·)");
        private static readonly string Flag30Key = Decode("zc}yC_QU!,#y0\n\u0018\u0016\tôæëóïÈÂÜÜ®¨\u00A0·®\u0082\u0083\u009F\u0094iief", "Ñr\u0088=>gï\r");
        private static readonly string Flag35Key = Decode("[@\\&\"<02\0\u000F\u0002V\u000FôèâþÌÝÇÞÚª»²´\u0085\u0087\u009D\u0086\u0095db", "\u008C&\u0095âÓì\u00AD");
        private static readonly string Flag36Key = Decode("", "");
        private static readonly string Flag14Key = Decode("", "");
        private static readonly string Flag18Key = Decode("\u000E÷éõÿÓÍÁÕØ·å\u00A0¼\u008E\u0086\u0083\u009C\u0092cg{wKT", "÷\u0001Î¶f{\u000E&");
        private static readonly string Flag19Key = Decode("\u0008\rãëñéÇÇÓÒÍë¤º¾\u0084\u0086\u0080\u0082\u0098v\u007FjiUMBB\\#8", "!Z\u00A0\\ïX\u009C~S¦");
        private static readonly string Flag20Key = Decode("", "¿\u001C§å+5\u0082\n");
        private static readonly string Number01Key = Decode("\u0083\u0088goue{KOVIo& \"8\u0017\u0007\u001B\u0017åôþôÿÊÄÖ", "");
        private static readonly string Flag10Key = Decode("\u0086\u008F`jvhDFLSNj>!<\u0015\t\n\u0010\u000EðéþêúÀÂÆÒ¶¨¼¾½\u0096\u0098\u0092\u009D", "äñç8(¥\u0016ßÒ");
        private static readonly string Flag11Key = Decode("úãýùÃßÑÕ¡¬£ù\u00AD\u008D\u0083\u0084\u0096kg{c\u007FWKVN1'?#-\u0013\u0002\u001C\u001Dïð", "");
        private static readonly string Flag12Key = Decode("", "êÃmÇ¶JÆåÙ");
        private static readonly string Flag13Key = Decode("O4(2>\u0010\u000C\u001E\u0014\u001Bö¢ûóÆÀÃßÚ¬¿¾°\u008E\u0082\u009D\u009A\u0092ldd|R", "");
        private static readonly string Mode01Key = Decode("ÈÍ£«±©\u0087\u0087\u0093\u0092\u008D(c{oGZ\\VG*9'", "YEPÉ\t·ft`7\u0089;");
        private static readonly string Flag09Key = Decode("V_Q]';59=\0\u001F]\u0015ñíáæïËÛ×Ë´®«¦³\u008D\u008B\u0092\u008CiqkatL_VPK%!=8\t", "âa\u0013Îe³\u0006K");
        private static readonly string Flag08Key = Decode("", "");
        private static readonly string Flag07Key = Decode("\tòâèðîÆÄÒÝÌè©»®\u0080\u0085\u0095\u0094\u0092on\u007FvCQYZW?) *\r\r\u0017", "4],»S=ÎÕ");
        private static readonly string Flag15Key = Decode("äéÇÏÕÅÛ«¯¶©Ï\u008D\u0082\u0097\u0094im}~Q@@XX*>?;\u0005\u0015\u001C\u0010\u001FìíÿñëÏÂÚ", "2±ÑÞ¯¡\u000F<G\u0081ø");
        private static readonly string Flag16Key = Decode("", "(ÅÒ\u008CY¤$");
        private static readonly string Flag17Key = Decode("\u0007\u000CàêöèÄÆÌÓÎê£»½\u0085\u0097\u009C\u009C\u008Ae\u007Fw{ADEYU-!\"", "");
        private static readonly string Text03Key = Decode("", "");
        private static readonly string Mode02Key = Decode("", "");
        /// <summary>
        /// Public and mutable; it must be assigned before InitializeDefaults runs to change
        /// Flag04's default.
        /// </summary>
        public static bool DefaultFlag04 = false;
    }
}
