/*
 * Exposes a client's persisted preferences as typed properties over the key-value store inherited
 * from SettingsStoreBase, and ties each property to a static string key. Every key is built once,
 * when the type is initialized, by running Decode over a pair of string literals.
 * InitializeDefaults first registers a default for each key it lists. It then loads a few values
 * into instance fields whose getters bypass the store, and finally copies a set of values into the
 * static global::Ixlerio.RuntimeSettings; the setters of those same properties keep
 * RuntimeSettings in step on later writes. IsSessionActive also times each session and stores its
 * length in whole seconds.
 */
using Ixlerio;
using Ixlerio.Interfaces;
using System;
using WelreLio.Core;
using WelreLio.Core.Helpers.ConvenientEncodedTypes;
using WelreLio.Data;

namespace WelreLio.Client
{
	/// <summary>
	/// The base-class members used here are GetValue, SetValue, SetDefault, SetDefaultReference and
	/// the InitializeDefaults override. Most getters query the store on every access; a few return
	/// a cached instance field instead.
	/// </summary>
	public class GameSettings : SettingsStoreBase
	{
        /// <summary>
        /// Reading returns the stored flag, while writing also maintains LastSessionSeconds.
        /// Writing true starts the clock in sessionStartedUtc, and writing false stops it and
        /// stores the elapsed time before the flag itself is saved.
        /// </summary>
        public bool IsSessionActive
        {
            get => GetValue<bool>(SessionActiveKey);
            set
            {
                // A true write only stamps the start time and leaves LastSessionSeconds untouched,
                // so writing true again while a session is already timed restarts the clock from
                // the new moment.
                if (value)
                {
                    sessionStartedUtc = DateTime.UtcNow;
                }
                else if (sessionStartedUtc.HasValue)
                {
                    // UTC is used so local time-zone or daylight-saving shifts do not distort the
                    // duration. The int cast truncates toward zero, so a session of 90.7 seconds
                    // is stored as 90.
                    TimeSpan elapsed = DateTime.UtcNow - sessionStartedUtc.Value;
                    SetValue(LastSessionSecondsKey, (int)elapsed.TotalSeconds);
                    // Clearing the start time means that a second false written in a row falls
                    // through to the branch below and overwrites the recorded duration with 0.
                    sessionStartedUtc = null;
                }
                else
                {
                    // This branch runs when false is written with no recorded start, for example
                    // on a fresh instance or right after a previous false, so the stored duration
                    // becomes 0.
                    SetValue(LastSessionSecondsKey, 0);
                }

                // The flag is written last, after the duration, whichever branch ran.
                SetValue(SessionActiveKey, value);
            }
        }

        /// <summary>
        /// Start of the session being timed, kept only in memory and never passed to SetValue. It
        /// is null whenever no session is being timed.
        /// </summary>
        private DateTime? sessionStartedUtc;
        /// <summary>
        /// Most properties below follow this pattern: the getter asks the store on each access and
        /// the setter writes straight through, with no caching, conversion or validation in this
        /// class.
        /// </summary>
        public bool Flag01
        {
            get => GetValue<bool>(Flag01Key);
            set => SetValue(Flag01Key, value);
        }
        public bool Flag02
        {
            get => GetValue<bool>(Flag02Key);
            set => SetValue(Flag02Key, value);
        }


        /// <summary>
        /// Cache for Flag69. InitializeDefaults fills it from the store and the setter keeps it
        /// equal to the last written value, so the Flag69 getter never queries the store.
        /// </summary>
        private bool flag69Value;

        public bool Flag03
        {
            get => GetValue<bool>(Flag03Key);


            set => SetValue(Flag03Key, value);
        }


        public bool Flag04
        {
            get => GetValue<bool>(Flag04Key);
            set => SetValue(Flag04Key, value);
        }

        public bool Flag05
        {
            get => GetValue<bool>(Flag05Key);
            set => SetValue(Flag05Key, value);
        }


        public bool Flag06
        {
            get => GetValue<bool>(Flag06Key);
            set => SetValue(Flag06Key, value);
        }

        /// <summary>
        /// Read-only here. The value changes only through the IsSessionActive setter and otherwise
        /// holds the default of 0 registered in InitializeDefaults.
        /// </summary>
        public int LastSessionSeconds
        {
            get => GetValue<int>(LastSessionSecondsKey);
        }

        /// <summary>
        /// String properties pass whatever is assigned, including null, straight to SetValue; this
        /// class does no trimming or checking.
        /// </summary>
        public string Text01
        {
            get => GetValue<string>(Text01Key);
            set => SetValue(Text01Key, value);
        }
        /// <summary>
        /// Builds a string by XOR-ing each character of text with a mask that depends only on key
        /// and position. The seed is the sum of the key's first four characters, cast to char so
        /// the sum wraps modulo 65536. The mask for index i is (seed + i * 7) % 255, because %
        /// binds tighter than ^. For a key starting "ABCD" the seed is 65+66+67+68 = 266, so index
        /// 0 is XOR-ed with 266 % 255 = 11 and index 1 with 273 % 255 = 18. Because the mask
        /// ignores text, applying Decode twice with the same key returns the original text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is between 0 and 254, so only the low eight bits of a character can
                // change and any higher bits pass through unchanged.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            }

            return new string(chars);
        }
        /// <summary>
        /// Static field initializers all run, top to bottom, before any instance exists, so key
        /// fields declared anywhere in the class are ready before a property first reads them.
        /// </summary>
        private static readonly string Number08Key = Decode("", "ß#\u0019¸L{§$\u001D");

        public string Text02
        {
            get => GetValue<string>(Text02Key);
            set => SetValue(Text02Key, value);
        }


        public bool Flag07
        {
            get => GetValue<bool>(Flag07Key);
            set => SetValue(Flag07Key, value);
        }
        public bool Flag08
        {
            get => GetValue<bool>(Flag08Key);
            set => SetValue(Flag08Key, value);
        }

        public bool Flag09
        {
            get => GetValue<bool>(Flag09Key);
            set => SetValue(Flag09Key, value);
        }


        /// <summary>
        /// Numeric settings are not range-checked here; any float, including NaN or a negative
        /// value, goes straight to SetValue.
        /// </summary>
        public float Number01
        {
            get => GetValue<float>(Number01Key);
            set => SetValue(Number01Key, value);
        }


        /// <summary>
        /// Enum values are handed to the store as their enum type, unlike the two invite-link
        /// properties, whose getters read an int.
        /// </summary>
        public Sfx_QualityLevels SfxQuality
        {
            get => GetValue<Sfx_QualityLevels>(SfxQualityKey);
            set => SetValue(SfxQualityKey, value);
        }


