/*
 * Stores one client's preferences and bookkeeping values as typed properties on top of the
 * inherited keyed store. Each property reads through the base's generic getter and writes through
 * its setter. Each uses a private static key string that Decode builds from literals when the type
 * initializes. The overridden setup method calls the base version, registers a default for every
 * key, migrates a legacy launcher flag and may copy an imported text in. A few properties add
 * logic: the remote-backup time is checked from outside and cached, one flag is gated and can
 * refuse to turn on, and enabled-setting names live in a lazily loaded list that is written back
 * whole on each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._xx_xxxx_xx_x_x____x___;
using _____x_.___x_x_x__x____;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____x_xxx__xxx___x_x_;
using CoreFx.System.Collections.Generic;
using CoreFx.System.Drawing;
using CoreFx.System.Text;
using Newtonsoft.Json;
using WelreLio.____xx_x_xxxxx_xxxxx___.____x_xxx__xxx___x_x_;
using WelreLio._xxxxxx___xxx____xx_x__x.setupver;
using __x___x_._____x_.xx_xx_;
using _xx_.x__x;
using _x_;
using Xwt;
using System.Numerics;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_x_x_xx____x_____xx;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    /// <summary>
    /// Every stored value lives in the base store under a key; this class itself holds only two
    /// cache fields, the enabled-settings list and the last verified remote-backup time.
    /// </summary>
    public class ___xxx____xxx____x__xx_ : _xx_xxxx_xx_x_x____x___
    {
        #region Properties
        
        /// <summary>
        /// Typical wrapper: the getter asks the base for the value under PrimaryTextKey typed as
        /// string, the setter hands the new value to the base under the same key, and the default
        /// "" comes from the setup method.
        /// </summary>
        public string __x__xx_x___x__x__x__x { get { return ____xxx__xx__x_x_xxxxx_x<string>(PrimaryTextKey); } set { _xx______x_x___xx__x_x__(PrimaryTextKey, value); } }   
        
        public string __xxx___x_x__xx_x_xxxx { get { return ____xxx__xx__x_x_xxxxx_x<string>(SecondaryTextKey); } set { _xx______x_x___xx__x_x__(SecondaryTextKey, value); } } 
        
        /// <summary>
        /// Cache of enabled-setting names, null until the first query loads it from
        /// EnabledSettingsKey; this class assigns it only while it is null, so store changes made
        /// elsewhere afterwards are not picked up here.
        /// </summary>
        private List<string> _enabledSettings;

        public string _x_x____x_xx___x___xx__x { get { return ____xxx__xx__x_x_xxxxx_x<string>(TrustedFingerprintsKey); } set { _xx______x_x___xx__x_x__(TrustedFingerprintsKey, value); } } 
        
        public string __xx_x___x__x_x_xx___x { get { return ____xxx__xx__x_x_xxxxx_x<string>(UntrustedFingerprintsKey); } set { _xx______x_x___xx__x_x__(UntrustedFingerprintsKey, value); } } 


        /// <summary>
        /// Reversible character scrambler used to build the storage keys. The seed comes from the
        /// first four characters of key, so key needs at least four characters and later ones have
        /// no effect. Each character of text is then XORed with a mask that depends on its
        /// position. Because XOR undoes itself, passing the output through Decode again with the
        /// same key gives the input back.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of four char codes is cast back to char, so it wraps modulo 65536; for
            // example codes 100, 50, 100 and 50 give seed 300.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7i) mod 255, always 0 to 254.
                // With seed 300, index 0 gets mask 45, index 1 gets 52 and index 2 gets 59. At
                // index 30 the sum 510 wraps to mask 0 and that character stays unchanged.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Default is RectangleF.Empty, registered in the setup method.
        /// </summary>
        public CoreFx.System.Drawing.RectangleF _x_x_xx_xxxx_xxx_xx____ { get { return ____xxx__xx__x_x_xxxxx_x<CoreFx.System.Drawing.RectangleF>(WindowBoundsKey); } set { _xx______x_x___xx__x_x__(WindowBoundsKey, value); } }

        /// <summary>
        /// Last day the backup service ran
        /// </summary>
        public DateTime ______x__xx_x_xx______xx { get { return ____xxx__xx__x_x_xxxxx_x<DateTime>(LastBackupDayKey); } set { _xx______x_x___xx__x_x__(LastBackupDayKey, value); } }

        /// <summary>
        /// Retry count for the daily backup service
        /// </summary>
        public int _xxx__xxx___x____xx_ { get { return ____xxx__xx__x_x_xxxxx_x<int>(BackupRetryCountKey); } set { _xx______x_x___xx__x_x__(BackupRetryCountKey, value); } }

        /// <summary>
        /// Computer Name of the last remote backup
        /// </summary>
        public string ___xx_xxx__x___xx_xx___x { get { return ____xxx__xx__x_x_xxxxx_x<string>(RemoteBackupComputerKey); } set { _xx______x_x___xx__x_x__(RemoteBackupComputerKey, value); } }

        /// <summary>
        /// Last time the remote backup service ran
        /// </summary>
        DateTime _lastVerifiedRemoteBackup = DateTime.MinValue;
        /// <summary>
        /// The getter returns the stored time only after an outside check accepts it together with
        /// the retry count, settings location and remote computer name. An accepted time is
        /// remembered in _lastVerifiedRemoteBackup, so reading the same value again skips the
        /// check. A rejected time reads as DateTime.MinValue instead of the stored value. Because
        /// the cache starts at MinValue, a stored MinValue returns at once without the check. The
        /// setter only writes the store and leaves the cache alone, so a new time is checked on its
        /// first read.
        /// </summary>
        public DateTime __x_x__xx_xx_x_xx__xxxx_ { get { DateTime storedValue = ____xxx__xx__x_x_xxxxx_x<DateTime>(LastRemoteBackupKey); if (storedValue == _lastVerifiedRemoteBackup) { return storedValue; } else if (___xx__x_x__x_______x._x___xxxx_x_xxxx_xx_x_._x__x_xxx_x__x_x_xx__xx_(storedValue, _xxx__xxx___x____xx_, _x___x_____x__x_x__xx__x, ___xx_xxx__x___xx_xx___x)) { _lastVerifiedRemoteBackup = storedValue; return storedValue; } else { return DateTime.MinValue; } } set { _xx______x_x___xx__x_x__(LastRemoteBackupKey, value); } }
        public DateTime ____xx_x_x_x___xxxx_x_xx { get { return ____xxx__xx__x_x_xxxxx_x<DateTime>(LastCheckTimeKey); } set { _xx______x_x___xx__x_x__(LastCheckTimeKey, value); } }

        /// <summary>
        /// This location is also one of the inputs to the remote-backup check above; its default is
        /// the enum's Default member.
        /// </summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx _x___x_____x__x_x__xx__x { get { return ____xxx__xx__x_x_xxxxx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx>(SettingsLocationKey); } set { _xx______x_x___xx__x_x__(SettingsLocationKey, value); } }

        public string __xx___xxx_xxx__xx_xxx__ { get { return ____xxx__xx__x_x_xxxxx_x<string>(InstalledVersionTextKey); } set { _xx______x_x___xx__x_x__(InstalledVersionTextKey, value); } }

        /// <summary>
        /// The four Version properties default to null, so callers must expect null until a version
        /// has been stored.
        /// </summary>
        public Version __x_x_x____x___x_xxxxx { get { return ____xxx__xx__x_x_xxxxx_x<Version>(FirstComponentVersionKey); } set { _xx______x_x___xx__x_x__(FirstComponentVersionKey, value); } }

        public Version _x__xxxxx__x___xxx____xx { get { return ____xxx__xx__x_x_xxxxx_x<Version>(SecondComponentVersionKey); } set { _xx______x_x___xx__x_x__(SecondComponentVersionKey, value); } }

        public Version __x____x_xxxx_____x__xx { get { return ____xxx__xx__x_x_xxxxx_x<Version>(ThirdComponentVersionKey); } set { _xx______x_x___xx__x_x__(ThirdComponentVersionKey, value); } }

        public Version _xxxxx_____x__x_x_xxxx_x { get { return ____xxx__xx__x_x_xxxxx_x<Version>(FourthComponentVersionKey); } set { _xx______x_x___xx__x_x__(FourthComponentVersionKey, value); } }

        public string _xxx___x_x__x___x____ { get { return ____xxx__xx__x_x_xxxxx_x<string>(LastStartupMessageKey); } set { _xx______x_x___xx__x_x__(LastStartupMessageKey, value); } }

        /// <summary>
        /// Kept in the store as a JSON string rather than as a set. Each get deserializes a new
        /// HashSet, so adding to the returned set stores nothing until the set is assigned back. A
        /// null deserialization result becomes an empty set. The setter writes "" for null and
        /// compact JSON otherwise.
        /// </summary>
        public HashSet<Guid> _xxxx___xxxx__x_x__x_x_ { get { HashSet<Guid> ids = JsonConvert.DeserializeObject<HashSet<Guid>>(____xxx__xx__x_x_xxxxx_x<string>(RecentBrainIdsKey)); return ids != null ? ids : new HashSet<Guid>(); } set { string json = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None); _xx______x_x___xx__x_x__(RecentBrainIdsKey, json); } }
        public string __x_xxx__x_xxx____x__xx_ { get { return ____xxx__xx__x_x_xxxxx_x<string>(SeenHistoryKey); } set { _xx______x_x___xx__x_x__(SeenHistoryKey, value); } }
        public string ___x____x_x___x___xxxxx { get { return ____xxx__xx__x_x_xxxxx_x<string>(ExtraHistoryKey); } set { _xx______x_x___xx__x_x__(ExtraHistoryKey, value); } }
        public string _____x_xxxx_____x___x_x_ { get { return ____xxx__xx__x_x_xxxxx_x<string>(ExtraListTextKey); } set { _xx______x_x___xx__x_x__(ExtraListTextKey, value); } }
        public string _x______xx_x__x_x_x_x_x { get { return ____xxx__xx__x_x_xxxxx_x<string>(ImportedTextKey); } set { _xx______x_x___xx__x_x__(ImportedTextKey, value); } }
        /// <summary>
        /// This list is registered with a null default, so the getter can return null instead of an
        /// empty list.
        /// </summary>
        public List<_xx_xx____xx_x_xx__x____> _xx_x_xx___x___x__x___xx { get { return ____xxx__xx__x_x_xxxxx_x<List<_xx_xx____xx_x_xx__x____>>(ItemListKey); } set { _xx______x_x___xx__x_x__(ItemListKey, value); } }

        public int _x_______x__x__xxx_xx { get { return ____xxx__xx__x_x_xxxxx_x<int>(CounterKey); } set { _xx______x_x___xx__x_x__(CounterKey, value); } }

        /// <summary>
        /// Its default is a list taken from a static member of another type.
        /// </summary>
        public List<WelreLio.____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____> __x_xx___xx___x_xx__xx_ { get { return ____xxx__xx__x_x_xxxxx_x<List<WelreLio.____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____>>(NodeListKey); } set { _xx______x_x___xx__x_x__(NodeListKey, value); } }

        /// <summary>
        /// Registered with default -1.
        /// </summary>
        public double ___x_x___xxx_xxx_x_x___x { get { return ____xxx__xx__x_x_xxxxx_x<double>(DragDistanceKey); } set { _xx______x_x___xx__x_x__(DragDistanceKey, value); } }

        /// <summary>
        /// Default comes from a static Guid on another type.
        /// </summary>
        public Guid _xxx__xxx____xxx_xxx__xx { get { return ____xxx__xx__x_x_xxxxx_x<Guid>(LastZoneIdKey); } set { _xx______x_x___xx__x_x__(LastZoneIdKey, value); } }

        public _x_xxx_x_x_xx_x_xx_x___ ___x__xx______x_xxx_ { get { return ____xxx__xx__x_x_xxxxx_x<_x_xxx_x_x_xx_x_xx_x___>(ModelSettingKey); } set { _xx______x_x___xx__x_x__(ModelSettingKey, value); } }

        /// <summary>
        /// Default scale is 1f.
        /// </summary>
        public float ___xx_xxxx______xx__xxx_ { get { return ____xxx__xx__x_x_xxxxx_x<float>(ScaleKey); } set { _xx______x_x___xx__x_x__(ScaleKey, value); } }
        public bool _x__x__xx___x__x_______x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleAKey); } set { _xx______x_x___xx__x_x__(ToggleAKey, value); } }
        public bool ___xxxxxxxxxx__x__x___ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleBKey); } set { _xx______x_x___xx__x_x__(ToggleBKey, value); } }
        public bool _______x____xx____x__ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(VerboseServiceLogKey); } set { _xx______x_x___xx__x_x__(VerboseServiceLogKey, value); } }
        public bool _x_x_xx___x_xxx___x_x_x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleCKey); } set { _xx______x_x___xx__x_x__(ToggleCKey, value); } }
        public bool _xxx_x_x__xx_xxxx__x____ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(UnseenNotificationsKey); } set { _xx______x_x___xx__x_x__(UnseenNotificationsKey, value); } }
        public bool __x__xx___xxx__xx_xx_xx { get { return ____xxx__xx__x_x_xxxxx_x<bool>(NotifyWhenVisibleKey); } set { _xx______x_x___xx__x_x__(NotifyWhenVisibleKey, value); } }
      
        public bool __x______xx_xx__xxxx_x_ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleDKey); } set { _xx______x_x___xx__x_x__(ToggleDKey, value); } }

        public bool _xxx_xx_x_x_x__xxx_x__ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(UseServiceKey); } set { _xx______x_x___xx__x_x__(UseServiceKey, value); } }

        public int __x____x____xx__xxx_x___ { get { return ____xxx__xx__x_x_xxxxx_x<int>(NumericOptionKey); } set { _xx______x_x___xx__x_x__(NumericOptionKey, value); } }

        public bool _xxxx_x_xxxx_xx { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ShowBackupProgressKey); } set { _xx______x_x___xx__x_x__(ShowBackupProgressKey, value); } }

        public bool _x__xx_x____x_____xx__x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleEKey); } set { _xx______x_x___xx__x_x__(ToggleEKey, value); } }

        public bool ______xx_x__x_x___x_ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleFKey); } set { _xx______x_x___xx__x_x__(ToggleFKey, value); } }

        public bool _____x_xxx___x_____x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleGKey); } set { _xx______x_x___xx__x_x__(ToggleGKey, value); } }

        public bool _x_xx_x_____xx____x_xxx { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleHKey); } set { _xx______x_x___xx__x_x__(ToggleHKey, value); } }

        /// <summary>
        /// Reads false whenever the ClientInfo flag is set, whatever was stored. The setter still
        /// stores the value, so it shows through again once that flag is clear. The stored default
        /// is true.
        /// </summary>
        public bool _xx_x__xxx_x_xx__x_xx_x { get { if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x) { return false; } return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleIKey); } set { _xx______x_x___xx__x_x__(ToggleIKey, value); } }

        public bool ________x_xx____x_xx___x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(TransparentTooltipsKey); } set { _xx______x_x___xx__x_x__(TransparentTooltipsKey, value); } }

        /// <summary>
        /// Default is Automatic, but the setup method overwrites it when it finds the legacy
        /// launcher flag.
        /// </summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_ ____x___xxxxxxx__xx_xx__ { get { return ____xxx__xx__x_x_xxxxx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_>(LauncherModeKey); } set { _xx______x_x___xx__x_x__(LauncherModeKey, value); } }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx_x__x_x_x_______ __xx_x_x__xx_xxxx_x____ { get { return ____xxx__xx__x_x_xxxxx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx_x__x_x_x_______>(PortModeKey); } set { _xx______x_x___xx__x_x__(PortModeKey, value); } }

        /// <summary>
        /// Gated flag stored under a key defined on the base type; it reads true only when both the
        /// stored value and an outside condition are true.
        /// </summary>
        public bool ____xxx_x__xxxx_x___
        {
            get { return ____xxx__xx__x_x_xxxxx_x<bool>(WelreLio.____xx_x_xxxxx_xxxxx___._xx_xxxx_xx_x_x____x___._xx_xx___xxx_xx_x__x_x) && ___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_; }
            set
            {
                // Compares with the effective value, not the stored one. While the outside
                // condition is false the getter reads false, so assigning false returns here and
                // the stored flag keeps its old value.
                if (value == ____xxx_x__xxxx_x___) { return; }
                // Turning the flag on while the outside condition is false is refused: a message
                // built from two localized texts is shown and nothing is stored.
                if (!___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_ && value)
                {
                    ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("kF^'\u000C4>*\u000C\u0003\u001DTÔøèäüÀÎæÖ\u0090µ¡", "\u009B\u0005@L"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("ÔëÅÂëÑÕ·£¾¶ñµ\u009D\u0091\u0097oiy}|MDZ\\\u000B'\0%1", ""), 0, false));
                    return;
                }
                // Reached only while the outside condition holds, since every other case has
                // returned above.
                _xx______x_x___xx__x_x__(WelreLio.____xx_x_xxxxx_xxxxx___._xx_xxxx_xx_x_x____x___._xx_xx___xxx_xx_x__x_x, value);
            }
        }

        /// <summary>
        /// Server Application compatible with this version of welrelio
        /// </summary>
        public WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_x_xxxx____xxxx_x __x____x_xx_x_xxx____x_ { get { return ____xxx__xx__x_x_xxxxx_x<WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_x_xxxx____xxxx_x>(ServerPlatformKey); } set { _xx______x_x___xx__x_x__(ServerPlatformKey, value); } }

        /// <summary>
        /// Allow connections from Non owner computers
        /// </summary>
        public bool _x_x___xxx___x_xxx__x__x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(AllowNonOwnerConnectionsKey); } set { _xx______x_x___xx__x_x__(AllowNonOwnerConnectionsKey, value); } }


        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool _x__xxx_xx_xxx_x_xxxxx__ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(MaximizedZoomSearchKey); } set { _xx______x_x___xx__x_x__(MaximizedZoomSearchKey, value); } }


        public bool ____xx_xxx_x___x__x__x__ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(PostInstallSetupKey); } set { _xx______x_x___xx__x_x__(PostInstallSetupKey, value); } }


        /// <summary>
        /// Defaults to true, unlike the post-install flag above, which defaults to false.
        /// </summary>
        public bool __xx__xxxx_xxx_xxxxx_x__ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(NewInstallerKey); } set { _xx______x_x___xx__x_x__(NewInstallerKey, value); } }

        /// <summary>
        /// Besides storing the value, the setter copies it onto a static member of another object
        /// so that object sees it at once. The setup method registers the default true without
        /// touching that member.
        /// </summary>
        public bool _xxx_x___xx____x___xx__ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(ToggleKKey); } set { _xx______x_x___xx__x_x__(ToggleKKey, value); ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xx__x_xxx___xxx____xx = value; } }

        public bool _xxxx_xx_xx__x__x___x__x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(OpenLinksInBrowserKey); } set { _xx______x_x___xx__x_x__(OpenLinksInBrowserKey, value); } }

        /// <summary>
        /// Skips the write when the value is unchanged, so assigning the current value makes no
        /// store call; the next two properties follow the same pattern.
        /// </summary>
        public bool __xx____xxxx_x__x____x_x { get { return ____xxx__xx__x_x_xxxxx_x<bool>(IgnoreLowAnglesKey); } set { if (__xx____xxxx_x__x____x_x == value) { return; } _xx______x_x___xx__x_x__(IgnoreLowAnglesKey, value); } }

        public bool ____xxx___xxxxx_______x_ { get { return ____xxx__xx__x_x_xxxxx_x<bool>(TimeMapRefreshKey); } set { if (____xxx___xxxxx_______x_ == value) { return; } _xx______x_x___xx__x_x__(TimeMapRefreshKey, value); } }

        public bool ____x__xx_xx__xx___xx { get { return ____xxx__xx__x_x_xxxxx_x<bool>(DurationCheckKey); } set { if (____x__xx_xx__xx___xx == value) { return; } _xx______x_x___xx__x_x__(DurationCheckKey, value); } }

        /// <summary>
        /// Enables or disables a setting
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="enabled"></param>
        public void _x_x________xxx__xxx___(string settingName, bool enabled)
        {
            // Enabling adds the name only if it is absent, so duplicates never appear; disabling
            // removes it only if present. The query in each condition also loads _enabledSettings.
            // With enabled false the && skips the first query, but the else-if then runs it, so
            // the list is non-null before Add or Remove. After each change the whole list is
            // written under EnabledSettingsKey.
            if (enabled && !_____x___xx_xx___xxxxx_x(settingName))
            {
                _enabledSettings.Add(settingName);
                _xx______x_x___xx__x_x__(EnabledSettingsKey, _enabledSettings);
            }
            else if (!enabled && _____x___xx_xx___xxxxx_x(settingName))
            {
                _enabledSettings.Remove(settingName);
                _xx______x_x___xx__x_x__(EnabledSettingsKey, _enabledSettings);
            }
        }
        /// <summary>
        /// Returns if a setting is enabled
        /// </summary>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public bool _____x___xx_xx___xxxxx_x(string settingName)
        {
            // The first call loads the list from the store and falls back to a new empty list when
            // the store returns null. The fallback is not written back until a setting changes.
            if (_enabledSettings == null) { _enabledSettings = ____xxx__xx__x_x_xxxxx_x<List<string>>(EnabledSettingsKey); if (_enabledSettings == null) { _enabledSettings = new List<string>(); } }
            return _enabledSettings.Contains(settingName);
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Passes the connection manager to the base; all defaults come from the setup override,
        /// not from here.
        /// </summary>
        public ___xxx____xxx____x__xx_(WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__.IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }
        #endregion

        #region  Methods
        /// <summary>
        /// Calls the base version first and then registers one default per key. Two registration
        /// methods are used: string, Version and List keys go through one, and value types such as
        /// bool, int, DateTime, Guid, float and enums go through the other.
        /// </summary>
        protected override void _x_x__xxxx_xx_xx__x__xx_()
        {
            base._x_x__xxxx_xx_xx__x__xx_();

            this._xx_x_x__x_xxx_xx_xxx___<string>         (PrimaryTextKey, "");
            this._xx_x_x__x_xxx_xx_xxx___<string>         (SecondaryTextKey, "");
            this._xx_x_x__x_xxx_xx_xxx___<string>        (TrustedFingerprintsKey, "");
            this._xx_x_x__x_xxx_xx_xxx___<string>        (UntrustedFingerprintsKey, "");
            this._xxxx__x_x_x___xx____xx<RectangleF>        (WindowBoundsKey, RectangleF.Empty); 
            this._xxxx__x_x_x___xx____xx<DateTime>        (LastBackupDayKey, DateTime.MinValue);
            this._xxxx__x_x_x___xx____xx<int>             (BackupRetryCountKey, 0);
            this._xxxx__x_x_x___xx____xx<DateTime>        (LastRemoteBackupKey, DateTime.MinValue);
            this._xxxx__x_x_x___xx____xx<DateTime>        (LastCheckTimeKey, DateTime.MinValue);
            this._xx_x_x__x_xxx_xx_xxx___<string>        (RemoteBackupComputerKey, ""); 
            this._xx_x_x__x_xxx_xx_xxx___<Version>        (FirstComponentVersionKey, null);
            this._xx_x_x__x_xxx_xx_xxx___<Version>        (SecondComponentVersionKey, null);
            this._xx_x_x__x_xxx_xx_xxx___<Version>        (ThirdComponentVersionKey, null); 
            this._xx_x_x__x_xxx_xx_xxx___<Version>        (FourthComponentVersionKey, null);
            // Default is the enum's Default member rendered as text, so this key holds a string,
            // not the enum.
            this._xx_x_x__x_xxx_xx_xxx___<string>        (LastStartupMessageKey, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx.Default.ToString());
            this._xx_x_x__x_xxx_xx_xxx___<string>        (RecentBrainIdsKey, ""); 
            
            //Seen History
            this._xx_x_x__x_xxx_xx_xxx___<string>        (SeenHistoryKey, null);
            // These history and list keys default to null, not empty, so their getters may return
            // null.
            this._xx_x_x__x_xxx_xx_xxx___<string>        (ExtraHistoryKey, null);
            this._xx_x_x__x_xxx_xx_xxx___<string>        (ImportedTextKey, null);
            this._xx_x_x__x_xxx_xx_xxx___<List<_xx_xx____xx_x_xx__x____>>  (ItemListKey, null);
            this._xx_x_x__x_xxx_xx_xxx___<string>        (ExtraListTextKey, null);

            this._xxxx__x_x_x___xx____xx<int>             (CounterKey, 0);

            // Default list comes from a static member of another type.
            this._xx_x_x__x_xxx_xx_xxx___<List<WelreLio.____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____>>  (NodeListKey, WelreLio.____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____._xx__xx______x____xx___);
            // A negative default, so a stored distance of zero or more can be told apart from the
            // unset default.
            this._xxxx__x_x_x___xx____xx<double>             (DragDistanceKey, -1);
            this._xxxx__x_x_x___xx____xx<bool>              (UseServiceKey, false);
            this._xxxx__x_x_x___xx____xx<Guid>              (LastZoneIdKey, WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____);
            this._xxxx__x_x_x___xx____xx<_x_xxx_x_x_xx_x_xx_x___>  (ModelSettingKey, _x_xxx_x_x_xx_x_xx_x___._x__x__xxxx_____x_x__x__);
            this._xxxx__x_x_x___xx____xx<float>            (ScaleKey, 1f);
            this._xxxx__x_x_x___xx____xx<bool>      (NotifyWhenVisibleKey, true);
            this._xxxx__x_x_x___xx____xx<bool>      (ToggleDKey, false);
            this._xxxx__x_x_x___xx____xx<int>       (NumericOptionKey, 0);
            this._xxxx__x_x_x___xx____xx<bool>      (ShowBackupProgressKey, false);
            this._xxxx__x_x_x___xx____xx<bool>      (ToggleEKey, true);
            this._xxxx__x_x_x___xx____xx<bool>      (ToggleFKey, false);
            this._xxxx__x_x_x___xx____xx<bool>      (ToggleAKey, false);
            this._xxxx__x_x_x___xx____xx<bool>      (ToggleBKey, false);
            this._xxxx__x_x_x___xx____xx<bool>      (ToggleCKey, false);
            this._xxxx__x_x_x___xx____xx<bool>         (UnseenNotificationsKey,   false);
            this._xxxx__x_x_x___xx____xx<bool>         (ToggleHKey, true);
            this._xxxx__x_x_x___xx____xx<bool>         (TransparentTooltipsKey,  false);
            this._xxxx__x_x_x___xx____xx<bool>(ToggleIKey,   true);
            this._xxxx__x_x_x___xx____xx<bool>         (ToggleGKey,    false);
            // The gated flag's stored default is true, so it reads true as soon as the outside
            // condition holds.
            this._xxxx__x_x_x___xx____xx<bool>         (WelreLio.____xx_x_xxxxx_xxxxx___._xx_xxxx_xx_x_x____x___._xx_xx___xxx_xx_x__x_x, true);
            this._xxxx__x_x_x___xx____xx<WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_x_xxxx____xxxx_x>      (ServerPlatformKey, default(WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_x_xxxx____xxxx_x));
            this._xxxx__x_x_x___xx____xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx>         (SettingsLocationKey, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx.Default);
            this._xx_x_x__x_xxx_xx_xxx___<string>      (InstalledVersionTextKey,        "");
            this._xxxx__x_x_x___xx____xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_>         (LauncherModeKey, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.Automatic);
            this._xxxx__x_x_x___xx____xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx_x__x_x_x_______>         (PortModeKey, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx_x__x_x_x_______.Default);

            this._xxxx__x_x_x___xx____xx<bool>(AllowNonOwnerConnectionsKey, false);

            // Default is a new empty list, although the query method still guards against a null
            // result.
            this._xx_x_x__x_xxx_xx_xxx___<List<string>>(EnabledSettingsKey, new List<string>()); 

            this._xxxx__x_x_x___xx____xx<bool>(MaximizedZoomSearchKey, true);
            this._xxxx__x_x_x___xx____xx<bool>(PostInstallSetupKey, false);
            this._xxxx__x_x_x___xx____xx<bool>(VerboseServiceLogKey, false);
            this._xxxx__x_x_x___xx____xx<bool>(NewInstallerKey, true);
            this._xxxx__x_x_x___xx____xx<bool>              (ToggleKKey, true);
            this._xxxx__x_x_x___xx____xx<bool>              (OpenLinksInBrowserKey, false);
            this._xxxx__x_x_x___xx____xx<bool>              (IgnoreLowAnglesKey, false);
            this._xxxx__x_x_x___xx____xx<bool>              (TimeMapRefreshKey, true);
            this._xxxx__x_x_x___xx____xx<bool>              (DurationCheckKey, false);

            // Migrates an old boolean flag: if it is present, true becomes Enabled and false
            // becomes Disabled, the old key is removed, and the mode is assigned through the
            // property. This runs after the launcher-mode default has been registered above, so
            // the migrated mode replaces Automatic.
            if(this._xx_x_______x__xx__xxx_<bool>(LegacyLauncherFlagKey, out bool legacyFlag))
            {
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_ launcherMode = legacyFlag ? WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.Enabled : WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.Disabled;
                this.__xx_x__x_xxx__xxxxxxxx_(LegacyLauncherFlagKey);
                ____x___xxxxxxx__xx_xx__ = launcherMode;
            }

            // When the static value on the other type is non-null, it is copied into the
            // imported-text property on every setup run, replacing what was stored; when it is
            // null, the stored value is kept.
            if(_x____xx_xx__xx_xxxx_x_x.__x_x_xxxxxx_x__x____ != null) { _x______xx_x__x_x_x_x_x = _x____xx_xx__xx_xxxx_x_x.__x_x_xxxxxx_x__x____; }
        }

        #endregion
        /// <summary>
        /// Each key is built by Decode while the type's static fields initialize, which completes
        /// before any property or the setup method first reads one, so the key texts exist only at
        /// run time.
        /// </summary>
        private static readonly string WindowBoundsKey = Decode("ûüÍÅÅÐ®£¡¢ò\u0081\u0085\u0084\u0096dt", "\r\u0011G1<õ?Ú\u0091xÕ\u0090 \"");
        private static readonly string PrimaryTextKey = Decode(">=\n\u0002]\u0019àüêñòÖÒ", "¿Ð¤\"\u0005ÊN×");
        private static readonly string SecondaryTextKey = Decode("", "!\u0004þû\u0093Î^Ð");
        private static readonly string TrustedFingerprintsKey = Decode("", "HÌüÓ\u0014%ñ");
        private static readonly string UntrustedFingerprintsKey = Decode("\u000C\u000F\u001C\u0014¯úêõøÊßÂØ´¯½", "");
        private static readonly string LastBackupDayKey = Decode("\u0099\u0083\u009Ec}u9rD_GY)-,=", "");
        private static readonly string FirstComponentVersionKey = Decode("VZUYK#c$>\u000C\r\u0019\u0019\u0019ðü÷ûÕÍÙÓÏ·¢½·", "pj2\u0016Ç_d\u001Dkõ");
        private static readonly string SecondComponentVersionKey = Decode("", "\rÂÕÜ¾Ô\u001Fð");
        private static readonly string ThirdComponentVersionKey = Decode("", "");
        private static readonly string FourthComponentVersionKey = Decode("\u008Dpcoay\rFPKK0(&(\u000B\u0006\u001E\u0002\u000EáíçÿÅÜÀ", "Ó²d\u000E]O");
        private static readonly string LastStartupMessageKey = Decode("[EX\">4v<\u000E\u000C\u001A\u0015çå", "\u009Bï\u00A0\u0002Û¨J_p");
        private static readonly string RecentBrainIdsKey = Decode("", "");
        private static readonly string ItemListKey = Decode("TL3&8;>\u0012\u0004\u001B\u0015¬úäöêÀ", "%an@ýDX\\Ï¼¨!\u0012oì");
        private static readonly string SeenHistoryKey = Decode("±§®\u0089\u0085\u0090\u009Bv`\u007Fy0@TCU3<?7)\u000C", "Z\"÷\\©");
        private static readonly string ExtraHistoryKey = Decode("", "ýnE\r¼c,");
        private static readonly string ImportedTextKey = Decode("\u009Asz}q|GY]T,g#<7\u000B", "");
        private static readonly string ExtraListTextKey = Decode("", "");
        private static readonly string NodeListKey = Decode("ÅÜ¢´«´®\u0080\u0082ß\u008Bef|vtFDVQQ#?18\r\u001B\u0014\u0004", "\u0089úmÀ\u0016Ww²");
        private static readonly string CounterKey = Decode(")\0\u000E\0\u001Fàúìþ³×ÎÓË£¯«»»\u008A\u0084\u0094\u0091nckm", "");
        private static readonly string DragDistanceKey = Decode("_[8':\"s\u0007\u0004\u001C\råéúæìÏÃÅÌÚ´", "");
        private static readonly string LastZoneIdKey = Decode("", "");
        private static readonly string ModelSettingKey = Decode("", "");
        private static readonly string ScaleKey = Decode("", "\u0093ó½e¸²WCE");
        private static readonly string ShowBackupProgressKey = Decode("", "");
        private static readonly string ToggleEKey = Decode("[@\\&\"<02\0\u000F\u0002V\u001CéãàþÌÝÀÅÛ³¥¶\u00AD\u0092\u008E\u0080\u0084\u008E`mayI", "");
        private static readonly string ToggleFKey = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒtotiRBX\\Y4977-\u0015\u0008\u0015\táá", "jÐwüô\"");
        private static readonly string ToggleAKey = Decode("", "ìÙ\u001Dñé_zQN");
        private static readonly string ToggleCKey = Decode("\u0007\u000CàêöèÄÆÌÓÎê¢¡º\u0092\u0082\u008F\u0081\u0099pc}lGOZQU\"&>?:\u001E\u001D\u0015\u0015æìô", "");
        private static readonly string UnseenNotificationsKey = Decode("", "Ù\u008D\u008AYí\u001B,y");
        private static readonly string ToggleGKey = Decode("àåûÃÉÁß¯«ª¥ó\u0085\u009F\u0086\u0098b`bssPOWM!.\"&+\u000B\u000F\u001F\u0017\u000FããýõÅ", "Ë´¼S/");
        private static readonly string UseServiceKey = Decode("èíÃËÑÉ§§³²\u00ADË\u008D\u0087\u008Ecjxz{KXZT''*.-\u0005\u0005\u0016\u001Cä", "ä`Yù±Ü\u009E");
        private static readonly string ToggleHKey = Decode("gl@JVH$&,3.J\u000E\u001F\u001BåãêðøÁØÞÏÌ£¿", "¥Lí7¦;Ú±A\u0083");
        private static readonly string NewInstallerKey = Decode("AJZ (&>\u000C\n\u0015\u0004PöäüíÀËÌÙÈª¿¡¶\u008E\u0085\u009C\u0094\u0095jx~pSS", "]6ÀÜ¥a*\u0012\u008F");
        private static readonly string TransparentTooltipsKey = Decode("", "");
        private static readonly string ToggleIKey = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u009Fokusz@HRN5),>0\u0001\u0005\u0006\tòâøüùÔ", "¼¹ÅjN");
        private static readonly string LauncherModeKey = Decode("", "P\u0002N\u0018");
        private static readonly string NotifyWhenVisibleKey = Decode("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ôqa\u007F`jL\\RN2<.$)\u0011\u001B", "\u000C\\~Æp");
        private static readonly string ToggleDKey = Decode("àåûÃÉÁß¯«ª¥ó\u0090\u009E\u0080\u0097nniayW\\SK.. 2", "");
        private static readonly string NumericOptionKey = Decode("ôù÷ÿÅÕËÛß¦¹ÿ¬¶\u0096\u0083\u0081\u0096aoc", "\u001F qÓæ\u0010");
        private static readonly string ToggleBKey = Decode("", "ubm¡é\u001E\u0015");
        private static readonly string ServerPlatformKey = Decode("", "\u000FD\"ô//6\u0094Èr");
        private static readonly string AllowNonOwnerConnectionsKey = Decode("v\u007Fq}G[UY] ?}/\u0012\r\u000C\u0003\u000EðäÿôÅÉÛÆ", "5J¾Çà V\u0096");
        /// <summary>
        /// Read and written only by the enabled-setting methods, and registered with an empty list
        /// as its default.
        /// </summary>
        private static readonly string EnabledSettingsKey = Decode("HM#+1)\u0007\u0007\u0013\u0012\r«äúþÅÍÁÕÒ©¦³·\u0084\u0094", "CçDÈ");
        private static readonly string MaximizedZoomSearchKey = Decode("iRBHPN&$2=,H\u000C\u0001\u000FíüàóÿÑÉÐÒ¤«¤", "");
        private static readonly string PostInstallSetupKey = Decode("", "");
        private static readonly string VerboseServiceLogKey = Decode("\u0089smisoAEQ\\3i::)\0\u0002\u0014\u000B\u001EõàûîÑÌÕÁÛ«¸\u00A0", "");
        private static readonly string ToggleKKey = Decode("", "\u000BÇVÂ1");
        private static readonly string PortModeKey = Decode("", "=<&¿Ée¤");
        private static readonly string OpenLinksInBrowserKey = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u001AìÿòøÍÍÇ×Ï\u00A0¼³«\u0085\u0095\u008B\u009B\u0098ay{wG", "");
        private static readonly string IgnoreLowAnglesKey = Decode("\u008Bqow}mCCW^1g4>-\u0004\u000E\u001F\u001FõçëùñÍØÆ", "");
        private static readonly string TimeMapRefreshKey = Decode("M6.4<\u0012\u0002\0\u0016\u0019ð¤âáñÅÂÚÚ²¹¼¾½\u0084\u0098\u009A\u0095llh~j", "");
        private static readonly string DurationCheckKey = Decode("àåûÃÉÁß¯«ª¥ó\u008D\u008C\u009C\u0096smhd|TC[Z33+&(", "");
        /// <summary>
        /// Read only by the migration in the setup method, which removes this entry after reading
        /// it.
        /// </summary>
        private static readonly string LegacyLauncherFlagKey = Decode("mVNT\\2\" 69\u0010D\u001C\u0017\tãëý÷ÇÚßÙÚ«¨", "Ë»o&Åê\u0016>S");
        private static readonly string BackupRetryCountKey = Decode("", "B¾íâ±ð\u0094U%xð\u0089]M");
        /// <summary>
        /// Key whose value the remote-backup getter checks before returning it.
        /// </summary>
        private static readonly string LastRemoteBackupKey = Decode("gl@JVH$&,3.J\u000E\n\ròæý", "yvLÚð£î\u0007");
        private static readonly string RemoteBackupComputerKey = Decode("", "");
        /// <summary>
        /// Key for the location value that is also passed to the remote-backup check.
        /// </summary>
        private static readonly string SettingsLocationKey = Decode("enFLTJZ(.1(L\u001D\t\u0007\u001B", "ä\u0091\u000C\u0092¹");
        private static readonly string InstalledVersionTextKey = Decode("", "éµÌ\u000C\u0012¦");
        private static readonly string LastCheckTimeKey = Decode("\u0081\u008AeakgyMITK\u0011/#'/", "¼L\u0014Ô;3\u0016D");
    }
}
