/*
 * Exposes a large set of typed client settings as properties over the key-value store inherited
 * from ConfigSection, with every key string built once at type initialization by DecodeString.
 * Most properties read with GetValue<T> and write with SetValue. Some setters also copy the new
 * value into Ixlerio.GlobalSettings, and seven properties keep an in-memory field that their
 * getter returns instead of the store. SetDefaultValues registers defaults, then loads those
 * fields and pushes current values into GlobalSettings, so the cached fields and the mirrored
 * globals only hold real values after it has run. IsSessionActive also times a session and stores
 * its length in whole seconds.
 */
using System;

namespace WelreLio.Client
{
    /// <summary>
    /// Inherits GetValue, SetValue, SetDefault and SetDefaultRef from ConfigSection and overrides
    /// SetDefaultValues. Every property below goes through those helpers, except where a getter
    /// returns a cached field.
    /// </summary>
    public class ClientConfig : ConfigSection
    {
        /// <summary>
        /// Start time of the current timed session in UTC, held only in memory. Null means no start
        /// has been recorded since construction or since the last stop, and the IsSessionActive
        /// setter uses that to choose between writing an elapsed time and writing zero.
        /// </summary>
        private DateTime? _sessionStartedAt;
        /// <summary>
        /// Cached copies for the properties whose getters skip the store. Each is written by its
        /// property's setter together with SetValue, and each is loaded once from the store near
        /// the end of SetDefaultValues. Until that method runs they hold the type's default value,
        /// which is false or the enum member numbered zero.
        /// </summary>
        private bool _setting91;
        private Setting93Option _setting93;
        private SettingMode _setting94;
        private Setting95Option _setting95;
        private global::Ixlerio.Setting96Option _setting96;
        private SettingMode _setting97;
        private bool _setting101;

        /// <summary>
        /// The getter reads only the stored flag. _sessionStartedAt is consulted by the setter
        /// alone, so the stored flag and the in-memory start time are not required to agree.
        /// </summary>
        public bool IsSessionActive
        {
            get { return GetValue<bool>(SessionActiveKey); }
            set
            {
                // A true value always overwrites the start time. A second true with no false in
                // between therefore restarts the timing from that moment and discards the earlier
                // start.
                if (value)
                {
                    // UtcNow is used at both ends, so the difference is not shifted by local
                    // time-zone or daylight-saving changes between start and stop.
                    _sessionStartedAt = DateTime.UtcNow;
                }
                else if (_sessionStartedAt.HasValue)
                {
                    TimeSpan elapsed = DateTime.UtcNow - _sessionStartedAt.Value;
                    // The int cast truncates toward zero. For example, a start at 10:00:00.0 and a
                    // stop at 10:01:30.9 gives 90.9 seconds, which is stored as 90; a session
                    // under one second is stored as 0.
                    SetValue(LastSessionSecondsKey, (int)elapsed.TotalSeconds);
                    // Clearing the start time makes a repeated false, with no true in between,
                    // fall into the branch that writes 0 instead of re-measuring from the old
                    // start.
                    _sessionStartedAt = null;
                }
                else
                {
                    // This branch covers a false with no recorded start, such as the first false
                    // after construction or a second false in a row. It records a zero-length
                    // session rather than keeping the previous duration.
                    SetValue(LastSessionSecondsKey, 0);
                }
                // The flag is written on every call, including a true that restarts the timer and
                // a false that records zero, and always after any duration write above.
                SetValue(SessionActiveKey, value);
            }
        }

        /// <summary>
        /// Transforms text by XOR-ing each character with a mask. The seed is the sum of key's
        /// first four characters, and character i is XOR-ed with (seed + 7·i) modulo 255, because %
        /// binds tighter than ^. For key "ABCD" the seed is 65+66+67+68 = 266, so position 0 uses
        /// mask 11 and position 1 uses mask 18. An input 'x' (120) at position 0 becomes 115, 's'.
        /// Applying the method again with the same key restores the input, because XOR with the
        /// same mask cancels.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The cast to char wraps the sum at 65536 without an exception in the default
            // unchecked context. Only the first four characters of key affect the result; any
            // further characters are ignored.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each mask lies between 0 and 254, so XOR changes at most the low eight bits, and
                // a character above 255 keeps its high byte. The int result is narrowed back to
                // char.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Plain pass-through properties like this hold no state of their own. The setter stores
        /// the value with no validation, range check or change detection. The defaults for
        /// Setting01 to Setting06 are true, except Setting04, which takes DefaultSetting04.
        /// </summary>
        public bool Setting01
        {
            get { return GetValue<bool>(Setting01Key); }
            set { SetValue(Setting01Key, value); }
        }

        public bool Setting02
        {
            get { return GetValue<bool>(Setting02Key); }
            set { SetValue(Setting02Key, value); }
        }

        public bool Setting03
        {
            get { return GetValue<bool>(Setting03Key); }
            set { SetValue(Setting03Key, value); }
        }

        public bool Setting04
        {
            get { return GetValue<bool>(Setting04Key); }
            set { SetValue(Setting04Key, value); }
        }

        public bool Setting05
        {
            get { return GetValue<bool>(Setting05Key); }
            set { SetValue(Setting05Key, value); }
        }

        public bool Setting06
        {
            get { return GetValue<bool>(Setting06Key); }
            set { SetValue(Setting06Key, value); }
        }

        /// <summary>
        /// This property is read-only. In this class the key is written only by the IsSessionActive
        /// setter and by the zero default registered in SetDefaultValues.
        /// </summary>
        public int LastSessionSeconds
        {
            get { return GetValue<int>(LastSessionSecondsKey); }
        }

        /// <summary>
        /// Accepts any string, including null, with no trimming or validation. The defaults for
        /// Setting08 and Setting09 are produced by DecodeString each time SetDefaultValues runs.
        /// </summary>
        public string Setting08
        {
            get { return GetValue<string>(Setting08Key); }
            set { SetValue(Setting08Key, value); }
        }

        public string Setting09
        {
            get { return GetValue<string>(Setting09Key); }
            set { SetValue(Setting09Key, value); }
        }

        /// <summary>
        /// The defaults registered for Setting10, Setting11 and Setting12 are false, true and true.
        /// </summary>
        public bool Setting10
        {
            get { return GetValue<bool>(Setting10Key); }
            set { SetValue(Setting10Key, value); }
        }

        public bool Setting11
        {
            get { return GetValue<bool>(Setting11Key); }
            set { SetValue(Setting11Key, value); }
        }

        public bool Setting12
        {
            get { return GetValue<bool>(Setting12Key); }
            set { SetValue(Setting12Key, value); }
        }

        /// <summary>
        /// No clamping is applied on set, so any float, including NaN or a negative value, is
        /// stored as given. The registered default is 1.2f.
        /// </summary>
        public float Setting13
        {
            get { return GetValue<float>(Setting13Key); }
            set { SetValue(Setting13Key, value); }
        }

