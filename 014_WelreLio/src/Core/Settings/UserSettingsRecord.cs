/*
 * Holds an immutable, JSON-serializable snapshot of the editable UserSettings and converts between
 * the two. The copying constructor captures every value from a UserSettings object, turns its
 * capture-extension settings into their own record, and copies both collections so later edits to
 * the source leave the snapshot unchanged. ToUserSettings goes the other way and builds a fresh
 * editable object. Newtonsoft.Json attributes fix the JSON key for each property, so renaming a C#
 * property does not change what is stored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.Core.Common;

namespace WelreLio.Core.Settings;

public record UserSettingsRecord
{
    /// <summary>
    /// Starts both collections empty so the copy constructors in ToUserSettings get an empty list
    /// or map when nothing else assigns them, instead of throwing on null.
    /// CaptureExtensionUiSettings stays null here, and the property initializers below supply the
    /// remaining defaults.
    /// </summary>
    public UserSettingsRecord()
    {
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Property initializers run before this body, but every property is assigned again here, so
    /// the defaults below matter only for the parameterless constructor. A null argument, or a null
    /// collection on it, throws.
    /// </summary>
    public UserSettingsRecord(UserSettings rURS_)
    {
        LanguageSelectionString = rURS_.LanguageSelectionString;
        AiGenerationLanguage = rURS_.AiGenerationLanguage;
        AutoDetectLanguage = rURS_.AutoDetectLanguage;
        // Wraps the capture-extension settings in their own record so this snapshot keeps no
        // reference to the source object's nested settings.
        CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(rURS_.CaptureExtensionUiSettings);
        WindowTheme = rURS_.WindowTheme;
        EnableSpellcheck = rURS_.EnableSpellcheck;
        AutoCapitalizeThoughtNameOnCreation = rURS_.AutoCapitalizeThoughtNameOnCreation;
        ActivateLastCreatedThought = rURS_.ActivateLastCreatedThought;
        DefaultEditMode = rURS_.DefaultEditMode;
        UseCustomDateTimeFormat = rURS_.UseCustomDateTimeFormat;
        CustomDateTimeFormat = rURS_.CustomDateTimeFormat;
        IncludeTitle = rURS_.IncludeTitle;
        IncludeLabel = rURS_.IncludeLabel;
        ShowThoughtDetailsSection = rURS_.ShowThoughtDetailsSection;
        LastShowThoughtDetailsSectionState = rURS_.LastShowThoughtDetailsSectionState;
        IncludeLinksAndMentions = rURS_.IncludeLinksAndMentions;
        IncludeAttachments = rURS_.IncludeAttachments;
        PreventWidowsAndOrphans = rURS_.PreventWidowsAndOrphans;
        PreventOrphanHeaders = rURS_.PreventOrphanHeaders;
        ReplaceUrlWithPageTitle = rURS_.ReplaceUrlWithPageTitle;
        PasteWithoutFormattingAsDefault = rURS_.PasteWithoutFormattingAsDefault;
        HidePublicBrainsSearchResults = rURS_.HidePublicBrainsSearchResults;
        HideFavPublicBrainsSearchResults = rURS_.HideFavPublicBrainsSearchResults;
        HideSharedBrainsSearchResults = rURS_.HideSharedBrainsSearchResults;
        HideUserBrainsSearchResults = rURS_.HideUserBrainsSearchResults;
        BrainsListSortOption = rURS_.BrainsListSortOption;
        BrainsListGroupOption = rURS_.BrainsListGroupOption;
        // Copies the entries into a new Dictionary, so adding or removing brains on the source
        // later does not change this record.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(rURS_.BrainsLastAccessed);
        // Copies the ids in order, keeping any duplicates.
        FavoriteBrainsIdsList = new List<Guid>(rURS_.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// StringEnumConverter writes the enum member name rather than its number, so renaming a
    /// Language member stops older saved JSON from reading back. The same holds for
    /// AiGenerationLanguage.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter)), JsonProperty("LanguageSelectionString")] public Language LanguageSelectionString { get; init; } = Language.English;
    [JsonConverter(typeof(StringEnumConverter)), JsonProperty("AiGenerationLanguage")] public Language AiGenerationLanguage { get; init; } = Language.English;
    [JsonProperty("AutoDetectLanguage")] public bool AutoDetectLanguage { get; init; } = true;
    /// <summary>
    /// Has no initializer, so it is null after the parameterless constructor unless JSON supplies
    /// it. ToUserSettings handles that case.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")] public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }
    [JsonProperty("WindowTheme")] public Theme WindowTheme { get; init; }
    [JsonProperty("EnableSpellcheck")] public bool EnableSpellcheck { get; init; }
    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")] public bool AutoCapitalizeThoughtNameOnCreation { get; init; }
    [JsonProperty("ActivateLastCreatedThought")] public bool ActivateLastCreatedThought { get; init; }
    [JsonProperty("DefaultEditMode")] public EditMode DefaultEditMode { get; init; }
    [JsonProperty("UseCustomDateTimeFormat")] public bool UseCustomDateTimeFormat { get; init; }
    /// <summary>
    /// A .NET custom format: month and day without leading zeros, a four-digit year, a 12-hour
    /// hour, zero-padded minutes and seconds, then the AM/PM designator.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")] public string CustomDateTimeFormat { get; init; } = "M/d/yyyy h:mm:ss tt";
    [JsonProperty("IncludeTitle")] public bool IncludeTitle { get; init; }
    [JsonProperty("IncludeLabel")] public bool IncludeLabel { get; init; }
    [JsonProperty("ShowThoughtDetailsSection")] public bool ShowThoughtDetailsSection { get; init; }
    [JsonProperty("LastShowThoughtDetailsSectionState")] public bool LastShowThoughtDetailsSectionState { get; init; }
    [JsonProperty("IncludeLinksAndMentions")] public bool IncludeLinksAndMentions { get; init; }
    [JsonProperty("IncludeAttachments")] public bool IncludeAttachments { get; init; }
    [JsonProperty("PreventWidowsAndOrphans")] public bool PreventWidowsAndOrphans { get; init; }
    [JsonProperty("PreventOrphanHeaders")] public bool PreventOrphanHeaders { get; init; }
    [JsonProperty("ReplaceUrlWithPageTitle")] public bool ReplaceUrlWithPageTitle { get; init; }
    [JsonProperty("PasteWithoutFormattingAsDefault")] public bool PasteWithoutFormattingAsDefault { get; init; }
    [JsonProperty("HidePublicBrainsSearchResults")] public bool HidePublicBrainsSearchResults { get; init; }
    [JsonProperty("HideFavPublicBrainsSearchResults")] public bool HideFavPublicBrainsSearchResults { get; init; }
    [JsonProperty("HideSharedBrainsSearchResults")] public bool HideSharedBrainsSearchResults { get; init; }
    [JsonProperty("HideUserBrainsSearchResults")] public bool HideUserBrainsSearchResults { get; init; }
    [JsonProperty("BrainsListSortOption")] public BrainSortOption BrainsListSortOption { get; init; }
    [JsonProperty("BrainsListGroupOption")] public BrainGroupOption BrainsListGroupOption { get; init; }
    /// <summary>
    /// Exposed through a read-only interface so holders of the record cannot change the map through
    /// this property. Record equality compares this member by reference, so two records whose maps
    /// hold the same entries are still unequal.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")] public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }
    /// <summary>
    /// Record equality compares this list by reference as well, not by its contents.
    /// </summary>
    [JsonProperty("FavoriteBrainsIdsList")] public IReadOnlyList<Guid> FavoriteBrainsIdsList { get; init; }

    /// <summary>
    /// Builds a new editable settings object. Collections are copied again, so edits made through
    /// the result never reach this record. The parameterless constructor leaves
    /// CaptureExtensionUiSettings null, and the result then gets default capture-extension settings.
    /// </summary>
    public UserSettings ToUserSettings()
    {
        // The editable result receives a ConcurrentDictionary for the last-accessed times and a
        // plain List for the favorites. Each collection is filled from this record's entries.
        return new UserSettings
        {
            LanguageSelectionString = LanguageSelectionString,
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
}
