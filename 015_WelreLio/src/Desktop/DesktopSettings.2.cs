/*
 * Exposes typed application settings as properties over the key-value store inherited from
 * SettingsStore, each reading and writing its own key through GetValue and SetValue.
 * InitializeSettings registers every key with its default, moves an older boolean auto-correct
 * value into the AutoCorrectMode enum, and applies a server URL given at startup. The key names
 * are static strings built by Decode when the type is initialized, so they exist before any
 * instance is constructed. Most properties pass values straight through. A few add rules: a cached
 * licensing check on the expiration date, JSON storage for a set of IDs, gating on cloud-sync and
 * graphics availability, and a lazily loaded flag list shared by SetFlag and HasFlag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.Settings;

namespace WelreLio.Desktop
{
    public class DesktopSettings : SettingsStore
    {
        /// <summary>
        /// In-memory copy of the persisted flag list. It stays null until the first HasFlag call
        /// loads it, and SetFlag then edits this same list and writes it back whole.
        /// </summary>
        private List<string> _flags;

        public string UserName
        {
            get => GetValue<string>(UserNameKey);
            set => SetValue(UserNameKey, value);
        }

        public string UserEmail
        {
            get => GetValue<string>(UserEmailKey);
            set => SetValue(UserEmailKey, value);
        }

        public string AccountId
        {
            get => GetValue<string>(AccountIdKey);
            set => SetValue(AccountIdKey, value);
        }

        public string AuthToken
        {
            get => GetValue<string>(AuthTokenKey);
            set => SetValue(AuthTokenKey, value);
        }

        /// <summary>
        /// The default is Color.Empty, set in InitializeSettings.
        /// </summary>
        public CoreFx.System.Drawing.Color AccentColor
        {
            get => GetValue<CoreFx.System.Drawing.Color>(AccentColorKey);
            set => SetValue(AccentColorKey, value);
        }

        public DateTime LastUpdateCheck
        {
            get => GetValue<DateTime>(LastUpdateCheckKey);
            set => SetValue(LastUpdateCheckKey, value);
        }

        public int LicenseCount
        {
            get => GetValue<int>(LicenseCountKey);
            set => SetValue(LicenseCountKey, value);
        }

        public string LicenseKey
        {
            get => GetValue<string>(LicenseKeyKey);
            set => SetValue(LicenseKeyKey, value);
        }

        /// <summary>
        /// The getter returns the stored date only if the licensing service accepts it for the
        /// current count, type and key; otherwise it returns DateTime.MinValue, so callers cannot
        /// tell an invalid date from an unset one.
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                var value = GetValue<DateTime>(ExpirationDateKey);
                // A date already accepted once is returned without asking the licensing service
                // again. Because the cache starts at DateTime.MinValue, the stored default
                // MinValue also returns here without validation.
                if (value == _validatedExpirationDate)
                {
                    return value;
                }

                // Example: the stored value changes from the cached date to a new one, so it fails
                // the equality test and is checked here. On success it becomes the new cached
                // value; on failure the cache keeps the older date, and MinValue is returned.
                if (App.Licensing.IsExpirationValid(value, LicenseCount, LicenseType, LicenseKey))
                {
                    _validatedExpirationDate = value;
                    return value;
                }
                return DateTime.MinValue;
            }
            // Writing does not touch the cache. A new date differs from the cached one, so it is
            // validated on the next read.
            set => SetValue(ExpirationDateKey, value);
        }

        public DateTime LastSyncDate
        {
            get => GetValue<DateTime>(LastSyncDateKey);
            set => SetValue(LastSyncDateKey, value);
        }

        public LicenseType LicenseType
        {
            get => GetValue<LicenseType>(LicenseTypeKey);
            set => SetValue(LicenseTypeKey, value);
        }

        public string LicenseOwner
        {
            get => GetValue<string>(LicenseOwnerKey);
            set => SetValue(LicenseOwnerKey, value);
        }

        /// <summary>
        /// Builds a string by XOR-ing each character with a mask that depends on its position. The
        /// seed is the sum of key[0] through key[3] cast to char, so only those four characters of
        /// the key affect the result. Position i uses (seed + 7·i) % 255. For a seed of 400,
        /// position 0 uses 145 and position 1 uses 407 % 255 = 152. The mask never exceeds 254, so
        /// only the low eight bits of each character change.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }

        public Version LastRunVersion
        {
            get => GetValue<Version>(LastRunVersionKey);
            set => SetValue(LastRunVersionKey, value);
        }

        public Version LastNotifiedVersion
        {
            get => GetValue<Version>(LastNotifiedVersionKey);
            set => SetValue(LastNotifiedVersionKey, value);
        }

        public Version SkippedVersion
        {
            get => GetValue<Version>(SkippedVersionKey);
            set => SetValue(SkippedVersionKey, value);
        }

        public Version LatestVersion
        {
            get => GetValue<Version>(LatestVersionKey);
            set => SetValue(LatestVersionKey, value);
        }

        public string DefaultViewMode
        {
            get => GetValue<string>(DefaultViewModeKey);
            set => SetValue(DefaultViewModeKey, value);
        }

        /// <summary>
        /// The set is stored as one JSON string, not as a typed value. Each read deserializes a new
        /// set, so changes to the returned set are only kept if the set is assigned back through
        /// the setter.
        /// </summary>
        public HashSet<Guid> HiddenBrainIds
        {
            get
            {
                // InitializeSettings gives this key a string default, so the stored value is
                // always read as text here.
                var ids = JsonConvert.DeserializeObject<HashSet<Guid>>(GetValue<string>(HiddenBrainIdsKey));
                // When deserialization yields null, an empty set is returned instead, so callers
                // never receive null.
                if (ids != null)
                {
                    return ids;
                }
                return new HashSet<Guid>();
            }
            set
            {
                // Assigning null stores an empty string, which reads back as an empty set through
                // the null check in the getter.
                var json = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);
                SetValue(HiddenBrainIdsKey, json);
            }
        }

        public string LastBrainPath
        {
            get => GetValue<string>(LastBrainPathKey);
            set => SetValue(LastBrainPathKey, value);
        }

        public string ProxyAddress
        {
            get => GetValue<string>(ProxyAddressKey);
            set => SetValue(ProxyAddressKey, value);
        }

        public string DownloadFolder
        {
            get => GetValue<string>(DownloadFolderKey);
            set => SetValue(DownloadFolderKey, value);
        }

        public string ServerUrl
        {
            get => GetValue<string>(ServerUrlKey);
            set => SetValue(ServerUrlKey, value);
        }

        /// <summary>
        /// Defaults to null in InitializeSettings, so callers must handle a missing list.
        /// </summary>
        public List<RecentBrain> RecentBrains
        {
            get => GetValue<List<RecentBrain>>(RecentBrainsKey);
            set => SetValue(RecentBrainsKey, value);
        }

        public int LaunchCount
        {
            get => GetValue<int>(LaunchCountKey);
            set => SetValue(LaunchCountKey, value);
        }

        /// <summary>
        /// Defaults to SearchColumn.DefaultColumns as registered in InitializeSettings.
        /// </summary>
        public List<SearchColumn> SearchColumns
        {
            get => GetValue<List<SearchColumn>>(SearchColumnsKey);
            set => SetValue(SearchColumnsKey, value);
        }

        /// <summary>
        /// Defaults to -1 in InitializeSettings.
        /// </summary>
        public double SplitterPosition
        {
            get => GetValue<double>(SplitterPositionKey);
            set => SetValue(SplitterPositionKey, value);
        }

        public Guid ThemeId
        {
            get => GetValue<Guid>(ThemeIdKey);
            set => SetValue(ThemeIdKey, value);
        }

        public DisplayMode DisplayMode
        {
            get => GetValue<DisplayMode>(DisplayModeKey);
            set => SetValue(DisplayModeKey, value);
        }

        public float ZoomFactor
        {
            get => GetValue<float>(ZoomFactorKey);
            set => SetValue(ZoomFactorKey, value);
        }

        public bool ShowHiddenThoughts
        {
            get => GetValue<bool>(ShowHiddenThoughtsKey);
            set => SetValue(ShowHiddenThoughtsKey, value);
        }

        public bool ShowDebugInfo
        {
            get => GetValue<bool>(ShowDebugInfoKey);
            set => SetValue(ShowDebugInfoKey, value);
        }

        public bool UseCompactMode
        {
            get => GetValue<bool>(UseCompactModeKey);
            set => SetValue(UseCompactModeKey, value);
        }

        public bool AutoSyncOnStartup
        {
            get => GetValue<bool>(AutoSyncOnStartupKey);
            set => SetValue(AutoSyncOnStartupKey, value);
        }

        public bool SyncOnExit
        {
            get => GetValue<bool>(SyncOnExitKey);
            set => SetValue(SyncOnExitKey, value);
        }

        public bool CheckForUpdates
        {
            get => GetValue<bool>(CheckForUpdatesKey);
            set => SetValue(CheckForUpdatesKey, value);
        }

        public bool IncludeBetaUpdates
        {
            get => GetValue<bool>(IncludeBetaUpdatesKey);
            set => SetValue(IncludeBetaUpdatesKey, value);
        }

        public bool SpellCheckEnabled
        {
            get => GetValue<bool>(SpellCheckEnabledKey);
            set => SetValue(SpellCheckEnabledKey, value);
        }

        public int StartupPanelIndex
        {
            get => GetValue<int>(StartupPanelIndexKey);
            set => SetValue(StartupPanelIndexKey, value);
        }

        public bool OpenLastBrainOnStartup
        {
            get => GetValue<bool>(OpenLastBrainOnStartupKey);
            set => SetValue(OpenLastBrainOnStartupKey, value);
        }

        public bool ShowTooltips
        {
            get => GetValue<bool>(ShowTooltipsKey);
            set => SetValue(ShowTooltipsKey, value);
        }

        public bool ShowToolbarLabels
        {
            get => GetValue<bool>(ShowToolbarLabelsKey);
            set => SetValue(ShowToolbarLabelsKey, value);
        }

        public bool ConfirmDeletes
        {
            get => GetValue<bool>(ConfirmDeletesKey);
            set => SetValue(ConfirmDeletesKey, value);
        }

        public bool AnimationsEnabled
        {
            get => GetValue<bool>(AnimationsEnabledKey);
            set => SetValue(AnimationsEnabledKey, value);
        }

        /// <summary>
        /// The getter reports false whenever GraphicsSupport.IsSoftwareOnly is set, whatever was
        /// stored. The setter still stores the choice, and it takes effect once that condition no
        /// longer holds.
        /// </summary>
        public bool HardwareAccelerationEnabled
        {
            get
            {
                if (GraphicsSupport.IsSoftwareOnly)
                {
                    return false;
                }
                return GetValue<bool>(HardwareAccelerationKey);
            }
            set => SetValue(HardwareAccelerationKey, value);
        }

        public bool ShowStatusBar
        {
            get => GetValue<bool>(ShowStatusBarKey);
            set => SetValue(ShowStatusBarKey, value);
        }

        public AutoCorrectMode AutoCorrectMode
        {
            get => GetValue<AutoCorrectMode>(AutoCorrectModeKey);
            set => SetValue(AutoCorrectModeKey, value);
        }

        public LinkOpenMode LinkOpenMode
        {
            get => GetValue<LinkOpenMode>(LinkOpenModeKey);
            set => SetValue(LinkOpenModeKey, value);
        }

        /// <summary>
        /// The effective value is the stored flag AND App.IsCloudSyncAvailable, so it reads false
        /// whenever sync is unavailable, even though the stored default is true.
        /// </summary>
        public bool CloudSyncEnabled
        {
            get => GetValue<bool>(SettingsStore.CloudSyncEnabledKey) && App.IsCloudSyncAvailable;
            set
            {
                // The comparison uses the effective value from the getter. While sync is
                // unavailable, the getter is false, so assigning false returns here and the stored
                // flag is left as it was.
                if (value == CloudSyncEnabled)
                {
                    return;
                }
                // Both operands are bool, so & gives the same result as && here. Turning sync on
                // while it is unavailable shows an informational message through
                // App.MessageService, with title and text looked up through Localization.GetText.
                // It returns without storing, so the request is dropped rather than saved for
                // later.
                if (!App.IsCloudSyncAvailable & value)
                {
                    App.MessageService.ShowInfo(Localization.GetText(Decode("", "¿zåÌG\u008Dçèp:r\u0019¬N"), 0, false), Localization.GetText(Decode("", "»P!}ñ0×Åë£\u0008A"), 0, false));
                    return;
                }
                SetValue(SettingsStore.CloudSyncEnabledKey, value);
            }
        }

        public SyncConflictResolution SyncConflictMode
        {
            get => GetValue<SyncConflictResolution>(SyncConflictModeKey);
            set => SetValue(SyncConflictModeKey, value);
        }

        public bool ShowWelcomeOnStartup
        {
            get => GetValue<bool>(ShowWelcomeOnStartupKey);
            set => SetValue(ShowWelcomeOnStartupKey, value);
        }

        public bool ShowNotifications
        {
            get => GetValue<bool>(ShowNotificationsKey);
            set => SetValue(ShowNotificationsKey, value);
        }

        public bool UseSystemProxy
        {
            get => GetValue<bool>(UseSystemProxyKey);
            set => SetValue(UseSystemProxyKey, value);
        }

        public bool SendUsageStatistics
        {
            get => GetValue<bool>(SendUsageStatisticsKey);
            set => SetValue(SendUsageStatisticsKey, value);
        }

        /// <summary>
        /// Only the setter pushes the value to App.ErrorReporter.IsEnabled. Reading the property,
        /// or loading stored settings, does not update the reporter.
        /// </summary>
        public bool ErrorReportingEnabled
        {
            get => GetValue<bool>(ErrorReportingKey);
            set
            {
                // The value is stored first and then passed to the reporter. If the reporter
                // assignment throws, the stored value has already changed.
                SetValue(ErrorReportingKey, value);
                App.ErrorReporter.IsEnabled = value;
            }
        }

        public bool ShowGridLines
        {
            get => GetValue<bool>(ShowGridLinesKey);
            set => SetValue(ShowGridLinesKey, value);
        }

        public bool KeepWindowOnTop
        {
            get => GetValue<bool>(KeepWindowOnTopKey);
            set
            {
                // Comparing with the current value first means SetValue is called only for a real
                // change. The same guard is used by RestoreWindowPosition and StartMinimized
                // below.
                if (KeepWindowOnTop == value)
                {
                    return;
                }
                SetValue(KeepWindowOnTopKey, value);
            }
        }

        public bool RestoreWindowPosition
        {
            get => GetValue<bool>(RestoreWindowPositionKey);
            set
            {
                if (RestoreWindowPosition == value)
                {
                    return;
                }
                SetValue(RestoreWindowPositionKey, value);
            }
        }

        public bool StartMinimized
        {
            get => GetValue<bool>(StartMinimizedKey);
            set
            {
                if (StartMinimized == value)
                {
                    return;
                }
                SetValue(StartMinimizedKey, value);
            }
        }

        /// <summary>
        /// Adds or removes a named flag and persists the whole list under FlagsKey. Adding a flag
        /// that is already present, or removing one that is absent, changes nothing and writes
        /// nothing.
        /// </summary>
        public void SetFlag(string name, bool enabled)
        {
            // HasFlag runs before _flags is touched on both paths. In this branch, && evaluates it
            // once enabled is true, which loads the list if it was still null.
            if (enabled && !HasFlag(name))
            {
                _flags.Add(name);
                SetValue(FlagsKey, _flags);
                return;
            }

            // On the remove path the first condition stops at enabled, so this call to HasFlag is
            // the one that ensures the list is loaded before Remove.
            if (!enabled && HasFlag(name))
            {
                // Only one copy can exist, because Add is guarded by HasFlag, so List.Remove
                // clears the flag completely.
                _flags.Remove(name);
                SetValue(FlagsKey, _flags);
            }
        }

        /// <summary>
        /// Loads the flag list from the store on first use and keeps it in _flags for later calls.
        /// If nothing is stored, it starts an empty list that is only saved once SetFlag changes
        /// it. Matching uses the default string comparison, which is ordinal and case-sensitive.
        /// </summary>
        public bool HasFlag(string name)
        {
            if (_flags == null)
            {
                _flags = GetValue<List<string>>(FlagsKey);
                if (_flags == null)
                {
                    _flags = new List<string>();
                }
            }
            return _flags.Contains(name);
        }

        /// <summary>
        /// Holds the last expiration date accepted by App.Licensing. Until then it is
        /// DateTime.MinValue, which matches the registered default for that key.
        /// </summary>
        private DateTime _validatedExpirationDate = DateTime.MinValue;

        /// <summary>
        /// All storage is delegated to the base class through the connection manager; this class
        /// adds no construction state.
        /// </summary>
        public DesktopSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Registers each key with a type and default, calling the base first so the inherited
        /// settings exist before these are added. In the shown calls, DefineValueSetting is used
        /// for value types and DefineSetting for strings, Version, and lists.
        /// </summary>
        protected override void InitializeSettings()
        {
            base.InitializeSettings();
            DefineSetting<string>(UserNameKey, "");
            DefineSetting<string>(UserEmailKey, "");
            DefineSetting<string>(AccountIdKey, "");
            DefineSetting<string>(AuthTokenKey, "");
            DefineValueSetting<CoreFx.System.Drawing.Color>(AccentColorKey, CoreFx.System.Drawing.Color.Empty);
            DefineValueSetting<DateTime>(LastUpdateCheckKey, DateTime.MinValue);
            DefineValueSetting<int>(LicenseCountKey, 0);
            DefineValueSetting<DateTime>(ExpirationDateKey, DateTime.MinValue);
            DefineValueSetting<DateTime>(LastSyncDateKey, DateTime.MinValue);
            DefineSetting<string>(LicenseKeyKey, "");
            DefineSetting<Version>(LastRunVersionKey, null);
            DefineSetting<Version>(LastNotifiedVersionKey, null);
            DefineSetting<Version>(SkippedVersionKey, null);
            DefineSetting<Version>(LatestVersionKey, null);
            // The default view mode is kept as the enum's name string, ViewMode.Normal.ToString(),
            // because the property itself is a string.
            DefineSetting<string>(DefaultViewModeKey, ViewMode.Normal.ToString());
            // The empty string here is what HiddenBrainIds reads back as an empty set.
            DefineSetting<string>(HiddenBrainIdsKey, "");
            DefineSetting<string>(LastBrainPathKey, null);
            DefineSetting<string>(ProxyAddressKey, null);
            DefineSetting<string>(ServerUrlKey, null);
            DefineSetting<List<RecentBrain>>(RecentBrainsKey, null);
            DefineSetting<string>(DownloadFolderKey, null);
            DefineValueSetting<int>(LaunchCountKey, 0);
            DefineSetting<List<SearchColumn>>(SearchColumnsKey, SearchColumn.DefaultColumns);
            DefineValueSetting<double>(SplitterPositionKey, -1d);
            DefineValueSetting<bool>(SpellCheckEnabledKey, false);
            DefineValueSetting<Guid>(ThemeIdKey, Themes.BuiltIn.DefaultThemeId);
            DefineValueSetting<DisplayMode>(DisplayModeKey, DisplayMode.Default);
            DefineValueSetting<float>(ZoomFactorKey, 1f);
            DefineValueSetting<bool>(CheckForUpdatesKey, true);
            DefineValueSetting<bool>(IncludeBetaUpdatesKey, false);
            DefineValueSetting<int>(StartupPanelIndexKey, 0);
            DefineValueSetting<bool>(OpenLastBrainOnStartupKey, false);
            DefineValueSetting<bool>(ShowTooltipsKey, true);
            DefineValueSetting<bool>(ShowToolbarLabelsKey, false);
            DefineValueSetting<bool>(ShowHiddenThoughtsKey, false);
            DefineValueSetting<bool>(ShowDebugInfoKey, false);
            DefineValueSetting<bool>(AutoSyncOnStartupKey, false);
            DefineValueSetting<bool>(SyncOnExitKey, false);
            DefineValueSetting<bool>(AnimationsEnabledKey, true);
            DefineValueSetting<bool>(ShowStatusBarKey, false);
            DefineValueSetting<bool>(HardwareAccelerationKey, true);
            DefineValueSetting<bool>(ConfirmDeletesKey, false);
            // Defaults to true, but CloudSyncEnabled still reads false unless
            // App.IsCloudSyncAvailable is also true.
            DefineValueSetting<bool>(SettingsStore.CloudSyncEnabledKey, true);
            DefineValueSetting<SyncConflictResolution>(SyncConflictModeKey, SyncConflictResolution.Ask);
            DefineValueSetting<LicenseType>(LicenseTypeKey, LicenseType.Standard);
            DefineSetting<string>(LicenseOwnerKey, "");
            DefineValueSetting<AutoCorrectMode>(AutoCorrectModeKey, AutoCorrectMode.Auto);
            DefineValueSetting<LinkOpenMode>(LinkOpenModeKey, LinkOpenMode.Internal);
            DefineValueSetting<bool>(ShowWelcomeOnStartupKey, false);
            // A new list object is passed as the default. HasFlag may return it, and SetFlag may
            // then add to it.
            DefineSetting<List<string>>(FlagsKey, new List<string>());
            DefineValueSetting<bool>(ShowNotificationsKey, true);
            DefineValueSetting<bool>(UseSystemProxyKey, false);
            DefineValueSetting<bool>(UseCompactModeKey, false);
            DefineValueSetting<bool>(SendUsageStatisticsKey, true);
            DefineValueSetting<bool>(ErrorReportingKey, true);
            DefineValueSetting<bool>(ShowGridLinesKey, false);
            DefineValueSetting<bool>(KeepWindowOnTopKey, false);
            DefineValueSetting<bool>(RestoreWindowPositionKey, true);
            DefineValueSetting<bool>(StartMinimizedKey, false);

            // One-time migration: if the older boolean key is still stored, true becomes
            // AutoCorrectMode.Always and false becomes AutoCorrectMode.Off. The old key is then
            // removed, so later starts skip this block, and the migrated mode replaces the Auto
            // default defined above.
            if (TryGetValue<bool>(LegacyAutoCorrectKey, out var legacyAutoCorrect))
            {
                var mode = legacyAutoCorrect ? AutoCorrectMode.Always : AutoCorrectMode.Off;
                RemoveValue(LegacyAutoCorrectKey);
                // This runs after the AutoCorrectModeKey definition above, so the property setter
                // writes to a key that is already registered.
                AutoCorrectMode = mode;
            }

            // A server URL supplied in StartupOptions overwrites the stored ServerUrl on every
            // initialization. When it is null, the stored value is kept.
            if (StartupOptions.ServerUrl != null)
            {
                ServerUrl = StartupOptions.ServerUrl;
            }
        }

        /// <summary>
        /// Each key name below is produced by Decode when the type is initialized and does not
        /// change afterwards. Only the resulting strings are passed to GetValue, SetValue and the
        /// Define calls, so changing either argument of a Decode call changes the storage key and
        /// leaves older stored values unread.
        /// </summary>
        private static readonly string AccentColorKey = Decode("\u0096bc\u007FovHI[Ll+?\"0\u0001\u001F", "\u0017ôúô\u001CT");

        private static readonly string UserNameKey = Decode("\u009F\u009Ejb=y@\\JQR62", "");

        private static readonly string UserEmailKey = Decode("®\u00ADº²Í\u008C\u0098\u0096djkatLN", "ÎÕÑQ¦\u001B+¡éòp\u0085ü}");

        private static readonly string AccountIdKey = Decode("", "ý\u009Dþ\u0098H¿¦=tÐàñà\u0092ý");

        private static readonly string AuthTokenKey = Decode("", "ëøô+k\u0001Ã5\u0099¾");

        private static readonly string LastUpdateCheckKey = Decode("\u000Eòíñãû\u008BÀÒÉµ«§³¾\u008F", "ÃÅé\u0008ö");

        private static readonly string LastRunVersionKey = Decode("", "");

        private static readonly string LastNotifiedVersionKey = Decode("CM *&<N\u000E\t\u001B\u0013ñïçýíÕÄÛÕ", "");

        private static readonly string SkippedVersionKey = Decode("", "ø(|¶ë\u0005ÒÕ0\rÁ¾");

        private static readonly string LatestVersionKey = Decode("", "");

        private static readonly string DefaultViewModeKey = Decode("Ï±¬®¢¸Ê\u0088\u009A\u0098ofjz", "éN\u008DôuaÞ÷ìÖØ¡\u000B^é");

        private static readonly string HiddenBrainIdsKey = Decode("", ":Ò@jveÞW");

        private static readonly string RecentBrainsKey = Decode("\u0099pwb|\u007FB^XWQh> :\u0016\u000C", "");

        private static readonly string LastBrainPathKey = Decode("êâéÌÎÍÔÈª¥¿öº\u009E\u009D\u009B\u0089wzplw", "\u0086rT>@");

        private static readonly string ProxyAddressKey = Decode("", "\u0099£2Øº\t");

        private static readonly string ServerUrlKey = Decode("", "\u0012sçP");

        private static readonly string DownloadFolderKey = Decode("Í\u00A0¤£¦¼\u0094\u008E\u0080×mi|bnAGWZ4\"*33\u000F\u000E\u0014\n", "\u009B;¥>b{ç©6[Á");

        private static readonly string SearchColumnsKey = Decode("", "ý\n\u0083æpñy¯h=");

        private static readonly string LaunchCountKey = Decode("", "¥\u0006\u0019 *èp");

        private static readonly string SplitterPositionKey = Decode("mivyhP\u0005QV.3+;(\u0010\u001A\u001D\u0011\u000Bòèæ", "$¬õ:@\u0001¾¿ª");

        private static readonly string ThemeIdKey = Decode("¤¼£¶\u0088\u008B\u008E\u0082\u0094jb=v@[[CN!9;=", "");

        private static readonly string DisplayModeKey = Decode("", "");

        private static readonly string ZoomFactorKey = Decode("\täáøüùÔÏÃ\u0096Å©¢¹", "V¶³¸áB");

        private static readonly string OpenLastBrainOnStartupKey = Decode("\nóíéóïÁÅÑÜ³é»¥¸\u0082\u009E\u0094\u009BoizprWE_PP0(&", "ªqrë]\u0002!\u0003<è");

        private static readonly string ShowTooltipsKey = Decode("CH$.*$8\n\u0008\u0017\n®äáûèÆÄÅÈÍ£»½¾\u0095\u009A\u0096\u0098\u008CuhuiAA", "");

        private static readonly string ShowToolbarLabelsKey = Decode("\nóíéóïÁÅÑÜ³é¾±º\u0093\u0098\u0094\u008EibyfzLXB]^4.<", "");

        private static readonly string ShowHiddenThoughtsKey = Decode("^GY%/#=1\u0005\u0008\u0007UñâùçÿÐØÛß¯¼¦µ¼\u0090\u0082\u009D\u0097rk}sxJ", "]ódxÛ");

        private static readonly string AutoSyncOnStartupKey = Decode("(-\u0003\u000B\u0011\tççóòí\u008BÅÀÙ³\u00AD®¢¸\u0090\u0083\u009D\u008Cf`{rtEG]^%?>42\u0007\u000F\u0015", "U\u009Aõr\u0082y¡");

        private static readonly string SyncOnExitKey = Decode("üáÿÇÍÝÓÓ§®¡÷\u0089\u0094\u009A\u009D\u0093qlzmPUAEY1>8=,\u0002\u0004\u0015\u0017íîõïîÄÂ×ß¥", "Uz¯\r\u0001.");

        private static readonly string ConfirmDeletesKey = Decode("", "");

        private static readonly string SpellCheckEnabledKey = Decode("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-kel~EEY^,=998\n\t\u000B\nàæëóù", "ÑQMEdY\u0093Myø");

        private static readonly string AnimationsEnabledKey = Decode("", " AÑ&Ü\u0002@@¸");

        private static readonly string SendUsageStatisticsKey = Decode("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%aqOPOV_,??,,\t\u0003\u0016\tãàþäòÌßÇ", "ý\u0082ý?\u001C");

        private static readonly string ShowStatusBarKey = Decode("", "2.ûé§fî");

        private static readonly string HardwareAccelerationKey = Decode("foAMWK%)-0/M\u000F\u001C\u001A\u001AâéñÿÃÝÄÖÝ\u00AD¡¶´\u0095\u0098\u009D\u0093\u008Blid", "6T\u009Eì\u0086ñî");

        private static readonly string AutoCorrectModeKey = Decode("zc}yC_QU!,#y:\u0017\r\u0014\u001BïìëäòÔÊÆÍ¡¤¦¸¹\u008D\u009E\u0095\u0091swafuWC^V", "¤\u0005úeDÁcÕ");

        private static readonly string CheckForUpdatesKey = Decode("÷üðúÆØÔÖÜ£¾ú¨\u008A\u0086\u0087\u0083\u0097vl`hVHBCK5", "þW.\u0003ðia");

        private static readonly string IncludeBetaUpdatesKey = Decode("\tòâèðîÆÄÒÝÌè¹¡©\u008C\u0086\u0096\u0091\u0089b~czPGYYY", "õÈëÎ;rl÷");

        private static readonly string StartupPanelIndexKey = Decode("\u008Ethr~PL^T[6b'3\u0011\u0006\u001A\u001B\u001Fáù", "RëäÛ\u009DµÇ");

        private static readonly string ShowDebugInfoKey = Decode("øýóûÁÙ××£¢½û¯\u008B\u0085\u0086\u0099tsovtNO_LH.(:5\r\u001D\u0015\u0004\u0017öéþêÕÑ", "\u0014ÄmBÜ¡õ");

        private static readonly string SyncConflictModeKey = Decode("", "L¡²>Ò'üx,Á<");

        private static readonly string ShowWelcomeOnStartupKey = Decode("", "\u009B\u0098BÌòN¼.NG");

        /// <summary>
        /// Key for the flag list that HasFlag reads and SetFlag writes back as a whole list.
        /// </summary>
        private static readonly string FlagsKey = Decode("[@\\&\"<02\0\u000F\u0002V\u0017ïéðþÌÊßÚÓ¤¢·©", "/\u009CÈ\u0096,èßÉL\u0015zã\u000C");

        private static readonly string ShowNotificationsKey = Decode("", "(Ö²(0ÊÍÛ\u0011,");

        private static readonly string UseSystemProxyKey = Decode("", "");

        private static readonly string UseCompactModeKey = Decode("", "yr\u0091`\u0097");

        private static readonly string ErrorReportingKey = Decode("", "");

        private static readonly string LinkOpenModeKey = Decode("\nóíéóïÁÅÑÜ³é¼°¬\u008C\u0098\u0085\u008BouzznGOC", "ùa\u0008\u0017¼Ð");

        private static readonly string ShowGridLinesKey = Decode("GL *6(\u0004\u0006\u000C\u0013\u000EªïûêÁÅÂÐÔ¢¸µ¯¾\u0094\u0088\u0086\u009EmntjvHJ", "£1vëü-Ç(Í\u009FÂ");

        private static readonly string KeepWindowOnTopKey = Decode("ìÑÏ×ÝÍ££·¾\u0091Ç\u0094\u009E\u008Dgox~VFTXR,?'", "\u008FÌ\u0097¨o");

        private static readonly string RestoreWindowPositionKey = Decode("497?\u0005\u0015\u000B\u001B\u001Fæù¿ëæÈÎÛÕ£¹\u00A0»·\u0086\u008D\u0087\u0093mguowQ", "ëâ\u0092âq¯");

        private static readonly string StartMinimizedKey = Decode("", "");

        /// <summary>
        /// This key is never given a default. It is only probed with TryGetValue and then removed
        /// during the migration in InitializeSettings.
        /// </summary>
        private static readonly string LegacyAutoCorrectKey = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§ýøèÀÊÚÖ¤»\u00A0¸¹\u008A\u008F", "");

        private static readonly string LicenseCountKey = Decode("", "lÀ+à§@\u0016a");

        /// <summary>
        /// Stored dates under this key are passed through the licensing check in ExpirationDate
        /// before being returned.
        /// </summary>
        private static readonly string ExpirationDateKey = Decode("iRBHPN&$2=,H\u0008\u000C\u000Fðèã", "ÕÍ\u0018]a");

        private static readonly string LicenseKeyKey = Decode("", "\tÁ¶Úö\u0001Ê");

        /// <summary>
        /// LicenseType defaults to LicenseType.Standard, and the licensing check in ExpirationDate
        /// uses it.
        /// </summary>
        private static readonly string LicenseTypeKey = Decode("\u0005\u000EæìôêúÈÎÑÈì½©§»", "ñ\u009A3µåv\u0094µ¸");

        private static readonly string LicenseOwnerKey = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u009F\u009Cr{nqx", "gé²\u009At\u0097òß");

        private static readonly string LastSyncDateKey = Decode("", "Óen¥&½¿;\u000F");
    }
}
