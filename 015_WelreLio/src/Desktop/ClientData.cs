/*
 * Exposes the per-machine desktop settings as typed properties over the key/value store inherited
 * from ADataObject. Most accessors just call GetRawValue or SetRawValue with a key from the other
 * part; defaults for every key are registered in InitializeDefaults, which also moves a legacy
 * notes setting to NotesPosition and applies a client id from the launch arguments. A few
 * properties add logic: LastAccessTime is checked by DesktopApp.AccessValidator and the result
 * cached; AccessedScrollingThoughtTypes goes through JSON text; SyncEnabled and ShowSyncStatus are
 * gated by app-wide flags; AnimationsEnabled mirrors its value to the render options. The
 * scrolling-type list is loaded lazily and cached in a field, so it must be read through
 * HasScrollingThoughtType before it is changed.
 */
#pragma warning disable 1591


namespace WelreLio.Desktop {
    
    
    /// <summary> Contains data related to the specific client computer. </summary>
    public partial class ClientData : WelreLio.Data.ADataObject {
        
        /// <summary>
        /// Cache of the stored scrolling-type list; it stays null until HasScrollingThoughtType
        /// first loads it, and it then becomes the list that AddToScrollingThoughtTypes changes and
        /// writes back.
        /// </summary>
        private System.Collections.Generic.List<string> _scrollingThoughtTypes;
        
        /// <summary>
        /// Like most properties in this class, it maps directly to one store slot with no extra
        /// logic; its default, an empty string, is registered in InitializeDefaults.
        /// </summary>
        public string ActiveBrain {
            get {
                return this.GetRawValue<string>(ActiveBrainPropertyInfo);
            }
            set {
                this.SetRawValue(ActiveBrainPropertyInfo, value);
            }
        }
        
        public string ActiveDatabaseUri {
            get {
                return this.GetRawValue<string>(ActiveDatabaseUriPropertyInfo);
            }
            set {
                this.SetRawValue(ActiveDatabaseUriPropertyInfo, value);
            }
        }
        
        public string ActiveDatabasePath {
            get {
                return this.GetRawValue<string>(ActiveDatabasePathPropertyInfo);
            }
            set {
                this.SetRawValue(ActiveDatabasePathPropertyInfo, value);
            }
        }
        
