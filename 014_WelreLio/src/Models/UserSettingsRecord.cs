/*
 * Holds a user's settings as an immutable record that Newtonsoft.Json reads and writes, and
 * converts to and from a mutable UserSettings object. The constructor that takes a UserSettings
 * takes a snapshot of it. DeepCopyClone goes the other way and builds a fresh UserSettings with
 * its own collections. Every property has an explicit JsonProperty key, so renaming a C# property
 * leaves saved JSON readable, though several keys differ from their property names on purpose.
 * Property initializers supply defaults, and both constructors can override them.
 */
using System.Collections.Concurrent;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio.Models;

public record UserSettingsRecord
{
    /// <summary>
    /// StringEnumConverter stores the enum member's name, not its number. Renumbering or reordering
    /// members leaves saved files readable, but renaming a member does not. English is the
    /// initializer default.
    /// </summary>
    [JsonProperty(nameof(LanguageSelectionString))]
    [JsonConverter(typeof(StringEnumConverter))]
    public LanguageSelectionEnum LanguageSelectionString
    {
        get;
        init;
    } = LanguageSelectionEnum.English;

    [JsonProperty(nameof(AiGenerationLanguage))]
    [JsonConverter(typeof(StringEnumConverter))]
    public LanguageSelectionEnum AiGenerationLanguage
    {
        get;
        init;
    } = LanguageSelectionEnum.English;

    /// <summary>
    /// Defaults to true, while the plain bool properties without initializers default to false. A
    /// freshly built record therefore has auto-detection switched on.
    /// </summary>
    [JsonProperty(nameof(AutoDetectLanguage))]
    public bool AutoDetectLanguage
    {
        get;
        init;
    } = true;


    /// <summary>
    /// Nullable, and the parameterless constructor leaves it null. DeepCopyClone replaces a null
    /// value with a new default instance, so the mutable copy always has one.
    /// </summary>
    [JsonProperty(nameof(CaptureExtensionUiSettings))]
    public CaptureExtensionUISettingsRecord? CaptureExtensionUiSettings
    {
        get;
        init;
    }

    [JsonProperty(nameof(WindowTheme))]
    public WindowThemeEnum WindowTheme
    {
        get;
        init;
    }

    /// <summary>
    /// The JSON key "EnableSpellcheck" differs from the property name. Keep the key unchanged or
    /// previously saved values will no longer load into this property.
    /// </summary>
    [JsonProperty("EnableSpellcheck")]
    public bool ThoughtBodyEditorSpellcheckEnabled
    {
        get;
        init;
    }

    [JsonProperty(nameof(AutoCapitalizeThoughtNameOnCreation))]
    public bool AutoCapitalizeThoughtNameOnCreation
    {
        get;
        init;
    }

    [JsonProperty(nameof(ActivateLastCreatedThought))]
    public bool ActivateLastCreatedThought
    {
        get;
        init;
    }


    [JsonProperty(nameof(DefaultEditMode))]
    public DefaultEditModeEnum DefaultEditMode
    {
        get;
        init;
    }


    [JsonProperty(nameof(UseCustomDateTimeFormat))]
    public bool UseCustomDateTimeFormat
    {
        get;
        init;
    }

    /// <summary>
    /// The initializer is a .NET custom format pattern: month and day without leading zeros, a
    /// four-digit year, a 12-hour clock with minutes and seconds, and an AM/PM designator.
    /// </summary>
    [JsonProperty(nameof(CustomDateTimeFormat))]
    public string CustomDateTimeFormat
    {
        get;
        init;
    } = "M/d/yyyy h:mm:ss tt";

    [JsonProperty(nameof(IncludeTitle))]
    public bool IncludeTitle
    {
        get;
        init;
    }

    /// <summary>
    /// Stored under "IncludeLabel" although the property is IncludeIcon. Changing the key would
    /// drop saved values.
    /// </summary>
    [JsonProperty("IncludeLabel")]
    public bool IncludeIcon
    {
        get;
        init;
    }

    [JsonProperty(nameof(ShowThoughtDetailsSection))]
    public bool ShowThoughtDetailsSection
    {
        get;
        init;
    }

    [JsonProperty(nameof(LastShowThoughtDetailsSectionState))]
    public bool LastShowThoughtDetailsSectionState
    {
        get;
        init;
    }

