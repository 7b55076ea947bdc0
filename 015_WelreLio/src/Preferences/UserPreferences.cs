/*
 * Keeps the user's application preferences as typed properties over the key/value store inherited
 * from SettingsObject. Each property reads and writes one entry through GetValue and SetValue,
 * using a key string that DecodeKey builds once when the type is initialized. A few properties add
 * logic on top of the plain read and write: license-expiry checking with a one-date cache, gating
 * sync on availability, forcing hardware acceleration off in remote sessions, pushing smooth
 * scrolling to the renderer, and storing hidden item ids as JSON. InitializeDefaults registers a
 * fallback for every key, then migrates the legacy animation setting and applies any server URL
 * given at startup.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using WelreLio.Common;
using WelreLio.Common.Options;
using WelreLio.Data;
using WelreLio.Data.Connections;
using WelreLio.Data.Defaults;

namespace WelreLio.Preferences;

public class UserPreferences : SettingsObject {
  /// <summary>
  /// Loaded the first time HasFlag runs, then kept as the working copy of the stored flag list.
  /// SetFlag edits this list and writes it back.
  /// </summary>
  private List<string> flags;
  /// <summary>
  /// The last expiration date that passed the license check. It starts at DateTime.MinValue, so a
  /// stored MinValue is returned without calling the license check at all.
  /// </summary>
  private DateTime verifiedExpirationDate = DateTime.MinValue;

  public string UserName {
    get => GetValue<string>(UserNameKey);
    set => SetValue(UserNameKey, value);
  }

  public string UserEmail {
    get => GetValue<string>(UserEmailKey);
    set => SetValue(UserEmailKey, value);
  }

  public string AccountId {
    get => GetValue<string>(AccountIdKey);
    set => SetValue(AccountIdKey, value);
  }

  public string AccessToken {
    get => GetValue<string>(AccessTokenKey);
    set => SetValue(AccessTokenKey, value);
  }

  public RectangleF WindowBounds {
    get => GetValue<RectangleF>(WindowBoundsKey);
    set => SetValue(WindowBoundsKey, value);
  }

  public DateTime LastSyncTime {
    get => GetValue<DateTime>(LastSyncTimeKey);
    set => SetValue(LastSyncTimeKey, value);
  }

  public int LicenseSeats {
    get => GetValue<int>(LicenseSeatsKey);
    set => SetValue(LicenseSeatsKey, value);
  }

  public string LicenseCode {
    get => GetValue<string>(LicenseCodeKey);
    set => SetValue(LicenseCodeKey, value);
  }

  public DateTime ExpirationDate {
    get {
      // Returns the stored date unchanged when it equals the cached verified date. Otherwise the
      // date is checked against the current seat count, edition and license code, and is cached
      // only if the check passes. A date that fails the check reads as DateTime.MinValue, but the
      // stored value is left as it is.
      var date = GetValue<DateTime>(ExpirationDateKey);
      if (date == verifiedExpirationDate) return date;
      if (App.Licensing.IsValidExpiration(date, LicenseSeats, Edition, LicenseCode))
      {
        verifiedExpirationDate = date;
        return date;
      }

      return DateTime.MinValue;
    }
    // The setter writes the raw date with no check. Validation happens only when the value is
    // read.
    set => SetValue(ExpirationDateKey, value);
  }

  public DateTime LastUpdateCheck {
    get => GetValue<DateTime>(LastUpdateCheckKey);
    set => SetValue(LastUpdateCheckKey, value);
  }

  public ProductEdition Edition {
    get => GetValue<ProductEdition>(EditionKey);
    set => SetValue(EditionKey, value);
  }

  /// <summary>
  /// Turns text into a key by XORing each character with a mask that depends on its position. The
  /// base offset is the sum of the first four seed characters, cast to char, so it wraps modulo
  /// 65536. Because XOR with the same mask undoes itself, running the result through again with the
  /// same seed gives back the input.
  /// </summary>
  private static string DecodeKey(string text, string seed) {
    var offset = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
    var chars = text.ToCharArray();
    for (var i = 0; i < chars.Length; i++) {
      // % binds tighter than ^, so the mask is (offset + i * 7) % 255, a value from 0 to 254. For
      // example, with an offset of 100, the character at index 2 is XORed with 114, and the one at
      // index 40 is XORed with (100 + 280) % 255 = 125.
      chars[i] = (char)(chars[i] ^ (offset + i * 7) % 255);
    }
    return new string(chars);
  }

  public string ProxyAddress {
    get => GetValue<string>(ProxyAddressKey);
    set => SetValue(ProxyAddressKey, value);
  }

  public Version LastRunVersion {
    get => GetValue<Version>(LastRunVersionKey);
    set => SetValue(LastRunVersionKey, value);
  }

  public Version SkippedVersion {
    get => GetValue<Version>(SkippedVersionKey);
    set => SetValue(SkippedVersionKey, value);
  }

  public Version LatestVersion {
    get => GetValue<Version>(LatestVersionKey);
    set => SetValue(LatestVersionKey, value);
  }

  public Version NotifiedVersion {
    get => GetValue<Version>(NotifiedVersionKey);
    set => SetValue(NotifiedVersionKey, value);
  }

  public string UpdateChannel {
    get => GetValue<string>(UpdateChannelKey);
    set => SetValue(UpdateChannelKey, value);
  }

  /// <summary>
  /// The set is stored as a JSON string, not as a collection. Each read deserializes a new HashSet,
  /// so changes made to the returned set are stored only when the set is assigned back through the
  /// setter.
  /// </summary>
  public HashSet<Guid> HiddenItemIds {
    get {
      var ids = JsonConvert.DeserializeObject<HashSet<Guid>>(GetValue<string>(HiddenItemIdsKey));
      // When deserialization yields null, an empty set is returned, so callers never get null.
      return ids ?? new HashSet<Guid>();
    }
    set {
      // Assigning null stores an empty string, the same value InitializeDefaults registers as the
      // default.
      var json = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);
      SetValue(HiddenItemIdsKey, json);
    }
  }

  public string LastBrainPath {
    get => GetValue<string>(LastBrainPathKey);
    set => SetValue(LastBrainPathKey, value);
  }

  public string LastExportFolder {
    get => GetValue<string>(LastExportFolderKey);
    set => SetValue(LastExportFolderKey, value);
  }

  public string LastImportFolder {
    get => GetValue<string>(LastImportFolderKey);
    set => SetValue(LastImportFolderKey, value);
  }

  public string ServerUrl {
    get => GetValue<string>(ServerUrlKey);
    set => SetValue(ServerUrlKey, value);
  }

  public List<RecentBrain> RecentBrains {
    get => GetValue<List<RecentBrain>>(RecentBrainsKey);
    set => SetValue(RecentBrainsKey, value);
  }

  public int StartupCount {
    get => GetValue<int>(StartupCountKey);
    set => SetValue(StartupCountKey, value);
  }

  public List<ToolbarItem> ToolbarItems {
    get => GetValue<List<ToolbarItem>>(ToolbarItemsKey);
    set => SetValue(ToolbarItemsKey, value);
  }

  public double ZoomLevel {
    get => GetValue<double>(ZoomLevelKey);
    set => SetValue(ZoomLevelKey, value);
  }

  public Guid ThemeId {
    get => GetValue<Guid>(ThemeIdKey);
    set => SetValue(ThemeIdKey, value);
  }

  public LayoutMode Layout {
    get => GetValue<LayoutMode>(LayoutKey);
    set => SetValue(LayoutKey, value);
  }

  public float FontScale {
    get => GetValue<float>(FontScaleKey);
    set => SetValue(FontScaleKey, value);
  }

  public bool ShowHiddenThoughts {
    get => GetValue<bool>(ShowHiddenThoughtsKey);
    set => SetValue(ShowHiddenThoughtsKey, value);
  }

  public bool ShowThoughtIds {
    get => GetValue<bool>(ShowThoughtIdsKey);
    set => SetValue(ShowThoughtIdsKey, value);
  }

  public bool OpenLastBrainOnStart {
    get => GetValue<bool>(OpenLastBrainOnStartKey);
    set => SetValue(OpenLastBrainOnStartKey, value);
  }

  public bool DisableAnimations {
    get => GetValue<bool>(DisableAnimationsKey);
    set => SetValue(DisableAnimationsKey, value);
  }

  public bool DebugLogging {
    get => GetValue<bool>(DebugLoggingKey);
    set => SetValue(DebugLoggingKey, value);
  }

  public bool CheckForUpdates {
    get => GetValue<bool>(CheckForUpdatesKey);
    set => SetValue(CheckForUpdatesKey, value);
  }

  public bool UseBetaUpdates {
    get => GetValue<bool>(UseBetaUpdatesKey);
    set => SetValue(UseBetaUpdatesKey, value);
  }

  public bool IsRegistered {
    get => GetValue<bool>(IsRegisteredKey);
    set => SetValue(IsRegisteredKey, value);
  }

  public int TipIndex {
    get => GetValue<int>(TipIndexKey);
    set => SetValue(TipIndexKey, value);
  }

  public bool SpellCheckDisabled {
    get => GetValue<bool>(SpellCheckDisabledKey);
    set => SetValue(SpellCheckDisabledKey, value);
  }

  public bool ShowWelcome {
    get => GetValue<bool>(ShowWelcomeKey);
    set => SetValue(ShowWelcomeKey, value);
  }

  public bool ShowTimeline {
    get => GetValue<bool>(ShowTimelineKey);
    set => SetValue(ShowTimelineKey, value);
  }

  public bool ShowDistantThoughts {
    get => GetValue<bool>(ShowDistantThoughtsKey);
    set => SetValue(ShowDistantThoughtsKey, value);
  }

  public bool ShowSearchBar {
    get => GetValue<bool>(ShowSearchBarKey);
    set => SetValue(ShowSearchBarKey, value);
  }

  public bool UseHardwareAcceleration {
    // In a remote session this always reads false, but the stored choice is kept. It applies again
    // once the session is no longer remote.
    get => RuntimeInfo.IsRemoteSession ? false : GetValue<bool>(UseHardwareAccelerationKey);
    set => SetValue(UseHardwareAccelerationKey, value);
  }

  public bool ShowAttachments {
    get => GetValue<bool>(ShowAttachmentsKey);
    set => SetValue(ShowAttachmentsKey, value);
  }

  public AnimationMode Animation {
    get => GetValue<AnimationMode>(AnimationKey);
    set => SetValue(AnimationKey, value);
  }

  public LinkStyle LinkCurveStyle {
    get => GetValue<LinkStyle>(LinkStyleKey);
    set => SetValue(LinkStyleKey, value);
  }

  public bool SyncEnabled {
    // The effective value is the stored flag ANDed with App.IsSyncAvailable. Because of this, the
    // stored value can be true while the property reads false.
    get => GetValue<bool>(SyncEnabledKey) && App.IsSyncAvailable;
    set {
      // The comparison is against the effective value, not the stored one. For example, if sync is
      // unavailable and the stored flag is true, assigning false returns here because SyncEnabled
      // already reads false, and the stored flag stays true.
      if (value == SyncEnabled) return;
      // Turning sync on while it is unavailable shows a localized message and returns without
      // storing anything. Turning it off is always stored.
      if (!App.IsSyncAvailable && value) {
        // The dialog's title and body text are looked up through Localizer using ids that
        // DecodeKey produces.
        App.Dialogs.ShowMessage(Localizer.GetText(DecodeKey("", "£\u0019\u0092¢ÙJ¨\u001B"), 0, false),
          Localizer.GetText(DecodeKey("|3-*\u00139\r\u001F\u001B\u0016î©ÝåùÏÆÒÐÚ¥¦½µ\u0085\u00A0\u009E§\u008Ci", "z*\u0085\u0010\t"), 0, false));
        return;
      }
      SetValue(SyncEnabledKey, value);
    }
  }

  public ThoughtSortOrder SortOrder {
    get => GetValue<ThoughtSortOrder>(SortOrderKey);
    set => SetValue(SortOrderKey, value);
  }

  public bool ShowFullPaths {
    get => GetValue<bool>(ShowFullPathsKey);
    set => SetValue(ShowFullPathsKey, value);
  }

  public bool ConfirmDelete {
    get => GetValue<bool>(ConfirmDeleteKey);
    set => SetValue(ConfirmDeleteKey, value);
  }

  public bool ShowStatusBar {
    get => GetValue<bool>(ShowStatusBarKey);
    set => SetValue(ShowStatusBarKey, value);
  }

  public bool ShowToolbar {
    get => GetValue<bool>(ShowToolbarKey);
    set => SetValue(ShowToolbarKey, value);
  }

  public bool SmoothScrolling {
    get => GetValue<bool>(SmoothScrollingKey);
    set {
      // Every assignment, including one that repeats the current value, writes the store and then
      // pushes the value to App.Renderer so rendering picks it up right away.
      SetValue(SmoothScrollingKey, value);
      App.Renderer.SmoothScrolling = value;
    }
  }

  public bool ShowGrid {
    get => GetValue<bool>(ShowGridKey);
    set => SetValue(ShowGridKey, value);
  }

  public bool CompactMode {
    get => GetValue<bool>(CompactModeKey);
    set {
      // Skips the write when the value is unchanged. The same guard is used for ShowPins and
      // ShowTags.
      if (value == CompactMode) return;
      SetValue(CompactModeKey, value);
    }
  }

  public bool ShowPins {
    get => GetValue<bool>(ShowPinsKey);
    set {
      if (value == ShowPins) return;
      SetValue(ShowPinsKey, value);
    }
  }

  public bool ShowTags {
    get => GetValue<bool>(ShowTagsKey);
    set {
      if (value == ShowTags) return;
      SetValue(ShowTagsKey, value);
    }
  }

  /// <summary>
  /// Adds the name only if it is absent and removes it only if it is present. Enabling a flag twice
  /// therefore never creates a duplicate, and disabling a missing flag does nothing. The store is
  /// rewritten only when the list actually changes.
  /// </summary>
  public void SetFlag(string name, bool enabled) {
    // HasFlag is called on whichever branch uses the list: here it runs because enabled is true,
    // and below it runs because enabled is false. This guarantees flags is loaded before Add or
    // Remove touches it.
    if (enabled && !HasFlag(name)) {
      flags.Add(name);
      // The cached list instance itself is passed to SetValue after it is changed.
      SetValue(FlagsKey, flags);
      return;
    }

    if (!enabled && HasFlag(name)) {
      flags.Remove(name);
      SetValue(FlagsKey, flags);
    }
  }

  /// <summary>
  /// Fills the cache on first use from the stored list, falling back to a new empty list if the
  /// store returns null. Later calls reuse the cached list and do not read the store again.
  /// </summary>
  public bool HasFlag(string name) =>
    (flags ??= GetValue<List<string>>(FlagsKey) ?? new List<string>()).Contains(name);

  /// <summary>
  /// All storage access goes through the connection manager handed to the base SettingsObject.
  /// </summary>
  public UserPreferences(IClientDataConnectionManager connectionManager) : base(connectionManager) { }

  protected override void InitializeDefaults() {
    // The base defaults are registered first, and this class then adds one fallback for each of
    // its own keys.
    base.InitializeDefaults();
    SetDefault(UserNameKey, "");
    SetDefault(UserEmailKey, "");
    SetDefault(AccountIdKey, "");
    SetDefault(AccessTokenKey, "");
    // WindowBounds, LastSyncTime, ExpirationDate and LastUpdateCheck default to empty or minimum
    // values. A MinValue expiration matches the initial verifiedExpirationDate, so it reads back
    // without a license check.
    SetDefaultValue(WindowBoundsKey, RectangleF.Empty);
    SetDefaultValue(LastSyncTimeKey, DateTime.MinValue);
    SetDefaultValue(LicenseSeatsKey, 0);
    SetDefaultValue(ExpirationDateKey, DateTime.MinValue);
    SetDefaultValue(LastUpdateCheckKey, DateTime.MinValue);
    SetDefault(LicenseCodeKey, "");
    // The four version keys and the path and URL keys default to null, so readers must handle a
    // missing value.
    SetDefault<Version>(LastRunVersionKey, null);
    SetDefault<Version>(SkippedVersionKey, null);
    SetDefault<Version>(LatestVersionKey, null);
    SetDefault<Version>(NotifiedVersionKey, null);
    // The interpolated string stores the enum member's name, the same string form UpdateChannel
    // returns.
    SetDefault(UpdateChannelKey, $"{ReleaseChannel.Stable}");
    // The empty string matches what the HiddenItemIds setter writes for null, and the getter turns
    // it into an empty set.
    SetDefault(HiddenItemIdsKey, "");
    SetDefault<string>(LastBrainPathKey, null);
    SetDefault<string>(LastExportFolderKey, null);
    SetDefault<string>(ServerUrlKey, null);
    SetDefault<List<RecentBrain>>(RecentBrainsKey, null);
    SetDefault<string>(LastImportFolderKey, null);
    SetDefaultValue(StartupCountKey, 0);
    SetDefault(ToolbarItemsKey, ToolbarItem.DefaultItems);
    SetDefaultValue(ZoomLevelKey, -1d);
    SetDefaultValue(IsRegisteredKey, false);
    SetDefaultValue(ThemeIdKey, ThemeIds.Default);
    SetDefaultValue(LayoutKey, LayoutMode.Normal);
    SetDefaultValue(FontScaleKey, 1f);
    SetDefaultValue(CheckForUpdatesKey, true);
    SetDefaultValue(UseBetaUpdatesKey, false);
    SetDefaultValue(TipIndexKey, 0);
    SetDefaultValue(SpellCheckDisabledKey, false);
    SetDefaultValue(ShowWelcomeKey, true);
    SetDefaultValue(ShowTimelineKey, false);
    SetDefaultValue(ShowHiddenThoughtsKey, false);
    SetDefaultValue(ShowThoughtIdsKey, false);
    SetDefaultValue(DisableAnimationsKey, false);
    SetDefaultValue(DebugLoggingKey, false);
    SetDefaultValue(ShowSearchBarKey, true);
    SetDefaultValue(ShowAttachmentsKey, false);
    SetDefaultValue(UseHardwareAccelerationKey, true);
    SetDefaultValue(ShowDistantThoughtsKey, false);
    // Sync is stored as enabled by default, but SyncEnabled still reads false wherever sync is
    // unavailable.
    SetDefaultValue(SyncEnabledKey, true);
    SetDefaultValue(SortOrderKey, ThoughtSortOrder.Default);
    SetDefaultValue(EditionKey, ProductEdition.Standard);
    SetDefault(ProxyAddressKey, "");
    SetDefaultValue(AnimationKey, AnimationMode.Normal);
    SetDefaultValue(LinkStyleKey, LinkStyle.Curved);
    SetDefaultValue(ShowFullPathsKey, false);
    // This default is what HasFlag loads when no flags have been saved.
    SetDefault(FlagsKey, new List<string>());
    SetDefaultValue(ConfirmDeleteKey, true);
    SetDefaultValue(ShowStatusBarKey, false);
    SetDefaultValue(OpenLastBrainOnStartKey, false);
    SetDefaultValue(ShowToolbarKey, true);
    SetDefaultValue(SmoothScrollingKey, true);
    SetDefaultValue(ShowGridKey, false);
    SetDefaultValue(CompactModeKey, false);
    SetDefaultValue(ShowPinsKey, true);
    SetDefaultValue(ShowTagsKey, false);
    // Migration runs after the defaults are registered, so the assignment below overrides the
    // AnimationMode.Normal default. True maps to Full and false to None. The old key is removed,
    // so the migration runs only once.
    if (TryGetValue<bool>(LegacyAnimationKey, out var legacyAnimation)) {
      var animation = legacyAnimation ? AnimationMode.Full : AnimationMode.None;
      RemoveValue(LegacyAnimationKey);
      Animation = animation;
    }

    // A server URL passed on the command line overwrites the stored one every time defaults are
    // initialized. Without such an argument, the stored value is kept.
    if(StartupArguments.ServerUrl != null) ServerUrl = StartupArguments.ServerUrl;

  }

  /// <summary>
  /// Each key below is computed once by DecodeKey during static initialization, which completes
  /// before any instance constructor runs, so the keys are ready for InitializeDefaults and for
  /// every accessor. Changing the arguments for a key changes the entry name, and the property then
  /// no longer reads values saved under the earlier name.
  /// </summary>
  private static readonly string WindowBoundsKey = DecodeKey("éêû÷×ÎÀÑÓ´ä³·ª\u0088\u0089\u0087", "\u008AÊJäq");
  private static readonly string UserNameKey = DecodeKey(",/<4O\u000B\u000E\u0002\u0018ãäàà", "");
  private static readonly string UserEmailKey = DecodeKey("ãò÷ñ\u0088ËÝÕ¦¤µ£¶\u008A\u0088", "jB\tÔgjî");
  private static readonly string AccountIdKey = DecodeKey("x{pH\u0003G^#;3?*\0\u0014\u0007", "ÐÙ=)ß¾\u009E\u0096");
  private static readonly string AccessTokenKey = DecodeKey("", "M\u0094S¯`^þ\u0084¯\u0096{P°");
  private static readonly string LastSyncTimeKey = DecodeKey("", "K\u0099{·");
  private static readonly string LastRunVersionKey = DecodeKey("\u000BõèòîÄ\u0086ßÓÓ\u00A0¢¼¾\u0095\u0097\u008A\u0094\u0088a}wkSNA[", "");
  private static readonly string SkippedVersionKey = DecodeKey("«\u0095\u0088\u0092\u008Eg'yppJ^VL$:<?2\n", "\u009BR-Ã{");
  private static readonly string LatestVersionKey = DecodeKey("uwjthF\u0004X_Q)?1+\u0003\0\u0014\u0001\u001B÷ÿúõÏ", "¢¤\u0013¥");
  private static readonly string NotifiedVersionKey = DecodeKey("p|w{UM\u0001Z\\7?$<\u0012\u0014\u0007\u001A\u0012öúõùëÃÉÀÔ", "");
  private static readonly string UpdateChannelKey = DecodeKey("óýðúÖÌ\u009EÔÖ¤¢½¿\u008D", "");
  private static readonly string HiddenItemIdsKey = DecodeKey("", "");
  private static readonly string RecentBrainsKey = DecodeKey("e{buIDOAU,$\u007F++\u0007\u0019\u0011", "~ÒñÀ\u0012Å");
  private static readonly string LastBrainPathKey = DecodeKey("", "");
  private static readonly string LastExportFolderKey = DecodeKey("", "q\u008A£¹ßXöæ9;");
  private static readonly string ServerUrlKey = DecodeKey("", "_\u0082¸\u0015èLAb3©·v");
  private static readonly string LastImportFolderKey = DecodeKey("SJ^U0&>0.M\u0006\u0010\u000B\u000BõèøþÁÝÕÓØª\u00A0·¿\u0093", "éÊ¾°v\u0094ê\n\u0007¯");
  private static readonly string ToolbarItemsKey = DecodeKey("äÿÃÛÊ×Ï§£üª\u0085\u0086\u009C\u0096\u0094aeupNB\\P_,85+", "ø¤Ì)¤1\u0091!=ß");
  private static readonly string StartupCountKey = DecodeKey("M$*<3<\u0016\u0008\u001AWóâïçÿËÏßßÖ¨¨½µ\u0086\u008C\u0088", "oý(¤$¨\u0010");
  private static readonly string ZoomLevelKey = DecodeKey("^X9(;!r\0\u0005\u001F\u000C\u001AèùçëÎÀÄÃÛ·", "");
  private static readonly string ThemeIdKey = DecodeKey("", "û©û=");
  private static readonly string LayoutKey = DecodeKey("ÁÜÙ°¤±¬\u0087\u009BÞ\u0084\u009DgaqvMMU", "");
  private static readonly string FontScaleKey = DecodeKey("", "\u008Cå»º\u0007EP");
  private static readonly string SpellCheckDisabledKey = DecodeKey("bkEAKGY-)4+q\u0013\u001D\u0010\u001AöìóøðÑÉÝÎ®¦§¹«\u0081\u0099", "¦Üí\u00A0\u008D\u0090");
  private static readonly string ShowWelcomeKey = DecodeKey("", "");
  private static readonly string ShowTimelineKey = DecodeKey("", "~³RààºË\u0095öý");
  private static readonly string ShowHiddenThoughtsKey = DecodeKey("w|pzFXTV\\#>z(\t\0\0\u0016\u000BñäöôÕÁÌ×É\u00AD¤¼ª\u0083\u0095\u008B\u0090\u0092", "");
  private static readonly string DisableAnimationsKey = DecodeKey("ñúêðøÖÎÜÚ¥´à¼¯\u0080\u0098\u0094\u0099tbz}sVMYL[/,84\u0005\u000C\u0008\u0007\u001Fëèöþ", "Ñ\u001E?RðÙk(\u0082~°ÜTçDP");
  private static readonly string DebugLoggingKey = DecodeKey("jSMISO!%1<\u0013I\u0007\u0006\u0008ëåäÿ÷ÒÝÆÔ²¬¢£·\u0080\u009F\u0097\u0093ce\u007Fp{]\\RT%-+", "");
  private static readonly string ShowDistantThoughtsKey = DecodeKey("ÙÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ\u009CqxryIEJXI .&8\t\u000B\u001D\u0002\u0014æäþèúÈÄÚÜ", "");
  private static readonly string IsRegisteredKey = DecodeKey("", "");
  private static readonly string ShowSearchBarKey = DecodeKey("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u008A\u009B\u009F`hw\u007FEJ]YJ7. ", "ý.\u000Cc\u0013");
  private static readonly string ShowToolbarKey = DecodeKey("ãèÄÎÊÄØª¨·ªÎ\u0094\u0086\u009A\u008BehqvUIZFS-(#96\u0008\u001E\u0018\u0012ñý", "b\u0087\u009C\rÂÓ&M");
  private static readonly string ShowAttachmentsKey = DecodeKey("{`|FB\\PR /\"v7\u000F\t\u00119ðèùùÐÄÁÖó¯\u009C®´", "IåY\u0082Ö\t¹--");
  private static readonly string UseHardwareAccelerationKey = DecodeKey("]F^$,\"20\u0006\t\0TäåíóùÀÎÖØ´³¯¶´\u008E\u008F\u009F\u008CpukcuF]", "V\u00AD¹o¼§");
  private static readonly string AnimationKey = DecodeKey("", "¸¼]æèÇ\u0014G\u000FnÜ\t");
  private static readonly string CheckForUpdatesKey = DecodeKey("æïÁÍ×Ë¥©\u00AD°¯Í\u0099\u0099\u0097wsge}WYEYM28$", "ÅêT\u0091\u008F");
  private static readonly string UseBetaUpdatesKey = DecodeKey("ÐÕËÓÙ±¯¿»º\u0095Ã\u0080\u008Eqd~~yQIGL#;>>0\u0002", "");
  private static readonly string TipIndexKey = DecodeKey("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u008DhxacpFN@", "");
  private static readonly string ShowThoughtIdsKey = DecodeKey("üáÿÇÍÝÓÓ§®¡÷\u0093\u008F\u0081\u0082\u009Dp\u007FszHJK[H4\"461\t\u0019\u0011\u0008ëúõúîÑÕ", ".\n_ô?7XæJôÞ×");
  private static readonly string SortOrderKey = DecodeKey("ÒÛÕÑÛ·©½¹\u0084\u009BÁ\u0094\u008Fde}iRG]B^6\"&<\u0012\u000E\u000F", "ºâE¿'u");
  private static readonly string ShowFullPathsKey = DecodeKey("chDNJDX*(7*N\u0012\u001D\u0010\u001Föùå÷òËÈÚÎ±", "\u0086\u008C\u0016é\"@ðB@S4,¡");
  private static readonly string FlagsKey = DecodeKey("\u008Dwiu\u007FSMAUX7e:0\u0004\u0003\u000B\u001B\u001FìçüùñÂÞ", "");
  private static readonly string ConfirmDeleteKey = DecodeKey("", "c¿RHw\u0081¢¼Ê");
  private static readonly string ShowStatusBarKey = DecodeKey("\u009A\u0083\u009Dfb|pr@OB\u0016^39;.\u0012\r\u0011\u0003\u001BãþöÿÎÆÃÏ", "");
  private static readonly string OpenLastBrainOnStartKey = DecodeKey("\u0005\u000EæìôêúÈÎÑÈì½¿¢½\u008D\u0089\u0080\u009Bqd\u007Fbm@IE_/<<", "\u0005Ð¦øÕ?");
  private static readonly string SmoothScrollingKey = DecodeKey("", "|¦\u000E\u00199\rÕ5\u009A¡GÖ+CÃ^");
  private static readonly string LinkStyleKey = DecodeKey("", "b'(\r\u0012®p¬Í");
  private static readonly string ShowGridKey = DecodeKey("", "í/NðQÕTå\u0010");
  private static readonly string CompactModeKey = DecodeKey("", "§z]F]");
  private static readonly string ShowPinsKey = DecodeKey("", "äi\u0080ë\u008AâyÃ");
  private static readonly string ShowTagsKey = DecodeKey("", "");
  /// <summary>
  /// This key is used only by the migration in InitializeDefaults, which reads it and then removes
  /// it.
  /// </summary>
  private static readonly string LegacyAnimationKey = DecodeKey("\u0088rbhpnFDR]Lh ;-\u0007\u000F\u0019\u001B\u001BöãýþÏÌ", "Ê×-)D¬.µ¤ì©");
  /// <summary>
  /// LicenseSeats, ExpirationDate, LicenseCode and Edition all feed the expiration check in the
  /// ExpirationDate getter.
  /// </summary>
  private static readonly string LicenseSeatsKey = DecodeKey("", "±1\u000CÁ3\u008Dd¸");
  private static readonly string ExpirationDateKey = DecodeKey("", "tlú\u000Bè±A");
  private static readonly string LicenseCodeKey = DecodeKey("", "uÌÎ=YGám");
  private static readonly string EditionKey = DecodeKey("ûàüÆÂÜÐÒ\u00A0¯¢ö«\u009F\u009D\u0091", "AsÝøt^\u0082\u0084");
  private static readonly string ProxyAddressKey = DecodeKey("U^V\\$:*8>\u0001\u0018\\\u0014åôýôûÆ", "\u008A\u009D:Â0+àgK\u0086Òl½");
  /// <summary>
  /// Stores when updates were last checked. It defaults to DateTime.MinValue in InitializeDefaults.
  /// </summary>
  private static readonly string LastUpdateCheckKey = DecodeKey("\u001B\0\u001CæâüðòÀÏÂ\u0096Ö¨¾\u00A0", "");
}
