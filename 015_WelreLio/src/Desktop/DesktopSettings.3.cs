/*
 * Keeps the desktop app's user preferences, window state and license data in the key-value store
 * that SettingsBase reaches through the connection manager. Each setting's key string is computed
 * once, at type initialization, by running Decode over a pair of string literals, and the property
 * then reads and writes that key with GetValue and SetValue. Most properties pass values straight
 * through, but a few add checks: license expiration is validated and cached, cloud sync is gated
 * by the pro license, auto-update is forced off for store builds, and collapsed item ids are kept
 * as a JSON string. The dismissed-message list is loaded lazily on first query. InitializeDefaults
 * registers a fallback for every key, then moves an old side-panel flag into SidePanelState and
 * applies a server URL given on the command line.
 */
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.Common.Enums;
using WelreLio.Settings;
using WelreLio.Settings.Connections;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Every key that a property in this class reads is given a default in InitializeDefaults, so a
    /// read of a value that was never stored falls back to that default; a new setting needs its
    /// own key field, property and registration line.
    /// </summary>
    public class DesktopSettings : SettingsBase
    {
        /// <summary>
        /// Lazily loaded copy of the stored dismissed-message ids; it stays null until
        /// IsMessageDismissed first runs. The same list instance is then changed in place and
        /// written back whole through SetValue.
        /// </summary>
        List<string> _dismissedMessages;

        /// <summary>
        /// Last expiration value that passed license validation, used so the check is not repeated
        /// on every read. It starts at DateTime.MinValue, so a stored MinValue matches it at once
        /// and is returned without calling the validator.
        /// </summary>
        private DateTime _verifiedLicenseExpiration = DateTime.MinValue;

        /// <summary>
        /// Holds no state of its own; the connection manager goes to SettingsBase, which owns the
        /// storage behind GetValue and SetValue.
        /// </summary>
        public DesktopSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
        {

        }

        /// <summary>
        /// Turns a literal into a key string with a character-wise XOR. Because XOR undoes itself,
        /// running the output through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Adds the first four key characters and casts the sum to char, so the seed wraps
            // modulo 65536. For example, key characters summing to 400 give seed 400.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7·i) mod 255, so it lies in 0..254 and changes only the low
                // eight bits of each character. With seed 400, position 0 is XORed with 145 (400
                // mod 255) and position 1 with 152 (407 mod 255).
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new String(chars);
        }

        /// <summary>
        /// Static readonly key fields are set in source order during type initialization, which
        /// finishes before any constructor or InitializeDefaults runs, so the keys are ready when
        /// defaults are registered.
        /// </summary>
        static readonly string UserEmailKey = Decode("", "[ô~\u0006ÅYMI\u000Cö");
        public string UserEmail
        {
            get { return GetValue<string>(UserEmailKey); }
            set { SetValue(UserEmailKey, value); }
        }

        static readonly string UserNameKey = Decode("", "ñ²¯ç\u0097\'\u007F");
        public string UserName
        {
            get { return GetValue<string>(UserNameKey); }
            set { SetValue(UserNameKey, value); }
        }

        static readonly string LastBrainPathKey = Decode("", "");
        public string LastBrainPath
        {
            get { return GetValue<string>(LastBrainPathKey); }
            set { SetValue(LastBrainPathKey, value); }
        }

        static readonly string LastThoughtIdKey = Decode(".-:2M\u0018\u0014\u001B\u001AèùäúÖÁÃ", "\u0082w#*[W");
        public string LastThoughtId
        {
            get { return GetValue<string>(LastThoughtIdKey); }
            set { SetValue(LastThoughtIdKey, value); }
        }

        static readonly string WindowLocationKey = Decode("\u0002\u0017\u0014êüû÷ÄÈÙ\u009BÞ¬¿¿¼¬", "");
        public Point WindowLocation
        {
            get { return GetValue<Point>(WindowLocationKey); }
            set { SetValue(WindowLocationKey, value); }
        }

        static readonly string LastUpdateCheckKey = Decode("", "");
        public DateTime LastUpdateCheck
        {
            get { return GetValue<DateTime>(LastUpdateCheckKey); }
            set { SetValue(LastUpdateCheckKey, value); }
        }

        static readonly string LicenseSeatsKey = Decode("", "Mh¤ð\u0087Y\u0091¥");
        public int LicenseSeats
        {
            get { return GetValue<int>(LicenseSeatsKey); }
            set { SetValue(LicenseSeatsKey, value); }
        }

        static readonly string LicenseSignatureKey = Decode("", "?,×;¬\u0014ØpGÜ");
        public string LicenseSignature
        {
            get { return GetValue<string>(LicenseSignatureKey); }
            set { SetValue(LicenseSignatureKey, value); }
        }

        static readonly string LicenseExpirationKey = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,lhclD_", "l\u001A\u00AD\u0080ÒúØú¡");
        public DateTime LicenseExpiration
        {
            get
            {
                // Reads the raw stored date. Seats, kind and signature are read only if validation
                // is needed.
                var v = GetValue<DateTime>(LicenseExpirationKey);
                // Fast path for a value that was already validated, or for the MinValue default
                // that the cache field starts with.
                if (v == _verifiedLicenseExpiration)
                    return v;

                // Validates the stored expiration together with the seat count, license kind and
                // signature. Only a value that passes is cached and returned.
                if (DesktopApp.License.IsValid(v, LicenseSeats, LicenseKind, LicenseSignature))
                {
                    _verifiedLicenseExpiration = v;
                    return v;
                }
                // A failed check reads as DateTime.MinValue, the same value as the registered
                // default, so callers see an invalid license as having no expiration date. The
                // stored value stays unchanged.
                return DateTime.MinValue;
            }
            // Stores the raw value with no validation. A later read compares it with the cache and
            // validates it again if it differs.
            set { SetValue(LicenseExpirationKey, value); }
        }

        static readonly string LastSyncTimeKey = Decode("BK%!+'9\r\t\u0014\u000BQïãçï", "");
        public DateTime LastSyncTime
        {
            get { return GetValue<DateTime>(LastSyncTimeKey); }
            set { SetValue(LastSyncTimeKey, value); }
        }

        static readonly string LicenseTypeKey = Decode("", "S\u0089gtÎ\u009Dp");
        public LicenseType LicenseKind
        {
            get { return GetValue<LicenseType>(LicenseTypeKey); }
            set { SetValue(LicenseTypeKey, value); }
        }

        static readonly string LicenseOwnerKey = Decode("\u0082\u008BdnjdxJHWJn*+&/\u0002\r\u0014", "");
        public string LicenseOwner
        {
            get { return GetValue<string>(LicenseOwnerKey); }
            set { SetValue(LicenseOwnerKey, value); }
        }

        static readonly string LastRunVersionKey = Decode("kUHRN$f?33\0\u0002\u001C\u001Eõ÷êôèÆÜÔÊÌ¯¢º", "");
        public Version LastRunVersion
        {
            get { return GetValue<Version>(LastRunVersionKey); }
            set { SetValue(LastRunVersionKey, value); }
        }

        static readonly string SkippedVersionKey = Decode("iSNPLZh$35\r\u001B\u0015\u0001\u001B÷ÿúõÏ", "D\r\\n\u0095|Â\u001Bl\u008Ex");
        public Version SkippedVersion
        {
            get { return GetValue<Version>(SkippedVersionKey); }
            set { SetValue(SkippedVersionKey, value); }
        }

        static readonly string LastNotifiedVersionKey = Decode("\u008Esnplz\u0008DSU-;5'?\u000C\u0008\u0005\u001Fóûæùó", "±#ÏW#\u001B\u0002þµ£l");
        public Version LastNotifiedVersion
        {
            get { return GetValue<Version>(LastNotifiedVersionKey); }
            set { SetValue(LastNotifiedVersionKey, value); }
        }

        static readonly string FirstRunVersionKey = Decode("\u0088uhrnD\u0006CWN0=7+\u0013\u000E\u0001\u001B\tóîðìúÂÙÛ", "$\u008E·\u0093.EÊÐj");
        public Version FirstRunVersion
        {
            get { return GetValue<Version>(FirstRunVersionKey); }
            set { SetValue(FirstRunVersionKey, value); }
        }

        static readonly string SortOrderKey = Decode("$(;\u0007\u0019\u0011UááñùðÀÀ", "ßÚ¤ñ:Ï\u0088°ME)\u00014");
        public string SortOrder
        {
            get { return GetValue<string>(SortOrderKey); }
            set { SetValue(SortOrderKey, value); }
        }

        static readonly string CollapsedItemIdsKey = Decode("48+7)\u0001E\u001B\u001EîèüðîÆÉÞÕÒ££°¾\u0086\u009F\u0095\u0085\u008Dobz}M[RE_,\" ", "<\u0082á\u00A0®t^ï%HA");
        public HashSet<Guid> CollapsedItemIds
        {
            get
            {
                // The set is kept in storage as a JSON string rather than as a set, which matches
                // the string default registered in InitializeDefaults.
                var str = GetValue<string>(CollapsedItemIdsKey);
                // Each read deserializes a new HashSet, so adding to or removing from the returned
                // set changes nothing stored until the set is assigned back through the setter.
                var value = JsonConvert.DeserializeObject<HashSet<Guid>>(str);
                // Falls back to a new empty set whenever the deserializer yields null, so callers
                // never get null from this getter.
                if (value != null)
                    return value;
                return new HashSet<Guid>();
            }
            set
            {
                // A null set is stored as an empty string instead of the JSON literal null, and a
                // non-null set as its JSON array of GUIDs.
                var str = value == null ? "" : JsonConvert.SerializeObject(value);
                SetValue(CollapsedItemIdsKey, str);
            }
        }

        static readonly string DefaultImportFolderKey = Decode("", "\u000FÁh%é}ÙÞ");
        public string DefaultImportFolder
        {
            get { return GetValue<string>(DefaultImportFolderKey); }
            set { SetValue(DefaultImportFolderKey, value); }
        }

        static readonly string DefaultExportFolderKey = Decode("ãùàû÷ÆÍÇÓ®¦á¢µ\u0081\u0086\u0097\u009Cyx`diTJFQ", "Ùe©\u0099¤\u00AD[aC%t");
        public string DefaultExportFolder
        {
            get { return GetValue<string>(DefaultExportFolderKey); }
            set { SetValue(DefaultExportFolderKey, value); }
        }

        static readonly string LastAttachmentFolderKey = Decode("", "");
        public string LastAttachmentFolder
        {
            get { return GetValue<string>(LastAttachmentFolderKey); }
            set { SetValue(LastAttachmentFolderKey, value); }
        }

        static readonly string ServerUrlKey = Decode("", "ùFo¬");
        public string ServerUrl
        {
            get { return GetValue<string>(ServerUrlKey); }
            set { SetValue(ServerUrlKey, value); }
        }

        static readonly string ConvertersKey = Decode("OEL/#29+\u000F\u0002\u001AUñýñãû", "Ä.ðJ*¦a");
        public List<ConverterInfo> Converters
        {
            get { return GetValue<List<ConverterInfo>>(ConvertersKey); }
            set { SetValue(ConvertersKey, value); }
        }

        static readonly string LastExportFormatIndexKey = Decode("\u0080\u009Bd~qzPJX\u0019M -!9\t\r\u0001\u0011\u0014êîû÷ÄÂÖ", "¶&î, àB\u009BÖ°¥\u001D\u001E");
        public int LastExportFormatIndex
        {
            get { return GetValue<int>(LastExportFormatIndexKey); }
            set { SetValue(LastExportFormatIndexKey, value); }
        }

        static readonly string BrowserToolsKey = Decode("ulrd{D^PRo;*7/\u0007\u0003\u0017\u0017çîàðîÆÉÞÊÛµ", "<èÊ\u0012ÕXmÁ)çJM");
        public List<BrowserTool> BrowserTools
        {
            get { return GetValue<List<BrowserTool>>(BrowserToolsKey); }
            set { SetValue(BrowserToolsKey, value); }
        }

        static readonly string SplitterPositionKey = Decode("íéöùèÐ\u0085ÑÖ®³«»¨\u0090\u009A\u009D\u0091tskg", "");
        public double SplitterPosition
        {
            get { return GetValue<double>(SplitterPositionKey); }
            set { SetValue(SplitterPositionKey, value); }
        }

        static readonly string ThemeIdKey = Decode("ÄÜÃÖ¨«®¢´\u008B\u0085Ü\u0095`{{cnAY[]", "ëbìj?\u0094È");
        public Guid ThemeId
        {
            get { return GetValue<Guid>(ThemeIdKey); }
            set { SetValue(ThemeIdKey, value); }
        }

        static readonly string ColorSchemeKey = Decode("&9\u0002\u001D\u001B\u001C÷âü»ïÀËÝÝÒ©©±", "Ü«7\u0096@\u0088L");
        public ColorSchemeKind ColorScheme
        {
            get { return GetValue<ColorSchemeKind>(ColorSchemeKey); }
            set { SetValue(ColorSchemeKey, value); }
        }

        static readonly string ZoomFactorKey = Decode("a|yPDQL';~-1\n\u0001", "'l°Ìh");
        public float ZoomFactor
        {
            get { return GetValue<float>(ZoomFactorKey); }
            set { SetValue(ZoomFactorKey, value); }
        }

        static readonly string ShowToolbarLabelsKey = Decode("\u008Aplvrl@BP_2f<=4\u0014\n\u0007\rèâàáõÀËÅÑÐ¨¾·©\u0087\u008C\u009E", "Ù@M\u0093ÔÏ");
        public bool ShowToolbarLabels
        {
            get { return GetValue<bool>(ShowToolbarLabelsKey); }
            set { SetValue(ShowToolbarLabelsKey, value); }
        }

        static readonly string ShowStatusBarKey = Decode("úãýùÃßÑÕ¡¬£ù\u00AD\u008D\u0083\u0084\u009Bv}qtvHI]N6 *83\u000B\u001F\u0017\néôëøì×Ó", "ì±Æ%\u0080ÉB³\u0090Ñ");
        public bool ShowStatusBar
        {
            get { return GetValue<bool>(ShowStatusBarKey); }
            set { SetValue(ShowStatusBarKey, value); }
        }

        static readonly string ShowGridKey = Decode("", "");
        public bool ShowGrid
        {
            get { return GetValue<bool>(ShowGridKey); }
            set { SetValue(ShowGridKey, value); }
        }

        static readonly string ShowPinsKey = Decode("", "Ý-+4\u007F#1\\\u0016-_");
        public bool ShowPins
        {
            get { return GetValue<bool>(ShowPinsKey); }
            set { SetValue(ShowPinsKey, value); }
        }

        static readonly string ShowTagsKey = Decode("\u0005\u000EæìôêúÈÎÑÈì\u00A0££¶\u008A\u0099\u0094\u0092vybxn@^GS$;+?<\u0008\u0004\u0015\u001Cø÷ïûøÆÎ", "\u0004Ë\u0091\u0014i+Ù\u0008/ð®ù¨:ã\t.");
        public bool ShowTags
        {
            get { return GetValue<bool>(ShowTagsKey); }
            set { SetValue(ShowTagsKey, value); }
        }

        static readonly string ShowNotesKey = Decode("", "");
        public bool ShowNotes
        {
            get { return GetValue<bool>(ShowNotesKey); }
            set { SetValue(ShowNotesKey, value); }
        }

        static readonly string ShowTimelineKey = Decode("", "Çë§ÙÉxYM\u0008\u0092Ø");
        public bool ShowTimeline
        {
            get { return GetValue<bool>(ShowTimelineKey); }
            set { SetValue(ShowTimelineKey, value); }
        }

        static readonly string ShowSearchPanelKey = Decode("?$8\u0002\u000E\0\u001Cîäëæ²ÂÞÅÙÜ®\u00A0±µ\u0096\u0080\u009E\u0091\u0091cudzLMUS", "âYî$sâoB\u00ADd\u000FùO");
        public bool ShowSearchPanel
        {
            get { return GetValue<bool>(ShowSearchPanelKey); }
            set { SetValue(ShowSearchPanelKey, value); }
        }

        static readonly string SelectedTabIndexKey = Decode("çìÀÊÖÈ¤¦¬³®Ê\u009F\u009B\u0089o}btxV", "³\u0089!9.\u0088sÂe\u0001°f«#¾");
        public int SelectedTabIndex
        {
            get { return GetValue<int>(SelectedTabIndexKey); }
            set { SetValue(SelectedTabIndexKey, value); }
        }

        static readonly string AnimateTransitionsKey = Decode("", "\"\u001E~ä8¼\r?s\u0004");
        public bool AnimateTransitions
        {
            get { return GetValue<bool>(AnimateTransitionsKey); }
            set { SetValue(AnimateTransitionsKey, value); }
        }

        static readonly string ConfirmDeletionKey = Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2@E_LZ(9$)\u0007\u001F\u0019\u0012\töêüèÒÍÎÄÞ¬", "\u0003a\u008BÞ");
        public bool ConfirmDeletion
        {
            get { return GetValue<bool>(ConfirmDeletionKey); }
            set { SetValue(ConfirmDeletionKey, value); }
        }

        static readonly string StartMinimizedKey = Decode("8=3;\u0001\u0019\u0017\u0017ãâý»ý×ÞÐÛ×«¨º¯\u0086\u008C\u0084\u0096\u0097j~csGG_G[+%==", "B\u0083X*\u00A0Z\u0080gBf¡ÝP");
        public bool StartMinimized
        {
            get { return GetValue<bool>(StartMinimizedKey); }
            set { SetValue(StartMinimizedKey, value); }
        }

        static readonly string CheckForUpdatesKey = Decode("", "");
        public bool CheckForUpdates
        {
            get { return GetValue<bool>(CheckForUpdatesKey); }
            set { SetValue(CheckForUpdatesKey, value); }
        }

        static readonly string AutoUpdateEnabledKey = Decode("]F^$,\"20\u0006\t\0TäåíóùÀÎÖØ´³¯¶´\u008E\u008F\u009F\u008CpukcuF]", "");
        public bool AutoUpdateEnabled
        {
            get
            {
                // Store builds always read false whatever is stored. The setter still writes the
                // value, so the stored flag is kept for non-store builds.
                if (AppInfo.IsStoreVersion)
                    return false;
                return GetValue<bool>(AutoUpdateEnabledKey);
            }
            set { SetValue(AutoUpdateEnabledKey, value); }
        }

        static readonly string ShowWelcomeScreenKey = Decode("", "Ë²\u0002áK¾2");
        public bool ShowWelcomeScreen
        {
            get { return GetValue<bool>(ShowWelcomeScreenKey); }
            set { SetValue(ShowWelcomeScreenKey, value); }
        }

        static readonly string SidePanelStateKey = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø¹\u0096\u008A\u0095\u0098olkdrTJFM!$&89\r\u001E\u0015\u0011\u000CöâçòÖÀßÙ", "Ö_M\u0006ËïZE×[²ø!¯");
        public PanelState SidePanelState
        {
            get { return GetValue<PanelState>(SidePanelStateKey); }
            set { SetValue(SidePanelStateKey, value); }
        }

        static readonly string SearchScopeKey = Decode("", "");
        public SearchScopeKind SearchScope
        {
            get { return GetValue<SearchScopeKind>(SearchScopeKey); }
            set { SetValue(SearchScopeKey, value); }
        }

        public bool CloudSyncEnabled
        {
            get
            {
                // The effective value needs both the stored flag and a pro license. For example, a
                // stored true without a pro license reads as false, and the stored true stays in
                // place.
                return GetValue<bool>(SettingsBase.CloudSyncKey) &&
                    DesktopApp.IsProLicensed;
            }

            set
            {
                // Compares with the effective value, not the stored one. So with stored true and
                // no pro license, assigning false returns here and leaves true in storage.
                if (value == CloudSyncEnabled)
                    return;

                // Turning sync on without a pro license shows a localized message and returns
                // without writing, so the stored flag is unchanged. Turning it off is not blocked.
                if (!DesktopApp.IsProLicensed && value)
                {
                    DesktopApp.Dialogs.
                        ShowMessage(
                            Localization.GetText(Decode("", "@Èä`}H\u0097\u008Ev"), 0, false),
                            Localization.GetText(Decode("8÷éößÅÁÛßÒªå\u0081©\u0085\u008B\u0082\u0096\u0094ahypN@g[l1%", ""), 0, false));

                    return;
                }
                // Uses the shared cloud-sync key declared on SettingsBase rather than a key of
                // this class.
                SetValue(SettingsBase.CloudSyncKey, value);
            }
        }

        static readonly string StartupWindowStateKey = Decode("\u009C\u0081\u009FdlbrpFI@\u0014#:.?3\u0017\u0018\u001D\u000BôäüüèÆØØÙ", "");
        public WindowMode StartupWindowState
        {
            get { return GetValue<WindowMode>(StartupWindowStateKey); }
            set { SetValue(StartupWindowStateKey, value); }
        }

        static readonly string UseOfflineModeKey = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?mlCNAH6&=:;\u000B\u0019\0", "¶\u008C\u00ADÒÃ \u001DpÏ");
        public bool UseOfflineMode
        {
            get { return GetValue<bool>(UseOfflineModeKey); }
            set { SetValue(UseOfflineModeKey, value); }
        }

        static readonly string ShowTooltipsKey = Decode("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u008E\u0083\u0089jyc~@\\JUU!(9", "µÇ\u0019\u0005Ò");
        public bool ShowTooltips
        {
            get { return GetValue<bool>(ShowTooltipsKey); }
            set { SetValue(ShowTooltipsKey, value); }
        }

        static readonly string HighContrastKey = Decode("\tòâèðîÆÄÒÝÌè¬¡¯\u008D\u009C\u0080\u0093\u009FrhriGL_YR<", "\u0081¨·\u0097~o");
        public bool HighContrast
        {
            get { return GetValue<bool>(HighContrastKey); }
            set { SetValue(HighContrastKey, value); }
        }

        static readonly string SpellCheckEnabledKey = Decode("", "kåQãO");
        public bool SpellCheckEnabled
        {
            get { return GetValue<bool>(SpellCheckEnabledKey); }
            set { SetValue(SpellCheckEnabledKey, value); }
        }

        static readonly string SmoothScrollingKey = Decode("éÒÂÈÐÎ¦¤²½¬È\u008E\u009B\u0095pocnzCCQI%0", "l¤5Sk¹ô¬/");
        public bool SmoothScrolling
        {
            get { return GetValue<bool>(SmoothScrollingKey); }
            set
            {
                SetValue(SmoothScrollingKey, value);
                // Besides persisting, the setter pushes the value to the renderer at once, so
                // scrolling behaviour follows the setting without a restart. Writing the key
                // directly through SetValue would skip this step.
                DesktopApp.Rendering.SmoothScrolling = value;
            }
        }

        static readonly string DebugLoggingKey = Decode("", "üÐÊ\u008BQ\u000CR@Ø");
        public bool DebugLogging
        {
            get { return GetValue<bool>(DebugLoggingKey); }
            set { SetValue(DebugLoggingKey, value); }
        }

        static readonly string ShowLineNumbersKey = Decode("ajz@HF^,*5$p\u0001\u0005\0\u001BãäêâòÀÄÞÐ³³", "Û\u00869u¥SÙo");
        public bool ShowLineNumbers
        {
            get { return GetValue<bool>(ShowLineNumbersKey); }
            set
            {
                // Skips the store write when the effective value already matches. The same guard
                // is repeated in RestoreLastSession and SendUsageStatistics.
                if (ShowLineNumbers == value)
                    return;

                SetValue(ShowLineNumbersKey, value);
            }
        }

        static readonly string RestoreLastSessionKey = Decode("", "å9SóÀH\\\u0082÷");
        public bool RestoreLastSession
        {
            get { return GetValue<bool>(RestoreLastSessionKey); }
            set
            {
                if (RestoreLastSession == value)
                    return;

                SetValue(RestoreLastSessionKey, value);
            }
        }

        static readonly string SendUsageStatisticsKey = Decode("ÛÀÜ¦¢¼°²\u0080\u008F\u0082Öi``znFMCYO.$7(\u0016\u000C\u0003\u0003", "îí\u0084J\u001D");
        public bool SendUsageStatistics
        {
            get { return GetValue<bool>(SendUsageStatisticsKey); }
            set
            {
                if (SendUsageStatistics == value)
                    return;

                SetValue(SendUsageStatisticsKey, value);
            }
        }

        /// <summary>
        /// Holds the whole list of dismissed ids as a single stored List&lt;string&gt;.
        /// </summary>
        static readonly string DismissedMessagesKey = Decode("", "Ôfy\u00ADÉ¿°\u0097ÙD");

        /// <summary>
        /// Adds or removes one id and writes the full list back only when the dismissed state
        /// actually changes, so no id is added twice and removing an absent id does nothing.
        /// </summary>
        public void SetMessageDismissed(string messageId, bool dismissed)
        {
            // IsMessageDismissed is evaluated here whenever dismissed is true, which loads
            // _dismissedMessages before the Add below uses it.
            if (dismissed && !IsMessageDismissed(messageId))
            {
                _dismissedMessages.Add(messageId);
                SetValue(DismissedMessagesKey, _dismissedMessages);
                return;
            }

            // When dismissed is false the first test stops at dismissed, so this call to
            // IsMessageDismissed is the one that loads the list before Remove.
            if (!dismissed && IsMessageDismissed(messageId))
            {
                _dismissedMessages.Remove(messageId);
                SetValue(DismissedMessagesKey, _dismissedMessages);
            }
        }

        /// <summary>
        /// Answers from the cached list, loading it from storage on the first call. Ids are
        /// compared with List.Contains, so the match is exact and case-sensitive.
        /// </summary>
        public bool IsMessageDismissed(string messageId)
        {
            if (_dismissedMessages == null)
            {
                // The registered default is an empty list. The null check below still covers a
                // stored null, so the cache is never left null after this block.
                _dismissedMessages = GetValue<List<string>>(DismissedMessagesKey);
                if (_dismissedMessages == null)
                    _dismissedMessages = new List<string>();
            }
            return _dismissedMessages.Contains(messageId);
        }

        /// <summary>
        /// This key has no registered default. Only InitializeDefaults reads it, to convert its
        /// bool into SidePanelState and then remove it.
        /// </summary>
        static readonly string LegacySidePanelExpandedKey = Decode("", "\u0006ïkðÌ;\u0006íÇØ");

        protected override void InitializeDefaults()
        {
            // The base registers its own defaults first, including the cloud-sync key that this
            // method gives a default to again below.
            base.InitializeDefaults();

            // Reference-type settings go through RegisterClassDefault and value types through
            // RegisterStructDefault; some reference defaults are explicitly null, such as the
            // version, folder, server URL and converter settings.
            RegisterClassDefault(UserEmailKey, "");
            RegisterClassDefault(UserNameKey, "");
            RegisterClassDefault(LastBrainPathKey, "");
            RegisterClassDefault(LastThoughtIdKey, "");
            RegisterStructDefault(WindowLocationKey, Point.Empty);
            RegisterStructDefault(LastUpdateCheckKey, DateTime.MinValue);
            RegisterStructDefault(LicenseSeatsKey, 0);
            RegisterStructDefault(LicenseExpirationKey, DateTime.MinValue);
            RegisterStructDefault(LastSyncTimeKey, DateTime.MinValue);
            RegisterClassDefault(LicenseSignatureKey, "");
            RegisterClassDefault<Version>(LastRunVersionKey, null);
            RegisterClassDefault<Version>(SkippedVersionKey, null);
            RegisterClassDefault<Version>(LastNotifiedVersionKey, null);
            RegisterClassDefault<Version>(FirstRunVersionKey, null);
            // Sort order is stored as the enum member's name string, matching the string type of
            // the SortOrder property.
            RegisterClassDefault(SortOrderKey, ThoughtSortOrder.Alphabetical.ToString());
            // An empty string is the stored form of "no collapsed items"; the CollapsedItemIds
            // getter turns a null deserialization result into an empty set.
            RegisterClassDefault(CollapsedItemIdsKey, "");
            RegisterClassDefault<string>(DefaultImportFolderKey, null);
            RegisterClassDefault<string>(DefaultExportFolderKey, null);
            RegisterClassDefault<string>(ServerUrlKey, null);
            RegisterClassDefault<List<ConverterInfo>>(ConvertersKey, null);
            RegisterClassDefault<string>(LastAttachmentFolderKey, null);
            RegisterStructDefault(LastExportFormatIndexKey, 0);
            RegisterClassDefault(BrowserToolsKey, BrowserTool.DefaultTools);
            RegisterStructDefault(SplitterPositionKey, -1.0);
            RegisterStructDefault(ShowSearchPanelKey, false);
            RegisterStructDefault(ThemeIdKey, KnownThemes.Ids.Default);
            RegisterStructDefault(ColorSchemeKey, ColorSchemeKind.Default);
            RegisterStructDefault(ZoomFactorKey, 1.0f);
            RegisterStructDefault(ShowNotesKey, true);
            RegisterStructDefault(ShowTimelineKey, false);
            RegisterStructDefault(SelectedTabIndexKey, 0);
            RegisterStructDefault(AnimateTransitionsKey, true);
            RegisterStructDefault(ConfirmDeletionKey, true);
            RegisterStructDefault(ShowToolbarLabelsKey, false);
            RegisterStructDefault(ShowStatusBarKey, true);
            RegisterStructDefault(ShowPinsKey, false);
            RegisterStructDefault(ShowTagsKey, false);
            RegisterStructDefault(CheckForUpdatesKey, true);
            RegisterStructDefault(ShowWelcomeScreenKey, true);
            RegisterStructDefault(AutoUpdateEnabledKey, true);
            RegisterStructDefault(StartMinimizedKey, false);
            RegisterStructDefault(SettingsBase.CloudSyncKey, true);
            RegisterStructDefault(StartupWindowStateKey, WindowMode.Normal);
            RegisterStructDefault(LicenseTypeKey, LicenseType.Standard);
            RegisterClassDefault(LicenseOwnerKey, "");

            RegisterStructDefault(SidePanelStateKey, PanelState.Normal);
            RegisterStructDefault(
                SearchScopeKey,
                SearchScopeKind.Partial);

            RegisterStructDefault(UseOfflineModeKey, false);

            // A new list instance is the default for the dismissed messages. IsMessageDismissed
            // still guards against a null read.
            RegisterClassDefault(DismissedMessagesKey, new List<string>());
            RegisterStructDefault(ShowTooltipsKey, true);
            RegisterStructDefault(HighContrastKey, false);
            RegisterStructDefault(ShowGridKey, false);
            RegisterStructDefault(SpellCheckEnabledKey, true);
            RegisterStructDefault(SmoothScrollingKey, true);
            RegisterStructDefault(DebugLoggingKey, false);
            RegisterStructDefault(ShowLineNumbersKey, false);
            RegisterStructDefault(RestoreLastSessionKey, true);
            RegisterStructDefault(SendUsageStatisticsKey, false);

            // Runs after every default is registered, so the SidePanelState write below acts on a
            // key that already has its fallback. It only happens when the old bool key is actually
            // present in the store.
            if (TryGetValue(LegacySidePanelExpandedKey, out bool expanded))
            {
                // Maps true to Maximized and false to Minimized; PanelState.Normal, the registered
                // default, is never produced by this step.
                var panelState = expanded ? PanelState.Maximized
                    : PanelState.Minimized;

                // Removing the old key before setting the new state means the conversion runs at
                // most once: on the next initialization TryGetValue finds nothing and this block
                // is skipped.
                RemoveValue(LegacySidePanelExpandedKey);

                // Assigned through the property so the value is stored under the current
                // side-panel key.
                SidePanelState = panelState;
            }

            // A server URL passed on the command line overwrites the stored one on each
            // initialization where it is given; without it, the stored value or the null default
            // stays.
            if (CommandLineOptions.ServerUrl != null)
            {
                ServerUrl = CommandLineOptions.ServerUrl;
            }
        }
    }
}
