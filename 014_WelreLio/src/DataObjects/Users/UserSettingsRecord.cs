/*
 * Converts user settings between the mutable UserSettings model and an immutable record that
 * Newtonsoft.Json can write and read. The copying constructor builds the record from a
 * UserSettings, and ToUserSettings builds a fresh UserSettings from the record. The brain access
 * map and the favorites list are copied into new instances in both directions, so the two objects
 * never share those collections. The JSON attributes fix each key name, and the two language
 * properties are written as enum names rather than numbers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio.DataObjects.Users;

public record UserSettingsRecord
{
    /// <summary>
    /// The parameterless constructor, used for default values and deserialization, starts with
    /// empty collections rather than null. Properties it does not set keep their initializer
    /// defaults, for example English for both languages and auto-detect on.
    /// CaptureExtensionUISettings stays null here unless JSON or an init supplies it, and
    /// ToUserSettings then uses the UserSettings default for that section.
    /// </summary>
    public UserSettingsRecord()
    {
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Takes a snapshot of every setting on the given UserSettings. A null argument throws
    /// NullReferenceException on the first property read.
    /// </summary>
    public UserSettingsRecord(UserSettings original)
    {
        LanguageSelection = original.LanguageSelection;
        AiGenerationLanguage = original.AiGenerationLanguage;
        AutoDetectLanguage = original.AutoDetectLanguage;
        // Target-typed new calls the CaptureExtensionUISettingsRecord constructor with the model's
        // section, so a record built here always has this section set, unlike one from the
        // parameterless constructor.
        CaptureExtensionUISettings = new(original.CaptureExtensionUISettings);
        WindowTheme = original.WindowTheme;
        EnableSpellcheck = original.EnableSpellcheck;
        AutoCapitalizeThoughtNameOnCreation = original.AutoCapitalizeThoughtNameOnCreation;
        ActivateLastCreatedThought = original.ActivateLastCreatedThought;
        DefaultEditMode = original.DefaultEditMode;
        UseCustomDateTimeFormat = original.UseCustomDateTimeFormat;
        CustomDateTimeFormat = original.CustomDateTimeFormat;
        IncludeTitle = original.IncludeTitle;
        IncludeLabel = original.IncludeLabel;
        ShowThoughtDetailsSection = original.ShowThoughtDetailsSection;
        LastShowThoughtDetailsSectionState = original.LastShowThoughtDetailsSectionState;
        IncludeLinksAndMentions = original.IncludeLinksAndMentions;
        IncludeAttachments = original.IncludeAttachments;
        PreventWidowsAndOrphans = original.PreventWidowsAndOrphans;
        PreventOrphanHeaders = original.PreventOrphanHeaders;
        ReplaceUrlWithPageTitle = original.ReplaceUrlWithPageTitle;
        PasteWithoutFormattingAsDefault = original.PasteWithoutFormattingAsDefault;
        HidePublicBrainsSearchResults = original.HidePublicBrainsSearchResults;
        HideFavPublicBrainsSearchResults = original.HideFavPublicBrainsSearchResults;
        HideSharedBrainsSearchResults = original.HideSharedBrainsSearchResults;
        HideUserBrainsSearchResults = original.HideUserBrainsSearchResults;
        BrainsListSortOption = original.BrainsListSortOption;
        BrainsListGroupOption = original.BrainsListGroupOption;
        // Both collections are copied entry by entry, so later edits to the original do not show
        // up in the record. A null source collection makes these constructors throw
        // ArgumentNullException.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(original.BrainsLastAccessed);
        FavoriteBrainsIdsList = new List<Guid>(original.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// Builds a new UserSettings from the record's values. The access map becomes a
    /// ConcurrentDictionary on the model side. Both collections must be non-null here, because the
    /// copying constructors throw ArgumentNullException on null, for example when the JSON holds an
    /// explicit null for either key.
    /// </summary>
    public UserSettings ToUserSettings()
    {
        // When CaptureExtensionUISettings is null, a throwaway UserSettings is created only to
        // take its default capture section.
        return new UserSettings
        {
            LanguageSelection = LanguageSelection,
            AiGenerationLanguage = AiGenerationLanguage,
            AutoDetectLanguage = AutoDetectLanguage,
            CaptureExtensionUISettings = CaptureExtensionUISettings?.ToCaptureExtensionUISettings() ?? new UserSettings().CaptureExtensionUISettings,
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

    /// <summary>
    /// The JSON key is LanguageSelectionString, not the property name, so renaming it would stop
    /// existing JSON from filling this property. StringEnumConverter writes the member name, such
    /// as "English", instead of its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("LanguageSelectionString")]
    public LanguageSelection LanguageSelection { get; init; } = LanguageSelection.English;

    /// <summary>
    /// Also stored by enum name, so reordering LanguageSelection members does not change what saved
    /// JSON means.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("AiGenerationLanguage")]
    public LanguageSelection AiGenerationLanguage { get; init; } = LanguageSelection.English;

    /// <summary>
    /// The true default holds whenever the key is missing. Deserialization runs the parameterless
    /// constructor and initializers first, and then overwrites only the keys that are present.
    /// </summary>
    [JsonProperty("AutoDetectLanguage")]
    public bool AutoDetectLanguage { get; init; } = true;
    /// <summary>
    /// The JSON key spells "Ui" in mixed case, while the property uses "UI". Newtonsoft writes the
    /// key exactly as given.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUISettings { get; init; }

    /// <summary>
    /// With no StringEnumConverter, this enum and the other enums below are written as numbers.
    /// Reordering or inserting members would therefore change how existing JSON is read.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public WindowTheme WindowTheme { get; init; }

    [JsonProperty("EnableSpellcheck")]
    public bool EnableSpellcheck { get; init; }

    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get; init; }

    [JsonProperty("ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get; init; }

    [JsonProperty("DefaultEditMode")]
    public LinkEditMode DefaultEditMode { get; init; }

    [JsonProperty("UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat { get; init; }

    /// <summary>
    /// Defaults to a .NET custom pattern with month, day, four-digit year and 12-hour time with an
    /// AM/PM designator. The value is kept and round-tripped even while UseCustomDateTimeFormat is
    /// false.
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
    public BrainsListSortOption BrainsListSortOption { get; init; }

    [JsonProperty("BrainsListGroupOption")]
    public BrainsListGroupOption BrainsListGroupOption { get; init; }

    /// <summary>
    /// The read-only interface type offers no mutation methods to holders of the record. If the key
    /// is absent from the JSON, the empty dictionary from the parameterless constructor remains.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }

    /// <summary>
    /// Keeps the order of the JSON array as read, and duplicate ids are not filtered out either
    /// here or in the conversions.
    /// </summary>
    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> FavoriteBrainsIdsList { get; init; }
}
