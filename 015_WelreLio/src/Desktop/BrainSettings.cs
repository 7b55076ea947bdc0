/*
 * Keeps one brain's settings as typed properties over the key/value storage inherited from
 * SettingsBase. Each property reads with GetValue and writes with SetValue under a static key
 * string, and every key string is built once at type initialization by the character-XOR routine
 * Decode. InitializeDefaults registers the defaults, converts a legacy boolean previews entry into
 * the PreviewDisplay mode, and applies a startup locale. Some properties add rules on top of
 * storage: ExpirationDate returns only dates the app's license validator accepts and caches the
 * last accepted one, PremiumFeaturesEnabled depends on a premium license, and flags live in a
 * lazily loaded list that SetFlag writes back whole.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using WelreLio.Import.MindParser;
using WelreLio.Common;
using WelreLio.Types;
using WelreLio.Settings;
using WelreLio.Settings.Storage;
using WelreLio.Settings.Connections;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Most members are plain pass-throughs to the base store, so a value's type and default come
    /// from its registration in InitializeDefaults, not from the property.
    /// </summary>
    public class BrainSettings : SettingsBase
    {
        /// <summary>
        /// Cached copy of the list stored under FlagsKey. It stays null until HasFlag first loads
        /// it, and SetFlag changes this same list and then stores it again.
        /// </summary>
        private System.Collections.Generic.List<string> flags;

        public string BrainName
        {
            get { return GetValue<string>(BrainNameKey); }
            set { SetValue(BrainNameKey, value); }
        }

        public string BrainFolder
        {
            get { return GetValue<string>(BrainFolderKey); }
            set { SetValue(BrainFolderKey, value); }
        }

        public string Description
        {
            get { return GetValue<string>(DescriptionKey); }
            set { SetValue(DescriptionKey, value); }
        }

        public string Category
        {
            get { return GetValue<string>(CategoryKey); }
            set { SetValue(CategoryKey, value); }
        }

        /// <summary>
        /// Defaults to Color.Empty until a color is assigned.
        /// </summary>
        public Color BackgroundColor
        {
            get { return GetValue<Color>(BackgroundColorKey); }
            set { SetValue(BackgroundColorKey, value); }
        }

        /// <summary>
        /// Turns an encoded literal into a key string by XOR-ing each character with a mask that
        /// depends on its position. XOR with the same mask undoes itself, so running the output
        /// through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string text,
            string key)
        {
            // The seed is the sum of the first four character codes of the key, cast to char, so
            // the sum wraps at 65536. The key must have at least four characters, or the indexing
            // throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] requestText = text.ToCharArray();
            for (int i = 0; i < requestText.Length; i++)
            {
                // % binds tighter than ^, so each character is XOR-ed with (seed + 7i) % 255,
                // which is always 0 to 254. With seed 100, index 0 uses mask 100, index 1 uses
                // 107, and index 30 uses 310 % 255 = 55. Only the low eight bits of a character
                // can change.
                requestText[i] = (char)(requestText[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(requestText);
        }

        /// <summary>
        /// Defaults to DateTime.MinValue until a date is stored.
        /// </summary>
        public System.DateTime LastOpened
        {
            get { return GetValue<System.DateTime>(LastOpenedKey); }
            set { SetValue(LastOpenedKey, value); }
        }

        /// <summary>
        /// One of the four inputs ExpirationDate passes to the license validator, together with
        /// LicenseType and LicenseSignature.
        /// </summary>
        public int LicenseCount
        {
            get { return GetValue<int>(LicenseCountKey); }
            set { SetValue(LicenseCountKey, value); }
        }

        /// <summary>
        /// Defaults to an empty string. It is read fresh each time ExpirationDate has to validate.
        /// </summary>
        public string LicenseSignature
        {
            get { return GetValue<string>(LicenseSignatureKey); }
            set { SetValue(LicenseSignatureKey, value); }
        }

        /// <summary>
        /// The getter checks the stored date against App.LicenseValidator and returns
        /// DateTime.MinValue when validation fails. The setter stores the raw date without checking
        /// it, so validation happens only on read.
        /// </summary>
        public System.DateTime ExpirationDate
        {
            get
            {
                var expiration = GetValue<System.DateTime>(ExpirationDateKey);
                // Fast path: a date equal to the last accepted one is returned without calling the
                // validator. The cache and the registered default both start at MinValue, so an
                // unset expiration returns MinValue without any validation call. The cache
                // compares only the date, so changing LicenseCount, LicenseType or
                // LicenseSignature is not rechecked while the stored date still equals the cached
                // one.
                if (expiration == validatedExpirationDate)
                {
                    return expiration;
                }
                if (App.LicenseValidator.IsValid(expiration,
                    LicenseCount, LicenseType, LicenseSignature))
                {
                    // Remembers the accepted date so later reads of the same value skip
                    // validation.
                    validatedExpirationDate = expiration;
                    return expiration;
                }
                // A rejected date reads the same as an unset one, so callers cannot tell the two
                // apart from this value.
                return System.DateTime.MinValue;
            }
            set { SetValue(ExpirationDateKey, value); }
        }

        public System.DateTime LastModified
        {
            get { return GetValue<System.DateTime>(LastModifiedKey); }
            set { SetValue(LastModifiedKey, value); }
        }

        /// <summary>
        /// Defaults to LicenseKind.Standard. It is passed to the validator with each uncached
        /// expiration check.
        /// </summary>
        public LicenseKind LicenseType
        {
            get
            {
                return
                    GetValue<LicenseKind>(
                        LicenseTypeKey);
            }
            set { SetValue(LicenseTypeKey, value); }
        }

        public string LicenseOwner
        {
            get { return GetValue<string>(LicenseOwnerKey); }
            set { SetValue(LicenseOwnerKey, value); }
        }

        /// <summary>
        /// This version property and the three after it default to null, so readers must handle a
        /// missing version.
        /// </summary>
        public System.Version CreatedVersion
        {
            get { return GetValue<System.Version>(CreatedVersionKey); }
            set { SetValue(CreatedVersionKey, value); }
        }

        public System.Version LastOpenedVersion
        {
            get { return GetValue<System.Version>(LastOpenedVersionKey); }
            set { SetValue(LastOpenedVersionKey, value); }
        }

        public System.Version LastSavedVersion
        {
            get { return GetValue<System.Version>(LastSavedVersionKey); }
            set { SetValue(LastSavedVersionKey, value); }
        }

        public System.Version LastUpgradedVersion
        {
            get { return GetValue<System.Version>(LastUpgradedVersionKey); }
            set { SetValue(LastUpgradedVersionKey, value); }
        }

        /// <summary>
        /// Stored as a string rather than an enum. The default is the text of LayoutMode.Normal.
        /// </summary>
        public string LayoutModeName
        {
            get { return GetValue<string>(LayoutModeNameKey); }
            set { SetValue(LayoutModeNameKey, value); }
        }

        /// <summary>
        /// Stored as a JSON string. Each read deserializes again and returns a new set, so adding
        /// to or removing from the returned set does not persist until the set is assigned back.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> PinnedThoughtIds
        {
            get
            {
                HashSet<Guid> items =
                    JsonConvert.DeserializeObject<HashSet<System.Guid>>(GetValue<string>(
                        PinnedThoughtIdsKey));
                // If deserialization gives null, an empty set is returned instead, so callers
                // never get null from this getter.
                if (items != null)
                    return items;

                return new HashSet<Guid>();
            }
            set
            {
                // Assigning null stores an empty string, the same value registered as the default.
                // Non-null sets are written as compact JSON with no indentation.
                string encoded = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);
                SetValue(PinnedThoughtIdsKey, encoded);
            }
        }

        public string StartPage
        {
            get { return GetValue<string>(StartPageKey); }
            set { SetValue(StartPageKey, value); }
        }

        public string SkinName
        {
            get { return GetValue<string>(SkinNameKey); }
            set { SetValue(SkinNameKey, value); }
        }

        public string FontFamily
        {
            get { return GetValue<string>(FontFamilyKey); }
            set { SetValue(FontFamilyKey, value); }
        }

        public string Locale
        {
            get { return GetValue<string>(LocaleKey); }
            set { SetValue(LocaleKey, value); }
        }

        /// <summary>
        /// The registered default is null, so callers must handle a missing list.
        /// </summary>
        public System.Collections.Generic.List<SavedView> SavedViews
        {
            get
            {
                return
                    GetValue<System.Collections.Generic.List<SavedView>>(
                        SavedViewsKey);
            }
            set { SetValue(SavedViewsKey, value); }
        }

        public int SavedViewIndex
        {
            get { return GetValue<int>(SavedViewIndexKey); }
            set { SetValue(SavedViewIndexKey, value); }
        }

        /// <summary>
        /// Defaults to ColumnSetting.Defaults when nothing has been stored.
        /// </summary>
        public System.Collections.Generic.List<WelreLio.Settings.
            ColumnSetting> Columns
        {
            get
            {
                return
                    GetValue<
                        System.Collections.Generic.List<WelreLio.Settings.ColumnSetting>>(
                        ColumnsKey);
            }
            set { SetValue(ColumnsKey, value); }
        }

        public double ZoomLevel
        {
            get { return GetValue<double>(ZoomLevelKey); }
            set { SetValue(ZoomLevelKey, value); }
        }

        /// <summary>
        /// Defaults to WellKnownIds.Themes.Default.
        /// </summary>
        public System.Guid ThemeId
        {
            get { return GetValue<System.Guid>(ThemeIdKey); }
            set { SetValue(ThemeIdKey, value); }
        }

        /// <summary>
        /// Defaults to LinkStyle.Curved.
        /// </summary>
        public LinkStyle LinkDrawStyle
        {
            get
            {
                return
                    GetValue<LinkStyle>(LinkDrawStyleKey);
            }
            set { SetValue(LinkDrawStyleKey, value); }
        }

        /// <summary>
        /// Defaults to 1, a neutral scale factor.
        /// </summary>
        public float FontScale
        {
            get { return GetValue<float>(FontScaleKey); }
            set { SetValue(FontScaleKey, value); }
        }

        public bool ShowHiddenThoughts
        {
            get { return GetValue<bool>(ShowHiddenThoughtsKey); }
            set { SetValue(ShowHiddenThoughtsKey, value); }
        }

        public bool ShowThoughtIcons
        {
            get { return GetValue<bool>(ShowThoughtIconsKey); }
            set { SetValue(ShowThoughtIconsKey, value); }
        }

        public bool ShowLinkLabels
        {
            get { return GetValue<bool>(ShowLinkLabelsKey); }
            set { SetValue(ShowLinkLabelsKey, value); }
        }

        public bool ShowTags
        {
            get { return GetValue<bool>(ShowTagsKey); }
            set { SetValue(ShowTagsKey, value); }
        }

        public bool ShowNotes
        {
            get { return GetValue<bool>(ShowNotesKey); }
            set { SetValue(ShowNotesKey, value); }
        }

        public bool ShowAttachments
        {
            get { return GetValue<bool>(ShowAttachmentsKey); }
            set { SetValue(ShowAttachmentsKey, value); }
        }

        public bool ShowTimeline
        {
            get { return GetValue<bool>(ShowTimelineKey); }
            set { SetValue(ShowTimelineKey, value); }
        }

        public bool ShowCalendar
        {
            get { return GetValue<bool>(ShowCalendarKey); }
            set { SetValue(ShowCalendarKey, value); }
        }

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public int RecentThoughtLimit
        {
            get { return GetValue<int>(RecentThoughtLimitKey); }
            set { SetValue(RecentThoughtLimitKey, value); }
        }

        public bool PinsCollapsed
        {
            get { return GetValue<bool>(PinsCollapsedKey); }
            set { SetValue(PinsCollapsedKey, value); }
        }

        public bool ShowSearchBar
        {
            get { return GetValue<bool>(ShowSearchBarKey); }
            set { SetValue(ShowSearchBarKey, value); }
        }

        public bool ShowReports
        {
            get { return GetValue<bool>(ShowReportsKey); }
            set { SetValue(ShowReportsKey, value); }
        }

        public bool ShowOutline
        {
            get { return GetValue<bool>(ShowOutlineKey); }
            set { SetValue(ShowOutlineKey, value); }
        }

        public bool ShowParentThoughts
        {
            get { return GetValue<bool>(ShowParentThoughtsKey); }
            set { SetValue(ShowParentThoughtsKey, value); }
        }

        /// <summary>
        /// In safe mode the getter returns false without changing the stored value. The setter
        /// still stores, so the stored choice takes effect again once safe mode is off.
        /// </summary>
        public bool AutoSaveEnabled
        {
            get
            {
                if (WelreLio.Common.RuntimeFlags.IsSafeMode
                )
                    return false;
                return GetValue<bool>(AutoSaveEnabledKey);
            }
            set { SetValue(AutoSaveEnabledKey, value); }
        }

        public bool IsArchived
        {
            get { return GetValue<bool>(IsArchivedKey); }
            set { SetValue(IsArchivedKey, value); }
        }

        /// <summary>
        /// Defaults to DisplayMode.Automatic. It is also the target of the legacy ShowPreviews
        /// conversion in InitializeDefaults.
        /// </summary>
        public WelreLio.Common.Types.DisplayMode
            PreviewDisplay
        {
            get
            {
                return
                    GetValue<
                        WelreLio.Common.Types.DisplayMode>(
                        PreviewDisplayKey);
            }
            set { SetValue(PreviewDisplayKey, value); }
        }

        public WelreLio.Common.Types.TextSize
            LabelSize
        {
            get
            {
                return
                    GetValue<
                        WelreLio.Common.Types.TextSize>(
                        LabelSizeKey);
            }
            set { SetValue(LabelSizeKey, value); }
        }

        /// <summary>
        /// The getter ANDs the stored flag, whose default is true, with App.HasPremiumLicense, so
        /// without a premium license it always reads false.
        /// </summary>
        public bool PremiumFeaturesEnabled
        {
            get
            {
                return GetValue<bool>(WelreLio.Settings.
                        SettingsBase.PremiumFeaturesEnabledKey)
                    && App.HasPremiumLicense;
            }
            set
            {
                // Compares against the effective value, not the stored one. Without a license,
                // assigning false finds the getter already false and returns, so the stored flag
                // keeps its previous value.
                if (value == PremiumFeaturesEnabled)
                    return;
                // & on two bools evaluates both sides but gives the same result as &&. Turning the
                // feature on without a premium license shows a message built from two localized
                // strings and stores nothing.
                if (!App.HasPremiumLicense & value)
                {
                    App.Dialogs.ShowMessage(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("ºvnw\\DNZ\\S-d\u0004(8\u0014\u000C\u0010\u001EÖæÀåñ", ""), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("¡\u009C\u0090\u0099Ao{mIH@\u001Bo3/=4<\u000E\u0008\u0017\u0010ëç÷ÞðõÞÜ",
                                "b¦rlþN\u0018#E\u001Bº"), 0, false));
                    return;
                }
                // Reached only when the value changes and either a premium license exists or the
                // value is false.
                SetValue(WelreLio.Settings.SettingsBase.
                    PremiumFeaturesEnabledKey, value);
            }
        }

        /// <summary>
        /// Defaults to SortOrder.Unsorted.
        /// </summary>
        public WelreLio.Settings.
            SortOrder ThoughtSortOrder
        {
            get
            {
                return
                    GetValue<
                        WelreLio.Settings.SortOrder>(ThoughtSortOrderKey);
            }
            set { SetValue(ThoughtSortOrderKey, value); }
        }

        public bool ShowDistantThoughts
        {
            get { return GetValue<bool>(ShowDistantThoughtsKey); }
            set { SetValue(ShowDistantThoughtsKey, value); }
        }

        public bool ShowSiblings
        {
            get { return GetValue<bool>(ShowSiblingsKey); }
            set { SetValue(ShowSiblingsKey, value); }
        }

        public bool ShowJumpThoughts
        {
            get { return GetValue<bool>(ShowJumpThoughtsKey); }
            set { SetValue(ShowJumpThoughtsKey, value); }
        }

        public bool SpellCheckEnabled
        {
            get { return GetValue<bool>(SpellCheckEnabledKey); }
            set { SetValue(SpellCheckEnabledKey, value); }
        }

        /// <summary>
        /// Reading does not touch the renderer. The setter stores the value first and then copies
        /// it to App.Renderer.AnimationsEnabled on every assignment, including ones that do not
        /// change it.
        /// </summary>
        public bool AnimationsEnabled
        {
            get { return GetValue<bool>(AnimationsEnabledKey); }
            set
            {
                SetValue(AnimationsEnabledKey, value);
                App.Renderer.AnimationsEnabled = value;
            }
        }

        public bool ShowGrid
        {
            get { return GetValue<bool>(ShowGridKey); }
            set { SetValue(ShowGridKey, value); }
        }

        public bool WrapThoughtNames
        {
            get { return GetValue<bool>(WrapThoughtNamesKey); }
            set
            {
                // An unchanged value returns early, so SetValue is called only on a real change.
                if (WrapThoughtNames == value)
                    return;
                SetValue(WrapThoughtNamesKey, value);
            }
        }

        public bool ShowTooltips
        {
            get { return GetValue<bool>(ShowTooltipsKey); }
            set
            {
                // Same early return as WrapThoughtNames: assigning the current value writes
                // nothing.
                if (ShowTooltips == value)
                    return;
                SetValue(ShowTooltipsKey, value);
            }
        }

        public bool ShowLinkArrows
        {
            get { return GetValue<bool>(ShowLinkArrowsKey); }
            set
            {
                // Same early return: SetValue runs only when the value differs from the stored
                // one.
                if (ShowLinkArrows == value)
                    return;
                SetValue(ShowLinkArrowsKey, value);
            }
        }

        /// <summary>
        /// Adds or removes a flag name and stores the whole list again under FlagsKey. Enabling a
        /// flag that is already set, or disabling one that is absent, changes nothing and writes
        /// nothing.
        /// </summary>
        public void SetFlag(string flag,
            bool enabled)
        {
            // HasFlag has to run before flags is used because it loads the list. When enabled is
            // true, && evaluates HasFlag here. When enabled is false, this test stops early and
            // the next condition calls HasFlag. Either way flags is non-null before Add or Remove.
            if (enabled && !HasFlag(flag))
            {
                // Adding only after HasFlag returns false keeps each flag name in the list at most
                // once.
                flags.Add(flag);
                SetValue(FlagsKey, flags);
                return;
            }

            if (!enabled && HasFlag(flag))
            {
                // Since the list holds no duplicates, one Remove call clears the flag completely.
                flags.Remove(flag);
                SetValue(FlagsKey, flags);
            }
        }

        /// <summary>
        /// Loads the stored list on the first call and uses the cached copy afterward, so changes
        /// made to FlagsKey by other code are not seen later. The lookup is an ordinal,
        /// case-sensitive string comparison.
        /// </summary>
        public bool HasFlag(string flag)
        {
            if (flags == null)
            {
                flags =
                    GetValue<System.Collections.Generic.List<string>>(FlagsKey);
                // A stored null is replaced by an empty list, so the field is never null after
                // this block.
                if (flags == null)
                {
                    flags = new List<string>();
                }
            }
            return flags.Contains(flag);
        }

        /// <summary>
        /// Last expiration date the validator accepted, kept per instance. It starts at MinValue to
        /// match the registered default.
        /// </summary>
        private System.DateTime validatedExpirationDate = System.DateTime.MinValue;

        /// <summary>
        /// The connection manager is handed to SettingsBase. This class does no other setup here.
        /// </summary>
        public BrainSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Calls the base first, then registers a default for each key. RegisterReference is used
        /// for reference types and RegisterValue for value types. After the registrations it
        /// converts the legacy previews entry and applies any startup locale.
        /// </summary>
        protected override void InitializeDefaults()
        {
            base.InitializeDefaults();
            RegisterReference<string>(BrainNameKey, "");
            RegisterReference<string>(BrainFolderKey, "");
            RegisterReference<string>(DescriptionKey, "");
            RegisterReference<string>(CategoryKey, "");
            RegisterValue<Color>(BackgroundColorKey, Color.Empty);
            RegisterValue<System.DateTime>(LastOpenedKey, System.DateTime.MinValue);
            RegisterValue<int>(LicenseCountKey, 0);
            RegisterValue<System.DateTime>(ExpirationDateKey, System.DateTime.MinValue);
            RegisterValue<System.DateTime>(LastModifiedKey, System.DateTime.MinValue);
            RegisterReference<string>(LicenseSignatureKey, "");
            RegisterReference<System.Version>(CreatedVersionKey, null);
            RegisterReference<System.Version>(LastOpenedVersionKey, null);
            RegisterReference<System.Version>(LastSavedVersionKey, null);
            RegisterReference<System.Version>(LastUpgradedVersionKey, null);
            RegisterReference<string>(LayoutModeNameKey, WelreLio.Common.Types.LayoutMode.Normal.ToString());
            // The empty-string default matches what the PinnedThoughtIds setter writes for null.
            RegisterReference<string>(PinnedThoughtIdsKey, "");
            RegisterReference<string>(StartPageKey, null);
            RegisterReference<string>(SkinNameKey, null);
            RegisterReference<string>(LocaleKey, null);
            RegisterReference<System.Collections.Generic.List<SavedView>>(SavedViewsKey, null);
            RegisterReference<string>(FontFamilyKey, null);
            RegisterValue<int>(SavedViewIndexKey, 0);
            RegisterReference<System.Collections.Generic.List<WelreLio.Settings.ColumnSetting>>(ColumnsKey, WelreLio.Settings.ColumnSetting.Defaults);
            RegisterValue<double>(ZoomLevelKey, -1d);
            RegisterValue<bool>(ShowCalendarKey, false);
            RegisterValue<System.Guid>(ThemeIdKey, WelreLio.Settings.WellKnownIds.Themes.Default);
            RegisterValue<LinkStyle>(LinkDrawStyleKey, LinkStyle.Curved);
            RegisterValue<float>(FontScaleKey, 1f);
            RegisterValue<bool>(ShowAttachmentsKey, true);
            RegisterValue<bool>(ShowTimelineKey, false);
            RegisterValue<int>(RecentThoughtLimitKey, 0);
            RegisterValue<bool>(PinsCollapsedKey, false);
            RegisterValue<bool>(ShowSearchBarKey, true);
            RegisterValue<bool>(ShowReportsKey, false);
            RegisterValue<bool>(ShowHiddenThoughtsKey, false);
            RegisterValue<bool>(ShowThoughtIconsKey, false);
            RegisterValue<bool>(ShowTagsKey, false);
            RegisterValue<bool>(ShowNotesKey, false);
            RegisterValue<bool>(ShowParentThoughtsKey, true);
            RegisterValue<bool>(IsArchivedKey, false);
            RegisterValue<bool>(AutoSaveEnabledKey, true);
            RegisterValue<bool>(ShowOutlineKey, false);
            // The default is true, so premium features become available as soon as a premium
            // license exists, unless the user has turned them off.
            RegisterValue<bool>(WelreLio.Settings.SettingsBase.PremiumFeaturesEnabledKey, true);
            RegisterValue<WelreLio.Settings.SortOrder>(ThoughtSortOrderKey, WelreLio.Settings.SortOrder.Unsorted);
            RegisterValue<LicenseKind>(LicenseTypeKey, LicenseKind.Standard);
            RegisterReference<string>(LicenseOwnerKey, "");
            RegisterValue<WelreLio.Common.Types.DisplayMode>(PreviewDisplayKey, WelreLio.Common.Types.DisplayMode.Automatic);
            RegisterValue<WelreLio.Common.Types.TextSize>(LabelSizeKey, WelreLio.Common.Types.TextSize.Medium);
            RegisterValue<bool>(ShowDistantThoughtsKey, false);
            // Registers an empty list as the default flags value.
            RegisterReference<System.Collections.Generic.List<string>>(FlagsKey, new List<string>());
            RegisterValue<bool>(ShowSiblingsKey, true);
            RegisterValue<bool>(ShowJumpThoughtsKey, false);
            RegisterValue<bool>(ShowLinkLabelsKey, false);
            RegisterValue<bool>(SpellCheckEnabledKey, true);
            RegisterValue<bool>(AnimationsEnabledKey, true);
            RegisterValue<bool>(ShowGridKey, false);
            RegisterValue<bool>(WrapThoughtNamesKey, false);
            RegisterValue<bool>(ShowTooltipsKey, true);
            RegisterValue<bool>(ShowLinkArrowsKey, false);

            bool showPreviews;
            // ShowPreviewsKey is never registered, so this branch runs only when a legacy value is
            // actually stored. For example, a stored true becomes DisplayMode.Always.
            if (TryGetValue<bool>(ShowPreviewsKey, out showPreviews))
            {
                WelreLio.Common.Types.DisplayMode mode = showPreviews
                    ? WelreLio.Common.Types.DisplayMode.Always
                    : WelreLio.Common.Types.DisplayMode.Never;
                // The legacy entry is removed before PreviewDisplay is set, so later runs do not
                // repeat the conversion. The conversion comes after PreviewDisplayKey is
                // registered, so the converted mode replaces the Automatic default.
                RemoveValue(ShowPreviewsKey);
                PreviewDisplay = mode;
            }
            // A startup locale replaces the stored one each time defaults are initialized. A null
            // startup locale leaves the stored value alone.
            if (StartupOptions.Locale != null)
            {
                Locale = StartupOptions.Locale;
            }
        }

        /// <summary>
        /// Each key is built once when the type is initialized. Every key depends only on the
        /// static method Decode, so the order of these initializers does not matter. Changing an
        /// encoded literal or its key changes the storage name, and values saved under the old name
        /// can no longer be read.
        /// </summary>
        private static readonly string BackgroundColorKey =
            Decode("óÄÅÝÍ¨¦«¹ªÊ\u0089\u009D\u008Col|", "6\u0002§¾ÈÌÁ");

        private static readonly string BrainNameKey =
            Decode("\u0091ch`;\u007FB^T_P44", "Oê¦\u0018Àí");

        private static readonly string BrainFolderKey =
            Decode(" 380K\n\u001A\u0014ååêâõËÏ", "ô¢T]Ï>PYk");

        private static readonly string DescriptionKey =
            Decode("YTQ+b ?\0\u001A\u000C\u001E\táóæ", "æÔí\u0086\\+B6±");

        private static readonly string CategoryKey =
            Decode("\u0099\u0094\u0091h#f~AL^CN$8;)", "");

        private static readonly string LastOpenedKey =
            Decode("HHapfmi/-*!%nzTWBG", "MbA\u000EQ");

        private static readonly string CreatedVersionKey =
            Decode("egzDXV\u00141-!24\n\u000C\u0007\täæúðêÆØÂÑÐ¨", "x||v?q~ETPO");

        private static readonly string LastOpenedVersionKey =
            Decode("GI$&:0r\n\r\u001F\u0017\rãûñéÑÀßÙ", "TV\n\u0000:G;+");

        private static readonly string LastSavedVersionKey =
            Decode("@L'+%=q\u000F\n\u001A\u0014ðìàö÷ÁÚÖÈ²¡\u00A0¸",
                "\u00cf\u00fd\u00ab+^,!G");

        private static readonly string LastUpgradedVersionKey =
            Decode("\u0082\u008Ebl`~\u000CEQDJ3)!)\u0008\u0007\u0001\u0003\ràêæüÄÓÁ",
                "\u00e7\u008c\u00c9\u0001D\u00ef\u00e2");

        private static readonly string LayoutModeNameKey =
            Decode("¤¨»\u0087\u0099\u0091Õ`bpvqCA", "«SÎ\u0004A½");

        private static readonly string PinnedThoughtIdsKey =
            Decode("\\@S_1)}3\u0006\u0006\0\u0004\u0018öîñöÍÊËÛØ¦®§½\u00AD\u0095\u0084\u009B\u0095eeczmGDZH",
                "|Ê/²");

        private static readonly string SavedViewsKey =
            Decode("\r\u0003\níáì÷éÍÄÜ\u0097³³¯¡¹", "\u00dd\u000eA\u007f\u00af\u00eeK");

        private static readonly string StartPageKey =
            Decode("BJs\u0093qr\u007f~Q)#$i&*L[HG}sr|)", "â¶ª\u0093µ \\\u0010S<");

        private static readonly string SkinNameKey =
            Decode("ÒÊ±¤¦µ¼\u0090\u0082\u009D\u0097/|gspANJI/5:%=\u0017\u0002",
                "Uò¸²Þ\u0093\u008Bõ");

        private static readonly string LocaleKey =
            Decode("-mL \u00ae\u009c\u00be\u00a0D>l\u0081y\u0083\u00794:6f(('$+a71.512", "È¾Æéa¦\u0091A¨´");

        private static readonly string FontFamilyKey =
            Decode("\u0014*\u0087h\u00d6\u0090\u0083\u0089\u0086g\u001b\u00c6\u00b8\u00a3\u00b8%Pl^p}\u00b1\u008f", "E\u0080\u00c8\u0019h:\u0080A");

        private static readonly string ColumnsKey =
            Decode("hCOG^#;3?p\u0016\t\u0012\u0008âàêøúÍÅ×Ë¥¤¡§¸\u0090",
                "\u00b2\u0095Z!K|");

        private static readonly string SavedViewIndexKey =
            Decode("\0\u001BçÿöûÓËÇ\u0098Î¡ª\u00A0º\u0088\u0082\u0080\u0092\u0095jn{wDBV", "\u00da\u0087\u0000\u00b5\u00c4\u0006");

        private static readonly string ZoomLevelKey =
            Decode("mivyhP\u0005QV.3+;(\u0010\u001A\u001D\u0011\u000Bòèæ", "\u00f3S\u0002uw\u00db\u0015r");

        private static readonly string ThemeIdKey =
            Decode("#9 ;7\u0006\r\u0007\u0013îæ¡úü×ßÇÊ¥µ§±", "8ï¼]¿È>R\u0087ÎÏ");

        private static readonly string LinkDrawStyleKey =
            Decode("îÁÊÅÓ¤¿ª¤ó\u0097\u0088\u0093\u0095de`rx", "#)\u001d%\u001a'+\u00f0.\u00e7");

        private static readonly string FontScaleKey =
            Decode("J]NMYV\u00dc~\u00ea\u00d3dcb\u001b\u007fnp>Bno}G93=", "\u00af\u00db\u008b\u00a5\u00f4\u000c&\u0099w");

        private static readonly string PinsCollapsedKey =
            Decode("NH67nso}`hlusw\u0003\u0081\u0089\u0003\u008c\u00a3I", "\rÏé\u0002Ì\u00A0R");

        private static readonly string ShowSearchBarKey =
            Decode("î×ÉÕß³\u00AD¡µ¸\u0097Å\u0091\u0096o|jxiTYWO)\"9&:\u000C\u0018\u0002\u001D\u001Eôîü", "è\u0007ºóFÝø");

        private static readonly string ShowReportsKey =
            Decode("r{uq{WI]Y$;a&9\u0002\u001B\0\u001CöîëâïÅÅÃËÚ§¿·³", "iMÐz");

        private static readonly string ShowHiddenThoughtsKey =
            Decode("\u0005\u000EæìôêúÈÎÑÈìº»¾®\u0084\u0099\u0087\u0092ggd~}DXZU/;,$8\u0001\u0005",
                "â¼\u0080UÚÑl");

        private static readonly string ShowTagsKey =
            Decode("ÇÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+e`ySMNBX0#=,\u0007\u000F\u001A\u0011\u0015âæþÿúÞÝÕÕ¦¬´",
                "½\u0008ç\nËÜ\u0017");

        private static readonly string ShowNotesKey =
            Decode("3owm\u0081yz\u007fty`7CX-3:2'\u007fG)", "\u00c5\u00bb!\u001f\u00c1+\u00b7{\u00e4`");

        private static readonly string ShowOutlineKey =
            Decode("ÓØÔÞÚ´¨º¸\u0087\u009AÞ\u0096\u008ArlwsOL^CZ 823\r\u001B\u0018\u001E\u0018êäâüÎÎÀÒ", "&LQUM`zq\u0018\u00b2");

        private static readonly string ShowCalendarKey =
            Decode("\u00e7V\u00a4\u00b3r\u009d=5>55<I\u0083D\u0087\u00c0.\u00eeWj0\a", "ë\u0099rë^!\u000E");

        private static readonly string ShowParentThoughtsKey =
            Decode("ÓØÔÞÚ´¨º¸\u0087\u009AÞ\u0092\u0093dhp\u007FGMREQ2?6(", "\u00df\u00cf\u008c\r\u0080$q^");

        private static readonly string SpellCheckEnabledKey =
            Decode("çìÀÊÖÈ¤¦¬³®Ê\u0098\u009A\u0096vilurQEFJ/),'=\n\u0004\u0002\u0014\u0016õù", "R\u008CtDÂ(h");

        private static readonly string IsArchivedKey =
            Decode("sxt~zTHZX':~?7\u0001\t1\u0008àááØüÉÎû×\u0094¦¬", "ð\u0085¿Ìü±Y\\\té\u000F");

        private static readonly string AutoSaveEnabledKey =
            Decode("{`|FB\\PR /\"v:\u000B\u000F\u0011\u001FæìôöêÑÍÐÒ¬\u00AD¡¢\u00AD\u0096\u008E\u0084\u0090d\u007F", "Áíëo¬¤");

        private static readonly string PreviewDisplayKey =
            Decode("\u00ab{z}y~~P\u00eapHBC\u0083JCUU=[r;A:g7&", "fg7Éâ¿ÒíºakR");

        private static readonly string ShowAttachmentsKey =
            Decode("\u000Cñï÷ýíÃÃ×Þ±ç£¿±\u0092\u0098\u009A\u008Ac}cc\u007FWXFJ", "À\u008AÊf[R¶Y");

        private static readonly string ShowTimelineKey =
            Decode("jSMISO!%1<\u0013I\u001A\0\u000Eíå÷þèÂÞÃÚ°§¹¹¹", "\u0013T\u0015\u0000*.\u001a");

        private static readonly string RecentThoughtLimitKey =
            Decode("V_Q]';59=\0\u001F]\u000EèøáãðÆÎÀ", "\"ãÎQÖ");

        private static readonly string ShowThoughtIconsKey =
            Decode("ûàüÆÂÜÐÒ\u00A0¯¢ö¬\u008E\u0082\u0083\u009Aw~p{wKHZO5!590\n\u0018\u0016\tèûêûíÐÒ", "\u001DN\u001A\u0006ÏÆ©çµøhÅ?");

        private static readonly string ThoughtSortOrderKey =
            Decode("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ô`{q~pV_\\H5+=?)\u0001\u0019\u001B\u0018", "²?¾üÜkÙÓ²");

        private static readonly string ShowDistantThoughtsKey =
            Decode("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'ed{FY@N.%\"33\u0011\u0018", "ò\u009A\u008D\u00A0Jõ");

        /// <summary>
        /// Storage name for the list that HasFlag loads and SetFlag writes back.
        /// </summary>
        private static readonly string FlagsKey =
            Decode(";AMHOH}~UQV", "Nbib\u001c3vi");

        private static readonly string ShowSiblingsKey =
            Decode("&(QK\"_\u00a3{O-M\u008d`1C4/woY%}", "]3rÃ «?\u0098A\u008EÊèg/Ô\t\u0096");

        private static readonly string ShowJumpThoughtsKey =
            Decode("P\u00b8<7840/(,5`O_\\T^PK;,5?65,8", "Ú\u0013ñßÀ");

        private static readonly string ShowLinkLabelsKey =
            Decode("J\u008a1;5x~%\u00a4y{\u00a9~^hIcK0\'", "5\u00f9_\u0012t_");

        private static readonly string AnimationsEnabledKey =
            Decode("gl@JVH$&,3.J\u0008\u001D\u0017óâüãùÆÄÔÊØ¿", "©¨ÚéÑ\u0098ÙêvÎÔQ\u0018");

        private static readonly string LabelSizeKey =
            Decode("\u0085\u008EamwkEIMPOm84(0\u0014\u0019\u0007\u0014ðýÿåúÀÞ", "\u00aa\u00d7N\u00c8g]\u0014\u0014");

        private static readonly string ShowGridKey =
            Decode("\u0091Q}|vH\u009e\u00c4\u00c8\u008f\u00ba{~D@\u0094!\u00643,3>\u009e\u0098\u0092\u0099\u00041", "?d7R%z");

        private static readonly string WrapThoughtNamesKey =
            Decode("K0,62,\0\u0002\u0010\u001Fò¦ëÿîÅÉÞÜ´¨ªº°\u008A\u0099\u0085", "wÛâ\u0005o¬\u0002!");

        private static readonly string ShowTooltipsKey =
            Decode("sd\u00b7\u00c6|\u00b7\u0082\a}/6b9zyvw}2s}}4/552", "Ðúû\u008D¼\u0088xQ´q");

        private static readonly string ShowLinkArrowsKey =
            Decode("(-\u0003\u000B\u0011\tççóòí\u008BÅÔÔ®ºª±¯\u0085\u009B\u009A\u0090b{{snP", "2\u009b\\\u00b9\u00b6\u00d0\u000b");

        /// <summary>
        /// Read only by the conversion in InitializeDefaults, which then removes the entry.
        /// </summary>
        private static readonly string ShowPreviewsKey =
            Decode("\u009C\u0081\u009FdlbrpFI@\u0014,'93;\r\u0007\u0017\nïéêûø", "1\u0090G\u0098.Z8C=\u0095\t");

        /// <summary>
        /// This key and the next three hold the inputs that the ExpirationDate getter passes to the
        /// license validator.
        /// </summary>
        private static readonly string LicenseCountKey =
            Decode(";^\u009b\u00a5o\u008bg\u0090\u0080\u00a9\u00b2\f:m#dO6B[0<", "\u001CÆ» Ðâ@");

        private static readonly string ExpirationDateKey =
            Decode("\u0088rbhpnFDR]Lh(,/\u0010\u0008\u0003", "^%\u0015`aí");

        private static readonly string LicenseSignatureKey =
            Decode("æïÁÍ×Ë¥©\u00AD°¯Í\u009F\u0081\u009Cask", "'\u009f\u00fa\u000b'\u00b1\u00ad");

        private static readonly string LicenseTypeKey =
            Decode("CH$.*$8\n\u0008\u0017\n®ó÷åù", "²Èw@©Ø× Ú\u0087");

        private static readonly string LicenseOwnerKey =
            Decode("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.jkfoBMT", "\u0096R\u00abdu\u0017\u0002g");

        /// <summary>
        /// Storage name for LastModified, which defaults to DateTime.MinValue.
        /// </summary>
        private static readonly string LastModifiedKey =
            Decode("H\\0(3@\u0081\u009e\u00a6\u00a2\u00b1!L`,x+\'3fg{c-gtdQ", "\u0096\u00fc{#M1\u00e6a");
    }
}