        /// <summary>
        /// Reads through GetValue with the enum type itself, unlike Setting53 and Setting67, which
        /// read an int and cast it. The default is Setting14Option.None.
        /// </summary>
        public global::Ixlerio.Setting14Option Setting14
        {
            get { return GetValue<global::Ixlerio.Setting14Option>(Setting14Key); }
            set { SetValue(Setting14Key, value); }
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool Setting15
        {
            get { return GetValue<bool>(Setting15Key); }
            set
            {
                // Stores first and then mirrors into Ixlerio.GlobalSettings. Code that reads the
                // global sees a change only through this setter; writing the key by any other
                // route leaves the global unchanged until SetDefaultValues copies it again.
                SetValue(Setting15Key, value);
                global::Ixlerio.GlobalSettings.Setting15 = value;
            }
        }

        /// <summary>
        /// Same store-then-mirror order as Setting15, with a default of true.
        /// </summary>
        public bool Setting16
        {
            get { return GetValue<bool>(Setting16Key); }
            set
            {
                SetValue(Setting16Key, value);
                global::Ixlerio.GlobalSettings.Setting16 = value;
            }
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool Setting17
        {
            get { return GetValue<bool>(Setting17Key); }
            set { SetValue(Setting17Key, value); }
        }

        /// <summary>
        /// Mirrored into GlobalSettings on every set and also copied there at the end of
        /// SetDefaultValues. The default is true.
        /// </summary>
        public bool Setting18
        {
            get { return GetValue<bool>(Setting18Key); }
            set
            {
                SetValue(Setting18Key, value);
                global::Ixlerio.GlobalSettings.Setting18 = value;
            }
        }

        /// <summary>
        /// Mirrored like Setting18, both here and at the end of SetDefaultValues. The default is
        /// true.
        /// </summary>
        public bool Setting19
        {
            get { return GetValue<bool>(Setting19Key); }
            set
            {
                SetValue(Setting19Key, value);
                global::Ixlerio.GlobalSettings.Setting19 = value;
            }
        }

        /// <summary>
        /// Mirrored like Setting18, both here and at the end of SetDefaultValues. The default is
        /// true.
        /// </summary>
        public bool Setting20
        {
            get { return GetValue<bool>(Setting20Key); }
            set
            {
                SetValue(Setting20Key, value);
                global::Ixlerio.GlobalSettings.Setting20 = value;
            }
        }

        /// <summary>
        /// The defaults for Setting21 and Setting22 are false and true.
        /// </summary>
        public bool Setting21
        {
            get { return GetValue<bool>(Setting21Key); }
            set { SetValue(Setting21Key, value); }
        }

        public bool Setting22
        {
            get { return GetValue<bool>(Setting22Key); }
            set { SetValue(Setting22Key, value); }
        }

        /// <summary>
        /// The registered default is null, so readers must handle a null string.
        /// </summary>
        public string Setting23
        {
            get { return GetValue<string>(Setting23Key); }
            set { SetValue(Setting23Key, value); }
        }

        /// <summary>
        /// The enum comes from WelreLio.Core.Settings and is read with its own type. The default is
        /// Setting24Option.Default.
        /// </summary>
        public WelreLio.Core.Settings.Setting24Option Setting24
        {
            get { return GetValue<WelreLio.Core.Settings.Setting24Option>(Setting24Key); }
            set { SetValue(Setting24Key, value); }
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool Setting25
        {
            get { return GetValue<bool>(Setting25Key); }
            set { SetValue(Setting25Key, value); }
        }

        /// <summary>
        /// Read and stored as the enum type. The default is Setting26Option.Default.
        /// </summary>
        public Setting26Option Setting26
        {
            get { return GetValue<Setting26Option>(Setting26Key); }
            set { SetValue(Setting26Key, value); }
        }

        /// <summary>
        /// The defaults for Setting27 to Setting36 are all true, except Setting30 and Setting36,
        /// which are false.
        /// </summary>
        public bool Setting27
        {
            get { return GetValue<bool>(Setting27Key); }
            set { SetValue(Setting27Key, value); }
        }

        public bool Setting28
        {
            get { return GetValue<bool>(Setting28Key); }
            set { SetValue(Setting28Key, value); }
        }

        public bool Setting29
        {
            get { return GetValue<bool>(Setting29Key); }
            set { SetValue(Setting29Key, value); }
        }

        public bool Setting30
        {
            get { return GetValue<bool>(Setting30Key); }
            set { SetValue(Setting30Key, value); }
        }

        public bool Setting31
        {
            get { return GetValue<bool>(Setting31Key); }
            set { SetValue(Setting31Key, value); }
        }

        public bool Setting32
        {
            get { return GetValue<bool>(Setting32Key); }
            set { SetValue(Setting32Key, value); }
        }

        public bool Setting33
        {
            get { return GetValue<bool>(Setting33Key); }
            set { SetValue(Setting33Key, value); }
        }

        public bool Setting34
        {
            get { return GetValue<bool>(Setting34Key); }
            set { SetValue(Setting34Key, value); }
        }

        public bool Setting35
        {
            get { return GetValue<bool>(Setting35Key); }
            set { SetValue(Setting35Key, value); }
        }

        public bool Setting36
        {
            get { return GetValue<bool>(Setting36Key); }
            set { SetValue(Setting36Key, value); }
        }

        /// <summary>
        /// Mirrored into GlobalSettings on set and at the end of SetDefaultValues. The default is
        /// false.
        /// </summary>
        public bool Setting37
        {
            get { return GetValue<bool>(Setting37Key); }
            set
            {
                SetValue(Setting37Key, value);
                global::Ixlerio.GlobalSettings.Setting37 = value;
            }
        }

        /// <summary>
        /// Mirrored like Setting37. The default is true.
        /// </summary>
        public bool Setting38
        {
            get { return GetValue<bool>(Setting38Key); }
            set
            {
                SetValue(Setting38Key, value);
                global::Ixlerio.GlobalSettings.Setting38 = value;
            }
        }

        /// <summary>
        /// The defaults for Setting39 to Setting42 are true, true, false and false.
        /// </summary>
        public bool Setting39
        {
            get { return GetValue<bool>(Setting39Key); }
            set { SetValue(Setting39Key, value); }
        }

        public bool Setting40
        {
            get { return GetValue<bool>(Setting40Key); }
            set { SetValue(Setting40Key, value); }
        }

        public bool Setting41
        {
            get { return GetValue<bool>(Setting41Key); }
            set { SetValue(Setting41Key, value); }
        }

        public bool Setting42
        {
            get { return GetValue<bool>(Setting42Key); }
            set { SetValue(Setting42Key, value); }
        }

        /// <summary>
        /// Mirrored into GlobalSettings on set and at the end of SetDefaultValues. The default is
        /// true.
        /// </summary>
        public bool Setting43
        {
            get { return GetValue<bool>(Setting43Key); }
            set
            {
                SetValue(Setting43Key, value);
                global::Ixlerio.GlobalSettings.Setting43 = value;
            }
        }

        /// <summary>
        /// Mirrored like Setting43. The default is true.
        /// </summary>
        public bool Setting44
        {
            get { return GetValue<bool>(Setting44Key); }
            set
            {
                SetValue(Setting44Key, value);
                global::Ixlerio.GlobalSettings.Setting44 = value;
            }
        }

        /// <summary>
        /// A float that is mirrored into GlobalSettings on every set and again at the end of
        /// SetDefaultValues, with no range check on either path. The default is 1.6f.
        /// </summary>
        public float Setting45
        {
            get { return GetValue<float>(Setting45Key); }
            set
            {
                SetValue(Setting45Key, value);
                global::Ixlerio.GlobalSettings.Setting45 = value;
            }
        }

        /// <summary>
        /// The default is 80, and no bounds are enforced here.
        /// </summary>
        public int Setting46
        {
            get { return GetValue<int>(Setting46Key); }
            set { SetValue(Setting46Key, value); }
        }

        /// <summary>
        /// The default is 5.0.
        /// </summary>
        public double Setting47
        {
            get { return GetValue<double>(Setting47Key); }
            set { SetValue(Setting47Key, value); }
        }

        /// <summary>
        /// The defaults for Setting48 to Setting52 are true for Setting48 and Setting49, and false
        /// for Setting50, Setting51 and Setting52.
        /// </summary>
        public bool Setting48
        {
            get { return GetValue<bool>(Setting48Key); }
            set { SetValue(Setting48Key, value); }
        }

        public bool Setting49
        {
            get { return GetValue<bool>(Setting49Key); }
            set { SetValue(Setting49Key, value); }
        }

        public bool Setting50
        {
            get { return GetValue<bool>(Setting50Key); }
            set { SetValue(Setting50Key, value); }
        }

        public bool Setting51
        {
            get { return GetValue<bool>(Setting51Key); }
            set { SetValue(Setting51Key, value); }
        }

        public bool Setting52
        {
            get { return GetValue<bool>(Setting52Key); }
            set { SetValue(Setting52Key, value); }
        }

        /// <summary>
        /// The getter reads the stored value as int and casts it to the enum. C# performs that cast
        /// without checking that the number names a defined member, so an out-of-range stored
        /// number still comes back as a Setting53Option value. The setter passes the enum itself to
        /// SetValue.
        /// </summary>
        public global::Ixlerio.Setting53Option Setting53
        {
            get { return (global::Ixlerio.Setting53Option)GetValue<int>(Setting53Key); }
            set { SetValue(Setting53Key, value); }
        }

        /// <summary>
        /// The default is 75, with no bounds enforced here.
        /// </summary>
        public int Setting54
        {
            get { return GetValue<int>(Setting54Key); }
            set { SetValue(Setting54Key, value); }
        }

        /// <summary>
        /// The defaults for Setting55 to Setting59 are false, false, true, false and false.
        /// </summary>
        public bool Setting55
        {
            get { return GetValue<bool>(Setting55Key); }
            set { SetValue(Setting55Key, value); }
        }

        public bool Setting56
        {
            get { return GetValue<bool>(Setting56Key); }
            set { SetValue(Setting56Key, value); }
        }

        public bool Setting57
        {
            get { return GetValue<bool>(Setting57Key); }
            set { SetValue(Setting57Key, value); }
        }

        public bool Setting58
        {
            get { return GetValue<bool>(Setting58Key); }
            set { SetValue(Setting58Key, value); }
        }

        public bool Setting59
        {
            get { return GetValue<bool>(Setting59Key); }
            set { SetValue(Setting59Key, value); }
        }

        /// <summary>
        /// The default is the Name of the first entry in Ixlerio.Registry.EntryTable.Entries, read
        /// when SetDefaultValues runs.
        /// </summary>
        public string Setting60
        {
            get { return GetValue<string>(Setting60Key); }
            set { SetValue(Setting60Key, value); }
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool Setting61
        {
            get { return GetValue<bool>(Setting61Key); }
            set { SetValue(Setting61Key, value); }
        }

        /// <summary>
        /// One stored flag drives two globals, Setting62A and Setting62B. This setter and
        /// SetDefaultValues give both the same value, so every write shown keeps them equal. The
        /// default is true.
        /// </summary>
        public bool Setting62
        {
            get { return GetValue<bool>(Setting62Key); }
            set
            {
                SetValue(Setting62Key, value);
                global::Ixlerio.GlobalSettings.Setting62A = value;
                global::Ixlerio.GlobalSettings.Setting62B = value;
            }
        }

        /// <summary>
        /// Mirrored into GlobalSettings on set and at the end of SetDefaultValues. The default is
        /// true.
        /// </summary>
        public bool Setting63
        {
            get { return GetValue<bool>(Setting63Key); }
            set
            {
                SetValue(Setting63Key, value);
                global::Ixlerio.GlobalSettings.Setting63 = value;
            }
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool Setting64
        {
            get { return GetValue<bool>(Setting64Key); }
            set { SetValue(Setting64Key, value); }
        }

        /// <summary>
        /// The default is null, so readers must handle a null string.
        /// </summary>
        public string Setting65
        {
            get { return GetValue<string>(Setting65Key); }
            set { SetValue(Setting65Key, value); }
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool Setting66
        {
            get { return GetValue<bool>(Setting66Key); }
            set { SetValue(Setting66Key, value); }
        }

        /// <summary>
        /// Uses the same int read and unchecked cast as Setting53. Its default is registered as the
        /// plain int 2, so an unmodified value reads back as (Setting67Option)2.
        /// </summary>
        public Setting67Option Setting67
        {
            get { return (Setting67Option)GetValue<int>(Setting67Key); }
            set { SetValue(Setting67Key, value); }
        }

        /// <summary>
        /// The defaults for Setting68, Setting69 and Setting70 are false, true and false.
        /// </summary>
        public bool Setting68
        {
            get { return GetValue<bool>(Setting68Key); }
            set { SetValue(Setting68Key, value); }
        }

        public bool Setting69
        {
            get { return GetValue<bool>(Setting69Key); }
            set { SetValue(Setting69Key, value); }
        }

        public bool Setting70
        {
            get { return GetValue<bool>(Setting70Key); }
            set { SetValue(Setting70Key, value); }
        }

        /// <summary>
        /// The default string is produced by DecodeString inside SetDefaultValues.
        /// </summary>
        public string Setting71
        {
            get { return GetValue<string>(Setting71Key); }
            set { SetValue(Setting71Key, value); }
        }

        /// <summary>
        /// Mirrored into GlobalSettings on set and at the end of SetDefaultValues. The default is
        /// true.
        /// </summary>
        public bool Setting72
        {
            get { return GetValue<bool>(Setting72Key); }
            set
            {
                SetValue(Setting72Key, value);
                global::Ixlerio.GlobalSettings.Setting72 = value;
            }
        }

        /// <summary>
        /// The defaults for Setting73 to Setting78 are false, true, true, true, false and true.
        /// </summary>
        public bool Setting73
        {
            get { return GetValue<bool>(Setting73Key); }
            set { SetValue(Setting73Key, value); }
        }

        public bool Setting74
        {
            get { return GetValue<bool>(Setting74Key); }
            set { SetValue(Setting74Key, value); }
        }

        public bool Setting75
        {
            get { return GetValue<bool>(Setting75Key); }
            set { SetValue(Setting75Key, value); }
        }

        public bool Setting76
        {
            get { return GetValue<bool>(Setting76Key); }
            set { SetValue(Setting76Key, value); }
        }

        public bool Setting77
        {
            get { return GetValue<bool>(Setting77Key); }
            set { SetValue(Setting77Key, value); }
        }

        public bool Setting78
        {
            get { return GetValue<bool>(Setting78Key); }
            set { SetValue(Setting78Key, value); }
        }

        /// <summary>
        /// The float and double settings that follow have no range checks. Their defaults are 0.5f
        /// for Setting79, 0f for Setting80, 16f for Setting81 and 0.78 for Setting82.
        /// </summary>
        public float Setting79
        {
            get { return GetValue<float>(Setting79Key); }
            set { SetValue(Setting79Key, value); }
        }

        public float Setting80
        {
            get { return GetValue<float>(Setting80Key); }
            set { SetValue(Setting80Key, value); }
        }

        public float Setting81
        {
            get { return GetValue<float>(Setting81Key); }
            set { SetValue(Setting81Key, value); }
        }

        public double Setting82
        {
            get { return GetValue<double>(Setting82Key); }
            set { SetValue(Setting82Key, value); }
        }

        /// <summary>
        /// The default is 0.
        /// </summary>
        public int Setting83
        {
            get { return GetValue<int>(Setting83Key); }
            set { SetValue(Setting83Key, value); }
        }

        /// <summary>
        /// The defaults for Setting84 to Setting90 are true, true, false, true, false, true and
        /// true.
        /// </summary>
        public bool Setting84
        {
            get { return GetValue<bool>(Setting84Key); }
            set { SetValue(Setting84Key, value); }
        }

        public bool Setting85
        {
            get { return GetValue<bool>(Setting85Key); }
            set { SetValue(Setting85Key, value); }
        }

        public bool Setting86
        {
            get { return GetValue<bool>(Setting86Key); }
            set { SetValue(Setting86Key, value); }
        }

        public bool Setting87
        {
            get { return GetValue<bool>(Setting87Key); }
            set { SetValue(Setting87Key, value); }
        }

        public bool Setting88
        {
            get { return GetValue<bool>(Setting88Key); }
            set { SetValue(Setting88Key, value); }
        }

        public bool Setting89
        {
            get { return GetValue<bool>(Setting89Key); }
            set { SetValue(Setting89Key, value); }
        }

        public bool Setting90
        {
            get { return GetValue<bool>(Setting90Key); }
            set { SetValue(Setting90Key, value); }
        }

        /// <summary>
        /// The getter returns _setting91 rather than reading the store. A value written to
        /// Setting91Key by any path other than this setter is not seen until SetDefaultValues
        /// reloads the field. The field is updated before SetValue, so the property already returns
        /// the new value if the store write throws.
        /// </summary>
        public bool Setting91
        {
            get { return _setting91; }
            set
            {
                _setting91 = value;
                SetValue(Setting91Key, value);
            }
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool Setting92
        {
            get { return GetValue<bool>(Setting92Key); }
            set { SetValue(Setting92Key, value); }
        }

        /// <summary>
        /// Cached in _setting93 like Setting91: field first, then store. The default is
        /// Setting93Option.Standard.
        /// </summary>
        public Setting93Option Setting93
        {
            get { return _setting93; }
            set
            {
                _setting93 = value;
                SetValue(Setting93Key, value);
            }
        }

        /// <summary>
        /// Cached in _setting94 like Setting91. The default is SettingMode.Primary, while Setting97
        /// uses the same enum with a default of Secondary.
        /// </summary>
        public SettingMode Setting94
        {
            get { return _setting94; }
            set
            {
                _setting94 = value;
                SetValue(Setting94Key, value);
            }
        }

        /// <summary>
        /// Cached in _setting95 like Setting91. The default is Setting95Option.Standard.
        /// </summary>
        public Setting95Option Setting95
        {
            get { return _setting95; }
            set
            {
                _setting95 = value;
                SetValue(Setting95Key, value);
            }
        }

        /// <summary>
        /// Cached like Setting91 and also mirrored, updating the field, the store and
        /// GlobalSettings in that order. SetDefaultValues copies the loaded value to the global at
        /// startup as well. The default is Setting96Option.None.
        /// </summary>
        public global::Ixlerio.Setting96Option Setting96
        {
            get { return _setting96; }
            set
            {
                _setting96 = value;
                SetValue(Setting96Key, value);
                global::Ixlerio.GlobalSettings.Setting96 = value;
            }
        }

        /// <summary>
        /// Cached in _setting97 like Setting91. The default is SettingMode.Secondary.
        /// </summary>
        public SettingMode Setting97
        {
            get { return _setting97; }
            set
            {
                _setting97 = value;
                SetValue(Setting97Key, value);
            }
        }

        /// <summary>
        /// The defaults for Setting98, Setting99 and Setting100 are true, 0 and true.
        /// </summary>
        public bool Setting98
        {
            get { return GetValue<bool>(Setting98Key); }
            set { SetValue(Setting98Key, value); }
        }

        public int Setting99
        {
            get { return GetValue<int>(Setting99Key); }
            set { SetValue(Setting99Key, value); }
        }

        public bool Setting100
        {
            get { return GetValue<bool>(Setting100Key); }
            set { SetValue(Setting100Key, value); }
        }

        /// <summary>
        /// Cached in _setting101 like Setting91. The default is false.
        /// </summary>
        public bool Setting101
        {
            get { return _setting101; }
            set
            {
                _setting101 = value;
                SetValue(Setting101Key, value);
            }
        }

        /// <summary>
        /// The string is passed to GlobalSettings as given, including null, after it is stored. Its
        /// default comes from WelreLio.Core.CoreDefaults.Setting102.
        /// </summary>
        public string Setting102
        {
            get { return GetValue<string>(Setting102Key); }
            set
            {
                SetValue(Setting102Key, value);
                global::Ixlerio.GlobalSettings.Setting102 = value;
            }
        }

        /// <summary>
        /// The default is the first element of Ixlerio.KnownValues.Setting103Values.
        /// </summary>
        public string Setting103
        {
            get { return GetValue<string>(Setting103Key); }
            set { SetValue(Setting103Key, value); }
        }

        /// <summary>
        /// Read with its own enum type. The default is Setting104Option.Default.
        /// </summary>
        public WelreLio.Core.Settings.Setting104Option Setting104
        {
            get { return GetValue<WelreLio.Core.Settings.Setting104Option>(Setting104Key); }
            set { SetValue(Setting104Key, value); }
        }

        /// <summary>
        /// The string settings Setting105, Setting106, Setting108, Setting109, Setting111,
        /// Setting112 and Setting114 all default to null, so their readers must tolerate null.
        /// </summary>
        public string Setting105
        {
            get { return GetValue<string>(Setting105Key); }
            set { SetValue(Setting105Key, value); }
        }

        public string Setting106
        {
            get { return GetValue<string>(Setting106Key); }
            set { SetValue(Setting106Key, value); }
        }

        /// <summary>
        /// The defaults for Setting107, Setting110 and Setting113 are false.
        /// </summary>
        public bool Setting107
        {
            get { return GetValue<bool>(Setting107Key); }
            set { SetValue(Setting107Key, value); }
        }

        public string Setting108
        {
            get { return GetValue<string>(Setting108Key); }
            set { SetValue(Setting108Key, value); }
        }

        public string Setting109
        {
            get { return GetValue<string>(Setting109Key); }
            set { SetValue(Setting109Key, value); }
        }

        public bool Setting110
        {
            get { return GetValue<bool>(Setting110Key); }
            set { SetValue(Setting110Key, value); }
        }

        public string Setting111
        {
            get { return GetValue<string>(Setting111Key); }
            set { SetValue(Setting111Key, value); }
        }

        public string Setting112
        {
            get { return GetValue<string>(Setting112Key); }
            set { SetValue(Setting112Key, value); }
        }

        public bool Setting113
        {
            get { return GetValue<bool>(Setting113Key); }
            set { SetValue(Setting113Key, value); }
        }

        public string Setting114
        {
            get { return GetValue<string>(Setting114Key); }
            set { SetValue(Setting114Key, value); }
        }

        /// <summary>
        /// Passes the connection manager straight to ConfigSection and does no setup of its own.
        /// The defaults, cached fields and global mirrors are only in place once SetDefaultValues
        /// has run.
        /// </summary>
        public ClientConfig(WelreLio.Client.Data.IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Runs in three phases that must stay in this order: register defaults, load the seven
        /// cached fields, then copy current values into Ixlerio.GlobalSettings. The loads and
        /// copies read through GetValue and the properties, so moving them above the SetDefault
        /// calls would read keys before their defaults are registered.
        /// </summary>
        protected override void SetDefaultValues()
        {
            // None of the registrations in this block reads another setting, so their relative
            // order can change without effect. Value types use SetDefault and strings use
            // SetDefaultRef.
            SetDefault<bool>(Setting76Key, true);
            SetDefault<bool>(Setting77Key, false);
            SetDefault<int>(Setting99Key, 0);
            SetDefault<float>(Setting79Key, 0.5f);
            SetDefault<float>(Setting81Key, 16f);
            SetDefault<double>(Setting82Key, 0.78);
            SetDefault<bool>(Setting73Key, false);
            SetDefault<bool>(Setting74Key, true);
            SetDefault<bool>(Setting75Key, true);
            SetDefault<bool>(Setting78Key, true);
            SetDefault<bool>(Setting03Key, true);
            // Uses the static DefaultSetting04 as it stands when this method runs. To get a
            // different default, a caller must change that field before this call.
            SetDefault<bool>(Setting04Key, DefaultSetting04);
            SetDefault<bool>(Setting05Key, true);
            SetDefault<bool>(Setting06Key, true);
            SetDefault<bool>(Setting84Key, true);
            SetDefault<bool>(Setting85Key, true);
            SetDefault<float>(Setting80Key, 0f);
            SetDefault<bool>(Setting86Key, false);
            SetDefault<bool>(Setting87Key, true);
            SetDefault<bool>(Setting88Key, false);
            SetDefault<bool>(Setting89Key, true);
            SetDefault<bool>(UnboundSettingKey, true);
            SetDefault<bool>(Setting90Key, true);
            SetDefault<bool>(Setting91Key, true);
            SetDefault<bool>(Setting92Key, false);
            // The enum defaults are registered with their enum types, which match the typed
            // GetValue reads used for the cached fields below.
            SetDefault<Setting95Option>(Setting95Key, Setting95Option.Standard);
            SetDefault<global::Ixlerio.Setting96Option>(Setting96Key, global::Ixlerio.Setting96Option.None);
            SetDefault<Setting93Option>(Setting93Key, Setting93Option.Standard);
            SetDefault<SettingMode>(Setting94Key, SettingMode.Primary);
            SetDefault<SettingMode>(Setting97Key, SettingMode.Secondary);
            SetDefault<bool>(Setting98Key, true);
            SetDefault<bool>(Setting100Key, true);
            SetDefault<bool>(Setting101Key, false);
            // The string default is taken from WelreLio.Core.CoreDefaults, and SetDefaultRef is
            // used because string is a reference type.
            SetDefaultRef<string>(Setting102Key, WelreLio.Core.CoreDefaults.Setting102);
            // Takes element 0, so Setting103Values must hold at least one entry when this runs.
            SetDefaultRef<string>(Setting103Key, global::Ixlerio.KnownValues.Setting103Values[0]);
            SetDefault<WelreLio.Core.Settings.Setting104Option>(Setting104Key, WelreLio.Core.Settings.Setting104Option.Default);
            SetDefault<bool>(Setting72Key, true);
            SetDefault<bool>(Setting68Key, false);
            SetDefault<bool>(Setting69Key, true);
            // Registered as int, which matches the int read in the Setting67 getter.
            SetDefault<int>(Setting67Key, 2);
            SetDefault<bool>(Setting70Key, false);
            // This default is recomputed by DecodeString on every call to this method, unlike the
            // keys, which are computed once into static fields.
            SetDefaultRef<string>(Setting71Key, DecodeString("\u00AD¢\u009B\u0090ßº³)ip;ja\nZS", "#f\u0082ÈSq±0"));
            SetDefault<bool>(Setting66Key, true);
            // Null is a permitted default through SetDefaultRef. The same pattern is used for
            // Setting23 and the later nullable strings.
            SetDefaultRef<string>(Setting65Key, null);
            SetDefault<bool>(Setting64Key, true);
            SetDefault<Setting26Option>(Setting26Key, Setting26Option.Default);
            SetDefault<float>(Setting13Key, 1.2f);
            SetDefault<float>(Setting45Key, 1.6f);
            SetDefault<int>(Setting46Key, 80);
            SetDefault<double>(Setting47Key, 5d);
            SetDefault<bool>(Setting48Key, true);
            SetDefault<bool>(Setting49Key, true);
            SetDefault<bool>(Setting50Key, false);
            SetDefault<bool>(Setting51Key, false);
            SetDefault<bool>(Setting52Key, false);
            SetDefault<global::Ixlerio.Setting53Option>(Setting53Key, global::Ixlerio.Setting53Option.Default);
            SetDefault<int>(Setting54Key, 75);
            SetDefault<bool>(Setting55Key, false);
            SetDefault<bool>(Setting56Key, false);
            SetDefault<bool>(Setting57Key, true);
            SetDefault<bool>(Setting58Key, false);
            SetDefault<bool>(Setting59Key, false);
            // Takes the Name of element 0, so Entries must be non-empty and its first entry must
            // be present when this runs.
            SetDefaultRef<string>(Setting60Key, global::Ixlerio.Registry.EntryTable.Entries[0].Name);
            SetDefault<bool>(Setting61Key, false);
            SetDefault<global::Ixlerio.Setting14Option>(Setting14Key, global::Ixlerio.Setting14Option.None);
            SetDefault<bool>(Setting62Key, true);
            SetDefault<bool>(Setting15Key, false);
            SetDefault<bool>(Setting16Key, true);
            SetDefault<bool>(Setting17Key, true);
            SetDefault<bool>(Setting63Key, true);
            SetDefault<bool>(Setting18Key, true);
            SetDefault<bool>(Setting27Key, true);
            SetDefault<bool>(Setting28Key, true);
            SetDefault<bool>(Setting29Key, true);
            SetDefault<bool>(Setting30Key, false);
            SetDefault<bool>(Setting31Key, true);
            SetDefault<bool>(Setting32Key, true);
            SetDefault<bool>(Setting33Key, true);
            SetDefault<bool>(Setting34Key, true);
            SetDefault<bool>(Setting35Key, true);
            SetDefault<bool>(Setting36Key, false);
            SetDefault<bool>(Setting37Key, false);
            SetDefault<bool>(Setting38Key, true);
            SetDefault<bool>(Setting39Key, true);
            SetDefault<bool>(Setting40Key, true);
            SetDefault<bool>(Setting41Key, false);
            SetDefault<bool>(Setting42Key, false);
            SetDefault<bool>(Setting43Key, true);
            SetDefault<bool>(Setting44Key, true);
            SetDefault<bool>(Setting19Key, true);
            SetDefault<bool>(Setting25Key, true);
            SetDefault<bool>(Setting12Key, true);
            SetDefault<bool>(Setting11Key, true);
            SetDefault<bool>(Setting10Key, false);
            SetDefault<bool>(Setting20Key, true);
            SetDefault<bool>(Setting21Key, false);
            SetDefault<bool>(Setting22Key, true);
            SetDefaultRef<string>(Setting23Key, null);
            SetDefault<WelreLio.Core.Settings.Setting24Option>(Setting24Key, WelreLio.Core.Settings.Setting24Option.Default);
            SetDefaultRef<string>(Setting08Key, DecodeString("\tnw`erS", "VP\u000E\u0084Ë"));
            SetDefault<int>(Setting83Key, 0);
            // With this zero default, LastSessionSeconds reads 0 until the first stop through
            // IsSessionActive.
            SetDefault<int>(LastSessionSecondsKey, 0);
            SetDefaultRef<string>(Setting09Key, DecodeString("bwPI^[L", ""));
            // Registering the flag's default does not touch _sessionStartedAt, which stays null
            // until the setter receives true.
            SetDefault<bool>(SessionActiveKey, false);
            SetDefault<bool>(Setting02Key, true);
            SetDefault<bool>(Setting01Key, true);
            SetDefaultRef<string>(Setting105Key, null);
            SetDefaultRef<string>(Setting106Key, null);
            SetDefault<bool>(Setting107Key, false);
            SetDefaultRef<string>(Setting108Key, null);
            SetDefaultRef<string>(Setting109Key, null);
            SetDefault<bool>(Setting110Key, false);
            SetDefaultRef<string>(Setting111Key, null);
            SetDefaultRef<string>(Setting112Key, null);
            SetDefault<bool>(Setting113Key, false);
            SetDefaultRef<string>(Setting114Key, null);
            // Loads each cached field once the defaults are in place. From then on the cached
            // getters return these values until their setters run.
            _setting91 = GetValue<bool>(Setting91Key);
            _setting93 = GetValue<Setting93Option>(Setting93Key);
            _setting94 = GetValue<SettingMode>(Setting94Key);
            _setting97 = GetValue<SettingMode>(Setting97Key);
            _setting101 = GetValue<bool>(Setting101Key);
            _setting95 = GetValue<Setting95Option>(Setting95Key);
            _setting96 = GetValue<global::Ixlerio.Setting96Option>(Setting96Key);
            // Pushes current values into Ixlerio.GlobalSettings so the globals match the store
            // before any setter runs. Each line reads through the property getter. For Setting96
            // that getter returns the field loaded just above, so the field loads must come before
            // this block.
            global::Ixlerio.GlobalSettings.Setting45 = Setting45;
            global::Ixlerio.GlobalSettings.Setting62A = Setting62;
            global::Ixlerio.GlobalSettings.Setting62B = Setting62;
            global::Ixlerio.GlobalSettings.Setting63 = Setting63;
            global::Ixlerio.GlobalSettings.Setting18 = Setting18;
            global::Ixlerio.GlobalSettings.Setting43 = Setting43;
            global::Ixlerio.GlobalSettings.Setting44 = Setting44;
            global::Ixlerio.GlobalSettings.Setting72 = Setting72;
            // GlobalFlag1 and GlobalFlag2 are set to true and false here regardless of any stored
            // value, and no property in this class changes them.
            global::Ixlerio.GlobalSettings.GlobalFlag1 = true;
            global::Ixlerio.GlobalSettings.Setting20 = Setting20;
            global::Ixlerio.GlobalSettings.GlobalFlag2 = false;
            global::Ixlerio.GlobalSettings.Setting19 = Setting19;
            global::Ixlerio.GlobalSettings.Setting37 = Setting37;
            global::Ixlerio.GlobalSettings.Setting38 = Setting38;
            global::Ixlerio.GlobalSettings.Setting15 = Setting15;
            // Copies the Setting102 string as read, so a null value reaches the global unchanged.
            global::Ixlerio.GlobalSettings.Setting102 = Setting102;
            global::Ixlerio.GlobalSettings.Setting96 = Setting96;
        }

        /// <summary>
        /// Key strings are computed once by DecodeString in textual order when the type is
        /// initialized. Because DecodeString reads no static fields, each key is built
        /// independently of where it sits in the class, and every ClientConfig instance shares the
        /// same key strings.
        /// </summary>
        private static readonly string Setting81Key = DecodeString("[@\\&\"<02\0\u000F\u0002V\u0019éãàèËÓÕ", "");
        private static readonly string Setting82Key = DecodeString("kPLVRL \"0?\u0012F\u0001\u0019\táøáðÚÂ", "7ôªD\u00ADX\n¬¶fù");
        private static readonly string Setting77Key = DecodeString("497?\u0005\u0015\u000B\u001B\u001Fæù¿ùüÒÄÂÚ¶¬¼¶\u00AD\u0091\u008F\u0081\u009Fc}usjMCF])<", "~à¬8\u009F\u000B\u000EÈM");
        private static readonly string SessionActiveKey = DecodeString("ñçîÉÅÐÛµ¡\u00A0¸ó\u008D\u0098\u0080\u008Coffxz", "Ý:Ú\u009Dpaæ7 ô\u008D¿ë");
        private static readonly string Setting02Key = DecodeString("üÔÛÞÐ£¦º¼³\u008DÄ\u0082\u008DrqgcyGGXVV+,8/\u000B\u0004\u0015", "!½öÇÕ¿c\u0008ìM4");
        private static readonly string Setting01Key = DecodeString("", "\u0017\u00A0äÒú{]¯w");
        private static readonly string Setting03Key = DecodeString("ÌÄË®\u00A0³¶ª\u008C\u0083\u009DÔffv~r@_V[3+'3.", "\u0089Q'«\u001BfPpZÔ\u0096Æö");
        private static readonly string Setting04Key = DecodeString("øÐ×ÂÜß¢¾¸·±È\u0089\u0095\u0089hg~|z", "\u0017ÝÎÕ\u0080Ç=");
        private static readonly string Setting05Key = DecodeString("CY@[W&-'3\u000E\u0006A\u0017\u0008ðäöøÒÌÃÚØ¦", "");
        private static readonly string Setting06Key = DecodeString("", "");
        private static readonly string LastSessionSecondsKey = DecodeString("NFM(\"18\u0014\u000E\u0001\u001BRïëâìíÓÃÀÒ¯¬£²½\u008A\u0082\u0097\u0089", "");
        private static readonly string Setting83Key = DecodeString("rjQDFU\\0\"=7N\u0014\r\u001D\u0019îëçýíÕÄÛÕ", "ö<hw¬èåc");
        private static readonly string Setting09Key = DecodeString("Á×ÞÙÕ\u00A0«¥±°\u0088Ã\u0099\u0092mkahiC_GR-'", "");
        private static readonly string Setting08Key = DecodeString("iRBHPN&$2=,H\u000F\u0001\u0015æåõóüÌÂÒÈ¨\u00AD¼\u00A0¸\u0096\u0098\u009B\u0096o", "VÔ¤Iu|(fÆ\u008Eù+");
        private static readonly string Setting105Key = DecodeString("\u001B\0\u001CæâüðòÀÏÂ\u0096Êµ¨¦¹\u0090\u0088\u0099\u0099\u009Agyu\u007FK[UTJ*>*", "çc\u00ADr<¤");
        private static readonly string Setting106Key = DecodeString("", "ö\u0011£\u001Dh+&Z¦+fìÝÞ+\u0098");
        private static readonly string Setting107Key = DecodeString("ôù÷ÿÅÕËÛß¦¹ÿ\u00AD¬\u0083\u009D\u0086\u0094{s", "ô±!¼O\u0006¸B¯G\\·G±");
        private static readonly string Setting108Key = DecodeString("\tòâèðîÆÄÒÝÌè½¦´\u009A\u0090\u0091\u0093\u009Athgh", "");
        private static readonly string Setting109Key = DecodeString("sxt~zTHZX':~',\n\u0014\n\nîúû", "SJ\u000BZ\u0094Ô2N}");
        private static readonly string Setting110Key = DecodeString("", ";ÏÑ©º");
        private static readonly string Setting111Key = DecodeString("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&\u007Fdr\\RGJ%5 41\u0006", "");
        private static readonly string Setting112Key = DecodeString("384>:\u0014\u0008\u001A\u0018çú¾çìÊÔÊÊ\u00A0»¼¡²\u0096\u008F", "");
        private static readonly string Setting113Key = DecodeString("", "Lò¸NúP8");
        private static readonly string Setting114Key = DecodeString("iRBHPN&$2=,H\u000E\u0001\u0008öæýøîÀÂÒÓ\u00A0¸¦½¸\u009D", "eÇòøí\u009C7");
        private static readonly string Setting78Key = DecodeString("lQOW]M##7>\u0011G\u0013\u0016\u001DíéçÿÙÜÎÅß\u00AD¿¿¸\u0090\u0094", "_>§Öc¤x¶\u0084");
        private static readonly string Setting102Key = DecodeString("QZJPX6.<:\u0005\u0014@\u001C\u0012÷ï÷ùüÃÁÕÕ¥¼±°»", "I\u000EýËÖ");
        private static readonly string Setting103Key = DecodeString("", "");
        protected static readonly string SharedSettingKey = DecodeString("", "");
        private static readonly string Setting104Key = DecodeString("", "");
        private static readonly string Setting100Key = DecodeString("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u009BoizpdWYTVL/9=-\u0007", "Ç'Ep\u0001ÕMbðq");
        private static readonly string Setting64Key = DecodeString("", "³\u008BFG\u00A0");
        private static readonly string Setting76Key = DecodeString("", "«#nz|È");
        private static readonly string Setting79Key = DecodeString("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u008E\u0098\u0094hmgsNF\\FX!/", "eE\u0006ê");
        private static readonly string Setting73Key = DecodeString("", "0\u009E¶;Pv\u0093");
        private static readonly string Setting74Key = DecodeString("lQOW]M##7>\u0011G\0\u0005\u001BóåöíÎÆÎÂÉ¥¨º", "");
        private static readonly string Setting75Key = DecodeString("\röîôüÒÂÀÖÙ°ä¢°°\u0091\u0080\u009B\u009Fjlx{~RD[U&($2*\u000C\u0001\u0016\u0013ïäæåé", "piC`\u0015GÄé2)\u001Br");
        private static readonly string Setting101Key = DecodeString("@E[#)!?\u000F\u000B\n\u0005S÷ãýîÌÆÌÐÐ¥¥£¹¼\u0092\u0084\u0082\u009Ewb~mxNY", "\u0093ãrFè§dMO");
        private static readonly string Setting84Key = DecodeString("", "");
        private static readonly string Setting85Key = DecodeString("", "\u0004àduÂ÷\u0082ùE");
        private static readonly string Setting80Key = DecodeString("gl@JVH$&,3.J\u001F\u001A\u0016õàæáïÓËÒÑÑ¡", "\u001F\u0096>#DÔn4&");
        private static readonly string Setting86Key = DecodeString("", "");
        private static readonly string Setting87Key = DecodeString("", "ã\u00ADÆYûÃábæª");
        private static readonly string Setting88Key = DecodeString("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õf|tvkUDZ_+*1#1\u0017", "");
        private static readonly string Setting89Key = DecodeString("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008EÒÝÐß¬§¡¹¼\u0092\u0099\u009B\u0094ohpjl@BFU-=5$", "Zãx\u009CF\u008F\u0080ú\u001BVø*4v\u001En+n");
        private static readonly string UnboundSettingKey = DecodeString("N7)5?\u0013\r\u0001\u0015\u0018÷¥ó÷ÉÊÏÁÙ³¥¡\u00AD¯\u0095", "g?~\u0019þ\u008D");
        private static readonly string Setting90Key = DecodeString("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.tfzkPCSTV(*'", "ð\u001DÂá{Ö%");
        private static readonly string Setting91Key = DecodeString("", " M¶.ÂÈ£þ\u0005\u000B¾`Å*È");
        private static readonly string Setting92Key = DecodeString("", "é\u000CHùX¯&¦@a÷");
        private static readonly string Setting93Key = DecodeString("ÜÁß§\u00AD½³³\u0087\u008E\u0081×emiwhH_BU%?\"4%\u000C\u001F\u0005", "\u00A0æ»i}$");
        private static readonly string Setting94Key = DecodeString("þçùÅÏÃÝÑ¥¨§õ\u0096\u0088\u0097\u0087\u008Cc~quVHD^Q+", "¶N:OxoNI,");
        private static readonly string Setting97Key = DecodeString("", "=J^ýxeÁ3");
        private static readonly string Setting95Key = DecodeString("áêúÀÈÆÞ¬ªµ¤ð\u008B\u0083\u0087\u009FqduyjLC]_%<'9(\u0003\u0003\u0006\u0017áêëæ", "");
        private static readonly string Setting96Key = DecodeString("", "Íj½»H¶");
        private static readonly string Setting98Key = DecodeString("r{uq{WI]Y$;a22\u0013\u0005\u001E\u0016áãéçýÕÃÅÙÍµ", "@c7'\u0095Ô\u0002°i\u007Fc(lò");
        private static readonly string Setting99Key = DecodeString("oTHR^0,>4;\u0016B\u0004\u001BïìêäùÁÇÓÀ", "*2ÄýàÁÊ\u009A?\u009A~");
        private static readonly string Setting72Key = DecodeString("", "@©üzûÖH\u0087\u0004û");
        private static readonly string Setting68Key = DecodeString("\u0094\u0099\u0097\u009Fdzjx~AX\u001CI!4:0+\n\u001E\u0019\u0017\nòëûéÏÈÄÃ×««", "");
        private static readonly string Setting69Key = DecodeString("bkEAKGY-)4+q\u0016\u000C\u0007\u000FçþùãöÊÙÇÙ®¤\u00A0¤®", "Âx¯'µ³w\\ù");
        private static readonly string Setting67Key = DecodeString("", "\u0008zWc3¼\t\u0088");
        private static readonly string Setting70Key = DecodeString("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%gjED[FH,'59+\u0003\u000B\u001B\tïèä", "");
        private static readonly string Setting71Key = DecodeString("", "");
        private static readonly string Setting66Key = DecodeString("§¬\u0080\u008A\u0096\u0088ggsrm\u000B_[U68+0)\u000C\u001E\u001F\u001Bîæçùï", "wc}\u007Fs-ëR'£\u0086");
        private static readonly string Setting65Key = DecodeString("ûàüÆÂÜÐÒ\u00A0¯¢ö»\u0083\u008B\u0095\u008Eo~|wiCK]W'/?;:\0\u001E\u0007\u001Bóïêâ", "\u0098+[l\u000CÍØN'íØ");
        private static readonly string Setting45Key = DecodeString("FO!-7+\u0005\t\r\u0010\u000F\u00ADäþìúÕÈÙÔ¨\u00A0£¾¤\u0080", "\u008Fb\u000B9-óPQ>ÃnÅ¹V:\u0093Ø");
        private static readonly string Setting46Key = DecodeString("", "î(·\u0005Í");
        private static readonly string Setting47Key = DecodeString("tyw\u007FEUK[_&9\u007F,7\t\u0018\u0013\u0013öêÿûëÈÂÄÓ¥¼§", "\u000C^æ²T@");
        private static readonly string Setting48Key = DecodeString("", "*i\u009A\u000BpaÔ²´\u008F");
        private static readonly string Setting49Key = DecodeString("", "F^ç4áñ¡\u000FÉ3;¨");
        private static readonly string Setting50Key = DecodeString("", "cÑ9\u008F\u0084iÔ");
        private static readonly string Setting51Key = DecodeString("", "");
        private static readonly string Setting52Key = DecodeString("puksyQO_[Z5c:4\u0016\u000C\u0003\u0012\u0006õãáîÇÇÝÕØ³£»\u00AD\u0085\u0097\u008F\u0092\u0099", "me>î\u001B{`ê\u0008\u008Dõ");
        private static readonly string Setting53Key = DecodeString("", "õ¤\\õ\u0094|.^");
        private static readonly string Setting54Key = DecodeString("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-d~lzUHLK-;$11\u000B\u0018\0\u0013ûí", "Ê«¾\u0080");
        private static readonly string Setting55Key = DecodeString("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&ayiAXWA0(<!,\u0002\r\u0014\u0016\nëïñéÄÆßÃÛ·", "");
        private static readonly string Setting56Key = DecodeString("\u0005\u000EæìôêúÈÎÑÈì§¿£»\u0096\u0089\u008B\u008Am{dtqKZVH5< 52\t\u0006\u001D\u0017íæüþ", "Tb\u00895)f\u009F¶gc8¯");
        private static readonly string Setting57Key = DecodeString("zc}yC_QU!,#y0\n\u0018\u0016\täðÿùïÐÃÝË©½¡»¨\u0082\u0086\u0083\u008Dlb}", "\u000B\u0085ü|w");
        private static readonly string Setting58Key = DecodeString("ÛÀÜ¦¢¼°²\u0080\u008F\u0082ÖnhzpoFRAWM2 !7\u0016\0\u0004\u001F\u0011ðëûîÕÉÍÚØ«\u00AD±¶\u008E\u0093\u008B\u009B\u0088w", "\u008AÛlØ\u001DF");
        private static readonly string Setting59Key = DecodeString("\u008Aplvrl@BP_2f!9)\u0001\u0018\u0017\u0001ðèüáòÆÝÁÙØ£«»©\u0087\u0088\u0093\u009F\u008Anba|J]", "¿\u009Bm2Ý\t¸y¿");
        private static readonly string Setting60Key = DecodeString("", "v¤9\u0002$T\u0097À");
        private static readonly string Setting61Key = DecodeString("", "\u0097T\rø²=\nê\n\u0002");
        private static readonly string Setting62Key = DecodeString("", "");
        private static readonly string Setting63Key = DecodeString("", "ðÈÑØ\u0001\u008DÒ\rß\u0013^pðÞX");
        private static readonly string Setting39Key = DecodeString("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<wOSKFU-)=-;\u0003\u0019\u001D\u000FîìÿùûÝÜÜÈµ", "nò]\u0006Áª");
        private static readonly string Setting40Key = DecodeString("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'~xj@_ZT\"$:28\u0008\n\u0010\u001CìèàðäÓÅÃÌ", "Ètá\u009C\u0018");
        private static readonly string Setting41Key = DecodeString("\u0004\tçïõåûËÏÖÉï¦\u00A0¢¸\u0097\u0082\u009C\u009Am}ks|P_SZ(*+;(\u0010\u0005\u001F\u001D\u0007öâæï", "Ðv\u0094\u0098µ©â/ñÁ\u0084lÓnî\u0002Û");
        private static readonly string Setting42Key = DecodeString("", "|¬)\u008DB<\u0005");
        private static readonly string Setting29Key = DecodeString("", "");
        private static readonly string Setting30Key = DecodeString("puksyQO_[Z5c:4\u0016\u000C\u0003\u001E\u0010æàæþÄäÎÔØ¨", "\u00ADæÖ\u00948\u001E¹ä");
        private static readonly string Setting31Key = DecodeString("<!?\u0007\r\u001D\u0013\u0013çîá·ÎÈÚÐÏ¯£¿³¬\u0083\u0081\u0091\u0098wkur~EHZO6,(#", "¨ú\u0018\u0090aCæ");
        private static readonly string Setting26Key = DecodeString("", "v^t\u0082_");
        private static readonly string Setting32Key = DecodeString("úãýùÃßÑÕ¡¬£ù°\u008A\u0098\u0096\u0089kgs{kAIRN5),>0\u0001\u0005\u0006\n", "\u0088÷Í<áóqo\u0011");
        private static readonly string Setting33Key = DecodeString("\u0005\u000EæìôêúÈÎÑÈì§¿£»\u0096\u0085\u009D\u0099n|trsD\\C_%$&86\u0017", "");
        private static readonly string Setting34Key = DecodeString("YBRX >64\u0002\r\u001CX\u0013ëÿ÷êÉÉÍÙÉ§¯³¹¼\u008D\u0081\u009D\u0095hy", "5÷y\u0082EiH\u000F¾_5Jû");
        private static readonly string Setting35Key = DecodeString("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u0097n|jetJH^L$\";;0\n\u0004\u001A\u001D\u001BëèúïËÆÞÄ", "m\u00A0ÔÂM§Ø\u0096l");
        private static readonly string Setting36Key = DecodeString("\u008Aplvrl@BP_2f!9)\u0001\u0018\u001D\tåéïáèÂÉÙÕÚ¨¹§´\u008C\u008A\u009C\u009E\u009Dm", "U¶,ÂZJX\u0083");
        private static readonly string Setting37Key = DecodeString("\u0088rbhpnFDR]Lh#;/\u0007\u001A\u001F\u0002\néåýÿÃÚÎßÓ¨¢¼²\u0093", "");
        private static readonly string Setting38Key = DecodeString("\"+\u0005\u0001\u000B\u0007\u0019íéôë±ÈÂÀÞ±¼¾³»\u0097\u0080\u009A\u0094gg\u007Fy|WMZT-!!=.", "");
        private static readonly string Setting43Key = DecodeString("bkEAKGY-)4+q\u0016\u001F\u0011\rççäà÷ÁÃÄÛ¯¬\u00A0¤\u00AD\u008C\u008A\u009C", "ÃBIÂ¹³{");
        private static readonly string Setting44Key = DecodeString("\röîôüÒÂÀÖÙ°ä¡ªº\u0090\u0088\u009A\u008Flxap~HEQZ&,\"", ":°\u009Eó\nj\rÛ¦\u00AD");
        private static readonly string Setting19Key = DecodeString("", "oAy4º¥utw\u001CZ");
        private static readonly string Setting25Key = DecodeString("", "]Ê»\u000E\u0092Ò");
        private static readonly string Setting27Key = DecodeString("_DX\". <\u000E\u0004\u000B\u0006RëãõýñÉÙÑÈ±°££»\u0088\u0098\u0092\u009Dq", "«\u0082Ï1\u009Eh¸Ñ");
        private static readonly string Setting28Key = DecodeString("", "\"Í°EÊìÚ\u0019p'?\u0091Ð");
        private static readonly string Setting13Key = DecodeString("DI'/5%;\u000B\u000F\u0016\t¯æàâø×ÇÛ×¥´¾´¿\u008A\u0084\u0096", "æù4\u001FH×");
        private static readonly string Setting15Key = DecodeString("`e{CIA_/+*%s\u0011\u0018\u0017\u000CîãëçïÀÅÃÝÙ©¿½¯\u0083\u0085\u0099\u0094\u008Drls", "µ-ø4¢\u0098\u0089áXÏ");
        private static readonly string Setting16Key = DecodeString("R[UQ[7)=9\u0004\u001BA\u0005\u0015ëüþðÎÌÚÔÎ¤¯¥¨°\u0096\u0098\u0084\u008Cjduwh", "Ó¨·íµ|Bs£õ\u008B");
        private static readonly string Setting17Key = DecodeString("<!?\u0007\r\u001D\u0013\u0013çîá·ÒÂÝÁÓ±¯¿·«\u0083\u009E\u0097\u008Eqy~j~HIGX0&<;", "");
        private static readonly string Setting18Key = DecodeString("óøôþúÔÈÚØ§ºþ¿·\u0082\u0084\u009F\u0093ead{wKI@U/   8\u0016", "Õ\u00018tÇ\u0004Ü!½");
        private static readonly string Setting14Key = DecodeString("X]S[!977\u0003\u0002\u001D[\u0012ìþôëóÇÔÛÎ¶", "óú|¼");
        private static readonly string Setting12Key = DecodeString("", "º\rg¯ÙG");
        private static readonly string Setting11Key = DecodeString("úãýùÃßÑÕ¡¬£ù¿\u0090\u0098\u009C\u008Anhiz{AER", "Zü/\u0004ñ»j\u001E¹,f\u0093;&");
        private static readonly string Setting10Key = DecodeString("*\u0013\r\t\u0013\u000FáåñüÓ\u0089ÊÚÉ¡¦´»³\u008F\u008E\u009F\u0096brxuv\\HGK.,(", "öëõ\u0081)");
        private static readonly string Setting20Key = DecodeString("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<|MFGY]-.!00\u0008\u0008\u001A\u000EïëõåìÀÏÜÝ¯¡»¿²\u008A", "Py!Ù&ÓB");
        private static readonly string Setting21Key = DecodeString("þçùÅÏÃÝÑ¥¨§õ\u008B\u0087\u0083\u0092\u008Cra}uI\\@XP 4'(\0\u000B\u001B\u0015\u0015íçöíÈÈÛÒÔ·", "\u008Fñbª§\u000F2");
        private static readonly string Setting22Key = DecodeString("", "");
        private static readonly string Setting23Key = DecodeString("", "");
        private static readonly string Setting24Key = DecodeString("", "ï>Ø±;îòª\u009EÃûcè\u000B");
        /// <summary>
        /// This is a mutable public static field, not a constant. SetDefaultValues reads it at call
        /// time, so a change affects only instances whose SetDefaultValues runs after the
        /// assignment.
        /// </summary>
        public static bool DefaultSetting04 = false;
    }
}