        /// <summary>
        /// This setter and every other setter that assigns global::Ixlerio.RuntimeSettings writes
        /// to the store first and then copies the same value into the static runtime setting, so
        /// both hold the new value once the setter returns.
        /// </summary>
        public bool Flag10
        {
            get => GetValue<bool>(Flag10Key);
            set
            {
                SetValue(Flag10Key, value);
                global::Ixlerio.RuntimeSettings.Flag10 = value;
            }
        }


        public bool Flag11
        {
            get => GetValue<bool>(Flag11Key);
            set
            {
                SetValue(Flag11Key, value);
                global::Ixlerio.RuntimeSettings.Flag11 = value;
            }
        }


        public bool Flag12
        {
            get => GetValue<bool>(Flag12Key);
            set => SetValue(Flag12Key, value);
        }


        public bool Flag13
        {
            get => GetValue<bool>(Flag13Key);
            set
            {
                SetValue(Flag13Key, value);
                global::Ixlerio.RuntimeSettings.Flag13 = value;
            }
        }


        public bool Flag14
        {
            get => GetValue<bool>(Flag14Key);
            set
            {
                SetValue(Flag14Key, value);
                global::Ixlerio.RuntimeSettings.Flag14 = value;
            }
        }


        public bool Flag15
        {
            get => GetValue<bool>(Flag15Key);
            set
            {
                SetValue(Flag15Key, value);
                global::Ixlerio.RuntimeSettings.Flag15 = value;
            }
        }


        public bool Flag16
        {
            get => GetValue<bool>(Flag16Key);
            set => SetValue(Flag16Key, value);
        }


        public bool Flag17
        {
            get => GetValue<bool>(Flag17Key);
            set => SetValue(Flag17Key, value);
        }


        public string Text03
        {
            get => GetValue<string>(Text03Key);
            set => SetValue(Text03Key, value);
        }


        public ModLoadingMode ModLoadingMode
        {
            get => GetValue<ModLoadingMode>(ModLoadingModeKey);
            set => SetValue(ModLoadingModeKey, value);
        }


        public bool Flag18
        {
            get => GetValue<bool>(Flag18Key);
            set
            {
                SetValue(Flag18Key, value);
            }
        }


        public ConvenientColor Color
        {
            get => GetValue<ConvenientColor>(ColorKey);
            set => SetValue(ColorKey, value);
        }


        public bool Flag19
        {
            get => GetValue<bool>(Flag19Key);
            set => SetValue(Flag19Key, value);
        }


        public bool Flag20
        {
            get => GetValue<bool>(Flag20Key);
            set => SetValue(Flag20Key, value);
        }


        public bool Flag21
        {
            get => GetValue<bool>(Flag21Key);
            set => SetValue(Flag21Key, value);
        }


        public bool Flag22
        {
            get => GetValue<bool>(Flag22Key);
            set => SetValue(Flag22Key, value);
        }

        public bool Flag23
        {
            get => GetValue<bool>(Flag23Key);
            set => SetValue(Flag23Key, value);
        }


        public bool Flag24
        {
            get => GetValue<bool>(Flag24Key);
            set => SetValue(Flag24Key, value);
        }


        public bool Flag25
        {
            get => GetValue<bool>(Flag25Key);
            set => SetValue(Flag25Key, value);
        }


        public bool Flag26
        {
            get => GetValue<bool>(Flag26Key);
            set => SetValue(Flag26Key, value);
        }


        public bool Flag27
        {
            get => GetValue<bool>(Flag27Key);
            set => SetValue(Flag27Key, value);
        }


        public bool Flag28
        {
            get => GetValue<bool>(Flag28Key);
            set => SetValue(Flag28Key, value);
        }


        public bool Flag29
        {
            get => GetValue<bool>(Flag29Key);
            set
            {
                SetValue(Flag29Key, value);
                global::Ixlerio.RuntimeSettings.Flag29 = value;
            }
        }

        public bool Flag30
        {
            get => GetValue<bool>(Flag30Key);
            set
            {
                SetValue(Flag30Key, value);
                global::Ixlerio.RuntimeSettings.Flag30 = value;
            }
        }


        public bool Flag31
        {
            get => GetValue<bool>(Flag31Key);
            set => SetValue(Flag31Key, value);
        }


        public bool Flag32
        {
            get => GetValue<bool>(Flag32Key);
            set => SetValue(Flag32Key, value);
        }


        public bool Flag33
        {
            get => GetValue<bool>(Flag33Key);
            set => SetValue(Flag33Key, value);
        }


        public bool Flag34
        {
            get => GetValue<bool>(Flag34Key);
            set => SetValue(Flag34Key, value);
        }


        public bool Flag35
        {
            get => GetValue<bool>(Flag35Key);
            set
            {
                SetValue(Flag35Key, value);
                global::Ixlerio.RuntimeSettings.Flag35 = value;
            }
        }
        public bool Flag36
        {
            get => GetValue<bool>(Flag36Key);
            set
            {
                SetValue(Flag36Key, value);
                global::Ixlerio.RuntimeSettings.Flag36 = value;
            }
        }

        /// <summary>
        /// Number02 is the only numeric value mirrored into global::Ixlerio.RuntimeSettings, both
        /// here and at the end of InitializeDefaults.
        /// </summary>
        public float Number02
        {
            get => GetValue<float>(Number02Key);
            set
            {
                SetValue(Number02Key, value);
                global::Ixlerio.RuntimeSettings.Number02 = value;
            }
        }


        public int Number03
        {
            get => GetValue<int>(Number03Key);
            set => SetValue(Number03Key, value);
        }


        public double Number04
        {
            get => GetValue<double>(Number04Key);
            set => SetValue(Number04Key, value);
        }


        public bool Flag37
        {
            get => GetValue<bool>(Flag37Key);
            set => SetValue(Flag37Key, value);
        }


        public bool Flag38
        {
            get => GetValue<bool>(Flag38Key);
            set => SetValue(Flag38Key, value);
        }


        public bool Flag39
        {
            get => GetValue<bool>(Flag39Key);
            set => SetValue(Flag39Key, value);
        }


        public bool Flag40
        {
            get => GetValue<bool>(Flag40Key);
            set => SetValue(Flag40Key, value);
        }


        public bool Flag41
        {
            get => GetValue<bool>(Flag41Key);
            set => SetValue(Flag41Key, value);
        }

        /// <summary>
        /// The getter reads the stored value as an int and casts it to the enum, while the setter
        /// and the registered default pass the enum itself. The cast keeps any int, including
        /// values with no named member.
        /// </summary>
        public InviteLinksPermissions InviteLinksPermissions
        {
            get => (InviteLinksPermissions)GetValue<int>(InviteLinksPermissionsKey);
            set => SetValue(InviteLinksPermissionsKey, value);
        }


        public int Number05
        {
            get => GetValue<int>(Number05Key);
            set => SetValue(Number05Key, value);
        }


        public bool Flag42
        {
            get => GetValue<bool>(Flag42Key);
            set => SetValue(Flag42Key, value);
        }


