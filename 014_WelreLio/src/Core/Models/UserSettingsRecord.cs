/*
 * Holds an immutable snapshot of the user's preferences that can be saved as JSON, and converts it
 * to and from the mutable UserSettings model. The copy constructor takes every value from a
 * UserSettings, and ToUserSettings builds a new one. Both copy the two collections, so a snapshot
 * and the live settings never share a map or list. Newtonsoft uses the JsonProperty names as the
 * stored keys. It builds the record through the public parameterless constructor, so any key
 * missing from the JSON keeps the initializer's default.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio.Core.Models;

/// <summary>
/// Record equality compares each property, but the two collection properties compare by reference.
/// Two records whose maps and lists have equal contents are therefore still unequal. A with
/// expression copies the collection references rather than the collections.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// StringEnumConverter stores the enum member name instead of its number. The stored key
    /// differs from the property name, so both the key and the member names must stay unchanged for
    /// saved settings to load.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("LanguageSelectionString")]
    public LanguageSelectionEnum LanguageSelection { get; init; } = LanguageSelectionEnum.English;

    /// <summary>
    /// This is a separate value from LanguageSelection, so the interface language and the
    /// generation language can differ. It is also stored by name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("AiGenerationLanguage")]
    public LanguageSelectionEnum AiGenerationLanguage { get; init; } = LanguageSelectionEnum.English;

    /// <summary>
    /// This defaults to true, unlike the other booleans, which come back false when their key is
    /// absent from the JSON.
    /// </summary>
    [JsonProperty("AutoDetectLanguage")]
    public bool AutoDetectLanguage { get; init; } = true;

    /// <summary>
    /// The copy constructor always fills this property. Only records built through the
    /// parameterless constructor or from JSON without this key can hold null here.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }

    /// <summary>
    /// WindowTheme, DefaultEditMode and the two brains-list options carry no StringEnumConverter.
    /// Unless the serializer is set up otherwise, they are stored as numbers, so reordering their
    /// enum members changes what saved values mean.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public UseSystemThemeEnum WindowTheme { get; init; }

    [JsonProperty("EnableSpellcheck")]
    public bool EnableSpellcheck { get; init; }

    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get; init; }

    [JsonProperty("ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get; init; }

    [JsonProperty("DefaultEditMode")]
    public EditModeEnum DefaultEditMode { get; init; }

    [JsonProperty("UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat { get; init; }

    /// <summary>
    /// This is a .NET custom format: month and day without leading zeros, a four-digit year, and a
    /// 12-hour clock with an AM/PM designator. The default survives a missing key but is
    /// overwritten by the copy constructor.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")]
    public string CustomDateTimeFormat { get; init; } = "M/d/yyyy h:mm:ss tt";

    [JsonProperty("IncludeTitle")]
    public bool IncludeTitle { get; init; }

    [JsonProperty("IncludeLabel")]
    public bool IncludeLabel { get; init; }

    [JsonProperty("ShowThoughtDetailsSection")]
    public bool ShowThoughtDetailsSection { get; init; }

    [JsonProperty("LastShowThoughtDetailsSectionState")]
    public bool LastShowThoughtDetailsSectionState { get; init; }

    [JsonProperty("IncludeLinksAndMentions")]
    public bool IncludeLinksAndMentions { get; init; }

    [JsonProperty("IncludeAttachments")]
    public bool IncludeAttachments { get; init; }

    [JsonProperty("PreventWidowsAndOrphans")]
    public bool PreventWidowsAndOrphans { get; init; }

    [JsonProperty("PreventOrphanHeaders")]
    public bool PreventOrphanHeaders { get; init; }

    [JsonProperty("ReplaceUrlWithPageTitle")]
    public bool ReplaceUrlWithPageTitle { get; init; }

    [JsonProperty("PasteWithoutFormattingAsDefault")]
    public bool PasteWithoutFormattingAsDefault { get; init; }

    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool HidePublicBrainsSearchResults { get; init; }

    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool HideFavPublicBrainsSearchResults { get; init; }

    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool HideSharedBrainsSearchResults { get; init; }

    [JsonProperty("HideUserBrainsSearchResults")]
    public bool HideUserBrainsSearchResults { get; init; }

    [JsonProperty("BrainsListSortOption")]
    public BrainsListSortOptionEnum BrainsListSortOption { get; init; }

    [JsonProperty("BrainsListGroupOption")]
    public BrainsListGroupOptionEnum BrainsListGroupOption { get; init; }

    /// <summary>
    /// Keyed by brain id. The read-only interface types keep callers from changing a record's
    /// collections through these properties. Each constructor assigns a concrete Dictionary or
    /// List.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }

    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> FavoriteBrainsIdsList { get; init; }

    /// <summary>
    /// Property initializers run before this body, so the language, auto-detect and format defaults
    /// are already set here.
    /// </summary>
    public UserSettingsRecord()
    {
        // Starting with empty collections lets ToUserSettings copy them even when the JSON omits
        // these keys.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Every initializer default is overwritten below. The settings object and its two collections
    /// must be non-null, because the copies throw otherwise.
    /// </summary>
    public UserSettingsRecord(UserSettings settings)
    {
        LanguageSelection = settings.LanguageSelection;
        AiGenerationLanguage = settings.AiGenerationLanguage;
        AutoDetectLanguage = settings.AutoDetectLanguage;
        // The nested settings are wrapped in their own record so the whole tree is made of
        // snapshots.
        CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(settings.CaptureExtensionUiSettings);
        WindowTheme = settings.WindowTheme;
        EnableSpellcheck = settings.EnableSpellcheck;
        AutoCapitalizeThoughtNameOnCreation = settings.AutoCapitalizeThoughtNameOnCreation;
        ActivateLastCreatedThought = settings.ActivateLastCreatedThought;
        DefaultEditMode = settings.DefaultEditMode;
        UseCustomDateTimeFormat = settings.UseCustomDateTimeFormat;
        CustomDateTimeFormat = settings.CustomDateTimeFormat;
        IncludeTitle = settings.IncludeTitle;
        IncludeLabel = settings.IncludeLabel;
        ShowThoughtDetailsSection = settings.ShowThoughtDetailsSection;
        LastShowThoughtDetailsSectionState = settings.LastShowThoughtDetailsSectionState;
        IncludeLinksAndMentions = settings.IncludeLinksAndMentions;
        IncludeAttachments = settings.IncludeAttachments;
        PreventWidowsAndOrphans = settings.PreventWidowsAndOrphans;
        PreventOrphanHeaders = settings.PreventOrphanHeaders;
        ReplaceUrlWithPageTitle = settings.ReplaceUrlWithPageTitle;
        PasteWithoutFormattingAsDefault = settings.PasteWithoutFormattingAsDefault;
        HidePublicBrainsSearchResults = settings.HidePublicBrainsSearchResults;
        HideFavPublicBrainsSearchResults = settings.HideFavPublicBrainsSearchResults;
        HideSharedBrainsSearchResults = settings.HideSharedBrainsSearchResults;
        HideUserBrainsSearchResults = settings.HideUserBrainsSearchResults;
        BrainsListSortOption = settings.BrainsListSortOption;
        BrainsListGroupOption = settings.BrainsListGroupOption;

        // The map is copied rather than referenced, so later changes to the live settings don't
        // reach this snapshot. ToUserSettings turns it back into a ConcurrentDictionary.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(settings.BrainsLastAccessed);
        // The favorites list gets the same copy. Order and any duplicate ids are kept exactly as
        // in the source list.
        FavoriteBrainsIdsList = new List<Guid>(settings.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// Builds fresh collections on each call, so callers can change the returned maps and lists
    /// without touching this record. A null CaptureExtensionUiSettings, which the parameterless
    /// constructor leaves unless JSON or an initializer sets it, gives default nested settings.
    /// </summary>
    public UserSettings ToUserSettings() => new()
    {
        LanguageSelection = LanguageSelection,
        AiGenerationLanguage = AiGenerationLanguage,
        AutoDetectLanguage = AutoDetectLanguage,
        CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToCaptureExtensionUISettings() ?? new(),
        WindowTheme = WindowTheme,
        EnableSpellcheck = EnableSpellcheck,
        AutoCapitalizeThoughtNameOnCreation = AutoCapitalizeThoughtNameOnCreation,
        ActivateLastCreatedThought = ActivateLastCreatedThought,
        DefaultEditMode = DefaultEditMode,
        UseCustomDateTimeFormat = UseCustomDateTimeFormat,
        CustomDateTimeFormat = CustomDateTimeFormat,
        IncludeTitle = IncludeTitle,
        IncludeLabel = IncludeLabel,
        ShowThoughtDetailsSection = ShowThoughtDetailsSection,
        LastShowThoughtDetailsSectionState = LastShowThoughtDetailsSectionState,
        IncludeLinksAndMentions = IncludeLinksAndMentions,
        IncludeAttachments = IncludeAttachments,
        PreventWidowsAndOrphans = PreventWidowsAndOrphans,
        PreventOrphanHeaders = PreventOrphanHeaders,
        ReplaceUrlWithPageTitle = ReplaceUrlWithPageTitle,
        PasteWithoutFormattingAsDefault = PasteWithoutFormattingAsDefault,
        HidePublicBrainsSearchResults = HidePublicBrainsSearchResults,
        HideFavPublicBrainsSearchResults = HideFavPublicBrainsSearchResults,
        HideSharedBrainsSearchResults = HideSharedBrainsSearchResults,
        HideUserBrainsSearchResults = HideUserBrainsSearchResults,
        BrainsListSortOption = BrainsListSortOption,
        BrainsListGroupOption = BrainsListGroupOption,
        BrainsLastAccessed = new ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed),
        FavoriteBrainsIdsList = new List<Guid>(FavoriteBrainsIdsList)
    };
}