    [JsonProperty(nameof(IncludeLinksAndMentions))]
    public bool IncludeLinksAndMentions
    {
        get;
        init;
    }

    [JsonProperty(nameof(IncludeAttachments))]
    public bool IncludeAttachments
    {
        get;
        init;
    }

    [JsonProperty(nameof(PreventWidowsAndOrphans))]
    public bool PreventWidowsAndOrphans
    {
        get;
        init;
    }

    [JsonProperty(nameof(PreventOrphanHeaders))]
    public bool PreventOrphanHeaders
    {
        get;
        init;
    }

    [JsonProperty(nameof(ReplaceUrlWithPageTitle))]
    public bool ReplaceUrlWithPageTitle
    {
        get;
        init;
    }

    [JsonProperty(nameof(PasteWithoutFormattingAsDefault))]
    public bool PasteWithoutFormattingAsDefault
    {
        get;
        init;
    }



    /// <summary>
    /// This flag and the three after it use "Hide...SearchResults" keys that differ from their
    /// PreferenceHideShow property names. The attribute string, not the property name, ties them to
    /// stored JSON.
    /// </summary>
    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool PreferenceHideShowPublicBrain
    {
        get;
        init;
    }

    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool PreferenceHideShowPublicBrainFavorited
    {
        get;
        init;
    }

    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool PreferenceHideShowSharedBrain
    {
        get;
        init;
    }

    [JsonProperty("HideUserBrainsSearchResults")]
    public bool PreferenceHideShowUserBrain
    {
        get;
        init;
    }

    [JsonProperty(nameof(BrainsListSortOption))]
    public DefaultListSortingEnum BrainsListSortOption
    {
        get;
        init;
    }

    [JsonProperty(nameof(BrainsListGroupOption))]
    public DefaultListGroupEnum BrainsListGroupOption
    {
        get;
        init;
    }

    /// <summary>
    /// Keyed by Guid with a DateTime value. The parameterless constructor gives this and
    /// FavoriteBrainsIdsList empty instances rather than null.
    /// </summary>
    [JsonProperty(nameof(BrainsLastAccessed))]
    public IReadOnlyDictionary<Guid, DateTime>? BrainsLastAccessed
    {
        get;
        init;
    }

    [JsonProperty(nameof(FavoriteBrainsIdsList))]
    public IReadOnlyList<Guid>? FavoriteBrainsIdsList
    {
        get;
        init;
    }