        public bool Flag43
        {
            get => GetValue<bool>(Flag43Key);
            set => SetValue(Flag43Key, value);
        }


        public bool Flag44
        {
            get => GetValue<bool>(Flag44Key);
            set => SetValue(Flag44Key, value);
        }


        public bool Flag45
        {
            get => GetValue<bool>(Flag45Key);
            set => SetValue(Flag45Key, value);
        }


        public bool Flag46
        {
            get => GetValue<bool>(Flag46Key);
            set => SetValue(Flag46Key, value);
        }


        public string Text04
        {
            get => GetValue<string>(Text04Key);
            set => SetValue(Text04Key, value);
        }


        public bool Flag47
        {
            get => GetValue<bool>(Flag47Key);
            set => SetValue(Flag47Key, value);
        }


        /// <summary>
        /// One stored flag drives two runtime settings. Flag48A and Flag48B receive the same value
        /// both here and in InitializeDefaults.
        /// </summary>
        public bool Flag48
        {
            get => GetValue<bool>(Flag48Key);
            set
            {
                SetValue(Flag48Key, value);
                global::Ixlerio.RuntimeSettings.Flag48A = value;
                global::Ixlerio.RuntimeSettings.Flag48B = value;
            }
        }


        public bool Flag49
        {
            get => GetValue<bool>(Flag49Key);
            set
            {
                SetValue(Flag49Key, value);
                global::Ixlerio.RuntimeSettings.Flag49 = value;
            }
        }


        public bool Flag50
        {
            get => GetValue<bool>(Flag50Key);
            set => SetValue(Flag50Key, value);
        }
        public string Text05
        {
            get => GetValue<string>(Text05Key);
            set => SetValue(Text05Key, value);
        }
        public bool Flag51
        {
            get => GetValue<bool>(Flag51Key);
            set => SetValue(Flag51Key, value);
        }

        /// <summary>
        /// Uses the same int-read-and-cast getter as InviteLinksPermissions, but its default is
        /// registered as the raw int 2 rather than as an enum member.
        /// </summary>
        public InviteLinks InviteLinks
        {
            get => (InviteLinks)GetValue<int>(InviteLinksKey);
            set => SetValue(InviteLinksKey, value);
        }


        public bool Flag52
        {
            get => GetValue<bool>(Flag52Key);
            set => SetValue(Flag52Key, value);
        }


        public bool Flag53
        {
            get => GetValue<bool>(Flag53Key);
            set => SetValue(Flag53Key, value);
        }


        public bool Flag54
        {
            get => GetValue<bool>(Flag54Key);
            set => SetValue(Flag54Key, value);
        }


        public string Text06
        {
            get => GetValue<string>(Text06Key);
            set => SetValue(Text06Key, value);
        }
        public bool Flag55
        {
            get => GetValue<bool>(Flag55Key);
            set
            {
                SetValue(Flag55Key, value);
                global::Ixlerio.RuntimeSettings.Flag55 = value;
            }
        }


        public bool Flag56
        {
            get => GetValue<bool>(Flag56Key);
            set => SetValue(Flag56Key, value);
        }


        public bool Flag57
        {
            get => GetValue<bool>(Flag57Key);
            set => SetValue(Flag57Key, value);
        }


        public bool Flag58
        {
            get => GetValue<bool>(Flag58Key);
            set => SetValue(Flag58Key, value);
        }


        public bool Flag59
        {
            get => GetValue<bool>(Flag59Key);
            set => SetValue(Flag59Key, value);
        }


        public bool Flag60
        {
            get => GetValue<bool>(Flag60Key);
            set => SetValue(Flag60Key, value);
        }


        public bool Flag61
        {
            get => GetValue<bool>(Flag61Key);
            set => SetValue(Flag61Key, value);
        }

        public float Number06
        {
            get => GetValue<float>(Number06Key);
            set => SetValue(Number06Key, value);
        }
        public float Number07
        {
            get => GetValue<float>(Number07Key);
            set => SetValue(Number07Key, value);
        }

        public float Number08
        {
            get => GetValue<float>(Number08Key);
            set => SetValue(Number08Key, value);
        }
        public double Number09
        {
            get => GetValue<double>(Number09Key);
            set => SetValue(Number09Key, value);
        }


        public int Number10
        {
            get => GetValue<int>(Number10Key);
            set => SetValue(Number10Key, value);
        }


        public bool Flag62
        {
            get => GetValue<bool>(Flag62Key);
            set => SetValue(Flag62Key, value);
        }


        public bool Flag63
        {
            get => GetValue<bool>(Flag63Key);
            set => SetValue(Flag63Key, value);
        }

        public bool Flag64
        {
            get => GetValue<bool>(Flag64Key);
            set => SetValue(Flag64Key, value);
        }


        public bool Flag65
        {
            get => GetValue<bool>(Flag65Key);
            set => SetValue(Flag65Key, value);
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
            set => SetValue(Flag67Key, value);
        }


        public bool Flag68
        {
            get => GetValue<bool>(Flag68Key);
            set => SetValue(Flag68Key, value);
        }


        /// <summary>
        /// Unlike most flags, the getter returns the cached field. A value that changes in the
        /// store by another route is not seen here, because only this setter and InitializeDefaults
        /// assign the field.
        /// </summary>
        public bool Flag69
        {
            get => flag69Value;
            set
            {
                // The field is updated before the store, so the getter already returns the new
                // value while SetValue runs.
                flag69Value = value;
                SetValue(Flag69Key, value);
            }
        }


        public bool Flag70
        {
            get => GetValue<bool>(Flag70Key);
            set => SetValue(Flag70Key, value);
        }


        /// <summary>
        /// The option enums below are cached like Flag69. Each backing field is loaded by
        /// InitializeDefaults and updated by its own setter, and its getter never reads the store.
        /// </summary>
        private PrimaryOption primaryOption;
        public PrimaryOption PrimaryOption
        {
            get => primaryOption;
            set
            {
                primaryOption = value;
                SetValue(PrimaryOptionKey, value);
            }
        }

        private SecondaryOption secondaryOptionA;
        public SecondaryOption SecondaryOptionA
        {
            get => secondaryOptionA;
            set
            {
                secondaryOptionA = value;
                SetValue(SecondaryOptionAKey, value);
            }
        }

        private TertiaryOption tertiaryOption;
        public TertiaryOption TertiaryOption
        {
            get => tertiaryOption;
            set
            {
                tertiaryOption = value;
                SetValue(TertiaryOptionKey, value);
            }
        }

        /// <summary>
        /// Combines caching with mirroring: the setter updates the field, then the store, then
        /// global::Ixlerio.RuntimeSettings.RuntimeOption, in that order.
        /// </summary>
        private global::Ixlerio.RuntimeOption runtimeOption;
        public global::Ixlerio.RuntimeOption RuntimeOption
        {
            get => runtimeOption;
            set
            {
                runtimeOption = value;
                SetValue(RuntimeOptionKey, value);
                global::Ixlerio.RuntimeSettings.RuntimeOption = value;
            }
        }

