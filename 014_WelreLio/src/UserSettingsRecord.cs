/*
 * Keeps a JSON-serializable snapshot of the user's settings, copied field by field from a
 * UserSettings object and back. The copy constructor takes the snapshot, Newtonsoft.Json writes
 * and reads the properties under their JsonProperty keys, and ToUserSettings builds a fresh
 * UserSettings from it. Collections are copied in both directions, so the record and the live
 * settings do not share a dictionary or list. A setting added to UserSettings must be added here
 * in three places: a property, the copy constructor and ToUserSettings. Otherwise it keeps its
 * default on every round trip.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio;

/// <summary>
/// As a record it gets compiler-generated value equality. That equality compares the two collection
/// properties by reference, because Dictionary and List do not override Equals. Two records with
/// identical contents are therefore equal only if they hold the same collection instances.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// The JSON key differs from the property name, so the property can be renamed freely but
    /// changing the key string stops old files from matching. StringEnumConverter stores the member
    /// name, so reordering LanguageEnum is harmless while renaming a member no longer matches saved
    /// values.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("LanguageSelectionString")]
    public LanguageEnum LanguageSelection { get; init; } = LanguageEnum.English;

    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("AiGenerationLanguage")]
    public LanguageEnum AiGenerationLanguage { get; init; } = LanguageEnum.English;

    /// <summary>
    /// Unlike the other booleans, this one starts as true. A file without this key keeps true,
    /// because Newtonsoft.Json assigns only the keys present in the JSON.
    /// </summary>
    [JsonProperty("AutoDetectLanguage")]
    public bool AutoDetectLanguage { get; init; } = true;

    /// <summary>
    /// The nested settings have their own record type and are converted with its constructor and
    /// ToCaptureExtensionUISettings. That gives them the same snapshot treatment as the outer
    /// settings.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }

    /// <summary>
    /// No converter is set here, so this enum is stored as its number. Reordering or inserting
    /// WindowThemeEnum members changes the meaning of files already saved. The same holds for the
    /// edit mode and welrelio list sort and group options.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public WindowThemeEnum WindowTheme { get; init; }

    [JsonProperty("EnableSpellcheck")]
    public bool EnableSpellcheck { get; init; }

    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get; init; }

    [JsonProperty("ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get; init; }

    [JsonProperty("DefaultEditMode")]
    public BrainPageViewModel.EditModeEnum DefaultEditMode { get; init; }

    [JsonProperty("UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat { get; init; }

    /// <summary>
    /// The default is a .NET custom format: month and day without leading zeros, a four-digit year,
    /// a 12-hour clock and an AM/PM designator. The property is nullable, and the copy constructor
    /// passes a null through unchanged, replacing this default.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")]
    public string? CustomDateTimeFormat { get; init; } = "M/d/yyyy h:mm:ss tt";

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
    public BrainRepSortOptionEnum BrainsListSortOption { get; init; }

    [JsonProperty("BrainsListGroupOption")]
    public BrainRepSortedGroupsEnum BrainsListGroupOption { get; init; }

    /// <summary>
    /// These are typed as read-only interfaces, so the snapshot is not edited through these
    /// properties. The concrete collections are built in the constructors and copied again in
    /// ToUserSettings.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime>? BrainsLastAccessed { get; init; }

    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid>? FavoriteBrainsIdsList { get; init; }

    /// <summary>
    /// Newtonsoft.Json calls a public parameterless constructor before filling properties from the
    /// JSON. Property initializers run first, then this body gives the collections and the nested
    /// settings empty instances, so keys absent from a file leave them empty rather than null.
    /// </summary>
    public UserSettingsRecord()
    {
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        FavoriteBrainsIdsList = new List<Guid>();
        CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord();
    }

    /// <summary>
    /// Property initializers also run here but are overwritten. This constructor does not chain to
    /// the parameterless one, so every property, including the collections, must be assigned
    /// explicitly below.
    /// </summary>
    public UserSettingsRecord(UserSettings settings)
    {
        LanguageSelection = settings.LanguageSelection;
        AiGenerationLanguage = settings.AiGenerationLanguage;
        AutoDetectLanguage = settings.AutoDetectLanguage;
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
        // Building new collections from the source copies their entries, so later changes to the
        // live settings do not alter this snapshot. Guid keys and DateTime values are structs, so
        // the copy holds no shared references.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(settings.BrainsLastAccessed);
        FavoriteBrainsIdsList = new List<Guid>(settings.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// Builds a new UserSettings on each call and leaves this record unchanged, so the same
    /// snapshot can be applied more than once.
    /// </summary>
    public UserSettings ToUserSettings()
    {
        // The ! operators assume both collections are non-null, which either constructor ensures.
        // The live settings get a ConcurrentDictionary separate from the record's Dictionary, and
        // since the source has unique keys the copy cannot meet a duplicate.
        var settings = new UserSettings
        {
            LanguageSelection = LanguageSelection,
            AiGenerationLanguage = AiGenerationLanguage,
            AutoDetectLanguage = AutoDetectLanguage,
            CaptureExtensionUiSettings = CaptureExtensionUiSettings.ToCaptureExtensionUISettings(),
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
            BrainsLastAccessed = new ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed!),
            FavoriteBrainsIdsList = new List<Guid>(FavoriteBrainsIdsList!)
        };

        // The returned object owns its collections. Editing them leaves this record's dictionary
        // and list as they were.
        return settings;
    }
}
