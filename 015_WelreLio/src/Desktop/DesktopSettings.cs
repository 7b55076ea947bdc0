/*
 * Typed desktop settings built on the keyed store in SettingsBase, where each property reads and
 * writes one stored value through GetValue and SetValue under a static key string. The key strings
 * are built once, when the type initializes, by passing stored character data through Decode.
 * InitializeDefaults registers a default for every key. It then moves a legacy backup flag into
 * BackupMode and applies any startup server override. A few properties carry extra logic:
 * LicenseDate passes through a licensing check with a cached last-valid date, CloudSyncEnabled
 * depends on cloud availability, DismissedItemIds round-trips through JSON text, and the
 * enabled-options list is loaded lazily into a field that SetOption and IsOptionSet share.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Options;

namespace WelreLio.Desktop
{
	/// <summary>
	/// SettingsBase owns the actual storage. CloudSyncKey is the only key used here that this class
	/// does not declare; every other key is a private static field further down.
	/// </summary>
	public class DesktopSettings : WelreLio.Core.SettingsBase
	{
		/// <summary>
		/// Cache of the enabled-options list. It stays null until IsOptionSet first loads it. After
		/// that, SetOption edits this same list in place and writes the whole list back to the
		/// store.
		/// </summary>
		private List<string> enabledOptions;

		/// <summary>
		/// Plain properties like this one pass straight through to the base store. The key picks
		/// the stored slot, and the value returned before any write is the default registered in
		/// InitializeDefaults.
		/// </summary>
		public string AccountName
		{
			get
			{
				return base.GetValue<string>(AccountNameKey);
			}
			set
			{
				base.SetValue(AccountNameKey, value);
			}
		}

		public string AccountId
		{
			get
			{
				return base.GetValue<string>(AccountIdKey);
			}
			set
			{
				base.SetValue(AccountIdKey, value);
			}
		}

		public string ServerName
		{
			get
			{
				return base.GetValue<string>(ServerNameKey);
			}
			set
			{
				base.SetValue(ServerNameKey, value);
			}
		}

		/// <summary>
		/// Builds a seed by adding the key's first four characters and casting the sum to char; a
		/// sum above 65535 wraps. Each text character is then XORed with (seed + i * 7) % 255.
		/// Because % binds tighter than ^, the mask always falls in 0..254. For example, key
		/// characters summing to 394 give masks of 139 at i = 0 and 146 at i = 1. Key characters
		/// after the fourth have no effect. XOR undoes itself, so running the result through Decode
		/// again with the same key returns the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The step of 7 per position makes the mask differ from one character to the next,
				// so repeated input characters do not produce repeated output.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public string LastBrainPath
		{
			get
			{
				return base.GetValue<string>(LastBrainPathKey);
			}
			set
			{
				base.SetValue(LastBrainPathKey, value);
			}
		}

		public RectangleF WindowBounds
		{
			get
			{
				return base.GetValue<RectangleF>(WindowBoundsKey);
			}
			set
			{
				base.SetValue(WindowBoundsKey, value);
			}
		}

		public DateTime LastUpdateCheck
		{
			get
			{
				return base.GetValue<DateTime>(LastUpdateCheckKey);
			}
			set
			{
				base.SetValue(LastUpdateCheckKey, value);
			}
		}

		public int LicenseDays
		{
			get
			{
				return base.GetValue<int>(LicenseDaysKey);
			}
			set
			{
				base.SetValue(LicenseDaysKey, value);
			}
		}

		public string LicenseCode
		{
			get
			{
				return base.GetValue<string>(LicenseCodeKey);
			}
			set
			{
				base.SetValue(LicenseCodeKey, value);
			}
		}

		/// <summary>
		/// Reads go through a validity check, while writes store the date as given, without any
		/// check.
		/// </summary>
		public DateTime LicenseDate
		{
			get
			{
				DateTime dateTime = base.GetValue<DateTime>(LicenseDateKey);
				// If the date equals the cached last-valid date, it is returned without calling
				// the licensing service again. The cache starts at DateTime.MinValue, so a stored
				// MinValue also returns directly, which is the same value the failure path
				// returns.
				if (dateTime == lastValidLicenseDate)
				{
					return dateTime;
				}
				// Validity depends on the date together with LicenseDays, Edition and LicenseCode,
				// all read from this same store.
				if (AppState.Licensing.IsDateValid(dateTime, LicenseDays, Edition, LicenseCode))
				{
					// Only a date that passed the check is cached, so later reads of the same date
					// skip the call.
					this.lastValidLicenseDate = dateTime;
					return dateTime;
				}
				// A date that fails the check reads as DateTime.MinValue, not as the stored value.
				return DateTime.MinValue;
			}
			set
			{
				base.SetValue(LicenseDateKey, value);
			}
		}

		public DateTime FirstRunDate
		{
			get
			{
				return base.GetValue<DateTime>(FirstRunDateKey);
			}
			set
			{
				base.SetValue(FirstRunDateKey, value);
			}
		}

		public Edition Edition
		{
			get
			{
				return base.GetValue<Edition>(EditionKey);
			}
			set
			{
				base.SetValue(EditionKey, value);
			}
		}

		public string RegistrationName
		{
			get
			{
				return base.GetValue<string>(RegistrationNameKey);
			}
			set
			{
				base.SetValue(RegistrationNameKey, value);
			}
		}

		public Version LastRunVersion
		{
			get
			{
				return base.GetValue<Version>(LastRunVersionKey);
			}
			set
			{
				base.SetValue(LastRunVersionKey, value);
			}
		}

		public Version PreviousVersion
		{
			get
			{
				return base.GetValue<Version>(PreviousVersionKey);
			}
			set
			{
				base.SetValue(PreviousVersionKey, value);
			}
		}

		public Version SkippedVersion
		{
			get
			{
				return base.GetValue<Version>(SkippedVersionKey);
			}
			set
			{
				base.SetValue(SkippedVersionKey, value);
			}
		}

		public Version NotifiedVersion
		{
			get
			{
				return base.GetValue<Version>(NotifiedVersionKey);
			}
			set
			{
				base.SetValue(NotifiedVersionKey, value);
			}
		}

		public string StyleName
		{
			get
			{
				return base.GetValue<string>(StyleNameKey);
			}
			set
			{
				base.SetValue(StyleNameKey, value);
			}
		}

		/// <summary>
		/// Stored as JSON text, not as a set. Each read deserializes a fresh HashSet, so adding to
		/// or removing from the returned set changes nothing stored until the set is assigned back
		/// through the setter.
		/// </summary>
		public HashSet<Guid> DismissedItemIds
		{
			get
			{
				HashSet<Guid> hashSet = JsonConvert.DeserializeObject<HashSet<Guid>>(base.GetValue<string>(DismissedItemIdsKey));
				// A null deserialization result falls back to a new empty set, so callers never
				// get null.
				if (hashSet != null)
				{
					return hashSet;
				}
				return new HashSet<Guid>();
			}
			set
			{
				// Null is stored as an empty string, the same text registered as this key's
				// default.
				string text = (value == null) ? "" : JsonConvert.SerializeObject(value);
				base.SetValue(DismissedItemIdsKey, text);
			}
		}

		public string LastSearch
		{
			get
			{
				return base.GetValue<string>(LastSearchKey);
			}
			set
			{
				base.SetValue(LastSearchKey, value);
			}
		}

		public string LastFolder
		{
			get
			{
				return base.GetValue<string>(LastFolderKey);
			}
			set
			{
				base.SetValue(LastFolderKey, value);
			}
		}

		public string LastExportPath
		{
			get
			{
				return base.GetValue<string>(LastExportPathKey);
			}
			set
			{
				base.SetValue(LastExportPathKey, value);
			}
		}

		public string ServerOverride
		{
			get
			{
				return base.GetValue<string>(ServerOverrideKey);
			}
			set
			{
				base.SetValue(ServerOverrideKey, value);
			}
		}

		/// <summary>
		/// The registered default is null, so this can return null until a list has been stored.
		/// </summary>
		public List<RecentEntry> RecentEntries
		{
			get
			{
				return base.GetValue<List<RecentEntry>>(RecentEntriesKey);
			}
			set
			{
				base.SetValue(RecentEntriesKey, value);
			}
		}

		public int SelectedTabIndex
		{
			get
			{
				return base.GetValue<int>(SelectedTabIndexKey);
			}
			set
			{
				base.SetValue(SelectedTabIndexKey, value);
			}
		}

		public List<ToolbarItem> ToolbarItems
		{
			get
			{
				return base.GetValue<List<ToolbarItem>>(ToolbarItemsKey);
			}
			set
			{
				base.SetValue(ToolbarItemsKey, value);
			}
		}

		public double SplitterPosition
		{
			get
			{
				return base.GetValue<double>(SplitterPositionKey);
			}
			set
			{
				base.SetValue(SplitterPositionKey, value);
			}
		}

		public Guid DefaultBrainId
		{
			get
			{
				return base.GetValue<Guid>(DefaultBrainIdKey);
			}
			set
			{
				base.SetValue(DefaultBrainIdKey, value);
			}
		}

		public ViewMode StartupView
		{
			get
			{
				return base.GetValue<ViewMode>(StartupViewKey);
			}
			set
			{
				base.SetValue(StartupViewKey, value);
			}
		}

		public float ZoomFactor
		{
			get
			{
				return base.GetValue<float>(ZoomFactorKey);
			}
			set
			{
				base.SetValue(ZoomFactorKey, value);
			}
		}

		public bool StartMinimized
		{
			get
			{
				return base.GetValue<bool>(StartMinimizedKey);
			}
			set
			{
				base.SetValue(StartMinimizedKey, value);
			}
		}

		public bool HideTrayIcon
		{
			get
			{
				return base.GetValue<bool>(HideTrayIconKey);
			}
			set
			{
				base.SetValue(HideTrayIconKey, value);
			}
		}

		public bool SkipStartPage
		{
			get
			{
				return base.GetValue<bool>(SkipStartPageKey);
			}
			set
			{
				base.SetValue(SkipStartPageKey, value);
			}
		}

		public bool RestoreOpenTabs
		{
			get
			{
				return base.GetValue<bool>(RestoreOpenTabsKey);
			}
			set
			{
				base.SetValue(RestoreOpenTabsKey, value);
			}
		}

		public bool DisableAnimations
		{
			get
			{
				return base.GetValue<bool>(DisableAnimationsKey);
			}
			set
			{
				base.SetValue(DisableAnimationsKey, value);
			}
		}

		public bool ShowStartupTips
		{
			get
			{
				return base.GetValue<bool>(ShowStartupTipsKey);
			}
			set
			{
				base.SetValue(ShowStartupTipsKey, value);
			}
		}

		public bool UseBetaChannel
		{
			get
			{
				return base.GetValue<bool>(UseBetaChannelKey);
			}
			set
			{
				base.SetValue(UseBetaChannelKey, value);
			}
		}

		public bool DebugLogging
		{
			get
			{
				return base.GetValue<bool>(DebugLoggingKey);
			}
			set
			{
				base.SetValue(DebugLoggingKey, value);
			}
		}

		public int LaunchCount
		{
			get
			{
				return base.GetValue<int>(LaunchCountKey);
			}
			set
			{
				base.SetValue(LaunchCountKey, value);
			}
		}

		public bool TipsDismissed
		{
			get
			{
				return base.GetValue<bool>(TipsDismissedKey);
			}
			set
			{
				base.SetValue(TipsDismissedKey, value);
			}
		}

		public bool ShowTips
		{
			get
			{
				return base.GetValue<bool>(ShowTipsKey);
			}
			set
			{
				base.SetValue(ShowTipsKey, value);
			}
		}

		public bool ConfirmOnExit
		{
			get
			{
				return base.GetValue<bool>(ConfirmOnExitKey);
			}
			set
			{
				base.SetValue(ConfirmOnExitKey, value);
			}
		}

		public bool OpenLinksExternally
		{
			get
			{
				return base.GetValue<bool>(OpenLinksExternallyKey);
			}
			set
			{
				base.SetValue(OpenLinksExternallyKey, value);
			}
		}

		public bool SpellCheck
		{
			get
			{
				return base.GetValue<bool>(SpellCheckKey);
			}
			set
			{
				base.SetValue(SpellCheckKey, value);
			}
		}

		public bool CheckForUpdates
		{
			get
			{
				// Store builds always report false, whatever value is stored. The setter still
				// writes, so the stored value comes back into effect on other builds.
				if (WelreLio.Sys.Platform.IsStoreBuild)
				{
					return false;
				}
				return base.GetValue<bool>(CheckForUpdatesKey);
			}
			set
			{
				base.SetValue(CheckForUpdatesKey, value);
			}
		}

		public bool SendUsageData
		{
			get
			{
				return base.GetValue<bool>(SendUsageDataKey);
			}
			set
			{
				base.SetValue(SendUsageDataKey, value);
			}
		}

		public BackupMode BackupMode
		{
			get
			{
				return base.GetValue<BackupMode>(BackupModeKey);
			}
			set
			{
				base.SetValue(BackupModeKey, value);
			}
		}

		public PanelLayout PanelLayout
		{
			get
			{
				return base.GetValue<PanelLayout>(PanelLayoutKey);
			}
			set
			{
				base.SetValue(PanelLayoutKey, value);
			}
		}

		public bool CloudSyncEnabled
		{
			get
			{
				// True only when the stored flag is set and the cloud is available. The stored
				// default of true therefore reads as false while the cloud is unavailable.
				return base.GetValue<bool>(WelreLio.Core.SettingsBase.CloudSyncKey) && AppState.IsCloudAvailable;
			}
			set
			{
				// Compares against the computed getter value, not the stored flag. Setting false
				// while the cloud is unavailable is therefore a no-op that leaves the stored flag
				// as it was.
				if (value == this.CloudSyncEnabled)
				{
					return;
				}
				// Turning sync on while the cloud is unavailable shows a localized message and
				// returns without storing. The & evaluates both operands, but neither has side
				// effects.
				if (!AppState.IsCloudAvailable & value)
				{
					// Both the title and the message are looked up in Localizer by ids that Decode
					// builds at call time.
					AppState.Dialogs.ShowMessage(Localizer.GetText(Decode("tK%\"\u000B15\u0017\u0003\u001E\u0016QÓýóéÃÍÕãÑ\u0095¾¼", ""), 0, false), Localizer.GetText(Decode("ZQOT}[/9=4\u000CG#\u0007\u001BéàðòÄËÄßÓ£\u0082¼\u0089\u0092\u0088", "wc³\u008D*Ã+ü\u0013"), 0, false));
					return;
				}
				base.SetValue(WelreLio.Core.SettingsBase.CloudSyncKey, value);
			}
		}

		public SyncMode SyncMode
		{
			get
			{
				return base.GetValue<SyncMode>(SyncModeKey);
			}
			set
			{
				base.SetValue(SyncModeKey, value);
			}
		}

		public bool SyncOnStartup
		{
			get
			{
				return base.GetValue<bool>(SyncOnStartupKey);
			}
			set
			{
				base.SetValue(SyncOnStartupKey, value);
			}
		}

		public bool SyncWindowLayout
		{
			get
			{
				return base.GetValue<bool>(SyncWindowLayoutKey);
			}
			set
			{
				base.SetValue(SyncWindowLayoutKey, value);
			}
		}

		public bool SyncToolbar
		{
			get
			{
				return base.GetValue<bool>(SyncToolbarKey);
			}
			set
			{
				base.SetValue(SyncToolbarKey, value);
			}
		}

		public bool SyncPreferences
		{
			get
			{
				return base.GetValue<bool>(SyncPreferencesKey);
			}
			set
			{
				base.SetValue(SyncPreferencesKey, value);
			}
		}

		public bool ShowSyncStatus
		{
			get
			{
				return base.GetValue<bool>(ShowSyncStatusKey);
			}
			set
			{
				base.SetValue(ShowSyncStatusKey, value);
				// The new value is stored first and then pushed to AppState.SyncStatus, so the
				// visible indicator follows the setting immediately.
				AppState.SyncStatus.IsVisible = value;
			}
		}

		public bool SyncVerbose
		{
			get
			{
				return base.GetValue<bool>(SyncVerboseKey);
			}
			set
			{
				base.SetValue(SyncVerboseKey, value);
			}
		}

		public bool AlwaysOnTop
		{
			get
			{
				return base.GetValue<bool>(AlwaysOnTopKey);
			}
			set
			{
				// Writes only when the value actually changes, comparing against what is currently
				// stored. ShowInTaskbar and FullScreen follow the same pattern.
				if (this.AlwaysOnTop == value)
				{
					return;
				}
				base.SetValue(AlwaysOnTopKey, value);
			}
		}

		public bool ShowInTaskbar
		{
			get
			{
				return base.GetValue<bool>(ShowInTaskbarKey);
			}
			set
			{
				if (this.ShowInTaskbar == value)
				{
					return;
				}
				base.SetValue(ShowInTaskbarKey, value);
			}
		}

		public bool FullScreen
		{
			get
			{
				return base.GetValue<bool>(FullScreenKey);
			}
			set
			{
				if (this.FullScreen == value)
				{
					return;
				}
				base.SetValue(FullScreenKey, value);
			}
		}

		/// <summary>
		/// Changes the stored state only when the requested state differs from the current one, so
		/// enabling an option twice adds it once, and disabling an absent option does nothing.
		/// </summary>
		public void SetOption(string name, bool enabled)
		{
			// IsOptionSet must run before Add, because it is what loads enabledOptions from the
			// store. Calling Add on a list that has never been loaded would hit a null field.
			if (enabled && !this.IsOptionSet(name))
			{
				this.enabledOptions.Add(name);
				// The whole list is written back under one key after each change, not just the
				// name that changed.
				base.SetValue(EnabledOptionsKey, this.enabledOptions);
				return;
			}
			if (!enabled && this.IsOptionSet(name))
			{
				// List.Remove removes the first match. Since this method adds a name only when it
				// is absent, at most one copy exists through this path.
				this.enabledOptions.Remove(name);
				base.SetValue(EnabledOptionsKey, this.enabledOptions);
			}
		}

		/// <summary>
		/// Loads the list from the store on first use. A stored null becomes a new empty list, so
		/// the field is non-null from then on. Names match with List.Contains, which uses ordinal,
		/// case-sensitive string equality.
		/// </summary>
		public bool IsOptionSet(string name)
		{
			if (this.enabledOptions == null)
			{
				this.enabledOptions = base.GetValue<List<string>>(EnabledOptionsKey);
				if (this.enabledOptions == null)
				{
					this.enabledOptions = new List<string>();
				}
			}
			return this.enabledOptions.Contains(name);
		}

		/// <summary>
		/// Last license date that passed AppState.Licensing.IsDateValid. It starts at
		/// DateTime.MinValue and is set only inside the LicenseDate getter.
		/// </summary>
		private DateTime lastValidLicenseDate = DateTime.MinValue;

		/// <summary>
		/// The connection manager goes straight to SettingsBase. This class adds no state of its
		/// own at construction beyond its field initializers.
		/// </summary>
		public DesktopSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
		{
		}

		/// <summary>
		/// The base defaults are registered first, then this class's own. Reference-typed values go
		/// through AddDefault and value types through AddValueDefault, matching the calls below.
		/// </summary>
		protected override void InitializeDefaults()
		{
			base.InitializeDefaults();
			base.AddDefault<string>(AccountNameKey, "");
			base.AddDefault<string>(AccountIdKey, "");
			base.AddDefault<string>(ServerNameKey, "");
			base.AddDefault<string>(LastBrainPathKey, "");
			base.AddValueDefault<RectangleF>(WindowBoundsKey, RectangleF.Empty);
			base.AddValueDefault<DateTime>(LastUpdateCheckKey, DateTime.MinValue);
			base.AddValueDefault<int>(LicenseDaysKey, 0);
			base.AddValueDefault<DateTime>(LicenseDateKey, DateTime.MinValue);
			base.AddValueDefault<DateTime>(FirstRunDateKey, DateTime.MinValue);
			base.AddDefault<string>(LicenseCodeKey, "");
			base.AddDefault<Version>(LastRunVersionKey, null);
			base.AddDefault<Version>(PreviousVersionKey, null);
			base.AddDefault<Version>(SkippedVersionKey, null);
			base.AddDefault<Version>(NotifiedVersionKey, null);
			// The style default is stored as the enum member's name string, since StyleName is a
			// string property.
			base.AddDefault<string>(StyleNameKey, StyleOption.Standard.ToString());
			// The empty string matches the text the DismissedItemIds setter writes for null, and
			// the getter turns a null parse into an empty set.
			base.AddDefault<string>(DismissedItemIdsKey, "");
			base.AddDefault<string>(LastSearchKey, null);
			base.AddDefault<string>(LastFolderKey, null);
			base.AddDefault<string>(ServerOverrideKey, null);
			base.AddDefault<List<RecentEntry>>(RecentEntriesKey, null);
			base.AddDefault<string>(LastExportPathKey, null);
			base.AddValueDefault<int>(SelectedTabIndexKey, 0);
			// The toolbar starts from ToolbarItem.DefaultItems rather than null, unlike
			// RecentEntries above.
			base.AddDefault<List<ToolbarItem>>(ToolbarItemsKey, ToolbarItem.DefaultItems);
			base.AddValueDefault<double>(SplitterPositionKey, -1d);
			base.AddValueDefault<bool>(DebugLoggingKey, false);
			base.AddValueDefault<Guid>(DefaultBrainIdKey, WelreLio.Core.Model.KnownIds.DefaultBrainId);
			base.AddValueDefault<ViewMode>(StartupViewKey, ViewMode.Default);
			base.AddValueDefault<float>(ZoomFactorKey, 1f);
			base.AddValueDefault<bool>(ShowStartupTipsKey, true);
			base.AddValueDefault<bool>(UseBetaChannelKey, false);
			base.AddValueDefault<int>(LaunchCountKey, 0);
			base.AddValueDefault<bool>(TipsDismissedKey, false);
			base.AddValueDefault<bool>(ShowTipsKey, true);
			base.AddValueDefault<bool>(ConfirmOnExitKey, false);
			base.AddValueDefault<bool>(StartMinimizedKey, false);
			base.AddValueDefault<bool>(HideTrayIconKey, false);
			base.AddValueDefault<bool>(RestoreOpenTabsKey, false);
			base.AddValueDefault<bool>(DisableAnimationsKey, false);
			base.AddValueDefault<bool>(SpellCheckKey, true);
			base.AddValueDefault<bool>(SendUsageDataKey, false);
			base.AddValueDefault<bool>(CheckForUpdatesKey, true);
			base.AddValueDefault<bool>(OpenLinksExternallyKey, false);
			// Even with this default of true, CloudSyncEnabled reads false unless the cloud is
			// available.
			base.AddValueDefault<bool>(WelreLio.Core.SettingsBase.CloudSyncKey, true);
			base.AddValueDefault<SyncMode>(SyncModeKey, SyncMode.None);
			base.AddValueDefault<Edition>(EditionKey, Edition.Standard);
			base.AddDefault<string>(RegistrationNameKey, "");
			base.AddValueDefault<BackupMode>(BackupModeKey, BackupMode.Ask);
			base.AddValueDefault<PanelLayout>(PanelLayoutKey, PanelLayout.Standard);
			base.AddValueDefault<bool>(SyncOnStartupKey, false);
			// The options list defaults to an empty list, and IsOptionSet also turns a stored null
			// into an empty list, so a missing list and an empty list behave the same.
			base.AddDefault<List<string>>(EnabledOptionsKey, new List<string>());
			base.AddValueDefault<bool>(SyncWindowLayoutKey, true);
			base.AddValueDefault<bool>(SyncToolbarKey, false);
			base.AddValueDefault<bool>(SkipStartPageKey, false);
			base.AddValueDefault<bool>(SyncPreferencesKey, true);
			base.AddValueDefault<bool>(ShowSyncStatusKey, true);
			base.AddValueDefault<bool>(SyncVerboseKey, false);
			base.AddValueDefault<bool>(AlwaysOnTopKey, false);
			base.AddValueDefault<bool>(ShowInTaskbarKey, true);
			base.AddValueDefault<bool>(FullScreenKey, false);
			// Migration: if a value is still stored under the legacy backup key, true becomes
			// BackupMode.Automatic and false becomes BackupMode.Off. The legacy key is removed
			// before the new mode is stored, so the conversion happens only once.
			bool legacyAutoBackup;
			if (base.TryGetStoredValue<bool>(LegacyAutoBackupKey, out legacyAutoBackup))
			{
				BackupMode mode = legacyAutoBackup ? BackupMode.Automatic : BackupMode.Off;
				base.RemoveValue(LegacyAutoBackupKey);
				this.BackupMode = mode;
			}
			// A non-null startup override replaces the stored ServerOverride on every
			// initialization. Without one, the previously stored value is kept.
			if (StartupOptions.OverrideValue != null)
			{
				this.ServerOverride = StartupOptions.OverrideValue;
			}
		}

		/// <summary>
		/// Each key is computed once when the type initializes, by passing its character data and
		/// key string through Decode. The resulting text is the name under which SettingsBase
		/// stores the matching property.
		/// </summary>
		private static readonly string WindowBoundsKey = Decode("", "Ê×\u0002çí\u0008Ý");

		private static readonly string AccountNameKey = Decode("åðõÏ\u0086Ì×É¡¬½«\u0099", "Z/Æ<\u0091\u001CíK\u00ADÝ");

		private static readonly string AccountIdKey = Decode("`sxp\u000BJZT%%*\"5\u000B\u000F", "");

		private static readonly string ServerNameKey = Decode("", ")SQþ¶Éï*¯");

		private static readonly string LastBrainPathKey = Decode("", "£-ø\u0012\u001A");

		private static readonly string LastUpdateCheckKey = Decode("½¿²¼\u0090\u008EÜ\u0095`{{uuAHY", "");

		private static readonly string LastRunVersionKey = Decode("", "mm\u000C!ï\rÎE£]\u00960î\u0010.ð,");

		private static readonly string PreviousVersionKey = Decode("dh{GYQ\u0015+.>8,\0\u001A\u0016\u0008òáàø", "ü~+jÊjý\u009F");

		private static readonly string SkippedVersionKey = Decode("ÿáüþÒÈ\u009AÒ¥§¿¥»\u0095\u008D\u009A\u009EtlbdwJB", "O9ºGn\u00A0\u0012v");

		private static readonly string NotifiedVersionKey = Decode("R^Q]7/\u007F4>\u0015\u0019\u0002\u001EðúùøðÐÜ×Ûµ\u00AD«¢²", "");

		private static readonly string StyleNameKey = Decode("p|w{UM\u0001UU%%<<\u000C", "{5¾\u0095\u0085r");

		private static readonly string DismissedItemIdsKey = Decode("%':\u0004\u0018\u0016TèïáùïÁÙ×Ú¯ª£°²\u0087\u008F\u0095\u008Eeu}|sML^J]4,=5\u0011", "");

		private static readonly string RecentEntriesKey = Decode("ýÓÚÝÑÜ§¹½´\u008CÇ\u0083\u0083\u009Frh", "à\u009Aù'\u008BÐwÈ\u001DóTÃ\u00A0");

		private static readonly string LastSearchKey = Decode("Ý³º½±¼\u0087\u0099\u009D\u0094m$t`oI_@K#=8", "");

		private static readonly string LastFolderKey = Decode("", "4 ²ÄÀMR\u001EÐiç");

		private static readonly string ServerOverrideKey = Decode("êâéÌÎÍÔÈª¥¿ö¬\u008D\u0084\u009A", ")×ÄÅ'");

		private static readonly string LastExportPathKey = Decode("jEG^I!7+'r\u000F\u000B\u0002\u000C\u000CãáñøÖÌÔÑÑ©¨¶¨", "");

		private static readonly string ToolbarItemsKey = Decode("ÅÜ¢´«´®\u0080\u0082ß\u008Bef|vtFDVQQ#?18\r\u001B\u0014\u0004", "");

		private static readonly string SelectedTabIndexKey = Decode("^UUM -!9\tF\u001C\u0013\u001CöèúüÎÀÇÛÙª¤µ½§", "s\u0004=t\u009Ee");

		private static readonly string SplitterPositionKey = Decode("HJKV53`63\r\u001E\u0014\u0016\u000BõýøòÖÝÕÅ", "");

		private static readonly string DefaultBrainIdKey = Decode("", "");

		private static readonly string StartupViewKey = Decode("@SX3%6-\u0004\u001AA\u0005\u001Eåç÷ôÏÃË", "");

		private static readonly string ZoomFactorKey = Decode("", "!\u0011f\u001EÎ¤ò»Wµ\n");

		private static readonly string TipsDismissedKey = Decode("U^V\\$:*8>\u0001\u0018\\\u000CðãïáùÀÅßÌÚ¨¹»µ\u008A\u0086\u0086\u0092\u008C", "");

		private static readonly string ShowTipsKey = Decode("", "");

		private static readonly string ConfirmOnExitKey = Decode("jSMISO!%1<\u0013I\u001E\u0011\u001AóøôîöÃÚÇÝ\u00AD»£²¿\u0097\u008F\u009B", "");

		private static readonly string StartMinimizedKey = Decode("", "");

		private static readonly string RestoreOpenTabsKey = Decode("\röîôüÒÂÀÖÙ°ä¸«¼\u0094\u0088\u0095\u008Ff~ywjAE@_+(<89\0\u0014\u0003\u001Bïìêò", "`âvÃ¶ß");

		private static readonly string DisableAnimationsKey = Decode("óøôþúÔÈÚØ§ºþ¾\u00AD\u0091\u0084\u009C\u008FeadglJ\\VH5!*%9\r\n\u001E\u0016çâöåýÍÎÔÜ", "");

		private static readonly string OpenLinksExternallyKey = Decode("sxt~zTHZX':~6*\u0011\r\u0010\u0012ìíáâùÁßÓÐ¬´¹½¹\u008D\u0085\u0081\u009Dnn`r", "ìs8jäÇ");

		private static readonly string DebugLoggingKey = Decode("foAMWK%)-0/M\u000B\u0005\u000C\u001EååùþÌÝÙÙØª©«ª\u0080\u0086\u008B\u0093\u0099", "");

		private static readonly string SpellCheckKey = Decode("", "iFÕ_\u001E\u001AåF£FS\u0014½");

		private static readonly string SyncPreferencesKey = Decode("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/{gyjEHQV5):&3\r\u0008\u0003\u0019\u0016èþøòÑÝ", "\n¡a¦L,ãMGß");

		private static readonly string SendUsageDataKey = Decode("", "iã\u00A0ä1üu");

		private static readonly string CheckForUpdatesKey = Decode("", "(\u0003ú?Rù");

		private static readonly string BackupModeKey = Decode("", "ÉNùÆ¾*@ký");

		private static readonly string ShowStartupTipsKey = Decode("", "");

		private static readonly string UseBetaChannelKey = Decode("kPLVRL \"0?\u0012F\u001B\u0003\u000Fêäôÿ×ÃÝÂÝ±¤¸¶¸", "");

		private static readonly string LaunchCountKey = Decode("", "");

		private static readonly string HideTrayIconKey = Decode("üáÿÇÍÝÓÓ§®¡÷\u0093\u008F\u0081\u0082\u009Dp\u007FszHJK[H4\"461\t\u0019\u0011\u0008ëúõúîÑÕ", "ò>'4:,ú7Å");

		private static readonly string SyncModeKey = Decode("âëÅÁËÇÙ\u00AD©´«ñ\u0084\u009F\u0095\u0092mybwmRNFR6,\">?", "");

		private static readonly string SyncOnStartupKey = Decode("\u000Cñï÷ýíÃÃ×Þ±ç¥¤»\u0086\u0099\u0080\u008Emd}rpP_", "ä«°;\u007FßôÓÐ%");

		/// <summary>
		/// Storage key for the whole enabled-options list, shared by SetOption and IsOptionSet.
		/// </summary>
		private static readonly string EnabledOptionsKey = Decode("", "¼Öò`Ä47\u008A2\u001F");

		private static readonly string SyncWindowLayoutKey = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0095\u008Ewedh{GYQX*,3<", "î?Ô\u009D¸");

		private static readonly string SyncToolbarKey = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0095\u008Ewedh{GYQ]0,580\t\u0015", "");

		private static readonly string SkipStartPageKey = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u008AixwsGZQDS*9 ?\u0004\u001E\n\u0018\t÷", "R~òæ\u0002d\u0090");

		private static readonly string ShowSyncStatusKey = Decode("¡ªº\u0080\u0088\u0086\u009Emitk1EBZH';&2;\u000B\t\u0001\u001Dø", "");

		private static readonly string PanelLayoutKey = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u0093\u008D\u009F\u0099\u008Fq\u007F|hUG]RX6", "");

		private static readonly string SyncVerboseKey = Decode("\u009A\u0083\u009Dfb|pr@OB\u0016[/>59\u000E\u000C\u0018\u0016\u000CáûòèÄÚÊØÙ¡¹»·\u0087", "¹6I±fzÖÌ5xD");

		private static readonly string AlwaysOnTopKey = Decode("", "¸°p\u0090ø\u008BÝ");

		private static readonly string ShowInTaskbarKey = Decode("[@\\&\"<02\0\u000F\u0002V\u000Cÿã÷ôÌÈÀÇÒ¬¯²®\u0088\u0087\u0081\u0093\u0085lx", "×¢jF·°{âÛ\u001B");

		private static readonly string FullScreenKey = Decode("", "oþaî\u0017i6Utæ");

		/// <summary>
		/// Read only by the migration in InitializeDefaults, which removes the value once it has
		/// been converted into BackupMode.
		/// </summary>
		private static readonly string LegacyAutoBackupKey = Decode("É²¢¨°®\u0086\u0084\u0092\u009Ds)czjFLXTZ5\":?\u000C\r", "");

		private static readonly string LicenseDaysKey = Decode("\u0086\u008F`jvhDFLSNj*>-", "n\u0080!æÞ\u00AD 4\\");

		/// <summary>
		/// The date stored under this key is only ever returned through the validity check in the
		/// LicenseDate getter.
		/// </summary>
		private static readonly string LicenseDateKey = Decode("ãèÄÎÊÄØª¨·ªÎ\u0082\u0096\u0081\u008Eex", "£9ÛÚp×ol¤y§\u0081");

		private static readonly string LicenseCodeKey = Decode("1:*08\u0016\u000E\u001C\u001Aåô\u00A0àìÇËÅÝ", "îJf¡LÄ0");

		private static readonly string EditionKey = Decode("\tòâèðîÆÄÒÝÌè¹\u00AD«\u0087", "");

		private static readonly string RegistrationNameKey = Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u009F\u009Cr{nqx", "ïI?&U8Ýw\u0003¸Ê¥Ý\u008B\u000B");

		private static readonly string FirstRunDateKey = Decode("", "¾>\u009Fò¢\u0014¦\u009A{Z<§Z");
	}
}