        private SecondaryOption secondaryOptionB;
        public SecondaryOption SecondaryOptionB
        {
            get => secondaryOptionB;
            set
            {
                secondaryOptionB = value;
                SetValue(SecondaryOptionBKey, value);
            }
        }



        private static readonly string Flag71Key = Decode("", "B)¹\u0015{{{\u0014äe");

        public bool Flag71
        {
            get => GetValue<bool>(Flag71Key);
            set => SetValue(Flag71Key, value);
        }


        public int Number11
        {
            get => GetValue<int>(Number11Key);
            set => SetValue(Number11Key, value);
        }

        private static readonly string Number11Key = Decode("óøôþúÔÈÚØ§ºþ\u00A0¿\u008B\u0088\u0096\u0088fl|vg", "");



        public bool Flag72
        {
            get => GetValue<bool>(Flag72Key);
            set => SetValue(Flag72Key, value);
        }

        private static readonly string Flag72Key = Decode("\tòâèðîÆÄÒÝÌè®»µ\u0096\u008C\u0088\u0083\u008DccgrV@FR", "U\u0011@ÒÞ#_C");

        /// <summary>
        /// Cached like Flag69. The backing field is declared just below, and its position does not
        /// matter because instance fields are false until something assigns them.
        /// </summary>
        public bool Flag73
        {
            get => flag73Value;
            set
            {
                flag73Value = value;
                SetValue(Flag73Key, value);
            }
        }
        private bool flag73Value;


        /// <summary>
        /// The only string mirrored into global::Ixlerio.RuntimeSettings. It is pushed both on
        /// write and at the end of InitializeDefaults.
        /// </summary>
        public string Text07
        {
            get => GetValue<string>(Text07Key);
            set
            {
                SetValue(Text07Key, value);
                global::Ixlerio.RuntimeSettings.Text07 = value;
            }
        }
        public string Text08
        {
            get => GetValue<string>(Text08Key);
            set => SetValue(Text08Key, value);
        }

        public ClientConnectionModes ConnectionMode
        {
            get => GetValue<ClientConnectionModes>(ConnectionModeKey);
            set => SetValue(ConnectionModeKey, value);
        }

        public string Text09
        {
            get => GetValue<string>(Text09Key);
            set => SetValue(Text09Key, value);
        }



        public string Text10
        {
            get => GetValue<string>(Text10Key);
            set => SetValue(Text10Key, value);
        }


        public bool Flag74
        {
            get => GetValue<bool>(Flag74Key);
            set => SetValue(Flag74Key, value);
        }


        public string Text11
        {
            get => GetValue<string>(Text11Key);
            set => SetValue(Text11Key, value);
        }


        public string Text12
        {
            get => GetValue<string>(Text12Key);
            set => SetValue(Text12Key, value);
        }


        public bool Flag75
        {
            get => GetValue<bool>(Flag75Key);
            set => SetValue(Flag75Key, value);
        }


        public string Text13
        {
            get => GetValue<string>(Text13Key);
            set => SetValue(Text13Key, value);
        }


        public string Text14
        {
            get => GetValue<string>(Text14Key);
            set => SetValue(Text14Key, value);
        }


        public bool Flag76
        {
            get => GetValue<bool>(Flag76Key);
            set => SetValue(Flag76Key, value);
        }


        public string Text15
        {
            get => GetValue<string>(Text15Key);
            set => SetValue(Text15Key, value);
        }

        /// <summary>
        /// Only passes the connection manager to the base store. Nothing in this class calls
        /// InitializeDefaults, so when it runs is decided by the base class or a derived one.
        /// </summary>
        public GameSettings(IClientDataConnectionManager dataConnectionManager) : base(dataConnectionManager)
        {
        }

