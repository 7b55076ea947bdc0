/*
 * Exposes a client's saved preferences as typed properties over the key-value store inherited from
 * SettingsStore, so callers read and write bools, numbers, strings and enums without handling
 * storage keys. Each key name is computed once, while the type's static fields initialize, by
 * passing a pair of literals through Decode. Most properties are plain pass-throughs to GetValue
 * and SetValue. Some also copy each new value into Ixlerio.RuntimeOptions, a few keep an in-memory
 * copy in a private field, and SessionActive times the current session. InitializeDefaults
 * registers defaults, then fills the cached fields and pushes values into RuntimeOptions, so those
 * copies match storage only after it has run.
 */
using System;
using Ixlerio;
using WelreLio.Core;
using WelreLio.Shared;
using WelreLio.Common.Models;
using WelreLio.Client.Data;
 
namespace WelreLio.Client
{
    /// <summary>
    /// Storage itself, including GetValue, SetValue, SetDefault and SetDefaultObject, comes from
    /// the base class. This class adds only typed accessors, key names, default values and the side
    /// effects some setters perform. The constructor just forwards the connection manager, so where
    /// values are kept and when they are loaded is decided by SettingsStore.
    /// </summary>
    public class ClientSettings : SettingsStore
    {
        /// <summary>
        /// Start time of the current session, held in memory only. SessionActive sets it on true
        /// and clears it on false. It is never written to the store, so a newly created instance
        /// starts with null even if the stored SessionActive flag is still true from earlier use.
        /// </summary>
        DateTime? sessionStartedUtc = null;
        
        /// <summary>
        /// Tracks whether a session is running and, on the way from true to false, records how many
        /// whole seconds it lasted under SessionSecondsKey. LastSessionSeconds reads that number
        /// back.
        /// </summary>
        public bool SessionActive 
        { 
            get { 
                // Reads the stored flag, not sessionStartedUtc. The getter can therefore return
                // true while no start time is held, for example on a new instance after the flag
                // was saved as true.
                return GetValue<bool>(SessionActiveKey);
            }
            set {
                // Setting true stores the start time and leaves SessionSecondsKey alone, so
                // LastSessionSeconds keeps reporting the previous session. Setting true twice in a
                // row restarts the clock, and time before the second call is not counted.
                if (value) {
                    sessionStartedUtc = DateTime.UtcNow;
                }
                else if (sessionStartedUtc.HasValue) {
					// Both ends of the difference use UTC, so local time-zone or daylight-saving
					// offsets do not enter the elapsed span.
					TimeSpan ts = DateTime.UtcNow - sessionStartedUtc.Value;
                    // The int cast truncates toward zero. For example, a start at 10:00:00.000 and
                    // a stop at 10:01:30.900 give TotalSeconds 90.9, and 90 is stored.
                    SetValue(SessionSecondsKey, (int)ts.TotalSeconds);
					// Clearing the start time means a second false in a row takes the else branch
					// below instead of measuring from a stale start.
					sessionStartedUtc = null;
				}
                else {
                    // This branch runs for false with no recorded start, for example a repeated
                    // false or a false on a fresh instance. It overwrites any earlier duration
                    // with 0.
                    SetValue(SessionSecondsKey, 0);
                }
                // The flag is written after the duration on every call, including calls that do
                // not change its value. A reader of SessionActiveKey therefore sees false only
                // once the seconds value has been stored.
                SetValue(SessionActiveKey, value);
            }
        }

        /// <summary>
        /// Plain pass-through, like most properties below: the getter returns what GetValue yields
        /// for the key and the setter stores the value with no other effect. InitializeDefaults
        /// registers true as its default.
        /// </summary>
        public bool Flag01
        {
            get {
                return GetValue<bool>(Flag01Key);
            }
            set {
                SetValue(Flag01Key, value);
            }
        }

        /// <summary>
        /// Plain stored bool. Its default is true.
        /// </summary>
        public bool Flag02
        {
            get {
                return GetValue<bool>(Flag02Key);
            }

            set {
                SetValue(Flag02Key, value);
            }
        }

        /// <summary>
        /// Plain stored bool. Its default is true.
        /// </summary>
        public bool Flag03
        {
            get { 
                return GetValue<bool>(Flag03Key);
            }
            set { 
                SetValue(Flag03Key, value);
            }
        }

        /// <summary>
        /// Turns a literal into a key name by XOR-ing each character with a position-dependent
        /// byte. The seed is the sum of the key's first four character codes. Character i is XOR-ed
        /// with (seed + 7*i) % 255, because % binds tighter than ^. For key "abcd" the seed is
        /// 97+98+99+100 = 394, so character 0 is XOR-ed with 139 and character 1 with 146. The key
        /// needs at least four characters or indexing throws. Only the first four matter. Applying
        /// Decode twice with the same key returns the input.
        /// </summary>
        static string Decode(string text, string key) { var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); return new string(chars); }
        
        /// <summary>
        /// Its default is the static IsDevelopment value at the moment InitializeDefaults runs, not
        /// a fixed constant.
        /// </summary>
        public bool Flag04
        {
            get {
                return GetValue<bool>(Flag04Key);
            }
            set {
                SetValue(Flag04Key, value);
            }
        }

        public bool Flag05
        {
            get {
                return GetValue<bool>(Flag05Key);
            }
            set {
                SetValue(Flag05Key, value);
            }
        }

        public bool Flag06
        {
            get {
                return GetValue<bool>(Flag06Key);
            }
            set {
                SetValue(Flag06Key, value);
            }
        }

		/// <summary>
		/// Read-only view of the duration that the SessionActive setter writes. Its default of 0 is
		/// registered in InitializeDefaults, so it reads 0 until a session has been ended.
		/// </summary>
		public int LastSessionSeconds {
            get {
                return GetValue<int>(SessionSecondsKey);
			}
		}
        
        /// <summary>
        /// Stored string with a default registered through SetDefaultObject.
        /// </summary>
        public string Text01 {
            get {
                return GetValue<string>(Text01Key);
            }
            set {
                SetValue(Text01Key, value);
            }
        }

        /// <summary>
        /// Stored string. Its default is also registered through SetDefaultObject.
        /// </summary>
        public string Text02 {
            get {
                return GetValue<string>(Text02Key);
            }
            set {
                SetValue(Text02Key, value);
            }
        }

        public bool Flag07 {
            get {
				return GetValue<bool>(Flag07Key);
            }
			set {
				SetValue(Flag07Key, value);
			}
		}

		public bool Flag08 {
            get {
                return GetValue<bool>(Flag08Key);
			}
            set {
                SetValue(Flag08Key, value);
            }
		}

		public bool Flag09 {
            get {
                return GetValue<bool>(Flag09Key);
			}
            set {
                SetValue(Flag09Key, value);
            }
		}

        /// <summary>
        /// Stored float, defaulting to 1.2f. No range check is applied on set.
        /// </summary>
        public float Scale01
        {
            get
            {
                return GetValue<float>(Scale01Key);
            }
            set {
                SetValue(Scale01Key, value);
            }
        }
        
        /// <summary>
        /// The enum is read directly through GetValue with the enum type, unlike Quality and
        /// Layout, which read an int and cast. Its default is ViewMode.Default.
        /// </summary>
        public Ixlerio.ViewMode ViewMode {
            get
            {
                return GetValue<Ixlerio.ViewMode>(ViewModeKey);
            }
            set
            {
                SetValue(ViewModeKey, value);
            }
        }

        /// <summary>
        /// Setters like this one write to the store first and then copy the value into the matching
        /// Ixlerio.RuntimeOptions member. If SetValue throws, the runtime option keeps its old
        /// value. InitializeDefaults copies the stored value across once at startup.
        /// </summary>
        public bool Flag10
        {
            get {
                return GetValue<bool>(Flag10Key);
            }

            set {
                SetValue(Flag10Key, value);
                Ixlerio.RuntimeOptions.Flag10 = value;
            }
        }

