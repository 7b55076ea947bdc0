/*
 * Holds the client's persisted options as typed properties over a key-value store reached through
 * SettingsBase's GetValue and SetValue, with every key name produced once, at type initialization,
 * by DecodeKey. InitializeDefaults registers a default for each key a property uses, then loads
 * the few options kept in private fields, and finally copies a set of stored values into
 * Ixlerio.GlobalSettings. After that, properties whose setters also assign a GlobalSettings member
 * keep the two sides in step on each change. IsSessionActive also keeps an in-memory start time,
 * so switching it off records the session length in whole seconds under LastSessionSecondsKey.
 */
using System;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.Views;

namespace WelreLio.Client {

    /// <summary>
    /// Most properties are pass-through: the getter asks the base store for the typed value under a
    /// static key and the setter writes it back, so the store holds the only copy. There are three
    /// variations: setters that also assign a GlobalSettings member, properties backed by a private
    /// field that the getter returns without touching the store, and two enum properties read as
    /// int and cast. A new property needs its key field, its default registration and, where it
    /// applies, its GlobalSettings push to agree.
    /// </summary>
    public class Settings : SettingsBase {

        /// <summary>
        /// Start instant of the current session in UTC. It lives only in memory and is never
        /// stored, and it is null when no session was started through IsSessionActive on this
        /// instance. If a new instance finds the stored flag still true, it has no start time to
        /// measure from.
        /// </summary>
        private DateTime? sessionStartUtc;
        /// <summary>
        /// Private caches for the options whose getters skip the store. They start at their type
        /// defaults (false or the zero enum member) and are filled from the store near the end of
        /// InitializeDefaults. After that only the matching setter updates them, so a write to the
        /// same key by any other route leaves the cached value as it was.
        /// </summary>
        private bool option92Value;
        private PanelMode option94Value;
        private PanelPosition option95Value;
        private SortOrder option96Value;
        private global::Ixlerio.LayoutMode option97Value;
        private PanelPosition option98Value;
        private bool option102Value;

        /// <summary>
        /// The getter reads the stored flag, but the setter chooses its branch from the in-memory
        /// start time, not from the flag's previous stored value.
        /// </summary>
        public bool IsSessionActive {
            get { return GetValue<bool>(SessionActiveKey); }
            set {
                // Switching on always restarts the clock. Setting true twice discards the first
                // start time, and the later duration counts from the second call.
                if (value) {
                    sessionStartUtc = DateTime.UtcNow;
                } else if (sessionStartUtc.HasValue) {
                    TimeSpan elapsed = DateTime.UtcNow - sessionStartUtc.Value;
                    SetValue(LastSessionSecondsKey, (int)elapsed.TotalSeconds);
                    // Clearing the start time sends a second false in a row to the branch below,
                    // so it doesn't measure again from the old start.
                    sessionStartUtc = null;
                } else {
                    // Switching off with no recorded start stores 0 instead of leaving an older
                    // duration in place. This covers a stored flag that was already true when this
                    // instance was created, and false being set twice.
                    SetValue(LastSessionSecondsKey, 0);
                }
                // The flag is written last, after the duration, for every value, including one
                // equal to what is already stored.
                SetValue(SessionActiveKey, value);
            }
        }

        /// <summary>
        /// Pass-through property with nothing cached: each get returns whatever the base store
        /// reports for Option02Key, whose default of true is registered in InitializeDefaults.
        /// </summary>
        public bool Option02 {
            get { return GetValue<bool>(Option02Key); }
            set { SetValue(Option02Key, value); }
        }

        /// <summary>
        /// Builds a key string by XORing each character of encoded with a mask taken from the seed
        /// and the character's position, and returns a new string of the same length. The first
        /// four seed characters are summed into one char, and the cast wraps the sum modulo 65536.
        /// Any further seed characters play no part, and the indexing needs the seed to have at
        /// least four characters.
        /// </summary>
        private static string DecodeKey(string encoded, string seed) {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            // ToCharArray gives a separate array, so the loop edits the copy and the result is
            // built from it.
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // The % binds tighter than ^, so the mask is (key + i*7) % 255. It lies in 0..254
                // and changes only the low eight bits of a char. With seed "abcd", key =
                // 97+98+99+100 = 394, and the masks are 394 % 255 = 139 at i = 0, 401 % 255 = 146
                // at i = 1 and 408 % 255 = 153 at i = 2. Because XOR undoes itself, feeding the
                // output back in with the same seed returns the input.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool Option03 {
            get { return GetValue<bool>(Option03Key); }
            set { SetValue(Option03Key, value); }
        }

        public bool Option04 {
            get { return GetValue<bool>(Option04Key); }
            set { SetValue(Option04Key, value); }
        }

        public bool Option05 {
            get { return GetValue<bool>(Option05Key); }
            set { SetValue(Option05Key, value); }
        }

        public bool Option06 {
            get { return GetValue<bool>(Option06Key); }
            set { SetValue(Option06Key, value); }
        }

        public bool Option07 {
            get { return GetValue<bool>(Option07Key); }
            set { SetValue(Option07Key, value); }
        }

        /// <summary>
        /// Read-only here. The only writer in this class is the IsSessionActive setter, and the
        /// default of 0 is registered in InitializeDefaults, so the value is the last completed
        /// session's length in whole seconds, or 0.
        /// </summary>
        public int LastSessionSeconds {
            get { return GetValue<int>(LastSessionSecondsKey); }
        }

        /// <summary>
        /// String options are registered with RegisterNullableDefault, so a caller may get null
        /// back and may store null through the setter.
        /// </summary>
        public string Option09 {
            get { return GetValue<string>(Option09Key); }
            set { SetValue(Option09Key, value); }
        }

        public string Option10 {
            get { return GetValue<string>(Option10Key); }
            set { SetValue(Option10Key, value); }
        }

        public bool Option11 {
            get { return GetValue<bool>(Option11Key); }
            set { SetValue(Option11Key, value); }
        }

        public bool Option12 {
            get { return GetValue<bool>(Option12Key); }
            set { SetValue(Option12Key, value); }
        }

        public bool Option13 {
            get { return GetValue<bool>(Option13Key); }
            set { SetValue(Option13Key, value); }
        }

        /// <summary>
        /// Float pass-through with a registered default of 1.2f. The setter passes the value on as
        /// given, with no clamping.
        /// </summary>
        public float Option14 {
            get { return GetValue<float>(Option14Key); }
            set { SetValue(Option14Key, value); }
        }

        /// <summary>
        /// Stored and read under its own enum type, unlike Option54 and Option68, which read an int
        /// and cast it.
        /// </summary>
        public global::Ixlerio.RenderMode Option15 {
            get { return GetValue<global::Ixlerio.RenderMode>(Option15Key); }
            set { SetValue(Option15Key, value); }
        }

        /// <summary>
        /// Mirrored option: the store is written first, then GlobalSettings.Option16 gets the same
        /// value, so code reading GlobalSettings sees the change as soon as the set returns.
        /// InitializeDefaults also copies the stored value there once, so both sides agree before
        /// any set.
        /// </summary>
        public bool Option16 {
            get { return GetValue<bool>(Option16Key); }
            set {
                SetValue(Option16Key, value);
                global::Ixlerio.GlobalSettings.Option16 = value;
            }
        }