        /// <summary>
        /// Runs in three phases whose order matters: register defaults, then load the cached
        /// fields, then push values into global::Ixlerio.RuntimeSettings. Value types go through
        /// SetDefault&lt;T&gt; and strings through SetDefaultReference&lt;T&gt;.
        /// </summary>
        protected override void InitializeDefaults()
        {
            SetDefault<bool>(Flag59Key, true);
            SetDefault<bool>(Flag60Key, false);
            SetDefault<int>(Number11Key, 0);
            SetDefault<float>(Number06Key, 0.5f);
            SetDefault<float>(Number08Key, 16f);
            SetDefault<double>(Number09Key, 0.78);
            SetDefault<bool>(Flag56Key, false);
            SetDefault<bool>(Flag57Key, true);
            SetDefault<bool>(Flag58Key, true);
            SetDefault<bool>(Flag61Key, true);
            SetDefault<bool>(Flag03Key, true);
            // DefaultFlag04 is read at this moment. Because a bool is passed by value, changing
            // the static field later does not change the default already registered.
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
            SetDefault<bool>(SpareFlagKey, true);
            SetDefault<bool>(Flag68Key, true);
            SetDefault<bool>(Flag69Key, true);
            SetDefault<bool>(Flag70Key, false);
            // Defaults for the cached option enums. The loads near the end of this method read
            // these keys, so each cached field starts from the stored value with its default
            // already in place.
            SetDefault<TertiaryOption>(TertiaryOptionKey, TertiaryOption.Default);
            SetDefault<global::Ixlerio.RuntimeOption>(RuntimeOptionKey, global::Ixlerio.RuntimeOption.None);
            SetDefault<PrimaryOption>(PrimaryOptionKey, PrimaryOption.Default);
            SetDefault<SecondaryOption>(SecondaryOptionAKey, SecondaryOption.First);
            SetDefault<SecondaryOption>(SecondaryOptionBKey, SecondaryOption.Second);
            SetDefault<bool>(Flag71Key, true);
            SetDefault<bool>(Flag72Key, true);
            SetDefault<bool>(Flag73Key, false);
            // Reads ClientDefaults.DefaultText when this method runs, so it must already hold the
            // wanted text by then.
            SetDefaultReference<string>(Text07Key, WelreLio.Core.ClientDefaults.DefaultText);
            // Requires global::Ixlerio.OptionLists.Entries to hold at least one entry when this
            // runs, because index 0 supplies the default.
            SetDefaultReference<string>(Text08Key, global::Ixlerio.OptionLists.Entries[0]);
            SetDefault<ClientConnectionModes>(ConnectionModeKey, ClientConnectionModes.Automatic);
            SetDefault<bool>(Flag55Key, true);
            SetDefault<bool>(Flag52Key, false);
            SetDefault<bool>(Flag53Key, true);
            // Registered as an int, which matches the InviteLinks getter that reads the key with
            // GetValue<int>.
            SetDefault<int>(InviteLinksKey, 2);
            SetDefault<bool>(Flag54Key, false);
            SetDefaultReference<string>(Text06Key, Decode("G<5*u,%@\u0012\u0019¤ÃÚ£ÍÊ", "\næ\u0085ÇÆ&½"));
            SetDefault<bool>(Flag51Key, true);
            // Null is registered as the default for this key and for several later string keys, so
            // code reading these properties should not assume a non-null string.
            SetDefaultReference<string>(Text05Key, null);
            SetDefault<bool>(Flag50Key, true);
            SetDefault<ConvenientColor>(ColorKey, ConvenientColor.Default);
            SetDefault<float>(Number01Key, 1.2f);
            SetDefault<float>(Number02Key, 1.6f);
            SetDefault<int>(Number03Key, 80);
            SetDefault<double>(Number04Key, 5d);
            SetDefault<bool>(Flag37Key, true);
            SetDefault<bool>(Flag38Key, true);
            SetDefault<bool>(Flag39Key, false);
            SetDefault<bool>(Flag40Key, false);
            SetDefault<bool>(Flag41Key, false);
            // Unlike InviteLinksKey, this key's default is registered as the enum type, while its
            // getter reads it with GetValue<int> and then casts.
            SetDefault<InviteLinksPermissions>(InviteLinksPermissionsKey, InviteLinksPermissions.Friends);
            SetDefault<int>(Number05Key, 75);
            SetDefault<bool>(Flag42Key, false);
            SetDefault<bool>(Flag43Key, false);
            SetDefault<bool>(Flag44Key, true);
            SetDefault<bool>(Flag45Key, false);
            SetDefault<bool>(Flag46Key, false);
            // Needs global::Ixlerio.Catalog.Current to be set and to have at least one item when
            // this runs, because the first item's Name becomes the default.
            SetDefaultReference<string>(Text04Key, global::Ixlerio.Catalog.Current.Items[0].Name);
            SetDefault<bool>(Flag47Key, false);
            SetDefault<Sfx_QualityLevels>(SfxQualityKey, Sfx_QualityLevels.High);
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
            SetDefaultReference<string>(Text03Key, null);
            SetDefault<ModLoadingMode>(ModLoadingModeKey, ModLoadingMode.Enabled);
            SetDefaultReference<string>(Text01Key, Decode("\\]J¯¸¡¦", "a\u0090A9A"));
            SetDefault<int>(Number10Key, 0);
            // The session duration defaults to 0 and the session flag to false, so
            // LastSessionSeconds reads 0 until the first timed session ends.
            SetDefault<int>(LastSessionSecondsKey, 0);
            SetDefaultReference<string>(Text02Key, Decode("vcduRG@", "J1\u00964s«¤£"));
            SetDefault<bool>(SessionActiveKey, false);
            SetDefault<bool>(Flag02Key, true);
            SetDefault<bool>(Flag01Key, true);
            SetDefaultReference<string>(Text09Key, null);
            SetDefaultReference<string>(Text10Key, null);
            SetDefault<bool>(Flag74Key, false);
            SetDefaultReference<string>(Text11Key, null);
            SetDefaultReference<string>(Text12Key, null);
            SetDefault<bool>(Flag75Key, false);
            SetDefaultReference<string>(Text13Key, null);
            SetDefaultReference<string>(Text14Key, null);
            SetDefault<bool>(Flag76Key, false);
            SetDefaultReference<string>(Text15Key, null);
            // The cached fields are loaded only after every default above is registered, so each
            // read happens with its key's default already in place.
            flag69Value = GetValue<bool>(Flag69Key);
            primaryOption = GetValue<PrimaryOption>(PrimaryOptionKey);
            secondaryOptionA = GetValue<SecondaryOption>(SecondaryOptionAKey);
            secondaryOptionB = GetValue<SecondaryOption>(SecondaryOptionBKey);
            flag73Value = GetValue<bool>(Flag73Key);
            tertiaryOption = GetValue<TertiaryOption>(TertiaryOptionKey);
            runtimeOption = GetValue<global::Ixlerio.RuntimeOption>(RuntimeOptionKey);
            // Copies current values into the static runtime settings so they match the store from
            // the start; from then on, each corresponding setter keeps them in step. These reads
            // go through the properties, so most of them query the store.
            global::Ixlerio.RuntimeSettings.Number02 = Number02;
            global::Ixlerio.RuntimeSettings.Flag48A = Flag48;
            global::Ixlerio.RuntimeSettings.Flag48B = Flag48;
            global::Ixlerio.RuntimeSettings.Flag49 = Flag49;
            global::Ixlerio.RuntimeSettings.Flag13 = Flag13;
            global::Ixlerio.RuntimeSettings.Flag35 = Flag35;
            global::Ixlerio.RuntimeSettings.Flag36 = Flag36;
            global::Ixlerio.RuntimeSettings.Flag55 = Flag55;
            // StaticFlagA and StaticFlagB get fixed values here, with no stored setting behind
            // them in this class.
            global::Ixlerio.RuntimeSettings.StaticFlagA = true;
            global::Ixlerio.RuntimeSettings.Flag15 = Flag15;
            global::Ixlerio.RuntimeSettings.StaticFlagB = false;
            global::Ixlerio.RuntimeSettings.Flag14 = Flag14;
            global::Ixlerio.RuntimeSettings.Flag29 = Flag29;
            global::Ixlerio.RuntimeSettings.Flag30 = Flag30;
            global::Ixlerio.RuntimeSettings.Flag10 = Flag10;
            global::Ixlerio.RuntimeSettings.Text07 = Text07;
            // RuntimeOption here returns the cached field loaded a few lines above, so that load
            // must stay before this line or the runtime setting would receive the enum's default
            // value.
            global::Ixlerio.RuntimeSettings.RuntimeOption = RuntimeOption;
        }