        /// <summary>
        /// Mirrored like Flag10: stored, then copied into RuntimeOptions.Flag11 on every set. Its
        /// default is true.
        /// </summary>
        public bool Flag11
        {
            get
            {
                return GetValue<bool>(Flag11Key);
            }

            set
            {
                SetValue(Flag11Key, value);
                Ixlerio.RuntimeOptions.Flag11 = value;
            }
        }

        /// <summary>
        /// Only stored, with no runtime copy, although its neighbours Flag10, Flag11 and Flag13 are
        /// mirrored. Its default is true.
        /// </summary>
        public bool Flag12
        {
            get {
                return GetValue<bool>(Flag12Key);
            }

            set {
                SetValue(Flag12Key, value);
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag13 on set. InitializeDefaults also copies the
        /// stored value across.
        /// </summary>
        public bool Flag13
        {
            get {
                return GetValue<bool>(Flag13Key);
            }

            set {
                SetValue(Flag13Key, value);
                Ixlerio.RuntimeOptions.Flag13 = value;
            }
		}

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag14 on set, and at startup by
        /// InitializeDefaults.
        /// </summary>
        public bool Flag14 {
            get {
                return GetValue<bool>(Flag14Key);
			}
            set {
                SetValue(Flag14Key, value);
                Ixlerio.RuntimeOptions.Flag14 = value;
            }
		}

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag15 on set, and at startup by
        /// InitializeDefaults.
        /// </summary>
        public bool Flag15 {
            get {
                return GetValue<bool>(Flag15Key);
            }
            set {
                SetValue(Flag15Key, value);
                Ixlerio.RuntimeOptions.Flag15 = value;
            }
        }

        public bool Flag16 {
            get {
                return GetValue<bool>(Flag16Key);
            }
            set {
                SetValue(Flag16Key, value);
            }
        }

        public bool Flag17 {
            get {
                return GetValue<bool>(Flag17Key);
            }
            set {
                SetValue(Flag17Key, value);
            }
        }

        /// <summary>
        /// Stored string whose default is null, so callers must handle a null result until a value
        /// is set.
        /// </summary>
        public string Text03 {
            get {
                return GetValue<string>(Text03Key);
            }
            set {
                SetValue(Text03Key, value);
            }
        }

        /// <summary>
        /// Enum read through GetValue with the enum type. Its default is SyncMode.Automatic.
        /// </summary>
        public WelreLio.Common.Options.SyncMode SyncMode {
            get {
                return GetValue<WelreLio.Common.Options.SyncMode>(SyncModeKey);
            }
            set {
                SetValue(SyncModeKey, value);
            }
        }

        public bool Flag18 {
            get {
                return GetValue<bool>(Flag18Key);
            }
            set {
                SetValue(Flag18Key, value);
            }
        }

        /// <summary>
        /// Enum read through GetValue with the enum type. Its default is Mood.Neutral.
        /// </summary>
        public Mood Mood {
            get {
                return GetValue<Mood>(MoodKey);
            }
            set {
                SetValue(MoodKey, value);
            }
        }

        public bool Flag19 {
            get {
                return GetValue<bool>(Flag19Key);
            }
            set {
                SetValue(Flag19Key, value);
            }
        }

        public bool Flag20 {
            get {
                return GetValue<bool>(Flag20Key);
            }
            set {
                SetValue(Flag20Key, value);
            }
        }

        public bool Flag21 {
            get {
                return GetValue<bool>(Flag21Key);
            }
            set {
                SetValue(Flag21Key, value);
            }
        }

        public bool Flag22 {
            get {
                return GetValue<bool>(Flag22Key);
            }
            set {
                SetValue(Flag22Key, value);
            }
        }

        public bool Flag23 {
            get {
                return GetValue<bool>(Flag23Key);
            }
            set {
                SetValue(Flag23Key, value);
            }
        }

        public bool Flag24 {
            get {
                return GetValue<bool>(Flag24Key);
            }
            set {
                SetValue(Flag24Key, value);
            }
        }

        public bool Flag25 {
            get {
                return GetValue<bool>(Flag25Key);
            }
            set {
                SetValue(Flag25Key, value);
            }
        }

        public bool Flag26 {
            get {
                return GetValue<bool>(Flag26Key);
            }
            set {
                SetValue(Flag26Key, value);
            }
        }

        public bool Flag27 {
            get {
                return GetValue<bool>(Flag27Key);
            }
            set {
                SetValue(Flag27Key, value);
            }
        }

        public bool Flag28 {
            get {
                return GetValue<bool>(Flag28Key);
            }
            set {
                SetValue(Flag28Key, value);
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag29 on set, and at startup. Its default is
        /// false.
        /// </summary>
        public bool Flag29 {
            get {
                return GetValue<bool>(Flag29Key);
            }
            set {
                SetValue(Flag29Key, value);
                Ixlerio.RuntimeOptions.Flag29 = value;
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag30 on set, and at startup. Its default is
        /// true.
        /// </summary>
        public bool Flag30 {
            get {
                return GetValue<bool>(Flag30Key);
            }
            set {
                SetValue(Flag30Key, value);
                Ixlerio.RuntimeOptions.Flag30 = value;
            }
        }

        public bool Flag31 {
            get {
                return GetValue<bool>(Flag31Key);
            }
            set {
                SetValue(Flag31Key, value);
            }
        }

        public bool Flag32 {
            get {
                return GetValue<bool>(Flag32Key);
            }
            set {
                SetValue(Flag32Key, value);
            }
        }

        public bool Flag33 {
            get {
                return GetValue<bool>(Flag33Key);
            }
            set {
                SetValue(Flag33Key, value);
            }
        }

        public bool Flag34 {
            get {
                return GetValue<bool>(Flag34Key);
            }
            set {
                SetValue(Flag34Key, value);
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag35 on set, and at startup.
        /// </summary>
        public bool Flag35 {
            get {
                return GetValue<bool>(Flag35Key);
            }
            set {
                SetValue(Flag35Key, value);
                Ixlerio.RuntimeOptions.Flag35 = value;
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag36 on set, and at startup.
        /// </summary>
        public bool Flag36 {
            get {
                return GetValue<bool>(Flag36Key);
            }
            set {
                SetValue(Flag36Key, value);
                Ixlerio.RuntimeOptions.Flag36 = value;
            }
        }

        /// <summary>
        /// The only float here that is mirrored. It is stored, then copied into
        /// RuntimeOptions.Scale02, and its default is 1.6f. No bounds are applied, so any float,
        /// including zero or negative, reaches the runtime option.
        /// </summary>
        public float Scale02 {
            get {
                return GetValue<float>(Scale02Key);
            }
            set {
                SetValue(Scale02Key, value);
                Ixlerio.RuntimeOptions.Scale02 = value;
            }
        }

        /// <summary>
        /// Stored int, defaulting to 80.
        /// </summary>
        public int Number01 {
            get {
                return GetValue<int>(Number01Key);
            }
            set {
                SetValue(Number01Key, value);
            }
        }

        /// <summary>
        /// Stored double, defaulting to 5.
        /// </summary>
        public double Value01 {
            get {
                return GetValue<double>(Value01Key);
            }
            set {
                SetValue(Value01Key, value);
            }
        }

        public bool Flag37 {
            get {
                return GetValue<bool>(Flag37Key);
            }
            set {
                SetValue(Flag37Key, value);
            }
        }

        public bool Flag38 {
            get {
                return GetValue<bool>(Flag38Key);
            }
            set {
                SetValue(Flag38Key, value);
            }
        }

        public bool Flag39 {
            get {
                return GetValue<bool>(Flag39Key);
            }
            set {
                SetValue(Flag39Key, value);
            }
        }

        public bool Flag40 {
            get {
                return GetValue<bool>(Flag40Key);
            }
            set {
                SetValue(Flag40Key, value);
            }
        }

        public bool Flag41 {
            get {
                return GetValue<bool>(Flag41Key);
            }
            set {
                SetValue(Flag41Key, value);
            }
        }

        /// <summary>
        /// The getter reads an int and casts it to the enum, while the setter passes the enum and
        /// the default is registered as QualityLevel.Medium. An enum cast does not check
        /// membership, so a stored 99 comes back as (QualityLevel)99 rather than failing.
        /// </summary>
        public Ixlerio.QualityLevel Quality {
            get {
                return (Ixlerio.QualityLevel)GetValue<int>(QualityKey);
            }
            set {
                SetValue(QualityKey, value);
            }
        }

        /// <summary>
        /// Stored int, defaulting to 75.
        /// </summary>
        public int Number02 {
            get {
                return GetValue<int>(Number02Key);
            }
            set {
                SetValue(Number02Key, value);
            }
        }

        public bool Flag42 {
            get {
                return GetValue<bool>(Flag42Key);
            }
            set {
                SetValue(Flag42Key, value);
            }
        }

        public bool Flag43 {
            get {
                return GetValue<bool>(Flag43Key);
            }
            set {
                SetValue(Flag43Key, value);
            }
        }

        public bool Flag44 {
            get {
                return GetValue<bool>(Flag44Key);
            }
            set {
                SetValue(Flag44Key, value);
            }
        }

        public bool Flag45 {
            get {
                return GetValue<bool>(Flag45Key);
            }
            set {
                SetValue(Flag45Key, value);
            }
        }

        public bool Flag46 {
            get {
                return GetValue<bool>(Flag46Key);
            }
            set {
                SetValue(Flag46Key, value);
            }
        }

        /// <summary>
        /// Its default is the Name of the first entry in Ixlerio.Catalog.Current, taken when
        /// InitializeDefaults runs.
        /// </summary>
        public string Text04 {
            get {
                return GetValue<string>(Text04Key);
            }
            set {
                SetValue(Text04Key, value);
            }
        }

        public bool Flag47 {
            get {
                return GetValue<bool>(Flag47Key);
            }
            set {
                SetValue(Flag47Key, value);
            }
        }

        /// <summary>
        /// One setting drives two runtime members. Flag48 and Flag48Alt both receive the same
        /// value, here and in InitializeDefaults, so the two stay equal as long as only this class
        /// writes them.
        /// </summary>
        public bool Flag48 {
            get {
                return GetValue<bool>(Flag48Key);
            }
            set {
                SetValue(Flag48Key, value);
                Ixlerio.RuntimeOptions.Flag48 = value;
                Ixlerio.RuntimeOptions.Flag48Alt = value;
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag49 on set, and at startup.
        /// </summary>
        public bool Flag49 {
            get {
                return GetValue<bool>(Flag49Key);
            }
            set {
                SetValue(Flag49Key, value);
                Ixlerio.RuntimeOptions.Flag49 = value;
            }
        }

        public bool Flag50 {
            get {
                return GetValue<bool>(Flag50Key);
            }
            set {
                SetValue(Flag50Key, value);
            }
        }

        /// <summary>
        /// Stored string with a null default.
        /// </summary>
        public string Text05 {
            get {
                return GetValue<string>(Text05Key);
            }
            set {
                SetValue(Text05Key, value);
            }
        }

        public bool Flag51 {
            get {
                return GetValue<bool>(Flag51Key);
            }
            set {
                SetValue(Flag51Key, value);
            }
        }

        /// <summary>
        /// Read as an int and cast, like Quality. Unlike Quality, its default is registered as the
        /// plain int 2, so the default is whichever LayoutStyle member has the value 2, or an
        /// unnamed value if none does.
        /// </summary>
        public LayoutStyle Layout {
            get {
                return (LayoutStyle)GetValue<int>(LayoutKey);
            }
            set {
                SetValue(LayoutKey, value);
            }
        }

        public bool Flag52 {
            get {
                return GetValue<bool>(Flag52Key);
            }
            set {
                SetValue(Flag52Key, value);
            }
        }

        public bool Flag53 {
            get {
                return GetValue<bool>(Flag53Key);
            }
            set {
                SetValue(Flag53Key, value);
            }
        }

        public bool Flag54 {
            get {
                return GetValue<bool>(Flag54Key);
            }
            set {
                SetValue(Flag54Key, value);
            }
        }

        /// <summary>
        /// Stored string. Its default is produced by Decode in InitializeDefaults.
        /// </summary>
        public string Text06 {
            get {
                return GetValue<string>(Text06Key);
            }
            set {
                SetValue(Text06Key, value);
            }
        }

        /// <summary>
        /// Stored and copied into RuntimeOptions.Flag55 on set, and at startup.
        /// </summary>
        public bool Flag55 {
            get {
                return GetValue<bool>(Flag55Key);
            }
            set {
                SetValue(Flag55Key, value);
                Ixlerio.RuntimeOptions.Flag55 = value;
            }
        }

        public bool Flag56 {
            get {
                return GetValue<bool>(Flag56Key);
            }
            set {
                SetValue(Flag56Key, value);
            }
        }

        public bool Flag57 {
            get {
                return GetValue<bool>(Flag57Key);
            }
            set {
                SetValue(Flag57Key, value);
            }
        }

        public bool Flag58 {
            get {
                return GetValue<bool>(Flag58Key);
            }
            set {
                SetValue(Flag58Key, value);
            }
        }

        public bool Flag59 {
            get {
                return GetValue<bool>(Flag59Key);
            }
            set {
                SetValue(Flag59Key, value);
            }
        }

        public bool Flag60 {
            get {
                return GetValue<bool>(Flag60Key);
            }
            set {
                SetValue(Flag60Key, value);
            }
        }

        public bool Flag61 {
            get {
                return GetValue<bool>(Flag61Key);
            }
            set {
                SetValue(Flag61Key, value);
            }
        }

        /// <summary>
        /// Stored float, defaulting to 16f.
        /// </summary>
        public float Scale05 {
            get {
                return GetValue<float>(Scale05Key);
            }
            set {
                SetValue(Scale05Key, value);
            }
        }

        /// <summary>
        /// Stored double, defaulting to 0.78.
        /// </summary>
        public double Value02 {
            get {
                return GetValue<double>(Value02Key);
            }
            set {
                SetValue(Value02Key, value);
            }
        }

        /// <summary>
        /// Stored int, defaulting to 0.
        /// </summary>
        public int Number03 {
            get {
                return GetValue<int>(Number03Key);
            }
            set {
                SetValue(Number03Key, value);
            }
        }

        public bool Flag62 {
            get {
                return GetValue<bool>(Flag62Key);
            }
            set {
                SetValue(Flag62Key, value);
            }
        }

        public bool Flag63 {
            get {
                return GetValue<bool>(Flag63Key);
            }
            set {
                SetValue(Flag63Key, value);
            }
        }

        public bool Flag64 {
            get {
                return GetValue<bool>(Flag64Key);
            }
            set {
                SetValue(Flag64Key, value);
            }
        }

        public bool Flag65 {
            get {
                return GetValue<bool>(Flag65Key);
            }
            set {
                SetValue(Flag65Key, value);
            }
        }

        public bool Flag66 {
            get {
                return GetValue<bool>(Flag66Key);
            }
            set {
                SetValue(Flag66Key, value);
            }
        }

        public bool Flag67 {
            get {
                return GetValue<bool>(Flag67Key);
            }
            set {
                SetValue(Flag67Key, value);
            }
        }

        public bool Flag68 {
            get {
                return GetValue<bool>(Flag68Key);
            }
            set {
                SetValue(Flag68Key, value);
            }
        }

        /// <summary>
        /// The storage key names. Each is computed by Decode once, when the class's static fields
        /// initialize, before any instance code reads them. Changing either literal changes the key
        /// name. Values already saved under the old name would then no longer be found, and the
        /// property would fall back to its default.
        /// </summary>
        static readonly string Scale05Key = Decode("ãèÄÎÊÄØª¨·ªÎ\u0081\u0081\u009B\u0088wbh|", ")AZÎº");
        static readonly string Value02Key = Decode("J3-)3/\u0001\u0005\u0011\u001Có©àúèÆÙÂÑÅ£", "\u0088äª\"GU\u000C-üù\u0012");
        static readonly string Flag60Key = Decode("çìÀÊÖÈ¤¦¬³®Ê\u008A\u0091\u008Dh~nbxHJAM#5+4(\u0006\u000E\u0005\u0010\u0010óêüï", "öZ¿\u0086¬\u0087");
        static readonly string SessionActiveKey = Decode("¶®\u0095\u0080\u009A\u0099c}yxp\u000BE@H4&!?3\u0003", "éØì(");
        static readonly string Flag02Key = Decode(")?&1\r\u0008\u0013\réèà»ïÖØÇÑÉ£©¹²\u008C\u0080\u009D\u0096\u0092rdy~", "q\u0007Ô\u0080*");
        static readonly string Flag01Key = Decode("\u009Dt{~pCFZ\\S-d=9,\u0012\u0008\u000C\u0012öþñäðÊÞÞÛ\u00AD", "wè5g¶'\u0001Ô\u001Bí");
        static readonly string Flag03Key = Decode("©¿¦±\u008D\u0088\u0093\u008Dhga8yKM[U%4+4.\0\u0002\u0014\u000B", "öÈí}Q^Øæ²");
        static readonly string Flag04Key = Decode("`RMibKQ_cp&^rmn}f", ">Ã\u0097ìþZn@\u0007Ê");
        static readonly string Flag05Key = Decode("jbiLNMTH*%?v>\u0013\u0019\u001B\u001FãûûúñÁÉ", "|\rò\u008E#â\u008CG");
        static readonly string Flag06Key = Decode("\u009Dt{~pCFZ\\S-d272\u0016\u000C\u0017\u000FõàþóñÒØÚÎ\u00AD\u00AD", "U@þh\u0008ê3ï*Ä»ºz6\u0098xW");
        static readonly string SessionSecondsKey = Decode("\u0084\u009C\u0083\u0096kjqcwJB\u001DV ;;$(\n\u001F\u001B\u0014åôëöóÍÎÂ", "\u0017÷Ýø\u007Fe");
        static readonly string Number03Key = Decode("MCJ-!,7)\r\u0004\u001CWóäæðñÂÜÔÊÌ¯¢º", "ÉÎ^qÒMÇùª");
        static readonly string Text02Key = Decode("", "\u0095\u0083è½©Õ¯mS");
        static readonly string Text01Key = Decode("puksyQO_[Z5c6.\u000C\r\u001C\u0012\u001AçåýûÓÁÊÅË¡¹¡°\u008F\u0089", "ìXjPÝ÷\u008A7");
        static readonly string Text09Key = Decode("2;51;\u0017\t\u001D\u0019äû¡ãîÁÙÐË¡®\u00A0±½\u0097\u008B\u0095\u0091rbmasQS", "\u0080%g5:Âí[\u008En");
        static readonly string Text10Key = Decode("VÅ\u0095²TC×Í-ü°ê", "®:\u0089!54x%\u0019ï\u0095py¸");
        static readonly string Flag74Key = Decode("oi`vtg|¶¬ÌÅ¥ºÀÂÑ", "PèH\\\u001B\u0006rí\u0082»");
        static readonly string Text11Key = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0084\u0089lrhy{B_QH1", "ÏÏö\nÊÓ!¡");
        static readonly string Text12Key = Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2SX^@F6\"&/", "\u0093\u0006+\n");
        static readonly string Flag75Key = Decode("æïÁÍ×Ë¥©\u00AD°¯Í\u009A\u0083\u0097x~o`hKO_LV%, 2\r\u0007\u0002\u0012\u000FðåáÿÅ", "oÏE\u0012\u000FãV");
        static readonly string Text13Key = Decode("|a\u007FGM]SS'.!w\u0010\u0015\u0001\r\u0005öùôêñÇÀÑ", "|\u00ADA\u007F9Ì¡7\u0099´*.^å1CÈ");
        static readonly string Text14Key = Decode("oTHR^0,>4;\u0016B\u0003\u0008îðöæü×ØÅÖ²£", "À:žU½¡ç®kå3\u008Fª3");
        static readonly string Flag76Key = Decode("µ? \u001CC!.,-¬¶­¼£°¹", "ÑQÛD\u0083¸ç\u008Dö«\u008A¸\u008EÄ");
        static readonly string Text15Key = Decode("z¡\u008Bvd\u0080~\u008A\u0087\u008Cwn}s³©½·¹¤¨", "\u0085wthî´}\u00A0\u0014þ¤");
        static readonly string Flag61Key = Decode("¨\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008NUX*,$2&\u0011\r\0\u0018èüâ÷í×", "¡\u009AVF\u0094+Z(\u000C");
        static readonly string Text07Key = Decode("\u00A4¨©l½\u00895;z°", "Ï×ÙP9zÜ\u009C\u0001");
        static readonly string LanguageKey = Decode("!*:\0\u0008\u0006\u001Eìêõä°ÖÜÖÖ\u00AD«§³¾\u008F\u0087\u0093\u0097f}nqx", "Ï\u0017\u009CÍ³\\@[ù`");
        /// <summary>
        /// Protected rather than private, so derived classes can read this key name.
        /// </summary>
        protected static readonly string ReservedKey = Decode("\u0086{otvk?>\u0081Â\u008Aß\u0085", "Õð\u0089ú¸=µ");
        static readonly string SearchProviderKey = Decode("^nfpdzdn", "¶ôÍah\u0012");
        static readonly string Flag72Key = Decode("\u009AK¯ÐB\u008AÇÕíû² ", "dPÃø¢\u0088\u0080\ré");
        static readonly string Flag50Key = Decode("Õ\u00AD½µ¤»\u0081\u0085\u0087\u0095p'c\u007FqR[\\H%+ #3\u0010", ":Ü=\u00833ÚFß\u008EòS×ã\u008B\u0094ý");
        static readonly string Flag59Key = Decode("543#7+#*$#", "b\u008F\u0087þ|d`\u000C`í");
        static readonly string Scale03Key = Decode("p\u0015Æ´\u0093×ÈÓÙå¾Në", "\u0016góÝpLdGö");
        static readonly string Flag56Key = Decode(" %;\u0003\t\u0001\u001Fïëêå³×ÃÝÎ¡³º´¿\u008B\u0087\u0094\u0096ttofpJYE", "#+jM\u008B7ø\u0003?§¥\u008D;ÙsBÊ¤«A#");
        static readonly string Flag57Key = Decode("AJZ (&>\u000C\n\u0015\u0004PõþöìÈÍØÙÓ¥¿¦¸\u0083\u008F", "Ò\u0006,,R;3d");
        static readonly string Flag58Key = Decode("fz", "\"\tþ1+JcD\u001A\u009C¼");
        static readonly string Flag73Key = Decode("{`|FB\\PR /\"v,\u000E\u0002\u0003\u0017ãëõûøÊÞÒÙµ¡¹³©\u008C\u0084\u0087\u009Ei|", ",Ø¤a\u0099 #");
        static readonly string Flag62Key = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0099w{frzIE]Q2", "u½}õ!è¢³");
        static readonly string Flag63Key = Decode("HM#+1)\u0007\u0007\u0013\u0012\r«íÿíÀÑÜÅÕ«¼¦±\u008F\u0092\u0089\u009D\u0088ky~pNL@TQ&%?=)\u0003\u0003\0", "\u009DQ\u008D»F\u0081÷\u009D«6]¬Ô6'íoâéó");
        static readonly string Scale04Key = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðre{nEADDN$/:4\u0006", "+K¸\u0082ãÀE·\u0006²²");
        static readonly string Flag64Key = Decode("|a\u007FGM]SS'.!w\u000E\u0008\u001A\u0010\u000FêäõñüÇÙÛÉ", "ûz=X");
        static readonly string Flag65Key = Decode("áêúÀÈÆÞ¬ªµ¤ð\u0084\u0098\u0087\u009Baa}rpQO\\O/<&89\r\u0008\u0013\rïõ", "´«%æ\u008EÎ±ëßÈ¦ß¯");
        static readonly string Flag66Key = Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×d~jxiWB\\])$/!3\u0011", "\u0086oÝØÌ]®wI¯");
        static readonly string Flag67Key = Decode("ôù÷ÿÅÕËÛß¦¹ÿ\u00AD¬\u0083\u008E\u009B\u0096skrlkIBXY#;#11\u0017\u0002\u001C\u000Eäû", "\u00AD=èÉBð½\u00866ïeÌä");
        static readonly string Flag77Key = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø¼\u008A\u0082\u009F\u0098um\u007FymQ[A", "ëÁØ6ñúÀÍÇ'Õ¿Ç");
        static readonly string Flag68Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0080\u0092m~c~|IE]]2", "¾\u008D²\u00A0ý\u001F¯|ác");
        static readonly string Flag69Key = Decode("u~v|DZJX^!8|*\u0008\u0008\u0019\u0001\u0019ûþâðþÂÂÃÈ", "\u001A.BvDu)ì½Î«-Å¥k");
        static readonly string Flag70Key = Decode("+.$-?f", "\u0006I§½Ò+Æ»¤!");
        static readonly string HotModeKey = Decode("\u00AC¤³©ÇÛÐÛÊª²¦¯©", "¥êíßD¬\u0090\u00A0");
        static readonly string AdsModeKey = Decode("Ãâã¡©¿ÈÂëÞÐÊÎã", "ï~\u001DÓ#!¶Ü4Þ,");
        static readonly string SecondaryAdsModeKey = Decode("§Ýß©ÍÁÏÓÐÑÕâï", "4u\u0088å è£\u0088");
        static readonly string OperatingModeKey = Decode("^GY%/#=1\u0005\u0008\u0007UìæäòíÈÉÝÎ¨§¡³¹\u0090\u0083\u009D\u008Cf`{x|INA", "Y!\u001B\u0098_þ¦k·");
        static readonly string ConfirmModeKey = Decode("cª7", "ÙÚYÄÑ");
        static readonly string Flag71Key = Decode("\u008Bqow}mCCW^1g48)\u000B\0\u001C\u001Båïý÷ëÍßÓË³", "ÃÀ[Ù~â\u00825\u0091¤Û>¦^º£");
        static readonly string Number04Key = Decode("\u007FdxBN@\\.$+&r\u0014\u000B\u001F\u001C\u001Aôéñ÷ÃÐ", "t\u0095Ô02Íãp");
        static readonly string Flag55Key = Decode("iRBHPN&$2=,[mqqulM", "\u0002UDPåë\u008B");
        static readonly string Flag52Key = Decode("iRBHPN&$2=,H\u001D\u0015\u0008öìçþêÍÃÆÎ§§½»¼\u0090\u009F\u009B\u0097f", "\u001CÈMæKþ");
        static readonly string Flag53Key = Decode("¸Ï±æ´ÀÄÃéÀÑ«ÞÝÀ", "ÏFéE\u000C\u0005|");
        static readonly string LayoutKey = Decode(" %;\u0003\t\u0001\u001Fïëêå³ÊÄÆÜ³¤¡¥¥\u0082\u0099\u0097\u0097rjoa", "øhÕ\u0019´Þ»");
        static readonly string Flag54Key = Decode("òûõñû×ÉÝÙ¤»á£®\u0081\u0088\u0087\u008Augbr|PNTV2*/!", "\u0088®\u009E¬/ðG");
        static readonly string Text06Key = Decode("gl@JVH$&,3.J\u0008\u0007\nôèãñý×Ï××Í«¬\u00A0", "ø;M\u0095I");
        static readonly string Flag51Key = Decode("¹¢²¸\u0080\u009E\u0096\u0094alc9mMCDJ%.;>(\t\t\u001C\u0018éëý", "\u0084ùzÐ");
        static readonly string Text05Key = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐbhrzWEDZQ3)53\r\r\t\u0019\u0011àîàíÁÕÉÐÈ", "Bv\\\u009C=3z£\u0082êÑ\u0093½");
        static readonly string Scale02Key = Decode("497?\u0005\u0015\u000B\u001B\u001Fæù¿öðÒÈÇÞ¯¦º¾\u00AD\u008C\u0096\u0096", "²îª÷T§\u0001Z>");
        static readonly string Number01Key = Decode(":#=9\u0003\u001F\u0011\u0015áìã¹ðÊØÖÉ\u00A0¼»·¾\u008C\u0086\u0097\u0097un`xiWBH\\", "wÙ\u0089o÷.wÖ×^\u0085Öt\u000E");
        static readonly string Value01Key = Decode("öÿñýÇÛÕÙÝ\u00A0¿ý®\u0089\u0087\u009A\u0091\u0095qo|vTEAAT ?:", "5\u0088Oy");
        static readonly string Flag37Key = Decode("497?\u0005\u0015\u000B\u001B\u001Fæù¿öðÒÈÇÞº¹¿¥ª\u0091\u0084\u009C\u008FeadcwQ@VI", "zûçå¦\u001D\u0091ä");
        static readonly string Flag38Key = Decode("\u001B\0\u001CæâüðòÀÏÂ\u0096Ñ©¹±¨\u0087\u0091\u0080\u0098\u008Cry|tWNXCR$.66\u0012", "ùÊ!\u0085E\u0087Kß");
        static readonly string Flag39Key = Decode("\u0003\u0008äîêäøÊÈ×Êî©¡¡¹\u0090\u008F\u0089\u0088ouzyuMABYQ\" 15\u0016\0\u001F\u0019\r", "ò>\u0083¾\u0010f");
        static readonly string Flag40Key = Decode("\u0090\u0095\u008B\u0093\u0099vn|zET\0[S7/\"='\u0016\u0002\u0006\u000FõìòãöÊÙÔÒµ½½º®", "Ó\u008CÇÖ¨Å\fö³%ãÙu\u0082<");
        static readonly string Flag41Key = Decode("¢ª}\u0080\u009Eåý§´íîö3§", "AEÜwÓÔ\u0082¿Od");
        static readonly string QualityKey = Decode("BK%!+'9\r\t\u0014\u000BQèâàþÑÌÈÇÑ·¸µµ\u0093\u0085\u008E\u0082", ",W{3\u009C");
        static readonly string Number02Key = Decode("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-d~lzUHLK-;$11\u000B\u0018\0\u0013ûí", "ÁÜVÀº\u00153£");
        static readonly string Flag42Key = Decode("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%|vTB]PD3%#,/\u0007\n\u0011\u0015÷äòòìÃÃÜÎ¤º", "\u0015J!=Î");
        static readonly string Flag43Key = Decode("³ø²ÅË£·ÇÃÌõç", "ùv\u001EJ¢ß\u001D\r\u0085{x×TIp");
        static readonly string Flag44Key = Decode("ðõëóùÑÏßÛÚµãº´\u0096\u008C\u0083\u0092\u0086vbfoJFB^D*\"';\r\u001A\u001A\u001A\u0018÷", "´¯OÌ,e-ý)");
        static readonly string Flag45Key = Decode("x}s{AYWW#\"={2\u000C\u001E\u0014\u000B\u001AþýûéÖÄÅÛÊ¬¸»µ\u0094\u008F\u0087\u0082\u0089dn\u007F\u007FNNLYS0.<-\u0013", "Â¤Í±6Ô%ílîÇ¼?¿AMÞì");
        static readonly string Flag46Key = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u009C\u0096um|seTD@M.\"9%=\u0004\u000F\u0017\u0017\rãì÷óÖÁßÂÙ\u00AD¸", "Æ5\u0097\u000B");
        static readonly string Text04Key = Decode("±ºª°¸\u0096\u008E\u009C\u009Ad{!xrPNA\\87!'(\u0013\u000B\u0016\u001D\u000Cï÷ñ", "\u008AåÊ\u0086¢!X");
        static readonly string Flag47Key = Decode("\u0007\u000CàêöèÄÆÌÓÎê¥½\u00AD\u0085\u0094\u008B\u008D\u008CkyfiA@KZN*/?,>\u0012\u0004\u001B\u0015îèþóíÆÍÃß", "}³\u000E8×\u008F");
        static readonly string Flag48Key = Decode("4bbX\u008C{tvbb^ìî\u0086", "»\u009EK*ê`\"]");
        static readonly string Flag49Key = Decode("òûõñû×ÉÝÙ¤»á´±\u008D\u0085\u0099\u009Atz|yo", "nþf®ôK\u008Còçva");
        static readonly string Flag31Key = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òjdf|SN@VP6.4,6\u0012\u0001\u0011\u0014ììèçñ×Ø", "Lî¤ÝzÉ Ê\u0099¨Á(²£¦L");
        static readonly string Flag32Key = Decode("º£½¹\u0083\u009F\u0091\u0095`ob6qIYQH+'3;+\u0001\t\u001F\u001BãíãùóÁÓÂÖ²³", "±r\u0080&²Y\u008C^");
        static readonly string Flag33Key = Decode("\u007FdxBN@\\.$+&r\r\u0005\u0005\u001D\u000Cïã÷÷×ÍÕÖÊ±\u00AD°²\u008C\u008D\u0081\u0082\u008EjbvbQG]B", "Þ×\nN\u001F#\"ü8");
        static readonly string Flag34Key = Decode("DI'/5%;\u000B\u000F\u0016\t¯æàâø×ÂÜÚ¬²ª°°\u008A\u0084\u009A\u008BaijxyM^XWQ5\":>\u001A\u0019\u001F\u0005\n", "©R£üúÇéÞ\u009F");
        static readonly string Flag21Key = Decode("æïÁÍ×Ë¥©\u00AD°¯Í\u0084\u009E\u008Cetg{\u007FO_U]K/98>", "oPC\u0093µLªe5");
        static readonly string Flag22Key = Decode("òÌïççþ¾Ìãå\u00ADæ", "JUN\u0002\u0087");
        static readonly string Flag23Key = Decode("|nuG7ÝÂÒÐ£", "¸\u00AF\u0084<\u0083$±¾\u00883]\u0007");
        static readonly string MoodKey = Decode("·°¸¥ºË£¨¨³¦", " \u00AD\u0085Ð¹Ê¥5ì>É");
        static readonly string Flag24Key = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?vpRHGR,*<\":\0\r\u0007\u000EàëçûøÊßÁ", "ø>\u0010|&\u009C`¾ój3");
        static readonly string Flag25Key = Decode("^.º}RFèýòúïíå", "ò\u00829\u0097$");
        static readonly string Flag26Key = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u009C\u0096um|\u007FsGGG]%%/67\u000F\u0003\u001F\u0013\u000C", "H\u0016á¦åÕ¹TöÜÎÇ\u0003£í~Ä");
        static readonly string Flag27Key = Decode("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<wOSKFU-)=-;\u0003\u0018\u001A\u0017ëçûòúÈÉÝÎ¨§¡¥", "bÀÖÊàõÈõ");
        static readonly string Flag28Key = Decode("YBRX >64\u0002\r\u001CX\u0013ëÿ÷êÏ×ËÛÝ·¾°»·\u008B\u0088\u009A\u008Fpe\u007F{sON_", "DT¡î/");
        static readonly string Flag29Key = Decode("íå", "``bÃ\u009CÓa|L\u00A0Æ\u00ADJÞÓ");
        static readonly string Flag30Key = Decode("", "LÌüáü¬ë\u0089á_°");
        static readonly string Flag35Key = Decode("±£~®Ä¢¯É°£©", "æ#\u0095ÅB¹p\u0098þî¥9");
        static readonly string Flag36Key = Decode("¹¢²¸\u0080\u009E\u0096\u0094alc9nWIE_/< $-\u000C\n\u001C\u0011åæêðî", "\u008F¿c\u0017ÙE¥)â");
        static readonly string Flag14Key = Decode("M6.4<\u0012\u0002\0\u0016\u0019ð¤âõþÔÙÅÎ\u00AD½µ¤", "`8q3\u008Bmm7");
        static readonly string Flag18Key = Decode("tyw\u007FEUK[_&9\u007F*:\u0008\u000C\u0019\u0012ìîüþðÎß", "Ì£¸ÚdS5Î;");
        static readonly string Flag19Key = Decode("\u0003\u0008äîêäøÊÈ×Êî¯§±¹\u008D\u0085\u0085\u009DstwfhFGEYX5", "`xý\u009Cï");
        static readonly string Flag20Key = Decode(">0?7>.2", "N\u0014\u008D)6\u0016\u0018~₧\u009C");
        static readonly string Scale01Key = Decode("ûîðôÏÐßîÛ", ":\u0080\u00863CWývöÛ%ò\u009Aæ");
        static readonly string Flag10Key = Decode("0E%-ä×ÙÏ", "/Ý\u0002bn\u008F²¥e|Z");
        static readonly string Flag11Key = Decode("§¬\u0080\u008A\u0096\u0088ggsrm\u000B_[U6$&86\u0010\n\0\u001EåóþúìÖÚÆÑÑ¢¢£", "©i\\ho");
        static readonly string Flag12Key = Decode("JAš\u0080¾", "û)Kô\u009E5\u0095=µ");
        static readonly string Flag13Key = Decode("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$yqxNA]\\*=<>0\0\u001F\u001C\u0014éçùóï", "\u008A%±[b\u000Cmm\rQ");
        static readonly string ViewModeKey = Decode("þçùÅÏÃÝÑ¥¨§õ\u008C\u0086\u0084\u0092\u008DjlmtW]", "§\u009D?\n5÷\u0003");
        static readonly string Flag09Key = Decode("\u0005\u000EæìôêúÈÎÑÈì¦\u00A0²°\u0095\u009E\u009C\u008Ag{d~{VC][\"<& 8\u0010\u0003\u001D\u000CçïúöðÊÉÚ", "â\bFýèåà\u0098óÏãÃ£");
        static readonly string Flag08Key = Decode("®Êêò×ÂÒ¾®ÏÒÊ", "s¥Ïø\u0014ª\u001A>áç0YF");
        static readonly string Flag07Key = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§ôøëÇÀÖÙ\u00AD¡¬½°\u0085\u0093\u009B\u0094hrjemHNJ", "»îø\u0098\u009C");
        static readonly string Flag15Key = Decode("âäøå", "t%\u0014©ÔÔhà¸ìÈîÎ3");
        static readonly string Flag16Key = Decode("SXT^Z4(:8\u0007\u001A^\u001E\u0010öéáîÍÁÁÝÈ´¤¼¼\u0098\u0093\u009C\u0094\u009FphzpLCZ]S6-9,", "BSÝð9ûHéË\"Ò\u008D\u00966øª\u001C");
        static readonly string Flag17Key = Decode("à°â³æ¬\u00AD¨·½", "\u008FbBhEJöÀ£ÖÍß\u0093");
        static readonly string Text03Key = Decode("Û£¼Ù¸·ÞÏÆÊ", "\u0082Îæê\u0014ÆÛã¯íF½:6");
        static readonly string SyncModeKey = Decode("cjucmt^", "Ç\u0090Øûâü·\u009AÖ¾â±Â_¨");
     
    	/// <summary>
    	/// Cached setting. The getter returns the private field and never touches the store. The
    	/// setter updates the field first and then writes through. The field is loaded from the
    	/// store near the end of InitializeDefaults, so before that the getter returns false
    	/// regardless of what is stored.
    	/// </summary>
    	public bool Flag69 {
    		get {
 		        return flag69;
    		}
    		set {
    		    flag69 = value;
                SetValue(Flag69Key, value);
    		}
    	}
        /// <summary>
        /// In-memory copy of Flag69. It is written only by the Flag69 setter and by
        /// InitializeDefaults.
        /// </summary>
        private bool flag69;

        /// <summary>
        /// Uncached, unlike Flag69 just above. Every read goes through GetValue. Its default is
        /// false.
        /// </summary>
        public bool Flag70 {
            get {
                return GetValue<bool>(Flag70Key);
            }
            set {
                SetValue(Flag70Key, value);
            }
        }

        /// <summary>
        /// Cached the same way as Flag69. Its default is HotMode.Normal, and the field holds
        /// default(HotMode) until InitializeDefaults loads it.
        /// </summary>
        public HotMode HotMode {
            get
            {
                return hotMode;
            }
            set
            {
                hotMode = value;
                SetValue(HotModeKey, value);
            }
        } private HotMode hotMode;

        /// <summary>
        /// Cached enum. Its default is AdsMode.TwoByTwo.
        /// </summary>
        public AdsMode AdsMode {
            get
            {
                return adsMode;
            }
            set
            {
                adsMode = value;
                SetValue(AdsModeKey, value);
            }
        } private AdsMode adsMode;

        /// <summary>
        /// Cached enum. Its default is ClientOperatingMode.Auto.
        /// </summary>
        public ClientOperatingMode OperatingMode {
            get
            {
                return operatingMode;
            }
            set
            {
                operatingMode = value;
                SetValue(OperatingModeKey, value);
            }
        } private ClientOperatingMode operatingMode;

        /// <summary>
        /// Keeps three copies in step: the private field, the store and RuntimeOptions.ConfirmMode,
        /// updated in that order. Its default is ConfirmMode.Ask. At startup, InitializeDefaults
        /// loads the field before pushing it into RuntimeOptions.
        /// </summary>
        public Ixlerio.ConfirmMode ConfirmMode {
            get
            {
                return confirmMode;
            }
            set
            {
                confirmMode = value;
                SetValue(ConfirmModeKey, value);
                Ixlerio.RuntimeOptions.ConfirmMode = value;
            }
        } private Ixlerio.ConfirmMode confirmMode;

        /// <summary>
        /// Cached enum sharing the AdsMode type with AdsMode but stored under its own key. Its
        /// default is AdsMode.Off.
        /// </summary>
        public AdsMode SecondaryAdsMode {
            get
            {
                return secondaryAdsMode;
            }
            set
            {
                secondaryAdsMode = value;
                SetValue(SecondaryAdsModeKey, value);
            }
        } private AdsMode secondaryAdsMode;

        public bool Flag71
		{
            get {
                return GetValue<bool>(Flag71Key);
            }
            set {
                SetValue(Flag71Key, value);
            }
		}

        /// <summary>
        /// Stored int, defaulting to 0.
        /// </summary>
        public int Number04
        {
            get
            {
                return GetValue<int>(Number04Key);
            }
            set
            {
                SetValue(Number04Key, value);
            }
        }

        public bool Flag72
        {
            get {
                return GetValue<bool>(Flag72Key);
            }
            set {
                SetValue(Flag72Key, value);
            }
        }

        /// <summary>
        /// Cached bool following the Flag69 pattern. Its default is false.
        /// </summary>
        public bool Flag73
        {
            get {
                return flag73;
            }
            set {
                flag73 = value;
                SetValue(Flag73Key, value);
            }
        } private bool flag73;

        /// <summary>
        /// Stored string, mirrored into RuntimeOptions.Text07 on set and at startup. Its default is
        /// AppInfo.DefaultChannel.
        /// </summary>
        public string Text07
        {
            get {
                return GetValue<string>(Text07Key);
            }
            set {
                SetValue(Text07Key, value);
                Ixlerio.RuntimeOptions.Text07 = value;
            }
        }

        /// <summary>
        /// Stored string. Its default is the first entry of Ixlerio.Languages.Supported, read when
        /// InitializeDefaults runs.
        /// </summary>
        public string Language
        {
            get {
                return GetValue<string>(LanguageKey);
            }
            set {
                SetValue(LanguageKey, value);
            }
        }

        /// <summary>
        /// Enum read through GetValue with the enum type. Its default is the SearchProvider member
        /// named in InitializeDefaults.
        /// </summary>
        public WelreLio.Common.Options.SearchProvider SearchProvider {
            get {
                return GetValue<WelreLio.Common.Options.SearchProvider>(SearchProviderKey);
            }
            set {
                SetValue(SearchProviderKey, value);
            }
        }

        /// <summary>
        /// Text09 through Text15 are stored strings whose defaults are all null.
        /// </summary>
        public string Text09 {
            get {
                return GetValue<string>(Text09Key);
            }
            set {
                SetValue(Text09Key, value);
            }
        }

        public string Text10
        {
            get {
                return GetValue<string>(Text10Key);
            }
            set {
                SetValue(Text10Key, value);
            }
        }

        public bool Flag74 {
            get {
                return GetValue<bool>(Flag74Key);
            }
            set {
                SetValue(Flag74Key, value);
            }
        }

        public string Text11 {
            get {
                return GetValue<string>(Text11Key);
            }
            set {
                SetValue(Text11Key, value);
            }
        }

        /// <summary>
        /// Stored float, defaulting to 0.5f.
        /// </summary>
        public float Scale03 {
            get {
                return GetValue<float>(Scale03Key);
            }
            set {
                SetValue(Scale03Key, value);
            }
        }

        /// <summary>
        /// Stored float, defaulting to 0f.
        /// </summary>
        public float Scale04 {
            get {
                return GetValue<float>(Scale04Key);
            }
            set {
                SetValue(Scale04Key, value);
            }
        }

        public string Text12 {
            get {
                return GetValue<string>(Text12Key);
            }
            set {
                SetValue(Text12Key, value);
            }
        }

        public bool Flag75 {
            get {
                return GetValue<bool>(Flag75Key);
            }
            set {
                SetValue(Flag75Key, value);
            }
        }

        public string Text13 {
            get {
                return GetValue<string>(Text13Key);
            }
            set {
                SetValue(Text13Key, value);
            }
        }

        public string Text14 {
            get {
                return GetValue<string>(Text14Key);
            }
            set {
                SetValue(Text14Key, value);
            }
        }

        /// <summary>
        /// Stored bool, defaulting to false.
        /// </summary>
        public bool Flag76 {
            get {
                return GetValue<bool>(Flag76Key);
            }
            set {
                SetValue(Flag76Key, value);
            }
        }

        public string Text15 {
            get {
                return GetValue<string>(Text15Key);
            }
            set {
                SetValue(Text15Key, value);
            }
        }

        /// <summary>
        /// Passes the connection manager to SettingsStore and does nothing else.
        /// </summary>
        public ClientSettings(IClientDataConnectionManager connectionManager) : base(connectionManager) { }

        /// <summary>
        /// Registers a default for each key listed and then syncs in-memory state. The order inside
        /// matters. All SetDefault calls come before the cached fields are loaded. The fields are
        /// loaded before the RuntimeOptions pushes that read them, such as ConfirmMode. Keys with
        /// no default registered here are left to whatever the base class returns.
        /// </summary>
        protected override void InitializeDefaults() { 
        	SetDefault(Flag59Key, true);
        	SetDefault(Flag60Key, false);
        	SetDefault(Number04Key, 0);
        	SetDefault(Scale03Key, 0.5f);
        	SetDefault(Scale05Key, 16f);
        	SetDefault(Value02Key, 0.78);
        	SetDefault(Flag56Key, false);
        	SetDefault(Flag57Key, true);
        	SetDefault(Flag58Key, true);
        	SetDefault(Flag61Key, true);
        	SetDefault(Flag03Key, true);
        	// IsDevelopment is read at this moment. Changing it after InitializeDefaults has run
        	// does not change the default already registered.
        	SetDefault(Flag04Key, IsDevelopment);
        	SetDefault(Flag05Key, true);
        	SetDefault(Flag06Key, true);
        	SetDefault(Flag62Key, true);
        	SetDefault(Flag63Key, true);
        	SetDefault(Scale04Key, 0f);
        	SetDefault(Flag64Key, false);
        	SetDefault(Flag65Key, true);
        	SetDefault(Flag66Key, false);
        	SetDefault(Flag67Key, true);
        	SetDefault(Flag77Key, true);
        	SetDefault(Flag68Key, true);
        	SetDefault(Flag69Key, true);
        	SetDefault(Flag70Key, false);
        	// Defaults for the cached enum properties. Their fields are loaded further down, after
        	// every default is in place.
        	SetDefault(OperatingModeKey, ClientOperatingMode.Auto);
        	SetDefault(ConfirmModeKey, Ixlerio.ConfirmMode.Ask);
        	SetDefault(HotModeKey, HotMode.Normal);
        	SetDefault(AdsModeKey, AdsMode.TwoByTwo);
        	SetDefault(SecondaryAdsModeKey, AdsMode.Off);
        	SetDefault(Flag71Key, true);
        	SetDefault(Flag72Key, true);
        	SetDefault(Flag73Key, false);
        	// Reference-type defaults go through SetDefaultObject and value-type ones through
        	// SetDefault.
        	SetDefaultObject(Text07Key, WelreLio.Common.AppInfo.DefaultChannel);
        	// Evaluated now. An empty Supported collection makes this index throw, and a null one
        	// causes a NullReferenceException.
        	SetDefaultObject(LanguageKey, Ixlerio.Languages.Supported[0]);
        	SetDefault(SearchProviderKey, WelreLio.Common.Options.SearchProvider.Google);
        	SetDefault(Flag55Key, true);
        	SetDefault(Flag52Key, false);
        	SetDefault(Flag53Key, true);
        	// Registered as the int 2 rather than a LayoutStyle member. The Layout getter reads it
        	// back as an int either way.
        	SetDefault(LayoutKey, 2);
        	SetDefault(Flag54Key, false);
        	// This default is computed by Decode each time InitializeDefaults runs, not stored in
        	// a static field like the key names.
        	SetDefaultObject(Text06Key, Decode("\u008D\u0082zs>UR\tIP\u001B\n\u0001j:3", "\u0080[IÏ"));
        	SetDefault(Flag51Key, true);
        	// The explicit <string> is needed because a bare null literal gives the compiler no
        	// type to infer for the generic argument.
        	SetDefaultObject<string>(Text05Key, null);
        	SetDefault(Flag50Key, true);
        	SetDefault(MoodKey, Mood.Neutral);
        	SetDefault(Scale01Key, 1.2f);
        	SetDefault(Scale02Key, 1.6f);
        	SetDefault(Number01Key, 80);
        	SetDefault(Value01Key, 5d);
        	SetDefault(Flag37Key, true);
        	SetDefault(Flag38Key, true);
        	SetDefault(Flag39Key, false);
        	SetDefault(Flag40Key, false);
        	SetDefault(Flag41Key, false);
        	// Registered as an enum, while the Quality getter reads an int and casts. The
        	// conversion between the two is left to the base class.
        	SetDefault(QualityKey, Ixlerio.QualityLevel.Medium);
        	SetDefault(Number02Key, 75);
        	SetDefault(Flag42Key, false);
        	SetDefault(Flag43Key, false);
        	SetDefault(Flag44Key, true);
        	SetDefault(Flag45Key, false);
        	SetDefault(Flag46Key, false);
        	// Evaluated now. A null Catalog.Current or an empty Entries collection makes this line
        	// throw, which stops the rest of the initialization.
        	SetDefaultObject(Text04Key, Ixlerio.Catalog.Current.Entries[0].Name);
        	SetDefault(Flag47Key, false);
        	SetDefault(ViewModeKey, Ixlerio.ViewMode.Default);
        	SetDefault(Flag48Key, true);
        	SetDefault(Flag10Key, false);
        	SetDefault(Flag11Key, true);
        	SetDefault(Flag12Key, true);
        	SetDefault(Flag49Key, true);
        	SetDefault(Flag13Key, true);
        	SetDefault(Flag19Key, true);
        	SetDefault(Flag20Key, true);
        	SetDefault(Flag21Key, true);
        	SetDefault(Flag22Key, false);
        	SetDefault(Flag23Key, true);
        	SetDefault(Flag24Key, true);
        	SetDefault(Flag25Key, true);
        	SetDefault(Flag26Key, true);
        	SetDefault(Flag27Key, true);
        	SetDefault(Flag28Key, false);
        	SetDefault(Flag29Key, false);
        	SetDefault(Flag30Key, true);
        	SetDefault(Flag31Key, true);
        	SetDefault(Flag32Key, true);
        	SetDefault(Flag33Key, false);
        	SetDefault(Flag34Key, false);
        	SetDefault(Flag35Key, true);
        	SetDefault(Flag36Key, true);
        	SetDefault(Flag14Key, true);
        	SetDefault(Flag18Key, true);
        	SetDefault(Flag09Key, true);
        	SetDefault(Flag08Key, true);
        	SetDefault(Flag07Key, false);
        	SetDefault(Flag15Key, true);
        	SetDefault(Flag16Key, false);
        	SetDefault(Flag17Key, true);
        	SetDefaultObject<string>(Text03Key, null);
        	SetDefault(SyncModeKey, WelreLio.Common.Options.SyncMode.Automatic);
        	// Default for Text01, computed by Decode at call time.
        	SetDefaultObject(Text01Key, Decode("", "=k*^\u0019MÆ8·½"));
        	SetDefault(Number03Key, 0);
        	// Makes LastSessionSeconds read 0 before any session has been ended.
        	SetDefault(SessionSecondsKey, 0);
        	SetDefaultObject(Text02Key, Decode("oH]ZK¬¹", "\u0017¨\"}C\u0084"));
        	// SessionActive starts false, and sessionStartedUtc is null on a new instance, so the
        	// first false assignment records 0.
        	SetDefault(SessionActiveKey, false);
        	SetDefault(Flag02Key, true);
        	SetDefault(Flag01Key, true);
        	SetDefaultObject<string>(Text09Key, null);
        	SetDefaultObject<string>(Text10Key, null);
        	SetDefault(Flag74Key, false);
        	SetDefaultObject<string>(Text11Key, null);
        	SetDefaultObject<string>(Text12Key, null);
        	SetDefault(Flag75Key, false);
        	SetDefaultObject<string>(Text13Key, null);
        	SetDefaultObject<string>(Text14Key, null);
        	SetDefault(Flag76Key, false);
        	SetDefaultObject<string>(Text15Key, null);
        	// Fills the cached backing fields from the store once every default above is
        	// registered. Before these lines, the cached getters return default values of their
        	// types, such as false or the zero enum member.
        	flag69 = GetValue<bool>(Flag69Key);
        	hotMode = GetValue<HotMode>(HotModeKey);
        	adsMode = GetValue<AdsMode>(AdsModeKey);
        	secondaryAdsMode = GetValue<AdsMode>(SecondaryAdsModeKey);
        	flag73 = GetValue<bool>(Flag73Key);
        	operatingMode = GetValue<ClientOperatingMode>(OperatingModeKey);
        	confirmMode = GetValue<Ixlerio.ConfirmMode>(ConfirmModeKey);
        	// Pushes the mirrored settings into Ixlerio.RuntimeOptions through the public getters.
        	// Runtime state therefore starts from the stored or default values, not from whatever
        	// RuntimeOptions held before.
        	Ixlerio.RuntimeOptions.Scale02 = Scale02;
        	Ixlerio.RuntimeOptions.Flag48 = Flag48;
        	// Flag48Alt takes the same value as Flag48, matching what the Flag48 setter does.
        	Ixlerio.RuntimeOptions.Flag48Alt = Flag48;
        	Ixlerio.RuntimeOptions.Flag49 = Flag49;
        	Ixlerio.RuntimeOptions.Flag13 = Flag13;
        	Ixlerio.RuntimeOptions.Flag35 = Flag35;
        	Ixlerio.RuntimeOptions.Flag36 = Flag36;
        	Ixlerio.RuntimeOptions.Flag55 = Flag55;
        	// ExtraFlagA and ExtraFlagB receive fixed values. They are not backed by any setting,
        	// so nothing in this class changes them later.
        	Ixlerio.RuntimeOptions.ExtraFlagA = true;
        	Ixlerio.RuntimeOptions.Flag15 = Flag15;
        	Ixlerio.RuntimeOptions.ExtraFlagB = false;
        	Ixlerio.RuntimeOptions.Flag14 = Flag14;
        	Ixlerio.RuntimeOptions.Flag29 = Flag29;
        	Ixlerio.RuntimeOptions.Flag30 = Flag30;
        	Ixlerio.RuntimeOptions.Flag10 = Flag10;
        	Ixlerio.RuntimeOptions.Text07 = Text07;
        	// Reads the cached ConfirmMode property, which depends on the confirmMode field having
        	// been loaded a few lines earlier.
        	Ixlerio.RuntimeOptions.ConfirmMode = ConfirmMode;
        }

		/// <summary>
		/// Public static mutable field, false unless some caller assigns it. Only Flag04's default
		/// reads it, and only when InitializeDefaults runs.
		/// </summary>
		public static bool IsDevelopment = false;
    }
}