        public bool Option17 {
            get { return GetValue<bool>(Option17Key); }
            set {
                SetValue(Option17Key, value);
                global::Ixlerio.GlobalSettings.Option17 = value;
            }
        }

        public bool Option18 {
            get { return GetValue<bool>(Option18Key); }
            set { SetValue(Option18Key, value); }
        }

        /// <summary>
        /// Mirrored like Option16. The store write comes before the GlobalSettings assignment, and
        /// InitializeDefaults copies the stored value at start-up.
        /// </summary>
        public bool Option19 {
            get { return GetValue<bool>(Option19Key); }
            set {
                SetValue(Option19Key, value);
                global::Ixlerio.GlobalSettings.Option19 = value;
            }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option20 after the store write. The start-up copy in
        /// InitializeDefaults gives the global member the stored value before this setter is first
        /// used.
        /// </summary>
        public bool Option20 {
            get { return GetValue<bool>(Option20Key); }
            set {
                SetValue(Option20Key, value);
                global::Ixlerio.GlobalSettings.Option20 = value;
            }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option21 after each store write, and is also copied there
        /// during InitializeDefaults.
        /// </summary>
        public bool Option21 {
            get { return GetValue<bool>(Option21Key); }
            set {
                SetValue(Option21Key, value);
                global::Ixlerio.GlobalSettings.Option21 = value;
            }
        }

        public bool Option22 {
            get { return GetValue<bool>(Option22Key); }
            set { SetValue(Option22Key, value); }
        }

        public bool Option23 {
            get { return GetValue<bool>(Option23Key); }
            set { SetValue(Option23Key, value); }
        }

        /// <summary>
        /// Registered with a null default, so the getter returns null until a value is saved.
        /// </summary>
        public string Option24 {
            get { return GetValue<string>(Option24Key); }
            set { SetValue(Option24Key, value); }
        }

        /// <summary>
        /// Enum pass-through stored under ViewMode itself, with ViewMode.Standard registered as the
        /// default.
        /// </summary>
        public ViewMode Option25 {
            get { return GetValue<ViewMode>(Option25Key); }
            set { SetValue(Option25Key, value); }
        }

        public bool Option26 {
            get { return GetValue<bool>(Option26Key); }
            set { SetValue(Option26Key, value); }
        }

        /// <summary>
        /// Enum pass-through with ThemeMode.Default as its registered default.
        /// </summary>
        public ThemeMode Option27 {
            get { return GetValue<ThemeMode>(Option27Key); }
            set { SetValue(Option27Key, value); }
        }

        public bool Option28 {
            get { return GetValue<bool>(Option28Key); }
            set { SetValue(Option28Key, value); }
        }

        public bool Option29 {
            get { return GetValue<bool>(Option29Key); }
            set { SetValue(Option29Key, value); }
        }

        public bool Option30 {
            get { return GetValue<bool>(Option30Key); }
            set { SetValue(Option30Key, value); }
        }

        public bool Option31 {
            get { return GetValue<bool>(Option31Key); }
            set { SetValue(Option31Key, value); }
        }

        public bool Option32 {
            get { return GetValue<bool>(Option32Key); }
            set { SetValue(Option32Key, value); }
        }

        public bool Option33 {
            get { return GetValue<bool>(Option33Key); }
            set { SetValue(Option33Key, value); }
        }

        public bool Option34 {
            get { return GetValue<bool>(Option34Key); }
            set { SetValue(Option34Key, value); }
        }

        public bool Option35 {
            get { return GetValue<bool>(Option35Key); }
            set { SetValue(Option35Key, value); }
        }

        public bool Option36 {
            get { return GetValue<bool>(Option36Key); }
            set { SetValue(Option36Key, value); }
        }

        public bool Option37 {
            get { return GetValue<bool>(Option37Key); }
            set { SetValue(Option37Key, value); }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option38 on each set. The registered default is false, and
        /// InitializeDefaults copies the stored value at start-up.
        /// </summary>
        public bool Option38 {
            get { return GetValue<bool>(Option38Key); }
            set {
                SetValue(Option38Key, value);
                global::Ixlerio.GlobalSettings.Option38 = value;
            }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option39, which receives the stored value at start-up as
        /// well as on each set.
        /// </summary>
        public bool Option39 {
            get { return GetValue<bool>(Option39Key); }
            set {
                SetValue(Option39Key, value);
                global::Ixlerio.GlobalSettings.Option39 = value;
            }
        }

        public bool Option40 {
            get { return GetValue<bool>(Option40Key); }
            set { SetValue(Option40Key, value); }
        }

        public bool Option41 {
            get { return GetValue<bool>(Option41Key); }
            set { SetValue(Option41Key, value); }
        }

        public bool Option42 {
            get { return GetValue<bool>(Option42Key); }
            set { SetValue(Option42Key, value); }
        }

        public bool Option43 {
            get { return GetValue<bool>(Option43Key); }
            set { SetValue(Option43Key, value); }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option44 after the store write, and receives the stored
        /// value in InitializeDefaults.
        /// </summary>
        public bool Option44 {
            get { return GetValue<bool>(Option44Key); }
            set {
                SetValue(Option44Key, value);
                global::Ixlerio.GlobalSettings.Option44 = value;
            }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option45 in the same store-then-global order, and is also
        /// copied there at start-up.
        /// </summary>
        public bool Option45 {
            get { return GetValue<bool>(Option45Key); }
            set {
                SetValue(Option45Key, value);
                global::Ixlerio.GlobalSettings.Option45 = value;
            }
        }

        /// <summary>
        /// Float mirror: the registered default is 1.6f, and the stored value is copied into
        /// GlobalSettings.Option46 both at start-up and on each set.
        /// </summary>
        public float Option46 {
            get { return GetValue<float>(Option46Key); }
            set {
                SetValue(Option46Key, value);
                global::Ixlerio.GlobalSettings.Option46 = value;
            }
        }

        /// <summary>
        /// Int pass-through with a registered default of 80. The setter applies no range check.
        /// </summary>
        public int Option47 {
            get { return GetValue<int>(Option47Key); }
            set { SetValue(Option47Key, value); }
        }

        /// <summary>
        /// Double pass-through with a registered default of 5.
        /// </summary>
        public double Option48 {
            get { return GetValue<double>(Option48Key); }
            set { SetValue(Option48Key, value); }
        }

        public bool Option49 {
            get { return GetValue<bool>(Option49Key); }
            set { SetValue(Option49Key, value); }
        }

        public bool Option50 {
            get { return GetValue<bool>(Option50Key); }
            set { SetValue(Option50Key, value); }
        }

        public bool Option51 {
            get { return GetValue<bool>(Option51Key); }
            set { SetValue(Option51Key, value); }
        }

        public bool Option52 {
            get { return GetValue<bool>(Option52Key); }
            set { SetValue(Option52Key, value); }
        }

        public bool Option53 {
            get { return GetValue<bool>(Option53Key); }
            set { SetValue(Option53Key, value); }
        }

        /// <summary>
        /// The getter reads the stored value as int and casts it to QualityLevel, while the setter
        /// passes the enum itself to SetValue and the default is registered as
        /// QualityLevel.Standard. A stored int that matches no named member still casts without
        /// error and comes back as that raw value.
        /// </summary>
        public global::Ixlerio.QualityLevel Option54 {
            get { return (global::Ixlerio.QualityLevel)GetValue<int>(Option54Key); }
            set { SetValue(Option54Key, value); }
        }

        /// <summary>
        /// Int pass-through with a registered default of 75.
        /// </summary>
        public int Option55 {
            get { return GetValue<int>(Option55Key); }
            set { SetValue(Option55Key, value); }
        }

        public bool Option56 {
            get { return GetValue<bool>(Option56Key); }
            set { SetValue(Option56Key, value); }
        }

        public bool Option57 {
            get { return GetValue<bool>(Option57Key); }
            set { SetValue(Option57Key, value); }
        }

        public bool Option58 {
            get { return GetValue<bool>(Option58Key); }
            set { SetValue(Option58Key, value); }
        }

        public bool Option59 {
            get { return GetValue<bool>(Option59Key); }
            set { SetValue(Option59Key, value); }
        }

        public bool Option60 {
            get { return GetValue<bool>(Option60Key); }
            set { SetValue(Option60Key, value); }
        }

        public string Option61 {
            get { return GetValue<string>(Option61Key); }
            set { SetValue(Option61Key, value); }
        }

        public bool Option62 {
            get { return GetValue<bool>(Option62Key); }
            set { SetValue(Option62Key, value); }
        }

        /// <summary>
        /// One stored flag drives two GlobalSettings members. Both get the same value here and
        /// again in InitializeDefaults, so this class never leaves them different.
        /// </summary>
        public bool Option63 {
            get { return GetValue<bool>(Option63Key); }
            set {
                SetValue(Option63Key, value);
                global::Ixlerio.GlobalSettings.Option63A = value;
                global::Ixlerio.GlobalSettings.Option63B = value;
            }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option64 on set and at start-up.
        /// </summary>
        public bool Option64 {
            get { return GetValue<bool>(Option64Key); }
            set {
                SetValue(Option64Key, value);
                global::Ixlerio.GlobalSettings.Option64 = value;
            }
        }

        public bool Option65 {
            get { return GetValue<bool>(Option65Key); }
            set { SetValue(Option65Key, value); }
        }

        /// <summary>
        /// Registered with a null default, so null means nothing has been saved or null was stored.
        /// </summary>
        public string Option66 {
            get { return GetValue<string>(Option66Key); }
            set { SetValue(Option66Key, value); }
        }

        public bool Option67 {
            get { return GetValue<bool>(Option67Key); }
            set { SetValue(Option67Key, value); }
        }

        /// <summary>
        /// Same int-then-cast read as Option54. The default is registered as the int 2, so until a
        /// value is saved the getter returns (SyncMode)2.
        /// </summary>
        public SyncMode Option68 {
            get { return (SyncMode)GetValue<int>(Option68Key); }
            set { SetValue(Option68Key, value); }
        }

        public bool Option69 {
            get { return GetValue<bool>(Option69Key); }
            set { SetValue(Option69Key, value); }
        }

        public bool Option70 {
            get { return GetValue<bool>(Option70Key); }
            set { SetValue(Option70Key, value); }
        }

        public bool Option71 {
            get { return GetValue<bool>(Option71Key); }
            set { SetValue(Option71Key, value); }
        }

        public string Option72 {
            get { return GetValue<string>(Option72Key); }
            set { SetValue(Option72Key, value); }
        }

        /// <summary>
        /// Mirrors into GlobalSettings.Option73 after the store write. Its default is true, and
        /// InitializeDefaults copies the stored value at start-up.
        /// </summary>
        public bool Option73 {
            get { return GetValue<bool>(Option73Key); }
            set {
                SetValue(Option73Key, value);
                global::Ixlerio.GlobalSettings.Option73 = value;
            }
        }

        public bool Option74 {
            get { return GetValue<bool>(Option74Key); }
            set { SetValue(Option74Key, value); }
        }

        public bool Option75 {
            get { return GetValue<bool>(Option75Key); }
            set { SetValue(Option75Key, value); }
        }

        public bool Option76 {
            get { return GetValue<bool>(Option76Key); }
            set { SetValue(Option76Key, value); }
        }

        public bool Option77 {
            get { return GetValue<bool>(Option77Key); }
            set { SetValue(Option77Key, value); }
        }

        public bool Option78 {
            get { return GetValue<bool>(Option78Key); }
            set { SetValue(Option78Key, value); }
        }

        public bool Option79 {
            get { return GetValue<bool>(Option79Key); }
            set { SetValue(Option79Key, value); }
        }

        /// <summary>
        /// Float pass-through defaulting to 0.5f. Like the other numeric options, it accepts any
        /// value the caller passes.
        /// </summary>
        public float Option80 {
            get { return GetValue<float>(Option80Key); }
            set { SetValue(Option80Key, value); }
        }

        /// <summary>
        /// Float pass-through defaulting to 0f.
        /// </summary>
        public float Option81 {
            get { return GetValue<float>(Option81Key); }
            set { SetValue(Option81Key, value); }
        }

        /// <summary>
        /// Float pass-through defaulting to 16f.
        /// </summary>
        public float Option82 {
            get { return GetValue<float>(Option82Key); }
            set { SetValue(Option82Key, value); }
        }

        /// <summary>
        /// Double pass-through defaulting to 0.78.
        /// </summary>
        public double Option83 {
            get { return GetValue<double>(Option83Key); }
            set { SetValue(Option83Key, value); }
        }

        public int Option84 {
            get { return GetValue<int>(Option84Key); }
            set { SetValue(Option84Key, value); }
        }

        public bool Option85 {
            get { return GetValue<bool>(Option85Key); }
            set { SetValue(Option85Key, value); }
        }

        public bool Option86 {
            get { return GetValue<bool>(Option86Key); }
            set { SetValue(Option86Key, value); }
        }

        public bool Option87 {
            get { return GetValue<bool>(Option87Key); }
            set { SetValue(Option87Key, value); }
        }

        public bool Option88 {
            get { return GetValue<bool>(Option88Key); }
            set { SetValue(Option88Key, value); }
        }

        public bool Option89 {
            get { return GetValue<bool>(Option89Key); }
            set { SetValue(Option89Key, value); }
        }

        public bool Option90 {
            get { return GetValue<bool>(Option90Key); }
            set { SetValue(Option90Key, value); }
        }

        public bool Option91 {
            get { return GetValue<bool>(Option91Key); }
            set { SetValue(Option91Key, value); }
        }

        /// <summary>
        /// Cached option: the getter returns only the private field, so it reflects the store as of
        /// InitializeDefaults or of the last set through this property. The field is assigned
        /// before SetValue, so any read of the property from that point on, including one made
        /// while the store is being written, sees the new value.
        /// </summary>
        public bool Option92 {
            get { return option92Value; }
            set {
                option92Value = value;
                SetValue(Option92Key, value);
            }
        }

        public bool Option93 {
            get { return GetValue<bool>(Option93Key); }
            set { SetValue(Option93Key, value); }
        }

        /// <summary>
        /// Cached enum option with PanelMode.Default registered as its default. The field is
        /// assigned before the store write, as in Option92.
        /// </summary>
        public PanelMode Option94 {
            get { return option94Value; }
            set {
                option94Value = value;
                SetValue(Option94Key, value);
            }
        }

        /// <summary>
        /// Cached PanelPosition option, registered with Left as its default. It has its own key and
        /// field, separate from Option98.
        /// </summary>
        public PanelPosition Option95 {
            get { return option95Value; }
            set {
                option95Value = value;
                SetValue(Option95Key, value);
            }
        }

        /// <summary>
        /// Cached SortOrder option, loaded from the store in InitializeDefaults after its default
        /// of SortOrder.Default is registered.
        /// </summary>
        public SortOrder Option96 {
            get { return option96Value; }
            set {
                option96Value = value;
                SetValue(Option96Key, value);
            }
        }

        /// <summary>
        /// Combines both patterns: cached field, store write, then GlobalSettings push, in that
        /// order. InitializeDefaults loads the field before it pushes Option97 to GlobalSettings,
        /// so that push reads the loaded value and not the field's zero default.
        /// </summary>
        public global::Ixlerio.LayoutMode Option97 {
            get { return option97Value; }
            set {
                option97Value = value;
                SetValue(Option97Key, value);
                global::Ixlerio.GlobalSettings.Option97 = value;
            }
        }

        /// <summary>
        /// Same PanelPosition type as Option95 but registered with Right as its default, with a
        /// separate key and cache field.
        /// </summary>
        public PanelPosition Option98 {
            get { return option98Value; }
            set {
                option98Value = value;
                SetValue(Option98Key, value);
            }
        }

        public bool Option99 {
            get { return GetValue<bool>(Option99Key); }
            set { SetValue(Option99Key, value); }
        }

        /// <summary>
        /// Int pass-through with a registered default of 0.
        /// </summary>
        public int Option100 {
            get { return GetValue<int>(Option100Key); }
            set { SetValue(Option100Key, value); }
        }

        public bool Option101 {
            get { return GetValue<bool>(Option101Key); }
            set { SetValue(Option101Key, value); }
        }

        /// <summary>
        /// Cached bool option defaulting to false. The getter shows the store's value only as of
        /// InitializeDefaults or of this setter's last call.
        /// </summary>
        public bool Option102 {
            get { return option102Value; }
            set {
                option102Value = value;
                SetValue(Option102Key, value);
            }
        }

        /// <summary>
        /// String mirror: the value, null included, goes to both the store and
        /// GlobalSettings.Option103. Its default is CoreDefaults.DefaultValue, read when
        /// InitializeDefaults runs.
        /// </summary>
        public string Option103 {
            get { return GetValue<string>(Option103Key); }
            set {
                SetValue(Option103Key, value);
                global::Ixlerio.GlobalSettings.Option103 = value;
            }
        }

        /// <summary>
        /// String pass-through whose default comes from the first entry of
        /// Ixlerio.KnownValues.Values when the defaults are registered.
        /// </summary>
        public string Option104 {
            get { return GetValue<string>(Option104Key); }
            set { SetValue(Option104Key, value); }
        }

        /// <summary>
        /// Enum pass-through stored under ViewStyle, with ViewStyle.Compact registered as the
        /// default.
        /// </summary>
        public ViewStyle Option105 {
            get { return GetValue<ViewStyle>(Option105Key); }
            set { SetValue(Option105Key, value); }
        }

        /// <summary>
        /// Plain string option registered with a null default, like Option107, Option109,
        /// Option110, Option112, Option113 and Option115.
        /// </summary>
        public string Option106 {
            get { return GetValue<string>(Option106Key); }
            set { SetValue(Option106Key, value); }
        }

        public string Option107 {
            get { return GetValue<string>(Option107Key); }
            set { SetValue(Option107Key, value); }
        }

        public bool Option108 {
            get { return GetValue<bool>(Option108Key); }
            set { SetValue(Option108Key, value); }
        }

        public string Option109 {
            get { return GetValue<string>(Option109Key); }
            set { SetValue(Option109Key, value); }
        }

        public string Option110 {
            get { return GetValue<string>(Option110Key); }
            set { SetValue(Option110Key, value); }
        }

        public bool Option111 {
            get { return GetValue<bool>(Option111Key); }
            set { SetValue(Option111Key, value); }
        }

        public string Option112 {
            get { return GetValue<string>(Option112Key); }
            set { SetValue(Option112Key, value); }
        }

        public string Option113 {
            get { return GetValue<string>(Option113Key); }
            set { SetValue(Option113Key, value); }
        }

        public bool Option114 {
            get { return GetValue<bool>(Option114Key); }
            set { SetValue(Option114Key, value); }
        }

        public string Option115 {
            get { return GetValue<string>(Option115Key); }
            set { SetValue(Option115Key, value); }
        }

        /// <summary>
        /// Only hands the connection manager to SettingsBase. The cached fields stay at their type
        /// defaults, and GlobalSettings is left untouched, until InitializeDefaults runs.
        /// </summary>
        public Settings(IClientDataConnectionManager connectionManager) : base(connectionManager) { }


        /// <summary>
        /// Works in three phases whose order matters: it registers a default for every key a
        /// property uses, then reads the cached options, then copies stored values into
        /// GlobalSettings. The static key fields are already set when this instance method runs,
        /// because static initializers complete before the first instance of the type is created.
        /// </summary>
        protected override void InitializeDefaults() {

            RegisterDefault<bool>(Option77Key, true);
            RegisterDefault<bool>(Option78Key, false);

            RegisterDefault<int>(Option100Key, 0);
            RegisterDefault<float>(Option80Key, 0.5f);
            RegisterDefault<float>(Option82Key, 16f);
            RegisterDefault<double>(Option83Key, 0.78);

            RegisterDefault<bool>(Option74Key, false);
            RegisterDefault<bool>(Option75Key, true);
            RegisterDefault<bool>(Option76Key, true);

            RegisterDefault<bool>(Option79Key, true);

            RegisterDefault<bool>(Option04Key, true);
            // Reads the public static Option05Default at this moment. Code that wants a different
            // default has to assign it before InitializeDefaults runs, since later changes don't
            // alter the argument already passed here.
            RegisterDefault<bool>(Option05Key, Option05Default);
            RegisterDefault<bool>(Option06Key, true);
            RegisterDefault<bool>(Option07Key, true);
            RegisterDefault<bool>(Option85Key, true);
            RegisterDefault<bool>(Option86Key, true);
            RegisterDefault<float>(Option81Key, 0f);
            RegisterDefault<bool>(Option87Key, false);
            RegisterDefault<bool>(Option88Key, true);
            RegisterDefault<bool>(Option89Key, false);
            RegisterDefault<bool>(Option90Key, true);
            RegisterDefault<bool>(ExtraOptionKey, true);
            RegisterDefault<bool>(Option91Key, true);
            RegisterDefault<bool>(Option92Key, true);
            RegisterDefault<bool>(Option93Key, false);
            // The defaults for the seven cached options are all registered in this phase, before
            // the loads at the end of the method read those keys.
            RegisterDefault<SortOrder>(Option96Key, SortOrder.Default);
            RegisterDefault<global::Ixlerio.LayoutMode>(Option97Key, global::Ixlerio.LayoutMode.Default);
            RegisterDefault<PanelMode>(Option94Key, PanelMode.Default);
            RegisterDefault<PanelPosition>(Option95Key, PanelPosition.Left);
            RegisterDefault<PanelPosition>(Option98Key, PanelPosition.Right);
            RegisterDefault<bool>(Option99Key, true);
            RegisterDefault<bool>(Option101Key, true);
            RegisterDefault<bool>(Option102Key, false);

            // Every string key is registered through RegisterNullableDefault, which accepts null
            // as a default, as the Option66 and Option24 registrations below do.
            RegisterNullableDefault<string>(Option103Key, CoreDefaults.DefaultValue);
            // The default is whatever Ixlerio.KnownValues.Values holds at index 0 when this line
            // runs, so it follows that collection's order at start-up and is not a fixed literal.
            RegisterNullableDefault<string>(Option104Key, global::Ixlerio.KnownValues.Values[0]);
            RegisterDefault<ViewStyle>(Option105Key, ViewStyle.Compact);
            RegisterDefault<bool>(Option73Key, true);
            RegisterDefault<bool>(Option69Key, false);
            RegisterDefault<bool>(Option70Key, true);
            // Registered as int and not as SyncMode, matching the int read in the Option68 getter.
            RegisterDefault<int>(Option68Key, 2);
            RegisterDefault<bool>(Option71Key, false);
            RegisterNullableDefault<string>(Option72Key, DecodeKey("", "\u0093\u0092ãþ"));
            RegisterDefault<bool>(Option67Key, true);
            RegisterNullableDefault<string>(Option66Key, null);
            RegisterDefault<bool>(Option65Key, true);
            RegisterDefault<ThemeMode>(Option27Key, ThemeMode.Default);
            RegisterDefault<float>(Option14Key, 1.2f);
            RegisterDefault<float>(Option46Key, 1.6f);
            RegisterDefault<int>(Option47Key, 80);
            RegisterDefault<double>(Option48Key, 5d);
            RegisterDefault<bool>(Option49Key, true);
            RegisterDefault<bool>(Option50Key, true);
            RegisterDefault<bool>(Option51Key, false);
            RegisterDefault<bool>(Option52Key, false);
            RegisterDefault<bool>(Option53Key, false);
            // Registered under the enum type even though the getter reads an int and casts it. The
            // default value is QualityLevel.Standard.
            RegisterDefault<global::Ixlerio.QualityLevel>(Option54Key, global::Ixlerio.QualityLevel.Standard);
            RegisterDefault<int>(Option55Key, 75);
            RegisterDefault<bool>(Option56Key, false);
            RegisterDefault<bool>(Option57Key, false);
            RegisterDefault<bool>(Option58Key, true);
            RegisterDefault<bool>(Option59Key, false);
            RegisterDefault<bool>(Option60Key, false);
            // Evaluated during registration: Ixlerio.Registry.Current has to be set and have an
            // item at index 0 when this line runs, and that item's Id becomes the default.
            RegisterNullableDefault<string>(Option61Key, global::Ixlerio.Registry.Current.Items[0].Id);
            RegisterDefault<bool>(Option62Key, false);
            RegisterDefault<global::Ixlerio.RenderMode>(Option15Key, global::Ixlerio.RenderMode.Default);
            RegisterDefault<bool>(Option63Key, true);
            RegisterDefault<bool>(Option16Key, false);
            RegisterDefault<bool>(Option17Key, true);
            RegisterDefault<bool>(Option18Key, true);
            RegisterDefault<bool>(Option64Key, true);
            RegisterDefault<bool>(Option19Key, true);
            RegisterDefault<bool>(Option28Key, true);
            RegisterDefault<bool>(Option29Key, true);
            RegisterDefault<bool>(Option30Key, true);
            RegisterDefault<bool>(Option31Key, false);
            RegisterDefault<bool>(Option32Key, true);
            RegisterDefault<bool>(Option33Key, true);
            RegisterDefault<bool>(Option34Key, true);
            RegisterDefault<bool>(Option35Key, true);
            RegisterDefault<bool>(Option36Key, true);
            RegisterDefault<bool>(Option37Key, false);
            RegisterDefault<bool>(Option38Key, false);
            RegisterDefault<bool>(Option39Key, true);
            RegisterDefault<bool>(Option40Key, true);
            RegisterDefault<bool>(Option41Key, true);
            RegisterDefault<bool>(Option42Key, false);
            RegisterDefault<bool>(Option43Key, false);
            RegisterDefault<bool>(Option44Key, true);
            RegisterDefault<bool>(Option45Key, true);
            RegisterDefault<bool>(Option20Key, true);
            RegisterDefault<bool>(Option26Key, true);
            RegisterDefault<bool>(Option13Key, true);
            RegisterDefault<bool>(Option12Key, true);
            RegisterDefault<bool>(Option11Key, false);
            RegisterDefault<bool>(Option21Key, true);
            RegisterDefault<bool>(Option22Key, false);
            RegisterDefault<bool>(Option23Key, true);
            RegisterNullableDefault<string>(Option24Key, null);
            RegisterDefault<ViewMode>(Option25Key, ViewMode.Standard);
            RegisterNullableDefault<string>(Option09Key, DecodeKey("", ""));
            RegisterDefault<int>(Option84Key, 0);
            // The session duration starts at 0, so LastSessionSeconds reads 0 until a session is
            // switched off on some instance.
            RegisterDefault<int>(LastSessionSecondsKey, 0);
            RegisterNullableDefault<string>(Option10Key, DecodeKey("CT±¦¿¸\u00AD", ""));
            // The session flag defaults to false, so on a fresh store IsSessionActive reads false
            // and no start time exists.
            RegisterDefault<bool>(SessionActiveKey, false);
            RegisterDefault<bool>(Option03Key, true);
            RegisterDefault<bool>(Option02Key, true);
            RegisterNullableDefault<string>(Option106Key, null);
            RegisterNullableDefault<string>(Option107Key, null);
            RegisterDefault<bool>(Option108Key, false);
            RegisterNullableDefault<string>(Option109Key, null);
            RegisterNullableDefault<string>(Option110Key, null);
            RegisterDefault<bool>(Option111Key, false);
            RegisterNullableDefault<string>(Option112Key, null);
            RegisterNullableDefault<string>(Option113Key, null);
            RegisterDefault<bool>(Option114Key, false);
            RegisterNullableDefault<string>(Option115Key, null);

            // The cached fields are loaded only after all registrations, so each read happens with
            // its key's default already registered. Until these assignments the cached getters
            // return type defaults.
            option92Value = GetValue<bool>(Option92Key);
            option94Value = GetValue<PanelMode>(Option94Key);
            option95Value = GetValue<PanelPosition>(Option95Key);
            option98Value = GetValue<PanelPosition>(Option98Key);
            option102Value = GetValue<bool>(Option102Key);
            option96Value = GetValue<SortOrder>(Option96Key);
            option97Value = GetValue<global::Ixlerio.LayoutMode>(Option97Key);

            // Copies stored values into the shared GlobalSettings so it matches this object before
            // any setter runs. Each right-hand side goes through the property getter, so Option97
            // reads the field loaded just above.
            global::Ixlerio.GlobalSettings.Option46 = Option46;
            global::Ixlerio.GlobalSettings.Option63A = Option63;
            global::Ixlerio.GlobalSettings.Option63B = Option63;
            global::Ixlerio.GlobalSettings.Option64 = Option64;
            global::Ixlerio.GlobalSettings.Option19 = Option19;
            global::Ixlerio.GlobalSettings.Option44 = Option44;
            global::Ixlerio.GlobalSettings.Option45 = Option45;
            global::Ixlerio.GlobalSettings.Option73 = Option73;
            // FixedOptionA and FixedOptionB get constants and not a stored option, so no property
            // in this class changes them after this point.
            global::Ixlerio.GlobalSettings.FixedOptionA = true;
            global::Ixlerio.GlobalSettings.Option21 = Option21;
            global::Ixlerio.GlobalSettings.FixedOptionB = false;
            global::Ixlerio.GlobalSettings.Option20 = Option20;
            global::Ixlerio.GlobalSettings.Option38 = Option38;
            global::Ixlerio.GlobalSettings.Option39 = Option39;
            global::Ixlerio.GlobalSettings.Option16 = Option16;
            global::Ixlerio.GlobalSettings.Option103 = Option103;
            global::Ixlerio.GlobalSettings.Option97 = Option97;
        }


        /// <summary>
        /// Key names are static readonly fields computed by DecodeKey when the type is initialized,
        /// shared by every instance and fixed from then on. Each property relies on its own key,
        /// and two fields producing the same string would make their options share one stored
        /// value.
        /// </summary>
        private static readonly string Option82Key = DecodeKey("kPLVRL \"0?\u0012F\t\u0019\u0013ðøûãÅ", "\u009CBOì\u009DZËfåú£");
        private static readonly string Option83Key = DecodeKey("\u008Ethr~PL^T[6b=5\u0015\r\u001C\u0005\u0014þî", "ÀS*À»\u0095=");
        private static readonly string Option78Key = DecodeKey("ajz@HF^,*5$p\u0004\u000F\u0007\u0013÷éûóñÅØÆÚ²¢¯¡¹\u0087\u009E\u0099\u0097u`fa", "y³A¢\u0089×eJ}Ð8");
        private static readonly string SessionActiveKey = DecodeKey("®¦\u00AD\u0088\u0082\u0091\u0098ua`x3MX@L.)';;", "\u001A\u0082ðB5DäÛ");
        private static readonly string Option03Key = DecodeKey("", "É¿)\u001B[\u0006\u0097");
        private static readonly string Option02Key = DecodeKey("¢º¡´¶\u0085\u008C\u0080\u0092ld?t~UYQC+='6-\u000B\u0003\u0001\u0017àä", "");
        private static readonly string Option04Key = DecodeKey("CY@[W&-'3\u000E\u0006A\u0012\u0012ââþüÓÂÏÇß«¯¢", ";¸Ál\u0097£ì*\u0008¢t\u001B\u0003t");
        private static readonly string Option05Key = DecodeKey("", "q$ \u001D4ºz-\u001EÃ");
        private static readonly string Option06Key = DecodeKey("g}dwKJQCW*\"};\u0014\u001C\0\u0012\u001CöàÿöÄÂ", "\u0083m^¶m_");
        private static readonly string Option07Key = DecodeKey("ñçîÉÅÐÛµ¡\u00A0¸ó\u0087\u0084\u009F\u0089`k{atJO]N4.:99", "");
        private static readonly string LastSessionSecondsKey = DecodeKey("óéÐËÇÖÝ·£¾¶ñ\u008A\u008C\u0087\u008Fq\u007F\u007FlvKHG^!&>3-", "\"f\u008B~");
        private static readonly string Option84Key = DecodeKey("TL3&8;>\u0012\u0004\u001B\u0015¬úóÿûÈÍÅß³»¦¹³", "ð\u0004`ß5ðù");
        private static readonly string Option10Key = DecodeKey("", "`>\u0090+KM\rÚÕ´-Ýµ");
        private static readonly string Option09Key = DecodeKey("", "ìÊo½á\u0010\u008A0");
        private static readonly string Option106Key = DecodeKey("FO!-7+\u0005\t\r\u0010\u000F\u00ADÿâýíÄßÕÒ¬\u00AD±£¿\u0081\u0085\u0081\u009Fa}\u007Feg", "");
        private static readonly string Option107Key = DecodeKey("", "");
        private static readonly string Option108Key = DecodeKey("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$dkzV_[C;", "oË=D\u008Ds/");
        private static readonly string Option109Key = DecodeKey("", "\u0010\u0014LõA2");
        private static readonly string Option110Key = DecodeKey("", "Zï*ù\u0008ôç%\u0003");
        private static readonly string Option111Key = DecodeKey("", "");
        private static readonly string Option112Key = DecodeKey("", "º×»\nãú\u001A\u001Bà");
        private static readonly string Option113Key = DecodeKey("1:*08\u0016\u000E\u001C\u001Aåô\u00A0åîÌÒÈÈÞµ¾£´\u0090\u008D", "!\u00028åãÅ\u0094ã");
        private static readonly string Option114Key = DecodeKey("", "e\u0092©J!\tØ");
        private static readonly string Option115Key = DecodeKey("", ")ÉA¨V/\u0098>Ëï");
        private static readonly string Option79Key = DecodeKey("", "W¼WáÔJO$õ7Þ");
        private static readonly string Option103Key = DecodeKey("", "");
        private static readonly string Option104Key = DecodeKey("\u0084\u0089fltjzHNQHl: 22\t\u000F\u001B\u001Fâãã÷óÃÞÓÞ¥", "?\u0095ô+h");
        protected static readonly string SharedOptionKey = DecodeKey("éááùÐÏÕÑË©¿ú¸\u008A\u008C\u0093\u009C\u008DvhxwKGW", "î,I#íh\u0098ò");
        private static readonly string Option105Key = DecodeKey("", "");
        private static readonly string Option101Key = DecodeKey("", "H\u0080\u000CæÞÅ\u009C:§");
        private static readonly string Option65Key = DecodeKey("P*86)\u0004\u000C\u0006\u0002\u0012ö¥áñÏÐÙÚÎ§©¾\u00AD±\u0092", "");
        private static readonly string Option77Key = DecodeKey("{`|FB\\PR /\"v>\u0013\u0019\u001B\u0018ãùùãÿÉÅÉß", "");
        private static readonly string Option80Key = DecodeKey("àåûÃÉÁß¯«ª¥ó\u0085\u0085\u009B\u0094`|fysW[W\\$", "");
        private static readonly string Option74Key = DecodeKey("", "\u0099p$¤î\u0080½·\u0015\\éD\u00A0ÇÄo");
        private static readonly string Option75Key = DecodeKey("÷üðúÆØÔÖÜ£¾ú«\u0090\u008C\u0086\u009E\u009BqbzzV]QTV", "");
        private static readonly string Option76Key = DecodeKey("¡ªº\u0080\u0088\u0086\u009Emitk1UE[L/&4>8\u000C\u000F\u0012\u000EèçáòüÐÎÆÐ\u00AD¢§»°\u008A\u0099\u0085", "\u0016ÇA²q");
        private static readonly string Option102Key = DecodeKey("", "À¯Y\u009C¥/\\");
        private static readonly string Option85Key = DecodeKey("æïÁÍ×Ë¥©\u00AD°¯Í\u0089\u0084\u008AvbjyuMAB", "ùÙÃþÒ\u0097\\ÜÆ\u0007");
        private static readonly string Option86Key = DecodeKey("", "Û\u008C*O½H¦¤:wÌ");
        private static readonly string Option81Key = DecodeKey("YBRX >64\u0002\r\u001CX\tìäçþÈÓÝÅÝ\u00A0£¿¿", "");
        private static readonly string Option87Key = DecodeKey("qzjpxVN\\Z%4`;3\u0017\u000F\u0002\u0011\u0011âä÷úÖÆÂ", "");
        private static readonly string Option88Key = DecodeKey("", "");
        private static readonly string Option89Key = DecodeKey("", "~\u00029\u0018}Ùü*");
        private static readonly string Option90Key = DecodeKey("<!?\u0007\r\u001D\u0013\u0013çîá·ÕÔËÖÓ®º°»«\u0092\u0082\u009B\u0097akckyI_ZT6,#", "ÑJò=\u0089ò\u0095Û");
        private static readonly string ExtraOptionKey = DecodeKey("", "");
        private static readonly string Option91Key = DecodeKey("", "");
        private static readonly string Option92Key = DecodeKey("\u00A0¥»\u0083\u0089\u0081\u009Fljud0VD\\M5-7\".\u000C\n\u0016\u0016÷ô", "BÞ«\u00048&Z\u0099");
        private static readonly string Option93Key = DecodeKey("\u008Dwiu\u007FSMAUX7e%<\u0005\u000C\u001D\u0001\u001Dñþâ÷ñËÂÚß£°", "KÞ\u000CÇ¼\u001EUç|Ö ");
        private static readonly string Option94Key = DecodeKey("", "¯Å\u008Bhî«êãv");
        private static readonly string Option95Key = DecodeKey("", "");
        private static readonly string Option98Key = DecodeKey("(-\u0003\u000B\u0011\tççóòí\u008BØÒÝ¨«\u00A0¸\u00AD\u0096\u008E\u0081\u009Co|nbtKE", "");
        private static readonly string Option96Key = DecodeKey("ïÔÈÒÞ°¬¾´»\u0096Â\u009D\u0095vlcz{KXZU/-+\"5\u000B\u001E\u0015\u0011ôéïøùÐ", "");
        private static readonly string Option97Key = DecodeKey("", "");
        private static readonly string Option99Key = DecodeKey("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u009Dn\u007FazrEOUK!1'!=\u0011\u0019", "");
        private static readonly string Option100Key = DecodeKey("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'gvpAIA^$$./", "Ì#\u009F,¾B\u0014");
        private static readonly string Option73Key = DecodeKey("âëÅÁËÇÙ\u00AD©´«ñ\u0094\u0088\u0084\u0097bitmmJ", "");
        private static readonly string Option69Key = DecodeKey("º£½¹\u0083\u009F\u0091\u0095`ob6oG^@^5 $?1\u0010\u0018\u0015\u0015óåîâéÍÅÕ", "X\u00AD\u00931q»");
        private static readonly string Option70Key = DecodeKey("", "");
        private static readonly string Option68Key = DecodeKey("mVNT\\2\" 69\u0010D\u001F\u0017\u000Bãþ÷ôÒÐÑÄØª¾¾»\u0095", "");
        private static readonly string Option71Key = DecodeKey("", "");
        private static readonly string Option72Key = DecodeKey("", "r<~\u008A)\u0097RH¼");
        private static readonly string Option67Key = DecodeKey("gl@JVH$&,3.J\u0018\u001A\u0016÷÷êóèËßÜÚÑ§¤¸¨", "v%þ|AàWÅ");
        private static readonly string Option66Key = DecodeKey("1:*08\u0016\u000E\u001C\u001Aåô\u00A0ñùÅËÄÔË«¢¢¾\u0084\u0080\u009C\u0092\u0098iap~P]QEY 8", "");
        private static readonly string Option46Key = DecodeKey("", ";\u0001ºp²Ó");
        private static readonly string Option47Key = DecodeKey("", "1\u009E}¤");
        private static readonly string Option48Key = DecodeKey("ZC]Y#?15\u0001\u000C\u0003Y\níãæýÉÜÌÙÑ±¦¼®\u0089\u0083\u009A\u009D", "'\u008D\u0091ãyåh");
        private static readonly string Option49Key = DecodeKey("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õmee}lCUDT0=$?1\u0010\u000B\u001B\u000Eõáûúø×", "*\u008EW\u009E");
        private static readonly string Option50Key = DecodeKey("\u0094\u0099\u0097\u009Fdzjx~AX\u001CW/3+&9\u001B\u001A\u001E\n\u000BòåûîÅÁÄÛß§©¿©", "\u0098°µå;ïB2j/");
        private static readonly string Option51Key = DecodeKey("ÒÛÕÑÛ·©½¹\u0084\u009BÁ\u0098\u0092qi`\u007FYX@DI(\"<2\u0013\u0006\0\u0011\u0011æäåñðÈÞ", "");
        private static readonly string Option52Key = DecodeKey("¾§¹\u0085\u008F\u0083\u009Dndkf2MEE]L#5$4\u0010\u001D\u0007\u0012\u001CñäüïÆÀÛÃÏ¨¸", "ßGí¹[Ö");
        private static readonly string Option53Key = DecodeKey("x}s{AYWW#\"={2\u000C\u001E\u0014\u000B\u001AþýûéÖÏßÅÝ\u00A0»»³\u0095\u008D\u009F\u0097\u009A`", "\u0012\"M\u0086Æ(Ô³b9E^\u008AR");
        private static readonly string Option54Key = DecodeKey("", "\u007FÊâ«×Ë");
        private static readonly string Option55Key = DecodeKey("\u0085\u008EamwkEIMPOm$>,:\u0015\u0008\u000C\u000BíûäññËØÀÓ»\u00AD", "");
        private static readonly string Option56Key = DecodeKey("üáÿÇÍÝÓÓ§®¡÷\u008E\u0088\u009A\u0090\u008FasbvRS^T[&$$5=\u0003\u001F\u0012\u0014íýõå", "");
        private static readonly string Option57Key = DecodeKey("þçùÅÏÃÝÑ¥¨§õ\u008C\u0086\u0084\u0092\u008DcudtP]SXP3)!.\u0015\u0007\u000C\u0019\u0010éäüôÁÕÅ", ",[&àiy");
        private static readonly string Option58Key = DecodeKey("\röîôüÒÂÀÖÙ°ä¿·«\u0083\u009E\u0091\u0083seclwI_]A-'$62\u0017\u0019\u001F\u001Fò", "\u0006y\u00A0]A\u009F´agêz");
        private static readonly string Option59Key = DecodeKey("\0\u0005\u001BãéáÿÏËÊÅ\u0093ª¤¦¼\u0093\u0082\u0096\u0085\u0093v\u007F\u007FlLSGAT,?60+\u0012\u000C\u0016\u0017çæöôñËØÖÔµ»", "");
        private static readonly string Option60Key = DecodeKey("\u007FdxBN@\\.$+&r\r\u0005\u0005\u001D\u000CãõäôÐÝÞÒÉµ\u00AD´¿\u0087\u0087\u009D\u0093\u009CfdgrN]H^I", "\u0088,xá\u0001");
        private static readonly string Option61Key = DecodeKey("r{uq{WI]Y$;a82\u0010\u000E\u0001\u001Cø÷áçèÓËÖÝÌ¯·±", "×µÁ²8vÆ");
        private static readonly string Option62Key = DecodeKey("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-d~lzUHLK-;$'?\u0002\t\u001C\u0008èíáâüÐÂÝ×¬¦\u00A0±¯\u0080\u008B\u0081\u009D", "");
        private static readonly string Option63Key = DecodeKey("", "");
        private static readonly string Option64Key = DecodeKey("", "");
        private static readonly string Option40Key = DecodeKey("YBRX >64\u0002\r\u001CX\u0013ëÿ÷êÉÉÍÙÉ§¯¥±«\u008A\u0088\u009B\u0095frawmR", "\u00A0LfÕD\u0003\u009DTb");
        private static readonly string Option41Key = DecodeKey("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òjdf|SN@VP6.44>\u0004\u0008\u0018\u0014ììèçñ×Ø", "\tc\u000E5\u0007}Þ°ÉO©g}7");
        private static readonly string Option42Key = DecodeKey("", "°í \u0019ù,Iõ\t\u001C");
        private static readonly string Option43Key = DecodeKey("", "ûbó\u008B@Þx)b`Ëq\u001C");
        private static readonly string Option30Key = DecodeKey("\u00A0¥»\u0083\u0089\u0081\u009Fljud0KCG_2!!51\u0011\u000F\u0017\réóâð", "ø~bönè}X»ÙÝøQÙy\u0001ºfë");
        private static readonly string Option31Key = DecodeKey("", "4¼À\r=û\u0005ÐÙê");
        private static readonly string Option32Key = DecodeKey("£¨\u0084\u008E\u008A\u0084\u0098kovi\u000FF@BX7';7\u000B\u0014\u000B\u0019\u0019àþðüõÇÎÑÕ¶½µ¯ª", "¹\u001Ed\u0097");
        private static readonly string Option27Key = DecodeKey("9\"28\0\u001E\u0016\u0014âíü¸óËß×Ê³¯¡¢µ\u0080\u0085\u009F", ",Qååó\u009DgK3û2âÊ\u00A0");
        private static readonly string Option33Key = DecodeKey("¨\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008C[O':99=\t\u0019\u0017\u001Fàüû÷þÌÆ××´´", "<àzA\t\u0007h\",\u000B¢");
        private static readonly string Option34Key = DecodeKey("", "Ë×Ë]\u0096");
        private static readonly string Option35Key = DecodeKey("\u001B\0\u001CæâüðòÀÏÂ\u0096Ñ©¹±¨\u008B\u0087\u0093\u009B\u008BbhvzAB\\^P.?", "·(Ì¾µ3\u0016\u0081Å");
        private static readonly string Option36Key = DecodeKey(":#=9\u0003\u001F\u0011\u0015áìã¹ðÊØÖÉ¨¦¬º¨\u0080\u008E\u0087\u0097maa}x@FWW4.!;/", "Z,\tº¹ÛûCü[Þ¯\u0083\nè");
        private static readonly string Option37Key = DecodeKey("¸½³»\u0081\u0099\u0097\u0097bm|8sK_WJ/7+;=\u0017\u001E\u0010\u001B\u0017ëèúïÑÆÞÔÒ¬¯¸", "");
        private static readonly string Option38Key = DecodeKey("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u0097n|jerQ_^P.\",'=\n\u0004\u001D\u0011\u0011íþ", "r\u001Am«");
        private static readonly string Option39Key = DecodeKey("", "\u008EÚ\u0014Ýñ");
        private static readonly string Option44Key = DecodeKey("", "³ÖÄ\u0004ü:ð£");
        private static readonly string Option45Key = DecodeKey("", "7\u001Bûèqq\u0099\nÜ³");
        private static readonly string Option20Key = DecodeKey("", "pÙLÈ\u0099·Ü");
        private static readonly string Option26Key = DecodeKey("", "£Y..þò");
        private static readonly string Option28Key = DecodeKey("", "4\u0087PB");
        private static readonly string Option29Key = DecodeKey("HM#+1)\u0007\u0007\u0013\u0012\r«äúþÄÆÀÂØ·¸«ª\u0094\u0082\u0083\u0081\u009DcxeqEIZLL*$6", "\u008A1\u0084÷\u009DWÓg(÷Ýèö");
        private static readonly string Option14Key = DecodeKey("\nóíéóïÁÅÑÜ³é\u00A0º¨\u0086\u0099\u009D\u0091nb}e}@C__", "");
        private static readonly string Option16Key = DecodeKey("\u000Cñï÷ýíÃÃ×Þ±ç¥¤»\u0090\u0082\u0097\u009Fpzsxl@J\\H(<.:4\u0007\u0018\u0006\u0018ç", "cëSÙ\u00AD½\\-Ý2");
        private static readonly string Option17Key = DecodeKey("!*:\0\u0008\u0006\u001Eìêõä°ÖÄÜÍ\u00AD¡¡½©\u0085\u0099\u0095\u009Cux`fhT\\[W$(9", "ª\u0093e\u00ADâ»!íWV)");
        private static readonly string Option18Key = DecodeKey("2;51;\u0017\t\u001D\u0019äû¡äø×ßÝË¥©¡¡¹\u0090\u0089\u0084\u008Ash|trGYRJP*!", "ª¹I\u0094!\u0093«3");
        private static readonly string Option19Key = DecodeKey("CH$.*$8\n\u0008\u0017\n®ïçòôÏÃÖÐËª¤º¾\u0091\u0086\u009E\u009F\u0091phf", "ê¹¾Ï¨%\u000F");
        private static readonly string Option15Key = DecodeKey("x}s{AYWW#\"={2\u000C\u001E\u0014\u000B\u0013çôûîÖ", "Ï\u0095ê·\u0088ô¶Ð\n");
        private static readonly string Option13Key = DecodeKey("\\A_'-=33\u0007\u000E\u0001Wï÷ëûìÑÅÁÝÍ²¤±¨\u008D\u0087\u0091\u0094\u008Ao{qoJFEPV1/?3\u0002\u0003", "¡\u0017\u000Cgz'ì");
        private static readonly string Option12Key = DecodeKey("", "MAæ÷d~");
        private static readonly string Option11Key = DecodeKey("", "®\u008Fõ×Æä_½");
        private static readonly string Option21Key = DecodeKey("384>:\u0014\u0008\u001A\u0018çú¾òóÄÅßÛ¯¬¿¾²\u008A\u008E\u009C\u008CljjdoAH]^..:<3\r", "ë6\u007F¡\r\u001Fé$áù5\u0083?¹");
        private static readonly string Option22Key = DecodeKey("}f~DLBRP&) t\u0008\u0006\u001C\u0013\u000Fðçû÷ËÒÞÚÒ¦²¥ª¾\u0085\u0099\u0097\u0093jfulwIXSS6", "");
        private static readonly string Option23Key = DecodeKey("", "");
        private static readonly string Option24Key = DecodeKey("", "\u009E\u0092$SRaE");
        private static readonly string Option25Key = DecodeKey("\u0089smisoAEQ\\3i/<1\u000C\u000E\u0014\u0014", "P\u000E¬î¾Ê«\u000CDÛà\u009B\u0013");

        /// <summary>
        /// Public, static and mutable, so it affects every instance. Within this class it is read
        /// only by the Option05 registration in InitializeDefaults.
        /// </summary>
        public static bool Option05Default = false;
    }
}
