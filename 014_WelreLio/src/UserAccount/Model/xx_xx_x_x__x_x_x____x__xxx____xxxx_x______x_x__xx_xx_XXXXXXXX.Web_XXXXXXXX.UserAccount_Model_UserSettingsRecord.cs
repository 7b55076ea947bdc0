/*
 * Holds a user's preferences as an immutable record that Newtonsoft.Json serializes under fixed
 * key names, and converts them to and from the UserSettingsData type. The data constructor copies
 * each value in from a UserSettingsData and wraps the nested capture settings in their own record.
 * ToData copies the values back out into a new UserSettingsData. Both directions copy the brain
 * collections into new instances, so the record and a data object never share a dictionary or
 * list. The parameterless constructor supplies the defaults.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio.UserAccount.Model;

/// <summary>
/// Properties are init-only, so a changed record is made with a with expression or by building a
/// new one from UserSettingsData.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// Only the two collections are created here, and every other property keeps its initializer
    /// default. A record built this way has English for both languages, true for
    /// AutoDetectLanguage, the 12-hour CustomDateTimeFormat, and false or the zero enum value for
    /// the rest. When JSON is read through this constructor, any key missing from the JSON leaves
    /// these values in place.
    /// </summary>
    public UserSettingsRecord()
    {
        BrainsLastAccessed =
            new Dictionary<Guid, DateTime>();

        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Property initializers still run first, but this constructor then overwrites each one with
    /// the value from settings, so the defaults declared in this file do not apply on this path.
    /// </summary>
    public UserSettingsRecord(UserSettingsData settings)
    {
        LanguageSelection =
            settings.LanguageSelection;

        AiGenerationLanguage =
            settings.AiGenerationLanguage;

        AutoDetectLanguage =
            settings.AutoDetectLanguage;

        CaptureExtensionUiSettings =
            new CaptureExtensionUISettingsRecord(
                settings.CaptureExtensionUiSettings);

        WindowTheme =
            settings.WindowTheme;

        EnableSpellcheck =
            settings.EnableSpellcheck;

        AutoCapitalizeThoughtNameOnCreation =
            settings.AutoCapitalizeThoughtNameOnCreation;

        ActivateLastCreatedThought =
            settings.ActivateLastCreatedThought;

        DefaultEditMode =
            settings.DefaultEditMode;

        UseCustomDateTimeFormat =
            settings.UseCustomDateTimeFormat;

        CustomDateTimeFormat =
            settings.CustomDateTimeFormat;

        IncludeTitle =
            settings.IncludeTitle;

        IncludeLabel =
            settings.IncludeLabel;

        ShowThoughtDetailsSection =
            settings.ShowThoughtDetailsSection;

        LastShowThoughtDetailsSectionState =
            settings.LastShowThoughtDetailsSectionState;

        IncludeLinksAndMentions =
            settings.IncludeLinksAndMentions;

        IncludeAttachments =
            settings.IncludeAttachments;

        PreventWidowsAndOrphans =
            settings.PreventWidowsAndOrphans;

        PreventOrphanHeaders =
            settings.PreventOrphanHeaders;

        ReplaceUrlWithPageTitle =
            settings.ReplaceUrlWithPageTitle;

        PasteWithoutFormattingAsDefault =
            settings.PasteWithoutFormattingAsDefault;

        HidePublicBrainsSearchResults =
            settings.HidePublicBrainsSearchResults;

        HideFavPublicBrainsSearchResults =
            settings.HideFavPublicBrainsSearchResults;

        HideSharedBrainsSearchResults =
            settings.HideSharedBrainsSearchResults;

        HideUserBrainsSearchResults =
            settings.HideUserBrainsSearchResults;

        BrainsListSortOption =
            settings.BrainsListSortOption;

        BrainsListGroupOption =
            settings.BrainsListGroupOption;

        // The dictionary and list are copied, so later changes to the collections in settings do
        // not reach this record. Both copy constructors throw ArgumentNullException on a null
        // source, so settings must carry non-null collections.
        BrainsLastAccessed =
            new Dictionary<Guid, DateTime>(
                settings.BrainsLastAccessed);

        FavoriteBrainsIdsList =
            new List<Guid>(settings.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// StringEnumConverter writes the member name, such as "English", rather than its number, so
    /// renaming a LanguageOption member stops stored JSON from reading back. The JSON key here is
    /// LanguageSelectionString, not the property name.
    /// </summary>
    [JsonConverter(
        typeof(StringEnumConverter))]
    [JsonProperty(
        "LanguageSelectionString")]
    public LanguageOption
        LanguageSelection { get; init; } = LanguageOption.English;

    [JsonConverter(
        typeof(StringEnumConverter))]
    [JsonProperty(
        "AiGenerationLanguage")]
    public LanguageOption
        AiGenerationLanguage { get; init; } = LanguageOption.English;

    /// <summary>
    /// From here on each JSON key equals its property name, and the attribute pins it, so renaming
    /// a C# property leaves stored keys unchanged.
    /// </summary>
    [JsonProperty(
        "AutoDetectLanguage")]
    public bool
        AutoDetectLanguage { get; init; } = true;

    /// <summary>
    /// The parameterless constructor does not set this property, so it stays null unless the JSON
    /// or the data constructor supplies it. ToData then gives default nested settings.
    /// </summary>
    [JsonProperty(
        "CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord
        CaptureExtensionUiSettings { get; init; }

    /// <summary>
    /// This enum property and the later ones carry no converter attribute, so how they are written
    /// depends on the serializer settings in use.
    /// </summary>
    [JsonProperty(
        "WindowTheme")]
    public WindowTheme
        WindowTheme { get; init; }

    [JsonProperty(
        "EnableSpellcheck")]
    public bool
        EnableSpellcheck { get; init; }

    [JsonProperty(
        "AutoCapitalizeThoughtNameOnCreation")]
    public bool
        AutoCapitalizeThoughtNameOnCreation { get; init; }

    [JsonProperty(
        "ActivateLastCreatedThought")]
    public bool
        ActivateLastCreatedThought { get; init; }

    [JsonProperty(
        "DefaultEditMode")]
    public EditMode
        DefaultEditMode { get; init; }

    [JsonProperty(
        "UseCustomDateTimeFormat")]
    public bool
        UseCustomDateTimeFormat { get; init; }

    /// <summary>
    /// The default pattern gives month and day without leading zeros, a four-digit year, and a
    /// 12-hour time with seconds and an AM or PM designator.
    /// </summary>
    [JsonProperty(
        "CustomDateTimeFormat")]
    public string
        CustomDateTimeFormat { get; init; } = "M/d/yyyy h:mm:ss tt";

    [JsonProperty(
        "IncludeTitle")]
    public bool
        IncludeTitle { get; init; }

    [JsonProperty(
        "IncludeLabel")]
    public bool
        IncludeLabel { get; init; }

    [JsonProperty(
        "ShowThoughtDetailsSection")]
    public bool
        ShowThoughtDetailsSection { get; init; }

    [JsonProperty(
        "LastShowThoughtDetailsSectionState")]
    public bool
        LastShowThoughtDetailsSectionState { get; init; }

    [JsonProperty(
        "IncludeLinksAndMentions")]
    public bool
        IncludeLinksAndMentions { get; init; }

    [JsonProperty(
        "IncludeAttachments")]
    public bool
        IncludeAttachments { get; init; }

    [JsonProperty(
        "PreventWidowsAndOrphans")]
    public bool
        PreventWidowsAndOrphans { get; init; }

    [JsonProperty(
        "PreventOrphanHeaders")]
    public bool
        PreventOrphanHeaders { get; init; }

    [JsonProperty(
        "ReplaceUrlWithPageTitle")]
    public bool
        ReplaceUrlWithPageTitle { get; init; }

    [JsonProperty(
        "PasteWithoutFormattingAsDefault")]
    public bool
        PasteWithoutFormattingAsDefault { get; init; }

    [JsonProperty(
        "HidePublicBrainsSearchResults")]
    public bool
        HidePublicBrainsSearchResults { get; init; }

    [JsonProperty(
        "HideFavPublicBrainsSearchResults")]
    public bool
        HideFavPublicBrainsSearchResults { get; init; }

    [JsonProperty(
        "HideSharedBrainsSearchResults")]
    public bool
        HideSharedBrainsSearchResults { get; init; }

    [JsonProperty(
        "HideUserBrainsSearchResults")]
    public bool
        HideUserBrainsSearchResults { get; init; }

    [JsonProperty(
        "BrainsListSortOption")]
    public BrainsListSortOption
        BrainsListSortOption { get; init; }

    [JsonProperty(
        "BrainsListGroupOption")]
    public BrainsListGroupOption
        BrainsListGroupOption { get; init; }

    /// <summary>
    /// This is exposed as read-only, but both constructors back it with a Dictionary keyed by brain
    /// Guid, so each Guid appears at most once.
    /// </summary>
    [JsonProperty(
        "BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime>
        BrainsLastAccessed { get; init; }

    [JsonProperty(
        "FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid>
        FavoriteBrainsIdsList { get; init; }

    public UserSettingsData ToData()
    {
        // A null CaptureExtensionUiSettings, which the parameterless constructor leaves in place,
        // becomes a default nested data object through new(). The brain collections are copied
        // into a new ConcurrentDictionary and List, so callers can change the returned data
        // without touching this record. Those copies need both collections to be non-null, and
        // both constructors set them that way.
        return new UserSettingsData
        {
            LanguageSelection = LanguageSelection,
            AiGenerationLanguage = AiGenerationLanguage,
            AutoDetectLanguage = AutoDetectLanguage,
            CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToData() ?? new(),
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
            BrainsLastAccessed =
                new ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed),
            FavoriteBrainsIdsList =
                new List<Guid>(FavoriteBrainsIdsList)
        };
    }
}