    /// <summary>
    /// Newtonsoft.Json uses a public parameterless constructor when one exists. JSON that omits
    /// both collections therefore still yields empty collections.
    /// </summary>
    public UserSettingsRecord()
    {
        this.BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        this.FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Takes a snapshot of a mutable UserSettings for storage. Scalar values are copied directly.
    /// The capture-extension settings are rebuilt through that record's own constructor. Both
    /// collections are copied into new instances so later edits to the source do not reach this
    /// record.
    /// </summary>
    public UserSettingsRecord(UserSettings userSettings)
    {
        this.LanguageSelectionString = userSettings.LanguageSelectionString;
        this.AiGenerationLanguage = userSettings.AiGenerationLanguage;
        this.AutoDetectLanguage = userSettings.AutoDetectLanguage;

        // Target-typed new calls the CaptureExtensionUISettingsRecord constructor that takes the
        // source's settings object, rather than sharing the reference.
        this.CaptureExtensionUiSettings = new(userSettings.CaptureExtensionUiSettings);
        this.WindowTheme = userSettings.WindowTheme;

        this.ThoughtBodyEditorSpellcheckEnabled = userSettings.ThoughtBodyEditorSpellcheckEnabled;

        this.AutoCapitalizeThoughtNameOnCreation = userSettings.AutoCapitalizeThoughtNameOnCreation;

        this.ActivateLastCreatedThought = userSettings.ActivateLastCreatedThought;

        this.DefaultEditMode = userSettings.DefaultEditMode;
        this.UseCustomDateTimeFormat = userSettings.UseCustomDateTimeFormat;

        this.CustomDateTimeFormat = userSettings.CustomDateTimeFormat;

        this.IncludeTitle = userSettings.IncludeTitle;
        this.IncludeIcon = userSettings.IncludeIcon;

        this.ShowThoughtDetailsSection = userSettings.ShowThoughtDetailsSection;
        this.LastShowThoughtDetailsSectionState = userSettings.LastShowThoughtDetailsSectionState;
        this.IncludeLinksAndMentions = userSettings.IncludeLinksAndMentions;
        this.IncludeAttachments = userSettings.IncludeAttachments;
        this.PreventWidowsAndOrphans = userSettings.PreventWidowsAndOrphans;
        this.PreventOrphanHeaders = userSettings.PreventOrphanHeaders;
        this.ReplaceUrlWithPageTitle = userSettings.ReplaceUrlWithPageTitle;
        this.PasteWithoutFormattingAsDefault = userSettings.PasteWithoutFormattingAsDefault;

        this.PreferenceHideShowPublicBrain = userSettings.PreferenceHideShowPublicBrain;
        this.PreferenceHideShowPublicBrainFavorited = userSettings.PreferenceHideShowPublicBrainFavorited;
        this.PreferenceHideShowSharedBrain = userSettings.PreferenceHideShowSharedBrain;
        this.PreferenceHideShowUserBrain = userSettings.PreferenceHideShowUserBrain;

        this.BrainsListSortOption = userSettings.BrainsListSortOption;
        this.BrainsListGroupOption = userSettings.BrainsListGroupOption;

        // Copies the entries into a new Dictionary. Keys and values are value types, so the copy
        // is fully independent. For example, a source with two entries gives a record with two;
        // adding a third to the source afterwards leaves the record at two.
        this.BrainsLastAccessed = new Dictionary<Guid, DateTime>(userSettings.BrainsLastAccessed);
        this.FavoriteBrainsIdsList = new List<Guid>(userSettings.FavoriteBrainsIdsList);

    }

    /// <summary>
    /// Despite the name, this returns a new UserSettings rather than a record. Each record property
    /// is copied across. The dictionary becomes a ConcurrentDictionary, and the favorites list
    /// becomes a new List, so callers can change the result without touching this record.
    /// </summary>
    public UserSettings DeepCopyClone()
    {
        // The nested settings use their own DeepCopyClone, so the mutable object shares no
        // reference with the record except the format string, which is immutable.
        return new UserSettings
        {
            LanguageSelectionString = this.LanguageSelectionString,
            AiGenerationLanguage = this.AiGenerationLanguage,
            AutoDetectLanguage = this.AutoDetectLanguage,
            CaptureExtensionUiSettings = this.CaptureExtensionUiSettings?.DeepCopyClone() ?? new(),
            WindowTheme = this.WindowTheme,
            ThoughtBodyEditorSpellcheckEnabled = this.ThoughtBodyEditorSpellcheckEnabled,
            AutoCapitalizeThoughtNameOnCreation = this.AutoCapitalizeThoughtNameOnCreation,
            ActivateLastCreatedThought = this.ActivateLastCreatedThought,
            DefaultEditMode = this.DefaultEditMode,
            UseCustomDateTimeFormat = this.UseCustomDateTimeFormat,
            CustomDateTimeFormat = this.CustomDateTimeFormat,
            IncludeTitle = this.IncludeTitle,
            IncludeIcon = this.IncludeIcon,
            ShowThoughtDetailsSection = this.ShowThoughtDetailsSection,
            LastShowThoughtDetailsSectionState = this.LastShowThoughtDetailsSectionState,
            IncludeLinksAndMentions = this.IncludeLinksAndMentions,
            IncludeAttachments = this.IncludeAttachments,
            PreventWidowsAndOrphans = this.PreventWidowsAndOrphans,
            PreventOrphanHeaders = this.PreventOrphanHeaders,
            ReplaceUrlWithPageTitle = this.ReplaceUrlWithPageTitle,
            PasteWithoutFormattingAsDefault = this.PasteWithoutFormattingAsDefault,
            PreferenceHideShowPublicBrain = this.PreferenceHideShowPublicBrain,
            PreferenceHideShowPublicBrainFavorited = this.PreferenceHideShowPublicBrainFavorited,
            PreferenceHideShowSharedBrain = this.PreferenceHideShowSharedBrain,
            PreferenceHideShowUserBrain = this.PreferenceHideShowUserBrain,
            BrainsListSortOption = this.BrainsListSortOption,
            BrainsListGroupOption = this.BrainsListGroupOption,
            BrainsLastAccessed = new ConcurrentDictionary<Guid, DateTime>(this.BrainsLastAccessed),
            FavoriteBrainsIdsList = new List<Guid>(this.FavoriteBrainsIdsList)
        };

    }
}