        /// <summary>
        /// Each key is produced by Decode from two literals when the type is initialized. Editing
        /// either literal changes the resulting key, which points its property at a different store
        /// entry.
        /// </summary>
        private static readonly string Number09Key = Decode("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008EÉÁÁÙ°¹¸¢º", "ó3kÀA±Ç§");
        private static readonly string Flag60Key = Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2BIEQI'917\u0003\u001A\u0004\u0014\u000CàíçÿÅÜÇÙÈ££¦", "\u008FÍÞ\u0092\u008Cb!áä0T¡¾í");
        /// <summary>
        /// Key for IsSessionActive. The session duration lives under LastSessionSecondsKey, a
        /// separate entry that the same setter writes.
        /// </summary>
        private static readonly string SessionActiveKey = Decode("WM4';:\u0001\u0013\u0007\u001A\u0012\u00ADãâêêÈÃÝÕ¥", "q§[ÁÅNµ\u0005_Z\u0096");
        private static readonly string Flag02Key = Decode("âúáôöÅÌÀÒ\u00AD§þ¤«\u0097\u009A\u009A\u008Cgm}~pLARV5!\"3", "");
        private static readonly string Flag01Key = Decode("\u0090\u0088pkgv}WC^V\u0011*,'/\u0007\u0011\u0019\u0003\täÿýõÓÅÎÚ", "");
        private static readonly string Flag03Key = Decode("f~epJIPLV)#z?\r\u000F\u0019\u001B\u001BöéòèÂÀÊÅ", "");
        private static readonly string Flag04Key = Decode("PHO*$7:\u0016\0\u001F\u0019PáíáñÌÇËÓ", "Pm«Ç\u0098\u00ADFÚ¥¹");
        private static readonly string Flag05Key = Decode("ÈÀÇÒ¬¯²®\u0088\u0087\u0081Ø\u009Cpx|~@ZD[R .", "");
        private static readonly string Flag06Key = Decode("BZATV%, 2\r\u0007^\u0014\u0011èüòùÕßÆØÙ«¼¦°\u0094\u008B\u008B", "Eän\u008ARÙ");
        private static readonly string LastSessionSecondsKey = Decode("", "k\u0089\u009D¬ëXCY");
        private static readonly string Number10Key = Decode("", "rrú\u0086æz");
        private static readonly string Text02Key = Decode("X07\"<?\u0002\u001E\u0018\u0017\u0011¨àýõÃÙÀÁÛ·¿ºµ\u008F", "\u001E\u009D#ZAïúa4÷");
        private static readonly string Text01Key = Decode("", "dÝGÓ4Ï6Ü\u001DQ9-");
        private static readonly string Text09Key = Decode("úãýùÃßÑÕ¡¬£ù«\u0096\u0089\u0081\u0098phyyzDXR^(:*5)\u000B\u0019\u000B", "böPàQKÅ«\u009E");
        private static readonly string Text10Key = Decode("", "");
        private static readonly string Flag74Key = Decode("", "*ÏÙâ´%Ç©b\u0094Q|\u0013à9");
        private static readonly string Text11Key = Decode("", "F\u009Cº*\u008F-«nÁ");
        private static readonly string Text12Key = Decode("¸½³»\u0081\u0099\u0097\u0097bm|8mVDJ@0(<!", "");
        private static readonly string Flag75Key = Decode("", "");
        private static readonly string Text13Key = Decode("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.w|zdZ_B]M(,9>", "#pã;Îl\u0016qÎ{\u0099");
        private static readonly string Text14Key = Decode("", "ùÝ¨wå¤Ä\u0012");
        private static readonly string Flag76Key = Decode("\u000E÷éõÿÓÍÁÕØ·å§ª\u0085\u0084\u009B\u0086\u0088kf}iEIO\\]3#:=&", "\u001B[T³º\u008Cß");
        private static readonly string Text15Key = Decode("hmCKQI''32-K\u000F\u0006\tõçâùíÁÅÓÐ¡·§¾¹\u009A", "ÉüwÙRì\u0090Ü");
        private static readonly string Flag61Key = Decode("lQOW]M##7>\u0011G\u0013\u0016\u001DíéçÿÙÜÎÅß\u00AD¿¿¸\u0090\u0094", "");
        private static readonly string Text07Key = Decode("", "!\u000CÞ0\u008A");
        private static readonly string Text08Key = Decode("TYW_%5+;?\u0006\u0019_\u000B\u000FãáøøÊÌÓÜÒ¤¢´¯\u0080\u008F\u008A", "");
        /// <summary>
        /// Protected rather than private, so derived classes can use this key as well.
        /// </summary>
        protected static readonly string SharedKey = Decode("\u0090iyqhGMYCQ7b02\u0004\u000B\u0004\u0005\ráçþðÎÀ", "");
        private static readonly string ConnectionModeKey = Decode("R[UQ[7)=9\u0004\u001BA\u0002\u0012àäáöÒÓÁÇØ¦¸", "");
        private static readonly string Flag50Key = Decode("uM]UD[!%'5\u0013F\u001C\u001E\u0012óüýëÄÄÁÀÒ·", "6j?;ð\u0098½\u0012±j");
        private static readonly string Flag59Key = Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×`}{y~E[[M!+'/9", "");
        private static readonly string Number06Key = Decode("FO!-7+\u0005\t\r\u0010\u000F\u00ADëÿñòÇÙÝÔ¬º\u00A0²»\u0081", "©\u0098^\u0095º\u001BM®Ã\u0012KùÂ");
        private static readonly string Flag56Key = Decode("O4(2>\u0010\u000C\u001E\u0014\u001Bö¢àòÎßÎÂÉ¥¨º´\u0085\u0089\u009A\u0086\u009Dwg{jT", "");
        private static readonly string Flag57Key = Decode("R[UQ[7)=9\u0004\u001BA\u0006\u000Fáýûü×ÈÀÔÈ·«²°", "");
        private static readonly string Flag58Key = Decode("\u0003\u0008äîêäøÊÈ×Êî´¦º«\u008E\u0085\u0095\u0091fnmthJE_\\^2( 2\u000F\u000C\u0019\u0019\u0012ìÿç", "!;u¡\u0087 ¬t¥é|¬");
        private static readonly string Flag73Key = Decode("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7SOABP\"(449\t\u001F\u0015\u0018öàæòêÍÃÆÝ©¼", "~£\u007F*\u001B");
        private static readonly string Flag62Key = Decode("", "");
        private static readonly string Flag63Key = Decode("\u008Bqow}mCCW^1g1;)\u0004\u0015\0\téçøâõËÞÕÑ´¨¼¹µ\u008D\u0081\u009F\u0099mba{yUO_L", "ïef@÷æ/°\t\u00A0\u0016rä\u008A");
        private static readonly string Number07Key = Decode("âëÅÁËÇÙ\u00AD©´«ñ\u0092\u0085\u009B\u008EdbekoGN]U%", "äº\té1V");
        private static readonly string Flag64Key = Decode("", "§\u0011e´²ñç");
        private static readonly string Flag65Key = Decode("", "`y\r~¦¸");
        private static readonly string Flag66Key = Decode("|a\u007FGM]SS'.!w\u0005\u0011\u000B\u001B\u0008ðãÿüöÅÌÀÔ°", "!\u00A0ÖsÒÛZo-vþ");
        private static readonly string Flag67Key = Decode("M6.4<\u0012\u0002\0\u0016\u0019ð¤äëúÅÂÙË£ª¤£±\u008A\u0080\u0091\u009BpzvxlKCG_2", "");
        private static readonly string SpareFlagKey = Decode("", "¬Ü\u001FJEÖ®5°þ");
        private static readonly string Flag68Key = Decode("x}s{AYWW#\"={/\u000B\u0005\u0006\u000B\u0016äáýõÅÚ", "Í½æ\u0095\u0096{");
        private static readonly string Flag69Key = Decode("", "Æ\u0015rêã");
        private static readonly string Flag70Key = Decode("", "\u0018æ_þÞmÊ\u0081");
        private static readonly string PrimaryOptionKey = Decode("", "wEYI6\u0099");
        private static readonly string SecondaryOptionAKey = Decode("ãèÄÎÊÄØª¨·ªÎ\u0093\u008F\u0092\u008Cvna|NSOAU,$", "£àBÌ");
        private static readonly string SecondaryOptionBKey = Decode("", "¦ûï9y\t%\n\u0090C_WÃê");
        private static readonly string TertiaryOptionKey = Decode("J3-)3/\u0001\u0005\u0011\u001Có©àúèÆÙÜÝÑ²¤»µ\u0087\u008D\u0084\u009F\u0091sj|oLH]RM", "úÃk\u0010°>\u000FÆoJÇ");
        /// <summary>
        /// Read by the RuntimeOption setter, by its default registration and by the cached-field
        /// load, so all three use the same store entry.
        /// </summary>
        private static readonly string RuntimeOptionKey = Decode("êÓÍÉÓÏ¡¥±¼\u0093É\u008D\u0099\u0095g`{wGKG[W0#?60\u0012\u0008\u0007", "ÉëÌ\u0018");
        private static readonly string Flag55Key = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u000CàüÿûÂÍÚÄÑ", "g°>Ó¸¼\u00A0cèSn");
        private static readonly string Flag52Key = Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2SKBLZ1$ 3\r\u001C\u0004\u0011\u0011÷áòîÕÁÁÑ", "");
        private static readonly string Flag53Key = Decode("òûõñû×ÉÝÙ¤»á¦¼\u0097\u009F\u0097\u008Eh|gyhPH]U/5=", "\u0010W\u009D}À\n");
        /// <summary>
        /// The value under this key is read back as an int by the InviteLinks getter, and its
        /// default is registered as the int 2.
        /// </summary>
        private static readonly string InviteLinksKey = Decode("CH$.*$8\n\u0008\u0017\n®éááùÐÉÞÈÆ§¾²´\u0090\u0084\u0091\u0083", "\u008D+\u001B_g\u0097<\u00956!mÊv");
        private static readonly string Flag54Key = Decode("v\u007Fq}G[UY] ?}/\u0012\r\u000C\u0003\u000EðäÿýÁÓËÓÓ±§°¬", "(\u00ADãLì\u009C");
        private static readonly string Text06Key = Decode("\röîôüÒÂÀÖÙ°ä²\u00AD¬\u0092\u0082\u0099\u009Fb~t~pT@UO", "Ñ#,\\½");
        private static readonly string Flag51Key = Decode("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'c\u007FqR\\W\\5 :;?\n\n\u001B\u0015ó", "i½\u00A0óY$º\u009E\u000F");
        private static readonly string Text05Key = Decode("", "\u0088¥Üì*¨z");
        private static readonly string Number02Key = Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2MEE]L# ;1\u000B\u001A\u0019\r\u001B", "");
        private static readonly string Number03Key = Decode("", "Ê§\u0097{");
        private static readonly string Number04Key = Decode("", "");
        private static readonly string Flag37Key = Decode("·¼°º\u0086\u0098\u0094\u0096cb};rL^TKZ>=;)\u0016\u001D\u0018\u0018\u000BâäçîÈÜÃÓÎ", "ÌUBcÕÀ");
        private static readonly string Flag38Key = Decode("ñúêðøÖÎÜÚ¥´à»³\u0097\u008F\u0082\u009DxwaghWB^MX.98:\0\u000C\u001C\u0004", "¾ÙD¤\u009DS\u009A,{");
        private static readonly string Flag39Key = Decode("", "Eê÷=\u001E\u00ADó\u001Cï\u0083t²ÊMÏ¥\u0016");
        private static readonly string Flag40Key = Decode("\röîôüÒÂÀÖÙ°ä¿·«\u0083\u009E\u0091\u0083seclhCO@S-<7?*\u0010\u001E\u001F\t", "\u0082Ð\u00A0\u0089ë :");
        private static readonly string Flag41Key = Decode("èíÃËÑÉ§§³²\u00ADË\u0082\u009C\u008EgzuonJ^G\\.:,3*\u000C\u0002\u0006\u001Cðæéð", "");
        private static readonly string InviteLinksPermissionsKey = Decode("", "");
        private static readonly string Number05Key = Decode("\u0087\u008CckqiGGSRMk\"<.\u0004\u001B\n\u000E\rëùæÿÏÉÚÆÕ¹¯", "FE°»\u0007\u0017?");
        private static readonly string Flag42Key = Decode("", "\u001Cë¶\u00ADÍ");
        private static readonly string Flag43Key = Decode("", "");
        private static readonly string Flag44Key = Decode("v\u007Fq}G[UY] ?}4\u000E\u001C\n\u0005\u0018üûýëÔÏÁÇÕ¹¥¿¬¾\u008A\u009F\u0081\u0097fy", "õ%Ï\u001B%á´ÀgïK");
        private static readonly string Flag45Key = Decode("\0\u0005\u001BãéáÿÏËÊÅ\u0093ª¤¦¼\u0093\u0082\u0096\u0085\u0093v\u007F\u007FlLSGAT,?60+\u0012\u000C\u0016\u0017çæöôñËØÖÔµ»", "");
        private static readonly string Flag46Key = Decode("YBRX >64\u0002\r\u001CX\u0013ëÿ÷êÅßÞÚÎ·¤´¯¯\u0087\u008A\u0091\u009Dlxty|NY\\T7.8#", "\u008A\u0006ÍÊmÐ");
        private static readonly string Text04Key = Decode("CH$.*$8\n\u0008\u0017\n®éááùÐÏÉÈÐ´¹¤º\u0085\u008C\u0083\u009E\u0084c", "");
        private static readonly string Flag47Key = Decode("ybrx@^VT\"-<x3\u000B\u001F\u0017\nåÿþúî×ÚÐßÚ©¿½¾\u008C\u009D\u0091\u0083\u0097icxzLMCT_5)", "\u0008Ç²\u0086ú¯+");
        /// <summary>
        /// The single stored entry behind Flag48, which feeds both Flag48A and Flag48B in
        /// global::Ixlerio.RuntimeSettings.
        /// </summary>
        private static readonly string Flag48Key = Decode("óøôþúÔÈÚØ§ºþ¶°\u008C\u0081\u0092\u008EgjeemJ^", "");
        private static readonly string Flag49Key = Decode("gl@JVH$&,3.J\t\u001E\u0010îìíàîÐÅÃ", "ýõ1ñFoÒ\u00A0íUYw[>fÙ");
        private static readonly string Flag31Key = Decode("GL *6(\u0004\u0006\u000C\u0013\u000EªåýíÅÔÇÛß¯¿µ½«\u008F\u0099\u0098\u009Eldt`oI_@", "");
        private static readonly string Flag32Key = Decode("éÒÂÈÐÎ¦¤²½¬È\u0083\u009B\u008Ffyxv|JXP^.(222\n\u0002\u0016\u0002ñçýâ", "åØcw|nqM");
        private static readonly string Flag33Key = Decode("æïÁÍ×Ë¥©\u00AD°¯Í\u0084\u009E\u008Cetg{\u007FO_U]^2958\n\u0004\u0015\u0019\nöãýÿÙØÀÄÉ", "ª\u001EG\u0086LäVL");
        private static readonly string Flag34Key = Decode("PUKSY1/?;:\u0015C\u001A\u0014öìãþðÆÀÆÞ¤¤¦¸¶\u0097\u008A\u009C\u009DlmabtKEAV.\"6%3\u0011\u001E", "=«\u001F\u0018dëºûu");
        private static readonly string Flag21Key = Decode("\u009D\u0086\u009Eeoc}qEHG\u0015,&$2-\u000C\u0002\u0010\u0016ôìêâôÐÇ×", "");
        private static readonly string Flag22Key = Decode("", "®v_Û³Í\u009Fè");
        private static readonly string Flag23Key = Decode("", "~DÃì{³.ÊÆ\u008A£\u008FÝG°");
        private static readonly string ColorKey = Decode("SXT^Z4(:8\u0007\u001A^\u0019\u0011ñéàéÉÇØßÞ«¥", "÷íQë\u001B(;É'Ýä");
        private static readonly string Flag24Key = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u0094m}udwKO_O%-.\")\u0005\u0008\u001A\u0014åéúæ", "Le\u008Chhl´Ì9³<r");
        private static readonly string Flag25Key = Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùøöüÊØÐÞ¯¨\u00A0§»\u0081\u0080\u009A\u0094iz", "");
        private static readonly string Flag26Key = Decode("\u0018\u001D\u0013\u001Báù÷÷ÃÂÝ\u009BÒ¬¾´«¶\u0088\u008E\u0098\u008Egosy|MA]U):", "\u0002Es\u00AD\u00ADÐ±\u0011¤");
        private static readonly string Flag27Key = Decode("", "\u0012,;þ\u0098");
        private static readonly string Flag28Key = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u0010êøöéÎØÊØÜ°¿³º\u0088\u008A\u008B\u009B\u0088wd|zLNM^", "÷\u009Fð¡|");
        private static readonly string Flag29Key = Decode("öÿñýÇÛÕÙÝ\u00A0¿ý´\u008E\u009C\u008A\u0085\u0092px\u007FsOMMD\\-%>0\u000E\u000C\u001D", "");
        private static readonly string Flag30Key = Decode("", "");
        private static readonly string Flag35Key = Decode("u~v|DZJX^!8|)\u0012\u0002\u0018\u0010\u0012÷ýøüðÑÌÚß\u00AD»\u00A0¿¿\u008B", "M£\u0099z«");
        private static readonly string Flag36Key = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u008Ethb~L]_EN--=2\u0004\t\u000B\u0013\u000F", "½\u008E\u000EP°,dA");
        private static readonly string Flag14Key = Decode("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u009C\u009B\u009CwxboN\\JE", "");
        private static readonly string Flag18Key = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0086\u009Emk|qqAA]U):", "");
        private static readonly string Flag19Key = Decode("@E[#)!?\u000F\u000B\n\u0005SìâöüÎÈÚÐÏ°³¢¬º\u008B\u0099\u0095\u009Cp", "c\u0015ÈîOû±n0D");
        private static readonly string Flag20Key = Decode("\u0005\u000EæìôêúÈÎÑÈì¡¹³»\u008B\u0083\u0087\u009Fqzidj@AG[&;8>8\n\u001F\u000B\tééé", "");
        private static readonly string Number01Key = Decode("", "");
        private static readonly string Flag10Key = Decode("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u0084\u008Ber`qyQYRWM#+;)\u000B\u001D\u0011\u001B\u0017æÿçûÆ", "&Õëµì¤");
        private static readonly string Flag11Key = Decode("\u000E÷éõÿÓÍÁÕØ·å¡±\u008F\u0090\u0082\u009C\u0092o\u007FskGBZES3?!/6\u0008\t\u001B\u000C", "Lú:üÐÞ?\u0002¨w\u00ADCU");
        private static readonly string Flag12Key = Decode("§¬\u0080\u008A\u0096\u0088ggsrm\u000B^VI5'=33\u000B\u001F\u0017\nãòüæóÑËßÜÌ¥¿»·\u008E", "·E\u0095E¬NÂ\u0004Ì");
        private static readonly string Flag13Key = Decode("\u0084\u0089fltjzHNQHl!906\t\u0005\u0014\u0012õäæøø×ÄÜÑ¯±«§", "");
        private static readonly string SfxQualityKey = Decode("", "x/Yf6\u0098&");
        private static readonly string Flag09Key = Decode("úãýùÃßÑÕ¡¬£ù±\u0095\u0089\u009D\u008Apf`rlQEVI.&.5)\r\u001D\u0017\rèèûòô×ÉÝÑÜ\u00AD", "ó_\u001D\u001Aù¸x~ôª6\u0098c");
        private static readonly string Flag08Key = Decode("", ".µ÷\r\u0017ÂñCw\t\u00AD");
        private static readonly string Flag07Key = Decode("", "Ý\u0002Ûh³Ûñ");
        private static readonly string Flag15Key = Decode("|a\u007FGM]SS'.!w\u0005\n\u000F\u001C\u0010âäõè÷ÉÃÑÕ·¤²²¬\u0097\u0089\u0090\u0095egycwJB", "\u0006ÞKÛ~\u007F93ó");
        private static readonly string Flag16Key = Decode("foAMWK%)-0/M\u0003\u001F\u000B\u001AôùøòÌÂÅÇÑ«©«®\u0093\u0089\u008C\u0082\u009Eme\u007F~U@@CZ,?", "");
        private static readonly string Flag17Key = Decode("\u0007\u000CàêöèÄÆÌÓÎê£»½\u0085\u0097\u009C\u009C\u008Ae\u007Fw{ADEYU-!\"", "zä¶a²@ÜjX\u0097_");
        private static readonly string Text03Key = Decode("", "");
        private static readonly string ModLoadingModeKey = Decode("\u008Ethr~PL^T[6b23\u000C\u0007\u000B\u0013\u0011", "");
        /// <summary>
        /// Public and mutable. InitializeDefaults copies its current value as the default for
        /// Flag04, so it must be set before that method runs to have any effect.
        /// </summary>
        public static bool DefaultFlag04 = false;
    }
}