        public string AdminManagerLocation {
            get {
                return this.GetRawValue<string>(AdminManagerLocationPropertyInfo);
            }
            set {
                this.SetRawValue(AdminManagerLocationPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Defaults to RectangleF.Empty until a size has been stored.
        /// </summary>
        public CoreFx.System.Drawing.RectangleF AdminManagerSize {
            get {
                return this.GetRawValue<CoreFx.System.Drawing.RectangleF>(AdminManagerSizePropertyInfo);
            }
            set {
                this.SetRawValue(AdminManagerSizePropertyInfo, value);
            }
        }
        
        public System.DateTime LastConnection {
            get {
                return this.GetRawValue<System.DateTime>(LastConnectionPropertyInfo);
            }
            set {
                this.SetRawValue(LastConnectionPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Besides being a plain setting, this value is one of the inputs to the LastAccessTime
        /// validation.
        /// </summary>
        public int LastChecksum {
            get {
                return this.GetRawValue<int>(LastChecksumPropertyInfo);
            }
            set {
                this.SetRawValue(LastChecksumPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Also passed to the LastAccessTime validation, so the stored proxy text affects whether
        /// an access time is accepted.
        /// </summary>
        public string Proxy {
            get {
                return this.GetRawValue<string>(ProxyPropertyInfo);
            }
            set {
                this.SetRawValue(ProxyPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Returns the stored access time only when it is accepted, else DateTime.MinValue; an
        /// accepted value is cached so the validator is not called again for the same time.
        /// </summary>
        public System.DateTime LastAccessTime {
            get {
                System.DateTime prop = this.GetRawValue<System.DateTime>(LastAccessTimePropertyInfo);
                // The cache starts at DateTime.MinValue, which is also the registered default, so
                // an unset time is returned at once without calling the validator. A time that
                // matches the cache is returned without a recheck, even if LastChecksum, Edition
                // or Proxy have changed since it was accepted.
                if ((prop == _validatedAccessTime)) {
                    return prop;
                }
                // Validation uses the current LastChecksum, Edition and Proxy values read through
                // their properties. For example, stored time T passes, is cached, and every later
                // read of T skips this call.
                if (DesktopApp.AccessValidator.IsValid(prop, this.LastChecksum, this.Edition, this.Proxy)) {
                    _validatedAccessTime = prop;
                    return prop;
                }
                else {
                    // A rejected time is not cached, so it is checked again on every read while it
                    // stays stored.
                    return System.DateTime.MinValue;
                }
            }
            // The setter stores any time without checking it and leaves the cache alone; the new
            // time is validated on the next read unless it equals the cached one.
            set {
                this.SetRawValue(LastAccessTimePropertyInfo, value);
            }
        }
        
        public System.DateTime LastSync {
            get {
                return this.GetRawValue<System.DateTime>(LastSyncPropertyInfo);
            }
            set {
                this.SetRawValue(LastSyncPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Default Standard. Because the edition is an input to the LastAccessTime validation,
        /// changing it affects only times not yet cached.
        /// </summary>
        public WelreLio.Common.Preferences.ProductEdition Edition {
            get {
                return this.GetRawValue<WelreLio.Common.Preferences.ProductEdition>(EditionPropertyInfo);
            }
            set {
                this.SetRawValue(EditionPropertyInfo, value);
            }
        }
        
        public string LastNoticeContent {
            get {
                return this.GetRawValue<string>(LastNoticeContentPropertyInfo);
            }
            set {
                this.SetRawValue(LastNoticeContentPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// This property and the next three are registered with a null default, so each returns
        /// null until a version has been written.
        /// </summary>
        public System.Version TabContentUpdateVersionNotified {
            get {
                return this.GetRawValue<System.Version>(TabContentUpdateVersionNotifiedPropertyInfo);
            }
            set {
                this.SetRawValue(TabContentUpdateVersionNotifiedPropertyInfo, value);
            }
        }
        
        public System.Version KioskUpdateCheckerRanForVersion {
            get {
                return this.GetRawValue<System.Version>(KioskUpdateCheckerRanForVersionPropertyInfo);
            }
            set {
                this.SetRawValue(KioskUpdateCheckerRanForVersionPropertyInfo, value);
            }
        }
        
        public System.Version DynamicMapsUpdateCheckerRanForVersion {
            get {
                return this.GetRawValue<System.Version>(DynamicMapsUpdateCheckerRanForVersionPropertyInfo);
            }
            set {
                this.SetRawValue(DynamicMapsUpdateCheckerRanForVersionPropertyInfo, value);
            }
        }
        
        public System.Version MapExporterRanForVersion {
            get {
                return this.GetRawValue<System.Version>(MapExporterRanForVersionPropertyInfo);
            }
            set {
                this.SetRawValue(MapExporterRanForVersionPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Stored as text; the default is the string form of TerrainType.Default, so callers that
        /// need the enum must parse it.
        /// </summary>
        public string Terrain {
            get {
                return this.GetRawValue<string>(TerrainPropertyInfo);
            }
            set {
                this.SetRawValue(TerrainPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Each read builds a new set from stored JSON, so changes to the returned set are kept
        /// only if the set is assigned back through the setter.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> AccessedScrollingThoughtTypes {
            get {
                System.Collections.Generic.HashSet<System.Guid> jsonIds = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.HashSet<System.Guid>>(this.GetRawValue<string>(AccessedScrollingThoughtTypesPropertyInfo));
                // When deserialization yields null, a new empty set is returned instead, so
                // callers never receive null here.
                if ((jsonIds != null)) {
                    return jsonIds;
                }
                return new System.Collections.Generic.HashSet<System.Guid>();
            }
            set {
                // A null set is stored as an empty string; any other set is stored as compact
                // JSON, the same form the getter parses.
                string json = ((value == null) 
                            ? string.Empty 
                            : Newtonsoft.Json.JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.None));
                this.SetRawValue(AccessedScrollingThoughtTypesPropertyInfo, json);
            }
        }

        /// <summary>
        /// Registered with a null default, so it is null until a server has been recorded.
        /// </summary>
        public string LastRemoteServer
        {
            get
            {
                return this.GetRawValue<string>(LastRemoteServerPropertyInfo);
            }
            set
            {
                this.SetRawValue(LastRemoteServerPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Turns an encoded string back into text by XORing each character with a mask that depends
        /// on its position. XOR with the same mask undoes itself, so running this on its own output
        /// with the same key returns the input. Precondition: key must have at least four
        /// characters; a shorter key makes the indexing throw IndexOutOfRangeException.
        /// </summary>
        private static string DecodeKey(string encoded, string key) {
            // The base value is the sum of the first four key character codes, cast to char, so
            // sums above 65535 wrap. Example: codes 100, 50, 30 and 20 give 200.
            char xor = ((char)((((key[0] 
                        + key[1]) 
                        + key[2]) 
                        + key[3])));
            char[] chars = encoded.ToCharArray();
            for (int i = 0; (i < chars.Length); i = (i + 1)) {
                // The mask is (base + 7·i) mod 255, so it is always between 0 and 254 and only the
                // low eight bits of a character change. With base 200: index 0 uses 200, so 'A'
                // (65) becomes 137; index 1 uses 207; index 8 uses 256 mod 255 = 1.
                chars[i] = ((char)((chars[i] ^ ((xor + (i * 7)) % 255))));
            }
            return new string(chars);
        }
        
        public string TrafficReportReferToken {
            get {
                return this.GetRawValue<string>(TrafficReportReferTokenPropertyInfo);
            }
            set {
                this.SetRawValue(TrafficReportReferTokenPropertyInfo, value);
            }
        }
        
        public string TotalWordingEvolutionToken {
            get {
                return this.GetRawValue<string>(TotalWordingEvolutionTokenPropertyInfo);
            }
            set {
                this.SetRawValue(TotalWordingEvolutionTokenPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Registered with a null default; InitializeDefaults replaces the stored value whenever
        /// the launch arguments supply a client id.
        /// </summary>
        public string ClientId {
            get {
                return this.GetRawValue<string>(ClientIdPropertyInfo);
            }
            set {
                this.SetRawValue(ClientIdPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// The registered default is null, so the returned list may be null until one is stored.
        /// </summary>
        public System.Collections.Generic.List<StoredQuery> StoredQueries {
            get {
                return this.GetRawValue<System.Collections.Generic.List<StoredQuery>>(StoredQueriesPropertyInfo);
            }
            set {
                this.SetRawValue(StoredQueriesPropertyInfo, value);
            }
        }
        
        public int DesktopExplorerInstanceCount {
            get {
                return this.GetRawValue<int>(DesktopExplorerInstanceCountPropertyInfo);
            }
            set {
                this.SetRawValue(DesktopExplorerInstanceCountPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Defaults to WebEntity.DefaultEntities until a list is stored.
        /// </summary>
        public System.Collections.Generic.List<WelreLio.Data.WebEntity> WebEntities {
            get {
                return this.GetRawValue<System.Collections.Generic.List<WelreLio.Data.WebEntity>>(WebEntitiesPropertyInfo);
            }
            set {
                this.SetRawValue(WebEntitiesPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Registered with a default of -1, which it keeps until a version number is stored.
        /// </summary>
        public double CurrentVersion {
            get {
                return this.GetRawValue<double>(CurrentVersionPropertyInfo);
            }
            set {
                this.SetRawValue(CurrentVersionPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Defaults to the release channel id from UpdateChannels.Ids.
        /// </summary>
        public System.Guid UpdateChannelId {
            get {
                return this.GetRawValue<System.Guid>(UpdateChannelIdPropertyInfo);
            }
            set {
                this.SetRawValue(UpdateChannelIdPropertyInfo, value);
            }
        }
        
        public BrainLayout HomeNeighborhoodLayout {
            get {
                return this.GetRawValue<BrainLayout>(HomeNeighborhoodLayoutPropertyInfo);
            }
            set {
                this.SetRawValue(HomeNeighborhoodLayoutPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public float ReferToMapZoom {
            get {
                return this.GetRawValue<float>(ReferToMapZoomPropertyInfo);
            }
            set {
                this.SetRawValue(ReferToMapZoomPropertyInfo, value);
            }
        }
        
        public bool RecentStuffIsExpanded {
            get {
                return this.GetRawValue<bool>(RecentStuffIsExpandedPropertyInfo);
            }
            set {
                this.SetRawValue(RecentStuffIsExpandedPropertyInfo, value);
            }
        }
        
        public bool ReferToMapPinned {
            get {
                return this.GetRawValue<bool>(ReferToMapPinnedPropertyInfo);
            }
            set {
                this.SetRawValue(ReferToMapPinnedPropertyInfo, value);
            }
        }
        
        public bool NotebookSearchResultThoughtModeOnlyTitles {
            get {
                return this.GetRawValue<bool>(NotebookSearchResultThoughtModeOnlyTitlesPropertyInfo);
            }
            set {
                this.SetRawValue(NotebookSearchResultThoughtModeOnlyTitlesPropertyInfo, value);
            }
        }

        public bool LastNewsPublicationShown {
            get {
                return this.GetRawValue<bool>(LastNewsPublicationShownPropertyInfo);
            }
            set {
                this.SetRawValue(LastNewsPublicationShownPropertyInfo, value);
            }
        }
        
        public bool SpellCheckEnabled {
            get {
                return this.GetRawValue<bool>(SpellCheckEnabledPropertyInfo);
            }
            set {
                this.SetRawValue(SpellCheckEnabledPropertyInfo, value);
            }
        }
        
        public bool ShowWelcomeTips {
            get {
                return this.GetRawValue<bool>(ShowWelcomeTipsPropertyInfo);
            }
            set {
                this.SetRawValue(ShowWelcomeTipsPropertyInfo, value);
            }
        }
        
        public bool FullScreenMode {
            get {
                return this.GetRawValue<bool>(FullScreenModePropertyInfo);
            }
            set {
                this.SetRawValue(FullScreenModePropertyInfo, value);
            }
        }
        
        public bool HighContrastMode {
            get {
                return this.GetRawValue<bool>(HighContrastModePropertyInfo);
            }
            set {
                this.SetRawValue(HighContrastModePropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Only stores and returns the count; nothing in this class increments it.
        /// </summary>
        public int StartupCount {
            get {
                return this.GetRawValue<int>(StartupCountPropertyInfo);
            }
            set {
                this.SetRawValue(StartupCountPropertyInfo, value);
            }
        }
        
        public bool CompactMode {
            get {
                return this.GetRawValue<bool>(CompactModePropertyInfo);
            }
            set {
                this.SetRawValue(CompactModePropertyInfo, value);
            }
        }
        
        public bool AutoSaveEnabled {
            get {
                return this.GetRawValue<bool>(AutoSaveEnabledPropertyInfo);
            }
            set {
                this.SetRawValue(AutoSaveEnabledPropertyInfo, value);
            }
        }
        
        public bool ShowLinkLabels {
            get {
                return this.GetRawValue<bool>(ShowLinkLabelsPropertyInfo);
            }
            set {
                this.SetRawValue(ShowLinkLabelsPropertyInfo, value);
            }
        }
        
        public bool WrapNotes {
            get {
                return this.GetRawValue<bool>(WrapNotesPropertyInfo);
            }
            set {
                this.SetRawValue(WrapNotesPropertyInfo, value);
            }
        }
        
        public bool ShowSearchBar {
            get {
                return this.GetRawValue<bool>(ShowSearchBarPropertyInfo);
            }
            set {
                this.SetRawValue(ShowSearchBarPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Returns false whenever AppEnvironment.IsRestricted is set, whatever is stored; the
        /// setter still stores the value, which takes effect once the restriction is gone.
        /// </summary>
        public bool ShowSyncStatus {
            get {
                if (WelreLio.Common.AppEnvironment.IsRestricted) {
                    return false;
                }
                return this.GetRawValue<bool>(ShowSyncStatusPropertyInfo);
            }
            set {
                this.SetRawValue(ShowSyncStatusPropertyInfo, value);
            }
        }
        
        public bool ShowTimeline {
            get {
                return this.GetRawValue<bool>(ShowTimelinePropertyInfo);
            }
            set {
                this.SetRawValue(ShowTimelinePropertyInfo, value);
            }
        }
        
        public WelreLio.Common.Preferences.NotesPlacement NotesPosition {
            get {
                return this.GetRawValue<WelreLio.Common.Preferences.NotesPlacement>(NotesPositionPropertyInfo);
            }
            set {
                this.SetRawValue(NotesPositionPropertyInfo, value);
            }
        }
        
        public WelreLio.Common.Preferences.DisplayTheme Theme {
            get {
                return this.GetRawValue<WelreLio.Common.Preferences.DisplayTheme>(ThemePropertyInfo);
            }
            set {
                this.SetRawValue(ThemePropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Effective value is the stored flag AND DesktopApp.IsSyncAvailable, using the SyncEnabled
        /// key defined on ADataObject rather than one from this class.
        /// </summary>
        public bool SyncEnabled {
            get {
                return this.GetRawValue<bool>(WelreLio.Data.ADataObject.SyncEnabledPropertyInfo) && DesktopApp.IsSyncAvailable;
            }
            set {
                // Compared against the effective value, not the stored one. While sync is
                // unavailable the getter already returns false, so setting false returns here and
                // leaves a stored true in place.
                if ((value == this.SyncEnabled)) {
                    return;
                }
                // Turning sync on while it is unavailable shows a localized message and stores
                // nothing, so the stored flag is unchanged.
                if ((!DesktopApp.IsSyncAvailable && value)) {
                    DesktopApp.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeKey("", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeKey("ú±¯´\u009D»\u008F\u0099\u009D\u0094m$BhzJAWS'*;>0\u0002%\u001D*óç", "Nåû\u008Cëð®\u0014"), 0, false));
                    return;
                }
                // Reached only for a real change that is allowed: on while sync is available, or
                // off while the effective value is on.
                this.SetRawValue(WelreLio.Data.ADataObject.SyncEnabledPropertyInfo, value);
            }
        }
        
        public WelreLio.Data.ViewMode DefaultViewMode {
            get {
                return this.GetRawValue<WelreLio.Data.ViewMode>(DefaultViewModePropertyInfo);
            }
            set {
                this.SetRawValue(DefaultViewModePropertyInfo, value);
            }
        }
        
        public bool ShowPinsBar {
            get {
                return this.GetRawValue<bool>(ShowPinsBarPropertyInfo);
            }
            set {
                this.SetRawValue(ShowPinsBarPropertyInfo, value);
            }
        }
        
        public bool ShowOutline {
            get {
                return this.GetRawValue<bool>(ShowOutlinePropertyInfo);
            }
            set {
                this.SetRawValue(ShowOutlinePropertyInfo, value);
            }
        }
        
        public bool OpenLinksExternally {
            get {
                return this.GetRawValue<bool>(OpenLinksExternallyPropertyInfo);
            }
            set {
                this.SetRawValue(OpenLinksExternallyPropertyInfo, value);
            }
        }
        
        public bool ConfirmDeletes {
            get {
                return this.GetRawValue<bool>(ConfirmDeletesPropertyInfo);
            }
            set {
                this.SetRawValue(ConfirmDeletesPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// The stored value and DesktopApp.RenderOptions are updated together on every set; the
        /// getter reads only the stored value.
        /// </summary>
        public bool AnimationsEnabled {
            get {
                return this.GetRawValue<bool>(AnimationsEnabledPropertyInfo);
            }
            set {
                this.SetRawValue(AnimationsEnabledPropertyInfo, value);
                // Applies the setting to rendering right away, after it has been stored.
                DesktopApp.RenderOptions.AnimationsEnabled = value;
            }
        }
        
        public bool ShowGrid {
            get {
                return this.GetRawValue<bool>(ShowGridPropertyInfo);
            }
            set {
                this.SetRawValue(ShowGridPropertyInfo, value);
            }
        }

        public bool IgnoreVersionHide
        {
            get
            {
                return this.GetRawValue<bool>(IgnoreVersionHidePropertyInfo);
            }
            set
            {
                // Returns early when the value is unchanged, so SetRawValue is called only on a
                // real change; the two update flags below follow the same rule.
                if ((this.IgnoreVersionHide == value))
                {
                    return;
                }
                this.SetRawValue(IgnoreVersionHidePropertyInfo, value);
            }
        }
        
        public bool AutoUpdateEnabled {
            get {
                return this.GetRawValue<bool>(AutoUpdateEnabledPropertyInfo);
            }
            set {
                if ((this.AutoUpdateEnabled == value)) {
                    return;
                }
                this.SetRawValue(AutoUpdateEnabledPropertyInfo, value);
            }
        }
        
        public bool BetaUpdatesEnabled {
            get {
                return this.GetRawValue<bool>(BetaUpdatesEnabledPropertyInfo);
            }
            set {
                if ((this.BetaUpdatesEnabled == value)) {
                    return;
                }
                this.SetRawValue(BetaUpdatesEnabledPropertyInfo, value);
            }
        }
        
        /// <summary>
        /// Adds rootType when add is true and removes it when false, writing the cached list back
        /// to the store only when it changes. A duplicate add or a remove of an absent type does
        /// nothing.
        /// </summary>
        public void AddToScrollingThoughtTypes(string rootType, bool add) {
            // Both branches call HasScrollingThoughtType before touching _scrollingThoughtTypes:
            // when add is false the first test stops at add, and the else-if then makes the call.
            // That call loads the cache, so the Add and Remove below never see a null field.
            if (add 
                        && (HasScrollingThoughtType(rootType) == false)) {
                this._scrollingThoughtTypes.Add(rootType);
                // The whole cached list is stored again after the change, so the stored list and
                // the cache stay the same.
                this.SetRawValue(ScrollingThoughtTypesPropertyInfo, this._scrollingThoughtTypes);
            }
            else if (((add == false) 
                        && HasScrollingThoughtType(rootType))) {
                // List.Remove drops only the first match; the duplicate check on add keeps at most
                // one copy of each type.
                this._scrollingThoughtTypes.Remove(rootType);
                this.SetRawValue(ScrollingThoughtTypesPropertyInfo, this._scrollingThoughtTypes);
            }
        }
        
        /// <summary>
        /// On first use, loads the stored list into the cache, or a new empty list if the store
        /// returns null; later calls use only the cache and do not re-read the store.
        /// </summary>
        public bool HasScrollingThoughtType(string rootTypeFriendly) {
            if ((_scrollingThoughtTypes == null)) {
                _scrollingThoughtTypes = this.GetRawValue<System.Collections.Generic.List<string>>(ScrollingThoughtTypesPropertyInfo);
                if ((_scrollingThoughtTypes == null)) {
                    _scrollingThoughtTypes = new System.Collections.Generic.List<string>();
                }
            }
            // Contains uses ordinal string equality, so type names that differ only in case count
            // as different.
            return _scrollingThoughtTypes.Contains(rootTypeFriendly);
        }
        /// <summary>
        /// Last access time that passed validation; DateTime.MinValue until one is accepted.
        /// </summary>
        private System.DateTime _validatedAccessTime = System.DateTime.MinValue;
        
        /// <summary>
        /// Passes the connection manager to ADataObject; all setting state then lives in the base
        /// store.
        /// </summary>
        public ClientData(WelreLio.Data.Connections.IClientDataConnectionManager connectionManager) : base(connectionManager) {
        }
        
        /// <summary>
        /// Registers a default for every key, then migrates the legacy notes setting and applies a
        /// launch client id. Strings, versions and lists go through SetDefault; the other types go
        /// through SetDefaultValue.
        /// </summary>
        protected override void InitializeDefaults() {
            // The base defaults come first, including the shared SyncEnabled key that is given a
            // default of true further down.
            base.InitializeDefaults();
            this.SetDefault<string>(ActiveBrainPropertyInfo, "");
            this.SetDefault<string>(ActiveDatabaseUriPropertyInfo, "");
            this.SetDefault<string>(ActiveDatabasePathPropertyInfo, "");
            this.SetDefault<string>(AdminManagerLocationPropertyInfo, "");
            this.SetDefaultValue<CoreFx.System.Drawing.RectangleF>(AdminManagerSizePropertyInfo, CoreFx.System.Drawing.RectangleF.Empty);
            this.SetDefaultValue<System.DateTime>(LastConnectionPropertyInfo, System.DateTime.MinValue);
            this.SetDefaultValue<int>(LastChecksumPropertyInfo, 0);
            this.SetDefaultValue<System.DateTime>(LastAccessTimePropertyInfo, System.DateTime.MinValue);
            this.SetDefaultValue<System.DateTime>(LastSyncPropertyInfo, System.DateTime.MinValue);
            this.SetDefault<string>(ProxyPropertyInfo, "");
            this.SetDefault<System.Version>(TabContentUpdateVersionNotifiedPropertyInfo, null);
            this.SetDefault<System.Version>(KioskUpdateCheckerRanForVersionPropertyInfo, null);
            this.SetDefault<System.Version>(DynamicMapsUpdateCheckerRanForVersionPropertyInfo, null);
            this.SetDefault<System.Version>(MapExporterRanForVersionPropertyInfo, null);
            // The terrain default is stored as text, matching the string-typed Terrain property.
            this.SetDefault<string>(TerrainPropertyInfo, WelreLio.Common.Preferences.TerrainType.Default.ToString());
            this.SetDefault<string>(AccessedScrollingThoughtTypesPropertyInfo, "");
            this.SetDefault<string>(LastRemoteServerPropertyInfo, null);
            this.SetDefault<string>(TrafficReportReferTokenPropertyInfo, null);
            this.SetDefault<string>(ClientIdPropertyInfo, null);
            this.SetDefault<System.Collections.Generic.List<StoredQuery>>(StoredQueriesPropertyInfo, null);
            this.SetDefault<string>(TotalWordingEvolutionTokenPropertyInfo, null);
            this.SetDefaultValue<int>(DesktopExplorerInstanceCountPropertyInfo, 0);
            // Seeds the web entity list from WebEntity.DefaultEntities instead of leaving it null,
            // unlike StoredQueries.
            this.SetDefault<System.Collections.Generic.List<WelreLio.Data.WebEntity>>(WebEntitiesPropertyInfo, WelreLio.Data.WebEntity.DefaultEntities);
            this.SetDefaultValue<double>(CurrentVersionPropertyInfo, -1d);
            this.SetDefaultValue<bool>(HighContrastModePropertyInfo, false);
            this.SetDefaultValue<System.Guid>(UpdateChannelIdPropertyInfo, WelreLio.Data.UpdateChannels.Ids.Release);
            this.SetDefaultValue<BrainLayout>(HomeNeighborhoodLayoutPropertyInfo, BrainLayout.Normal);
            this.SetDefaultValue<float>(ReferToMapZoomPropertyInfo, 1f);
            this.SetDefaultValue<bool>(ShowWelcomeTipsPropertyInfo, true);
            this.SetDefaultValue<bool>(FullScreenModePropertyInfo, false);
            this.SetDefaultValue<int>(StartupCountPropertyInfo, 0);
            this.SetDefaultValue<bool>(CompactModePropertyInfo, false);
            this.SetDefaultValue<bool>(AutoSaveEnabledPropertyInfo, true);
            this.SetDefaultValue<bool>(ShowLinkLabelsPropertyInfo, false);
            this.SetDefaultValue<bool>(RecentStuffIsExpandedPropertyInfo, false);
            this.SetDefaultValue<bool>(ReferToMapPinnedPropertyInfo, false);
            this.SetDefaultValue<bool>(LastNewsPublicationShownPropertyInfo, false);
            this.SetDefaultValue<bool>(SpellCheckEnabledPropertyInfo, false);
            this.SetDefaultValue<bool>(ShowSearchBarPropertyInfo, true);
            this.SetDefaultValue<bool>(ShowTimelinePropertyInfo, false);
            this.SetDefaultValue<bool>(ShowSyncStatusPropertyInfo, true);
            this.SetDefaultValue<bool>(WrapNotesPropertyInfo, false);
            this.SetDefaultValue<bool>(WelreLio.Data.ADataObject.SyncEnabledPropertyInfo, true);
            this.SetDefaultValue<WelreLio.Data.ViewMode>(DefaultViewModePropertyInfo, WelreLio.Data.ViewMode.Normal);
            this.SetDefaultValue<WelreLio.Common.Preferences.ProductEdition>(EditionPropertyInfo, WelreLio.Common.Preferences.ProductEdition.Standard);
            this.SetDefault<string>(LastNoticeContentPropertyInfo, "");
            this.SetDefaultValue<WelreLio.Common.Preferences.NotesPlacement>(NotesPositionPropertyInfo, WelreLio.Common.Preferences.NotesPlacement.Side);
            this.SetDefaultValue<WelreLio.Common.Preferences.DisplayTheme>(ThemePropertyInfo, WelreLio.Common.Preferences.DisplayTheme.Light);
            this.SetDefaultValue<bool>(ShowPinsBarPropertyInfo, false);
            // A new empty list is created on each call, so the scrolling-type default is never a
            // shared list instance.
            this.SetDefault<System.Collections.Generic.List<string>>(ScrollingThoughtTypesPropertyInfo, new System.Collections.Generic.List<string>());
            this.SetDefaultValue<bool>(ShowOutlinePropertyInfo, true);
            this.SetDefaultValue<bool>(OpenLinksExternallyPropertyInfo, false);
            this.SetDefaultValue<bool>(NotebookSearchResultThoughtModeOnlyTitlesPropertyInfo, false);
            this.SetDefaultValue<bool>(ConfirmDeletesPropertyInfo, true);
            this.SetDefaultValue<bool>(AnimationsEnabledPropertyInfo, true);
            this.SetDefaultValue<bool>(ShowGridPropertyInfo, false);
            this.SetDefaultValue<bool>(IgnoreVersionHidePropertyInfo, false);
            this.SetDefaultValue<bool>(AutoUpdateEnabledPropertyInfo, true);
            this.SetDefaultValue<bool>(BetaUpdatesEnabledPropertyInfo, false);
            bool showNotes;
            // Migration runs only when a legacy bool is stored: true becomes Bottom, false becomes
            // Hidden.
            if (this.TryGetStoredValue<bool>(LegacyShowNotesPropertyInfo, out showNotes)) {
                WelreLio.Common.Preferences.NotesPlacement placement = showNotes 
                            ? WelreLio.Common.Preferences.NotesPlacement.Bottom 
                            : WelreLio.Common.Preferences.NotesPlacement.Hidden;
                // The legacy value is removed before the new placement is written, so
                // TryGetStoredValue fails on later calls and the migration runs at most once.
                this.RemoveStoredValue(LegacyShowNotesPropertyInfo);
                // Written through the property, so the migrated placement replaces the Side
                // default registered above.
                this.NotesPosition = placement;
            }
            // A client id given at launch takes priority over the stored one and is written on
            // every initialization; with no launch id, the stored or default value is left alone.
            if ((LaunchArguments.ClientId != null)) {
                this.ClientId = LaunchArguments.ClientId;
            }
        }
    }
}
